/*
 * A wizard page that shows every output column except None in a read-only grid and keeps the
 * grid's row selection in step with either a LogProject's selected columns or a plain column list.
 * Columns_Load fills the grid and then applies whichever source is set. Setting Project or
 * ColumnList later applies it again, selecting rows whose column is in the source and unselecting
 * the rest. UpdateProjectFromUI and UpdateListFromUI write the selection back, CheckCorrectness
 * rejects an empty selection, and the Default button selects the default set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Properties;
using DevExpress.XtraGrid.Columns;


namespace SelsaRen.LogRecover.Controls.Wizard
{
    public class Columns : DevExpress.XtraEditors.XtraUserControl, ILogWizardControl
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGrid.GridControl gridColumns;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewColumns;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraLayout.LayoutControlItem layoutDefault;
        private DevExpress.XtraLayout.EmptySpaceItem emptyDefault;
        private GridColumn colName;
        private GridColumn colDescription;

        public Columns()
        {
            InitializeComponent();
            SelectionGrid.SetupSelectionGrid(gridColumns);

            gridViewColumns.OptionsCustomization.AllowSort = true;
        }


        /// <summary>
        /// Backs the grid and is filled only in PopulateColumnsGrid, so before Load every selection
        /// loop below runs zero times.
        /// </summary>
        private List<ColumnRow> m_columns = new List<ColumnRow>();
        private List<OutputColumn> m_columnList;
        public IEnumerable<OutputColumn> ColumnList
        {
            get { return m_columnList; }
            // A null value is ignored and the previous list is kept. When a project is also set,
            // UpdateUIFromProject uses the project's columns rather than this list.
            set
            {
                if (value == null)
                    return;
                //make it mutable so columns can be removed/added
                m_columnList = value.ToList();
                UpdateUIFromProject();
            }
        }
        /// <summary>
        /// Shows or hides the Default button and the empty space beside it together, so the whole
        /// bottom row appears or disappears.
        /// </summary>
        public bool ShowDefault
        {
            get { return layoutDefault.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always; }
            set { layoutDefault.Visibility = emptyDefault.Visibility = value ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never; }
        }

        /// <summary>
        /// Warns, with Parent as the message owner, and returns false when no grid row is selected.
        /// </summary>
        public bool CheckCorrectness()
        {
            if (gridViewColumns.SelectedRowsCount == 0)
            {
                MetroMessage.Warning(Parent, GuiStrings.AtLeastOneColumnMustBeSelected, MessageBoxButtons.OK);
                return false;
            }
            return true;
        }
        LogProject m_project;
        public LogProject Project
        {
            get { return m_project; }
            // A null project is stored but leaves the current grid selection untouched.
            set
            {
                m_project = value;
                if (m_project != null)
                {
                    UpdateUIFromProject();
                }
            }
        }
        /// <summary>
        /// Resets the project's selection and then includes each selected row's column, so the
        /// project ends up matching the grid. It is marked dirty even when nothing changed, and
        /// m_project must already be set.
        /// </summary>
        public void UpdateProjectFromUI()
        {
            m_project.SelectedColumns.Reset();
            foreach (var rowHandle in gridViewColumns.GetSelectedRows())
            {
                var columnRow = gridViewColumns.GetRow(rowHandle) as ColumnRow;
                if (columnRow != null)
                {
                    m_project.SelectedColumns.Include(columnRow.Value);
                }
            }
            m_project.IsDirty = true;
        }
        /// <summary>
        /// The project takes precedence over m_columnList when both are present.
        /// </summary>
        public void UpdateUIFromProject()
        {
            if (m_project != null)
            {
                UpdateUIFromSource(m_project.SelectedColumns.ColumnsList);
            }
            else if (m_columnList != null)
            {
                UpdateUIFromSource(m_columnList);
            }
        }

        public void SetDefaults()
        {
            // Index i is turned into a row handle by GetRowHandle, so the loop follows the grid's
            // displayed order, which is sorted by Name.
            for (var i = 0; i < m_columns.Count; i++)
            {
                var rowHandle = gridViewColumns.GetRowHandle(i);
                var row = gridViewColumns.GetRow(rowHandle) as ColumnRow;
                if (row != null)
                {
                    if (LogGridColumns.DefaultColumns.Contains(row.Value))
                    {
                        gridViewColumns.SelectRow(rowHandle);
                    }
                    else
                    {
                        gridViewColumns.UnselectRow(rowHandle);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces m_columnList with the selected columns in the grid's selection order; the
        /// ColumnList getter then returns this new list.
        /// </summary>
        public void UpdateListFromUI()
        {
            var selections = new List<OutputColumn>();
            foreach (var rowHandle in gridViewColumns.GetSelectedRows())
            {
                var columnRow = gridViewColumns.GetRow(rowHandle) as ColumnRow;
                if (columnRow != null)
                {
                    selections.Add(columnRow.Value);
                }
            }
            m_columnList = selections;
        }


        #region Event Handlers

        private void btnDefault_Click(object sender, System.EventArgs e)
        {
            SetDefaults();
        }

        /// <summary>
        /// Caches the display name and description from LogGridColumns; the grid columns bind to
        /// the Name and Description properties through their FieldName values.
        /// </summary>
        private sealed class ColumnRow
        {
            public ColumnRow(OutputColumn column)
            {
                Value = column;
                Name = LogGridColumns.GetColumnName(column);
                Description = LogGridColumns.GetColumnDescription(column);
            }
            public string Description { get; }
            public string Name { get; }
            public OutputColumn Value { get; }
        }

        private void Columns_Load(object sender, System.EventArgs e)
        {
            PopulateColumnsGrid();
        }


        private void PopulateColumnsGrid()
        {

            // The grid is unbound while m_columns is rebuilt and then rebound, and
            // RefreshDataSource makes it reread the same list instance.
            gridColumns.DataSource = null;

            m_columns.Clear();
            foreach (var column in LogGridColumns.AllColumns)
            {
                if (column != OutputColumn.None)
                {
                    m_columns.Add(new ColumnRow(column));
                }
            }
            gridColumns.DataSource = m_columns;
            gridColumns.RefreshDataSource();

            gridViewColumns.BestFitColumns();


            // Selection is applied only after binding, because rows have no handles before that.
            // Any Project or ColumnList set before Load is applied here.
            UpdateUIFromProject();

        }

        /// <summary>
        /// Contains is a linear LINQ scan for each row. For example, a source holding two columns
        /// leaves exactly those two rows selected and all the others unselected.
        /// </summary>
        private void UpdateUIFromSource(System.Collections.Generic.IEnumerable<OutputColumn> columnsList)
        {
            for (var i = 0; i < m_columns.Count; i++)
            {
                var rowHandle = gridViewColumns.GetRowHandle(i);
                var row = gridViewColumns.GetRow(rowHandle) as ColumnRow;
                if (row != null)
                {
                    if (columnsList.Contains(row.Value))
                    {
                        gridViewColumns.SelectRow(rowHandle);
                    }
                    else
                    {
                        gridViewColumns.UnselectRow(rowHandle);
                    }
                }
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid view is not editable and is sorted ascending by Name. The button's Click is
        /// wired to btnDefault_Click and Load is wired to Columns_Load.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl = new DevExpress.XtraLayout.LayoutControl();
            simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            gridColumns = new DevExpress.XtraGrid.GridControl();
            gridViewColumns = new DevExpress.XtraGrid.Views.Grid.GridView();
            colName = new GridColumn();
            colDescription = new GridColumn();
            repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutDefault = new DevExpress.XtraLayout.LayoutControlItem();
            emptyDefault = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridColumns).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridViewColumns).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemPictureEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutDefault).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptyDefault).BeginInit();
            SuspendLayout();
            // 
            // layoutControl
            // 
            layoutControl.AllowCustomization = false;
            layoutControl.Controls.Add(simpleButton1);
            layoutControl.Controls.Add(gridColumns);
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.Location = new System.Drawing.Point(0, 0);
            layoutControl.Name = "layoutControl";
            layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl.Root = layoutControlGroup1;
            layoutControl.Size = new System.Drawing.Size(397, 403);
            layoutControl.TabIndex = 0;
            layoutControl.Text = "layoutControl1";
            // 
            // simpleButton1
            // 
            simpleButton1.Location = new System.Drawing.Point(2, 379);
            simpleButton1.Name = "simpleButton1";
            simpleButton1.Size = new System.Drawing.Size(78, 22);
            simpleButton1.StyleController = layoutControl;
            simpleButton1.TabIndex = 6;
            simpleButton1.Text = "Default";
            simpleButton1.Click += new System.EventHandler(btnDefault_Click);
            // 
            // gridColumns
            // 
            gridColumns.Location = new System.Drawing.Point(2, 2);
            gridColumns.MainView = gridViewColumns;
            gridColumns.Name = "gridColumns";
            gridColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                repositoryItemCheckEdit1,
                repositoryItemPictureEdit1,
                repositoryItemTextEdit1});
            gridColumns.Size = new System.Drawing.Size(393, 373);
            gridColumns.TabIndex = 5;
            gridColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                gridViewColumns});
            // 
            // gridViewColumns
            // 
            gridViewColumns.Columns.AddRange(new GridColumn[] {
                colName,
                colDescription});
            gridViewColumns.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            gridViewColumns.GridControl = gridColumns;
            gridViewColumns.Name = "gridViewColumns";
            gridViewColumns.OptionsBehavior.Editable = false;
            gridViewColumns.OptionsCustomization.AllowQuickHideColumns = false;
            gridViewColumns.SortInfo.AddRange(new GridColumnSortInfo[] {
                new GridColumnSortInfo(colName, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colName
            // 
            colName.Caption = "Column";
            colName.FieldName = "Name";
            colName.Name = "colName";
            colName.Visible = true;
            colName.VisibleIndex = 0;
            // 
            // colDescription
            // 
            colDescription.Caption = "Description";
            colDescription.FieldName = "Description";
            colDescription.Name = "colDescription";
            colDescription.Visible = true;
            colDescription.VisibleIndex = 1;
            // 
            // repositoryItemCheckEdit1
            // 
            repositoryItemCheckEdit1.AutoHeight = false;
            repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // repositoryItemPictureEdit1
            // 
            repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // repositoryItemTextEdit1
            // 
            repositoryItemTextEdit1.AutoHeight = false;
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItem1,
                layoutDefault,
                emptyDefault});
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(397, 403);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = gridColumns;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(397, 377);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutDefault
            // 
            layoutDefault.Control = simpleButton1;
            layoutDefault.Location = new System.Drawing.Point(0, 377);
            layoutDefault.MaxSize = new System.Drawing.Size(82, 26);
            layoutDefault.MinSize = new System.Drawing.Size(82, 26);
            layoutDefault.Name = "layoutDefault";
            layoutDefault.Size = new System.Drawing.Size(82, 26);
            layoutDefault.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutDefault.TextSize = new System.Drawing.Size(0, 0);
            layoutDefault.TextVisible = false;
            // 
            // emptyDefault
            // 
            emptyDefault.AllowHotTrack = false;
            emptyDefault.Location = new System.Drawing.Point(82, 377);
            emptyDefault.Name = "emptyDefault";
            emptyDefault.Size = new System.Drawing.Size(315, 26);
            emptyDefault.TextSize = new System.Drawing.Size(0, 0);
            // 
            // Columns
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(layoutControl);
            Name = "Columns";
            Size = new System.Drawing.Size(397, 403);
            Load += new System.EventHandler(Columns_Load);
            ((System.ComponentModel.ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gridColumns).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridViewColumns).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemPictureEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutDefault).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptyDefault).EndInit();
            ResumeLayout(false);
        }
    }
}
