using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Db;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Engine;
using SelsaRen.Log.Exports;
using SelsaRen.Log.Gui.Classes.Cli;

namespace SelsaRen.Log.Gui.Classes
{
    /// <summary>
    /// Translates windows option to command-line parameters
    /// </summary>
    public static class CliTranslator
    {
        /// <summary>
        /// Bit flags recording which states or operations were seen; the values overlap between the
        /// two groups because each group is only combined with its own members.
        /// </summary>
        private const int BEGIN_SPECIFIED = 1;
        private const int COMMIT_SPECIFIED = 2;
        private const int DELETE_SPECIFIED = 4;
        private const int INSERT_SPECIFIED = 1;
        private const int ROLLBACK_SPECIFIED = 4;
        private const int UNKNOWN_SPECIFIED = 8;
        private const int UPDATE_SPECIFIED = 2;

        /// <summary>
        /// Translates LogProject into a string array representing command-line parameters
        /// </summary>
        /// <param name="project">Project to be translated</param>
        /// <param name="isVerbose">verbose logging</param>
        /// <returns>Command-line parameters to be executed in log.exe</returns>
        public static string Translate(LogProject project, bool isVerbose)
        {
            // Every part is appended with a trailing space, which is trimmed once at the end.
            System.Text.StringBuilder command = new System.Text.StringBuilder();

            ExportParameters eParams = ExtractExportOptions(project);

            //If the output columns are set is uknown at this point. The option '/ec:' should be send before the export file.
            //Possible errors in the strategies will occur if export file is before '/ec:' option.
            
            //Check if any file exports exist before adding /ec: option
            bool outputExportColumns = false;
            // The /ec: column list is only useful when at least one export other than undo/redo or
            // before/after is present, and it has to come before the export file switches.
            foreach (var exportType in project.Outputs)
            {
                if (!((exportType is ExportTypeUndo) || (exportType is ExportTypeRedo)
                    || (exportType is ExportTypeBeforeAfterXml) || (exportType is ExportTypeBeforeAfterHtml)
                    || (exportType is ExportTypeBeforeAfterSql) || (exportType is ExportTypeBeforeAfterSqlBulk)))
                {
                    outputExportColumns = true;
                }
            }

            // Switches are written in this order: database, exports, sources, filters, verbose,
            // force.
            AppendDatabaseParams(command, project.ProjectDatabase);
            AppendExportParams(command, eParams, outputExportColumns);

            // Only the selected sources are turned into switches.
            AppendSourceParams(command, LogCommon.ExtractSelectedItems(project.Sources));

            AppendFilterParams(command, project);
            if (isVerbose)
            {
                AppendVerboseParam(command);
            }

            if (project.OverwriteDestination)
            {
                AppendParam(command, "/force");
            }
            
            return command.ToString().TrimEnd();
        }

        /// <summary>
        /// Converts <see cref="TransactionState"/> array to command-line parameter
        /// </summary>
        /// <param name="states">transaction states to convert</param>
        /// <returns>string array of states</returns>
        public static string[] TranslateTransactions(TransactionState[] states)
        {
            // A null input gives a null result, which AppendParams writes as nothing.
            if (states == null)
            {
                return null;
            }

            int caches = 0;
            var list = new List<string>();
            foreach (TransactionState state in states)
            {
                switch (state)
                {
                    case TransactionState.Pending:
                        list.Add("BEGIN");
                        caches |= BEGIN_SPECIFIED;
                        break;
                    case TransactionState.Committed:
                        list.Add("COMMIT");
                        caches |= COMMIT_SPECIFIED;
                        break;
                    case TransactionState.RolledBack:
                        list.Add("ROLLBACK");
                        caches |= ROLLBACK_SPECIFIED;
                        break;
                    case TransactionState.Unknown:
                        list.Add("UNKNOWN");
                        caches |= UNKNOWN_SPECIFIED;
                        break;
                }
            }
            // 15 means BEGIN, COMMIT, ROLLBACK and UNKNOWN were all given (1|2|4|8), so null is
            // returned and the caller writes no /transactions: switch at all.
            if (caches == 15)
            {
                return null;
            }
            return list.ToArray();
        }

