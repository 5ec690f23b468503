/*
 * Groups several independent helpers for the log UI. It holds an activation status record whose
 * display text is derived from connection, agent and licence state, and a filter tree whose nodes
 * are served to a DevExpress virtual tree list by column field name. It also has a static
 * wait-dialog controller, a lazily created singleton that checks, installs and starts a remote
 * agent, a static cleaner that measures and deletes application log and metadata folders, and a
 * builder for remote execution command lines with quoted credentials. PleaseWaitLog must be
 * initialized before Show or Hide is called, and SscInstaller is reached only through Instance
 * because its constructor is private.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Engine;
using Database = SelsaRen.Engine.Database;
using SelsaRen.Engine.Communication;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Properties;

namespace SelsaRen.Log.Classes
{
    /// <summary>
    /// Carries the activation and agent state of one server for display; ActivationStatusText is
    /// marked XmlIgnore so XML serialization skips the derived text and keeps only the stored
    /// fields.
    /// </summary>
    [Serializable]
    public class ActivationStatusInfo
    {
        /// <summary>
        /// Describes the local machine with a working agent and no licence; TrialDaysLeft starts at
        /// -1, the same value ResetActivationInfo restores.
        /// </summary>
        public ActivationStatusInfo()
        {
            IsLocalMachine = true;
            SscWorking = true;
            Status = ActivationState.TrialExpired;
            TrialDaysLeft = -1;
        }

        /// <summary>
        /// IsLocalMachine is get-only and not assigned here, so it stays false and ServerName
        /// returns the SqlServerName built from the session; SscWorking also stays false, so
        /// ActivationStatusText reports agent state until the caller sets SscWorking to true.
        /// </summary>
        public ActivationStatusInfo(CurrentSession info)
        {
            SqlServerName = new SqlServerName(info.ServerName, "");
            Session = info;
            Status = ActivationState.TrialExpired;
            TrialDaysLeft = -1;
        }

        [System.Xml.Serialization.XmlIgnore]
        public string ActivationStatusText
        {
            get
            {
                // Checks run in priority order: connecting wins over everything, then agent state,
                // then licence status. For example, with IsConnecting false, SscWorking false and
                // HostInstalled true, the text is the update-needed message whatever Status holds.
                if (IsConnecting)
                    return GuiStrings.ActConnecting;

                if (!SscWorking)
                {
                    if (!HostInstalled)
                        return GuiStrings.SscNotInstalled;

                    return GuiStrings.SscUpdateNeeded;
                }
                switch (Status)
                {
                    case ActivationState.Activated:
                        return GuiStrings.Activated;
                    case ActivationState.ActivatedTrial:
                        // The localized format string receives TrialDaysLeft as its only argument.
                        return string.Format(GuiStrings.TrialDaysLeft, TrialDaysLeft);
                    case ActivationState.TrialExpired:
                        return GuiStrings.TrialExpired;
                    default:
                        return GuiStrings.Unknown;
                }
            }
        }

        public string ErrorMessage { get; set; }

        public string HardwareId { get; set; }
        public bool HostInstalled { get; set; }
        public bool IsConnecting { get; set; }
        /// <summary>
        /// A get-only auto property can be assigned only in a constructor, and only the
        /// parameterless one sets it to true.
        /// </summary>
        public bool IsLocalMachine { get; }

        public string KeyExpirationDate { get; set; }

        public string LicensedTo { get; set; }

        public string ProductKey { get; set; }

        /// <summary>
        /// The local case shows the localized local-machine text; the remote case needs
        /// SqlServerName to be set, which the session constructor does.
        /// </summary>
        public string ServerName
        {
            get
            {
                if (!IsLocalMachine)
                    return SqlServerName.FullServerName;

                return GuiStrings.LocalMachine;
            }
        }

        public CurrentSession Session { get; set; }
        public SqlServerName SqlServerName { get; set; }
        public bool SscWorking { get; set; }
        public ActivationState Status { get; set; }
        public int TrialDaysLeft { get; set; }

        /// <summary>
        /// Returns the licence fields to the same values the constructors use, leaving the
        /// connection flags, agent flags and server identity untouched.
        /// </summary>
        public void ResetActivationInfo()
        {
            Status = ActivationState.TrialExpired;
            ProductKey = string.Empty;
            TrialDaysLeft = -1;
            LicensedTo = string.Empty;
            HardwareId = string.Empty;
            KeyExpirationDate = string.Empty;
        }
    }
    /// <summary>
    /// Stores whole tree structure
    /// </summary>
    public class FieldComparerWrapper
    {
        /// <summary>
        /// Childs starts as an empty list, so a new node is a leaf when the tree list asks for its
        /// children.
        /// </summary>
        public FieldComparerWrapper()
        {
            Childs = new BindingList<FieldComparerWrapper>();
        }

        /// <summary>
        /// Nested conditions of this node; the tree list reads this list directly as the node's
        /// children.
        /// </summary>
        public BindingList<FieldComparerWrapper> Childs { get; set; }
        public DmlFilterFieldComparisonOperator Comparison { get; set; }
        public string Field { get; set; }
        public DmlFilterFieldLogicalOperator Operator { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Provides wrapper for VirtualTreeList
    /// </summary>
    public class FieldsFilterDatasource: BindingList<FieldComparerWrapper>, DevExpress.XtraTreeList.TreeList.IVirtualTreeListData
    {
        #region Methods

        #region Public

        /// <summary>
        /// Maps the requested column's FieldName to the matching node property; a column name other
        /// than the four listed, or a node that is not a FieldComparerWrapper, leaves CellData
        /// unchanged, so column field names must match these strings exactly.
        /// </summary>
        void DevExpress.XtraTreeList.TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(DevExpress.XtraTreeList.VirtualTreeGetCellValueInfo e)
        {
            FieldComparerWrapper comparerNode = e.Node as FieldComparerWrapper;
            if (comparerNode != null)
            {
                if (e.Column.FieldName == "Operator")
                    e.CellData = comparerNode.Operator;
                else if (e.Column.FieldName == "Field")
                    e.CellData = comparerNode.Field;
                else if (e.Column.FieldName == "Comparison")
                    e.CellData = comparerNode.Comparison;
                else if(e.Column.FieldName=="Value")
                    e.CellData = comparerNode.Value;
            }
        }

        /// <summary>
        /// Hands the tree the node's own Childs list, so edits to that list are what the tree shows
        /// on its next read.
        /// </summary>
        void DevExpress.XtraTreeList.TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(DevExpress.XtraTreeList.VirtualTreeGetChildNodesInfo e)
        {
            FieldComparerWrapper comparerNode = e.Node as FieldComparerWrapper;

            if (comparerNode != null)
            {
                e.Children = comparerNode.Childs;
            }
        }

        /// <summary>
        /// Writes an edited cell back to the node. The enum columns are cast directly, so the
        /// editor must supply the enum type; the text columns are stored through ToString.
        /// </summary>
        void DevExpress.XtraTreeList.TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(DevExpress.XtraTreeList.VirtualTreeSetCellValueInfo e)
        {
            FieldComparerWrapper comparerNode = e.Node as FieldComparerWrapper;
            if (comparerNode != null)
            {
                if (e.Column.FieldName == "Operator")
                    comparerNode.Operator = (DmlFilterFieldLogicalOperator)e.NewCellData;
                else if (e.Column.FieldName == "Field")
                    comparerNode.Field = e.NewCellData.ToString();
                else if (e.Column.FieldName == "Comparison")
                    comparerNode.Comparison = (DmlFilterFieldComparisonOperator)e.NewCellData;
                else if (e.Column.FieldName == "Value")
                    comparerNode.Value = e.NewCellData.ToString();              
            }
        }
        #endregion 

        #endregion   
    }


    /// <summary>
    /// Controller used for handling of the ‘Wait dialog’,
    /// i.e. for showing and hiding the wait dialog
    /// </summary>
    public static class PleaseWaitLog
    {
        #region Fields

        /// <summary>
        /// Stays null until Initialize runs; Hide and Show both dereference it.
        /// </summary>
        private static DevExpress.XtraSplashScreen.SplashScreenManager s_splashScreenManager;

        #endregion

        #region Methods

        /// <summary>
        /// Closes wait form
        /// </summary>
        public static void Hide()
        {
            // Returns early when no wait form is open, so Hide can be called repeatedly.
            if (!s_splashScreenManager.IsSplashFormVisible)
                return;

            s_splashScreenManager.CloseWaitForm();
        }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="parent"></param>
        public static void Initialize(Form parent)
        {
            // Binds a new manager to the parent form with WaitDialog as the wait form; calling
            // Initialize again replaces the previous manager.
            s_splashScreenManager = new DevExpress.XtraSplashScreen.SplashScreenManager(parent, typeof(Forms.WaitDialog), false, false);
        }

        /// <summary>
        /// Shows the wait form and sets the text below header
        /// </summary>
        public static void Show(string caption = null, string description = null)
        {
            // Opens the form only if it is not already visible, so repeated Show calls just update
            // the text; a null caption or description becomes an empty string and clears the
            // earlier text.
            if (!s_splashScreenManager.IsSplashFormVisible)
                s_splashScreenManager.ShowWaitForm();

            s_splashScreenManager.SetWaitFormCaption(caption ?? "");
            s_splashScreenManager.SetWaitFormDescription(description ?? "");
        }
        #endregion
    }


    
    /// <summary>
    /// Single shared object that describes the remote agent package and creates per-machine
    /// installers for checking, installing and starting it.
    /// </summary>
    public class SscInstaller
    {
        #region Static fields

        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safe mode runs the private constructor once, even
        /// when Instance is first read from several threads.
        /// </summary>
        private static readonly Lazy<SscInstaller> m_instance = new Lazy<SscInstaller>(() => new SscInstaller());

        #endregion

        #region Consts

        public const string AGENT_FOLDER = "SelsaRenEngine";

        private const string AGENT_ACTIVATION_DLL = "SelsaRen.Activation.dll";
		private const string AGENT_BASE_DLL = "SelsaRen.Engine.Base.dll";
		private const string AGENT_COMMUNICATION_DLL = "SelsaRen.Engine.Communication.dll";
        private const string AGENT_CORE64_DLL = "SelsaRen.Engine.Corex64.dll";
        private const string AGENT_CORE86_DLL = "SelsaRen.Engine.Corex86.dll";
        private const string AGENT_COMMON_SHARED_DLL = "SelsaRen.Common.Shared.dll";
        private const string AGENT_EXE = "SelsaRen.Engine.Agent.exe";

        private const string VC_REDIST_32_FILENAME = "vcredist_x86.exe";
        private const string VC_REDIST_64_FILENAME = "vcredist_x64.exe";

        /// <summary>
        /// Install switches passed to both redistributable packages.
        /// </summary>
        private const string VC_REDIST_ARGS = "/install /quiet /norestart";
        #endregion

        #region Fields

        private Ssc.Installer.RemoteAgent m_agent;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the agent package: the agent executable, its libraries including both core
        /// variants, and then the two redistributables with install switches. The list and
        /// configuration go into the single RemoteAgent that every installer created by this object
        /// shares.
        /// </summary>
        private SscInstaller()
        {
            var files = new List<Ssc.Installer.RemoteFile>();

            files.Add(new Ssc.Installer.RemoteFile(AGENT_EXE));
            files.Add(new Ssc.Installer.RemoteFile(AGENT_ACTIVATION_DLL));
            files.Add(new Ssc.Installer.RemoteFile(AGENT_COMMUNICATION_DLL));
            files.Add(new Ssc.Installer.RemoteFile(AGENT_BASE_DLL));
            files.Add(new Ssc.Installer.RemoteFile(AGENT_COMMON_SHARED_DLL));
            files.Add(new Ssc.Installer.RemoteFile(AGENT_CORE64_DLL));
            files.Add(new Ssc.Installer.RemoteFile(AGENT_CORE86_DLL));

            files.Add(new Ssc.Installer.RemoteFile(VC_REDIST_32_FILENAME) { Parameters = VC_REDIST_ARGS });
            // Only the x64 redistributable is marked to ignore execution errors.
            files.Add(new Ssc.Installer.RemoteFile(VC_REDIST_64_FILENAME) { Parameters = VC_REDIST_ARGS, IgnoreExecutionErrors = true });

            m_agent = new Ssc.Installer.RemoteAgent(
                new Ssc.Communication.ApplicationConfiguration(Ssc.Common.ProductCode.DmlModifiedAfter,
                    AGENT_FOLDER,
                    AGENT_EXE,
                    string.Empty, string.Empty, string.Empty, string.Empty, true),
                files);
        }

        #endregion

        #region Methods

        /// <summary>
        /// A null database yields false; otherwise the server is identified by instance and NetBIOS
        /// name and checked without forcing an install.
        /// </summary>
        public bool CheckAndInstallSsc(Database database, IWin32Window parent)
        {
            if (database == null)
                return false;

            return CheckAndInstallSsc(new SqlServerName(database.ServerInstanceName, database.ServerNetBiosName), parent, false);
        }

        /// <summary>
        /// A local server returns true without any remote contact. For a remote server the
        /// installer runs under a progress form, and the result is true only when that form closes
        /// with DialogResult.OK.
        /// </summary>
        public bool CheckAndInstallSsc(SqlServerName sqlServerName, IWin32Window parent, bool forceInstall = false)
        {
            if (sqlServerName.IsLocalServer)
                return true;

            var installer = CreateAgentInstaller(sqlServerName.MachineNetBiosAddress);            
            installer.ForceInstall = forceInstall;
            return ProgressForm.ShowProgress(parent, installer) == DialogResult.OK;
        }

        /// <summary>
        /// Same local and null rules as the install path, but this only checks and starts the
        /// agent, with no progress form and no install.
        /// </summary>
        public bool CheckAndStartSsc(Database database)
        {
            if (database == null)
                return false;

            if (database.IsServerLocal)
                return true;

            var installer = CreateAgentInstaller(database.ServerNetBiosName);
            return installer.CheckAndStartAgent();
        }

        /// <summary>
        /// The out value is set on every path. For a remote server the host installation is queried
        /// before the agent start is attempted, so the flag reflects the state before any start.
        /// </summary>
        public bool CheckSsc(SqlServerName sqlServerName, out bool sscHostInstalled)
        {
            if (sqlServerName.IsLocalServer)
            {
                sscHostInstalled = true;
                return true;
            }
            var installer = CreateAgentInstaller(sqlServerName.MachineNetBiosAddress);

            sscHostInstalled = installer.IsSscHostInstalled();

            return installer.CheckAndStartAgent();
        }

        /// <summary>
        /// Collects SelsaRenEngine.log from the Log subfolder of the agent's service folder. Any
        /// exception is logged and null is returned, so callers must check for null.
        /// </summary>
        public List<Ssc.Communication.LogFileData> GetServerLogFiles(string machineNetBiosAddress)
        {
            try
            {
                var sscController = new Ssc.Communication.SscController(machineNetBiosAddress);

                var paths = new List<Tuple<string, string>>()
                {
                    new Tuple<string, string>("SelsaRenEngine.log", System.IO.Path.Combine(m_agent.Configuration.ServiceFolder, "Log"))
                };

                return sscController.CollectLogFiles(paths);
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Only access point, since the constructor is private.
        /// </summary>
        public static SscInstaller Instance => m_instance.Value;
        #endregion

        /// <summary>
        /// Creates a fresh installer on each call and wires its update-check and stop callbacks to
        /// a helper bound to the same machine address.
        /// </summary>
        private Ssc.Installer.AgentInstaller CreateAgentInstaller(string machineAddress)
        {
            var installer = new Ssc.Installer.AgentInstaller(machineAddress, m_agent);
            var helper = new AgentHelper(machineAddress);
            installer.OnAgentUpdateNeeded += helper.UpdateNeeded;
            installer.OnStopAgent += helper.StopAgent;            
            return installer;
        }

        /// <summary>
        /// Holds the target machine address so the installer callbacks can reach that machine's
        /// engine.
        /// </summary>
        private class AgentHelper
        {
            private string m_machineAddress;

            public AgentHelper(string machineAddress)
            {
                m_machineAddress = machineAddress;
            }

            /// <summary>
            /// Asks the engine on the target machine to exit; any exception is swallowed and the
            /// caller is not told.
            /// </summary>
            public void StopAgent()
            {
                try
                {
                    var controller = new Engine.Communication.EngineController(m_machineAddress);
                    controller.ExitEngine();
                }
                catch
                {
                    // ignore
                }
            }

            /// <summary>
            /// Asks the engine whether it needs an update.
            /// </summary>
            public bool UpdateNeeded()
            {
                try
                {
                    var controller = new Engine.Communication.EngineController(m_machineAddress);
                    return controller.UpdateNeeded();
                }
                catch
                {
                    // Any failure to reach or query the engine is treated as needing an update.
                    return true;
                }
            }
        }
    }

    /// <summary>
    /// Measures and deletes the application log folder and the LogData folder under the application
    /// data folder.
    /// </summary>
    public static class AppDataCleaner
    {
        /// <summary>
        /// Both size properties rescan the disk on every read.
        /// </summary>
        public static string TotalSizeOfAppLogs => CalculateTotalSizeOfAppLog();

        public static string TotalSizeOfAppMetadata => CalculateTotalSizeOfAppMetadata();

        #region Private

        /// <summary>
        /// Sums file lengths recursively. A missing folder or any I/O error leaves the total at 0,
        /// which formats as "0.00 MB".
        /// </summary>
        private static string CalculateTotalSizeOfAppLog()
        {
            var folderPath = Utils.ApplicationLogFolder;
            long sizeOfLogs = 0;

            try
            {
                if (System.IO.Directory.Exists(folderPath))
                    sizeOfLogs = new System.IO.DirectoryInfo(folderPath).GetFiles("*.*", System.IO.SearchOption.AllDirectories).Sum(file => file.Length);
            }
            catch
            {
                // ignore
            }

            // Example: 3,145,728 bytes gives 3.0 and formats as "3.00 MB", with the decimal
            // separator taken from the current culture.
            return $"{ConvertBytesToMegabytes(sizeOfLogs):F2} MB";
        }

        private static string CalculateTotalSizeOfAppMetadata()
        {
            // Same folder that CleanAppMetadata deletes.
            var folderPath = Utils.ApplicationDataFolder + "\\LogData";
            long sizeOfMetadata = 0;

            try
            {
                if (System.IO.Directory.Exists(folderPath))
                {
                    sizeOfMetadata = new System.IO.DirectoryInfo(folderPath).GetFiles("*.*", System.IO.SearchOption.AllDirectories)
                        .Sum(file => file.Length);
                }
            }
            catch
            {
                // ignore
            }

            return $"{ConvertBytesToMegabytes(sizeOfMetadata):F2} MB";
        }
        #endregion

        #region Public
        /// <summary>
        /// Cleans application logs generated by the SQL Log
        /// </summary>
        /// <param name="olderThanDays">Used for cleaning logs which are older than the specified number of days</param>
        public static void CleanAppLogs(int olderThanDays)
        {
            var folderPath = Utils.ApplicationLogFolder;

            if (System.IO.Directory.Exists(folderPath))
            {
                try
                {
                    // Cutoff is now minus olderThanDays; for 7, a file last written eight days ago
                    // is deleted and one written yesterday is kept, while 0 selects every file
                    // written before now. The list is built with ToArray before any deletion, and
                    // a failure part way stops the loop without undoing files already deleted.
                    var files = new System.IO.DirectoryInfo(folderPath).GetFiles("*.*", System.IO.SearchOption.AllDirectories)
                        .Where(file => file.LastWriteTime < DateTime.Now - TimeSpan.FromDays(olderThanDays))
                        .ToArray();

                    foreach (var file in files)
                        file.Delete();
                }
                catch
                {
                    // ignore
                }
            }
        }

        /// <summary>
        /// Cleans application metadata associated with the SQL Log projects
        /// </summary>
        public static void CleanAppMetadata()
        {
            var folderPath = Utils.ApplicationDataFolder + "\\LogData";
            
            try
            {
                if (System.IO.Directory.Exists(folderPath))
                {
                    // Deletes the whole LogData tree recursively; any error is ignored.
                    System.IO.Directory.Delete(folderPath, true);
                }
            }
            catch
            {
                // ignore
            }

        }
        #endregion

        /// <summary>
        /// Divides by 1024 twice in float arithmetic; for example, 1,572,864 bytes gives 1.5.
        /// </summary>
        private static double ConvertBytesToMegabytes(long bytes) => (bytes / 1024f) / 1024f; }


    /// <summary>
    /// Holds info needed to get data from remote machine
    /// </summary>
    public class ExecData
    {
        /// <param name="username">Remote data username</param>
        /// <param name="password">Remote data password</param>
        /// <param name="remoteMachine">Remote machine name</param>
        public ExecData(string username, string password, string remoteMachine)
        {
            // Values are stored as given. Domain and UsernameWithoutDomain split Username at its
            // first backslash, so Username must be non-null before they are read.
            Username = username;
            Password = password;
            RemoteMachine = remoteMachine;
        }

        /// <summary>
        /// Extracts the domain from the username
        /// </summary>
        public string Domain => Username.IndexOf('\\') < 0 
            ? string.Empty 
            : Username.Substring(0, Username.IndexOf('\\'));

        /// <summary>
        /// Access password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Remote machine name
        /// </summary>
        public string RemoteMachine { get; set; }

        /// <summary>
        /// Main access username (the data needed to login locally and remotely for accessing the file)
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Extracts the username without domain
        /// </summary>
        public string UsernameWithoutDomain => Username.IndexOf('\\') < 0 
            ? Username 
            : Username.Substring(Username.IndexOf('\\') + 1);

        #region Methods

        /// <summary>
        /// Creates the compiled arguments from user input for providing access to a particular file 
        /// located on a remote machine
        /// </summary>
        /// <param name="installerFilePath">The .exe path on which the impersonation is based</param>
        /// <param name="arguments">The arguments necessary to run the file located <paramref name="installerFilePath" /></param>
        public string GetCompiledArguments(string installerFilePath, string arguments)
        {
            // The credentials part is added only when Username has non-whitespace text; otherwise
            // Password is not used at all.
            string argsPart = "";
            if (!String.IsNullOrWhiteSpace(Username))
            {
                argsPart = string.Format(" -u {0} -p {1}", QuoteArgument(Username), QuoteArgument(Password));
            }

            // Builds the command line as backslash-backslash plus the machine, the optional
            // credentials, fixed switches, the quoted source path, the quoted file name and then
            // the arguments unquoted. Example: machine srv, no user, path C:\t\a.exe and arguments
            // /q give \\srv -to 30 -i -h -c -f -csrc "C:\t\a.exe" "a.exe" /q.
            return String.Format(
                "\\\\{0}{1} -to 30 -i -h -c -f -csrc \"{2}\" \"{3}\" {4}",
                RemoteMachine,
                argsPart,
                installerFilePath,
                System.IO.Path.GetFileName(installerFilePath),
                arguments);
        }

        /// <summary>
        /// Uses the same machine and credentials part but runs ipconfig, so with no user it
        /// produces \\srv ipconfig.
        /// </summary>
        public string GetCompiledArgumentsCredentialTest()
        {
            string argsPart = "";
            if (!String.IsNullOrWhiteSpace(Username))
            {
                argsPart = string.Format(" -u {0} -p {1}", QuoteArgument(Username), QuoteArgument(Password));
            }

            return String.Format(
                "\\\\{0}{1} ipconfig",
                RemoteMachine,
                argsPart);
        }

        /// <summary>
        /// Wraps a value in quotes so it is passed as a single command line argument
        /// </summary>
        private static string QuoteArgument(string value)
        {
            // Follows the Windows command-line quoting convention, where backslashes are doubled
            // only before a quote or the closing quote. Example: a\"b becomes "a\\\"b", x\ becomes
            // "x\\", and null becomes "".
            var builder = new StringBuilder("\"");
            var backslashes = 0;
            foreach (var ch in value ?? string.Empty)
            {
                // A run of backslashes is held back until the next character decides how many to
                // write.
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Before a quote, n backslashes become 2n+1 so the quote stays literal; before any
                // other character the n backslashes are written unchanged.
                builder.Append('\\', ch == '"' ? backslashes * 2 + 1 : backslashes);
                builder.Append(ch);
                backslashes = 0;
            }
            // A trailing run is doubled so the closing quote is not escaped.
            builder.Append('\\', backslashes * 2);
            return builder.Append('"').ToString();
        }
        #endregion
    }
}
