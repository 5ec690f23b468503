/*
 * Builds an in-memory catalog from the system tables of an offline data source and answers lookups
 * by id over it. Init stores a factory for the data source, and Reload then clears every
 * collection and refills it in dependency order: schemas, module bodies and types first, then
 * objects, then table columns, then table-level constraints, indexes and statistics, and finally
 * row counts. The SqlObject instances it creates keep a reference back to this instance and
 * resolve schemas, types and parents through it whenever they are scripted. Reload must therefore
 * run after Init and before any lookup or script is taken.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.OfflineMetadata;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Engine;
using DiffOptions = SelsaRen.Diff.Engine.Options.Options;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Lookups a scripter gives over the catalog it has loaded.
    /// </summary>
    public interface IScripting
    {
        /// <summary>
        /// Yields every loaded type, built-in ones included, in catalog order.
        /// </summary>
        IEnumerable DataTypes { get; }
        IEnumerable Schemas { get; }
        /// <summary>
        /// Returns null when the id is unknown or belongs to an object of another class.
        /// </summary>
        object GetObject(SqlObjClass objectClass, int id);
        /// <summary>
        /// Returns only the name of a system object, never an object.
        /// </summary>
        object GetSystemObjectById(int id);
        SqlObject GetTopObjectById(int id);
        void Reload();
    }

    /// <summary>
    /// The options scripts are written with; the Diff project shares its options with it.
    /// </summary>
    public class FormatProvider
    {
        public DiffOptions Options { get; set; } = new DiffOptions();
    }

    /// <summary>
    /// How statements are separated in a script.
    /// </summary>
    public class Formater
    {
        internal static readonly Formater Default = new Formater();

        /// <summary>
        /// Each statement ends with a GO batch separator on a line of its own.
        /// </summary>
        public string Delimiter => Environment.NewLine + "GO" + Environment.NewLine;
    }

    /// <summary>
    /// Reads the catalog tables of an offline data source ([sys].[sysschobjs], [sys].[syscolpars],
    /// [sys].[sysscalartypes] …) into scriptable objects: schemas, types, tables with their
    /// columns and constraints, views, procedures, functions, triggers and the like.
    /// </summary>
    public class Scripting : IScripting
    {
        /// <summary>
        /// A factory rather than a stored source, so each Reload reads whatever data source the
        /// metadata source holds at that moment.
        /// </summary>
        private Func<IOfflineDataSource> m_source;
        private readonly List<SqlObject> m_schemas = new List<SqlObject>();
        private readonly List<SqlObject> m_types = new List<SqlObject>();
        /// <summary>
        /// Top-level objects keyed by catalog id; DDL triggers and system objects are kept apart so
        /// that they never turn up in this lookup.
        /// </summary>
        private readonly Dictionary<int, SqlObject> m_topObjects = new Dictionary<int, SqlObject>();
        private readonly Dictionary<int, SqlObject> m_ddlTriggers = new Dictionary<int, SqlObject>();
        /// <summary>
        /// Only names, for catalog rows of type S, IT or SQ.
        /// </summary>
        private readonly Dictionary<int, string> m_systemObjects = new Dictionary<int, string>();

        public FormatProvider FormatProvider { get; } = new FormatProvider();

        /// <summary>Decrypt encrypted module bodies (kept for the callers; bodies read here are plain).</summary>
        public bool UseDecry { get; set; }

        public bool UseDecry2005 { get; set; }

        public IEnumerable DataTypes => m_types;

        public IEnumerable Schemas => m_schemas;

        /// <summary>Every object loaded: schemas, user types, top objects and DDL triggers.</summary>
        internal IEnumerable<SqlObject> AllObjects =>
            m_schemas.Concat(m_types.Where(t => !t.IsSystemObject)).Concat(m_topObjects.Values).Concat(m_ddlTriggers.Values);

        public void Init<T>(OfflineMetadataSource<T> metadataSource) where T : IOfflineDataSource
        {
            // Reload calls this delegate, so Init has to run before Reload can be used.
            m_source = () => metadataSource.DataSource;
        }

        public object GetObject(SqlObjClass objectClass, int id)
        {
            if (objectClass == SqlObjClass.DdlTrigger)
            {
                // DDL triggers have their own dictionary, so the class check used for the other
                // objects is not needed here.
                return m_ddlTriggers.TryGetValue(id, out var trigger) ? trigger : null;
            }
            return m_topObjects.TryGetValue(id, out var obj) && obj.ObjectClass == objectClass ? obj : null;
        }

        public object GetSystemObjectById(int id)
        {
            return m_systemObjects.TryGetValue(id, out var name) ? name : null;
        }

        public SqlObject GetTopObjectById(int id)
        {
            return m_topObjects.TryGetValue(id, out var obj) ? obj : null;
        }

        /// <summary>
        /// Reads the catalog again from the data source.
        /// </summary>
        public void Reload()
        {
            // All five collections are cleared before anything is read, so objects from an earlier
            // load never mix with the new ones.
            m_schemas.Clear();
            m_types.Clear();
            m_topObjects.Clear();
            m_ddlTriggers.Clear();
            m_systemObjects.Clear();

            var source = m_source();
            // Maps principal ids to names; a schema whose owner id has no entry here gets "dbo" as
            // its owner.
            var owners = Read(source, "[sys].[sysowners]").ToDictionary(r => r.Int("id"), r => r.Str("name"));
            // Only rows whose class is 50 become schemas; intprop holds the owner id.
            foreach (var row in Read(source, "[sys].[sysclsobjs]").Where(r => r.Int("class") == 50))
            {
                owners.TryGetValue(row.Int("intprop"), out var owner);
                m_schemas.Add(new SqlSchema(this, row.Int("id"), row.Str("name"), owner ?? "dbo"));
            }
            var definitions = new Dictionary<int, string>();
            // Only rows with valclass 1 and subobjid 0 are kept; if several rows share an objid,
            // the last one read wins.
            foreach (var row in Read(source, "[sys].[sysobjvalues]").Where(r => r.Int("valclass") == 1 && r.Int("subobjid") == 0))
            {
                // Falls back to the value column when imageval is missing or is neither bytes nor
                // text.
                definitions[row.Int("objid")] = row.Text("imageval") ?? row.Str("value");
            }
            foreach (var row in Read(source, "[sys].[sysscalartypes]"))
            {
                // A clear low bit of status marks the type as nullable: status 0 gives NULL and
                // status 1 gives NOT NULL.
                m_types.Add(new SqlDataType(this, row.Int("id"), row.Str("name"), row.Int("schid"), row.Int("xtype"),
                    row.Int("length"), row.Int("prec"), row.Int("scale"), (row.Int("status") & 1) == 0));
            }

            // Materialised once and walked twice: first for the objects themselves, then for the
            // constraints that need their table's columns.
            var objects = Read(source, "[sys].[sysschobjs]");
            foreach (var row in objects)
            {
                int id = row.Int("id");
                // The type column may come back padded, so "U " is trimmed to "U" before the
                // switch; any unlisted type is ignored.
                string type = (row.Str("type") ?? string.Empty).Trim();
                int pid = row.Int("pid");
                definitions.TryGetValue(id, out var definition);
                SqlObject obj = null;
                switch (type)
                {
                    case "U": obj = new SqlTable(this, id, row.Str("name"), row.Int("nsid")); break;
                    case "V": obj = new SqlView(this, id, row.Str("name"), row.Int("nsid"), definition); break;
                    case "P":
                    case "PC": obj = new SqlCommentedObject(this, id, row.Str("name"), row.Int("nsid"), SqlObjClass.StoredProcedure, "PROCEDURE", definition); break;
                    case "FN":
                    case "FS":
                    case "FT":
                    case "IF":
                    case "TF": obj = new SqlCommentedObject(this, id, row.Str("name"), row.Int("nsid"), SqlObjClass.UserDefinedFunction, "FUNCTION", definition); break;
                    case "R": obj = new SqlCommentedObject(this, id, row.Str("name"), row.Int("nsid"), SqlObjClass.Rule, "RULE", definition); break;
                    case "D":
                        // A default with no parent is a standalone object; one with a parent is
                        // picked up in the second pass as a default constraint.
                        if (pid == 0)
                        {
                            obj = new SqlCommentedObject(this, id, row.Str("name"), row.Int("nsid"), SqlObjClass.Default, "DEFAULT", definition);
                        }
                        break;
                    case "SO": obj = new SqlSequence(this, id, row.Str("name"), row.Int("nsid")); break;
                    case "TR":
                    case "TA":
                        // A trigger with no parent is database-scoped, so it is created with
                        // schema id 0 and stored apart from the top objects.
                        if (pid == 0)
                        {
                            m_ddlTriggers[id] = new SqlCommentedObject(this, id, row.Str("name"), 0, SqlObjClass.DdlTrigger, "TRIGGER", definition);
                        }
                        else
                        {
                            obj = new SqlTrigger(this, id, row.Str("name"), row.Int("nsid"), pid, definition);
                        }
                        break;
                    case "S":
                    case "IT":
                    case "SQ":
                        m_systemObjects[id] = row.Str("name");
                        break;
                }
                if (obj != null)
                {
                    m_topObjects[id] = obj;
                }
            }

            // Only rows with number 0 are read, ordered by colid so that CREATE TABLE lists the
            // columns in their catalog order.
            var columns = Read(source, "[sys].[syscolpars]").Where(r => r.Int("number") == 0).OrderBy(r => r.Int("colid"));
            foreach (var row in columns)
            {
                // Columns of views and other non-table objects are dropped here.
                if (GetTopObjectById(row.Int("id")) is SqlTable table)
                {
                    // A utype with no loaded type gives a null Type, which SqlColumn later writes
                    // as [sql_variant].
                    table.Columns.Add(new SqlColumn(row.Int("colid"), row.Str("name"), FindType(row.Int("utype")),
                        row.Int("length"), row.Int("prec"), row.Int("scale"), (row.Int("status") & 1) == 0, row.Int("dflt")));
                }
            }

            // Must run after the columns are loaded, since default constraints find their column
            // through the column's default id.
            foreach (var row in objects)
            {
                string type = (row.Str("type") ?? string.Empty).Trim();
                int id = row.Int("id");
                definitions.TryGetValue(id, out var definition);
                var table = GetTopObjectById(row.Int("pid")) as SqlTable;
                if (table == null)
                {
                    continue;
                }
                switch (type)
                {
                    case "C": table.ChecksById.Add(new SqlCheckConstraint(table, id, row.Str("name"), definition)); break;
                    case "D":
                        // The column whose dflt equals this constraint's id; if there is none, the
                        // column name stays null.
                        var column = table.Columns.FirstOrDefault(c => c.DefaultId == id);
                        table.DefaultsById.Add(new SqlDefaultConstraint(table, id, row.Str("name"), column?.Name, definition));
                        break;
                    case "F": table.ForeignKeysById.Add(new SqlForeignKey(table, id, row.Str("name"))); break;
                }
            }

            // Sorted by subid once, so that each index's filtered subset keeps the key columns in
            // their key order.
            var indexColumns = Read(source, "[sys].[sysiscols]").OrderBy(r => r.Int("subid")).ToList();
            foreach (var row in Read(source, "[sys].[sysidxstats]"))
            {
                var parent = GetTopObjectById(row.Int("id"));
                int status = row.Int("status");
                string name = row.Str("name");
                if (parent == null || name == null)
                {
                    continue;
                }
                int indid = row.Int("indid");
                // Key columns are the rows whose idmajor and idminor match this object and index;
                // a set 4 bit in status is passed on as descending.
                var keyColumns = indexColumns.Where(c => c.Int("idmajor") == parent.Id && c.Int("idminor") == indid)
                    .Select(c => new KeyValuePair<string, bool>(parent.ColumnName(c.Int("intprop")), (c.Int("status") & 4) != 0)).ToList();
                // Examples: status 0x2 adds statistics only; status 0 is skipped; 0x21 becomes a
                // primary key; 0x49 becomes a unique constraint; 0x9 becomes a unique index.
                if ((status & (int)IndexStatuses.Index) == 0)
                {
                    if ((status & (int)IndexStatuses.Statistics) != 0)
                    {
                        // Objects whose StatisticsCollection is null, which is every class except
                        // tables and views, simply drop these rows.
                        parent.StatisticsCollection?.Add(new SqlStatistics(parent, indid, name, keyColumns));
                    }
                    continue;
                }
                // A type of 1 marks the index as clustered; any other value gives NONCLUSTERED.
                bool clustered = row.Int("type") == 1;
                SqlIndexedConstraint index = (status & (int)IndexStatuses.PrimaryKey) != 0
                    ? new SqlPrimaryKey(parent, indid, name, clustered, keyColumns)
                    : new SqlIndexedConstraint(parent, indid, name, clustered, (status & (int)IndexStatuses.Unique) != 0,
                        (status & (int)IndexStatuses.UniqueConstraint) != 0, keyColumns);
                // As with statistics, this only takes effect for tables and views, since the other
                // classes return a null IndexList.
                parent.IndexList?.Add(index);
            }

            foreach (var row in Read(source, "[sys].[sysrowsets]"))
            {
                // Rows are summed over every rowset of the table whose idminor is at most 1; a
                // null rcrows counts as 0.
                if (GetTopObjectById(row.Int("idmajor")) is SqlTable table && row.Int("idminor") <= 1)
                {
                    table.RowCount += Convert.ToInt64(row.Value("rcrows") is DBNull ? 0L : row.Value("rcrows"));
                }
            }
        }

        internal SqlObject FindSchema(int id) => m_schemas.FirstOrDefault(s => s.Id == id);

        /// <summary>
        /// Linear search on every call; returns null when no loaded type has the id.
        /// </summary>
        internal SqlDataType FindType(int id) => m_types.Cast<SqlDataType>().FirstOrDefault(t => t.Id == id);

        private static List<CatalogRow> Read(IOfflineDataSource source, string tableName)
        {
            var rows = new List<CatalogRow>();
            // The match needs the exact full name; a missing table yields an empty list, so that
            // part of the catalog simply stays empty.
            var table = source.TablesCollection.FirstOrDefault(t => t.FullName == tableName);
            if (table == null)
            {
                return rows;
            }
            using (var reader = source.GetTableReader(table))
            {
                while (reader.Read())
                {
                    var row = new CatalogRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // Each column is copied by its name, so later reads look values up by name
                        // rather than by position.
                        row[reader.GetName(i)] = reader.GetValue(i);
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>
        /// One row of a catalog table, by column name.
        /// </summary>
        private sealed class CatalogRow : Dictionary<string, object>
        {
            /// <summary>
            /// Column names are matched case-insensitively, so "ID" and "id" read the same value.
            /// </summary>
            public CatalogRow() : base(StringComparer.OrdinalIgnoreCase) { }

            /// <summary>
            /// A missing column and a null value both come back as DBNull, so the helpers below
            /// only have to test for DBNull.
            /// </summary>
            public object Value(string column) => TryGetValue(column, out var value) && value != null ? value : DBNull.Value;

            /// <summary>
            /// Missing or null values read as 0; any other value goes through Convert and can throw
            /// if it is not numeric.
            /// </summary>
            public int Int(string column) => Value(column) is DBNull ? 0 : Convert.ToInt32(Value(column));

            public string Str(string column) => Value(column) is DBNull ? null : Convert.ToString(Value(column));

            /// <summary>
            /// Text kept as bytes (module bodies): UTF-16 as the server writes them, or the single-byte
            /// (code page 1252) text of the placeholders written for bodies missing in the log.
            /// </summary>
            public string Text(string column)
            {
                var value = Value(column);
                if (!(value is byte[] bytes))
                {
                    return value as string;
                }
                // Counts the zero bytes at odd offsets, which are the high bytes of UTF-16 code
                // units.
                int zeros = 0;
                for (int i = 1; i < bytes.Length; i += 2)
                {
                    zeros += bytes[i] == 0 ? 1 : 0;
                }
                // UTF-16 is chosen when the length is even and more than half of the odd bytes are
                // zero: "AB" as 41 00 42 00 has 2 zeros and 2*4 > 4; the bytes 41 42 43 44 have
                // none and are read as code page 1252.
                return bytes.Length % 2 == 0 && zeros * 4 > bytes.Length
                    ? Encoding.Unicode.GetString(bytes)
                    : Encoding.GetEncoding(1252).GetString(bytes);
            }
        }
    }
}
