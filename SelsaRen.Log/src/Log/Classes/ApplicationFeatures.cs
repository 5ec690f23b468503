/*
 * Switches the application between two product variants using one private flag, m_isRecover. Each
 * Has… property returns either the flag or its negation. Extraction and recovery follow the flag,
 * while the CLI, export, projects, filters and row history follow its negation. HelpUrl,
 * ProductLogo and ProductIconWhite use the same flag to pick one of two resources, and
 * CreateActivationManager uses it to pick the matching activation manager. ProductNameAndVersion
 * builds its text once from ProductInfo, and RebrandActivationAndHost and SetTheme push the
 * product name and the application options into shared settings.
 */
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls.Activation;
using SelsaRen.Common.Misc;
using SelsaRen.Engine;
using SelsaRen.Engine.Communication;
using SelsaRen.Log.Properties;
using SelsaRen.Ssc.Installer;
using System.Drawing;
namespace SelsaRen.Log.Classes
{
	/// <summary>
	/// Features that distinguish SelsaRen Log from SelsaRen Recover
	/// </summary>
	internal static class ApplicationFeatures
	{
		public const string PRODUCT = "Log";
		public const string PRODUCT_PAGE = "https://www.vendor.example/sql_tools_log.aspx";

		static ApplicationFeatures()
		{}

		/// <summary>
		/// When true the Recover variant is active; as a static bool it starts out false, which
		/// leaves the Log-side features enabled.
		/// </summary>
		static bool m_isRecover;

		#region Constants

		/// <summary>
		/// Application data folder name
		/// </summary>
		public const string APPDATA_FOLDER = "SelsaRen\\EvnoRo";

		/// <summary>
		/// Application mutex
		/// </summary>
		public const string APPLICATION_MUTEX = "EvnoRo";

		/// <summary>
		/// Company name
		/// </summary>
		public const string COMPANY_NAME = "SelsaRen";

		/// <summary>
		/// Export output location
		/// </summary>
		public const string DEFAULT_EXPORT_OUTPUT = "SelsaRen\\SelsaRen Log";

		public const string FILENAME = "EvnoRo";

		/// <summary>
		/// Product name
		/// </summary>
		public const string PRODUCT_NAME = "SelsaRen Log";

		#endregion

		#region Properties

		static string s_productNameAndVersion;

		public static string ProductNameAndVersion
		{
			get
			{
				// Built on first read and then cached; the joined text always contains the
				// separating space, so it is never empty and this branch runs only once.
				if (string.IsNullOrEmpty(s_productNameAndVersion))
					s_productNameAndVersion = ProductInfo.Instance.ProductName + " " + ProductInfo.Instance.FormatVersion;
				return s_productNameAndVersion;
			}
		}

		public static bool HasBeforeAfter
		{
			get { return !m_isRecover; }
		}

		public static bool HasCli
		{
			get { return !m_isRecover; }
		}

		public static bool HasContiniousAuditing
		{
			get { return !m_isRecover; }
		}

		public static bool HasExport
		{
			get { return !m_isRecover; }
		}

		public static bool HasExtract
		{
			get { return m_isRecover; }
		}

		public static bool HasForensicColumns
		{
			get { return !m_isRecover; }
		}

		public static bool HasGridFilterSave
		{
			get { return !m_isRecover; }
		}

		public static bool HasProject
		{
			get { return !m_isRecover; }
		}

		public static bool HasRecovery
		{
			get { return m_isRecover; }
		}

		public static bool HasRowHistory
		{
			get { return !m_isRecover; }
		}

		public static bool HasSpidFilter
		{
			get { return !m_isRecover; }
		}

		public static bool HasTransactionFilter
		{
			get { return !m_isRecover; }
		}

		public static bool HasTransactionInformation
		{
			get { return !m_isRecover; }
		}

		public static string HelpUrl
		{
			get
			{
				return m_isRecover ? "https://knowledgebase.vendor.example/recover-knowledgebase-table-contents/" : "https://knowledgebase.vendor.example/log-knowledgebase-table-contents/";
			}
		}

		public static bool IsRecover
		{
			get { return m_isRecover; }
		}

		public static Image ProductLogo
		{
			get
			{
				// The icon key is chosen on each read, and IconManager turns it into an Image.
				var icon = m_isRecover ? Icons.ApplicationRecoverBlue : Icons.ApplicationLogBlue;
				return IconManager.Instance.GetImage(icon);
			}
		}

		public static Icon ProductIconWhite
		{
			get
			{
				return m_isRecover ? Resources.SelsaRen_Recover_White : Resources.SelsaRen_Log_White;
			}
		}

		public static bool ShowRecentProjects
		{
			get { return !m_isRecover; }
		}

		#endregion

		#region Methods

		public static EngineActivationManager CreateActivationManager(Database database)
		{
			// A null database sends null on to the SqlServerName overload; otherwise the instance
			// name and NetBIOS name are combined into one SqlServerName.
			return CreateActivationManager(database == null ? null : new SqlServerName(database.ServerInstanceName, database.ServerNetBiosName));
		}

		public static EngineActivationManager CreateActivationManager(SqlServerName fullServerName)
		{
            // Recover builds get the Recover activation manager; every other case falls through to
            // the Log one.
            if (IsRecover)
                return EngineActivationManager.CreateRecoverActivationManager(fullServerName);
            return EngineActivationManager.CreateLogActivationManager(fullServerName);
		}

        public static void RebrandActivationAndHost()
        {
            // Sets the shared display name to PRODUCT_NAME whatever the variant flag holds.
            ProductSettings.ProductDisplayName = PRODUCT_NAME;
        }

        public static void SetTheme()
        {
            Theming.ApplyThemes(ApplicationOptions.Instance);
        }

        #endregion
    }
}
