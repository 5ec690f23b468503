/*
 * Declares every command-line switch the log tool accepts and sorts them into six categories:
 * connection, input, filter, export, additional and hidden. The constructor creates the categories
 * through the inherited AddCategory, then builds each switch from a short name, a long name, help
 * text from CliStrings and sometimes a default value, and adds it to its category. Each switch
 * object is also stored in an internal property, so code elsewhere in the assembly can reach a
 * switch directly instead of searching the categories by name. The hidden category holds three
 * switches that are flagged Hidden and carry empty help text.
 */
using SelsaRen.Common.Cli;
using SelsaRen.Log.Properties;
using System.Globalization;

namespace SelsaRen.Log.Classes.Cli
{
    public class LogSwitchCollection : CliSwitchCollection
    {
        #region DEFAULT_SERVER_NAME

        /// <summary>
        /// Shared default for Server and ExportServer when the user gives no server name.
        /// </summary>
        private const string DEFAULT_SERVER_NAME = "(local)";

        #endregion

        #region Constructors and destructors

        /// <summary>
        /// Categories are created before any switch because every switch is added to one of them
        /// right after it is built.
        /// </summary>
        public LogSwitchCollection()
        {
            #region Category declarations

            // Each category is registered with an identifier string and a localized title taken
            // from CliStrings.
            ConnectionOptions = AddCategory("ConnectionOptions", CliStrings.CategoryConnection);
            InputOptions = AddCategory("InputOptions", CliStrings.CategoryInput);
            ExportOptions = AddCategory("ExportOptions", CliStrings.CategoryExport);
            FilterOptions = AddCategory("FilterOptions", CliStrings.CategoryFilter);
            AdditionalOptions = AddCategory("AdditionalOptions", CliStrings.CategoryAdditional);
            HiddenSwitches = AddCategory("HiddenSwitches", CliStrings.CategoryHidden);

            #endregion

            #region Connection options

            // The fourth argument supplies the default, so an omitted server switch yields
            // "(local)".
            Server = new CliStringSwitch("s", "server",
                CliStrings.HelpConnectionServer, DEFAULT_SERVER_NAME);
            ConnectionOptions.Add(Server);

            TrustedConnection = new CliBooleanSwitch("e", "trusted",
                CliStrings.HelpConnectionTrusted);
            ConnectionOptions.Add(TrustedConnection);

            Database = new CliStringSwitch("d", "database",
                CliStrings.HelpConnectionDatabase);
            ConnectionOptions.Add(Database);

            Username = new CliStringSwitch("u", "user",
                CliStrings.HelpConnectionUsername);
            ConnectionOptions.Add(Username);

            Password = new CliStringSwitch("p", "password",
                CliStrings.HelpConnectionPassword);
            // Empty values are allowed here so that an empty string can be given as the password
            // value.
            Password.SetAllowEmptyValues(true);
            ConnectionOptions.Add(Password);
            #endregion

            #region Input options
            // All four input switches are CliMultiStringSwitch instances, unlike the single-string
            // connection switches above.
            BackupFiles = new CliMultiStringSwitch("b", "backup",
                CliStrings.HelpInputBackup);
            InputOptions.Add(BackupFiles);

            OnlineFiles = new CliMultiStringSwitch("o", "online",
                CliStrings.HelpInputOnline);
            InputOptions.Add(OnlineFiles);

            DetachedFiles = new CliMultiStringSwitch("dt", "detached",
                CliStrings.HelpInputDetached);
            InputOptions.Add(DetachedFiles);

            DbBackupFiles = new CliMultiStringSwitch("dbb", "db_backup",
                CliStrings.HelpInputDbBackup);
            InputOptions.Add(DbBackupFiles);

            #endregion

            #region Filter options
            // Among the filters, From, To, Last, First and Continuous are single-string switches,
            // MinDuration takes an integer, the list filters are multi-string switches, and the
            // rest are boolean.
            TransactionStates = new CliMultiStringSwitch("tr", "transactions",
                CliStrings.HelpFilterTransactionStates);
            FilterOptions.Add(TransactionStates);

            From = new CliStringSwitch("from", "from",
                CliStrings.HelpFilterFrom);
            FilterOptions.Add(From);

            To = new CliStringSwitch("to", "to",
                CliStrings.HelpFilterFrom);
            FilterOptions.Add(To);

            Last = new CliStringSwitch("last", "last",
                CliStrings.HelpFilterLast);
            FilterOptions.Add(Last);

            First = new CliStringSwitch("first", "first",
                CliStrings.HelpFilterFirst);
            FilterOptions.Add(First);

            Continuous = new CliStringSwitch("cont", "continuous",
                CliStrings.HelpFilterContinuous);
            FilterOptions.Add(Continuous);

            // One of only two integer switches in the collection; the other is ExportSplitOutput.
            MinDuration = new CliIntegerSwitch("md", "min_duration",
                CliStrings.HelpFilterMinDuration);
            FilterOptions.Add(MinDuration);

            Tables = new CliMultiStringSwitch("tbls", "tables",
                CliStrings.HelpFilterTables);
            FilterOptions.Add(Tables);

            Users = new CliMultiStringSwitch("usrs", "users",
                CliStrings.HelpFilterUsers);
            FilterOptions.Add(Users);

            SkipUsers = new CliMultiStringSwitch("eusr", "exclude_users",
                CliStrings.HelpFilterSkipUsers);
            FilterOptions.Add(SkipUsers);

            Operations = new CliMultiStringSwitch("ops", "operations",
                CliStrings.HelpFilterOperations);
            FilterOptions.Add(Operations);

            Fields = new CliMultiStringSwitch("fs", "fields",
                CliStrings.HelpFilterFields);
            FilterOptions.Add(Fields);

            Spids = new CliMultiStringSwitch("ss", "spids",
                CliStrings.HelpFilterSpids);
            FilterOptions.Add(Spids);

            Descriptions = new CliMultiStringSwitch("ds", "descriptions",
                CliStrings.HelpFilterDescriptions);
            FilterOptions.Add(Descriptions);

            // The table and user exclusion flags that follow are boolean switches, while
            // ExcludeTables is a multi-string switch.
            ExcludeUserTables = new CliBooleanSwitch("eut", "exclude_user_tables",
                CliStrings.HelpFilterExcludeUserTables);
            FilterOptions.Add(ExcludeUserTables);

            ExcludeTables = new CliMultiStringSwitch("et", "exclude_tables",
                CliStrings.HelpFilterExcludeTables);
            FilterOptions.Add(ExcludeTables);

            IncludeSystemTables = new CliBooleanSwitch("ist", "include_system_tables",
                CliStrings.HelpFilterIncludeSysTables);
            FilterOptions.Add(IncludeSystemTables);

            ExcludeDroppedTables = new CliBooleanSwitch("edt", "exclude_dropped_tables",
                CliStrings.HelpFilterExcludeDroppedTables);
            FilterOptions.Add(ExcludeDroppedTables);

            ExcludeDroppedUsers = new CliBooleanSwitch("edu", "exclude_dropped_users",
                CliStrings.HelpFilterExcludeDroppedUsers);
            FilterOptions.Add(ExcludeDroppedUsers);

            IgnoreCase = new CliBooleanSwitch("i", "ignore_case",
                CliStrings.HelpFilterIgnoreCase);
            FilterOptions.Add(IgnoreCase);

            #endregion

            #region Export options

            // The help text is a format string completed with a fixed path fragment, using the
            // current culture because no provider is passed.
            IntermediaryFilesLocation = new CliStringSwitch("ifl", "intermediary_files_location",
                string.Format(CliStrings.HelpIntermediaryFilesLocation, @"SelsaRen\EvnoRo"));
            ExportOptions.Add(IntermediaryFilesLocation);


            // Every file export switch from here to BaSqlBulkFile is a single-string switch with
            // no default; the "ba" short names pair with the before_after long names.
            BulkFile = new CliStringSwitch("blk", "bulk",
                CliStrings.HelpExportBulk);
            ExportOptions.Add(BulkFile);

            SqlFile = new CliStringSwitch("sql", "sql",
                CliStrings.HelpExportSql);
            ExportOptions.Add(SqlFile);

            XmlFile = new CliStringSwitch("xml", "xml",
                CliStrings.HelpExportXml);
            ExportOptions.Add(XmlFile);

            HtmlFile = new CliStringSwitch("htm", "html",
                CliStrings.HelpExportHtml);
            ExportOptions.Add(HtmlFile);

            CsvFile = new CliStringSwitch("csv", "csv",
                CliStrings.HelpExportCsv);
            ExportOptions.Add(CsvFile);

            UndoFile = new CliStringSwitch("un", "undo",
                CliStrings.HelpExportUndo);
            ExportOptions.Add(UndoFile);

            RedoFile = new CliStringSwitch("re", "redo",
                CliStrings.HelpExportRedo);
            ExportOptions.Add(RedoFile);

            BaXmlFile = new CliStringSwitch("baxml", "before_after_xml",
                CliStrings.HelpExportBaXml);
            ExportOptions.Add(BaXmlFile);

            BaHtmlFile = new CliStringSwitch("bahtm", "before_after_html",
                CliStrings.HelpExportBaHtml);
            ExportOptions.Add(BaHtmlFile);

            BaSqlFile = new CliStringSwitch("basql", "before_after_sql",
                CliStrings.HelpExportBaSql);
            ExportOptions.Add(BaSqlFile);

            BaSqlBulkFile = new CliStringSwitch("bablk", "before_after_bulk",
                CliStrings.HelpExportBaBulk);
            ExportOptions.Add(BaSqlBulkFile);

            // Database exports are boolean switches; the export connection switches follow them in
            // the same category.
            ExportToDatabase = new CliBooleanSwitch("todb", "to_database", CliStrings.HelpExportDatabase);
            ExportOptions.Add(ExportToDatabase);

            ExportBaToDatabase = new CliBooleanSwitch("badb", "before_after_database",
                CliStrings.HelpExportBaDatabase);
            ExportOptions.Add(ExportBaToDatabase);

            // The export connection switches copy the source connection switches with an "ex"
            // short-name prefix and an "export_" long-name prefix, including the "(local)"
            // default.
            ExportServer = new CliStringSwitch("exs", "export_server",
                CliStrings.HelpConnectionServerExport, DEFAULT_SERVER_NAME);
            ExportOptions.Add(ExportServer);

            ExportTrustedConnection = new CliBooleanSwitch("ext", "export_trusted",
                CliStrings.HelpConnectionTrustedExport);
            ExportOptions.Add(ExportTrustedConnection);

            ExportDatabase = new CliStringSwitch("exd", "export_database",
                CliStrings.HelpConnectionDatabaseExport);
            ExportOptions.Add(ExportDatabase);

            ExportUsername = new CliStringSwitch("exu", "export_user",
                CliStrings.HelpConnectionUsernameExport);
            ExportOptions.Add(ExportUsername);

            ExportPassword = new CliStringSwitch("exp", "export_password",
                CliStrings.HelpConnectionPasswordExport);
            // Same empty-value allowance as the source Password switch.
            ExportPassword.SetAllowEmptyValues(true);
            ExportOptions.Add(ExportPassword);

            // The accepted column names are joined by "|" and formatted with the invariant
            // culture, so the list reads the same under any current culture.
            ExportColumns = new CliMultiStringSwitch("ec", "export_columns",
                string.Format(CultureInfo.InvariantCulture, CliStrings.HelpExportColumns,
                    "operation|schema|object|parentschema|parentobject|user|transactionid|begintime|endtime|"
                    + "description|transactionduration|lsn|pageid|slotid|previouslsn|spid|state|userid"));
            ExportOptions.Add(ExportColumns);

            Append = new CliBooleanSwitch("a", "append",
                CliStrings.HelpExportAppend);
            ExportOptions.Add(Append);

            NoHeader = new CliBooleanSwitch("nh", "no_header",
                CliStrings.HelpExportNoHeader);
            ExportOptions.Add(NoHeader);

            NoHistoricReconstruction = new CliBooleanSwitch("nhr", "no_historic_reconstruction",
                CliStrings.HelpExportNoHistoricReconstruction);
            ExportOptions.Add(NoHistoricReconstruction);

            ExportUnchangedFields = new CliBooleanSwitch("euf", "export_unchanged_fields",
                CliStrings.HelpExportExportUnchangedFields);
            ExportOptions.Add(ExportUnchangedFields);

            // Integer switch, so its value is parsed as a number rather than kept as text.
            ExportSplitOutput = new CliIntegerSwitch("eso", "export_split_output",
                CliStrings.HelpExportExportSplitOutput);
            ExportOptions.Add(ExportSplitOutput);
            #endregion

            #region Additional options

            ProjectPath = new CliStringSwitch("pr", "project",
                CliStrings.HelpProjectPath);
            AdditionalOptions.Add(ProjectPath);

            // IgnoreErrors and Timing pass false as a fourth constructor argument, which the other
            // boolean switches leave out.
            IgnoreErrors = new CliBooleanSwitch("ie", "ignore_errors",
                CliStrings.HelpIgnoreErrors, false);
            AdditionalOptions.Add(IgnoreErrors);

            Timing = new CliBooleanSwitch("tm", "timing",
                CliStrings.HelpTiming, false);
            AdditionalOptions.Add(Timing);

            #endregion

            #region Hidden options
            // Hidden switches are flagged before they are added, and their help text is empty.
            Nocheck = new CliBooleanSwitch("nocheck", "nocheck", string.Empty);
            Nocheck.Hidden = true;

            CleanUpServerLogs = new CliBooleanSwitch("csl", "clear_server_logs",
                string.Empty);
            CleanUpServerLogs.Hidden = true;

            GetServerLogs = new CliStringSwitch("gsv", "get_server_logs",
                string.Empty);
            GetServerLogs.Hidden = true;

            HiddenSwitches.Add(Nocheck);
            HiddenSwitches.Add(CleanUpServerLogs);
            HiddenSwitches.Add(GetServerLogs);
            #endregion
        }

