using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Controls.Project;
using SelsaRen.Log.Gui.Properties;
using DevExpress.Data;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using LocalAuditorForLogClient;

namespace SelsaRen.Log.Gui.Controls.Grid
{
    /// <summary>
    /// Grid diaplayed in transaction list window
    /// </summary>
    /// <seealso cref="DevExpress.XtraEditors.XtraUserControl" />
    public partial class VirtualGrid : XtraUserControl
    {
        /// <summary>
        /// N/A string
        /// </summary>
        private const string NA_STRING = "N/A";

        #region Private members

        /// <summary>
        /// The m checking disabled
        /// </summary>
        private bool m_checkingDisabled;

        /// <summary>
        /// The m current row position
        /// </summary>
        private int m_currentRowPosition;

        /// <summary>
        /// The m disable scroller event
        /// </summary>
        private bool m_disableScrollerEvent;

        /// <summary>
        /// The m edit
        /// </summary>
        private RepositoryItemCheckEdit m_edit;

        /// <summary>
        /// The m grid height
        /// </summary>
        private int m_gridHeight;

        /// <summary>
        /// The m is active selection event
        /// </summary>
        private bool m_isActiveSelectionEvent = true;

        /// <summary>
        /// The m last pivot row
        /// </summary>
        private int m_lastPivotRow;

        /// <summary>
        /// The m maximum operations in grid
        /// </summary>
        private int m_maxOperationsInGrid;

        /// <summary>
        /// The m operations
        /// </summary>
        private List<LogOperationWrapper> m_operations = new List<LogOperationWrapper>();

        /// <summary>
        /// The m operations in grid
        /// </summary>
        private int m_operationsInGrid;

        #endregion 

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualGrid"/> class.
        /// </summary>
        public VirtualGrid()
        {
            // CurrentRow starts empty, so listeners see no row until the grid has focused one.
            CurrentRow = null;
            InitializeComponent();
            SetTooltips();
            gcMain.MouseWheel += gcMain_MouseWheel;
        }

        #endregion 

        #region Events

        /// <summary>
        /// Occurs when [checked changed].
        /// </summary>
        public event EventHandler CheckedChanged;

        /// <summary>
        /// Occurs when [current row changed].
        /// </summary>
        public event EventHandler<EventArgs> CurrentRowChanged;

        /// <summary>
        /// Occurs when [display popup].
        /// </summary>
        public event Action<Point> OnShowPopup;

        /// <summary>
        /// Data is requested event
        /// </summary>
        public event Action<IEnumerable<LogOperationWrapper>, int, int> RequestRow;

        #endregion

        #region Properties

        /// <summary>
        /// Model property
        /// </summary>
        /// <value>
        /// The model.
        /// </value>
        public ProjectViewModel Model { get; private set; }

        /// <summary>
        /// Gets the rows count.
        /// </summary>
        /// <value>
        /// The rows count.
        /// </value>
        public int RowsCount { get; private set; }

        /// <summary>
        /// Registry of checked logoperations
        /// </summary>
        /// <value>
        /// The checked rows.
        /// </value>
        internal SortedSet<int> CheckedRows { get; private set; }

        /// <summary>
        /// The current row
        /// </summary>
        /// <value>
        /// The current row.
        /// </value>
        internal LogOperationWrapper CurrentRow { get; private set; }

        /// <summary>
        /// Gets or sets the current row position.
        /// </summary>
        /// <value>
        /// The current row position.
        /// </value>
        internal int CurrentRowPosition
        {
            get
            {
                return m_currentRowPosition;
            }

            set
            {
                SetRowPosition(value, false);
            }
        }

        /// <summary>
        /// Gets if selection event should be handled or not
        /// </summary>
        private bool IsActiveSelectionEvent
        {
            get { return m_isActiveSelectionEvent; }
            set
            {
                if (m_isActiveSelectionEvent != value)
                {
                    m_isActiveSelectionEvent = value;
                    if (m_isActiveSelectionEvent)
                    {
                        gvMain.FocusedRowChanged -= gvMain_FocusedRowChanged;
                    }
                    else
                    {
                        gvMain.FocusedRowChanged += gvMain_FocusedRowChanged;
                    }
                }
            }
        }