        /// <summary>
        /// Appends database parameters to the command
        /// </summary>
        /// <param name="command">The command to be extended</param>
        /// <param name="db">database to be used</param>
        private static void AppendDatabaseParams(System.Text.StringBuilder command, Database db)
        {
            if (db == null)
            {
                return;
            }

            // Empty or null values are skipped by AppendParam, so no switch is written for them.
            AppendParam(command, "/server:", db.Properties.server);
            AppendParam(command, "/database:", db.Properties.database);

            if (db.Properties.ntAuthentication)
            {
                AppendParam(command, "/trusted");
            }
            else
            {
                AppendParam(command, "/user:", db.Properties.user);
                // The password is always written as a mask, so the result can be shown to a user
                // but cannot be run as it is.
                AppendParam(command, "/password:", "********");
            }

        }

        /// <summary>
        /// Appends database parameters to the command
        /// </summary>
        /// <param name="command">The command to be extended</param>
        /// <param name="db">database to be used</param>
        private static void AppendExportDatabaseParams(System.Text.StringBuilder command, IDatabaseInfo db)
        {
            if (db == null)
            {
                return;
            }

            AppendParam(command, "/export_server:", db.ServerName);
            AppendParam(command, "/export_database:", db.DatabaseName);

            if (db.TrustedConnection)
            {
                AppendParam(command, "/export_trusted");
            }
            else
            {
                AppendParam(command, "/export_user:", db.Login);
                // The export password is masked the same way as the source password.
                AppendParam(command, "/export_password:", "********");
            }

        }

        /// <summary>
        /// Appends export parameters to the command
        /// </summary>
        /// <param name="command">The command to be extended</param>
        /// <param name="exportParams">Export paramaters to be used</param>
        /// <param name="outputExportColumns">check if any export other that before/after and undo/redo exist</param>
        private static void AppendExportParams(System.Text.StringBuilder command, ExportParameters exportParams, bool outputExportColumns)
        {
            if (exportParams == null)
            {
                return;
            }

            if (outputExportColumns)
            {
                // Written before any export file switch; the column list comes from the selected
                // grid columns.
                AppendParams(command, "/ec:", exportParams.ExportColumns);
            }
            AppendParam(command, "/bulk:", exportParams.BulkFile);
            AppendParam(command, "/csv:", exportParams.CsvFile);
            AppendParam(command, "/sql:", exportParams.SqlFile);
            AppendParam(command, "/xml:", exportParams.XmlFile);
            AppendParam(command, "/html:", exportParams.HtmlFile);
            AppendParam(command, "/undo:", exportParams.UndoFile);
            AppendParam(command, "/redo:", exportParams.RedoFile);

            if (exportParams.OutputDatabase != null)
            {
                // /to_database comes first and the export connection switches follow it.
                AppendParam(command, "/to_database");
                AppendExportDatabaseParams(command, exportParams.OutputDatabase);
            }

            AppendParam(command, "/before_after_xml:", exportParams.BaXmlFile);
            AppendParam(command, "/before_after_html:", exportParams.BaHtmlFile);
            AppendParam(command, "/before_after_sql:", exportParams.BaSqlFile);
            AppendParam(command, "/before_after_bulk:", exportParams.BaSqlBulkFile);

            if (exportParams.BaOutputDatabase != null)
            {
                // /before_after_database comes first and its connection switches follow it.
                AppendParam(command, "/before_after_database");
                AppendExportDatabaseParams(command, exportParams.BaOutputDatabase);
            }
        }