        #endregion

        /// <summary>
        /// All categories and switches are assigned once in the constructor; each switch is also
        /// held by its category, so assigning a new object through a setter changes this property
        /// but not what the category holds.
        /// </summary>
        internal CliCategory AdditionalOptions
        {
            get;
            set;
        }

        /// <summary>
        /// Boolean export switch with short name "a" and long name "append".
        /// </summary>
        internal CliBooleanSwitch Append
        {
            get;
            set;
        }

        /// <summary>
        /// Input switch "b" / "backup", a multi-string switch.
        /// </summary>
        internal CliMultiStringSwitch BackupFiles
        {
            get;
            set;
        }

        /// <summary>
        /// Single-string export switch "bahtm" / "before_after_html".
        /// </summary>
        internal CliStringSwitch BaHtmlFile
        {
            get;
            set;
        }

        /// <summary>
        /// Single-string export switch "bablk" / "before_after_bulk".
        /// </summary>
        internal CliStringSwitch BaSqlBulkFile
        {
            get;
            set;
        }

        /// <summary>
        /// Single-string export switch "basql" / "before_after_sql".
        /// </summary>
        internal CliStringSwitch BaSqlFile
        {
            get;
            set;
        }

        /// <summary>
        /// Single-string export switch "baxml" / "before_after_xml".
        /// </summary>
        internal CliStringSwitch BaXmlFile
        {
            get;
            set;
        }