        #endregion 

        #region Public methods

        /// <summary>
        /// Gets the visible row count.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <returns>
        /// Count of the visible rows
        /// </returns>
        public static int GetVisibleRowCount(GridView view)
        {
            var viewInfo = view.GetViewInfo() as GridViewInfo;
            if (viewInfo == null ||
                viewInfo.RowsInfo == null ||
                viewInfo.RowsInfo.Count == 0)
            {
                return 0;
            }

            var fullRow =
                view.IsRowVisible(viewInfo.RowsInfo[viewInfo.RowsInfo.Count - 1].RowHandle) ==
                RowVisibleState.Visible;

            // A partly cut-off last row is not counted, so m_maxOperationsInGrid only covers rows
            // that are fully visible.
            return viewInfo.RowsInfo.Count - (fullRow ? 0 : 1);
        }

        /// <summary>
        /// Auto resizes grid columns
        /// </summary>
        public void AutoResizeGridExColumns()
        {
            gvMain.BestFitColumns();
        }

        /// <summary>
        /// Controls initialize.
        /// </summary>
        /// <param name="model">The model.</param>
        public void ControlInitialize(ProjectViewModel model)
        {
            this.Model = model;
            this.CheckedRows = new SortedSet<int>();

            this.UpdateRowsCount(0);
            this.UpdateVisibleColumns();
            this.GetNoOfRowsThatCanFitInGrid();
            this.gvMain.RefreshData();

            // Unsubscribing first means repeated calls to ControlInitialize leave only one Resize
            // handler attached.
            this.Resize -= this.AxOptimizedGrid_Resize;
            this.Resize += this.AxOptimizedGrid_Resize;
        }

        /// <summary>
        /// Updates the rows count.
        /// </summary>
        /// <param name="virtualRowCount">The virtual row count.</param>
        public bool UpdateRowsCount(int virtualRowCount)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Calls from other threads are marshalled to the UI thread. Any exception
                    // during the update makes the method return false.
                    return (bool)this.Invoke(
                            new Func<int, bool>(this.UpdateRowsCount),
                            new object[] { virtualRowCount });
                }

                this.RowsCount = virtualRowCount;
                this.UpdateGridDatasource();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Updates the visible columns.
        /// </summary>
        public void UpdateVisibleColumns()
        {
            if (Model == null)
            {
                return;
            }

            foreach (GridColumn column in this.gvMain.Columns)
            {
                // Enum.Parse throws if a column's FieldName is not a Column member, so every grid
                // column must have a matching enum name.
                var gridColumn = (Column)Enum.Parse(typeof(Column), column.FieldName);
                column.Visible = Model.GridVisibleColumns.Contains(gridColumn);
            }
        }

        /// <summary>
        /// Checks all.
        /// </summary>
        /// <param name="check">if set to <c>true</c> [check].</param>
        internal void CheckAll(bool check)
        {
            CheckedRows.Clear();
            if (check)
            {
                // Adds every absolute index to the set, so the cost grows with RowsCount.
                for (int i = 0; i < RowsCount; i++)
                {
                    CheckedRows.Add(i);
                }
            }

            RestoreChecked();
        }

