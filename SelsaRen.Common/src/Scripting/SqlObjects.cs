/*
 * The scriptable catalog objects that Scripting creates: schemas, types, tables with their
 * columns, modules, triggers and sequences, plus the constraints, indexes and statistics hung off
 * tables and views. Each object builds its CREATE or DROP text from its own fields, ending
 * statements with the shared GO delimiter. Schema-scoped objects do not store their schema's name;
 * they ask the Scripting instance that created them on every call, so names depend on what its
 * last Reload loaded. Table-level parts are kept in SubObjectsCollection or index lists and are
 * put into the table's script by SqlTable.ScriptCreate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SelsaRen.Common.Scripting
{
    public interface ISqlObject
    {
        Formater Formater { get; }
        string Key { get; }
        string Name { get; set; }
        SqlObjClass ObjectClass { get; }
        string QualifiedName { get; }
        void ScriptCreate(out string script);
    }

    /// <summary>An object that lives in a schema.</summary>
    public interface ISql2005SchemaScopedObject
    {
        string SchemaName { get; }
    }

    /// <summary>An object that has indexes (tables, views).</summary>
    public interface IIndexedObject
    {
        SqlIndexedConstraint GetIndexedMemberById(int id);
    }

    internal static class SqlNames
    {
        /// <summary>
        /// Closing brackets are doubled and null becomes empty: a]b gives [a]]b] and null gives [].
        /// </summary>
        internal static string Quote(string name) => "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
    }

    /// <summary>
    /// A top-level catalog object: it has an id, a name and a CREATE script.
    /// </summary>
    public abstract class SqlObject : ISqlObject
    {
        /// <summary>
        /// Shared by every object of one load; used to resolve schemas, types and parents lazily.
        /// </summary>
        protected readonly Scripting m_scripting;

        protected SqlObject(Scripting scripting, int id, string name, SqlObjClass objectClass)
        {
            m_scripting = scripting;
            Id = id;
            Name = name;
            ObjectClass = objectClass;
        }

        public int Id { get; }
        public string Name { get; set; }
        public SqlObjClass ObjectClass { get; }
        public Formater Formater => Formater.Default;
        /// <summary>
        /// Negative ids count as system objects by default; schemas and types replace this rule
        /// with their own.
        /// </summary>
        public virtual bool IsSystemObject => Id < 0;
        public virtual string Owner => "dbo";
        public virtual string QualifiedName => SqlNames.Quote(Name);
        /// <summary>
        /// For example "Table:[dbo].[Orders]", so objects of different classes never share a key.
        /// </summary>
        public string Key => ObjectClass + ":" + QualifiedName;

        public void ScriptCreate(out string script)
        {
            // Out-parameter form required by ISqlObject; it wraps the internal overload.
            script = ScriptCreate();
        }

        /// <summary>The statements that create the object, each ended by the delimiter.</summary>
        internal abstract string ScriptCreate();

        /// <summary>The statement that drops the object.</summary>
        internal abstract string ScriptDrop();

        /// <summary>
        /// These three default to null so that Reload's null-conditional calls skip objects that
        /// cannot hold indexes or statistics; tables and views override them.
        /// </summary>
        internal virtual SubObjectsCollection StatisticsCollection => null;
        internal virtual List<SqlIndexedConstraint> IndexList => null;
        internal virtual string ColumnName(int columnId) => null;

        public override string ToString() => QualifiedName;
    }

    public class SqlSchema : SqlObject
    {
        private readonly string m_owner;

        internal SqlSchema(Scripting scripting, int id, string name, string owner) : base(scripting, id, name, SqlObjClass.Schema)
        {
            m_owner = owner;
        }

        public override string Owner => m_owner;
        /// <summary>
        /// Ids below 5 or from 16384 upward count as system schemas.
        /// </summary>
        public override bool IsSystemObject => Id < 5 || Id >= 16384;

        internal override string ScriptCreate() =>
            "CREATE SCHEMA " + QualifiedName + " AUTHORIZATION " + SqlNames.Quote(m_owner) + Formater.Delimiter;

        internal override string ScriptDrop() => "DROP SCHEMA " + QualifiedName + Formater.Delimiter;
    }

    /// <summary>An object whose name is qualified by its schema.</summary>
    public abstract class SqlSchemaScopedObject : SqlObject, ISql2005SchemaScopedObject
    {
        private readonly int m_schemaId;

        protected SqlSchemaScopedObject(Scripting scripting, int id, string name, int schemaId, SqlObjClass objectClass)
            : base(scripting, id, name, objectClass)
        {
            m_schemaId = schemaId;
        }

        protected int SchemaId => m_schemaId;

        /// <summary>
        /// Looked up on each call through a linear search; an id with no loaded schema reads as
        /// "dbo".
        /// </summary>
        public string SchemaName => m_scripting.FindSchema(m_schemaId)?.Name ?? "dbo";
        public override string Owner => m_scripting.FindSchema(m_schemaId)?.Owner ?? "dbo";
        public override string QualifiedName => SqlNames.Quote(SchemaName) + "." + SqlNames.Quote(Name);
    }

    /// <summary>A data type: built in (id below 256) or defined by a user from a base type.</summary>
    public class SqlDataType : SqlSchemaScopedObject
    {
        private readonly int m_xtype;
        private readonly int m_length;
        private readonly int m_precision;
        private readonly int m_scale;
        private readonly bool m_nullable;

        internal SqlDataType(Scripting scripting, int id, string name, int schemaId, int xtype, int length, int precision, int scale, bool nullable)
            : base(scripting, id, name, schemaId, SqlObjClass.SqlObjClassUDT)
        {
            m_xtype = xtype;
            m_length = length;
            m_precision = precision;
            m_scale = scale;
            m_nullable = nullable;
        }

        /// <summary>Built-in types live in the sys schema (id 4).</summary>
        public override bool IsSystemObject => SchemaId == 4;

        /// <summary>
        /// The type as a column declares it: [int], [nvarchar](50), [decimal](10, 2), [varbinary](max),
        /// or [schema].[name] for a user type.
        /// </summary>
        internal string Declaration(int length, int precision, int scale)
        {
            // User types ignore the arguments and are written by their qualified name.
            if (!IsSystemObject)
            {
                return QualifiedName;
            }
            string name = SqlNames.Quote(Name);
            switch (Name)
            {
                case "varchar":
                case "char":
                case "varbinary":
                case "binary":
                    // A length of -1 gives max; any other length is written as it is, for example
                    // 10 gives [varchar](10).
                    return name + "(" + (length == -1 ? "max" : length.ToString()) + ")";
                case "nvarchar":
                case "nchar":
                    // The length is in bytes, so it is halved: 100 gives [nvarchar](50).
                    return name + "(" + (length == -1 ? "max" : (length / 2).ToString()) + ")";
                case "decimal":
                case "numeric":
                    return name + "(" + precision + ", " + scale + ")";
                case "datetime2":
                case "time":
                case "datetimeoffset":
                    return name + "(" + scale + ")";
                default:
                    return name;
            }
        }

        internal override string ScriptCreate()
        {
            var baseType = m_scripting.FindType(m_xtype);
            // The base type is found by xtype among the loaded types; if none matches, a
            // placeholder name such as [type_N] is written instead.
            string from = baseType != null ? baseType.Declaration(m_length, m_precision, m_scale) : SqlNames.Quote("type_" + m_xtype);
            return "CREATE TYPE " + QualifiedName + " FROM " + from + (m_nullable ? " NULL" : " NOT NULL") + Formater.Delimiter;
        }

        internal override string ScriptDrop() => "DROP TYPE " + QualifiedName + Formater.Delimiter;
    }

    /// <summary>A column of a table.</summary>
    public class SqlColumn
    {
        internal SqlColumn(int id, string name, SqlDataType type, int length, int precision, int scale, bool nullable, int defaultId)
        {
            Id = id;
            Name = name;
            Type = type;
            Length = length;
            Precision = precision;
            Scale = scale;
            Nullable = nullable;
            DefaultId = defaultId;
        }

        public int Id { get; }
        public string Name { get; }
        internal SqlDataType Type { get; }
        internal int Length { get; }
        internal int Precision { get; }
        internal int Scale { get; }
        internal bool Nullable { get; }
        internal int DefaultId { get; }

        /// <summary>[Name] [type](length) NULL | NOT NULL</summary>
        internal string Declaration =>
            SqlNames.Quote(Name) + " " + (Type != null ? Type.Declaration(Length, Precision, Scale) : "[sql_variant]")
            + (Nullable ? " NULL" : " NOT NULL");
    }

    /// <summary>A table: its columns, constraints, indexes and statistics.</summary>
    public class SqlTable : SqlSchemaScopedObject, IIndexedObject
    {
        internal SqlTable(Scripting scripting, int id, string name, int schemaId) : base(scripting, id, name, schemaId, SqlObjClass.Table)
        {
        }

        internal List<SqlColumn> Columns { get; } = new List<SqlColumn>();
        internal List<SqlIndexedConstraint> Indexes { get; } = new List<SqlIndexedConstraint>();
        internal long RowCount { get; set; }

        public SubObjectsCollection ChecksById { get; } = new SubObjectsCollection();
        public SubObjectsCollection DefaultsById { get; } = new SubObjectsCollection();
        public SubObjectsCollection ForeignKeysById { get; } = new SubObjectsCollection();
        public SubObjectsCollection Statistics { get; } = new SubObjectsCollection();
        /// <summary>
        /// The first SqlPrimaryKey in the index list, or null when the table has none.
        /// </summary>
        public SqlConstraint PrimaryKey => Indexes.OfType<SqlPrimaryKey>().FirstOrDefault();

        internal override SubObjectsCollection StatisticsCollection => Statistics;
        internal override List<SqlIndexedConstraint> IndexList => Indexes;
        internal override string ColumnName(int columnId) => Columns.FirstOrDefault(c => c.Id == columnId)?.Name;

        public SqlIndexedConstraint GetIndexedMemberById(int id) => Indexes.FirstOrDefault(i => i.Id == id);

        /// <summary>The default constraint of a column, written inline after its declaration.</summary>
        internal SqlDefaultConstraint DefaultOf(SqlColumn column) =>
            DefaultsById.OfType<SqlDefaultConstraint>().FirstOrDefault(d => d.ColumnName == column.Name);

        internal string ColumnDeclaration(SqlColumn column)
        {
            var dflt = DefaultOf(column);
            return column.Declaration + (dflt != null ? " " + dflt.InlineClause : string.Empty);
        }

        /// <summary>
        /// CREATE TABLE with the columns (defaults inline), the primary key, unique and check
        /// constraints, then CREATE INDEX for the other indexes.
        /// </summary>
        internal override string ScriptCreate()
        {
            // Clause order is columns, then index-backed constraints (primary key and unique),
            // then check constraints; each is indented two spaces and joined with a comma and a
            // newline.
            var lines = Columns.Select(ColumnDeclaration).ToList();
            lines.AddRange(Indexes.Where(i => i.IsConstraint).Select(i => i.ConstraintClause));
            lines.AddRange(ChecksById.OfType<SqlCheckConstraint>().Select(c => c.ConstraintClause));
            var script = new StringBuilder();
            script.Append("CREATE TABLE ").Append(QualifiedName).Append(" (").Append(Environment.NewLine);
            script.Append(string.Join("," + Environment.NewLine, lines.Select(l => "  " + l)));
            script.Append(Environment.NewLine).Append(")").Append(Formater.Delimiter);
            // Plain indexes cannot go inside CREATE TABLE, so they follow it as separate CREATE
            // INDEX statements.
            foreach (var index in Indexes.Where(i => !i.IsConstraint))
            {
                script.Append(index.ScriptCreateText());
            }
            // Foreign keys add only comment lines, since their columns are not known; statistics
            // are not scripted here at all.
            foreach (var foreignKey in ForeignKeysById.OfType<SqlForeignKey>())
            {
                script.Append(foreignKey.ScriptCreateText());
            }
            return script.ToString();
        }

        internal override string ScriptDrop() => "DROP TABLE " + QualifiedName + Formater.Delimiter;
    }

    /// <summary>
    /// An object defined by a text body (view, procedure, function, trigger, rule, default).
    /// </summary>
    public class SqlCommentedObject : SqlSchemaScopedObject
    {
        private readonly string m_keyword;

        internal SqlCommentedObject(Scripting scripting, int id, string name, int schemaId, SqlObjClass objectClass, string keyword, string definition)
            : base(scripting, id, name, schemaId, objectClass)
        {
            m_keyword = keyword;
            Definition = definition;
        }

        internal string Definition { get; }

        /// <summary>
        /// DDL triggers are created with schema id 0, so their name is written without a schema.
        /// </summary>
        public override string QualifiedName => ObjectClass == SqlObjClass.DdlTrigger ? SqlNames.Quote(Name) : base.QualifiedName;

        internal override string ScriptCreate() =>
            (Definition != null ? Definition.Trim() : "-- The body of " + m_keyword.ToLowerInvariant() + " " + QualifiedName + " is missing in the log")
            + Formater.Delimiter;

        /// <summary>The body with its leading CREATE turned into ALTER.</summary>
        internal string ScriptAlter() =>
            Definition == null ? ScriptCreate()
                : new Regex(@"\bCREATE\b", RegexOptions.IgnoreCase).Replace(Definition.Trim(), "ALTER", 1) + Formater.Delimiter;

        internal override string ScriptDrop() =>
            "DROP " + m_keyword + " " + QualifiedName + (ObjectClass == SqlObjClass.DdlTrigger ? " ON DATABASE" : string.Empty) + Formater.Delimiter;
    }

    public class SqlView : SqlCommentedObject, IIndexedObject
    {
        internal SqlView(Scripting scripting, int id, string name, int schemaId, string definition)
            : base(scripting, id, name, schemaId, SqlObjClass.View, "VIEW", definition)
        {
        }

        /// <summary>
        /// Filled by Reload from the index catalog, the same way as for tables; views get no column
        /// list of their own.
        /// </summary>
        internal List<SqlIndexedConstraint> Indexes { get; } = new List<SqlIndexedConstraint>();
        public SubObjectsCollection Statistics { get; } = new SubObjectsCollection();
        internal override List<SqlIndexedConstraint> IndexList => Indexes;
        internal override SubObjectsCollection StatisticsCollection => Statistics;

        public SqlIndexedConstraint GetIndexedMemberById(int id) => Indexes.FirstOrDefault(i => i.Id == id);
    }

    public class SqlTrigger : SqlCommentedObject
    {
        private readonly int m_parentId;

        internal SqlTrigger(Scripting scripting, int id, string name, int schemaId, int parentId, string definition)
            : base(scripting, id, name, schemaId, SqlObjClass.Trigger, "TRIGGER", definition)
        {
            m_parentId = parentId;
        }

        /// <summary>
        /// Resolved on every call, so it is null when the parent id is not among the loaded top
        /// objects.
        /// </summary>
        public SqlObject Parent => m_scripting.GetTopObjectById(m_parentId);
    }

    public class SqlSequence : SqlSchemaScopedObject
    {
        internal SqlSequence(Scripting scripting, int id, string name, int schemaId) : base(scripting, id, name, schemaId, SqlObjClass.Sequence)
        {
        }

        /// <summary>
        /// Only the name is scripted; no sequence properties are read.
        /// </summary>
        internal override string ScriptCreate() => "CREATE SEQUENCE " + QualifiedName + Formater.Delimiter;

        internal override string ScriptDrop() => "DROP SEQUENCE " + QualifiedName + Formater.Delimiter;
    }

    /// <summary>Sub-objects of a table or view, found by id.</summary>
    public class SubObjectsCollection : IEnumerable
    {
        private readonly List<SqlConstraint> m_items = new List<SqlConstraint>();

        /// <summary>
        /// Returns the first item with the id, or null when no item has it.
        /// </summary>
        public SqlConstraint this[int id] => m_items.FirstOrDefault(i => i.Id == id);

        internal void Add(SqlConstraint item) => m_items.Add(item);

        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    /// <summary>A constraint, index or statistics of a table or view.</summary>
    public abstract class SqlConstraint
    {
        protected SqlConstraint(SqlObject parent, int id, string name)
        {
            Parent = parent;
            Id = id;
            Name = name;
        }

        public int Id { get; }
        public string Name { get; }
        internal SqlObject Parent { get; }
        /// <summary>
        /// For example [dbo].[Orders].[CK_Qty].
        /// </summary>
        public string QualifiedName => Parent.QualifiedName + "." + SqlNames.Quote(Name);

        public void ScriptCreate(out string script)
        {
            script = ScriptCreateText();
        }

        internal abstract string ScriptCreateText();

        internal abstract string ScriptDropText();

        /// <summary>
        /// Always ALTER TABLE, whichever kind of object the parent is.
        /// </summary>
        protected string AlterParent => "ALTER TABLE " + Parent.QualifiedName;
        protected string Delimiter => Formater.Default.Delimiter;
    }

    public class SqlCheckConstraint : SqlConstraint
    {
        private readonly string m_definition;

        internal SqlCheckConstraint(SqlObject parent, int id, string name, string definition) : base(parent, id, name)
        {
            m_definition = definition;
        }

        /// <summary>
        /// When the definition is missing, the comment text is written where the CHECK expression
        /// would go.
        /// </summary>
        internal string ConstraintClause => "CONSTRAINT " + SqlNames.Quote(Name) + " CHECK " + (m_definition ?? "-- The body of a check constraint is missing in the log");

        internal override string ScriptCreateText() => AlterParent + " ADD " + ConstraintClause + Delimiter;

        internal override string ScriptDropText() => AlterParent + " DROP CONSTRAINT " + SqlNames.Quote(Name) + Delimiter;
    }

    public class SqlDefaultConstraint : SqlConstraint
    {
        private readonly string m_definition;

        internal SqlDefaultConstraint(SqlObject parent, int id, string name, string columnName, string definition) : base(parent, id, name)
        {
            ColumnName = columnName;
            m_definition = definition;
        }

        internal string ColumnName { get; }

        /// <summary>
        /// The definition is appended as it is; a null definition leaves nothing after DEFAULT.
        /// </summary>
        internal string InlineClause => "CONSTRAINT " + SqlNames.Quote(Name) + " DEFAULT " + m_definition;

        internal override string ScriptCreateText() =>
            AlterParent + " ADD " + InlineClause + " FOR " + SqlNames.Quote(ColumnName) + Delimiter;

        internal override string ScriptDropText() => AlterParent + " DROP CONSTRAINT " + SqlNames.Quote(Name) + Delimiter;
    }

    /// <summary>A foreign key: its name and table are in the catalog read here, its columns are not.</summary>
    public class SqlForeignKey : SqlConstraint
    {
        internal SqlForeignKey(SqlObject parent, int id, string name) : base(parent, id, name)
        {
        }

        internal override string ScriptCreateText() =>
            "-- The columns of foreign key " + SqlNames.Quote(Name) + " on " + Parent.QualifiedName + " are missing in the log" + Environment.NewLine;

        internal override string ScriptDropText() => AlterParent + " DROP CONSTRAINT " + SqlNames.Quote(Name) + Delimiter;
    }

    /// <summary>An index; a primary key or unique constraint when it backs one.</summary>
    public class SqlIndexedConstraint : SqlConstraint
    {
        private readonly List<KeyValuePair<string, bool>> m_columns;

        internal SqlIndexedConstraint(SqlObject parent, int id, string name, bool clustered, bool unique, bool uniqueConstraint,
            List<KeyValuePair<string, bool>> columns) : base(parent, id, name)
        {
            // Used as the constraint flag; SqlTable.ScriptCreate places the index inside CREATE
            // TABLE when it is set.
            Clustered = clustered;
            Unique = unique;
            IsConstraint = uniqueConstraint;
            m_columns = columns;
        }

        internal bool Clustered { get; }
        internal bool Unique { get; }
        internal bool IsConstraint { get; set; }

        /// <summary>
        /// SqlPrimaryKey replaces this with PRIMARY KEY; every other index-backed constraint is
        /// written as UNIQUE.
        /// </summary>
        protected virtual string ConstraintKind => "UNIQUE";

        internal string ColumnList =>
            "(" + string.Join(", ", m_columns.Select(c => SqlNames.Quote(c.Key) + (c.Value ? " DESC" : " ASC"))) + ")";

        internal string ConstraintClause =>
            "CONSTRAINT " + SqlNames.Quote(Name) + " " + ConstraintKind + (Clustered ? " CLUSTERED " : " NONCLUSTERED ") + ColumnList;

        internal override string ScriptCreateText() =>
            IsConstraint
                ? AlterParent + " ADD " + ConstraintClause + Delimiter
                : "CREATE " + (Unique ? "UNIQUE " : string.Empty) + (Clustered ? "CLUSTERED" : "NONCLUSTERED") + " INDEX "
                  + SqlNames.Quote(Name) + " ON " + Parent.QualifiedName + " " + ColumnList + Delimiter;

        internal override string ScriptDropText() =>
            IsConstraint
                ? AlterParent + " DROP CONSTRAINT " + SqlNames.Quote(Name) + Delimiter
                : "DROP INDEX " + SqlNames.Quote(Name) + " ON " + Parent.QualifiedName + Delimiter;
    }

    public class SqlPrimaryKey : SqlIndexedConstraint
    {
        internal SqlPrimaryKey(SqlObject parent, int id, string name, bool clustered, List<KeyValuePair<string, bool>> columns)
            : base(parent, id, name, clustered, true, true, columns)
        {
        }

        protected override string ConstraintKind => "PRIMARY KEY";
    }

    public class SqlStatistics : SqlConstraint
    {
        private readonly List<KeyValuePair<string, bool>> m_columns;

        internal SqlStatistics(SqlObject parent, int id, string name, List<KeyValuePair<string, bool>> columns) : base(parent, id, name)
        {
            m_columns = columns;
        }

        internal override string ScriptCreateText() =>
            "CREATE STATISTICS " + SqlNames.Quote(Name) + " ON " + Parent.QualifiedName
            + " (" + string.Join(", ", m_columns.Select(c => SqlNames.Quote(c.Key))) + ")" + Delimiter;

        /// <summary>
        /// The name is qualified by the parent: DROP STATISTICS [dbo].[T].[s].
        /// </summary>
        internal override string ScriptDropText() => "DROP STATISTICS " + Parent.QualifiedName + "." + SqlNames.Quote(Name) + Delimiter;
    }
}
