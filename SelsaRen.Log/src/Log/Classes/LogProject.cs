/*
 * Holds one log-auditing session and stores it as an XML file: the connection, the log sources,
 * the export targets, the auditing filter, the visible columns and the table id mappings. Save
 * sets version attributes on a root element inside the shared m_xmlDoc, and FillProjectDocument
 * rebuilds that element's children through the Write helpers. LoadFromFile parses the file into
 * the same document, and ReadProjectDocument runs the matching Read helpers, which look up each
 * section by element name. The Database setter and ReadDmlFilterInfo rebind LogFilter to the
 * current database. IsNew, IsDirty and FileName record whether the session has been saved. The
 * tracking-file methods move the filter's starting operation between runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Engine;
using Database = SelsaRen.Engine.Database;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Classes.Data;
using SelsaRen.Log.Classes.Exporters;
using SelsaRen.LogRecover.Classes;
using SelsaRen.Recover.Classes;
using Convert = System.Convert;

namespace SelsaRen.Log.Classes
{
    /// <summary>
    /// Save and load session
    /// </summary>
    public sealed class LogProject : LogRecoverProjectBase
    {
        #region Constants and Fields

        /// <summary>
        /// Project file filter
        /// </summary>
        public const string PROJECT_FILE_FILTER = "SelsaRen Log Session (*.axlp)|*.axlp";

        /// <summary>
        /// Backing field for Database. CopyFrom writes this field directly, so the setter's call to
        /// CreateNonSerializableObjects does not run on that path; CopyFrom instead rebuilds
        /// LogFilter against the copied value.
        /// </summary>
        private SelsaRen.Engine.Database m_database;

        /// <summary>
        /// Name held by FileName until the first Save or load. While IsNew is true, ProjectName
        /// shows "*" instead.
        /// </summary>
        private const string PROJECT_FILE_DEFAULT_NAME = "New Session";

        /// <summary>
        /// Export targets in insertion order. AddOutput keeps at most one entry per runtime type
        /// name, but ReadOutputInfo adds entries directly. The order matters because OutputsToGrid
        /// looks only at the first entry.
        /// </summary>
        private List<ExportType> m_outputs = new List<ExportType>();
        /// <summary>
        /// One document is kept for the project's lifetime. LoadFromFile replaces its content, a
        /// failed load empties it, and Save rewrites the root element's children in place.
        /// </summary>
        private XmlDocument m_xmlDoc = new XmlDocument();

        /// <summary>
        /// Element name of the project root: the product name plus "Project", with spaces removed
        /// and then XML-encoded. For example, a product name "A B" gives "ABProject". A file saved
        /// under another root name is not found by m_xmlRoot.
        /// </summary>
        private string m_rootXmlName;

        /// <summary>
        /// The Filter element wraps two children: AuditingFilter, which holds the serialized filter
        /// body, and CheckedColumns.
        /// </summary>
        private const string XML_AUDITING_FILTER_NODE = "AuditingFilter";
        private const string XML_FILTER_NODE = "Filter";

        /// <summary>
        /// Attribute names of the Connection element. WriteConnectionInfo writes them and
        /// ReadConnectionInfo reads them, both for the Login section and for database Output nodes.
        /// Renaming any of them stops existing files from loading.
        /// </summary>
        private const string XML_LOGIN_CONNECTION_DATABASE_ATTRIBUTE = "Database";
        private const string XML_LOGIN_CONNECTION_NODE = "Connection";
        private const string XML_LOGIN_CONNECTION_NTAUTHENTICATION_ATTRIBUTE = "NTAuthentication";
        private const string XML_LOGIN_CONNECTION_PASSWORD_ATTRIBUTE = "Password";
        private const string XML_LOGIN_CONNECTION_SERVER_ATTRIBUTE = "Server";
        private const string XML_LOGIN_CONNECTION_STOREENCRYPTEDPASSWORD_ATTRIBUTE = "StoreEncryptedPassword";
        private const string XML_LOGIN_CONNECTION_USERNAME_ATTRIBUTE = "Username";
        private const string XML_LOGIN_EXECUTION_TIMEOUT_ATTRIBUTE = "ExecutionTimeout";
        /// <summary>
        /// The Login element holds one Connection element and one Sources element.
        /// </summary>
        private const string XML_LOGIN_NODE = "Login";
        private const string XML_LOGIN_PATH_ATTRIBUTE = "Path";
        private const string XML_LOGIN_SELECTED_ATTRIBUTE = "Selected";
        /// <summary>
        /// Each Source element carries Path, Type and Selected attributes, plus one SourcePositions
        /// child element per backup set position.
        /// </summary>
        private const string XML_LOGIN_SOURCE_NODE = "Source";
        private const string XML_LOGIN_SOURCES_NODE = "Sources";
        private const string XML_LOGIN_SOURCES_POSITIONS_NODE = "SourcePositions";

        private const string XML_LOGIN_TIMEOUT_ATTRIBUTE = "Timeout";
        private const string XML_LOGIN_TYPE_ATTRIBUTE = "Type";

        /// <summary>
        /// Under Outputs, the ExportUnchangedFields and OperationsPerFile elements sit beside the
        /// Output elements. ReadOutputInfo tells them apart only by element name.
        /// </summary>
        private const string XML_OUTPUT_NODE = "Output";
        private const string XML_OUTPUT_EXPORT_UNCHANGEDFIELDS = "ExportUnchangedFields";
        private const string XML_OUTPUT_OPERATIONS_PER_FILE = "OperationsPerFile";
        private const string XML_OUTPUT_PATH_ATTRIBUTE = "Path";
        private const string XML_OUTPUT_TYPE_ATTRIBUTE = "Type";
        private const string XML_OUTPUTS_NODE = "Outputs";

        /// <summary>
        /// Each TableMapping element stores an old and a new table id as integer attributes.
        /// </summary>
        private const string XML_TABLE_MAPPING_NEW_ID_ATTRIBUTE = "NewId";
        private const string XML_TABLE_MAPPING_NODE = "TableMapping";
        private const string XML_TABLE_MAPPING_OLD_ID_ATTRIBUTE = "OldId";
        private const string XML_TABLE_MAPPINGS_NODE = "TableMappings";

        /// <summary>
        /// The CheckedColumns element holds Column elements with a Name attribute.
        /// WriteDmlFilterInfo also strips an element of this name from the serialized filter, so
        /// the columns are stored only once.
        /// </summary>
        private const string XML_VISIBLE_COLUMNS_NODE = "CheckedColumns";
        private const string XML_VISIBLECOLUMNS_COLUMN_NODE = "Column";
        private const string XML_VISIBLECOLUMNS_NAME_ATTRIBUTE = "Name";
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LogProject"/> class. 
        /// Construct default project
        /// </summary>
        public LogProject(): base(RecoverType.TlogAuditing)
        {
            // A fresh project counts as unsaved, so ProjectName returns "*" until Save or
            // LoadFromFile runs.
            IsNew = true;
            FileName = PROJECT_FILE_DEFAULT_NAME;

            // EncodeName escapes any characters that are not valid in an XML name, so the result
            // can be used as an element name.
            m_rootXmlName = XmlConvert.EncodeName((ProductInfo.Instance.ProductName + "Project").Replace(" ",
                string.Empty));
            // Starts with an empty mapping list, so WriteTableMappings and UpdateTableMappings see
            // a list rather than null.
            TableMappings = new List<Database.TableMapping>();
            ReconstructionLevel = LogReconstructionLevel.NoReconstruction;
            KnownTransactionDescriptions = new List<string>().AsReadOnly();
            SelectedColumns = new ExportVisitorColumns();
            GridFilter = new LogProjectFilter();
            // At this point m_database is still null, so the filter is built without a database.
            // Assigning Database later rebinds it through the setter. Both time-range ends use
            // TimeSpanToLastOperation with a 24-hour delta.
            LogFilter = new AuditingFilter(Database)
                            {
                                PassSystemTables = false,
                                PassUnknownTables = true,
                                PassUserTables = true,
                                BeginTimeRangeType = AuditingFilter.TimeRange.TimeSpanToLastOperation,
                                EndTimeRangeType = AuditingFilter.TimeRange.TimeSpanToLastOperation,
                                DeltaTimeSpan = new TimeSpan(24, 0, 0),
                                OperationTypesToPass = ApplicationOptions.Instance.DefaultDmlOperationsToDisplay,
                                DdlOperationTypesToPass = ApplicationOptions.Instance.DefaultDdlOperationsToDisplay
                            };
            // This overrides the PassUnknownTables = true from the initializer above with the
            // configured default.
            LogFilter.PassUnknownTables = ApplicationOptions.Instance.DefaultShowDroppedTables;
            LogFilter.PassUnknownUsers = ApplicationOptions.Instance.DefaultShowUnknownUsers;
            // Clears any columns first, so the visible set is exactly
            // LogGridColumns.DefaultColumns, or empty when that list is null.
            SelectedColumns.Reset();
            if (LogGridColumns.DefaultColumns != null)
                foreach (OutputColumn column in LogGridColumns.DefaultColumns)
                    SelectedColumns.Include(column);
            // Marked dirty so that a brand-new session reports unsaved changes.
            IsDirty = true;
        }       

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="sourceProject">Project to clone</param>
        public LogProject(LogProject sourceProject): this()
        {
            // The default constructor runs first. Members that CopyFrom does not copy keep their
            // constructor defaults: AppendOutput, NoHeader, ForcePassword, ReconstructionLevel and
            // GridFilter.
            CopyFrom(sourceProject);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Append output data to exported and destination is database
        /// </summary>
        public bool AppendOutput { get; set; }

        /// <summary>
        /// The setter must run only after LogFilter exists, because it calls into the filter.
        /// </summary>
        public override Database Database
        {
            get
            {
                return m_database;
            }

            set
            {
                m_database = value;
             
                // Rebinds the filter's database-dependent objects each time the database changes.
                LogFilter.CreateNonSerializableObjects(m_database);
            }
        }

        /// <summary>
        /// Export all fields even fields with no changes
        /// </summary>
        public bool ExportUnchangedFields { get; set; }

        /// <summary>
        /// Split output to new file after number of operations
        /// </summary>
        public ulong OperationsPerFile { get; set; }

        /// <summary>
        /// Get project file name
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Project files filter
        /// </summary>
        public string Filter
        {
            get
            {
                // The value uses the two-part "label|pattern" form of a file dialog filter.
                return PROJECT_FILE_FILTER;
            }
        }

        /// <summary>
        /// Force password if user doesn't store it
        /// </summary>
        public bool ForcePassword { get; set; }

        /// <summary>
        /// Gets the filter options 
        /// </summary>
        public LogProjectFilter GridFilter { get; }

        /// <summary>
        /// returns true if one of the outputs is HTML or HTML before-after
        /// </summary>
        public bool HasHtmlExport
        {
            get
            {
                // Scans every output, not just the first, for either of the two HTML export kinds.
                foreach (ExportType export in m_outputs)
                    if (export is ExportTypeHtml || export is ExportTypeBeforeAfterHtml)
                        return true;
                return false;
            }
        }

        /// <summary>
        /// Change if project modified or not
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Get if project is new
        /// </summary>
        public bool IsNew { get; set; }

        /// <summary>
        /// Gets the known transaction descriptions.
        /// </summary>
        /// <value>The known transaction descriptions.</value>
        public ReadOnlyCollection<string> KnownTransactionDescriptions { get; private set; }

        /// <summary>
        /// Get or set log reader filter for audit operations
        /// </summary>
        public AuditingFilter LogFilter { get; set; }

        /// <summary>
        /// Returns XML root describing project file
        /// </summary>
        private XmlElement m_xmlRoot
        {
            get
            {
                // The XmlNode indexer returns the first child element with this name, so this
                // finds the root only when it is a top-level element of the document.
                var ret = m_xmlDoc[m_rootXmlName];

                if (ret != null)
                    return ret;

                // When the document already has a different top-level element, for example a
                // loaded file with another root name, a new root is nested under that element
                // instead. This getter can therefore change the document just by being read.
                if ( m_xmlDoc.DocumentElement != null )
                {
                    m_xmlDoc.DocumentElement.AppendChild( m_xmlDoc.CreateElement( m_rootXmlName ) );                    

                    return m_xmlDoc.DocumentElement[m_rootXmlName];
                }

                // An empty document, such as a new project or one cleared after a failed load,
                // gets the root created as its top-level element.
                m_xmlDoc.AppendChild(m_xmlDoc.CreateElement(m_rootXmlName));

                return m_xmlDoc[m_rootXmlName];
            }
        }

        /// <summary>
        /// Get or set no header in exported data
        /// </summary>
        public bool NoHeader { get; set; }

        /// <summary>
        /// Possible outputs for audited data
        /// </summary>
        public ReadOnlyCollection<ExportType> Outputs
        {
            get
            {
                // Callers get a read-only view; changes go through AddOutput and ClearOutputs.
                return m_outputs.AsReadOnly();
            }
        }

        /// <summary>
        /// Determines whether 'Grid' is the selected export type
        /// </summary>
        public bool OutputsToGrid
        {
            get
            {
                // An empty list yields false. Only the first
                // output is checked.
                return Outputs.Count > 0 && Outputs[0] is ExportTypeGrid;
            }
        }

        /// <summary>
        /// Get project name
        /// </summary>
        public string ProjectName
        {
            get
            {
                // Only the file-name part is shown; for example, FileName "dir/s.axlp" gives
                // "s.axlp".
                return IsNew ? "*" : Path.GetFileName(FileName);
            }
        }

        /// <summary>
        /// Get or set data reconstruction level
        /// </summary>
        public LogReconstructionLevel ReconstructionLevel { get; set; }

        /// <summary>
        /// Represents selected columns which will be visible in UI respectively in exported data
        /// </summary>
        internal ExportVisitorColumns SelectedColumns { get; private set; }

        /// <summary>
        /// Gets the table mappings.
        /// </summary>
        /// <value>The table mappings.</value>
        public List<Database.TableMapping> TableMappings { get; private set; }

        /// <summary>
        /// Represents tracking file
        /// </summary>
        public TrackingFile TrackingFile { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Add export type
        /// </summary>
        /// <param name="exportType">Export type to add</param>
        public void AddOutput(ExportType exportType)
        {
            // Duplicates are found by runtime type name alone. For example, adding an
            // ExportTypeCsv with path b when one with path a exists leaves the path-a output in
            // place, and the new one is ignored rather than replacing it.
            bool exists = false;
            foreach (ExportType et in m_outputs)
            {
                if (exportType.GetType().Name == et.GetType().Name)
                {
                    exists = true;
                    break;
                }
            }
            if (!exists)
                m_outputs.Add(exportType);
        }

        /// <summary>
        /// Clear outputs
        /// </summary>
        public void ClearOutputs()
        {
            m_outputs.Clear();
        }

        /// <summary>
        /// Clone DML filter
        /// </summary>
        /// <param name="filter">Filter to clone</param>
        /// <returns></returns>
        public AuditingFilter CloneDmlFilter(AuditingFilter filter)
        {
            // Builds a new filter bound to this project's Database, not to the source filter's.
            // Scalar settings are copied, and every array is cloned so that the two filters do not
            // share array containers. Array.Clone is shallow, so FieldComparer elements are still
            // shared objects. Null arrays stay null, and DescriptionsToPass is copied into a new
            // read-only list.
            return new AuditingFilter(Database)
                       {
                           BeginTimeRangeFrom = filter.BeginTimeRangeFrom,
                           BeginTimeRangeTo = filter.BeginTimeRangeTo,
                           DescriptionsToExclude =
                               filter.DescriptionsToExclude == null
                                   ? null
                                   : (string[]) filter.DescriptionsToExclude.Clone(),
                           DescriptionsToPass = filter.DescriptionsToPass == null
                                                    ? null
                                                    : new List<string>(filter.DescriptionsToPass).AsReadOnly(),
                           EndTimeRangeFrom = filter.EndTimeRangeFrom,
                           EndTimeRangeTo = filter.EndTimeRangeTo,
                           BeginTimeRangeType = filter.BeginTimeRangeType,
                           EndTimeRangeType = filter.EndTimeRangeType,
                           MaxDurationToPass = filter.MaxDurationToPass,
                           MinDurationToPass = filter.MinDurationToPass,
                           OperationTypesToPass = filter.OperationTypesToPass == null
                                                      ? null
                                                      : (DmlOperationType[]) filter.OperationTypesToPass.Clone(),
                           DdlOperationTypesToPass = filter.DdlOperationTypesToPass == null
                                                      ? null
                                                      : (DdlOperationTypes[]) filter.DdlOperationTypesToPass.Clone(),
                           PassInvalidRows = filter.PassInvalidRows,
                           PassSystemTables = filter.PassSystemTables,
                           PassUnknownTables = filter.PassUnknownTables,
                           PassUnknownUsers = filter.PassUnknownUsers,
                           PassUserTables = filter.PassUserTables,
                           SpidsToPass =
                               filter.SpidsToPass == null ? null : (short[]) filter.SpidsToPass.Clone(),
                           StatesToPass =
                               filter.StatesToPass == null
                                   ? null
                                   : (TransactionState[]) filter.StatesToPass.Clone(),
                           UserTableIdsToPass = filter.UserTableIdsToPass == null
                                                    ? null
                                                    : (int[]) filter.UserTableIdsToPass.Clone(),
                           SystemTableIdsToPass = filter.SystemTableIdsToPass == null
                                                      ? null
                                                      : (int[]) filter.SystemTableIdsToPass.Clone(),
                           UserNamesToPass = filter.UserNamesToPass == null
                                                 ? null
                                                 : (string[]) filter.UserNamesToPass.Clone(),
                           FieldComparerItemsToPass = filter.FieldComparerItemsToPass == null
                                                      ? null
                                                      : (FieldComparer[]) filter.FieldComparerItemsToPass.Clone(),
                           DeltaTimeSpan = filter.DeltaTimeSpan,
                           OperationRangeFrom = filter.OperationRangeFrom,
                           OperationRangeTo = filter.OperationRangeTo
                       };
        }

        /// <summary>
        /// Rebuilds the project's XML sections from current state. Save calls it after setting the
        /// root attributes.
        /// </summary>
        private void FillProjectDocument()
        {
            // Setting InnerText drops the previous child elements, so repeated saves do not pile
            // up duplicate sections. Attributes on the root, such as Version and Application, are
            // kept.
            m_xmlRoot.InnerText = string.Empty;
            // The sections are written in the order Login, Outputs, Filter, TableMappings. Reading
            // finds each one by name, so their order in the file does not affect loading.
            WriteLoginInfo(m_xmlRoot.AppendChild(m_xmlRoot.OwnerDocument.CreateElement(XML_LOGIN_NODE)));
            WriteOutputInfo(m_xmlRoot.AppendChild(m_xmlRoot.OwnerDocument.CreateElement(XML_OUTPUTS_NODE)));
            WriteFilterInfo(m_xmlRoot.AppendChild(m_xmlRoot.OwnerDocument.CreateElement(XML_FILTER_NODE)));
            WriteTableMappings(m_xmlRoot.AppendChild(m_xmlRoot.OwnerDocument.CreateElement(XML_TABLE_MAPPINGS_NODE)));
            // Normalize merges adjacent text nodes across the document before it is formatted and
            // written.
            m_xmlRoot.OwnerDocument.Normalize();
        }

        /// <summary>
        /// Copy properties 
        /// </summary>
        /// <param name="sourceProject"></param>
        public void CopyFrom(LogProject sourceProject)
        {
            // Copies the saved-state flags and the file name, so the copy reports the same unsaved
            // or new status as the source.
            IsNew = sourceProject.IsNew;
            IsDirty = sourceProject.IsDirty;
            FileName = sourceProject.FileName;
            // Copying the field first matters: CloneDmlFilter below reads Database and now binds
            // the new filter to this database.
            m_database = sourceProject.Database;

            // Builds a new CurrentSession from the source's session rather than sharing the
            // object.
            Session = new CurrentSession(sourceProject.Session);

            // A new list is made, but the SelectedItem entries in it are the same objects as in
            // the source.
            Sources = null;
            if (sourceProject.Sources != null)
                Sources = new List<SelectedItem<SourceProperties>>(sourceProject.Sources);

            // clone it
            m_outputs.Clear();
            // Each output is copied through its Clone method, so export settings are not shared.
            foreach (ExportType export in sourceProject.m_outputs)
                m_outputs.Add(export.Clone());

            LogFilter = CloneDmlFilter(sourceProject.LogFilter);
            // This replaces the cloned operation-type array with the source filter's own array, so
            // both projects refer to the same array.
            LogFilter.OperationTypesToPass = sourceProject.LogFilter.OperationTypesToPass;

            // Reset acts on the previous columns object, which is then replaced by a clone of the
            // source's columns.
            SelectedColumns.Reset();
            SelectedColumns = sourceProject.SelectedColumns.Clone();
            // The read-only collection reference is shared with the source.
            this.KnownTransactionDescriptions = sourceProject.KnownTransactionDescriptions;
            if (sourceProject.TrackingFile != null)
                TrackingFile = new TrackingFile(sourceProject.TrackingFile);
            else
                TrackingFile = null;

            // Mappings are copied entry by entry. When the source list is null, this project keeps
            // its existing list.
            if (sourceProject.TableMappings != null)
            {
                TableMappings = new List<Database.TableMapping>();

                foreach (Database.TableMapping mapping in sourceProject.TableMappings)
                    TableMappings.Add(
                        new Database.TableMapping
                            {
                                oldTableId = mapping.oldTableId, 
                                newTableId = mapping.newTableId
                            });
            }

            // These two export settings are copied last; the other output options are not copied
            // here.
            ExportUnchangedFields = sourceProject.ExportUnchangedFields;
            OperationsPerFile = sourceProject.OperationsPerFile;
        }

        /// <summary>
        /// Get OutputColumn from string
        /// </summary>
        /// <param name="columnName">Column name as string</param>
        /// <returns>OutputColumn</returns>
        public static OutputColumn GetColumnFromString(string columnName)
        {
            // Matches names case-insensitively after trimming, against every OutputColumn value.
            // An unmatched name such as "nonexistent" yields OutputColumn.None. A null name throws
            // at Trim.
            foreach (OutputColumn col in Enum.GetValues(typeof (OutputColumn)))
            {
                if (columnName.Trim().ToLowerInvariant() == col.ToString().Trim().ToLowerInvariant())
                    return col;
            }
            return OutputColumn.None;
        }

        /// <summary>
        /// Load project from file
        /// </summary>
        /// <param name="fileName">Project file path</param>
        /// <returns>True for success</returns>
        public bool LoadFromFile(string fileName)
        {
            // Returns false without touching the document when the file does not exist.
            bool ret;
            if (!File.Exists(fileName))
                return false;
            try
            {
                // LoadXml replaces the whole document, so m_xmlRoot then resolves against the
                // file's content.
                m_xmlDoc.LoadXml(File.ReadAllText(fileName));
                // In the code shown, ReadProjectDocument returns true, so this branch does not
                // clear the loaded document.
                if (!ReadProjectDocument())
                {
                    return false;
                }
                // The file name and the saved-state flags change only after every section has been
                // read.
                FileName = fileName;
                IsNew = false;
                IsDirty = false;
                ret = true;
            }
            catch
            {
                // Any failure, whether malformed XML, a missing required attribute or a bad
                // number, empties the document and returns false. Properties assigned by the Read
                // helpers before the failing step keep their new values.
                m_xmlDoc.RemoveAll();
                return false;
            }
            return ret;
        }

        /// <summary>
        /// Loads the tracking file.
        /// </summary>
        public void LoadTrackingFile()
        {
            // Without a tracking file, auditing starts from Lsn.Zero.
            if (TrackingFile == null)
            {
                this.LogFilter.OperationRangeFrom = Lsn.Zero;
                return;
            }
            // A tracking file that fails to load also falls back to Lsn.Zero and logs an error.
            if (!TrackingFile.Load())
            {
                this.LogFilter.OperationRangeFrom = Lsn.Zero;
                Logger.Error("Couldn't load tracking file.");   
                return;
            }

            Logger.Info("Continuous auditing from: {0}", TrackingFile.LastAuditedLsn.ToString());
            // Resumes from the stored LastAuditedLsn. UpdateTrackingFile writes that value back
            // after a run.
            this.LogFilter.OperationRangeFrom = TrackingFile.LastAuditedLsn;
        }

        /// <summary>
        /// Save project into the file
        /// </summary>
        /// <param name="fileName">Project file path</param>
        public void Save(string fileName)
        {
            string fullPath;
            var pf = new FileInfo(fileName);

            // Creates the target directory when it is missing, so a new path can be saved
            // directly.
            if (!pf.Directory.Exists)
                pf.Directory.Create();
            fullPath = pf.FullName;

            // These attributes are set before FillProjectDocument; they survive because that
            // method replaces only the root's children.
            m_xmlRoot.SetAttribute("Version", ProductInfo.Instance.Version.ToString());
            m_xmlRoot.SetAttribute("Application", ProductInfo.Instance.ProductName);
            FillProjectDocument();          

            // Writes the formatted XML as UTF-16 text. Exceptions from file I/O are not caught
            // here, and in that case FileName and the flags stay unchanged.
            File.WriteAllText(fullPath, StrUtils.GetFormattedXml(m_xmlDoc), Encoding.Unicode);
            // FileName becomes the full path, so later saves and ProjectName use the resolved
            // location.
            FileName = fullPath;
            IsNew = false;
            IsDirty = false;
        }

        /// <summary>
        /// Read default values from options
        /// </summary>
        public void SetDefaultsFromOptions(ApplicationOptions options)
        {
            // set default transaction states
            if (options.TransState.StatesToPass == null)
                LogFilter.StatesToPass = null;
            else if (ApplicationFeatures.HasTransactionFilter)
                LogFilter.StatesToPass = new List<TransactionState>(options.TransState.StatesToPass).ToArray();
            else
                LogFilter.StatesToPass = new TransactionState[] {TransactionState.TransactionStateMask};
            // The minimum duration is copied only when the transaction filter feature is present;
            // otherwise the filter keeps its current value. In that case the states were forced to
            // the mask value above.
            if (ApplicationFeatures.HasTransactionFilter)
                LogFilter.MinDurationToPass = options.TransState.MinDurationToPass;
            
            // set default ddl operation types
            if (options.DefaultDdlOperationsToDisplay == null)
                LogFilter.DdlOperationTypesToPass = null;
            else
            {
                // A copied array is used, so later changes to the filter's array do not change the
                // options' array.
                var types = new List<DdlOperationTypes>(options.DefaultDdlOperationsToDisplay);
                LogFilter.DdlOperationTypesToPass = types.ToArray();
            }
            

            // set default dml operation types
            if (options.DefaultDmlOperationsToDisplay == null)
                LogFilter.OperationTypesToPass = null;
            else
            {
                // Same rule for DML operation types: null passes null through, and otherwise a
                // fresh copy of the option array is used.
                var types = new List<DmlOperationType>(options.DefaultDmlOperationsToDisplay);
                LogFilter.OperationTypesToPass = types.ToArray();
            }
        }

        /// <summary>
        /// Sets the known transaction description.
        /// </summary>
        /// <param name="input">The input.</param>
        public void SetKnownTransactionDescription( ReadOnlyCollection<string> input )
        {
            // Stores the collection reference as given; CopyFrom later shares this same reference.
            KnownTransactionDescriptions = input;
        }

        /// <summary>
        /// Updates the database table mappings.
        /// </summary>
        public void UpdateTableMappings()
        {
            
            // Skips when there is no database or no mapping list.
            if (Database == null || TableMappings == null)
                return;
            try
            {
                // Clearing first makes the database hold exactly this project's mappings.
                Database.ClearTableMappings();
                foreach (Database.TableMapping mapping in TableMappings)
                    Database.AddTableMapping(mapping.oldTableId, mapping.newTableId);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the database may keep only the mappings
                // added before the failure.
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Records the last audited Lsn so that a later LoadTrackingFile resumes from it. Does
        /// nothing when no tracking file is set.
        /// </summary>
        public void UpdateTrackingFile(Lsn lastAuditedLsn)
        {
            if (TrackingFile == null)
                return;

            // The value is assigned before saving, so it stays updated in memory even when the
            // save fails.
            TrackingFile.LastAuditedLsn = lastAuditedLsn;
            if (!TrackingFile.Save())
            {
                Logger.Error("Couldn't save tracking file ({0}).", lastAuditedLsn);
                return;
            }
            Logger.Info("Continuous auditing to: {0}", TrackingFile.LastAuditedLsn.ToString());
        }
        #endregion

        /// <summary>
        /// Returns null when the node or its Connection child is missing. Server, NTAuthentication
        /// and Database are required, and a missing one throws from .Value, which LoadFromFile
        /// catches. Used for the Login section and for database Output nodes.
        /// </summary>
        private CurrentSession ReadConnectionInfo(XmlNode loginNode)
        {
            if (loginNode == null)
                return null;

            XmlNode node = null;
            node = loginNode.SelectSingleNode(XML_LOGIN_CONNECTION_NODE);
            if (node == null)
                return null;

            var session = new CurrentSession();

            session.ServerName = node.Attributes[XML_LOGIN_CONNECTION_SERVER_ATTRIBUTE].Value;
            // Convert.ToBoolean accepts the "True"/"False" text that bool.ToString writes in
            // WriteConnectionInfo, in any letter case.
            session.TrustedConnection =
                Convert.ToBoolean(
                    node.Attributes[XML_LOGIN_CONNECTION_NTAUTHENTICATION_ATTRIBUTE].Value,
                    CultureInfo.InvariantCulture);
            // The user name and password attributes are read only for non-integrated
            // authentication, matching what WriteConnectionInfo writes.
            if (!session.TrustedConnection)
            {
                session.StoreEncryptedPassword =
                    Convert.ToBoolean(
                        node.Attributes[XML_LOGIN_CONNECTION_STOREENCRYPTEDPASSWORD_ATTRIBUTE].Value,
                        CultureInfo.InvariantCulture);
                session.Login = node.Attributes[XML_LOGIN_CONNECTION_USERNAME_ATTRIBUTE].Value;
                // The Password attribute must be present when this condition holds, so
                // ForcePassword should have the same value on load as on save. Otherwise a missing
                // attribute throws and the load fails.
                if (session.StoreEncryptedPassword || ForcePassword)
                    session.Password =
                        Crypto.Decrypt(node.Attributes[XML_LOGIN_CONNECTION_PASSWORD_ATTRIBUTE].Value);
            }

            // The timeout attributes are optional: a missing or unparsable value leaves the
            // session default. If ExecutionTimeout parses and Timeout fails, the ExecutionTimeout
            // value is kept.
            try
            {
                session.ExecutionTimeout =
                    int.Parse(node.Attributes[XML_LOGIN_EXECUTION_TIMEOUT_ATTRIBUTE].Value,
                              CultureInfo.InvariantCulture);
                session.Timeout =
                    uint.Parse(node.Attributes[XML_LOGIN_TIMEOUT_ATTRIBUTE].Value,
                               CultureInfo.InvariantCulture);
            }
            catch
            {
            }
            session.DatabaseName = node.Attributes[XML_LOGIN_CONNECTION_DATABASE_ATTRIBUTE].Value;

            return session;
        }

        /// <summary>
        /// Serializes the current filter to get the element wrapper and its attributes, then
        /// replaces that element's children with the saved body and deserializes the result. The
        /// saved body therefore decides the child settings, while the attributes come from the
        /// current filter. The code treats the second top-level node of the serialized XML as the
        /// filter element.
        /// </summary>
        private void ReadDmlFilterInfo(XmlNode filterNode)
        {
            if (filterNode != null)
            {
                var sLogFilter = new AuditingFilterSerializable(LogFilter);
                string xml = sLogFilter.ToString();
                var doc = new XmlDocument();
                doc.LoadXml(xml);
                doc.ChildNodes[1].InnerXml = filterNode.InnerXml;
                sLogFilter = AuditingFilterSerializable.ConvertFromString(doc.InnerXml);
                LogFilter = sLogFilter.AuditingFilter;
                // The new filter is rebound to the project's current database; the file does not
                // set the database.
                LogFilter.CreateNonSerializableObjects(m_database);
            }
        }

        private void ReadFilterInfo(XmlNode filterNode)
        {
            if (filterNode != null)
            {
                // Reads the two children written by WriteFilterInfo; either may be missing, in
                // which case its current values stay.
                ReadDmlFilterInfo(filterNode.SelectSingleNode(XML_AUDITING_FILTER_NODE));
                ReadVisibleColumnsInfo(filterNode.SelectSingleNode(XML_VISIBLE_COLUMNS_NODE));
            }
        }

        private void ReadLoginInfo(XmlNode loginNode)
        {
            if (loginNode == null)
                return;

            // Session is replaced even when the file has no Connection element, and then becomes
            // null.
            Session = ReadConnectionInfo(loginNode);

            // Loaded sources are appended to any existing list, not swapped in for it.
            if (Sources == null)
                Sources = new List<SelectedItem<SourceProperties>>();
            
            XmlNode sourcesNode = loginNode.SelectSingleNode(XML_LOGIN_SOURCES_NODE);
            if (sourcesNode != null && sourcesNode.ChildNodes.Count > 0)
            {
                foreach (XmlNode sourceNode in sourcesNode.ChildNodes)
                {
                    // Path and Selected are required attributes; a missing one throws and fails
                    // the whole load.
                    string path = sourceNode.Attributes[XML_LOGIN_PATH_ATTRIBUTE].Value;

                    bool isSelected = false;
                    // An unparsable Selected value leaves the source unselected and logs a
                    // warning.
                    if (!bool.TryParse(sourceNode.Attributes[XML_LOGIN_SELECTED_ATTRIBUTE].Value, out isSelected))
                    {
                        Logger.Warning("Cannot parse XML_LOGIN_SELECTED_ATTRIBUTTE.");
                    }

                    
                    //backup set positions part
                    var positions = new HashSet<uint>();
                    // Every child whose text parses as a uint counts as a position, and the set
                    // drops repeats. For example, children "1", "1" and "3" give {1, 3}.
                    foreach (var xmlItem in sourceNode)
                    {
                        uint pos = 0;
                        if (uint.TryParse(((XmlNode) xmlItem).InnerText, out pos))
                        {
                            positions.Add(pos);
                        }
                    }

                    // A source with an unknown Type name, or one whose SourceProperties cannot be
                    // built, is skipped silently.
                    try
                    {
                        var src =
                            new SourceProperties(
                                (SourceType)
                                Enum.Parse(
                                    typeof (SourceType),
                                    sourceNode.Attributes[XML_LOGIN_TYPE_ATTRIBUTE
                                        ]
                                        .Value),
                                path);
                        foreach (uint uintPosition in positions)
                        {
                            src.BackupSetPositions.Add(uintPosition);
                        }

                        var selectedSrc =
                            new SelectedItem<SourceProperties>(isSelected, src);
                        
                        Sources.Add(selectedSrc);
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void ReadOutputInfo(XmlNode outputsNode)
        {
            if (outputsNode != null)
            {
                // The outputs are cleared only when the section has children, so an empty Outputs
                // element keeps the existing outputs.
                if (outputsNode.ChildNodes.Count > 0)
                    m_outputs.Clear();

                foreach (XmlNode outputNode in outputsNode.ChildNodes)
                {
                    // The two settings elements are recognised by name. Every other child is
                    // treated as an Output element, with a required Type attribute.
                    if (outputNode.Name == XML_OUTPUT_EXPORT_UNCHANGEDFIELDS)
                    {
                        bool res;
                        if (bool.TryParse(outputNode.InnerText, out res))
                            ExportUnchangedFields = res;
                    }
                    else if (outputNode.Name == XML_OUTPUT_OPERATIONS_PER_FILE)
                    {
                            ulong opCount;
                            if (ulong.TryParse(outputNode.InnerText, out opCount))
                                OperationsPerFile = opCount;
                    }
                    else
                    {
                        // Type holds the export class name written by WriteOutputInfo. An
                        // unrecognised name adds nothing. Entries are added directly, so
                        // duplicates in the file are kept.
                        string outputType = outputNode.Attributes[XML_OUTPUT_TYPE_ATTRIBUTE].Value;
                        if (outputType == typeof(ExportTypeBulk).Name)
                        {
                            // The Bulk export prefers a ScriptFile attribute and falls back to
                            // Path, which is what WriteOutputInfo writes.
                            if(outputNode.Attributes["ScriptFile"] != null)
                                m_outputs.Add(new ExportTypeBulk(
                                    outputNode.Attributes["ScriptFile"].Value));
                            else
                                m_outputs.Add(new ExportTypeBulk(outputNode.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                        }
                        else if (outputType == typeof(ExportTypeCsv).Name)
                            m_outputs.Add(new ExportTypeCsv(outputNode.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                        else if (outputType == typeof(ExportTypeGrid).Name)
                            m_outputs.Add(new ExportTypeGrid());
                        else if (outputType == typeof(ExportTypeHtml).Name)
                            m_outputs.Add(new ExportTypeHtml(outputNode.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                        else if (outputType == typeof(ExportTypeRedo).Name)
                            m_outputs.Add(new ExportTypeRedo(outputNode.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                        else if (outputType == typeof(ExportTypeSql).Name)
                            m_outputs.Add(new ExportTypeSql(outputNode.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                        else if (outputType == typeof(ExportTypeUndo).Name)
                            m_outputs.Add(new ExportTypeUndo(outputNode.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                        else if (outputType == typeof(ExportTypeXml).Name)
                            m_outputs.Add(new ExportTypeXml(outputNode.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                        else if (outputType == typeof(ExportTypeBeforeAfterXml).Name)
                            m_outputs.Add(
                                new ExportTypeBeforeAfterXml(outputNode.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                        else if (outputType == typeof(ExportTypeBeforeAfterHtml).Name)
                            m_outputs.Add(
                                new ExportTypeBeforeAfterHtml(outputNode.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                        else if (outputType == typeof(ExportTypeBeforeAfterSql).Name)
                            m_outputs.Add(
                                new ExportTypeBeforeAfterSql(outputNode.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                        else if (outputType == typeof (ExportTypeBeforeAfterSqlBulk).Name)
                            m_outputs.Add(
                                new ExportTypeBeforeAfterSqlBulk(outputNode.Attributes[XML_OUTPUT_PATH_ATTRIBUTE].Value));
                        else if (outputType == typeof(ExportTypeBeforeAfterDatabase).Name)
                        {
                            // Database exports read their connection from a Connection child of
                            // the Output node. A missing one gives a null session.
                            var session = ReadConnectionInfo(outputNode);
                            m_outputs.Add(new ExportTypeBeforeAfterDatabase(session));
                        }
                        else if (outputType == typeof(ExportTypeDatabase).Name)
                        {
                            var session = ReadConnectionInfo(outputNode);
                            m_outputs.Add(new ExportTypeDatabase(session));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sections are read in the order Login, Outputs, Filter, TableMappings; a missing section
        /// leaves the current values. Filter comes after Login and Outputs, and binds to
        /// m_database, which loading does not change.
        /// </summary>
        private bool ReadProjectDocument()
        {
            ReadLoginInfo(m_xmlRoot.SelectSingleNode(XML_LOGIN_NODE));
            ReadOutputInfo(m_xmlRoot.SelectSingleNode(XML_OUTPUTS_NODE));
            ReadFilterInfo(m_xmlRoot.SelectSingleNode(XML_FILTER_NODE));
            ReadTableMappingInfo(m_xmlRoot.SelectSingleNode(XML_TABLE_MAPPINGS_NODE));
            IsDirty = false;
            return true;
        }

        /// <summary>
        /// The mappings are replaced only when the section exists, and an empty section gives an
        /// empty list. The ids are parsed with int.Parse in the current culture.
        /// </summary>
        private void ReadTableMappingInfo(XmlNode mappingsNode)
        {
            if (mappingsNode == null)
                return;
            TableMappings = new List<Database.TableMapping>();
            foreach (XmlNode mappingNode in mappingsNode)
                TableMappings.Add(
                    new Database.TableMapping
                        {
                            oldTableId = int.Parse(mappingNode.Attributes[XML_TABLE_MAPPING_OLD_ID_ATTRIBUTE].Value), 
                            newTableId = int.Parse(mappingNode.Attributes[XML_TABLE_MAPPING_NEW_ID_ATTRIBUTE].Value)
                        });
        }

        /// <summary>
        /// Columns are reset only when CheckedColumns exists. An unknown name becomes
        /// OutputColumn.None, and None is included too.
        /// </summary>
        private void ReadVisibleColumnsInfo(XmlNode columnsNode)
        {
            if (columnsNode != null)
            {
                SelectedColumns.Reset();
                foreach (XmlNode column in columnsNode)
                    SelectedColumns.Include(GetColumnFromString(column.Attributes[XML_VISIBLECOLUMNS_NAME_ATTRIBUTE].Value));
            }
        }

        /// <summary>
        /// Mirrors ReadConnectionInfo. When info is null, no Connection element is written, and
        /// reading that section later yields a null session.
        /// </summary>
        private void WriteConnectionInfo(XmlNode loginNode,
                                         IDatabaseInfo info)
        {
            if (loginNode == null)
                return;

            if (info == null)
                return;

            XmlNode itemNode = loginNode.AppendChild(m_xmlRoot.OwnerDocument.CreateElement(XML_LOGIN_CONNECTION_NODE));
            itemNode.Attributes.Append(m_xmlRoot.OwnerDocument.CreateAttribute(XML_LOGIN_CONNECTION_SERVER_ATTRIBUTE)).
                Value = info.ServerName;
            itemNode.Attributes.Append(
                m_xmlRoot.OwnerDocument.CreateAttribute(XML_LOGIN_CONNECTION_NTAUTHENTICATION_ATTRIBUTE)).Value =
                info.TrustedConnection.ToString();
            if (!info.TrustedConnection)
            {
                itemNode.Attributes.Append(
                    m_xmlRoot.OwnerDocument.CreateAttribute(
                        XML_LOGIN_CONNECTION_STOREENCRYPTEDPASSWORD_ATTRIBUTE)).Value =
                    info.StoreEncryptedPassword.ToString();
                itemNode.Attributes.Append(
                    m_xmlRoot.OwnerDocument.CreateAttribute(XML_LOGIN_CONNECTION_USERNAME_ATTRIBUTE)).Value =
                    info.Login;
                // The password is encrypted through Crypto only under the same condition that
                // ReadConnectionInfo uses to decrypt it.
                if (info.StoreEncryptedPassword || ForcePassword)
                    itemNode.Attributes.Append(
                        m_xmlRoot.OwnerDocument.CreateAttribute(XML_LOGIN_CONNECTION_PASSWORD_ATTRIBUTE)).Value
                        =
                        Crypto.Encrypt(info.Password);
            }
            // The timeouts use the invariant culture, so they parse back regardless of the
            // machine's locale.
            itemNode.Attributes.Append(
                m_xmlRoot.OwnerDocument.CreateAttribute(XML_LOGIN_EXECUTION_TIMEOUT_ATTRIBUTE)).Value =
                info.ExecutionTimeout.ToString(CultureInfo.InvariantCulture);
            itemNode.Attributes.Append(
                m_xmlRoot.OwnerDocument.CreateAttribute(XML_LOGIN_TIMEOUT_ATTRIBUTE)).Value =
                info.Timeout.ToString(CultureInfo.InvariantCulture);
            itemNode.Attributes.Append(
                m_xmlRoot.OwnerDocument.CreateAttribute(XML_LOGIN_CONNECTION_DATABASE_ATTRIBUTE)).Value =
                info.DatabaseName;
        }

        /// <summary>
        /// Writes only the serialized filter's child elements. Output settings and checked columns
        /// are removed first, because the Outputs and CheckedColumns sections store those. The
        /// element's attributes are not copied, and ReadDmlFilterInfo takes them from the current
        /// filter.
        /// </summary>
        private void WriteDmlFilterInfo(XmlNode filterNode)
        {
            if (filterNode != null)
            {
                if (LogFilter == null)
                    return;

                var sLogFilter = new AuditingFilterSerializable(LogFilter);
                var doc = new XmlDocument();
                doc.LoadXml(sLogFilter.ToString());
                // remove output behavior and export path
                if (doc.ChildNodes[1].SelectSingleNode("OutputOption") != null)
                    doc.ChildNodes[1].RemoveChild(doc.ChildNodes[1].SelectSingleNode("OutputOption"));
                if (doc.ChildNodes[1].SelectSingleNode("OutputPath") != null)
                    doc.ChildNodes[1].RemoveChild(doc.ChildNodes[1].SelectSingleNode("OutputPath"));
                if (doc.ChildNodes[1].SelectSingleNode("CssStyleFile") != null)
                    doc.ChildNodes[1].RemoveChild(doc.ChildNodes[1].SelectSingleNode("CssStyleFile"));
                if (doc.ChildNodes[1].SelectSingleNode("BulkFolders") != null)
                    doc.ChildNodes[1].RemoveChild(doc.ChildNodes[1].SelectSingleNode("BulkFolders"));
                if (doc.ChildNodes[1].SelectSingleNode(XML_VISIBLE_COLUMNS_NODE) != null)// remove checked columns
                    doc.ChildNodes[1].RemoveChild(doc.ChildNodes[1].SelectSingleNode(XML_VISIBLE_COLUMNS_NODE));
                
                
                // Copies the stripped body into the AuditingFilter element that WriteFilterInfo
                // created.
                filterNode.InnerXml = doc.ChildNodes[1].InnerXml;
            }
        }

        /// <summary>
        /// Creates the AuditingFilter and CheckedColumns children that ReadFilterInfo looks up by
        /// name.
        /// </summary>
        private void WriteFilterInfo(XmlNode filterNode)
        {
            if (filterNode != null)
            {
                WriteDmlFilterInfo(filterNode.AppendChild(m_xmlRoot.OwnerDocument.CreateElement(XML_AUDITING_FILTER_NODE)));                
                WriteVisibleColumnsInfo(filterNode.AppendChild(m_xmlRoot.OwnerDocument.CreateElement(XML_VISIBLE_COLUMNS_NODE)));
            }
        }

        private void WriteLoginInfo(XmlNode loginNode)
        {
            // Runs before the null check because WriteConnectionInfo handles a null node and a
            // null session itself.
            WriteConnectionInfo(loginNode, Session);

            if (loginNode == null)
                return;
            // The Sources element is written even when there are no sources.
            XmlNode sourcesNode = loginNode.AppendChild(m_xmlRoot.OwnerDocument.CreateElement(XML_LOGIN_SOURCES_NODE));
            if (Sources != null)
            {
                foreach (SelectedItem<SourceProperties> source in Sources)
                {
                    XmlNode sourceNode =
                        sourcesNode.AppendChild(
                            m_xmlRoot.OwnerDocument.CreateElement(XML_LOGIN_SOURCE_NODE));

                    sourceNode.Attributes.Append(m_xmlRoot.OwnerDocument.CreateAttribute(XML_LOGIN_PATH_ATTRIBUTE
                        )).Value =
                        source.Item.FileName;
                    sourceNode.Attributes.Append(m_xmlRoot.OwnerDocument.CreateAttribute(XML_LOGIN_TYPE_ATTRIBUTE)).
                        Value =
                        source.Item.Type.ToString();
                    sourceNode.Attributes.Append(
                        m_xmlRoot.OwnerDocument.CreateAttribute(XML_LOGIN_SELECTED_ATTRIBUTE)).Value =
                        source.Selected.ToString();
                    
                    // Each backup set position becomes its own SourcePositions child;
                    // ReadLoginInfo parses these back.
                    foreach (uint pos  in source.Item.BackupSetPositions)
                    {
                        sourceNode.AppendChild(m_xmlRoot.OwnerDocument.CreateElement(XML_LOGIN_SOURCES_POSITIONS_NODE))
                            .InnerText = pos.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the two settings elements first, then one Output element per export, typed by the
        /// runtime class name that ReadOutputInfo matches.
        /// </summary>
        private void WriteOutputInfo(XmlNode outputsNode)
        {
            if (outputsNode == null)
                return;

            XmlElement unchangedFields =
                m_xmlRoot.OwnerDocument.CreateElement(XML_OUTPUT_EXPORT_UNCHANGEDFIELDS);
            unchangedFields.InnerText = ExportUnchangedFields.ToString();
            outputsNode.AppendChild(unchangedFields);

            XmlElement opPerFile = m_xmlRoot.OwnerDocument.CreateElement(XML_OUTPUT_OPERATIONS_PER_FILE);
            opPerFile.InnerText = OperationsPerFile.ToString();
            outputsNode.AppendChild(opPerFile);

            foreach (ExportType export in Outputs)
            {
                XmlElement outputNode = m_xmlRoot.OwnerDocument.CreateElement(XML_OUTPUT_NODE);
                outputNode.Attributes.Append(m_xmlRoot.OwnerDocument.CreateAttribute(XML_OUTPUT_TYPE_ATTRIBUTE)).
                    Value =
                    export.GetType().Name;

                // Path-based exports store their target path as the Path attribute.
                var pathExport = export as ExportTypeOutputPath;
                if (pathExport != null)
                    outputNode.Attributes.Append(
                        m_xmlRoot.OwnerDocument.CreateAttribute(XML_OUTPUT_PATH_ATTRIBUTE)).Value =
                        pathExport.OutputPath;

                // Database exports store their connection as a Connection child, in the same form
                // as the Login section.
                var databaseExport = export as ExportTypeOutputDatabase;
                if (databaseExport != null)
                    WriteConnectionInfo(outputNode, databaseExport.OutputDatabase);

                outputsNode.AppendChild(outputNode);
            }
        }

        private void WriteTableMappings(XmlNode mappingsNode)
        {
            if (mappingsNode == null)
                return;
            // An empty or null list leaves an empty TableMappings element, which reads back as an
            // empty list.
            if (TableMappings == null || TableMappings.Count == 0)
                return;
            foreach (Database.TableMapping mapping in TableMappings)
            {
                XmlNode node = mappingsNode.AppendChild(m_xmlRoot.OwnerDocument.CreateElement(XML_TABLE_MAPPING_NODE));
                node.Attributes.Append(m_xmlRoot.OwnerDocument.CreateAttribute(XML_TABLE_MAPPING_OLD_ID_ATTRIBUTE)).
                    Value =
                    mapping.oldTableId.ToString();
                node.Attributes.Append(m_xmlRoot.OwnerDocument.CreateAttribute(XML_TABLE_MAPPING_NEW_ID_ATTRIBUTE)).
                    Value =
                    mapping.newTableId.ToString();
            }
        }

        /// <summary>
        /// Writes one Column element per selected column, named by the enum text that
        /// GetColumnFromString maps back.
        /// </summary>
        private void WriteVisibleColumnsInfo(XmlNode columnsNode)
        {
            if (columnsNode != null && this.SelectedColumns != null)
            {
                foreach (OutputColumn checkedColumn in SelectedColumns.ColumnsList)
                {
                    XmlNode checkedColumnNode =
                        columnsNode.AppendChild(m_xmlRoot.OwnerDocument.CreateElement(XML_VISIBLECOLUMNS_COLUMN_NODE));

                    //save column name
                    checkedColumnNode.Attributes.Append(
                            m_xmlRoot.OwnerDocument.CreateAttribute(XML_VISIBLECOLUMNS_NAME_ATTRIBUTE)
                        ).Value = checkedColumn.ToString();
                }
            }
        }
    }
}
