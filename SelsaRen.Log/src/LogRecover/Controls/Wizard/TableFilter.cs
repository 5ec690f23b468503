/*
 * TableFilter shows the user tables and system tables of Project.Database in two
 * checkbox-selection grids and maps their selection to and from Project.LogFilter. Assigning
 * Project calls UpdateUIFromProject, which refills the two bound lists only when the Database
 * instance changes. It then restores each grid's selection from the stored ID arrays through
 * IsTableChecked. UpdateProjectFromUI works the other way: it writes the selection back as ID
 * arrays, using null to mean "all". CheckCorrectness reads the live grid selection together with
 * the DDL filter, so its result does not depend on UpdateProjectFromUI having run first.
 */
using SelsaRen.Common.UI.Forms;
using SelsaRen.Engine;
using SelsaRen.Log.Classes;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using SelsaRen.Common.UI;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Log.Properties;

namespace SelsaRen.LogRecover.Controls.Wizard
{
    public class TableFilter : DevExpress.XtraEditors.XtraUserControl, ILogWizardControl
    {
        /// <summary>
        /// These lists are the grids' data sources and hold one TableRow per table of the last
        /// loaded database.
        /// </summary>
        readonly List<TableRow> m_systemTables = new List<TableRow>();
        readonly List<TableRow> m_userTables = new List<TableRow>();

        /// <summary>
        /// The instance whose tables are currently loaded, compared by reference to skip reloading.
        /// It starts null, so a first project whose Database is null makes UpdateUIFromProject
        /// return at once, before the dropped-tables checkbox is set.
        /// </summary>
        Database m_lastLoadedDatabase;
        LogProject m_project;

        private IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.CheckEdit chkShowOperationsOnDroppedTables;
        private DevExpress.XtraGrid.GridControl gridUserTables;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewUserTables;
        private DevExpress.XtraGrid.Columns.GridColumn colUserSchema;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colUserTable;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraGrid.GridControl gridSystemTables;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSystemTables;
        private DevExpress.XtraGrid.Columns.GridColumn colSysSchema;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn colSysTable;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;

        public TableFilter()
        {
            InitializeComponent();

            // The designer sets the checkbox column to a fixed 24 pixels, so it is rescaled after
            // InitializeComponent for high-DPI displays.
            gridViewSystemTables.OptionsSelection.CheckBoxSelectorColumnWidth = 
                Utils.GetSizeDpiScaled(gridViewSystemTables.OptionsSelection.CheckBoxSelectorColumnWidth);
            gridViewUserTables.OptionsSelection.CheckBoxSelectorColumnWidth =
                Utils.GetSizeDpiScaled(gridViewUserTables.OptionsSelection.CheckBoxSelectorColumnWidth);

            SetIcons();
            ApplyUILanguage();
            SelectionGrid.SetupSelectionGrid(gridUserTables);
            SelectionGrid.SetupSelectionGrid(gridSystemTables);

            // The same list instances stay bound for the control's lifetime; they are only cleared
            // and refilled, never replaced.
            gridUserTables.DataSource = m_userTables;
            gridSystemTables.DataSource = m_systemTables;
        }

        private void SetIcons()
        {
            // Both name columns get the table icon through their repository editors, and the
            // CustomDrawCell handlers set it again on each drawn cell.
            repositoryItemTextEdit2.ContextImageOptions.Image = Icons.Table.Grid();

            repositoryItemTextEdit1.ContextImageOptions.Image = Icons.Table.Grid();
        }