        /// <summary>
        /// Single-string export switch "blk" / "bulk".
        /// </summary>
        internal CliStringSwitch BulkFile
        {
            get;
            set;
        }

        /// <summary>
        /// Hidden boolean switch "csl" / "clear_server_logs" with empty help text.
        /// </summary>
        internal CliBooleanSwitch CleanUpServerLogs
        {
            get;
            set;
        }

        /// <summary>
        /// Category holding Server, TrustedConnection, Database, Username and Password.
        /// </summary>
        internal CliCategory ConnectionOptions
        {
            get;
            set;
        }

        /// <summary>
        /// Single-string filter switch "cont" / "continuous".
        /// </summary>
        internal CliStringSwitch Continuous
        {
            get;
            set;
        }

        internal CliStringSwitch CsvFile
        {
            get;
            set;
        }

        /// <summary>
        /// Source database name, switch "d" / "database", with no default.
        /// </summary>
        internal CliStringSwitch Database
        {
            get;
            set;
        }

        /// <summary>
        /// Input switch "dbb" / "db_backup", a multi-string switch.
        /// </summary>
        internal CliMultiStringSwitch DbBackupFiles
        {
            get;
            set;
        }

        internal CliMultiStringSwitch Descriptions
        {
            get;
            set;
        }

        /// <summary>
        /// Input switch "dt" / "detached", a multi-string switch.
        /// </summary>
        internal CliMultiStringSwitch DetachedFiles
        {
            get;
            set;
        }

