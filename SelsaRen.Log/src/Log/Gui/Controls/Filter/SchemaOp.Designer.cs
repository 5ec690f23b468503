namespace SelsaRen.Log.Gui.Controls.Filter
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
            layoutControl = new DevExpress.XtraLayout.LayoutControl();
            lnkObjects = new DevExpress.XtraEditors.HyperlinkLabelControl();
            btnGroupByOperation = new DevExpress.XtraEditors.CheckButton();
            btnNoGrouping = new DevExpress.XtraEditors.CheckButton();
            btnGroupByObject = new DevExpress.XtraEditors.CheckButton();
            gridDdlOperations = new DevExpress.XtraGrid.GridControl();
            gridViewDdlOperations = new DevExpress.XtraGrid.Views.Grid.GridView();
            colDdlOperation = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            colDdlOperationGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            colDdlObjectType = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            repositoryItemPictureEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            simpleLabelItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridDdlOperations).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridViewDdlOperations).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemPictureEdit2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)simpleLabelItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            SuspendLayout();
            // 
            // layoutControl
            // 
            layoutControl.AllowCustomization = false;
            layoutControl.Controls.Add(lnkObjects);
            layoutControl.Controls.Add(btnGroupByOperation);
            layoutControl.Controls.Add(btnNoGrouping);
            layoutControl.Controls.Add(btnGroupByObject);
            layoutControl.Controls.Add(gridDdlOperations);
            layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl.Location = new System.Drawing.Point(0, 0);
            layoutControl.Name = "layoutControl";
            layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1120, 275, 250, 350);
            layoutControl.Root = layoutControlGroup1;
            layoutControl.Size = new System.Drawing.Size(358, 507);
            layoutControl.TabIndex = 1;
            layoutControl.Text = "layoutControl1";
            // 
            // lnkObjects
            // 
            lnkObjects.Cursor = System.Windows.Forms.Cursors.Hand;
            lnkObjects.Location = new System.Drawing.Point(53, 492);
            lnkObjects.Name = "lnkObjects";
            lnkObjects.Size = new System.Drawing.Size(34, 13);
            lnkObjects.StyleController = layoutControl;
            lnkObjects.TabIndex = 9;
            lnkObjects.Text = "not set";
            lnkObjects.HyperlinkClick += lnkObjects_HyperlinkClick;
            // 
            // btnGroupByOperation
            // 
            btnGroupByOperation.AutoWidthInLayoutControl = true;
            btnGroupByOperation.GroupIndex = 1;
            btnGroupByOperation.Image = Properties.Resources.GroupBy_Operations_Type_small;
            btnGroupByOperation.Location = new System.Drawing.Point(116, 466);
            btnGroupByOperation.Name = "btnGroupByOperation";
            btnGroupByOperation.Size = new System.Drawing.Size(74, 22);
            btnGroupByOperation.StyleController = layoutControl;
            btnGroupByOperation.TabIndex = 8;
            btnGroupByOperation.TabStop = false;
            btnGroupByOperation.Text = "Operation";
            btnGroupByOperation.CheckedChanged += btnGrouping_CheckedChanged;
            // 
            // btnNoGrouping
            // 
            btnNoGrouping.AutoWidthInLayoutControl = true;
            btnNoGrouping.Checked = true;
            btnNoGrouping.GroupIndex = 1;
            btnNoGrouping.Image = Properties.Resources.No_Group_small;
            btnNoGrouping.Location = new System.Drawing.Point(194, 466);
            btnNoGrouping.Name = "btnNoGrouping";
            btnNoGrouping.Size = new System.Drawing.Size(51, 22);
            btnNoGrouping.StyleController = layoutControl;
            btnNoGrouping.TabIndex = 7;
            btnNoGrouping.Text = "None";
            btnNoGrouping.CheckedChanged += btnGrouping_CheckedChanged;
            // 
            // btnGroupByObject
            // 
            btnGroupByObject.AutoWidthInLayoutControl = true;
            btnGroupByObject.GroupIndex = 1;
            btnGroupByObject.Image = Properties.Resources.GroupBy_Object_Type_small;
            btnGroupByObject.Location = new System.Drawing.Point(54, 466);
            btnGroupByObject.Name = "btnGroupByObject";
            btnGroupByObject.Size = new System.Drawing.Size(58, 22);
            btnGroupByObject.StyleController = layoutControl;
            btnGroupByObject.TabIndex = 6;
            btnGroupByObject.TabStop = false;
            btnGroupByObject.Text = "Object";
            btnGroupByObject.CheckedChanged += btnGrouping_CheckedChanged;
            // 
            // gridDdlOperations
            // 
            gridDdlOperations.Location = new System.Drawing.Point(2, 2);
            gridDdlOperations.MainView = gridViewDdlOperations;
            gridDdlOperations.Name = "gridDdlOperations";
            gridDdlOperations.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemCheckEdit2, repositoryItemPictureEdit2, repositoryItemTextEdit2 });
            gridDdlOperations.Size = new System.Drawing.Size(354, 460);
            gridDdlOperations.TabIndex = 5;
            gridDdlOperations.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewDdlOperations });
            // 
            // gridViewDdlOperations
            // 
            gridViewDdlOperations.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Transparent;
            gridViewDdlOperations.Appearance.HideSelectionRow.Options.UseBackColor = true;
            gridViewDdlOperations.Appearance.SelectedRow.BackColor = System.Drawing.Color.Transparent;
            gridViewDdlOperations.Appearance.SelectedRow.Options.UseBackColor = true;
            gridViewDdlOperations.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colDdlOperation, colDdlOperationGroup, colDdlObjectType });
            gridViewDdlOperations.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            gridViewDdlOperations.GridControl = gridDdlOperations;
            gridViewDdlOperations.GroupFormat = "[#image]{1}";
            gridViewDdlOperations.Name = "gridViewDdlOperations";
            gridViewDdlOperations.OptionsCustomization.AllowSort = false;
            gridViewDdlOperations.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            gridViewDdlOperations.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridViewDdlOperations.OptionsSelection.MultiSelect = true;
            gridViewDdlOperations.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            gridViewDdlOperations.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;
            gridViewDdlOperations.OptionsSelection.UseIndicatorForSelection = false;
            gridViewDdlOperations.OptionsView.ShowGroupPanel = false;
            gridViewDdlOperations.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            gridViewDdlOperations.OptionsView.ShowIndicator = false;
            gridViewDdlOperations.CustomDrawCell += gridViewDdlOperations_CustomDrawCell;
            gridViewDdlOperations.SelectionChanged += gridViewDdlOperations_SelectionChanged;
            gridViewDdlOperations.StartGrouping += gridViewDdlOperations_StartGrouping;
            gridViewDdlOperations.EndGrouping += gridViewDdlOperations_EndGrouping;
            // 
            // colDdlOperation
            // 
            colDdlOperation.Caption = "Operation";
            colDdlOperation.ColumnEdit = repositoryItemTextEdit2;
            colDdlOperation.FieldName = "Name";
            colDdlOperation.Name = "colDdlOperation";
            colDdlOperation.OptionsColumn.AllowEdit = false;
            colDdlOperation.Visible = true;
            colDdlOperation.VisibleIndex = 1;
            colDdlOperation.Width = 78;
            // 
            // repositoryItemTextEdit2
            // 
            repositoryItemTextEdit2.AutoHeight = false;
            repositoryItemTextEdit2.ContextImage = Properties.Resources.BeforeAfter_small;
            repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            // 
            // colDdlOperationGroup
            // 
            colDdlOperationGroup.Caption = "Operation group";
            colDdlOperationGroup.FieldName = "OperationGroup";
            colDdlOperationGroup.Name = "colDdlOperationGroup";
            colDdlOperationGroup.OptionsColumn.AllowEdit = false;
            colDdlOperationGroup.Width = 88;
            // 
            // colDdlObjectType
            // 
            colDdlObjectType.Caption = "Object type";
            colDdlObjectType.FieldName = "ObjType";
            colDdlObjectType.Name = "colDdlObjectType";
            colDdlObjectType.OptionsColumn.AllowEdit = false;
            // 
            // repositoryItemCheckEdit2
            // 
            repositoryItemCheckEdit2.AutoHeight = false;
            repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // repositoryItemPictureEdit2
            // 
            repositoryItemPictureEdit2.Name = "repositoryItemPictureEdit2";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2, layoutControlItem3, layoutControlItem4, layoutControlItem5, emptySpaceItem1, simpleLabelItem1, layoutControlItem1 });
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(358, 507);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = gridDdlOperations;
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(358, 464);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = btnGroupByObject;
            layoutControlItem3.Location = new System.Drawing.Point(52, 464);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(62, 26);
            layoutControlItem3.Text = "Group by";
            layoutControlItem3.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextToControlDistance = 0;
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = btnNoGrouping;
            layoutControlItem4.Location = new System.Drawing.Point(192, 464);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(55, 26);
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = btnGroupByOperation;
            layoutControlItem5.Location = new System.Drawing.Point(114, 464);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(78, 26);
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(247, 464);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(111, 26);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // simpleLabelItem1
            // 
            simpleLabelItem1.AllowHotTrack = false;
            simpleLabelItem1.Location = new System.Drawing.Point(0, 464);
            simpleLabelItem1.Name = "simpleLabelItem1";
            simpleLabelItem1.Size = new System.Drawing.Size(52, 26);
            simpleLabelItem1.Text = "Group by:";
            simpleLabelItem1.TextSize = new System.Drawing.Size(48, 13);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = lnkObjects;
            layoutControlItem1.Location = new System.Drawing.Point(0, 490);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(358, 17);
            layoutControlItem1.Text = "Objects:";
            layoutControlItem1.TextSize = new System.Drawing.Size(48, 13);
            // 
            // SchemaOp
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(layoutControl);
            Name = "SchemaOp";
            Size = new System.Drawing.Size(358, 507);
            ((System.ComponentModel.ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gridDdlOperations).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridViewDdlOperations).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit2).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit2).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemPictureEdit2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)simpleLabelItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ResumeLayout(false);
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
