using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Engine.Communication;
using SelsaRen.Ssc.Communication;
using SelsaRen.Ssc.Installer;
using AgentInstaller = SelsaRen.Ssc.Installer.AgentInstaller;

namespace SelsaRen.Log.Gui.Classes
{
    /// <summary>
    /// Class for handling SSC installation
    /// </summary>
    public class SscInstaller
    {
        /// <summary>
        /// Lazy creates one shared instance on first use and is thread-safe by default, so the
        /// dependency list below is built only once.
        /// </summary>
        private static readonly Lazy<SscInstaller> m_instance = new Lazy<SscInstaller>(() => new SscInstaller());
        /// <summary>
        /// Gets SscInstaller class instance
        /// </summary>
        public static SscInstaller Instance
        {
            get
            {
                return m_instance.Value;
            }
        }

        public const string AGENT_FOLDER = "SelsaRenEngine";
        private const string AGENT_EXE = "SelsaRen.Engine.Agent.exe";
        private const string AGENT_ACTIVATION_DLL = "SelsaRen.Activation.dll";
        private const string AGENT_LOGGING_DLL = "SelsaRen.Common.Logging.dll";
        private const string AGENT_COMMUNICATION_DLL = "SelsaRen.Engine.Communication.dll";
        private const string AGENT_BASE_DLL = "SelsaRen.Base.dll";
        private const string AGENT_ENGINE_DLL = "SelsaRen.Engine.dll";
        private const string AGENT_HANDLE64_DLL = "HandleDuplicatorx64.exe";
        private const string AGENT_HANDLE86_DLL = "HandleDuplicatorx86.exe";
        private const string AGENT_CORE64_DLL = "SelsaRen.LogCorex64.dll";
        private const string AGENT_CORE86_DLL = "SelsaRen.LogCorex86.dll";
        private const string VC_REDIST_64_FILENAME = "vcredist_x64.exe";
        private const string VC_REDIST_32_FILENAME = "vcredist_x86.exe";
        private const string VC_REDIST_ARGS = @"/install /quiet /norestart";

        /// <summary>
        /// Remote agent settings
        /// </summary>
        private RemoteAgent m_agent;

        /// <summary>
        /// Creates new SscInstaller instance
        /// </summary>
        private SscInstaller()
        {
            // This lists every file the remote agent is configured with. Both x86 and x64 builds
            // of the helpers and core library are listed, and nothing here picks one by the
            // target's architecture.
            var dependencies = new List<RemoteFile>();
            dependencies.Add(new RemoteFile(AGENT_EXE));
            dependencies.Add(new RemoteFile(AGENT_ACTIVATION_DLL));
            dependencies.Add(new RemoteFile(AGENT_LOGGING_DLL));
            dependencies.Add(new RemoteFile(AGENT_COMMUNICATION_DLL));
            dependencies.Add(new RemoteFile(AGENT_BASE_DLL));
            dependencies.Add(new RemoteFile(AGENT_ENGINE_DLL));
            dependencies.Add(new RemoteFile(AGENT_HANDLE86_DLL));
            dependencies.Add(new RemoteFile(AGENT_HANDLE64_DLL));
            dependencies.Add(new RemoteFile(AGENT_CORE64_DLL));
            dependencies.Add(new RemoteFile(AGENT_CORE86_DLL));
            // Both runtime packages get the quiet, no-restart install arguments. Only the x64
            // package sets IgnoreExecutionErrors, and the x86 package keeps the default.
            dependencies.Add(new RemoteFile(VC_REDIST_32_FILENAME) { Parameters = VC_REDIST_ARGS });
            dependencies.Add(new RemoteFile(VC_REDIST_64_FILENAME) { Parameters = VC_REDIST_ARGS, IgnoreExecutionErrors = true });

            // This single RemoteAgent is shared by every installer created through
            // CreateAgentInstaller.
            m_agent = new RemoteAgent(
                new ApplicationConfiguration(0, AGENT_FOLDER, AGENT_EXE, "", "", "", "", true),
                dependencies);
        }

        /// <summary>
        /// Checks if SSC is started and attempts to start it if it isn't, UI less
        /// </summary>
        /// <param name="database">Database instance for which to check</param>
        /// <returns>True if SSC is started, false otherwise</returns>
        public bool CheckAndStartSsc(Database database)
        {
            // A null database counts as not started.
            if (database == null)
            {
                return false;
            }

            // Local servers skip the remote agent check and always report success.
            if (database.IsServerLocal)
            {
                return true;
            }

            return CreateAgentInstaller(database.ServerNetBiosName).CheckAndStartAgent();
        }

