using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.UI;
using SelsaRen.Engine;
using SelsaRen.Engine.Communication;
using SelsaRen.Log.Gui.Forms;
using SelsaRen.Ssc.Installer;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Log.Gui.Classes
{
    /// <summary>
    /// Class is reserved for settings product variables
    /// </summary>
    internal static class Rebranding
    {
        /// <summary>
        /// Company is full named with legal suffix
        /// </summary>
        public const string FULL_COMPANY_NAME = "SelsaRen LLC";
        /// <summary>
        /// Company without legal suffix "LLC"
        /// </summary>
        public const string COMPANY_NAME = "SelsaRen";
        /// <summary>
        /// Product copyright
        /// </summary>
        public const string COPYRIGHT = "Copyright © 1999-2016 SelsaRen LLC";
        /// <summary>
        /// Default output location
        /// </summary>
        public const string DEFAULT_OUTPUT = "SelsaRen\\EvnoRo";
        /// <summary>
        /// Name of product which is used everywhere: startup, title etc.
        /// </summary>
        public const string PRODUCT_NAME = "SelsaRen Log";
        /// <summary>
        /// Product file name without extension
        /// </summary>
        public const string FILENAME = "EvnoRo";
        /// <summary>
        /// SSC installer
        /// </summary>
        public const string SSC_INSTALLER_FILENAME = "SelsaRenServerSideComponents.exe";

        /// <summary>
        /// Product online contact page
        /// </summary>
        public const string CONTACT_US = "http://www.vendor.example/comp_contact.aspx";
        /// <summary>
        /// Product home html page
        /// </summary>
        public const string PRODUCT_PAGE = "http://www.vendor.example/sql_tools_log.aspx";
        /// <summary>
        /// Product support html page
        /// </summary>
        public const string SUPPORT_CENTER = "http://www.vendor.example/support/";
        /// <summary>
        /// Email for bug reports
        /// </summary>
        public const string SEND_LOGS_EMAIL = "bugs@vendor.example";
        /// <summary>
        /// Email for request activation code
        /// </summary>
        public const string SERVICE_EMAIL = "service@vendor.example";
        /// <summary>
        /// End User License Aggrement
        /// </summary>
        public const string EULA_LINK = "http://www.vendor.example/zips/license.rtf";

        /// <summary>
        /// Application mutex name
        /// </summary>
        public const string APPLICATION_MUTEX = "EvnoRo2016";

        /// <summary>
        /// Whether skin chooser is enabled
        /// </summary>
        public static bool SkinChooserEnabled
        {
            get
            {
                // This is fixed at true, and callers read it through the property.
                return true;
            }
        }

        /// <summary>
        /// Determs if online support center should be visible.
        /// </summary>
        public static bool SupportCenterVisible
        {
            get
            {
                // This is fixed at true, so the support center is always shown wherever this is
                // checked.
                return true;
            }
        }

        /// <summary>
        /// Product help html url 
        /// </summary>
        public static string HelpUrl
        {
            get
            {
                // Unlike the other links, this one is a property literal rather than a constant.
                return "http://knowledgebase.vendor.example/category/log/";
            }
        }

        /// <summary>
        /// Creates and returns an instance of registration manager
        /// </summary>
        /// <param name="fullServerName">Full name of server which should be checked in manager</param>
        /// <returns>A new instance of registration manager</returns>
        public static EngineActivationManager CreateActivationManager(SqlServerName fullServerName)
        {
            // A new manager is created on every call, and it is bound to the given server.
            return EngineActivationManager.CreateLogActivationManager(fullServerName);
        }

        /// <summary>
        /// Sets the theme by option
        /// </summary>
        public static void SetTheme()
        {
            // Themes come from whatever RootOptions holds at call time, so this must run after the
            // options are loaded.
            Theming.ApplyThemes(LogCommon.RootOptions);
        }

        /// <summary>
        /// Sets product state for customize installer dialog
        /// </summary>
        public static void RebrandActivationAndHost()
        {
            // Both settings are process-wide statics. The display name is set before the host
            // installer settings are applied.
            ProductSettings.ProductDisplayName = PRODUCT_NAME;
            HostInstaller.SetRebranding(false);
        }

        /// <summary>
        /// Shows old version warning
        /// </summary>
        /// <param name="owner">Owner window</param>
        public static void ShowOldVersionWarning(IWin32Window owner)
        {
            // This only delegates to the warning form, with the given owner as its parent.
            OldVersionForm.ShowWarning(owner);
        }
    }
}
