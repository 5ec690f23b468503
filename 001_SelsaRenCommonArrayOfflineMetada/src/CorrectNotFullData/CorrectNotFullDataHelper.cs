/*
 * Repairs incomplete offline copies of SQL Server system-table data by inserting placeholder rows
 * wherever a row points to a row that the referenced table lacks. Initialize loads a
 * version-specific rule set into m_data, keyed by the checked table's full name, and must run
 * before ProcessArrayDataSource. ProcessArrayDataSource walks the tables in the data source's
 * order, and ProcessTable hands each row to ProcessRow. ProcessRow tests every rule for that
 * table, scans the referenced table with FindByPredicate and, when nothing matches, builds a row
 * from the rule's fail columns, lets the optional GetData delegate replace it, and inserts it. A
 * shared map of finished tables tells ProcessRow when an inserted row must be checked at once,
 * because that table's own scan has already passed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SelsaRen.Common.ArrayOfflineMetadata.RowConditions;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.CorrectNotFullData
{
    /// <summary>
    /// Helper class for create constraint referenced metadata correction.
    /// </summary>
    internal class CorrectNotFullDataHelper
    {
        /// <summary>
        /// Rules grouped by the full name of the table whose rows are checked. Each list keeps
        /// registration order, which is the order ProcessRow applies them. Filled only by
        /// AddReferencedData and emptied at the start of each version's build.
        /// </summary>
        private readonly SortedDictionary<string, List<ReferencedData>> m_data = new SortedDictionary<string, List<ReferencedData>>();

        /// <summary>
        /// Optional caller hook that may supply a replacement for each placeholder row. When it is
        /// null, or returns null, GetInsertedRow keeps the fields built from the rule.
        /// </summary>
        private GetData m_getData = null;

        /// <summary>
        /// Version whose rules are currently in m_data. Initialize compares against it to skip
        /// rebuilding when the same version is requested again.
        /// </summary>
        private SqlServerVersion m_currentVersion;


        /// <summary>
        /// Prepares object to usage.
        /// </summary>
        /// <remarks>Should be invoked at first.</remarks>
        /// <param name="version">Microsoft SQL Server version.</param>
        /// <param name="inGetData">User delegate for insert data on column in addition to <paramref name="version"/> values.</param>
        public void Initialize(SqlServerVersion version, GetData inGetData)
        {
            // The delegate is replaced on every call, even when the version check below returns
            // early, so a caller can swap hooks without rebuilding the rules.
            m_getData = inGetData;

            // A repeated call with the same version keeps the existing rules, including the
            // DateTime.Now values captured when they were built.
            if (m_currentVersion == version)
            {
                return;
            }

            // Versions share rule builders: SS7 and SS2K use the dbo-schema table set, SS2K5 and
            // later use the sys-schema set, and SS2K11 through SS2K16 add further entries on top
            // of that set.
            switch (version)
            {
                case SqlServerVersion.SS7:
                case SqlServerVersion.SS2K:
                    Initialize2000();
                    break;

                case SqlServerVersion.SS2K5:
                    Initialize2005();
                    break;

                case SqlServerVersion.SS2K8:
                case SqlServerVersion.SS2K8R2:
                    Initialize2008();
                    break;

                case SqlServerVersion.SS2K11:
                case SqlServerVersion.SS2K14:
                case SqlServerVersion.SS2K16:
                    Initialize2011();
                    break;

                default:
                    // An unlisted version throws before m_currentVersion is updated or m_data is
                    // cleared, so the rules of the last successful call stay in place.
                    throw new ArgumentOutOfRangeException("version");
            }

            // Recorded only after the rules were built, so a later call with this version takes
            // the early return.
            m_currentVersion = version;
        }


        /// <summary>
        /// Corrects referenced metadata in <paramref name="dataSource"/>.
        /// </summary>
        /// <param name="dataSource">Data source needed correction.</param>
        public void ProcessArrayDataSource(ArrayOfflineDataSource dataSource)
        {
            // Names of tables whose own row scan has finished. Only the keys are used; every value
            // added is null.
            var processedTables = new SortedDictionary<string, object>();
            foreach (var table in dataSource.Tables)
            {
                // Runs before the table is recorded as processed, so inserts this table makes into
                // itself are not handled as inserts into a finished table. They are reached by
                // ProcessTable's own loop instead, if the insert grows Rows.
                ProcessTable(dataSource, table, processedTables);
                // SortedDictionary.Add throws ArgumentException if two tables share a full name.
                processedTables.Add(table.FullName, null);
            }
        }

        /// <summary>
        /// Linear scan that stops at the first row the predicate accepts. An empty row set yields
        /// false, which makes ProcessRow insert a placeholder.
        /// </summary>
        private static bool FindByPredicate(IEnumerable<IField[]> rows, RowPredicate predicate)
        {
            foreach (var row in rows)
            {
                if (predicate.IsTrue(row))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Registers a rule with no row condition by passing null to the full overload.
        /// </summary>
        private void AddReferencedData(string mainTable, string dependTable, IEnumerable<IReferencedColumn> mainColumns, IEnumerable<ReferencedColumn> dependedColumns, IEnumerable<IReferencedColumn> failColumns)
        {
            AddReferencedData(mainTable, dependTable, null, mainColumns, dependedColumns, failColumns);
        }

        /// <summary>
        /// The column lists go unchanged into a ReferencedData, whose GetRowPredicate builds the
        /// match test and whose GetFailRowData builds the placeholder. In every registration in
        /// this class, mainColumns and dependedColumns have the same length, one or two entries
        /// each.
        /// </summary>
        private void AddReferencedData(string mainTable, string dependTable, IRowCondition condition, IEnumerable<IReferencedColumn> mainColumns, IEnumerable<ReferencedColumn> dependedColumns, IEnumerable<IReferencedColumn> failColumns)
        {
            // Each call creates a new ReferencedData, so registering the same rule twice makes
            // ProcessRow run it twice.
            var referencedMetadata = new ReferencedData(dependTable, condition, mainColumns, dependedColumns, failColumns);
            List<ReferencedData> metadata;
            // TryGetValue followed by Add keeps exactly one list per main table. Later rules for
            // the same table are appended to the existing list.
            if (m_data.TryGetValue(mainTable, out metadata))
            {
                metadata.Add(referencedMetadata);
            }
            else
            {
                metadata = new List<ReferencedData> { referencedMetadata };
                m_data.Add(mainTable, metadata);
            }
        }

        /// <summary>
        /// Returns the row to insert: the delegate's row when it supplies one, otherwise the fields
        /// built from the rule.
        /// </summary>
        private IField[] GetInsertedRow(ArrayTable table, IField[] fields)
        {
            if (m_getData != null)
            {
                // The delegate receives the target table and the default fields, so it can return
                // an adjusted row, or null to accept the defaults.
                var row = m_getData(table, fields);
                if (row != null)
                {
                    // Only rows returned by the delegate go through PrepareDataRowValues against
                    // the table. Rule-built fields are returned as they are.
                    ArrayTable.PrepareDataRowValues(row, table);

                    return row;
                }
            }

            return fields;
        }

        /// <summary>
        /// Rules for SS7 and SS2K data, whose system tables are named in the dbo schema.
        /// </summary>
        private void Initialize2000()
        {
            // Clears any earlier version's rules so the lists are rebuilt rather than appended to.
            m_data.Clear();
            // A sysobjects row with a non-zero column 9 and one of the seven listed codes in
            // column 3 needs a sysobjects row whose column 2 equals its column 9. Otherwise an
            // 11-value "U " row is added, named from the "unknown_table_{0}" template over column
            // 9. DateTime is a value type, so DateTime.Now is fixed when this rule is built and
            // shared by all placeholders from one build.
            AddReferencedData("[dbo].[sysobjects]", "[dbo].[sysobjects]", new LogicalRowCondition(new IRowCondition[] { new RowCondition(9, 0, ConditionType.NotEqual), new LogicalRowCondition(new[] { new RowCondition(3, "C "), new RowCondition(3, "D "), new RowCondition(3, "F "), new RowCondition(3, "PK"), new RowCondition(3, "TA"), new RowCondition(3, "TR"), new RowCondition(3, "UQ") }, LogicalConditionType.Or) }), new IReferencedColumn[] { new ReferencedColumn(9) }, new ReferencedColumn[] { new ReferencedColumn(2) }, new IReferencedColumn[] { new StringFormatReferencedColumn("unknown_table_{0}", 9), new ReferencedColumn(9), new ConstReferencedColumn("U "), new ConstReferencedColumn((short)0), new ConstReferencedColumn((short)0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn((short)0) });
            // Has no condition, so every sysobjects row must have a sysusers row whose column 1
            // equals its column 4. The placeholder copies that value and names the user from the
            // "unknown_user_{0}" template.
            AddReferencedData("[dbo].[sysobjects]", "[dbo].[sysusers]", new IReferencedColumn[] { new ReferencedColumn(4) }, new ReferencedColumn[] { new ReferencedColumn(1) }, new IReferencedColumn[] { new ReferencedColumn(4), new ConstReferencedColumn((short)0), new StringFormatReferencedColumn("unknown_user_{0}", 4), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn((short)0), new ConstReferencedColumn(DBNull.Value) });
            // Limited by a condition on column 3 being "TR". The placeholder's last value is the
            // TRIGGER_BODY_MISSING resource text, encoded as bytes in the Windows-1252 code page
            // rather than stored as a string.
            AddReferencedData("[dbo].[sysobjects]", "[dbo].[syscomments]", new RowCondition(3, "TR"), new IReferencedColumn[] { new ReferencedColumn(2) }, new ReferencedColumn[] { new ReferencedColumn(1) }, new IReferencedColumn[] { new ReferencedColumn(2), new ConstReferencedColumn((short)0), new ConstReferencedColumn((short)1), new ConstReferencedColumn((short)2), new ConstReferencedColumn(System.Text.Encoding.GetEncoding(1252).GetBytes(Properties.Resources.TRIGGER_BODY_MISSING)) });
            // syscolumns column 5 must match a systypes column 4. The placeholder's first value is
            // the "unknown_type_{0}" template, and column 5's value appears again as its fourth
            // value.
            AddReferencedData("[dbo].[syscolumns]", "[dbo].[systypes]", new IReferencedColumn[] { new ReferencedColumn(5) }, new ReferencedColumn[] { new ReferencedColumn(4) }, new IReferencedColumn[] { new StringFormatReferencedColumn("unknown_type_{0}", 5), new ConstReferencedColumn((byte)0), new ConstReferencedColumn((byte)0), new ReferencedColumn(5), new ConstReferencedColumn((short)0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn((short)0), new ConstReferencedColumn((short)0), new ConstReferencedColumn(0) });
            // This rule and the next share the same depend table and key, and differ by their
            // condition on column 16, (short)0 or (short)1. The first adds a "U " row named from
            // "unknown_table_{0}", the second a "P " row named from "unknown_proc_{0}".
            AddReferencedData("[dbo].[syscolumns]", "[dbo].[sysobjects]", new RowCondition(16, (short)0), new IReferencedColumn[] { new ReferencedColumn(2) }, new ReferencedColumn[] { new ReferencedColumn(2) }, new IReferencedColumn[] { new StringFormatReferencedColumn("unknown_table_{0}", 2), new ReferencedColumn(2), new ConstReferencedColumn("U "), new ConstReferencedColumn((short)0), new ConstReferencedColumn((short)0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn((short)0) });
            AddReferencedData("[dbo].[syscolumns]", "[dbo].[sysobjects]", new RowCondition(16, (short)1), new IReferencedColumn[] { new ReferencedColumn(2) }, new ReferencedColumn[] { new ReferencedColumn(2) }, new IReferencedColumn[] { new StringFormatReferencedColumn("unknown_proc_{0}", 2), new ReferencedColumn(2), new ConstReferencedColumn("P "), new ConstReferencedColumn((short)0), new ConstReferencedColumn((short)0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn((short)0) });
            // systypes column 10 is checked against sysusers with the same placeholder shape used
            // for sysobjects column 4.
            AddReferencedData("[dbo].[systypes]", "[dbo].[sysusers]", new IReferencedColumn[] { new ReferencedColumn(10) }, new ReferencedColumn[] { new ReferencedColumn(1) }, new IReferencedColumn[] { new ReferencedColumn(10), new ConstReferencedColumn((short)0), new StringFormatReferencedColumn("unknown_user_{0}", 10), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn((short)0), new ConstReferencedColumn(DBNull.Value) });
            // sysindexes rows, and syspermissions rows in the next rule, need a sysobjects row
            // keyed by their column 1, with the same "U " placeholder shape as the sysobjects
            // self-check.
            AddReferencedData("[dbo].[sysindexes]", "[dbo].[sysobjects]", new IReferencedColumn[] { new ReferencedColumn(1) }, new ReferencedColumn[] { new ReferencedColumn(2) }, new IReferencedColumn[] { new StringFormatReferencedColumn("unknown_table_{0}", 1), new ReferencedColumn(1), new ConstReferencedColumn("U "), new ConstReferencedColumn((short)0), new ConstReferencedColumn((short)0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn((short)0) });
            AddReferencedData("[dbo].[syspermissions]", "[dbo].[sysobjects]", new IReferencedColumn[] { new ReferencedColumn(1) }, new ReferencedColumn[] { new ReferencedColumn(2) }, new IReferencedColumn[] { new StringFormatReferencedColumn("unknown_table_{0}", 1), new ReferencedColumn(1), new ConstReferencedColumn("U "), new ConstReferencedColumn((short)0), new ConstReferencedColumn((short)0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn((short)0) });
            // Two separate rules check syspermissions columns 2 and 3 against sysusers, and both
            // run for each row. When both columns hold the same missing value, the first rule's
            // insert can satisfy the second, provided the new row is visible in Rows.
            AddReferencedData("[dbo].[syspermissions]", "[dbo].[sysusers]", new IReferencedColumn[] { new ReferencedColumn(2) }, new ReferencedColumn[] { new ReferencedColumn(1) }, new IReferencedColumn[] { new ReferencedColumn(2), new ConstReferencedColumn((short)0), new StringFormatReferencedColumn("unknown_user_{0}", 2), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn((short)0), new ConstReferencedColumn(DBNull.Value) });
            AddReferencedData("[dbo].[syspermissions]", "[dbo].[sysusers]", new IReferencedColumn[] { new ReferencedColumn(3) }, new ReferencedColumn[] { new ReferencedColumn(1) }, new IReferencedColumn[] { new ReferencedColumn(3), new ConstReferencedColumn((short)0), new StringFormatReferencedColumn("unknown_user_{0}", 3), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn((short)0), new ConstReferencedColumn(DBNull.Value) });
        }

        /// <summary>
        /// Rules for SS2K5 data, whose system tables are named in the sys schema. Initialize2008
        /// and Initialize2011 reuse them.
        /// </summary>
        private void Initialize2005()
        {
            // Starting from an empty map means that a call from Initialize2011 gets freshly built
            // lists to extend.
            m_data.Clear();
            // The key has two parts: column 3 of the checked row and the constant (byte)50,
            // compared with sysclsobjs columns 2 and 1. The constant is also written as the
            // placeholder's first value.
            AddReferencedData("[sys].[sysschobjs]", "[sys].[sysclsobjs]", new IReferencedColumn[] { new ReferencedColumn(3), new ConstReferencedColumn((byte)50) }, new ReferencedColumn[] { new ReferencedColumn(2), new ReferencedColumn(1) }, new IReferencedColumn[] { new ConstReferencedColumn((byte)50), new ReferencedColumn(3), new StringFormatReferencedColumn("unknown_schema_{0}", 3), new ConstReferencedColumn(0), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now) });
            // The sys-schema form of the self-check: rows with a non-zero column 7 and one of the
            // seven listed codes in column 6 need a sysschobjs row whose column 1 equals their
            // column 7. The placeholder has 11 values here; Initialize2011 appends a twelfth.
            AddReferencedData("[sys].[sysschobjs]", "[sys].[sysschobjs]", new LogicalRowCondition(new IRowCondition[] { new RowCondition(7, 0, ConditionType.NotEqual), new LogicalRowCondition(new[] { new RowCondition(6, "C "), new RowCondition(6, "D "), new RowCondition(6, "F "), new RowCondition(6, "PK"), new RowCondition(6, "TA"), new RowCondition(6, "TR"), new RowCondition(6, "UQ") }, LogicalConditionType.Or) }), new IReferencedColumn[] { new ReferencedColumn(7) }, new ReferencedColumn[] { new ReferencedColumn(1) }, new IReferencedColumn[] { new ReferencedColumn(7), new StringFormatReferencedColumn("unknown_table_{0}", 7), new ConstReferencedColumn(0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn("U "), new ConstReferencedColumn(0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now) });
            // Up to two sysobjvalues placeholders can come from one checked row. "TA" or "TR" rows
            // are checked under (byte)70, and "TR" rows are also checked under (byte)1 by the next
            // rule, so list order decides insert order.
            AddReferencedData("[sys].[sysschobjs]", "[sys].[sysobjvalues]", new LogicalRowCondition(new[] { new RowCondition(6, "TA"), new RowCondition(6, "TR") }, LogicalConditionType.Or), new IReferencedColumn[] { new ReferencedColumn(1), new ConstReferencedColumn((byte)70) }, new ReferencedColumn[] { new ReferencedColumn(2), new ReferencedColumn(1) }, new IReferencedColumn[] { new ConstReferencedColumn((byte)70), new ReferencedColumn(1), new ConstReferencedColumn(2), new ConstReferencedColumn(1), new ConstReferencedColumn(1), new ConstReferencedColumn(DBNull.Value) });
            // Trigger placeholders here, and check-constraint placeholders in the next rule, store
            // their resource text as Windows-1252 bytes in the last value.
            AddReferencedData("[sys].[sysschobjs]", "[sys].[sysobjvalues]", new RowCondition(6, "TR"), new IReferencedColumn[] { new ReferencedColumn(1), new ConstReferencedColumn((byte)1) }, new ReferencedColumn[] { new ReferencedColumn(2), new ReferencedColumn(1) }, new IReferencedColumn[] { new ConstReferencedColumn((byte)1), new ReferencedColumn(1), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(2), new ConstReferencedColumn(System.Text.Encoding.GetEncoding(1252).GetBytes(Properties.Resources.TRIGGER_BODY_MISSING)) });
            AddReferencedData("[sys].[sysschobjs]", "[sys].[sysobjvalues]", new RowCondition(6, "C "), new IReferencedColumn[] { new ReferencedColumn(1), new ConstReferencedColumn((byte)1) }, new ReferencedColumn[] { new ReferencedColumn(2), new ReferencedColumn(1) }, new IReferencedColumn[] { new ConstReferencedColumn((byte)1), new ReferencedColumn(1), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(2), new ConstReferencedColumn(System.Text.Encoding.GetEncoding(1252).GetBytes(Properties.Resources.CHECK_CONSTRAINT_BODY_MISSING)) });
            // Rows whose column 6 is "F " get three syssingleobjrefs checks, keyed by column 1
            // together with (byte)27, (byte)28 and (byte)29. Only the (byte)28 placeholder also
            // copies the checked row's column 7.
            AddReferencedData("[sys].[sysschobjs]", "[sys].[syssingleobjrefs]", new RowCondition(6, "F "), new IReferencedColumn[] { new ReferencedColumn(1), new ConstReferencedColumn((byte)27) }, new ReferencedColumn[] { new ReferencedColumn(2), new ReferencedColumn(1) }, new IReferencedColumn[] { new ConstReferencedColumn((byte)27), new ReferencedColumn(1), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(1), new ConstReferencedColumn(0) });
            AddReferencedData("[sys].[sysschobjs]", "[sys].[syssingleobjrefs]", new RowCondition(6, "F "), new IReferencedColumn[] { new ReferencedColumn(1), new ConstReferencedColumn((byte)28) }, new ReferencedColumn[] { new ReferencedColumn(2), new ReferencedColumn(1) }, new IReferencedColumn[] { new ConstReferencedColumn((byte)28), new ReferencedColumn(1), new ConstReferencedColumn(1), new ReferencedColumn(7), new ConstReferencedColumn(0), new ConstReferencedColumn(0) });
            AddReferencedData("[sys].[sysschobjs]", "[sys].[syssingleobjrefs]", new RowCondition(6, "F "), new IReferencedColumn[] { new ReferencedColumn(1), new ConstReferencedColumn((byte)29) }, new ReferencedColumn[] { new ReferencedColumn(2), new ReferencedColumn(1) }, new IReferencedColumn[] { new ConstReferencedColumn((byte)29), new ReferencedColumn(1), new ConstReferencedColumn(1), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(0) });
            // Rows with "C " in column 6 and a non-zero column 9 need a syscolpars row keyed by
            // their columns 7 and 9. The placeholder names the column from the
            // "unknown_column_{0}" template over column 9.
            AddReferencedData("[sys].[sysschobjs]", "[sys].[syscolpars]", new LogicalRowCondition(new[] { new RowCondition(6, "C "), new RowCondition(9, 0, ConditionType.NotEqual) }), new IReferencedColumn[] { new ReferencedColumn(7), new ReferencedColumn(9) }, new ReferencedColumn[] { new ReferencedColumn(1), new ReferencedColumn(3) }, new IReferencedColumn[] { new ReferencedColumn(7), new ConstReferencedColumn((short)0), new ReferencedColumn(9), new StringFormatReferencedColumn("unknown_column_{0}", 9), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn((short)0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn((short)0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ReferencedColumn(1), new ConstReferencedColumn(DBNull.Value) });
            // Has no condition, so every syscolpars row needs a sysscalartypes row whose column 1
            // equals its column 6.
            AddReferencedData("[sys].[syscolpars]", "[sys].[sysscalartypes]", new IReferencedColumn[] { new ReferencedColumn(6) }, new ReferencedColumn[] { new ReferencedColumn(1) }, new IReferencedColumn[] { new ReferencedColumn(6), new ConstReferencedColumn(0), new StringFormatReferencedColumn("unknown_type_{0}", 6), new ConstReferencedColumn((byte)0), new ConstReferencedColumn((short)0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(0), new ConstReferencedColumn(0) });
            // Limited by a not-equal-zero condition on column 13. Other values must exist in
            // sysnsobjs under the (byte)27 key, or a placeholder named from
            // "unknown_xml_collection_{0}" is added.
            AddReferencedData("[sys].[syscolpars]", "[sys].[sysnsobjs]", new RowCondition(13, 0, ConditionType.NotEqual), new IReferencedColumn[] { new ReferencedColumn(13), new ConstReferencedColumn((byte)27) }, new ReferencedColumn[] { new ReferencedColumn(2), new ReferencedColumn(1) }, new IReferencedColumn[] { new ConstReferencedColumn((byte)27), new ReferencedColumn(13), new StringFormatReferencedColumn("unknown_xml_collection_{0}", 13), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now) });
            // Follows the dbo syscolumns pair: column 2 equal to (short)0 yields a "U "
            // placeholder, and (short)1 yields a "P " placeholder in the next rule, both keyed by
            // column 1.
            AddReferencedData("[sys].[syscolpars]", "[sys].[sysschobjs]", new RowCondition(2, (short)0), new IReferencedColumn[] { new ReferencedColumn(1) }, new ReferencedColumn[] { new ReferencedColumn(1) }, new IReferencedColumn[] { new ReferencedColumn(1), new StringFormatReferencedColumn("unknown_table_{0}", 1), new ConstReferencedColumn(0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn("U "), new ConstReferencedColumn(0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now) });
            AddReferencedData("[sys].[syscolpars]", "[sys].[sysschobjs]", new RowCondition(2, (short)1), new IReferencedColumn[] { new ReferencedColumn(1) }, new ReferencedColumn[] { new ReferencedColumn(1) }, new IReferencedColumn[] { new ReferencedColumn(1), new StringFormatReferencedColumn("unknown_proc_{0}", 1), new ConstReferencedColumn(0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn("P "), new ConstReferencedColumn(0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now) });
            // sysscalartypes column 2 is checked under the (byte)50 key. Unlike the sysschobjs
            // version of this rule, its last four placeholder values are all DBNull and it carries
            // no timestamps.
            AddReferencedData("[sys].[sysscalartypes]", "[sys].[sysclsobjs]", new IReferencedColumn[] { new ReferencedColumn(2), new ConstReferencedColumn((byte)50) }, new ReferencedColumn[] { new ReferencedColumn(2), new ReferencedColumn(1) }, new IReferencedColumn[] { new ConstReferencedColumn((byte)50), new ReferencedColumn(2), new StringFormatReferencedColumn("unknown_schema_{0}", 2), new ConstReferencedColumn(0), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DBNull.Value) });
            // sysclsobjs rows whose column 1 is (byte)50 need a syssingleobjrefs row keyed by
            // their column 2 and that same constant.
            AddReferencedData("[sys].[sysclsobjs]", "[sys].[syssingleobjrefs]", new RowCondition(1, (byte)50), new IReferencedColumn[] { new ReferencedColumn(2), new ConstReferencedColumn((byte)50) }, new ReferencedColumn[] { new ReferencedColumn(2), new ReferencedColumn(1) }, new IReferencedColumn[] { new ConstReferencedColumn((byte)50), new ReferencedColumn(2), new ConstReferencedColumn(0), new ConstReferencedColumn(4), new ConstReferencedColumn(0), new ConstReferencedColumn(0) });
            // sysidxstats rows need their sysschobjs row through column 1. When column 9 is
            // non-zero, the next rule also requires a sysclsobjs row keyed with (byte)31, named
            // from "unknown_fg_{0}".
            AddReferencedData("[sys].[sysidxstats]", "[sys].[sysschobjs]", new IReferencedColumn[] { new ReferencedColumn(1) }, new ReferencedColumn[] { new ReferencedColumn(1) }, new IReferencedColumn[] { new ReferencedColumn(1), new StringFormatReferencedColumn("unknown_table_{0}", 1), new ConstReferencedColumn(0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn("U "), new ConstReferencedColumn(0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now) });
            AddReferencedData("[sys].[sysidxstats]", "[sys].[sysclsobjs]", new RowCondition(9, 0, ConditionType.NotEqual), new IReferencedColumn[] { new ReferencedColumn(9), new ConstReferencedColumn((byte)31) }, new ReferencedColumn[] { new ReferencedColumn(2), new ReferencedColumn(1) }, new IReferencedColumn[] { new ConstReferencedColumn((byte)31), new ReferencedColumn(9), new StringFormatReferencedColumn("unknown_fg_{0}", 9), new ConstReferencedColumn(0), new ConstReferencedColumn("FG"), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now) });
            // sysiscols is checked against syscolpars by its columns 1 and 5, and against
            // sysidxstats by its columns 1 and 2 in the next rule.
            AddReferencedData("[sys].[sysiscols]", "[sys].[syscolpars]", new IReferencedColumn[] { new ReferencedColumn(1), new ReferencedColumn(5) }, new ReferencedColumn[] { new ReferencedColumn(1), new ReferencedColumn(3) }, new IReferencedColumn[] { new ReferencedColumn(1), new ConstReferencedColumn((short)0), new ReferencedColumn(5), new StringFormatReferencedColumn("unknown_column_{0}", 5), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn((short)0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn((short)0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(DBNull.Value) });
            AddReferencedData("[sys].[sysiscols]", "[sys].[sysidxstats]", new IReferencedColumn[] { new ReferencedColumn(1), new ReferencedColumn(2) }, new ReferencedColumn[] { new ReferencedColumn(1), new ReferencedColumn(2) }, new IReferencedColumn[] { new ReferencedColumn(1), new ReferencedColumn(2), new StringFormatReferencedColumn("unknown_index_{0}", 2), new ConstReferencedColumn(1), new ConstReferencedColumn(0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DBNull.Value) });
            // sysprivs rows whose column 1 is (byte)1 are split by column 3. Zero checks
            // sysschobjs by column 2; non-zero checks syscolpars by columns 2 and 3. Rows with
            // (byte)6 in column 1 check sysscalartypes instead.
            AddReferencedData("[sys].[sysprivs]", "[sys].[sysschobjs]", new LogicalRowCondition(new[] { new RowCondition(1, (byte)1), new RowCondition(3, 0) }), new IReferencedColumn[] { new ReferencedColumn(2) }, new ReferencedColumn[] { new ReferencedColumn(1) }, new IReferencedColumn[] { new ReferencedColumn(2), new StringFormatReferencedColumn("unknown_table_{0}", 2), new ConstReferencedColumn(0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn("U "), new ConstReferencedColumn(0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now) });
            AddReferencedData("[sys].[sysprivs]", "[sys].[syscolpars]", new LogicalRowCondition(new[] { new RowCondition(1, (byte)1), new RowCondition(3, 0, ConditionType.NotEqual) }), new IReferencedColumn[] { new ReferencedColumn(2), new ReferencedColumn(3) }, new ReferencedColumn[] { new ReferencedColumn(1), new ReferencedColumn(3) }, new IReferencedColumn[] { new ReferencedColumn(2), new ConstReferencedColumn((short)0), new ReferencedColumn(3), new StringFormatReferencedColumn("unknown_column_{0}", 3), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn((short)0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn((short)0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(DBNull.Value) });
            AddReferencedData("[sys].[sysprivs]", "[sys].[sysscalartypes]", new RowCondition(1, (byte)6), new IReferencedColumn[] { new ReferencedColumn(2) }, new ReferencedColumn[] { new ReferencedColumn(1) }, new IReferencedColumn[] { new ReferencedColumn(2), new ConstReferencedColumn(0), new StringFormatReferencedColumn("unknown_type_{0}", 2), new ConstReferencedColumn((byte)0), new ConstReferencedColumn((short)0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(0), new ConstReferencedColumn(0) });
            // Columns 4 and 5 are each checked against sysowners in separate rules with identical
            // placeholder shapes.
            AddReferencedData("[sys].[sysprivs]", "[sys].[sysowners]", new IReferencedColumn[] { new ReferencedColumn(4) }, new ReferencedColumn[] { new ReferencedColumn(1) }, new IReferencedColumn[] { new ReferencedColumn(4), new StringFormatReferencedColumn("unknown_user_{0}", 4), new ConstReferencedColumn("S"), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(string.Empty), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now) });
            AddReferencedData("[sys].[sysprivs]", "[sys].[sysowners]", new IReferencedColumn[] { new ReferencedColumn(5) }, new ReferencedColumn[] { new ReferencedColumn(1) }, new IReferencedColumn[] { new ReferencedColumn(5), new StringFormatReferencedColumn("unknown_user_{0}", 5), new ConstReferencedColumn("S"), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(string.Empty), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now) });
            // sysnsobjs column 4 is checked under the (byte)50 key of sysclsobjs.
            AddReferencedData("[sys].[sysnsobjs]", "[sys].[sysclsobjs]", new IReferencedColumn[] { new ReferencedColumn(4), new ConstReferencedColumn((byte)50) }, new ReferencedColumn[] { new ReferencedColumn(2), new ReferencedColumn(1) }, new IReferencedColumn[] { new ConstReferencedColumn((byte)50), new ReferencedColumn(4), new StringFormatReferencedColumn("unknown_schema_{0}", 4), new ConstReferencedColumn(0), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DBNull.Value), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now) });
            // syssingleobjrefs rows with (byte)27, 28 or 29 in column 1 need two sysschobjs rows.
            // Column 2 needs an "FK" placeholder that copies column 4, and column 4 needs a "U "
            // placeholder. Rows created by the "F " rules above carry these constants, so when
            // syssingleobjrefs is already processed, ProcessRow runs these rules on them at once.
            AddReferencedData("[sys].[syssingleobjrefs]", "[sys].[sysschobjs]", new LogicalRowCondition(new[] { new RowCondition(1, (byte)27), new RowCondition(1, (byte)28), new RowCondition(1, (byte)29) }, LogicalConditionType.Or), new[] { new ReferencedColumn(2) }, new ReferencedColumn[] { new ReferencedColumn(1) }, new IReferencedColumn[] { new ReferencedColumn(2), new StringFormatReferencedColumn("unknown_fk_{0}", 2), new ConstReferencedColumn(0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn("FK"), new ReferencedColumn(4), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now) });
            AddReferencedData("[sys].[syssingleobjrefs]", "[sys].[sysschobjs]", new LogicalRowCondition(new[] { new RowCondition(1, (byte)27), new RowCondition(1, (byte)28), new RowCondition(1, (byte)29) }, LogicalConditionType.Or), new[] { new ReferencedColumn(4) }, new ReferencedColumn[] { new ReferencedColumn(1) }, new IReferencedColumn[] { new ReferencedColumn(4), new StringFormatReferencedColumn("unknown_table_{0}", 4), new ConstReferencedColumn(0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn("U "), new ConstReferencedColumn(0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now) });
            // Only the (byte)28 and (byte)29 kinds also need a syscolpars row keyed by columns 4
            // and 5.
            AddReferencedData("[sys].[syssingleobjrefs]", "[sys].[syscolpars]", new LogicalRowCondition(new[] { new RowCondition(1, (byte)28), new RowCondition(1, (byte)29) }, LogicalConditionType.Or), new[] { new ReferencedColumn(4), new ReferencedColumn(5) }, new ReferencedColumn[] { new ReferencedColumn(1), new ReferencedColumn(3) }, new IReferencedColumn[] { new ReferencedColumn(4), new ConstReferencedColumn((short)0), new ReferencedColumn(5), new StringFormatReferencedColumn("unknown_column_{0}", 5), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn((short)0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn((byte)0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn((short)0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(0), new ConstReferencedColumn(DBNull.Value) });
        }

        /// <summary>
        /// SS2K8 and SS2K8R2 use the SS2K5 rules unchanged.
        /// </summary>
        private void Initialize2008()
        {
            Initialize2005();
        }

        /// <summary>
        /// SS2K11 and later use the SS2K5 rules, with one more value on each sysschobjs placeholder
        /// and two extra syssingleobjrefs checks.
        /// </summary>
        private void Initialize2011()
        {
            Initialize2008();

            // Only the inner FailColumns lists are changed and no key is added or removed, so
            // enumerating the SortedDictionary stays valid.
            foreach (var pair in m_data)
            {
                foreach (var metadata in pair.Value)
                {
                    // string.Equals is an exact ordinal match. All seven rules that target
                    // sysschobjs have 11 fail values, so each grows from 11 to 12. The guard
                    // leaves any list already at 12 or more unchanged.
                    if (string.Equals(metadata.DependTable, "[sys].[sysschobjs]") && metadata.FailColumns.Count < 12)
                    {
                        // Appended last, so the new value becomes the twelfth placeholder value,
                        // after the two timestamps.
                        metadata.FailColumns.Add(new ConstReferencedColumn(0));
                    }
                }
            }

            // Added after the loop, so the loop leaves these rules unchanged. Column 1 values
            // (byte)7 and (byte)8 each need a sysclsobjs row keyed by column 4 and (byte)31, named
            // from "unknown_fg_{0}".
            AddReferencedData("[sys].[syssingleobjrefs]", "[sys].[sysclsobjs]", new RowCondition(1, (byte)7), new IReferencedColumn[] { new ReferencedColumn(4), new ConstReferencedColumn((byte)31) }, new ReferencedColumn[] { new ReferencedColumn(2), new ReferencedColumn(1) }, new IReferencedColumn[] { new ConstReferencedColumn((byte)31), new ReferencedColumn(4), new StringFormatReferencedColumn("unknown_fg_{0}", 4), new ConstReferencedColumn(0), new ConstReferencedColumn("FG"), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now) });
            AddReferencedData("[sys].[syssingleobjrefs]", "[sys].[sysclsobjs]", new RowCondition(1, (byte)8), new IReferencedColumn[] { new ReferencedColumn(4), new ConstReferencedColumn((byte)31) }, new ReferencedColumn[] { new ReferencedColumn(2), new ReferencedColumn(1) }, new IReferencedColumn[] { new ConstReferencedColumn((byte)31), new ReferencedColumn(4), new StringFormatReferencedColumn("unknown_fg_{0}", 4), new ConstReferencedColumn(0), new ConstReferencedColumn("FG"), new ConstReferencedColumn(0), new ConstReferencedColumn(DateTime.Now), new ConstReferencedColumn(DateTime.Now) });
        }

        /// <summary>
        /// Checks one row against all rules of its table, inserting a placeholder into the depend
        /// table for each rule that finds no match. Rules run in list order, so a placeholder added
        /// by an earlier rule can satisfy a later one.
        /// </summary>
        private void ProcessRow(ArrayOfflineDataSource dataSource, ArrayTable mainTable, IEnumerable<ReferencedData> referencedDatas, IField[] row, IDictionary<string, object> processedTables)
        {
            // Wraps the raw fields with their table so conditions and column readers can take
            // values from this row.
            var arrayRow = new ArrayRow(mainTable, row);
            foreach (var referencedMetadata in referencedDatas)
            {
                // IsAllowedProcess applies the rule's row condition. A rejected row skips this
                // rule only.
                if (referencedMetadata.IsAllowedProcess(arrayRow))
                {
                    // Looked up by the rule's DependTable name on every check.
                    var dependTable = dataSource.GetTableByName(referencedMetadata.DependTable);
                    // The predicate is built from this row's values, so it is rebuilt for each row
                    // and each rule.
                    var rowPredicate = referencedMetadata.GetRowPredicate(arrayRow, dependTable);
                    if (!FindByPredicate(dependTable.Rows, rowPredicate))
                    {
                        // Placeholder values come from the rule's fail columns, evaluated against
                        // the checked row.
                        var insertFields = referencedMetadata.GetFailRowData(arrayRow);

                        var insertFieldsPrepared = GetInsertedRow(dependTable, insertFields);

                        // PrepareInsert comes before ExecutePrepared. The row inserted is the
                        // prepared one, which may be the delegate's row rather than the rule's raw
                        // fields.
                        dependTable.PrepareInsert(insertFieldsPrepared);
                        dependTable.ExecutePrepared();

                        // Process depend metadata for each inserted row of an already processed table
                        List<ReferencedData> nextReferencedDatas;
                        // A table in processedTables has finished its own scan and would never see
                        // this new row, so its rules are applied to the inserted row here. For a
                        // table not yet processed, the row is left to that table's later scan.
                        if (processedTables.ContainsKey(referencedMetadata.DependTable) &&
                             m_data.TryGetValue(referencedMetadata.DependTable, out nextReferencedDatas))
                        {
                            // Recurses with the row as inserted, so checks use the delegate's
                            // values when it supplied some. Rows inserted at this level can
                            // trigger further lookups and inserts in turn.
                            ProcessRow(dataSource, dependTable, nextReferencedDatas, insertFieldsPrepared, processedTables);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the table's rules to each of its rows. A table with no rules in m_data is
        /// skipped.
        /// </summary>
        private void ProcessTable(ArrayOfflineDataSource dataSource, ArrayTable mainTable, IDictionary<string, object> processedTables)
        {
            List<ReferencedData> referencedDatas;
            if (m_data.TryGetValue(mainTable.FullName, out referencedDatas))
            {
                // Rows.Count is read again on every pass. If inserts into this same table, such as
                // from a self-referencing rule, grow Rows, the new rows are checked too.
                for (var i = 0; i < mainTable.Rows.Count; ++i)
                {
                    var row = mainTable.Rows[i];

                    ProcessRow(dataSource, mainTable, referencedDatas, row, processedTables);
                }
            }
        }
    }
}
