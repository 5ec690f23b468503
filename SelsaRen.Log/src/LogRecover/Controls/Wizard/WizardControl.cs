/*
 * Hosts a step-by-step recovery wizard. A navigation frame holds one page per wizard step, with a
 * title label above it and Save, Prev, Next and Cancel buttons below it. Initialize creates a
 * WizardModel, registers each step's control with it, subscribes to its callbacks and then starts
 * it. From then on the model decides the current step, the captions and which buttons are visible,
 * and this control only mirrors that state. Button clicks call into the model and pass its results
 * on to the host through the public events. Every handler reads Model, which stays null until
 * Initialize has run.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Log.Properties;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Forms;
using SelsaRen.Recover.Classes;
using SelsaRen.Common.Win32;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace SelsaRen.LogRecover.Controls.Wizard
{
    public class WizardControl : XtraUserControl
    {
        #region FIELDS

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl lcMain;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton btnPrev;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private DevExpress.XtraLayout.LayoutControlItem layoutNext;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutPrev;
        private DevExpress.XtraBars.Navigation.NavigationFrame navigationFrame;
        private DevExpress.XtraBars.Navigation.NavigationPage npLogin;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        /// <summary>
        /// Its OnUpdateUAC event decides whether the Next button shows the elevation shield icon.
        /// </summary>
        private Login usrLogin;
        private DevExpress.XtraBars.Navigation.NavigationPage npAdditionalSource;
        private AdditionalSourcesPrompt additionalSourcesPrompt;
        private DevExpress.XtraBars.Navigation.NavigationPage npDataSources;
        private DatasourceSelection datasourceSelection;
        private DevExpress.XtraBars.Navigation.NavigationPage npTimeRange;
        private TimeRange timeRange;
        private DevExpress.XtraBars.Navigation.NavigationPage npTables;
        private Tables tables;
        private DevExpress.XtraBars.Navigation.NavigationPage npAction;
        private RecoveryAction recoveryAction;
        private DevExpress.XtraBars.Navigation.NavigationPage npOutputFile;
        private OutputFile outputFile;
        private DevExpress.XtraBars.Navigation.NavigationPage npStructureData;
        private StructureData structureData;
        private DevExpress.XtraEditors.LabelControl lblTitle;
        private DevExpress.XtraLayout.LayoutControlItem layoutTitle;
        private DevExpress.XtraBars.Navigation.NavigationPage npResults;
        /// <summary>
        /// Gets keyboard focus each time the ResultOutput step is displayed.
        /// </summary>
        private SelectOutputTlog resultsPage;
        private DevExpress.XtraBars.Navigation.NavigationPage npLogFilter;
        private DevExpress.XtraBars.Navigation.NavigationPage npExport;
        private ExportOptions usrExport;
        private LogFilter logFilter;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraLayout.LayoutControlItem lcSave;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;

        #endregion

        #region EVENTS

        /// <summary>
        /// Raised only when GoNext returns NextResult.ElevationRequired.
        /// </summary>
        public event Action OnElevationRestart;

        /// <summary>
        /// The argument is true when GoNext returns NextResult.Finish, and false after Cancel.
        /// </summary>
        public event Action<bool> OnFinishWizard;

        public event Action OnLoginSuccess;

        public event Action OnProjectSave;

        /// <summary>
        /// Raised on every page display with the model's IsTrial value.
        /// </summary>
        public event Action<bool> OnTrialUpdate;

        #endregion

        public WizardControl()
        {
            InitializeComponent();
            ApplyUILanguage();

            // Hiding the layout item removes both the Save button and its slot in the bottom row.
            lcSave.Visibility = Utils.SetVisible(ApplicationFeatures.HasProject);
        }

        #region METHODS

        public WizardModel Model { get; private set; }

        /// <summary>
        /// False before Initialize (Model is null) and on any step where the model hides the Prev
        /// button.
        /// </summary>
        public bool WizardInProgress => Model != null && Model.ShowPrev;

        public void Initialize(MainForm form, RecoverType type, LogProject logProject)
        {
            // The callbacks below are attached to this new instance, so they follow whichever
            // model was created last.
            Model = new WizardModel(form, type, logProject);

            // Every step registered here needs a matching case in DisplayPage, or the frame keeps
            // showing the previous page when that step becomes current.
            Model.AddControl(WizardStep.Login, usrLogin);
            Model.AddControl(WizardStep.AdditionalSources, additionalSourcesPrompt);
            Model.AddControl(WizardStep.Datasources, datasourceSelection);
            Model.AddControl(WizardStep.TableSelection, tables);
            Model.AddControl(WizardStep.TimeRange, timeRange);
            Model.AddControl(WizardStep.OutputFile, outputFile);
            Model.AddControl(WizardStep.RecoveryAction, recoveryAction);
            Model.AddControl(WizardStep.StructureDataPrompt, structureData);
            Model.AddControl(WizardStep.ResultOutput, resultsPage);
            Model.AddControl(WizardStep.LogFilter, logFilter);
            Model.AddControl(WizardStep.ExportOptions, usrExport);

            // Subscribed before InitializeWizard, so any callback it raises already reaches these
            // handlers.
            Model.OnDisplayPage += DisplayPage;
            Model.OnHeaderUpdate += HeaderUpdate;
            Model.OnLoginSuccess += Model_OnLoginSuccess;
            usrLogin.OnUpdateUAC += UpdateUAC;

            Model.InitializeWizard();
        }

        /// <summary>
        /// Replaces the designer placeholder texts with localized strings; DisplayPage later
        /// overwrites the Next text with Model.NextCaption.
        /// </summary>
        protected void ApplyUILanguage()
        {
            btnSave.Text = GuiStrings.Save;
            btnNext.Text = GuiStrings.Next;
            btnPrev.Text = GuiStrings.Prev;
            btnCancel.Text = GuiStrings.Cancel;
        }

        #endregion

        #region EVENT HANDLERS

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The model is cancelled before the host hears about it, so the host sees the model
            // already in its cancelled state.
            Model.Cancel();

            OnFinishWizard?.Invoke(false);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Any other NextResult raises nothing here; page changes arrive through the model's
            // OnDisplayPage callback instead.
            switch (Model.GoNext())
            {
                case NextResult.ElevationRequired:
                    OnElevationRestart?.Invoke();
                    break;
                case NextResult.Finish:
                    OnFinishWizard?.Invoke(true);
                    break;
            }
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            Model.GoPrevious();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The host is notified only when SaveProject returns true.
            if (Model.SaveProject())
            {
                OnProjectSave?.Invoke();
            }
        }

        #endregion

        #region CALLBACKS

        private void DisplayPage()
        {
            // Button visibility, trial state and the header are refreshed before the frame
            // switches pages.
            UpdateWizard();
            switch (Model.CurrentStep)
            {
                case WizardStep.Login:
                    navigationFrame.SelectedPage = npLogin;
                    break;
                case WizardStep.AdditionalSources:
                    navigationFrame.SelectedPage = npAdditionalSource;
                    break;
                case WizardStep.Datasources:
                    navigationFrame.SelectedPage = npDataSources;
                    break;
                case WizardStep.TableSelection:
                    navigationFrame.SelectedPage = npTables;
                    break;
                case WizardStep.TimeRange:
                    navigationFrame.SelectedPage = npTimeRange;
                    break;
                case WizardStep.OutputFile:
                    navigationFrame.SelectedPage = npOutputFile;
                    break;
                case WizardStep.RecoveryAction:
                    navigationFrame.SelectedPage = npAction;
                    break;
                case WizardStep.StructureDataPrompt:
                    navigationFrame.SelectedPage = npStructureData;
                    break;
                case WizardStep.ResultOutput:
                    navigationFrame.SelectedPage = npResults;
                    // Moves focus into the results page once it is selected.
                    resultsPage.FocusFirst();
                    break;
                case WizardStep.LogFilter:
                    navigationFrame.SelectedPage = npLogFilter;
                    break;
                case WizardStep.ExportOptions:
                    navigationFrame.SelectedPage = npExport;
                    break;
            }

            // Set after the page switch, so the model's caption replaces the localized Next text
            // on every step.
            btnNext.Text = Model.NextCaption;
        }

        private void HeaderUpdate()
        {
            lblTitle.Text = Model.HeaderText;
            // A null or empty header collapses the 42-pixel title row instead of leaving a blank
            // strip above the frame.
            layoutTitle.Visibility = string.IsNullOrEmpty(lblTitle.Text)
                ? LayoutVisibility.Never : LayoutVisibility.Always;
        }

        /// <summary>
        /// Passes the model's login event on to the host without changes.
        /// </summary>
        private void Model_OnLoginSuccess()
        {
            OnLoginSuccess?.Invoke();
        }

        private void UpdateUAC(bool isServerLocal)
        {
            // Utils.ElevationNeeded decides from the server's locality; assigning null removes any
            // shield icon shown earlier.
            btnNext.Image = Utils.ElevationNeeded(isServerLocal)
                ? UAC.GetShieldIcon().ToBitmap() : null;
        }

        private void UpdateWizard()
        {
            // LayoutVisibility.Never takes the item out of the layout, so the remaining items
            // close up around it.
            layoutPrev.Visibility = Model.ShowPrev ? LayoutVisibility.Always : LayoutVisibility.Never;
            layoutNext.Visibility = Model.ShowNext ? LayoutVisibility.Always : LayoutVisibility.Never;

            OnTrialUpdate?.Invoke(Model.IsTrial);
            // HeaderUpdate also handles OnHeaderUpdate; calling it here keeps the title in step
            // with each page change too.
            HeaderUpdate();
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Eleven 867x581 navigation pages each hold one docked step control,
        /// and npLogin is selected at start. The bottom row runs Save, a spacer, Prev, Next and
        /// Cancel, and each button's size is fixed at 79x26. The button texts set here are
        /// placeholders that ApplyUILanguage replaces.
        /// </summary>
        private void InitializeComponent()
        {
            this.lcMain = new DevExpress.XtraLayout.LayoutControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.lblTitle = new DevExpress.XtraEditors.LabelControl();
            this.navigationFrame = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.npLogin = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.npAdditionalSource = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.npDataSources = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.npTimeRange = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.npTables = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.npAction = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.npOutputFile = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.npStructureData = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.npResults = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.npLogFilter = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.npExport = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.btnPrev = new DevExpress.XtraEditors.SimpleButton();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutPrev = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNext = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcSave = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.usrLogin = new Login();
            this.additionalSourcesPrompt = new AdditionalSourcesPrompt();
            this.datasourceSelection = new DatasourceSelection();
            this.timeRange = new TimeRange();
            this.tables = new Tables();
            this.recoveryAction = new RecoveryAction();
            this.outputFile = new OutputFile();
            this.structureData = new StructureData();
            this.resultsPage = new SelectOutputTlog();
            this.logFilter = new LogFilter();
            this.usrExport = new ExportOptions();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
            this.lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame)).BeginInit();
            this.navigationFrame.SuspendLayout();
            this.npLogin.SuspendLayout();
            this.npAdditionalSource.SuspendLayout();
            this.npDataSources.SuspendLayout();
            this.npTimeRange.SuspendLayout();
            this.npTables.SuspendLayout();
            this.npAction.SuspendLayout();
            this.npOutputFile.SuspendLayout();
            this.npStructureData.SuspendLayout();
            this.npResults.SuspendLayout();
            this.npLogFilter.SuspendLayout();
            this.npExport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPrev)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // lcMain
            // 
            this.lcMain.AllowCustomization = false;
            this.lcMain.Controls.Add(this.btnCancel);
            this.lcMain.Controls.Add(this.btnSave);
            this.lcMain.Controls.Add(this.lblTitle);
            this.lcMain.Controls.Add(this.navigationFrame);
            this.lcMain.Controls.Add(this.btnPrev);
            this.lcMain.Controls.Add(this.btnNext);
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMain.Location = new System.Drawing.Point(0, 0);
            this.lcMain.Name = "lcMain";
            this.lcMain.OptionsView.UseParentAutoScaleFactor = true;
            this.lcMain.Root = this.layoutControlGroup1;
            this.lcMain.Size = new System.Drawing.Size(895, 671);
            this.lcMain.TabIndex = 1;
            this.lcMain.Text = "layoutControl1";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(806, 639);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 22);
            this.btnCancel.StyleController = this.lcMain;
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(14, 639);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 22);
            this.btnSave.StyleController = this.lcMain;
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.FontSizeDelta = 3;
            this.lblTitle.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Appearance.Options.UseImageAlign = true;
            this.lblTitle.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lblTitle.Location = new System.Drawing.Point(24, 22);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(201, 18);
            this.lblTitle.StyleController = this.lcMain;
            this.lblTitle.TabIndex = 9;
            this.lblTitle.Text = "Select the database to recover";
            // 
            // navigationFrame
            // 
            this.navigationFrame.Controls.Add(this.npLogin);
            this.navigationFrame.Controls.Add(this.npAdditionalSource);
            this.navigationFrame.Controls.Add(this.npDataSources);
            this.navigationFrame.Controls.Add(this.npTimeRange);
            this.navigationFrame.Controls.Add(this.npTables);
            this.navigationFrame.Controls.Add(this.npAction);
            this.navigationFrame.Controls.Add(this.npOutputFile);
            this.navigationFrame.Controls.Add(this.npStructureData);
            this.navigationFrame.Controls.Add(this.npResults);
            this.navigationFrame.Controls.Add(this.npLogFilter);
            this.navigationFrame.Controls.Add(this.npExport);
            this.navigationFrame.Location = new System.Drawing.Point(14, 54);
            this.navigationFrame.Name = "navigationFrame";
            this.navigationFrame.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.npLogin,
            this.npAdditionalSource,
            this.npDataSources,
            this.npTimeRange,
            this.npTables,
            this.npAction,
            this.npOutputFile,
            this.npStructureData,
            this.npResults,
            this.npLogFilter,
            this.npExport});
            this.navigationFrame.SelectedPage = this.npLogin;
            this.navigationFrame.Size = new System.Drawing.Size(867, 581);
            this.navigationFrame.TabIndex = 7;
            this.navigationFrame.TransitionAnimationProperties.FrameCount = 50;
            // 
            // npLogin
            // 
            this.npLogin.Caption = "npLogin";
            this.npLogin.Controls.Add(this.usrLogin);
            this.npLogin.Name = "npLogin";
            this.npLogin.Size = new System.Drawing.Size(867, 581);
            // 
            // npAdditionalSource
            // 
            this.npAdditionalSource.Caption = "npAdditionalSource";
            this.npAdditionalSource.Controls.Add(this.additionalSourcesPrompt);
            this.npAdditionalSource.Name = "npAdditionalSource";
            this.npAdditionalSource.Size = new System.Drawing.Size(867, 581);
            // 
            // npDataSources
            // 
            this.npDataSources.Caption = "npDataSources";
            this.npDataSources.Controls.Add(this.datasourceSelection);
            this.npDataSources.Name = "npDataSources";
            this.npDataSources.Size = new System.Drawing.Size(867, 581);
            // 
            // npTimeRange
            // 
            this.npTimeRange.Caption = "npTimeRange";
            this.npTimeRange.Controls.Add(this.timeRange);
            this.npTimeRange.Name = "npTimeRange";
            this.npTimeRange.Size = new System.Drawing.Size(867, 581);
            // 
            // npTables
            // 
            this.npTables.Caption = "npTables";
            this.npTables.Controls.Add(this.tables);
            this.npTables.Name = "npTables";
            this.npTables.Size = new System.Drawing.Size(867, 581);
            // 
            // npAction
            // 
            this.npAction.Caption = "npAction";
            this.npAction.Controls.Add(this.recoveryAction);
            this.npAction.Name = "npAction";
            this.npAction.Size = new System.Drawing.Size(867, 581);
            // 
            // npOutputFile
            // 
            this.npOutputFile.Caption = "npOutputFile";
            this.npOutputFile.Controls.Add(this.outputFile);
            this.npOutputFile.Name = "npOutputFile";
            this.npOutputFile.Size = new System.Drawing.Size(867, 581);
            // 
            // npStructureData
            // 
            this.npStructureData.Caption = "npStructureData";
            this.npStructureData.Controls.Add(this.structureData);
            this.npStructureData.Name = "npStructureData";
            this.npStructureData.Size = new System.Drawing.Size(867, 581);
            // 
            // npResults
            // 
            this.npResults.Caption = "npResults";
            this.npResults.Controls.Add(this.resultsPage);
            this.npResults.Name = "npResults";
            this.npResults.Size = new System.Drawing.Size(867, 581);
            // 
            // npLogFilter
            // 
            this.npLogFilter.Caption = "npLogFilter";
            this.npLogFilter.Controls.Add(this.logFilter);
            this.npLogFilter.Name = "npLogFilter";
            this.npLogFilter.Size = new System.Drawing.Size(867, 581);
            // 
            // npExport
            // 
            this.npExport.Caption = "npExport";
            this.npExport.Controls.Add(this.usrExport);
            this.npExport.Name = "npExport";
            this.npExport.Size = new System.Drawing.Size(867, 581);
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(648, 639);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(69, 22);
            this.btnPrev.StyleController = this.lcMain;
            this.btnPrev.TabIndex = 6;
            this.btnPrev.Text = "< Prev";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(727, 639);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(69, 22);
            this.btnNext.StyleController = this.lcMain;
            this.btnNext.TabIndex = 5;
            this.btnNext.Text = "Next >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutPrev,
            this.layoutNext,
            this.emptySpaceItem2,
            this.layoutControlItem4,
            this.layoutTitle,
            this.lcSave,
            this.layoutControlItem2});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 12, 10, 8);
            this.layoutControlGroup1.Size = new System.Drawing.Size(895, 671);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutPrev
            // 
            this.layoutPrev.Control = this.btnPrev;
            this.layoutPrev.Location = new System.Drawing.Point(634, 627);
            this.layoutPrev.MaxSize = new System.Drawing.Size(79, 26);
            this.layoutPrev.MinSize = new System.Drawing.Size(79, 26);
            this.layoutPrev.Name = "layoutPrev";
            this.layoutPrev.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 8, 2, 2);
            this.layoutPrev.Size = new System.Drawing.Size(79, 26);
            this.layoutPrev.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutPrev.TextSize = new System.Drawing.Size(0, 0);
            this.layoutPrev.TextVisible = false;
            // 
            // layoutNext
            // 
            this.layoutNext.Control = this.btnNext;
            this.layoutNext.Location = new System.Drawing.Point(713, 627);
            this.layoutNext.MaxSize = new System.Drawing.Size(79, 26);
            this.layoutNext.MinSize = new System.Drawing.Size(79, 26);
            this.layoutNext.Name = "layoutNext";
            this.layoutNext.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 8, 2, 2);
            this.layoutNext.Size = new System.Drawing.Size(79, 26);
            this.layoutNext.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutNext.TextSize = new System.Drawing.Size(0, 0);
            this.layoutNext.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(79, 627);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(555, 26);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.navigationFrame;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 42);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(871, 585);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutTitle
            // 
            this.layoutTitle.Control = this.lblTitle;
            this.layoutTitle.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.layoutTitle.Location = new System.Drawing.Point(0, 0);
            this.layoutTitle.Name = "layoutTitle";
            this.layoutTitle.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 12, 12, 12);
            this.layoutTitle.Size = new System.Drawing.Size(871, 42);
            this.layoutTitle.TextSize = new System.Drawing.Size(0, 0);
            this.layoutTitle.TextVisible = false;
            // 
            // lcSave
            // 
            this.lcSave.Control = this.btnSave;
            this.lcSave.Location = new System.Drawing.Point(0, 627);
            this.lcSave.MaxSize = new System.Drawing.Size(79, 26);
            this.lcSave.MinSize = new System.Drawing.Size(79, 26);
            this.lcSave.Name = "lcSave";
            this.lcSave.Size = new System.Drawing.Size(79, 26);
            this.lcSave.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lcSave.TextSize = new System.Drawing.Size(0, 0);
            this.lcSave.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.btnCancel;
            this.layoutControlItem2.Location = new System.Drawing.Point(792, 627);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(79, 26);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(79, 26);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(79, 26);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // usrLogin
            // 
            this.usrLogin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrLogin.Location = new System.Drawing.Point(0, 0);
            this.usrLogin.Name = "usrLogin";
            this.usrLogin.Size = new System.Drawing.Size(867, 581);
            this.usrLogin.TabIndex = 0;
            // 
            // additionalSourcesPrompt
            // 
            this.additionalSourcesPrompt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.additionalSourcesPrompt.Location = new System.Drawing.Point(0, 0);
            this.additionalSourcesPrompt.Name = "additionalSourcesPrompt";
            this.additionalSourcesPrompt.Size = new System.Drawing.Size(867, 581);
            this.additionalSourcesPrompt.TabIndex = 0;
            // 
            // datasourceSelection
            // 
            this.datasourceSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.datasourceSelection.Location = new System.Drawing.Point(0, 0);
            this.datasourceSelection.Name = "datasourceSelection";
            this.datasourceSelection.Size = new System.Drawing.Size(867, 581);
            this.datasourceSelection.TabIndex = 0;
            // 
            // timeRange
            // 
            this.timeRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.timeRange.Location = new System.Drawing.Point(0, 0);
            this.timeRange.Name = "timeRange";
            this.timeRange.Size = new System.Drawing.Size(867, 581);
            this.timeRange.TabIndex = 0;
            // 
            // tables
            // 
            this.tables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tables.Location = new System.Drawing.Point(0, 0);
            this.tables.Name = "tables";
            this.tables.Size = new System.Drawing.Size(867, 581);
            this.tables.TabIndex = 0;
            // 
            // recoveryAction
            // 
            this.recoveryAction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recoveryAction.Location = new System.Drawing.Point(0, 0);
            this.recoveryAction.Name = "recoveryAction";
            this.recoveryAction.Size = new System.Drawing.Size(867, 581);
            this.recoveryAction.TabIndex = 0;
            // 
            // outputFile
            // 
            this.outputFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outputFile.Location = new System.Drawing.Point(0, 0);
            this.outputFile.Name = "outputFile";
            this.outputFile.Size = new System.Drawing.Size(867, 581);
            this.outputFile.TabIndex = 0;
            // 
            // structureData
            // 
            this.structureData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.structureData.Location = new System.Drawing.Point(0, 0);
            this.structureData.Name = "structureData";
            this.structureData.Size = new System.Drawing.Size(867, 581);
            this.structureData.TabIndex = 0;
            // 
            // resultsPage
            // 
            this.resultsPage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.resultsPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultsPage.Location = new System.Drawing.Point(0, 0);
            this.resultsPage.Name = "resultsPage";
            this.resultsPage.Padding = new System.Windows.Forms.Padding(20);
            this.resultsPage.Size = new System.Drawing.Size(867, 581);
            this.resultsPage.TabIndex = 1;
            // 
            // logFilter
            // 
            this.logFilter.AllowDrop = true;
            this.logFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logFilter.Location = new System.Drawing.Point(0, 0);
            this.logFilter.Name = "logFilter";
            this.logFilter.Size = new System.Drawing.Size(867, 581);
            this.logFilter.TabIndex = 0;
            // 
            // usrExport
            // 
            this.usrExport.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.usrExport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrExport.Location = new System.Drawing.Point(0, 0);
            this.usrExport.Name = "usrExport";
            this.usrExport.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.usrExport.Size = new System.Drawing.Size(867, 581);
            this.usrExport.TabIndex = 2;
            // 
            // WizardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lcMain);
            this.Name = "WizardControl";
            this.Size = new System.Drawing.Size(895, 671);
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
            this.lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame)).EndInit();
            this.navigationFrame.ResumeLayout(false);
            this.npLogin.ResumeLayout(false);
            this.npAdditionalSource.ResumeLayout(false);
            this.npDataSources.ResumeLayout(false);
            this.npTimeRange.ResumeLayout(false);
            this.npTables.ResumeLayout(false);
            this.npAction.ResumeLayout(false);
            this.npOutputFile.ResumeLayout(false);
            this.npStructureData.ResumeLayout(false);
            this.npResults.ResumeLayout(false);
            this.npLogFilter.ResumeLayout(false);
            this.npExport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPrev)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
