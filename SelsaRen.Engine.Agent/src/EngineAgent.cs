using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using System.Timers;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.Logging;
using SelsaRen.Engine.Communication;

namespace SelsaRen.Engine.Agent
{
    /// <summary>
    /// Main for Engine Agent executable.
    /// </summary>
    public class EngineAgent
    {
        private static readonly Lazy<EngineAgent> m_instance = new Lazy<EngineAgent>(() => { return new EngineAgent(); });
        private Dictionary<LocalReaderKey, LocalReader> m_localReaders = new Dictionary<LocalReaderKey, LocalReader>();
        private EngineServer m_agentService;
        private ServiceHost m_serviceHost;
        private System.Timers.Timer m_timer;

        public static EngineAgent Instance
        {
            get { return m_instance.Value; }
        }

        /// <summary>
        /// Private constructor of the singleton.
        /// </summary>
        private EngineAgent()
        {
        }

        /// <summary>
        /// Actual engine execution code.
        /// </summary>
        public void Run()
        {
            Logger.Info("SelsaRen Engine Agent {0}.{1}.{2} starting",
                System.Reflection.Assembly.GetEntryAssembly().GetName().Version.Major,
                System.Reflection.Assembly.GetEntryAssembly().GetName().Version.Minor,
                System.Reflection.Assembly.GetEntryAssembly().GetName().Version.Revision);

            StartListener();

            Logger.Info("SelsaRen Engine Agent started successfully.");

            m_timer = new System.Timers.Timer();
            m_timer.Interval = TimeSpan.FromMinutes(5).TotalMilliseconds;
            m_timer.Elapsed += m_timer_Elapsed;
            m_timer.Start();
        }

        /// <summary>
        /// Handles reading asekey file using Activation interfaces.
        /// </summary>
        /// <param name="productId">Product id.</param>
        /// <param name="instanceName">SQL server instance.</param>
        private byte[] m_agentService_OnActivationRead(SelsaRenProducts productId, string instanceName)
        {
            // This implementation supposes there is no old version of SelsaRen product installed that
            // is in turn connected with the newest version of engine and in turn, does not work.
            // If grown out of it, there has to be a communication version scheme between engines and
            // products.
            ActivationManager manager = GetActivationManager(productId, instanceName);

            if (manager == null)
            {
                Logger.Fatal("Couldn't create activation manager.");

                return new byte[0];
            }

            ActivationInfo info = manager.GetActivationInfo();
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            bf.Serialize(ms, info);

            return ms.ToArray();
        }

        /// <summary>
        /// Handles writing to asekey file.
        /// </summary>
        /// <param name="productId">Product id.</param>
        /// <param name="instanceName">SQL Server instance.</param>
        /// <param name="data">Data in activation file.</param>
        /// <returns>true if day limits are reseted, false otherwise.</returns>
        private bool m_agentService_OnActivationWrite(SelsaRenProducts productId, string instanceName, string data)
        {
            bool dayLimitsReseted = false;
            ActivationManager manager = null;

            try
            {
                manager = GetActivationManager(productId, instanceName);

                if (manager == null)
                {
                    Logger.Fatal("Couldn't create activation manager.");

                    return false;
                }

                manager.WriteActivationInformation(data);

                // To be compatible with the helper agents, returns true only if day limits are reseted
                dayLimitsReseted = (manager.ActivationCodeIsValid || manager.State == ActivationState.Demo);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                dayLimitsReseted = false;
            }

            return dayLimitsReseted;
        }