        /// <summary>
        /// Appends filter parameters to the command
        /// </summary>
        /// <param name="command">The command to be extended</param>
        /// <param name="project">Project to be translated</param>
        private static void AppendFilterParams(System.Text.StringBuilder command, LogProject project)
        {
            Database db = project.ProjectDatabase;
            AuditingFilter filter = project.LogFilter;

            if (filter == null)
            {
                return;
            }

            //operations, transactions, users, descriptions, fields, spids & duration are ignored in Before/After only
            bool delta = BeforeAfterOnly(project);

            if (!delta)
            {
                //operations
                List<string> ops = new List<string>();
                ops.AddRange(TranslateOperations(filter.OperationTypesToPass));
                ops.AddRange(TranslateDdlOperations(filter.DdlOperationTypesToPass));
                // An empty list writes nothing because AppendParams skips empty arrays.
                AppendParams(command, "/operations:", ops.ToArray());

                //transactions
                if (filter.StatesToPass != null)
                {
                    AppendParams(command, "/transactions:", TranslateTransactions(filter.StatesToPass));
                }
            }

            // Tracking to a file takes the place of every time-range switch, so /first, /last,
            // /from and /to are never written with /continuous:.
            if (project.TrackingFile != null)
            {
                AppendParam(command, "/continuous:", project.TrackingFile.Filename);
            }

            //operation time range
            else if (filter.BeginTimeRangeType == AuditingFilter.TimeRange.FirstPeriod)
            {
                // TimeSpan.ToString gives the "c" format, for example 1.02:03:04 for one day, two
                // hours, three minutes and four seconds.
                AppendParam(command, "/first:", filter.DeltaTimeSpan.ToString());
            }
            else if (filter.BeginTimeRangeType == AuditingFilter.TimeRange.LastPeriod)
            {
                AppendParam(command, "/last:", filter.DeltaTimeSpan.ToString());
            }
            else
            {
                // MinValue and MaxValue stand for an open-ended range, so no bound switch is
                // written for them.
                if (filter.BeginTimeRangeType == AuditingFilter.TimeRange.SpecifiedRange && filter.BeginTimeRangeFrom != DateTime.MinValue)
                {
                    AppendParam(command, "/from:", ExportVisitorHelpers.DateToString(filter.BeginTimeRangeFrom));
                }
                if (filter.EndTimeRangeType == AuditingFilter.TimeRange.SpecifiedRange && filter.EndTimeRangeTo != DateTime.MaxValue)
                {
                    AppendParam(command, "/to:", ExportVisitorHelpers.DateToString(filter.EndTimeRangeTo));
                }
            }

            //tables
            if (!filter.PassUserTables && !filter.PassSystemTables)
            {
                // When neither user nor system tables pass, only this switch is written and the
                // /tables: list is skipped.
                AppendParam(command, "/exclude_user_tables");
            }
            else
            {
                List<string> tables = new List<string>();
                if (filter.PassUserTables)
                {
                    // A list holding every user table, or no table at all, means no narrowing, so
                    // the /tables: names are left out.
                    if (filter.UserTableIdsToPass != null && filter.UserTableIdsToPass.Length != 0
                        && filter.UserTableIdsToPass.Length != db.UserTableNames.Count)
                    {
                        tables.AddRange(TranslateTables(db, filter.UserTableIdsToPass));
                    }
                }
                else
                {
                    AppendParam(command, "/exclude_user_tables");
                }
                if (filter.PassSystemTables)
                {
                    if (filter.SystemTableIdsToPass != null && filter.SystemTableIdsToPass.Length != 0
                        && filter.SystemTableIdsToPass.Length != db.SystemTableNames.Count)
                    {
                        tables.AddRange(TranslateTables(db, filter.SystemTableIdsToPass));
                    }

                    // Written whenever system tables pass, whether or not particular tables were
                    // chosen.
                    AppendParam(command, "/include_system_tables");
                }

                AppendParams(command, "/tables:", tables.ToArray());
            }
            
            if (!filter.PassUnknownTables)
            {
                AppendParam(command, "/exclude_dropped_tables");
            }

            if (!delta)
            {
                //descriptions
                if (filter.DescriptionsToPass != null)
                {
                    // Descriptions to exclude are not written.
                    AppendParams(command, "/descriptions:", new List<string>(filter.DescriptionsToPass).ToArray());
                }

                //users
                if (filter.UserNamesToPass != null)
                {
                    AppendParams(command, "/users:", filter.UserNamesToPass);
                }
                // Only written for normal exports; in before/after-only mode, unknown users are
                // not filtered.
                if (!filter.PassUnknownUsers)
                {
                    AppendParam(command, "/exclude_dropped_users");
                }
                
                //field comparisons
                if (filter.FieldComparerItemsToPass != null && filter.FieldComparerItemsToPass.Length != 0)
                {
                    // Each condition becomes one value; values with spaces are quoted by
                    // AppendParamValue.
                    AppendParams(command, "/fields:", TranslateFieldValues(db, filter.FieldComparerItemsToPass).ToArray());
                }

                //spids
                AppendParams(command, "/spids:", TranslateObjects(filter.SpidsToPass));

                //duration               
                if ((long)filter.MinDurationToPass.TotalSeconds > 0)
                {
                    AppendParam(command, "/min_duration:", ((long)filter.MinDurationToPass.TotalSeconds).ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Appends a parameter to the command
        /// </summary>
        /// <param name="command">The command to be extended</param>
        /// <param name="param">parameter to be extended</param>
        private static void AppendParam(System.Text.StringBuilder command, string param)
        {
            if (!string.IsNullOrEmpty(param))
            {
                command.Append(param);
                command.Append(" ");
            }
        }

        /// <summary>
        /// Appends a parameter with a value to the command
        /// </summary>
        /// <param name="command">The command to be extended</param>
        /// <param name="param">parameter to be extended</param>
        /// <param name="paramValue">value of the parameter</param>
        private static void AppendParam(System.Text.StringBuilder command, string param, string paramValue)
        {
            // The switch is left out when its value is empty, so an empty path or name never gives
            // a bare "/csv:".
            if (!string.IsNullOrEmpty(paramValue))
            {
                command.Append(param);
                AppendParamValue(command, paramValue);
                command.Append(" ");
            }
        }

        /// <summary>
        /// Appends a parameter with an array of values to the command
        /// </summary>
        /// <param name="command">The command to be extended</param>
        /// <param name="param">parameter to be extended</param>
        /// <param name="paramValues">array of values of the parameter</param>
        private static void AppendParams(System.Text.StringBuilder command, string param, string[] paramValues)
        {
            // The switch name is written once and followed by each value; empty values in the list
            // are skipped, but the name is still written even if every value is empty.
            if (paramValues != null && paramValues.Length != 0)
            {
                command.Append(param);
                foreach (string paramValue in paramValues)
                {
                    if (!string.IsNullOrEmpty(paramValue))
                    {
                        AppendParamValue(command, paramValue);
                        command.Append(" ");
                    }
                }
            }
        }

        /// <summary>
        /// Appends a param value to the command. Uses '"' if value contains ' '.
        /// </summary>
        /// <param name="command">The command to be extended</param>
        /// <param name="paramValue">value to be appended</param>
        private static void AppendParamValue(System.Text.StringBuilder command, string paramValue)
        {
            // Only spaces cause quoting; quotes inside the value are not escaped, so a value
            // holding '"' breaks the split of the command line.
            if (paramValue.Contains(" "))
            {
                command.AppendFormat("\"{0}\"", paramValue);
            }
            else
            {
                command.Append(paramValue);
            }
        }

        /// <summary>
        /// Appends source parameters to the command
        /// </summary>
        /// <param name="command">The command to be extended</param>
        /// <param name="sources">Logs to be extended</param>
        private static void AppendSourceParams(System.Text.StringBuilder command, List<SourceProperties> sources)
        {
            if (sources != null)
            {
                // A single active log is the default source, so no /online: switch is needed for
                // it.
                if (sources.Count != 1 || sources[0].Type != SourceType.Active)
                {
                    AppendParams(command, "/online:", ExtractLogTypeSourceNames(sources, SourceType.Active));
                }

                AppendParams(command, "/backup:", ExtractLogTypeSourceNames(sources, SourceType.Backup));
                AppendParams(command, "/detached:", ExtractLogTypeSourceNames(sources, SourceType.Detached));
            }
        }

        /// <summary>
        /// Appends the /v parameter to the command
        /// </summary>
        /// <param name="command">The command to be extended</param>
        private static void AppendVerboseParam(System.Text.StringBuilder command)
        {
            command.Append("/verbose ");
        }

        /// <summary>
        /// Before/After-only means the fact that there exists no other exporttypes/sinks except before/after XML, HTML, SQL and/or bulk ones
        /// </summary>
        /// <returns>true if only before/after exports exist</returns>
        private static bool BeforeAfterOnly(LogProject project)
        {
            foreach (var exportType in project.Outputs)
            {
                // Undo and redo count as non-before/after here, unlike the /ec: check in
                // Translate. An empty output list gives true.
                if (!(exportType is ExportTypeBeforeAfterXml) && !(exportType is ExportTypeBeforeAfterHtml)
                    && !(exportType is ExportTypeBeforeAfterSql) && !(exportType is ExportTypeBeforeAfterSqlBulk))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Converts DmlFilterFieldComparisonOperator into sql string representation
        /// </summary>
        /// <param name="comparison"><see cref="DmlFilterFieldComparisonOperator"/> to convert</param>
        /// <returns><see cref="System.String"/> representation</returns>
        private static string ConvertToSign(DmlFilterFieldComparisonOperator comparison)
        {
            switch (comparison)
            {
                case DmlFilterFieldComparisonOperator.Equal:
                    return "=";
                case DmlFilterFieldComparisonOperator.Different:
                    return "<>";
                case DmlFilterFieldComparisonOperator.Greater:
                    return ">";
                case DmlFilterFieldComparisonOperator.Less:
                    return "<";
                case DmlFilterFieldComparisonOperator.GreaterOrEqual:
                    return ">=";
                case DmlFilterFieldComparisonOperator.LessOrEqual:
                    return "<=";
                case DmlFilterFieldComparisonOperator.Like:
                    return "LIKE";
                case DmlFilterFieldComparisonOperator.IsNull:
                    return "IS NULL";
            }
            // Any operator not listed falls back to equality.
            return "=";

        }

        /// <summary>
        /// Extract export options from the project
        /// </summary>
        /// <param name="project">Project to be translated</param>
        /// <returns>Export parameters of the project</returns>
        private static ExportParameters ExtractExportOptions(LogProject project)
        {
            ExportParameters result = new ExportParameters();
            List<string> columns = new List<string>();

            // Columns are listed in the order of LogGridColumns.AllColumns, not in the order they
            // were selected.
            foreach (var column in LogGridColumns.AllColumns)
            {
                if (project.SelectedColumns.IsIncluded(column))
                {
                    columns.Add(LogConsole.GetColumnNameSwitch(column));
                }
            }

            result.ExportColumns = columns.ToArray();

            foreach (ExportType output in project.Outputs)
            {
                // An output of a type that appears twice overwrites the earlier one, so only the
                // last path of each type is kept.
                ExtractOutput(output, result);
            }
            return result;
        }

        /// <summary>
        /// Extracts source names from the specified sources
        /// </summary>
        /// <param name="sources">sources</param>
        /// <param name="type">SourceType to filter sources</param>
        /// <returns>An array of source names</returns>
        private static string[] ExtractLogTypeSourceNames(IEnumerable<SourceProperties> sources, SourceType type)
        {
            if (sources == null)
            {
                return null;
            }

            List<string> strings = new List<string>();
            foreach (SourceProperties source in sources)
            {
                if (source.Type == type)
                {
                    strings.Add(source.FileName);
                }
            }
            return strings.ToArray();
        }

        /// <summary>
        /// Extracts all exporttypes
        /// </summary>
        /// <param name="exportType"><see cref="ExportType"/> to extract from</param>
        /// <param name="exParams">command parameters</param>
        private static void ExtractOutput(ExportType exportType, ExportParameters exParams)
        {
            ExportTypeUndo undo = exportType as ExportTypeUndo;
            ExportTypeRedo redo = exportType as ExportTypeRedo;
            ExportTypeXml xml = exportType as ExportTypeXml;
            ExportTypeHtml html = exportType as ExportTypeHtml;
            ExportTypeCsv csv = exportType as ExportTypeCsv;
            ExportTypeSql sql = exportType as ExportTypeSql;
            ExportTypeBulk bulk = exportType as ExportTypeBulk;
            ExportTypeDatabase database = exportType as ExportTypeDatabase;
            ExportTypeBeforeAfterXml baXml = exportType as ExportTypeBeforeAfterXml;
            ExportTypeBeforeAfterHtml baHtml = exportType as ExportTypeBeforeAfterHtml;
            ExportTypeBeforeAfterSql baSql = exportType as ExportTypeBeforeAfterSql;
            ExportTypeBeforeAfterSqlBulk baBulk = exportType as ExportTypeBeforeAfterSqlBulk;
            ExportTypeBeforeAfterDatabase baDatabase = exportType as ExportTypeBeforeAfterDatabase;

            // The grid output has no file or switch of its own.
            if (!(exportType is ExportTypeGrid))
            {
                // Before/after types are tested first, so any subtype relation with a plain export
                // type resolves to the before/after switch.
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
                else if (baBulk != null)
                {
                    exParams.BaSqlBulkFile = baBulk.OutputPath;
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
                else if (database != null)
                {
                    exParams.OutputDatabase = database.OutputDatabase;
                }
                else if (baDatabase != null)
                {
                    exParams.BaOutputDatabase = baDatabase.OutputDatabase;
                }
            }
        }

        /// <summary>
        /// Uses the values and operators typed by the user in the Field Comparer dialog to set up the filter condition.
        /// </summary>
        /// <param name="db">The database</param>
        /// <param name="sb">Builder the condition is appended to</param>
        /// <param name="field">The field comparer whose values are to be used</param>
        private static void FormatFilterCondition(Database db, System.Text.StringBuilder sb, FieldComparer field)
        {
            // GetTable gives null for an unknown id, and the condition is then left out.
            Table tbl = GetTable(db, field.Table);
            if (tbl == null)
            {
                return;
            }

            // The first logical operator is always written and is removed later by
            // TranslateFieldValues.
            sb.Append(field.LogicalOp.ToString());
            sb.Append(" ");

            sb.Append("([");
            sb.Append(tbl.Name);
            sb.Append("].[");
            sb.Append(tbl[field.Column].Name);
            sb.Append("] ");

            sb.Append(ConvertToSign(field.ComparisonOp));
            // IS NULL takes no value, so no quoted literal is written after it.
            if (field.ComparisonOp != DmlFilterFieldComparisonOperator.IsNull)
            {
                sb.Append(" '");
                sb.Append(EscapeValue(field.Value));
                sb.Append("' ");
            }

            //sub conditions
            if (field.Conditions != null)
            {
                foreach (var con in field.Conditions)
                {
                    // A sub-condition with its own children is written as its own bracketed group
                    // through recursion; one without is written inline inside this group.
                    if (con.Conditions.Count > 0)
                    {
                        FormatFilterCondition(db, sb, con);
                    }
                    else
                    {
                        sb.Append(con.LogicalOp.ToString());
                        sb.Append(" ");

                        sb.Append("[");
                        sb.Append(tbl.Name);
                        sb.Append("].[");
                        sb.Append(tbl[con.Column].Name);
                        sb.Append("] ");

                        sb.Append(ConvertToSign(con.ComparisonOp));
                        if (con.ComparisonOp != DmlFilterFieldComparisonOperator.IsNull)
                        {
                            sb.Append(" '");
                            sb.Append(EscapeValue(con.Value));
                            sb.Append("' ");
                        }

                    }
                }
            }
            sb.Append(")");
        }

        /// <summary>
        /// Doubles single quotes in a value placed inside a quoted literal
        /// </summary>
        /// <param name="value">value to escape</param>
        /// <returns>escaped value</returns>
        private static string EscapeValue(object value)
        {
            // A null value becomes an empty literal; doubling quotes keeps, for example, O'Brien
            // inside the quotes as O''Brien.
            return (Convert.ToString(value) ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Extracts the <see cref="Table"/> from the database by the specified id
        /// </summary>
        /// <param name="db">database instance</param>
        /// <param name="tableId">id to search</param>
        /// <returns><see cref="Table"/> object or null</returns>
        private static Table GetTable(Database db, int tableId)
        {
            foreach (ITable table in db.Tables)
            {
                Table tbl = (Table)table;

                if (tableId == tbl.Id)
                {
                    return tbl;
                }
            }

            return null;
        }

        /// <summary>
        /// Translates DdlOperationTypes to string
        /// </summary>
        /// <param name="operations">DDL operations to convert</param>
        /// <returns>A string that corresponds to DDL operaions</returns>
        private static string[] TranslateDdlOperations(DdlOperationTypes[] operations)
        {
            if (operations == null || operations.Length == 0)
            {
                return new string[0];
            }

            var strings = new List<string>();
            var all = (DdlOperationTypes)0;
            foreach (var op in operations)
            {
                // Zero flags are skipped, so they never add an empty name.
                if (op != 0)
                {
                    all |= op;
                    strings.Add(op.ToString().ToUpperInvariant());
                }
            }

            //all DDL operation flags are set
            if ((long)all == 0x3FFFFFFFFFFL)
            {
                return new string[] { "DDLALL" };
            }


            return strings.ToArray();
        }

        /// <summary>
        /// Gets an array of generated string for every <see cref="FieldComparer"/> if database id and column id are known
        /// </summary>
        /// <param name="db">database to be translated</param>
        /// <param name="conditions"><see cref="FieldComparer"/> items to translate</param>
        /// <returns>An array of field values</returns>
        private static List<string> TranslateFieldValues(Database db, IEnumerable<FieldComparer> conditions)
        {
            List<string> values = new List<string>();
            foreach (FieldComparer field in conditions)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                FormatFilterCondition(db, sb, field);
                if (sb.Length == 0)
                {
                    continue;
                }
                //first statement is always AND, strip it
                values.Add(sb.ToString().Substring(3));
            }

            return values;
        }

        /// <summary>
        /// Converts a strongly typed collection into string array
        /// </summary>
        /// <typeparam name="T">generic type</typeparam>
        /// <param name="values">values to translate</param>
        /// <returns>translated array</returns>
        private static string[] TranslateObjects<T>(T[] values)
        {
            if (values == null)
            {
                return null;
            }

            var strings = new List<string>();
            foreach (T value in values)
            {
                strings.Add(value.ToString());
            }
            return strings.ToArray();
        }

        /// <summary>
        /// Translates DmlOperationType to string
        /// </summary>
        /// <param name="operations">DML operations to convert</param>
        /// <returns>A string that corresponds to DML operations</returns>
        private static string[] TranslateOperations(DmlOperationType[] operations)
        {
            if (operations == null || operations.Length == 0)
            {
                return new string[0];
            }

            int caches = 0;
            var list = new List<string>();
            foreach (DmlOperationType operation in operations)
            {
                switch (operation)
                {
                    case DmlOperationType.Insert:
                        list.Add("INSERT");
                        caches |= INSERT_SPECIFIED;
                        break;
                    case DmlOperationType.Update:
                        list.Add("UPDATE");
                        caches |= UPDATE_SPECIFIED;
                        break;
                    case DmlOperationType.Delete:
                        list.Add("DELETE");
                        caches |= DELETE_SPECIFIED;
                        break;
                }
            }
            // 7 means INSERT, UPDATE and DELETE were all given (1|2|4), so the single DMLALL
            // keyword takes their place.
            if (caches == 7)
            {
                return new string[] { "DMLALL" };
            }
            else
            {
                return list.ToArray();
            }
        }

        /// <summary>
        /// Converts array of table ids to array of full names, ids of tables that do not exist are skipped
        /// </summary>
        /// <param name="db">database to be used in</param>
        /// <param name="tableIds">array of table ids</param>
        /// <returns>array of full string names</returns>
        private static string[] TranslateTables(Database db, int[] tableIds)
        {
            if (db == null || tableIds == null)
            {
                return null;
            }

            List<ITable> tables = db.Tables;
            List<string> names = new List<string>();
            foreach (int tableId in tableIds)
            {
                // Lookup is linear for each id; ids not found are skipped, and an id listed twice
                // gives its name twice.
                foreach (ITable itable in tables)
                {
                    Table tbl = (Table)itable;
                    if (tbl.Id == tableId)
                    {
                        names.Add(tbl.FullName);
                        break;
                    }
                }
            }
            return names.ToArray();
        }

        /// <summary>
        /// ExportParameters for get all parameters
        /// </summary>
        private class ExportParameters
        {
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
                ExportColumns = new string[0];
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
