// Stand-in for the server-side components installer (SelsaRen.Ssc.Installer.AgentInstaller). The real one copies
// the agent to another machine and installs it as a service; that cannot be done from here. This one only talks
// to an agent that already runs on the machine (net.tcp, SelsaRen.Engine.Agent.exe): it checks that it answers,
// asks whether it needs an update and stops it for one. Installing or updating is refused with an error logged.
using System;
using System.Collections.Generic;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.Logging;
using SelsaRen.Engine.Communication;

namespace SelsaRen.Ssc.Installer
{
    public class AgentInstaller : IProgressInfo
    {
        private readonly string m_machineAddress;

        public AgentInstaller(string machineAddress, RemoteAgent agent)
        {
            m_machineAddress = machineAddress;
            Agent = agent;
        }

        public RemoteAgent Agent { get; }

        /// <summary>Install the agent even when one answers.</summary>
        public bool ForceInstall { get; set; }

        /// <summary>Asked when an agent answers: true when it must be replaced.</summary>
        public event Func<bool> OnAgentUpdateNeeded;

        /// <summary>Raised before a running agent is replaced.</summary>
        public event Action OnStopAgent;

        /// <summary>Progress of the check when it runs in a progress window (ProgressForm).</summary>
        public IProgressUpdate ProgressUpdate { get; set; }

        public List<string> InitializeSteps()
        {
            return new List<string> { "Checking the server-side components on " + m_machineAddress };
        }

        public bool StartWork()
        {
            ProgressUpdate?.StartStep(1);
            return CheckAndStartAgent();
        }

        public void CancelWork()
        {
        }

        /// <summary>The host is there when its agent answers a ping.</summary>
        public bool IsSscHostInstalled()
        {
            return new EngineController(m_machineAddress).Ping(false);
        }

        /// <summary>True when an up-to-date agent answers on the machine.</summary>
        public bool CheckAndStartAgent()
        {
            if (IsSscHostInstalled())
            {
                bool update = ForceInstall || (OnAgentUpdateNeeded != null && OnAgentUpdateNeeded());
                if (!update)
                    return true;
                OnStopAgent?.Invoke();
            }
            Logger.Error(string.Format("The server-side components ({0}) cannot be installed on {1} from this machine.",
                Agent.Configuration.Executable, m_machineAddress));
            return false;
        }
    }
}
