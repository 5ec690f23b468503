/*
 * Wraps calls to the engine service on one machine. The constructor reduces a server or instance
 * name to a host and builds the net.tcp endpoint with EngineServer.GetUri, and GetClient pairs
 * that endpoint with EngineServer.GetTcpBinding whenever the base Execute needs a client. Most
 * public methods log any exception and return null or false, so callers see failure only through
 * the result; ServiceVersion and UpdateNeeded let exceptions through. OpenFile and ReadFile start
 * a 30-second timer that pings the service in the background without logging.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ServiceModel.Channels;
using System.Timers;
using SelsaRen.Activation;
using SelsaRen.Common.Logging;
using SelsaRen.Engine.Communication.EngineServerService;
using SelsaRen.Ssc.Communication;

namespace SelsaRen.Engine.Communication
{
    // ReSharper disable once UnusedMember.Global
    public class EngineController : ControllerBase<EngineServerClient, IEngineServer>
    {
        private const string DEFAULT_INSTANCE_NAME = "MSSQLSERVER";

        /// <summary>
        /// The constructor's timer is not enabled, so the first OpenFile or ReadFile replaces it
        /// with a started one.
        /// </summary>
        private Timer m_pingTimer;
        private readonly System.ServiceModel.EndpointAddress m_serviceAddress;

        public EngineController(string machineAddress)
        {
            string serviceUri = EngineServer.GetUri(ExtractMachineAddress(machineAddress));
            m_serviceAddress = new System.ServiceModel.EndpointAddress(serviceUri);
            m_pingTimer = new Timer();
        }

        public byte[] ActivationRead(SelsaRenProducts productId, string instanceName)
        {
            try
            {
                return Execute(client => client.ActivationRead(productId, instanceName));
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
                return null;
            }
        }

        public bool ActivationWrite(SelsaRenProducts productId, string instanceName, string data)
        {
            try
            {
                return Execute(client => client.ActivationWrite(productId, instanceName, data));
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
                return false;
            }
        }

        public void ExitEngine()
        {
            try
            {
                // try to exit the engine only one time - the service could not have possibility to close the connection initiated from the client
                const int tryCounter = 1;
                const int sleepTime = 1000;

                Execute(client =>
                {
                    client.ExitEngine();
                    return true;
                }, tryCounter, sleepTime);
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }
        }

        public string LocalVersion()
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            return string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
        }

        public bool OpenFile(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            // Started before the call, so the timer runs even when the open fails.
            InitializePingTimer();

            try
            {
                return Execute(client => client.OpenFile(sqlProcessId, dbId, fileId, fileName));
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
                return false;
            }
        }

        public bool Ping(bool logErrors)
        {
            try
            {
                // try to ping only one time
                const int tryCounter = 1;
                const int sleepTime = 1000;

                // Success is reported only if Execute returns without throwing; any failure lands
                // in the catch and, with logErrors false, is silently turned into false.
                Execute(client =>
                {
                    client.Ping();
                    return true;
                }, tryCounter, sleepTime);
                return true;
            }
            catch (Exception exc)
            {
                if (logErrors) Logger.Exception(exc);
                return false;
            }
        }

        public bool ReadFile(uint sqlProcessId, short dbId, short fileId, string fileName, ulong offset, uint length, out byte[] buffer, out uint readBytes)
        {
            InitializePingTimer();

            // Out parameters must be set on every path, including the catch, so they start as null
            // and 0.
            buffer = null;
            readBytes = 0;
            try
            {
                // C# lambdas cannot capture out parameters, so the call writes into these locals
                // and they are copied out afterwards.
                byte[] returnBuffer = null;
                uint returnReadBytes = 0;

                var result = Execute(client => client.ReadFile(sqlProcessId, dbId, fileId, fileName, offset, length, out returnBuffer, out returnReadBytes));

                buffer = returnBuffer;
                readBytes = returnReadBytes;
                return result;
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
                return false;
            }
        }

        public string ServiceVersion()
        {
            return Execute(client => client.ServiceVersion());
        }

        public bool UpdateNeeded()
        {
            // Stays empty if the lambda never assigns it; an empty string fails Version.TryParse
            // and falls through to the string comparison.
            var serviceVersion = "";

            Execute(client =>
            {
                serviceVersion = client.ServiceVersion();
                return true;
            });

            Version local, service;
            // Parsed comparison handles multi-digit parts: local "2.3.10" against service "2.3.9"
            // gives true here, while the string fallback below would rank "2.3.10" lower. The
            // result is true only when the local version is newer than the service's.
            if (Version.TryParse(LocalVersion(), out local) && Version.TryParse(serviceVersion, out service))
                return local > service;

            return LocalVersion().CompareTo(serviceVersion) > 0;
        }

        protected override EngineServerClient GetClient()
        {
            return new EngineServerClient(EngineServer.GetTcpBinding(), m_serviceAddress);
        }

        private string ExtractMachineAddress(string serverInstanceAddress)
        {
            // Keeps only the text before the first backslash, so "SRV01\SQL2016" gives "SRV01"; a
            // null address throws here, outside any catch.
            serverInstanceAddress = serverInstanceAddress.Trim().Split('\\')[0];

            // Local aliases, this machine's own name and the default instance name all map to
            // Environment.MachineName, compared without regard to case.
            if (serverInstanceAddress.Equals("(local)", StringComparison.InvariantCultureIgnoreCase)
                || serverInstanceAddress.Equals(".", StringComparison.InvariantCultureIgnoreCase)
                || serverInstanceAddress.Equals(Environment.MachineName, StringComparison.InvariantCultureIgnoreCase)
                || serverInstanceAddress.Equals(DEFAULT_INSTANCE_NAME, StringComparison.InvariantCultureIgnoreCase))
                return Environment.MachineName;

            return serverInstanceAddress.Split('\\')[0];
        }

        private void InitializePingTimer()
        {
            // A running timer is left alone, so repeated OpenFile and ReadFile calls keep one
            // 30-second schedule rather than restarting it.
            if (m_pingTimer != null && m_pingTimer.Enabled)
                return;

            m_pingTimer = new Timer {Interval = TimeSpan.FromSeconds(30).TotalMilliseconds};
            m_pingTimer.Elapsed -= m_pingTimer_Elapsed;
            m_pingTimer.Elapsed += m_pingTimer_Elapsed;
            m_pingTimer.Start();
        }

        /// <summary>
        /// Runs on a thread-pool thread each time the interval passes; errors from the ping are
        /// neither logged nor raised.
        /// </summary>
        private void m_pingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Ping(false);
        }
    }
}
