/*
 * Defines every command-line switch the log console accepts and groups each one under one of six
 * categories. The constructor first creates the categories through the base class. It then builds
 * each switch from a short name, a long name, help text and sometimes a fourth argument, and adds
 * it to exactly one category. Internal properties keep a reference to each switch and category so
 * that other code in the assembly can read what was parsed. Hidden switches get empty help text
 * and are flagged as hidden before they are added to their own category.
 */
using SelsaRen.Common.Cli;
using SelsaRen.Log.Gui.Properties;

namespace SelsaRen.Log.Gui.Classes.Cli
{
    /// <summary>
    /// <para>Log switch test collection implementation</para>
    /// Defines categories and objects that represents switches
    /// </summary>
    public class LogSwitchCollection : CliSwitchCollection
    {
        /// <summary>
        /// Shared by Server and ExportServer as their fourth constructor argument, so the source
        /// and export connections fall back to the same server name.
        /// </summary>
        private const string DEFAULT_SERVER_NAME = "(local)";

        /// <summary>
        /// Initializes a new instance of the LogSwitchCollection class.
        /// </summary>
        public LogSwitchCollection()
            : base()
        {
            // Categories must exist before any switch, because every switch below is added to one
            // of these stored categories. The first argument is a fixed internal name and the
            // second is a localized title from the resource strings. The order of these six calls
            // is the order in which the categories are created.
            ConnectionOptions = base.AddCategory("ConnectionOptions", CliStrings.CategoryConnection);
            InputOptions = base.AddCategory("InputOptions", CliStrings.CategoryInput);
            ExportOptions = base.AddCategory("ExportOptions", CliStrings.CategoryExport);
            FilterOptions = base.AddCategory("FilterOptions", CliStrings.CategoryFilter);
            AdditionalOptions = base.AddCategory("AdditionalOptions", CliStrings.CategoryAdditional);
            HiddenSwitches = base.AddCategory("HiddenSwitches", CliStrings.CategoryHidden);

            // Server
            Server = new CliStringSwitch("s", "server", CliStrings.HelpConnectionServer, DEFAULT_SERVER_NAME);
            // Each switch is stored in its property and also added to a category. Skipping the Add
            // call would leave the property set but the switch unregistered with its category.
            ConnectionOptions.Add(Server);

            // Trusted
            TrustedConnection = new CliBooleanSwitch("e", "trusted", CliStrings.HelpConnectionTrusted);
            ConnectionOptions.Add(TrustedConnection);

            // Database
            Database = new CliStringSwitch("d", "database", CliStrings.HelpConnectionDatabase);
            ConnectionOptions.Add(Database);

            // Username
            Username = new CliStringSwitch("u", "user", CliStrings.HelpConnectionUsername);
            ConnectionOptions.Add(Username);

            // Password
            Password = new CliStringSwitch("p", "password", CliStrings.HelpConnectionPassword);
            // Only Password and ExportPassword call SetAllowEmptyValues(true) in this constructor.
            // That lets an explicitly empty password be given, which no other string switch here
            // is set to allow.
            Password.SetAllowEmptyValues(true);
            ConnectionOptions.Add(Password);

            // Backup files
            BackupFiles = new CliMultiStringSwitch("b", "backup", CliStrings.HelpInputBackup);
            // All four input switches use the same multi-value switch type, unlike the
            // single-value connection switches above.
            InputOptions.Add(BackupFiles);

            OnlineFiles = new CliMultiStringSwitch("o", "online", CliStrings.HelpInputOnline);
            InputOptions.Add(OnlineFiles);
			
            // Every short and long name in this constructor is distinct, for example d, dt and dbb
            // are three different switches. A new switch should use names not already taken here.
            DetachedFiles = new CliMultiStringSwitch("dt", "detached", CliStrings.HelpInputDetached);
            InputOptions.Add(DetachedFiles);

            DbBackupFiles = new CliMultiStringSwitch("dbb", "db_backup", CliStrings.HelpInputDbBackup);
            InputOptions.Add(DbBackupFiles);

            TransactionStates = new CliMultiStringSwitch("tr", "transactions", CliStrings.HelpFilterTransactionStates);
            FilterOptions.Add(TransactionStates);

            // From, To, Last, First and Continuous are plain string switches whose short and long
            // names are identical. Their values are kept as raw text, and nothing in this class
            // parses them as times or counts.
            From = new CliStringSwitch("from", "from", CliStrings.HelpFilterFrom);
            FilterOptions.Add(From);

            To = new CliStringSwitch("to", "to", CliStrings.HelpFilterFrom);
            FilterOptions.Add(To);

            Last = new CliStringSwitch("last", "last", CliStrings.HelpFilterLast);
            FilterOptions.Add(Last);

            First = new CliStringSwitch("first", "first", CliStrings.HelpFilterFirst);
            FilterOptions.Add(First);

            Continuous = new CliStringSwitch("cont", "continuous", CliStrings.HelpFilterContinuous);
            FilterOptions.Add(Continuous);

            // MinDuration is the only integer switch in the collection. Every other switch holds a
            // string, several strings or a boolean flag.
            MinDuration = new CliIntegerSwitch("md", "min_duration", CliStrings.HelpFilterMinDuration);
            FilterOptions.Add(MinDuration);

            Tables = new CliMultiStringSwitch("tbls", "tables", CliStrings.HelpFilterTables);
            FilterOptions.Add(Tables);

            Users = new CliMultiStringSwitch("usrs", "users", CliStrings.HelpFilterUsers);
            FilterOptions.Add(Users);

            SkipUsers = new CliMultiStringSwitch("eusr", "exclude_users", CliStrings.HelpFilterSkipUsers);
            FilterOptions.Add(SkipUsers);

            Operations = new CliMultiStringSwitch("ops", "operations", CliStrings.HelpFilterOperations);
            FilterOptions.Add(Operations);

            Fields = new CliMultiStringSwitch("fs", "fields", CliStrings.HelpFilterFields);
            FilterOptions.Add(Fields);

            Spids = new CliMultiStringSwitch("ss", "spids", CliStrings.HelpFilterSpids);
            FilterOptions.Add(Spids);

            Descriptions = new CliMultiStringSwitch("ds", "descriptions", CliStrings.HelpFilterDescriptions);
            FilterOptions.Add(Descriptions);

            // The table and user exclusion flags are boolean switches, while ExcludeTables takes
            // names, so excluding by flag and excluding by list are separate switches.
            ExcludeUserTables = new CliBooleanSwitch("eut", "exclude_user_tables", CliStrings.HelpFilterExcludeUserTables);
            FilterOptions.Add(ExcludeUserTables);

            ExcludeTables = new CliMultiStringSwitch("et", "exclude_tables", CliStrings.HelpFilterExcludeTables);
            FilterOptions.Add(ExcludeTables);

            IncludeSystemTables = new CliBooleanSwitch("ist", "include_system_tables", CliStrings.HelpFilterIncludeSysTables);
            FilterOptions.Add(IncludeSystemTables);

            ExcludeDroppedTables = new CliBooleanSwitch("edt", "exclude_dropped_tables", CliStrings.HelpFilterExcludeDroppedTables);
            FilterOptions.Add(ExcludeDroppedTables);

            ExcludeDroppedUsers = new CliBooleanSwitch("edu", "exclude_dropped_users", CliStrings.HelpFilterExcludeDroppedUsers);
            FilterOptions.Add(ExcludeDroppedUsers);

            IgnoreCase = new CliBooleanSwitch("i", "ignore_case", CliStrings.HelpFilterIgnoreCase);
            FilterOptions.Add(IgnoreCase);

            // The help text is built by inserting a folder fragment into the resource string's
            // placeholder. The switch is added to ExportOptions even though its property is
            // declared among the filter properties.
            IntermediaryFilesLocation = new CliStringSwitch("ifl", "intermediary_files_location",
                string.Format(CliStrings.HelpIntermediaryFilesLocation, @"SelsaRen\EvnoRo"));
            ExportOptions.Add(IntermediaryFilesLocation);

            BulkFile = new CliStringSwitch("blk", "bulk", CliStrings.HelpExportBulk);
            ExportOptions.Add(BulkFile);

            SqlFile = new CliStringSwitch("sql", "sql", CliStrings.HelpExportSql);
            ExportOptions.Add(SqlFile);

            XmlFile = new CliStringSwitch("xml", "xml", CliStrings.HelpExportXml);
            ExportOptions.Add(XmlFile);

            HtmlFile = new CliStringSwitch("htm", "html", CliStrings.HelpExportHtml);
            ExportOptions.Add(HtmlFile);

            CsvFile = new CliStringSwitch("csv", "csv", CliStrings.HelpExportCsv);
            ExportOptions.Add(CsvFile);

            UndoFile = new CliStringSwitch("un", "undo", CliStrings.HelpExportUndo);
            ExportOptions.Add(UndoFile);

            RedoFile = new CliStringSwitch("re", "redo", CliStrings.HelpExportRedo);
            ExportOptions.Add(RedoFile);

            BaXmlFile = new CliStringSwitch("baxml", "before_after_xml", CliStrings.HelpExportBaXml);
            ExportOptions.Add(BaXmlFile);

            BaHtmlFile = new CliStringSwitch("bahtm", "before_after_html", CliStrings.HelpExportBaHtml);
            ExportOptions.Add(BaHtmlFile);

            BaSqlFile = new CliStringSwitch("basql", "before_after_sql", CliStrings.HelpExportBaSql);
            ExportOptions.Add(BaSqlFile);

            BaSqlBulkFile = new CliStringSwitch("bablk", "before_after_bulk", CliStrings.HelpExportBaBulk);
            ExportOptions.Add(BaSqlBulkFile);
			
			// ExportToDatabase and ExportBaToDatabase are flags, not file names. The export
			// connection switches that follow mirror Server, TrustedConnection, Database, Username
			// and Password, each with an ex prefix on the short name.
			ExportToDatabase = new CliBooleanSwitch("todb", "to_database", CliStrings.HelpExportDatabase);
            ExportOptions.Add(ExportToDatabase);
			
			ExportBaToDatabase = new CliBooleanSwitch("badb", "before_after_database", CliStrings.HelpExportBaDatabase);
            ExportOptions.Add(ExportBaToDatabase);
			
			// ExportServer receives the same DEFAULT_SERVER_NAME argument as Server, so when both
			// are omitted the two connections name the same server.
			ExportServer = new CliStringSwitch("exs", "export_server", CliStrings.HelpConnectionServerExport, DEFAULT_SERVER_NAME);
            ExportOptions.Add(ExportServer);

            ExportTrustedConnection = new CliBooleanSwitch("ext", "export_trusted", CliStrings.HelpConnectionTrustedExport);
            ExportOptions.Add(ExportTrustedConnection);

            ExportDatabase = new CliStringSwitch("exd", "export_database", CliStrings.HelpConnectionDatabaseExport);
            ExportOptions.Add(ExportDatabase);

            ExportUsername = new CliStringSwitch("exu", "export_user", CliStrings.HelpConnectionUsernameExport);
            ExportOptions.Add(ExportUsername);

            ExportPassword = new CliStringSwitch("exp", "export_password", CliStrings.HelpConnectionPasswordExport);
            ExportPassword.SetAllowEmptyValues(true);
            ExportOptions.Add(ExportPassword);

            // The help text gets a pipe-separated list of eighteen column keywords, formatted with
            // the invariant culture. This string is the only place in this file where the
            // exportable column names are listed.
            ExportColumns = new CliMultiStringSwitch("ec", "export_columns", string.Format(System.Globalization.CultureInfo.InvariantCulture, CliStrings.HelpExportColumns, @"operation|schema|object|parentschema|parentobject|user|transactionid|begintime|endtime|description|transactionduration|lsn|pageid|slotid|previouslsn|spid|state|userid"));
            ExportOptions.Add(ExportColumns);

            // Append, NoHeader, NoHistoricReconstruction and ExportUnchangedFields are boolean
            // modifiers added to ExportOptions after all output destinations.
            Append = new CliBooleanSwitch("a", "append", CliStrings.HelpExportAppend);
            ExportOptions.Add(Append);

            NoHeader = new CliBooleanSwitch("nh", "no_header", CliStrings.HelpExportNoHeader);
            ExportOptions.Add(NoHeader);

            NoHistoricReconstruction = new CliBooleanSwitch("nhr", "no_historic_reconstruction", CliStrings.HelpExportNoHistoricReconstruction);
            ExportOptions.Add(NoHistoricReconstruction);

            ExportUnchangedFields = new CliBooleanSwitch("euf", "export_unchanged_fields", CliStrings.HelpExportExportUnchangedFields);
            ExportOptions.Add(ExportUnchangedFields);

            ProjectPath = new CliStringSwitch("pr", "project", CliStrings.HelpProjectPath);
            AdditionalOptions.Add(ProjectPath);

            // IgnoreErrors and Timing are the only boolean switches here that pass false as a
            // fourth argument. All the others use the three-argument constructor.
            IgnoreErrors = new CliBooleanSwitch("ie", "ignore_errors", CliStrings.HelpIgnoreErrors, false);
            AdditionalOptions.Add(IgnoreErrors);

            Timing = new CliBooleanSwitch("tm", "timing", CliStrings.HelpTiming, false);
            AdditionalOptions.Add(Timing);

            // Hidden switches get an empty help string and Hidden set to true before they are
            // added.
            Nocheck = new CliBooleanSwitch("nocheck", "nocheck", string.Empty);
            Nocheck.Hidden = true;

            CleanUpServerLogs = new CliBooleanSwitch("csl", "clear_server_logs", string.Empty);
            CleanUpServerLogs.Hidden = true;

            GetServerLogs = new CliStringSwitch("gsv", "get_server_logs", string.Empty);
            GetServerLogs.Hidden = true;

            // The three hidden switches are added to HiddenSwitches only after each one has been
            // created and flagged, so none of them is registered without its Hidden setting.
            HiddenSwitches.Add(Nocheck);
            HiddenSwitches.Add(CleanUpServerLogs);
            HiddenSwitches.Add(GetServerLogs);
        }

