/*
 * Turns a LogProject's settings into one command-line string of switches for the log console tool.
 * Translate first collects the chosen outputs into an ExportParameters holder through
 * ExtractExportOptions and ExtractOutput. It then appends, in a fixed order, the source database,
 * the export targets, the log sources, the filters and the /v and /f flags. Every piece goes
 * through AppendParam, AppendParams or AppendParamValue, which skip empty values, quote values
 * that contain a space and end each piece with a space. Filter switches read both the project's
 * AuditingFilter and its Database, which turns table ids and field columns into names. Passwords
 * are written as a fixed mask.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using SelsaRen.Common.Db;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Classes.Cli;
using SelsaRen.Log.Classes.Exporters;

namespace SelsaRen.Log.Classes
{
	/// <summary>
	/// This class is used to translate current LogProject into list of CLI commands
	/// </summary>
	public static class CliTranslator
	{
		/// <summary>
		/// Two separate bit sets share these values: Begin/Commit/Rollback/Unknown (1, 2, 4, 8) are
		/// only ORed in TranslateTransactions, and Insert/Update/Delete (1, 2, 4) only in
		/// TranslateOperations, so the overlapping numbers never meet in one flag.
		/// </summary>
		private const int BEGIN_SPECIFIED = 1;
		private const int COMMIT_SPECIFIED = 2;
		private const int DELETE_SPECIFIED = 4;
		private const int INSERT_SPECIFIED = 1;
		private const int ROLLBACK_SPECIFIED = 4;
		private const int UNKNOWN_SPECIFIED = 8;
		private const int UPDATE_SPECIFIED = 2;

		/// <summary>
		/// Translates current log project into string which contains the CLI commands
		/// </summary>
		/// <param name="project">Project that should be translated</param>
		/// <returns>The CLI command string</returns>
		public static string Translate(LogProject project, bool isVerbose = true, bool overwrite = true)
		{
			// A single builder is shared by all the Append helpers. Each helper leaves the builder
			// ending in a space, so pieces can be chained without adding separators.
			StringBuilder cmd = new StringBuilder();

			ExportParameters exportParams = ExtractExportOptions(project);

			// Becomes true as soon as any output is something other than undo, redo or a
			// before/after XML, HTML, SQL or bulk file, for example CSV, the grid or the
			// before/after database. /ec: is written only in that case. With no outputs at all it
			// stays false.
			bool outputExportColumns = false;
			foreach (ExportType type in project.Outputs)
			{
				if (type is ExportTypeUndo
					|| type is ExportTypeRedo
					|| type is ExportTypeBeforeAfterXml
					|| type is ExportTypeBeforeAfterHtml
					|| type is ExportTypeBeforeAfterSql
					|| type is ExportTypeBeforeAfterSqlBulk)
				{
					continue;
				}

				outputExportColumns = true;
			}

			// The order of these calls fixes the order of the switches in the result, e.g.
			// "/server:S /database:D /trusted /csv:out.csv /tables:... /v /f".
			AppendDatabaseParams(cmd, project.Database);

			AppendExportParams(cmd, exportParams, outputExportColumns);

            AppendSourceParams(cmd, LogCommon.ExtractSelectedItems(project.Sources));
			
			AppendFilterParams(cmd, project);

            // /v and /f are bare flags and use the single-argument AppendParam, which writes no
            // value.
            if (isVerbose)
                AppendParam(cmd, "/v");

			if (overwrite)
				AppendParam(cmd, "/f");

			// TrimEnd removes the trailing space that the last append leaves. A project that
			// yields no switches at all returns "".
			return cmd.ToString().TrimEnd();
		}

        /// <summary>
        /// Translates array of enums to CLI names for transaction operations
        /// </summary>
        /// <param name="states">List of transactions to be translated</param>
        /// <returns>Translated transactions</returns>
        public static string[] TranslateTransactions(SelsaRen.Engine.TransactionState[] states)
        {
            // A null input passes straight through as null, and AppendParams then writes nothing
            // for it.
            if (states == null)
            {
                return null;
            }

            int flag = 0;
            List<string> transactions = new List<string>();
            foreach (SelsaRen.Engine.TransactionState state in states)
            {
                // States outside the four cases are skipped. Repeats are kept, e.g. [Begin, Begin]
                // gives ["BEGIN", "BEGIN"] with flag 1.
                switch (state)
                {
                   case SelsaRen.Engine.TransactionState.Begin:
                            transactions.Add("BEGIN");
                            flag |= BEGIN_SPECIFIED;
                            break;
                   case SelsaRen.Engine.TransactionState.Commit:
                            transactions.Add("COMMIT");
                            flag |= COMMIT_SPECIFIED;
                            break;
                   case SelsaRen.Engine.TransactionState.Rollback:
                            transactions.Add("ROLLBACK");
                            flag |= ROLLBACK_SPECIFIED;
                            break;
                   case SelsaRen.Engine.TransactionState.Unknown:
                            transactions.Add("UNKNOWN");
                            flag |= UNKNOWN_SPECIFIED;
                            break;
                }
            }

            // When all four states are present (flag 1|2|4|8 = 15), null is returned so
            // /transactions: is omitted entirely. Begin and Commit alone give flag 3 and return
            // ["BEGIN", "COMMIT"].
            if (flag == (BEGIN_SPECIFIED | COMMIT_SPECIFIED | ROLLBACK_SPECIFIED | UNKNOWN_SPECIFIED))
            {
                return null;
            }

            return transactions.ToArray();
        }

		/// <summary>
		/// Adds CLI command and paramater if it's not empty
		/// </summary>
		/// <param name="cmd">The command</param>
		/// <param name="paramName">The switch name should be appended</param>
		/// <param name="paramValue">The switch value</param>
		private static void AppendParam(StringBuilder cmd, string paramName, string paramValue)
		{
			// A null or empty value drops the whole switch, name included. This is how the
			// empty-string defaults in ExportParameters keep unused outputs out of the command.
			if (string.IsNullOrEmpty(paramValue))
			{
				return;
			}

			// The name and value are joined with no separator because the names end in ':', so
			// "/csv:" with "out.csv" becomes "/csv:out.csv ".
			cmd.Append(paramName);

			AppendParamValue(cmd, paramValue);

			cmd.Append(" ");
		}

        /// <summary>
        /// Adds CLI command and paramater if it's not empty
        /// </summary>
        /// <param name="cmd">The command</param>
        /// <param name="param">The switch</param>
        private static void AppendParam(StringBuilder cmd, string param)
        {
            // Overload for value-less flags such as "/trusted". It writes the flag and a trailing
            // space, or nothing when the flag text is empty.
            if (string.IsNullOrEmpty(param))
            {
                return;
            }

            cmd.Append(param);

            cmd.Append(" ");
        }

        /// <summary>
        /// Adds CLI command and paramaters array
        /// </summary>
        /// <param name="cmd">The command</param>
        /// <param name="paramName">The switch name should be appended</param>
        /// <param name="paramValues">The switch values</param>
        private static void AppendParams(StringBuilder cmd, string paramName, string[] paramValues)
        {
            // A null or empty array writes nothing at all, so callers may pass the null that
            // TranslateTransactions, TranslateObjects or TranslateTables can return.
            if (paramValues == null ||
                paramValues.Length == 0)
            {
                return;
            }


            // The name is written once and each non-empty value follows with its own trailing
            // space, e.g. "/online:" with ["a.ldf", "b.ldf"] gives "/online:a.ldf b.ldf ".
            cmd.Append(paramName);

            foreach (var value in paramValues)
            {
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }

                AppendParamValue(cmd, value);

                cmd.Append(" ");
            }
        }

        /// <summary>
        /// Appends CLI command parameter with enclosig double quotas if necessary
        /// </summary>
        /// <param name="cmd">Command builder</param>
        /// <param name="paramValue">Paramater value</param>
        private static void AppendParamValue(StringBuilder cmd, string paramValue)
        {
            // Only a space triggers quoting, e.g. "My Logs.ldf" becomes "\"My Logs.ldf\"". Field
            // filter conditions always contain spaces, so they are always quoted.
            if (paramValue.Contains(" "))
            {
                cmd.AppendFormat(@"""{0}""", paramValue);
            }
            else
            {
                cmd.Append(paramValue);
            }
        }

		/// <summary>
		/// Appends sources switches to the CLI string
		/// </summary>
		/// <param name="command">The command to be appended to</param>
		/// <param name="sources">Selected log sources</param>
		private static void AppendSourceParams(StringBuilder command, List<SelsaRen.Engine.SourceProperties> sources)
		{
			// With a null list, no /online:, /backup: or /detached: switch is written.
			if (sources == null)
			{
				return;
			}

            // A lone online source produces no /online: switch. Any other mix lists every online
            // file name. An empty list reaches AppendParams as an empty array and writes nothing.
            if (sources.Count != 1 || sources[0].Type != SelsaRen.Engine.SourceType.Online)
            {
                AppendParams(command, "/online:",
                    ExtractLogTypeSourceNames(sources, SelsaRen.Engine.SourceType.Online));
            }

		    // Backup and detached files are always scanned. A type with no matching source yields
		    // an empty array and no switch.
		    AppendParams(command, "/backup:",
                ExtractLogTypeSourceNames(sources, SelsaRen.Engine.SourceType.Backup));

		    AppendParams(command, "/detached:",
                ExtractLogTypeSourceNames(sources, SelsaRen.Engine.SourceType.Detached));
		}

        /// <summary>
        /// Finds whether to export before/after data only
        /// </summary>
        /// <param name="project">Log project</param>
        /// <returns>True if only Before/After output selected from GUI</returns>
        private static bool BeforeAfterOnly(LogProject project)
        {
            // Returns false at the first output that is not a before/after XML, HTML, SQL or bulk
            // file. The before/after database output is not in this list, so it makes the result
            // false. An empty Outputs collection gives true.
            foreach (ExportType type in project.Outputs)
            {
                if (type is ExportTypeBeforeAfterXml
                    || type is ExportTypeBeforeAfterHtml
                    || type is ExportTypeBeforeAfterSql
                    || type is ExportTypeBeforeAfterSqlBulk)
                {
                    continue;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Converts comparison operator to the appropriate sign for CLI
        /// </summary>
        /// <param name="comparison">Comparison operator</param>
        /// <returns>Wanted sign to be passed to the appropriate cli filtering switch</returns>
        private static string ConvertToSign(DmlFilterFieldComparisonOperator comparison)
        {
            // Any operator not listed, including values added to the enum later, falls through to
            // "=".
            switch (comparison)
            {
                case DmlFilterFieldComparisonOperator.Equal:
                    return "=";
                case DmlFilterFieldComparisonOperator.NotEqual:
                    return "<>";
                case DmlFilterFieldComparisonOperator.GreaterThan:
                    return ">";
                case DmlFilterFieldComparisonOperator.LessThan:
                    return "<";
                case DmlFilterFieldComparisonOperator.GreaterThanOrEqual:
                    return ">=";
                case DmlFilterFieldComparisonOperator.LessThanOrEqual:
                    return "<=";
                case DmlFilterFieldComparisonOperator.Like:
                    return "LIKE";
                case DmlFilterFieldComparisonOperator.IsNull:
                    return "IS NULL";
                default:
                    return "=";
            }
        }

        /// <summary>
        /// Builds array of backup names
        /// </summary>
        /// <param name="backupSources">Backup sources</param>
        /// <returns>Array of source names</returns>
        private static string[] ExtractBackupNames(IEnumerable<SelsaRen.Engine.IBackup> backupSources)
        {
            // A null input gives null. Otherwise one MediaName per backup is returned, in
            // enumeration order.
            if (backupSources == null)
            {
                return null;
            }

            List<string> backupNames = new List<string>();

            foreach (SelsaRen.Engine.IBackup backup in backupSources)
            {
                backupNames.Add(backup.MediaName);
            }

            return backupNames.ToArray();
        }

        /// <summary>
        /// Parses export options from LogProject
        /// </summary>
        /// <param name="project">LogProject instance</param>
        private static ExportParameters ExtractExportOptions(LogProject project)
        {
            // The holder starts with empty paths and null databases, so any output the project
            // lacks is skipped later by AppendParam and AppendExportParams.
            ExportParameters exParams = new ExportParameters();

            List<string> columnNames = new List<string>();

            // Names follow the order of LogGridColumns.AllColumns, not the order in which the user
            // picked them. Each one is converted to its console switch name.
            foreach (OutputColumn column in LogGridColumns.AllColumns)
            {
                if (!project.SelectedColumns.IsIncluded(column))
                {
                    continue;
                }

                columnNames.Add(LogConsole.GetColumnNameSwitch(column));
            }

            exParams.ExportColumns = columnNames.ToArray();

            // Each output fills one slot in exParams. If two outputs of the same kind exist, the
            // later one's path overwrites the earlier one.
            foreach (ExportType type in project.Outputs)
            {
                ExtractOutput(type, exParams);
            }

            return exParams;
        }

        /// <summary>
        /// Builds array of given source type names
        /// </summary>
        /// <param name="sources">Sources collection</param>
        /// <param name="type">Type of source to be extracted</param>
        /// <returns>Array of source names of given type</returns>
        private static string[] ExtractLogTypeSourceNames(IEnumerable<SelsaRen.Engine.SourceProperties> sources, SelsaRen.Engine.SourceType type)
        {
            // A null collection gives null, which AppendParams treats as "no switch".
            if (sources == null)
            {
                return null;
            }

            List<string> sourceNames = new List<string>();

            foreach (SelsaRen.Engine.SourceProperties source in sources)
            {
                // Matches on SourceProperties.Type and keeps FileName in input order, e.g. two
                // backups and one online file with type Backup give the two backup names.
                if (source.Type == type)
                {
                    sourceNames.Add(source.FileName);
                }
            }

            return sourceNames.ToArray();
        }

        /// <summary>
        /// Processes log project's one output for CLI string
        /// </summary>
        /// <param name="exportType">Log project's output type</param>
        /// <param name="exParams">Parameters storing all different output files</param>
        private static void ExtractOutput(ExportType exportType, ExportParameters exParams)
        {
            // All casts are done up front. Each variable is null unless the runtime type matches,
            // and the chain below tests them one at a time.
            var undo = exportType as ExportTypeUndo;
            var redo = exportType as ExportTypeRedo;
            var xml = exportType as ExportTypeXml;
            var html = exportType as ExportTypeHtml;
            var csv = exportType as ExportTypeCsv;
            var sql = exportType as ExportTypeSql;
            var bulk = exportType as ExportTypeBulk;
            var db = exportType as ExportTypeDatabase;
            var baXml = exportType as ExportTypeBeforeAfterXml;
            var baHtml = exportType as ExportTypeBeforeAfterHtml;
            var baSql = exportType as ExportTypeBeforeAfterSql;
            var baSqlBulk = exportType as ExportTypeBeforeAfterSqlBulk;
            var baDb = exportType as ExportTypeBeforeAfterDatabase;

            // The grid output has no file or database to pass on, so it is handled before the
            // chain and leaves exParams untouched.
            if (exportType is ExportTypeGrid)
            {
                return;
            }

            // The chain stops at the first match, testing the before/after types before the plain
            // ones. An output type that matches none of them leaves exParams unchanged.
            if (baXml != null)
            {
                exParams.BaXmlFile = baXml.OutputPath;
            }
            else if (baHtml != null)
            {
                exParams.BaHtmlFile = baHtml.OutputPath;
            }
            else if (baSql != null)
            {
                exParams.BaSqlFile = baSql.OutputPath;
            }
            else if (baSqlBulk != null)
            {
                exParams.BaSqlBulkFile = baSqlBulk.OutputPath;
            }
            else if (undo != null)
            {
                exParams.UndoFile = undo.OutputPath;
            }
            else if (redo != null)
            {
                exParams.RedoFile = redo.OutputPath;
            }
            else if (xml != null)
            {
                exParams.XmlFile = xml.OutputPath;
            }
            else if (html != null)
            {
                exParams.HtmlFile = html.OutputPath;
            }
            else if (csv != null)
            {
                exParams.CsvFile = csv.OutputPath;
            }
            else if (sql != null)
            {
                exParams.SqlFile = sql.OutputPath;
            }
            else if (bulk != null)
            {
                exParams.BulkFile = bulk.OutputPath;
            }
            else if (db != null)
            {
                // Database outputs store connection info rather than a path. AppendExportParams
                // turns that into the /to_database or /before_after_database group.
                exParams.OutputDatabase = db.OutputDatabase;
            }
            else if (baDb != null)
            {
                exParams.BaOutputDatabase = baDb.OutputDatabase;
            }
        }

        /// <summary>
        /// Appends export database parameters to the command string
        /// </summary>
        /// <param name="command">The command</param>
        /// <param name="db">Export database params</param>
        private static void AppendExportDatabaseParams(StringBuilder command, IDatabaseInfo db)
        {
            // A null database writes no /export_* switches.
            if (db == null)
            {
                return;
            }

            AppendParam(command, "/export_server:", db.ServerName);
            AppendParam(command, "/export_database:", db.DatabaseName);

            // A trusted connection writes only /export_trusted. Otherwise the login goes into
            // /export_user: and /export_password: gets a fixed mask, so the stored password is not
            // read here.
            if (db.TrustedConnection)
            {
                AppendParam(command, "/export_trusted");
            }
            else
            {
                AppendParam(command, "/export_user:", db.Login);
                AppendParam(command, "/export_password:", "********");
            }
        }

        /// <summary>
        /// Appends export parameters to the command string
        /// </summary>
        /// <param name="command">The command</param>
        /// <param name="exportParams">Export params</param>
        /// <param name="outputExportColumns">Whether to output export columns or not</param>
        private static void AppendExportParams(StringBuilder command, ExportParameters exportParams, bool outputExportColumns)
        {
            // A null holder writes no export switches at all.
            if (exportParams == null)
            {
                return;
            }

            // /ec: comes first and lists the selected column switch names, space-separated.
            if (outputExportColumns)
            {
                AppendParams(command, "/ec:", exportParams.ExportColumns);
            }

            // These file switches are written in a fixed order. Any path left at its empty default
            // disappears through AppendParam.
            AppendParam(command, "/bulk:", exportParams.BulkFile);
            AppendParam(command, "/csv:", exportParams.CsvFile);
            AppendParam(command, "/sql:", exportParams.SqlFile);
            AppendParam(command, "/xml:", exportParams.XmlFile);
            AppendParam(command, "/html:", exportParams.HtmlFile);
            AppendParam(command, "/undo:", exportParams.UndoFile);
            AppendParam(command, "/redo:", exportParams.RedoFile);

            // The /to_database flag is written before its connection switches, so they follow it
            // directly in the string.
            if (exportParams.OutputDatabase != null)
            {
                AppendParam(command, "/to_database");
                AppendExportDatabaseParams(command, exportParams.OutputDatabase);
            }

            AppendParam(command, "/before_after_xml:", exportParams.BaXmlFile);
            AppendParam(command, "/before_after_html:", exportParams.BaHtmlFile);
            AppendParam(command, "/before_after_sql:", exportParams.BaSqlFile);
            AppendParam(command, "/before_after_bulk:", exportParams.BaSqlBulkFile);

            // The same pattern as /to_database, but it uses the before/after database's
            // connection.
            if (exportParams.BaOutputDatabase != null)
            {
                AppendParam(command, "/before_after_database");
                AppendExportDatabaseParams(command, exportParams.BaOutputDatabase);
            }
        }

        /// <summary>
        /// Appends source database connection parameters to the command string
        /// </summary>
        /// <param name="cmd">The command</param>
        /// <param name="db">Source database</param>
        private static void AppendDatabaseParams(StringBuilder cmd, SelsaRen.Engine.Database db)
        {
            // A null source database writes no connection switches.
            if (db == null)
            {
                return;
            }

            // Server and database names come from the engine's Properties. An empty value drops
            // its switch.
            AppendParam(cmd, "/server:", db.Properties.server);

            AppendParam(cmd, "/database:", db.Properties.database);

            // Mirrors AppendExportDatabaseParams: either /trusted, or /user: followed by a masked
            // /password:.
            if (db.Properties.ntAuthentication)
            {
                AppendParam(cmd, "/trusted");
            }
            else
            {
                AppendParam(cmd, "/user:", db.Properties.user);
                AppendParam(cmd, "/password:", "********");
            }
        }

        /// <summary>
        /// Appends filtering switches to the CLI string
        /// </summary>
        /// <param name="command">The command</param>
        /// <param name="project">LogProject instance</param>
        private static void AppendFilterParams(StringBuilder command, LogProject project)
        {
            // db is needed further down to turn table ids and field-filter columns into names.
            SelsaRen.Engine.Database db = project.Database;
            AuditingFilter filter = project.LogFilter;

            // With no filter, every switch in this method is skipped, including /euf and /eso,
            // which do not depend on the filter.
            if (filter == null)
            {
                return;
            }

            // When every output is a before/after file, the operation, transaction, description,
            // user, field, spid and duration switches are left out. The time, table, /euf and /eso
            // switches are still written.
            bool isBeforeAfterOnly = BeforeAfterOnly(project);
            
            if (!isBeforeAfterOnly)
            {
                // filter output by operations
                List<string> operations = new List<string>();
                // DML names come first and DDL names after them, in one /operations: list. For
                // example, all three DML types plus DDL CREATE give "DMLALL CREATE", assuming that
                // is how the DDL flag renders.
                operations.AddRange(TranslateOperations(filter.OperationTypesToPass));
                operations.AddRange(TranslateDdlOperations(filter.DdlOperationTypesToPass));
                AppendParams(command, "/operations:", operations.ToArray());

                // A null StatesToPass writes no /transactions:. If all four states are present,
                // TranslateTransactions returns null and the switch is also omitted.
                if (filter.StatesToPass != null)
                {
                    AppendParams(command, "/transactions:", TranslateTransactions(filter.StatesToPass));
                }
            }

            // A tracking file takes priority over every time option. After that comes /first:,
            // then /last:. Only when none of these applies is a custom from/to range written.
            if (project.TrackingFile != null)
            {
                AppendParam(command, "/continuous:", project.TrackingFile.Filename);
            }
            else if (filter.BeginTimeRangeType == AuditingFilter.TimeRange.TimeSpanFromFirstOperation)
            {
                // TimeSpan.ToString() uses the constant format, e.g. 1 h 30 min gives "01:30:00"
                // and 2 days gives "2.00:00:00".
                AppendParam(command, "/first:", filter.DeltaTimeSpan.ToString());
            }
            else if (filter.BeginTimeRangeType == AuditingFilter.TimeRange.TimeSpanToLastOperation)
            {
                AppendParam(command, "/last:", filter.DeltaTimeSpan.ToString());
            }
            else
            {
                // Range
                if (filter.BeginTimeRangeType == AuditingFilter.TimeRange.Custom
                    && filter.BeginTimeRangeFrom != DateTime.MinValue)
                {
                    AppendParam(command, "/from:",
                                ExportVisitorHelpers.DateToString(filter.BeginTimeRangeFrom));
                }

                if (filter.EndTimeRangeType == AuditingFilter.TimeRange.Custom
                    && filter.EndTimeRangeTo != DateTime.MaxValue)
                {
                    AppendParam(command, "/to:", ExportVisitorHelpers.DateToString(filter.EndTimeRangeTo));
                }
            }

            // With both user and system tables turned off, a single /exclude_user_tables is
            // written and no /tables: list.
            if (!filter.PassUserTables && !filter.PassSystemTables)
            {
                AppendParam(command, "/exclude_user_tables");
            }
            else
            {
                var tablesToBePassed = new List<string>();

                if (filter.PassUserTables)
                {
                    // User table names are listed only for a true subset. For example, 3 of 10 ids
                    // give three names, while all 10 ids (equal to db.UserTableNames.Count) or an
                    // empty array give no names.
                    if (filter.UserTableIdsToPass != null
                        && filter.UserTableIdsToPass.Length > 0 &&
                        filter.UserTableIdsToPass.Length != db.UserTableNames.Count)
                    {
                        tablesToBePassed.AddRange(TranslateTables(db, filter.UserTableIdsToPass));
                    }
                }
                else
                {
                    // This case means only system tables pass, so user tables are excluded
                    // explicitly.
                    AppendParam(command, "/exclude_user_tables");
                }

                if (filter.PassSystemTables)
                {
                    // Uses the same subset rule as user tables, checked against
                    // db.SystemTableNames.Count. /include_system_tables is written whether or not
                    // specific system names are listed.
                    if (filter.SystemTableIdsToPass != null
                        && filter.SystemTableIdsToPass.Length > 0
                        && filter.SystemTableIdsToPass.Length != db.SystemTableNames.Count)
                    {
                        tablesToBePassed.AddRange(TranslateTables(db, filter.SystemTableIdsToPass));
                    }

                    AppendParam(command, "/include_system_tables");
                }

                // User and system names share one /tables: list. If no subset was picked, the list
                // is empty and nothing is written.
                AppendParams(command, "/tables:", tablesToBePassed.ToArray());
            }

            // /exclude_dropped_tables appears only when tables without a known name are filtered
            // out.
            if (!filter.PassUnknownTables)
            {
                AppendParam(command, "/exclude_dropped_tables");
            }

            if (!isBeforeAfterOnly)
            {
                if (filter.DescriptionsToPass != null)
                {
                    // The descriptions are copied through a List so AppendParams receives a string
                    // array. Empty entries are skipped there.
                    AppendParams(command, "/descriptions:", new List<string>(filter.DescriptionsToPass).ToArray());
                }

                if (filter.UserNamesToPass != null)
                {
                    AppendParams(command, "/users:", filter.UserNamesToPass);
                }
                

                // Like tables, the dropped-user exclusion is a bare flag written only when
                // PassUnknownUsers is false.
                if (!filter.PassUnknownUsers)
                {
                    AppendParam(command, "/exclude_dropped_users");
                }

                // Each comparer becomes one quoted /fields: value. Comparers whose table cannot be
                // found are dropped inside TranslateFieldValues.
                if (filter.FieldComparerItemsToPass != null
                    && filter.FieldComparerItemsToPass.Length != 0)
                {
                    AppendParams(command, "/fields:", TranslateFieldValues(db, filter.FieldComparerItemsToPass).ToArray());
                }

                // A null SpidsToPass gives null and no switch. Otherwise each spid is written with
                // its ToString().
                AppendParams(command, "/spids:", TranslateObjects(filter.SpidsToPass));

                // The duration is truncated to whole seconds. For example, 2.9 s gives "2", while
                // 0.5 s truncates to 0 and the switch is omitted.
                if ((long)filter.MinDurationToPass.TotalSeconds > 0L)
                {
                    AppendParam(command, "/min_duration:",
                                ((long)filter.MinDurationToPass.TotalSeconds).ToString(
                                    CultureInfo.InvariantCulture));
                }
            }
            
            // /euf and /eso are written even when only before/after outputs are selected, because
            // they sit outside the isBeforeAfterOnly blocks.
            if (project.ExportUnchangedFields)
            {
                AppendParam(command, "/euf");
            }

            // /eso: is written only for a positive count, using invariant digits, e.g. 5000 gives
            // "/eso:5000".
            if (project.OperationsPerFile > 0)
            {
                AppendParam(command, "/eso:",
                            project.OperationsPerFile.ToString(CultureInfo.InvariantCulture));
            }
        }


        /// <summary>
        /// Builds one text per FieldComparer with FormatFilterCondition. A comparer whose table is
        /// missing leaves its builder empty and is skipped, so the result can be shorter than the
        /// input.
        /// </summary>
        private static List<string> TranslateFieldValues(SelsaRen.Engine.Database db, IEnumerable<FieldComparer> conditions)
        {
            var filters = new List<string>();

            foreach (var item in conditions)
            {
                var sb = new StringBuilder();
                FormatFilterCondition(db, sb, item);
                if (sb.Length == 0)
                {
                    continue;
                }
                // Drops the first three characters of the leading logical operator. If it renders
                // as AND, "AND ([T].[C] = '5' )" becomes " ([T].[C] = '5' )", keeping a leading
                // space.
                filters.Add(sb.ToString().Substring(3)); //remove the AND
            }

            return filters;
        }

        /// <summary>
        /// Translates array of enums to CLI names for DDL operations
        /// </summary>
        /// <param name="operations">List of operations to be translated</param>
        /// <returns>Translated operations</returns>
        private static string[] TranslateDdlOperations(DdlOperationTypes[] operations)
        {
            // Returns an empty array rather than null so the caller's AddRange never receives
            // null.
            if (operations == null || operations.Length == 0)
            {
                return new string[] {};
            }

            List<string> ddls = new List<string>();
            DdlOperationTypes allDDLFlags = 0;

            foreach (DdlOperationTypes operation in operations)
            {
                // Zero entries carry no operation and are skipped. Every other value is ORed into
                // the union and named by its upper-cased enum text.
                if (operation != 0)
                {
                    allDDLFlags |= operation;
                    ddls.Add(operation.ToString().ToUpperInvariant());
                }
            }

            // support for extracting all DDL OPERATIONS output
            if (allDDLFlags == DdlOperationTypes.AllOperation)
            {
                // If the OR of all entries equals AllOperation, a single "DDLALL" replaces the
                // individual names. The order and repeats of the entries do not matter.
                return new string[] { "DDLALL" };
            }

            return ddls.ToArray();
        }

        /// <summary>
        /// Translates array of enums to CLI names for DML operations
        /// </summary>
        /// <param name="operations">List of operations to be translated</param>
        /// <returns>Translated operations</returns>
        private static string[] TranslateOperations(SelsaRen.Engine.DmlOperationType[] operations)
        {
            // Returns an empty array rather than null so the caller's AddRange never receives
            // null.
            if (operations == null || operations.Length == 0)
            {
                return new string[] {};
            }

            // Bits 1, 2 and 4 record which of insert, update and delete were seen. Any other enum
            // value is ignored.
            int flag = 0;
            List<string> dmls = new List<string>();
            foreach (SelsaRen.Engine.DmlOperationType operation in operations)
            {
                switch (operation)
                {
                    case SelsaRen.Engine.DmlOperationType.Insert:
                        dmls.Add("INSERT");
                        flag |= INSERT_SPECIFIED;
                        break;
                    case SelsaRen.Engine.DmlOperationType.Update:
                        dmls.Add("UPDATE");
                        flag |= UPDATE_SPECIFIED;
                        break;
                    case SelsaRen.Engine.DmlOperationType.Delete:
                        dmls.Add("DELETE");
                        flag |= DELETE_SPECIFIED;
                        break;
                }
            }

            // support for extracting all DML OPERATIONS output
            if (flag ==
                (INSERT_SPECIFIED | UPDATE_SPECIFIED | DELETE_SPECIFIED))
            {
                // For example, Insert and Delete give flag 5 and ["INSERT", "DELETE"]. All three
                // give 7 and are collapsed to the single "DMLALL", even if some were repeated.
                return new string[] {"DMLALL"};
            }

            return dmls.ToArray();
        }

        /// <summary>
        /// Translates array of objects to CLI names
        /// </summary>
        /// <param name="values">Values to be translated</param>
        /// <returns>String representations of the values</returns>
        private static string[] TranslateObjects<T>(T[] values)
        {
            // A null array gives null, which AppendParams treats as "no switch".
            if (values == null)
            {
                return null;
            }

            var names = new List<string>();

            foreach (var item in values)
            {
                names.Add(item.ToString());
            }

            return names.ToArray();
        }

        /// <summary>
        /// Translates tables ids to tables names
        /// </summary>
        /// <param name="db">Database reference</param>
        /// <param name="tableIds">Array of table ids to be changed to table names</param>
        /// <returns>Full names of the found tables</returns>
        private static string[] TranslateTables(SelsaRen.Engine.Database db, int[] tableIds)
        {
            // A null database or id array gives null, which AppendParams ignores.
            if (db == null || tableIds == null)
            {
                return null;
            }

            var tables = db.Tables;

            var names = new List<string>();

            // The output order follows tableIds, not db.Tables. Ids with no matching table are
            // dropped, and a repeated id yields its name twice. Each lookup is a linear scan that
            // stops at the first match.
            foreach (int tableId in tableIds)
            {
                foreach (SelsaRen.Log.Table table in tables)
                {
                    if (table.Id == tableId)
                    {
                        names.Add(table.FullName);
                        break;
                    }
                }
            }

            return names.ToArray();
        }

        /// <summary>
        /// Formats filter condition
        /// </summary>
        /// <param name="db">Source database</param>
        /// <param name="sb">String builder that holds composed filter condition</param>
        /// <param name="field">Field that is part of the filter</param>
        private static void FormatFilterCondition(SelsaRen.Engine.Database db, StringBuilder sb, FieldComparer field)
        {
            // A missing table leaves sb untouched. At the top level, TranslateFieldValues then
            // skips the item, and in a nested call the whole group is left out.
            var table = GetTable(db, field.Table);
            if (table == null)
            {
                return;
            }

            // Trace: operator AND, table Orders, column Qty, operator ">" and value 5, plus a
            // sub-condition OR Qty IS NULL, give "AND ([Orders].[Qty] > '5' OR [Orders].[Qty] IS
            // NULL)", if the operators render as AND and OR.
            sb.Append(field.LogicalOp);
            sb.Append(" ");
            sb.Append("([");
            sb.Append(table.Name);
            sb.Append("].[");
            // The column name is taken through the table's indexer using field.Column.
            sb.Append(table[field.Column].Name);
            sb.Append("] ");
            sb.Append(ConvertToSign(field.ComparisonOp));

            // IS NULL takes no operand, so the quoted value is written only for the other
            // operators.
            if (field.ComparisonOp != DmlFilterFieldComparisonOperator.IsNull)
            {
                sb.Append(" '");
                sb.Append(EscapeValue(field.Value));
                sb.Append("' ");
            }

            if (field.Conditions != null)
            {
                foreach (var condition in field.Conditions)
                {
                    // A sub-condition that has its own sub-conditions recurses. It looks up its
                    // own table and adds its own parentheses, while leaf sub-conditions reuse the
                    // outer table's name and add none.
                    if (condition.Conditions.Count > 0)
                    {
                        FormatFilterCondition(db, sb, condition);
                    }
                    else
                    {
                        sb.Append(condition.LogicalOp);
                        sb.Append(" ");
                        sb.Append("[");
                        sb.Append(table.Name);
                        sb.Append("].[");
                        sb.Append(table[condition.Column].Name);
                        sb.Append("] ");
                        sb.Append(ConvertToSign(condition.ComparisonOp));

                        if (condition.ComparisonOp != DmlFilterFieldComparisonOperator.IsNull)
                        {
                            sb.Append(" '");
                            sb.Append(EscapeValue(condition.Value));
                            sb.Append("' ");
                        }
                    }
                }
            }

            // This closes the "(" opened before the table name, so each nesting level is balanced.
            sb.Append(")");
        }

        /// <summary>
        /// Doubles single quotes in a value placed inside a quoted literal, e.g. O'Brien becomes
        /// O''Brien; FieldFilterParser reads them back as one quote.
        /// </summary>
        private static string EscapeValue(object value)
        {
            // Convert.ToString(object) gives "" for null and formats IConvertible values with the
            // current culture, e.g. 1.5 under a comma-decimal culture becomes "1,5".
            return (Convert.ToString(value) ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Gets table by id
        /// </summary>
        /// <param name="db">Database</param>
        /// <param name="tableId">Table id</param>
        /// <returns>Requested table</returns>
        static SelsaRen.Log.Table GetTable(SelsaRen.Engine.Database db, int tableId)
        {
            // Each ITable is cast to SelsaRen.Log.Table to read Id, and the first table whose Id
            // matches is returned.
            foreach (SelsaRen.Engine.ITable table in db.Tables)
            {
                SelsaRen.Log.Table tbl = (SelsaRen.Log.Table)table;
                if (tableId == tbl.Id)
                {
                    return tbl;
                }
            }

            // Returns null when the id is not found. FormatFilterCondition then leaves the
            // condition out.
            return null;
        }

        /// <summary>
        /// Contains all outputs for the CLI translation
        /// </summary>
        class ExportParameters
        {
            /// <summary>
            /// The defaults let the AppendParam calls skip unset paths and the null checks skip
            /// unset databases. The empty ExportColumns array makes /ec: write nothing.
            /// </summary>
            public ExportParameters()
            {
                BaXmlFile = string.Empty;
                BaHtmlFile = string.Empty;
                BaSqlFile = string.Empty;
                BaSqlBulkFile = string.Empty;

                CsvFile = string.Empty;
                HtmlFile = string.Empty;
                RedoFile = string.Empty;
                SqlFile = string.Empty;
                UndoFile = string.Empty;
                XmlFile = string.Empty;
                BulkFile = string.Empty;

                ExportColumns = new string[] { };
                BaOutputDatabase = null;
                OutputDatabase = null;
            }

            public string BaHtmlFile { get; set; }
            public IDatabaseInfo BaOutputDatabase { get; set; }
            public string BaSqlBulkFile { get; set; }
            public string BaSqlFile { get; set; }
            public string BaXmlFile { get; set; }
            public string BulkFile { get; set; }
            public string CsvFile { get; set; }
            public string[] ExportColumns { get; set; }
            public string HtmlFile { get; set; }
            public IDatabaseInfo OutputDatabase { get; set; }
            public string RedoFile { get; set; }
            public string SqlFile { get; set; }
            public string UndoFile { get; set; }
            public string XmlFile { get; set; }
        }
    }
}
