/*
 * Ribbon commands drive a main window that hosts one of two things in pnlMainContainer: a recovery
 * wizard or a processing control that shows the results. A Recover or Extract button, New, Open or
 * a startup action calls ShowInlineWizard. That method closes the current session after a save
 * prompt and builds a WizardControl. When the wizard finishes, its model sets m_formState, and
 * StartProcessing rebuilds the matching processing control (grid, file export or recovery) and
 * calls Process on it. The fields m_activeControl, m_wizardControl, m_formState and
 * m_operationInProgress are the shared state. UpdateCommandsVisibility re-derives which ribbon
 * groups and items are visible and enabled from them, so it is called after each change.
 * Status-bar updates may come from other threads; they marshal back to the UI thread through
 * Invoke.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.Db;
using Database = SelsaRen.Engine.Database;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Classes.LogFilesCollector;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Engine;
using SelsaRen.Engine.Communication;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Controls.Main;
using SelsaRen.Log.Controls.Processing;
using SelsaRen.Log.Controls.Project;
using SelsaRen.Log.Properties;
using SelsaRen.LogRecover.Classes;
using SelsaRen.LogRecover.Controls.Processing;
using SelsaRen.LogRecover.Controls.Wizard;
using SelsaRen.Recover.Classes;
using SelsaRen.Ssc.Communication;
using SelsaRen.Updater;
using DevExpress.LookAndFeel;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList.Nodes;

namespace SelsaRen.Log.Forms
{
    public partial class MainForm : RibbonForm
    {
        /// <summary>
        /// The processing control currently docked in pnlMainContainer, or null when no results are
        /// shown. The ProcessToGrid property is a typed view of this same reference.
        /// </summary>
        private ProcessingControl m_activeControl;
        /// <summary>
        /// The recover type whose ribbon button is shown pressed. It is used to put the button
        /// states back when a click is refused or cancelled, because the recovery buttons are check
        /// buttons that toggle themselves on click.
        /// </summary>
        private RecoverType m_currentRecoverType;

        /// <summary>
        /// Selects which processing control SetupProcessingControls builds for a project. It must
        /// be set before StartProcessing runs; wizardControl_OnFinishWizard sets it from the
        /// wizard's result.
        /// </summary>
        private MainFormState m_formState;
        /// <summary>
        /// Set by DisableAllControls and cleared by ProgressFinished. While it is true,
        /// UpdateCommandsVisibility disables the ribbon groups and ShowInlineWizard returns without
        /// doing anything.
        /// </summary>
        private bool m_operationInProgress;
        /// <summary>
        /// Dropdown under the Open button listing recent sessions. RefreshRecentList replaces it
        /// with a new menu on every call.
        /// </summary>
        private PopupMenu m_popupOpen;
        /// <summary>
        /// Machine address of the remote server whose logs CollectLogsFromServer fetches. Null or
        /// blank makes that callback return an empty list.
        /// </summary>
        private string m_serverForLogCollection;
        /// <summary>
        /// Holds the constructor's uacElevation argument. When it is true, the update and renewal
        /// check in NewMainForm_Shown is skipped.
        /// </summary>
        private readonly bool m_showUpdater;

        /// <summary>
        /// The wizard currently in pnlMainContainer, or null. GetActiveDatabase falls back to its
        /// model when no processing control exists.
        /// </summary>
        private WizardControl m_wizardControl;

        /// <summary>
        /// Main app GUI Constructor
        /// </summary>
        public MainForm(bool uacElevation)
        {
            m_showUpdater = uacElevation;

            // Must run first: every following call reads ribbon fields that InitializeComponent
            // creates.
            InitializeComponent();

            // Adds a resources tab to rbnMain. Its About, Activate and log-collection events are
            // routed to the handlers wired just below.
            ResourcesTab resourcesTab = new ResourcesTab(rbnMain, this,
                ApplicationFeatures.HelpUrl, "https://www.logtool.example/sql_tools_log.aspx", ApplicationOptions.Instance);
            resourcesTab.GenerateResourcesTab(false);
            resourcesTab.AboutClicked += AboutClicked;
            resourcesTab.ActivateClicked += ActivateClicked;
            resourcesTab.OnCollectAdditionalLogs += OnCollectAdditionalLogs;

            SetIcons();

            // Replaces the icon loaded from resources in InitializeComponent.
            Icon = ApplicationFeatures.ProductIconWhite;
            Text = "SelsaRen Log";

            // Replaces the designer captions with localized strings and tooltips.
            // UpdateCommandsVisibility then hides the groups that need an active control, since
            // none exists yet at construction.
            ApplyUILanguage();
            UpdateCommandsVisibility();
        }
        
        /// <summary>
        /// Null when no processing control exists or when it is a ProcessToFile or ProcessRecovery.
        /// Handlers that dereference it directly rely on their buttons being shown only while a
        /// grid is active.
        /// </summary>
        private ProcessToGrid ProcessToGrid => m_activeControl as ProcessToGrid;

        /// <summary>
        /// Set before the form is shown. NewMainForm_Shown reads it once, prefers it over the
        /// startup action, and then clears it.
        /// </summary>
        public string ProjectToOpenOnStartFileName { get; set; }

        /// <summary>
        /// Uses MainRibbonFormPainter, whose GetIcon returns null, so the ribbon form border is
        /// painted without an icon.
        /// </summary>
        protected override FormPainter CreateFormBorderPainter() =>
            new MainRibbonFormPainter(this, UserLookAndFeel.Default);

        /// <summary>
        /// Builds an activation manager for the server behind the active database when there is
        /// one. If there is none, or creating it throws, the About box is still shown with a null
        /// manager.
        /// </summary>
        private void AboutClicked()
        {
            // Starts empty so that, with no active database, no server name is used.
            var instanceName = string.Empty;
            ActivationManager activation = null;

            var selectedNode = GetActiveDatabase();
            if (selectedNode != null)
            {
                instanceName = selectedNode.ServerInstanceName;
                try
                {
                    activation =
                        ApplicationFeatures.CreateActivationManager(new SqlServerName(instanceName,
                            selectedNode.ServerNetBiosName));
                }
                catch
                {
                    activation = null;
                }
            }

            ActivationUI.ShowAbout(this, activation);
        }

        /// <summary>
        /// The activation dialog is modal and is disposed as soon as it closes.
        /// </summary>
        private void ActivateClicked()
        {
            using (var serverActivationForm = new ServerActivationForm())
            {
                serverActivationForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Sets every visible caption from GuiStrings. SetButtonTooltip gives each button its
        /// caption and a supertip in one step.
        /// </summary>
        private void ApplyUILanguage()
        {
            rpHome.Text = GuiStrings.Home;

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

            // The before-after menu items use the same string for caption and tooltip, as do the
            // export items below.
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

            rpView.Text = GuiStrings.View;
            rpgShowPanels.Text = GuiStrings.ShowPanels;

            rpgRecover.Text = GuiStrings.Recover;
            SetButtonTooltip(btnDataRecoveryTlog, GuiStrings.RecoverTransactionLogData, GuiStrings.RecoverTransactionLogDataTooltip);
            SetButtonTooltip(btnDataRecoveryDelete, GuiStrings.RecoverDelete, GuiStrings.RecoverDeleteTooltip);
            SetButtonTooltip(btnDataRecoveryTruncate, GuiStrings.RecoverTruncate, GuiStrings.RecoverTruncateTooltip);
            SetButtonTooltip(btnDataRecoveryDrop, GuiStrings.RecoverDrop, GuiStrings.RecoverDropTooltip);
            SetButtonTooltip(btnDropBlob, GuiStrings.RecoverBlob, GuiStrings.RecoverBlobTooltip);

            SetButtonTooltip(btnActiveBlob, GuiStrings.RecoverActiveBlob, GuiStrings.RecoverActiveBlobTooltip);

            SetButtonTooltip(btnOtherDatabaseBackup, GuiStrings.RecoverBackup, GuiStrings.RecoverBackupTooltip);

            // The show/hide panel buttons get their tooltips here. Their text depends on each
            // button's Down state, which SetButtonTooltip does not consider.
            UpdateToolTips();
        }

        private void btnActiveBlob_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowInlineWizard(RecoverType.ActiveBlobs);
        }

        /// <summary>
        /// The options dialog is modal. The recent list is rebuilt after it closes because
        /// RefreshRecentList reads RecentFiles from the same options instance the dialog works on.
        /// </summary>
        private void btnApplicationOptions_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (OptionsForm opt = new OptionsForm())
            {
                opt.ShowDialog(this);
                RefreshRecentList();
            }
        }

        /// <summary>
        /// Like the other grid commands below, this assumes ProcessToGrid is not null. Its Results
        /// group is made visible only when the active control reports grid controls.
        /// </summary>
        private void btnAutoSizeColumns_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ProcessToGrid.MainGrid.OptimizedGrid.AutoResizeGridExColumns();
        }

        /// <summary>
        /// The before-after items call the same Export method as the plain export items and differ
        /// only by the Ba* file type passed, so the grid chooses the output format from the
        /// FileType value.
        /// </summary>
        private void btnBeforeAfterDatabase_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ProcessToGrid.MainGrid.Export(FileType.BaDatabase);

        private void btnBeforeAfterHTML_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ProcessToGrid.MainGrid.Export(FileType.BaHtml);

        private void btnBeforeAfterSQLBulk_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ProcessToGrid.MainGrid.Export(FileType.BaBulk);

        private void btnBeforeAfterSQLScript_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ProcessToGrid.MainGrid.Export(FileType.BaSql);

        private void btnBeforeAfterXML_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ProcessToGrid.MainGrid.Export(FileType.BaXml);

        private void btnCopyToClipboard_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ProcessToGrid.MainGrid.CopySelectionToClipboard();

        /// <summary>
        /// Each recovery button maps to one RecoverType. ShowInlineWizard uses it to pick the
        /// wizard kind and the button to keep pressed.
        /// </summary>
        private void btnDataRecoveryDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ShowInlineWizard(RecoverType.DataDelete);

        private void btnDataRecoveryDrop_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ShowInlineWizard(RecoverType.DataDrop);

        private void btnDataRecoveryTlog_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ShowInlineWizard(RecoverType.TlogAuditing);

        private void btnDataRecoveryTruncate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ShowInlineWizard(RecoverType.DataTruncate);

        private void btnDropBlob_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ShowInlineWizard(RecoverType.LostBlobs);

        private void btnExportCSV_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ProcessToGrid.MainGrid.Export(FileType.Csv);

        private void btnExportDatabase_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ProcessToGrid.MainGrid.Export(FileType.Database);

        private void btnExportHTML_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ProcessToGrid.MainGrid.Export(FileType.Html);

        private void btnExportSQLBulk_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ProcessToGrid.MainGrid.Export(FileType.Bulk);

        private void btnExportSQLScript_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ProcessToGrid.MainGrid.Export(FileType.Sql);

        private void btnExportXML_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ProcessToGrid.MainGrid.Export(FileType.Xml);

        /// <summary>
        /// Runs on every change of btnFind.Down, whether from a click or from ToggleFind. The null
        /// check skips the update when no grid control is active.
        /// </summary>
        private void btnFind_DownChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (ProcessToGrid != null)
            {
                ProcessToGrid.ShowFind = btnFind.Down;
            }
        }

        /// <summary>
        /// New opens the transaction-log wizard with no project, the same as the transaction-log
        /// recovery button.
        /// </summary>
        private void btnNewProject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ShowInlineWizard(RecoverType.TlogAuditing);

        /// <summary>
        /// The mapping dialog opens only when the active control has both a database and a log
        /// project. Any exception is logged and shown to the user, then swallowed.
        /// </summary>
        private void btnOldTableIDMappings_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                if (m_activeControl != null && m_activeControl.Database != null && m_activeControl.LogProject != null)
                {
                    new OldTableIdMapping(m_activeControl.LogProject).ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
                MetroMessage.Exception(this, ex);
            }
        }

        /// <summary>
        /// A cancelled dialog returns an empty name and nothing happens. Otherwise the chosen
        /// folder is saved as the starting folder for the next dialog before the project is opened,
        /// so it is kept even if loading fails.
        /// </summary>
        private void btnOpenProject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var fileName = DialogHelper.ShowOpenFileDialog(this, "Open session",
                "SelsaRen Log Session (*.axlp)|*.axlp", string.Empty,
                ApplicationOptions.Instance.LastOpenedProjectFolder);
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            ApplicationOptions.Instance.LastOpenedProjectFolder = Path.GetDirectoryName(fileName);
            ApplicationOptions.Instance.Save();

            OpenProject(fileName);
        }

        private void btnOtherDatabaseBackup_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ShowInlineWizard(RecoverType.DataFromBackup);

        /// <summary>
        /// Copies the active log project and opens the wizard in edit mode. Edit mode skips
        /// CloseProject, so the current results are only hidden until the wizard finishes or is
        /// cancelled. This needs m_activeControl to be set; the button is shown only when the
        /// active control allows saving.
        /// </summary>
        private void btnProjectSettings_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var logProject = new LogProject(m_activeControl.LogProject);
            ShowInlineWizard(RecoverType.TlogAuditing, logProject, true);
        }

        private void btnRedo_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ProcessToGrid.MainGrid.CreateRedoScript();

        /// <summary>
        /// Rebuilds the active control from its own project and reprocesses it. The project is null
        /// if no control is active.
        /// </summary>
        private void btnRefreshProject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            StartProcessing(m_activeControl?.Project);

        private void btnSaveAsProject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            SaveProjectFile(true);

        private void btnSaveProject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            SaveProjectFile(false);

        private void btnSelectAllOperationsInTransaction_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ProcessToGrid.MainGrid.SelectTransactionRows();

        private void btnSelectColumns_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ProcessToGrid.MainGrid.ShowSelectColumnsForm();

        /// <summary>
        /// Each panel toggle follows the same three steps. It applies the button's Down state to
        /// the grid, stores it in the options as the default for the next grid
        /// (SetupProcessingControls reads these), and refreshes the tooltips, whose text depends on
        /// Down.
        /// </summary>
        private void btnShowFilter_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ProcessToGrid.ShowFilter = btnShowFilter.Down;
            ApplicationOptions.Instance.ShowFilterRow = btnShowFilter.Down;
            UpdateToolTips();
        }

        private void btnShowOperationDetails_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ProcessToGrid.OperationDetailsVisible = btnShowOperationDetails.Down;
            ApplicationOptions.Instance.ShowOperationDetails = btnShowOperationDetails.Down;
            UpdateToolTips();
        }

        private void btnShowRedoScript_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ProcessToGrid.RedoScriptVisible = btnShowRedoScript.Down;
            ApplicationOptions.Instance.ShowRedoScript = btnShowRedoScript.Down;
            UpdateToolTips();
        }

        private void btnShowRowHistory_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ProcessToGrid.RowHistoryVisible = btnShowRowHistory.Down;
            ApplicationOptions.Instance.ShowRowHistory = btnShowRowHistory.Down;
            UpdateToolTips();
        }

        private void btnShowTransactionInformation_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ProcessToGrid.TransactionInformationVisible = btnShowTransactionInformation.Down;
            ApplicationOptions.Instance.ShowTransactionInformation = btnShowTransactionInformation.Down;
            UpdateToolTips();
        }

        private void btnShowUndoScript_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ProcessToGrid.UndoScriptVisible = btnShowUndoScript.Down;
            ApplicationOptions.Instance.ShowUndoScript = btnShowUndoScript.Down;
            UpdateToolTips();
        }

        /// <summary>
        /// Nothing happens when there is no active control or it has no statistics yet.
        /// </summary>
        private void btnSummary_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (m_activeControl?.Statistics == null)
            {
                return;
            }

            using (var summaryForm = new SummaryForm(m_activeControl.Statistics))
            {
                summaryForm.ShowDialog(this);
            }
        }

        private void btnUndo_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) =>
            ProcessToGrid.MainGrid.CreateUndoScript();

        /// <summary>
        /// If the folder is missing, it is created and there is nothing to clear. Otherwise the
        /// files directly inside it are deleted, one at a time; a file that cannot be deleted is
        /// left in place and the loop carries on. Subfolders are not touched.
        /// </summary>
        private void ClearCollectionFolder()
        {
            if (!Directory.Exists(Utils.ServerLogCollectionFolder))
            {
                Directory.CreateDirectory(Utils.ServerLogCollectionFolder);

                return;
            }

            foreach (string file in Directory.EnumerateFiles(Utils.ServerLogCollectionFolder))
            {
                try
                {
                    File.Delete(file);
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Returns false when the user refuses the save/close prompt. In that case the pressed
        /// recovery button is reset to the current type, undoing the toggle from the click that led
        /// here. On success the form goes back to the empty state with no processing control.
        /// </summary>
        private bool CloseProject()
        {
            if (!PromptToSaveProjectIfDirty())
            {
                UpdateSelectedButton(m_currentRecoverType);
                return false;
            }

            m_formState = MainFormState.Empty;
            // With a null project this only removes and disposes the current processing control;
            // the switch on m_formState is not reached.
            SetupProcessingControls(null);
            UpdateCommandsVisibility();
            UpdateFormCaption();

            UpdateSelectedButton(RecoverType.None);

            return true;
        }

        /// <summary>
        /// Runs later as the CollectAdditionalLogs callback returned by OnCollectAdditionalLogs. It
        /// clears the collection folder first so files from an earlier collection are not returned.
        /// It returns an empty list when no remote server was chosen, and null when any exception
        /// occurs.
        /// </summary>
        private List<string> CollectLogsFromServer(IProgressInfo arg)
        {
            try
            {
                ClearCollectionFolder();

                var fileNames = new List<string>();
                if (string.IsNullOrWhiteSpace(m_serverForLogCollection))
                {
                    return fileNames;
                }

                foreach (var file in SscInstaller.Instance.GetServerLogFiles(m_serverForLogCollection))
                {
                    // GetFileName drops the remote directory so each file is written flat into the
                    // collection folder. Entries with no file-name part are skipped.
                    var fileName = System.IO.Path.GetFileName(file.Filename);
                    if (string.IsNullOrEmpty(fileName))
                    {
                        continue;
                    }

                    var path = System.IO.Path.Combine(Utils.ServerLogCollectionFolder, fileName);
                    // FileMode.Create truncates an existing file, so a later remote file with the
                    // same name replaces the earlier one on disk.
                    using (FileStream dstFile = new FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
                    {
                        dstFile.Write(file.Data, 0, file.Data.Length);
                        dstFile.Flush();
                        dstFile.Close();
                    }

                    fileNames.Add(path);
                }

                return fileNames;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return null;
            }
        }

        /// <summary>
        /// Wraps plain text in a DevExpress SuperToolTip with a single content line.
        /// </summary>
        private SuperToolTip CreateSuperTip(string text)
        {
            var stt = new SuperToolTip();
            var sttSetup = new SuperToolTipSetupArgs();
            sttSetup.Contents.Text = text;
            stt.Setup(sttSetup);

            return stt;
        }

        /// <summary>
        /// Handler for the active control's OnShowProgress. ShowInlineWizard also calls it around
        /// wizard creation. It sets the busy flag first so that UpdateCommandsVisibility disables
        /// the ribbon groups.
        /// </summary>
        private void DisableAllControls()
        {
            m_operationInProgress = true;
            UpdateStatusBarDatabase();
            UpdateCommandsVisibility();
        }

        /// <summary>
        /// Replaces each character that is invalid in a file name with an underscore. For example,
        /// "srv\inst" becomes "srv_inst".
        /// </summary>
        private static string FixServerName(string server)
        {
            foreach (var illegalChar in System.IO.Path.GetInvalidFileNameChars())
            {
                server = server.Replace(illegalChar, '_');
            }

            return server;
        }

        /// <summary>
        /// The processing control takes precedence. When it exists, its project's database is
        /// returned even if that is null, and the wizard is not consulted.
        /// </summary>
        private Database GetActiveDatabase()
        {
            if (m_activeControl != null)
            {
                return m_activeControl.Project?.Database;
            }

            if (m_wizardControl != null)
            {
                return m_wizardControl.Model?.Project?.Database;
            }

            return null;
        }

        /// <summary>
        /// Setting Cancel after showing the help contents keeps the form from entering its default
        /// context-help mode.
        /// </summary>
        private void MainForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!e.Cancel)
            {
                ShowHelpTopic();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Marking the request handled stops F1 help from bubbling to a parent control after the
        /// contents have been shown.
        /// </summary>
        private void MainForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (!hlpevent.Handled)
            {
                ShowHelpTopic();
                hlpevent.Handled = true;
            }
        }

        /// <summary>
        /// Forces a full repaint of the form, including the custom border painter, after each
        /// resize.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e) =>
            Invalidate();

        /// <summary>
        /// The grid's own refresh request behaves like the Refresh button.
        /// </summary>
        private void MainGrid_RefreshRequest(object sender, EventArgs e) =>
            StartProcessing(m_activeControl?.Project);

        /// <summary>
        /// Closing is cancelled if the user backs out of the save prompt. Options are saved only
        /// when the form really closes.
        /// </summary>
        private void NewMainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (!PromptToSaveProjectIfDirty())
            {
                e.Cancel = true;
                return;
            }

            ApplicationOptions.Instance.Save();

            SelsaRen.Common.Logging.Logger.Info($"{ApplicationFeatures.ProductNameAndVersion} closing normaly");
        }

        /// <summary>
        /// Fills the recent-files dropdown and makes the form visible before cleanup starts. App
        /// logs older than the configured number of days and the app metadata are cleaned only when
        /// auto clean and the matching option are enabled.
        /// </summary>
        private void NewMainForm_Load(object sender, EventArgs e)
        {
            RefreshRecentList();
            base.Visible = true;

            if (ApplicationOptions.Instance.AutoCleanEnabled)
            {
                if (ApplicationOptions.Instance.CleanAppLogsEnabled)
                {
                    SelsaRen.Log.Classes.AppDataCleaner.CleanAppLogs(
                        ApplicationOptions.Instance.CleanOlderThanDays);
                }

                if (ApplicationOptions.Instance.CleanAppMetadataEnabled)
                {
                    SelsaRen.Log.Classes.AppDataCleaner.CleanAppMetadata();
                }
            }
        }

        /// <summary>
        /// Runs once after the form first appears. The update and renewal check gets an activation
        /// manager built with no database, because no project is loaded yet.
        /// </summary>
        private void NewMainForm_Shown(object sender, EventArgs e)
        {
            if (!m_showUpdater)
            {
                ProductUpdater.CheckForUpdatesAndRenewalAtStartup(this, ApplicationOptions.Instance,
                    ApplicationFeatures.CreateActivationManager((Database)null), null);
            }

            UpdateFormCaption();
            UpdateStatusBar();
            UpdateStatusBarDatabase();

            // A file given on start wins over the configured startup action and is cleared once
            // consumed. With no file, the startup action either reopens the most recent session,
            // opens the transaction-log wizard, or does nothing.
            if (!string.IsNullOrEmpty(ProjectToOpenOnStartFileName))
            {
                OpenProject(ProjectToOpenOnStartFileName);
                ProjectToOpenOnStartFileName = null;
            }
            else
            {
                switch (ApplicationOptions.Instance.StartupAction)
                {
                    case StartupActionType.ShowLastOpened:
                        OpenLastProject();
                        break;
                    case StartupActionType.ShowProjectManagementDialog:
                        ShowInlineWizard(RecoverType.TlogAuditing);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the callback that collects server-side logs, or null to abort the collection.
        /// With no active database the user is asked whether to include server logs. Yes leads to a
        /// logon dialog that creates a database, No carries on with no database, and Cancel or a
        /// dismissed logon returns null. Exceptions are shown and also return null.
        /// </summary>
        private CollectAdditionalLogs OnCollectAdditionalLogs()
        {
            try
            {
                var database = GetActiveDatabase();
                if (database == null)
                {
                    var result = MetroMessage.Question(this, GuiStrings.SendServerSideLogs,
                        MessageBoxButtons.YesNoCancel);
                    if (result == DialogResult.Cancel)
                    {
                        return null;
                    }

                    if (result == DialogResult.Yes)
                    {
                        CurrentSession connInfo = new CurrentSession(ApplicationOptions.Instance.LastUsedSession);
                        var logonForm = new FormLogonEx(connInfo)
                        {
                            DatabaseVisible = false,
                            Icon = Icon
                        };
                        if (logonForm.ShowDialog() == DialogResult.OK)
                        {
                            database = Utils.CreateDatabase(connInfo, true, true);
                        }
                        else
                        {
                            return null;
                        }
                    }
                }

                // Reset so a server from an earlier collection is not reused. It is set again only
                // for a remote server on which CheckAndInstallSsc succeeds; for a local server, no
                // database or a failed check, the callback returns an empty list.
                m_serverForLogCollection = null;
                if (database != null && !database.IsServerLocal && SscInstaller.Instance.CheckAndInstallSsc(database, this))
                {
                    SetLogCollectionServer(database);
                }

                // The method group converts to the CollectAdditionalLogs delegate;
                // CollectLogsFromServer itself runs later, when the caller invokes it with
                // progress info.
                return CollectLogsFromServer;
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(this, ex);
                return null;
            }
        }

        /// <summary>
        /// Opens the first entry of RecentFiles. Nothing happens if the list is empty.
        /// </summary>
        private void OpenLastProject()
        {
            if (ApplicationOptions.Instance.RecentFiles.Count > 0)
            {
                OpenProject(ApplicationOptions.Instance.RecentFiles[0].ToString());
            }
        }

        /// <summary>
        /// The current session is closed first, which may prompt; if that is refused, nothing is
        /// loaded. A project that loads is not processed directly but handed to the transaction-log
        /// wizard. The CloseProject call inside ShowInlineWizard then finds no active control and
        /// does not prompt again.
        /// </summary>
        private void OpenProject(string fileName)
        {
            if (!CloseProject())
            {
                return;
            }

            var logProject = new LogProject();
            if (!logProject.LoadFromFile(fileName))
            {
                MetroMessage.Warning(this, "Failed to load project", MessageBoxButtons.OK);
                return;
            }

            ShowInlineWizard(RecoverType.TlogAuditing, logProject);
        }

        /// <summary>
        /// Handler for the grid's CheckedChanged event, which may arrive off the UI thread, so it
        /// re-enters through Invoke. Row commands are enabled when the grid has one row or more
        /// (RowsCount &gt; 0). Export, undo, redo and before-after also require a non-trial model.
        /// </summary>
        private void OptimizedGrid_SelectionChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke((Action<object, EventArgs>)OptimizedGrid_SelectionChanged, sender, e);
                return;
            }

            var moreThanOnRow = ProcessToGrid.MainGrid.OptimizedGrid.RowsCount > 0;

            btnSelectAllOperationsInTransaction.Enabled = moreThanOnRow;
            btnAutoSizeColumns.Enabled = moreThanOnRow;
            btnFind.Enabled = moreThanOnRow;
            btnExport.Enabled = moreThanOnRow && !ProcessToGrid.Model.IsTrial;
            btnCopyToClipboard.Enabled = moreThanOnRow;
            btnUndo.Enabled = moreThanOnRow && !ProcessToGrid.Model.IsTrial;
            btnRedo.Enabled = moreThanOnRow && !ProcessToGrid.Model.IsTrial;
            btnBeforeAfter.Enabled = moreThanOnRow && !ProcessToGrid.Model.IsTrial;

            UpdateStatusBar();
        }

        /// <summary>
        /// Tag holds the full path stored by RefreshRecentList, while the caption shows only the
        /// name.
        /// </summary>
        private void popupOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            var file = (string)e.Item.Tag;

            OpenProject(file);
        }

        /// <summary>
        /// Handler for OnHideProgress and the reverse of DisableAllControls. It clears the busy
        /// flag, then refreshes the database labels and the ribbon state.
        /// </summary>
        private void ProgressFinished()
        {
            m_operationInProgress = false;
            UpdateStatusBarDatabase();
            UpdateCommandsVisibility();
        }
        
        /// <summary>
        /// Returns true when the caller may go on closing or replacing the session. With project
        /// support the user answers a Yes/No/Cancel save question: Yes returns the result of
        /// saving, No discards and returns true, and Cancel returns false. Without project support
        /// it is a Yes/No close question, where Yes returns true and No returns false. With no
        /// control, no log project or a clean project, it returns true without asking.
        /// </summary>
        private bool PromptToSaveProjectIfDirty()
        {
            if (m_activeControl == null || m_activeControl.LogProject == null || !m_activeControl.LogProject.IsDirty)
            {
                return true;
            }

            var buttons = MessageBoxButtons.YesNoCancel;
            var text = GuiStrings.SaveChangesToProject;
            if (!ApplicationFeatures.HasProject)
            {
                buttons = MessageBoxButtons.YesNo;
                text = GuiStrings.CloseCurrentSession;
            }

            DialogResult result = MetroMessage.Question(this, text, buttons);
            if (result == DialogResult.Cancel || (!ApplicationFeatures.HasProject && result == DialogResult.No))
            {
                return false;
            }
            
            if (ApplicationFeatures.HasProject && result == DialogResult.No)
            {
                return true;
            }

            // At this point the answer was Yes. Without project support that just means close;
            // with it, the outcome depends on whether the save succeeds.
            return !ApplicationFeatures.HasProject || Utils.SaveProject(this, m_activeControl.LogProject, false);
        }
        
        /// <summary>
        /// The Open button is first reset to a plain button so an empty or null recent list leaves
        /// no dropdown. Otherwise a new popup is built with one item per file. For example, a
        /// recent file "Audit.axlp" in any folder shows as "Audit", with the full path kept in Tag.
        /// </summary>
        private void RefreshRecentList()
        {
            btnOpenProject.ButtonStyle = BarButtonStyle.Default;
            btnOpenProject.DropDownControl = null;

            if (ApplicationOptions.Instance.RecentFiles == null || ApplicationOptions.Instance.RecentFiles.Count == 0)
            {
                return;
            }

            btnOpenProject.ButtonStyle = BarButtonStyle.DropDown;
            m_popupOpen = new PopupMenu();
            btnOpenProject.DropDownControl = m_popupOpen;
            m_popupOpen.Ribbon = rbnMain;
            m_popupOpen.Name = "popupOpen";

            foreach (var recentFile in ApplicationOptions.Instance.RecentFiles)
            {
                var popupOpenItem = new BarButtonItem();
                // Each RecentFiles entry is cast to string, so the list must hold strings.
                var fileName = (string)recentFile;
                var name = Path.GetFileNameWithoutExtension(fileName);
                popupOpenItem.Caption = name;
                popupOpenItem.SuperTip = CreateSuperTip(name);
                popupOpenItem.Tag = fileName;
                popupOpenItem.ItemClick += popupOpen_ItemClick;
                m_popupOpen.AddItem(popupOpenItem);
            }
        }

        /// <summary>
        /// Removes the control from the panel, disposes it and clears the field, so later null
        /// checks see that no results are shown.
        /// </summary>
        private void RemoveProjectControls()
        {
            if (m_activeControl != null)
            {
                pnlMainContainer.Controls.Remove(m_activeControl);
                m_activeControl.Dispose();
                m_activeControl = null;
            }
        }

        /// <summary>
        /// Same teardown as RemoveProjectControls, applied to the wizard.
        /// </summary>
        private void RemoveWizard()
        {
            if (m_wizardControl != null)
            {
                pnlMainContainer.Controls.Remove(m_wizardControl);
                m_wizardControl.Dispose();
                m_wizardControl = null;
            }
        }

        /// <summary>
        /// Does nothing without a log project. After a successful save, the recent list and caption
        /// are refreshed because Save As can change the project's name and path.
        /// </summary>
        private void SaveProjectFile(bool forceSaveAs)
        {
            if (m_activeControl?.LogProject == null)
            {
                return;
            }

            if (Utils.SaveProject(ParentForm, m_activeControl.LogProject, forceSaveAs))
            {
                RefreshRecentList();
                UpdateFormCaption();
            }
        }

        /// <summary>
        /// Hides the results while a wizard is shown over them; wizardControl_OnFinishWizard shows
        /// them again when the wizard is cancelled.
        /// </summary>
        private void SetActiveProjectVisible(bool visible)
        {
            if (m_activeControl == null)
            {
                return;
            }

            m_activeControl.Visible = visible;
        }

        private void SetButtonTooltip(BarButtonItem button, string caption, string tooltipText)
        {
            button.Caption = caption;
            button.SuperTip = CreateSuperTip(tooltipText);
        }

        /// <summary>
        /// The designer assigns no images, so each ribbon and status item gets its image here. The
        /// undo image is reused for the undo-script panel toggle and the transaction-log recovery
        /// button.
        /// </summary>
        private void SetIcons()
        {
            btnNewProject.ImageOptions.Image = SelsaRen.Common.UI.Icons.Ribbon_04_New_16x16.Ribbon();
            btnOpenProject.ImageOptions.Image = SelsaRen.Common.UI.Icons.Open_2_Ribbon_16x16.Ribbon();
            btnProjectSettings.ImageOptions.Image = SelsaRen.Common.UI.Icons.Ribbon_03_Edit_16x16.Ribbon();
            btnSaveProject.ImageOptions.Image = SelsaRen.Common.UI.Icons.Save_2_Ribbon_16x16.Ribbon();
            btnSaveAsProject.ImageOptions.Image = SelsaRen.Common.UI.Icons.Save_As_RibbonMenu_16x16.RibbonMenu();
            btnRefreshProject.ImageOptions.Image = SelsaRen.Common.UI.Icons.Refresh_Ribbon_16x16.Ribbon();
            btnUndo.ImageOptions.Image = SelsaRen.Common.UI.Icons.Undo_Ribbon_16x16.Ribbon();
            btnRedo.ImageOptions.Image = SelsaRen.Common.UI.Icons.Redo_Ribbon_16x16.Ribbon();
            btnBeforeAfter.ImageOptions.Image = SelsaRen.Common.UI.Icons.Replace_Actions_Ribbon_16x16.Ribbon();
            btnBeforeAfterXML.ImageOptions.Image = SelsaRen.Common.UI.Icons.Export_XML_RibbonMenu_16x16.RibbonMenu();
            btnBeforeAfterHTML.ImageOptions.Image = SelsaRen.Common.UI.Icons.Export_HTML_RibbonMenu_16x16.RibbonMenu();
            btnBeforeAfterSQLScript.ImageOptions.Image = SelsaRen.Common.UI.Icons.Export_SQLScript_RibbonMenu_16x16.RibbonMenu();
            btnBeforeAfterSQLBulk.ImageOptions.Image =
                SelsaRen.Common.UI.Icons.Export_BulkCopy_RibbonMenu_16x16.RibbonMenu();
            btnBeforeAfterDatabase.ImageOptions.Image =
                SelsaRen.Common.UI.Icons.Export_Database_RibbonMenu_16x16.RibbonMenu();
            btnExport.ImageOptions.Image = SelsaRen.Common.UI.Icons.Export_to_File_Ribbon_16x16.Ribbon();
            btnExportXML.ImageOptions.Image = SelsaRen.Common.UI.Icons.Export_XML_RibbonMenu_16x16.RibbonMenu();
            btnExportCSV.ImageOptions.Image = SelsaRen.Common.UI.Icons.Export_CSV_RibbonMenu_16x16.RibbonMenu();
            btnExportHTML.ImageOptions.Image = SelsaRen.Common.UI.Icons.Export_HTML_RibbonMenu_16x16.RibbonMenu();
            btnExportSQLScript.ImageOptions.Image =
                SelsaRen.Common.UI.Icons.Export_SQLScript_RibbonMenu_16x16.RibbonMenu();
            btnExportSQLBulk.ImageOptions.Image = SelsaRen.Common.UI.Icons.Export_BulkCopy_RibbonMenu_16x16.RibbonMenu();
            btnExportDatabase.ImageOptions.Image = SelsaRen.Common.UI.Icons.Export_Database_RibbonMenu_16x16.RibbonMenu();
            btnFind.ImageOptions.Image = SelsaRen.Common.UI.Icons.Find_Ribbon_16x16.Ribbon();
            btnCopyToClipboard.ImageOptions.Image = SelsaRen.Common.UI.Icons.Copy_Ribbon_16x16.Ribbon();
            btnSelectAllOperationsInTransaction.ImageOptions.Image =
                SelsaRen.Common.UI.Icons.Highlight_Ribbon_16x16.Ribbon();
            btnOldTableIDMappings.ImageOptions.Image = SelsaRen.Common.UI.Icons.Substitute_Ribbon_16x16.Ribbon();
            btnApplicationOptions.ImageOptions.Image = SelsaRen.Common.UI.Icons.Settings_Ribbon_16x16.Ribbon();
            btnShowFilter.ImageOptions.Image = SelsaRen.Common.UI.Icons.Filter_Ribbon_16x16.Ribbon();
            btnShowOperationDetails.ImageOptions.Image = SelsaRen.Common.UI.Icons.Details_Ribbon_16x16.Ribbon();
            btnShowRowHistory.ImageOptions.Image = SelsaRen.Common.UI.Icons.History_Ribbon_16x16.Ribbon();
            btnShowUndoScript.ImageOptions.Image = SelsaRen.Common.UI.Icons.Undo_Ribbon_16x16.Ribbon();
            btnShowRedoScript.ImageOptions.Image = SelsaRen.Common.UI.Icons.Redo_Ribbon_16x16.Ribbon();
            btnShowTransactionInformation.ImageOptions.Image =
                SelsaRen.Common.UI.Icons.Transaction_Information_Ribbon_16x16.Ribbon();
            lblDatabase.ImageOptions.Image = SelsaRen.Common.UI.Icons.Database_Status_16x16.Status();
            lblServer.ImageOptions.Image = SelsaRen.Common.UI.Icons.Server_Dropdown_Status_16x16.Status();
            btnSummary.ImageOptions.Image = SelsaRen.Common.UI.Icons.Summary_Info_Status_16x16.Status();
            btnAutoSizeColumns.ImageOptions.Image = SelsaRen.Common.UI.Icons.Auto_Size_Columns_Ribbon_16x16.Ribbon();
            btnSelectColumns.ImageOptions.Image = SelsaRen.Common.UI.Icons.Select_Columns_Ribbon_16x16.Ribbon();
            btnDataRecoveryDelete.ImageOptions.Image = SelsaRen.Common.UI.Icons.Rows_deleted_Ribbon_16x16.Ribbon();
            btnDataRecoveryTruncate.ImageOptions.Image =
                SelsaRen.Common.UI.Icons.Rows_Truncated_Ribbon_16x16.Ribbon();
            btnDataRecoveryDrop.ImageOptions.Image = SelsaRen.Common.UI.Icons.Table_Dropped_Ribbon_16x16.Ribbon();
            btnDropBlob.ImageOptions.Image = SelsaRen.Common.UI.Icons.Blobs_Deleted_Ribbon_16x16.Ribbon();
            btnActiveBlob.ImageOptions.Image = SelsaRen.Common.UI.Icons.Blobs_Ribbon_16x16.Ribbon();
            btnOtherDatabaseBackup.ImageOptions.Image = SelsaRen.Common.UI.Icons.Backup_Data_Ribbon_16x16.Ribbon();
            btnDataRecoveryTlog.ImageOptions.Image = SelsaRen.Common.UI.Icons.Undo_Ribbon_16x16.Ribbon();
            lblTrial.ImageOptions.Image = SelsaRen.Common.UI.Icons.Trial_Status_16x16.Status();
        }

        /// <summary>
        /// Clears the collection server for a null or local database. Otherwise it stores the
        /// machine address derived from the instance and NetBIOS names.
        /// </summary>
        private void SetLogCollectionServer(Database database)
        {
            if (database == null || database.IsServerLocal)
            {
                m_serverForLogCollection = null;
                return;
            }

            m_serverForLogCollection = new SqlServerName(database.ServerInstanceName, database.ServerNetBiosName).MachineNetBiosAddress;
        }

        /// <summary>
        /// Events are subscribed before Initialize, so any progress notification raised during
        /// initialization already disables and re-enables the ribbon.
        /// </summary>
        private void SetupActiveControl(ProcessingControl control, LogRecoverProjectBase project)
        {
            m_activeControl = control;
            m_activeControl.Parent = pnlMainContainer;
            m_activeControl.Dock = DockStyle.Fill;
            m_activeControl.OnHideProgress += ProgressFinished;
            m_activeControl.OnShowProgress += DisableAllControls;
            m_activeControl.Initialize(project);
        }

        /// <summary>
        /// Always removes the current control first. A null project builds nothing, which is how
        /// CloseProject and failed processing empty the form. The Empty state also builds nothing.
        /// </summary>
        private void SetupProcessingControls(LogRecoverProjectBase project)
        {
            RemoveProjectControls();

            if (project != null)
            {
                switch (m_formState)
                {
                    case MainFormState.Grid:
                    {
                        // Only the grid variant subscribes to grid events and applies the panel
                        // defaults stored in the options. Row history and transaction information
                        // also need their feature flags.
                        SetupActiveControl(new ProcessToGrid(), project);
                        ProcessToGrid.MainGrid.OnShowFind += ToggleFind;
                        ProcessToGrid.MainGrid.OptimizedGrid.CheckedChanged += OptimizedGrid_SelectionChanged;
                        ProcessToGrid.MainGrid.RefreshRequest += MainGrid_RefreshRequest;
                        ProcessToGrid.MainGrid.OnCommandsUpdate += UpdateFromGridCallback;

                        ProcessToGrid.ShowFilter = ApplicationOptions.Instance.ShowFilterRow;
                        ProcessToGrid.OperationDetailsVisible = ApplicationOptions.Instance.ShowOperationDetails;
                        ProcessToGrid.RowHistoryVisible =
                            ApplicationFeatures.HasRowHistory && ApplicationOptions.Instance.ShowRowHistory;
                        ProcessToGrid.UndoScriptVisible = ApplicationOptions.Instance.ShowUndoScript;
                        ProcessToGrid.RedoScriptVisible = ApplicationOptions.Instance.ShowRedoScript;
                        ProcessToGrid.TransactionInformationVisible = ApplicationFeatures.HasTransactionInformation &&
                                                                  ApplicationOptions.Instance.ShowTransactionInformation;
                        break;
                    }
                    case MainFormState.Export:
                    {
                        SetupActiveControl(new ProcessToFile(), project);
                        break;
                    }
                    case MainFormState.Recovery:
                    {
                        SetupActiveControl(new ProcessRecovery(), project);
                        break;
                    }
                    default:
                        break;
                }
            }

            UpdateStatusBar();
            // Runs on a pool thread. UpdateStatusBarDatabase sees InvokeRequired and re-enters on
            // the UI thread through a synchronous Invoke.
            Task.Run(() => { UpdateStatusBarDatabase(); });
            UpdateCommandsVisibility();
            Invalidate();
        }

        private void ShowHelpTopic()
        {
            Help.ShowHelp(this, ApplicationFeatures.HelpUrl, HelpNavigator.TableOfContents);
        }

        /// <summary>
        /// The entry point for every wizard. It refuses while busy, asks before discarding a wizard
        /// that is in progress, and closes the current session unless editing. It then hides any
        /// results, presses the right button and builds the wizard while the ribbon is disabled.
        /// </summary>
        private void ShowInlineWizard(RecoverType type, LogProject logProject = null, bool editProject = false)
        {
            // Undoes the toggle the clicked check button just made; the requested type is pressed
            // only at 1748, once every check has passed.
            UpdateSelectedButton(m_currentRecoverType);
            if (m_operationInProgress)
            {
                return;
            }

            if (m_wizardControl != null && m_wizardControl.WizardInProgress)
            {
                var result = MetroMessage.Question(this, GuiStrings.WizardInProgressCancel, MessageBoxButtons.YesNo);
                if (result != DialogResult.Yes)
                {
                    return;
                }
            }

            // In edit mode the session is kept, because the wizard edits a copy of its project.
            if (!editProject && !CloseProject())
            {
                return;
            }

            SetActiveProjectVisible(false);

            UpdateSelectedButton(type);
            DisableAllControls();
            // DoEvents lets the ribbon repaint in its disabled state before the slower wizard
            // creation starts.
            System.Windows.Forms.Application.DoEvents();

            // Backup extraction continues only if ShowEvaluation returns true. Otherwise the
            // ribbon is re-enabled and no wizard is built.
            if (type == RecoverType.DataFromBackup && !LogCommon.ShowEvaluation(this))
            {
                ProgressFinished();
                return;
            }

            ShowWizardControl(type, logProject);
            ProgressFinished();
        }

        /// <summary>
        /// Replaces any existing wizard. The new one stays hidden while it is added to the panel,
        /// wired and initialized, then shown, with the please-wait indicator covering that span.
        /// </summary>
        private void ShowWizardControl(RecoverType type, LogProject logProject)
        {
            if (m_wizardControl != null)
            {
                RemoveWizard();
            }

            PleaseWait.Show();
            m_wizardControl = new WizardControl();
            m_wizardControl.Visible = false;
            m_wizardControl.Dock = DockStyle.Fill;
            pnlMainContainer.Controls.Add(m_wizardControl);
            m_wizardControl.OnTrialUpdate += WizardControl_OnTrialUpdate;
            m_wizardControl.OnElevationRestart += WizardControl_OnElevationRestart;
            m_wizardControl.OnFinishWizard += wizardControl_OnFinishWizard;
            m_wizardControl.OnProjectSave += wizardControl_OnProjectSave;
            m_wizardControl.OnLoginSuccess += UpdateStatusBarDatabase;
            m_wizardControl.Initialize(this, type, logProject);
            m_wizardControl.Visible = true;
            PleaseWait.Hide();

            UpdateFormCaption();
            UpdateCommandsVisibility();
        }

        /// <summary>
        /// Expects m_formState to name the control type to build. For a LogProject the database is
        /// recreated before processing. If that throws, the error is logged and shown, and the form
        /// is left without a processing control.
        /// </summary>
        private void StartProcessing(LogRecoverProjectBase project)
        {
            RemoveProjectControls();
            try
            {
                if (project is LogProject)
                {
                    project.Database = Utils.RecreateDatabase(project.Database, false);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                MetroMessage.Exception(this, e);
                return;
            }

            SetupProcessingControls(project);
            UpdateFormCaption();

            // A true result from Process keeps the control. Otherwise the form falls back to the
            // empty state.
            if (m_activeControl.Process())
            {
                return;
            }
            
            m_formState = MainFormState.Empty;
            SetupProcessingControls(null);
            UpdateCommandsVisibility();
        }

        /// <summary>
        /// Handler for the grid's OnShowFind request. Flipping Down raises DownChanged, so
        /// btnFind_DownChanged applies the change to the grid.
        /// </summary>
        private void ToggleFind()
        {
            btnFind.Down = !btnFind.Down;
        }

        /// <summary>
        /// First puts the ribbon in a baseline where everything that needs an active control is
        /// hidden. It then turns items back on according to the active control's abilities, so
        /// nothing from a previous control stays visible. Feature flags decide which items exist at
        /// all, and m_operationInProgress decides whether groups are enabled.
        /// </summary>
        private void UpdateCommandsVisibility()
        {
            rpgProject.Visible = ApplicationFeatures.HasProject;
            rpgRecover.Visible = ApplicationFeatures.HasRecovery;
            rpgExtract.Visible = ApplicationFeatures.HasExtract;
            rpgProject.Enabled = !m_operationInProgress;
            rpgRecover.Enabled = !m_operationInProgress;
            rpgExtract.Enabled = !m_operationInProgress;

            btnBeforeAfter.Visibility = Utils.SetBarVisible(ApplicationFeatures.HasBeforeAfter);
            btnExport.Visibility = Utils.SetBarVisible(ApplicationFeatures.HasExport);
            btnShowRowHistory.Visibility = Utils.SetBarVisible(ApplicationFeatures.HasRowHistory);
            btnShowTransactionInformation.Visibility =
                Utils.SetBarVisible(ApplicationFeatures.HasTransactionInformation);

            rpgTools.Visible = true;
            rpgTools.Enabled = !m_operationInProgress;
            btnSelectColumns.Visibility = BarItemVisibility.Never;
            btnOldTableIDMappings.Visibility = BarItemVisibility.Never;            
            btnSaveProject.Visibility = BarItemVisibility.Never;
            btnProjectSettings.Visibility = BarItemVisibility.Never;
            btnRefreshProject.Visibility = BarItemVisibility.Never;

            rpgActions.Visible = false;
            rpgResults.Visible = false;
            rpView.Visible = false;

            if (m_activeControl == null)
            {
                return;
            }

            // Grid-capable controls get the Actions, Results and View sections. The panel toggle
            // buttons are set from the grid's actual panel state so they match what is shown.
            if (m_activeControl.HasGridControls)
            {
                rpgActions.Visible = true;
                rpgResults.Visible = true;
                rpView.Visible = true;

                rpgActions.Enabled = !m_operationInProgress;
                rpgResults.Enabled = !m_operationInProgress;

                btnOldTableIDMappings.Visibility = BarItemVisibility.Always;
                btnSelectColumns.Visibility = Utils.SetBarVisible(ApplicationFeatures.HasForensicColumns);

                ProcessToGrid.EnableContextMenu(!m_operationInProgress);
                btnSelectAllOperationsInTransaction.Enabled = ProcessToGrid.MainGrid.OptimizedGrid.RowsCount > 0;

                btnShowFilter.Down = ProcessToGrid.ShowFilter;
                btnShowOperationDetails.Down = ProcessToGrid.OperationDetailsVisible;
                btnShowRowHistory.Down = ProcessToGrid.RowHistoryVisible;
                btnShowUndoScript.Down = ProcessToGrid.UndoScriptVisible;
                btnShowRedoScript.Down = ProcessToGrid.RedoScriptVisible;
                btnShowTransactionInformation.Down = ProcessToGrid.TransactionInformationVisible;
                UpdateToolTips();
            }

            // A control that allows saving brings back the project commands. Refresh is shown
            // regardless of the project feature flag.
            if (m_activeControl.SaveProjectEnabled)
            {
                rpgProject.Visible = true;
                btnNewProject.Visibility = Utils.SetBarVisible(ApplicationFeatures.HasProject);
                btnOpenProject.Visibility = Utils.SetBarVisible(ApplicationFeatures.HasProject);
                btnSaveProject.Visibility = Utils.SetBarVisible(ApplicationFeatures.HasProject);
                btnProjectSettings.Visibility = Utils.SetBarVisible(ApplicationFeatures.HasProject);
                btnRefreshProject.Visibility = BarItemVisibility.Always;
            }
        }

        /// <summary>
        /// Examples: no session gives "SelsaRen Log"; an unsaved session gives "Session* - SelsaRen
        /// Log"; a session named Audit gives "Audit - SelsaRen Log".
        /// </summary>
        private void UpdateFormCaption()
        {
            // Without project support the caption never shows a session name.
            if (!ApplicationFeatures.HasProject || m_activeControl?.LogProject == null)
            {
                Text = "SelsaRen Log";
                return;
            }

            if (m_activeControl.LogProject.IsNew)
            {
                Text = "Session* - SelsaRen Log";
                return;
            }

            Text = $"{m_activeControl.LogProject.ProjectName} - SelsaRen Log";
        }

        /// <summary>
        /// Handler for the grid's OnCommandsUpdate, which may fire off the UI thread, so it
        /// re-enters through Invoke before touching the ribbon.
        /// </summary>
        private void UpdateFromGridCallback()
        {
            if (InvokeRequired)
            {
                Invoke((Action)UpdateFromGridCallback);
                return;
            }

            UpdateStatusBarDatabase();

            UpdateCommandsVisibility();
        }

        /// <summary>
        /// Presses at most one recovery button, the one matching the type. RecoverType.None
        /// releases them all. The type is recorded so later refusals can restore it.
        /// </summary>
        private void UpdateSelectedButton(RecoverType type)
        {
            m_currentRecoverType = type;

            btnDataRecoveryDelete.Down = type == RecoverType.DataDelete;
            btnDataRecoveryDrop.Down = type == RecoverType.DataDrop;
            btnDataRecoveryTruncate.Down = type == RecoverType.DataTruncate;
            btnDropBlob.Down = type == RecoverType.LostBlobs;
            btnActiveBlob.Down = type == RecoverType.ActiveBlobs;
            btnOtherDatabaseBackup.Down = type == RecoverType.DataFromBackup;
            btnDataRecoveryTlog.Down = type == RecoverType.TlogAuditing;
        }

        /// <summary>
        /// The summary button is hidden unless a grid control is active. For example, 120 rows with
        /// 30 checked give "Checked: 30 / 120   Excluded: 90 / 120". The invariant culture keeps
        /// the numbers free of group separators.
        /// </summary>
        private void UpdateStatusBar()
        {
            if (InvokeRequired)

            {
                Invoke((Action)UpdateStatusBar);
                return;
            }

            if (m_activeControl == null || !m_activeControl.HasGridControls)
            {
                btnSummary.Visibility = BarItemVisibility.Never;
                return;
            }

            btnSummary.Caption = string.Format(CultureInfo.InvariantCulture, "Checked: {0} / {1}   Excluded: {2} / {3}",
                ProcessToGrid.MainGrid.OptimizedGrid.CheckedRows.Count, ProcessToGrid.MainGrid.OptimizedGrid.RowsCount,
                ProcessToGrid.MainGrid.OptimizedGrid.RowsCount - ProcessToGrid.MainGrid.OptimizedGrid.CheckedRows.Count,
                ProcessToGrid.MainGrid.OptimizedGrid.RowsCount);
            btnSummary.Visibility = BarItemVisibility.Always;
        }

        /// <summary>
        /// Both labels are hidden first and shown again only when GetActiveDatabase finds a
        /// database. Clearing the session therefore also clears the labels.
        /// </summary>
        private void UpdateStatusBarDatabase()
        {
            if (InvokeRequired)
            {
                Invoke((Action)UpdateStatusBarDatabase);
                return;
            }

            lblServer.Visibility = BarItemVisibility.Never;
            lblDatabase.Visibility = BarItemVisibility.Never;

            var database = GetActiveDatabase();
            if (database == null)
            {
                return;
            }

            lblServer.Visibility = BarItemVisibility.Always;
            lblDatabase.Visibility = BarItemVisibility.Always;
            lblDatabase.Caption = string.Format(CultureInfo.CurrentCulture, "{0}", database.Name);
            lblServer.Caption = string.Format(CultureInfo.CurrentCulture, "{0}", database.ServerInstanceName);
        }

        /// <summary>
        /// Each tooltip describes what a click would do next: a pressed button gets the hide text
        /// and a released one the show text.
        /// </summary>
        private void UpdateToolTips()
        {
            btnShowOperationDetails.SuperTip =
                CreateSuperTip(btnShowOperationDetails.Down
                    ? GuiStrings.TooltipHideOperationDetailsPanel
                    : GuiStrings.TooltipShowOperationDetailsPanel);
            btnShowRowHistory.SuperTip =
                CreateSuperTip(btnShowRowHistory.Down
                    ? GuiStrings.TooltipHideRowHistoryPanel
                    : GuiStrings.TooltipShowRowHistoryPanel);
            btnShowUndoScript.SuperTip = CreateSuperTip(btnShowUndoScript.Down
                ? GuiStrings.TooltipHideUndoScriptPanel
                : GuiStrings.TooltipShowUndoScriptPanel);
            btnShowRedoScript.SuperTip = CreateSuperTip(btnShowRedoScript.Down
                ? GuiStrings.TooltipHideRedoScriptPanel
                : GuiStrings.TooltipShowRedoScriptPanel);
            btnShowTransactionInformation.SuperTip =
                CreateSuperTip(btnShowTransactionInformation.Down
                    ? GuiStrings.TooltipHideTransactionInformatioPanel
                    : GuiStrings.TooltipShowTransactionInformatioPanel);
            btnShowFilter.SuperTip = CreateSuperTip(btnShowFilter.Down
                ? GuiStrings.HideFilterRow
                : GuiStrings.ShowFilterRow);
        }

        /// <summary>
        /// The form closes only when the elevated restart succeeds. Close still runs FormClosing,
        /// so a save prompt can cancel it.
        /// </summary>
        private void WizardControl_OnElevationRestart()
        {
            if (Utils.RestartElevated())
            {
                Close();
            }
        }

        /// <summary>
        /// A false value means the wizard ended without finishing. It is removed and the hidden
        /// results are shown again, with the buttons and labels reset; if there were no results,
        /// the state returns to Empty. A true value sets the state from the model and processes the
        /// model's project.
        /// </summary>
        private void wizardControl_OnFinishWizard(bool finished)
        {
            if (!finished)
            {
                if (m_activeControl == null)
                {
                    m_formState = MainFormState.Empty;
                }

                RemoveWizard();
                UpdateCommandsVisibility();
                UpdateStatusBar();
                UpdateStatusBarDatabase();
                WizardControl_OnTrialUpdate(false);
                SetActiveProjectVisible(true);
                UpdateSelectedButton(RecoverType.None);
                return;
            }

            // A log project with a grid result becomes Grid and any other log project becomes
            // Export; a recover project becomes Recovery. If the model has neither, the previous
            // state is kept.
            if (m_wizardControl.Model.LogProject != null)
            {
                m_formState = m_wizardControl.Model.ResultOption == ResultOptions.Grid
                    ? MainFormState.Grid
                    : MainFormState.Export;
            }
            else if (m_wizardControl.Model.RecoverProject != null)
            {
                m_formState = MainFormState.Recovery;
            }

            // The project is read before RemoveWizard disposes the wizard and clears
            // m_wizardControl.
            var project = m_wizardControl.Model.Project;
            RemoveWizard();
            StartProcessing(project);
        }

        /// <summary>
        /// A save from inside the wizard can add a recent file, so the Open dropdown is rebuilt.
        /// </summary>
        private void wizardControl_OnProjectSave()
        {
            RefreshRecentList();
        }

        /// <summary>
        /// Shows or hides the trial notice in the status bar; the cancel path hides it.
        /// </summary>
        private void WizardControl_OnTrialUpdate(bool showTrial)
        {
            lblTrial.Visibility = showTrial ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        public class MainRibbonFormPainter : RibbonFormPainter
        {
            public MainRibbonFormPainter(RibbonForm f, UserLookAndFeel lookAndFeel) : base(f, lookAndFeel)
            {
            }

            /// <summary>
            /// Returning null leaves the border painter with no icon to draw.
            /// </summary>
            protected override Icon GetIcon()
            {
                return null;
            }
        }

        /// <summary>
        /// Empty means no processing control. Grid, Export and Recovery map to ProcessToGrid,
        /// ProcessToFile and ProcessRecovery in SetupProcessingControls.
        /// </summary>
        private enum MainFormState
        {
            Empty,
            Grid,
            Export,
            Recovery
        }
    }
}
