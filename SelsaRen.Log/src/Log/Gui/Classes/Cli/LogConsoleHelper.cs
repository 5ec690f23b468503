using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Log.Gui.Properties;

namespace SelsaRen.Log.Gui.Classes.Cli
{
	/// <summary>
	/// Common routines for console
	/// </summary>
	internal static class LogConsoleHelper
	{
		/// <summary>
		/// Two greedy groups split at the last comma. Regex.Split includes the captured groups, so
		/// "(a,b)" gives ["", "a", "b", ""], and "(a,b,c)" maps "a,b" to "c".
		/// </summary>
		private static string s_tableMappingRegex = @"\((.*),(.*)\)";
		private const string CLI_ERROR_LOG_TRACE = "CLI error occurred ({0}): {1}";

		/// <summary>
		/// Helper function for getting list of online log(s) name(s)
		/// </summary>
		/// <param name="dbi">Database info <see cref="IDatabaseInfo"/></param>
		/// <returns>List of online log(s) name(s)</returns>
		public static string[] GetAllOnlineLogs(IDatabaseInfo dbi)
		{
			// In sysfiles, status bit 0x40 marks a log file. The names are trimmed because
			// sysfiles pads them.
			const string query = "SELECT LTRIM(RTRIM([name])) AS [name] FROM sysfiles WHERE status & 0x40 = 0x40";

			using (DataTable result = new DataTable())
			{
				// Pinning the locale keeps the table's string comparisons and sorting tied to the
				// current culture.
				result.Locale = CultureInfo.CurrentCulture;
				using (var adaptor = new SqlDataAdapter(query, dbi.ConnectionString))
				{
					adaptor.Fill(result);
				}

				var list = new List<string>();
				foreach (DataRow row in result.Rows)
				{
					list.Add(row["name"].ToString());
				}

				return list.ToArray();
			}
		}

