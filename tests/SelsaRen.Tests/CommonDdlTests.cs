/*
 * These tests read the example database Shop's online log through the DDL processor and check that
 * catalog row changes come out as create and alter table operations with previous, subsequent,
 * redo and undo scripts. A temporary copy of Shop's catalog with one transaction creating two
 * tables checks that the rows are split into one command per table, and the join rules check which
 * catalog rows may be grouped together. The in-memory ArrayTable, row conditions, filtering and
 * the operation name translator are tested directly. The Shop DDL list is read once into a static
 * cache and shared across tests.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using SelsaRen.Common.ArrayOfflineMetadata;
using SelsaRen.Common.ArrayOfflineMetadata.RowConditions;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Engine;
using SelsaRen.EngineCore;
using SelsaRen.Log;
using Xunit;

namespace SelsaRen.Tests
{
    /// <summary>
    /// The DDL auditing of the common library over the example database Shop: catalog changes in the log become
    /// DDL operations with their scripts; and the rules that rest under it.
    /// </summary>
    public class CommonDdlTests
    {
        private static readonly string NL = Environment.NewLine;
        /// <summary>
        /// Every expected script ends with this batch separator, placed on its own line between
        /// newlines.
        /// </summary>
        private static readonly string GO = NL + "GO" + NL;

        /// <summary>
        /// Walks up from the test binary's folder until one contains examples/sqlserver, so the
        /// tests find the examples from any build output depth.
        /// </summary>
        private static string ExamplesFolder()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (folder != null && !Directory.Exists(Path.Combine(folder.FullName, "examples", "sqlserver")))
                folder = folder.Parent;
            return Path.Combine(folder.FullName, "examples", "sqlserver");
        }

        /// <summary>
        /// The environment variable is set before CreateDatabase and is process-wide, so the folder
        /// given here stays set for later calls until another OpenDatabase replaces it; the
        /// temporary-database test depends on this.
        /// </summary>
        private static Database OpenDatabase(string serverFolder, string name)
        {
            Environment.SetEnvironmentVariable("SELSAREN_SQLSERVER", serverFolder);
            return CoreEngineer.CreateDatabase(new Database.ConnectionProperties { server = "local", database = name }, true);
        }

        /// <summary>Reads a database's online log forward through the DDL processor, as the auditor's sequential
        /// reading does (Process for each operation, then DumpStoredOperations).</summary>
        private static List<DdlLogOperation> ReadDdl(string serverFolder, string name)
        {
            Database database = OpenDatabase(serverFolder, name);
            LogSource source = CoreEngineer.CreateLogSource(database,
                new List<SourceProperties> { new SourceProperties(SourceType.Online, null) }.AsReadOnly(), null,
                LogReconstructionLevel.Exhaustive);
            var result = new List<DdlLogOperation>();
            using (var processor = new DmlOperationProcessor(database, LogReadingHint.ForwardDirection))
            {
                foreach (ILogOperation operation in source.CreateSequentialReader(LogReadingHint.ForwardDirection))
                    result.AddRange((processor.Process(operation) ?? new List<ILogOperation>()).OfType<DdlLogOperation>());
                // Called after the last operation and inside the using block, so whatever the
                // processor still holds is collected before it is disposed.
                result.AddRange(processor.DumpStoredOperations().OfType<DdlLogOperation>());
            }
            return result;
        }

        private static List<DdlLogOperation> s_exampleDdl;

        /// <summary>
        /// Filled on first use and then shared by every test that reads Shop's DDL, so the log is
        /// read once per run.
        /// </summary>
        private static List<DdlLogOperation> ExampleDdl => s_exampleDdl ?? (s_exampleDdl = ReadDdl(ExamplesFolder(), "Shop"));

        [Fact]
        public void CreateTableInTheExampleLogBecomesCreateTableWithItsScripts()
        {
            // Single also checks that the log holds exactly one create-table operation.
            DdlLogOperation create = ExampleDdl.Single(o => o.OperationType == DdlOperationTypes.CreateTable);
            string createScript = "CREATE TABLE [dbo].[Suppliers] (" + NL
                + "  [SupplierId] [int] NOT NULL," + NL
                + "  [Name] [nvarchar](80) NOT NULL," + NL
                + "  [Phone] [varchar](20) NULL" + NL + ")" + GO;

            Assert.IsType<CreateDdlLogOperation>(create);
            Assert.Equal("[dbo].[Suppliers]", create.AffectedObjectQualifiedName);
            Assert.Equal("Suppliers", create.AffectedObjectName);
            Assert.Equal("dbo", create.AffectedObjectSchema);
            Assert.Equal("Create Table", create.Name);
            // A created table had no state before, so there is no previous script, and redo
            // replays the subsequent state unchanged.
            Assert.Null(create.PreviousStateScript);
            Assert.Equal(createScript, create.SubsequentStateScript);
            Assert.Equal(createScript, create.RedoScript);
            Assert.Equal("DROP TABLE [dbo].[Suppliers]" + GO, create.UndoScript);
            // Four catalog rows, which matches one object row plus one row per column for the
            // three columns, as in the two-table test where one column gives two.
            Assert.Equal(4, create.DmlOperations.Count);
        }

        [Fact]
        public void DropColumnInTheExampleLogBecomesAlterTableWithItsScripts()
        {
            DdlLogOperation alter = ExampleDdl.Single(o => o.OperationType == DdlOperationTypes.AlterTable);

            Assert.IsType<AlterDdlLogOperation>(alter);
            Assert.Equal("[dbo].[Suppliers]", alter.AffectedObjectQualifiedName);
            Assert.Contains("[Phone] [varchar](20) NULL", alter.PreviousStateScript);
            Assert.DoesNotContain("Phone", alter.SubsequentStateScript);
            // Redo drops only the column, while undo re-adds it with the definition taken from the
            // previous state script.
            Assert.Equal("ALTER TABLE [dbo].[Suppliers] DROP COLUMN [Phone]" + GO, alter.RedoScript);
            Assert.Equal("ALTER TABLE [dbo].[Suppliers] ADD [Phone] [varchar](20) NULL" + GO, alter.UndoScript);
            // The Shop log yields only these two DDL operations, the create and then the alter.
            Assert.Equal(2, ExampleDdl.Count);
        }

        [Fact]
        public void OneTransactionOfTwoCreateTablesIsSplitIntoTwoDdlCommands()
        {
            string example = File.ReadAllText(Path.Combine(ExamplesFolder(), "Shop", "database.txt"));
            // Cuts the example at the first transaction line, keeping only the catalog part before
            // Shop's logged changes.
            string catalog = example.Substring(0, example.IndexOf("\ntransaction ", StringComparison.Ordinal));
            string folder = Path.Combine(Path.GetTempPath(), "common-ddl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Two"));
            // The appended transaction interleaves table and column rows: object 2001 (A) with its
            // column X, then object 2002 (B) with its column Y, all in one transaction.
            File.WriteAllText(Path.Combine(folder, "Two", "database.txt"), catalog.Replace("database Shop", "database Two") + @"
transaction 0000:00000501 user=admin name=""CREATE TABLE"" begin=2026-12-03T09:00:00.000 end=2026-12-03T09:00:00.100
  insert 00000030:00000010:0002 sys.sysschobjs page=1:120 slot=20
    row id=2001, name=N'A', nsid=1, nsclass=0, status=0, type='U ', pid=0, pclass=1, intprop=0, created='2026-12-03 09:00:00', modified='2026-12-03 09:00:00'
  insert 00000030:00000010:0003 sys.syscolpars page=1:121 slot=40
    row id=2001, number=0, colid=1, name=N'X', xtype=56, utype=56, length=4, prec=10, scale=0, collationid=0, status=0, maxinrow=4, xmlns=0, dflt=0, chk=0, idtval=NULL
  insert 00000030:00000010:0004 sys.sysschobjs page=1:120 slot=21
    row id=2002, name=N'B', nsid=1, nsclass=0, status=0, type='U ', pid=0, pclass=1, intprop=0, created='2026-12-03 09:00:00', modified='2026-12-03 09:00:00'
  insert 00000030:00000010:0005 sys.syscolpars page=1:121 slot=41
    row id=2002, number=0, colid=1, name=N'Y', xtype=61, utype=61, length=8, prec=23, scale=3, collationid=0, status=1, maxinrow=8, xmlns=0, dflt=0, chk=0, idtval=NULL
");
            // The finally block removes the temporary folder even when an assertion fails.
            try
            {
                List<DdlLogOperation> ddl = ReadDdl(folder, "Two");

                // The two commands come out in log order, A before B.
                Assert.Equal(new[] { "[dbo].[A]", "[dbo].[B]" }, ddl.Select(o => o.AffectedObjectQualifiedName).ToArray());
                Assert.All(ddl, o => Assert.Equal(DdlOperationTypes.CreateTable, o.OperationType));
                // Each command takes its own object row and its own column row, 1 + 1 = 2.
                Assert.Equal(new[] { 2, 2 }, ddl.Select(o => o.DmlOperations.Count).ToArray());
                Assert.Contains("[X] [int] NULL", ddl[0].RedoScript);
                // The assertions tie X (status=0) to [int] NULL and Y (status=1) to [datetime] NOT
                // NULL.
                Assert.Contains("[Y] [datetime] NOT NULL", ddl[1].RedoScript);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void JoinRulesGroupAColumnRowWithItsTableRowOnly()
        {
            Database database = OpenDatabase(ExamplesFolder(), "Shop");
            LogSource source = CoreEngineer.CreateLogSource(database, null, null, LogReconstructionLevel.Exhaustive);
            // Only system-table rows are kept, in forward log order; indexes 0, 1 and 4 give the
            // three rows the test names.
            List<DmlLogOperation> rows = source.CreateSequentialReader(LogReadingHint.ForwardDirection)
                .OfType<DmlLogOperation>().Where(o => o.Table.IsSystemTable).ToList();
            DmlLogOperation table = rows[0], column = rows[1], droppedColumn = rows[4];
            var helper = new SplitByDdlCommandHelper(database);

            Assert.True(helper.AllowedJoinOperations(table, column, out bool tableIsMain));
            // With the table row passed first, it is reported as the main operation of the pair.
            Assert.True(tableIsMain);
            Assert.False(helper.AllowedJoinOperations(column, droppedColumn, out _));
            Assert.False(helper.AllowedJoinOperations(table, droppedColumn, out _));
        }

        /// <summary>
        /// Copies the columns of sys.sysclsobjs into an ArrayTable with the same id and full name,
        /// so the filter below can find it by that name.
        /// </summary>
        private static ArrayTable SchemaTable(Database database)
        {
            Table sysclsobjs = database.Tables.Single(t => t.FullName == "[sys].[sysclsobjs]");
            var table = new ArrayTable(sysclsobjs.Id, sysclsobjs.FullName);
            foreach (IColumn column in sysclsobjs.Columns)
                table.AddColumn(column);
            return table;
        }

        /// <summary>
        /// Eight fields in the table's column order; field 0 is the class, field 1 the id and field
        /// 2 the name that Names reads.
        /// </summary>
        private static IField[] SchemaRow(byte cls, int id, string name)
        {
            return new IField[] { new ValueField(cls), new ValueField(id), new ValueField(name), new ValueField(0),
                new ValueField(DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now) };
        }

        private static string[] Names(ArrayTable table)
        {
            return table.Rows.Select(r => (string)r[2].GetValue()).ToArray();
        }

        [Fact]
        public void ArrayTableKeepsRowsInKeyOrderAndFindsThemByKey()
        {
            ArrayTable table = SchemaTable(OpenDatabase(ExamplesFolder(), "Shop"));
            table.PrepareInsert(SchemaRow(50, 7, "sales"));
            table.PrepareInsert(SchemaRow(31, 1, "PRIMARY"));
            table.PrepareInsert(SchemaRow(50, 5, "hr"));
            table.ExecutePrepared();
            // Inserted out of order, the rows come back sorted by class then id: (31,1) PRIMARY,
            // (50,5) hr, (50,7) sales.
            Assert.Equal(new[] { "PRIMARY", "hr", "sales" }, Names(table));

            table.PrepareUpdate(SchemaRow(50, 5, "hr"), SchemaRow(50, 5, "people"));
            table.PrepareDelete(SchemaRow(50, 7, "sales"));
            table.ExecutePrepared();
            // The update keeps key (50,5) and only renames, and the delete removes (50,7), leaving
            // PRIMARY then people.
            Assert.Equal(new[] { "PRIMARY", "people" }, Names(table));

            // An update that changes the key moves the row to its new place in key order.
            table.PrepareUpdate(SchemaRow(31, 1, "PRIMARY"), SchemaRow(50, 9, "archive"));
            table.ExecutePrepared();
            // (31,1) became (50,9), which sorts after (50,5), so people now comes first.
            Assert.Equal(new[] { "people", "archive" }, Names(table));

            Assert.Equal(2, table.GetColumnIndex("name"));
            // Looked up by column id, which is one-based here, so id 3 is index 2, the name
            // column.
            Assert.Equal(2, table.GetColumnIndex(3));
            // An unknown name returns -1 here, while SetFilterColumn with the same name throws.
            Assert.Equal(-1, table.GetColumnIndex("nope"));
            Assert.Throws<ColumnNotFoundException>(() => table.SetFilterColumn("nope"));
        }

        [Fact]
        public void RowConditionsAndFilterPredicatesSelectRows()
        {
            Database database = OpenDatabase(ExamplesFolder(), "Shop");
            ArrayTable table = SchemaTable(database);
            table.PrepareInsert(SchemaRow(50, 1, "dbo"));
            table.PrepareInsert(SchemaRow(31, 1, "PRIMARY"));
            table.PrepareInsert(SchemaRow(50, 9, "audit"));
            table.ExecutePrepared();
            // Sorted rows are (31,1) PRIMARY, (50,1) dbo and (50,9) audit, wrapped for the
            // conditions.
            var rows = table.Rows.Select(r => new ArrayRow(table, r)).ToList();

            // Column id 1 is the class and id 3 is the name, matching GetColumnIndex's one-based
            // ids.
            var schema = new RowCondition(1, (byte)50);
            var notAudit = new RowCondition(3, "audit", ConditionType.NotEqual);
            Assert.Equal(new[] { false, true, true }, rows.Select(schema.IsTrue).ToArray());
            // Both must hold: PRIMARY fails on class, dbo passes both, and audit fails on its
            // name.
            Assert.Equal(new[] { false, true, false }, rows.Select(new LogicalRowCondition(new IRowCondition[] { schema, notAudit }).IsTrue).ToArray());
            Assert.Equal(new[] { true, true, true },
                rows.Select(new LogicalRowCondition(new IRowCondition[] { schema, notAudit }, LogicalConditionType.Or).IsTrue).ToArray());

            // Filtering by id (column 2) keeps every row with that id, whatever its class.
            table.SetFilterColumn(2);
            var source = new ArrayOfflineDataSource(database.Version);
            source.AddTable(table);
            // A copy of the source's structure that receives the filtered rows.
            ArrayOfflineDataSource filtered = source.CloneByStructure();
            ArrayFilter filter = source.CreateFilter();
            // Keeps rows whose id is 1: PRIMARY (31,1) and dbo (50,1) in key order, dropping audit
            // (50,9).
            filter.AddFilterIncident("[sys].[sysclsobjs]", 1);
            source.FilterData(filter, filtered);
            Assert.Equal(new[] { "PRIMARY", "dbo" }, Names(filtered.GetTableByName("[sys].[sysclsobjs]")));
        }

        [Fact]
        public void DdlTypeNamesTranslateBothWaysAndCallerAliasesShareValues()
        {
            Assert.Equal("Create Table", DdlTypeNameTranslator.GetOperationName(DdlOperationTypes.CreateTable));
            // TableAlter translates to the same name as the AlterTable type read from the log.
            Assert.Equal("Alter Table", DdlTypeNameTranslator.GetOperationName(DdlOperationTypes.TableAlter));
            Assert.Equal(DdlOperationTypes.DropIndex, DdlTypeNameTranslator.GetOperationType("Drop Index"));
            Assert.Equal(DdlOperationTypes.Rebuild, DdlTypeNameTranslator.GetOperationType("Rebuild"));
            // A name with no matching type gives None.
            Assert.Equal(DdlOperationTypes.None, DdlTypeNameTranslator.GetOperationType("Format Disk"));
            // A type with no name gives "N/A".
            Assert.Equal("N/A", DdlTypeNameTranslator.GetOperationName(DdlOperationTypes.TruncateTable));
            // The upper-case alias has the same value as the named member, so either can be
            // compared.
            Assert.Equal(DdlOperationTypes.GrantPermissions, DdlOperationTypes.GRANT_STATEMENT);
        }
    }
}
