namespace SelsaRen.Log.Gui.Forms
{
    partial class MainWizardForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.lcButtons = new DevExpress.XtraLayout.LayoutControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnNextFinish = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrev = new DevExpress.XtraEditors.SimpleButton();
            this.lcgButtons = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcSave = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcPrev = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcNextFinish = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.acFilter = new DevExpress.XtraBars.Navigation.AccordionControl();
            this.acMain = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.acTimeRange = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.acOperations = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.acTables = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.acAdvanced = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.acTransactions = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.acUsers = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.acFieldValues = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.acSpids = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.acDesc = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.acAdditional = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.acDisplay = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.acMappings = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.nfMain = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.npLogs = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrLogs = new SelsaRen.Log.Gui.Controls.Wizard.DatasourceSelection();
            this.npLogin = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.lbDbRecoveryModel = new DevExpress.XtraEditors.LabelControl();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.usrConnectToDb = new SelsaRen.Common.UI.Controls.SqlServerDatasourceEditor();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutRecoveryModel = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.npTableMappings = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrMappings = new SelsaRen.Log.Gui.Controls.Wizard.TableMappings();
            this.npTimeRange = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrTimeRangeFilter = new SelsaRen.Log.Gui.Controls.Wizard.TimeRangeFilter();
            this.npOperations = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrOperationsFilter = new SelsaRen.Log.Gui.Controls.Wizard.LogOperationsFilter();
            this.npTables = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrTableFilter = new SelsaRen.Log.Gui.Controls.Wizard.TableFilter();
            this.npColumns = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrColumnsFilter = new SelsaRen.Log.Gui.Controls.Wizard.Columns();
            this.npTransactions = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrTransactionFilter = new SelsaRen.Log.Gui.Controls.Wizard.TransactionFilter();
            this.npUsers = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrUserFilter = new SelsaRen.Log.Gui.Controls.Wizard.UserFilter();
            this.npFieldValues = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrFieldValuesFilter = new SelsaRen.Log.Gui.Controls.Wizard.FieldValuesFilter();
            this.npSpids = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrSpidFilter = new SelsaRen.Log.Gui.Controls.Wizard.SpidFilter();
            this.npDescriptions = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrDescriptionsFilter = new SelsaRen.Log.Gui.Controls.Wizard.DescriptionFilter();
            this.npResult = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.resultsPage = new SelsaRen.Log.Gui.Controls.Wizard.Results();
            this.npExport = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrExport = new SelsaRen.Log.Gui.Controls.Export.ExportOptions();
            ((System.ComponentModel.ISupportInitialize)(this.lcButtons)).BeginInit();
            this.lcButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgButtons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcPrev)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcNextFinish)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.acFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nfMain)).BeginInit();
            this.nfMain.SuspendLayout();
            this.npLogs.SuspendLayout();
            this.npLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRecoveryModel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            this.npTableMappings.SuspendLayout();
            this.npTimeRange.SuspendLayout();
            this.npOperations.SuspendLayout();
            this.npTables.SuspendLayout();
            this.npColumns.SuspendLayout();
            this.npTransactions.SuspendLayout();
            this.npUsers.SuspendLayout();
            this.npFieldValues.SuspendLayout();
            this.npSpids.SuspendLayout();
            this.npDescriptions.SuspendLayout();
            this.npResult.SuspendLayout();
            this.npExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.Appearance.Options.UseFont = true;
            this.btnSave.Location = new System.Drawing.Point(2, 2);
            this.btnSave.Name = "btnSave";
            this.btnSave.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnSave.Size = new System.Drawing.Size(80, 26);
            this.btnSave.StyleController = this.lcButtons;
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lcButtons
            // 
            this.lcButtons.AllowCustomization = false;
            this.lcButtons.AutoSize = true;
            this.lcButtons.Controls.Add(this.btnCancel);
            this.lcButtons.Controls.Add(this.btnNextFinish);
            this.lcButtons.Controls.Add(this.btnPrev);
            this.lcButtons.Controls.Add(this.btnSave);
            this.lcButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lcButtons.Location = new System.Drawing.Point(10, 513);
            this.lcButtons.Margin = new System.Windows.Forms.Padding(0);
            this.lcButtons.Name = "lcButtons";
            this.lcButtons.Root = this.lcgButtons;
            this.lcButtons.Size = new System.Drawing.Size(829, 30);
            this.lcButtons.TabIndex = 0;
            this.lcButtons.Text = "layoutControl1";
            // 
            // btnCancel
            // 
            this.btnCancel.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Appearance.Options.UseFont = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(747, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.StyleController = this.lcButtons;
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            // 
            // btnNextFinish
            // 
            this.btnNextFinish.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNextFinish.Appearance.Options.UseFont = true;
            this.btnNextFinish.Location = new System.Drawing.Point(663, 2);
            this.btnNextFinish.Name = "btnNextFinish";
            this.btnNextFinish.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnNextFinish.Size = new System.Drawing.Size(80, 26);
            this.btnNextFinish.StyleController = this.lcButtons;
            this.btnNextFinish.TabIndex = 6;
            this.btnNextFinish.Text = "Next >";
            this.btnNextFinish.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrev.Appearance.Options.UseFont = true;
            this.btnPrev.Location = new System.Drawing.Point(579, 2);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnPrev.Size = new System.Drawing.Size(80, 26);
            this.btnPrev.StyleController = this.lcButtons;
            this.btnPrev.TabIndex = 5;
            this.btnPrev.Text = "< Prev";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // lcgButtons
            // 
            this.lcgButtons.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgButtons.GroupBordersVisible = false;
            this.lcgButtons.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcSave,
            this.lcPrev,
            this.lcNextFinish,
            this.lcCancel,
            this.emptySpaceItem1});
            this.lcgButtons.Location = new System.Drawing.Point(0, 0);
            this.lcgButtons.Name = "lcgButtons";
            this.lcgButtons.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgButtons.Size = new System.Drawing.Size(829, 30);
            this.lcgButtons.TextVisible = false;
            // 
            // lcSave
            // 
            this.lcSave.Control = this.btnSave;
            this.lcSave.Location = new System.Drawing.Point(0, 0);
            this.lcSave.MaxSize = new System.Drawing.Size(84, 30);
            this.lcSave.MinSize = new System.Drawing.Size(84, 30);
            this.lcSave.Name = "lcSave";
            this.lcSave.Size = new System.Drawing.Size(84, 30);
            this.lcSave.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lcSave.TextSize = new System.Drawing.Size(0, 0);
            this.lcSave.TextVisible = false;
            // 
            // lcPrev
            // 
            this.lcPrev.Control = this.btnPrev;
            this.lcPrev.Location = new System.Drawing.Point(577, 0);
            this.lcPrev.MaxSize = new System.Drawing.Size(84, 30);
            this.lcPrev.MinSize = new System.Drawing.Size(84, 30);
            this.lcPrev.Name = "lcPrev";
            this.lcPrev.Size = new System.Drawing.Size(84, 30);
            this.lcPrev.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lcPrev.TextSize = new System.Drawing.Size(0, 0);
            this.lcPrev.TextVisible = false;
            // 
            // lcNextFinish
            // 
            this.lcNextFinish.Control = this.btnNextFinish;
            this.lcNextFinish.Location = new System.Drawing.Point(661, 0);
            this.lcNextFinish.MaxSize = new System.Drawing.Size(84, 30);
            this.lcNextFinish.MinSize = new System.Drawing.Size(84, 30);
            this.lcNextFinish.Name = "lcNextFinish";
            this.lcNextFinish.Size = new System.Drawing.Size(84, 30);
            this.lcNextFinish.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lcNextFinish.TextSize = new System.Drawing.Size(0, 0);
            this.lcNextFinish.TextVisible = false;
            // 
            // lcCancel
            // 
            this.lcCancel.Control = this.btnCancel;
            this.lcCancel.Location = new System.Drawing.Point(745, 0);
            this.lcCancel.MaxSize = new System.Drawing.Size(84, 30);
            this.lcCancel.MinSize = new System.Drawing.Size(84, 30);
            this.lcCancel.Name = "lcCancel";
            this.lcCancel.Size = new System.Drawing.Size(84, 30);
            this.lcCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lcCancel.TextSize = new System.Drawing.Size(0, 0);
            this.lcCancel.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(84, 0);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(493, 30);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // acFilter
            // 
            this.acFilter.AllowItemSelection = true;
            this.acFilter.Appearance.Group.Disabled.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acFilter.Appearance.Group.Disabled.Options.UseFont = true;
            this.acFilter.Appearance.Group.Hovered.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acFilter.Appearance.Group.Hovered.Options.UseFont = true;
            this.acFilter.Appearance.Group.Normal.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acFilter.Appearance.Group.Normal.Options.UseFont = true;
            this.acFilter.Appearance.Group.Pressed.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acFilter.Appearance.Group.Pressed.Options.UseFont = true;
            this.acFilter.Appearance.Item.Disabled.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acFilter.Appearance.Item.Disabled.Options.UseFont = true;
            this.acFilter.Appearance.Item.Hovered.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acFilter.Appearance.Item.Hovered.Options.UseFont = true;
            this.acFilter.Appearance.Item.Normal.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acFilter.Appearance.Item.Normal.Options.UseFont = true;
            this.acFilter.Appearance.Item.Pressed.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acFilter.Appearance.Item.Pressed.Options.UseFont = true;
            this.acFilter.Dock = System.Windows.Forms.DockStyle.Left;
            this.acFilter.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.acMain,
            this.acAdvanced,
            this.acAdditional});
            this.acFilter.Location = new System.Drawing.Point(10, 10);
            this.acFilter.Name = "acFilter";
            this.acFilter.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Auto;
            this.acFilter.ShowToolTips = false;
            this.acFilter.Size = new System.Drawing.Size(175, 504);
            this.acFilter.TabIndex = 1;
            this.acFilter.SelectedElementChanged += new DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler(this.acFilter_SelectedElementChanged);
            // 
            // acMain
            // 
            this.acMain.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.acTimeRange,
            this.acOperations,
            this.acTables});
            this.acMain.Expanded = true;
            this.acMain.HeaderVisible = false;
            this.acMain.Name = "acMain";
            this.acMain.Text = "Filter";
            // 
            // acTimeRange
            // 
            this.acTimeRange.Name = "acTimeRange";
            this.acTimeRange.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.acTimeRange.Text = "Time range";
            this.acTimeRange.Click += new System.EventHandler(this.acTimeRange_Click);
            // 
            // acOperations
            // 
            this.acOperations.Name = "acOperations";
            this.acOperations.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.acOperations.Text = "Operations";
            this.acOperations.Click += new System.EventHandler(this.acOperations_Click);
            // 
            // acTables
            // 
            this.acTables.Name = "acTables";
            this.acTables.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.acTables.Text = "Tables";
            this.acTables.Click += new System.EventHandler(this.acTables_Click);
            // 
            // acAdvanced
            // 
            this.acAdvanced.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.acTransactions,
            this.acUsers,
            this.acFieldValues,
            this.acSpids,
            this.acDesc});
            this.acAdvanced.Name = "acAdvanced";
            this.acAdvanced.Text = "Advanced options";
            // 
            // acTransactions
            // 
            this.acTransactions.Name = "acTransactions";
            this.acTransactions.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.acTransactions.Text = "Transactions";
            this.acTransactions.Click += new System.EventHandler(this.acTransactions_Click);
            // 
            // acUsers
            // 
            this.acUsers.Name = "acUsers";
            this.acUsers.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.acUsers.Text = "Users";
            this.acUsers.Click += new System.EventHandler(this.acUsers_Click);
            // 
            // acFieldValues
            // 
            this.acFieldValues.Name = "acFieldValues";
            this.acFieldValues.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.acFieldValues.Text = "Field values";
            this.acFieldValues.Click += new System.EventHandler(this.acFieldValues_Click);
            // 
            // acSpids
            // 
            this.acSpids.Name = "acSpids";
            this.acSpids.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.acSpids.Text = "Server process IDs";
            this.acSpids.Click += new System.EventHandler(this.acSpids_Click);
            // 
            // acDesc
            // 
            this.acDesc.Name = "acDesc";
            this.acDesc.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.acDesc.Text = "Transaction descriptions";
            this.acDesc.Click += new System.EventHandler(this.acDesc_Click);
            // 
            // acAdditional
            // 
            this.acAdditional.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.acDisplay,
            this.acMappings});
            this.acAdditional.Name = "acAdditional";
            this.acAdditional.Text = "Additional options";
            // 
            // acDisplay
            // 
            this.acDisplay.Name = "acDisplay";
            this.acDisplay.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.acDisplay.Text = "Display columns";
            this.acDisplay.Click += new System.EventHandler(this.acDisplay_Click);
            // 
            // acMappings
            // 
            this.acMappings.Name = "acMappings";
            this.acMappings.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.acMappings.Text = "Old table ID mappings";
            this.acMappings.Click += new System.EventHandler(this.acMappings_Click);
            // 
            // nfMain
            // 
            this.nfMain.Controls.Add(this.npLogs);
            this.nfMain.Controls.Add(this.npLogin);
            this.nfMain.Controls.Add(this.npTableMappings);
            this.nfMain.Controls.Add(this.npTimeRange);
            this.nfMain.Controls.Add(this.npOperations);
            this.nfMain.Controls.Add(this.npTables);
            this.nfMain.Controls.Add(this.npColumns);
            this.nfMain.Controls.Add(this.npTransactions);
            this.nfMain.Controls.Add(this.npUsers);
            this.nfMain.Controls.Add(this.npFieldValues);
            this.nfMain.Controls.Add(this.npSpids);
            this.nfMain.Controls.Add(this.npDescriptions);
            this.nfMain.Controls.Add(this.npResult);
            this.nfMain.Controls.Add(this.npExport);
            this.nfMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nfMain.Location = new System.Drawing.Point(185, 10);
            this.nfMain.Name = "nfMain";
            this.nfMain.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.npLogin,
            this.npLogs,
            this.npResult,
            this.npTableMappings,
            this.npTimeRange,
            this.npOperations,
            this.npTables,
            this.npTransactions,
            this.npUsers,
            this.npFieldValues,
            this.npSpids,
            this.npDescriptions,
            this.npColumns,
            this.npExport});
            this.nfMain.SelectedPage = this.npLogin;
            this.nfMain.Size = new System.Drawing.Size(654, 504);
            this.nfMain.TabIndex = 2;
            this.nfMain.TransitionAnimationProperties.FrameCount = 50;
            this.nfMain.SelectedPageChanging += new DevExpress.XtraBars.Navigation.SelectedPageChangingEventHandler(this.nfMain_SelectedPageChanging);
            // 
            // npLogs
            // 
            this.npLogs.Controls.Add(this.usrLogs);
            this.npLogs.Name = "npLogs";
            this.npLogs.Size = new System.Drawing.Size(654, 504);
            // 
            // usrLogs
            // 
            this.usrLogs.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.usrLogs.Appearance.Options.UseFont = true;
            this.usrLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrLogs.Location = new System.Drawing.Point(0, 0);
            this.usrLogs.Name = "usrLogs";
            this.usrLogs.Padding = new System.Windows.Forms.Padding(3);
            this.usrLogs.Size = new System.Drawing.Size(654, 504);
            this.usrLogs.TabIndex = 1;
            // 
            // npLogin
            // 
            this.npLogin.Controls.Add(this.layoutControl);
            this.npLogin.Name = "npLogin";
            this.npLogin.Size = new System.Drawing.Size(654, 504);
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.lbDbRecoveryModel);
            this.layoutControl.Controls.Add(this.usrConnectToDb);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(654, 504);
            this.layoutControl.TabIndex = 2;
            this.layoutControl.Text = "layoutControl1";
            // 
            // lbDbRecoveryModel
            // 
            this.lbDbRecoveryModel.Appearance.Image = SelsaRen.Log.Gui.Properties.Resources.Warning_small;
            this.lbDbRecoveryModel.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lbDbRecoveryModel.Location = new System.Drawing.Point(279, 302);
            this.lbDbRecoveryModel.Name = "lbDbRecoveryModel";
            this.lbDbRecoveryModel.Size = new System.Drawing.Size(96, 20);
            this.lbDbRecoveryModel.StyleController = this.layoutControl;
            this.lbDbRecoveryModel.TabIndex = 4;
            this.lbDbRecoveryModel.Text = "Recovery mode";
            this.lbDbRecoveryModel.ToolTipController = this.toolTipController;
            // 
            // toolTipController
            // 
            this.toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            // 
            // usrConnectToDb
            // 
            this.usrConnectToDb.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.usrConnectToDb.Appearance.Options.UseFont = true;
            this.usrConnectToDb.AuthenticationFieldEnabled = true;
            this.usrConnectToDb.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.usrConnectToDb.BackupFiles = new string[0];
            this.usrConnectToDb.DatabaseFieldEnabled = true;
            this.usrConnectToDb.ExecutionTimeout = 7200;
            this.usrConnectToDb.Location = new System.Drawing.Point(142, 132);
            this.usrConnectToDb.Name = "usrConnectToDb";
            this.usrConnectToDb.Padding = new System.Windows.Forms.Padding(4);
            this.usrConnectToDb.ServerFieldEnabled = true;
            this.usrConnectToDb.ShowOptionsLink = true;
            this.usrConnectToDb.ShowSystemDatabases = true;
            this.usrConnectToDb.Size = new System.Drawing.Size(370, 166);
            this.usrConnectToDb.TabIndex = 1;
            this.usrConnectToDb.Timeout = ((uint)(15u));
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.layoutRecoveryModel,
            this.emptySpaceItem4,
            this.emptySpaceItem5});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(654, 504);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.usrConnectToDb;
            this.layoutControlItem1.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutControlItem1.Location = new System.Drawing.Point(140, 130);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(254, 151);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(374, 170);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 324);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(654, 180);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(654, 130);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutRecoveryModel
            // 
            this.layoutRecoveryModel.Control = this.lbDbRecoveryModel;
            this.layoutRecoveryModel.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutRecoveryModel.Location = new System.Drawing.Point(0, 300);
            this.layoutRecoveryModel.Name = "layoutRecoveryModel";
            this.layoutRecoveryModel.Size = new System.Drawing.Size(654, 24);
            this.layoutRecoveryModel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutRecoveryModel.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 130);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(140, 170);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(514, 130);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(140, 170);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // npTableMappings
            // 
            this.npTableMappings.Controls.Add(this.usrMappings);
            this.npTableMappings.Name = "npTableMappings";
            this.npTableMappings.Size = new System.Drawing.Size(654, 504);
            // 
            // usrMappings
            // 
            this.usrMappings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrMappings.Location = new System.Drawing.Point(0, 0);
            this.usrMappings.Name = "usrMappings";
            this.usrMappings.Project = null;
            this.usrMappings.Size = new System.Drawing.Size(654, 504);
            this.usrMappings.TabIndex = 0;
            // 
            // npTimeRange
            // 
            this.npTimeRange.Controls.Add(this.usrTimeRangeFilter);
            this.npTimeRange.Name = "npTimeRange";
            this.npTimeRange.Size = new System.Drawing.Size(654, 504);
            // 
            // usrTimeRangeFilter
            // 
            this.usrTimeRangeFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.usrTimeRangeFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrTimeRangeFilter.Location = new System.Drawing.Point(0, 0);
            this.usrTimeRangeFilter.Name = "usrTimeRangeFilter";
            this.usrTimeRangeFilter.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.usrTimeRangeFilter.Project = null;
            this.usrTimeRangeFilter.Size = new System.Drawing.Size(654, 504);
            this.usrTimeRangeFilter.TabIndex = 0;
            // 
            // npOperations
            // 
            this.npOperations.Controls.Add(this.usrOperationsFilter);
            this.npOperations.Name = "npOperations";
            this.npOperations.Size = new System.Drawing.Size(654, 504);
            // 
            // usrOperationsFilter
            // 
            this.usrOperationsFilter.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.usrOperationsFilter.Appearance.Options.UseFont = true;
            this.usrOperationsFilter.AutoSize = true;
            this.usrOperationsFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.usrOperationsFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrOperationsFilter.Location = new System.Drawing.Point(0, 0);
            this.usrOperationsFilter.Name = "usrOperationsFilter";
            this.usrOperationsFilter.Project = null;
            this.usrOperationsFilter.Size = new System.Drawing.Size(654, 504);
            this.usrOperationsFilter.TabIndex = 6;
            // 
            // npTables
            // 
            this.npTables.Controls.Add(this.usrTableFilter);
            this.npTables.Name = "npTables";
            this.npTables.Size = new System.Drawing.Size(654, 504);
            // 
            // usrTableFilter
            // 
            this.usrTableFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrTableFilter.Location = new System.Drawing.Point(0, 0);
            this.usrTableFilter.Name = "usrTableFilter";
            this.usrTableFilter.Project = null;
            this.usrTableFilter.Size = new System.Drawing.Size(654, 504);
            this.usrTableFilter.TabIndex = 0;
            // 
            // npColumns
            // 
            this.npColumns.Controls.Add(this.usrColumnsFilter);
            this.npColumns.Name = "npColumns";
            this.npColumns.Size = new System.Drawing.Size(654, 504);
            // 
            // usrColumnsFilter
            // 
            this.usrColumnsFilter.ColumnList = null;
            this.usrColumnsFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrColumnsFilter.Location = new System.Drawing.Point(0, 0);
            this.usrColumnsFilter.Name = "usrColumnsFilter";
            this.usrColumnsFilter.Project = null;
            this.usrColumnsFilter.ShowDefault = true;
            this.usrColumnsFilter.Size = new System.Drawing.Size(654, 504);
            this.usrColumnsFilter.TabIndex = 0;
            // 
            // npTransactions
            // 
            this.npTransactions.Controls.Add(this.usrTransactionFilter);
            this.npTransactions.Name = "npTransactions";
            this.npTransactions.Size = new System.Drawing.Size(654, 504);
            // 
            // usrTransactionFilter
            // 
            this.usrTransactionFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.usrTransactionFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrTransactionFilter.Location = new System.Drawing.Point(0, 0);
            this.usrTransactionFilter.Name = "usrTransactionFilter";
            this.usrTransactionFilter.OptionsTransactionState = null;
            this.usrTransactionFilter.Project = null;
            this.usrTransactionFilter.Size = new System.Drawing.Size(654, 504);
            this.usrTransactionFilter.TabIndex = 0;
            // 
            // npUsers
            // 
            this.npUsers.Controls.Add(this.usrUserFilter);
            this.npUsers.Name = "npUsers";
            this.npUsers.Size = new System.Drawing.Size(654, 504);
            // 
            // usrUserFilter
            // 
            this.usrUserFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrUserFilter.Location = new System.Drawing.Point(0, 0);
            this.usrUserFilter.Name = "usrUserFilter";
            this.usrUserFilter.Project = null;
            this.usrUserFilter.Size = new System.Drawing.Size(654, 504);
            this.usrUserFilter.TabIndex = 0;
            // 
            // npFieldValues
            // 
            this.npFieldValues.Controls.Add(this.usrFieldValuesFilter);
            this.npFieldValues.Name = "npFieldValues";
            this.npFieldValues.Size = new System.Drawing.Size(654, 504);
            // 
            // usrFieldValuesFilter
            // 
            this.usrFieldValuesFilter.AutoSize = true;
            this.usrFieldValuesFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.usrFieldValuesFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrFieldValuesFilter.Location = new System.Drawing.Point(0, 0);
            this.usrFieldValuesFilter.Name = "usrFieldValuesFilter";
            this.usrFieldValuesFilter.Project = null;
            this.usrFieldValuesFilter.Size = new System.Drawing.Size(654, 504);
            this.usrFieldValuesFilter.TabIndex = 7;
            // 
            // npSpids
            // 
            this.npSpids.Controls.Add(this.usrSpidFilter);
            this.npSpids.Name = "npSpids";
            this.npSpids.Size = new System.Drawing.Size(654, 504);
            // 
            // usrSpidFilter
            // 
            this.usrSpidFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrSpidFilter.Location = new System.Drawing.Point(0, 0);
            this.usrSpidFilter.Name = "usrSpidFilter";
            this.usrSpidFilter.Project = null;
            this.usrSpidFilter.Size = new System.Drawing.Size(654, 504);
            this.usrSpidFilter.TabIndex = 0;
            // 
            // npDescriptions
            // 
            this.npDescriptions.Controls.Add(this.usrDescriptionsFilter);
            this.npDescriptions.Name = "npDescriptions";
            this.npDescriptions.Size = new System.Drawing.Size(654, 504);
            // 
            // usrDescriptionsFilter
            // 
            this.usrDescriptionsFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrDescriptionsFilter.Location = new System.Drawing.Point(0, 0);
            this.usrDescriptionsFilter.Name = "usrDescriptionsFilter";
            this.usrDescriptionsFilter.Project = null;
            this.usrDescriptionsFilter.Size = new System.Drawing.Size(654, 504);
            this.usrDescriptionsFilter.TabIndex = 0;
            // 
            // npResult
            // 
            this.npResult.Controls.Add(this.resultsPage);
            this.npResult.Name = "npResult";
            this.npResult.Size = new System.Drawing.Size(654, 504);
            // 
            // resultsPage
            // 
            this.resultsPage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.resultsPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultsPage.Location = new System.Drawing.Point(0, 0);
            this.resultsPage.Name = "resultsPage";
            this.resultsPage.Padding = new System.Windows.Forms.Padding(20);
            this.resultsPage.Size = new System.Drawing.Size(654, 504);
            this.resultsPage.TabIndex = 0;
            // 
            // npExport
            // 
            this.npExport.Controls.Add(this.usrExport);
            this.npExport.Name = "npExport";
            this.npExport.Size = new System.Drawing.Size(654, 504);
            // 
            // usrExport
            // 
            this.usrExport.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.usrExport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrExport.Location = new System.Drawing.Point(0, 0);
            this.usrExport.Name = "usrExport";
            this.usrExport.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.usrExport.Size = new System.Drawing.Size(654, 504);
            this.usrExport.TabIndex = 1;
            // 
            // MainWizardForm
            // 
            this.AcceptButton = this.btnNextFinish;
            this.Appearance.Options.UseFont = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(849, 554);
            this.Controls.Add(this.nfMain);
            this.Controls.Add(this.acFilter);
            this.Controls.Add(this.lcButtons);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.LookAndFeel.SkinName = "Office 2016 Colorful";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainWizardForm";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Session";
            this.Shown += new System.EventHandler(this.WizardForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.lcButtons)).EndInit();
            this.lcButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgButtons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcPrev)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcNextFinish)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.acFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nfMain)).EndInit();
            this.nfMain.ResumeLayout(false);
            this.npLogs.ResumeLayout(false);
            this.npLogin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRecoveryModel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            this.npTableMappings.ResumeLayout(false);
            this.npTimeRange.ResumeLayout(false);
            this.npOperations.ResumeLayout(false);
            this.npOperations.PerformLayout();
            this.npTables.ResumeLayout(false);
            this.npColumns.ResumeLayout(false);
            this.npTransactions.ResumeLayout(false);
            this.npUsers.ResumeLayout(false);
            this.npFieldValues.ResumeLayout(false);
            this.npFieldValues.PerformLayout();
            this.npSpids.ResumeLayout(false);
            this.npDescriptions.ResumeLayout(false);
            this.npResult.ResumeLayout(false);
            this.npExport.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraLayout.LayoutControl lcButtons;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnNextFinish;
        private DevExpress.XtraEditors.SimpleButton btnPrev;
        private DevExpress.XtraLayout.LayoutControlGroup lcgButtons;
        private DevExpress.XtraLayout.LayoutControlItem lcSave;
        private DevExpress.XtraLayout.LayoutControlItem lcPrev;
        private DevExpress.XtraLayout.LayoutControlItem lcNextFinish;
        private DevExpress.XtraLayout.LayoutControlItem lcCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraBars.Navigation.AccordionControl acFilter;
        private DevExpress.XtraBars.Navigation.NavigationFrame nfMain;
        private DevExpress.XtraBars.Navigation.NavigationPage npLogs;
        private SelsaRen.Log.Gui.Controls.Wizard.DatasourceSelection usrLogs;
        private DevExpress.XtraBars.Navigation.NavigationPage npTableMappings;
        private DevExpress.XtraBars.Navigation.NavigationPage npTimeRange;
        private DevExpress.XtraBars.Navigation.NavigationPage npOperations;
        private SelsaRen.Log.Gui.Controls.Wizard.LogOperationsFilter usrOperationsFilter;
        private DevExpress.XtraBars.Navigation.NavigationPage npTables;
        private DevExpress.XtraBars.Navigation.NavigationPage npTransactions;
        private DevExpress.XtraBars.Navigation.NavigationPage npUsers;
        private DevExpress.XtraBars.Navigation.NavigationPage npFieldValues;
        private SelsaRen.Log.Gui.Controls.Wizard.FieldValuesFilter usrFieldValuesFilter;
        private DevExpress.XtraBars.Navigation.NavigationPage npSpids;
        private DevExpress.XtraBars.Navigation.NavigationPage npDescriptions;
        private DevExpress.XtraBars.Navigation.NavigationPage npExport;
        private SelsaRen.Log.Gui.Controls.Export.ExportOptions usrExport;
        private DevExpress.XtraBars.Navigation.NavigationPage npLogin;
        private SelsaRen.Common.UI.Controls.SqlServerDatasourceEditor usrConnectToDb;
        private DevExpress.XtraBars.Navigation.NavigationPage npResult;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acMain;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acTimeRange;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acOperations;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acAdvanced;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acAdditional;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acTables;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acTransactions;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acUsers;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acFieldValues;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acSpids;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acDesc;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acDisplay;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acMappings;
        private SelsaRen.Log.Gui.Controls.Wizard.Results resultsPage;
        private SelsaRen.Log.Gui.Controls.Wizard.TimeRangeFilter usrTimeRangeFilter;
        private DevExpress.XtraBars.Navigation.NavigationPage npColumns;
        private SelsaRen.Log.Gui.Controls.Wizard.Columns usrColumnsFilter;
        private SelsaRen.Log.Gui.Controls.Wizard.DescriptionFilter usrDescriptionsFilter;
        private SelsaRen.Log.Gui.Controls.Wizard.SpidFilter usrSpidFilter;
        private SelsaRen.Log.Gui.Controls.Wizard.TransactionFilter usrTransactionFilter;
        private SelsaRen.Log.Gui.Controls.Wizard.UserFilter usrUserFilter;
        private SelsaRen.Log.Gui.Controls.Wizard.TableFilter usrTableFilter;
        private SelsaRen.Log.Gui.Controls.Wizard.TableMappings usrMappings;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraEditors.LabelControl lbDbRecoveryModel;
        private DevExpress.XtraLayout.LayoutControlItem layoutRecoveryModel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.Utils.ToolTipController toolTipController;
    }
}
