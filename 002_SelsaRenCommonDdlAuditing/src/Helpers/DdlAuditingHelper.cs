/*
 * Provides low-level helpers for DDL auditing. They decode hex strings into bytes and compare log
 * fields, treating binary fields byte by byte. They also list which columns an update changed,
 * take the affected row out of a delete, update or insert log operation, and name the system
 * tables to load for a given server version. The methods share no state. Each works on its own
 * inputs, and DdlScriptHelper calls GetModifiedFields and GetRowFromDmlOperation to classify and
 * resolve log operations.
 */
using SelsaRen.Engine;
using SelsaRen.Log;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;

namespace SelsaRen.Common.DdlAuditing.Helpers
{
    internal static class DdlAuditingHelper
    {
        /// <summary>
        /// Parses a hex string, with an optional case-insensitive "0x" prefix, into bytes. It reads
        /// two characters per byte and skips backslash, CR and LF characters that appear between or
        /// inside pairs. Example: "0x1AFF" has length 6, so the buffer starts at 3 bytes; reading
        /// begins at index 2 and gives 0x1A and 0xFF; index ends at 2, so the buffer is trimmed to
        /// 2 bytes. An empty string returns an empty array.
        /// </summary>
        public static byte[] Hex2Byte(string hexNumberString)
        {
            var start = 0;
            var index = 0;
            if (hexNumberString.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                start = 2;
            }
            // Length/2 is an upper bound: it counts the prefix and any skipped separators, so the
            // array is trimmed to the number of bytes actually written at the end.
            var buffer = new byte[hexNumberString.Length/2];
            while (start < hexNumberString.Length)
            {
                var character1 = hexNumberString[start++];
                // Separators are skipped independently for each nibble, so a line break may fall
                // between the two characters of one byte.
                while (character1 == '\\' || character1 == '\r' || character1 == '\n')
                {
                    character1 = hexNumberString[start++];
                }
                var character2 = hexNumberString[start++];
                while (character2 == '\\' || character2 == '\r' || character2 == '\n')
                {
                    character2 = hexNumberString[start++];
                }

                buffer[index++] = Hex2Byte(character1, character2);
            }
            if (buffer.Length != index)
            {
                Array.Resize(ref buffer, index);
            }
            return buffer;
        }
        /// <summary>
        /// Returns false whenever either argument is null, even if both are null. Two fields whose
        /// IsNull is set compare equal whatever their types.
        /// </summary>
        internal static bool EqualsField(Field field1, Field field2)
        {
            if (field1 == null || field2 == null)
            {
                return false;
            }
            if (field1.IsNull && field2.IsNull)
            {
                return true;
            }
            // When both sides hold varbinary, binary or image, the values are compared by content
            // through EqualsSqlBytes. Every other combination falls back to the Field == operator.
            if (field1.Type == DatabaseFieldType.varbinary ||
                field1.Type == DatabaseFieldType.binary ||
                field1.Type == DatabaseFieldType.image)
            {
                if (field2.Type == DatabaseFieldType.varbinary ||
                    field2.Type == DatabaseFieldType.binary ||
                    field2.Type == DatabaseFieldType.image)
                {
                    var bytes1 = field1.GetValue() as SqlBytes;
                    var bytes2 = field2.GetValue() as SqlBytes;
                    return EqualsSqlBytes(bytes1, bytes2);
                }
            }
            return field1 == field2;
        }

