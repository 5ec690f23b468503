using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using LocalAuditorForLogClient;
using System.Collections;
using T = SelsaRen.Log.Gui.LogGuiResources;
using Microsoft.Win32;
using System.IO;
using System.Security.Principal;
using System.Xml;
using System.ComponentModel;
using SelsaRen.Common.Logging;
using SelsaRen.Log.Gui.Classes;
using System.Globalization;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Common.Db;
using SelsaRen.Common.Editor;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Log.Gui
{
    /// <summary>
    /// Main options for the GUI
    /// </summary>
    [Serializable]
    public class GuiOptions : IThemeOptions, IEditorOptions
    {
        #region Constants

        /// <summary>
        /// Current options file version
        /// </summary>
        private const int CURRENT_VERSION = 3;

        /// <summary>
        /// Default Editor
        /// </summary>
        private const string OUTPUT_DEFAULT = "Apex";

        #endregion

        #region Private members

        /// <summary>
        /// Gets or sets if auto cleaning should be enabled 
        /// Default value is false
        /// </summary>
        private bool m_autoCleanEnabled;

        /// <summary>
        /// Gets or sets if to clean the project files on auto clean
        /// Default value is false
        /// </summary>
        private bool m_cleanAppLogsEnabled;

        /// <summary>
        /// Gets or sets if to clean the project metadata on auto clean
        /// Default value is false
        /// </summary>
        private bool m_cleanAppMetadataEnabled;

        /// <summary>
        /// Gets or sets the number of days since last modifying to clean after
        /// Default value is 0 days
        /// </summary>
        private int m_cleanOlderThanDays;

        /// <summary>
        /// DDL Operations as default setting 
        /// </summary>
        private DdlOperationTypes[] m_defaultDdlOperationsToDisplay;

        /// <summary>
        /// Default DML Operations filter setting
        /// </summary>
        private DmlOperationType[] m_defaultDmlOperationsToDisplay;

        /// <summary>
        /// Current editor type - hex or text
        /// </summary>
        private EditorType m_editorType;

        /// <summary>
        /// Full path containing last opened project
        /// </summary>
        private string m_lastOpenedProjectFolder;

        /// <summary>
        /// Last used export settings
        /// </summary>
        [NonSerialized]
        private ExportType m_lastUsedExport;

        /// <summary>
        /// Last used export type - db, txt, csv or xml
        /// </summary>
        private FileType m_lastUsedExportType;

        /// <summary>
        /// Matches case
        /// </summary>
        private bool m_matchCase;

        /// <summary>
        /// Matches whole word
        /// </summary>
        private bool m_matchWholeWord;

        /// <summary>
        /// Max number of recent files
        /// </summary>
        private int m_maxRecentFiles;

        /// <summary>
        /// Arguments used to run other editor
        /// </summary>
        private string m_otherEditorArguments;

        /// <summary>
        /// Other external editor string
        /// </summary>
        private string m_otherEditorString;

        /// <summary>
        /// Output directory
        /// </summary>
        private string m_outputDir;

        /// <summary>
        /// String containing editor
        /// </summary>
        private string m_outputEditor;

        /// <summary>
        /// Search in details 
        /// </summary>
        private bool m_searchDetails;

        /// <summary>
        /// Search in history 
        /// </summary>
        private bool m_searchHistory;

        /// <summary>
        /// Direction of the search
        /// </summary>
        private bool m_searchUp;

        /// <summary>
        /// Show tips on start up
        /// </summary>
        private bool m_showTips;

        /// <summary>
        /// Use the regex
        /// </summary>
        private bool m_useRegularExpressions;

        #endregion

        #region Initialized members

        /// <summary>
        /// Columns available to all finds
        /// </summary>
        private Column[] m_defaultColumnsToDisplay = LogGridColumns.DefaultColumns.ToArray();

        /// <summary>
        /// Shows/Hides dropped tables columns
        /// </summary>
        private bool m_defaultShowDroppedTables = true;

        /// <summary>
        /// Shows unknown users
        /// </summary>
        private bool m_defaultShowUnknownUsers = true;

        /// <summary>
        /// List of finds
        /// </summary>
        private List<string> m_finds = new List<string>();

        /// <summary>
        /// Intermediary directory
        /// </summary>
        private string m_intermediaryDir = Utils.DefaultIntermediaryDir;

        /// <summary>
        /// Gets or sets parsing sessions
        /// </summary>
        [NonSerialized]
        private List<ServerSession> m_lastServerSessions = new List<ServerSession>();

        /// <summary>
        /// Last used directory
        /// </summary>
        private string m_lastUsedDirectory = string.Empty;

        /// <summary>
        /// Current database session
        /// </summary>
        [NonSerialized]
        private CurrentSession m_lastUsedSession = new CurrentSession();

        /// <summary>
        /// Loads additional sources on open a project
        /// </summary>
        private bool m_loadAddtionalSources = true;

        /// <summary>
        /// Pinned projects
        /// </summary>
        private List<string> m_pinnedFiles = new List<string>();

        /// <summary>
        /// Recently opened projects
        /// </summary>
        private ArrayList m_recentFiles = new ArrayList();

        /// <summary>
        /// Recently used folders for database and transaction log files
        /// </summary>
        private ArrayList m_recentFolders = new ArrayList();

        /// <summary>
        /// Search in result grid
        /// </summary>
        private bool m_searchGrid = true;

        /// <summary>
        /// Gets or sets intermediary directories per instance with connection parameters
        /// </summary>
        private List<KeyValuePairSerializable<string, string>> m_serverIntermediaryDirectories = new List<KeyValuePairSerializable<string, string>>();

        /// <summary>
        /// Shows filter row in the grid
        /// </summary>
        private bool m_showFilterRow = true;

        /// <summary>
        /// Shows group by box
        /// </summary>
        private bool m_showGroupByBox = true;

        /// <summary>
        /// Shows operation details 
        /// </summary>
        private bool m_showOperationDetails = true;

        /// <summary>
        /// Shows redo script 
        /// </summary>
        private bool m_showRedoScript = true;

        /// <summary>
        /// Shows row history 
        /// </summary>
        private bool m_showRowHistory = true;

        /// <summary>
        /// Shows transaction information
        /// </summary>
        private bool m_showTransactionInformation = true;

        /// <summary>
        /// Shows undo script 
        /// </summary>
        private bool m_showUndoScript = true;

        /// <summary>
        /// Shows warning message when a find on virtual db mode is activated
        /// </summary>
        private bool m_showWarningMessageVirtualGridFind = true;

        /// <summary>
        /// Startup action - what to do when GUI is started and argument it not passed
        /// </summary>
        private StartupActionType m_startupAction = StartupActionType.ShowProjectManagementDialog;

        /// <summary>
        /// Transaction state
        /// </summary>
        private OptionsTransactionState m_transState = new OptionsTransactionState();

        /// <summary>
        /// Options version number
        /// </summary>
        private int m_versionFormat = 1;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets if auto cleaning should be enabled 
        /// Default value is false
        /// </summary>
        public bool AutoCleanEnabled
        {
            get { return m_autoCleanEnabled; }
            set { m_autoCleanEnabled = value; }
        }

        /// <summary>
        /// Gets or sets if to clean the project files on auto clean
        /// Default value is false
        /// </summary>
        public bool CleanAppLogsEnabled
        {
            get { return m_cleanAppLogsEnabled; }
            set { m_cleanAppLogsEnabled = value; }
        }

        /// <summary>
        /// Gets or sets if to clean the project metadata on auto clean
        /// Default value is false
        /// </summary>
        public bool CleanAppMetadataEnabled
        {
            get { return m_cleanAppMetadataEnabled; }
            set { m_cleanAppMetadataEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the number of days since last modifying to clean after
        /// Default value is 0 days
        /// </summary>
        public int CleanOlderThanDays
        {
            get { return m_cleanOlderThanDays; }
            set { m_cleanOlderThanDays = value; }
        }

        /// <summary>
        /// Gets or sets editot type
        /// </summary>
        public EditorType CurrentEditorType
        {
            get { return m_editorType; }
            set { m_editorType = value; }
        }

        /// <summary>
        /// Columns available to all finds
        /// </summary>
        public Column[] DefaultColumnsToDisplay
        {
            get { return m_defaultColumnsToDisplay; }
            set { m_defaultColumnsToDisplay = value; }
        }

        /// <summary>
        /// DDL Operations as default setting 
        /// </summary>
        public DdlOperationTypes[] DefaultDdlOperationsToDisplay
        {
            get { return m_defaultDdlOperationsToDisplay; }
            set { m_defaultDdlOperationsToDisplay = value; }
        }

        /// <summary>
        /// Default DML Operations filter setting
        /// </summary>
        public DmlOperationType[] DefaultDmlOperationsToDisplay
        {
            get { return m_defaultDmlOperationsToDisplay; }
            set { m_defaultDmlOperationsToDisplay = value; }
        }

        /// <summary>
        /// Gets or sets output directory
        /// </summary>
        public string DefaultOutputDir
        {
            get
            {
                string outputDir = m_outputDir;

                // Creates the configured folder on first access. If creation fails, the current
                // working directory is returned instead, so callers always get a usable path when
                // one was configured.
                if (!String.IsNullOrEmpty(outputDir))
                {
                    try
                    {
                        if (!Directory.Exists(m_outputDir))
                        {
                            Directory.CreateDirectory(m_outputDir);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Exception(e);
                        outputDir = Environment.CurrentDirectory;
                    }

                }
                else outputDir = m_outputDir;

                return outputDir;
            }
            set { m_outputDir = value; }
        }

        /// <summary>
        /// Shows/Hides dropped tables columns
        /// </summary>
        public bool DefaultShowDroppedTables
        {
            get { return m_defaultShowDroppedTables; }
            set { m_defaultShowDroppedTables = value; }
        }

        /// <summary>
        /// Shows unknown users
        /// </summary>
        public bool DefaultShowUnknownUsers
        {
            get { return m_defaultShowUnknownUsers; }
            set { m_defaultShowUnknownUsers = value; }
        }

        /// <summary>
        /// Gets the Dml color from currently assigned Theme
        /// </summary>
        [XmlIgnore]
        public Color DmlColor
        {
            get
            {
                return Color.Transparent;
            }
        }

        /// <summary>
        /// Gets or sets Editor
        /// </summary>
        public string Editor
        {
            get { return m_outputEditor; }
            set { m_outputEditor = value; }
        }

        /// <summary>
        /// Finds
        /// </summary>
        public List<string> Finds
        {
            get { return m_finds; }
        }

        /// <summary>
        /// Intermediary directory
        /// </summary>
        public string IntermediaryDir
        {
            get
            {
                // Every read passes through Utils.CreateIntermediaryDir, so reading this property,
                // including from CopyTo, may touch the file system.
                return Utils.CreateIntermediaryDir(m_intermediaryDir);
            }
            set { m_intermediaryDir = value; }
        }

        /// <summary>
        /// Gets or sets the working directory. It's the same as the path containing 
        /// last opened project
        /// </summary>
        public string LastOpenedProjectFolder
        {
            get
            {
                return m_lastOpenedProjectFolder;
            }
            set
            {
                m_lastOpenedProjectFolder = value;
            }
        }

        /// <summary>
        /// Last project
        /// </summary>
        public string LastProject
        {
            get;
            set;
        }

        /// <summary>
        /// Gets LastServerSessions as a dictionary
        /// </summary>
        public ICollection<ServerSession> LastServerSessions
        {
            get { return m_lastServerSessions; }
        }

        /// <summary>
        /// Gets or sets last used directory
        /// </summary>
        [XmlIgnore]
        public string LastUsedDirectory
        {
            get { return m_lastUsedDirectory; }
            set { m_lastUsedDirectory = value; }
        }

        /// <summary>
        /// Export Settings
        /// </summary>
        [XmlIgnore]
        public ExportType LastUsedExport
        {
            get { return m_lastUsedExport; }
            set { m_lastUsedExport = value; }
        }

        /// <summary>
        /// Gets or sets last used export database
        /// </summary>
        [XmlIgnore]
        public IDatabaseInfo LastUsedExportDatabase
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets format used to export
        /// </summary>
        public FileType LastUsedExportType
        {
            get { return m_lastUsedExportType; }
            set { m_lastUsedExportType = value; }
        }

        /// <summary>
        /// Keeps latest db connection
        /// </summary>
        public CurrentSession LastUsedSession
        {
            get { return m_lastUsedSession; }
            set { m_lastUsedSession = value; }
        }

        /// <summary>
        /// Gets or sets load additional sources 
        /// </summary>
        public bool LoadAddtionalSources
        {
            get { return m_loadAddtionalSources; }
            set { m_loadAddtionalSources = value; }
        }

        /// <summary>
        /// Gets or sets if the Match case should be used
        /// </summary>
        public bool MatchCase
        {
            get { return m_matchCase; }
            set { m_matchCase = value; }
        }

        /// <summary>
        /// Gets or sets if the Match whole word should be used
        /// </summary>
        public bool MatchWholeWord
        {
            get { return m_matchWholeWord; }
            set { m_matchWholeWord = value; }
        }

        /// <summary>
        /// Gets or sets max number of recent files
        /// </summary>
        public int MaxRecentFiles
        {
            get { return m_maxRecentFiles; }
            set
            {
                m_maxRecentFiles = value;
                // Lowering the limit trims the oldest entries at the end of the list right away.
                // For example, 10 entries and a new maximum of 7 leaves the first 7.
                while (m_recentFiles.Count > m_maxRecentFiles)
                    m_recentFiles.RemoveAt(m_recentFiles.Count - 1);
            }
        }

        /// <summary>
        /// Gets or sets the arguments used to run other editor
        /// </summary>
        public string OtherEditorArguments
        {
            get { return m_otherEditorArguments; }
            set { m_otherEditorArguments = value; }
        }

        /// <summary>
        /// Gets or sets other editor string
        /// </summary>
        public string OtherEditorString
        {
            get { return m_otherEditorString; }
            set { m_otherEditorString = value; }
        }

        /// <summary>
        /// Gets or sets pinned files 
        /// </summary>
        public List<string> PinnedFiles
        {
            get
            {
                return m_pinnedFiles;
            }
            set
            {
                m_pinnedFiles = value;
            }
        }

        /// <summary>
        /// Gets or sets recently opened projects
        /// </summary>
        public ArrayList RecentFiles
        {
            get { return m_recentFiles; }
            set { m_recentFiles = value; }
        }

        /// <summary>
        /// Gets or sets recent used folders for database and transaction 
        /// log files
        /// </summary>
        public ArrayList RecentFolders
        {
            get { return m_recentFolders; }
        }

        /// <summary>
        /// Gets or sets Search details
        /// </summary>
        public bool SearchDetails
        {
            get { return m_searchDetails; }
            set { m_searchDetails = value; }
        }

        /// <summary>
        /// Gets or sets Search grid
        /// </summary>
        public bool SearchGrid
        {
            get { return m_searchGrid; }
            set { m_searchGrid = value; }
        }

        /// <summary>
        /// Gets or sets Search history
        /// </summary>
        public bool SearchHistory
        {
            get { return m_searchHistory; }
            set { m_searchHistory = value; }
        }

        /// <summary>
        /// Gets or sets Search up
        /// </summary>
        public bool SearchUp
        {
            get { return m_searchUp; }
            set { m_searchUp = value; }
        }

        /// <summary>
        /// Gets or sets intermediary directories per instance with connection parameters
        /// </summary>
        [XmlIgnore]
        public List<KeyValuePairSerializable<string, string>> ServerIntermediaryDirectories
        {
            get { return m_serverIntermediaryDirectories; }
        }

        /// <summary>
        /// Shows filter row in the grid
        /// </summary>
        public bool ShowFilterRow
        {
            get { return m_showFilterRow; }
            set { m_showFilterRow = value; }
        }

        /// <summary>
        /// Shows group by box
        /// </summary>
        public bool ShowGroupByBox
        {
            get { return m_showGroupByBox; }
            set { m_showGroupByBox = value; }
        }

        /// <summary>
        /// Shows operation details 
        /// </summary>
        public bool ShowOperationDetails
        {
            get { return m_showOperationDetails; }
            set { m_showOperationDetails = value; }
        }

        /// <summary>
        /// Shows redo script 
        /// </summary>
        public bool ShowRedoScript
        {
            get { return m_showRedoScript; }
            set { m_showRedoScript = value; }
        }

        /// <summary>
        /// Shows row history 
        /// </summary>
        public bool ShowRowHistory
        {
            get { return m_showRowHistory; }
            set { m_showRowHistory = value; }
        }

        /// <summary>
        /// Gets or sets Show tips on startup
        /// </summary>
        public bool ShowTips
        {
            get { return m_showTips; }
            set { m_showTips = value; }
        }

        /// <summary>
        /// Shows transaction information
        /// </summary>
        public bool ShowTransactionInformation
        {
            get { return m_showTransactionInformation; }
            set { m_showTransactionInformation = value; }
        }

        /// <summary>
        /// Shows undo script 
        /// </summary>
        public bool ShowUndoScript
        {
            get { return m_showUndoScript; }
            set { m_showUndoScript = value; }
        }

        /// <summary>
        /// Shows warning message when a find on virtual db mode is activated
        /// </summary>
        public bool ShowWarningMessageVirtualGridFind
        {
            get { return m_showWarningMessageVirtualGridFind; }
            set { m_showWarningMessageVirtualGridFind = value; }
        }

        /// <summary>
        /// Startup option - what to do when GUI is started
        /// </summary>
        public StartupActionType StartupAction
        {
            get { return m_startupAction; }
            set { m_startupAction = value; }
        }

        /// <summary>
        /// Current selected UI ribbon theme
        /// </summary>
        public string Theme
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets transaction state
        /// </summary>
        public OptionsTransactionState TransState
        {
            get { return m_transState; }
            set
            {
                // The check tests the current field, not the incoming value. Once the field holds
                // an object, any value, null included, is accepted.
                if (m_transState != null)
                    m_transState = value;
            }
        }

        /// <summary>
        /// Gts or sets if use regular expressions
        /// </summary>
        public bool UseRegularExpressions
        {
            get { return m_useRegularExpressions; }
            set { m_useRegularExpressions = value; }
        }

        /// <summary>
        /// Options format version
        /// </summary>
        [DefaultValue(1)]
        public int VersionFormat
        {
            get { return m_versionFormat; }
            set { m_versionFormat = value; }
        }

        /// <summary>
        /// Gets options as Xml
        /// </summary>
        public string XmlData
        {
            get
            {
                try
                {
                    MemoryStream stream = new MemoryStream();
                    // Whatever public read/write members XmlSerializer can see, including
                    // LastUsedSession with its password, ends up in this string. Use
                    // XmlDataWithoutPasswords when the output leaves the machine.
                    XmlSerializer ser = new XmlSerializer(typeof(GuiOptions));
                    ser.Serialize(stream, this);

                    XmlDocument retVal = new XmlDocument();
                    // The stream must be rewound after Serialize leaves it at the end. Otherwise
                    // XmlDocument.Load reads nothing and throws.
                    stream.Position = 0;
                    retVal.Load(stream);

                    return retVal.OuterXml;
                }
                catch (Exception ex)
                {
                    // Serialization errors are logged and an empty string is returned, so callers
                    // must treat an empty result as a failure rather than as empty options.
                    Logger.Exception(ex);
                    return String.Empty;
                }
            }
        }


        /// <summary>
        /// Gets Xml data without login and password
        /// </summary>
        public string XmlDataWithoutPasswords
        {
            get
            {
                try
                {
                    MemoryStream stream = new MemoryStream();
                    // Works on a copy so that blanking the credentials below never touches the
                    // live session the application is using.
                    GuiOptions optionsToSave = new GuiOptions(this);

                    optionsToSave.LastUsedSession.Password = String.Empty;
                    optionsToSave.LastUsedSession.Login = String.Empty;

                    // CopyTo rebuilds every ServerSession with a cloned CurrentSession. Clearing
                    // the logins here therefore leaves this instance's sessions intact.
                    foreach (ServerSession session in optionsToSave.LastServerSessions)
                    {
                        session.CurrentSession.Password = String.Empty;
                        session.CurrentSession.Login = String.Empty;
                    }

                    XmlSerializer ser = new XmlSerializer(typeof(GuiOptions));
                    ser.Serialize(stream, optionsToSave);

                    XmlDocument retVal = new XmlDocument();
                    stream.Position = 0;
                    retVal.Load(stream);

                    return retVal.OuterXml;
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return String.Empty;
                }
            }
        }

        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fileName">File to load settings from</param>
        public GuiOptions(string fileName)
        {
            if (!File.Exists(fileName))
            {
                SetDefaults();
                return;
            }

            StreamReader sr = null;
            GuiOptions go = null;
            try
            {
                sr = new StreamReader(fileName);
                XmlSerializer ser = new XmlSerializer(typeof(GuiOptions));
                go = (GuiOptions)ser.Deserialize(sr);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                // A file that cannot be read or parsed falls back to defaults instead of failing.
                // The user's settings are lost for this run but the application still starts.
                go = new GuiOptions();
                go.SetDefaults();
            }
            finally
            {
                // Closing in finally releases the file handle even when deserialization throws, so
                // the file can be rewritten later.
                if (sr != null)
                    sr.Close();
            }
            // Runs before the password is decrypted and before CopyTo, so an options file with a
            // VersionFormat below CURRENT_VERSION has its editor command split into program and
            // arguments before the values are copied into this instance. CopyTo also carries
            // VersionFormat over, so the next save writes the current version.
            ConvertEditorSettings(go);

            // The stored password is only decrypted when StoreEncryptedPassword is set. Otherwise
            // the value read from the file is used as it stands.
            if (go.LastUsedSession.StoreEncryptedPassword)
                go.LastUsedSession.Password = Crypto.Decrypt(go.LastUsedSession.Password);

            // The deserialized object is only a carrier. Its values are copied into this instance
            // because a constructor cannot replace itself.
            go.CopyTo(this);
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="options">Options to copy</param>
        public GuiOptions(GuiOptions options)
        {
            options.CopyTo(this);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        private GuiOptions()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the recent files
        /// </summary>
        /// <returns></returns>
        public static ICollection<string> RecentFoldersAsList()
        {
            // Reads the application-wide options in LogCommon.RootOptions, not any particular
            // instance, and returns a detached copy that callers can change freely.
            List<string> list = new List<string>();

            foreach (string str in LogCommon.RootOptions.RecentFolders)
            {
                list.Add(str);
            }

            return list;
        }

        /// <summary>
        /// Adds a recent file
        /// </summary>
        /// <param name="recentFile">File to add to the list</param>
        /// <returns>True if the file was added, otherwise false</returns>
        public bool AddRecentFiles(string recentFile)
        {
            return StrUtils.AddRecentString(m_recentFiles, recentFile);
        }

        /// <summary>
        /// Adds a recent find
        /// </summary>
        /// <param name="recentFind">Find to add to the list</param>
        /// <returns>True if the find was added, otherwise false</returns>
        public bool AddRecentFind(string recentFind)
        {
            // If the find is already first, nothing changes. Otherwise any earlier occurrence is
            // removed and the find moves to the front, so the list stays free of duplicates and
            // ordered newest first.
            if (m_finds.Count > 0 && m_finds[0] == recentFind) return false;
            m_finds.Remove(recentFind);
            m_finds.Insert(0, recentFind);
            return true;
        }

        /// <summary>
        /// Copies this options into another options object
        /// </summary>
        /// <param name="options">object where this options will be copied</param>
        public void CopyTo(GuiOptions options)
        {
            // Simple types
            options.Theme = Theme;
            options.CurrentEditorType = CurrentEditorType;
            // Reading IntermediaryDir and DefaultOutputDir here runs their directory-creating
            // getters, so copying options can create folders on disk.
            options.IntermediaryDir = IntermediaryDir;
            options.DefaultOutputDir = DefaultOutputDir;
            options.Editor = Editor;
            options.LastProject = LastProject;
            options.LastUsedDirectory = LastUsedDirectory;
            options.LastUsedExportType = LastUsedExportType;
            // TransState is updated member by member into the target's existing object instead of
            // being replaced, so the target's OptionsTransactionState instance stays the same.
            options.TransState.MinDurationToPass = TransState.MinDurationToPass;
            options.TransState.StatesToPass = TransState.StatesToPass;
            options.MatchCase = MatchCase;
            options.MatchWholeWord = MatchWholeWord;
            // Set through the property, so the target's current recent-file list is trimmed to the
            // new limit before RecentFiles is replaced further down.
            options.MaxRecentFiles = MaxRecentFiles;
            options.OtherEditorArguments = OtherEditorArguments;
            options.OtherEditorString = OtherEditorString;
            options.SearchDetails = SearchDetails;
            options.SearchGrid = SearchGrid;
            options.SearchHistory = SearchHistory;
            options.SearchUp = SearchUp;
            options.ShowTips = ShowTips;
            options.ShowWarningMessageVirtualGridFind = ShowWarningMessageVirtualGridFind;
            options.StartupAction = StartupAction;
            options.UseRegularExpressions = UseRegularExpressions;
            options.VersionFormat = VersionFormat;
            options.ShowGroupByBox = ShowGroupByBox;
            options.ShowFilterRow = ShowFilterRow;
            options.ShowRowHistory = ShowRowHistory;
            options.ShowUndoScript = ShowUndoScript;
            options.ShowRedoScript = ShowRedoScript;
            options.ShowTransactionInformation = ShowTransactionInformation;
            options.ShowOperationDetails = ShowOperationDetails;
            options.DefaultShowDroppedTables = DefaultShowDroppedTables;
            options.DefaultShowUnknownUsers = DefaultShowUnknownUsers;
            // Clone copies values into the target's existing session object, which every
            // constructor path creates through the field initializer.
            options.LastUsedSession.Clone(LastUsedSession);
            options.LastOpenedProjectFolder = LastOpenedProjectFolder;
            options.LoadAddtionalSources = LoadAddtionalSources;
            options.AutoCleanEnabled = AutoCleanEnabled;
            options.CleanAppLogsEnabled = CleanAppLogsEnabled;
            options.CleanAppMetadataEnabled = CleanAppMetadataEnabled;
            options.CleanOlderThanDays = CleanOlderThanDays;

            // Complex types
            if (DefaultColumnsToDisplay != null)
                options.DefaultColumnsToDisplay = new List<Column>(DefaultColumnsToDisplay).ToArray();

            if (DefaultDmlOperationsToDisplay != null)
                options.DefaultDmlOperationsToDisplay = new List<DmlOperationType>(DefaultDmlOperationsToDisplay).ToArray();

            if (DefaultDdlOperationsToDisplay != null)
                options.DefaultDdlOperationsToDisplay = new List<DdlOperationTypes>(DefaultDdlOperationsToDisplay).ToArray();

            if (Finds != null)
                options.m_finds = new List<string>(Finds);

            if (LastServerSessions != null)
            {
                // Each server session is rebuilt with its own cloned CurrentSession.
                // XmlDataWithoutPasswords depends on this when it blanks credentials on the copy.
                options.m_lastServerSessions = new List<ServerSession>();
                if (m_lastServerSessions != null)
                {
                    foreach (ServerSession session in m_lastServerSessions)
                    {
                        CurrentSession currentSession = new CurrentSession();
                        currentSession.Clone(session.CurrentSession);
                        ServerSession newSession = new ServerSession(session.ServerName, currentSession);
                        options.m_lastServerSessions.Add(newSession);
                    }
                }
            }

            if (RecentFiles != null)
                options.RecentFiles = (ArrayList)RecentFiles.Clone();

            if (PinnedFiles != null)
                options.PinnedFiles = new List<string>(PinnedFiles);

            if (RecentFolders != null)
                options.m_recentFolders = (ArrayList)RecentFolders.Clone();

            // Only the list is new. The key/value entries themselves are the same instances in
            // both objects.
            if (ServerIntermediaryDirectories != null)
                options.m_serverIntermediaryDirectories = new List<KeyValuePairSerializable<string, string>>(ServerIntermediaryDirectories);
        }

        /// <summary>
        /// Sets all options to its default values, 
        /// used when an options file can not be located
        /// </summary>
        public void SetDefaults()
        {
            Theme = Theming.GetDefaultTheme();
            m_versionFormat = CURRENT_VERSION;
            m_maxRecentFiles = 7;
            m_outputEditor = OUTPUT_DEFAULT;
            CurrentEditorType = EditorType.Text;
            OtherEditorString = AxEditors.DefaultOtherEditorString;
            OtherEditorArguments = AxEditors.DefaultOtherEditorArgsString;

            // Default output directory should be root dir
            m_outputDir = String.Format(CultureInfo.InstalledUICulture, "{0}\\{1}", Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelsaRen\\EvnoRo");
            m_intermediaryDir = Utils.DefaultIntermediaryDir;
            m_recentFolders = new ArrayList();
            ShowWarningMessageVirtualGridFind = true;
            LastUsedExportType = FileType.Xml;
            StartupAction = StartupActionType.ShowProjectManagementDialog;
            // Creates a one-element array holding the enum's default value, not an empty array.
            DefaultDdlOperationsToDisplay = new DdlOperationTypes[1];
            // Null means no default DML filter is stored, and CopyTo then skips this member.
            DefaultDmlOperationsToDisplay = null;

            m_transState = new OptionsTransactionState();

            m_transState.StatesToPass = new TransactionState[]
				{
                    TransactionState.Committed,
                    TransactionState.Rollback,
                    TransactionState.Unknown
				};

            DefaultShowDroppedTables = true;
            DefaultShowUnknownUsers = true;

            LoadAddtionalSources = true;
            // Reads the DefaultOutputDir property, so the default folder is created here and the
            // project folder falls back to the current directory if creation fails.
            LastOpenedProjectFolder = DefaultOutputDir;

            AutoCleanEnabled = false;
            CleanAppLogsEnabled = false;
            CleanAppMetadataEnabled = false;
            CleanOlderThanDays = 0;
        }

        /// <summary>
        /// Sets the recent folders
        /// </summary>
        /// <param name="folderList">The recent folders to set</param>
        public void SetRecentFolders(IEnumerable<string> folderList)
        {
            // Replaces the folders rather than merging, and adds them in the given order.
            RecentFolders.Clear();

            foreach (string folder in folderList)
            {
                RecentFolders.Add(folder);
            }
        }

        /// <summary>
        /// Synchronizes the recent file list with the one saved in the settings.
        /// </summary>
        /// <param name="recentList">The recent file list.</param>
        public void SynchronizeRecentList(RecentFileList recentList)
        {
            // Maps every recent path to whether it is still shown in recentList. Paths whose entry
            // stays false are removed afterwards.
            Dictionary<string, bool> dic = new Dictionary<string, bool>();
            // Pinned state is rebuilt entirely from recentList, so a pin not present in that list
            // is dropped.
            PinnedFiles.Clear();

            // Go through all recent files
            foreach (string recentFile in RecentFiles)
            {
                // Null or empty entries are never added to the map, so they are never removed from
                // RecentFiles.
                if (!String.IsNullOrEmpty(recentFile))
                {
                    dic[recentFile] = false;
                }
            }

            // Go through all files in list
            foreach (RecentFile file in recentList)
            {
                // Paths shown in the list but missing from RecentFiles are marked here and are not
                // added to RecentFiles.
                dic[file.FilePath] = true;

                if (!PinnedFiles.Contains(file.FilePath) && file.Pinned)
                    PinnedFiles.Add(file.FilePath);
            }

            // Remove the files that are no longer in the list
            foreach (KeyValuePair<string, bool> kvp in dic)
            {
                if (!kvp.Value)
                {
                    // Removal happens after enumeration has finished, so RecentFiles is not
                    // modified while it is being iterated.
                    RecentFiles.Remove(kvp.Key);
                }
            }
        }

        /// <summary>
        /// Upgrades options saved in older formats. Versions before CURRENT_VERSION (3) kept the
        /// whole editor command line in OtherEditorString. Any failure is swallowed so a bad legacy
        /// value never blocks loading.
        /// </summary>
        private static void ConvertEditorSettings(GuiOptions go)
        {
            try
            {
                if (go.VersionFormat < CURRENT_VERSION)
                {
                    string editorString;
                    string editorArguments;
                    // If SplitCmdLine returns false, the editor string is left unchanged and only
                    // the version number is raised. The split is not tried again on later loads.
                    if (StrUtils.SplitCmdLine(go.OtherEditorString, out editorString, out editorArguments))
                    {
                        go.OtherEditorString = editorString;
                        go.OtherEditorArguments = editorArguments.Trim();
                    }
                }
                // Set even when the split was skipped or failed, so the conversion runs once per
                // loaded file.
                go.VersionFormat = CURRENT_VERSION;
            }
            catch
            {
                //Ignore
            }
        }
        #endregion
    }
}
