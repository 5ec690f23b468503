/*
 * Implements the service side of the engine. Each operation forwards its arguments to the matching
 * event and returns that event's result, so the hosting code supplies the real behavior by
 * subscribing. With no subscriber, or when a handler throws (which is logged), the reply falls
 * back to null, false or no action; ExitEngine and Ping have no catch, so their handler exceptions
 * go back to WCF. EngineController also uses the static GetTcpBinding and GetUri, so both ends
 * build matching endpoints.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using SelsaRen.Activation;

using SelsaRen.Common.Logging;

namespace SelsaRen.Engine.Communication
{
    /// <summary>
    /// One service object serves every call and handles calls one at a time, so events subscribed
    /// on that object apply to all clients and handlers never run concurrently through this
    /// service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = Int32.MaxValue, ConcurrencyMode = ConcurrencyMode.Single)]
    public class EngineServer : IEngineServer
    {
        public const string SERVER_ADDRESS = "SelsaRenLogCore";
        public const int SERVICE_PORT = 65100;

        /// <summary>
        /// A named delegate is needed because Func and Action cannot declare out parameters.
        /// </summary>
        public delegate bool ReadFileDelegate(uint sqlProcessId, short dbId, short fileId, string fileName, ulong offset, uint length, out byte[] buffer, out uint readBytes);

        public event Func<SelsaRenProducts, string, byte[]> OnActivationRead;
        public event Func<SelsaRenProducts, string, string, bool> OnActivationWrite;
        public event Action<uint, short, short, string> OnCloseFile;
        public event Action OnExitEngine;
        public event Func<uint, short, short, string, bool> OnOpenFile;
        public event Action OnPing;
        public event ReadFileDelegate OnReadFile;

        public static NetTcpBinding GetTcpBinding()
        {
            NetTcpBinding tcpBinding = new NetTcpBinding();
            // No transport or message security is applied; the client uses this same binding, so
            // both ends keep this setting in step.
            tcpBinding.Security.Mode = SecurityMode.None;
            tcpBinding.MaxConnections = 50;
            // Messages and buffers are limited to 10 * 1024 * 1024 = 10,485,760 bytes, which caps
            // each reply, so a ReadFile buffer must fit within it.
            tcpBinding.MaxReceivedMessageSize = 10 * 1024 * 1024;
            tcpBinding.MaxBufferSize = 10 * 1024 * 1024;
            tcpBinding.MaxBufferPoolSize = 10 * 1024 * 1024L;
            // The one-minute value assigned further down replaces this one.
            tcpBinding.ReceiveTimeout = TimeSpan.MaxValue;
            tcpBinding.CloseTimeout = new TimeSpan(0, 1, 0);
            tcpBinding.OpenTimeout = new TimeSpan(0, 1, 0);
            tcpBinding.ReceiveTimeout = new TimeSpan(0, 1, 0);
            tcpBinding.SendTimeout = new TimeSpan(0, 1, 0);
            tcpBinding.TransferMode = TransferMode.Buffered;
            tcpBinding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
            tcpBinding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            tcpBinding.ReaderQuotas.MaxNameTableCharCount = Int32.MaxValue;
            tcpBinding.ReaderQuotas.MaxDepth = Int32.MaxValue;
            tcpBinding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;

            return tcpBinding;
        }

        public static string GetUri(string machineAddress)
        {
            return string.Format("net.tcp://{0}:{1}/{2}", machineAddress, SERVICE_PORT, SERVER_ADDRESS);
        }

        public byte[] ActivationRead(SelsaRenProducts productId, string instanceName)
        {
            try
            {
                // With several subscribers, the value returned is the last handler's.
                if (OnActivationRead != null)
                    return OnActivationRead(productId, instanceName);
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }
            return null;
        }

        public bool ActivationWrite(SelsaRenProducts productId, string instanceName, string data)
        {
            try
            {
                if (OnActivationWrite != null)
                    return OnActivationWrite(productId, instanceName, data);
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }
            return false;
        }

        public void CloseFile(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            try
            {
                if (OnCloseFile != null)
                    OnCloseFile(sqlProcessId, dbId, fileId, fileName);
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }
        }

        public void ExitEngine()
        {
            if (OnExitEngine != null)
                OnExitEngine();
        }

        public bool OpenFile(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            try
            {
                if (OnOpenFile != null)
                    return OnOpenFile(sqlProcessId, dbId, fileId, fileName);
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }
            return false;
        }

        public void Ping()
        {
            if (OnPing != null)
                OnPing();
        }

        public bool ReadFile(uint sqlProcessId, short dbId, short fileId, string fileName, ulong offset, uint length, out byte[] buffer, out uint readBytes)
        {
            // Set first so the out parameters hold null and 0 when there is no subscriber or the
            // handler throws before assigning them.
            buffer = null;
            readBytes = 0;
            try
            {
                if (OnReadFile != null)
                    return OnReadFile(sqlProcessId, dbId, fileId, fileName, offset, length, out buffer, out readBytes);
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }
            return false;
        }

        public string ServiceVersion()
        {
            // Uses the entry assembly, the hosting executable, whose Major.Minor.Build the client
            // compares with its own in UpdateNeeded.
            var version = Assembly.GetEntryAssembly().GetName().Version;
            return string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
        }
    }
}