        internal CliBooleanSwitch ExcludeDroppedTables
        {
            get;
            set;
        }

        internal CliBooleanSwitch ExcludeDroppedUsers
        {
            get;
            set;
        }

        internal CliMultiStringSwitch ExcludeTables
        {
            get;
            set;
        }

        internal CliBooleanSwitch ExcludeUserTables
        {
            get;
            set;
        }

        /// <summary>
        /// Boolean export switch "badb" / "before_after_database".
        /// </summary>
        internal CliBooleanSwitch ExportBaToDatabase
        {
            get;
            set;
        }

        /// <summary>
        /// Multi-string export switch "ec" / "export_columns", whose help text lists the accepted
        /// column names.
        /// </summary>
        internal CliMultiStringSwitch ExportColumns
        {
            get;
            set;
        }

        internal CliStringSwitch ExportDatabase
        {
            get;
            set;
        }

        /// <summary>
        /// Category holding every export file switch, the export connection switches and the export
        /// flags.
        /// </summary>
        internal CliCategory ExportOptions
        {
            get;
            set;
        }

        /// <summary>
        /// Export password switch "exp", which allows empty values like Password.
        /// </summary>
        internal CliStringSwitch ExportPassword
        {
            get;
            set;
        }

        /// <summary>
        /// Export server switch "exs", defaulting to "(local)" like Server.
        /// </summary>
        internal CliStringSwitch ExportServer
        {
            get;
            set;
        }

