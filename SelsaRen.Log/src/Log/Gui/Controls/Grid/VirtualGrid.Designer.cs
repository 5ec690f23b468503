namespace SelsaRen.Log.Gui.Controls.Grid
{
    partial class VirtualGrid
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.VScrollBar vsbVirtualScroller;
        private DevExpress.XtraGrid.GridControl gcMain;
        private DevExpress.XtraGrid.Views.Grid.GridView gvMain;
        private DevExpress.XtraGrid.Columns.GridColumn gcOpeartion;
        private DevExpress.XtraGrid.Columns.GridColumn gcAffectedObjectSchema;
        private DevExpress.XtraGrid.Columns.GridColumn gcAffectedObjectName;
        private DevExpress.XtraGrid.Columns.GridColumn gcState;
        private DevExpress.XtraGrid.Columns.GridColumn gcUser;
        private DevExpress.XtraGrid.Columns.GridColumn gcBeginTime;
        private DevExpress.XtraGrid.Columns.GridColumn gcEndTime;
        private DevExpress.XtraGrid.Columns.GridColumn gcDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcTransactionId;
        private DevExpress.XtraGrid.Columns.GridColumn gcTransactionDuration;
        private DevExpress.XtraGrid.Columns.GridColumn gcLsn;
        private DevExpress.XtraGrid.Columns.GridColumn gcSpid;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserIdOrSid;
        private DevExpress.XtraGrid.Columns.GridColumn gcPageId;
        private DevExpress.XtraGrid.Columns.GridColumn gcSlotId;
        private DevExpress.XtraGrid.Columns.GridColumn gcPreviousLsn;
        private DevExpress.XtraGrid.Columns.GridColumn gcParentObjectName;
        private DevExpress.XtraGrid.Columns.GridColumn gcParentObjectSchema;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riteOperation;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riceCheck;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.vsbVirtualScroller = new DevExpress.XtraEditors.VScrollBar();
            this.gcMain = new DevExpress.XtraGrid.GridControl();
            this.gvMain = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcOpeartion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riteOperation = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcAffectedObjectSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAffectedObjectName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBeginTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEndTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTransactionId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTransactionDuration = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLsn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSpid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserIdOrSid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPageId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSlotId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPreviousLsn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcParentObjectName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcParentObjectSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riceCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riteOperation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riceCheck)).BeginInit();
            this.SuspendLayout();
            // 
            // vsbVirtualScroller
            // 
            this.vsbVirtualScroller.Dock = System.Windows.Forms.DockStyle.Right;
            this.vsbVirtualScroller.Location = new System.Drawing.Point(709, 0);
            this.vsbVirtualScroller.Maximum = 10000000;
            this.vsbVirtualScroller.Name = "vsbVirtualScroller";
            this.vsbVirtualScroller.Size = new System.Drawing.Size(17, 469);
            this.vsbVirtualScroller.TabIndex = 0;
            this.vsbVirtualScroller.ValueChanged += new System.EventHandler(this.vsbVirtualScroller_ValueChanged);
            // 
            // gcMain
            // 
            this.gcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcMain.Location = new System.Drawing.Point(0, 0);
            this.gcMain.MainView = this.gvMain;
            this.gcMain.Name = "gcMain";
            this.gcMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riteOperation,
            this.riceCheck});
            this.gcMain.Size = new System.Drawing.Size(709, 469);
            this.gcMain.TabIndex = 1;
            this.gcMain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMain});
            this.gcMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gcMain_KeyDown);
            // 
            // gvMain
            // 
            this.gvMain.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcOpeartion,
            this.gcAffectedObjectSchema,
            this.gcAffectedObjectName,
            this.gcState,
            this.gcUser,
            this.gcBeginTime,
            this.gcEndTime,
            this.gcDescription,
            this.gcTransactionId,
            this.gcTransactionDuration,
            this.gcLsn,
            this.gcSpid,
            this.gcUserIdOrSid,
            this.gcPageId,
            this.gcSlotId,
            this.gcPreviousLsn,
            this.gcParentObjectName,
            this.gcParentObjectSchema});
            this.gvMain.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            this.gvMain.GridControl = this.gcMain;
            this.gvMain.Name = "gvMain";
            this.gvMain.OptionsBehavior.AutoPopulateColumns = false;
            this.gvMain.OptionsBehavior.Editable = false;
            this.gvMain.OptionsBehavior.FocusLeaveOnTab = true;
            this.gvMain.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.False;
            this.gvMain.OptionsClipboard.AllowCsvFormat = DevExpress.Utils.DefaultBoolean.False;
            this.gvMain.OptionsClipboard.AllowExcelFormat = DevExpress.Utils.DefaultBoolean.False;
            this.gvMain.OptionsClipboard.AllowHtmlFormat = DevExpress.Utils.DefaultBoolean.False;
            this.gvMain.OptionsClipboard.AllowRtfFormat = DevExpress.Utils.DefaultBoolean.False;
            this.gvMain.OptionsClipboard.AllowTxtFormat = DevExpress.Utils.DefaultBoolean.False;
            this.gvMain.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.gvMain.OptionsClipboard.ShowProgress = DevExpress.Export.ProgressMode.Never;
            this.gvMain.OptionsCustomization.AllowColumnMoving = false;
            this.gvMain.OptionsCustomization.AllowFilter = false;
            this.gvMain.OptionsCustomization.AllowGroup = false;
            this.gvMain.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvMain.OptionsCustomization.AllowSort = false;
            this.gvMain.OptionsDetail.AllowZoomDetail = false;
            this.gvMain.OptionsDetail.ShowDetailTabs = false;
            this.gvMain.OptionsFilter.AllowFilterEditor = false;
            this.gvMain.OptionsFind.AllowFindPanel = false;
            this.gvMain.OptionsMenu.EnableColumnMenu = false;
            this.gvMain.OptionsMenu.EnableFooterMenu = false;
            this.gvMain.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvMain.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gvMain.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gvMain.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gvMain.OptionsMenu.ShowSplitItem = false;
            this.gvMain.OptionsNavigation.UseTabKey = false;
            this.gvMain.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            this.gvMain.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvMain.OptionsSelection.MultiSelect = true;
            this.gvMain.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gvMain.OptionsSelection.ResetSelectionClickOutsideCheckboxSelector = true;
            this.gvMain.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.False;
            this.gvMain.OptionsSelection.UseIndicatorForSelection = false;
            this.gvMain.OptionsView.ColumnAutoWidth = false;
            this.gvMain.OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.False;
            this.gvMain.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.gvMain.OptionsView.RowAutoHeight = true;
            this.gvMain.OptionsView.ShowDetailButtons = false;
            this.gvMain.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvMain.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gvMain.OptionsView.ShowGroupPanel = false;
            this.gvMain.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvMain.OptionsView.ShowIndicator = false;
            this.gvMain.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.gvMain_CustomDrawColumnHeader);
            this.gvMain.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gvMain_CustomDrawCell);
            this.gvMain.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gvMain_PopupMenuShowing);
            this.gvMain.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvMain_SelectionChanged);
            this.gvMain.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvMain_FocusedRowChanged);
            this.gvMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gvMain_MouseUp);
            this.gvMain.Click += new System.EventHandler(this.gvMain_Click);
            // 
            // gcOpeartion
            // 
            this.gcOpeartion.Caption = "Operation";
            this.gcOpeartion.ColumnEdit = this.riteOperation;
            this.gcOpeartion.FieldName = "Operation";
            this.gcOpeartion.Name = "gcOpeartion";
            this.gcOpeartion.Visible = true;
            this.gcOpeartion.VisibleIndex = 1;
            // 
            // riteOperation
            // 
            this.riteOperation.ContextImage = global::SelsaRen.Log.Gui.Properties.Resources.Row_Insert;
            this.riteOperation.Name = "riteOperation";
            // 
            // gcAffectedObjectSchema
            // 
            this.gcAffectedObjectSchema.Caption = "Schema";
            this.gcAffectedObjectSchema.FieldName = "AffectedObjectSchema";
            this.gcAffectedObjectSchema.Name = "gcAffectedObjectSchema";
            this.gcAffectedObjectSchema.Visible = true;
            this.gcAffectedObjectSchema.VisibleIndex = 2;
            // 
            // gcAffectedObjectName
            // 
            this.gcAffectedObjectName.Caption = "Object";
            this.gcAffectedObjectName.FieldName = "AffectedObjectName";
            this.gcAffectedObjectName.Name = "gcAffectedObjectName";
            this.gcAffectedObjectName.Visible = true;
            this.gcAffectedObjectName.VisibleIndex = 3;
            // 
            // gcState
            // 
            this.gcState.Caption = "State";
            this.gcState.FieldName = "State";
            this.gcState.Name = "gcState";
            this.gcState.Visible = true;
            this.gcState.VisibleIndex = 4;
            // 
            // gcUser
            // 
            this.gcUser.Caption = "User";
            this.gcUser.FieldName = "User";
            this.gcUser.Name = "gcUser";
            this.gcUser.Visible = true;
            this.gcUser.VisibleIndex = 5;
            // 
            // gcBeginTime
            // 
            this.gcBeginTime.Caption = "Begin time";
            this.gcBeginTime.FieldName = "BeginTime";
            this.gcBeginTime.Name = "gcBeginTime";
            this.gcBeginTime.Visible = true;
            this.gcBeginTime.VisibleIndex = 6;
            // 
            // gcEndTime
            // 
            this.gcEndTime.Caption = "End time";
            this.gcEndTime.FieldName = "EndTime";
            this.gcEndTime.Name = "gcEndTime";
            this.gcEndTime.Visible = true;
            this.gcEndTime.VisibleIndex = 7;
            // 
            // gcDescription
            // 
            this.gcDescription.Caption = "Transaction name";
            this.gcDescription.FieldName = "Description";
            this.gcDescription.Name = "gcDescription";
            this.gcDescription.Visible = true;
            this.gcDescription.VisibleIndex = 8;
            // 
            // gcTransactionId
            // 
            this.gcTransactionId.Caption = "Transaction ID";
            this.gcTransactionId.FieldName = "TransactionId";
            this.gcTransactionId.Name = "gcTransactionId";
            this.gcTransactionId.Visible = true;
            this.gcTransactionId.VisibleIndex = 9;
            // 
            // gcTransactionDuration
            // 
            this.gcTransactionDuration.Caption = "Transaction duration";
            this.gcTransactionDuration.FieldName = "TransactionDuration";
            this.gcTransactionDuration.Name = "gcTransactionDuration";
            this.gcTransactionDuration.Visible = true;
            this.gcTransactionDuration.VisibleIndex = 10;
            // 
            // gcLsn
            // 
            this.gcLsn.Caption = "LSN";
            this.gcLsn.FieldName = "Lsn";
            this.gcLsn.Name = "gcLsn";
            this.gcLsn.Visible = true;
            this.gcLsn.VisibleIndex = 11;
            // 
            // gcSpid
            // 
            this.gcSpid.Caption = "SPID";
            this.gcSpid.FieldName = "Spid";
            this.gcSpid.Name = "gcSpid";
            this.gcSpid.Visible = true;
            this.gcSpid.VisibleIndex = 12;
            // 
            // gcUserIdOrSid
            // 
            this.gcUserIdOrSid.Caption = "User ID";
            this.gcUserIdOrSid.FieldName = "UserIdOrSid";
            this.gcUserIdOrSid.Name = "gcUserIdOrSid";
            this.gcUserIdOrSid.Visible = true;
            this.gcUserIdOrSid.VisibleIndex = 13;
            // 
            // gcPageId
            // 
            this.gcPageId.Caption = "Page ID";
            this.gcPageId.FieldName = "PageId";
            this.gcPageId.Name = "gcPageId";
            this.gcPageId.Visible = true;
            this.gcPageId.VisibleIndex = 14;
            // 
            // gcSlotId
            // 
            this.gcSlotId.Caption = "Slot ID";
            this.gcSlotId.FieldName = "SlotId";
            this.gcSlotId.Name = "gcSlotId";
            this.gcSlotId.Visible = true;
            this.gcSlotId.VisibleIndex = 15;
            // 
            // gcPreviousLsn
            // 
            this.gcPreviousLsn.Caption = "Previous LSN";
            this.gcPreviousLsn.FieldName = "PreviousLsn";
            this.gcPreviousLsn.Name = "gcPreviousLsn";
            this.gcPreviousLsn.Visible = true;
            this.gcPreviousLsn.VisibleIndex = 16;
            // 
            // gcParentObjectName
            // 
            this.gcParentObjectName.Caption = "Parent object";
            this.gcParentObjectName.FieldName = "ParentObjectName";
            this.gcParentObjectName.Name = "gcParentObjectName";
            this.gcParentObjectName.Visible = true;
            this.gcParentObjectName.VisibleIndex = 17;
            // 
            // gcParentObjectSchema
            // 
            this.gcParentObjectSchema.Caption = "Parent schema";
            this.gcParentObjectSchema.FieldName = "ParentObjectSchema";
            this.gcParentObjectSchema.Name = "gcParentObjectSchema";
            this.gcParentObjectSchema.Visible = true;
            this.gcParentObjectSchema.VisibleIndex = 18;
            // 
            // riceCheck
            // 
            this.riceCheck.AutoHeight = false;
            this.riceCheck.Name = "riceCheck";
            // 
            // VirtualGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcMain);
            this.Controls.Add(this.vsbVirtualScroller);
            this.Name = "VirtualGrid";
            this.Size = new System.Drawing.Size(726, 469);
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riteOperation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riceCheck)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