        /// <summary>
        /// The constructor assigns every property, so none is null once construction finishes. The
        /// setters are internal, which means code in the same assembly could still replace a switch
        /// afterwards.
        /// </summary>
        internal CliCategory ConnectionOptions { get; set; }
        internal CliStringSwitch Server { get; set; }
        internal CliBooleanSwitch TrustedConnection { get; set; }
        internal CliStringSwitch Database { get; set; }
        internal CliStringSwitch Username { get; set; }
        internal CliStringSwitch Password { get; set; }

        /// <summary>
        /// The properties are grouped under the category each switch joins. Membership actually
        /// comes from the Add calls in the constructor, not from the order of these declarations.
        /// </summary>
        internal CliCategory InputOptions { get; set; }
        internal CliMultiStringSwitch BackupFiles { get; set; }
        internal CliMultiStringSwitch OnlineFiles { get; set; }
        internal CliMultiStringSwitch DetachedFiles { get; set; }
        internal CliMultiStringSwitch DbBackupFiles { get; set; }

        internal CliCategory FilterOptions { get; set; }
        internal CliMultiStringSwitch TransactionStates { get; set; }
        internal CliStringSwitch From { get; set; }
        internal CliStringSwitch To { get; set; }
        internal CliStringSwitch Last { get; set; }
        internal CliStringSwitch First { get; set; }
        internal CliStringSwitch Continuous { get; set; }
        internal CliIntegerSwitch MinDuration { get; set; }
        internal CliMultiStringSwitch Tables { get; set; }
        internal CliMultiStringSwitch Users { get; set; }
        internal CliMultiStringSwitch SkipUsers { get; set; }
        internal CliMultiStringSwitch Operations { get; set; }
        internal CliMultiStringSwitch Fields { get; set; }
        internal CliMultiStringSwitch Spids { get; set; }
        internal CliMultiStringSwitch Descriptions { get; set; }
        internal CliBooleanSwitch ExcludeUserTables { get; set; }
        internal CliMultiStringSwitch ExcludeTables { get; set; }
        internal CliBooleanSwitch IncludeSystemTables { get; set; }
        internal CliBooleanSwitch ExcludeDroppedTables { get; set; }
        internal CliBooleanSwitch ExcludeDroppedUsers { get; set; }
        internal CliBooleanSwitch IgnoreCase { get; set; }
        /// <summary>
        /// Declared among the filter properties, but the constructor adds this switch to
        /// ExportOptions, so it belongs to that category.
        /// </summary>
        internal CliStringSwitch IntermediaryFilesLocation { get; set; }

