// Stand-in for the licence library (SelsaRen.Activation). It always refuses: no code, key or date
// activates a product, so every instance stays in the unactivated trial and the program's own
// evaluation limits apply.
using System;
using System.Collections.Generic;

namespace SelsaRen.Activation
{
    /// <summary>Products, by the ids that the engine agent routes on.</summary>
    public enum SelsaRenProducts : long
    {
        SelsaRenLog = 1832362016L,
        Undelete = 501832362016L,
        SelsaRenRecover = 3001006812016L
    }

    public enum ActivationState
    {
        UnderEvaluation,
        Demo,
        Activated,
        ActivatedTrial,
        TrialExpired,
        FinalTrial,
        PermanentLicense,
        TrialLicense,
        InvalidTrialKey
    }

    /// <summary>What a manager knows of one product on one instance; crosses the agent by BinaryFormatter.</summary>
    [Serializable]
    public class ActivationInfo
    {
        public SelsaRenProducts Product;
        public string InstanceName;
        public ActivationState State = ActivationState.UnderEvaluation;
        public bool ActivationCodeIsValid;
        public int TrialDaysLeft = ActivationManager.TRIAL_DAYS;
    }

    public class ActivationManager
    {
        public const int TRIAL_DAYS = 14;

        private ActivationInfo m_info;

        public ActivationManager(SelsaRenProducts product, bool perInstance, string instanceName)
        {
            Product = product;
            ServerName = instanceName;
            Refresh();
        }

        public SelsaRenProducts Product { get; }
        public string ServerName { get; }
        public ActivationState State => m_info?.State ?? ActivationState.UnderEvaluation;
        public bool ActivationCodeIsValid => m_info?.ActivationCodeIsValid ?? false;
        public int TrialDaysLeft => m_info?.TrialDaysLeft ?? TRIAL_DAYS;
        public bool IsRunnable => State != ActivationState.TrialExpired;
        public string RegistrationInformation => "Unregistered (evaluation)";
        public string ProductKey => string.Empty;
        public DateTime KeyExpirationDate => DateTime.MinValue;
        public string HardwareId => Environment.MachineName;

        /// <summary>The licence server cannot be reached here: every instance is in its trial.</summary>
        public virtual ActivationInfo GetActivationInfo()
        {
            return new ActivationInfo { Product = Product, InstanceName = ServerName };
        }

        /// <summary>Any activation data is refused; the state stays as it was.</summary>
        public virtual void WriteActivationInformation(string activationData)
        {
        }

        public void Refresh()
        {
            m_info = GetActivationInfo();
        }
    }

    public class Log2016ActivationManager : ActivationManager
    {
        private static readonly Dictionary<string, Log2016ActivationManager> s_instances = new Dictionary<string, Log2016ActivationManager>();

        private Log2016ActivationManager(string instanceName) : base(SelsaRenProducts.SelsaRenLog, true, instanceName) { }

        public static Log2016ActivationManager Instance(string instanceName)
        {
            lock (s_instances)
            {
                if (!s_instances.TryGetValue(instanceName ?? "", out var manager))
                    s_instances[instanceName ?? ""] = manager = new Log2016ActivationManager(instanceName);
                return manager;
            }
        }
    }

    public class EVisieLog2016ActivationManager : ActivationManager
    {
        private static readonly Dictionary<string, EVisieLog2016ActivationManager> s_instances = new Dictionary<string, EVisieLog2016ActivationManager>();

        private EVisieLog2016ActivationManager(string instanceName) : base(SelsaRenProducts.Undelete, true, instanceName) { }

        public static EVisieLog2016ActivationManager Instance(string instanceName)
        {
            lock (s_instances)
            {
                if (!s_instances.TryGetValue(instanceName ?? "", out var manager))
                    s_instances[instanceName ?? ""] = manager = new EVisieLog2016ActivationManager(instanceName);
                return manager;
            }
        }
    }

    public class Recover2016ActivationManager : ActivationManager
    {
        private static readonly Dictionary<string, Recover2016ActivationManager> s_instances = new Dictionary<string, Recover2016ActivationManager>();

        private Recover2016ActivationManager(string instanceName) : base(SelsaRenProducts.SelsaRenRecover, true, instanceName) { }

        public static Recover2016ActivationManager Instance(string instanceName)
        {
            lock (s_instances)
            {
                if (!s_instances.TryGetValue(instanceName ?? "", out var manager))
                    s_instances[instanceName ?? ""] = manager = new Recover2016ActivationManager(instanceName);
                return manager;
            }
        }
    }
}