        internal CliBooleanSwitch ExportToDatabase
        {
            get;
            set;
        }

        internal CliBooleanSwitch ExportTrustedConnection
        {
            get;
            set;
        }

        internal CliBooleanSwitch ExportUnchangedFields
        {
            get;
            set;
        }

        internal CliIntegerSwitch ExportSplitOutput
        {
            get;
            set;
        }

        internal CliStringSwitch ExportUsername
        {
            get;
            set;
        }

        internal CliMultiStringSwitch Fields
        {
            get;
            set;
        }

        /// <summary>
        /// Category holding every filter switch from TransactionStates through IgnoreCase.
        /// </summary>
        internal CliCategory FilterOptions
        {
            get;
            set;
        }

        internal CliStringSwitch First
        {
            get;
            set;
        }

        internal CliStringSwitch From
        {
            get;
            set;
        }

        /// <summary>
        /// Hidden single-string switch "gsv" / "get_server_logs" with empty help text.
        /// </summary>
        internal CliStringSwitch GetServerLogs
        {
            get;
            set;
        }

        /// <summary>
        /// Category holding Nocheck, CleanUpServerLogs and GetServerLogs.
        /// </summary>
        internal CliCategory HiddenSwitches
        {
            get;
            set;
        }

        internal CliStringSwitch HtmlFile
        {
            get;
            set;
        }