        /// <summary>
        /// Holds the output file switches, the database export switches, the export connection
        /// settings and the export modifiers.
        /// </summary>
        internal CliCategory ExportOptions { get; set; }
        internal CliStringSwitch BulkFile { get; set; }
        internal CliStringSwitch SqlFile { get; set; }
        internal CliStringSwitch XmlFile { get; set; }
        internal CliStringSwitch HtmlFile { get; set; }
        internal CliStringSwitch CsvFile { get; set; }
        internal CliStringSwitch UndoFile { get; set; }
        internal CliStringSwitch RedoFile { get; set; }
        internal CliStringSwitch BaXmlFile { get; set; }
        internal CliStringSwitch BaHtmlFile { get; set; }
        internal CliStringSwitch BaSqlFile { get; set; }
        internal CliStringSwitch BaSqlBulkFile { get; set; }
        internal CliBooleanSwitch ExportToDatabase { get; set; }
        internal CliBooleanSwitch ExportBaToDatabase { get; set; }
        internal CliStringSwitch ExportServer { get; set; }
        internal CliBooleanSwitch ExportTrustedConnection { get; set; }
        internal CliStringSwitch ExportDatabase { get; set; }
        internal CliStringSwitch ExportUsername { get; set; }
        internal CliStringSwitch ExportPassword { get; set; }
        internal CliMultiStringSwitch ExportColumns { get; set; }
        internal CliBooleanSwitch Append { get; set; }
        internal CliBooleanSwitch NoHeader { get; set; }
        internal CliBooleanSwitch NoHistoricReconstruction { get; set; }
        internal CliBooleanSwitch ExportUnchangedFields { get; set; }

        /// <summary>
        /// Holds the project path, IgnoreErrors and Timing, which are not tied to input, filtering
        /// or export.
        /// </summary>
        internal CliCategory AdditionalOptions { get; set; }
        internal CliStringSwitch ProjectPath { get; set; }
        internal CliBooleanSwitch IgnoreErrors { get; set; }
        internal CliBooleanSwitch Timing { get; set; }

        /// <summary>
        /// Holds the three switches flagged as hidden, each created with empty help text.
        /// </summary>
        internal CliCategory HiddenSwitches { get; set; }
        internal CliBooleanSwitch Nocheck { get; set; }
        internal CliBooleanSwitch CleanUpServerLogs { get; set; }
        internal CliStringSwitch GetServerLogs { get; set; }
    }
}
