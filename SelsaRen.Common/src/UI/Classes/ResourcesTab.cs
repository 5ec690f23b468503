/*
 * Builds a ribbon page with three groups of buttons and wires each button to its action. The help
 * and product buttons open their URLs. Collect logs runs a LogFilesCollector behind a progress
 * window and reports where the zip went. Activate and About only raise events. Each call to
 * GenerateResourcesTab adds another page and another set of items to the ribbon.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Classes.LogFilesCollector;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI.Classes
{
    /// <summary>
    /// Adds the Resources page to a main window's ribbon: help, product page, log collection for
    /// support, activation and about. The owner handles Activate and About. The update options
    /// it is given are not used: the page offers no update check of its own.
    /// </summary>
    public class ResourcesTab
    {
        readonly RibbonControl m_ribbon;
        readonly Form m_owner;
        readonly string m_helpUrl;
        readonly string m_productUrl;

        public ResourcesTab(RibbonControl ribbon, Form owner, string helpUrl, string productUrl, IUpdaterOptions options)
        {
            m_ribbon = ribbon;
            m_owner = owner;
            m_helpUrl = helpUrl;
            m_productUrl = productUrl;
        }

        /// <summary>
        /// Raised from the button click; with no handler attached the click does nothing.
        /// </summary>
        public event Action AboutClicked;
        public event Action ActivateClicked;

        /// <summary>Asked before logs are collected; gives the collector of additional logs, or null to cancel.</summary>
        public event Func<CollectAdditionalLogs> OnCollectAdditionalLogs;

        /// <summary>Builds the page; <paramref name="select"/> makes it the shown page.</summary>
        public void GenerateResourcesTab(bool select)
        {
            var page = new RibbonPage("Resources");
            page.Groups.Add(Group("Help",
                Button("Help", Icons.Question, () => OpenUrl(m_helpUrl)),
                Button("Product page", Icons.World_, () => OpenUrl(m_productUrl))));
            page.Groups.Add(Group("Support",
                Button("Collect logs", Icons.NoteDocument, CollectLogs)));
            page.Groups.Add(Group("Licence",
                Button("Activate", Icons.Certificate, () => ActivateClicked?.Invoke()),
                Button("About", Icons.About, () => AboutClicked?.Invoke())));
            m_ribbon.Pages.Add(page);
            if (select)
                m_ribbon.SelectedPage = page;
        }

        /// <summary>
        /// Items are linked in the order given, which is the order the buttons appear in the group.
        /// </summary>
        RibbonPageGroup Group(string text, params BarItem[] items)
        {
            var group = new RibbonPageGroup { Text = text };
            foreach (BarItem item in items)
                group.ItemLinks.Add(item);
            return group;
        }

        BarItem Button(string caption, Icons icon, Action action)
        {
            var item = new BarButtonItem { Caption = caption };
            item.ImageOptions.Image = icon.Large();
            // The handler just runs the action, so the lambdas given for the URLs read the fields
            // at click time.
            item.ItemClick += (s, e) => action();
            // The item is registered in the ribbon's own Items collection as well as linked into
            // its group.
            m_ribbon.Items.Add(item);
            return item;
        }

        void OpenUrl(string url)
        {
            try
            {
                // The URL is handed to the shell to open with the system's handler; any exception
                // is logged and shown as a warning instead of escaping the click.
                Process.Start(url);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                MetroMessage.Warning(m_owner, "Could not open " + url + ": " + ex.Message);
            }
        }

        void CollectLogs()
        {
            CollectAdditionalLogs additional = null;
            // With no handler, no additional logs are collected; with several handlers, the last
            // one's result counts, and null stops the collection before the save dialog.
            if (OnCollectAdditionalLogs != null)
            {
                additional = OnCollectAdditionalLogs();
                if (additional == null)
                    return;
            }

            // Suggests "Logs_" plus the local time as yyyyMMdd_HHmmss, in the desktop folder; a
            // cancelled dialog gives null or empty and ends here.
            string zipFileName = DialogHelper.ShowSaveFileDialog(m_owner, "Save logs", "Zip files (*.zip)|*.zip",
                "Logs_" + DateTime.Now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture) + ".zip",
                Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            if (string.IsNullOrEmpty(zipFileName))
                return;

            var collector = new LogFilesCollector.LogFilesCollector(Logger.LogFolder, additional, zipFileName);
            // The message is shown only for DialogResult.OK, and its count is FileCount, which
            // leaves out skipped files.
            if (ProgressForm.ShowProgress(m_owner, collector) == DialogResult.OK)
                MetroMessage.Info(m_owner, string.Format(CultureInfo.CurrentCulture, "{0} log files were saved to {1}. Please send this file to support.",
                    collector.FileCount, zipFileName));
        }
    }
}
