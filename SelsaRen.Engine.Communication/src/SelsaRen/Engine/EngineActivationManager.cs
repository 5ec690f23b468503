/*
 * Reads and writes product activation data either locally, through the ActivationManager base, or,
 * for a SQL Server on another machine, through EngineController calls to the engine service on
 * that machine. The static factories fix the product and wrap the server name, and every write
 * path ends with Refresh.
 */
#region

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using SelsaRen.Activation;
using SelsaRen.Engine.Communication;

#endregion

namespace SelsaRen.Engine
{
    // ReSharper disable once UnusedMember.Global
    public class EngineActivationManager : ActivationManager
    {
        #region member variables

        private readonly SelsaRenProducts m_productId;
        private readonly SqlServerName m_sqlServerName;

        #endregion

        /// <summary>
        /// A null server name passes a null instance name to the base and later selects the local
        /// path.
        /// </summary>
        protected EngineActivationManager(SelsaRenProducts product, SqlServerName sqlServerName) : base(product, true, sqlServerName?.InstanceName)
        {
            m_productId = product;
            m_sqlServerName = sqlServerName;
            Refresh();
        }

        public new static EngineActivationManager CreateEngineActivationManager(SelsaRenProducts product, string fullServerName, string netBiosName)
        {
            return new EngineActivationManager(product, new SqlServerName(fullServerName, netBiosName));
        }

        public static EngineActivationManager CreateLogActivationManager(SqlServerName fullServerName)
        {
            return new EngineActivationManager(SelsaRenProducts.SelsaRenLog, fullServerName);
        }

        public static EngineActivationManager CreateZaltanexLogActivationManager(SqlServerName fullServerName)
        {
            return new EngineActivationManager(SelsaRenProducts.Undelete, fullServerName);
        }

        public static EngineActivationManager CreateRecoverActivationManager(SqlServerName fullServerName)
        {
            return new EngineActivationManager(SelsaRenProducts.SelsaRenRecover, fullServerName);
        }

        public override ActivationInfo GetActivationInfo()
        {
            // No server, or a server on this machine, uses the base implementation; otherwise the
            // NetBIOS address picks the remote host.
            if (m_sqlServerName == null || m_sqlServerName.IsLocalServer)
                return base.GetActivationInfo();

            var controller = new EngineController(m_sqlServerName.MachineNetBiosAddress);
            byte[] data = controller.ActivationRead(m_productId, m_sqlServerName.InstanceName);
            // EngineController.ActivationRead returns null after any logged failure, so a remote
            // error shows up here as no activation info.
            if (data == null)
                return null;

            // The bytes must be a BinaryFormatter serialization of ActivationInfo; any other
            // payload throws here.
            var formatter = new BinaryFormatter();
            var stream = new MemoryStream(data);
            return (ActivationInfo)formatter.Deserialize(stream);
        }

        public override void WriteActivationInformation(string activationData)
        {
            if (m_sqlServerName == null || m_sqlServerName.IsLocalServer)
            {
                base.WriteActivationInformation(activationData);
                Refresh();
                return;
            }

            var controller = new EngineController(m_sqlServerName.MachineNetBiosAddress);
            // The boolean result is not checked; Refresh runs whether or not the remote write
            // succeeded.
            controller.ActivationWrite(m_productId, m_sqlServerName.InstanceName, activationData);
            Refresh();
        }
    }
}
