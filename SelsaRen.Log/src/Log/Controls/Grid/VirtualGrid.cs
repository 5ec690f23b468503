/*
 * Shows a scrollable window onto a list of log operations that can be far larger than the grid.
 * Only as many placeholder rows as fit on screen are kept, and they are refilled through the
 * RequestRow event whenever the separate vertical scrollbar moves. The scrollbar's Value is the
 * absolute index of the first on-screen row, so an on-screen row handle plus that value gives the
 * absolute position used by CurrentRowPosition and CheckedRows. Checks live in CheckedRows as
 * absolute indices: RestoreChecked copies them onto the grid's checkbox selection after every
 * reload, and SelectionChanged copies user changes back, while m_checkingDisabled keeps the two
 * directions from feeding each other. ControlInitialize must run before rows are loaded, since it
 * creates CheckedRows and measures how many rows fit; UpdateRowsCount then sets the total and
 * rebinds.
 */
using SelsaRen.Common.UI;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Controls.Project;
using DevExpress.Data;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SelsaRen.Log.Controls.Grid
{
    #region Class VirtualGrid
    /// <summary>
    /// User control handling virtual mode datagrid
    /// </summary>
    public partial class VirtualGrid : DevExpress.XtraEditors.XtraUserControl
    {
        #region Constructor

        /// <summary>
        /// VirtualGrid constructor.
        /// </summary>
        public VirtualGrid()
        {
            CurrentRow = null;

            InitializeComponent();

            // Designer widths are in 96-DPI pixels, so they are scaled after InitializeComponent
            // has created the columns; the selector width is scaled from the 24 set there.
            gvMain.OptionsSelection.CheckBoxSelectorColumnWidth = Utils.GetSizeDpiScaled(gvMain.OptionsSelection.CheckBoxSelectorColumnWidth);
            gcOpeartion.MinWidth = Utils.GetSizeDpiScaled(70);
            gcAffectedObjectName.MinWidth = Utils.GetSizeDpiScaled(130);

            SetIcons();
            SetTooltips();


            // The wheel drives the separate scrollbar, since the grid's data source holds only the
            // on-screen rows.
            gcMain.MouseWheel += gcMain_MouseWheel;
        }

        #endregion

        #region  Properties

        /// <summary>
        /// List of checked rows
        /// </summary>
        internal SortedSet<int> CheckedRows { get; private set; }

        /// <summary>
        /// Represents currently selected row. If no rows are loaded, value is null
        /// </summary>
        internal LogOperationWrapper CurrentRow { get; private set; }

        /// <summary>
        /// Current absolute position of the current row.
        /// VirtualGrid control represents only part of the clients list of operations that is currently visible.
        /// In case when number of rows is greater then number of rows that could be shown, scrollbar is an indicator
        /// for the user that can be used to shift object current row.
        /// Property CurrentRowPosition represents current row position in the client list. That means absolute row position
        /// that does not depend on current position of the scrollbar.
        /// Example: If current list of operations contains 200 rows and VirtualGrid displays 30 rows at the moment, property
        /// CurrentRowPosition could have value between 0 and 199. The row's position within the visible part could
        /// have value between 0 and 29.
        /// 
        /// CurrentRow represents current row object and has NULL value if there are no rows to display.
        /// </summary>
        internal int CurrentRowPosition
        {
            // This is an absolute index in the full list, not an on-screen handle. It is updated
            // by gvMain_FocusedRowChanged as scrollbar Value plus focused handle, by
            // SetRowPosition, and by Shift+PageUp/PageDown.
            get { return m_currentRowPosition; }
            // Setting goes through SetRowPosition, which clamps the value to 0..RowsCount-1 and
            // scrolls the window when the row is off screen.
            set {  SetRowPosition(value, preserveLocation:false); }
        }

        /// <summary>
        /// Backing flag for IsActiveSelectionEvent; gvMain_FocusedRowChanged only updates
        /// CurrentRow while it is true.
        /// </summary>
        bool m_isActiveSelectionEvent = true;

        /// <summary>
        /// Used to disable row selection event
        /// </summary>
        private bool IsActiveSelectionEvent
        {
            get { return m_isActiveSelectionEvent; }
            set
            {
                // Acting only on an actual change keeps repeated sets from adding or removing the
                // FocusedRowChanged subscription more than once.
                if (m_isActiveSelectionEvent != value)
                {
                    m_isActiveSelectionEvent = value;
                    if (m_isActiveSelectionEvent)
                        gvMain.FocusedRowChanged -= gvMain_FocusedRowChanged;
                    else
                        gvMain.FocusedRowChanged += gvMain_FocusedRowChanged;
                }
            }
        }

        /// <summary>
        /// Represents existing project may be null
        /// </summary>
        public ProjectViewModel Model { get; private set; }

        /// <summary>
        /// Method returns how many rows can fit in the visible part of the control
        /// </summary>
        /// <param name="view">The DevExpress GridView control</param>
        /// <returns>Number of rows that can fit</returns>
        public static int GetVisibleRowCount(GridView view)
        {
            // Without laid-out row info there is nothing to count, so 0 is returned.
            GridViewInfo viewInfo = view.GetViewInfo() as GridViewInfo;
            if (viewInfo == null || viewInfo.RowsInfo == null || viewInfo.RowsInfo.Count == 0)
                return 0;
            // The last laid-out row may be cut off by the bottom edge, and only fully visible rows
            // count. Example: 31 rows laid out with the last one partly shown gives 30.
            bool isLastRowVisible = view.IsRowVisible(viewInfo.RowsInfo[viewInfo.RowsInfo.Count - 1].RowHandle) == RowVisibleState.Visible;
            return viewInfo.RowsInfo.Count - (isLastRowVisible ? 0 : 1);
        }

        /// <summary>
        /// Represents number of row that will be visible in datagrid and scrollbar within datagrid
        /// </summary>
        public int RowsCount { get; private set; }

        #endregion

        #region  Methods
        /// <summary>
        /// Some of the columns are constantly being truncated. This function 'glues back' the columns.
        /// This function relies on gvMain BestFitMaxRowCount and BestFitMode. Defaults are set in Designer
        /// </summary>
        public void AutoResizeGridExColumns()
        {
            // Best fit runs first, then the resize path, which re-measures how many rows fit and
            // rebinds before fitting the columns again.
            gvMain.BestFitColumns();
            AxOptimizedGrid_Resize(null, null);
        }

        /// <summary>
        /// Initialize this grid with required parameters
        /// </summary>
        /// <param name="model"></param>
        public void ControlInitialize(ProjectViewModel model)
        {
            Model = model;

            // This is created before UpdateRowsCount because the rebind it triggers ends in
            // RestoreChecked, which reads CheckedRows. Calling this method again discards all
            // checks.
            CheckedRows = new SortedSet<int>();

            // Binding zero rows sets m_operationsInGrid to 0, hides the scrollbar and raises
            // CurrentRowChanged with a null CurrentRow.
            UpdateRowsCount(0);

            UpdateVisibleColumns();

            // Measures m_maxOperationsInGrid with placeholder rows; later UpdateRowsCount calls
            // use it to size the on-screen list.
            GetNoOfRowsThatCanFitInGrid();
            gvMain.RefreshData();

            // Removing before adding keeps a single Resize subscription when ControlInitialize is
            // called more than once.
            Resize -= AxOptimizedGrid_Resize;
            Resize += AxOptimizedGrid_Resize;
        }

        /// <summary>
        /// Update new number of virtual rows
        /// </summary>
        /// <param name="virtualRowCount">Number of 'virtual' rows that will be displayed in the grid</param>
        public bool UpdateRowsCount(int virtualRowCount)
        {
            try
            {
                // Calls from other threads are marshalled to the UI thread with a blocking Invoke
                // and return its result.
                if (InvokeRequired) return (bool)Invoke(new Func<int, bool>(UpdateRowsCount), virtualRowCount);

                int oldRowCount = RowsCount;

                RowsCount = virtualRowCount;

                // Rebinding resizes the placeholder list to min(rows that fit, RowsCount) and
                // reloads data only when that size changed.
                UpdateGridDatasource();
                
                // This is the step at which the total first exceeds what fits and the scrollbar
                // turns visible; the resize path then re-measures and rebinds. Example: with 20
                // fitting rows, going from 10 to 500 rows triggers it, while going from 400 to 500
                // does not.
                if (oldRowCount < m_maxOperationsInGrid && m_maxOperationsInGrid < RowsCount)
                {
                    AxOptimizedGrid_Resize(null, null);
                }

                return true;
            }
            catch
            {
                // Any exception during the update is swallowed and reported only as false.
                return false;
            }
        }

        /// <summary>
        /// Updates the visible columns.
        /// </summary>
        public void UpdateVisibleColumns()
        {
            // Before ControlInitialize there is no model, so the designer visibility is kept.
            if(Model == null)
                return;

            foreach (GridColumn column in gvMain.Columns)
            {
                // Every column's FieldName must be an OutputColumn member name. Enum.Parse throws
                // ArgumentException otherwise, and nothing here catches it.
                OutputColumn outCol = (OutputColumn)Enum.Parse(typeof(OutputColumn), column.FieldName);
                column.Visible = Model.GridVisibleColumns.Contains(outCol);
            }
        }
        #endregion  Methods

        #region Events

        /// <summary>
        /// Triggered when check state is changed
        /// </summary>
        public event EventHandler CheckedChanged;

        /// <summary>
        /// Handle check changed
        /// </summary>
        internal void OnCheckedChanged()
        {
            // Raised at the end of every RestoreChecked, so handlers run after each reload and
            // scroll, not only when the user checks rows.
            CheckedChanged?.Invoke(this,EventArgs.Empty);
        }

        /// <summary>
        /// Event triggered when current row changes
        /// </summary>
        public event EventHandler<EventArgs> CurrentRowChanged;

        /// <summary>
        /// Handle current row change
        /// </summary>
        internal void OnCurrentRowChanged()
        {
            // With no rows, the stored row and position are reset before listeners are told, so
            // they read null and 0.
            if (RowsCount == 0)
            {
                CurrentRow = null;
                m_currentRowPosition = 0;
            }
            CurrentRowChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised with the cursor position in screen coordinates when the context menu is requested
        /// over a data row.
        /// </summary>
        public event Action<Point> OnShowPopup;

        /// <summary>
        /// Handlers receive the on-screen wrapper list, the absolute index of its first row and the
        /// row count. They fill those wrappers in place, because the grid binds that same list.
        /// </summary>
        public event Action<IEnumerable<LogOperationWrapper>,int,int> RequestRow;  

        #endregion

        #region Private

        /// <summary>
        /// Represents current row position within the existing list of operations
        /// </summary>
        private int m_currentRowPosition = 0;

        /// <summary>
        /// Rows that fit fully in the grid at its current height, as measured by
        /// GetNoOfRowsThatCanFitInGrid; this does not depend on how many rows exist.
        /// </summary>
        int m_maxOperationsInGrid = 0;

        /// <summary>
        /// Number of operations that grid can show
        /// </summary>
        private int m_operationsInGrid = 0;
        
        /// <summary>
        /// Used to disable grid to enable datagrid check states
        /// </summary>
        private bool m_checkingDisabled = false;

        /// <summary>
        /// Gets / sets with which list of operations control acts at the moment
        /// </summary>
        private List<LogOperationWrapper> m_operations = new List<LogOperationWrapper>();

        /// <summary>
        /// Recalculate the number of rows that fit and refresh the grid
        /// </summary>
        private void AxOptimizedGrid_Resize(object sender, EventArgs e)
        {
            // Re-measuring first lets UpdateGridDatasource size the placeholder list from the new
            // height.
            GetNoOfRowsThatCanFitInGrid();
            UpdateGridDatasource();
            gvMain.BestFitColumns();
        }

        /// <summary>
        /// Copy users selection to checked rows, as we handle visibility of checkboxes, user selection state could be cleared
        /// </summary>
        private void CopyGridSelectionToChecked()
        {
            // Held while CheckedRows is rebuilt, so selection events raised meanwhile are ignored
            // by gvMain_SelectionChanged.
            m_checkingDisabled = true;
            
            //Clear prev current rows. It is assumed that current rows
            //state is cleared during scroll... 
            for (int i = 0; i < m_operationsInGrid; i++)
            {
                // Only the on-screen absolute positions are cleared, so checks on rows scrolled
                // out of view survive. Example: with the scrollbar at 40 and 30 rows on screen,
                // 40..69 are cleared, then a selected handle 3 is added back as 43.
                CheckedRows.Remove(ScreenToAbsolutePosition(i));
            }
            
            // The grid's current selection becomes the check state for the visible window.
            foreach (var rowHandle in gvMain.GetSelectedRows())
            {
                CheckedRows.Add(ScreenToAbsolutePosition(rowHandle));
            }
            m_checkingDisabled = false;
        }

        /// <summary>
        /// Handle keydown on grid
        /// </summary>
        private void gcMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl plus the numeric keypad plus key, with no other modifier, refits the columns.
            if (e.Handled == false && e.Control && !e.Alt && !e.Shift && e.KeyCode == Keys.Add)
            {
                AutoResizeGridExColumns();
                e.Handled = true;
                return;
            }

            // Not handling space to not to allow row checking from within grid control
            if (e.KeyCode == Keys.Space)
            {
                e.Handled = true;
                return;
            }

            // There is no valid focused row (int.MinValue is the grid's invalid handle), so there
            // is nothing to move from.
            if (gvMain.FocusedRowHandle == int.MinValue)
                return;

            switch (e.KeyCode)
            {
                case Keys.Down:
                    // Only at the last on-screen row does the window itself move; elsewhere the
                    // grid moves focus within its own rows.
                    if (gvMain.FocusedRowHandle == m_operationsInGrid - 1)
                    {
                        // With Shift, the row being left is marked before scrolling.
                        if (e.Shift)
                            CheckedRows.Add(ScreenToAbsolutePosition(gvMain.FocusedRowHandle));

                        ScrollScreen(1, down: true);

                        // The focused handle is unchanged but now maps one row further down, so
                        // this marks the newly reached row.
                        if (e.Shift)
                            CheckedRows.Add(ScreenToAbsolutePosition(gvMain.FocusedRowHandle));

                        // Re-applies CheckedRows to the shifted window so the grid selection
                        // matches the new rows.
                        RestoreChecked();
                    }

                    break;

                case Keys.Up:
                    // Mirrors Down: at the first on-screen row, the window moves up one row
                    // instead.
                    if (gvMain.FocusedRowHandle == 0)
                    {
                        if (e.Shift)
                            CheckedRows.Add(ScreenToAbsolutePosition(gvMain.FocusedRowHandle));

                        ScrollScreen(1, down: false);

                        if (e.Shift)
                            CheckedRows.Add(ScreenToAbsolutePosition(gvMain.FocusedRowHandle));

                        RestoreChecked();
                    }

                    break;

                case Keys.PageDown:
                    // At the last on-screen row, PageDown moves the window by one screenful
                    // instead.
                    if (gvMain.FocusedRowHandle == m_operationsInGrid - 1)
                    {
                        if (e.Shift)
                        {
                            // Shift moves the logical current row one screen ahead, clamped to the
                            // last row.
                            m_currentRowPosition += m_maxOperationsInGrid;
                            if (m_currentRowPosition >= RowsCount)
                                m_currentRowPosition = RowsCount - 1;

                            // Checks the next screenful by absolute index before scrolling.
                            // Example: with the scrollbar at 0, 30 rows fitting and 200 rows, rows
                            // 30..59 are added.
                            var baseValue = vsbVirtualScroller.Value + m_maxOperationsInGrid;
                            for (int i = baseValue; i < baseValue + m_maxOperationsInGrid; i++)
                            {
                                if (i < RowsCount)
                                    CheckedRows.Add(i);
                            }
                        }

                        // ScrollScreen clamps the move to RowsCount minus the on-screen count.
                        ScrollScreen(m_operationsInGrid, true);
                        RestoreChecked();
                    }
                    break;

                case Keys.PageUp:
                    // Mirrors PageDown at the first on-screen row.
                    if (gvMain.FocusedRowHandle == 0)
                    {
                        if (e.Shift)
                        {
                            m_currentRowPosition -= m_maxOperationsInGrid;
                            if (m_currentRowPosition < 0)
                                m_currentRowPosition = 0;

                            // Checks the previous screenful, skipping negative indices. Example:
                            // with the scrollbar at 10 and 30 rows fitting, the range is -20..9,
                            // so rows 0..9 are checked.
                            var baseValue = vsbVirtualScroller.Value - m_maxOperationsInGrid;
                            for (int i = baseValue; i < baseValue + m_maxOperationsInGrid; i++)
                            {
                                if (i >= 0)
                                    CheckedRows.Add(i);
                            }
                            e.Handled = true;
                        }

                        // A changed scrollbar value reloads the window through
                        // vsbVirtualScroller_ValueChanged, which also re-applies the checks.
                        ScrollScreen(m_operationsInGrid, false);
                    }
                    break;

                case Keys.Home:
                    // Ctrl+Home goes to absolute row 0; plain Home goes to the first on-screen
                    // row.
                    if (e.Control)
                        GoToBeginning();
                    else
                        SetRowPosition(vsbVirtualScroller.Value, false);
                    e.Handled = true;
                    break;

                case Keys.End:
                    // Ctrl+End goes to the last row, because SetRowPosition clamps RowsCount down
                    // to it; plain End goes to the last on-screen row.
                    if(e.Control)
                        GoToEnd();
                    else
                        SetRowPosition(vsbVirtualScroller.Value + m_operationsInGrid - 1, false);
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Handle mouse scroll
        /// </summary>
        private void gcMain_MouseWheel(object sender, MouseEventArgs e)
        {
            // Converts the wheel delta into rows, negated so that rolling up (positive delta)
            // scrolls up. Example: delta 120 with 3 lines per notch gives -(360/50) = -7, so the
            // window moves up 7 rows; integer division turns very small deltas into 0.
            int value = -(e.Delta * SystemInformation.MouseWheelScrollLines / 50);

            ScrollScreen(Math.Abs(value), value > 0);
            // Reloads the window and re-applies checks; when the value did change, the scrollbar's
            // own ValueChanged may already have done the same.
            vsbVirtualScroller_ValueChanged(null, null);
        }

        /// <summary>
        /// Calculate no of rows that grid can display
        /// </summary>
        private void GetNoOfRowsThatCanFitInGrid()
        {
            // Focus and selection events raised while placeholder lists are bound for measuring
            // are ignored.
            IsActiveSelectionEvent = false;
            m_checkingDisabled = true;

            List<LogOperationWrapper> operations = new List<LogOperationWrapper>();
            gcMain.DataSource = null;

            // Grows a list of empty wrappers five at a time until the grid can no longer show all
            // of them, then keeps the last measured count. Example: a grid fitting 30 rows stops
            // after binding 35, leaving m_maxOperationsInGrid at 30. The loop always runs at least
            // once, because the list starts empty.
            while (m_maxOperationsInGrid >= operations.Count)
            {
                for (int i = 0; i < 5; i++)
                {
                    operations.Add(new LogOperationWrapper());
                }

                gcMain.DataSource = operations;
                gcMain.RefreshDataSource();
                gcMain.ForceInitialize();

                m_maxOperationsInGrid = GetVisibleRowCount(gvMain);
                // The grid is unbound after each measurement; the resize path rebinds m_operations
                // afterwards.
                gcMain.DataSource = null;
            }

            IsActiveSelectionEvent = true;
            m_checkingDisabled = false;
        }

        /// <summary>
        /// Shortcut to move to the beginning of the grid
        /// </summary>
        private void GoToBeginning()
        {
            SetRowPosition(0, preserveLocation: false);
        }
        private void GoToEnd()
        {
            // RowsCount is one past the end; SetRowPosition clamps it to the last row.
            SetRowPosition(RowsCount, preserveLocation: false);
        }

        /// <summary>
        /// Solution to strange behavior of selector column on DevExpress grid. It was not refreshed not responding to the click. 
        /// This is implemented solution that responds to mouse click and react accordingly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvMain_Click(object sender, EventArgs e)
        {
            // Click carries no location, so the current cursor position is hit-tested instead.
            var vInfo = gvMain.CalcHitInfo(gcMain.PointToClient(MousePosition));

            if (!vInfo.InColumn) return;
            // Only a click on the header of the column captioned "Selection" toggles everything;
            // row clicks fall through.
            if (!vInfo.Column.Caption.Equals("Selection")) return;

            // Anything short of every row being checked becomes all checked; a fully checked set
            // is cleared.
            if (CheckedRows.Count != RowsCount)
            {
                CheckAll(true);
            }
            else
            {
                CheckAll(false);
            }
        }

        /// <summary>
        /// Check all / uncheck all operations
        /// </summary>
        /// <param name="check"></param>
        internal void CheckAll(bool check)
        {
            CheckedRows.Clear();

            if (check)
            {
                // Adds one set entry per absolute row, including rows never loaded, so the header
                // can compare the count with RowsCount.
                for (int i = 0; i < RowsCount; i++)
                {
                    CheckedRows.Add(i);
                }
            }

            RestoreChecked();
        }

        /// <summary>
        /// Paint cell contents
        /// </summary>
        private void gvMain_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Only bound wrapper rows get the custom painting.
            var row = gvMain.GetRow(e.RowHandle);
            if (!(row is LogOperationWrapper))
                return;

            GridCellInfo cell = e.Cell as GridCellInfo;
            // set's background to the cell- value required
            cell.Appearance.Options.UseBackColor = true;
            // The cell is given the skin's translation of the system window colour explicitly.
            Skin skin = CommonSkins.GetSkin(LookAndFeel);
            cell.Appearance.BackColor = skin.TranslateColor(SystemColors.Window);

            // The icon is chosen from the operation's display text and drawn beside it by the text
            // editor.
            if (e.Column.FieldName == "Operation")
            {
                ((TextEditViewInfo)(cell.ViewInfo)).ContextImage = LogCommon.GetLogOperationImage(e.DisplayText);
            }

            if (e.Column.FieldName == "PageId" || e.Column.FieldName == "SlotId")
            {
                // Empty page or slot values show N/A instead of a blank cell.
                if (string.IsNullOrEmpty(e.DisplayText))
                {
                    e.DisplayText = NA_STRING;
                }
            }
        }

        /// <summary>
        /// Draws the selection column's header check box, centred in the header, in the given state
        /// </summary>
        private static void DrawCheckBox(Graphics graphics, Rectangle bounds, CheckState state)
        {
            // Uses a fixed 13-pixel box centred in the header. Example: bounds of 24 x 20 at (0,0)
            // place the box at (5,3).
            const int size = 13;
            var box = new Rectangle(bounds.X + (bounds.Width - size) / 2, bounds.Y + (bounds.Height - size) / 2, size, size);
            // Indeterminate has no ButtonState of its own, so it is drawn as a checked box in the
            // inactive, greyed style.
            ControlPaint.DrawCheckBox(graphics, box, state == CheckState.Unchecked ? ButtonState.Normal
                : state == CheckState.Checked ? ButtonState.Checked : ButtonState.Checked | ButtonState.Inactive);
        }

        /// <summary>
        /// Draw column header
        /// </summary>
        private void gvMain_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            // Columns without a caption keep the default drawing.
            if (e.Column == null || String.IsNullOrEmpty(e.Column.Caption))
                return;

            if (e.Column.Caption.Equals("Selection"))
            {
                // The state is Unchecked when nothing is checked, Checked when the count equals
                // RowsCount, and Indeterminate otherwise; CheckedRows is still null before
                // ControlInitialize.
                CheckState state = CheckState.Unchecked;
                if (CheckedRows != null)
                {
                    if (CheckedRows.Count == RowsCount)
                        state = CheckState.Checked;
                    else if (CheckedRows.Count > 0)
                        state = CheckState.Indeterminate;
                }

                // Inner elements such as the sort glyph are removed, so only the header background
                // is drawn under the custom box.
                e.Info.InnerElements.Clear();
                e.Painter.DrawObject(e.Info);

                DrawCheckBox(e.Graphics, e.Bounds, state);
                
                // Handled stops the default header drawing.
                e.Handled = true;
            }
            else if (e.Column.Caption.Equals("Begin time"))
            {
                // The sort-glyph painter is read by reflection from a non-public ElementsPainter
                // property, so this depends on DevExpress internals. The header always shows an
                // ascending glyph regardless of sort state, since AllowSort is off in the view.
                GridElementsPainter painter =
                    e.Info.GetType().GetProperty("ElementsPainter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(e.Info, null)
                        as GridElementsPainter;

                // Clear all inner elements.
                e.Info.InnerElements.Clear();

                // Add a sorted shape element.
                e.Info.InnerElements.Add(painter.SortedShape, new SortedShapeObjectInfoArgs { Ascending = true, UseAlternateShapes = false });

                // Calculate the bounds for inner elements.
                Rectangle r = new Rectangle(e.Info.Bounds.X, e.Info.Bounds.Y, e.Info.Bounds.Width - 3, e.Info.Bounds.Height);
                e.Info.InnerElements.CalcBounds(e.Info, e.Cache, r, e.Bounds);

                // Draw the elements.
                e.Painter.DrawObject(e.Info);

                e.Handled = true;
            }
        }

        /// <summary>
        /// Handle row change
        /// </summary>
        private void gvMain_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Ignored while scrolling or rebinding code has cleared IsActiveSelectionEvent.
            if (IsActiveSelectionEvent)
            {
                if (vsbVirtualScroller != null && gvMain != null && gvMain.FocusedRowHandle != int.MinValue)
                {
                    // Absolute position is the first on-screen row plus the focused handle.
                    // Example: scrollbar at 170 and handle 29 give 199.
                    m_currentRowPosition = vsbVirtualScroller.Value + gvMain.FocusedRowHandle;
                    // CurrentRow is a new wrapper constructed from the focused one, not the bound
                    // instance, which is reused for other rows when the window scrolls.
                    CurrentRow = new LogOperationWrapper(gvMain.GetFocusedRow() as LogOperationWrapper);
                }
                else
                    CurrentRow = null;

                OnCurrentRowChanged();
            }
        }

        /// <summary>
        /// Handle key up
        /// </summary>
        private void gvMain_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+A checks every row, not just the on-screen ones.
            if (e.Control && e.KeyCode == Keys.A)
            {
                CheckAll(true);
            }
        }

        /// <summary>
        /// Handle mouse up in data grid
        /// </summary>
        private void gvMain_MouseUp(object sender, MouseEventArgs e)
        {
            // Hit-tests the current cursor position; releases outside data rows do nothing.
            var vInfo = gvMain.CalcHitInfo(gcMain.PointToClient(MousePosition));

            if (!vInfo.InRow) return;

            var shift = (ModifierKeys & Keys.Shift) == Keys.Shift;
            var alt = (ModifierKeys & Keys.Alt) == Keys.Alt;
            var control = (ModifierKeys & Keys.Control) == Keys.Control;

            // A plain or Ctrl click sets the anchor for later Shift/Alt ranges. Because == binds
            // tighter than |, this reads as (no modifiers) or Ctrl.
            if (ModifierKeys == Keys.None | control)
            {
                m_lastPivotRow = CurrentRowPosition;
            }

            // A plain click outside the selector column can reset the grid selection, so
            // CheckedRows is re-applied unchanged.
            if ((!vInfo.Column.Caption.Equals("Selection")) && !shift && !alt)
            {
                RestoreChecked();

                return;
            }

            // Shift adds, and Alt removes, every row between the anchor and the current row,
            // inclusive in either direction. Example: anchor 10 and current 4 give a difference of
            // 6, so rows 4..10 are affected.
            if (shift | alt)
            {
                var difference = m_lastPivotRow - CurrentRowPosition;

                var minRow = m_lastPivotRow;
                var maxRow = CurrentRowPosition;

                if (difference > 0)
                {
                    minRow = CurrentRowPosition;
                    maxRow = m_lastPivotRow;
                }

                if (!alt)
                {
                    for (int i = minRow; i <= maxRow; i++)
                    {
                        CheckedRows.Add(i);
                    }
                }
                else
                {
                    for (int i = minRow; i <= maxRow; i++)
                    {
                        CheckedRows.RemoveWhere(p => p == i);
                    }
                }

                RestoreChecked();
            }
        }

        /// <summary>
        /// Handle popup menu show
        /// </summary>
        private void gvMain_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (OnShowPopup != null && e.HitInfo.InRow)
            {
                OnShowPopup(MousePosition);
            }
        }

        /// <summary>
        /// Handle grid selection event
        /// </summary>
        private void gvMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignored while RestoreChecked or CopyGridSelectionToChecked changes the selection, so
            // programmatic selection does not feed back into CheckedRows.
            if(m_checkingDisabled)
                return;

            // Only Add and Remove copy the grid selection; other actions, such as Refresh, just
            // re-apply CheckedRows.
            switch(e.Action)
            {
                case CollectionChangeAction.Add:
                    CopyGridSelectionToChecked();

                    break;

                case CollectionChangeAction.Remove:
                    CopyGridSelectionToChecked();

                    break;
            }

            RestoreChecked();
        }

        /// <summary>
        /// Request missing rows
        /// </summary>
        /// <param name="operations">List to be filled with operations</param>
        /// <param name="fromPosition">Absolute position of the first requested row</param>
        /// <param name="numberOfRows">Number of requested rows</param>
        private void OnRequestData(IEnumerable<LogOperationWrapper> operations, int fromPosition, int numberOfRows)
        {
            RequestRow?.Invoke(operations, fromPosition, numberOfRows);
        }

        /// <summary>
        /// Restore grid visible selection state
        /// </summary>
        private void RestoreChecked()
        {
            // Set so the ClearSelection and SelectRow calls below do not re-enter
            // gvMain_SelectionChanged.
            m_checkingDisabled = true;

            gvMain.ClearSelection();

            for (int i = 0; i < m_operations.Count; i++)
            {
                var absolutePosition = ScreenToAbsolutePosition(i);

                bool isChecked = CheckedRows.Contains(absolutePosition);
                // Both the wrapper's Checked flag and the grid selection come from the absolute
                // check set.
                m_operations[i].Checked = isChecked;

                // The list index is mapped to a row handle through the view rather than used
                // directly.
                var rowHandle = gvMain.GetRowHandle(i);
                if (isChecked)
                    gvMain.SelectRow(rowHandle);

            }

            gcMain.Refresh();

            m_checkingDisabled = false;

            OnCheckedChanged();
        }

        /// <summary>
        /// Scrollbar Value is the absolute index of on-screen row 0. Example: value 40 and row 3
        /// give 43.
        /// </summary>
        private int ScreenToAbsolutePosition(int onScreenRow)
        {
            return onScreenRow + vsbVirtualScroller.Value;
        }



        /// <summary>
        /// Scroll screen using keyboard keys
        /// </summary>
        /// <param name="value">Value to scrol</param>
        /// <param name="down">Scroll down / up</param>
        private void ScrollScreen(int value, bool down)
        {
            // Suppresses focus handling while the scrollbar moves; RefreshGrid, run by
            // ValueChanged, sets and clears the same flag itself.
            IsActiveSelectionEvent = false;

            if (down)
            {
                // Scrolling down is capped so the window's last row is the list's last row.
                // Example: with 200 rows and 30 on screen, value 165 plus 10 becomes 170.
                if (vsbVirtualScroller.Value + value <= RowsCount - m_operationsInGrid)
                {
                    vsbVirtualScroller.Value += value;
                }
                else
                    vsbVirtualScroller.Value = RowsCount - m_operationsInGrid;
            }
            else
            {
                // Scrolling up is floored at the scrollbar minimum, which UpdateScrollBar sets to
                // 0.
                if (vsbVirtualScroller.Value - value > vsbVirtualScroller.Minimum)
                {
                    vsbVirtualScroller.Value -= value;
                }
                else
                {
                    vsbVirtualScroller.Value = vsbVirtualScroller.Minimum;

                }
            }
            IsActiveSelectionEvent = true;
        }

        /// <summary>
        /// Set grid icons
        /// </summary>
        private void SetIcons()
        {
            // Sets the default image for the Operation editor; gvMain_CustomDrawCell replaces it
            // per cell from the operation text.
            riteOperation.ContextImageOptions.Image =  Icons.EvnoRo.Small();
        }

        /// <summary>
        /// Set new row position
        /// </summary>
        /// <param name="position">New row position</param>
        /// <param name="preserveLocation">Should we preserve row location if possible</param>
        private void SetRowPosition(int position, bool preserveLocation)
        {
            //if new position is not within bounds, update position
            if (position >= RowsCount)
            {
                // With RowsCount 0 this yields -1, which the next check raises to 0.
                position = RowsCount - 1;
            }

            if (position < 0)
            {
                position = 0;
            }

            // For the same row again, only the check display is refreshed, and no
            // CurrentRowChanged is raised.
            if (m_currentRowPosition == position)
            {
                RestoreChecked();
                return;
            }

            m_currentRowPosition = position;

            // The window moves only when the row is off screen.
            if (position < vsbVirtualScroller.Value || position >= vsbVirtualScroller.Value + m_operationsInGrid)
            {
                // By default the row is placed mid-window; preserveLocation puts it on the bottom
                // row instead. The value is then clamped to 0..RowsCount minus the on-screen
                // count. Example: with 200 rows and 30 on screen, position 199 gives 184, clamped
                // to 170; position 100 gives 85.
                var vsbValue = position - m_operationsInGrid / 2;

                if (preserveLocation)
                    vsbValue = position - (m_operationsInGrid - 1);

                var finalValue = Math.Max(0, vsbValue);
                vsbVirtualScroller.Value = finalValue + m_operationsInGrid > RowsCount ? RowsCount - m_operationsInGrid : finalValue;
                
            }
            else
            {
                // Inside the window there is no scroll reload, so checks are re-applied here.
                RestoreChecked();
            }


            // Focus moves to the row's on-screen handle. Example: position 199 with value 170
            // gives handle 29.
            gvMain.FocusedRowHandle = position - vsbVirtualScroller.Value;

            OnCurrentRowChanged();
        }

        /// <summary>
        /// Sets control tooltips
        /// </summary>
        private void SetTooltips()
        {
            foreach (GridColumn column in gvMain.Columns)
            {
                try
                {
                    // Columns whose FieldName is not an OutputColumn name throw in Enum.Parse and
                    // get no tooltip.
                    var col = Enum.Parse(typeof(OutputColumn), column.FieldName);
                    if (col != null)
                        column.ToolTip = LogGridColumns.GetColumnDescription((OutputColumn)col);
                }
                catch
                {
                    //Not an OutputColumn column. Pass
                }
            }
        }

        /// <summary>
        /// Binds the on-screen placeholder list, sized to min(rows that fit, RowsCount), updates
        /// the scrollbar, and reloads data only when that size changed; it always returns true.
        /// </summary>
        private bool UpdateGridDatasource()
        {
            // An empty window before this call means there is no focused row to keep; once rows
            // appear, the focus handler is run by hand below.
            bool keepLocation = m_operationsInGrid == 0;

            // Example: 30 rows fit and RowsCount is 12, giving 12 on-screen rows and a hidden
            // scrollbar.
            int numberOfRows = m_maxOperationsInGrid;

            if (m_maxOperationsInGrid > RowsCount)
                numberOfRows = RowsCount;

            bool numberOfRowsChanged = m_operationsInGrid != numberOfRows;

            if (numberOfRowsChanged)
            {
                m_operationsInGrid = numberOfRows;

                // A new list of empty wrappers replaces the old one, so loaded values are dropped
                // until RefreshGrid requests them again.
                m_operations = new List<LogOperationWrapper>();
                for (int i = 0; i < m_operationsInGrid; i++)
                {
                    m_operations.Add(new LogOperationWrapper());
                }
            }

            IsActiveSelectionEvent = false;
            gcMain.DataSource = m_operations;

            UpdateScrollBar();

            // Listeners are notified before the data reload; with zero rows this clears
            // CurrentRow.
            OnCurrentRowChanged();
            // An unchanged size skips RequestRow and only re-applies checks.
            RefreshGrid(numberOfRowsChanged);

            IsActiveSelectionEvent = true;

            // The first time rows appear, this sets CurrentRow from the focused row. It runs after
            // the flag is back on, so the handler does not ignore it.
            if (keepLocation && numberOfRowsChanged)
                gvMain_FocusedRowChanged(null, null);

            return true;
        }

        /// <summary>
        /// Refresh grid data and restore checked rows
        /// </summary>
        internal void RefreshGrid(bool rereadData = true)
        {
            IsActiveSelectionEvent = false;

            // Fills m_operations in place, starting at absolute index scrollbar Value.
            if (rereadData)
                OnRequestData(m_operations, vsbVirtualScroller.Value, m_operations.Count);

            // The grid re-reads the same list object, so the changed wrapper contents show up.
            gvMain.RefreshData();
            RestoreChecked();
            IsActiveSelectionEvent = true;
        }

        /// <summary>
        /// Update scrollbar position / values
        /// </summary>
        private void UpdateScrollBar()
        {
            // Keeps scrollbar changes made here from triggering a reload through
            // vsbVirtualScroller_ValueChanged.
            m_disableScrollerEvent = true;
            vsbVirtualScroller.Minimum = 0;
            // The scrollbar shows only when rows exceed the screen. Example with 200 rows and 30
            // on screen: Maximum 199, LargeChange 30, Value capped at 170.
            vsbVirtualScroller.Visible = RowsCount > m_operationsInGrid;
            if (vsbVirtualScroller.Visible)
            {
                vsbVirtualScroller.Maximum = RowsCount - 1;
                vsbVirtualScroller.LargeChange = m_operationsInGrid;

                if (vsbVirtualScroller.Value > RowsCount - m_operationsInGrid)
                {
                    vsbVirtualScroller.Value = RowsCount - m_operationsInGrid;
                }
            }
            else
            {
                // A hidden scrollbar rests at 0, so on-screen rows map to absolute rows
                // 0..RowsCount-1.
                vsbVirtualScroller.Value = 0;
                vsbVirtualScroller.Maximum = 0;
            }

            m_disableScrollerEvent = false;
        }

        /// <summary>
        /// Scrollbar position changed, request new operations and show them
        /// </summary>
        private void vsbVirtualScroller_ValueChanged(object sender, EventArgs e)
        {
            if (m_disableScrollerEvent)
                return;

            // Every user or programmatic scroll reloads the window from the new first row and
            // re-applies checks.
            RefreshGrid();
        }

        /// <summary>
        /// NA string constant
        /// </summary>
        private const string NA_STRING = "N/A";

        /// <summary>
        /// Set by UpdateScrollBar while it adjusts the scrollbar's range and value.
        /// </summary>
        private bool m_disableScrollerEvent = false;

        /// <summary>
        /// Absolute row of the last plain or Ctrl click; it anchors Shift/Alt mouse ranges.
        /// </summary>
        private int m_lastPivotRow = 0;

        #endregion


        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer-created components together with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Designer layout: the scrollbar is docked right beside a fill-docked grid, and its large
        /// Maximum is replaced by UpdateScrollBar. The view uses CheckBoxRowSelect multi-selection,
        /// disables sorting, filtering, grouping, editing and clipboard copy, and wires the
        /// handlers above.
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
            this.gvMain.OptionsSelection.EnableAppearanceFocusedRow = false;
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
            this.gvMain.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gvMain_KeyUp);
            this.gvMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gvMain_MouseUp);
            this.gvMain.Click += new System.EventHandler(this.gvMain_Click);
            // 
            // gcOpeartion
            // 
            this.gcOpeartion.Caption = "Operation";
            this.gcOpeartion.ColumnEdit = this.riteOperation;
            this.gcOpeartion.FieldName = "Operation";
            this.gcOpeartion.MinWidth = 40;
            this.gcOpeartion.Name = "gcOpeartion";
            this.gcOpeartion.Visible = true;
            this.gcOpeartion.VisibleIndex = 1;
            // 
            // riteOperation
            // 
            this.riteOperation.Name = "riteOperation";
            // 
            // gcAffectedObjectSchema
            // 
            this.gcAffectedObjectSchema.Caption = "Schema";
            this.gcAffectedObjectSchema.FieldName = "AffectedObjectSchema";
            this.gcAffectedObjectSchema.MinWidth = 40;
            this.gcAffectedObjectSchema.Name = "gcAffectedObjectSchema";
            this.gcAffectedObjectSchema.Visible = true;
            this.gcAffectedObjectSchema.VisibleIndex = 2;
            // 
            // gcAffectedObjectName
            // 
            this.gcAffectedObjectName.Caption = "Object";
            this.gcAffectedObjectName.FieldName = "AffectedObjectName";
            this.gcAffectedObjectName.MinWidth = 40;
            this.gcAffectedObjectName.Name = "gcAffectedObjectName";
            this.gcAffectedObjectName.Visible = true;
            this.gcAffectedObjectName.VisibleIndex = 3;
            // 
            // gcState
            // 
            this.gcState.Caption = "State";
            this.gcState.FieldName = "State";
            this.gcState.MinWidth = 40;
            this.gcState.Name = "gcState";
            this.gcState.Visible = true;
            this.gcState.VisibleIndex = 4;
            // 
            // gcUser
            // 
            this.gcUser.Caption = "User";
            this.gcUser.FieldName = "User";
            this.gcUser.MinWidth = 40;
            this.gcUser.Name = "gcUser";
            this.gcUser.Visible = true;
            this.gcUser.VisibleIndex = 5;
            // 
            // gcBeginTime
            // 
            this.gcBeginTime.Caption = "Begin time";
            this.gcBeginTime.FieldName = "BeginTime";
            this.gcBeginTime.MinWidth = 40;
            this.gcBeginTime.Name = "gcBeginTime";
            this.gcBeginTime.Visible = true;
            this.gcBeginTime.VisibleIndex = 6;
            // 
            // gcEndTime
            // 
            this.gcEndTime.Caption = "End time";
            this.gcEndTime.FieldName = "EndTime";
            this.gcEndTime.MinWidth = 40;
            this.gcEndTime.Name = "gcEndTime";
            this.gcEndTime.Visible = true;
            this.gcEndTime.VisibleIndex = 7;
            // 
            // gcDescription
            // 
            this.gcDescription.Caption = "Transaction name";
            this.gcDescription.FieldName = "Description";
            this.gcDescription.MinWidth = 40;
            this.gcDescription.Name = "gcDescription";
            this.gcDescription.Visible = true;
            this.gcDescription.VisibleIndex = 8;
            // 
            // gcTransactionId
            // 
            this.gcTransactionId.Caption = "Transaction ID";
            this.gcTransactionId.FieldName = "TransactionId";
            this.gcTransactionId.MinWidth = 40;
            this.gcTransactionId.Name = "gcTransactionId";
            this.gcTransactionId.Visible = true;
            this.gcTransactionId.VisibleIndex = 9;
            // 
            // gcTransactionDuration
            // 
            this.gcTransactionDuration.Caption = "Transaction duration";
            this.gcTransactionDuration.FieldName = "TransactionDuration";
            this.gcTransactionDuration.MinWidth = 40;
            this.gcTransactionDuration.Name = "gcTransactionDuration";
            this.gcTransactionDuration.Visible = true;
            this.gcTransactionDuration.VisibleIndex = 10;
            // 
            // gcLsn
            // 
            this.gcLsn.Caption = "LSN";
            this.gcLsn.FieldName = "Lsn";
            this.gcLsn.MinWidth = 40;
            this.gcLsn.Name = "gcLsn";
            this.gcLsn.Visible = true;
            this.gcLsn.VisibleIndex = 11;
            // 
            // gcSpid
            // 
            this.gcSpid.Caption = "SPID";
            this.gcSpid.FieldName = "Spid";
            this.gcSpid.MinWidth = 40;
            this.gcSpid.Name = "gcSpid";
            this.gcSpid.Visible = true;
            this.gcSpid.VisibleIndex = 12;
            // 
            // gcUserIdOrSid
            // 
            this.gcUserIdOrSid.Caption = "User ID";
            this.gcUserIdOrSid.FieldName = "UserIdOrSid";
            this.gcUserIdOrSid.MinWidth = 40;
            this.gcUserIdOrSid.Name = "gcUserIdOrSid";
            this.gcUserIdOrSid.Visible = true;
            this.gcUserIdOrSid.VisibleIndex = 13;
            // 
            // gcPageId
            // 
            this.gcPageId.Caption = "Page ID";
            this.gcPageId.FieldName = "PageId";
            this.gcPageId.MinWidth = 40;
            this.gcPageId.Name = "gcPageId";
            this.gcPageId.Visible = true;
            this.gcPageId.VisibleIndex = 14;
            // 
            // gcSlotId
            // 
            this.gcSlotId.Caption = "Slot ID";
            this.gcSlotId.FieldName = "SlotId";
            this.gcSlotId.MinWidth = 40;
            this.gcSlotId.Name = "gcSlotId";
            this.gcSlotId.Visible = true;
            this.gcSlotId.VisibleIndex = 15;
            // 
            // gcPreviousLsn
            // 
            this.gcPreviousLsn.Caption = "Previous LSN";
            this.gcPreviousLsn.FieldName = "PreviousLsn";
            this.gcPreviousLsn.MinWidth = 40;
            this.gcPreviousLsn.Name = "gcPreviousLsn";
            this.gcPreviousLsn.Visible = true;
            this.gcPreviousLsn.VisibleIndex = 16;
            // 
            // gcParentObjectName
            // 
            this.gcParentObjectName.Caption = "Parent object";
            this.gcParentObjectName.FieldName = "ParentObjectName";
            this.gcParentObjectName.MinWidth = 40;
            this.gcParentObjectName.Name = "gcParentObjectName";
            this.gcParentObjectName.Visible = true;
            this.gcParentObjectName.VisibleIndex = 17;
            // 
            // gcParentObjectSchema
            // 
            this.gcParentObjectSchema.Caption = "Parent schema";
            this.gcParentObjectSchema.FieldName = "ParentObjectSchema";
            this.gcParentObjectSchema.MinWidth = 40;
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
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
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

        #region Generated Fields

        /// <summary>
        /// Its Value is the absolute index of the first on-screen row; every screen-to-absolute
        /// mapping goes through it.
        /// </summary>
        private DevExpress.XtraEditors.VScrollBar vsbVirtualScroller;
        private DevExpress.XtraGrid.GridControl gcMain;
        /// <summary>
        /// Bound only to m_operations, so its row handles are on-screen positions.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gvMain;
        /// <summary>
        /// Editor of the Operation column, which carries the per-cell context image.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riteOperation;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riceCheck;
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



        #endregion
    }
    #endregion
}
