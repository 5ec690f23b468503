/*
 * Shows the progress and results of a data recovery or extraction job inside a processing page.
 * Process relabels the counter rows for the project type, then ProcessInternal hooks the inline
 * progress control's update and finish events and hands this instance to it. StartWork builds a
 * recovery controller for the project and forwards its progress reports to ProgressUpdate. When
 * the progress control finishes, OnFinish hides the bar, shows the final totals and reveals links
 * to the script, output folder or error log, depending on the output and project type. CancelWork
 * and Dispose reach the running job through the stored controller field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.Editor;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Engine;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Controls.Processing;
using SelsaRen.Log.Properties;
using SelsaRen.Recover.Classes;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace SelsaRen.LogRecover.Controls.Processing
{
    /// <summary>
    /// Serves both as the processing page and as the IProgressInfo object given to the inline
    /// progress control. ProgressUpdate must be set before StartWork runs, since StartWork calls it
    /// without a null check.
    /// </summary>
    public class ProcessRecovery : ProcessingControl, IProgressInfo
    {
        #region Fields

        /// <summary>
        /// Holds the controller of the latest run and stays null until StartWork first runs.
        /// CancelWork expects that to have happened, because it calls into this field without
        /// checking it.
        /// </summary>
        private Recover.Classes.RecoveryController m_recoveryController;

        private IContainer components;
        private LayoutControl layoutControl;
        private HyperlinkLabelControl llblFolder;
        private HyperlinkLabelControl llblFile;
        private LayoutControlGroup lcgMain;
        private LayoutControlItem layoutScript;
        private LayoutControlGroup lcgScript;
        private InlineProgress progress;
        private LayoutControlItem layoutProgress;
        private EmptySpaceItem emptySpaceItem4;
        private BindingSource processToFileViewModelBindingSource;
        private LabelControl lblObjectCount;
        private LayoutControlItem layoutObjectsRecovered;
        private EmptySpaceItem emptySpaceItem1;
        private LabelControl lblDataCount;
        private LayoutControlItem layoutItemsRecovered;
        private HyperlinkLabelControl llblError;
        private LayoutControlItem layoutFolder;
        private LayoutControlItem layoutErrors;
        private LabelControl lblTitle;
        private LayoutControlItem layoutTitle;

        #endregion

        /// <summary>
        /// Icons are set after InitializeComponent because the layout items only exist once it has
        /// run.
        /// </summary>
        public ProcessRecovery() : base()
        {
            InitializeComponent();
            SetIcons();
        }

        /// <summary>
        /// Assigns medium icons to every row; Process later swaps the counter row's icon for a
        /// large one chosen by project type.
        /// </summary>
        private void SetIcons()
        {
            layoutErrors.Image = Icons.Warning.Medium();
            layoutScript.Image = Icons.SqlFile.Medium();
            layoutFolder.Image = Icons.Folder.Medium();
            layoutItemsRecovered.Image = Icons.GoToTable.Medium();
            layoutObjectsRecovered.Image = Icons.Database.Medium();
        }

        #region Override

        /// <summary>
        /// StartWork uses this to size the step and to report a corrupted backup; progress
        /// callbacks use it to move the bar.
        /// </summary>
        public IProgressUpdate ProgressUpdate { get; set; }

        /// <summary>
        /// Raised by OnFinish after the final rows are laid out and before the completion caption
        /// is written.
        /// </summary>
        public override event Action OnHideProgress;

        /// <summary>
        /// Raised by ProcessInternal just before the progress control starts the job.
        /// </summary>
        public override event Action OnShowProgress;

        /// <summary>
        /// This page never offers to save the project.
        /// </summary>
        public override bool SaveProjectEnabled
        {
            get { return false; }
        }

        public void CancelWork()
        {
            m_recoveryController.Cancel();
        }

        /// <summary>
        /// The list holds one step name per phase; both job kinds run a single step.
        /// </summary>
        public List<string> InitializeSteps()
        {
            // Backup jobs are labelled as extraction and every other project type as recovery.
            if (Project.ProjectType == RecoverType.DataFromBackup)
                return new List<string>() { GuiStrings.ExtractingData };

            return new List<string>() { GuiStrings.RecoveringData };
        }

        /// <summary>
        /// Always returns true because the job runs asynchronously through the progress control;
        /// success or cancelation arrives later in OnFinish.
        /// </summary>
        public override bool Process()
        {
            // The title row stays hidden from here until OnFinish writes the completed or canceled
            // caption.
            HeaderUpdate(string.Empty);

            // Both large object types count BLOBs and every other type counts rows, so the shared
            // counter row is relabelled before each run.
            switch (Project.ProjectType)
            {
                case RecoverType.ActiveBlobs:
                case RecoverType.LostBlobs:
                    layoutItemsRecovered.Text = GuiStrings.TotalBLOBsFound;
                    layoutItemsRecovered.Image = Icons.TableBlob.Large();
                    break;
                default:
                    layoutItemsRecovered.Text = GuiStrings.TotalRowsFound;
                    layoutItemsRecovered.Image = Icons.Database.Large();
                    break;
            }

            // The object count row only makes sense for dropped data and backup extraction; other
            // jobs recover rows or large objects only.
            layoutObjectsRecovered.Visibility = Project.ProjectType == RecoverType.DataDrop || Project.ProjectType == RecoverType.DataFromBackup ?
                LayoutVisibility.Always : LayoutVisibility.Never;

            ProcessInternal();

            return true;
        }

        public bool StartWork()
        {
            try
            {
                // The step is sized at 1000 units, so the controller's progress callbacks are read
                // on that scale.
                ProgressUpdate.StartStep(1000);
                // A new controller is built per run and the field keeps it, so CancelWork and
                // Dispose act on the job currently running.
                m_recoveryController = new Recover.Classes.RecoveryController(RecoverProject);
                m_recoveryController.OnUpdateProgress += Controller_OnUpdateProgress;
                // The step's outcome is the controller's own result; exceptions are handled below.
                return m_recoveryController.Process();
            }
            catch (Exception ex)
            {
                // Every exception is logged first, whether it is then reported or rethrown.
                Logger.Exception(ex);

                // Only an EngineException while extracting from a backup is reported to the user
                // as a corrupted backup and ends the step with false; every other failure is
                // logged and rethrown to the caller.
                if (Project.ProjectType == RecoverType.DataFromBackup && ex is EngineException)
                {
                    ProgressUpdate.ReportError($"{GuiStrings.BackupCorrupted}\n{ex.Message}");
                    return false;
                }
                else
                    throw;
            }
        }

        /// <summary>
        /// The controller is released only inside this branch, so it is disposed only when
        /// disposing is true and components exists, which InitializeComponent always creates.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (m_recoveryController != null)
                {
                    m_recoveryController.Dispose();
                    m_recoveryController = null;
                }
                // A full collection runs after releasing the controller, and the wait lets pending
                // finalizers of its resources complete before the base control is disposed.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Event

        /// <summary>
        /// Values arrive on the 1000-unit scale set in StartWork and are passed on unchanged.
        /// </summary>
        private void Controller_OnUpdateProgress(int progress)
        {
            // Progress reports are dropped while no ProgressUpdate is attached instead of failing.
            if (ProgressUpdate == null)
                return;

            ProgressUpdate.SetProgress(progress);
        }

        #endregion

        #region Methods

        private void HeaderUpdate(string caption)
        {
            if (InvokeRequired)
            {
                // Labels may only be touched on the UI thread; when called from another thread
                // this re-enters itself through Invoke, which blocks until the UI thread has
                // applied the caption.
                Invoke(new Action<string>(HeaderUpdate), caption);
                return;
            }
            lblTitle.Text = caption;
            // An empty caption hides the whole title row rather than leaving a blank line, so
            // Process clears the header before the job starts.
            layoutTitle.Visibility = string.IsNullOrEmpty(lblTitle.Text) ? LayoutVisibility.Never : LayoutVisibility.Always;
        }

        /// <summary>
        /// A blank or whitespace path is ignored, so Process.Start is never given one; unlike the
        /// folder link, failures here are not caught.
        /// </summary>
        private void llblError_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(RecoverProject.ErrorFilePath))
                return;

            System.Diagnostics.Process.Start(RecoverProject.ErrorFilePath);
        }

        /// <summary>
        /// Any failure while opening the editor, including a bad editor setting, ends in the folder
        /// fallback below.
        /// </summary>
        private void llblFile_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            try
            {
                IDatabaseInfo info = null;
                // A backup extraction has no live session, so the editor gets a null database info
                // in that case.
                if (Project.ProjectType != RecoverType.DataFromBackup)
                {
                    info = Project.Session;
                }
                // The editor path is wrapped in quotes so a path containing spaces stays one
                // token, followed by its configured arguments, e.g. path Ed it.exe with arguments
                // -n gives "Ed it.exe" -n.
                var args = $"\"{ApplicationOptions.Instance.OtherEditorString}\" {ApplicationOptions.Instance.OtherEditorArguments}";
                Editors.ShowEditor(Parent, info, RecoverProject.OutputScriptPath, RecoverProject.OutputScriptPath, true,
                    ApplicationOptions.Instance.CurrentEditorType, args);
            }
            catch
            {
                // If the configured editor cannot open the script, the click falls back to opening
                // the output location.
                llblFolder_HyperlinkClick(sender, e);
            }
        }

        /// <summary>
        /// Errors are swallowed, so a missing folder leaves the click without effect. For example,
        /// out\db.sql opens out.
        /// </summary>
        private void llblFolder_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            try
            {
                // For large object jobs the output path is itself opened, since it is the target
                // shown in the folder link; for other jobs the script's directory is opened.
                System.Diagnostics.Process.Start(Project.ProjectType == RecoverType.ActiveBlobs || Project.ProjectType == RecoverType.LostBlobs ?
                    RecoverProject.OutputScriptPath : Path.GetDirectoryName(RecoverProject.OutputScriptPath));
            }
            catch
            { }
        }

        /// <summary>
        /// The success flag only chooses between the completed and canceled captions.
        /// </summary>
        private void OnFinish(bool success)
        {
            // The error log link is shown only when recovering straight into a database and errors
            // were recorded, whatever the output type.
            layoutErrors.Visibility = RecoverProject.RecoveryAction == OutputType.RecoverToDatabase
                && RecoverProject.HasExecutionErrors ? LayoutVisibility.Always : LayoutVisibility.Never;

            // Set even when the error row stays hidden; a null error path leaves the link text
            // null.
            llblError.Text = Path.GetFileName(RecoverProject.ErrorFilePath);

            // The counters are refreshed once more at finish so the final totals are shown even if
            // the last progress update came earlier.
            UpdateStatistics();

            // The bar row is hidden before the result rows are shown, so the two never appear
            // together.
            layoutProgress.Visibility = LayoutVisibility.Never;

            bool isScript = RecoverProject.RecoveryAction == OutputType.CreateScript;
            // The error row sits inside the script group, so the group must be shown when errors
            // exist even if no script was written.
            lcgScript.Visibility = isScript || layoutErrors.Visibility == LayoutVisibility.Always ? LayoutVisibility.Always : LayoutVisibility.Never;

            bool isBlobScript = Project.ProjectType == RecoverType.ActiveBlobs || Project.ProjectType == RecoverType.LostBlobs;
            // Large object jobs have no single script file to view, so only the folder row stays
            // visible for them.
            layoutScript.Visibility = isBlobScript || !isScript ? LayoutVisibility.Never : LayoutVisibility.Always;
            layoutFolder.Visibility = isScript ? LayoutVisibility.Always : LayoutVisibility.Never;

            if (isScript)
            {
                layoutScript.Text = GuiStrings.ViewScript;
                layoutFolder.Text = GuiStrings.OpenFolder;

                string path = RecoverProject.OutputScriptPath;
                llblFile.Text = Path.GetFileName(path);
                // For example, out\db.sql shows db.sql on the file link and out on the folder
                // link, while a BLOB job shows the full path on the folder link.
                llblFolder.Text = isBlobScript ? path : Path.GetDirectoryName(path);
            }

            // Backup and active large object jobs are worded as an extraction, all others as a
            // recovery; the word fills the placeholder of the completed or canceled caption.
            var type = Project.ProjectType == RecoverType.DataFromBackup || Project.ProjectType == RecoverType.ActiveBlobs ?
                GuiStrings.Extraction : GuiStrings.Recovery;

            OnHideProgress?.Invoke();
            // The caption is written last, after OnHideProgress, so it reflects the final state of
            // the page.
            HeaderUpdate(string.Format(success ? GuiStrings.Completed : GuiStrings.Canceled, type));
        }

        private void ProcessInternal()
        {
            // Passing this to StartProcessing gives the progress control access to
            // InitializeSteps, StartWork, CancelWork and ProgressUpdate.
            OnShowProgress?.Invoke();

            // Handlers are added on each call and never removed here, so calling this method twice
            // on one instance makes OnFinish and UpdateStatistics run twice per event.
            progress.OnProgressUpdate += UpdateStatistics;
            progress.OnFinish += OnFinish;

            layoutProgress.Visibility = LayoutVisibility.Always;
            // The result links stay hidden while the job runs; OnFinish decides which of them to
            // show.
            lcgScript.Visibility = LayoutVisibility.Never;

            progress.StartProcessing(this);
        }

        private void UpdateStatistics()
        {
            // Counts use the current culture's group separators, so 1234567 shows as "1,234,567"
            // under an English culture.
            lblObjectCount.Text = RecoverProject.ObjectsRecovered.ToString("N0", CultureInfo.CurrentCulture);

            // Rows and BLOBs share this label; Process chose its caption. Both totals are read
            // straight from the project, so this can run on every progress update and once more at
            // finish.
            lblDataCount.Text = RecoverProject.RowsRecovered.ToString("N0", CultureInfo.CurrentCulture);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Stacks the title, progress bar, object count, item count and the script group with its
        /// three link rows from top to bottom; the abc link texts are placeholders that OnFinish
        /// replaces before those rows are shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.llblError = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.lblDataCount = new DevExpress.XtraEditors.LabelControl();
            this.lblObjectCount = new DevExpress.XtraEditors.LabelControl();
            this.progress = new SelsaRen.Common.UI.Controls.InlineProgress();
            this.llblFolder = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.llblFile = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.lblTitle = new DevExpress.XtraEditors.LabelControl();
            this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lcgScript = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutScript = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutFolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutErrors = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemsRecovered = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutObjectsRecovered = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProgress = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.processToFileViewModelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgScript)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutScript)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutErrors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemsRecovered)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutObjectsRecovered)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.processToFileViewModelBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.llblError);
            this.layoutControl.Controls.Add(this.lblDataCount);
            this.layoutControl.Controls.Add(this.lblObjectCount);
            this.layoutControl.Controls.Add(this.progress);
            this.layoutControl.Controls.Add(this.llblFolder);
            this.layoutControl.Controls.Add(this.llblFile);
            this.layoutControl.Controls.Add(this.lblTitle);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1017, 99, 886, 785);
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.lcgMain;
            this.layoutControl.Size = new System.Drawing.Size(672, 426);
            this.layoutControl.TabIndex = 15;
            this.layoutControl.Text = "layoutControl1";
            // 
            // llblError
            // 
            this.llblError.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llblError.Location = new System.Drawing.Point(101, 320);
            this.llblError.Name = "llblError";
            this.llblError.Size = new System.Drawing.Size(17, 13);
            this.llblError.StyleController = this.layoutControl;
            this.llblError.TabIndex = 22;
            this.llblError.Text = "abc";
            this.llblError.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.llblError_HyperlinkClick);
            // 
            // lblDataCount
            // 
            this.lblDataCount.Location = new System.Drawing.Point(133, 190);
            this.lblDataCount.Name = "lblDataCount";
            this.lblDataCount.Size = new System.Drawing.Size(429, 32);
            this.lblDataCount.StyleController = this.layoutControl;
            this.lblDataCount.TabIndex = 21;
            this.lblDataCount.Text = "0";
            // 
            // lblObjectCount
            // 
            this.lblObjectCount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblObjectCount.Location = new System.Drawing.Point(143, 134);
            this.lblObjectCount.Name = "lblObjectCount";
            this.lblObjectCount.Size = new System.Drawing.Size(419, 32);
            this.lblObjectCount.StyleController = this.layoutControl;
            this.lblObjectCount.TabIndex = 20;
            this.lblObjectCount.Text = "0";
            // 
            // progress
            // 
            this.progress.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.progress.Location = new System.Drawing.Point(12, 54);
            this.progress.Name = "progress";
            this.progress.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.progress.Size = new System.Drawing.Size(648, 66);
            this.progress.TabIndex = 19;
            // 
            // llblFolder
            // 
            this.llblFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llblFolder.Location = new System.Drawing.Point(86, 283);
            this.llblFolder.Name = "llblFolder";
            this.llblFolder.Size = new System.Drawing.Size(17, 13);
            this.llblFolder.StyleController = this.layoutControl;
            this.llblFolder.TabIndex = 18;
            this.llblFolder.Text = "abc";
            this.llblFolder.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.llblFolder_HyperlinkClick);
            // 
            // llblFile
            // 
            this.llblFile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llblFile.Location = new System.Drawing.Point(86, 246);
            this.llblFile.Name = "llblFile";
            this.llblFile.Size = new System.Drawing.Size(17, 13);
            this.llblFile.StyleController = this.layoutControl;
            this.llblFile.TabIndex = 17;
            this.llblFile.Text = "abc";
            this.llblFile.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.llblFile_HyperlinkClick);
            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.FontSizeDelta = 3;
            this.lblTitle.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Appearance.Options.UseImageAlign = true;
            this.lblTitle.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lblTitle.Location = new System.Drawing.Point(22, 22);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(628, 18);
            this.lblTitle.StyleController = this.layoutControl;
            this.lblTitle.TabIndex = 9;
            // 
            // lcgMain
            // 
            this.lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgMain.GroupBordersVisible = false;
            this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem1,
            this.lcgScript,
            this.layoutItemsRecovered,
            this.layoutObjectsRecovered,
            this.layoutProgress,
            this.layoutTitle});
            this.lcgMain.Name = "Root";
            this.lcgMain.Size = new System.Drawing.Size(672, 426);
            this.lcgMain.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 335);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(652, 71);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcgScript
            // 
            this.lcgScript.GroupBordersVisible = false;
            this.lcgScript.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutScript,
            this.layoutFolder,
            this.layoutErrors});
            this.lcgScript.Location = new System.Drawing.Point(0, 224);
            this.lcgScript.Name = "lcgScript";
            this.lcgScript.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
            this.lcgScript.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgScript.Size = new System.Drawing.Size(652, 111);
            // 
            // layoutScript
            // 
            this.layoutScript.Control = this.llblFile;
            this.layoutScript.Location = new System.Drawing.Point(0, 0);
            this.layoutScript.Name = "layoutScript";
            this.layoutScript.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 12, 12, 12);
            this.layoutScript.Size = new System.Drawing.Size(652, 37);
            this.layoutScript.Text = "View script:";
            this.layoutScript.TextSize = new System.Drawing.Size(61, 13);
            // 
            // layoutFolder
            // 
            this.layoutFolder.Control = this.llblFolder;
            this.layoutFolder.Location = new System.Drawing.Point(0, 37);
            this.layoutFolder.Name = "layoutFolder";
            this.layoutFolder.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 12, 12, 12);
            this.layoutFolder.Size = new System.Drawing.Size(652, 37);
            this.layoutFolder.Text = "Open folder:";
            this.layoutFolder.TextSize = new System.Drawing.Size(61, 13);
            // 
            // layoutErrors
            // 
            this.layoutErrors.Control = this.llblError;
            this.layoutErrors.Location = new System.Drawing.Point(0, 74);
            this.layoutErrors.Name = "layoutErrors";
            this.layoutErrors.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 12, 12, 12);
            this.layoutErrors.Size = new System.Drawing.Size(652, 37);
            this.layoutErrors.Text = "Open error log:";
            this.layoutErrors.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutErrors.TextSize = new System.Drawing.Size(74, 13);
            this.layoutErrors.TextToControlDistance = 5;
            // 
            // layoutItemsRecovered
            // 
            this.layoutItemsRecovered.Control = this.lblDataCount;
            this.layoutItemsRecovered.Location = new System.Drawing.Point(0, 168);
            this.layoutItemsRecovered.MaxSize = new System.Drawing.Size(564, 56);
            this.layoutItemsRecovered.MinSize = new System.Drawing.Size(564, 56);
            this.layoutItemsRecovered.Name = "layoutItemsRecovered";
            this.layoutItemsRecovered.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 12, 12, 12);
            this.layoutItemsRecovered.Size = new System.Drawing.Size(652, 56);
            this.layoutItemsRecovered.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemsRecovered.Text = "Total rows recovered:";
            this.layoutItemsRecovered.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutItemsRecovered.TextSize = new System.Drawing.Size(106, 13);
            this.layoutItemsRecovered.TextToControlDistance = 5;
            // 
            // layoutObjectsRecovered
            // 
            this.layoutObjectsRecovered.Control = this.lblObjectCount;
            this.layoutObjectsRecovered.Location = new System.Drawing.Point(0, 112);
            this.layoutObjectsRecovered.MaxSize = new System.Drawing.Size(564, 56);
            this.layoutObjectsRecovered.MinSize = new System.Drawing.Size(564, 56);
            this.layoutObjectsRecovered.Name = "layoutObjectsRecovered";
            this.layoutObjectsRecovered.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 12, 12, 12);
            this.layoutObjectsRecovered.Size = new System.Drawing.Size(652, 56);
            this.layoutObjectsRecovered.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutObjectsRecovered.Text = "Total objects recovered:";
            this.layoutObjectsRecovered.TextSize = new System.Drawing.Size(118, 13);
            // 
            // layoutProgress
            // 
            this.layoutProgress.Control = this.progress;
            this.layoutProgress.Location = new System.Drawing.Point(0, 42);
            this.layoutProgress.MaxSize = new System.Drawing.Size(0, 70);
            this.layoutProgress.MinSize = new System.Drawing.Size(120, 70);
            this.layoutProgress.Name = "layoutProgress";
            this.layoutProgress.Size = new System.Drawing.Size(652, 70);
            this.layoutProgress.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutProgress.TextSize = new System.Drawing.Size(0, 0);
            this.layoutProgress.TextVisible = false;
            // 
            // layoutTitle
            // 
            this.layoutTitle.Control = this.lblTitle;
            this.layoutTitle.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.layoutTitle.CustomizationFormText = "layoutTitle";
            this.layoutTitle.Location = new System.Drawing.Point(0, 0);
            this.layoutTitle.Name = "layoutTitle";
            this.layoutTitle.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 12, 12, 12);
            this.layoutTitle.Size = new System.Drawing.Size(652, 42);
            this.layoutTitle.TextSize = new System.Drawing.Size(0, 0);
            this.layoutTitle.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 122);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(1125, 10);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ProcessRecovery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl);
            this.Name = "ProcessRecovery";
            this.Size = new System.Drawing.Size(672, 426);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgScript)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutScript)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutErrors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemsRecovered)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutObjectsRecovered)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.processToFileViewModelBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