        /// <summary>
        /// Checks if SSC is installed on server instance and attempts to install it if it isn't installed
        /// </summary>
        /// <param name="database">Database instance for which to check</param>
        /// <param name="parent">Parent window</param>
        /// <returns>True if SSC is started or installed, false otherwise</returns>
        public bool CheckAndInstallSsc(Database database, IWin32Window parent)
        {
            if (database == null)
            {
                return false;
            }

            // The instance name and NetBIOS name are combined so the overload below can decide
            // between local and remote.
            return CheckAndInstallSsc(new SqlServerName(database.ServerInstanceName, database.ServerNetBiosName), parent);
        }

        /// <summary>
        /// Checks if SSC is installed on server instance and attempts to install it if it isn't installed
        /// </summary>
        /// <param name="sqlServerName">Server instance for which to check</param>
        /// <param name="parent">Parent window</param>
        /// <param name="forceInstall">Whether to perform forced installation</param>
        /// <returns>True if SSC is started or installed, false otherwise</returns>
        public bool CheckAndInstallSsc(SqlServerName sqlServerName, IWin32Window parent, bool forceInstall = false)
        {
            // Local servers return true at once, with no progress dialog and no install, even when
            // forceInstall is set.
            if (sqlServerName.IsLocalServer)
            {
                return true;
            }

            SelsaRen.Ssc.Installer.AgentInstaller installer = CreateAgentInstaller(
                sqlServerName.MachineNetBiosAddress);

            // ForceInstall has to be set before the installer runs inside the progress dialog.
            // Only DialogResult.OK counts as success, so a cancel or a failure both return false.
            installer.ForceInstall = forceInstall;

            return ProgressForm.ShowProgress(
                        parent,
                        installer,
                        false) == DialogResult.OK;
        }

        /// <summary>
        /// Checks if Host is installed and agent is working
        /// </summary>
        /// <param name="sqlServerName">Server instance for which to check</param>
        /// <param name="sscHostInstalled">Whether host is installed</param>
        /// <returns>True if agent is working, false otherwise</returns>
        public bool CheckSsc(SqlServerName sqlServerName, out bool sscHostInstalled)
        {
            // Local servers report the host as installed and working without contacting anything.
            if (sqlServerName.IsLocalServer)
            {
                sscHostInstalled = true;
                return true;
            }

            SelsaRen.Ssc.Installer.AgentInstaller installer = CreateAgentInstaller(sqlServerName.MachineNetBiosAddress);

            // The installed flag is read before the start attempt, so it reflects the host state
            // before CheckAndStartAgent runs.
            sscHostInstalled = installer.IsSscHostInstalled();

            return installer.CheckAndStartAgent();
        }

        /// <summary>
        /// Creates a new SSC installer instance
        /// </summary>
        /// <param name="machineAddress">Machine address</param>
        /// <returns>SSC installer instance</returns>
        private AgentInstaller CreateAgentInstaller(string machineAddress)
        {
            // Every call builds a fresh installer and helper bound to one address. The handlers
            // let the installer ask whether an update is needed and stop the running agent.
            var installer = new AgentInstaller(machineAddress, m_agent);
            var helper = new AgentHelper(machineAddress);
            installer.OnAgentUpdateNeeded += helper.UpdateNeeded;
            installer.OnStopAgent += helper.StopAgent;
            return installer;
        }

        /// <summary>
        /// Class that provides methods to help with agent installation
        /// </summary>
        private class AgentHelper
        {
            private string m_machineAddress;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="machineAddress">Machine address</param>
            public AgentHelper(string machineAddress)
            {
                m_machineAddress = machineAddress;
            }

            /// <summary>
            /// Stops application agent
            /// </summary>
            public void StopAgent()
            {
                // Any exception from the stop request is swallowed, so it never reaches the
                // installer that raised the event.
                try
                {
                    new EngineController(m_machineAddress).ExitEngine();
                }
                catch { }
            }

            /// <summary>
            /// Checks if agent needs update
            /// </summary>
            /// <returns>True if it does, false otherwise</returns>
            public bool UpdateNeeded()
            {
                // Any failure to ask the agent is treated as needing an update, so an unreachable
                // agent leads to an update rather than an error.
                try
                {
                    return new EngineController(m_machineAddress).UpdateNeeded();
                }
                catch
                {
                    return true;
                }
            }
        }
    }
}