        /// <summary>
        /// Unlike EqualsField, a pair of null references counts as equal here. Null references are
        /// checked before IsNull, so an IsNull call is never made on a null reference. Lengths are
        /// compared before the byte loop, so the loop's indexing stays within both buffers.
        /// </summary>
        internal static bool EqualsSqlBytes(SqlBytes bytes1, SqlBytes bytes2)
        {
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
            if (bytes1.Length != bytes2.Length)
            {
                return false;
            }
            for (var i = 0; i < bytes1.Length; i++)
            {
                if (bytes1[i] != bytes2[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a list of column names that differ between the before and after images, for the
        /// columns listed in ColumnIds. If an image is missing, that side is read as null. Fields
        /// are compared with the Field != operator, not with EqualsField. The names are sorted, so
        /// callers can test an exact single-column change by looking at element 0.
        /// </summary>
        internal static List<string> GetModifiedFields(UpdateRowOperation operation)
        {
            var result = new List<string>();
            foreach (var index in operation.ColumnIds)
            {
                var before = operation.RowBefore == null ? null : operation.RowBefore[index] as Field;
                var after = operation.RowAfter == null ? null : operation.RowAfter[index] as Field;
                if (after != before)
                {
                    result.Add(operation.Table[index].Name);
                }
            }
            result.Sort();
            return result;
        }

        /// <summary>
        /// For delete and insert, the row stored at the operation's SlotId is returned. For update,
        /// the after-image is returned. Any other operation type yields null.
        /// </summary>
        internal static Row GetRowFromDmlOperation(DmlLogOperation operation)
        {
            Row result;
            switch (operation.OperationType)
            {
                case DmlOperationType.Delete:
                    result = ((DeleteRowOperation) operation)[operation.SlotId];
                    break;
                case DmlOperationType.Update:
                    result = ((UpdateRowOperation) operation).RowAfter;
                    break;
                case DmlOperationType.Insert:
                    result = ((InsertRowOperation) operation)[operation.SlotId];
                    break;
                default:
                    result = null;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Selects tables by exact Version match. Sql2000 gets the dbo catalog tables, and Sql2005
        /// through Sql2016 get the sys base tables. Sql2008 and later also get the two cdc tables.
        /// [sys].[sysftproperties] is added for every version, including versions not listed. The
        /// list is sorted before it is returned.
        /// </summary>
        internal static List<string> GetSystemTablesForLoadFromLog(IDataSource database)
        {
            var result = new List<string>();
            if (database.Version == SqlServerVersion.Sql2000)
            {
                result.Add("[dbo].[sysobjects]");
                result.Add("[dbo].[sysindexes]");
                result.Add("[dbo].[syscolumns]");
                result.Add("[dbo].[systypes]");
                result.Add("[dbo].[syscomments]");
                result.Add("[dbo].[syspermissions]");
                result.Add("[dbo].[sysusers]");
                result.Add("[dbo].[sysreferences]");
                result.Add("[dbo].[sysfulltextcatalogs]");
                result.Add("[dbo].[sysfilegroups]");
            }
            if (database.Version == SqlServerVersion.Sql2005 ||
                database.Version == SqlServerVersion.Sql2008 ||
                database.Version == SqlServerVersion.Sql2008R2 ||
                database.Version == SqlServerVersion.Sql2012 ||
                database.Version == SqlServerVersion.Sql2014 ||
                database.Version == SqlServerVersion.Sql2016)
            {
                result.Add("[sys].[sysschobjs]");
                result.Add("[sys].[syscolpars]");
                result.Add("[sys].[sysscalartypes]");
                result.Add("[sys].[sysclsobjs]");
                result.Add("[sys].[syssingleobjrefs]");
                result.Add("[sys].[sysrowsets]");
                result.Add("[sys].[sysidxstats]");
                result.Add("[sys].[sysiscols]");
                result.Add("[sys].[sysobjvalues]");
                result.Add("[sys].[systypedsubobjs]");
                result.Add("[sys].[sysbinobjs]");
                result.Add("[sys].[sysbinsubobjs]");
                result.Add("[sys].[sysowners]");
                result.Add("[sys].[sysftinds]");
                result.Add("[sys].[sysprivs]");
                result.Add("[sys].[sysnsobjs]");
            }
            if (database.Version == SqlServerVersion.Sql2008 ||
                database.Version == SqlServerVersion.Sql2008R2 ||
                database.Version == SqlServerVersion.Sql2012 ||
                database.Version == SqlServerVersion.Sql2014 ||
                database.Version == SqlServerVersion.Sql2016)
            {
                result.Add("[cdc].[change_tables]");
                result.Add("[cdc].[captured_columns]");
            }
            
            result.Add("[sys].[sysftproperties]");
            result.Sort();
            return result;
        }
        /// <summary>
        /// Follows the same version rules as GetSystemTablesForLoadFromLog but returns a larger
        /// set. Sql2000 also gets [dbo].[sysproperties], and the sys branch adds more base tables.
        /// Sql2008 and later also get [sys].[sysftstops] and [sys].[sysxlgns] along with the cdc
        /// tables.
        /// </summary>
        internal static List<string> GetSystemTablesForLoadToScripting(IDataSource database)
        {
            var result = new List<string>();
            if (database.Version == SqlServerVersion.Sql2000 )
            {
                result.Add("[dbo].[sysobjects]");
                result.Add("[dbo].[sysindexes]");
                result.Add("[dbo].[syscolumns]");
                result.Add("[dbo].[systypes]");
                result.Add("[dbo].[syscomments]");
                result.Add("[dbo].[syspermissions]");
                result.Add("[dbo].[sysusers]");
                result.Add("[dbo].[sysreferences]");
                result.Add("[dbo].[sysfulltextcatalogs]");
                result.Add("[dbo].[sysfilegroups]");
                result.Add("[dbo].[sysproperties]");
            }
            if (database.Version == SqlServerVersion.Sql2005 ||
                database.Version == SqlServerVersion.Sql2008 ||
                database.Version == SqlServerVersion.Sql2008R2 ||
                database.Version == SqlServerVersion.Sql2012 ||
                database.Version == SqlServerVersion.Sql2014 ||
                database.Version == SqlServerVersion.Sql2016)
            {
                result.Add("[sys].[sysschobjs]");
                result.Add("[sys].[syscolpars]");
                result.Add("[sys].[sysscalartypes]");
                result.Add("[sys].[sysclsobjs]");
                result.Add("[sys].[syssingleobjrefs]");
                result.Add("[sys].[sysrowsets]");
                result.Add("[sys].[sysidxstats]");
                result.Add("[sys].[sysiscols]");
                result.Add("[sys].[sysobjvalues]");
                result.Add("[sys].[systypedsubobjs]");
                result.Add("[sys].[sysbinobjs]");
                result.Add("[sys].[sysbinsubobjs]");
                result.Add("[sys].[sysowners]");
                result.Add("[sys].[sysftinds]");
                result.Add("[sys].[sysnsobjs]");
                result.Add("[sys].[sysdbfiles]");
                result.Add("[sys].[sysprivs]");
                result.Add("[sys].[syscerts]");
                result.Add("[sys].[sysasymkeys]");
                result.Add("[sys].[sysxprops]");
                result.Add("[sys].[sysrts]");
                result.Add("[sys].[sysmultiobjrefs]");
                result.Add("[sys].[sysguidrefs]");
                result.Add("[sys].[sysremsvcbinds]");
                result.Add("[sys].[sysxmlplacement]");
                result.Add("[sys].[sysxmlfacet]");
                result.Add("[sys].[sysxmlcomponent]");
                result.Add("[sys].[sysqnames]");
            }
            if (database.Version == SqlServerVersion.Sql2008 ||
                database.Version == SqlServerVersion.Sql2008R2 ||
                database.Version == SqlServerVersion.Sql2012 ||
                database.Version == SqlServerVersion.Sql2014 ||
                database.Version == SqlServerVersion.Sql2016)
            {
                result.Add("[sys].[sysftstops]");
                result.Add("[sys].[sysxlgns]");
                result.Add("[cdc].[change_tables]");
                result.Add("[cdc].[captured_columns]");
            }
            result.Add("[sys].[sysftproperties]");
            result.Sort();
            return result;
        }
        /// <summary>
        /// True only when every bit of flag is set in value. A zero flag therefore always returns
        /// true.
        /// </summary>
        internal static bool HasFlag(LogReadingHint value, LogReadingHint flag)
        {
            return (value & flag) == flag;
        }

        /// <summary>
        /// Maps one hex digit, in either case, to its value 0–15. Any other character maps to 0
        /// rather than failing.
        /// </summary>
        private static byte Hex2Byte(char character)
        {
            if (character >= 'a' && character <= 'f')
            {
                return (byte) ((character - 'a') + 10);
            }
            if (character >= 'A' && character <= 'F')
            {
                return (byte)((character - 'A') + 10);
            }
            if (character >= '0' && character <= '9')
            {
                return (byte)(character - '0');
            }
            return 0;
        }

        /// <summary>
        /// Combines two digits into one byte as high nibble × 16 + low nibble. Example: '1' and 'A'
        /// give (1 &lt;&lt; 4) + 10 = 26 = 0x1A.
        /// </summary>
        private static byte Hex2Byte(char character1, char character2)
        {
            var highNibble = Hex2Byte(character1);
            var lowNibble = Hex2Byte(character2);
            return (byte)(((byte)(highNibble << 4)) + lowNibble);
        }
    }
}
