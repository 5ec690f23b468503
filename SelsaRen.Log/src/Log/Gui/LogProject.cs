/*
 * Holds the settings of one log-reading session (connection, log sources, export outputs, the
 * auditing filter, visible columns, table id mappings and a tracking file) and saves them to or
 * loads them from XML under the base class's element xe. FillProjectDocument clears xe and writes
 * the Login, Outputs, Filter and TableMappings children in that order through the Write* helpers.
 * ReadProjectDocument reads the same four children back through the matching Read* helpers, and
 * any missing child is skipped. The auditing filter depends on the database: assigning
 * ProjectDatabase or reading a filter re-creates the filter's non-serializable objects from
 * m_database. The default project folder is static, so every instance shares it.
 */
namespace SelsaRen.Log.Gui
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    using SelsaRen.Engine;
    using SelsaRen.Log.Exports;
    using SelsaRen.Log.Gui.Classes;
    using SelsaRen.Log.Gui.Classes.Data;

    using SelsaRen.Common.Db;
    using SelsaRen.Common.DdlAuditing;
    using SelsaRen.Common.Misc;
    using SelsaRen.Common.Logging;

    public sealed class LogProject : Project
    {
        #region Constants

        /// <summary>
        /// The text before the bar is the description shown in a file dialog, and the part after it
        /// is the wildcard pattern matched against file names.
        /// </summary>
        public const string PROJECT_FILE_FILTER = "SelsaRen Log Session (*.axlp)|*.axlp";
        const string PROJECT_FILE_DEFAULT_NAME = "New Session";
        const string PROJECT_FILE_EXTENSION = "axlp";

        /// <summary>
        /// These element and attribute names are used both when writing and when reading a session
        /// file, so changing one makes earlier files load without that part.
        /// </summary>
        const string XML_AUDITING_FILTER_NODE = "AuditingFilter";
        const string XML_FILTER_NODE = "Filter";

        const string XML_LOGIN_CONNECTION_DATABASE_ATTRIBUTE = "Database";
        const string XML_LOGIN_CONNECTION_NODE = "Connection";
        const string XML_LOGIN_CONNECTION_NTAUTHENTICATION_ATTRIBUTE = "NTAuthentication";
        const string XML_LOGIN_CONNECTION_PASSWORD_ATTRIBUTE = "Password";
        const string XML_LOGIN_CONNECTION_SERVER_ATTRIBUTE = "Server";
        const string XML_LOGIN_CONNECTION_STOREENCRYPTEDPASSWORD_ATTRIBUTE = "StoreEncryptedPassword";
        const string XML_LOGIN_CONNECTION_USERNAME_ATTRIBUTE = "Username";
        const string XML_LOGIN_EXECUTION_TIMEOUT_ATTRIBUTE = "ExecutionTimeout";
        const string XML_LOGIN_NODE = "Login";
        const string XML_LOGIN_PATH_ATTRIBUTE = "Path";
        const string XML_LOGIN_SELECTED_ATTRIBUTE = "Selected";
        const string XML_LOGIN_SOURCE_NODE = "Source";
        const string XML_LOGIN_SOURCES_NODE = "Sources";
        const string XML_LOGIN_SOURCES_POSITIONS_NODE = "SourcePositions";
        const string XML_LOGIN_TIMEOUT_ATTRIBUTE = "Timeout";
        const string XML_LOGIN_TYPE_ATTRIBUTE = "Type";

        const string XML_OUTPUT_NODE = "Output";
        const string XML_OUTPUT_PATH_ATTRIBUTE = "Path";
        const string XML_OUTPUT_TYPE_ATTRIBUTE = "Type";
        const string XML_OUTPUTS_NODE = "Outputs";

        const string XML_TABLE_MAPPING_NEW_ID_ATTRIBUTE = "NewId";
        const string XML_TABLE_MAPPING_NODE = "TableMapping";
        const string XML_TABLE_MAPPING_OLD_ID_ATTRIBUTE = "OldId";
        const string XML_TABLE_MAPPINGS_NODE = "TableMappings";

        const string XML_VISIBLE_COLUMNS_NODE = "CheckedColumns";
        const string XML_VISIBLECOLUMNS_COLUMN_NODE = "Column";
        const string XML_VISIBLECOLUMNS_NAME_ATTRIBUTE = "Name";
        #endregion Constants

        #region Static fields

        /// <summary>
        /// Static, so setting ProjectFolder on any instance (CopyFrom does so) changes it for every
        /// LogProject; the empty string means no folder has been set yet.
        /// </summary>
        private static string s_projectFolder = string.Empty;

        #endregion Static fields

        #region Fields

        /// <summary>
        /// Database that table mappings are pushed into and that the auditing filter is built
        /// against; CopyFrom shares the source's reference rather than copying it.
        /// </summary>
        Database m_database;
        /// <summary>
        /// Export targets in insertion order. AddOutput keeps at most one per concrete type name,
        /// but ReadOutputInfo adds entries without that check.
        /// </summary>
        List<ExportType> m_outputs = new List<ExportType>();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Runs the default constructor first so SelectedColumns and the other members exist before
        /// CopyFrom overwrites them.
        /// </summary>
        public LogProject(LogProject sourceProject) : this()
        {
            this.CopyFrom(sourceProject);
        }

        /// <summary>
        /// Builds a new session from the global root options. Callers that need a filter bound to a
        /// database must assign ProjectDatabase afterwards.
        /// </summary>
        public LogProject()
        {
            this.TableMappings = new List<Database.TableMapping>();

            this.ShowEvaluation = true;
            this.ReconstructionLevel = LogReconstructionLevel.Text;
            this.IntermediaryFilesLocation = LogCommon.RootOptions.IntermediaryDir;
            this.KnownTransactionDescriptions = new List<string>().AsReadOnly();
            // filtering and columns
            this.SelectedColumns = new ExportVisitorColumns();
            this.Session = new CurrentSession();
            this.GridFilter = new LogProjectFilter();
            // m_database is still unassigned here, so the filter is created without a database
            // until the ProjectDatabase setter runs.
            this.LogFilter = new AuditingFilter(ProjectDatabase);
            
            this.LogFilter.PassSystemTables = false;
            this.LogFilter.PassUnknownTables = true;
            this.LogFilter.PassUserTables = true;
            this.LogFilter.BeginTimeRangeType = AuditingFilter.TimeRange.Today;
            this.LogFilter.EndTimeRangeType = AuditingFilter.TimeRange.Today;
            this.LogFilter.DeltaTimeSpan = new TimeSpan(24, 0, 0);
            this.LogFilter.OperationTypesToPass = LogCommon.RootOptions.DefaultDmlOperationsToDisplay;
            this.LogFilter.DdlOperationTypesToPass = LogCommon.RootOptions.DefaultDdlOperationsToDisplay;
            // This assignment comes after the one above and replaces its true with the option
            // value, so the option decides whether unknown tables pass.
            this.LogFilter.PassUnknownTables = LogCommon.RootOptions.DefaultShowDroppedTables;
            this.LogFilter.PassUnknownUsers = LogCommon.RootOptions.DefaultShowUnknownUsers;
            
            // Clears the column set before the option columns are added, so only the columns
            // listed in the options end up selected.
            this.SelectedColumns.Reset();
            if (LogCommon.RootOptions.DefaultColumnsToDisplay != null)
            {
                foreach (LocalAuditorForLogClient.Column c in LogCommon.RootOptions.DefaultColumnsToDisplay)
                    this.SelectedColumns.Include(c);
            }
            
            // Replaces the session created above with the last one used; the null check restores
            // an empty session when nothing has been used yet.
            Session = LogCommon.RootOptions.LastUsedSession;
            if (Session == null)
                Session = new CurrentSession();

            this.RunNowMode = false;
            // A freshly built project counts as unsaved.
            this.IsDirty = true;
        }

        #endregion Constructors

        #region Properties

        public bool AppendOutput { get; set; }

        /// <summary>
        /// Excluded from XML serialization; CopyFrom carries it over between instances.
        /// </summary>
        [XmlIgnore]
        public bool ContainsLoadingError { get; set; }

        public override string CurrentExt
        {
            get { return PROJECT_FILE_EXTENSION; }
        }

        public string DefaultProjectName
        {
            get { return PROJECT_FILE_DEFAULT_NAME; }
        }

        public bool ExportUnchangedFields { get; set; }

        public override string Filter
        {
            get { return PROJECT_FILE_FILTER; }
        }

        public bool ForcePassword { get; set; }

        public LogProjectFilter GridFilter { get; private set; }
        
        /// <summary>
        /// True as soon as one output is a plain or before/after HTML export; other output kinds
        /// are ignored.
        /// </summary>
        public bool HasHtmlExport
        {
            get
            {
                foreach (ExportType type in this.m_outputs)
                {
                    if (type is ExportTypeHtml || type is ExportTypeBeforeAfterHtml)
                        return true;
                }
                return false;
            }
        }

        public string IntermediaryFilesLocation { get; set; }

        public ReadOnlyCollection<string> KnownTransactionDescriptions
        {
            get;
            private set;
        }

        public AuditingFilter LogFilter { get; set; }

        public bool NoHeader { get; set; }

        /// <summary>
        /// Returns a read-only view over the live list, so later AddOutput or ClearOutputs calls
        /// show through it, while callers cannot change the list through the view.
        /// </summary>
        public ReadOnlyCollection<ExportType> Outputs
        {
            get { return this.m_outputs.AsReadOnly(); }
        }

        public bool OutputsToGrid
        {
            // True when any output in the list is a grid output, and false when there are none.
            get { return this.m_outputs.Exists(o => o is ExportTypeGrid); }
        }

        public bool OverwriteDestination { get; set; }

        /// <summary>
        /// The setter must not be bypassed when the filter needs the new database, because it is
        /// what rebuilds the filter's non-serializable objects; CopyFrom writes m_database directly
        /// instead.
        /// </summary>
        public Database ProjectDatabase
        {
            get
            {
                return this.m_database;
            }
            set
            {
                this.m_database = value;
                this.LogFilter.CreateNonSerializableObjects(this.m_database);
            }
        }

        /// <summary>
        /// Gets the path to a default project folder
        /// </summary>
        public override string ProjectFolder
        {
            // Falls back to the default output directory from the options while the shared static
            // folder is empty.
            get
            {
                if (s_projectFolder.Length == 0)
                {
                    return LogCommon.RootOptions.DefaultOutputDir;
                }
                else
                {
                    return s_projectFolder;
                }
            }
            set
            {
                s_projectFolder = value;
            }
        }

        public LogReconstructionLevel ReconstructionLevel { get; set; }

        public bool RunNowMode { get; set; }

        public CurrentSession Session { get; set; }

        public bool ShowEvaluation { get; set; }

        public List<SelectedItem<SourceProperties>> Sources { get; set; }

        public List<Database.TableMapping> TableMappings { get; private set; }

        public TrackingFile TrackingFile { get; set; }

        internal ExportVisitorColumns SelectedColumns { get; private set; }

        #endregion Properties

        #region Static methods

        /// <summary>
        /// Matches a column name to a Column enum member, ignoring surrounding spaces and letter
        /// case, so " OPERATION " yields Operation. Any name that matches no member also yields
        /// Operation, and a null name throws at Trim.
        /// </summary>
        public static LocalAuditorForLogClient.Column GetColumnFromString(string columnName)
        {
            foreach (LocalAuditorForLogClient.Column item in Enum.GetValues(typeof(LocalAuditorForLogClient.Column)))
            {
                if (columnName.Trim().ToLowerInvariant() == item.ToString().Trim().ToLowerInvariant())
                    return item;
            }

            return LocalAuditorForLogClient.Column.Operation;
        }
        #endregion Static methods

        #region Methods

        /// <summary>
        /// Adds the output only when no existing output has the same concrete type name; in that
        /// case the flag is set and the new one is dropped. For example, a second CSV export with a
        /// different path is ignored while the first is kept.
        /// </summary>
        public void AddOutput(ExportType exportType)
        {
            bool add = false;

            foreach (var item in this.m_outputs)
            {
                if (exportType.GetType().Name == item.GetType().Name)
                {
                    add = true;
                    break;
                }
            }

            if (!add)
            {
                this.m_outputs.Add(exportType);
            }
        }

        public void ClearOutputs()
        {
            this.m_outputs.Clear();
        }

        /// <summary>
        /// Builds a new filter on this project's database and copies the source's values into it.
        /// Every array is cloned and DescriptionsToPass is copied into a new read-only list, so
        /// later edits to those arrays on either filter do not reach the other. The array elements
        /// themselves, such as FieldComparer items, are still shared. A null array stays null.
        /// </summary>
        public AuditingFilter CloneDmlFilter(AuditingFilter filter)
        {
            AuditingFilter resultFilter = new AuditingFilter(this.ProjectDatabase);
            #region DML filter properties
            resultFilter.BeginTimeRangeFrom = filter.BeginTimeRangeFrom;
            resultFilter.BeginTimeRangeTo = filter.BeginTimeRangeTo;

            resultFilter.DescriptionsToExclude = filter.DescriptionsToExclude == null ? null : (string[])filter.DescriptionsToExclude.Clone();
            resultFilter.DescriptionsToPass = filter.DescriptionsToPass == null ? null : new List<string>(filter.DescriptionsToPass).AsReadOnly();

            resultFilter.EndTimeRangeFrom = filter.EndTimeRangeFrom;
            resultFilter.EndTimeRangeTo = filter.EndTimeRangeTo;

            resultFilter.BeginTimeRangeType = filter.BeginTimeRangeType;
            resultFilter.EndTimeRangeType = filter.EndTimeRangeType;

            resultFilter.MaxDurationToPass = filter.MaxDurationToPass;
            resultFilter.MinDurationToPass = filter.MinDurationToPass;

            resultFilter.OperationTypesToPass = filter.OperationTypesToPass == null ? null : (DmlOperationType[])filter.OperationTypesToPass.Clone();

            resultFilter.DdlOperationTypesToPass = filter.DdlOperationTypesToPass == null ? null : (DdlOperationTypes[])filter.DdlOperationTypesToPass.Clone();

            resultFilter.PassInvalidRows = filter.PassInvalidRows;
            resultFilter.PassSystemTables = filter.PassSystemTables;
            resultFilter.PassUnknownTables = filter.PassUnknownTables;
            resultFilter.PassUnknownUsers = filter.PassUnknownUsers;
            resultFilter.PassUserTables = filter.PassUserTables;

            resultFilter.SpidsToPass = filter.SpidsToPass == null ? null : (short[])filter.SpidsToPass.Clone();
            resultFilter.StatesToPass = filter.StatesToPass == null ? null : (TransactionState[])filter.StatesToPass.Clone();
            
            resultFilter.UserTableIdsToPass = filter.UserTableIdsToPass == null ? null : (int[])filter.UserTableIdsToPass.Clone();
            resultFilter.SystemTableIdsToPass = filter.SystemTableIdsToPass == null ? null : (int[])filter.SystemTableIdsToPass.Clone();
            resultFilter.UserNamesToPass = filter.UserNamesToPass == null ? null : (string[])filter.UserNamesToPass.Clone();

            resultFilter.FieldComparerItemsToPass = filter.FieldComparerItemsToPass == null ? null : (FieldComparer[])filter.FieldComparerItemsToPass.Clone();

            resultFilter.DeltaTimeSpan = filter.DeltaTimeSpan;
            resultFilter.OperationRangeFrom = filter.OperationRangeFrom;
            resultFilter.OperationRangeTo = filter.OperationRangeTo;
            #endregion DML filter properties
            
            return resultFilter;
        }

        /// <summary>
        /// Copies another session's state into this one; reference-typed members are a mix of new
        /// copies and shared references, as noted at each step.
        /// </summary>
        public void CopyFrom(LogProject sourceProject)
        {
            this.IsNew = sourceProject.IsNew;
            this.IsExists = sourceProject.IsExists;
            this.IsDirty = sourceProject.IsDirty;

            this.Name = sourceProject.Name;
            this.Comments = sourceProject.Comments;
            this.FileName = sourceProject.FileName;
            // Path.GetDirectoryName gives null for a null name and an empty string for a bare name
            // such as "a.axlp"; both cases fall back to the source's ProjectFolder.
            var folder = Path.GetDirectoryName(sourceProject.FileName);


            if (!string.IsNullOrEmpty(folder) && folder.Length > 0)
            {
                this.ProjectFolder = Path.GetDirectoryName(sourceProject.FileName);
            }
            else
            {
                this.ProjectFolder = sourceProject.ProjectFolder;
            }

            // Assigned to the field, not through the setter, and before CloneDmlFilter, so the
            // cloned filter below is created on the source's database.
            this.m_database = sourceProject.ProjectDatabase;

            this.Session = new CurrentSession(sourceProject.Session);
            
            // Only the list is new; the SelectedItem entries inside it are the same objects the
            // source holds.
            this.Sources = null;
            if (sourceProject.Sources != null)
            {
                this.Sources = new List<SelectedItem<SourceProperties>>(sourceProject.Sources);
            }

            this.m_outputs.Clear();
            foreach (ExportType type in sourceProject.m_outputs)
            {
                // Each output is cloned, so editing an output's path here does not change the
                // source session.
                this.m_outputs.Add(type.Clone());
            }

            this.LogFilter = this.CloneDmlFilter(sourceProject.LogFilter);
            // After cloning, this line makes the new filter hold the source filter's own
            // OperationTypesToPass array rather than the cloned copy.
            this.LogFilter.OperationTypesToPass = sourceProject.LogFilter.OperationTypesToPass;

            // The reset acts on the current column set, which the next line then replaces with a
            // clone of the source's set.
            this.SelectedColumns.Reset();
            this.SelectedColumns = sourceProject.SelectedColumns.Clone();
            this.OverwriteDestination = sourceProject.OverwriteDestination;

            this.ContainsLoadingError = sourceProject.ContainsLoadingError;

            // Shares the source's read-only collection; the collection is replaced as a whole
            // through SetKnownTransactionDescription.
            this.KnownTransactionDescriptions = sourceProject.KnownTransactionDescriptions;

            if (sourceProject.TrackingFile != null)
                this.TrackingFile = new TrackingFile(sourceProject.TrackingFile);
            else
                this.TrackingFile = null;

            // When the source has no mappings, this project's existing list is left in place;
            // otherwise it is rebuilt with a new TableMapping for each entry.
            if (sourceProject.TableMappings != null)
            {
                this.TableMappings = new List<Database.TableMapping>();
                foreach (var item in sourceProject.TableMappings)
                {
                    this.TableMappings.Add(new Database.TableMapping()
                    {
                        oldTableId = item.oldTableId,
                        newTableId = item.newTableId
                    });
                }
            }
        }

        /// <summary>
        /// Resets this same instance through the base New method and returns it, not a new object;
        /// clearing FileName keeps the next save from writing over the old file.
        /// </summary>
        public Project CreateNewProject()
        {
            this.New();
            this.FileName = null;

            // New project resets all the file locations to defaults from options
            LogCommon.ResetLastOpenLocations();

            this.IsDirty = true;
            return this;
        }

        /// <summary>
        /// Setting InnerText to empty removes all existing children of xe, so repeated saves do not
        /// stack duplicate sections. Normalize then merges adjacent text nodes in the owner
        /// document.
        /// </summary>
        public override void FillProjectDocument()
        {
            this.xe.InnerText = string.Empty;
            WriteLoginInfo(this.xe.AppendChild(this.xe.OwnerDocument.CreateElement(XML_LOGIN_NODE)));
            WriteOutputInfo(this.xe.AppendChild(this.xe.OwnerDocument.CreateElement(XML_OUTPUTS_NODE)));
            WriteFilterInfo(this.xe.AppendChild(this.xe.OwnerDocument.CreateElement(XML_FILTER_NODE)));
            WriteTableMappings(this.xe.AppendChild(this.xe.OwnerDocument.CreateElement(XML_TABLE_MAPPINGS_NODE)));
            this.xe.OwnerDocument.Normalize();
        }

        /// <summary>
        /// Sets the filter's starting LSN from the tracking file, and uses Lsn.Zero when there is
        /// no tracking file or it fails to load.
        /// </summary>
        public void LoadTrackingFile()
        {
            if (this.TrackingFile == null)
            {
                //LogFilter.OperationRangeFrom == Lsn.Zero meaning no restrictions 
                LogFilter.OperationRangeFrom = Lsn.Zero;
                return;
            }

            if (!this.TrackingFile.Load())
            {
                LogFilter.OperationRangeFrom = Lsn.Zero;
                Logger.Error("Couldn't load tracking file.");
                return;
            }

            // A successful load resumes reading from the last LSN the tracking file recorded.
            Logger.Info("Continuous auditing from: {0}", this.TrackingFile.LastAuditedLsn.ToString());
            LogFilter.OperationRangeFrom = this.TrackingFile.LastAuditedLsn;
        }

        /// <summary>
        /// Open whatever project is in the file
        /// </summary>
        public Project OpenProjectFromFile(string fileName)
        {
            // Any exception from LoadFromFile is swallowed, so callers learn of failure only by
            // getting null back; a false result from LoadFromFile also gives null.
            try
            {
                if (LoadFromFile(fileName))
                {
                    this.IsDirty = false;
                    return this;
                }
            }
            catch
            {}
            return null;
        }

        /// <summary>
        /// On the first read the IsExists check is skipped. Login is read before Outputs and
        /// Filter, so the session and sources are restored first; ReadDmlFilterInfo uses
        /// m_database, which this method does not change.
        /// </summary>
        public override bool ReadProjectDocument(bool firstTime)
        {
            if (!firstTime && !this.IsExists)
                return false;
            ReadLoginInfo(this.xe.SelectSingleNode(XML_LOGIN_NODE));
            this.ReadOutputInfo(this.xe.SelectSingleNode(XML_OUTPUTS_NODE));
            ReadFilterInfo(this.xe.SelectSingleNode(XML_FILTER_NODE));
            this.ReadTableMappingInfo(this.xe.SelectSingleNode(XML_TABLE_MAPPINGS_NODE));
            this.IsDirty = false;
            return true;
        }

        /// <summary>
        /// Removes only the first grid output. Returning right after Remove is what keeps the
        /// foreach from continuing over a list it has just changed, which would throw.
        /// </summary>
        public void RemoveGridOutput()
        {
            foreach (ExportType eType in m_outputs)
            {
                if (eType is ExportTypeGrid)
                {
                    m_outputs.Remove(eType);
                    return;
                }
            }
        }

        /// <summary>
        /// Copies the transaction-state and operation defaults from the given options into the
        /// filter. Each non-null array is copied through a List, so the filter never holds the
        /// options' own array; a null option clears the matching filter value.
        /// </summary>
        public void SetDefaultsFromOptions(GuiOptions options)
        {
            if (options.TransState.StatesToPass == null)
                this.LogFilter.StatesToPass = null;
            else
                this.LogFilter.StatesToPass = new List<TransactionState>(options.TransState.StatesToPass).ToArray();
            this.LogFilter.MinDurationToPass = options.TransState.MinDurationToPass;

            if (options.DefaultDdlOperationsToDisplay == null)
            {
                this.LogFilter.DdlOperationTypesToPass = null;
            }
            else
            {
                List<DdlOperationTypes> defaultDdlOperations = new List<DdlOperationTypes>(options.DefaultDdlOperationsToDisplay);
                this.LogFilter.DdlOperationTypesToPass = defaultDdlOperations.ToArray();
            }

            if (options.DefaultDmlOperationsToDisplay == null)
            {
                this.LogFilter.OperationTypesToPass = null;
            }
            else
            {
                List<DmlOperationType> defaultDmlOperations = new List<DmlOperationType>(options.DefaultDmlOperationsToDisplay);
                this.LogFilter.OperationTypesToPass = defaultDmlOperations.ToArray();
            }

            this.RunNowMode = false;
        }

        /// <summary>
        /// Stores the caller's collection as is; no copy is made.
        /// </summary>
        public void SetKnownTransactionDescription(ReadOnlyCollection<string> input)
        {
            this.KnownTransactionDescriptions = input;
        }

        /// <summary>
        /// Pushes this project's mappings into the database, replacing whatever mappings it held.
        /// Nothing happens without a database or a mapping list.
        /// </summary>
        public void UpdateTableMappings()
        {
            if (this.ProjectDatabase == null || this.TableMappings == null)
                return;
            try
            {
                this.ProjectDatabase.ClearTableMappings();
                
                foreach (Database.TableMapping item in this.TableMappings)
                {
                    this.ProjectDatabase.AddTableMapping(item.oldTableId, item.newTableId);
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop after logging, so the database may keep only the
                // mappings added before it.
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Does nothing when no tracking file is set.
        /// </summary>
        public void UpdateTrackingFile(Lsn lastAuditedLsn)
        {
            if (this.TrackingFile == null)
                return;

            // The new LSN is kept in memory even when the save below fails.
            this.TrackingFile.LastAuditedLsn = lastAuditedLsn;

            if (!this.TrackingFile.Save())
            {
                Logger.Error("Couldn't save tracking file ({0}).", lastAuditedLsn);
                return;
            }

            Logger.Info("Continuous auditing to: {0}", this.TrackingFile.LastAuditedLsn.ToString());
        }

        /// <summary>
        /// Builds a CurrentSession from the Connection child of the given node, or returns null
        /// when either node is missing. The Server, NTAuthentication and Database attributes must
        /// exist, because a missing one gives a null attribute and throws on .Value.
        /// </summary>
        private CurrentSession ReadConnectionInfo(XmlNode loginNode)
        {
            if (loginNode == null)
            {
                return null;
            }

            XmlNode connectionNode = null;

            connectionNode = loginNode.SelectSingleNode(XML_LOGIN_CONNECTION_NODE);

            if (connectionNode == null)
            {
                return null;
            }

            CurrentSession connectionSession = new CurrentSession();
            connectionSession.ServerName = connectionNode.Attributes[XML_LOGIN_CONNECTION_SERVER_ATTRIBUTE].Value;
            // Reads the "True"/"False" text that WriteConnectionInfo produces from the bool.
            connectionSession.TrustedConnection = Convert.ToBoolean(connectionNode.Attributes[XML_LOGIN_CONNECTION_NTAUTHENTICATION_ATTRIBUTE].Value, CultureInfo.InvariantCulture);

            if (!connectionSession.TrustedConnection)
            {
                connectionSession.StoreEncryptedPassword = Convert.ToBoolean(connectionNode.Attributes[XML_LOGIN_CONNECTION_STOREENCRYPTEDPASSWORD_ATTRIBUTE].Value, CultureInfo.InvariantCulture);
                connectionSession.Login = connectionNode.Attributes[XML_LOGIN_CONNECTION_USERNAME_ATTRIBUTE].Value;

                // Same condition as in WriteConnectionInfo, so a password is read back exactly
                // when one was written, provided ForcePassword has the same value both times.
                if (connectionSession.StoreEncryptedPassword || ForcePassword)
                {
                    connectionSession.Password = Crypto.DecryptMachineIndepended(connectionNode.Attributes[XML_LOGIN_CONNECTION_PASSWORD_ATTRIBUTE].Value);
                }
            }
            // Both timeouts share one guard: a missing or bad ExecutionTimeout also skips Timeout,
            // leaving both at the CurrentSession defaults.
            try
            {
                connectionSession.ExecutionTimeout = int.Parse(connectionNode.Attributes[XML_LOGIN_EXECUTION_TIMEOUT_ATTRIBUTE].Value, CultureInfo.InvariantCulture);
                connectionSession.Timeout = uint.Parse(connectionNode.Attributes[XML_LOGIN_TIMEOUT_ATTRIBUTE].Value, CultureInfo.InvariantCulture);
            }
            catch
            { }

            connectionSession.DatabaseName = connectionNode.Attributes[XML_LOGIN_CONNECTION_DATABASE_ATTRIBUTE].Value;

            return connectionSession;
        }
        
        /// <summary>
        /// Serializes the current filter, keeps the resulting root element but swaps in the saved
        /// filter's content, and deserializes that. The root's name and attributes therefore match
        /// what ConvertFromString expects, and its content comes from the file. This assumes the
        /// root is the document's second child node, as it is when the serialized text begins with
        /// an XML declaration.
        /// </summary>
        void ReadDmlFilterInfo(XmlNode filterNode)
        {
            if (filterNode != null)
            {
                AuditingFilterSerializable currentFilterSerializer = new AuditingFilterSerializable(this.LogFilter);
                string currentFilterSerializerString = currentFilterSerializer.ToString();
                XmlDocument currentFilterSerializerDocument = new XmlDocument();
                currentFilterSerializerDocument.LoadXml(currentFilterSerializerString);
                currentFilterSerializerDocument.ChildNodes[1].InnerXml = filterNode.InnerXml;
                currentFilterSerializer = AuditingFilterSerializable.ConvertFromString(currentFilterSerializerDocument.InnerXml);
                this.LogFilter = currentFilterSerializer.AuditingFilter;
                // Deserialization gives a filter without its database-bound objects, so they are
                // rebuilt from m_database here.
                this.LogFilter.CreateNonSerializableObjects(this.m_database);
            }
        }
        
        /// <summary>
        /// Reads the filter settings and the visible columns from their separate child elements;
        /// either one may be missing.
        /// </summary>
        void ReadFilterInfo(XmlNode filterNode)
        {
            if (filterNode != null)
            {
                ReadDmlFilterInfo(filterNode.SelectSingleNode(XML_AUDITING_FILTER_NODE));
                ReadVisibleColumnsInfo(filterNode.SelectSingleNode(XML_VISIBLE_COLUMNS_NODE));
            }
        }

        /// <summary>
        /// Overwrites Session with whatever ReadConnectionInfo returns, which is null when the
        /// login node has no Connection child.
        /// </summary>
        private void ReadLoginInfo(XmlNode loginNode)
        {
            if (loginNode == null)
            {
                return;
            }

            this.Session = ReadConnectionInfo(loginNode);

            // Sources are appended to any list already present; it is not cleared first.
            if (this.Sources == null)
            {
                this.Sources = new List<SelectedItem<SourceProperties>>();
            }

            XmlNode sources = loginNode.SelectSingleNode(XML_LOGIN_SOURCES_NODE);

            if (sources != null &&
                sources.ChildNodes.Count > 0)
            {
                foreach (XmlNode xe in sources.ChildNodes)
                {
                    // Path and Selected must be present on every source node; a missing one throws
                    // here, outside the try below.
                    string selectedSource = xe.Attributes[XML_LOGIN_PATH_ATTRIBUTE].Value;

                    bool sourceSelected = false;
                    if (!bool.TryParse(xe.Attributes[XML_LOGIN_SELECTED_ATTRIBUTE].Value, out sourceSelected))
                    {
                        Logger.Warning("Cannot parse XML_LOGIN_SELECTED_ATTRIBUTTE.");
                    }

                    System.Collections.Generic.HashSet<uint> positions = new System.Collections.Generic.HashSet<uint>();

                    #region Sources positions
                    // Every child node of the source is taken as a position. Text that is not an
                    // unsigned integer is skipped, and the HashSet drops repeats, so children "3",
                    // "3", "x" give the single position 3.
                    foreach (object itemPosition in xe)
                    {
                        uint pos;
                        if (uint.TryParse(((XmlNode)itemPosition).InnerText, out pos))
                        {
                            positions.Add(pos);
                        }
                    }
                    #endregion Sources positions

                    // An unknown Type value makes Enum.Parse throw, and the catch drops just that
                    // source and moves on to the next.
                    try
                    {
                        SourceProperties sourceProps = new SourceProperties((SourceType)Enum.Parse(typeof(SourceType), xe.Attributes[XML_LOGIN_TYPE_ATTRIBUTE].Value), selectedSource);

                        foreach (uint pos in positions)
                            sourceProps.BackupSetPositions.Add(pos);

                        SelectedItem<SourceProperties> sourceItem = new SelectedItem<SourceProperties>(sourceSelected, sourceProps);
                        this.Sources.Add(sourceItem);
                    }
                    catch
                    {}
                }
            }
        }

        /// <summary>
        /// Rebuilds the output list from the saved type names, which WriteOutputInfo writes with
        /// GetType().Name.
        /// </summary>
        private void ReadOutputInfo(XmlNode outputsNode)
        {
            if (outputsNode != null)
            {
                // Clears only when the saved element has children, so an empty Outputs element
                // keeps the outputs already in the list.
                if (outputsNode.ChildNodes.Count > 0)
                {
                    this.m_outputs.Clear();
                }
                foreach (XmlNode childOutput in outputsNode.ChildNodes)
                {
                    // A type name matching none of the branches below is skipped without an error.
                    string exportType = childOutput.Attributes[XML_OUTPUT_TYPE_ATTRIBUTE].Value;

                    if (exportType == typeof(ExportTypeBulk).Name)
                    {
                        if (childOutput.Attributes["ScriptFile"] != null)
                        {
                            //Added to handle previous versions where attribute for Bulk export was defined as ScriptFile and should be Path instead
                            this.m_outputs.Add(new ExportTypeBulk((childOutput.Attributes["ScriptFile"].Value)));
                        }
                        else
                        {
                            this.m_outputs.Add(new ExportTypeBulk(childOutput.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                        }
                    }
                    else if (exportType == typeof(ExportTypeCsv).Name)
                    {
                        this.m_outputs.Add(new ExportTypeCsv((childOutput.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value)));
                    }
                    else if (exportType == typeof(ExportTypeGrid).Name)
                    {
                        this.m_outputs.Add(new ExportTypeGrid());
                    }
                    else if (exportType == typeof(ExportTypeHtml).Name)
                    {
                        this.m_outputs.Add(new ExportTypeHtml(childOutput.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                    }
                    else if (exportType == typeof(ExportTypeRedo).Name)
                    {
                        this.m_outputs.Add(new ExportTypeRedo(childOutput.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                    }
                    else if (exportType == typeof(ExportTypeSql).Name)
                    {
                        this.m_outputs.Add(new ExportTypeSql(childOutput.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                    }
                    else if (exportType == typeof(ExportTypeUndo).Name)
                    {
                        this.m_outputs.Add(new ExportTypeUndo(childOutput.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                    }
                    else if (exportType == typeof(ExportTypeXml).Name)
                    {
                        this.m_outputs.Add(new ExportTypeXml(childOutput.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                    }
                    else if (exportType == typeof(ExportTypeBeforeAfterXml).Name)
                    {
                        this.m_outputs.Add(new ExportTypeBeforeAfterXml(childOutput.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                    }
                    else if (exportType == typeof(ExportTypeBeforeAfterHtml).Name)
                    {
                        this.m_outputs.Add(new ExportTypeBeforeAfterHtml(childOutput.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                    }
                    else if (exportType == typeof(ExportTypeBeforeAfterSql).Name)
                    {
                        this.m_outputs.Add(new ExportTypeBeforeAfterSql(childOutput.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                    }
                    else if (exportType == typeof(ExportTypeBeforeAfterSqlBulk).Name)
                    {
                        this.m_outputs.Add(new ExportTypeBeforeAfterSqlBulk(childOutput.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                    }
                    else if (exportType == typeof(ExportTypeBeforeAfterDatabase).Name)
                    {
                        // Database outputs keep their connection in a Connection child of the
                        // Output node; when it is absent the export gets a null session.
                        CurrentSession session = ReadConnectionInfo(childOutput);

                        this.m_outputs.Add(new ExportTypeBeforeAfterDatabase(session));
                    }
                    else if (exportType == typeof(ExportTypeDatabase).Name)
                    {
                        CurrentSession session = ReadConnectionInfo(childOutput);

                        this.m_outputs.Add(new ExportTypeDatabase(session));
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the mapping list with the saved pairs. Every child must have both attributes
        /// holding integers, or int.Parse throws and loading stops.
        /// </summary>
        private void ReadTableMappingInfo(XmlNode mappingsNode)
        {
            if (mappingsNode == null)
                return;
            this.TableMappings = new List<Database.TableMapping>();
            foreach (XmlNode child in mappingsNode)
            {
                this.TableMappings.Add(new Database.TableMapping()
                {
                    oldTableId = int.Parse(child.Attributes[XML_TABLE_MAPPING_OLD_ID_ATTRIBUTE].Value),
                    newTableId = int.Parse(child.Attributes[XML_TABLE_MAPPING_NEW_ID_ATTRIBUTE].Value)
                });
            }
        }

        /// <summary>
        /// Resets the column set and includes each saved name. Names that match no column map to
        /// Operation through GetColumnFromString.
        /// </summary>
        private void ReadVisibleColumnsInfo(XmlNode columnsNode)
        {
            if (columnsNode != null)
            {
                this.SelectedColumns.Reset();

                foreach (XmlNode columnNode in columnsNode) 
                {
                    this.SelectedColumns.Include(GetColumnFromString(columnNode.Attributes[XML_VISIBLECOLUMNS_NAME_ATTRIBUTE].Value));
                }
            }
        }

        /// <summary>
        /// Writes a Connection element under the given node; nothing is written when either
        /// argument is null.
        /// </summary>
        private void WriteConnectionInfo(XmlNode loginNode, IDatabaseInfo info)
        {
            if (loginNode == null)
            {
                return;
            }

            if (info == null)
            {
                return;
            }
            XmlNode connectionNode = loginNode.AppendChild(this.xe.OwnerDocument.CreateElement(XML_LOGIN_CONNECTION_NODE));
            connectionNode.Attributes.Append(this.xe.OwnerDocument.CreateAttribute(XML_LOGIN_CONNECTION_SERVER_ATTRIBUTE)).Value = info.ServerName;
            connectionNode.Attributes.Append(this.xe.OwnerDocument.CreateAttribute(XML_LOGIN_CONNECTION_NTAUTHENTICATION_ATTRIBUTE)).Value = info.TrustedConnection.ToString();

            // With Windows authentication no user name or password is written; otherwise the
            // password is encrypted only when it is stored or ForcePassword is on.
            if (!info.TrustedConnection)
            {
                connectionNode.Attributes.Append(this.xe.OwnerDocument.CreateAttribute(XML_LOGIN_CONNECTION_STOREENCRYPTEDPASSWORD_ATTRIBUTE)).Value = info.StoreEncryptedPassword.ToString();
                connectionNode.Attributes.Append(this.xe.OwnerDocument.CreateAttribute(XML_LOGIN_CONNECTION_USERNAME_ATTRIBUTE)).Value = info.Login;

                if (info.StoreEncryptedPassword ||
                    ForcePassword)
                {
                    connectionNode.Attributes.Append(this.xe.OwnerDocument.CreateAttribute(XML_LOGIN_CONNECTION_PASSWORD_ATTRIBUTE)).Value = Crypto.EncryptMachineIndepended(info.Password);
                }
            }
            // Timeouts use the invariant culture to match the invariant parsing in
            // ReadConnectionInfo.
            connectionNode.Attributes.Append(this.xe.OwnerDocument.CreateAttribute(XML_LOGIN_EXECUTION_TIMEOUT_ATTRIBUTE)).Value = info.ExecutionTimeout.ToString(CultureInfo.InvariantCulture);
            connectionNode.Attributes.Append(this.xe.OwnerDocument.CreateAttribute(XML_LOGIN_TIMEOUT_ATTRIBUTE)).Value = info.Timeout.ToString(CultureInfo.InvariantCulture);
            connectionNode.Attributes.Append(this.xe.OwnerDocument.CreateAttribute(XML_LOGIN_CONNECTION_DATABASE_ATTRIBUTE)).Value = info.DatabaseName;
        }
        
        /// <summary>
        /// Serializes the current filter and copies the content of its root element into
        /// filterNode. A few elements are removed first, so they are not saved inside the filter
        /// element; visible columns are saved separately by WriteVisibleColumnsInfo. Indexing
        /// ChildNodes[1] relies on the same layout as in ReadDmlFilterInfo.
        /// </summary>
        void WriteDmlFilterInfo(XmlNode filterNode)
        {
            if (filterNode != null)
            {
                if (this.LogFilter == null)
                {
                    return;
                }
                
                AuditingFilterSerializable currentFilterSerializer = new AuditingFilterSerializable(this.LogFilter);
                string currentFilterSerializerString = currentFilterSerializer.ToString();
                XmlDocument currentFilterSerializerDocument = new XmlDocument();
                currentFilterSerializerDocument.LoadXml(currentFilterSerializerString);

                if (currentFilterSerializerDocument.ChildNodes[1].SelectSingleNode("OutputOption") != null)
                {
                    currentFilterSerializerDocument.ChildNodes[1].RemoveChild(currentFilterSerializerDocument.ChildNodes[1].SelectSingleNode("OutputOption"));
                }

                if (currentFilterSerializerDocument.ChildNodes[1].SelectSingleNode("OutputPath") != null)
                {
                    currentFilterSerializerDocument.ChildNodes[1].RemoveChild(currentFilterSerializerDocument.ChildNodes[1].SelectSingleNode("OutputPath"));
                }

                if (currentFilterSerializerDocument.ChildNodes[1].SelectSingleNode("CssStyleFile") != null)
                {
                    currentFilterSerializerDocument.ChildNodes[1].RemoveChild(currentFilterSerializerDocument.ChildNodes[1].SelectSingleNode("CssStyleFile"));
                }

                if (currentFilterSerializerDocument.ChildNodes[1].SelectSingleNode("BulkFolders") != null)
                {
                    currentFilterSerializerDocument.ChildNodes[1].RemoveChild(currentFilterSerializerDocument.ChildNodes[1].SelectSingleNode("BulkFolders"));
                }

                if (currentFilterSerializerDocument.ChildNodes[1].SelectSingleNode(XML_VISIBLE_COLUMNS_NODE) != null)
                {
                    currentFilterSerializerDocument.ChildNodes[1].RemoveChild(currentFilterSerializerDocument.ChildNodes[1].SelectSingleNode(XML_VISIBLE_COLUMNS_NODE));
                }

                filterNode.InnerXml = currentFilterSerializerDocument.ChildNodes[1].InnerXml;
            }
        }
        
        /// <summary>
        /// The AuditingFilter and CheckedColumns elements are created even when empty, and the
        /// reader accepts empty ones.
        /// </summary>
        void WriteFilterInfo(XmlNode filterNode)
        {
            if (filterNode != null)
            {
                WriteDmlFilterInfo(filterNode.AppendChild(this.xe.OwnerDocument.CreateElement(XML_AUDITING_FILTER_NODE)));
                WriteVisibleColumnsInfo(filterNode.AppendChild(this.xe.OwnerDocument.CreateElement(XML_VISIBLE_COLUMNS_NODE)));
            }
        }

        /// <summary>
        /// WriteConnectionInfo does its own null checks, so calling it before the check below is
        /// harmless. A null Session writes no Connection element, and reading it back then yields a
        /// null Session.
        /// </summary>
        private void WriteLoginInfo(XmlNode loginNode)
        {
            WriteConnectionInfo(loginNode, Session);

            if (loginNode == null)
            {
                return;
            }

            // The Sources element is written even when there are no sources.
            XmlNode sourcesNode = loginNode.AppendChild(this.xe.OwnerDocument.CreateElement(XML_LOGIN_SOURCES_NODE));
            
            if (this.Sources != null)
            {
                foreach (SelectedItem<SourceProperties> item in this.Sources)
                {
                    XmlNode sourceNode = sourcesNode.AppendChild(this.xe.OwnerDocument.CreateElement(XML_LOGIN_SOURCE_NODE));                    
                    sourceNode.Attributes.Append(this.xe.OwnerDocument.CreateAttribute(XML_LOGIN_PATH_ATTRIBUTE)).Value = item.Item.FileName;
                    sourceNode.Attributes.Append(this.xe.OwnerDocument.CreateAttribute(XML_LOGIN_TYPE_ATTRIBUTE)).Value = item.Item.Type.ToString();
                    sourceNode.Attributes.Append(this.xe.OwnerDocument.CreateAttribute(XML_LOGIN_SELECTED_ATTRIBUTE)).Value = item.Selected.ToString();

                    // Each backup-set position becomes its own child element, the form
                    // ReadLoginInfo parses back.
                    foreach (uint position in item.Item.BackupSetPositions)
                        sourceNode.AppendChild(this.xe.OwnerDocument.CreateElement(XML_LOGIN_SOURCES_POSITIONS_NODE)).InnerText = position.ToString();
                }
            }
        }

        /// <summary>
        /// Writes one Output element per export, tagged with its concrete type name. The path and
        /// connection checks are independent, so an export that has both gets both.
        /// </summary>
        private void WriteOutputInfo(XmlNode outputsNode)
        {
            if (outputsNode != null)
            {
                foreach (ExportType export in this.Outputs)
                {
                    XmlElement exportNode = this.xe.OwnerDocument.CreateElement(XML_OUTPUT_NODE);

                    exportNode.Attributes.Append(this.xe.OwnerDocument.CreateAttribute(XML_OUTPUT_TYPE_ATTRIBUTE)).Value = export.GetType().Name;

                    ExportTypeOutputPath o = export as ExportTypeOutputPath;

                    if (o != null)
                    {
                        exportNode.Attributes.Append(this.xe.OwnerDocument.CreateAttribute(XML_OUTPUT_PATH_ATTRIBUTE)).Value = o.OutputPath;
                    }

                    ExportTypeOutputDatabase d = export as ExportTypeOutputDatabase;

                    if (d != null)
                    {
                        this.WriteConnectionInfo(exportNode, d.OutputDatabase);
                    }

                    // Appended after its attributes and children are set, so a partly built node
                    // never sits in the document.
                    outputsNode.AppendChild(exportNode);
                }
            }
        }

        /// <summary>
        /// An empty or null list leaves the TableMappings element empty; reading that back gives an
        /// empty list.
        /// </summary>
        private void WriteTableMappings(XmlNode mappingsNode)
        {
            if (mappingsNode == null || this.TableMappings == null || this.TableMappings.Count == 0)
                return;
            foreach (Database.TableMapping item in this.TableMappings)
            {
                XmlNode child = mappingsNode.AppendChild(xe.OwnerDocument.CreateElement(XML_TABLE_MAPPING_NODE));
                child.Attributes.Append(xe.OwnerDocument.CreateAttribute(XML_TABLE_MAPPING_OLD_ID_ATTRIBUTE)).Value = item.oldTableId.ToString();
                child.Attributes.Append(xe.OwnerDocument.CreateAttribute(XML_TABLE_MAPPING_NEW_ID_ATTRIBUTE)).Value = item.newTableId.ToString();
            }
        }

        /// <summary>
        /// Column names are written through the enum's ToString, the same form GetColumnFromString
        /// matches on load.
        /// </summary>
        private void WriteVisibleColumnsInfo(XmlNode columnsNode)
        {
            if (columnsNode != null && this.SelectedColumns != null)
            {
                foreach (LocalAuditorForLogClient.Column col in this.SelectedColumns.ColumnsList)
                { 
                    columnsNode.AppendChild(this.xe.OwnerDocument.CreateElement(XML_VISIBLECOLUMNS_COLUMN_NODE)).Attributes.Append(this.xe.OwnerDocument.CreateAttribute(XML_VISIBLECOLUMNS_NAME_ATTRIBUTE)).Value = col.ToString();
                }
            }
        }
        #endregion Methods
    }
}