        /// <summary>
        /// The project this UI is editing
        /// </summary>
        [Browsable(false)]
        public LogProject Project
        {
            get => m_project;

            // A null project is stored but leaves the grids as they were.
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
        /// Check if selection of objects is correct
        /// </summary>
        /// <returns>Return true if some objects are selected</returns>
        public bool CheckCorrectness()
        {
            // This fails only when all four conditions hold: the DDL filter is exactly the single
            // value None, no row is ticked in either grid, and the user grid has rows. For
            // example, with {None}, nothing ticked and 5 user tables, it warns and returns false.
            // With an empty user grid it passes, matching how PassUserTables treats an empty grid.
            // Project must be non-null.
            if (Project.LogFilter.DdlOperationTypesToPass.Length == 1 &&
                    Project.LogFilter.DdlOperationTypesToPass[0] == DdlOperationTypes.None &&
                    gridViewSystemTables.SelectedRowsCount == 0 &&
                    gridViewUserTables.SelectedRowsCount == 0 &&
                    gridViewUserTables.RowCount != 0)
            {
                MetroMessage.Warning(Parent, Log.Properties.GuiStrings.TableFilterValidationMessage);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the two grids' selection and the dropped-table option back into the project's log
        /// filter. The project is always marked dirty, even when nothing changed.
        /// </summary>
        public void UpdateProjectFromUI()
        {
            // Unlike user tables, an empty system grid gives false, because zero rows means zero
            // selected.
            Project.LogFilter.PassSystemTables = gridViewSystemTables.SelectedRowsCount > 0;
            // An empty user grid still counts as passing user tables, so a database without user
            // tables is not filtered out.
            Project.LogFilter.PassUserTables = gridViewUserTables.RowCount == 0 || gridViewUserTables.SelectedRowsCount > 0;
            List<int> userTableIds = new List<int>();
            List<int> systemTableIds = new List<int>();
            // With every row selected, null is stored instead of a full ID list; IsTableChecked
            // reads null as "every table selected". For example, with 3 user tables and IDs 5 and
            // 9 ticked, {5, 9} is stored; with all 3 ticked, null is stored.
            if (gridViewUserTables.SelectedRowsCount == m_userTables.Count)
            {
                Project.LogFilter.UserTableIdsToPass = null;
            }
            else
            {
                // GetSelectedRows returns row handles. The type test skips any handle whose row is
                // not a TableRow, so only real table IDs are collected.
                foreach (int selectedRowIndex in gridViewUserTables.GetSelectedRows())
                {
                    if (gridViewUserTables.GetRow(selectedRowIndex) is TableRow row)
                    {
                        userTableIds.Add(row.TableId);
                    }
                }
                Project.LogFilter.UserTableIdsToPass = userTableIds.ToArray();
            }

            // This uses the same all-selected rule as the user grid. With 4 system tables and 1
            // ticked, a one-element array is stored.
            if (gridViewSystemTables.SelectedRowsCount == m_systemTables.Count)
            {
                Project.LogFilter.SystemTableIdsToPass = null;
            }
            else
            {
                foreach (int selectedRowIndex in gridViewSystemTables.GetSelectedRows())
                {
                    if (gridViewSystemTables.GetRow(selectedRowIndex) is TableRow row)
                    {
                        systemTableIds.Add(row.TableId);
                    }
                }
                Project.LogFilter.SystemTableIdsToPass = systemTableIds.ToArray();
            }

            Project.LogFilter.PassUnknownTables = chkShowOperationsOnDroppedTables.Checked;

            Project.IsDirty = true;
        }

        public void UpdateUIFromProject()
        {
            // Project must be non-null here; the Project setter calls this method only after
            // checking that.
            Database db = Project.Database;

            // The grids are rebuilt and the selection restored only when a different Database
            // instance is assigned. Assigning a project with the same instance leaves the current
            // selection untouched.
            if (ReferenceEquals(m_lastLoadedDatabase, db))
                return;
            m_lastLoadedDatabase = db;

            // Clearing and refilling, rather than assigning new lists, keeps the grids bound to
            // the same instances.
            m_userTables.Clear();
            m_systemTables.Clear();

            if (db != null)
            {
                foreach (TableName tn in db.UserTableNames)
                {
                    m_userTables.Add(new TableRow(tn.Name, tn.Schema, tn.Id));
                }

                foreach (TableName tn in db.SystemTableNames)
                {
                    m_systemTables.Add(new TableRow(tn.Name, tn.Schema, tn.Id));
                }
            }

            // The grids are bound to plain List<T> instances, which raise no change notifications,
            // so each grid must be refreshed after the lists are refilled.
            gridUserTables.RefreshDataSource();
            gridViewUserTables.BestFitColumns();

            gridSystemTables.RefreshDataSource();
            gridViewSystemTables.BestFitColumns();

            // With PassSystemTables false the grid stays fully cleared, whatever IDs are stored.
            gridViewSystemTables.ClearSelection();

            if (Project.LogFilter.PassSystemTables)
            {
                for (int i = 0; i < m_systemTables.Count; i++)
                {
                    // i is a data-source index. GetRowHandle maps it to the view's row handle, so
                    // sorting or the auto-filter row does not misalign selection with the list.
                    int rowHandle = gridViewSystemTables.GetRowHandle(i);
                    TableRow tableRow = gridViewSystemTables.GetRow(rowHandle) as TableRow;

                    // An ID list that is null or empty selects every row. A list such as {3}
                    // selects only the table with ID 3.
                    if (IsTableChecked(tableRow, false))
                    {
                        gridViewSystemTables.SelectRow(rowHandle);
                    }
                    else
                    {
                        gridViewSystemTables.UnselectRow(rowHandle);
                    }
                }
            }

            // Selection is cleared before the restore loop, so with PassUserTables false no user
            // table stays ticked.
            gridViewUserTables.ClearSelection();

            if (Project.LogFilter.PassUserTables)
            {
                for (int i = 0; i < m_userTables.Count; i++)
                {
                    // With UserTableIdsToPass {5, 9} and tables 5, 7 and 9, the loop selects the
                    // rows for 5 and 9 and unselects 7, whatever order the grid is sorted in.
                    int rowHandle = gridViewUserTables.GetRowHandle(i);
                    TableRow tableRow = gridViewUserTables.GetRow(rowHandle) as TableRow;

                    if (IsTableChecked(tableRow, true))
                    {
                        gridViewUserTables.SelectRow(rowHandle);
                    }
                    else
                    {
                        gridViewUserTables.UnselectRow(rowHandle);
                    }

                }
            }
            // This line runs only when the database instance changed, since the early return above
            // skips it otherwise.
            chkShowOperationsOnDroppedTables.Checked = Project.LogFilter.PassUnknownTables;
        }

        private void ApplyUILanguage()
        {
            chkShowOperationsOnDroppedTables.Text = GuiStrings.ShowOperationsOnDroppedTables;
        }

        /// <summary>
        /// InitializeComponent attaches this handler to the user-table view. The cast requires the
        /// cell editor's view info to be a TextEditViewInfo, which the repository text edit on the
        /// Name column provides.
        /// </summary>
        private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Only the table-name column gets the table icon drawn into its cell's text editor.
            if (e.Column.FieldName == "Name")
            {
                (((e.Cell as GridCellInfo).ViewInfo as 
                    DevExpress.XtraEditors.ViewInfo.TextEditViewInfo).ContextImage) 
                    = Icons.Table.Grid();
            }
        }

        /// <summary>
        /// This handler has the same body as gridView_CustomDrawCell but is attached to the
        /// system-table view.
        /// </summary>
        private void gridViewSystemTables_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName == "Name")
            {
                (((e.Cell as GridCellInfo).ViewInfo as
                    DevExpress.XtraEditors.ViewInfo.TextEditViewInfo).ContextImage)
                    = Icons.Table.Grid();
            }
        }

