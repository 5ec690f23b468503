namespace SelsaRen.Log.Controls.Filter
{
    partial class SchemaOp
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.lnkObjects = new DevExpress.XtraEditors.HyperlinkLabelControl();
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
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleLabelItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDdlOperations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDdlOperations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.lnkObjects);
            this.layoutControl.Controls.Add(this.btnGroupByOperation);
            this.layoutControl.Controls.Add(this.btnNoGrouping);
            this.layoutControl.Controls.Add(this.btnGroupByObject);
            this.layoutControl.Controls.Add(this.gridDdlOperations);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1120, 275, 250, 350);
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(358, 507);
            this.layoutControl.TabIndex = 1;
            this.layoutControl.Text = "layoutControl1";
            // 
            // lnkObjects
            // 
            this.lnkObjects.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lnkObjects.Location = new System.Drawing.Point(53, 492);
            this.lnkObjects.Name = "lnkObjects";
            this.lnkObjects.Size = new System.Drawing.Size(34, 13);
            this.lnkObjects.StyleController = this.layoutControl;
            this.lnkObjects.TabIndex = 9;
            this.lnkObjects.Text = "not set";
            this.lnkObjects.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.lnkObjects_HyperlinkClick);
            // 
            // btnGroupByOperation
            // 
            this.btnGroupByOperation.AutoWidthInLayoutControl = true;
            this.btnGroupByOperation.GroupIndex = 1;
            this.btnGroupByOperation.Location = new System.Drawing.Point(116, 466);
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
            this.btnNoGrouping.Location = new System.Drawing.Point(194, 466);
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
            this.btnGroupByObject.Location = new System.Drawing.Point(54, 466);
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
            this.gridDdlOperations.Location = new System.Drawing.Point(2, 2);
            this.gridDdlOperations.MainView = this.gridViewDdlOperations;
            this.gridDdlOperations.Name = "gridDdlOperations";
            this.gridDdlOperations.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit2,
            this.repositoryItemPictureEdit2,
            this.repositoryItemTextEdit2});
            this.gridDdlOperations.Size = new System.Drawing.Size(354, 460);
            this.gridDdlOperations.TabIndex = 5;
            this.gridDdlOperations.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDdlOperations});
            // 
            // gridViewDdlOperations
            // 
            this.gridViewDdlOperations.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Transparent;
            this.gridViewDdlOperations.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewDdlOperations.Appearance.SelectedRow.BackColor = System.Drawing.Color.Transparent;
            this.gridViewDdlOperations.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewDdlOperations.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDdlOperation,
            this.colDdlOperationGroup,
            this.colDdlObjectType});
            this.gridViewDdlOperations.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewDdlOperations.GridControl = this.gridDdlOperations;
            this.gridViewDdlOperations.GroupFormat = "[#image]{1}";
            this.gridViewDdlOperations.Name = "gridViewDdlOperations";
            this.gridViewDdlOperations.OptionsCustomization.AllowSort = false;
            this.gridViewDdlOperations.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            this.gridViewDdlOperations.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewDdlOperations.OptionsSelection.MultiSelect = true;
            this.gridViewDdlOperations.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridViewDdlOperations.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewDdlOperations.OptionsSelection.UseIndicatorForSelection = false;
            this.gridViewDdlOperations.OptionsView.ShowGroupPanel = false;
            this.gridViewDdlOperations.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewDdlOperations.OptionsView.ShowIndicator = false;
            this.gridViewDdlOperations.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewDdlOperations_CustomDrawCell);
            this.gridViewDdlOperations.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridViewDdlOperations_SelectionChanged);
            this.gridViewDdlOperations.StartGrouping += new System.EventHandler(this.gridViewDdlOperations_StartGrouping);
            this.gridViewDdlOperations.EndGrouping += new System.EventHandler(this.gridViewDdlOperations_EndGrouping);
            // 
            // colDdlOperation
            // 
            this.colDdlOperation.Caption = "Operation";
            this.colDdlOperation.ColumnEdit = this.repositoryItemTextEdit2;
            this.colDdlOperation.FieldName = "Name";
            this.colDdlOperation.Name = "colDdlOperation";
            this.colDdlOperation.OptionsColumn.AllowEdit = false;
            this.colDdlOperation.Visible = true;
            this.colDdlOperation.VisibleIndex = 1;
            this.colDdlOperation.Width = 78;
            // 
            // repositoryItemTextEdit2
            // 
            this.repositoryItemTextEdit2.AutoHeight = false;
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
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.emptySpaceItem1,
            this.simpleLabelItem1,
            this.layoutControlItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(358, 507);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.gridDdlOperations;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(358, 464);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.btnGroupByObject;
            this.layoutControlItem3.Location = new System.Drawing.Point(52, 464);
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
            this.layoutControlItem4.Location = new System.Drawing.Point(192, 464);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(55, 26);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.btnGroupByOperation;
            this.layoutControlItem5.Location = new System.Drawing.Point(114, 464);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(78, 26);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(247, 464);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(111, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // simpleLabelItem1
            // 
            this.simpleLabelItem1.AllowHotTrack = false;
            this.simpleLabelItem1.Location = new System.Drawing.Point(0, 464);
            this.simpleLabelItem1.Name = "simpleLabelItem1";
            this.simpleLabelItem1.Size = new System.Drawing.Size(52, 26);
            this.simpleLabelItem1.Text = "Group by:";
            this.simpleLabelItem1.TextSize = new System.Drawing.Size(48, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.lnkObjects;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 490);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(358, 17);
            this.layoutControlItem1.Text = "Objects:";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(48, 13);
            // 
            // SchemaOp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl);
            this.Name = "SchemaOp";
            this.Size = new System.Drawing.Size(358, 507);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridDdlOperations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDdlOperations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraEditors.CheckButton btnGroupByOperation;
        private DevExpress.XtraEditors.CheckButton btnNoGrouping;
        private DevExpress.XtraEditors.CheckButton btnGroupByObject;
        private DevExpress.XtraGrid.GridControl gridDdlOperations;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDdlOperations;
        private DevExpress.XtraGrid.Columns.GridColumn colDdlOperation;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn colDdlOperationGroup;
        private DevExpress.XtraGrid.Columns.GridColumn colDdlObjectType;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;
        private DevExpress.XtraEditors.HyperlinkLabelControl lnkObjects;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    }
}
