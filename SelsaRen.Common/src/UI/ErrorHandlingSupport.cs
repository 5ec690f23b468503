using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.UI
{
    /// <summary>What happens on an unexpected failure: a crash report in the log folder and a message.</summary>
    public static class ErrorHandlingSupport
    {
        /// <summary>Writes the report, logs it and, when asked, tells the user where the report is.</summary>
        /// <returns>The report's path, or null when it could not be written.</returns>
        public static string HandleCrash(IWin32Window owner, Exception ex, bool showMessage, string details)
        {
            Logger.Exception(ex);
            string path = null;
            try
            {
                string folder = string.IsNullOrEmpty(Logger.LogFolder) ? Path.GetTempPath() : Logger.LogFolder;
                Directory.CreateDirectory(folder);
                path = Path.Combine(folder, "crash_" + DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + ".txt");
                File.WriteAllText(path, string.Format(CultureInfo.InvariantCulture, "{0} crashed on {1}{2}{3}{2}{4}",
                    ProductSettings.ProductDisplayName, DateTime.Now, Environment.NewLine, details, ex));
            }
            catch (Exception writeError)
            {
                Logger.Exception(writeError);
                path = null;
            }

            if (showMessage)
            {
                string text = "An unexpected error has occurred: " + ex.Message +
                    (path == null ? string.Empty : Environment.NewLine + Environment.NewLine + "Details were written to " + path);
                if (owner == null)
                    MessageBox.Show(text, ProductSettings.ProductDisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    MessageBox.Show(owner, text, ProductSettings.ProductDisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return path;
        }
    }
}
