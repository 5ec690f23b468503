/*
 * Helpers for DDL auditing that turn hex text into bytes, compare field values, list the names of
 * changed columns in an update, pick the row that a DML log operation represents, and build
 * version-dependent sets of system table names. The public Hex2Byte reads the string two digit
 * characters at a time and hands each pair to the private two-character overload, which builds the
 * byte from two calls to the one-character overload. EqualsField hands binary-typed fields to
 * EqualsSqlBytes. The remaining methods share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;

using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Engine;

namespace SelsaRen.Common.DdlAuditing.Helpers
{
    /// <summary>
    /// Class with various helper methods for DDL auditing
    /// </summary>
    internal static class DdlAuditingHelper
    {
        /// <summary>
        /// Convert a hexadecimal number in string format to its byte[] equivalence
        /// </summary>
        /// <param name="hexNumberString">The hexadecimal number in string format will be converted to its byte[] equivalence</param>
        /// <returns>Hex number in byte array format equivalence</returns>
        public static byte[] Hex2Byte(string hexNumberString)
        {
            // i is the read position in the input and j counts the bytes written so far.
            int i = 0;
            int j = 0;

            // The prefix test ignores case, so "0x" and "0X" are both skipped by starting the read
            // at index 2.
            if (hexNumberString.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                i = 2;
            }
            // The buffer holds half the full length, counting the prefix and any skipped
            // characters, so it is an upper bound. For example, "0x1A2B" has length 6, so 3 slots
            // are made and only 2 are filled.
            byte[] hexValue = new byte[hexNumberString.Length / 2];
            while (i < hexNumberString.Length)
            {
                char chLeft = hexNumberString[i++];
                // Backslashes, carriage returns and line feeds before a digit are skipped, so hex
                // text split across lines or with escape characters still pairs up digit
                // characters.
                while (chLeft == '\\' || chLeft == '\r' || chLeft == '\n')
                {
                    chLeft = hexNumberString[i++];
                }
                // The second digit of each pair is read the same way after the first, so it always
                // gives the low nibble.
                char chRight = hexNumberString[i++];
                while (chRight == '\\' || chRight == '\r' || chRight == '\n')
                {
                    chRight = hexNumberString[i++];
                }
                // Example: for "0x1A" the pair is '1' and 'A', which gives 1 * 16 + 10 = 26
                // (0x1A).
                hexValue[j++] = Hex2Byte(chLeft, chRight);
            }
            // Shrinks the array when the prefix or skipped characters made the buffer larger than
            // the number of bytes written. For "0x1A2B" the array goes from 3 to 2 bytes.
            if (hexValue.Length != j)
            {
                Array.Resize(ref hexValue, j);
            }
            return hexValue;
        }

        /// <summary>
        /// virtual member function comparison
        /// </summary>
        /// <param name="field1">First instance of Field to be compared</param>
        /// <param name="field2">Second instance of Field to be compared</param>
        /// <returns>True if equals</returns>
        internal static bool EqualsField(Field field1, Field field2)
        {
            // A null reference on either side gives false, even when both are null. EqualsSqlBytes
            // treats two null references the other way.
            if (field1 == null || field2 == null)
            {
                return false;
            }
            // Two database NULLs count as equal whatever their types are, so this check comes
            // before any type test.
            if (field1.IsNull && field2.IsNull)
            {
                return true;
            }
            // Content comparison is used only when both fields are Binary, ImageN or VarBinary.
            // Any other mix, including one binary and one non-binary field, falls through to the
            // operator below.
            if (field1.Type == DatabaseFieldType.Binary
                || field1.Type == DatabaseFieldType.ImageN
                || field1.Type == DatabaseFieldType.VarBinary)
            {
                if (field2.Type == DatabaseFieldType.Binary
                    || field2.Type == DatabaseFieldType.ImageN
                    || field2.Type == DatabaseFieldType.VarBinary)
                {
                    // The "as" cast yields null when the value is not SqlBytes. EqualsSqlBytes
                    // then treats two such nulls as equal.
                    SqlBytes field1Value = field1.GetValue() as SqlBytes;
                    SqlBytes field2Value = field2.GetValue() as SqlBytes;
                    return EqualsSqlBytes(field1Value, field2Value);
                }
            }
            // All non-binary cases use the == operator of Field.
            return field1 == field2;
        }

        /// <summary>
        /// Member function for comparison of 2 SqlBytes
        /// </summary>
        /// <param name="bytes1">First instance of SqlBytes to be compared</param>
        /// <param name="bytes2">Second instance of SqlBytes to be compared</param>
        /// <returns>True if equals</returns>
        internal static bool EqualsSqlBytes(SqlBytes bytes1, SqlBytes bytes2)
        {
            // Checks run in a fixed order: null references first, then SQL NULL through IsNull,
            // then length, then content. A value that is not SQL NULL never matches one that is.
            if (bytes1 == null && bytes2 == null)
            {
                return true;
            }
            if (bytes1 == null || bytes2 == null)
            {
                return false;
            }
            if (bytes1.IsNull && bytes2.IsNull)
            {
                return true;
            }
            if (bytes1.IsNull || bytes2.IsNull)
            {
                return false;
            }
            // A length mismatch returns false at once, so the byte loop only runs on inputs of the
            // same size.
            if (bytes1.Length != bytes2.Length)
            {
                return false;
            }
            // Compares one byte at a time through the indexer and stops at the first byte that
            // differs.
            for (int i = 0; i < bytes1.Length; ++i)
            {
                if (bytes1[i] != bytes2[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gets modified fields for specified operation
        /// </summary>
        /// <param name="operation">Operation to gets modified fields for</param>
        /// <returns>Names of modified fields</returns>
        internal static List<string> GetModifiedFields(UpdateRowOperation operation)
        {
            // Collects the table column names whose before and after values differ for the columns
            // listed in the operation.
            List<string> changedFieldsNames = new List<string>();
            foreach (int fieldIndex in operation.ColumnIds)
            {
                // This uses the != operator of Field directly, not EqualsField, so binary values
                // are not compared by content here. The null-conditional access makes a missing
                // before or after row give null on that side.
                if (operation.RowBefore?[fieldIndex] as Field != operation.RowAfter?[fieldIndex] as Field)
                {
                    // The name comes from the operation's table at the same column index that was
                    // used on the rows.
                    changedFieldsNames.Add(operation.Table[fieldIndex].Name);
                }
            }
            // The list is sorted with the default string comparer. IsCheckConstraintOperation in
            // DdlScriptHelper takes a count of one and checks element 0 for "status".
            changedFieldsNames.Sort();
            return changedFieldsNames;
        }

        /// <summary>
        /// Gets row from dml operation taking in mind its type
        /// </summary>
        /// <param name="operation">DML operation to get row for</param>
        /// <returns>Sql row</returns>
        internal static Row GetRowFromDmlOperation(DmlLogOperation operation)
        {
            Row row;
            // Delete and insert operations give the row at their SlotId, and an update gives
            // RowAfter, the state after the change.
            switch (operation.OperationType)
            {
                case DmlOperationType.DeleteRow:
                    row = ((DeleteRowOperation)operation)[operation.SlotId];
                    break;
                case DmlOperationType.UpdateRow:
                    row = ((UpdateRowOperation)operation).RowAfter;
                    break;
                case DmlOperationType.InsertRow:
                    row = ((InsertRowOperation)operation)[operation.SlotId];
                    break;
                default:
                    // Any other operation type returns null, so callers must handle a missing row.
                    row = null;
                    break;
            }
            return row;
        }

        /// <summary>
        /// Gets system table names which could be needed for metadata creation in loading
        /// data from log
        /// </summary>
        /// <param name="database">Database</param>
        /// <returns>Database names</returns>
        internal static HashSet<string> GetSystemTablesForLoadFromLog(IDataSource database)
        {
            // The names are added in cumulative tiers by server version. Sixteen core sys tables
            // are added for 2005 through 2019, two cdc tables from 2008 on, and sysextfileformats
            // from 2016 on. Example: 2012 gives 16 + 2 + 1 = 19 names, 2016 gives 20 and 2005
            // gives 17.
            HashSet<string> systemTables = new HashSet<string>();
            if (database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2005)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2008)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2008R2)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2012)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2014)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2016)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2017)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2019)
             )
            {
                systemTables.Add("[sys].[sysschobjs]");
                systemTables.Add("[sys].[syscolpars]");
                systemTables.Add("[sys].[sysscalartypes]");
                systemTables.Add("[sys].[sysclsobjs]");
                systemTables.Add("[sys].[syssingleobjrefs]");
                systemTables.Add("[sys].[sysrowsets]");
                systemTables.Add("[sys].[sysidxstats]");
                systemTables.Add("[sys].[sysiscols]");
                systemTables.Add("[sys].[sysobjvalues]");
                systemTables.Add("[sys].[systypedsubobjs]");
                systemTables.Add("[sys].[sysbinobjs]");
                systemTables.Add("[sys].[sysbinsubobjs]");
                systemTables.Add("[sys].[sysowners]");
                systemTables.Add("[sys].[sysftinds]");
                systemTables.Add("[sys].[sysprivs]");
                systemTables.Add("[sys].[sysnsobjs]");
            }
            if (database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2008)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2008R2)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2012)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2014)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2016)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2017)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2019)
             )
            {
                systemTables.Add("[cdc].[change_tables]");
                systemTables.Add("[cdc].[captured_columns]");
            }
            if (database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2016)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2017)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2019)
             )
            {
                systemTables.Add("[sys].[sysextfileformats]");
            }
            // This entry is added for every version, so a version in none of the lists still gets
            // a set with this single name.
            systemTables.Add("[sys].[sysftproperties]");

            return systemTables;
        }

        /// <summary>
        /// Gets system tables that should be loaded to scripting
        /// </summary>
        /// <param name="database">Database</param>
        /// <returns>Gets system table names</returns>
        internal static HashSet<string> GetSystemTablesForLoadToScripting(IDataSource database)
        {
            // This set uses the same tiers as GetSystemTablesForLoadFromLog but is larger. It has
            // 28 core names, then sysftstops, sysxlgns and the two cdc tables from 2008 on.
            // Example: 2005 gives 29 names, 2012 gives 33 and 2016 gives 34.
            HashSet<string> systemTablesForScripting = new HashSet<string>();
            if (database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2005)
                || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2008)
                || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2008R2)
                || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2012)
                || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2014)
                || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2016)
                || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2017)
                || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2019)
                )
            {
                // The default HashSet<string> comparer is ordinal and case-sensitive, so lookups
                // must use this exact bracketed lower-case form.
                systemTablesForScripting.Add("[sys].[sysschobjs]");
                systemTablesForScripting.Add("[sys].[syscolpars]");
                systemTablesForScripting.Add("[sys].[sysscalartypes]");
                systemTablesForScripting.Add("[sys].[sysclsobjs]");
                systemTablesForScripting.Add("[sys].[syssingleobjrefs]");
                systemTablesForScripting.Add("[sys].[sysrowsets]");
                systemTablesForScripting.Add("[sys].[sysidxstats]");
                systemTablesForScripting.Add("[sys].[sysiscols]");
                systemTablesForScripting.Add("[sys].[sysobjvalues]");
                systemTablesForScripting.Add("[sys].[systypedsubobjs]");
                systemTablesForScripting.Add("[sys].[sysbinobjs]");
                systemTablesForScripting.Add("[sys].[sysbinsubobjs]");
                systemTablesForScripting.Add("[sys].[sysowners]");
                systemTablesForScripting.Add("[sys].[sysftinds]");
                systemTablesForScripting.Add("[sys].[sysnsobjs]");
                systemTablesForScripting.Add("[sys].[sysdbfiles]");
                systemTablesForScripting.Add("[sys].[sysprivs]");
                systemTablesForScripting.Add("[sys].[syscerts]");
                systemTablesForScripting.Add("[sys].[sysasymkeys]");
                systemTablesForScripting.Add("[sys].[sysxprops]");
                systemTablesForScripting.Add("[sys].[sysrts]");
                systemTablesForScripting.Add("[sys].[sysmultiobjrefs]");
                systemTablesForScripting.Add("[sys].[sysguidrefs]");
                systemTablesForScripting.Add("[sys].[sysremsvcbinds]");
                systemTablesForScripting.Add("[sys].[sysxmlplacement]");
                systemTablesForScripting.Add("[sys].[sysxmlfacet]");
                systemTablesForScripting.Add("[sys].[sysxmlcomponent]");
                systemTablesForScripting.Add("[sys].[sysqnames]");
            }
            if (database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2008)
                || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2008R2)
                || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2012)
                || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2014)
                || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2016)
                || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2017)
                || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2019)
                )
            {
                systemTablesForScripting.Add("[sys].[sysftstops]");
                systemTablesForScripting.Add("[sys].[sysxlgns]");
                systemTablesForScripting.Add("[cdc].[change_tables]");
                systemTablesForScripting.Add("[cdc].[captured_columns]");
            }
            if (database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2016)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2017)
             || database.Version.Equals(SqlServerVersion.SelsaRenServerVersionSQLServer2019)
             )
            {
                systemTablesForScripting.Add("[sys].[sysextfileformats]");
            }
            // As in the load-from-log set, this name is added regardless of version.
            systemTablesForScripting.Add("[sys].[sysftproperties]");//Full-Text Index Properties
            return systemTablesForScripting;
        }

        /// <summary>
        /// Converts hex character to value it represents
        /// </summary>
        /// <param name="character">Hex character</param>
        /// <returns>Hex value</returns>
        private static byte Hex2Byte(char character)
        {
            // Lower-case and upper-case letters a to f both map to 10 to 15, so "ff" and "FF"
            // decode the same.
            if (character >= 'a' && character <= 'f')
            {
                return (byte)(character - 'a' + 10);
            }
            if (character >= 'A' && character <= 'F')
            {
                return (byte)(character - 'A' + 10);
            }
            if (character >= '0' && character <= '9')
            {
                return (byte)(character - '0');
            }
            // Any character that is not a hex digit decodes as 0 without an error. For example,
            // 'G' becomes 0.
            return 0x0;
        }

        /// <summary>
        /// Checks if two hex character are value it represents
        /// </summary>
        /// <param name="character1">First hex character</param>
        /// <param name="character2">Second hex character</param>
        /// <returns>Hex value</returns>
        private static byte Hex2Byte(char character1, char character2)
        {
            // The first character becomes the high four bits and the second the low four bits.
            byte highNibble = Hex2Byte(character1);
            byte lowNibble = Hex2Byte(character2);
            // Each nibble is at most 15, so the shift gives at most 240 and the sum fits in a
            // byte. Example: 'f' and '3' give 15 << 4 = 240, plus 3 is 243 (0xF3).
            return (byte)(((byte)(highNibble << 4)) + lowNibble);
        }
    }
}
