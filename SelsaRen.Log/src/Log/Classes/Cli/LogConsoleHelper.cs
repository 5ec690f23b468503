/*
 * Static helpers for the command-line front end: checking output paths, reading log file names
 * from a live database, resolving table and column names in a loaded Database, parsing table
 * mapping arguments, and raising command-line errors. Every failure the checks detect goes through
 * ThrowCliException, which logs before throwing, so callers see those problems as a CliException
 * rather than a return value. The lookups instead return null when nothing matches.
 */
using SelsaRen.Common.Cli;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Engine;
using Database = SelsaRen.Engine.Database;
using SelsaRen.Log.Properties;
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SelsaRen.Log.Classes.Cli
{
    internal static class LogConsoleHelper
    {
        #region Static members

        private const string CLI_ERROR_LOG_TRACE = "CLI error occurred ({0}): {1}";

        /// <summary>
        /// Both groups are greedy, so with several commas the first group takes everything up to
        /// the last comma: "(a,b,c)" gives "a,b" and "c".
        /// </summary>
        private static string s_tableMappingRegex = @"\((.*),(.*)\)";

        /// <summary>
        /// Throws CliException with code 16 when the switch was given and the file exists without
        /// forceOverwrite, or when the path's directory does not exist; otherwise returns true, the
        /// only value it returns.
        /// </summary>
        public static bool CheckFileExists(bool isSwitchApplied, string fileName, bool forceOverwrite)
        {
            bool exists = true;
            if (isSwitchApplied)
            {
                if (File.Exists(fileName))
                {
                    if (!forceOverwrite)
                    {
                        ThrowCliException(16,
                            string.Format(CultureInfo.CurrentCulture,
                                CliStrings.ErrorFileExists, GetCleanFileName(fileName)));
                    }
                }
            }

            // The directory check runs even when the switch was not applied; a bare name such as
            // "out.sql" has an empty directory part and passes.
            if (!string.IsNullOrEmpty(fileName))
            {
                string directoryName = Path.GetDirectoryName(fileName);

                if (!string.IsNullOrEmpty(directoryName))
                {
                    if (!Directory.Exists(directoryName))
                    {
                        ThrowCliException(16,
                            string.Format(CultureInfo.CurrentCulture,
                                CliStrings.OutputDirectoryDoesNotExists, directoryName));
                    }
                }
            }

            return exists;
        }

        /// <summary>
        /// Returns the trimmed names of sysfiles rows whose status has the 0x40 bit set, or an
        /// empty array when none do; query errors reach the caller.
        /// </summary>
        public static string[] GetAllOnlineLogs(IDatabaseInfo dbi)
        {
            //get list of files by querying the online database for the list of log files

            string sqlStat = "SELECT LTRIM(RTRIM([name])) AS [name] "
                                + "FROM sysfiles WHERE status & 0x40 = 0x40";

            DataTable t = new DataTable();
            t.Locale = CultureInfo.CurrentCulture;
            using (SqlDataAdapter dataAdapter = new SqlDataAdapter(sqlStat, dbi.ConnectionString))
            {
                try
                {
                    dataAdapter.Fill(t);
                }
                catch
                {
                    t.Dispose();
                    throw;
                }
            }

            var filesList = new System.Collections.Generic.List<string>();
            foreach (DataRow row in t.Rows)
            {
                filesList.Add(row[@"name"].ToString());
            }
            return filesList.ToArray();
        }

        /// <summary>
        /// Only a leading ".\" is removed, so ".\out.sql" becomes "out.sql" while "./out.sql" is
        /// returned unchanged.
        /// </summary>
        public static string GetCleanFileName(string fileName)
        {
            if (fileName.StartsWith(@".\", System.StringComparison.Ordinal))
            {
                return fileName.Substring(2, (fileName.Length - 2));
            }

            return fileName;
        }

        /// <summary>
        /// Returns the first column of t whose name equals colName, or null; with ignoreCase both
        /// sides are upper-cased with invariant rules, so "OrderId" matches "ORDERID".
        /// </summary>
        public static Database.ColumnName GetColumnFromTable(string colName, Table t, Database db,
            bool ignoreCase)
        {
            Database.ColumnName fcol = null;

            foreach (Database.ColumnName colInTable in db.GetTableColumns(t.Id))
            {
                if (ignoreCase)
                {
                    if (colInTable.name.ToUpperInvariant() == colName.ToUpperInvariant())
                    {
                        fcol = colInTable;
                        break;
                    }
                }
                else
                {
                    if (colInTable.name == colName)
                    {
                        fcol = colInTable;
                        break;
                    }
                }
            }

            return fcol;
        }

        /// <summary>
        /// Each table is tried against FullName, then "schema.name", then bare Name before moving
        /// on, so an earlier table matching only by bare name wins over a later full-name match;
        /// case follows the database's caseSensitive property.
        /// </summary>
        public static Table GetTableFromDb(string tableName, Database db)
        {
            foreach (ITable t in db.Tables)
            {
                Table aTable = (Table) t;

                //full table name comparison first
                if (string.Compare(aTable.FullName, tableName, (!db.Properties.caseSensitive) ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0)
                {
                    return aTable;
                }

                if (string.Compare(string.Format("{0}.{1}", aTable.SchemaName, aTable.Name), tableName, (!db.Properties.caseSensitive) ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0)
                {
                    return aTable;
                }

                //don't match table schema, so look for a match using only the table name
                if (string.Compare(aTable.Name, tableName, (!db.Properties.caseSensitive) ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0)
                {
                    return aTable;
                }
            }

            return null;
        }

        /// <summary>
        /// Regex.Split includes captured groups, so "(a,b)" gives "", "a", "b", "" and four tokens.
        /// No match gives one token and two matches give more, so both return false with the ref
        /// arguments untouched; "x(a,b)y" still gives four and is accepted.
        /// </summary>
        public static bool GetTableMappingUsingRegex(string originalString, ref string oldTable,
            ref string newTable)
        {
            Regex r = new Regex(s_tableMappingRegex);
            string[] tokens = r.Split(originalString);
            if (tokens.Length != 4)
            {
                return false;
            }
            oldTable = tokens[1];
            newTable = tokens[2];

            return true;
        }

        /// <summary>
        /// Formatting only when arguments are given lets an already formatted message containing a
        /// brace pass through without string.Format throwing.
        /// </summary>
        private static string CreateCliExceptionMessage(string format, params object[] arguments)
        {
            string msg = format;
            if (arguments.Length == 0)
            {
                return msg;
            }
            msg = string.Format(CultureInfo.CurrentCulture, format, arguments);

            return msg;
        }

        /// <summary>
        /// Never returns normally: it logs the code and message, then throws a CliException
        /// carrying both.
        /// </summary>
        public static void ThrowCliException(int errorCode, string format, params object[] arguments)
        {
            string s = CreateCliExceptionMessage(format, arguments);
            Logger.Error(CLI_ERROR_LOG_TRACE, errorCode, s);
            throw new CliException(errorCode, s);
        }

        #endregion
    }
}