        internal CliBooleanSwitch IgnoreCase
        {
            get;
            set;
        }

        internal CliBooleanSwitch IgnoreErrors
        {
            get;
            set;
        }

        internal CliBooleanSwitch IncludeSystemTables
        {
            get;
            set;
        }

        /// <summary>
        /// Category holding the four input switches: backup, online, detached and db_backup.
        /// </summary>
        internal CliCategory InputOptions
        {
            get;
            set;
        }

        /// <summary>
        /// Single-string export switch "ifl" / "intermediary_files_location" with formatted help
        /// text.
        /// </summary>
        internal CliStringSwitch IntermediaryFilesLocation
        {
            get;
            set;
        }

        internal CliStringSwitch Last
        {
            get;
            set;
        }

        internal CliIntegerSwitch MinDuration
        {
            get;
            set;
        }

        /// <summary>
        /// Hidden boolean switch "nocheck", whose short and long names are the same.
        /// </summary>
        internal CliBooleanSwitch Nocheck
        {
            get;
            set;
        }

        internal CliBooleanSwitch NoHeader
        {
            get;
            set;
        }

        internal CliBooleanSwitch NoHistoricReconstruction
        {
            get;
            set;
        }

        /// <summary>
        /// Input switch "o" / "online", a multi-string switch.
        /// </summary>
        internal CliMultiStringSwitch OnlineFiles
        {
            get;
            set;
        }

        internal CliMultiStringSwitch Operations
        {
            get;
            set;
        }

        /// <summary>
        /// Source password switch "p", which allows empty values.
        /// </summary>
        internal CliStringSwitch Password
        {
            get;
            set;
        }

        /// <summary>
        /// Single-string switch "pr" / "project" in AdditionalOptions.
        /// </summary>
        internal CliStringSwitch ProjectPath
        {
            get;
            set;
        }

        internal CliStringSwitch RedoFile
        {
            get;
            set;
        }

        /// <summary>
        /// Source server switch "s", defaulting to "(local)".
        /// </summary>
        internal CliStringSwitch Server
        {
            get;
            set;
        }

        internal CliMultiStringSwitch SkipUsers
        {
            get;
            set;
        }

        internal CliMultiStringSwitch Spids
        {
            get;
            set;
        }

        internal CliStringSwitch SqlFile
        {
            get;
            set;
        }

        internal CliMultiStringSwitch Tables
        {
            get;
            set;
        }

        /// <summary>
        /// Boolean switch "tm" / "timing" in AdditionalOptions, built with an explicit false.
        /// </summary>
        internal CliBooleanSwitch Timing
        {
            get;
            set;
        }

        internal CliStringSwitch To
        {
            get;
            set;
        }

        /// <summary>
        /// Multi-string filter switch "tr" / "transactions".
        /// </summary>
        internal CliMultiStringSwitch TransactionStates
        {
            get;
            set;
        }

        /// <summary>
        /// Boolean connection switch "e" / "trusted".
        /// </summary>
        internal CliBooleanSwitch TrustedConnection
        {
            get;
            set;
        }

        internal CliStringSwitch UndoFile
        {
            get;
            set;
        }

        internal CliStringSwitch Username
        {
            get;
            set;
        }

        internal CliMultiStringSwitch Users
        {
            get;
            set;
        }

        internal CliStringSwitch XmlFile
        {
            get;
            set;
        }
    }
}