        /// <summary>
        /// Called when [checked changed].
        /// </summary>
        internal void OnCheckedChanged()
        {
            if (CheckedChanged != null)
            {
                CheckedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called when [current row changed].
        /// </summary>
        internal void OnCurrentRowChanged()
        {
            // With no rows, the current row is reset before listeners are notified.
            if (RowsCount == 0)
            {
                CurrentRow = null;
                m_currentRowPosition = 0;
            }
            
            if (CurrentRowChanged != null)
            {
                CurrentRowChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Refreshes the grid
        /// </summary>
        /// <param name="rereadData">if set to <c>true</c> [reread data].</param>
        internal void RefreshGrid(bool rereadData = true)
        {
            // Reads the window starting at the scroller Value into m_operations. The handler
            // receives the list itself and the number of rows to fill.
            IsActiveSelectionEvent = false;
            if (rereadData)
            {
                this.OnRequestData(this.m_operations, vsbVirtualScroller.Value, this.m_operations.Count);
            }

            this.gvMain.RefreshData();
            this.RestoreChecked();
            IsActiveSelectionEvent = true;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Handles the Resize event of the AxOptimizedGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void AxOptimizedGrid_Resize(object sender, EventArgs e)
        {
            // Data is rebound and columns are refitted only when the number of rows that fit has
            // been measured again.
            if (this.GetNoOfRowsThatCanFitInGrid())
            {
                this.UpdateGridDatasource();
                this.gvMain.BestFitColumns();
            }
        }

        /// <summary>
        /// Copies the grid selection to checked.
        /// </summary>
        private void CopyGridSelectionToChecked()
        {
            m_checkingDisabled = true;
            // Only the checks inside the visible window are replaced by the grid selection. Checks
            // on rows scrolled out of view are kept.
            for (int i = 0; i < m_operationsInGrid; i++)
            {
                CheckedRows.Remove(ScreenToAbsolutePosition(i));
            }

            foreach (int index in gvMain.GetSelectedRows())
            {
                CheckedRows.Add(ScreenToAbsolutePosition(index));
            }

            m_checkingDisabled = false;
        }

        /// <summary>
        /// Handles the KeyDown event of the gcMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
        private void gcMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Handled && e.Control && !e.Alt && !e.Shift && e.KeyCode == Keys.Add)
            {
                AutoResizeGridExColumns();
                e.Handled = true;
                return;
            }

            // Space is consumed so it doesn't change the row selection.
            if (e.KeyCode == Keys.Space)
            {
                e.Handled = true;
                return;
            }

            // Keyboard navigation is skipped when no row has focus.
            if (gvMain.FocusedRowHandle == int.MinValue)
            {
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Down:
                    // Only at the bottom row is the window moved. Within the window, the grid
                    // moves focus itself. With Shift, the rows before and after the move are both
                    // checked.
                    if (gvMain.FocusedRowHandle == m_operationsInGrid - 1)
                    {
                        if (e.Shift)
                        {
                            CheckedRows.Add(ScreenToAbsolutePosition(gvMain.FocusedRowHandle));
                        }

                        ScrollScreen(1, true);
                        if (e.Shift)
                        {
                            CheckedRows.Add(ScreenToAbsolutePosition(gvMain.FocusedRowHandle));
                        }

                        RestoreChecked();
                    }

                    break;

                case Keys.Up:
                    // Only at the top row is the window scrolled up by one.
                    if (gvMain.FocusedRowHandle == 0)
                    {
                        if (e.Shift)
                        {
                            CheckedRows.Add(ScreenToAbsolutePosition(gvMain.FocusedRowHandle));
                        }

                        ScrollScreen(1, false);
                        if (e.Shift)
                        {
                            CheckedRows.Add(ScreenToAbsolutePosition(gvMain.FocusedRowHandle));
                        }

                        RestoreChecked();
                    }

                    break;

                case Keys.PageDown:
                    if (gvMain.FocusedRowHandle == m_operationsInGrid - 1)
                    {
                        if (e.Shift)
                        {
                            // Shift+PageDown moves the current position down one screen, capped at
                            // the last row, and checks the rows of the next screen that exist.
                            m_currentRowPosition += m_maxOperationsInGrid;
                            if (m_currentRowPosition >= RowsCount)
                            {
                                m_currentRowPosition = RowsCount - 1;
                            }

                            var startPos = vsbVirtualScroller.Value + m_maxOperationsInGrid;
                            for (var i = startPos; i < startPos + m_maxOperationsInGrid; i++)
                            {
                                if (i < RowsCount)
                                {
                                    CheckedRows.Add(i);
                                }
                            }
                        }
                        
                        ScrollScreen(m_operationsInGrid, true);
                        RestoreChecked();
                    }

                    break;

                case Keys.PageUp:
                    if (gvMain.FocusedRowHandle == 0)
                    {
                        if (e.Shift)
                        {
                            // Shift+PageUp moves the current position up one screen, floored at 0,
                            // and checks the rows of the previous screen from index 0 upward.
                            m_currentRowPosition -= m_maxOperationsInGrid;
                            if (m_currentRowPosition < 0)
                            {
                                m_currentRowPosition = 0;
                            }

                            var startPos = vsbVirtualScroller.Value - m_maxOperationsInGrid;
                            for (var i = startPos; i < startPos + m_maxOperationsInGrid; i++)
                            {
                                if (i >= 0)
                                {
                                    CheckedRows.Add(i);
                                }
                            }

                            e.Handled = true;
                        }

                        ScrollScreen(m_operationsInGrid, false);
                    }

                    break;

                case Keys.Home:
                    if (e.Control)
                    {
                        GoToBeginning();
                    }
                    else
                    {
                        // Home moves to the first row of the window; Ctrl+Home moves to the start
                        // of the list.
                        SetRowPosition(vsbVirtualScroller.Value, false);
                    }

                    e.Handled = true;
                    break;

                case Keys.End:
                    if (e.Control)
                    {
                        GoToEnd();
                    }
                    else
                    {
                        // End moves to the last row of the window; Ctrl+End moves to the end of
                        // the list.
                        SetRowPosition(vsbVirtualScroller.Value + m_operationsInGrid - 1, false);
                    }

                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Handles the MouseWheel event of the gcMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void gcMain_MouseWheel(object sender, MouseEventArgs e)
        {
            // Converts wheel delta into a row count; a negative delta scrolls down. With a delta
            // of 120 and 3 scroll lines, the value is -(360 / 50) = -7 by integer division, which
            // scrolls up 7 rows.
            int value = -(e.Delta * SystemInformation.MouseWheelScrollLines / 50);
            ScrollScreen(Math.Abs(value), value > 0);
            // Reloads the window from the scroller's new Value.
            vsbVirtualScroller_ValueChanged(null, null);
        }

        /// <summary>
        /// Gets the no of rows that can fit in grid.
        /// </summary>
        private bool GetNoOfRowsThatCanFitInGrid()
        {
            // Measuring only happens when the height has changed. A false result tells the caller
            // that the window size is unchanged and no rebind is needed.
            if (gcMain.Height == m_gridHeight)
            {
                return false;
            }

            m_gridHeight = gcMain.Height;

            // Both flags are raised so that the blank rows bound during measuring don't move the
            // current row or alter CheckedRows.
            IsActiveSelectionEvent = false;
            m_checkingDisabled = true;

            var operations = new List<LogOperationWrapper>();
            // The real data source is detached while measuring and stays null afterwards.
            // UpdateGridDatasource binds it again.
            gcMain.DataSource = null;
            // Measures how many rows fit on screen by binding a growing list of blank operations,
            // five at a time, and asking the view how many are fully visible. The loop stops once
            // the list is longer than the visible count. For example, if 23 rows fit, the list
            // grows 5, 10, 15, 20, 25 and stops at 25 because 23 < 25.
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
                gcMain.DataSource = null;
            }

            IsActiveSelectionEvent = true;
            m_checkingDisabled = false;

            return true;
        }

        /// <summary>
        /// Goes to beginning.
        /// </summary>
        private void GoToBeginning()
        {
            SetRowPosition(0, false);
        }

        /// <summary>
        /// Goes to end.
        /// </summary>
        private void GoToEnd()
        {
            // RowsCount is clamped to the last row by SetRowPosition.
            SetRowPosition(RowsCount, false);
        }

        /// <summary>
        /// Handles the Click event of the gvMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void gvMain_Click(object sender, EventArgs e)
        {
            var hitInfo = gvMain.CalcHitInfo(this.gcMain.PointToClient(MousePosition));

            if (!hitInfo.InColumn)
            {
                return;
            }

            if (!hitInfo.Column.Caption.Equals("Selection"))
            {
                return;
            }

            // Clicking the Selection header checks all rows unless all are already checked, in
            // which case it clears them.
            if (CheckedRows.Count != RowsCount)
            {
               CheckAll(true);
                return;
            }

            CheckAll(false);
        }

        /// <summary>
        /// Handles the CustomDrawCell event of the gvMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RowCellCustomDrawEventArgs"/> instance containing the event data.</param>
        private void gvMain_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            var operation = gvMain.GetRow(e.RowHandle) as LogOperationWrapper;
            if (operation == null)
            {
                return;
            }

            var gridCell = e.Cell as GridCellInfo;
            // Non-DML operations get a skin-translated background, using the highlight colour when
            // the row is selected and the control colour otherwise.
            if (operation.IsDmlOperation)
            {
                gridCell.Appearance.Options.UseBackColor = false;
            }
            else
            {
                gridCell.Appearance.Options.UseBackColor = true;
                Skin skin = CommonSkins.GetSkin(LookAndFeel);
                if (gvMain.IsRowSelected(e.RowHandle))
                {
                    gridCell.Appearance.BackColor = skin.TranslateColor(SystemColors.Highlight);
                }
                else
                {
                    gridCell.Appearance.BackColor = skin.TranslateColor(SystemColors.Control);
                }
            }

            if (e.Column.FieldName == "Operation")
            {
                (gridCell.ViewInfo as TextEditViewInfo).ContextImage = LogCommon.GetLogOperationImage(e.DisplayText);
            }

            // Empty page and slot values are shown as N/A.
            if (e.Column.FieldName == "PageId" || e.Column.FieldName == "SlotId")
            {
                if (string.IsNullOrEmpty(e.DisplayText))
                {
                    e.DisplayText = NA_STRING;
                }
            }
        }

        /// <summary>
        /// Handles the CustomDrawColumnHeader event of the gvMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ColumnHeaderCustomDrawEventArgs"/> instance containing the event data.</param>
        private void gvMain_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column == null || string.IsNullOrEmpty(e.Column.Caption))
            {
                return;
            }

            if (e.Column.Caption.Equals("Selection"))
            {
                // The header checkbox shows Checked when every row is checked, Indeterminate when
                // only some are, and Unchecked when none are or when CheckedRows is not yet
                // created. With zero rows and an empty set, it shows Checked.
                var state = CheckState.Unchecked;
                if (this.CheckedRows != null)
                {
                    if (this.CheckedRows.Count == this.RowsCount)
                    {
                        state = CheckState.Checked;
                    }
                    else if (this.CheckedRows.Count > 0)
                    {
                        state = CheckState.Indeterminate;
                    }
                }

                // The default header content is cleared so that only the background and the custom
                // checkbox are drawn.
                e.Info.InnerElements.Clear();
                e.Painter.DrawObject(e.Info);
                this.DrawCheckBox(e.Graphics, e.Bounds, state);
                e.Handled = true;
                return;
            }

            if (e.Column.Caption.Equals("Begin time"))
            {
                // Reads the non-public ElementsPainter property by reflection. If the library
                // renames it, GetProperty returns null and this line throws.
                var gridPainter =
                    (GridElementsPainter)e.Info.GetType()
                        .GetProperty("ElementsPainter", BindingFlags.NonPublic | BindingFlags.Instance)
                        .GetValue(e.Info, null);
                e.Info.InnerElements.Clear();
                Rectangle bounds;
                var byStringArgs = new SortedShapeObjectInfoArgs();
                byStringArgs.Ascending = true;
                byStringArgs.UseAlternateShapes = false;
                // Draws an ascending sort arrow on the Begin time header even though sorting is
                // turned off in the view.
                e.Info.InnerElements.Add(gridPainter.SortedShape, byStringArgs);

                // Three pixels are taken off the right edge before the inner elements are laid
                // out.
                bounds = new Rectangle(
                    e.Info.Bounds.X,
                    e.Info.Bounds.Y,
                    e.Info.Bounds.Width - 3,
                    e.Info.Bounds.Height);
                e.Info.InnerElements.CalcBounds(e.Info, e.Cache, bounds, e.Bounds);

                e.Painter.DrawObject(e.Info);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the FocusedRowChanged event of the gvMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FocusedRowChangedEventArgs"/> instance containing the event data.</param>
        private void gvMain_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (IsActiveSelectionEvent)
            {
                if (vsbVirtualScroller != null && gvMain != null && gvMain.FocusedRowHandle != int.MinValue)
                {
                    // The current position is absolute: the window start plus the focused screen
                    // row. CurrentRow holds a new wrapper built from the focused row's wrapper.
                    m_currentRowPosition = vsbVirtualScroller.Value + gvMain.FocusedRowHandle;
                    CurrentRow = new LogOperationWrapper(gvMain.GetFocusedRow() as LogOperationWrapper);
                }
                else
                {
                    CurrentRow = null;
                }

                OnCurrentRowChanged();
            }
        }

        /// <summary>
        /// Handles the MouseUp event of the gvMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void gvMain_MouseUp(object sender, MouseEventArgs e)
        {
            var hitInfo = gvMain.CalcHitInfo(this.gcMain.PointToClient(MousePosition));

            if (!hitInfo.InRow)
            {
                return;
            }

            bool shift = (ModifierKeys & Keys.Shift) == Keys.Shift;
            bool alt = (ModifierKeys & Keys.Alt) == Keys.Alt;
            bool ctrl = (ModifierKeys & Keys.Control) == Keys.Control;

            // A plain click or a Ctrl-click sets the pivot that a later Shift- or Alt-click
            // measures its range from.
            if (ModifierKeys == Keys.None || ctrl)
            {
                m_lastPivotRow = CurrentRowPosition;
            }

            // A plain click outside the Selection column reapplies the checks, so the row
            // selection always matches CheckedRows.
            if (!hitInfo.Column.Caption.Equals("Selection") && !shift && !alt)
            {
                RestoreChecked();
            }
            else if ((shift) || alt)
            {
                // The range between the pivot and the clicked row is made ascending and includes
                // both ends. Shift adds that range to the checks; Alt removes it.
                var dif = m_lastPivotRow - CurrentRowPosition;
                var start = m_lastPivotRow;
                var end = CurrentRowPosition;
                if (dif > 0)
                {
                    start = CurrentRowPosition;
                    end = m_lastPivotRow;
                }

                if (!alt)
                {
                    for (int i = start; i <= end; i++)
                    {
                        CheckedRows.Add(i);
                    }
                }
                else
                {
                    for (int i = start; i <= end; i++)
                    {
                        CheckedRows.RemoveWhere(p => p == i);
                    }
                }

                RestoreChecked();
            }
        }

        /// <summary>
        /// Handles the PopupMenuShowing event of the gvMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PopupMenuShowingEventArgs"/> instance containing the event data.</param>
        private void gvMain_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (OnShowPopup != null && e.HitInfo.InRow)
            {
                OnShowPopup(MousePosition);
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the gvMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void gvMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(m_checkingDisabled)
            {
                return;
            }

            switch (e.Action)
            {
                case System.ComponentModel.CollectionChangeAction.Add:
                    CopyGridSelectionToChecked();
                    break;

                case System.ComponentModel.CollectionChangeAction.Remove:
                    CopyGridSelectionToChecked();
                    break;
            }
            
            RestoreChecked();
        }

        /// <summary>
        /// requesting the data
        /// </summary>
        /// <param name="operations">The operations.</param>
        /// <param name="fromPosition">From position.</param>
        /// <param name="numberOfRows">The number of rows.</param>
        private void OnRequestData(IEnumerable<LogOperationWrapper> operations, int fromPosition, int numberOfRows)
        {
            if (RequestRow != null)
            {
                RequestRow(operations, fromPosition, numberOfRows);
            }
        }

        /// <summary>
        /// Restores the checked state.
        /// </summary>
        private void RestoreChecked()
        {
            // ClearSelection and SelectRow raise SelectionChanged. The flag stops that handler
            // from copying a half-rebuilt selection back into CheckedRows, which would drop
            // checks.
            m_checkingDisabled = true;
            gvMain.ClearSelection();

            // CheckedRows is the source of truth for checks across the whole list. The grid
            // selection is rebuilt from it only for the rows currently on screen.
            for (int i = 0; i < m_operations.Count; i++)
            {
                var absPos = ScreenToAbsolutePosition(i);
                var isChecked = CheckedRows.Contains(absPos);
                m_operations[i].Checked = isChecked;
                int gridRowHandle = gvMain.GetRowHandle(i);
                if (isChecked)
                {
                    gvMain.SelectRow(gridRowHandle);
                }
            }

            gcMain.Refresh();

            m_checkingDisabled = false;

            OnCheckedChanged();
        }

        /// <summary>
        /// Converts the position on the screen to absolute position on a whole list
        /// </summary>
        /// <param name="onScreenRow"></param>
        /// <returns></returns>
        private int ScreenToAbsolutePosition(int onScreenRow)
        {
            // Rows on screen are a window that starts at the scroller Value. For example, screen
            // row 3 with Value 200 is absolute row 203, which is the key used in CheckedRows.
            return onScreenRow + vsbVirtualScroller.Value;
        }

        /// <summary>
        /// Scrolls the screen.
        /// </summary>
        /// <param name="value">The number of positions that grid should be scrolled</param>
        /// <param name="down">Should grid be scrolled down</param>
        private void ScrollScreen(int value, bool down)
        {
            IsActiveSelectionEvent = false;

            if (down)
            {
                // Scrolling down stops when the last row reaches the bottom of the window, at
                // Value = RowsCount - m_operationsInGrid.
                if (vsbVirtualScroller.Value + value <= RowsCount - m_operationsInGrid)
                {
                    vsbVirtualScroller.Value += value;
                }
                else
                {
                    vsbVirtualScroller.Value = RowsCount - m_operationsInGrid;
                }
            }
            else
            {
                // Scrolling up stops at Minimum.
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
        /// Sets the row position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="preserveLocation"></param>
        private void SetRowPosition(int position, bool preserveLocation)
        {
            // Out-of-range positions are clamped into 0..RowsCount-1. When RowsCount is 0, the
            // upper clamp gives -1 and the lower clamp then gives 0.
            if (position >= RowsCount)
            {
                position = RowsCount - 1;
            }

            if (position < 0)
            {
                position = 0;
            }

            // When the position is unchanged, only the checks are reapplied and no change event is
            // raised.
            if (m_currentRowPosition == position)
            {
                RestoreChecked();
                return;
            }

            m_currentRowPosition = position;
            if (position < vsbVirtualScroller.Value || position >= vsbVirtualScroller.Value + m_operationsInGrid)
            {
                // When the target row is outside the window, the window is moved so the row is
                // centred, or placed at the bottom when preserveLocation is set. For example, with
                // 20 rows on screen and position 100, Value becomes 90; with preserveLocation it
                // becomes 81.
                var newScrollPosition = position - (m_operationsInGrid / 2);
                if (preserveLocation)
                {
                    newScrollPosition = position - (m_operationsInGrid - 1);
                }

                var positionValue = Math.Max(0, newScrollPosition);
                // Clamped so the window never runs past the last row. For example, with 150 rows,
                // 20 on screen and position 145, Value is 130 instead of 135.
                vsbVirtualScroller.Value = positionValue + m_operationsInGrid > RowsCount ? RowsCount - m_operationsInGrid : positionValue;
            }
            else
            {
                RestoreChecked();
            }

            // The focused handle is relative to the window, so this must come after the scroller
            // Value is final.
            gvMain.FocusedRowHandle = position - vsbVirtualScroller.Value;
            OnCurrentRowChanged();
        }

        /// <summary>
        /// Sets the tooltips.
        /// </summary>
        private void SetTooltips()
        {
            foreach (GridColumn column in gvMain.Columns)
            {
                // A column whose field name can't be parsed is left without a tooltip.
                try
                {
                    var gridColumn = Enum.Parse(typeof(Column), column.FieldName);
                    if (gridColumn != null)
                    {
                        column.ToolTip = LogGridColumns.GetColumnDescription((Column)gridColumn);
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }
        }

        /// <summary>
        /// Updates the grid datasource.
        /// </summary>
        private bool UpdateGridDatasource()
        {
            // Zero rows in the grid means this is the first bind, or a rebind after the row count
            // was zero.
            bool initial = m_operationsInGrid ==  0;
            int cells = m_maxOperationsInGrid;
            // The window holds min(rows that fit, RowsCount) operations, so short lists don't show
            // blank rows.
            if (m_maxOperationsInGrid > RowsCount)
            {
                cells = RowsCount;
            }

            bool changed = m_operationsInGrid != cells;
            if (changed)
            {
                m_operationsInGrid = cells;
                // A fresh list of empty wrappers is bound. RequestRow is expected to fill these
                // wrappers in place for the current window.
                m_operations = new List<LogOperationWrapper>();
                for (int i = 0; i < m_operationsInGrid; i++)
                {
                    m_operations.Add(new LogOperationWrapper());
                }
            }

            IsActiveSelectionEvent = false;

            gcMain.DataSource = m_operations;

            UpdateScrollBar();

            OnCurrentRowChanged();
            // Data is requested again only when the window size changed. Otherwise the bound list
            // is just redrawn.
            RefreshGrid(changed);

            IsActiveSelectionEvent = true;
            
            // On the first bind, the focus handler is called directly so CurrentRow is set from
            // the newly focused row.
            if (initial && changed)
            {
                gvMain_FocusedRowChanged(null, null); 
            }

            return true;
        }

        /// <summary>
        /// Updates the scroll bar.
        /// </summary>
        private void UpdateScrollBar()
        {
            // Programmatic changes to the scroller would otherwise raise ValueChanged and reload
            // the data part-way through an update.
            m_disableScrollerEvent = true;
            this.vsbVirtualScroller.Minimum = 0;

            // The scrollbar is shown only when there are more rows than fit in the window. Maximum
            // is RowsCount - 1 and LargeChange is the window size, so the thumb covers one screen.
            this.vsbVirtualScroller.Visible = this.RowsCount > m_operationsInGrid;

            if (this.vsbVirtualScroller.Visible)
            {
                this.vsbVirtualScroller.Maximum = this.RowsCount - 1;
                this.vsbVirtualScroller.LargeChange = m_operationsInGrid;
                // Keeps Value within range when RowsCount shrinks. For example, if RowsCount drops
                // to 50 with 20 rows on screen, Value is capped at 30.
                if (vsbVirtualScroller.Value > RowsCount - m_operationsInGrid)
                {
                    vsbVirtualScroller.Value = RowsCount - m_operationsInGrid;
                }
            }
            else
            {
                this.vsbVirtualScroller.Value = 0;
                this.vsbVirtualScroller.Maximum = 0;
            }

            m_disableScrollerEvent = false;
        }


        /// <summary>
        /// Handles the ValueChanged event of the vsbVirtualScroller control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void vsbVirtualScroller_ValueChanged(object sender, EventArgs e)
        {
            if(this.m_disableScrollerEvent)
            {
                return;
            }

            this.RefreshGrid();
        }

        #endregion
    }
}