        /// <summary>
        /// An ID list that is null or empty means every table is checked, and so does a null row.
        /// Otherwise only a table whose ID is in the list is checked.
        /// </summary>
        private bool IsTableChecked(TableRow tableRow, bool userTable)
        {
            // The method reads the project's current LogFilter, so it must run before
            // UpdateProjectFromUI overwrites the ID arrays.
            int[] projectTableIds;
            if (userTable)
            {
                projectTableIds = Project.LogFilter.UserTableIdsToPass;
            }
            else
            {
                projectTableIds = Project.LogFilter.SystemTableIdsToPass;
            }

            // This is a linear search over the stored IDs for each row, so restoring a grid costs
            // rows times stored IDs comparisons.
            if (tableRow != null && projectTableIds != null && projectTableIds.Length > 0)
            {
                foreach (int projectTableId in projectTableIds)
                {
                    if (projectTableId == tableRow.TableId)
                    {
                        return true;
                    }
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Only components is disposed here; the child controls added in InitializeComponent are
        /// disposed by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated setup code. Both views use checkbox row selection with a 24-pixel
        /// selector column, which the constructor then rescales. The Name and Schema field names
        /// must match the TableRow properties. Every BeginInit call is paired with an EndInit after
        /// the properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.gridSystemTables = new DevExpress.XtraGrid.GridControl();
            this.gridViewSystemTables = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSysSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSysTable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.chkShowOperationsOnDroppedTables = new DevExpress.XtraEditors.CheckEdit();
            this.gridUserTables = new DevExpress.XtraGrid.GridControl();
            this.gridViewUserTables = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colUserSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUserTable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((ISupportInitialize)(this.gridSystemTables)).BeginInit();
            ((ISupportInitialize)(this.gridViewSystemTables)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((ISupportInitialize)(this.chkShowOperationsOnDroppedTables.Properties)).BeginInit();
            ((ISupportInitialize)(this.gridUserTables)).BeginInit();
            ((ISupportInitialize)(this.gridViewUserTables)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.gridSystemTables);
            this.layoutControl.Controls.Add(this.chkShowOperationsOnDroppedTables);
            this.layoutControl.Controls.Add(this.gridUserTables);
            this.layoutControl.Dock = DockStyle.Fill;
            this.layoutControl.Location = new Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new Size(521, 482);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl1";
            // 
            // gridSystemTables
            // 
            this.gridSystemTables.Location = new Point(262, 2);
            this.gridSystemTables.MainView = this.gridViewSystemTables;
            this.gridSystemTables.Name = "gridSystemTables";
            this.gridSystemTables.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit2});
            this.gridSystemTables.Size = new Size(257, 455);
            this.gridSystemTables.TabIndex = 8;
            this.gridSystemTables.ViewCollection.AddRange(new BaseView[] {
            this.gridViewSystemTables});
            // 
            // gridViewSystemTables
            // 
            this.gridViewSystemTables.Appearance.HideSelectionRow.BackColor = Color.Transparent;
            this.gridViewSystemTables.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewSystemTables.Appearance.SelectedRow.BackColor = Color.Transparent;
            this.gridViewSystemTables.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewSystemTables.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSysSchema,
            this.colSysTable});
            this.gridViewSystemTables.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewSystemTables.GridControl = this.gridSystemTables;
            this.gridViewSystemTables.GroupFormat = "[#image]{1} {2}";
            this.gridViewSystemTables.Name = "gridViewSystemTables";
            this.gridViewSystemTables.OptionsBehavior.Editable = false;
            this.gridViewSystemTables.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewSystemTables.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            this.gridViewSystemTables.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewSystemTables.OptionsSelection.MultiSelect = true;
            this.gridViewSystemTables.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridViewSystemTables.OptionsSelection.UseIndicatorForSelection = false;
            this.gridViewSystemTables.OptionsView.ShowAutoFilterRow = true;
            this.gridViewSystemTables.OptionsView.ShowGroupPanel = false;
            this.gridViewSystemTables.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewSystemTables.OptionsView.ShowIndicator = false;
            this.gridViewSystemTables.CustomDrawCell += new RowCellCustomDrawEventHandler(this.gridViewSystemTables_CustomDrawCell);
            // 
            // colSysSchema
            // 
            this.colSysSchema.Caption = "Schema";
            this.colSysSchema.FieldName = "Schema";
            this.colSysSchema.MinWidth = 50;
            this.colSysSchema.Name = "colSysSchema";
            this.colSysSchema.Visible = true;
            this.colSysSchema.VisibleIndex = 1;
            this.colSysSchema.Width = 99;
            // 
            // colSysTable
            // 
            this.colSysTable.Caption = "System table";
            this.colSysTable.ColumnEdit = this.repositoryItemTextEdit2;
            this.colSysTable.FieldName = "Name";
            this.colSysTable.MinWidth = 50;
            this.colSysTable.Name = "colSysTable";
            this.colSysTable.Visible = true;
            this.colSysTable.VisibleIndex = 2;
            // 
            // repositoryItemTextEdit2
            // 
            this.repositoryItemTextEdit2.AutoHeight = false;
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            // 
            // chkShowOperationsOnDroppedTables
            // 
            this.chkShowOperationsOnDroppedTables.Location = new Point(2, 461);
            this.chkShowOperationsOnDroppedTables.Name = "chkShowOperationsOnDroppedTables";
            this.chkShowOperationsOnDroppedTables.Properties.Caption = "Show operations on dropped tables";
            this.chkShowOperationsOnDroppedTables.Size = new Size(517, 19);
            this.chkShowOperationsOnDroppedTables.StyleController = this.layoutControl;
            this.chkShowOperationsOnDroppedTables.TabIndex = 7;
            // 
            // gridUserTables
            // 
            this.gridUserTables.Location = new Point(2, 2);
            this.gridUserTables.MainView = this.gridViewUserTables;
            this.gridUserTables.Name = "gridUserTables";
            this.gridUserTables.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
            this.gridUserTables.Size = new Size(256, 455);
            this.gridUserTables.TabIndex = 6;
            this.gridUserTables.ViewCollection.AddRange(new BaseView[] {
            this.gridViewUserTables});
            // 
            // gridViewUserTables
            // 
            this.gridViewUserTables.Appearance.HideSelectionRow.BackColor = Color.Transparent;
            this.gridViewUserTables.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewUserTables.Appearance.SelectedRow.BackColor = Color.Transparent;
            this.gridViewUserTables.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewUserTables.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colUserSchema,
            this.colUserTable});
            this.gridViewUserTables.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewUserTables.GridControl = this.gridUserTables;
            this.gridViewUserTables.GroupFormat = "[#image]{1} {2}";
            this.gridViewUserTables.Name = "gridViewUserTables";
            this.gridViewUserTables.OptionsBehavior.Editable = false;
            this.gridViewUserTables.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewUserTables.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            this.gridViewUserTables.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewUserTables.OptionsSelection.MultiSelect = true;
            this.gridViewUserTables.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridViewUserTables.OptionsSelection.UseIndicatorForSelection = false;
            this.gridViewUserTables.OptionsView.ShowAutoFilterRow = true;
            this.gridViewUserTables.OptionsView.ShowGroupPanel = false;
            this.gridViewUserTables.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewUserTables.OptionsView.ShowIndicator = false;
            this.gridViewUserTables.CustomDrawCell += new RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
            // 
            // colUserSchema
            // 
            this.colUserSchema.Caption = "Schema";
            this.colUserSchema.FieldName = "Schema";
            this.colUserSchema.MinWidth = 50;
            this.colUserSchema.Name = "colUserSchema";
            this.colUserSchema.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colUserSchema.Visible = true;
            this.colUserSchema.VisibleIndex = 1;
            this.colUserSchema.Width = 99;
            // 
            // colUserTable
            // 
            this.colUserTable.Caption = "User table";
            this.colUserTable.ColumnEdit = this.repositoryItemTextEdit1;
            this.colUserTable.FieldName = "Name";
            this.colUserTable.MinWidth = 50;
            this.colUserTable.Name = "colUserTable";
            this.colUserTable.Visible = true;
            this.colUserTable.VisibleIndex = 2;
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new Size(521, 482);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridUserTables;
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(260, 459);
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.chkShowOperationsOnDroppedTables;
            this.layoutControlItem2.Location = new Point(0, 459);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new Size(521, 23);
            this.layoutControlItem2.TextSize = new Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.gridSystemTables;
            this.layoutControlItem3.Location = new Point(260, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new Size(261, 459);
            this.layoutControlItem3.TextSize = new Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // TableFilter
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl);
            this.Name = "TableFilter";
            this.Size = new Size(521, 482);
            ((ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((ISupportInitialize)(this.gridSystemTables)).EndInit();
            ((ISupportInitialize)(this.gridViewSystemTables)).EndInit();
            ((ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            ((ISupportInitialize)(this.chkShowOperationsOnDroppedTables.Properties)).EndInit();
            ((ISupportInitialize)(this.gridUserTables)).EndInit();
            ((ISupportInitialize)(this.gridViewUserTables)).EndInit();
            ((ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Grid row for one table. The property names must match the column FieldName values "Name"
        /// and "Schema", or the columns show nothing.
        /// </summary>
        private class TableRow
        {
            /// <summary>
            /// Each TableRow is built in UpdateUIFromProject from one TableName, copying its name,
            /// schema and ID.
            /// </summary>
            public TableRow(string name, string schema, int tableId)
            {
                Name = name;
                Schema = schema;
                TableId = tableId;
            }

            public string Name
            {
                get;
                private set;
            }

            public string Schema
            {
                get;
                private set;
            }

            /// <summary>
            /// TableId is not shown in any column. It is used only to match rows against the
            /// LogFilter ID arrays in both directions.
            /// </summary>
            public int TableId
            {
                get;
                private set;
            }
        }
  }
}
