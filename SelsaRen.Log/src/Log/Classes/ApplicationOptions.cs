/*
 * Holds the application's user settings as one XML-serializable object, shared through a lazily
 * created Instance. Load reads Options.xml from the application data folder, falls back to
 * defaults when the file is missing or cannot be read, decrypts the stored session password when
 * flagged, and copies the result into this object through CopyTo. Save writes the whole object
 * back, encrypting the password only for the duration of the write. CopyTo moves values both for
 * Load and for the copy constructor, so a property it skips is not carried over by either. The
 * nested entry type maps a server and database pair to a tracking file.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Globalization;

using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.Editor;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Engine; 
using Database = SelsaRen.Engine.Database;
using DevExpress.Utils.Extensions;

namespace SelsaRen.Log.Classes
{
    /// <summary>
    /// The serialized root element is named GuiOptions rather than after the class.
    /// </summary>
    [Serializable()]
    [XmlRoot("GuiOptions")]
    public class ApplicationOptions : IThemeOptions, IEditorOptions, IUpdaterOptions
    {
        /// <summary>
        /// Built once on first read of OptionsFileName and reused afterwards.
        /// </summary>
        private static string s_optionsFileName = null;
        /// <summary>
        /// Backing store for MaxRecentFiles; SetDefaults writes it directly, so that path does not
        /// trim RecentFiles.
        /// </summary>
        int m_maxRecentFiles;
        string m_outputDir;
        private string m_intermediaryDir = Utils.DefaultIntermediaryDir;

        /// <summary>
        /// Not written to XML, but CopyTo copies it, so Load replaces it with the empty list of the
        /// freshly deserialized object.
        /// </summary>
        [XmlIgnore]
        public ICollection<ServerSession> LastServerSessions { get; private set; } = new List<ServerSession>();

        /// <summary>
        /// Not persisted, yet CopyTo copies it, so Load resets it to the empty string held by the
        /// deserialized copy.
        /// </summary>
        [XmlIgnore]
        public string LastUsedDirectory { get; set; } = string.Empty;
        /// <summary>
        /// CopyTo fills the target's existing session through Clone instead of assigning a new
        /// object.
        /// </summary>
        public CurrentSession LastUsedSession { get; set; } = new CurrentSession();
        public bool DefaultShowDroppedTables { get; set; } = true;
        public bool DefaultShowUnknownUsers { get; set; } = true;
        public List<string> Finds { get; set; } = new List<string>();

        public bool LoadAddtionalSources { get; set; } = true;

        /// <summary>
        /// Ordered newest first; trimming always removes from the end, dropping the oldest entries.
        /// </summary>
        public ArrayList RecentFiles { get; set; } = new ArrayList();
        public bool SearchGrid { get; set; } = true;
        public bool ShowFilterRow { get; set; } = true;
        public bool ShowGroupByBox { get; set; } = true;
        public bool ShowOperationDetails { get; set; } = true;
        public bool ShowRedoScript { get; set; } = true;
        public bool ShowRowHistory { get; set; } = true;
        public bool ShowTransactionInformation { get; set; } = true;
        public bool ShowUndoScript { get; set; } = true;

        /// <summary>
        /// CopyTo copies only MinDurationToPass and StatesToPass into the target's existing object,
        /// and StatesToPass is assigned rather than cloned.
        /// </summary>
        public OptionsTransactionState TransState { get; set; } = new OptionsTransactionState();

        /// <summary>
        /// Used by the lazy Instance and by Load's fallback; it leaves only field initializer
        /// values, so MaxRecentFiles starts at 0.
        /// </summary>
        ApplicationOptions()
        {
        }

        public ApplicationOptions(ApplicationOptions options)
        {
            // options must not be null; every value comes from its CopyTo.
            options.CopyTo(this);
        }

        public bool AutoCleanEnabled { get; set; }
        public bool CleanAppLogsEnabled { get; set; }
        public bool CleanAppMetadataEnabled { get; set; }
        public int CleanOlderThanDays { get; set; }

        /// <summary>
        /// CopyTo copies these arrays only when non-null, so a null source leaves the target's
        /// previous array in place.
        /// </summary>
        public DdlOperationTypes[] DefaultDdlOperationsToDisplay { get; set; }
        public DmlOperationType[] DefaultDmlOperationsToDisplay { get; set; }

        //Directory where are data saved by default
        public string DefaultOutputDir
        {
            // Reading the property creates the directory as a side effect; a null or empty path is
            // returned unchanged.
            get
            {
                string dir = m_outputDir;
                if (!string.IsNullOrEmpty(dir))
                {
                    try
                    {
                        if (!Directory.Exists(m_outputDir))
                        {
                            Directory.CreateDirectory(m_outputDir);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                        // The fallback applies to this read only; m_outputDir keeps the failing
                        // path, so the next read tries to create it again.
                        dir = Environment.CurrentDirectory;
                    }
                }
                return dir;
            }
            set
            {
                m_outputDir = value;
            }
        }

        /// <summary>
        /// First access constructs the object with the private constructor; nothing here calls
        /// Load, so values stay at their initializers until Load or SetDefaults runs.
        /// </summary>
        public static ApplicationOptions Instance { get { return m_instance.Value; } }

        public string IntermediaryDir
        {
            get
            {
                // Each read passes the stored value through Utils.CreateIntermediaryDir, so
                // callers get its result instead of the raw field.
                return Utils.CreateIntermediaryDir(m_intermediaryDir);
            }
            set
            {
                m_intermediaryDir = value;
            }
        }

        public string LastBackupPath { get; set; }
        public string LastOpenedProjectFolder { get; set; }
        public string LastProject { get; set; }
        /// <summary>
        /// Neither persisted nor copied by CopyTo, so it survives Load unchanged.
        /// </summary>
        [XmlIgnore]
        public ExportType LastUsedExport { get; set; }

        [XmlIgnore]
        public IDatabaseInfo LastUsedExportDatabase { get; set; }
        public FileType LastUsedExportType { get; set; }
        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }

        public int MaxRecentFiles
        {
            get
            {
                return m_maxRecentFiles;
            }
            set
            {
                // Lowering the limit trims the list at once: with ten entries and a value of 7,
                // the last three entries are removed.
                m_maxRecentFiles = value;
                while (RecentFiles.Count > m_maxRecentFiles)
                {
                    RecentFiles.RemoveAt(RecentFiles.Count - 1);
                }
            }
        }

        static string OptionsFileName
        {
            get
            {
                // The file name is appended with a backslash to the application data folder.
                if (s_optionsFileName == null)
                    s_optionsFileName = Utils.ApplicationDataFolder + @"\Options.xml";

                return s_optionsFileName;
            }
        }
        public string OutputBlobScriptPath { get; set; }
        //Directory where are data saved by default
        public string OutputScriptPath { get; set; }

        public bool SearchDetails { get; set; }
        public bool SearchHistory { get; set; }
        public bool SearchUp { get; set; }

        public StartupActionType StartupAction { get; set; }
        public bool UseRegularExpressions { get; set; }

        #region IUIOptions Members
        public EditorType CurrentEditorType { get; set; }
        public string OtherEditorArguments { get; set; }
        public string OtherEditorString { get; set; }
        public string Theme { get; set; }
        #endregion

        #region IUpdaterOptions Members 
        /// <summary>
        /// Saves every option, not only the updater settings.
        /// </summary>
        public void SaveUpdaterOptions()
        {
            Save();
        }

        public bool CheckForUpdatesAtStartup { get; set; }
        public bool DontShowRenewal { get; set; }
        public bool ShowPatches { get; set; }
        #endregion

        /// <summary>
        /// Moves or inserts the text at the front and returns true, or returns false when it is
        /// already first; this list has no size cap. Example: ["b","a"] plus "a" becomes ["a","b"]
        /// and returns true.
        /// </summary>
        public bool AddRecentFind(string recentFind)
        {
            if (Finds.Count > 0)
            {
                // String equality here is ordinal and case-sensitive, so "Foo" and "foo" are kept
                // as separate entries.
                if (Finds[0] == recentFind)
                    return false;
            }

            Finds.Remove(recentFind);
            Finds.Insert(0, recentFind);
            return true;
        }

        /// <summary>
        /// Also records the file as LastProject, then does a move-to-front and trims to
        /// MaxRecentFiles. With a limit of 7 and seven entries, a new name makes eight and the
        /// oldest is dropped; with the limit still 0 the list ends empty.
        /// </summary>
        public void AddToRecentList(string fileName)
        {
            LastProject = fileName;
            RecentFiles.Remove(fileName);
            RecentFiles.Insert(0, fileName);
            while (RecentFiles.Count > MaxRecentFiles)
            {
                RecentFiles.RemoveAt(RecentFiles.Count - 1);
            }
        }

        /// <summary>
        /// Copies this object's values into options. Collections are rebuilt so the two objects do
        /// not share list instances.
        /// </summary>
        public void CopyTo(ApplicationOptions options)
        {
            options.Theme = Theme;
            options.ShowPatches = ShowPatches;
            options.CheckForUpdatesAtStartup = CheckForUpdatesAtStartup;

            options.CurrentEditorType = CurrentEditorType;

            // Both values are read through getters, so copying creates the directories, and a
            // failed output directory is stored in the target as the current directory.
            options.IntermediaryDir = IntermediaryDir;
            options.DefaultOutputDir = DefaultOutputDir;
            options.LastProject = LastProject;
            options.LastUsedDirectory = LastUsedDirectory;
            options.LastUsedExportType = LastUsedExportType;

            options.TransState.MinDurationToPass = TransState.MinDurationToPass;
            options.TransState.StatesToPass = TransState.StatesToPass;

            options.MatchCase = MatchCase;
            options.MatchWholeWord = MatchWholeWord;
            // Setting the limit trims the target's current list, but RecentFiles is replaced at
            // the end with a clone of this list, which is not trimmed.
            options.MaxRecentFiles = MaxRecentFiles;
            options.OtherEditorArguments = OtherEditorArguments;
            options.OtherEditorString = OtherEditorString;
            options.SearchDetails = SearchDetails;
            options.SearchGrid = SearchGrid;
            options.SearchHistory = SearchHistory;
            options.SearchUp = SearchUp;
            options.StartupAction = StartupAction;
            options.UseRegularExpressions = UseRegularExpressions;

            options.ShowGroupByBox = ShowGroupByBox;
            options.ShowFilterRow = ShowFilterRow;
            options.ShowRowHistory = ShowRowHistory;
            options.ShowUndoScript = ShowUndoScript;
            options.ShowRedoScript = ShowRedoScript;
            options.ShowTransactionInformation = ShowTransactionInformation;
            options.ShowOperationDetails = ShowOperationDetails;
            options.DefaultShowDroppedTables = DefaultShowDroppedTables;
            options.DefaultShowUnknownUsers = DefaultShowUnknownUsers;

            options.LastUsedSession.Clone(LastUsedSession);
            options.LastOpenedProjectFolder = LastOpenedProjectFolder;
            options.LoadAddtionalSources = LoadAddtionalSources;

            options.AutoCleanEnabled = AutoCleanEnabled;
            options.CleanAppLogsEnabled = CleanAppLogsEnabled;
            options.CleanAppMetadataEnabled = CleanAppMetadataEnabled;
            options.CleanOlderThanDays = CleanOlderThanDays;

            options.OutputBlobScriptPath = OutputBlobScriptPath;
            options.LastBackupPath = LastBackupPath;
            options.OutputScriptPath = OutputScriptPath;

            options.DontShowRenewal = DontShowRenewal;

            // The target list is cleared and refilled with per-entry copies; if this list is null,
            // the target keeps its own entries.
            if (ContinuousAuditingTracking != null)
            {
                options.ContinuousAuditingTracking.Clear();
                foreach (ContinuousAuditingEntry entry in ContinuousAuditingTracking)
                {
                    options.ContinuousAuditingTracking.Add(new ContinuousAuditingEntry(entry));
                }
            }

            // Building a new list and calling ToArray gives the target its own array.
            if (DefaultDmlOperationsToDisplay != null)
                options.DefaultDmlOperationsToDisplay = (new List<DmlOperationType>(DefaultDmlOperationsToDisplay)).ToArray();

            if (DefaultDdlOperationsToDisplay != null)
                options.DefaultDdlOperationsToDisplay = (new List<DdlOperationTypes>(DefaultDdlOperationsToDisplay)).ToArray();

            if (Finds != null)
                options.Finds = new List<string>(Finds);

            // Each session is rebuilt with a cloned CurrentSession, so the target does not share
            // session objects with this one.
            if (LastServerSessions != null)
            {
                options.LastServerSessions = new List<ServerSession>();
                if (null != LastServerSessions)
                {
                    foreach (ServerSession serverSession in LastServerSessions)
                    {
                        CurrentSession session = new CurrentSession();
                        session.Clone(serverSession.CurrentSession);
                        options.LastServerSessions.Add(new ServerSession(serverSession.ServerName, session));
                    }
                }
            }

            if (RecentFiles != null)
                options.RecentFiles = (ArrayList)RecentFiles.Clone();
        }

        /// <summary>
        /// Looks up the tracking file by the same key format SetTrackingFile stores. A server SRV
        /// and database Sales give the key "SRV\Sales"; with no match the result is null.
        /// </summary>
        public string GetTrackingFile(Database database)
        {
            string key = ContinuousAuditingEntry.GetKey(database.ServerInstanceName, database.Name);
            var trackingFile = ContinuousAuditingTracking.Where(s => s.Key == key).FirstOrDefault();
            return trackingFile?.TrackingFile;
        }

        /// <summary>
        /// The parameterless constructor lets the serializer create entries when it reads the list
        /// back.
        /// </summary>
        public class ContinuousAuditingEntry
        {
            public ContinuousAuditingEntry()
            {
            }

            public ContinuousAuditingEntry(string server, string database, string trackingFile)
            {
                Server = server;
                Database = database;
                TrackingFile = trackingFile;
            }

            public ContinuousAuditingEntry(ContinuousAuditingEntry other)
            {
                Database = other.Database;
                Server = other.Server;
                TrackingFile = other.TrackingFile;
            }

            public string Database { get; set; }

            /// <summary>
            /// Computed on each read and get-only, so it is not written to XML.
            /// </summary>
            public string Key { get { return GetKey(Server, Database); } }
            public string Server { get; set; }
            public string TrackingFile { get; set; }

            /// <summary>
            /// Joins the two parts with one backslash; a null part contributes an empty string, so
            /// server "SRV" with a null database gives "SRV\".
            /// </summary>
            public static string GetKey(string server, string database)
            {
                return server + "\\" + database;
            }
        }

        /// <summary>
        /// Persisted with the other options; SetTrackingFile keeps at most one entry per key.
        /// </summary>
        public List<ContinuousAuditingEntry> ContinuousAuditingTracking { get; set; } = new List<ContinuousAuditingEntry>();

        //Reads options XML file and fills options structures with corresponding data
        public void Load()
        {
            // With no file, defaults are applied to this object directly, without CopyTo, so
            // non-persisted values keep what they already hold.
            if (!File.Exists(OptionsFileName))
            {
                SetDefaults();
                return;
            }

            StreamReader stm = null;
            ApplicationOptions tmp = null;
            try
            {
                stm = new StreamReader(OptionsFileName);

                XmlSerializer serializer = new XmlSerializer(typeof(ApplicationOptions));
                // Elements absent from the XML keep the initializer values of the new object.
                tmp = (ApplicationOptions)serializer.Deserialize(stm);
            }
            catch (Exception ex)
            {
                // Any failure, including malformed XML, is logged and replaced by defaults; the
                // file itself is left as it is until the next Save.
                Logger.Exception(ex);

                tmp = new ApplicationOptions();
                tmp.SetDefaults();
            }
            finally
            {
                // Closes the reader whether or not deserialization succeeded.
                if (null != stm)
                    stm.Close();
            }

            // Decrypting right after reading means the password is held in plain text in memory.
            if (tmp.LastUsedSession.StoreEncryptedPassword)
            {
                tmp.LastUsedSession.Password = Crypto.Decrypt(tmp.LastUsedSession.Password);
            }

            // Copying into this, rather than replacing it, keeps Instance pointing at the same
            // object for every holder.
            tmp.CopyTo(this);
        }

        //Writes settings to options file
        public void Save()
        {
            // Created first and outside the try, so a failure to open the file reaches the caller
            // before the password is encrypted in place.
            StreamWriter stm = new StreamWriter(OptionsFileName);

            // Kept so the in-memory password can be restored after it is encrypted for writing.
            string originalPassword = LastUsedSession.Password;
            if (LastUsedSession.StoreEncryptedPassword)
            {
                LastUsedSession.Password = Crypto.Encrypt(LastUsedSession.Password);
            }

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ApplicationOptions));
                serializer.Serialize(stm, this);
            }
            catch (IOException iox)
            {
                // Only IOException is handled here; other exceptions propagate after the finally
                // block has run.
                Logger.Exception(iox);
            }
            finally
            {
                stm.Close();
                // Runs after the stream is closed and also on failure, so the object never keeps
                // the encrypted value.
                LastUsedSession.Password = originalPassword;
            }
        }

        //Sets options to default values
        public void SetDefaults()
        {
            Theme = Theming.GetDefaultTheme();
            // Written to the field, bypassing the setter, so existing RecentFiles entries are not
            // trimmed here.
            m_maxRecentFiles = 7;
            CurrentEditorType = EditorType.None;
            OtherEditorString = AxEditors.DefaultOtherEditorString;
            OtherEditorArguments = AxEditors.DefaultOtherEditorArgsString;
            // The default output folder sits under the user's Personal (Documents) folder.
            m_outputDir = string.Format(CultureInfo.InstalledUICulture, @"{0}\{1}",
                Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                @"SelsaRen\SelsaRen Log");
            m_intermediaryDir = Utils.DefaultIntermediaryDir;
            LastUsedExportType = FileType.Xml;
            // Opens the last project when projects are supported; otherwise starts by connecting
            // the listener.
            StartupAction = ApplicationFeatures.HasProject ?
                StartupActionType.OpenLastProject :
                StartupActionType.ConnectListener;
            // A one-element array that holds the enum's default value.
            DefaultDdlOperationsToDisplay = new DdlOperationTypes[1];
            DefaultDmlOperationsToDisplay = null;

            TransState = new OptionsTransactionState();
            TransState.StatesToPass = new TransactionState[] { TransactionState.Committed, TransactionState.Rolledback, TransactionState.Active };

            DefaultShowDroppedTables = true;
            DefaultShowUnknownUsers = true;
            LoadAddtionalSources = true;

            // Reading DefaultOutputDir creates the folder set above; if that fails, these paths
            // become the current directory.
            LastOpenedProjectFolder = DefaultOutputDir;

            CheckForUpdatesAtStartup = true;
            ShowPatches = false;

            AutoCleanEnabled = false;
            CleanAppLogsEnabled = false;
            CleanAppMetadataEnabled = false;
            CleanOlderThanDays = 0;

            OutputBlobScriptPath = DefaultOutputDir;
            LastBackupPath = DefaultOutputDir;
            OutputScriptPath = DefaultOutputDir;

            DontShowRenewal = false;
        }

        /// <summary>
        /// RemoveAll drops every entry with the same key, including duplicates, before adding one
        /// new entry; nothing is saved until Save runs.
        /// </summary>
        public void SetTrackingFile(Database database, string trackingFile)
        {
            string key = ContinuousAuditingEntry.GetKey(database.ServerInstanceName, database.Name);
            ContinuousAuditingTracking.RemoveAll(s => s.Key == key);
            ContinuousAuditingTracking.Add(new ContinuousAuditingEntry(database.ServerInstanceName, database.Name, trackingFile));
        }

        /// <summary>
        /// Lazy uses its default thread-safe mode, so concurrent first accesses build only one
        /// instance.
        /// </summary>
        static readonly Lazy<ApplicationOptions> m_instance = new Lazy<ApplicationOptions>(() => new ApplicationOptions());
    }

}
