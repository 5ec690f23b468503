/*
 * Shows a database's user and system tables in two check-box selection grids, plus a check box for
 * dropped tables, and moves those choices to and from the project's LogFilter. Setting Project
 * calls UpdateUIFromProject. That method rebuilds the two row lists only when the project or
 * database object has changed, then restores the check marks from the saved id arrays through
 * IsTableChecked. CheckCorrectness rejects a selection that passes nothing. UpdateProjectFromUI
 * writes back the pass flags, the id arrays (null when every row is checked), the dropped-tables
 * flag and the dirty mark.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Gui.Properties;

namespace SelsaRen.Log.Gui.Controls.Wizard
{
    /// <summary>
    /// Wizard step that lets the user choose user and system tables to include and whether
    /// operations on dropped tables are shown. The choices are kept in the project's LogFilter.
    /// </summary>
    public class TableFilter :  DevExpress.XtraEditors.XtraUserControl, ILogWizardControl
    {
        #region Fields
        /// <summary>
        /// Database seen on the last reload; UpdateUIFromProject compares it by reference to decide
        /// whether the rows must be rebuilt.
        /// </summary>
        private Database m_lastLoadedDatabase;
        /// <summary>
        /// Project seen on the last reload, compared by reference together with
        /// m_lastLoadedDatabase.
        /// </summary>
        private LogProject m_lastLoadedProject;
        /// <summary>
        /// Backing field of Project; it stays null until the property is set, and the public
        /// methods read Project without a null check.
        /// </summary>
        private LogProject m_project;
        /// <summary>
        /// Rows bound to gridSystemTables; this same list instance is cleared and refilled, never
        /// replaced.
        /// </summary>
        private List<TableRow> m_systemTables = new List<TableRow>();
        /// <summary>
        /// Rows bound to gridUserTables; this same list instance is cleared and refilled, never
        /// replaced.
        /// </summary>
        private List<TableRow> m_userTables = new List<TableRow>();

        private System.ComponentModel.IContainer components;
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
        #endregion Fields

        #region Constructors

        public TableFilter()
        {
            InitializeComponent();

            // Runs after InitializeComponent because the check box whose caption it sets is
            // created there.
            ApplyUILanguage();

            SelectionGrid.SetupSelectionGrid(gridUserTables);
            SelectionGrid.SetupSelectionGrid(gridSystemTables);
            // The grids bind directly to these lists; UpdateUIFromProject refills the lists in
            // place rather than replacing them, so the binding stays valid.
            gridUserTables.DataSource = m_userTables;
            gridSystemTables.DataSource = m_systemTables;
        }

        #endregion Constructors

        #region Properties

        [System.ComponentModel.Browsable(false)]
        public LogProject Project
        {
            get { return m_project; }
            set
            {
                // Loading the UI waits until a project is set, because every other method reads
                // Project.
                m_project = value;
                // Assigning null keeps the rows and check marks already shown.
                if (m_project != null)
                    UpdateUIFromProject();
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Example: DDL types are [None], nothing is checked in either grid and the user grid has 3
        /// rows, so the warning shows and false is returned. With 0 user rows, the same selection
        /// returns true.
        /// </summary>
        public bool CheckCorrectness()
        {
            // Rejects the one combination that would read nothing: DDL types limited to None, no
            // system or user table selected, and at least one user table available to pick.
            if (Project.LogFilter.DdlOperationTypesToPass.Length == 1 &&
                Project.LogFilter.DdlOperationTypesToPass[0] == Common.DdlAuditing.DdlOperationTypes.None &&
                gridViewSystemTables.SelectedRowsCount == 0 &&
                gridViewUserTables.SelectedRowsCount == 0 &&
                gridViewUserTables.RowCount != 0)
            {
                // Parent is passed as the owner of the warning box, and the step stays invalid
                // until the user changes something.
                MetroMessage.Warning(Parent, GuiStrings.TableFilterValidationMessage, MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Example: 5 user rows with ids 12 and 40 checked gives PassUserTables true and
        /// UserTableIdsToPass [12, 40]. With all 5 checked the array becomes null. With none
        /// checked, PassUserTables is false and the array is empty.
        /// </summary>
        public void UpdateProjectFromUI()
        {
            Project.LogFilter.PassSystemTables = gridViewSystemTables.SelectedRowsCount > 0;
            // An empty user grid still counts as passing user tables, so a database with no user
            // tables does not filter them all out.
            Project.LogFilter.PassUserTables = gridViewUserTables.RowCount == 0 || gridViewUserTables.SelectedRowsCount > 0;

            // Using null for a full selection lets IsTableChecked treat it as no restriction, so
            // every row comes back checked on reload, including tables added to the database
            // later. An empty list also gives null, since 0 selected equals 0 rows.
            var userIds = new List<int>();

            // Construct the user table ids to pass here
            if (gridViewUserTables.SelectedRowsCount == m_userTables.Count)
                Project.LogFilter.UserTableIdsToPass = null;
            else
            {
                // GetSelectedRows yields row handles, not list indexes; GetRow maps each handle
                // back to its bound TableRow.
                foreach (var handle in gridViewUserTables.GetSelectedRows())
                {
                    var tableRow = gridViewUserTables.GetRow(handle) as TableRow;
                    // Rows that are not TableRow instances are skipped, so the saved list may be
                    // shorter than SelectedRowsCount.
                    if (tableRow != null) userIds.Add(tableRow.TableId);
                }
                Project.LogFilter.UserTableIdsToPass = userIds.ToArray();
            }

            var systemIds = new List<int>();

            // Construct the system table ids to pass here
            if (gridViewSystemTables.SelectedRowsCount == m_systemTables.Count)
                Project.LogFilter.SystemTableIdsToPass = null;
            else
            {
                foreach (var handle in gridViewSystemTables.GetSelectedRows())
                {
                    var tableRow = gridViewSystemTables.GetRow(handle) as TableRow;
                    if (tableRow != null) systemIds.Add(tableRow.TableId);
                }
                // With no system row checked and at least one row present, this is an empty array
                // and PassSystemTables is false.
                Project.LogFilter.SystemTableIdsToPass = systemIds.ToArray();    
            }

            // Dropped tables have no row in either grid, so they are controlled only by this flag.
            Project.LogFilter.PassUnknownTables = chkShowOperationsOnDroppedTables.Checked;

            // Marks the project as changed so the choices are saved with it.
            Project.IsDirty = true; 
        }

        /// <summary>
        /// Rebuilds the rows and check marks from the project. When the database is null the early
        /// return never applies, so every call clears both lists and leaves the grids empty.
        /// </summary>
        public void UpdateUIFromProject()
        {
            var database = Project.ProjectDatabase;

            // Reloading rows only when the project or database object changes keeps the user's
            // current selection when the step is shown again for the same project and database.
            if (database != null && database == m_lastLoadedDatabase && Project == m_lastLoadedProject)
                return;

            // Recorded before the lists are cleared, so the next call with the same pair returns
            // early and keeps the user's selection.
            m_lastLoadedDatabase = database;
            m_lastLoadedProject = Project;
            m_userTables.Clear();
            m_systemTables.Clear();

            // Table ids are copied into each row so that selections can be matched by id and not
            // by name or position.
            if (database != null)
            {
                foreach (TableName userTable in database.UserTableNames)
                    m_userTables.Add(new TableRow(userTable.Name, userTable.Schema, userTable.Id));
                foreach (TableName systemTable in database.SystemTableNames)
                    m_systemTables.Add(new TableRow(systemTable.Name, systemTable.Schema, systemTable.Id));
            }

            // The grids are bound to these same lists, so they must be refreshed after the lists
            // are refilled or they keep showing stale rows.
            gridUserTables.RefreshDataSource();
            gridViewUserTables.BestFitColumns();
            gridSystemTables.RefreshDataSource();
            gridViewSystemTables.BestFitColumns();

            // Selection is cleared first so that when the project does not pass system tables, the
            // grid shows nothing checked.
            gridViewSystemTables.ClearSelection();
            // When the filter does not pass system tables, the saved id list is ignored and every
            // row stays unchecked.
            if (Project.LogFilter.PassSystemTables)
            {
                for (var row = 0; row < m_systemTables.Count; row++)
                {
                    // Rows are looked up by handle so that the visible order in the grid, not the
                    // list order, decides which row is selected.
                    var rowHandle = gridViewSystemTables.GetRowHandle(row);
                    var silReportRow = gridViewSystemTables.GetRow(rowHandle) as TableRow;

                    // Passing false makes IsTableChecked read SystemTableIdsToPass.
                    if (IsTableChecked(silReportRow, false))
                        gridViewSystemTables.SelectRow(rowHandle);
                    else
                        gridViewSystemTables.UnselectRow(rowHandle);
                }
            }
            
            gridViewUserTables.ClearSelection();
            // Same rule as the system grid, but IsTableChecked is given true and so reads
            // UserTableIdsToPass.
            if (Project.LogFilter.PassUserTables)
            {
                for (var row = 0; row < m_userTables.Count; row++)
                {
                    var rowHandle = gridViewUserTables.GetRowHandle(row);
                    var silReportRow = gridViewUserTables.GetRow(rowHandle) as TableRow;

                    if (IsTableChecked(silReportRow, true))
                        gridViewUserTables.SelectRow(rowHandle);
                    else
                        gridViewUserTables.UnselectRow(rowHandle);
                }
            }

            // Restores the dropped-tables flag, which UpdateProjectFromUI saves as
            // PassUnknownTables.
            chkShowOperationsOnDroppedTables.Checked = Project.LogFilter.PassUnknownTables;
        }

        /// <summary>
        /// Replaces the fixed caption set in InitializeComponent with the localized string.
        /// </summary>
        private void ApplyUILanguage()
        {
            chkShowOperationsOnDroppedTables.Text = GuiStrings.ShowOperationsOnDroppedTables;    
        }

        /// <summary>
        /// Attached to gridViewUserTables in InitializeComponent and called for each cell as it is
        /// drawn. The casts depend on the Name column using a RepositoryItemTextEdit editor.
        /// </summary>
        private void gridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Only the table name column gets an icon; other columns keep the default drawing.
            if (e.Column.FieldName != "Name")
                return;

            var objInfo = ((DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo)e.Cell);
            // get hold of ViewInfo Object for the cell by typecasting.
            DevExpress.XtraEditors.ViewInfo.TextEditViewInfo textViewInfo = (DevExpress.XtraEditors.ViewInfo.TextEditViewInfo)objInfo.ViewInfo;
            // User tables and system tables get different icons, which is why the two grids use
            // separate handlers.
            textViewInfo.ContextImage = Resources.Table_small;
        }

        /// <summary>
        /// Attached to gridViewSystemTables; it uses the same steps as gridView_CustomDrawCell but
        /// draws the system-table icon.
        /// </summary>
        private void gridViewSystemTables_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName != "Name")
                return;

            var objInfo = ((DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo)e.Cell);
            // get hold of ViewInfo Object for the cell by typecasting.
            DevExpress.XtraEditors.ViewInfo.TextEditViewInfo textViewInfo = (DevExpress.XtraEditors.ViewInfo.TextEditViewInfo)objInfo.ViewInfo;
            textViewInfo.ContextImage = Resources.Table_System_small;
        }

        /// <summary>
        /// Example: with saved ids [3, 7], a row with id 7 returns true and a row with id 5 returns
        /// false. With ids null or [], every row returns true.
        /// </summary>
        private bool IsTableChecked(TableRow tableRow, bool userTable)
        {
            int[] tableIds;
            if (userTable)
                tableIds = Project.LogFilter.UserTableIdsToPass;
            else
                tableIds = Project.LogFilter.SystemTableIdsToPass;

            // A null or empty id list means no restriction, so every row counts as checked, as
            // does a null row.
            if (tableRow != null && tableIds != null && tableIds.Length != 0)
            {
                foreach (int tableId in tableIds)
                {
                    if (tableId == tableRow.TableId)
                        return true;
                }
                return false;
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the user grid on the left, the system grid on the right and the check box along
        /// the bottom. Both grids use CheckBoxRowSelect multi-select, so a grid's selected rows are
        /// exactly its check marks, which the other methods read. Selected rows get a transparent
        /// back color, so a checked row shows only its tick and no highlight.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl = new DevExpress.XtraLayout.LayoutControl();
            gridSystemTables = new DevExpress.XtraGrid.GridControl();
            gridViewSystemTables = new DevExpress.XtraGrid.Views.Grid.GridView();
            colSysSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            colSysTable = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            chkShowOperationsOnDroppedTables = new DevExpress.XtraEditors.CheckEdit();
            gridUserTables = new DevExpress.XtraGrid.GridControl();
            gridViewUserTables = new DevExpress.XtraGrid.Views.Grid.GridView();
            colUserSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            colUserTable = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridSystemTables).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridViewSystemTables).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkShowOperationsOnDroppedTables.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridUserTables).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridViewUserTables).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            SuspendLayout();
            // 
            // layoutControl
            // 
            layoutControl.AllowCustomization = false;
            layoutControl.Controls.Add(gridSystemTables);
            layoutControl.Controls.Add(chkShowOperationsOnDroppedTables);
            layoutControl.Controls.Add(gridUserTables);
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.Location = new System.Drawing.Point(0, 0);
            layoutControl.Name = "layoutControl";
            layoutControl.Root = layoutControlGroup1;
            layoutControl.Size = new System.Drawing.Size(521, 482);
            layoutControl.TabIndex = 0;
            layoutControl.Text = "layoutControl1";
            // 
            // gridSystemTables
            // 
            gridSystemTables.Location = new System.Drawing.Point(262, 2);
            gridSystemTables.MainView = gridViewSystemTables;
            gridSystemTables.Name = "gridSystemTables";
            gridSystemTables.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemTextEdit2 });
            gridSystemTables.Size = new System.Drawing.Size(257, 455);
            gridSystemTables.TabIndex = 8;
            gridSystemTables.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewSystemTables });
            // 
            // gridViewSystemTables
            // 
            gridViewSystemTables.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Transparent;
            gridViewSystemTables.Appearance.HideSelectionRow.Options.UseBackColor = true;
            gridViewSystemTables.Appearance.SelectedRow.BackColor = System.Drawing.Color.Transparent;
            gridViewSystemTables.Appearance.SelectedRow.Options.UseBackColor = true;
            gridViewSystemTables.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colSysSchema, colSysTable });
            gridViewSystemTables.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            gridViewSystemTables.GridControl = gridSystemTables;
            gridViewSystemTables.GroupFormat = "[#image]{1} {2}";
            gridViewSystemTables.Name = "gridViewSystemTables";
            gridViewSystemTables.OptionsBehavior.Editable = false;
            gridViewSystemTables.OptionsCustomization.AllowQuickHideColumns = false;
            gridViewSystemTables.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            gridViewSystemTables.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridViewSystemTables.OptionsSelection.MultiSelect = true;
            gridViewSystemTables.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            gridViewSystemTables.OptionsSelection.UseIndicatorForSelection = false;
            gridViewSystemTables.OptionsView.ShowAutoFilterRow = true;
            gridViewSystemTables.OptionsView.ShowGroupPanel = false;
            gridViewSystemTables.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            gridViewSystemTables.OptionsView.ShowIndicator = false;
            gridViewSystemTables.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(gridViewSystemTables_CustomDrawCell);
            // 
            // colSysSchema
            // 
            colSysSchema.Caption = "Schema";
            colSysSchema.FieldName = "Schema";
            colSysSchema.Name = "colSysSchema";
            colSysSchema.Visible = true;
            colSysSchema.VisibleIndex = 1;
            colSysSchema.Width = 99;
            // 
            // colSysTable
            // 
            colSysTable.Caption = "System table";
            colSysTable.ColumnEdit = repositoryItemTextEdit2;
            colSysTable.FieldName = "Name";
            colSysTable.Name = "colSysTable";
            colSysTable.Visible = true;
            colSysTable.VisibleIndex = 2;
            // 
            // repositoryItemTextEdit2
            // 
            repositoryItemTextEdit2.AutoHeight = false;
            repositoryItemTextEdit2.ContextImage = Resources.Table_System_small;
            repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            // 
            // chkShowOperationsOnDroppedTables
            // 
            chkShowOperationsOnDroppedTables.Location = new System.Drawing.Point(2, 461);
            chkShowOperationsOnDroppedTables.Name = "chkShowOperationsOnDroppedTables";
            chkShowOperationsOnDroppedTables.Properties.Caption = "Show operations on dropped tables";
            chkShowOperationsOnDroppedTables.Size = new System.Drawing.Size(517, 19);
            chkShowOperationsOnDroppedTables.StyleController = layoutControl;
            chkShowOperationsOnDroppedTables.TabIndex = 7;
            // 
            // gridUserTables
            // 
            gridUserTables.Location = new System.Drawing.Point(2, 2);
            gridUserTables.MainView = gridViewUserTables;
            gridUserTables.Name = "gridUserTables";
            gridUserTables.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemTextEdit1 });
            gridUserTables.Size = new System.Drawing.Size(256, 455);
            gridUserTables.TabIndex = 6;
            gridUserTables.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewUserTables });
            // 
            // gridViewUserTables
            // 
            gridViewUserTables.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Transparent;
            gridViewUserTables.Appearance.HideSelectionRow.Options.UseBackColor = true;
            gridViewUserTables.Appearance.SelectedRow.BackColor = System.Drawing.Color.Transparent;
            gridViewUserTables.Appearance.SelectedRow.Options.UseBackColor = true;
            gridViewUserTables.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colUserSchema, colUserTable });
            gridViewUserTables.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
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
            gridViewUserTables.OptionsView.ShowAutoFilterRow = true;
            gridViewUserTables.OptionsView.ShowGroupPanel = false;
            gridViewUserTables.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            gridViewUserTables.OptionsView.ShowIndicator = false;
            gridViewUserTables.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(gridView_CustomDrawCell);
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
            colUserSchema.Width = 99;
            // 
            // colUserTable
            // 
            colUserTable.Caption = "User table";
            colUserTable.ColumnEdit = repositoryItemTextEdit1;
            colUserTable.FieldName = "Name";
            colUserTable.Name = "colUserTable";
            colUserTable.Visible = true;
            colUserTable.VisibleIndex = 2;
            // 
            // repositoryItemTextEdit1
            // 
            repositoryItemTextEdit1.AutoHeight = false;
            repositoryItemTextEdit1.ContextImage = Resources.Table_small;
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, layoutControlItem3 });
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(521, 482);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = gridUserTables;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(260, 459);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = chkShowOperationsOnDroppedTables;
            layoutControlItem2.Location = new System.Drawing.Point(0, 459);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(521, 23);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = gridSystemTables;
            layoutControlItem3.Location = new System.Drawing.Point(260, 0);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(261, 459);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // TableFilter
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl);
            Name = "TableFilter";
            Size = new System.Drawing.Size(521, 482);
            ((System.ComponentModel.ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gridSystemTables).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridViewSystemTables).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit2).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkShowOperationsOnDroppedTables.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridUserTables).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridViewUserTables).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ResumeLayout(false);
        }

        #endregion Methods

        #region Nested Types

        /// <summary>
        /// One grid row; TableId is what is saved to the project, while Name and Schema are only
        /// displayed.
        /// </summary>
        private class TableRow
        {
            public TableRow(string name, string schema, int tableId)
            {
                Name = name;
                Schema = schema;
                TableId = tableId;
            }


            #region Properties

            /// <summary>
            /// Name and Schema must keep these exact names, because the grid columns bind through
            /// the FieldName strings "Name" and "Schema", and the CustomDrawCell handlers test for
            /// "Name".
            /// </summary>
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
            /// No grid column shows TableId; it is only saved to the filter and matched in
            /// IsTableChecked.
            /// </summary>
            public int TableId
            {
                get;
                private set;
            }

            #endregion Properties
        }

        #endregion Nested Types

    }
}