		/// <summary>
		/// Strips the windows specific things away, { ".\" } 
		/// </summary>
		/// <param name="fileName">File name string</param>
		/// <returns>Cleared up file name</returns>
		public static string GetCleanFileName(string fileName)
		{
			// The comparison is ordinal, so it does not depend on culture. Only one leading ".\"
			// is removed, and a name like "..\x" is returned unchanged.
			if (fileName.StartsWith(@".\", StringComparison.Ordinal))
			{
				// remove well known path declaration
				return fileName.Substring(2, fileName.Length - 2);
			}
			else
			{
				return fileName;
			}
		}

		/// <summary>
		/// Return column from specific table by name
		/// </summary>
		/// <param name="colName">Name of the column</param>
		/// <param name="t">Table object</param>
		/// <param name="db">Database object</param>
		/// <param name="ignoreCase">Ignore case true/false</param>
		/// <returns>Column instance</returns>
		public static Database.ColumnName GetColumnFromTable(string colName, Table t, Database db, bool ignoreCase)
		{
			// The first column in the table's column order that matches is returned. When nothing
			// matches, the result is null.
			foreach (Database.ColumnName cn in db.GetTableColumns(t.Id))
			{
				if (ignoreCase)
				{
					// The case-insensitive test runs in addition to the exact test, not instead of
					// it. A name that differs only in case matches only when ignoreCase is set.
					if (cn.name.ToUpperInvariant() == colName.ToUpperInvariant())
					{
						return cn;
					}
				}

				if (cn.name == colName)
				{
					return cn;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the table from database.
		/// </summary>
		/// <param name="tableName">Name of the table.</param>
		/// <param name="db">The database.</param>
		/// <returns>Matching table or null</returns>
		public static Table GetTableFromDb(string tableName, Database db)
		{
			// The database's own case-sensitivity setting decides how table names compare. The CLI
			// ignore-case switch has no effect here.
			var comparison = db.Properties.caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

			// Within each table, three forms are tried in turn: full name, "schema.name", then
			// bare name. The first table that matches any form wins. So a bare name can resolve to
			// an earlier table in a different schema.
			foreach (Table table in ((DataSource)db).Tables)
			{
				if (string.Compare(table.FullName, tableName, comparison) == 0)
				{
					return table;
				}

				var tableNameWithSchema = $"{table.SchemaName}.{table.Name}";
				if (string.Compare(tableNameWithSchema, tableName, comparison) == 0)
				{
					return table;
				}

				if (string.Compare(table.Name, tableName, comparison) == 0)
				{
					return table;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the table mapping using regex.
		/// </summary>
		/// <param name="originalString">The original string.</param>
		/// <param name="oldTable">The old table.</param>
		/// <param name="newTable">The new table.</param>
		/// <returns>true/false if regex gets mapping for old/new table name </returns>
		public static bool GetTableMappingUsingRegex(string originalString, ref string oldTable, ref string newTable)
		{
			Regex regex = new Regex(s_tableMappingRegex);
			string[] split = regex.Split(originalString);

			// The result has exactly 4 elements only when the pattern matches once. With no match
			// there is 1 element, and with two matches there are 7. Any other count is rejected.
			if (split.Length != 4)
			{
				return false;
			}

			oldTable = split[1];
			newTable = split[2];

			// It should be always valid according to regex format
			return true;
		}

		/// <summary>
		/// Throws the CLI exception.
		/// </summary>
		/// <param name="errorCode">The error code.</param>
		/// <param name="format">The format.</param>
		/// <param name="arguments">The arguments.</param>
		/// <exception cref="CliException"></exception>
		public static void ThrowCliException(int errorCode, string format, params object[] arguments)
		{
			string message = CreateCliExceptionMessage(format, arguments);
			// The error is logged before it is thrown, so it is recorded even if a caller catches
			// the exception.
			Logger.Error(CLI_ERROR_LOG_TRACE, errorCode, message);
			throw new CliException(errorCode, message);
		}

		/// <summary>
		/// Helper method to check if file exists
		/// </summary>
		/// <param name="isSwitchApplied">Is switch applied</param>
		/// <param name="fileName">Name of the file</param>
		/// <param name="forceOverwrite">Force file overwrite</param>
		/// <returns>True if file can be created/overwrote</returns>
		public static bool CheckFileExists(bool isSwitchApplied, string fileName, bool forceOverwrite)
		{
			if (isSwitchApplied)
			{
				// An existing file is rejected only when the switch was applied and overwrite was
				// not forced. ThrowCliException always throws, so the method never returns false.
				if (File.Exists(fileName) && !forceOverwrite)
				{
					ThrowCliException(
					   (int)LogConsoleExportErrorCodes.DestinationFileExists,
					   string.Format(
						   CultureInfo.CurrentCulture,
						   CliStrings.ErrorFileExists,
						   GetCleanFileName(fileName)));
				}
			}

			if (!string.IsNullOrEmpty(fileName))
			{
				string dirPath = Path.GetDirectoryName(fileName);
				// A bare file name has an empty directory part and is written to the working
				// directory, so there is nothing to check. The same error code as the
				// existing-file case is used.
				if (!string.IsNullOrEmpty(dirPath)
					&& !Directory.Exists(dirPath))
				{
					ThrowCliException(
					  (int)LogConsoleExportErrorCodes.DestinationFileExists,
					  string.Format(
						  CultureInfo.CurrentCulture,
						  CliStrings.OutputDirectoryDoesNotExists,
						  dirPath));
				}
			}

			return true;
		}

		private static string CreateCliExceptionMessage(string format, params object[] arguments)
		{
			// With no arguments the text is returned as is, so braces in a plain message are not
			// treated as format placeholders.
			if (arguments.Length == 0)
			{
				return format;
			}
			else
			{
				return string.Format(CultureInfo.CurrentCulture, format, arguments);
			}
		}
	}
}
