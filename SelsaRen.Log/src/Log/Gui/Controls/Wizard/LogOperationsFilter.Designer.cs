namespace SelsaRen.Log.Gui.Controls.Wizard
{
	partial class LogOperationsFilter
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
			this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
			this.btnGroupByOperation = new DevExpress.XtraEditors.CheckButton();
			this.btnNoGrouping = new DevExpress.XtraEditors.CheckButton();
			this.btnGroupByObject = new DevExpress.XtraEditors.CheckButton();
			this.gridDdlOperations = new DevExpress.XtraGrid.GridControl();
			this.gridViewDdlOperations = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colDdlOperation = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.colDdlOperationGroup = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDdlObjectType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.repositoryItemPictureEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			this.gridDmlOperations = new DevExpress.XtraGrid.GridControl();
			this.gridViewDmlOperations = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colDmlOperation = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.lblWarningMessage = new DevExpress.XtraLayout.SimpleLabelItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.simpleLabelItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
			this.layoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridDdlOperations)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewDdlOperations)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDmlOperations)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewDmlOperations)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblWarningMessage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl
			// 
			this.layoutControl.AllowCustomization = false;
			this.layoutControl.Controls.Add(this.btnGroupByOperation);
			this.layoutControl.Controls.Add(this.btnNoGrouping);
			this.layoutControl.Controls.Add(this.btnGroupByObject);
			this.layoutControl.Controls.Add(this.gridDdlOperations);
			this.layoutControl.Controls.Add(this.gridDmlOperations);
			this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl.Location = new System.Drawing.Point(0, 0);
			this.layoutControl.Name = "layoutControl";
			this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1120, 275, 250, 350);
			this.layoutControl.Root = this.layoutControlGroup1;
			this.layoutControl.Size = new System.Drawing.Size(584, 373);
			this.layoutControl.TabIndex = 0;
			this.layoutControl.Text = "layoutControl1";
			// 
			// btnGroupByOperation
			// 
			this.btnGroupByOperation.AutoWidthInLayoutControl = true;
			this.btnGroupByOperation.GroupIndex = 1;
			this.btnGroupByOperation.Image = global::SelsaRen.Log.Gui.Properties.Resources.GroupBy_Operations_Type_small;
			this.btnGroupByOperation.Location = new System.Drawing.Point(353, 329);
			this.btnGroupByOperation.Name = "btnGroupByOperation";
			this.btnGroupByOperation.Size = new System.Drawing.Size(74, 22);
			this.btnGroupByOperation.StyleController = this.layoutControl;
			this.btnGroupByOperation.TabIndex = 8;
			this.btnGroupByOperation.TabStop = false;
			this.btnGroupByOperation.Text = "Operation";
			this.btnGroupByOperation.CheckedChanged += new System.EventHandler(this.btnGrouping_CheckedChanged);
			// 
			// btnNoGrouping
			// 
			this.btnNoGrouping.AutoWidthInLayoutControl = true;
			this.btnNoGrouping.Checked = true;
			this.btnNoGrouping.GroupIndex = 1;
			this.btnNoGrouping.Image = global::SelsaRen.Log.Gui.Properties.Resources.No_Group_small;
			this.btnNoGrouping.Location = new System.Drawing.Point(431, 329);
			this.btnNoGrouping.Name = "btnNoGrouping";
			this.btnNoGrouping.Size = new System.Drawing.Size(51, 22);
			this.btnNoGrouping.StyleController = this.layoutControl;
			this.btnNoGrouping.TabIndex = 7;
			this.btnNoGrouping.Text = "None";
			this.btnNoGrouping.CheckedChanged += new System.EventHandler(this.btnGrouping_CheckedChanged);
			// 
			// btnGroupByObject
			// 
			this.btnGroupByObject.AutoWidthInLayoutControl = true;
			this.btnGroupByObject.GroupIndex = 1;
			this.btnGroupByObject.Image = global::SelsaRen.Log.Gui.Properties.Resources.GroupBy_Object_Type_small;
			this.btnGroupByObject.Location = new System.Drawing.Point(291, 329);
			this.btnGroupByObject.Name = "btnGroupByObject";
			this.btnGroupByObject.Size = new System.Drawing.Size(58, 22);
			this.btnGroupByObject.StyleController = this.layoutControl;
			this.btnGroupByObject.TabIndex = 6;
			this.btnGroupByObject.TabStop = false;
			this.btnGroupByObject.Text = "Object";
			this.btnGroupByObject.CheckedChanged += new System.EventHandler(this.btnGrouping_CheckedChanged);
			// 
			// gridDdlOperations
			// 
			this.gridDdlOperations.Location = new System.Drawing.Point(238, 2);
			this.gridDdlOperations.MainView = this.gridViewDdlOperations;
			this.gridDdlOperations.Name = "gridDdlOperations";
			this.gridDdlOperations.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemCheckEdit2,
			this.repositoryItemPictureEdit2,
			this.repositoryItemTextEdit2});
			this.gridDdlOperations.Size = new System.Drawing.Size(344, 323);
			this.gridDdlOperations.TabIndex = 5;
			this.gridDdlOperations.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridViewDdlOperations});
			// 
			// gridViewDdlOperations
			// 
			this.gridViewDdlOperations.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colDdlOperation,
			this.colDdlOperationGroup,
			this.colDdlObjectType});
			this.gridViewDdlOperations.GridControl = this.gridDdlOperations;
			this.gridViewDdlOperations.GroupFormat = "[#image]{1}";
			this.gridViewDdlOperations.Name = "gridViewDdlOperations";
			this.gridViewDdlOperations.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridViewDdlOperations.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewDdlOperations_CustomDrawCell);
			this.gridViewDdlOperations.StartGrouping += new System.EventHandler(this.gridViewDdlOperations_StartGrouping);
			this.gridViewDdlOperations.EndGrouping += new System.EventHandler(this.gridViewDdlOperations_EndGrouping);
			// 
			// colDdlOperation
			// 
			this.colDdlOperation.Caption = "DDL";
			this.colDdlOperation.ColumnEdit = this.repositoryItemTextEdit2;
			this.colDdlOperation.FieldName = "Name";
			this.colDdlOperation.Name = "colDdlOperation";
			this.colDdlOperation.OptionsColumn.AllowEdit = false;
			this.colDdlOperation.Visible = true;
			this.colDdlOperation.VisibleIndex = 0;
			this.colDdlOperation.Width = 78;
			// 
			// repositoryItemTextEdit2
			// 
			this.repositoryItemTextEdit2.AutoHeight = false;
			this.repositoryItemTextEdit2.ContextImage = global::SelsaRen.Log.Gui.Properties.Resources.BeforeAfter_small;
			this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
			// 
			// colDdlOperationGroup
			// 
			this.colDdlOperationGroup.Caption = "Operation group";
			this.colDdlOperationGroup.FieldName = "OperationGroup";
			this.colDdlOperationGroup.Name = "colDdlOperationGroup";
			this.colDdlOperationGroup.OptionsColumn.AllowEdit = false;
			this.colDdlOperationGroup.Width = 88;
			// 
			// colDdlObjectType
			// 
			this.colDdlObjectType.Caption = "Object type";
			this.colDdlObjectType.FieldName = "ObjType";
			this.colDdlObjectType.Name = "colDdlObjectType";
			this.colDdlObjectType.OptionsColumn.AllowEdit = false;
			// 
			// repositoryItemCheckEdit2
			// 
			this.repositoryItemCheckEdit2.AutoHeight = false;
			this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
			// 
			// repositoryItemPictureEdit2
			// 
			this.repositoryItemPictureEdit2.Name = "repositoryItemPictureEdit2";
			// 
			// gridDmlOperations
			// 
			this.gridDmlOperations.Location = new System.Drawing.Point(2, 2);
			this.gridDmlOperations.MainView = this.gridViewDmlOperations;
			this.gridDmlOperations.Name = "gridDmlOperations";
			this.gridDmlOperations.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemCheckEdit1,
			this.repositoryItemPictureEdit1,
			this.repositoryItemTextEdit1});
			this.gridDmlOperations.Size = new System.Drawing.Size(232, 323);
			this.gridDmlOperations.TabIndex = 4;
			this.gridDmlOperations.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridViewDmlOperations});
			// 
			// gridViewDmlOperations
			// 
			this.gridViewDmlOperations.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colDmlOperation});
			this.gridViewDmlOperations.GridControl = this.gridDmlOperations;
			this.gridViewDmlOperations.Name = "gridViewDmlOperations";
			this.gridViewDmlOperations.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridViewDmlOperations.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewDmlOperations_CustomDrawCell);
			// 
			// colDmlOperation
			// 
			this.colDmlOperation.Caption = "DML";
			this.colDmlOperation.ColumnEdit = this.repositoryItemTextEdit1;
			this.colDmlOperation.FieldName = "Name";
			this.colDmlOperation.Name = "colDmlOperation";
			this.colDmlOperation.OptionsColumn.AllowEdit = false;
			this.colDmlOperation.OptionsColumn.AllowFocus = false;
			this.colDmlOperation.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.colDmlOperation.Visible = true;
			this.colDmlOperation.VisibleIndex = 0;
			this.colDmlOperation.Width = 99;
			// 
			// repositoryItemTextEdit1
			// 
			this.repositoryItemTextEdit1.AutoHeight = false;
			this.repositoryItemTextEdit1.ContextImage = global::SelsaRen.Log.Gui.Properties.Resources.BeforeAfter_small;
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			// 
			// repositoryItemCheckEdit1
			// 
			this.repositoryItemCheckEdit1.AutoHeight = false;
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			// 
			// repositoryItemPictureEdit1
			// 
			this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem1,
			this.layoutControlItem2,
			this.lblWarningMessage,
			this.layoutControlItem3,
			this.layoutControlItem4,
			this.layoutControlItem5,
			this.emptySpaceItem1,
			this.emptySpaceItem2,
			this.simpleLabelItem1});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(584, 373);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.gridDmlOperations;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(236, 327);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.gridDdlOperations;
			this.layoutControlItem2.Location = new System.Drawing.Point(236, 0);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(348, 327);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// lblWarningMessage
			// 
			this.lblWarningMessage.AllowHotTrack = false;
			this.lblWarningMessage.Image = global::SelsaRen.Log.Gui.Properties.Resources.Warning_small;
			this.lblWarningMessage.ImageToTextDistance = 10;
			this.lblWarningMessage.Location = new System.Drawing.Point(0, 353);
			this.lblWarningMessage.Name = "lblWarningMessage";
			this.lblWarningMessage.Size = new System.Drawing.Size(584, 20);
			this.lblWarningMessage.Text = "Including DDL operations filter will result ignoring DML operations on system tables";
			this.lblWarningMessage.TextSize = new System.Drawing.Size(419, 16);
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.btnGroupByObject;
			this.layoutControlItem3.Location = new System.Drawing.Point(289, 327);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new System.Drawing.Size(62, 26);
			this.layoutControlItem3.Text = "Group by";
			this.layoutControlItem3.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextToControlDistance = 0;
			this.layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.btnNoGrouping;
			this.layoutControlItem4.Location = new System.Drawing.Point(429, 327);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(55, 26);
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.btnGroupByOperation;
			this.layoutControlItem5.Location = new System.Drawing.Point(351, 327);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Size = new System.Drawing.Size(78, 26);
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(484, 327);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(100, 26);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(0, 327);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(236, 26);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// simpleLabelItem1
			// 
			this.simpleLabelItem1.AllowHotTrack = false;
			this.simpleLabelItem1.Location = new System.Drawing.Point(236, 327);
			this.simpleLabelItem1.Name = "simpleLabelItem1";
			this.simpleLabelItem1.Size = new System.Drawing.Size(53, 26);
			this.simpleLabelItem1.Text = "Group by:";
			this.simpleLabelItem1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.simpleLabelItem1.TextSize = new System.Drawing.Size(48, 13);
			// 
			// LogOperationsFilter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layoutControl);
			this.Name = "LogOperationsFilter";
			this.Size = new System.Drawing.Size(584, 373);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
			this.layoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridDdlOperations)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewDdlOperations)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDmlOperations)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewDmlOperations)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblWarningMessage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private DevExpress.XtraLayout.LayoutControl layoutControl;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraGrid.GridControl gridDdlOperations;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewDdlOperations;
		private DevExpress.XtraGrid.GridControl gridDmlOperations;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewDmlOperations;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.SimpleLabelItem lblWarningMessage;
		private DevExpress.XtraGrid.Columns.GridColumn colDmlOperation;
		private DevExpress.XtraGrid.Columns.GridColumn colDdlOperation;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit2;
		private DevExpress.XtraGrid.Columns.GridColumn colDdlOperationGroup;
		private DevExpress.XtraGrid.Columns.GridColumn colDdlObjectType;
		private DevExpress.XtraEditors.CheckButton btnGroupByOperation;
		private DevExpress.XtraEditors.CheckButton btnNoGrouping;
		private DevExpress.XtraEditors.CheckButton btnGroupByObject;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;
	}
}
