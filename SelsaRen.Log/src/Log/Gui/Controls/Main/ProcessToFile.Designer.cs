namespace SelsaRen.Log.Gui.Controls.Main
{
    partial class ProcessToFile
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.txtCommandLine = new DevExpress.XtraEditors.MemoEdit();
            this.lblCommandLine = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.lbDatasources = new DevExpress.XtraEditors.LabelControl();
            this.lblDatabase = new DevExpress.XtraEditors.LabelControl();
            this.lblServer = new DevExpress.XtraEditors.LabelControl();
            this.lblDataSources = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.lblTotalAborted = new DevExpress.XtraEditors.LabelControl();
            this.lblTotalRunning = new DevExpress.XtraEditors.LabelControl();
            this.lblTotalCommited = new DevExpress.XtraEditors.LabelControl();
            this.lblTotalDdl = new DevExpress.XtraEditors.LabelControl();
            this.lblTotalDml = new DevExpress.XtraEditors.LabelControl();
            this.lblTotalDeletes = new DevExpress.XtraEditors.LabelControl();
            this.lblTotalUpdates = new DevExpress.XtraEditors.LabelControl();
            this.lblTotalInserts = new DevExpress.XtraEditors.LabelControl();
            this.lblAuditingStatistics = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.lblSpids = new DevExpress.XtraEditors.LabelControl();
            this.lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.lblUnknownUsers = new DevExpress.XtraEditors.LabelControl();
            this.lblUsers = new DevExpress.XtraEditors.LabelControl();
            this.lblUnknownTables = new DevExpress.XtraEditors.LabelControl();
            this.lblSystemTables = new DevExpress.XtraEditors.LabelControl();
            this.lblUserTables = new DevExpress.XtraEditors.LabelControl();
            this.lblDdlOperations = new DevExpress.XtraEditors.LabelControl();
            this.lblDmlOperations = new DevExpress.XtraEditors.LabelControl();
            this.lblTransactionStates = new DevExpress.XtraEditors.LabelControl();
            this.lblTransactionDuration = new DevExpress.XtraEditors.LabelControl();
            this.lblTimeRange = new DevExpress.XtraEditors.LabelControl();
            this.progress = new SelsaRen.Common.UI.Controls.InlineProgress();
            this.llblFolder = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.llblFile = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.lblTrial = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.lblHeader = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.lblFilter = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutProgress = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgFilter = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lblTimeFilterTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblTransactionDurationTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblTransactionStatesTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblDmlOperationsTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblDdlOperationsTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblUserTablesTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblSystemTablesTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblUnknownTablesTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblUsersTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblUnknownUsersTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblDescriptionTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblSpidsTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lcgAuditingStatistic = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lblDataChanges = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lblInserts = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblUpdates = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblDeletes = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblSchemaChanges = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lblTotalDdlTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblTransactions = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lblCommitedTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblRunningTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblAbortedTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblTotalDmlTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lcgDataSources = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgDataSources1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lblServerTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblDatabaseTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblDatasourcesTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lcgCommandLine = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutTrial = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgResult = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lblResult = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lcgOpenFileFolder = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lblFileTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblFolderTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem11 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.processToFileViewModelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCommandLine.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTimeFilterTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTransactionDurationTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTransactionStatesTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDmlOperationsTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDdlOperationsTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUserTablesTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSystemTablesTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUnknownTablesTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUsersTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUnknownUsersTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDescriptionTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSpidsTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAuditingStatistic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDataChanges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblInserts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUpdates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDeletes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSchemaChanges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTotalDdlTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTransactions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCommitedTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblRunningTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAbortedTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTotalDmlTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDataSources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDataSources1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblServerTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDatabaseTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDatasourcesTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgCommandLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTrial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgOpenFileFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFileTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFolderTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.processToFileViewModelBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.txtCommandLine);
            this.layoutControl.Controls.Add(this.lblCommandLine);
            this.layoutControl.Controls.Add(this.lbDatasources);
            this.layoutControl.Controls.Add(this.lblDatabase);
            this.layoutControl.Controls.Add(this.lblServer);
            this.layoutControl.Controls.Add(this.lblDataSources);
            this.layoutControl.Controls.Add(this.lblTotalAborted);
            this.layoutControl.Controls.Add(this.lblTotalRunning);
            this.layoutControl.Controls.Add(this.lblTotalCommited);
            this.layoutControl.Controls.Add(this.lblTotalDdl);
            this.layoutControl.Controls.Add(this.lblTotalDml);
            this.layoutControl.Controls.Add(this.lblTotalDeletes);
            this.layoutControl.Controls.Add(this.lblTotalUpdates);
            this.layoutControl.Controls.Add(this.lblTotalInserts);
            this.layoutControl.Controls.Add(this.lblAuditingStatistics);
            this.layoutControl.Controls.Add(this.lblSpids);
            this.layoutControl.Controls.Add(this.lblDescription);
            this.layoutControl.Controls.Add(this.lblUnknownUsers);
            this.layoutControl.Controls.Add(this.lblUsers);
            this.layoutControl.Controls.Add(this.lblUnknownTables);
            this.layoutControl.Controls.Add(this.lblSystemTables);
            this.layoutControl.Controls.Add(this.lblUserTables);
            this.layoutControl.Controls.Add(this.lblDdlOperations);
            this.layoutControl.Controls.Add(this.lblDmlOperations);
            this.layoutControl.Controls.Add(this.lblTransactionStates);
            this.layoutControl.Controls.Add(this.lblTransactionDuration);
            this.layoutControl.Controls.Add(this.lblTimeRange);
            this.layoutControl.Controls.Add(this.progress);
            this.layoutControl.Controls.Add(this.llblFolder);
            this.layoutControl.Controls.Add(this.llblFile);
            this.layoutControl.Controls.Add(this.lblTrial);
            this.layoutControl.Controls.Add(this.lblHeader);
            this.layoutControl.Controls.Add(this.lblFilter);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1017, 99, 886, 785);
            this.layoutControl.Root = this.lcgMain;
            this.layoutControl.Size = new System.Drawing.Size(900, 575);
            this.layoutControl.TabIndex = 15;
            this.layoutControl.Text = "layoutControl1";
            // 
            // txtCommandLine
            // 
            this.txtCommandLine.Location = new System.Drawing.Point(92, 435);
            this.txtCommandLine.MaximumSize = new System.Drawing.Size(0, 150);
            this.txtCommandLine.MinimumSize = new System.Drawing.Size(0, 100);
            this.txtCommandLine.Name = "txtCommandLine";
            this.txtCommandLine.Properties.Appearance.Font = new System.Drawing.Font("Consolas", 9F);
            this.txtCommandLine.Properties.Appearance.Options.UseFont = true;
            this.txtCommandLine.Properties.ReadOnly = true;
            this.txtCommandLine.Properties.UseReadOnlyAppearance = false;
            this.txtCommandLine.Size = new System.Drawing.Size(472, 111);
            this.txtCommandLine.StyleController = this.layoutControl;
            this.txtCommandLine.TabIndex = 53;
            // 
            // lblCommandLine
            // 
            this.lblCommandLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblCommandLine.BottomSpacing = false;
            this.lblCommandLine.Image = null;
            this.lblCommandLine.Location = new System.Drawing.Point(72, 398);
            this.lblCommandLine.Name = "lblCommandLine";
            this.lblCommandLine.Size = new System.Drawing.Size(492, 33);
            this.lblCommandLine.TabIndex = 52;
            this.lblCommandLine.Title = "Command Line";
            this.lblCommandLine.TopSpacing = true;
            // 
            // lbDatasources
            // 
            this.lbDatasources.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lbDatasources.AutoEllipsis = true;
            this.lbDatasources.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbDatasources.Location = new System.Drawing.Point(180, 303);
            this.lbDatasources.Name = "lbDatasources";
            this.lbDatasources.Size = new System.Drawing.Size(384, 91);
            this.lbDatasources.StyleController = this.layoutControl;
            this.lbDatasources.TabIndex = 51;
            this.lbDatasources.Text = "Test";
            // 
            // lblDatabase
            // 
            this.lblDatabase.Location = new System.Drawing.Point(180, 283);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(384, 16);
            this.lblDatabase.StyleController = this.layoutControl;
            this.lblDatabase.TabIndex = 50;
            this.lblDatabase.Text = "database";
            // 
            // lblServer
            // 
            this.lblServer.Location = new System.Drawing.Point(180, 263);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(384, 16);
            this.lblServer.StyleController = this.layoutControl;
            this.lblServer.TabIndex = 49;
            this.lblServer.Text = "server";
            // 
            // lblDataSources
            // 
            this.lblDataSources.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblDataSources.BottomSpacing = false;
            this.lblDataSources.Image = null;
            this.lblDataSources.Location = new System.Drawing.Point(72, 226);
            this.lblDataSources.Name = "lblDataSources";
            this.lblDataSources.Size = new System.Drawing.Size(492, 33);
            this.lblDataSources.TabIndex = 48;
            this.lblDataSources.Title = "Data Sources";
            this.lblDataSources.TopSpacing = true;
            // 
            // lblTotalAborted
            // 
            this.lblTotalAborted.Location = new System.Drawing.Point(663, 433);
            this.lblTotalAborted.Name = "lblTotalAborted";
            this.lblTotalAborted.Size = new System.Drawing.Size(6, 13);
            this.lblTotalAborted.StyleController = this.layoutControl;
            this.lblTotalAborted.TabIndex = 47;
            this.lblTotalAborted.Text = "0";
            // 
            // lblTotalRunning
            // 
            this.lblTotalRunning.Location = new System.Drawing.Point(663, 416);
            this.lblTotalRunning.Name = "lblTotalRunning";
            this.lblTotalRunning.Size = new System.Drawing.Size(6, 13);
            this.lblTotalRunning.StyleController = this.layoutControl;
            this.lblTotalRunning.TabIndex = 46;
            this.lblTotalRunning.Text = "0";
            // 
            // lblTotalCommited
            // 
            this.lblTotalCommited.Location = new System.Drawing.Point(663, 399);
            this.lblTotalCommited.Name = "lblTotalCommited";
            this.lblTotalCommited.Size = new System.Drawing.Size(6, 13);
            this.lblTotalCommited.StyleController = this.layoutControl;
            this.lblTotalCommited.TabIndex = 45;
            this.lblTotalCommited.Text = "0";
            // 
            // lblTotalDdl
            // 
            this.lblTotalDdl.Location = new System.Drawing.Point(663, 365);
            this.lblTotalDdl.Name = "lblTotalDdl";
            this.lblTotalDdl.Size = new System.Drawing.Size(6, 13);
            this.lblTotalDdl.StyleController = this.layoutControl;
            this.lblTotalDdl.TabIndex = 44;
            this.lblTotalDdl.Text = "0";
            // 
            // lblTotalDml
            // 
            this.lblTotalDml.Location = new System.Drawing.Point(663, 331);
            this.lblTotalDml.Name = "lblTotalDml";
            this.lblTotalDml.Size = new System.Drawing.Size(6, 13);
            this.lblTotalDml.StyleController = this.layoutControl;
            this.lblTotalDml.TabIndex = 43;
            this.lblTotalDml.Text = "0";
            // 
            // lblTotalDeletes
            // 
            this.lblTotalDeletes.Location = new System.Drawing.Point(663, 314);
            this.lblTotalDeletes.Name = "lblTotalDeletes";
            this.lblTotalDeletes.Size = new System.Drawing.Size(6, 13);
            this.lblTotalDeletes.StyleController = this.layoutControl;
            this.lblTotalDeletes.TabIndex = 42;
            this.lblTotalDeletes.Text = "0";
            // 
            // lblTotalUpdates
            // 
            this.lblTotalUpdates.Location = new System.Drawing.Point(663, 297);
            this.lblTotalUpdates.Name = "lblTotalUpdates";
            this.lblTotalUpdates.Size = new System.Drawing.Size(6, 13);
            this.lblTotalUpdates.StyleController = this.layoutControl;
            this.lblTotalUpdates.TabIndex = 41;
            this.lblTotalUpdates.Text = "0";
            // 
            // lblTotalInserts
            // 
            this.lblTotalInserts.Location = new System.Drawing.Point(663, 280);
            this.lblTotalInserts.Name = "lblTotalInserts";
            this.lblTotalInserts.Size = new System.Drawing.Size(6, 13);
            this.lblTotalInserts.StyleController = this.layoutControl;
            this.lblTotalInserts.TabIndex = 40;
            this.lblTotalInserts.Text = "0";
            // 
            // lblAuditingStatistics
            // 
            this.lblAuditingStatistics.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblAuditingStatistics.BottomSpacing = false;
            this.lblAuditingStatistics.Image = null;
            this.lblAuditingStatistics.Location = new System.Drawing.Point(568, 226);
            this.lblAuditingStatistics.Name = "lblAuditingStatistics";
            this.lblAuditingStatistics.Size = new System.Drawing.Size(130, 33);
            this.lblAuditingStatistics.TabIndex = 16;
            this.lblAuditingStatistics.Title = "Auditing statistics";
            this.lblAuditingStatistics.TopSpacing = true;
            // 
            // lblSpids
            // 
            this.lblSpids.Location = new System.Drawing.Point(828, 450);
            this.lblSpids.Name = "lblSpids";
            this.lblSpids.Size = new System.Drawing.Size(4, 13);
            this.lblSpids.StyleController = this.layoutControl;
            this.lblSpids.TabIndex = 39;
            this.lblSpids.Text = "-";
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(828, 433);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(4, 13);
            this.lblDescription.StyleController = this.layoutControl;
            this.lblDescription.TabIndex = 38;
            this.lblDescription.Text = "-";
            // 
            // lblUnknownUsers
            // 
            this.lblUnknownUsers.Location = new System.Drawing.Point(828, 416);
            this.lblUnknownUsers.Name = "lblUnknownUsers";
            this.lblUnknownUsers.Size = new System.Drawing.Size(6, 13);
            this.lblUnknownUsers.StyleController = this.layoutControl;
            this.lblUnknownUsers.TabIndex = 37;
            this.lblUnknownUsers.Text = "0";
            // 
            // lblUsers
            // 
            this.lblUsers.Location = new System.Drawing.Point(828, 399);
            this.lblUsers.Name = "lblUsers";
            this.lblUsers.Size = new System.Drawing.Size(6, 13);
            this.lblUsers.StyleController = this.layoutControl;
            this.lblUsers.TabIndex = 36;
            this.lblUsers.Text = "0";
            // 
            // lblUnknownTables
            // 
            this.lblUnknownTables.Location = new System.Drawing.Point(828, 382);
            this.lblUnknownTables.Name = "lblUnknownTables";
            this.lblUnknownTables.Size = new System.Drawing.Size(6, 13);
            this.lblUnknownTables.StyleController = this.layoutControl;
            this.lblUnknownTables.TabIndex = 35;
            this.lblUnknownTables.Text = "0";
            // 
            // lblSystemTables
            // 
            this.lblSystemTables.Location = new System.Drawing.Point(828, 365);
            this.lblSystemTables.Name = "lblSystemTables";
            this.lblSystemTables.Size = new System.Drawing.Size(6, 13);
            this.lblSystemTables.StyleController = this.layoutControl;
            this.lblSystemTables.TabIndex = 34;
            this.lblSystemTables.Text = "0";
            // 
            // lblUserTables
            // 
            this.lblUserTables.Location = new System.Drawing.Point(828, 348);
            this.lblUserTables.Name = "lblUserTables";
            this.lblUserTables.Size = new System.Drawing.Size(6, 13);
            this.lblUserTables.StyleController = this.layoutControl;
            this.lblUserTables.TabIndex = 33;
            this.lblUserTables.Text = "0";
            // 
            // lblDdlOperations
            // 
            this.lblDdlOperations.Location = new System.Drawing.Point(828, 331);
            this.lblDdlOperations.Name = "lblDdlOperations";
            this.lblDdlOperations.Size = new System.Drawing.Size(6, 13);
            this.lblDdlOperations.StyleController = this.layoutControl;
            this.lblDdlOperations.TabIndex = 32;
            this.lblDdlOperations.Text = "0";
            // 
            // lblDmlOperations
            // 
            this.lblDmlOperations.Location = new System.Drawing.Point(828, 314);
            this.lblDmlOperations.Name = "lblDmlOperations";
            this.lblDmlOperations.Size = new System.Drawing.Size(6, 13);
            this.lblDmlOperations.StyleController = this.layoutControl;
            this.lblDmlOperations.TabIndex = 31;
            this.lblDmlOperations.Text = "0";
            // 
            // lblTransactionStates
            // 
            this.lblTransactionStates.Location = new System.Drawing.Point(828, 297);
            this.lblTransactionStates.Name = "lblTransactionStates";
            this.lblTransactionStates.Size = new System.Drawing.Size(4, 13);
            this.lblTransactionStates.StyleController = this.layoutControl;
            this.lblTransactionStates.TabIndex = 30;
            this.lblTransactionStates.Text = "-";
            // 
            // lblTransactionDuration
            // 
            this.lblTransactionDuration.Location = new System.Drawing.Point(828, 280);
            this.lblTransactionDuration.Name = "lblTransactionDuration";
            this.lblTransactionDuration.Size = new System.Drawing.Size(4, 13);
            this.lblTransactionDuration.StyleController = this.layoutControl;
            this.lblTransactionDuration.TabIndex = 29;
            this.lblTransactionDuration.Text = "-";
            // 
            // lblTimeRange
            // 
            this.lblTimeRange.Location = new System.Drawing.Point(828, 263);
            this.lblTimeRange.Name = "lblTimeRange";
            this.lblTimeRange.Size = new System.Drawing.Size(4, 13);
            this.lblTimeRange.StyleController = this.layoutControl;
            this.lblTimeRange.TabIndex = 28;
            this.lblTimeRange.Text = "-";
            // 
            // progress
            // 
            this.progress.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.progress.Location = new System.Drawing.Point(72, 156);
            this.progress.Name = "progress";
            this.progress.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.progress.Size = new System.Drawing.Size(762, 66);
            this.progress.TabIndex = 19;
            // 
            // llblFolder
            // 
            this.llblFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llblFolder.Location = new System.Drawing.Point(157, 136);
            this.llblFolder.Name = "llblFolder";
            this.llblFolder.Size = new System.Drawing.Size(677, 16);
            this.llblFolder.StyleController = this.layoutControl;
            this.llblFolder.TabIndex = 18;
            this.llblFolder.Text = "abc";
            this.llblFolder.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.llblFolder_HyperlinkClick);
            // 
            // llblFile
            // 
            this.llblFile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llblFile.Location = new System.Drawing.Point(157, 116);
            this.llblFile.Name = "llblFile";
            this.llblFile.Size = new System.Drawing.Size(677, 16);
            this.llblFile.StyleController = this.layoutControl;
            this.llblFile.TabIndex = 17;
            this.llblFile.Text = "abc";
            this.llblFile.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.llblFile_HyperlinkClick);
            // 
            // lblTrial
            // 
            this.lblTrial.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblTrial.Appearance.Options.UseFont = true;
            this.lblTrial.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblTrial.BottomSpacing = false;
            this.lblTrial.Image = global::SelsaRen.Log.Gui.Properties.Resources.Warning_medium;
            this.lblTrial.Location = new System.Drawing.Point(62, 12);
            this.lblTrial.Margin = new System.Windows.Forms.Padding(0);
            this.lblTrial.Name = "lblTrial";
            this.lblTrial.Size = new System.Drawing.Size(772, 34);
            this.lblTrial.TabIndex = 13;
            this.lblTrial.Title = "Trial version: Only details of every 10th row will be available";
            this.lblTrial.TopSpacing = false;
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblHeader.BottomSpacing = false;
            this.lblHeader.Image = global::SelsaRen.Log.Gui.Properties.Resources.Export_File;
            this.lblHeader.Location = new System.Drawing.Point(62, 50);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(772, 42);
            this.lblHeader.TabIndex = 16;
            this.lblHeader.Title = "Export";
            this.lblHeader.TopSpacing = false;
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblFilter.BottomSpacing = false;
            this.lblFilter.Image = null;
            this.lblFilter.Location = new System.Drawing.Point(702, 226);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(132, 33);
            this.lblFilter.TabIndex = 26;
            this.lblFilter.Title = "Filter";
            this.lblFilter.TopSpacing = true;
            // 
            // lcgMain
            // 
            this.lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgMain.GroupBordersVisible = false;
            this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutProgress,
            this.lcgFilter,
            this.lcgAuditingStatistic,
            this.lcgDataSources,
            this.lcgCommandLine,
            this.emptySpaceItem2,
            this.layoutTrial,
            this.layoutControlItem2,
            this.lcgResult,
            this.emptySpaceItem8,
            this.emptySpaceItem9,
            this.emptySpaceItem11});
            this.lcgMain.Location = new System.Drawing.Point(0, 0);
            this.lcgMain.Name = "Root";
            this.lcgMain.Size = new System.Drawing.Size(900, 575);
            this.lcgMain.TextVisible = false;
            // 
            // layoutProgress
            // 
            this.layoutProgress.Control = this.progress;
            this.layoutProgress.Location = new System.Drawing.Point(60, 144);
            this.layoutProgress.MaxSize = new System.Drawing.Size(0, 70);
            this.layoutProgress.MinSize = new System.Drawing.Size(120, 70);
            this.layoutProgress.Name = "layoutProgress";
            this.layoutProgress.Size = new System.Drawing.Size(766, 70);
            this.layoutProgress.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutProgress.TextSize = new System.Drawing.Size(0, 0);
            this.layoutProgress.TextVisible = false;
            // 
            // lcgFilter
            // 
            this.lcgFilter.GroupBordersVisible = false;
            this.lcgFilter.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lblTimeFilterTitle,
            this.lblTransactionDurationTitle,
            this.lblTransactionStatesTitle,
            this.lblDmlOperationsTitle,
            this.lblDdlOperationsTitle,
            this.lblUserTablesTitle,
            this.lblSystemTablesTitle,
            this.lblUnknownTablesTitle,
            this.lblUsersTitle,
            this.lblUnknownUsersTitle,
            this.lblDescriptionTitle,
            this.lblSpidsTitle,
            this.emptySpaceItem1,
            this.layoutControlItem3,
            this.emptySpaceItem5});
            this.lcgFilter.Location = new System.Drawing.Point(690, 214);
            this.lcgFilter.Name = "lcgFilter";
            this.lcgFilter.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
            this.lcgFilter.Size = new System.Drawing.Size(136, 324);
            this.lcgFilter.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgFilter.TextVisible = false;
            // 
            // lblTimeFilterTitle
            // 
            this.lblTimeFilterTitle.Control = this.lblTimeRange;
            this.lblTimeFilterTitle.Location = new System.Drawing.Point(20, 37);
            this.lblTimeFilterTitle.Name = "lblTimeFilterTitle";
            this.lblTimeFilterTitle.Size = new System.Drawing.Size(116, 17);
            this.lblTimeFilterTitle.Text = "Time range:";
            this.lblTimeFilterTitle.TextSize = new System.Drawing.Size(103, 13);
            // 
            // lblTransactionDurationTitle
            // 
            this.lblTransactionDurationTitle.Control = this.lblTransactionDuration;
            this.lblTransactionDurationTitle.Location = new System.Drawing.Point(20, 54);
            this.lblTransactionDurationTitle.Name = "lblTransactionDurationTitle";
            this.lblTransactionDurationTitle.Size = new System.Drawing.Size(116, 17);
            this.lblTransactionDurationTitle.Text = "Transaction duration:";
            this.lblTransactionDurationTitle.TextSize = new System.Drawing.Size(103, 13);
            // 
            // lblTransactionStatesTitle
            // 
            this.lblTransactionStatesTitle.Control = this.lblTransactionStates;
            this.lblTransactionStatesTitle.Location = new System.Drawing.Point(20, 71);
            this.lblTransactionStatesTitle.Name = "lblTransactionStatesTitle";
            this.lblTransactionStatesTitle.Size = new System.Drawing.Size(116, 17);
            this.lblTransactionStatesTitle.Text = "Transaction states:";
            this.lblTransactionStatesTitle.TextSize = new System.Drawing.Size(103, 13);
            // 
            // lblDmlOperationsTitle
            // 
            this.lblDmlOperationsTitle.Control = this.lblDmlOperations;
            this.lblDmlOperationsTitle.Location = new System.Drawing.Point(20, 88);
            this.lblDmlOperationsTitle.Name = "lblDmlOperationsTitle";
            this.lblDmlOperationsTitle.Size = new System.Drawing.Size(116, 17);
            this.lblDmlOperationsTitle.Text = "DML operations:";
            this.lblDmlOperationsTitle.TextSize = new System.Drawing.Size(103, 13);
            // 
            // lblDdlOperationsTitle
            // 
            this.lblDdlOperationsTitle.Control = this.lblDdlOperations;
            this.lblDdlOperationsTitle.Location = new System.Drawing.Point(20, 105);
            this.lblDdlOperationsTitle.Name = "lblDdlOperationsTitle";
            this.lblDdlOperationsTitle.Size = new System.Drawing.Size(116, 17);
            this.lblDdlOperationsTitle.Text = "DDL operations:";
            this.lblDdlOperationsTitle.TextSize = new System.Drawing.Size(103, 13);
            // 
            // lblUserTablesTitle
            // 
            this.lblUserTablesTitle.Control = this.lblUserTables;
            this.lblUserTablesTitle.Location = new System.Drawing.Point(20, 122);
            this.lblUserTablesTitle.Name = "lblUserTablesTitle";
            this.lblUserTablesTitle.Size = new System.Drawing.Size(116, 17);
            this.lblUserTablesTitle.Text = "User tables:";
            this.lblUserTablesTitle.TextSize = new System.Drawing.Size(103, 13);
            // 
            // lblSystemTablesTitle
            // 
            this.lblSystemTablesTitle.Control = this.lblSystemTables;
            this.lblSystemTablesTitle.Location = new System.Drawing.Point(20, 139);
            this.lblSystemTablesTitle.Name = "lblSystemTablesTitle";
            this.lblSystemTablesTitle.Size = new System.Drawing.Size(116, 17);
            this.lblSystemTablesTitle.Text = "System tables:";
            this.lblSystemTablesTitle.TextSize = new System.Drawing.Size(103, 13);
            // 
            // lblUnknownTablesTitle
            // 
            this.lblUnknownTablesTitle.Control = this.lblUnknownTables;
            this.lblUnknownTablesTitle.Location = new System.Drawing.Point(20, 156);
            this.lblUnknownTablesTitle.Name = "lblUnknownTablesTitle";
            this.lblUnknownTablesTitle.Size = new System.Drawing.Size(116, 17);
            this.lblUnknownTablesTitle.Text = "Unknown tables:";
            this.lblUnknownTablesTitle.TextSize = new System.Drawing.Size(103, 13);
            // 
            // lblUsersTitle
            // 
            this.lblUsersTitle.Control = this.lblUsers;
            this.lblUsersTitle.Location = new System.Drawing.Point(20, 173);
            this.lblUsersTitle.Name = "lblUsersTitle";
            this.lblUsersTitle.Size = new System.Drawing.Size(116, 17);
            this.lblUsersTitle.Text = "Users:";
            this.lblUsersTitle.TextSize = new System.Drawing.Size(103, 13);
            // 
            // lblUnknownUsersTitle
            // 
            this.lblUnknownUsersTitle.Control = this.lblUnknownUsers;
            this.lblUnknownUsersTitle.Location = new System.Drawing.Point(20, 190);
            this.lblUnknownUsersTitle.Name = "lblUnknownUsersTitle";
            this.lblUnknownUsersTitle.Size = new System.Drawing.Size(116, 17);
            this.lblUnknownUsersTitle.Text = "Unknown users:";
            this.lblUnknownUsersTitle.TextSize = new System.Drawing.Size(103, 13);
            // 
            // lblDescriptionTitle
            // 
            this.lblDescriptionTitle.Control = this.lblDescription;
            this.lblDescriptionTitle.Location = new System.Drawing.Point(20, 207);
            this.lblDescriptionTitle.Name = "lblDescriptionTitle";
            this.lblDescriptionTitle.Size = new System.Drawing.Size(116, 17);
            this.lblDescriptionTitle.Text = "Descriptions:";
            this.lblDescriptionTitle.TextSize = new System.Drawing.Size(103, 13);
            // 
            // lblSpidsTitle
            // 
            this.lblSpidsTitle.Control = this.lblSpids;
            this.lblSpidsTitle.Location = new System.Drawing.Point(20, 224);
            this.lblSpidsTitle.Name = "lblSpidsTitle";
            this.lblSpidsTitle.Size = new System.Drawing.Size(116, 17);
            this.lblSpidsTitle.Text = "Spids:";
            this.lblSpidsTitle.TextSize = new System.Drawing.Size(103, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 37);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(20, 0);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(20, 10);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(20, 204);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.lblFilter;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(0, 37);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(38, 37);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(136, 37);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(0, 241);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(136, 83);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcgAuditingStatistic
            // 
            this.lcgAuditingStatistic.GroupBordersVisible = false;
            this.lcgAuditingStatistic.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lblDataChanges,
            this.lblInserts,
            this.lblUpdates,
            this.lblDeletes,
            this.lblSchemaChanges,
            this.lblTotalDdlTitle,
            this.lblTransactions,
            this.lblCommitedTitle,
            this.lblRunningTitle,
            this.lblAbortedTitle,
            this.emptySpaceItem3,
            this.layoutControlItem4,
            this.lblTotalDmlTitle,
            this.emptySpaceItem7});
            this.lcgAuditingStatistic.Location = new System.Drawing.Point(556, 214);
            this.lcgAuditingStatistic.Name = "lcgAuditingStatistic";
            this.lcgAuditingStatistic.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
            this.lcgAuditingStatistic.Size = new System.Drawing.Size(134, 324);
            this.lcgAuditingStatistic.TextVisible = false;
            // 
            // lblDataChanges
            // 
            this.lblDataChanges.AllowHotTrack = false;
            this.lblDataChanges.Location = new System.Drawing.Point(20, 37);
            this.lblDataChanges.Name = "lblDataChanges";
            this.lblDataChanges.Size = new System.Drawing.Size(114, 17);
            this.lblDataChanges.Text = "Data changes (DML)";
            this.lblDataChanges.TextSize = new System.Drawing.Size(110, 13);
            // 
            // lblInserts
            // 
            this.lblInserts.Control = this.lblTotalInserts;
            this.lblInserts.Location = new System.Drawing.Point(20, 54);
            this.lblInserts.Name = "lblInserts";
            this.lblInserts.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
            this.lblInserts.Size = new System.Drawing.Size(114, 17);
            this.lblInserts.Text = "Inserts:";
            this.lblInserts.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lblInserts.TextSize = new System.Drawing.Size(50, 13);
            this.lblInserts.TextToControlDistance = 5;
            // 
            // lblUpdates
            // 
            this.lblUpdates.Control = this.lblTotalUpdates;
            this.lblUpdates.Location = new System.Drawing.Point(20, 71);
            this.lblUpdates.Name = "lblUpdates";
            this.lblUpdates.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
            this.lblUpdates.Size = new System.Drawing.Size(114, 17);
            this.lblUpdates.Text = "Updates:";
            this.lblUpdates.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lblUpdates.TextSize = new System.Drawing.Size(50, 13);
            this.lblUpdates.TextToControlDistance = 5;
            // 
            // lblDeletes
            // 
            this.lblDeletes.Control = this.lblTotalDeletes;
            this.lblDeletes.Location = new System.Drawing.Point(20, 88);
            this.lblDeletes.Name = "lblDeletes";
            this.lblDeletes.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
            this.lblDeletes.Size = new System.Drawing.Size(114, 17);
            this.lblDeletes.Text = "Deletes:";
            this.lblDeletes.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lblDeletes.TextSize = new System.Drawing.Size(50, 13);
            this.lblDeletes.TextToControlDistance = 5;
            // 
            // lblSchemaChanges
            // 
            this.lblSchemaChanges.AllowHotTrack = false;
            this.lblSchemaChanges.Location = new System.Drawing.Point(20, 122);
            this.lblSchemaChanges.Name = "lblSchemaChanges";
            this.lblSchemaChanges.Size = new System.Drawing.Size(114, 17);
            this.lblSchemaChanges.Text = "Schema changes (DDL)";
            this.lblSchemaChanges.TextSize = new System.Drawing.Size(110, 13);
            // 
            // lblTotalDdlTitle
            // 
            this.lblTotalDdlTitle.Control = this.lblTotalDdl;
            this.lblTotalDdlTitle.Location = new System.Drawing.Point(20, 139);
            this.lblTotalDdlTitle.Name = "lblTotalDdlTitle";
            this.lblTotalDdlTitle.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
            this.lblTotalDdlTitle.Size = new System.Drawing.Size(114, 17);
            this.lblTotalDdlTitle.Text = "Total:";
            this.lblTotalDdlTitle.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lblTotalDdlTitle.TextSize = new System.Drawing.Size(50, 13);
            this.lblTotalDdlTitle.TextToControlDistance = 5;
            // 
            // lblTransactions
            // 
            this.lblTransactions.AllowHotTrack = false;
            this.lblTransactions.Location = new System.Drawing.Point(20, 156);
            this.lblTransactions.Name = "lblTransactions";
            this.lblTransactions.Size = new System.Drawing.Size(114, 17);
            this.lblTransactions.Text = "Transactions";
            this.lblTransactions.TextSize = new System.Drawing.Size(110, 13);
            // 
            // lblCommitedTitle
            // 
            this.lblCommitedTitle.Control = this.lblTotalCommited;
            this.lblCommitedTitle.Location = new System.Drawing.Point(20, 173);
            this.lblCommitedTitle.Name = "lblCommitedTitle";
            this.lblCommitedTitle.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
            this.lblCommitedTitle.Size = new System.Drawing.Size(114, 17);
            this.lblCommitedTitle.Text = "Commited:";
            this.lblCommitedTitle.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lblCommitedTitle.TextSize = new System.Drawing.Size(50, 13);
            this.lblCommitedTitle.TextToControlDistance = 5;
            // 
            // lblRunningTitle
            // 
            this.lblRunningTitle.Control = this.lblTotalRunning;
            this.lblRunningTitle.Location = new System.Drawing.Point(20, 190);
            this.lblRunningTitle.Name = "lblRunningTitle";
            this.lblRunningTitle.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
            this.lblRunningTitle.Size = new System.Drawing.Size(114, 17);
            this.lblRunningTitle.Text = "Running:";
            this.lblRunningTitle.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lblRunningTitle.TextSize = new System.Drawing.Size(50, 13);
            this.lblRunningTitle.TextToControlDistance = 5;
            // 
            // lblAbortedTitle
            // 
            this.lblAbortedTitle.Control = this.lblTotalAborted;
            this.lblAbortedTitle.Location = new System.Drawing.Point(20, 207);
            this.lblAbortedTitle.Name = "lblAbortedTitle";
            this.lblAbortedTitle.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
            this.lblAbortedTitle.Size = new System.Drawing.Size(114, 17);
            this.lblAbortedTitle.Text = "Aborted:";
            this.lblAbortedTitle.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lblAbortedTitle.TextSize = new System.Drawing.Size(50, 13);
            this.lblAbortedTitle.TextToControlDistance = 5;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 37);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(20, 0);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(20, 10);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(20, 187);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.lblAuditingStatistics;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(0, 37);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(118, 37);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(134, 37);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // lblTotalDmlTitle
            // 
            this.lblTotalDmlTitle.Control = this.lblTotalDml;
            this.lblTotalDmlTitle.Location = new System.Drawing.Point(20, 105);
            this.lblTotalDmlTitle.Name = "lblTotalDmlTitle";
            this.lblTotalDmlTitle.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
            this.lblTotalDmlTitle.Size = new System.Drawing.Size(114, 17);
            this.lblTotalDmlTitle.Text = "Total:";
            this.lblTotalDmlTitle.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lblTotalDmlTitle.TextSize = new System.Drawing.Size(50, 13);
            this.lblTotalDmlTitle.TextToControlDistance = 5;
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(0, 224);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(134, 100);
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcgDataSources
            // 
            this.lcgDataSources.GroupBordersVisible = false;
            this.lcgDataSources.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem5,
            this.lcgDataSources1});
            this.lcgDataSources.Location = new System.Drawing.Point(60, 214);
            this.lcgDataSources.Name = "lcgDataSources";
            this.lcgDataSources.Size = new System.Drawing.Size(496, 172);
            this.lcgDataSources.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.lblDataSources;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(0, 37);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(95, 37);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(496, 37);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // lcgDataSources1
            // 
            this.lcgDataSources1.GroupBordersVisible = false;
            this.lcgDataSources1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lblServerTitle,
            this.lblDatabaseTitle,
            this.lblDatasourcesTitle,
            this.emptySpaceItem6});
            this.lcgDataSources1.Location = new System.Drawing.Point(0, 37);
            this.lcgDataSources1.Name = "lcgDataSources1";
            this.lcgDataSources1.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
            this.lcgDataSources1.Size = new System.Drawing.Size(496, 135);
            this.lcgDataSources1.TextVisible = false;
            // 
            // lblServerTitle
            // 
            this.lblServerTitle.Control = this.lblServer;
            this.lblServerTitle.Image = global::SelsaRen.Log.Gui.Properties.Resources.Server_small;
            this.lblServerTitle.Location = new System.Drawing.Point(20, 0);
            this.lblServerTitle.MaxSize = new System.Drawing.Size(0, 20);
            this.lblServerTitle.MinSize = new System.Drawing.Size(103, 20);
            this.lblServerTitle.Name = "lblServerTitle";
            this.lblServerTitle.Size = new System.Drawing.Size(476, 20);
            this.lblServerTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblServerTitle.Text = "Server:";
            this.lblServerTitle.TextSize = new System.Drawing.Size(85, 16);
            // 
            // lblDatabaseTitle
            // 
            this.lblDatabaseTitle.Control = this.lblDatabase;
            this.lblDatabaseTitle.Image = global::SelsaRen.Log.Gui.Properties.Resources.Database_small;
            this.lblDatabaseTitle.Location = new System.Drawing.Point(20, 20);
            this.lblDatabaseTitle.MaxSize = new System.Drawing.Size(0, 20);
            this.lblDatabaseTitle.MinSize = new System.Drawing.Size(103, 20);
            this.lblDatabaseTitle.Name = "lblDatabaseTitle";
            this.lblDatabaseTitle.Size = new System.Drawing.Size(476, 20);
            this.lblDatabaseTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblDatabaseTitle.Text = "Database:";
            this.lblDatabaseTitle.TextSize = new System.Drawing.Size(85, 16);
            // 
            // lblDatasourcesTitle
            // 
            this.lblDatasourcesTitle.AppearanceItemCaption.Options.UseTextOptions = true;
            this.lblDatasourcesTitle.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblDatasourcesTitle.Control = this.lbDatasources;
            this.lblDatasourcesTitle.Image = global::SelsaRen.Log.Gui.Properties.Resources.Log_File_small;
            this.lblDatasourcesTitle.ImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.lblDatasourcesTitle.Location = new System.Drawing.Point(20, 40);
            this.lblDatasourcesTitle.MaxSize = new System.Drawing.Size(0, 95);
            this.lblDatasourcesTitle.MinSize = new System.Drawing.Size(103, 95);
            this.lblDatasourcesTitle.Name = "lblDatasourcesTitle";
            this.lblDatasourcesTitle.Size = new System.Drawing.Size(476, 95);
            this.lblDatasourcesTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblDatasourcesTitle.Text = "Datasources:";
            this.lblDatasourcesTitle.TextSize = new System.Drawing.Size(85, 29);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem6.MaxSize = new System.Drawing.Size(20, 0);
            this.emptySpaceItem6.MinSize = new System.Drawing.Size(20, 24);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(20, 135);
            this.emptySpaceItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcgCommandLine
            // 
            this.lcgCommandLine.GroupBordersVisible = false;
            this.lcgCommandLine.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.emptySpaceItem10});
            this.lcgCommandLine.Location = new System.Drawing.Point(60, 386);
            this.lcgCommandLine.Name = "lcgCommandLine";
            this.lcgCommandLine.Size = new System.Drawing.Size(496, 152);
            this.lcgCommandLine.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.lblCommandLine;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(0, 37);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(89, 37);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(496, 37);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.txtCommandLine;
            this.layoutControlItem7.Location = new System.Drawing.Point(20, 37);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(476, 115);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // emptySpaceItem10
            // 
            this.emptySpaceItem10.AllowHotTrack = false;
            this.emptySpaceItem10.Location = new System.Drawing.Point(0, 37);
            this.emptySpaceItem10.MaxSize = new System.Drawing.Size(20, 0);
            this.emptySpaceItem10.MinSize = new System.Drawing.Size(20, 10);
            this.emptySpaceItem10.Name = "emptySpaceItem10";
            this.emptySpaceItem10.Size = new System.Drawing.Size(20, 115);
            this.emptySpaceItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(50, 84);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(10, 0);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 24);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(10, 454);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutTrial
            // 
            this.layoutTrial.Control = this.lblTrial;
            this.layoutTrial.Location = new System.Drawing.Point(50, 0);
            this.layoutTrial.MaxSize = new System.Drawing.Size(0, 38);
            this.layoutTrial.MinSize = new System.Drawing.Size(422, 38);
            this.layoutTrial.Name = "layoutTrial";
            this.layoutTrial.Size = new System.Drawing.Size(776, 38);
            this.layoutTrial.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutTrial.TextSize = new System.Drawing.Size(0, 0);
            this.layoutTrial.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.lblHeader;
            this.layoutControlItem2.Location = new System.Drawing.Point(50, 38);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(0, 46);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(87, 46);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(776, 46);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // lcgResult
            // 
            this.lcgResult.GroupBordersVisible = false;
            this.lcgResult.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lblResult,
            this.lcgOpenFileFolder});
            this.lcgResult.Location = new System.Drawing.Point(60, 84);
            this.lcgResult.Name = "lcgResult";
            this.lcgResult.Padding = new DevExpress.XtraLayout.Utils.Padding(9, 9, 9, 9);
            this.lcgResult.Size = new System.Drawing.Size(766, 60);
            this.lcgResult.TextVisible = false;
            this.lcgResult.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lblResult
            // 
            this.lblResult.AllowHotTrack = false;
            this.lblResult.Image = global::SelsaRen.Log.Gui.Properties.Resources.CheckOut_small;
            this.lblResult.Location = new System.Drawing.Point(0, 0);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(766, 20);
            this.lblResult.Text = "Export finished successfully";
            this.lblResult.TextSize = new System.Drawing.Size(153, 16);
            // 
            // lcgOpenFileFolder
            // 
            this.lcgOpenFileFolder.GroupBordersVisible = false;
            this.lcgOpenFileFolder.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lblFileTitle,
            this.lblFolderTitle});
            this.lcgOpenFileFolder.Location = new System.Drawing.Point(0, 20);
            this.lcgOpenFileFolder.Name = "lcgOpenFileFolder";
            this.lcgOpenFileFolder.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
            this.lcgOpenFileFolder.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgOpenFileFolder.Size = new System.Drawing.Size(766, 40);
            this.lcgOpenFileFolder.TextVisible = false;
            // 
            // lblFileTitle
            // 
            this.lblFileTitle.Control = this.llblFile;
            this.lblFileTitle.Image = global::SelsaRen.Log.Gui.Properties.Resources.Empty_small;
            this.lblFileTitle.Location = new System.Drawing.Point(0, 0);
            this.lblFileTitle.MaxSize = new System.Drawing.Size(0, 20);
            this.lblFileTitle.MinSize = new System.Drawing.Size(106, 20);
            this.lblFileTitle.Name = "lblFileTitle";
            this.lblFileTitle.Size = new System.Drawing.Size(766, 20);
            this.lblFileTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblFileTitle.Text = "Open file:";
            this.lblFileTitle.TextSize = new System.Drawing.Size(82, 16);
            // 
            // lblFolderTitle
            // 
            this.lblFolderTitle.Control = this.llblFolder;
            this.lblFolderTitle.Image = global::SelsaRen.Log.Gui.Properties.Resources.Empty_small;
            this.lblFolderTitle.Location = new System.Drawing.Point(0, 20);
            this.lblFolderTitle.MaxSize = new System.Drawing.Size(0, 20);
            this.lblFolderTitle.MinSize = new System.Drawing.Size(106, 20);
            this.lblFolderTitle.Name = "lblFolderTitle";
            this.lblFolderTitle.Size = new System.Drawing.Size(766, 20);
            this.lblFolderTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblFolderTitle.Text = "Open folder:";
            this.lblFolderTitle.TextSize = new System.Drawing.Size(82, 16);
            // 
            // emptySpaceItem8
            // 
            this.emptySpaceItem8.AllowHotTrack = false;
            this.emptySpaceItem8.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem8.Name = "emptySpaceItem8";
            this.emptySpaceItem8.Size = new System.Drawing.Size(50, 538);
            this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem9
            // 
            this.emptySpaceItem9.AllowHotTrack = false;
            this.emptySpaceItem9.Location = new System.Drawing.Point(826, 0);
            this.emptySpaceItem9.Name = "emptySpaceItem9";
            this.emptySpaceItem9.Size = new System.Drawing.Size(54, 538);
            this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem11
            // 
            this.emptySpaceItem11.AllowHotTrack = false;
            this.emptySpaceItem11.Location = new System.Drawing.Point(0, 538);
            this.emptySpaceItem11.MaxSize = new System.Drawing.Size(880, 17);
            this.emptySpaceItem11.MinSize = new System.Drawing.Size(880, 17);
            this.emptySpaceItem11.Name = "emptySpaceItem11";
            this.emptySpaceItem11.Size = new System.Drawing.Size(880, 17);
            this.emptySpaceItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 122);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(1125, 10);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // processToFileViewModelBindingSource
            // 
            this.processToFileViewModelBindingSource.DataSource = typeof(SelsaRen.Log.Gui.Classes.ViewModel.ProcessToFileViewModel);
            // 
            // ProcessToFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl);
            this.Name = "ProcessToFile";
            this.Size = new System.Drawing.Size(900, 575);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtCommandLine.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTimeFilterTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTransactionDurationTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTransactionStatesTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDmlOperationsTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDdlOperationsTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUserTablesTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSystemTablesTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUnknownTablesTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUsersTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUnknownUsersTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDescriptionTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSpidsTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAuditingStatistic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDataChanges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblInserts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUpdates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDeletes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSchemaChanges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTotalDdlTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTransactions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCommitedTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblRunningTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAbortedTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTotalDmlTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDataSources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDataSources1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblServerTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDatabaseTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDatasourcesTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgCommandLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTrial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgOpenFileFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFileTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFolderTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.processToFileViewModelBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraEditors.HyperlinkLabelControl llblFolder;
        private DevExpress.XtraEditors.HyperlinkLabelControl llblFile;
        private SelsaRen.Common.UI.Controls.GroupTitle lblTrial;
        private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        private DevExpress.XtraLayout.LayoutControlItem layoutTrial;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private SelsaRen.Common.UI.Controls.GroupTitle lblHeader;
        private DevExpress.XtraLayout.SimpleLabelItem lblResult;
        private DevExpress.XtraLayout.LayoutControlItem lblFileTitle;
        private DevExpress.XtraLayout.LayoutControlItem lblFolderTitle;
        private DevExpress.XtraLayout.LayoutControlGroup lcgOpenFileFolder;
        private DevExpress.XtraLayout.LayoutControlGroup lcgResult;
        private SelsaRen.Common.UI.Controls.InlineProgress progress;
        private DevExpress.XtraLayout.LayoutControlItem layoutProgress;
        private SelsaRen.Common.UI.Controls.GroupTitle lblFilter;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.LabelControl lblUserTables;
        private DevExpress.XtraEditors.LabelControl lblDdlOperations;
        private DevExpress.XtraEditors.LabelControl lblDmlOperations;
        private DevExpress.XtraEditors.LabelControl lblTransactionStates;
        private DevExpress.XtraEditors.LabelControl lblTransactionDuration;
        private DevExpress.XtraEditors.LabelControl lblTimeRange;
        private DevExpress.XtraLayout.LayoutControlItem lblTimeFilterTitle;
        private DevExpress.XtraLayout.LayoutControlItem lblTransactionDurationTitle;
        private DevExpress.XtraLayout.LayoutControlItem lblTransactionStatesTitle;
        private DevExpress.XtraLayout.LayoutControlItem lblDmlOperationsTitle;
        private DevExpress.XtraLayout.LayoutControlItem lblDdlOperationsTitle;
        private DevExpress.XtraLayout.LayoutControlItem lblUserTablesTitle;
        private DevExpress.XtraEditors.LabelControl lblSpids;
        private DevExpress.XtraEditors.LabelControl lblDescription;
        private DevExpress.XtraEditors.LabelControl lblUnknownUsers;
        private DevExpress.XtraEditors.LabelControl lblUsers;
        private DevExpress.XtraEditors.LabelControl lblUnknownTables;
        private DevExpress.XtraEditors.LabelControl lblSystemTables;
        private DevExpress.XtraLayout.LayoutControlItem lblSystemTablesTitle;
        private DevExpress.XtraLayout.LayoutControlItem lblUnknownTablesTitle;
        private DevExpress.XtraLayout.LayoutControlItem lblUsersTitle;
        private DevExpress.XtraLayout.LayoutControlItem lblUnknownUsersTitle;
        private DevExpress.XtraLayout.LayoutControlItem lblDescriptionTitle;
        private DevExpress.XtraLayout.LayoutControlItem lblSpidsTitle;
        private DevExpress.XtraLayout.LayoutControlGroup lcgFilter;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private SelsaRen.Common.UI.Controls.GroupTitle lblAuditingStatistics;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.LabelControl lblTotalAborted;
        private DevExpress.XtraEditors.LabelControl lblTotalRunning;
        private DevExpress.XtraEditors.LabelControl lblTotalCommited;
        private DevExpress.XtraEditors.LabelControl lblTotalDdl;
        private DevExpress.XtraEditors.LabelControl lblTotalDml;
        private DevExpress.XtraEditors.LabelControl lblTotalDeletes;
        private DevExpress.XtraEditors.LabelControl lblTotalUpdates;
        private DevExpress.XtraEditors.LabelControl lblTotalInserts;
        private DevExpress.XtraLayout.SimpleLabelItem lblDataChanges;
        private DevExpress.XtraLayout.SimpleLabelItem lblSchemaChanges;
        private DevExpress.XtraLayout.SimpleLabelItem lblTransactions;
        private DevExpress.XtraLayout.LayoutControlItem lblInserts;
        private DevExpress.XtraLayout.LayoutControlItem lblUpdates;
        private DevExpress.XtraLayout.LayoutControlItem lblDeletes;
        private DevExpress.XtraLayout.LayoutControlItem lblTotalDmlTitle;
        private DevExpress.XtraLayout.LayoutControlItem lblTotalDdlTitle;
        private DevExpress.XtraLayout.LayoutControlItem lblCommitedTitle;
        private DevExpress.XtraLayout.LayoutControlItem lblRunningTitle;
        private DevExpress.XtraLayout.LayoutControlItem lblAbortedTitle;
        private DevExpress.XtraLayout.LayoutControlGroup lcgAuditingStatistic;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraEditors.LabelControl lblDatabase;
        private DevExpress.XtraEditors.LabelControl lblServer;
        private SelsaRen.Common.UI.Controls.GroupTitle lblDataSources;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem lblServerTitle;
        private DevExpress.XtraLayout.LayoutControlItem lblDatabaseTitle;
        private DevExpress.XtraEditors.LabelControl lbDatasources;
        private DevExpress.XtraLayout.LayoutControlItem lblDatasourcesTitle;
        private DevExpress.XtraLayout.LayoutControlGroup lcgDataSources;
        private DevExpress.XtraLayout.LayoutControlGroup lcgDataSources1;
        private DevExpress.XtraEditors.MemoEdit txtCommandLine;
        private SelsaRen.Common.UI.Controls.GroupTitle lblCommandLine;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlGroup lcgCommandLine;
        private System.Windows.Forms.BindingSource processToFileViewModelBindingSource;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;
    }
}
