/*
 * Runs an export of transaction log data and shows its progress, the input sources, the active
 * filter settings and the resulting counts. Process builds a fresh view model and fills the labels
 * from the project. It then checks SSC, hooks the progress control's update and finish events and
 * passes itself to that control through StartProcessing. StartWork connects the engine's UI
 * handler to the same progress control and starts the view model. Progress updates refresh the
 * counters, and the finish handler replaces the progress bar with a result panel that links to the
 * output. The view model is the shared state: it is null until Process runs, and it is disposed
 * when a new one is created or the control is disposed.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Classes.ViewModel;
using SelsaRen.Log.Controls.Processing;
using SelsaRen.Log.Properties;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Log.Controls.Main
{
	public partial class ProcessToFile : ProcessingControl, IProgressInfo
	{
	    /// <summary>
	    /// Current export state, replaced on each Process call by CreateView and released by
	    /// DeleteView; most members below assume it is set.
	    /// </summary>
	    ProcessToFileViewModel m_viewModel;

	    public ProcessToFile()
	    {
	        InitializeComponent();
	        SetIcons();
	        ApplyUILanguage();

	        // Returning here skips the feature-based visibility changes and the trial text, so the
	        // designer shows every layout item.
	        if (DesignMode)
	        {
	            return;
	        }

	        // Hides the command-line group and the transaction and SPID filter rows when the
	        // licensed feature set lacks them.
	        lcgCommandLine.Visibility = Utils.SetVisible(ApplicationFeatures.HasCli);
	        lcgTransactionStats.Visibility = Utils.SetVisible(ApplicationFeatures.HasTransactionFilter);
	        lblTransactionDurationTitle.Visibility = Utils.SetVisible(ApplicationFeatures.HasTransactionFilter);
	        lblTransactionStatesTitle.Visibility = Utils.SetVisible(ApplicationFeatures.HasTransactionFilter);
	        lblDescriptionTitle.Visibility = Utils.SetVisible(ApplicationFeatures.HasTransactionFilter);
	        lblSpidsTitle.Visibility = Utils.SetVisible(ApplicationFeatures.HasSpidFilter);
	        lblTrial.Text = GuiStrings.TrialWarning;
		}

		public override AuditingFilter.Statistics Statistics
		{
			get
			{
				// Null before the first Process call and after DeleteView, because no view model
				// exists then.
				if (m_viewModel != null)
					return m_viewModel.Statistics;

				return null;
			}
		}

		public void CancelWork()
		{
			// Stopping is only a flag on the engine's UI handler; nothing is cancelled here
			// directly.
			if (Engine.CoreEngineer.UserInterfaceObject != null)
			{
				EngineUIHandler ui = (EngineUIHandler)Engine.CoreEngineer.UserInterfaceObject;
				if (ui != null)
					ui.IsStopping = true;
			}
		}

		/// <summary>
		/// Builds the list of step names for the progress display; the fourth entry depends on the
		/// project.
		/// </summary>
		public List<string> InitializeSteps()
		{
			List<string> steps = new List<string>();
			steps.Add("Opening Log Sources");
			steps.Add("Reading Log Sources");
			steps.Add("Filtering Log Sources");

			// Needs m_viewModel, which only exists after Process has run CreateView; called
			// earlier, this throws a NullReferenceException.
			if (m_viewModel.Project.HasHtmlExport)
				steps.Add("Creating HTML Document");
			return steps;
		}

		/// <summary>
		/// Get reference to progress component
		/// </summary>
		public IProgressUpdate ProgressUpdate
		{
			get;
			set;
		}

		/// <summary>
		/// Starts the export process
		/// </summary>
		public bool StartWork()
		{
			try
			{
				// The handler must be reset and pointed at this control's progress component
				// before the job starts, or engine progress would go to a stale component.
				if (Engine.CoreEngineer.UserInterfaceObject != null)
				{
					EngineUIHandler ui = (EngineUIHandler)Engine.CoreEngineer.UserInterfaceObject;
					if (ui != null)
					{
						ui.Initialize();
						ui.ProgressComponent = progress;
					}
				}

				if (m_viewModel != null)
				{
					// Marks step 0 (the first name from InitializeSteps) as active before the view
					// model begins reading.
					progress.StartStep(0);
					m_viewModel.Start(false);
				}

				// Returns true whenever no cancellation exception escaped, including when there is
				// no view model.
				return true;
			}
			catch (Engine.JobCanceledException)
			{
				// Only a job cancellation is caught here; it cancels the view model and makes
				// StartWork return false, while any other exception reaches the caller.
				if (m_viewModel != null)
					m_viewModel.Cancel();
			}

			return false;
		}

	    /// <summary>
		/// Clear processed data
		/// </summary>
		public void Clear()
	    {
	        // Resets only the command-line summary; the statistic and filter labels are
	        // overwritten later by Initialize and UpdateStatistics.
	        txtCommandLine.Text = "";
	    }

		#region ProcessingControl methods
		/// <summary>
		/// Starts processing transaction log file
		/// </summary>
	    public override bool Process()
	    {
	        // The order matters: CreateView must run before the trial check and Initialize,
	        // because both read the new view model.
	        Clear();
	        CreateView();

	        layoutTrial.Visibility = m_viewModel.IsTrial ? LayoutVisibility.Always : LayoutVisibility.Never;

	        Initialize();

	        // Check if SSC is installed in local or remote DB
	        if (!SscInstaller.Instance.CheckAndInstallSsc(Project.Database, Parent))
	        {
	            // If SSC is missing and cannot be installed, Process stops before the progress is
	            // shown or any handlers are attached.
	            return false;
	        }

	        OnShowProgress?.Invoke();

	        // Each progress update refreshes the counters, and OnFinish switches the layout to the
	        // result panel when the job ends.
	        progress.OnProgressUpdate += UpdateStatistics;
	        progress.OnFinish += OnFinish;
	        progress.StartProcessing(this, true);

	        return true;
	    }

	    public override event Action OnHideProgress;

	    public override event Action OnShowProgress;

	    public override bool SaveProjectEnabled => ApplicationFeatures.HasProject;

	    protected override void Dispose(bool disposing)
	    {
	        // Disposes the view model together with the designer components, then forces a full
	        // collection and waits for pending finalizers.
	        if (disposing && (components != null))
	        {
	            components.Dispose();
	            DeleteView();
	            System.GC.Collect();
	            System.GC.WaitForPendingFinalizers();
	        }
	        base.Dispose(disposing);
	    }

	    #endregion

	    #region Reports method

	    /// <summary>
		/// Local initialization method
		/// </summary>
		private void ApplyUILanguage()
        {
            // Only the statistics heading changes between recovery and auditing builds.
            if (ApplicationFeatures.IsRecover)
            {
                lblAuditingStatistics.Title = GuiStrings.RecoveryStatistics;
            }
            else
            {
                lblAuditingStatistics.Title = GuiStrings.AuditingStatistics;
            }
        }

        /// <summary>
        /// View creation method
        /// </summary>
	    private void CreateView()
	    {
	        // Disposing the previous view model first means no earlier instance stays alive after
	        // the new one is created.
	        DeleteView();
	        m_viewModel = new ProcessToFileViewModel(LogProject);
	        m_viewModel.PropertyChanged += viewModel_PropertyChanged;

	        // Binds the designer's binding source to the live instance instead of the design-time
	        // type.
	        processToFileViewModelBindingSource.DataSource = m_viewModel;
	    }

		void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Property changes can be raised off the UI thread; Invoke re-enters this handler on
			// the UI thread and blocks until it finishes.
			if (InvokeRequired)
			{
				Invoke(new PropertyChangedEventHandler(viewModel_PropertyChanged), sender, e);
				return;
			}

			// Only the Summary property is shown here; other property names are ignored.
			if (e.PropertyName == "Summary")
			{
				txtCommandLine.Text = m_viewModel.Summary;
				txtCommandLine.Refresh();
			}
		}

	    private void DeleteView()
	    {
	        if (m_viewModel != null)
	        {
	            // After this, Statistics returns null and UpdateStatistics does nothing until
	            // CreateView runs again.
	            m_viewModel.Dispose();
	            m_viewModel = null;
	        }
	    }

        /// <summary>
        /// Method initialize export to output
        /// </summary>
	    private void Initialize()
	    {
	        // Only the first configured output determines the header; a type with no matching
	        // branch keeps the header set by SetIcons or by an earlier run.
	        ExportType type = m_viewModel.Project.Outputs[0];
	        if (type is ExportTypeUndo)
	        {
	            lblHeader.Image = Icons.UndoColor.Large();
	            lblHeader.Title = "Exporting undo script";
	        }
	        else if (type is ExportTypeRedo)
	        {
	            lblHeader.Image = Icons.RedoColor.Large();
	            lblHeader.Title = "Exporting redo script";
	        }
	        else if (type is ExportTypeXml)
	        {
	            lblHeader.Image = Icons.Xml.Large();
	            lblHeader.Title = "Exporting data to XML";
	        }
	        else if (type is ExportTypeHtml)
	        {
	            lblHeader.Image = Icons.Html.Large();
	            lblHeader.Title = "Exporting data to HTML";
	        }
	        else if (type is ExportTypeCsv)
	        {
	            lblHeader.Image = Icons.Csv.Large();
	            lblHeader.Title = "Exporting data to CSV";
	        }
	        else if (type is ExportTypeSql)
	        {
	            lblHeader.Image = Icons.SqlScript.Large();
	            lblHeader.Title = "Exporting data to SQL script";
	        }
	        else if (type is ExportTypeBulk)
	        {
	            lblHeader.Image = Icons.SqlBulk.Large();
	            lblHeader.Title = "Exporting data to SQL bulk files";
	        }
	        else if (type is ExportTypeDatabase)
	        {
	            // Database targets add the output database and server names to the title, for
	            // example "Exporting data to database: Sales on server SQL01".
	            ExportTypeDatabase databaseType = type as ExportTypeDatabase;
                lblHeader.Image = Icons.DatabaseColor.Large();
	            lblHeader.Title = string.Format("Exporting data to database: {0} on server {1}", databaseType.OutputDatabase.DatabaseName, databaseType.OutputDatabase.ServerName);
	        }
	        else if (type is ExportTypeBeforeAfterDatabase)
	        {
	            ExportTypeBeforeAfterDatabase databaseType = type as ExportTypeBeforeAfterDatabase;
	            lblHeader.Image = Icons.DatabaseColor.Large();
	            lblHeader.Title = string.Format("Exporting Before-After data to database: {0} on server {1}", databaseType.OutputDatabase.DatabaseName, databaseType.OutputDatabase.ServerName);
	        }
	        else if (type is ExportTypeBeforeAfterXml)
	        {
	            lblHeader.Image = Icons.Xml.Large();
	            lblHeader.Title = "Exporting Before-After data to XML";
	        }
	        else if (type is ExportTypeBeforeAfterHtml)
	        {
	            lblHeader.Image = Icons.Html.Large();
	            lblHeader.Title = "Exporting Before-After data to HTML";
	        }
	        else if (type is ExportTypeBeforeAfterSql)
	        {
	            lblHeader.Image = Icons.SqlScript.Large();
	            lblHeader.Title = "Exporting Before-After data to SQL script";
	        }
	        else if (type is ExportTypeBeforeAfterSqlBulk)
	        {
	            lblHeader.Image = Icons.SqlBulk.Large();
	            lblHeader.Title = "Exporting Before-After data to SQL bulk files";
	        }

	        lblServer.Text = m_viewModel.Project.Database.Properties.server;
	        lblDatabase.Text = m_viewModel.Project.Database.Properties.database;

	        StringBuilder sb = new StringBuilder();
	        // A project without a sources list is shown as reading the online transaction log.
	        if (m_viewModel.Project.Sources == null)
	        {
	            sb.AppendLine(GuiStrings.OnlineTransactionLog);
	        }
	        else
	        {
	            foreach (SelectedItem<Engine.SourceProperties> source in m_viewModel.Project.Sources)
	            {
	                // Unselected sources are skipped, so the label lists only what will be read.
	                if (source.Selected)
	                {
	                    if (source.Item.Type == Engine.SourceType.OnlineTransactionLog)
	                    {
	                        sb.AppendLine(GuiStrings.OnlineTransactionLog);
	                    }
	                    else if (source.Item.BackupSetPositions != null && source.Item.BackupSetPositions.Count > 1)
	                    {
	                        string positions = string.Empty;
	                        foreach (uint p in source.Item.BackupSetPositions)
	                        {
	                            if (string.IsNullOrEmpty(positions))
	                                positions = p.ToString();
	                            else
	                                positions = string.Format("{0}, {1}", positions, p);
	                        }

	                        sb.AppendLine(string.Format("{0} ({1})", source.Item.FileName, positions));
	                    }
						else
	                    {
	                        sb.AppendLine(source.Item.FileName);
	                    }
	                }
	            }
	        }

	        lblDatasources.Text = sb.ToString();

	        // Filter descriptions come already formatted from the view model and are copied as
	        // they are.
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
        /// Method handled click even for file
        /// </summary>
	    private void llblFile_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
	    {
	        try
	        {
                // Show error file if available
	            if (m_viewModel.IsExportToDatabase && !string.IsNullOrWhiteSpace(m_viewModel.ErrorFilename))
                {
                    System.Diagnostics.Process.Start(m_viewModel.ErrorFilename);
	            }
                else if (m_viewModel.IsSqlOutput)
                {
	                // The editor path is quoted so a path containing spaces stays one argument,
	                // and the configured arguments follow it.
	                string editorArgs = string.Format("\"{0}\" {1}", ApplicationOptions.Instance.OtherEditorString, ApplicationOptions.Instance.OtherEditorArguments);
                    Common.Editor.Editors.ShowEditor(Parent, null, m_viewModel.OutputFileName, m_viewModel.OutputFileName, true, ApplicationOptions.Instance.CurrentEditorType, editorArgs);
	            }
	            else
	            {
	                System.Diagnostics.Process.Start(m_viewModel.OutputFileName);
	            }
	        }
	        catch
	        {
	            // If opening the file fails for any reason, the containing folder is opened
	            // instead.
	            llblFolder_HyperlinkClick(sender, e);
	        }
	    }

        /// <summary>
        /// Method handled click even for folder
        /// </summary>
	    private void llblFolder_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
	    {
	        try
	        {
	            // Opens the directory part of the output path, for example "C:\out" for
	            // "C:\out\a.sql"; failures are ignored.
	            System.Diagnostics.Process.Start(Path.GetDirectoryName(m_viewModel.OutputFileName));
	        }
	        catch { }
	    }

        /// <summary>
        /// Finish job method
        /// </summary>
	    private void OnFinish(bool success)
	    {
	        // Sets the default result text and icon from the success flag; the database-error
	        // branch below can override them.
	        if (success)
	        {
	            lblResult.Text = GuiStrings.ExportFinishedSuccessfully;
	            lblResult.Image = Icons.NoteDocumentWrite.Small();
	        }
	        else
	        {
	            lblResult.Text = GuiStrings.ExportCanceled;
	            lblResult.Image = Icons.CloseOperation.Small();
	        }

	        if (m_viewModel.IsExportToDatabase)
	        {
	            // A database export without errors has no file to open, so both links are hidden.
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
                    // When there are errors, only the file link is shown, and it points to the
                    // error log, which matches the first branch of llblFile_HyperlinkClick.
                    llblFile.Text = Path.GetFileName(m_viewModel.ErrorFilename);

                    lblResult.Text = GuiStrings.ExportFinishedErrors;
                    lblResult.Image = Icons.CloseOperation.Small(); 
                }
            }
	        else
	        {
	            lblFileTitle.Visibility = LayoutVisibility.Always;
	            lblFolderTitle.Visibility = LayoutVisibility.Always;

	            lblFileTitle.Text = GuiStrings.OpenFile;
	            lblFolderTitle.Text = GuiStrings.OpenFolder;

	            // File exports show the output file name and its folder as separate links.
	            string filePath = m_viewModel.OutputFileName;
	            llblFile.Text = Path.GetFileName(filePath);
	            llblFolder.Text = Path.GetDirectoryName(filePath);
	        }

	        // A final counter refresh makes the labels match the finished job, not just the last
	        // progress update.
	        UpdateStatistics();

	        // Replaces the progress bar with the result panel, which stays hidden until now.
	        layoutProgress.Visibility = LayoutVisibility.Never;
	        lcgResult.Visibility = LayoutVisibility.Always;
	        OnHideProgress?.Invoke();
	    }


	    private void SetIcons()
	    {
	        lblTrial.Image = Icons.CloseOperation.Small();
	        lblDatabaseTitle.Image = Icons.Database.Small();
	        // Placeholder header icon, replaced by Initialize with one matching the export type.
	        lblHeader.Image = Icons.ExportMenu.Large();
	        lblServerTitle.Image = Icons.Server.Small();
	        lblDatasourcesTitle.Image = Icons.NoteDocument.Small();
	    }

        /// <summary>
        /// Update statistic method
        /// </summary>
	    private void UpdateStatistics()
        {
            // Progress updates can arrive when no view model exists, for example after disposal,
            // and are ignored then.
            if (m_viewModel == null)
            {
                return;
            }

			AuditingFilter.Statistics stats = m_viewModel.AuditingStatistics;

			// Each label shows the count of items of that kind that passed the filter.
			lblTotalInserts.Text = stats.m_dmlInsertsPassed.ToString();
			lblTotalDeletes.Text = stats.m_dmlDeletesPassed.ToString();
			lblTotalUpdates.Text = stats.m_dmlUpdatesPassed.ToString();
            lblTotalDml.Text = stats.m_dmlOperationsPassed.ToString();
            lblTotalDdl.Text = stats.m_ddlOperationsPassed.ToString();
            lblTotalCommited.Text = stats.m_committedTransactionsPassed.ToString();
            lblTotalRunning.Text = stats.m_runningTransactionsPassed.ToString();
            lblTotalAborted.Text = stats.m_abortedTransactionsPassed.ToString();
        }

        #endregion       
    }
}