        /// <summary>
        /// Gets the (better to say - routes to) activation manager.
        /// </summary>
        /// <param name="productId">Product id to choose for manager.</param>
        /// <param name="instanceName">SQL Server instanceName number.</param>
        /// <returns>Activation manager.</returns>
        private ActivationManager GetActivationManager(SelsaRenProducts productId, string instanceName)
        {
            switch ((long)productId)
            {
                case Constants.LOG_PRODUCT_ID:
                    return Log2016ActivationManager.Instance(instanceName);

                case Constants.EVISIE_LOG_PRODUCT_ID:
                    return EVisieLog2016ActivationManager.Instance(instanceName);

                case Constants.RECOVER_PRODUCT_ID:
                    return Recover2016ActivationManager.Instance(instanceName);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Handles closing file on Agent side.
        /// </summary>
        /// <param name="sqlProcessId">SQL Server process id.</param>
        /// <param name="dbId">Database id.</param>
        /// <param name="fileId">File id.</param>
        /// <param name="fileName">File name.</param>
        private void m_agentService_OnCloseFile(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            try
            {
                LocalReaderKey key = new LocalReaderKey(sqlProcessId, dbId, fileId, fileName);

                if (m_localReaders.ContainsKey(key))
                {
                    m_localReaders[key].CloseFile();
                    m_localReaders.Remove(key);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Handles receiving the message to close the engine agent.
        /// </summary>
        private void m_agentService_OnExitEngine()
        {
            Application.Exit();
        }

        /// <summary>
        /// Handles opening file on Agent side.
        /// </summary>
        /// <param name="sqlProcessId">SQL Server process id.</param>
        /// <param name="dbId">Database id.</param>
        /// <param name="fileId">File id.</param>
        /// <param name="fileName">File name.</param>
        private bool m_agentService_OnOpenFile(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            try
            {
                LocalReaderKey key = new LocalReaderKey(sqlProcessId, dbId, fileId, fileName);
                LocalReader reader = null;

                if (m_localReaders.ContainsKey(key))
                    reader = m_localReaders[key];
                else
                {
                    reader = new LocalReader(sqlProcessId, dbId, fileId, fileName);
                    m_localReaders.Add(key, reader);
                }

                return reader.OpenFile();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);

                return false;
            }
        }

        /// <summary>
        /// Handles ping event on WCF service.
        /// </summary>
        private void m_agentService_OnPing()
        {
            m_timer.Stop();
            m_timer.Start();
        }

        /// <summary>
        /// Handles reading file on the Agent side.
        /// </summary>
        /// <param name="sqlProcessId">SQL Server process id.</param>
        /// <param name="dbId">Database id.</param>
        /// <param name="fileId">File id.</param>
        /// <param name="fileName">File name.</param>
        /// <param name="offset">Read offset.</param>
        /// <param name="length">Read length.</param>
        /// <param name="buffer">Output buffer.</param>
        /// <param name="readBytes">Number of read bytes.</param>
        /// <returns>true if file is read, false otherwise.</returns>
        private bool m_agentService_OnReadFile(uint sqlProcessId, short dbId, short fileId, string fileName, ulong offset, uint length, out byte[] buffer, out uint readBytes)
        {
            try
            {
                LocalReaderKey key = new LocalReaderKey(sqlProcessId, dbId, fileId, fileName);
                LocalReader reader = null;

                if (m_localReaders.ContainsKey(key))
                    reader = m_localReaders[key];
                else
                {
                    reader = new LocalReader(sqlProcessId, dbId, fileId, fileName);
                    m_localReaders.Add(key, reader);
                }

                return reader.ReadFile(offset, length, out buffer, out readBytes);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                buffer = null;
                readBytes = 0;

                return false;
            }
        }

        /// <summary>
        /// Handles timer expiration.
        /// </summary>
        /// <param name="sender">Object that raised event.</param>
        /// <param name="e">Event parameters.</param>
        private void m_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Initializes the listener.
        /// </summary>
        private void StartListener()
        {
            if (m_serviceHost != null)
                m_serviceHost.Close();

            m_agentService = new EngineServer();
            m_agentService.OnPing += m_agentService_OnPing;
            m_agentService.OnExitEngine += m_agentService_OnExitEngine;
            m_agentService.OnOpenFile += m_agentService_OnOpenFile;
            m_agentService.OnCloseFile += m_agentService_OnCloseFile;
            m_agentService.OnReadFile += m_agentService_OnReadFile;
            m_agentService.OnActivationRead += m_agentService_OnActivationRead;
            m_agentService.OnActivationWrite += m_agentService_OnActivationWrite;

            NetTcpBinding tcpBinding = EngineServer.GetTcpBinding();
            string uri = EngineServer.GetUri(Environment.MachineName);

            m_serviceHost = new ServiceHost(m_agentService, new Uri(uri));
            m_serviceHost.AddServiceEndpoint(typeof(IEngineServer), tcpBinding, uri);
            m_serviceHost.Description.Behaviors.Add(new ErrorHandler());
            m_serviceHost.Faulted += WcfFaulted;
            m_serviceHost.Open();
        }

        /// <summary>
        /// Handles WCF failures.
        /// </summary>
        /// <param name="sender">Object that raised event.</param>
        /// <param name="e">Event data.</param>
        private void WcfFaulted(object sender, EventArgs e)
        {
            Logger.Fatal("Communication has faulted");
        }

    }   // End of class.
}   
