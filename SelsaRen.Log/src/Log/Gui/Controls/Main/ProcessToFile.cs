/*
 * Runs a log export for a LogProject and shows it as it happens: the export type header, data
 * sources, filter settings and running DML, DDL and transaction counts, then a result panel with
 * links to the output. Process creates a ProcessToFileViewModel, fills the labels, checks the SSC
 * install, and hands this control to the InlineProgress control through StartProcessing. StartWork
 * connects the engine's UI handler to that progress control and starts the view model.
 * UpdateStatistics and OnFinish are progress callbacks. The m_viewModel field is shared by every
 * member, so Process must run before InitializeSteps, StartWork, OnFinish or the link handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Engine;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Classes.ViewModel;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using SelsaRen.Log.Gui.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Activation.UI;
using SelsaRen.Log;
using SelsaRen.Log.Exports;
using SelsaRen.Log.LogCore;
using SelsaRen.Log.LogCore.Core;
using SelsaRen.Log.Gui.Classes.Dialogs;
using SelsaRen.Engine.CommonTypes;
using SelsaRen.Common.Editor;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using DevExpress.Utils;

namespace SelsaRen.Log.Gui.Controls.Main
{
    public partial class ProcessToFile : DevExpress.XtraEditors.XtraUserControl, IProgressInfo 
    {

        #region Public members
    
        public ProcessToFile()
        {
            InitializeComponent();
            // Replaces the designer's fixed trial text with the resource string. Process later
            // decides whether the trial row is visible.
            lblTrial.Text = GuiStrings.TrialWarning;
        }

        /// <summary>
        /// Raised at the end of OnFinish, after the result panel replaces the progress item.
        /// Process raises OnShowProgress only after the SSC check passes, so a failed check raises
        /// neither event.
        /// </summary>
        public event Action OnHideProgress;
        public event Action OnShowProgress;
        /// <summary>
        /// Cancellation only sets IsStopping on the engine's UI handler and returns at once without
        /// waiting for work to end. If no UI object is set, nothing happens.
        /// </summary>
        public void CancelWork()
        {
            if (Engine.UserInterfaceObject != null)
            {
                var uiHandler = (EngineUIHandler)Engine.UserInterfaceObject;
                if (uiHandler != null)
                {
                    uiHandler.IsStopping = true;
                }
            }
        }

        /// <summary>
        /// Empties only the command-line memo. The statistics and filter labels keep their old
        /// values until Initialize and UpdateStatistics overwrite them.
        /// </summary>
        public void Clear()
        {
            txtCommandLine.Text = "";
        }

        /// <summary>
        /// Three steps are always listed, and a fourth is added when the project has an HTML
        /// export. Index 0, "Opening Log Sources", is the step StartWork starts. This dereferences
        /// m_viewModel without a null check, so it needs a view created by Process.
        /// </summary>
        public List<string> InitializeSteps()
        {
            List<string> steps = new List<string>();
            steps.Add("Opening Log Sources");
            steps.Add("Reading Log Sources");
            steps.Add("Filtering Log Sources");
            if (m_viewModel.Project.HasHtmlExport)
                steps.Add("Creating HTML Document");
            return steps;
        }

        public void Process(LogProject logProject)
        {
            Clear();

            // CreateView disposes any earlier view model first, so calling Process again replaces
            // the previous run's state.
            CreateView(logProject);

            // The trial row is shown only when the view model reports a trial. In that case the
            // header still follows in the layout below it.
            layoutTrial.Visibility = m_viewModel.IsTrial ? LayoutVisibility.Always : LayoutVisibility.Never;

            Initialize();

            // When the check fails, the method returns before the progress events are attached, so
            // no work starts. The header and labels keep the values Initialize just set.
            if (!SscInstaller.Instance.CheckAndInstallSsc(logProject.ProjectDatabase, Parent))
            {
                return;
            }

            if (OnShowProgress != null) OnShowProgress();

            // Each progress update refreshes the count labels. OnFinish receives the success flag
            // and switches the view to the result panel.
            progress.OnProgressUpdate += UpdateStatistics;
            progress.OnFinish += OnFinish;
            progress.StartProcessing(this, true);
        }

        /// <summary>
        /// Points the engine's UI handler at this control's progress, starts step 0, and runs the
        /// view model with Start(false). It returns true when Start returns normally. A
        /// JobCanceledException cancels the view model and makes it return false. Any other
        /// exception leaves this method.
        /// </summary>
        public bool StartWork()
        {
            try
            {
                if (Engine.UserInterfaceObject != null)
                {
                    var uiHandler = (EngineUIHandler)Engine.UserInterfaceObject;
                    if (uiHandler != null)
                    {
                        uiHandler.Initialize();
                        uiHandler.ProgressComponent = progress;
                    }
                }

                if (m_viewModel != null)
                {
                    progress.StartStep(0);
                    m_viewModel.Start(false);
                }

                return true;
            }
            catch (JobCanceledException)
            {
                if (m_viewModel != null)
                {
                    m_viewModel.Cancel();
                }
            }
            return false;
        }


        public IProgressUpdate ProgressUpdate { get; set; }

        /// <summary>
        /// Returns null until Process has created a view. This reads the view model's Statistics,
        /// while UpdateStatistics reads AuditingStatistics.
        /// </summary>
        public AuditingFilter.Statistics Statistics
        {
            get
            {
                if (m_viewModel != null)
                {
                    return m_viewModel.Statistics;
                }

                return null;
            }
        }
        #endregion

        #region Private members

        /// <summary>
        /// Inside the disposing branch, the view model is disposed after the designer components. A
        /// full collection then runs, and the method waits for pending finalizers before the base
        /// control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                DeleteView();

                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Null until the first Process call. CreateView replaces it and DeleteView disposes it and
        /// sets it to null.
        /// </summary>
        private ProcessToFileViewModel m_viewModel;

        private void CreateView(LogProject logProject)
        {
            DeleteView();
            m_viewModel = new ProcessToFileViewModel(logProject);
            m_viewModel.PropertyChanged += viewModel_PropertyChanged;

            // Rebinds the designer's binding source from the view model type to this live
            // instance.
            processToFileViewModelBindingSource.DataSource = m_viewModel;
        }

        private void DeleteView()
        {
            if (m_viewModel != null)
            {
                m_viewModel.Dispose();
                m_viewModel = null;
            }
        }

        /// <summary>
        /// Only Outputs[0] chooses the header image and title; later outputs do not change it. If
        /// that type matches no branch, the header keeps its earlier image and title ("Export" from
        /// the designer, or the previous run's values). An empty Outputs list throws here.
        /// </summary>
        private void Initialize()
        {
            const string undoDescription = "Exporting undo script";
            const string redoDescription = "Exporting redo script";
            const string xmlDescription = "Exporting data to XML";
            const string htmlDescription = "Exporting data to HTML";
            const string csvDescription = "Exporting data to CSV";
            const string sqlDescription = "Exporting data to SQL script";
            const string bulkDescription = "Exporting data to SQL bulk files";
            const string databaseDescription = "Exporting data to database: {0} on server {1}";
            const string beforeAfterDatabaseDescription = "Exporting Before-After data to database: {0} on server {1}";
            const string beforeAfterXmlDescription = "Exporting Before-After data to XML";
            const string beforeAfterHtmlDescription = "Exporting Before-After data to HTML";
            const string beforeAfterSqlDescription = "Exporting Before-After data to SQL script";
            const string beforeAfterSqlBulkDescription = "Exporting Before-After data to SQL bulk files";

            ExportType exportType = m_viewModel.Project.Outputs[0];
            if (exportType is ExportTypeUndo)
            {
                lblHeader.Image = Resources.CreateUndo_Script;
                lblHeader.Title = undoDescription;
            }
            else if (exportType is ExportTypeRedo)
            {
                lblHeader.Image = Resources.CreateRedo_Script;
                lblHeader.Title = redoDescription;
            }
            else if (exportType is ExportTypeXml)
            {
                lblHeader.Image = Resources.Export_XML;
                lblHeader.Title = xmlDescription;
            }
            else if (exportType is ExportTypeHtml)
            {
                lblHeader.Image = Resources.Export_HTML;
                lblHeader.Title = htmlDescription;
            }
            else if (exportType is ExportTypeCsv)
            {
                lblHeader.Image = Resources.Export_CSV;
                lblHeader.Title = csvDescription;
            }
            else if (exportType is ExportTypeSql)
            {
                lblHeader.Image = Resources.ExportToSQL_Script;
                lblHeader.Title = sqlDescription;
            }
            else if (exportType is ExportTypeBulk)
            {
                lblHeader.Image = Resources.ExportToSQL_Bulk;
                lblHeader.Title = bulkDescription;
            }
            else if (exportType is ExportTypeDatabase)
            {
                ExportTypeDatabase et = exportType as ExportTypeDatabase;
                lblHeader.Image = Resources.ExportToDatabase;
                // For example, database "Sales" on server "SQL01" gives "Exporting data to
                // database: Sales on server SQL01".
                lblHeader.Title = string.Format(databaseDescription, et.OutputDatabase.DatabaseName,
                    et.OutputDatabase.ServerName);
            }
            else if (exportType is ExportTypeBeforeAfterDatabase)
            {
                ExportTypeBeforeAfterDatabase et = exportType as ExportTypeBeforeAfterDatabase;
                lblHeader.Image = Resources.ExportToDatabase;
                lblHeader.Title = string.Format(beforeAfterDatabaseDescription, et.OutputDatabase.DatabaseName,
                    et.OutputDatabase.ServerName);
            }
            else if (exportType is ExportTypeBeforeAfterXml)
            {
                lblHeader.Image = Resources.Export_XML;
                lblHeader.Title = beforeAfterXmlDescription;
            }
            else if (exportType is ExportTypeBeforeAfterHtml)
            {
                lblHeader.Image = Resources.Export_HTML;
                lblHeader.Title = beforeAfterHtmlDescription;
            }
            else if (exportType is ExportTypeBeforeAfterSql)
            {
                lblHeader.Image = Resources.ExportToSQL_Script;
                lblHeader.Title = beforeAfterSqlDescription;
            }
            else if (exportType is ExportTypeBeforeAfterSqlBulk)
            {
                lblHeader.Image = Resources.ExportToSQL_Bulk;
                lblHeader.Title = beforeAfterSqlBulkDescription;
            }

            lblServer.Text = m_viewModel.Project.ProjectDatabase.Properties.server;
            lblDatabase.Text = m_viewModel.Project.ProjectDatabase.Properties.database;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // A null source list is shown as the online transaction log alone.
            if (m_viewModel.Project.Sources == null)
            {
                sb.AppendLine(GuiStrings.OnlineTransactionLog);
            }
            else
            {
                foreach (SelectedItem<SourceProperties> source in m_viewModel.Project.Sources)
                {
                    // Each selected source adds one line, and unselected sources add nothing.
                    if (source.Selected)
                    {
                        if (source.Item.Type == SourceType.OnlineTransactionLog)
                        {
                            sb.AppendLine(GuiStrings.OnlineTransactionLog);
                        }
                        else if (source.Item.BackupSetPositions != null &&
                                 source.Item.BackupSetPositions.Count > 1)
                        {
                            string backupSetPositions = string.Empty;
                            foreach (uint position in source.Item.BackupSetPositions)
                            {
                                // An empty string marks the first position. For file log.bak with
                                // positions 1, 3, 4 the line becomes "log.bak (1, 3, 4)".
                                if (string.IsNullOrEmpty(backupSetPositions))
                                {
                                    backupSetPositions = position.ToString();
                                }
                                else
                                {
                                    backupSetPositions = string.Format("{0}, {1}", backupSetPositions, position);
                                }
                            }

                            string backupSetPositionsInfo = string.Format("{0} ({1})", source.Item.FileName,
                                backupSetPositions);
                            sb.AppendLine(backupSetPositionsInfo);
                        }
                        else
                        {
                            sb.AppendLine(source.Item.FileName);
                        }
                    }
                }
            }

            lblDataSources.Text = sb.ToString();
            // The filter labels take ready-made summary strings from the view model, with no
            // formatting done here.
            lblTimeRange.Text = m_viewModel.FilterStateTimeRange;
            lblTransactionDuration.Text = m_viewModel.FilterStateTransactionDuration;
            lblTransactionStates.Text = m_viewModel.FilterStateTransactionStates;
            lblDmlOperations.Text = m_viewModel.FilterStateDmlOperations;
            lblDdlOperations.Text = m_viewModel.FilterStateDdlOperations;
            lblUserTables.Text = m_viewModel.FilterStateUserTables;
            lblSystemTables.Text = m_viewModel.FilterStateSystemTables;
            lblUnknownTables.Text = m_viewModel.FilterStateUnknownTables;
            lblUsers.Text = m_viewModel.FilterStateUsers;
            lblUnknownUsers.Text = m_viewModel.FilterStateUnknownUsers;
            lblDescription.Text = m_viewModel.FilterStateDescriptions;
            lblSpids.Text = m_viewModel.FilterStateSpids;
        }

        /// <summary>
        /// There are three cases. A database export that has an error file opens that file. SQL
        /// output opens the file in the configured editor. Anything else opens the output file with
        /// its associated program. Any exception falls back to opening the folder.
        /// </summary>
        private void llblFile_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            try
            {
                if (m_viewModel.IsExportToDatabase && !string.IsNullOrWhiteSpace(m_viewModel.ErrorFilename))
                {
                    System.Diagnostics.Process.Start(m_viewModel.ErrorFilename);
                }
                else if (m_viewModel.IsSqlOutput)
                {
                    // The editor path is quoted and followed by its arguments. For example, path
                    // C:\ed.exe with arguments -n gives "C:\ed.exe" -n.
                    string parameters = string.Format("\"{0}\" {1}", LogCommon.RootOptions.OtherEditorString,
                        LogCommon.RootOptions.OtherEditorArguments);
                    Editors.ShowEditor(Parent, null, m_viewModel.OutputFileName, m_viewModel.OutputFileName, true,
                        LogCommon.RootOptions.CurrentEditorType, parameters);
                }
                else
                {
                    System.Diagnostics.Process.Start(m_viewModel.OutputFileName);
                }
            }
            catch
            {
                llblFolder_HyperlinkClick(sender, e);
            }
        }

        private void llblFolder_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            try
            {
                // Opens the folder holding the output file, and any error is ignored. This method
                // is also the fallback for failures in the file link.
                System.Diagnostics.Process.Start(System.IO.Path.GetDirectoryName(m_viewModel.OutputFileName));
            }
            catch
            {
            }
        }

        /// <summary>
        /// A false flag is reported as a cancellation, not as a failure. The database branch below
        /// can still override the text to report errors.
        /// </summary>
        private void OnFinish(bool success)
        {
            if (success)
            {
                lblResult.Text = GuiStrings.ExportFinishedSuccessfully;
                lblResult.Image = Resources.CheckOut_small;
            }
            else
            {
                lblResult.Text = GuiStrings.ExportCanceled;
                lblResult.Image = Resources.Warning_small;
            }

            // A database export with no errors hides both links, because there is no file to open.
            // When there are errors, only the file link is shown, retitled to the error log. The
            // result changes to "finished with errors" even if the success flag was true.
            if (m_viewModel.IsExportToDatabase)
            {
                if (!m_viewModel.DbExportHasErrors)
                {
                    lblFileTitle.Visibility = LayoutVisibility.Never;
                    lblFolderTitle.Visibility = LayoutVisibility.Never;
                }
                else
                {
                    lblFileTitle.Visibility = LayoutVisibility.Always;
                    lblFolderTitle.Visibility = LayoutVisibility.Never;
                    lblFileTitle.Text = GuiStrings.OpenErrorLog;
                    llblFile.Text = System.IO.Path.GetFileName(m_viewModel.ErrorFilename);
                    lblResult.Text = GuiStrings.ExportFinishedErrors;
                    lblResult.Image = Resources.Warning_small;
                }
            }
            else
            {
                // File exports show both links: the file name and the folder, both taken from
                // OutputFileName.
                lblFileTitle.Visibility = LayoutVisibility.Always;
                lblFolderTitle.Visibility = LayoutVisibility.Always;
                lblFileTitle.Text = GuiStrings.OpenFile;
                lblFolderTitle.Text = GuiStrings.OpenFolder;
                string filename = m_viewModel.OutputFileName;
                llblFile.Text = System.IO.Path.GetFileName(filename);
                llblFolder.Text = System.IO.Path.GetDirectoryName(filename);
            }

            // Runs one last statistics refresh so the final counts are shown after the last
            // progress update.
            UpdateStatistics();

            // The designer hides lcgResult, so it first appears here, taking the place of the
            // progress bar.
            layoutProgress.Visibility = LayoutVisibility.Never;
            lcgResult.Visibility = LayoutVisibility.Always;

            if (OnHideProgress != null) OnHideProgress();
        }

        /// <summary>
        /// Returns early when there is no view. It copies the eight "passed" counters into the
        /// labels and expects AuditingStatistics to be non-null. The DML total is a separate
        /// counter, not the sum of inserts, updates and deletes.
        /// </summary>
        private void UpdateStatistics()
        {
            if (m_viewModel == null) return;
            AuditingFilter.Statistics stat = m_viewModel.AuditingStatistics;
            lblTotalInserts.Text = stat.m_dmlInsertsPassed.ToString();
            lblTotalDeletes.Text = stat.m_dmlDeletesPassed.ToString();
            lblTotalUpdates.Text = stat.m_dmlUpdatesPassed.ToString();
            lblTotalDml.Text = stat.m_dmlOperationsPassed.ToString();
            lblTotalDdl.Text = stat.m_ddlOperationsPassed.ToString();
            lblTotalCommited.Text = stat.m_committedTransactionsPassed.ToString();
            lblTotalRunning.Text = stat.m_runningTransactionsPassed.ToString();
            lblTotalAborted.Text = stat.m_abortedTransactionsPassed.ToString();
        }

        private void viewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The view model may raise this on another thread. Invoke re-enters this handler
            // synchronously on the UI thread and blocks the caller until it finishes.
            if (InvokeRequired)
            {
                Invoke(new System.ComponentModel.PropertyChangedEventHandler(viewModel_PropertyChanged), new object[] { sender, e });
                return;
            }

            // Only the Summary property is handled. Refresh repaints the memo at once, without
            // waiting for the message loop.
            if (e.PropertyName == "Summary")
            {
                txtCommandLine.Text = m_viewModel.Summary;
                txtCommandLine.Refresh();
            }
        }

        #endregion
    }
}
