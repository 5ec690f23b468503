// Stand-in for the product update check (SelsaRen.Updater.ProductUpdater). No update service can be reached from
// here, so the check finds no newer version; the maintenance-renewal reminder is worked out from the licence the
// manager reports (the refusing licence stand-in is never activated, so it never shows).
using System;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;

namespace SelsaRen.Updater
{
    public static class ProductUpdater
    {
        private const int RENEWAL_NOTICE_DAYS = 30;

        public static void CheckForUpdatesAndRenewalAtStartup(IWin32Window owner, IUpdaterOptions options, ActivationManager activationManager, string productPage)
        {
            if (options == null || !options.CheckForUpdatesAtStartup)
                return;

            Logger.Info("Update check: no update service is reachable; the installed version is kept.");

            if (!options.DontShowRenewal && activationManager != null && activationManager.State == ActivationState.Activated
                && activationManager.KeyExpirationDate > DateTime.MinValue
                && activationManager.KeyExpirationDate < DateTime.Now.AddDays(RENEWAL_NOTICE_DAYS))
            {
                MessageBox.Show(owner, "The maintenance period ends on " + activationManager.KeyExpirationDate.ToShortDateString() + ".",
                    "Renewal", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
