using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Engine;
using DevExpress.XtraLayout.Utils;
using SelsaRen.Common.UI;

namespace SelsaRen.LogRecover.Controls.Wizard
{
    public partial class Tables
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraLayout.LayoutControl lcMain;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGrid.GridControl gridUserTables;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewUserTables;
        private DevExpress.XtraGrid.Columns.GridColumn colUserSchema;
        private DevExpress.XtraGrid.Columns.GridColumn colUserTable;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.LabelControl lblWarningText;
        private DevExpress.XtraLayout.LayoutControlItem layoutWarning;

        private List<TableRow> m_tables = new List<TableRow>();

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
            lcMain = new DevExpress.XtraLayout.LayoutControl();
            lblWarningText = new DevExpress.XtraEditors.LabelControl();
            gridUserTables = new DevExpress.XtraGrid.GridControl();
            gridViewUserTables = new DevExpress.XtraGrid.Views.Grid.GridView();
            colUserTable = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            colUserSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutWarning = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)lcMain).BeginInit();
            lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridUserTables).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridViewUserTables).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutWarning).BeginInit();
            SuspendLayout();
            // 
            // lcMain
            // 
            lcMain.AllowCustomization = false;
            lcMain.Controls.Add(lblWarningText);
            lcMain.Controls.Add(gridUserTables);
            lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            lcMain.Location = new System.Drawing.Point(0, 0);
            lcMain.Name = "lcMain";
            lcMain.OptionsView.UseParentAutoScaleFactor = true;
            lcMain.Root = layoutControlGroup1;
            lcMain.Size = new System.Drawing.Size(572, 428);
            lcMain.TabIndex = 0;
            lcMain.Text = "layoutControl1";
            // 
            // lblWarningText
            // 
            lblWarningText.Appearance.Options.UseImage = true;
            lblWarningText.AutoSizeMode = LabelAutoSizeMode.Vertical;
            lblWarningText.ImageAlignToText = ImageAlignToText.LeftCenter;
            lblWarningText.Location = new System.Drawing.Point(2, 398);
            lblWarningText.Name = "lblWarningText";
            lblWarningText.Size = new System.Drawing.Size(568, 28);
            lblWarningText.StyleController = lcMain;
            lblWarningText.TabIndex = 8;
            lblWarningText.Text = "Deselcting tables in case when they are dependendent on each other may couse in fail recovery execution";
            // 
            // gridUserTables
            // 
            gridUserTables.Location = new System.Drawing.Point(2, 2);
            gridUserTables.MainView = gridViewUserTables;
            gridUserTables.Name = "gridUserTables";
            gridUserTables.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemTextEdit1 });
            gridUserTables.Size = new System.Drawing.Size(568, 392);
            gridUserTables.TabIndex = 7;
            gridUserTables.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewUserTables });
            // 
            // gridViewUserTables
            // 
            gridViewUserTables.Appearance.HideSelectionRow.BackColor = Color.Transparent;
            gridViewUserTables.Appearance.HideSelectionRow.Options.UseBackColor = true;
            gridViewUserTables.Appearance.SelectedRow.BackColor = Color.Transparent;
            gridViewUserTables.Appearance.SelectedRow.Options.UseBackColor = true;
            gridViewUserTables.AutoFillColumn = colUserTable;
            gridViewUserTables.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[]{
                colUserSchema,
                colUserTable});
            gridViewUserTables.FocusRectStyle = DrawFocusRectStyle.None;
            gridViewUserTables.GridControl = gridUserTables;
            gridViewUserTables.GroupFormat = "[#image]{1} {2}";
            gridViewUserTables.Name = "gridViewUserTables";
            gridViewUserTables.OptionsBehavior.Editable = false;
            gridViewUserTables.OptionsCustomization.AllowQuickHideColumns = false;
            gridViewUserTables.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            gridViewUserTables.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridViewUserTables.OptionsSelection.MultiSelect = true;
            gridViewUserTables.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            gridViewUserTables.OptionsSelection.UseIndicatorForSelection = false;
            gridViewUserTables.OptionsView.ColumnAutoWidth = false;
            gridViewUserTables.OptionsView.ShowAutoFilterRow = true;
            gridViewUserTables.OptionsView.ShowGroupPanel = false;
            gridViewUserTables.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            gridViewUserTables.OptionsView.ShowIndicator = false;
            gridViewUserTables.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(SelectionGrid_CustomDrawCell);
            gridViewUserTables.SelectionChanged += gridViewUserTables_SelectionChanged;
            gridViewUserTables.Click += SelectionGrid_Click;
            // 
            // colUserTable
            // 
            colUserTable.Caption = "Table";
            colUserTable.ColumnEdit = repositoryItemTextEdit1;
            colUserTable.FieldName = "Name";
            colUserTable.Name = "colUserTable";
            colUserTable.Visible = true;
            colUserTable.VisibleIndex = 2;
            colUserTable.Width = 492;
            // 
            // repositoryItemTextEdit1
            // 
            repositoryItemTextEdit1.AutoHeight = false;
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // colUserSchema
            // 
            colUserSchema.Caption = "Schema";
            colUserSchema.FieldName = "Schema";
            colUserSchema.MinWidth = 50;
            colUserSchema.Name = "colUserSchema";
            colUserSchema.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            colUserSchema.Visible = true;
            colUserSchema.VisibleIndex = 1;
            colUserSchema.Width = 50;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutWarning });
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(572, 428);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = gridUserTables;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(572, 396);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutWarning
            // 
            layoutWarning.Control = lblWarningText;
            layoutWarning.Location = new System.Drawing.Point(0, 396);
            layoutWarning.Name = "layoutWarning";
            layoutWarning.Size = new System.Drawing.Size(572, 32);
            layoutWarning.TextSize = new System.Drawing.Size(0, 0);
            layoutWarning.TextVisible = false;
            // 
            // Tables
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(lcMain);
            Name = "Tables";
            Size = new System.Drawing.Size(572, 428);
            ((System.ComponentModel.ISupportInitialize)lcMain).EndInit();
            lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gridUserTables).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridViewUserTables).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutWarning).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private class TableRow
        {
            public TableRow(string name, string schema, int tableId)
            {
                Name = name;
                Schema = schema;
                TableId = tableId;
            }

            public string Name { get; private set; }

            public string Schema { get; private set; }

            public int TableId { get; private set; }
        }

    }
}
