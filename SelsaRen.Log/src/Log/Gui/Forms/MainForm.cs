/*
 * Runs the main ribbon window of a log auditing tool. It creates, opens, edits and saves log
 * projects, and puts a result control into the central panel based on the project's outputs. After
 * the connection wizard, ProcessCurrentLogProject rebuilds the project's database connection,
 * recomputes m_formState, rebuilds the hosted control in UpdateUIFromProject and starts
 * processing. m_formState, CurrentLogProject and m_operationInProgress are the shared state that
 * every Update method reads to decide which ribbon groups, buttons and status-bar items are shown
 * or enabled. Most ribbon buttons forward to the grid control in m_usrProject, and that grid
 * raises events that call back into the form. A support path zips client and server logs and
 * either mails them or opens the log folder.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Mail;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using SelsaRen.Log.Auditing;
using SelsaRen.Log.Exports;
using SelsaRen.Engine.Communication;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Controls.Main;
using SelsaRen.Log.Gui.Controls.Project;
using SelsaRen.Log.Core;
using SelsaRen.Log.Gui.Properties;
using DevExpress.XtraBars;
using FilterOperation = SelsaRen.Log.Core.Filter.FilterOperation;
using DbInfo = SelsaRen.Common.DdlAuditing.DbInfo;
using DdlObject = SelsaRen.Common.DdlAuditing.DdlObject;

namespace SelsaRen.Log.Gui.Forms
{
    /// <summary>
    /// Ribbon window that owns at most one hosted result control at a time, either a ProcessToGrid
    /// or a ProcessToFile, and keeps the ribbon in step with it.
    /// </summary>
    public class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Skin painter for main form
        /// </summary>
        public class MainRibbonFormPainter : DevExpress.Skins.XtraForm.RibbonFormPainter
        {
            /// <summary>
            /// Passes the form and look-and-feel straight to the base painter; only the icon lookup
            /// is changed.
            /// </summary>
            public MainRibbonFormPainter(DevExpress.XtraBars.Ribbon.RibbonForm f, DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel) 
                : base(f, lookAndFeel)
            {
            }

            /// <summary>
            /// Returning null removes the icon from the skinned title bar; the form's own Icon
            /// property, set during component setup, is left as it is.
            /// </summary>
            protected override Icon GetIcon()
            {
                return null;
            }
        }

        /// <summary>
        /// States of the main form
        /// </summary>
        private enum MainFormState
        {
            /// <summary>
            /// Starting state. It is also used whenever the project is null or has no outputs, and
            /// it hides everything except the project basics.
            /// </summary>
            NotCompletedConnectionWizard = 0,
            /// <summary>
            /// The project has outputs and OutputsToGrid is true, so m_usrProject hosts the result
            /// grid.
            /// </summary>
            ShowingGridView = 1,
            /// <summary>
            /// Set only in ProcessCurrentLogProject, when the grid's Process call returns false;
            /// the grid control is then removed and its commands are hidden.
            /// </summary>
            AuditAborted = 2,
            /// <summary>
            /// The project has outputs that do not go to the grid, so m_usrProcessToFile hosts the
            /// file-processing view.
            /// </summary>
            ShowingCliExport = 3
        }

        /// <summary>
        /// Drives UpdateCommandsVisibility, UpdateStatusBar, UpdateStatusBarDatabase, btnSummary
        /// and UpdateUIFromProject. Change it only through UpdateMainFormState or the abort path,
        /// and rebuild the UI right after.
        /// </summary>
        private MainFormState m_formState = MainFormState.NotCompletedConnectionWizard;        

        /// <summary>
        /// Process to data grid 
        /// </summary>
        private ProcessToGrid m_usrProject = null;

        /// <summary>
        /// Process to file control
        /// </summary>
        private ProcessToFile m_usrProcessToFile = null;

        /// <summary>
        /// Shows if the operation is in progress
        /// </summary>
        private bool m_operationInProgress = false;

        /// <summary>
        /// Popup menu with recently opened projects
        /// </summary>
        private PopupMenu m_popupOpen = null;

        #region Properties

        /// <summary>
        /// Sets and gets current log project
        /// </summary>
        public LogProject CurrentLogProject { get; set; }

        /// <summary>
        /// Gets and sets name of project file that should be opened on load
        /// </summary>
        public string ProjectToOpenOnStartFileName { get; set; }

        /// <summary>
        /// Sets or gets will application or project be opened in elevated mode
        /// </summary>
        public bool UacElevated { get; set; }
        #endregion

        /// <summary>
        /// The controls must exist before ApplyUILanguage overwrites their captions. Because
        /// m_formState starts as NotCompletedConnectionWizard, the final UpdateCommandsVisibility
        /// call hides actions, results, the View page and project-specific buttons until a project
        /// is loaded.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // The support-center button is shown or hidden once, at construction, from the
            // rebranding setting; nothing later in this form changes its visibility.
            btnSupportCenter.Visibility = Classes.Rebranding.SupportCenterVisible
                ? BarItemVisibility.Always
                : BarItemVisibility.Never;

            // Replaces the English design-time captions with localized GuiStrings values.
            ApplyUILanguage();
            UpdateCommandsVisibility();
        }

        /// <summary>
        /// Overridden so the form border is drawn by MainRibbonFormPainter, which suppresses the
        /// title-bar icon.
        /// </summary>
        protected override DevExpress.Skins.XtraForm.FormPainter CreateFormBorderPainter()
        {
            return new MainRibbonFormPainter(this, DevExpress.LookAndFeel.UserLookAndFeel.Default);
        }

        /// <summary>
        /// Applies new main form ui language
        /// </summary>
        private void ApplyUILanguage()
        {
            // Home ribbon page
            rpHome.Text = GuiStrings.Home;
            // Each group caption is set from GuiStrings, and each button gets a caption plus a
            // one-line super tooltip through SetButtonTooltip.
            rpgProject.Text = GuiStrings.Projects;
            SetButtonTooltip(btnNewProject, GuiStrings.New, GuiStrings.TooltipNewProject);
            SetButtonTooltip(btnOpenProject, GuiStrings.Open, GuiStrings.TooltipOpenProject);
            SetButtonTooltip(btnProjectSettings, GuiStrings.ProjectSettings, GuiStrings.TooltipEditProject);
            SetButtonTooltip(btnSaveProject, GuiStrings.SaveMain, GuiStrings.TooltipSave);
            SetButtonTooltip(btnRefreshProject, GuiStrings.Refresh, GuiStrings.TooltipRefresh);

            rpgActions.Text = GuiStrings.Actions;
            SetButtonTooltip(btnUndo, GuiStrings.Undo, GuiStrings.CreateUndoScriptMain);
            SetButtonTooltip(btnRedo, GuiStrings.Redo, GuiStrings.CreateRedoScriptMain);
            SetButtonTooltip(btnBeforeAfter, GuiStrings.BeforeAfter, GuiStrings.CreateBeforeAfterReport);
            // The Before-After and Export sub-items reuse the same string for caption and tooltip,
            // so their tooltip repeats the caption.
            SetButtonTooltip(btnBeforeAfterXML, GuiStrings.ExportToXML, GuiStrings.ExportToXML);
            SetButtonTooltip(btnBeforeAfterHTML, GuiStrings.ExportToHtml, GuiStrings.ExportToHtml);
            SetButtonTooltip(btnBeforeAfterSQLBulk, GuiStrings.ExportToSqlBulk, GuiStrings.ExportToSqlBulk);
            SetButtonTooltip(btnBeforeAfterSQLScript, GuiStrings.ExportToSQLScript, GuiStrings.ExportToSQLScript);
            SetButtonTooltip(btnBeforeAfterDatabase, GuiStrings.Database, GuiStrings.Database);
            SetButtonTooltip(btnExport, GuiStrings.Export, GuiStrings.ExportResultsToFileDescription);
            SetButtonTooltip(btnExportCSV, GuiStrings.ExportToCSV, GuiStrings.ExportToCSV);
            SetButtonTooltip(btnExportXML, GuiStrings.ExportToXML, GuiStrings.ExportToXML);
            SetButtonTooltip(btnExportHTML, GuiStrings.ExportToHtml, GuiStrings.ExportToHtml);
            SetButtonTooltip(btnExportSQLBulk, GuiStrings.ExportToSqlBulk, GuiStrings.ExportToSqlBulk);
            SetButtonTooltip(btnExportSQLScript, GuiStrings.ExportToSQLScript, GuiStrings.ExportToSQLScript);
            SetButtonTooltip(btnExportDatabase, GuiStrings.Database, GuiStrings.Database);

            rpgResults.Text = GuiStrings.Results;
            SetButtonTooltip(btnFind, GuiStrings.FindCaption, GuiStrings.ToggleFindPanel);
            SetButtonTooltip(btnCopyToClipboard, GuiStrings.Copy, GuiStrings.CopyRowToClipboardMain);
            SetButtonTooltip(btnSelectAllOperationsInTransaction, GuiStrings.SelectTransaction, GuiStrings.SelectAllOperationsInTransaction);
            SetButtonTooltip(btnAutoSizeColumns, GuiStrings.AutoSizeColumns, GuiStrings.SelectAutoSizeColumns);

            rpgTools.Text = GuiStrings.Tools;
            SetButtonTooltip(btnSelectColumns, GuiStrings.FieldChooser, GuiStrings.FieldChooserTooltip);
            SetButtonTooltip(btnOldTableIDMappings, GuiStrings.OldTableIdMapping, GuiStrings.OldTableIdMappingsTooltip);
            SetButtonTooltip(btnApplicationOptions, GuiStrings.Options, GuiStrings.TooltipOptions);

            // View ribbon page
            rpView.Text = GuiStrings.View;
            rpgShowPanels.Text = GuiStrings.ShowPanels;

            // Resources ribbon page
            rpResources.Text = GuiStrings.Resources;

            // Support group
            rpgSupport.Text = GuiStrings.Support;
            SetButtonTooltip(btnHelp, GuiStrings.Help, GuiStrings.HelpTooltip);
            SetButtonTooltip(btnSupportCenter, GuiStrings.SupportCenter, GuiStrings.SupportCenterTooltip);
            SetButtonTooltip(btnSendLogs, GuiStrings.SendLogs, GuiStrings.SendLogsTooltip);
            SetButtonTooltip(btnProductPage, GuiStrings.ProductPage, GuiStrings.ProductPageTooltip);

            // About group
            rpgAbout.Text = GuiStrings.AboutMain;
            SetButtonTooltip(btnAbout, GuiStrings.AboutMain, GuiStrings.AboutMainTooltip);

            // Purchase and upgrade group
            rpgPurchaseAndUpgrade.Text = GuiStrings.PurchaseUpgrade;
            SetButtonTooltip(btnActivate, GuiStrings.ActivateMain, GuiStrings.ActivateTooltip);
            SetButtonTooltip(btnContactUs, GuiStrings.ContactUs, GuiStrings.ContactUsTooltip);
            SetButtonTooltip(btnGetUpdates, GuiStrings.GetUpdates, GuiStrings.GetUpdatesTooltip);

            // The panel toggle buttons get their tooltips here, not through SetButtonTooltip,
            // because their text depends on each button's Down state.
            UpdateToolTips();
        }

        #region UI Event handlers
        /// <summary>
        /// The About dialog gets the server instance name and an activation manager only when a
        /// project with a database is open; otherwise both stay empty or null.
        /// </summary>
        private void btnAbout_ItemClick(object sender, ItemClickEventArgs e)
        {
            string sql = string.Empty;
            // Stays null if there is no project or if creating it throws; the About form is shown
            // either way.
            SelsaRen.Activation.ActivationManager activationManager = null;
            if (CurrentLogProject != null && CurrentLogProject.ProjectDatabase != null)
            {
                sql = CurrentLogProject.ProjectDatabase.ServerInstanceName;
                try
                {
                    // try to get a new instance of the activation manager
                    activationManager = Classes.Rebranding.CreateActivationManager(new SqlServerName(sql, CurrentLogProject.ProjectDatabase.ServerNetBiosName));
                }
                catch
                {
                    // Any failure to build the activation manager is swallowed so the About box
                    // still opens.
                    activationManager = null;
                }
            }

            // sql is the server instance name, or an empty string when no project database exists.
            SelsaRen.Activation.UI.AboutForm.Show(this, activationManager, null, sql);
        }

        /// <summary>
        /// Shows the activation dialog modally and disposes it afterwards; nothing in the form
        /// changes as a result.
        /// </summary>
        private void btnActivate_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Activate
            using (ServerActivationForm frm = new ServerActivationForm())
                frm.ShowDialog(this);
        }

        /// <summary>
        /// Options may change the recent-files list, so the Open drop-down is rebuilt after the
        /// dialog closes.
        /// </summary>
        private void btnApplicationOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Options
            using (OptionsForm frm = new OptionsForm())
            {
                // The dialog result is not checked; the recent list is refreshed whether the user
                // confirmed or cancelled.
                frm.ShowDialog(this);
                // Rebuilds the Open button's drop-down from the current recent-files option.
                RefreshRecentList();
            }
        }

        /// <summary>
        /// This and the other grid commands below dereference m_usrProject directly. They can run
        /// only while the Actions and Results groups are visible, and those groups are visible only
        /// in the grid state.
        /// </summary>
        private void btnAutoSizeColumns_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Auto size columns
            m_usrProject.MainGrid.OptimizedGrid.AutoResizeGridExColumns();
        }

        /// <summary>
        /// The five Ba* file types go to the grid's Export, which handles file choice and writing;
        /// the form only picks the format.
        /// </summary>
        private void btnBeforeAfterDatabase_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Export to file in a database format
            m_usrProject.MainGrid.Export(FileType.BaDatabase);
        }

        /// <summary>
        /// HTML variant of the before-after export.
        /// </summary>
        private void btnBeforeAfterHTML_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Export to HTML
            m_usrProject.MainGrid.Export(FileType.BaHtml);
        }

        /// <summary>
        /// Bulk variant of the before-after export.
        /// </summary>
        private void btnBeforeAfterSQLBulk_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Export to file in an SQL bulk (binary file) format
            m_usrProject.MainGrid.Export(FileType.BaBulk);
        }

        /// <summary>
        /// SQL-script variant of the before-after export.
        /// </summary>
        private void btnBeforeAfterSQLScript_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Export to file in an SQL script format
            m_usrProject.MainGrid.Export(FileType.BaSql);
        }

        /// <summary>
        /// XML variant of the before-after export.
        /// </summary>
        private void btnBeforeAfterXML_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Export to xml
            m_usrProject.MainGrid.Export(FileType.BaXml);
        }

        /// <summary>
        /// Opens the contact page through the Help system, which starts the default handler for the
        /// address.
        /// </summary>
        private void btnContactUs_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Contact us
            Help.ShowHelp(this, "http://www.vendor.example/comp_contact.aspx");
        }

        /// <summary>
        /// Copies the grid's current selection; what is copied is decided by the grid control.
        /// </summary>
        private void btnCopyToClipboard_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Copy to clipboard
            m_usrProject.MainGrid.CopySelectionToClipboard();
        }

        /// <summary>
        /// Plain result exports use the non-Ba FileType values; otherwise they are the same as the
        /// before-after handlers.
        /// </summary>
        private void btnExportCSV_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Export to CSV
            m_usrProject.MainGrid.Export(FileType.Csv);
        }

        /// <summary>
        /// Database variant of the plain export.
        /// </summary>
        private void btnExportDatabase_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Export to file in a database format
            m_usrProject.MainGrid.Export(FileType.Database);
        }

        /// <summary>
        /// HTML variant of the plain export.
        /// </summary>
        private void btnExportHTML_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Export to HTML
            m_usrProject.MainGrid.Export(FileType.Html);
        }

        /// <summary>
        /// Bulk variant of the plain export.
        /// </summary>
        private void btnExportSQLBulk_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Export to file in an SQL bulk (binary file) format
            m_usrProject.MainGrid.Export(FileType.Bulk);
        }

        /// <summary>
        /// SQL-script variant of the plain export.
        /// </summary>
        private void btnExportSQLScript_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Export to file in an SQL script format
            m_usrProject.MainGrid.Export(FileType.Sql);
        }

        /// <summary>
        /// XML variant of the plain export.
        /// </summary>
        private void btnExportXML_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Export to XML
            m_usrProject.MainGrid.Export(FileType.Xml);
        }

        /// <summary>
        /// Runs on DownChanged, not on click, so both a user click and ToggleFind (raised by the
        /// grid's OnShowFind) show or hide the grid's find panel.
        /// </summary>
        private void btnFind_DownChanged(object sender, ItemClickEventArgs e)
        {
            // Find row
            m_usrProject.ShowFind = btnFind.Down;
        }

        /// <summary>
        /// Closes the current project before the update check, which may prompt the user to save a
        /// dirty project.
        /// </summary>
        private void btnGetUpdates_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Get updates
            CloseProject();
            // The CloseProject result is not checked here; the update check runs even when the
            // user cancels the save prompt.
            SelsaRen.Common.UpdaterService.AutoUpdater.CheckForUpdates(this);
        }

        /// <summary>
        /// Same help target as F1 and the title-bar help button.
        /// </summary>
        private void btnHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Help
            ShowHelpTopic();
        }

        /// <summary>
        /// Closes any open project (with a save prompt) and starts the connection wizard for a new
        /// one.
        /// </summary>
        private void btnNewProject_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Create new project
            CreateNewProject();
        }

        /// <summary>
        /// The mapping dialog needs an open project with a database; without one, the click does
        /// nothing.
        /// </summary>
        private void btnOldTableIDMappings_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Errors from building or showing the dialog are logged and reported, and the main
            // form stays usable.
            try
            {
                // Show old table ID mappings form
                if ((CurrentLogProject != null) && (CurrentLogProject.ProjectDatabase != null))
                {
                    // The dialog works against the current project object itself, not a copy.
                    OldTableIdMapping tableIdMapping = new OldTableIdMapping(CurrentLogProject);
                    // The dialog result is ignored; nothing in the form is refreshed afterwards.
                    tableIdMapping.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged before it is shown, so the detail is kept even if the
                // user dismisses the message.
                SelsaRen.Common.Logging.Logger.Exception(ex);
                SelsaRen.Common.UI.Forms.MetroMessage.Exception(this, ex);
            }
        }

        /// <summary>
        /// Starts the file dialog in the folder used last time and remembers the chosen folder for
        /// next time.
        /// </summary>
        private void btnOpenProject_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Open project
            string file = SelsaRen.Common.UI.DialogHelper.ShowOpenFileDialog(this, "Open session",
                "SelsaRen Log Session (*.axlp)|*.axlp", String.Empty, LogCommon.RootOptions.LastOpenedProjectFolder);

            // An empty result means the user cancelled, so options are left unchanged.
            if (string.IsNullOrEmpty(file)) return;

            // The folder is saved to options and written at once, before the project opens, so it
            // is kept even if opening fails.
            LogCommon.RootOptions.LastOpenedProjectFolder = SelsaRen.Common.Misc.StrUtils.ExtractFilePath(file);
            LogCommon.SaveOptions();

            // OpenProject closes any current project first and may stop there if the user cancels
            // the save prompt.
            OpenProject(file);
        }

        /// <summary>
        /// Opens the product page through the Help system's link handling.
        /// </summary>
        private void btnProductPage_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Product page
            Help.ShowHelp(this, "http://www.vendor.example/sql_tools_log.aspx");
        }

        /// <summary>
        /// The wizard edits a copy built with the LogProject copy constructor, so a cancelled edit
        /// leaves the live project unchanged.
        /// </summary>
        private void btnProjectSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Edit project
            MainWizardForm wizard = new MainWizardForm(new LogProject(CurrentLogProject), ConnectionWizardMode.Edit);

            // Only OK and Abort are acted on; any other result discards the copy.
            switch (wizard.ShowDialog(this))
            {
                // OK copies the edited settings back into the live project and reruns the whole
                // processing pipeline.
                case DialogResult.OK:
                    // CopyFrom keeps the same CurrentLogProject instance, so references held
                    // elsewhere stay valid.
                    CurrentLogProject.CopyFrom(wizard.Project);
                    // Rebuilds the connection, state and hosted control from the updated settings.
                    ProcessCurrentLogProject();
                    break;
                // Abort from the wizard closes the whole main form, which still runs the save
                // prompt in FormClosing.
                case DialogResult.Abort:
                    // Closing can still be cancelled by the save prompt in
                    // NewMainForm_FormClosing.
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Builds a redo script from the rows in the grid; script creation is handled by the grid.
        /// </summary>
        private void btnRedo_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Create redo script based on records in the grid
            m_usrProject.MainGrid.CreateRedoScript();
        }

        /// <summary>
        /// A refresh reruns the full ProcessCurrentLogProject pipeline, so the hosted control is
        /// disposed and rebuilt, not just reloaded.
        /// </summary>
        private void btnRefreshProject_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Refresh project
            ProcessCurrentLogProject();
        }

        /// <summary>
        /// forceSaveAs true always shows the file dialog, even for a project that already has a
        /// file.
        /// </summary>
        private void btnSaveAsProject_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Save as project
            SaveProjectFile(true);
        }

        /// <summary>
        /// forceSaveAs false saves in place unless the project is new.
        /// </summary>
        private void btnSaveProject_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Save project
            SaveProjectFile(false);
        }

        /// <summary>
        /// Selects every row in the same transaction as the current selection, as the grid decides.
        /// </summary>
        private void btnSelectAllOperationsInTransaction_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Select transactions in the grid
            m_usrProject.MainGrid.SelectTransactionRows();
        }

        /// <summary>
        /// Opens the grid's column chooser.
        /// </summary>
        private void btnSelectColumns_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Show select columns form
            m_usrProject.MainGrid.ShowSelectColumnsForm();
        }

        /// <summary>
        /// The Send logs button runs the whole collect, zip and send flow in
        /// OpenApplicationLogFolder.
        /// </summary>
        private void btnSendLogs_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Send logs
            OpenApplicationLogFolder();
        }

        /// <summary>
        /// Each panel toggle follows the same three steps: apply Down to the hosted control, copy
        /// it into options so the next grid starts the same way, then refresh the Show/Hide
        /// tooltip.
        /// </summary>
        private void btnShowFilter_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Show filter
            m_usrProject.ShowFilter = btnShowFilter.Down;
            // The option is saved to disk in FormClosing, or earlier whenever SaveOptions runs.
            LogCommon.RootOptions.ShowFilterRow = btnShowFilter.Down;

            // The tooltip text switches between the Show and Hide strings based on the new Down
            // state.
            UpdateToolTips();
        }

        /// <summary>
        /// Same pattern as the filter toggle, for the operation details panel.
        /// </summary>
        private void btnShowOperationDetails_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Show operation details
            m_usrProject.OperationDetailsVisible = btnShowOperationDetails.Down;
            // Persisted so the next UpdateUIFromProject restores this panel the same way.
            LogCommon.RootOptions.ShowOperationDetails = btnShowOperationDetails.Down;

            // Keeps the tooltip in step with the new Down state.
            UpdateToolTips();
        }

        /// <summary>
        /// Same pattern, for the redo script panel.
        /// </summary>
        private void btnShowRedoScript_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Show redo script
            m_usrProject.RedoScriptVisible = btnShowRedoScript.Down;
            // Persisted for later grids.
            LogCommon.RootOptions.ShowRedoScript = btnShowRedoScript.Down;

            // Keeps the tooltip in step with the new Down state.
            UpdateToolTips();
        }

        /// <summary>
        /// Same pattern, for the row history panel.
        /// </summary>
        private void btnShowRowHistory_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Show row history
            m_usrProject.RowHistoryVisible = btnShowRowHistory.Down;
            // Persisted for later grids.
            LogCommon.RootOptions.ShowRowHistory = btnShowRowHistory.Down;

            // Keeps the tooltip in step with the new Down state.
            UpdateToolTips();
        }

        /// <summary>
        /// Same pattern, for the transaction information panel.
        /// </summary>
        private void btnShowTransactionInformation_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Show transaction information
            m_usrProject.TransactionInformationVisible = btnShowTransactionInformation.Down;
            // Persisted for later grids.
            LogCommon.RootOptions.ShowTransactionInformation = btnShowTransactionInformation.Down;

            // Keeps the tooltip in step with the new Down state.
            UpdateToolTips();
        }

        /// <summary>
        /// Same pattern, for the undo script panel.
        /// </summary>
        private void btnShowUndoScript_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Show undo script
            m_usrProject.UndoScriptVisible = btnShowUndoScript.Down;
            // Persisted for later grids.
            LogCommon.RootOptions.ShowUndoScript = btnShowUndoScript.Down;

            // Keeps the tooltip in step with the new Down state.
            UpdateToolTips();
        }

        /// <summary>
        /// Statistics come from whichever control matches m_formState. In the other two states none
        /// is taken, so clicking does nothing.
        /// </summary>
        private void btnSummary_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Show summary information
            AuditingFilter.Statistics statistics = null;
            // The grid state reads statistics from m_usrProject; the file-export state reads them
            // from m_usrProcessToFile.
            if (m_formState == MainFormState.ShowingGridView)
                statistics = m_usrProject.Statistics;
            else if (m_formState == MainFormState.ShowingCliExport)
                statistics = m_usrProcessToFile.Statistics;

            // Covers both the states without a control and a control that has no statistics yet.
            if (statistics != null)
            {
                // The summary dialog is modal and disposed when it closes.
                using (SummaryForm frm = new SummaryForm(statistics))
                    frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Opens the support-center page through the Help system.
        /// </summary>
        private void btnSupportCenter_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Support center
            Help.ShowHelp(this, "http://www.vendor.example/support/");
        }

        /// <summary>
        /// Builds an undo script from the rows in the grid; script creation is handled by the grid.
        /// </summary>
        private void btnUndo_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Create undo script based on records in the grid
            m_usrProject.MainGrid.CreateUndoScript();
        }

        /// <summary>
        /// Returns false only when the user cancels the save prompt or a chosen save fails; the
        /// project is then kept and nothing changes. Otherwise it clears the project and resets
        /// state, hosted controls, commands and caption, in that order.
        /// </summary>
        private bool CloseProject()
        {
            // If project is dirty ask for changes saving
            if (PromptToSaveProjectIfDirty() == DialogResult.Cancel)
                return false;

            // Clearing the project before UpdateMainFormState makes the state fall back to
            // NotCompletedConnectionWizard.
            CurrentLogProject = null;

            // Recompute the state first, because UpdateUIFromProject and UpdateCommandsVisibility
            // both branch on it.
            UpdateMainFormState();
            // With the state reset, this disposes the hosted control and adds none.
            UpdateUIFromProject();
            // Hides the project-specific commands for the reset state.
            UpdateCommandsVisibility();
            // With no project, the caption falls back to the plain product name.
            UpdateFormCaption();

            // Tells callers the old project is gone and they may continue.
            return true;
        }

        /// <summary>
        /// Stops silently when an open project cannot be closed. Otherwise it seeds a blank project
        /// from the saved option defaults and hands it to the wizard.
        /// </summary>
        private void CreateNewProject()
        {
            // CloseProject runs only when a project is open, so the first new project needs no
            // prompt.
            if (CurrentLogProject != null && !CloseProject())
                return;

            // Starts from a blank project; the wizard fills in the connection details.
            var newProject = new LogProject();
            // Copies default settings from the saved options before the wizard opens.
            newProject.SetDefaultsFromOptions(LogCommon.RootOptions);

            // skipEvaluationDialog false: a normal new project shows every wizard step.
            OpenConnectionWizard(newProject, false);

            // Needed because the wizard may leave CurrentLogProject null without calling
            // ProcessCurrentLogProject.
            UpdateFormCaption();
        }

        /// <summary>
        /// Handles the title-bar help button only when no earlier handler cancelled the event, then
        /// cancels it so the default help-cursor mode does not start.
        /// </summary>
        private void MainForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // if not handled
            if (!e.Cancel)
            {
                // Shows the same help contents as the Help button.
                ShowHelpTopic();
                // Cancelling marks the click as handled so the default help behaviour does not
                // run.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Handles F1 help requests only if nothing handled them first, then marks them handled so
        /// they do not reach parent handlers.
        /// </summary>
        private void MainForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // if not handled
            if (!hlpevent.Handled)
            {
                // Shows the same help contents as the Help button.
                ShowHelpTopic();
                // Setting Handled stops the request from going on to parent controls.
                hlpevent.Handled = true;
            }
        }

        /// <summary>
        /// Raised by the grid itself; it reruns processing exactly as the Refresh button does.
        /// </summary>
        private void MainGrid_RefreshRequest(object sender, EventArgs e)
        {
            // Refresh request from MainGrid control
            ProcessCurrentLogProject();
        }

        /// <summary>
        /// A dirty project is offered for saving first. If the user cancels, or a chosen save
        /// fails, closing is cancelled and options are not written.
        /// </summary>
        private void NewMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // May set e.Cancel through PromptToSaveProjectIfDirty.
            SaveProject(e);

            // Options are written only when the form really closes.
            if (e.Cancel) return;

            // Writes options changed during the session, such as panel toggles and the last
            // folder.
            LogCommon.SaveOptions();
        }

        /// <summary>
        /// Runs before the form is first shown: it fills the recent-files drop-down, then removes
        /// old application data if the options allow it.
        /// </summary>
        private void NewMainForm_Load(object sender, EventArgs e)
        {
            // Fills the Open drop-down before the first paint.
            RefreshRecentList();

            // Forces the window visible before the cleanup runs, so the user sees the form while
            // files are removed.
            Visible = true;

            // Clean application service files
            if (LogCommon.RootOptions.AutoCleanEnabled)
            {
                // Clean "ApexLog" folder
                if (LogCommon.RootOptions.CleanAppLogsEnabled)
                    Classes.AppDataCleaner.CleanAppLogs(decimal.ToInt32(LogCommon.RootOptions.CleanOlderThanDays));

                // Clean metadata cache files
                if (LogCommon.RootOptions.CleanAppMetadataEnabled)
                    Classes.AppDataCleaner.CleanAppMetadata();
            }
        }

        /// <summary>
        /// Runs once the window is visible, so dialogs opened from here have a visible owner. A
        /// project named on start takes priority over the startup-action option.
        /// </summary>
        private void NewMainForm_Shown(object sender, EventArgs e)
        {
            // Sets the caption and hides the status-bar items before any project is loaded.
            UpdateFormCaption();
            // With no grid yet, this hides the summary button.
            UpdateStatusBar();
            // In the starting state, the server and database labels stay hidden.
            UpdateStatusBarDatabase();

            // Open project if defined
            if (!string.IsNullOrEmpty(ProjectToOpenOnStartFileName))
            {
                // Opening by name runs the same close-and-wizard path as the Open button.
                OpenProject(ProjectToOpenOnStartFileName);
                // Cleared so this file is not opened again if Shown is ever raised again.
                ProjectToOpenOnStartFileName = null;
            }
            else
            {
                // Startup actions other than the two handled ones leave the form empty and
                // waiting.
                switch (LogCommon.RootOptions.StartupAction)
                {
                    // The project-management startup action begins with a new project in the
                    // connection wizard.
                    case StartupActionType.ShowProjectManagementDialog:
                        // With no project open yet, no save prompt comes before the wizard.
                        CreateNewProject();                        
                        break;
                    // The show-last-opened startup action reopens the first entry in the
                    // recent-files list, if there is one.
                    case StartupActionType.ShowLastOpened:
                        // Does nothing when the recent list is empty.
                        OpenLastProject();
                        // Any other startup action leaves the form waiting for the user.
                        break;                    
                    // No project is opened for other startup actions.
                    default:
                        // Ends the startup switch.
                        break;
                }
            }
        }

        /// <summary>
        /// Subscribed to the project's FileSave event only while SaveProjectFile runs. It records
        /// the new path in the recent list and updates the drop-down and caption.
        /// </summary>
        private void OnFileSaved(string filePath)
        {
            // Recorded before the drop-down is rebuilt so the new file appears in it.
            LogCommon.AddToRecentList(filePath);
            // The caption may change because saving can change the project name.
            RefreshRecentList();
            // Updates the window title after the save.
            UpdateFormCaption();
            // Read in SaveProjectFile's finally block to decide whether to keep the suggested file
            // name.
            m_saveSuccess = true;
        }

        /// <summary>
        /// Opens application log folder i.e. %appdata%\apexlog
        /// </summary>
        private void OpenApplicationLogFolder()
        {
            // Any exception in the collect, zip or send steps is shown to the user; nothing is
            // logged through the logger here.
            try
            {
                // Stays null when the user chooses client logs only. In that case ZipServerLogs
                // returns an empty string and only the client zip is counted.
                Database serverDb = null;
                // With no open project database, the user chooses: Yes logs on to a server, No
                // sends client logs only, Cancel stops.
                if (CurrentLogProject == null || CurrentLogProject.ProjectDatabase == null)
                {
                    // Yes, No or Cancel: whether server-side logs should also be collected.
                    DialogResult res = SelsaRen.Common.UI.Forms.MetroMessage.Question(this, GuiStrings.SendServerSideLogs, MessageBoxButtons.YesNoCancel);
                    // Cancel ends the whole flow before any file is touched.
                    if (res == DialogResult.Cancel)
                        return;

                    // Only Yes goes on to the logon dialog.
                    if (res == DialogResult.Yes)
                    {
                        // The logon dialog starts from the session used last.
                        SelsaRen.Common.Db.CurrentSession session = new SelsaRen.Common.Db.CurrentSession(LogCommon.RootOptions.LastUsedSession);

                        // The database field is hidden because only a server connection is needed.
                        SelsaRen.Common.UI.Forms.FormLogonEx frmLogon = new SelsaRen.Common.UI.Forms.FormLogonEx(
                            session, true) { DatabaseVisible = false, Icon = Icon };

                        // Cancelling the logon ends the whole flow, without falling back to client
                        // logs only.
                        if (frmLogon.ShowDialog() == DialogResult.OK)
                            serverDb = SelsaRen.Log.Gui.Classes.Utils.CreateDatabase(session, true);
                        else return;
                    }
                }
                else serverDb = CurrentLogProject.ProjectDatabase;

                // 5 * 1024 * 1024 = 5,242,880 bytes; mailing is offered only when both zips
                // together are under this size.
                long maxMailAttachmentSize = 5 * 1024 * 1024; // 5 MB
                // Sum of the lengths of the zip files that exist.
                long logsSize = 0;

                // Client application log files
                string clientLogsFile = ZipClientLogs(SelsaRen.Log.Gui.Classes.Utils.ApexLogLogFolder);
                // ZipClientLogs returns the output path on every normal return, so this size is
                // normally counted.
                if (!string.IsNullOrEmpty(clientLogsFile))
                {
                    // Length is read from the zip on disk.
                    FileInfo finfo = new FileInfo(clientLogsFile);
                    // Adds the client zip length to the total.
                    logsSize += finfo.Length;
                }
                    
                // SelsaRen Log server logs
                if (serverDb != null)
                    Classes.SscInstaller.Instance.CheckAndInstallSsc(serverDb, this);

                // Returns an empty string when serverDb is null or any step throws.
                string serverLogsFile = ZipServerLogs(serverDb);
                // The server zip size is added only when a zip was produced.
                if (!string.IsNullOrEmpty(serverLogsFile))
                {
                    // Length is read from the server zip on disk.
                    FileInfo finfo2 = new FileInfo(serverLogsFile);
                    // Adds the server zip length to the total.
                    logsSize += finfo2.Length;
                }
                // Three outcomes: nothing collected opens the log folder; a small total with a
                // mail client offers a mail; anything else shows the zip paths and offers the
                // folder.
                if (logsSize == 0)
                    Process.Start(SelsaRen.Log.Gui.Classes.Utils.ApexLogLogFolder);
                else if (logsSize < maxMailAttachmentSize && IsOutlookInstalled())
                {
                    // SendLogMail returns false for any result code other than 0, 1 or 3.
                    if (!SendLogMail(clientLogsFile, serverLogsFile))
                        Process.Start(SelsaRen.Log.Gui.Classes.Utils.ApexLogLogFolder);
                }
                else
                {
                    // A missing server zip is shown as "-" in the message.
                    serverLogsFile = string.IsNullOrEmpty(serverLogsFile) ? "-" : serverLogsFile;
                    // The message lists both zip paths and the recipient; only OK opens the
                    // folder.
                    if (SelsaRen.Common.UI.Forms.MetroMessage.Warning(this, string.Format(GuiStrings.SendLogsInfoMessage, clientLogsFile, serverLogsFile ?? "-", "bugs@vendor.example"), MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {                        
                        // Opens the log folder in the shell so the user can attach the files by
                        // hand.
                        Process.Start(SelsaRen.Log.Gui.Classes.Utils.ApexLogLogFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the error to the user; the form stays open.
                SelsaRen.Common.UI.Forms.MetroMessage.Exception(this, ex);
            }
        }

        /// <summary>
        /// Determines whether Outlook is installed on the machine
        /// </summary>
        /// <returns>true if Outlook is installed, false otherwise</returns>
        private static bool IsOutlookInstalled()
        {
            // Stays null unless one of the two ProgID lookups finds a registered COM class.
            Type type;
            // Get Outlook version independent COM interface
            type = Type.GetTypeFromProgID("Outlook.Application", false);
            // If null then Outlook is not installed in the system
            if (type == null)
            {
                // Try to get Outlook version dependent COM interface
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office", false))
                {
                    // The version-specific lookup is tried only when the version-independent
                    // ProgID is not registered.
                    if (key != null)
                    {
                        // Keeps the largest version number parsed so far.
                        double largestVersion = 0;
                        // Receives the parsed value for the subkey being checked.
                        double versionNumber = 0;
                        // Subkey names are read once; names that do not parse as numbers are
                        // skipped.
                        string[] keyNames = key.GetSubKeyNames();
                        // Walks every subkey under the per-user Office key.
                        foreach (string keyName in keyNames)
                        {
                            // Reset before each parse; a failed parse leaves the largest found so
                            // far unchanged.
                            versionNumber = 0;
                            // Parsed with the current culture. For subkeys "14.0", "16.0" and
                            // "Common" in a culture using '.', the largest value is 16.
                            if (Double.TryParse(keyName, out versionNumber))
                            {
                                // Keeps only the larger value.
                                if (versionNumber > largestVersion)
                                    largestVersion = versionNumber;
                            }
                        }
                        // Office version found
                        if (largestVersion != 0)
                        {
                            // replace "," with "." if the version number contains "," I.E Swedish server
                            type = Type.GetTypeFromProgID("Outlook.Application." + largestVersion.ToString(System.Globalization.CultureInfo.InvariantCulture).Replace(",", "."), false);
                        }
                    }
                }
            }
            // True when either the version-independent or the version-specific ProgID maps to a
            // registered type.
            return (type != null);
        }

        /// <summary>
        /// Creates C# mail agent and sends logs as attachement
        /// </summary>
        /// <param name="clientLogsFile">Zipped client logs (EvnoRoClientLogs.zip) file name</param>
        /// <param name="serverLogsFile">Zipped server logs (EvnoRoServerLogs.zip) file name</param>
        /// <returns>true if sent</returns>
        private static bool SendLogMail(string clientLogsFile, string serverLogsFile)
        {
            // The MAPI helper builds a mail with one recipient and both zips attached, then opens
            // the mail client's compose window.
            SelsaRen.Common.Win32.Mapi2.Mapi2 mapi2 = new SelsaRen.Common.Win32.Mapi2.Mapi2();
            // The single To recipient is hard-coded.
            mapi2.AddRecipientTo("bugs@vendor.example");
            // Attaches the client zip.
            mapi2.AddAttachment(clientLogsFile);
            // The server path can be an empty string when no server zip was made.
            mapi2.AddAttachment(serverLogsFile);
            // Subject is the product name, the formatted version and the word "Logs".
            string subject = SelsaRen.Common.Misc.ProductInfo.Instance.ProductName + " " + SelsaRen.Common.Misc.ProductInfo.Instance.FormatVersion + " Logs";
            // The popup lets the user edit or cancel the mail before sending.
            ulong result = mapi2.SendMailPopup(subject, string.Empty, null);
            // Result codes 0, 1 and 3 count as success; any other code makes the caller open the
            // log folder instead.
            return result == 0 || result == 1 || result == 3;
        }

        /// <summary>
        /// Zips application client logs found in specified directory
        /// </summary>
        /// <param name="clientDir">Directory where are logs</param>
        /// <returns>FileName of zipped logs</returns>
        private static string ZipClientLogs(string clientDir)
        {
            // Always written to the same fixed name in the app-data folder, so each run replaces
            // the previous zip.
            string outFilename = Path.Combine(Classes.Utils.ApexLogAppDataFolder, "EvnoRoClientLogs.zip");

            // Delete if it already exists
            try
            {
                // A locked or protected old zip is left in place; the stream below then opens it
                // for writing.
                File.Delete(outFilename);
            }
            catch (System.IO.IOException) { }
            catch (System.UnauthorizedAccessException) { }

            // Save Files to a .zip file
            SelsaRen.Common.Compress.Zip.ZipOutputStream s = new SelsaRen.Common.Compress.Zip.ZipOutputStream(new FileStream(outFilename, FileMode.OpenOrCreate, FileAccess.Write));
            // Compression level 5 on the zip library's 0–9 scale.
            s.SetLevel(5); // 0 - store only, 9 - means best compression

            // Add log files from directory to compress stream
            string currentDir = Directory.GetCurrentDirectory();
            // The current directory is changed so files can be opened by bare name below; it is
            // restored after Finish and Close.
            Directory.SetCurrentDirectory(clientDir);
            // Only files directly in the folder are added; subfolders are not searched.
            string[] files = Directory.GetFiles(clientDir);
            // Each log file becomes one zip entry under its own file name.
            foreach (string filename in files)
            {
                // A file that cannot be read is skipped, and the other files are still zipped.
                try
                {
                    // FileShare.ReadWrite allows opening log files that the running application
                    // still holds open for writing.
                    FileStream fs = File.Open(Path.GetFileName(filename), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);  // open like FileShare.ReadWrite because at this moment ... EvnoRoClientLogs.0.log is used by application (FileAccess.Read can check in for this)

                    // The whole file is read into memory in one buffer; the length is cast to int
                    // for Read.
                    byte[] buffer = new byte[fs.Length];
                    // Reads the file contents into the buffer.
                    fs.Read(buffer, 0, (int)fs.Length);
                    // The entry name is the bare file name, so the zip has no folder structure.
                    SelsaRen.Common.Compress.Zip.ZipEntry entry = new SelsaRen.Common.Compress.Zip.ZipEntry(Path.GetFileName(filename));

                    // Starts a new entry in the zip stream.
                    s.PutNextEntry(entry);

                    // Writes the buffered file contents into the current entry.
                    s.Write(buffer, 0, buffer.Length);

                    // Closes the entry before the next one is started.
                    s.CloseEntry();

                    // Closes the source file once its entry is written.
                    fs.Close();
                }
                catch (System.IO.IOException) { }
                catch (System.UnauthorizedAccessException) { }
            }
            // Finish writes the zip directory; Close then releases the underlying file stream.
            s.Finish();
            // Releases the zip file so it can be mailed or opened.
            s.Close();
            // Restores the working directory saved before the loop.
            Directory.SetCurrentDirectory(currentDir);
            // Returned even if no file could be added.
            return outFilename;
        }

        /// <summary>
        /// Creates SelsaRen Log server log file in same directory as client logs and zips it
        /// </summary>
        /// <param name="database">Established database connection, null indicates only client log files</param>
        /// <returns>Zipped EvnoRoServerLogs.zip file, empty string otherwise</returns>
        private static string ZipServerLogs(Database database)
        {
            // Stop if we can't connect to any SQL
            if (database == null)
                return string.Empty;

            // The placeholders are filled below with the sanitized instance name and a timestamp.
            // For example, server "SRV\INST" gives "SelsaRen.Server.SRV_INST.<yyyy-MM-dd
            // HH.mm.ss>.log". The time uses dots because ':' is not allowed in file names.
            string resultFilePath = Path.Combine(Classes.Utils.ApexLogAppDataFolder, "SelsaRen.Server.{0}.{1}.log");
            // Formatted with the invariant culture so the timestamp digits and separators do not
            // depend on the user's locale.
            resultFilePath = string.Format(System.Globalization.CultureInfo.InvariantCulture, resultFilePath, FixServerName(database.ServerInstanceName), DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss", System.Globalization.CultureInfo.InvariantCulture));
            // Fixed zip name, replaced on each run.
            string outFilename = Path.Combine(Classes.Utils.ApexLogAppDataFolder, "EvnoRoServerLogs.zip");

            // Delete if it already exists
            try
            {
                // Clears any file left over at either path before writing.
                File.Delete(resultFilePath);
                // A failed delete is ignored and the writes below overwrite the file.
                File.Delete(outFilename);
            }
            catch (System.IO.IOException) { }
            catch (System.UnauthorizedAccessException) { }

            // Any failure from here on makes the method return an empty string, which the caller
            // treats as having no server zip.
            try
            {
                // Creates or truncates the log file with UTF-16 encoding, then closes it at once.
                StreamWriter outFile = new StreamWriter(resultFilePath, false, System.Text.Encoding.Unicode);
                // Flush before close writes whatever the writer has buffered.
                outFile.Flush();
                // Closed before being reopened below for the zip entry.
                outFile.Close();

                // Save Files to a .zip file
                SelsaRen.Common.Compress.Zip.ZipOutputStream s = new SelsaRen.Common.Compress.Zip.ZipOutputStream(new FileStream(outFilename, FileMode.OpenOrCreate, FileAccess.Write));
                // Compression level 5 on the zip library's 0–9 scale.
                s.SetLevel(5); // 0 - store only, 9 - means best compression

                // Add log files from directory to compress stream
                try
                {
                    // The log file is reopened for reading to copy it into the zip.
                    FileStream fs = File.Open(resultFilePath, FileMode.Open);
                    // Reads the whole log file into memory.
                    byte[] buffer = new byte[fs.Length];
                    // Length is cast to int for Read.
                    fs.Read(buffer, 0, (int)fs.Length);
                    // The entry name is the timestamped log file name, without its folder.
                    SelsaRen.Common.Compress.Zip.ZipEntry entry = new SelsaRen.Common.Compress.Zip.ZipEntry(Path.GetFileName(resultFilePath));

                    // Starts the single entry in the zip stream.
                    s.PutNextEntry(entry);

                    // Writes the buffered log contents into the entry.
                    s.Write(buffer, 0, buffer.Length);

                    // Closes the entry.
                    s.CloseEntry();

                    // The source file is closed before it is deleted, so only the zip remains.
                    fs.Close();
                    // After zipping, only the zip stays in the app-data folder.
                    File.Delete(resultFilePath);
                }
                catch (System.IO.IOException) { }
                finally
                {
                    // The zip is finished and closed even if reading the log file fails.
                    s.Finish();
                    // Releases the zip file.
                    s.Close();
                }

                // Returned even when the entry could not be added because of an IOException.
                return outFilename;
            }
            catch (Exception)
            {
                // Signals to the caller that no server zip exists.
                return string.Empty;
            }
        }

        /// <summary>
        /// Every character in the platform's invalid file-name set is replaced with '_', one set
        /// member at a time, so the name can be used as part of a file name.
        /// </summary>
        private static string FixServerName(string server)
        {
            // The invalid set is read from the platform, so the replacements depend on the
            // operating system.
            foreach (char forbiddenChar in Path.GetInvalidFileNameChars())
                server = server.Replace(forbiddenChar, '_');
            // Other characters are left unchanged.
            return server;
        }

        /// <summary>
        /// Null input is ignored. A run-now project without loading errors skips the wizard pages;
        /// otherwise the wizard is shown modally and OK makes the project current. The recent list
        /// is refreshed at the end unless the wizard aborted.
        /// </summary>
        private void OpenConnectionWizard(LogProject newLogProject, bool skipEvaluationDialog = false)
        {
            if (newLogProject == null) return;

            // New unless the project came from a file, in which case the wizard opens in Open
            // mode.
            ConnectionWizardMode wizardMode = ConnectionWizardMode.New;
            if (!newLogProject.IsNew)
            {
                wizardMode = ConnectionWizardMode.Open;
            }

            // The wizard works on the given project object itself, so choices made in it change
            // that object.
            MainWizardForm wizard = new MainWizardForm(newLogProject, wizardMode);
            // A project with a loading error always goes through the full wizard, even in run-now
            // mode.
            if (newLogProject.RunNowMode && !newLogProject.ContainsLoadingError)
            {
                //when logon asks for a password and cancel is clicked, the wizard will remain, but set to no project
                if (wizard.RunNowProject(skipEvaluationDialog))
                {
                    // The project becomes current only after the wizard's run succeeds.
                    CurrentLogProject = newLogProject;
                    // Runs the full connection, state and processing pipeline for the new project.
                    ProcessCurrentLogProject();
                }
                else
                {
                    // Clearing the project leaves the form empty; state and commands are not
                    // recomputed on this path.
                    CurrentLogProject = null;
                }
            }
            else
            {
                // Controls the wizard loop; set in every branch of the switch.
                bool okClicked = false ;

                // Repeats while okClicked is false.
                while (!okClicked)
                {
                    // Shows the wizard modally and acts on how it was closed.
                    switch (wizard.ShowDialog(this))
                    {
                        // OK accepts the project and starts processing it.
                        case DialogResult.OK:
                            // The project becomes current only after OK.
                            CurrentLogProject = newLogProject;
                            // Runs the full pipeline for the accepted project.
                            ProcessCurrentLogProject();
                            // Ends the loop.
                            okClicked = true;
                            break;
                        // Abort closes the main form and returns at once, skipping the recent-list
                        // refresh.
                        case DialogResult.Abort:
                            // Closing still runs the save prompt in FormClosing.
                            this.Close();
                            // Ends the loop before returning.
                            okClicked = true;
                            // Leaves before RefreshRecentList.
                            return;
                        // Any other result, such as Cancel, leaves CurrentLogProject as it was.
                        default:
                            // Ends the loop.
                            okClicked = true;
                            // Leaves the switch.
                            break;
                    }
                }
            }

            // Opening or running a project can add it to the recent list, so the drop-down is
            // rebuilt.
            RefreshRecentList();
        }

        /// <summary>
        /// Opens the first recent-list entry; with an empty list nothing happens.
        /// </summary>
        private void OpenLastProject()
        {
            // Guards the index below against an empty list.
            if (LogCommon.RootOptions.RecentFiles.Count > 0)
            {
                // Same path as opening any file by name.
                OpenProject(LogCommon.RootOptions.RecentFiles[0].ToString());
            }
        }

        /// <summary>
        /// Closes the current project (and may stop on a cancelled save prompt), loads the file
        /// into a fresh LogProject, applies the elevated-start adjustments, then hands it to the
        /// wizard.
        /// </summary>
        private void OpenProject(string fileName)
        {
            // A cancelled save prompt leaves the current project open and stops here.
            if (CurrentLogProject != null && !CloseProject())
                return;

            // A fresh object is used so a failed load does not touch CurrentLogProject.
            var newProject = new LogProject();
            // In an elevated start, loading from file is told to force password entry.
            newProject.ForcePassword = UacElevated;
            // Loading problems are recorded on the project; OpenConnectionWizard checks
            // ContainsLoadingError.
            newProject.OpenProjectFromFile(fileName);

            //force to show filtergrid after start as Administrator
            bool wasElevated = false;
            // The elevated adjustments apply only to this one open, because UacElevated is cleared
            // inside.
            if (UacElevated)
            {
                // Cleared first so a later open, after a cancelled or failed logon, is not treated
                // as elevated.
                UacElevated = false; //It is reset because of the possibility to don't continue the process (cancel or blank password) when asked to CONFIRM USER OR AN INVALID PASSWORD
                // Remembers the elevated start after the flag is cleared.
                wasElevated = true;
                // Run-now mode sends the project through RunNowProject instead of the wizard
                // pages.
                newProject.RunNowMode = true;
                // Marking it new makes SaveProjectFile suggest a name and use Save As.
                newProject.IsNew = true;
                // With no file name, a later save shows the file dialog.
                newProject.FileName = null;  //after this form will show SAVE AS dialog when exported
                // Dirty makes close or new-project prompt for saving.
                newProject.IsDirty = true;

                //delete temp settings file that are used in admin mode
                try
                {
                    // The temporary settings file used for the elevated start is removed; any
                    // failure is ignored.
                    string tmpFile = Utils.GetTempProjectFullPath();
                    // Deletes only if the file exists.
                    if(File.Exists(tmpFile))
                        File.Delete(tmpFile);
                }
                catch { }                
            }
            // wasElevated true skips the evaluation dialog in run-now mode.
            OpenConnectionWizard(newProject, wasElevated);
            
            // Covers the case where the wizard leaves no project and ProcessCurrentLogProject did
            // not run.
            UpdateFormCaption();
        }

        /// <summary>
        /// Updates header in some special cases
        /// </summary>
        private void OptimizedGrid_SelectionChanged(object sender, EventArgs e)
        {
            // Raised by the grid's CheckedChanged, possibly off the UI thread, so it re-posts
            // itself through Invoke.
            if (InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the handler.
                Invoke(new Action<object, EventArgs>(OptimizedGrid_SelectionChanged), sender, e);
            }
            else
            {
                // Row-dependent commands are enabled only when the grid has at least one row.
                bool canShow = m_usrProject.MainGrid.OptimizedGrid.RowsCount > 0 ? true : false;

                // Transaction selection needs rows.
                btnSelectAllOperationsInTransaction.Enabled = canShow;
                // Column autosizing needs rows.
                btnAutoSizeColumns.Enabled = canShow;
                // Find needs rows.
                btnFind.Enabled = canShow;
                // Export, Undo, Redo and Before-After also need a non-trial model; in trial mode
                // they stay disabled even with rows.
                btnExport.Enabled = canShow && m_usrProject.Model.IsTrial==false;
                // Copy needs rows but works in trial mode.
                btnCopyToClipboard.Enabled = canShow;
                // Trial mode disables undo scripts.
                btnUndo.Enabled = canShow && m_usrProject.Model.IsTrial == false;
                // Trial mode disables redo scripts.
                btnRedo.Enabled = canShow && m_usrProject.Model.IsTrial == false;
                // Trial mode disables the before-after menu.
                btnBeforeAfter.Enabled = canShow && m_usrProject.Model.IsTrial == false;

                // Updates the Checked/Excluded counts shown on the summary button.
                UpdateStatusBar();
            }
        }

        /// <summary>
        /// The Tag holds the full path set in RefreshRecentList; the caption holds only the name
        /// without extension.
        /// </summary>
        private void popupOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Cast straight to string; each recent item's Tag is set to a path.
            string fileName = (string)e.Item.Tag;
            // Same close-and-wizard path as the Open button.
            OpenProject(fileName);
        }

        /// <summary>
        /// Needs a non-null CurrentLogProject. It recreates the database first; if that fails, the
        /// error is shown and the state and hosted control stay as they were. Then it recomputes
        /// state, rebuilds the hosted control and caption, and starts processing for the new state.
        /// </summary>
        private void ProcessCurrentLogProject()
        {
            // Database recreation is the only step here guarded by try/catch.
            try
            {
                // Replaces the project's database with a freshly recreated one before anything
                // reads it.
                CurrentLogProject.ProjectDatabase = Utils.RecreateDatabase(CurrentLogProject.ProjectDatabase, false);
            }
            catch(Exception ex)
            {
                // Logged as well as shown, so the cause is kept after the message is closed.
                SelsaRen.Common.Logging.Logger.Exception(ex);
                // Shows the error to the user.
                SelsaRen.Common.UI.Forms.MetroMessage.Exception(this, ex);
                // Returns before any state change, so the previous view stays in place.
                return;
            }

            // Must come before UpdateUIFromProject, which picks the control to build from
            // m_formState.
            UpdateMainFormState();
            // Disposes the old hosted control and builds the one for the new state.
            UpdateUIFromProject();

            // The project name may have changed, so the caption is recomputed.
            UpdateFormCaption();

            // Call the audit method - if not an exported, it is already done
            if (m_formState == MainFormState.ShowingGridView)
            {
                // A false result from the grid's Process moves the form to AuditAborted.
                if (!m_usrProject.Process())
                {
                    // Set directly here, not through UpdateMainFormState.
                    m_formState = MainFormState.AuditAborted;
                    // In AuditAborted this removes the grid and adds no control in its place.
                    UpdateUIFromProject();
                    // Hides actions, results, the View page, column selection and table mappings.
                    UpdateCommandsVisibility();

                    // Leaves without further processing.
                    return;
                }
            }
            else if (m_formState == MainFormState.ShowingCliExport)
            {
                // The file control gets the project here, not during construction in
                // UpdateUIFromProject.
                m_usrProcessToFile.Process(CurrentLogProject);
            }
        }

        /// <summary>
        /// Builds a super tooltip with only its contents text set; used for every ribbon button and
        /// recent-file item.
        /// </summary>
        private DevExpress.Utils.SuperToolTip CreateSuperTip(string text)
        {
            // A new tooltip object is made for each call.
            DevExpress.Utils.SuperToolTip superTooltip = new DevExpress.Utils.SuperToolTip();
            // Setup arguments carry the text into the tooltip.
            DevExpress.Utils.SuperToolTipSetupArgs superTooltipArgs = new DevExpress.Utils.SuperToolTipSetupArgs();

            // Only the contents text is set.
            superTooltipArgs.Contents.Text = text;
            // Applies the text to the tooltip.
            superTooltip.Setup(superTooltipArgs);

            // Returned for the caller to assign to a button's SuperTip.
            return superTooltip;
        }

        /// <summary>
        /// Returns "major.minor level" built from the server properties. A productversion of
        /// "15.0.2000.5" with productlevel "RTM" gives "15.0 RTM".
        /// </summary>
        private string GetSqlServerVersion()
        {
            // Only SqlException is caught; other exceptions reach the caller.
            try
            {
                // Connects with the current project's session.
                SelsaRen.Common.Db.Database db = new SelsaRen.Common.Db.Database(CurrentLogProject.Session);

                // Asks the server for its version and level in one row.
                System.Data.DataTable dt = db.ExecuteQuery("SELECT SERVERPROPERTY('productversion'), SERVERPROPERTY ('productlevel')");
                // No rows gives an empty string.
                if (dt.Rows.Count == 0)
                    return string.Empty;

                // Only the first row is read.
                System.Data.DataRow row = dt.Rows[0];
               // The version is split on '.', so only the first two parts are kept.
               string[] str = row[0].ToString().Split('.');
                // A version with fewer than two parts gives an empty string.
                if (str.Length < 2)
                    return string.Empty;

                // Joins the major and minor parts with the level value.
                return string.Format(CultureInfo.CurrentCulture, "{0}.{1} {2}", str[0], str[1], row[1]);
            }
            catch (System.Data.SqlClient.SqlException)
            {
                // A SQL error gives an empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns None when there is no project or it is clean, and No when the user declines. It
        /// returns Cancel when the user cancels or a chosen save fails, and Yes after a successful
        /// save. Callers stop only on Cancel.
        /// </summary>
        private System.Windows.Forms.DialogResult PromptToSaveProjectIfDirty()
        {
            // If project is dirty ask for changes saving
            if (CurrentLogProject != null && CurrentLogProject.IsDirty)
            {
                // Yes, No or Cancel: whether to save the changes to the project.
                DialogResult res = SelsaRen.Common.UI.Forms.MetroMessage.Question(this, GuiStrings.SaveChangesToProject, MessageBoxButtons.YesNoCancel); ;
                // Only Yes leads to a save; No drops the changes and returns No.
                if (res == DialogResult.Yes)
                {
                    // A new project gets the default name and the Save As dialog.
                    if (CurrentLogProject.IsNew)
                    {
                        // Pre-fills the dialog with the project's default name.
                        CurrentLogProject.FileName = CurrentLogProject.DefaultProjectName;
                        // A declined or failed Save As is reported to the caller as Cancel.
                        if (Utils.SaveProjectAs(this, CurrentLogProject)==false)
                        {
                            // Returning Cancel stops the close.
                            return DialogResult.Cancel;
                        }
                    }
                    else
                    {
                        // An existing project is saved to its current file.
                        if (Utils.SaveProject(this, CurrentLogProject) == false)
                        {
                            // A failed save also stops the close.
                            return DialogResult.Cancel;
                        }
                    }
                    // Runs only after a successful save, so the recent list holds only saved
                    // files.
                    LogCommon.AddToRecentList(CurrentLogProject.FileName);
                }

                // Passes the user's answer back.
                return res;
            }

            // Nothing needed saving.
            return DialogResult.None;
        }

        /// <summary>
        /// Resets the Open button to a plain button and, when recent files exist, gives it a fresh
        /// drop-down with one item per recent path.
        /// </summary>
        private void RefreshRecentList()
        {
            // Starts as a plain button so an empty list leaves no drop-down.
            btnOpenProject.ButtonStyle = BarButtonStyle.Default;
            // Detaches any earlier drop-down.
            btnOpenProject.DropDownControl = null;

            // Both a null and an empty list leave the button plain.
            if (LogCommon.RootOptions.RecentFiles != null && LogCommon.RootOptions.RecentFiles.Count > 0)
            {
                // Switches the Open button to a drop-down.
                btnOpenProject.ButtonStyle = BarButtonStyle.DropDown;
                // A new popup is made on every refresh.
                m_popupOpen = new PopupMenu();
                // Links the new popup to the button.
                btnOpenProject.DropDownControl = m_popupOpen;
                
                // The popup needs the ribbon to display its items.
                m_popupOpen.Ribbon = rbnMain;
                // Name of the popup.
                m_popupOpen.Name = "popupOpen";

                // Items follow the list order, so the first recent file is shown at the top.
                foreach (string recent in LogCommon.RootOptions.RecentFiles)
                {
                    // One button per recent path.
                    BarButtonItem item = new BarButtonItem();

                    // The full path is kept for opening.
                    string fileName = recent;
                    // "Sales.axlp" appears as "Sales" in both the caption and the tooltip.
                    string fileCaption = System.IO.Path.GetFileNameWithoutExtension(fileName);

                    // Shows the name without extension.
                    item.Caption = fileCaption;
                    // Tooltip shows the same name.
                    item.SuperTip = CreateSuperTip(fileCaption);
                    // The full path is read back by popupOpen_ItemClick.
                    item.Tag = fileName;
                    // Every recent item uses the same click handler.
                    item.ItemClick += new ItemClickEventHandler(popupOpen_ItemClick);
                    // Adds the item to the popup.
                    m_popupOpen.AddItem(item);
                }
            }
        }

        /// <summary>
        /// Removes and disposes whichever hosted controls exist and nulls their fields, so later
        /// code sees no control.
        /// </summary>
        private void RemoveProjectControls()
        {
            // The grid control is removed only if it exists.
            if (m_usrProject != null)
            {
                // Removed from the panel before disposing.
                pnlMainContainer.Controls.Remove(m_usrProject);
                // Releases the grid control.
                m_usrProject.Dispose();
                // Null tells later code that no grid is hosted.
                m_usrProject = null;
            }

            // The file control is removed only if it exists.
            if (m_usrProcessToFile != null)
            {
                // Removed from the panel before disposing.
                pnlMainContainer.Controls.Remove(m_usrProcessToFile);
                // Releases the file control.
                m_usrProcessToFile.Dispose();
                // Null tells later code that no file control is hosted.
                m_usrProcessToFile = null;
            }
        }

        /// <summary>
        /// Turns a Cancel from the save prompt into a cancelled FormClosing.
        /// </summary>
        private void SaveProject(FormClosingEventArgs e)
        {
            // If project is dirty ask for changes saving
            if (PromptToSaveProjectIfDirty() == DialogResult.Cancel)
            {
                // Keeps the form open.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Set by OnFileSaved during a Save As; reset to false only when a new project gets a
        /// suggested name.
        /// </summary>
        private bool m_saveSuccess = false;

        /// <summary>
        /// Uses Save As for new projects or when forced, otherwise saves in place. With no project
        /// it does nothing. Only the Save As path listens for FileSave, so only it updates the
        /// recent list and caption.
        /// </summary>
        private void SaveProjectFile(bool forceSaveAs)
        {
            // Save project
            if (CurrentLogProject != null)
            {
                // If it is a new project, save as
                if (CurrentLogProject.IsNew | forceSaveAs)
                {
                    // try/finally makes sure the FileSave handler is removed and the suggested
                    // name undone, even if saving throws.
                    try
                    {
                        // Suggest file name (format: DatabaseName_Month_Day_Year)
                        if (CurrentLogProject.IsNew)
                        {
                            // Month and day are not zero-padded: database "Sales" on March 5 gives
                            // "Sales_3_5_" followed by the year.
                            string fileName = String.Format("{0}_{1}_{2}_{3}", CurrentLogProject.Session.DatabaseName,
                                DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Year);
                            // Pre-fills the Save As dialog with the suggested name.
                            CurrentLogProject.FileName = fileName;

                            // Reset so only a save in this call counts.
                            m_saveSuccess = false;
                        }
                        // Subscribed only for this call, so repeated saves do not stack handlers.
                        CurrentLogProject.FileSave += OnFileSaved;
                        // Its return value is not used; success is detected through OnFileSaved
                        // instead.
                        Utils.SaveProjectAs(this, CurrentLogProject);
                    }
                    finally
                    {
                        //set to be to possible again use file open dialog if save fails
                        if (CurrentLogProject.IsNew && !m_saveSuccess)
                        {
                            // Clears the suggested name so the next save shows the dialog again.
                            CurrentLogProject.FileName = null;
                        }
                        
                        // Always removed, whether or not the save succeeded.
                        CurrentLogProject.FileSave -= OnFileSaved;
                    }
                }
                else
                {
                    // Saves to the existing file; the recent list and caption are not updated on
                    // this path.
                    Utils.SaveProject(this, CurrentLogProject);
                }
            }
        }

        /// <summary>
        /// Sets the caption and a tooltip built by CreateSuperTip.
        /// </summary>
        private void SetButtonTooltip(BarButtonItem button, string caption, string tooltipText)
        {
            // Visible caption of the button.
            button.Caption = caption;
            // Tooltip text shown on hover.
            button.SuperTip = CreateSuperTip(tooltipText);
        }

        /// <summary>
        /// Shared by the Help button, F1 and the title-bar help button; opens the rebranded help
        /// location at its table of contents.
        /// </summary>
        private void ShowHelpTopic()
        {
            // Rebranding.HelpUrl gives the address; the table of contents is shown.
            Help.ShowHelp(this, Rebranding.HelpUrl, HelpNavigator.TableOfContents);
        }

        /// <summary>
        /// Raised by the grid's OnShowFind; flipping Down fires btnFind_DownChanged, which shows or
        /// hides the find panel.
        /// </summary>
        private void ToggleFind()
        {
            // Inverts the current Down state.
            btnFind.Down = !btnFind.Down;
        }

        /// <summary>
        /// Makes everything visible first, enables the four Home groups unless an operation is
        /// running, then hides per state. The grid branch also copies panel states into the View
        /// toggles. It assumes m_usrProject exists whenever the state is ShowingGridView.
        /// </summary>
        private void UpdateCommandsVisibility()
        {
            // Every group is shown first so the state branches below only need to hide things.
            rpgProject.Visible = true;
            // Actions group shown by default.
            rpgActions.Visible = true;
            // Results group shown by default.
            rpgResults.Visible = true;
            // Tools group shown by default.
            rpgTools.Visible = true;
            // View page shown by default.
            rpView.Visible = true;

            // Save shown by default.
            btnSaveProject.Visibility = BarItemVisibility.Always;
            // Project settings shown by default.
            btnProjectSettings.Visibility = BarItemVisibility.Always;
            // Refresh shown by default.
            btnRefreshProject.Visibility = BarItemVisibility.Always;

            // Column selection shown by default.
            btnSelectColumns.Visibility = BarItemVisibility.Always;
            // Table-ID mappings shown by default.
            btnOldTableIDMappings.Visibility = BarItemVisibility.Always;

            // While the grid reports progress, via DisableAllControls and ProgressFinished, the
            // four Home groups are disabled together.
            rpgProject.Enabled = !m_operationInProgress;
            // Actions follow the progress flag.
            rpgActions.Enabled = !m_operationInProgress;
            // Results follow the progress flag.
            rpgResults.Enabled = !m_operationInProgress;
            // Tools follow the progress flag.
            rpgTools.Enabled = !m_operationInProgress;

            // The grid's context menu follows the same progress flag.
            if (m_usrProject != null)
            {
                // Enabled only while no operation is running.
                m_usrProject.EnableContextMenu(!m_operationInProgress);
            }

            // In the grid state the toggles are set from the grid's current panel states,
            // overriding the design-time Down = true defaults.
            if (m_formState == MainFormState.ShowingGridView)
            {
                // Re-checked here because rows may have changed since the last selection event.
                btnSelectAllOperationsInTransaction.Enabled = m_usrProject.MainGrid.OptimizedGrid.RowsCount > 0;
                // Filter toggle follows the grid.
                btnShowFilter.Down = m_usrProject.ShowFilter;
                // Operation details toggle follows the grid.
                btnShowOperationDetails.Down = m_usrProject.OperationDetailsVisible;
                // Row history toggle follows the grid.
                btnShowRowHistory.Down = m_usrProject.RowHistoryVisible;
                // Undo script toggle follows the grid.
                btnShowUndoScript.Down = m_usrProject.UndoScriptVisible;
                // Redo script toggle follows the grid.
                btnShowRedoScript.Down = m_usrProject.RedoScriptVisible;
                // Transaction information toggle follows the grid.
                btnShowTransactionInformation.Down = m_usrProject.TransactionInformationVisible;

                // Tooltips follow the toggles just set.
                UpdateToolTips();
            }
            else if (m_formState == MainFormState.AuditAborted)
            {
                // After an aborted audit, project commands stay but the result commands, View
                // page, mappings and column chooser are hidden.
                rpgActions.Visible = false;
                // Results hidden after an abort.
                rpgResults.Visible = false;
                // View page hidden after an abort.
                rpView.Visible = false;

                // Mappings hidden after an abort.
                btnOldTableIDMappings.Visibility = BarItemVisibility.Never;
                // Column chooser hidden after an abort.
                btnSelectColumns.Visibility = BarItemVisibility.Never;
            }
            else if (m_formState == MainFormState.ShowingCliExport)
            {
                // File-export mode hides grid commands but keeps table-ID mappings.
                rpgActions.Visible = false;
                // Results hidden in file-export mode.
                rpgResults.Visible = false;
                // View page hidden in file-export mode.
                rpView.Visible = false;

                // No column chooser without a grid.
                btnSelectColumns.Visibility = BarItemVisibility.Never;
            }
            else
            {
                // No project yet: only New, Open and application-level tools stay visible.
                rpgActions.Visible = false;
                // Results hidden with no project.
                rpgResults.Visible = false;
                // View page hidden with no project.
                rpView.Visible = false;

                // Save hidden with no project.
                btnSaveProject.Visibility = BarItemVisibility.Never;
                // Project settings hidden with no project.
                btnProjectSettings.Visibility = BarItemVisibility.Never;
                // Refresh hidden with no project.
                btnRefreshProject.Visibility = BarItemVisibility.Never;

                // Mappings hidden with no project.
                btnOldTableIDMappings.Visibility = BarItemVisibility.Never;

                // Column chooser hidden with no project.
                btnSelectColumns.Visibility = BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// Shows the product name alone, or "ProjectName - SelsaRen Log".
        /// </summary>
        private void UpdateFormCaption()
        {
            // No project: product name only.
            if (CurrentLogProject == null)
            {
                // Plain product name.
                this.Text = "SelsaRen Log";
            }
            else
            {
                // A project named "*" gets a "Session" prefix, so the caption reads "Session* -
                // SelsaRen Log".
                if (CurrentLogProject.ProjectName.Equals("*"))
                {
                    // Puts "Session" before the "*" name.
                    this.Text = String.Format(CultureInfo.CurrentCulture, "{0} - {1}", "Session" + CurrentLogProject.ProjectName, "SelsaRen Log");
                }
                else
                {
                    // Normal project names are shown as they are.
                    this.Text = String.Format(CultureInfo.CurrentCulture, "{0} - {1}", CurrentLogProject.ProjectName, "SelsaRen Log");
                }
            }
        }

        /// <summary>
        /// Raised by the grid's OnCommandsUpdate; re-posts itself to the UI thread, then refreshes
        /// the database labels and commands.
        /// </summary>
        private void UpdateFromGridCallback()
        {
            // Checks whether the call came from a worker thread.
            if (InvokeRequired)
            {
                // Runs the same method on the UI thread and waits for it.
                Invoke(new Action(UpdateFromGridCallback));
            }
            else
            {
                // Refreshes the server and database labels.
                UpdateStatusBarDatabase();
                // Refreshes ribbon commands for the current state.
                UpdateCommandsVisibility();
            }
        }

        /// <summary>
        /// Raised by the hosted control's OnShowProgress; disables the Home groups and grid context
        /// menu until ProgressFinished runs.
        /// </summary>
        public void DisableAllControls()
        {
            // Read by UpdateCommandsVisibility.
            m_operationInProgress = true;

            // Refreshes the server and database labels.
            UpdateStatusBarDatabase();
            // Applies the disabled state to the ribbon.
            UpdateCommandsVisibility();
        }

        /// <summary>
        /// Raised by OnHideProgress; clears the progress flag and enables the commands again.
        /// </summary>
        public void ProgressFinished()
        {
            // Lets UpdateCommandsVisibility enable the groups again.
            m_operationInProgress = false;

            // Refreshes the server and database labels.
            UpdateStatusBarDatabase();
            // Applies the enabled state to the ribbon.
            UpdateCommandsVisibility();
        }

        /// <summary>
        /// Sets the state from the project's outputs alone. It never sets AuditAborted, so a rerun
        /// after an abort starts again from the project's outputs.
        /// </summary>
        private void UpdateMainFormState()
        {
            // A null project, null outputs or an empty list all give NotCompletedConnectionWizard.
            if (CurrentLogProject != null && CurrentLogProject.Outputs != null && CurrentLogProject.Outputs.Count > 0)
            {
                // OutputsToGrid false: the outputs go to files, handled by ProcessToFile.
                if (CurrentLogProject.OutputsToGrid == false)
                {
                    // File-export state.
                    m_formState = MainFormState.ShowingCliExport;
                }
                else
                {
                    // Grid state.
                    m_formState = MainFormState.ShowingGridView;
                }
            }
            else
            {
                // No usable outputs.
                m_formState = MainFormState.NotCompletedConnectionWizard;
            }
        }

        /// <summary>
        /// Shows the summary button with checked and excluded counts only in the grid state. With
        /// 100 rows and 30 checked it reads "Checked: 30 / 100   Excluded: 70 / 100".
        /// </summary>
        private void UpdateStatusBar()
        {
            // Checks whether the call came from a worker thread.
            if (InvokeRequired)
            {
                // Runs on the UI thread and waits for it.
                Invoke(new Action(UpdateStatusBar));
            }
            else
            {
                // Needs both a grid control and the grid state.
                if (m_usrProject != null && m_formState == MainFormState.ShowingGridView)
                {
                    // Excluded is the row count minus the checked count, and both use the total as
                    // denominator.
                    btnSummary.Caption = string.Format(CultureInfo.InvariantCulture, "Checked: {0} / {1}   Excluded: {2} / {3}", m_usrProject.MainGrid.OptimizedGrid.CheckedRows.Count, m_usrProject.MainGrid.OptimizedGrid.RowsCount, m_usrProject.MainGrid.OptimizedGrid.RowsCount - m_usrProject.MainGrid.OptimizedGrid.CheckedRows.Count, m_usrProject.MainGrid.OptimizedGrid.RowsCount);
                    // Shows the summary button.
                    btnSummary.Visibility = BarItemVisibility.Always;
                }
                else
                {
                    // Hides the summary button outside the grid state.
                    btnSummary.Visibility = BarItemVisibility.Never;
                }
            }
        }

        /// <summary>
        /// Also called from a thread-pool callback, so it may marshal itself onto the UI thread
        /// before touching the labels.
        /// </summary>
        private void UpdateStatusBarDatabase()
        {   
            // Checks whether the call came from a worker thread.
            if (InvokeRequired)
            {
                // Runs on the UI thread and waits for it.
                Invoke(new Action(UpdateStatusBarDatabase));
            }
            else
            {
                // Labels are hidden when there is no project or the audit aborted.
                if (m_formState == MainFormState.NotCompletedConnectionWizard ||
                    m_formState == MainFormState.AuditAborted)
                {
                    // Server label hidden.
                    lblServer.Visibility = BarItemVisibility.Never;
                    // Database label hidden.
                    lblDatabase.Visibility = BarItemVisibility.Never;
                }
                else
                {
                    // Without a project database, the labels keep their previous visibility and
                    // captions.
                    if (CurrentLogProject != null && CurrentLogProject.ProjectDatabase != null)
                    {
                        // Server label shown.
                        lblServer.Visibility = BarItemVisibility.Always;
                        // Database label shown.
                        lblDatabase.Visibility = BarItemVisibility.Always;

                        // Database name shown in the status bar.
                        lblDatabase.Caption = string.Format(CultureInfo.CurrentCulture, "{0}", CurrentLogProject.ProjectDatabase.Name);
                        // Server instance name shown in the status bar.
                        lblServer.Caption = string.Format(CultureInfo.CurrentCulture, "{0}", CurrentLogProject.ProjectDatabase.ServerInstanceName);
                    }
                }
            }
        }

        /// <summary>
        /// Wait-callback signature for QueueUserWorkItem; the state argument is ignored.
        /// </summary>
        private void UpdateStatusBarDatabaseCallback(object state)
        {
            // Marshals to the UI thread inside.
            UpdateStatusBarDatabase();
        }

        /// <summary>
        /// Picks the Show or Hide text for each panel toggle from its current Down state.
        /// </summary>
        private void UpdateToolTips()
        {
            // Operation details tooltip follows its toggle.
            btnShowOperationDetails.SuperTip = CreateSuperTip(btnShowOperationDetails.Down ? GuiStrings.TooltipHideOperationDetailsPanel : GuiStrings.TooltipShowOperationDetailsPanel);
            // Row history tooltip follows its toggle.
            btnShowRowHistory.SuperTip = CreateSuperTip(btnShowRowHistory.Down ? GuiStrings.TooltipHideRowHistoryPanel : GuiStrings.TooltipShowRowHistoryPanel);
            // Undo script tooltip follows its toggle.
            btnShowUndoScript.SuperTip = CreateSuperTip(btnShowUndoScript.Down ? GuiStrings.TooltipHideUndoScriptPanel : GuiStrings.TooltipShowUndoScriptPanel);
            // Redo script tooltip follows its toggle.
            btnShowRedoScript.SuperTip = CreateSuperTip(btnShowRedoScript.Down ? GuiStrings.TooltipHideRedoScriptPanel : GuiStrings.TooltipShowRedoScriptPanel);
            // Transaction information tooltip follows its toggle.
            btnShowTransactionInformation.SuperTip = CreateSuperTip(btnShowTransactionInformation.Down ? GuiStrings.TooltipHideTransactionInformatioPanel : GuiStrings.TooltipShowTransactionInformatioPanel);
            // Filter tooltip follows its toggle.
            btnShowFilter.SuperTip = CreateSuperTip(btnShowFilter.Down ? GuiStrings.HideFilterRow : GuiStrings.ShowFilterRow); ;
        }

        /// <summary>
        /// Removes any hosted control and builds the one for m_formState. Events are wired before
        /// the grid is added and initialized. Other states leave the panel empty, and the caller
        /// refreshes commands.
        /// </summary>
        private void UpdateUIFromProject()
        {
            // Summary button updated on the UI thread at once.
            UpdateStatusBar();
            // The database labels are refreshed from the thread pool; that method marshals back
            // through Invoke.
            System.Threading.ThreadPool.QueueUserWorkItem(UpdateStatusBarDatabaseCallback);

            // Clears the old control so at most one is hosted.
            RemoveProjectControls();

            // Grid state: build and wire the grid control.
            if (m_formState == MainFormState.ShowingGridView)
            {
                // Fresh grid for each rebuild.
                m_usrProject = new ProcessToGrid();
                // The grid's find request flips btnFind.
                m_usrProject.MainGrid.OnShowFind += new Action(ToggleFind);
                // Progress start disables the ribbon.
                m_usrProject.MainGrid.OnShowProgress += new Action(DisableAllControls);
                // Progress end enables the ribbon again.
                m_usrProject.MainGrid.OnHideProgress += new Action(ProgressFinished);
                // Checked-row changes update button enablement and counts.
                m_usrProject.MainGrid.OptimizedGrid.CheckedChanged += new EventHandler(OptimizedGrid_SelectionChanged);
                // The grid can ask for a full reprocess.
                m_usrProject.MainGrid.RefreshRequest += new EventHandler<EventArgs>(MainGrid_RefreshRequest);
                // Command refresh requests from the grid.
                m_usrProject.MainGrid.OnCommandsUpdate += new Action(UpdateFromGridCallback);
                // Fills the panel.
                m_usrProject.Dock = DockStyle.Fill;
                // Added before ControlInitialize.
                pnlMainContainer.Controls.Add(m_usrProject);
                // The view model wraps the current project.
                m_usrProject.ControlInitialize(new ProjectViewModel(CurrentLogProject));
                // Panel visibility comes from saved options, then UpdateCommandsVisibility copies
                // it into the toggles.
                m_usrProject.ShowFilter = LogCommon.RootOptions.ShowFilterRow;
                // Operation details panel restored from options.
                m_usrProject.OperationDetailsVisible = LogCommon.RootOptions.ShowOperationDetails;
                // Row history panel restored from options.
                m_usrProject.RowHistoryVisible = LogCommon.RootOptions.ShowRowHistory;
                // Undo script panel restored from options.
                m_usrProject.UndoScriptVisible = LogCommon.RootOptions.ShowUndoScript;
                // Redo script panel restored from options.
                m_usrProject.RedoScriptVisible = LogCommon.RootOptions.ShowRedoScript;
                // Transaction information panel restored from options.
                m_usrProject.TransactionInformationVisible = LogCommon.RootOptions.ShowTransactionInformation;

                // Applies grid-state commands.
                UpdateCommandsVisibility();
            }
            else if (m_formState == MainFormState.ShowingCliExport)
            {
                // Fresh file-export control.
                m_usrProcessToFile = new ProcessToFile();

                // Setting Parent adds the control to the panel.
                m_usrProcessToFile.Parent = pnlMainContainer;
                // Fills the panel.
                m_usrProcessToFile.Dock = DockStyle.Fill;
                // Progress end enables the ribbon again.
                m_usrProcessToFile.OnHideProgress += new Action(ProgressFinished);
                // Progress start disables the ribbon.
                m_usrProcessToFile.OnShowProgress += new Action(DisableAllControls);

                // Applies file-export commands.
                UpdateCommandsVisibility();
            }

            // Repaints the form after the swap.
            Invalidate();
        }

        /// <summary>
        /// Disposes the components container, which holds the design-time popups, then the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only on explicit disposal and when the container exists.
            if (disposing && (components != null))
            {
                // Disposes components registered with the container.
                components.Dispose();
            }
            // Base form cleanup.
            base.Dispose(disposing);
        }

        #region Main form toolbox function codes - ribbon, buttons

        /// <summary>
        /// Container for the popup menus created during component setup; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the ribbon with the Home, View and Resources pages, the Save, Before-After and
        /// Export drop-down popups, the status bar and the central panel, and wires the click and
        /// form events. BeginInit/EndInit bracket the ribbon setup. The fill panel is added before
        /// the status bar and ribbon so it takes only the space they leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.rbnMain = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.btnNewProject = new DevExpress.XtraBars.BarButtonItem();
            this.btnOpenProject = new DevExpress.XtraBars.BarButtonItem();
            this.btnProjectSettings = new DevExpress.XtraBars.BarButtonItem();
            this.btnSaveProject = new DevExpress.XtraBars.BarButtonItem();
            this.popupSave = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnSaveAsProject = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefreshProject = new DevExpress.XtraBars.BarButtonItem();
            this.btnUndo = new DevExpress.XtraBars.BarButtonItem();
            this.btnRedo = new DevExpress.XtraBars.BarButtonItem();
            this.btnBeforeAfter = new DevExpress.XtraBars.BarButtonItem();
            this.popupBeforeAfter = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnBeforeAfterXML = new DevExpress.XtraBars.BarButtonItem();
            this.btnBeforeAfterHTML = new DevExpress.XtraBars.BarButtonItem();
            this.btnBeforeAfterSQLScript = new DevExpress.XtraBars.BarButtonItem();
            this.btnBeforeAfterSQLBulk = new DevExpress.XtraBars.BarButtonItem();
            this.btnBeforeAfterDatabase = new DevExpress.XtraBars.BarButtonItem();
            this.btnExport = new DevExpress.XtraBars.BarButtonItem();
            this.popupExport = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnExportXML = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportCSV = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportHTML = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportSQLScript = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportSQLBulk = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportDatabase = new DevExpress.XtraBars.BarButtonItem();
            this.btnFind = new DevExpress.XtraBars.BarButtonItem();
            this.btnCopyToClipboard = new DevExpress.XtraBars.BarButtonItem();
            this.btnSelectAllOperationsInTransaction = new DevExpress.XtraBars.BarButtonItem();
            this.btnOldTableIDMappings = new DevExpress.XtraBars.BarButtonItem();
            this.btnApplicationOptions = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowFilter = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowOperationDetails = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowRowHistory = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowUndoScript = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowRedoScript = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowTransactionInformation = new DevExpress.XtraBars.BarButtonItem();
            this.btnHelp = new DevExpress.XtraBars.BarButtonItem();
            this.btnSendLogs = new DevExpress.XtraBars.BarButtonItem();
            this.btnSupportCenter = new DevExpress.XtraBars.BarButtonItem();
            this.btnProductPage = new DevExpress.XtraBars.BarButtonItem();
            this.btnAbout = new DevExpress.XtraBars.BarButtonItem();
            this.btnContactUs = new DevExpress.XtraBars.BarButtonItem();
            this.btnActivate = new DevExpress.XtraBars.BarButtonItem();
            this.btnGetUpdates = new DevExpress.XtraBars.BarButtonItem();
            this.lblDatabase = new DevExpress.XtraBars.BarStaticItem();
            this.lblServer = new DevExpress.XtraBars.BarStaticItem();
            this.btnSummary = new DevExpress.XtraBars.BarButtonItem();
            this.btnAutoSizeColumns = new DevExpress.XtraBars.BarButtonItem();
            this.btnSelectColumns = new DevExpress.XtraBars.BarButtonItem();
            this.skinRibbonGalleryBarItem1 = new DevExpress.XtraBars.SkinRibbonGalleryBarItem();
            this.skinRibbonGalleryBarItem2 = new DevExpress.XtraBars.SkinRibbonGalleryBarItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.rpHome = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgProject = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgActions = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgResults = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgTools = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpView = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgShowPanels = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpResources = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgSupport = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgAbout = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgPurchaseAndUpgrade = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.pnlMainContainer = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.rbnMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupBeforeAfter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // rbnMain
            // 
            this.rbnMain.AllowMinimizeRibbon = false;
            this.rbnMain.ExpandCollapseItem.Id = 0;
            this.rbnMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.rbnMain.ExpandCollapseItem,
            this.btnNewProject,
            this.btnOpenProject,
            this.btnProjectSettings,
            this.btnSaveProject,
            this.btnRefreshProject,
            this.btnSaveAsProject,
            this.btnUndo,
            this.btnRedo,
            this.btnBeforeAfter,
            this.btnExport,
            this.btnFind,
            this.btnCopyToClipboard,
            this.btnSelectAllOperationsInTransaction,
            this.btnOldTableIDMappings,
            this.btnApplicationOptions,
            this.btnShowFilter,
            this.btnShowOperationDetails,
            this.btnShowRowHistory,
            this.btnShowUndoScript,
            this.btnShowRedoScript,
            this.btnShowTransactionInformation,
            this.btnHelp,
            this.btnSendLogs,
            this.btnSupportCenter,
            this.btnProductPage,
            this.btnAbout,
            this.btnContactUs,
            this.btnActivate,
            this.btnGetUpdates,
            this.lblDatabase,
            this.lblServer,
            this.btnSummary,
            this.btnBeforeAfterXML,
            this.btnBeforeAfterHTML,
            this.btnBeforeAfterSQLScript,
            this.btnBeforeAfterSQLBulk,
            this.btnBeforeAfterDatabase,
            this.btnExportXML,
            this.btnExportCSV,
            this.btnExportHTML,
            this.btnExportSQLScript,
            this.btnExportSQLBulk,
            this.btnExportDatabase,
            this.btnAutoSizeColumns,
            this.btnSelectColumns,
            this.skinRibbonGalleryBarItem1,
            this.skinRibbonGalleryBarItem2,
            this.barButtonItem1});
            this.rbnMain.Location = new System.Drawing.Point(0, 0);
            this.rbnMain.MaxItemId = 8;
            this.rbnMain.Name = "rbnMain";
            this.rbnMain.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpHome,
            this.rpView,
            this.rpResources});
            this.rbnMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1});
            this.rbnMain.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            this.rbnMain.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.rbnMain.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.rbnMain.ShowToolbarCustomizeItem = false;
            this.rbnMain.Size = new System.Drawing.Size(998, 147);
            this.rbnMain.StatusBar = this.ribbonStatusBar;
            this.rbnMain.Toolbar.ShowCustomizeItem = false;
            this.rbnMain.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // btnNewProject
            // 
            this.btnNewProject.Caption = "New";
            this.btnNewProject.Glyph = SelsaRen.Log.Gui.Properties.Resources.Project_New;
            this.btnNewProject.Id = 1;
            this.btnNewProject.Name = "btnNewProject";
            this.btnNewProject.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnNewProject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNewProject_ItemClick);
            // 
            // btnOpenProject
            // 
            this.btnOpenProject.Caption = "Open";
            this.btnOpenProject.Glyph = SelsaRen.Log.Gui.Properties.Resources.Project_Open;
            this.btnOpenProject.Id = 2;
            this.btnOpenProject.Name = "btnOpenProject";
            this.btnOpenProject.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnOpenProject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOpenProject_ItemClick);
            // 
            // btnProjectSettings
            // 
            this.btnProjectSettings.Caption = "Settings";
            this.btnProjectSettings.Glyph = SelsaRen.Log.Gui.Properties.Resources.Project_Edit;
            this.btnProjectSettings.Id = 3;
            this.btnProjectSettings.Name = "btnProjectSettings";
            this.btnProjectSettings.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnProjectSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnProjectSettings_ItemClick);
            // 
            // btnSaveProject
            // 
            this.btnSaveProject.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnSaveProject.Caption = "Save";
            this.btnSaveProject.DropDownControl = this.popupSave;
            this.btnSaveProject.Glyph = SelsaRen.Log.Gui.Properties.Resources.Project_Save;
            this.btnSaveProject.Id = 4;
            this.btnSaveProject.Name = "btnSaveProject";
            this.btnSaveProject.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSaveProject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSaveProject_ItemClick);
            // 
            // popupSave
            // 
            this.popupSave.ItemLinks.Add(this.btnSaveAsProject);
            this.popupSave.Name = "popupSave";
            this.popupSave.Ribbon = this.rbnMain;
            // 
            // btnSaveAsProject
            // 
            this.btnSaveAsProject.Caption = "Save as";
            this.btnSaveAsProject.Glyph = SelsaRen.Log.Gui.Properties.Resources.SaveAs;
            this.btnSaveAsProject.Id = 6;
            this.btnSaveAsProject.Name = "btnSaveAsProject";
            this.btnSaveAsProject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSaveAsProject_ItemClick);
            // 
            // btnRefreshProject
            // 
            this.btnRefreshProject.Caption = "Refresh";
            this.btnRefreshProject.Glyph = SelsaRen.Log.Gui.Properties.Resources.Table_Refresh;
            this.btnRefreshProject.Id = 5;
            this.btnRefreshProject.Name = "btnRefreshProject";
            this.btnRefreshProject.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnRefreshProject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefreshProject_ItemClick);
            // 
            // btnUndo
            // 
            this.btnUndo.Caption = "Undo";
            this.btnUndo.Glyph = SelsaRen.Log.Gui.Properties.Resources.UndoScript;
            this.btnUndo.Id = 7;
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnUndo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUndo_ItemClick);
            // 
            // btnRedo
            // 
            this.btnRedo.Caption = "Redo";
            this.btnRedo.Glyph = SelsaRen.Log.Gui.Properties.Resources.RedoScript;
            this.btnRedo.Id = 8;
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnRedo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRedo_ItemClick);
            // 
            // btnBeforeAfter
            // 
            this.btnBeforeAfter.ActAsDropDown = true;
            this.btnBeforeAfter.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnBeforeAfter.Caption = "Before-After";
            this.btnBeforeAfter.DropDownControl = this.popupBeforeAfter;
            this.btnBeforeAfter.Glyph = SelsaRen.Log.Gui.Properties.Resources.BeforeAfter;
            this.btnBeforeAfter.Id = 9;
            this.btnBeforeAfter.Name = "btnBeforeAfter";
            this.btnBeforeAfter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // popupBeforeAfter
            // 
            this.popupBeforeAfter.ItemLinks.Add(this.btnBeforeAfterXML);
            this.popupBeforeAfter.ItemLinks.Add(this.btnBeforeAfterHTML);
            this.popupBeforeAfter.ItemLinks.Add(this.btnBeforeAfterSQLScript);
            this.popupBeforeAfter.ItemLinks.Add(this.btnBeforeAfterSQLBulk);
            this.popupBeforeAfter.ItemLinks.Add(this.btnBeforeAfterDatabase);
            this.popupBeforeAfter.Name = "popupBeforeAfter";
            this.popupBeforeAfter.Ribbon = this.rbnMain;
            // 
            // btnBeforeAfterXML
            // 
            this.btnBeforeAfterXML.Caption = "XML";
            this.btnBeforeAfterXML.Glyph = SelsaRen.Log.Gui.Properties.Resources.Export_XML;
            this.btnBeforeAfterXML.Id = 34;
            this.btnBeforeAfterXML.Name = "btnBeforeAfterXML";
            this.btnBeforeAfterXML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBeforeAfterXML_ItemClick);
            // 
            // btnBeforeAfterHTML
            // 
            this.btnBeforeAfterHTML.Caption = "HTML";
            this.btnBeforeAfterHTML.Glyph = SelsaRen.Log.Gui.Properties.Resources.Export_HTML;
            this.btnBeforeAfterHTML.Id = 35;
            this.btnBeforeAfterHTML.Name = "btnBeforeAfterHTML";
            this.btnBeforeAfterHTML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBeforeAfterHTML_ItemClick);
            // 
            // btnBeforeAfterSQLScript
            // 
            this.btnBeforeAfterSQLScript.Caption = "SQL Script";
            this.btnBeforeAfterSQLScript.Glyph = SelsaRen.Log.Gui.Properties.Resources.ExportToSQL_Script;
            this.btnBeforeAfterSQLScript.Id = 36;
            this.btnBeforeAfterSQLScript.Name = "btnBeforeAfterSQLScript";
            this.btnBeforeAfterSQLScript.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBeforeAfterSQLScript_ItemClick);
            // 
            // btnBeforeAfterSQLBulk
            // 
            this.btnBeforeAfterSQLBulk.Caption = "SQL Bulk";
            this.btnBeforeAfterSQLBulk.Glyph = SelsaRen.Log.Gui.Properties.Resources.ExportToSQL_Bulk;
            this.btnBeforeAfterSQLBulk.Id = 37;
            this.btnBeforeAfterSQLBulk.Name = "btnBeforeAfterSQLBulk";
            this.btnBeforeAfterSQLBulk.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBeforeAfterSQLBulk_ItemClick);
            // 
            // btnBeforeAfterDatabase
            // 
            this.btnBeforeAfterDatabase.Caption = "Database";
            this.btnBeforeAfterDatabase.Glyph = SelsaRen.Log.Gui.Properties.Resources.ExportToDatabase;
            this.btnBeforeAfterDatabase.Id = 38;
            this.btnBeforeAfterDatabase.Name = "btnBeforeAfterDatabase";
            this.btnBeforeAfterDatabase.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBeforeAfterDatabase_ItemClick);
            // 
            // btnExport
            // 
            this.btnExport.ActAsDropDown = true;
            this.btnExport.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnExport.Caption = "Export";
            this.btnExport.DropDownControl = this.popupExport;
            this.btnExport.Glyph = SelsaRen.Log.Gui.Properties.Resources.Table_Export;
            this.btnExport.Id = 10;
            this.btnExport.Name = "btnExport";
            this.btnExport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // popupExport
            // 
            this.popupExport.ItemLinks.Add(this.btnExportXML);
            this.popupExport.ItemLinks.Add(this.btnExportCSV);
            this.popupExport.ItemLinks.Add(this.btnExportHTML);
            this.popupExport.ItemLinks.Add(this.btnExportSQLScript);
            this.popupExport.ItemLinks.Add(this.btnExportSQLBulk);
            this.popupExport.ItemLinks.Add(this.btnExportDatabase);
            this.popupExport.Name = "popupExport";
            this.popupExport.Ribbon = this.rbnMain;
            // 
            // btnExportXML
            // 
            this.btnExportXML.Caption = "XML";
            this.btnExportXML.Glyph = SelsaRen.Log.Gui.Properties.Resources.Export_XML;
            this.btnExportXML.Id = 39;
            this.btnExportXML.Name = "btnExportXML";
            this.btnExportXML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportXML_ItemClick);
            // 
            // btnExportCSV
            // 
            this.btnExportCSV.Caption = "CSV";
            this.btnExportCSV.Glyph = SelsaRen.Log.Gui.Properties.Resources.Export_CSV;
            this.btnExportCSV.Id = 40;
            this.btnExportCSV.Name = "btnExportCSV";
            this.btnExportCSV.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportCSV_ItemClick);
            // 
            // btnExportHTML
            // 
            this.btnExportHTML.Caption = "HTML";
            this.btnExportHTML.Glyph = SelsaRen.Log.Gui.Properties.Resources.Export_HTML;
            this.btnExportHTML.Id = 41;
            this.btnExportHTML.Name = "btnExportHTML";
            this.btnExportHTML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportHTML_ItemClick);
            // 
            // btnExportSQLScript
            // 
            this.btnExportSQLScript.Caption = "SQL Script";
            this.btnExportSQLScript.Glyph = SelsaRen.Log.Gui.Properties.Resources.ExportToSQL_Script;
            this.btnExportSQLScript.Id = 42;
            this.btnExportSQLScript.Name = "btnExportSQLScript";
            this.btnExportSQLScript.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportSQLScript_ItemClick);
            // 
            // btnExportSQLBulk
            // 
            this.btnExportSQLBulk.Caption = "SQL Bulk";
            this.btnExportSQLBulk.Glyph = SelsaRen.Log.Gui.Properties.Resources.ExportToSQL_Bulk;
            this.btnExportSQLBulk.Id = 43;
            this.btnExportSQLBulk.Name = "btnExportSQLBulk";
            this.btnExportSQLBulk.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportSQLBulk_ItemClick);
            // 
            // btnExportDatabase
            // 
            this.btnExportDatabase.Caption = "Database";
            this.btnExportDatabase.Glyph = SelsaRen.Log.Gui.Properties.Resources.ExportToDatabase;
            this.btnExportDatabase.Id = 44;
            this.btnExportDatabase.Name = "btnExportDatabase";
            this.btnExportDatabase.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportDatabase_ItemClick);
            // 
            // btnFind
            // 
            this.btnFind.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnFind.Caption = "Find";
            this.btnFind.Glyph = SelsaRen.Log.Gui.Properties.Resources.Search;
            this.btnFind.Id = 11;
            this.btnFind.Name = "btnFind";
            this.btnFind.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnFind.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFind_DownChanged);
            // 
            // btnCopyToClipboard
            // 
            this.btnCopyToClipboard.Caption = "Copy";
            this.btnCopyToClipboard.Glyph = SelsaRen.Log.Gui.Properties.Resources.Copy;
            this.btnCopyToClipboard.Id = 12;
            this.btnCopyToClipboard.Name = "btnCopyToClipboard";
            this.btnCopyToClipboard.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnCopyToClipboard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCopyToClipboard_ItemClick);
            // 
            // btnSelectAllOperationsInTransaction
            // 
            this.btnSelectAllOperationsInTransaction.Caption = "Select transaction";
            this.btnSelectAllOperationsInTransaction.Glyph = SelsaRen.Log.Gui.Properties.Resources.SelectTransaction;
            this.btnSelectAllOperationsInTransaction.Id = 13;
            this.btnSelectAllOperationsInTransaction.Name = "btnSelectAllOperationsInTransaction";
            this.btnSelectAllOperationsInTransaction.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSelectAllOperationsInTransaction.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSelectAllOperationsInTransaction_ItemClick);
            // 
            // btnOldTableIDMappings
            // 
            this.btnOldTableIDMappings.Caption = "Old table ID mappings";
            this.btnOldTableIDMappings.Glyph = SelsaRen.Log.Gui.Properties.Resources.Table_Mapping;
            this.btnOldTableIDMappings.Id = 14;
            this.btnOldTableIDMappings.Name = "btnOldTableIDMappings";
            this.btnOldTableIDMappings.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnOldTableIDMappings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOldTableIDMappings_ItemClick);
            // 
            // btnApplicationOptions
            // 
            this.btnApplicationOptions.Caption = "Application options";
            this.btnApplicationOptions.Glyph = SelsaRen.Log.Gui.Properties.Resources.Tools;
            this.btnApplicationOptions.Id = 15;
            this.btnApplicationOptions.Name = "btnApplicationOptions";
            this.btnApplicationOptions.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnApplicationOptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnApplicationOptions_ItemClick);
            // 
            // btnShowFilter
            // 
            this.btnShowFilter.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnShowFilter.Caption = "Filter";
            this.btnShowFilter.Down = true;
            this.btnShowFilter.Glyph = SelsaRen.Log.Gui.Properties.Resources.Filter;
            this.btnShowFilter.Id = 16;
            this.btnShowFilter.Name = "btnShowFilter";
            this.btnShowFilter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnShowFilter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowFilter_ItemClick);
            // 
            // btnShowOperationDetails
            // 
            this.btnShowOperationDetails.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnShowOperationDetails.Caption = "Operation details";
            this.btnShowOperationDetails.Down = true;
            this.btnShowOperationDetails.Glyph = SelsaRen.Log.Gui.Properties.Resources.Operation_Details;
            this.btnShowOperationDetails.Id = 17;
            this.btnShowOperationDetails.Name = "btnShowOperationDetails";
            this.btnShowOperationDetails.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnShowOperationDetails.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowOperationDetails_ItemClick);
            // 
            // btnShowRowHistory
            // 
            this.btnShowRowHistory.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnShowRowHistory.Caption = "Row history";
            this.btnShowRowHistory.Down = true;
            this.btnShowRowHistory.Glyph = SelsaRen.Log.Gui.Properties.Resources.Row_History;
            this.btnShowRowHistory.Id = 18;
            this.btnShowRowHistory.Name = "btnShowRowHistory";
            this.btnShowRowHistory.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnShowRowHistory.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowRowHistory_ItemClick);
            // 
            // btnShowUndoScript
            // 
            this.btnShowUndoScript.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnShowUndoScript.Caption = "Undo script";
            this.btnShowUndoScript.Down = true;
            this.btnShowUndoScript.Glyph = SelsaRen.Log.Gui.Properties.Resources.UndoScript;
            this.btnShowUndoScript.Id = 19;
            this.btnShowUndoScript.Name = "btnShowUndoScript";
            this.btnShowUndoScript.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnShowUndoScript.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowUndoScript_ItemClick);
            // 
            // btnShowRedoScript
            // 
            this.btnShowRedoScript.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnShowRedoScript.Caption = "Redo script";
            this.btnShowRedoScript.Down = true;
            this.btnShowRedoScript.Glyph = SelsaRen.Log.Gui.Properties.Resources.RedoScript;
            this.btnShowRedoScript.Id = 20;
            this.btnShowRedoScript.Name = "btnShowRedoScript";
            this.btnShowRedoScript.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnShowRedoScript.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowRedoScript_ItemClick);
            // 
            // btnShowTransactionInformation
            // 
            this.btnShowTransactionInformation.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnShowTransactionInformation.Caption = "Transaction information";
            this.btnShowTransactionInformation.Down = true;
            this.btnShowTransactionInformation.Glyph = SelsaRen.Log.Gui.Properties.Resources.Transaction_Information;
            this.btnShowTransactionInformation.Id = 21;
            this.btnShowTransactionInformation.Name = "btnShowTransactionInformation";
            this.btnShowTransactionInformation.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnShowTransactionInformation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowTransactionInformation_ItemClick);
            // 
            // btnHelp
            // 
            this.btnHelp.Caption = "Help";
            this.btnHelp.Glyph = SelsaRen.Log.Gui.Properties.Resources.Help;
            this.btnHelp.Id = 22;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHelp_ItemClick);
            // 
            // btnSendLogs
            // 
            this.btnSendLogs.Caption = "Send logs";
            this.btnSendLogs.Glyph = SelsaRen.Log.Gui.Properties.Resources.Send_Logs;
            this.btnSendLogs.Id = 23;
            this.btnSendLogs.Name = "btnSendLogs";
            this.btnSendLogs.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSendLogs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSendLogs_ItemClick);
            // 
            // btnSupportCenter
            // 
            this.btnSupportCenter.Caption = "Support center";
            this.btnSupportCenter.Glyph = SelsaRen.Log.Gui.Properties.Resources.Support_Center;
            this.btnSupportCenter.Id = 24;
            this.btnSupportCenter.Name = "btnSupportCenter";
            this.btnSupportCenter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSupportCenter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSupportCenter_ItemClick);
            // 
            // btnProductPage
            // 
            this.btnProductPage.Caption = "Product page";
            this.btnProductPage.Glyph = SelsaRen.Log.Gui.Properties.Resources.Product_Page;
            this.btnProductPage.Id = 25;
            this.btnProductPage.Name = "btnProductPage";
            this.btnProductPage.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnProductPage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnProductPage_ItemClick);
            // 
            // btnAbout
            // 
            this.btnAbout.Caption = "About";
            this.btnAbout.Glyph = SelsaRen.Log.Gui.Properties.Resources.About;
            this.btnAbout.Id = 26;
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAbout_ItemClick);
            // 
            // btnContactUs
            // 
            this.btnContactUs.Caption = "Contact us";
            this.btnContactUs.Glyph = SelsaRen.Log.Gui.Properties.Resources.Contact_Us;
            this.btnContactUs.Id = 27;
            this.btnContactUs.Name = "btnContactUs";
            this.btnContactUs.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnContactUs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnContactUs_ItemClick);
            // 
            // btnActivate
            // 
            this.btnActivate.Caption = "Activate";
            this.btnActivate.Glyph = SelsaRen.Log.Gui.Properties.Resources.Activation_Module;
            this.btnActivate.Id = 28;
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnActivate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnActivate_ItemClick);
            // 
            // btnGetUpdates
            // 
            this.btnGetUpdates.Caption = "Get updates";
            this.btnGetUpdates.Glyph = SelsaRen.Log.Gui.Properties.Resources.App_Updater;
            this.btnGetUpdates.Id = 29;
            this.btnGetUpdates.Name = "btnGetUpdates";
            this.btnGetUpdates.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnGetUpdates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGetUpdates_ItemClick);
            // 
            // lblDatabase
            // 
            this.lblDatabase.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.lblDatabase.Caption = "Database:";
            this.lblDatabase.Glyph = SelsaRen.Log.Gui.Properties.Resources.Database_status_small;
            this.lblDatabase.Id = 31;
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.TextAlignment = System.Drawing.StringAlignment.Near;
            this.lblDatabase.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // lblServer
            // 
            this.lblServer.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.lblServer.Caption = "Server:";
            this.lblServer.Glyph = SelsaRen.Log.Gui.Properties.Resources.Server_status_small;
            this.lblServer.Id = 32;
            this.lblServer.Name = "lblServer";
            this.lblServer.TextAlignment = System.Drawing.StringAlignment.Near;
            this.lblServer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // btnSummary
            // 
            this.btnSummary.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnSummary.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.btnSummary.Caption = "Checked:";
            this.btnSummary.Glyph = SelsaRen.Log.Gui.Properties.Resources.Chart_status_small;
            this.btnSummary.Id = 33;
            this.btnSummary.Name = "btnSummary";
            this.btnSummary.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnSummary.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSummary_ItemClick);
            // 
            // btnAutoSizeColumns
            // 
            this.btnAutoSizeColumns.Caption = "Auto size columns";
            this.btnAutoSizeColumns.Glyph = SelsaRen.Log.Gui.Properties.Resources.Column_autosize;
            this.btnAutoSizeColumns.Id = 3;
            this.btnAutoSizeColumns.Name = "btnAutoSizeColumns";
            this.btnAutoSizeColumns.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnAutoSizeColumns.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAutoSizeColumns_ItemClick);
            // 
            // btnSelectColumns
            // 
            this.btnSelectColumns.Caption = "Select columns";
            this.btnSelectColumns.Glyph = SelsaRen.Log.Gui.Properties.Resources.SelectColumns;
            this.btnSelectColumns.Id = 4;
            this.btnSelectColumns.Name = "btnSelectColumns";
            this.btnSelectColumns.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSelectColumns.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSelectColumns_ItemClick);
            // 
            // skinRibbonGalleryBarItem1
            // 
            this.skinRibbonGalleryBarItem1.Caption = "skinRibbonGalleryBarItem1";
            this.skinRibbonGalleryBarItem1.Id = 5;
            this.skinRibbonGalleryBarItem1.Name = "skinRibbonGalleryBarItem1";
            // 
            // skinRibbonGalleryBarItem2
            // 
            this.skinRibbonGalleryBarItem2.Caption = "skinRibbonGalleryBarItem2";
            this.skinRibbonGalleryBarItem2.Id = 6;
            this.skinRibbonGalleryBarItem2.Name = "skinRibbonGalleryBarItem2";
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.barButtonItem1.Caption = "barButtonItem1";
            this.barButtonItem1.Glyph = SelsaRen.Log.Gui.Properties.Resources.Help_medium;
            this.barButtonItem1.Id = 7;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // rpHome
            // 
            this.rpHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgProject,
            this.rpgActions,
            this.rpgResults,
            this.rpgTools});
            this.rpHome.Name = "rpHome";
            this.rpHome.Text = "Home";
            // 
            // rpgProject
            // 
            this.rpgProject.ItemLinks.Add(this.btnNewProject);
            this.rpgProject.ItemLinks.Add(this.btnOpenProject);
            this.rpgProject.ItemLinks.Add(this.btnProjectSettings);
            this.rpgProject.ItemLinks.Add(this.btnSaveProject);
            this.rpgProject.ItemLinks.Add(this.btnRefreshProject);
            this.rpgProject.Name = "rpgProject";
            this.rpgProject.ShowCaptionButton = false;
            this.rpgProject.Text = "Project";
            // 
            // rpgActions
            // 
            this.rpgActions.ItemLinks.Add(this.btnUndo);
            this.rpgActions.ItemLinks.Add(this.btnRedo);
            this.rpgActions.ItemLinks.Add(this.btnBeforeAfter);
            this.rpgActions.ItemLinks.Add(this.btnExport);
            this.rpgActions.Name = "rpgActions";
            this.rpgActions.ShowCaptionButton = false;
            this.rpgActions.Text = "Actions";
            // 
            // rpgResults
            // 
            this.rpgResults.ItemLinks.Add(this.btnFind);
            this.rpgResults.ItemLinks.Add(this.btnCopyToClipboard);
            this.rpgResults.ItemLinks.Add(this.btnSelectAllOperationsInTransaction);
            this.rpgResults.ItemLinks.Add(this.btnAutoSizeColumns);
            this.rpgResults.Name = "rpgResults";
            this.rpgResults.ShowCaptionButton = false;
            this.rpgResults.Text = "Results";
            // 
            // rpgTools
            // 
            this.rpgTools.ItemLinks.Add(this.btnSelectColumns);
            this.rpgTools.ItemLinks.Add(this.btnOldTableIDMappings);
            this.rpgTools.ItemLinks.Add(this.btnApplicationOptions);
            this.rpgTools.Name = "rpgTools";
            this.rpgTools.ShowCaptionButton = false;
            this.rpgTools.Text = "Tools";
            // 
            // rpView
            // 
            this.rpView.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgShowPanels});
            this.rpView.Name = "rpView";
            this.rpView.Text = "View";
            // 
            // rpgShowPanels
            // 
            this.rpgShowPanels.ItemLinks.Add(this.btnShowFilter);
            this.rpgShowPanels.ItemLinks.Add(this.btnShowOperationDetails);
            this.rpgShowPanels.ItemLinks.Add(this.btnShowRowHistory);
            this.rpgShowPanels.ItemLinks.Add(this.btnShowUndoScript);
            this.rpgShowPanels.ItemLinks.Add(this.btnShowRedoScript);
            this.rpgShowPanels.ItemLinks.Add(this.btnShowTransactionInformation);
            this.rpgShowPanels.Name = "rpgShowPanels";
            this.rpgShowPanels.ShowCaptionButton = false;
            this.rpgShowPanels.Text = "Show panels";
            // 
            // rpResources
            // 
            this.rpResources.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgSupport,
            this.rpgAbout,
            this.rpgPurchaseAndUpgrade});
            this.rpResources.Name = "rpResources";
            this.rpResources.Text = "Resources";
            // 
            // rpgSupport
            // 
            this.rpgSupport.ItemLinks.Add(this.btnHelp);
            this.rpgSupport.ItemLinks.Add(this.btnSendLogs);
            this.rpgSupport.ItemLinks.Add(this.btnSupportCenter);
            this.rpgSupport.ItemLinks.Add(this.btnProductPage);
            this.rpgSupport.Name = "rpgSupport";
            this.rpgSupport.ShowCaptionButton = false;
            this.rpgSupport.Text = "Support";
            // 
            // rpgAbout
            // 
            this.rpgAbout.AllowTextClipping = false;
            this.rpgAbout.ItemLinks.Add(this.btnAbout);
            this.rpgAbout.Name = "rpgAbout";
            this.rpgAbout.ShowCaptionButton = false;
            this.rpgAbout.Text = "About";
            // 
            // rpgPurchaseAndUpgrade
            // 
            this.rpgPurchaseAndUpgrade.ItemLinks.Add(this.btnContactUs);
            this.rpgPurchaseAndUpgrade.ItemLinks.Add(this.btnActivate);
            this.rpgPurchaseAndUpgrade.ItemLinks.Add(this.btnGetUpdates);
            this.rpgPurchaseAndUpgrade.Name = "rpgPurchaseAndUpgrade";
            this.rpgPurchaseAndUpgrade.ShowCaptionButton = false;
            this.rpgPurchaseAndUpgrade.Text = "Purchase and upgrade";
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.lblServer);
            this.ribbonStatusBar.ItemLinks.Add(this.lblDatabase);
            this.ribbonStatusBar.ItemLinks.Add(this.btnSummary);
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 706);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.rbnMain;
            this.ribbonStatusBar.Size = new System.Drawing.Size(998, 23);
            // 
            // pnlMainContainer
            // 
            this.pnlMainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMainContainer.Location = new System.Drawing.Point(0, 147);
            this.pnlMainContainer.Name = "pnlMainContainer";
            this.pnlMainContainer.Size = new System.Drawing.Size(998, 559);
            this.pnlMainContainer.TabIndex = 2;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(998, 729);
            this.Controls.Add(this.pnlMainContainer);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.rbnMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1000, 730);
            this.Name = "MainForm";
            this.Ribbon = this.rbnMain;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.StatusBar = this.ribbonStatusBar;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MainForm_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewMainForm_FormClosing);
            this.Load += new System.EventHandler(this.NewMainForm_Load);
            this.Shown += new System.EventHandler(this.NewMainForm_Shown);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MainForm_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.rbnMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupBeforeAfter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Ribbon that holds every button; also set as the ribbon of the popups and status bar.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl rbnMain;
        /// <summary>
        /// Home page with the Project, Actions, Results and Tools groups.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPage rpHome;
        /// <summary>
        /// Project group; disabled while an operation is in progress.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgProject;
        /// <summary>
        /// Status bar with the server, database and summary items.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        /// <summary>
        /// View page with the panel toggles; hidden outside the grid state.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPage rpView;
        /// <summary>
        /// Resources page with support, about and purchase groups; its visibility is never changed.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPage rpResources;
        private DevExpress.XtraBars.BarButtonItem btnNewProject;
        private DevExpress.XtraBars.BarButtonItem btnOpenProject;
        private DevExpress.XtraBars.BarButtonItem btnProjectSettings;
        /// <summary>
        /// Drop-down button whose popup holds Save as.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnSaveProject;
        private DevExpress.XtraBars.BarButtonItem btnRefreshProject;
        /// <summary>
        /// Popup under Save that contains Save as.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu popupSave;
        private DevExpress.XtraBars.BarButtonItem btnSaveAsProject;
        /// <summary>
        /// Actions group; hidden outside the grid state.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgActions;
        /// <summary>
        /// Results group; hidden outside the grid state.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgResults;
        /// <summary>
        /// Tools group; only its items are hidden per state.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgTools;
        private DevExpress.XtraBars.BarButtonItem btnUndo;
        private DevExpress.XtraBars.BarButtonItem btnRedo;
        /// <summary>
        /// Acts only as a drop-down; its popup items do the exporting.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnBeforeAfter;
        /// <summary>
        /// Acts only as a drop-down for the plain exports.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnExport;
        private DevExpress.XtraBars.PopupMenu popupBeforeAfter;
        private DevExpress.XtraBars.PopupMenu popupExport;
        /// <summary>
        /// Check-style button; its Down state drives the grid's find panel.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnFind;
        private DevExpress.XtraBars.BarButtonItem btnCopyToClipboard;
        private DevExpress.XtraBars.BarButtonItem btnSelectAllOperationsInTransaction;
        private DevExpress.XtraBars.BarButtonItem btnOldTableIDMappings;
        private DevExpress.XtraBars.BarButtonItem btnApplicationOptions;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgShowPanels;
        /// <summary>
        /// Check-style toggles; design-time Down = true is replaced from the grid in
        /// UpdateCommandsVisibility.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnShowFilter;
        private DevExpress.XtraBars.BarButtonItem btnShowOperationDetails;
        private DevExpress.XtraBars.BarButtonItem btnShowRowHistory;
        private DevExpress.XtraBars.BarButtonItem btnShowUndoScript;
        private DevExpress.XtraBars.BarButtonItem btnShowRedoScript;
        private DevExpress.XtraBars.BarButtonItem btnShowTransactionInformation;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgSupport;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgAbout;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgPurchaseAndUpgrade;
        private DevExpress.XtraBars.BarButtonItem btnHelp;
        private DevExpress.XtraBars.BarButtonItem btnSendLogs;
        private DevExpress.XtraBars.BarButtonItem btnSupportCenter;
        private DevExpress.XtraBars.BarButtonItem btnProductPage;
        private DevExpress.XtraBars.BarButtonItem btnAbout;
        private DevExpress.XtraBars.BarButtonItem btnContactUs;
        private DevExpress.XtraBars.BarButtonItem btnActivate;
        private DevExpress.XtraBars.BarButtonItem btnGetUpdates;
        /// <summary>
        /// Shows the project database name; hidden until UpdateStatusBarDatabase shows it.
        /// </summary>
        private DevExpress.XtraBars.BarStaticItem lblDatabase;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        /// <summary>
        /// Shows the server instance name; hidden until a project database exists.
        /// </summary>
        private DevExpress.XtraBars.BarStaticItem lblServer;
        /// <summary>
        /// Shows the Checked/Excluded counts and opens SummaryForm when clicked.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnSummary;
        private DevExpress.XtraBars.BarButtonItem btnBeforeAfterXML;
        private DevExpress.XtraBars.BarButtonItem btnBeforeAfterHTML;
        private DevExpress.XtraBars.BarButtonItem btnBeforeAfterSQLScript;
        private DevExpress.XtraBars.BarButtonItem btnBeforeAfterSQLBulk;
        private DevExpress.XtraBars.BarButtonItem btnBeforeAfterDatabase;
        private DevExpress.XtraBars.BarButtonItem btnExportXML;
        private DevExpress.XtraBars.BarButtonItem btnExportCSV;
        private DevExpress.XtraBars.BarButtonItem btnExportHTML;
        private DevExpress.XtraBars.BarButtonItem btnExportSQLScript;
        private DevExpress.XtraBars.BarButtonItem btnExportSQLBulk;
        private DevExpress.XtraBars.BarButtonItem btnExportDatabase;
        /// <summary>
        /// Docked fill panel that holds the one current hosted control.
        /// </summary>
        private System.Windows.Forms.Panel pnlMainContainer;
        private DevExpress.XtraBars.BarButtonItem btnAutoSizeColumns;
        private DevExpress.XtraBars.BarButtonItem btnSelectColumns;
        private DevExpress.XtraBars.SkinRibbonGalleryBarItem skinRibbonGalleryBarItem1;
        private DevExpress.XtraBars.SkinRibbonGalleryBarItem skinRibbonGalleryBarItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        #endregion

        #endregion
    }
}
