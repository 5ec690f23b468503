// Stand-in for the DevExpress UI library (third-party, not available here): XtraGrid. GridControl hosts a virtual-mode
// DataGridView; GridView reads the data source's rows through property descriptors, sorts and groups them, keeps the
// focused row and the selection (with a check-box selector column), edits cells, adds rows through a new-item row and
// raises the cell, style, selection and validation events. Options that the program only assigns are plain properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    public class ViewCollection : System.Collections.ObjectModel.Collection<BaseView>
    {
        public void AddRange(BaseView[] views) { foreach (var v in views) Add(v); }
    }

    /// <summary>The grid control: shows its main view.</summary>
    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;
        internal readonly GridDataView Inner;
        object m_dataSource;
        GridView m_mainView;

        public GridControl()
        {
            Inner = new GridDataView(this) { Dock = DockStyle.Fill };
            Controls.Add(Inner);
            Size = new Size(400, 200);
        }

        /// <summary>
        /// As with the editors in this stub, this is the shared UserLookAndFeel.Default, not a look
        /// and feel belonging to this grid alone.
        /// </summary>
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public ViewCollection ViewCollection { get; } = new ViewCollection();

        public BaseView MainView
        {
            get => m_mainView;
            // A view that is not a GridView, LayoutView included, leaves m_mainView null, so the
            // grid shows nothing. DevExpress shows any view set as MainView.
            set { m_mainView = value as GridView; if (m_mainView != null) { m_mainView.GridControl = this; m_mainView.Reload(); } }
        }

        public object DataSource
        {
            get => m_dataSource;
            set { m_dataSource = value; m_mainView?.Reload(); }
        }

        public void RefreshDataSource() => m_mainView?.Reload();
        public void ForceInitialize() { m_mainView?.Reload(); Inner.PerformLayout(); }
        public void BeginInit() { }
        public void EndInit() => m_mainView?.Reload();
        internal void RaiseKeyDown(KeyEventArgs e) => OnKeyDown(e);
        internal void RaiseMouseWheel(MouseEventArgs e) => OnMouseWheel(e);
    }

    /// <summary>The DataGridView that draws a GridView.</summary>
    internal class GridDataView : DataGridView
    {
        internal readonly GridControl Owner;
        public GridDataView(GridControl owner)
        {
            Owner = owner;
            VirtualMode = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            AllowUserToOrderColumns = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            BackgroundColor = SystemColors.Window;
            BorderStyle = BorderStyle.None;
            CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            ColumnHeadersHeight = 24;
            EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            StandardTab = true;
            DefaultCellStyle.SelectionBackColor = SystemColors.Window;
            DefaultCellStyle.SelectionForeColor = SystemColors.WindowText;
            RowTemplate.Height = 22;
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            Owner.RaiseKeyDown(e); // the grid control's KeyDown handlers see the key first
            (Owner.MainView as GridView)?.OnInnerKeyDown(e);
            if (!e.Handled) base.OnKeyDown(e);
        }
        protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); (Owner.MainView as GridView)?.RaiseKeyUp(e); }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            Owner.RaiseMouseWheel(e);
            base.OnMouseWheel(e);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; }
        public bool FixedWidth { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    /// <summary>A column of a grid view: which field it shows, where and how wide.</summary>
    public class GridColumn : Component
    {
        string m_caption, m_fieldName;
        bool m_visible;
        int m_visibleIndex = -1, m_width = 75, m_groupIndex = -1;
        internal GridView View;
        void Changed() => View?.ColumnsChanged();

        public string Name { get; set; }
        public string Caption { get => m_caption ?? m_fieldName; set { m_caption = value; Changed(); } }
        public string FieldName { get => m_fieldName ?? ""; set { m_fieldName = value; Changed(); } }
        public RepositoryItem ColumnEdit { get; set; }
        public bool Visible { get => m_visible; set { m_visible = value; if (value && m_visibleIndex < 0) m_visibleIndex = int.MaxValue; if (!value) m_visibleIndex = -1; Changed(); } }
        public int VisibleIndex { get => m_visibleIndex; set { m_visibleIndex = value; m_visible = value >= 0; Changed(); } }
        public int Width { get => m_width; set { m_width = value; Changed(); } }
        public int MinWidth { get; set; } = 20;
        public int MaxWidth { get; set; }
        public int GroupIndex { get => m_groupIndex; set { if (m_groupIndex == value) return; m_groupIndex = value; View?.GroupingChanged(); } }
        /// <summary>
        /// SortMode is not read, and sorting always compares cell values. The DisplayText and
        /// Custom modes therefore behave like Value, whereas DevExpress sorts by the shown text or
        /// through its custom sort event.
        /// </summary>
        public ColumnSortMode SortMode { get; set; }
        public ColumnSortOrder SortOrder { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public string ToolTip { get; set; }
        /// <summary>
        /// Of these options, AllowEdit, ReadOnly, AllowSort, FixedWidth and ShowCaption are read.
        /// AllowFocus is not, so a column that DevExpress would skip still takes the focused cell.
        /// </summary>
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public int AbsoluteIndex => View?.Columns.IndexOf(this) ?? -1;
        public void BestFit() => View?.BestFitColumn(this);
        public override string ToString() => Caption;
    }

    public class GridColumnCollection : System.Collections.ObjectModel.Collection<GridColumn>
    {
        readonly GridView m_view;
        internal GridColumnCollection(GridView view) { m_view = view; }
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
        public GridColumn ColumnByFieldName(string fieldName) => this[fieldName];
        protected override void InsertItem(int index, GridColumn item) { item.View = m_view; base.InsertItem(index, item); m_view.ColumnsChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); m_view.ColumnsChanged(); }
        protected override void ClearItems() { base.ClearItems(); m_view.ColumnsChanged(); }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : System.Collections.ObjectModel.Collection<GridColumnSortInfo>
    {
        internal GridView View;
        public void AddRange(GridColumnSortInfo[] infos)
        {
            // Only AddRange sets the columns' SortOrder and reloads. A single Add goes through the
            // base Collection and stores the entry without sorting, unlike DevExpress, where
            // adding a sort entry sorts the view.
            foreach (var i in infos) { Items.Add(i); i.Column.SortOrder = i.SortOrder; }
            View?.Reload();
        }
        protected override void ClearItems() { foreach (var i in Items) i.Column.SortOrder = ColumnSortOrder.None; base.ClearItems(); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    /// <summary>A view of a grid control.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }

    public abstract class ColumnView : BaseView { }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
        public object CellValue { get; internal set; }
        public string DisplayText { get; set; }
        public object Cell { get; internal set; }
        public AppearanceObject Appearance { get; internal set; }
        public Rectangle Bounds { get; internal set; }
        public Graphics Graphics { get; internal set; }
        public GraphicsCache Cache { get; internal set; }
        public bool Handled { get; set; }
    }

    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);
    public class RowObjectCustomDrawEventArgs : EventArgs
    {
        public int RowHandle { get; internal set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public Rectangle Bounds { get; internal set; }
        public Graphics Graphics { get; internal set; }
        public bool Handled { get; set; }
    }

    public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);
    public class ValidateRowEventArgs : EventArgs
    {
        public ValidateRowEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }

    public class ColumnViewValidateEditorEventArgs : BaseContainerValidateEditorEventArgs
    {
        public ColumnViewValidateEditorEventArgs(GridColumn column, object value) : base(value) { Column = column; }
        public GridColumn Column { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    /// <summary>Card layout view (named by an import only; it shows nothing of its own here).</summary>
    public class LayoutView : ColumnView { }
}

namespace DevExpress.XtraGrid.Views.Grid.Drawing
{
    /// <summary>The painters of a grid's elements.</summary>
    public class GridElementsPainter
    {
        public ObjectPainter SortedShape { get; } = new SortedShapeObjectPainter();
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>What one cell shows.</summary>
    public class GridCellInfo
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public object ViewInfo { get; internal set; }
        public GridColumn Column { get; internal set; }
        public int RowHandle { get; internal set; }
        public Rectangle Bounds { get; internal set; }
    }

    public class GridRowInfo
    {
        public int RowHandle { get; internal set; }
        public int VisibleIndex { get; internal set; }
        public Rectangle Bounds { get; internal set; }
    }

    public class GridRowInfoCollection : System.Collections.ObjectModel.Collection<GridRowInfo> { }

    /// <summary>The rows laid out on screen now.</summary>
    public class GridViewInfo
    {
        public GridRowInfoCollection RowsInfo { get; } = new GridRowInfoCollection();
    }

    public enum GridHitTest { None, Row, RowCell, Column, ColumnButton, EmptyRow }

    /// <summary>What is under a point of the grid.</summary>
    public class GridHitInfo
    {
        public GridHitTest HitTest { get; internal set; }
        public GridColumn Column { get; internal set; }
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public bool InRow => HitTest == GridHitTest.Row || HitTest == GridHitTest.RowCell;
        public bool InRowCell => HitTest == GridHitTest.RowCell;
        public bool InDataRow => InRow && RowHandle >= 0;
        public bool IsValid => HitTest != GridHitTest.None;
        public bool InColumn => HitTest == GridHitTest.Column;
        public bool InColumnPanel => InColumn;
    }

    /// <summary>Header of one column as it is drawn.</summary>
    public class GridColumnInfoArgs : ObjectInfoArgs
    {
        internal GridColumnInfoArgs(GridColumn column, Rectangle bounds, GraphicsCache cache) { Column = column; Bounds = bounds; Cache = cache; }
        public GridColumn Column { get; }
        public string Caption => Column?.Caption;
        public DrawElementInfoCollection InnerElements { get; } = new DrawElementInfoCollection();
        // Read by name through reflection by the program.
        DevExpress.XtraGrid.Views.Grid.Drawing.GridElementsPainter ElementsPainter { get; } = new DevExpress.XtraGrid.Views.Grid.Drawing.GridElementsPainter();
    }

    /// <summary>Draws a column header: background, caption and its inner elements.</summary>
    public class HeaderObjectPainter : ObjectPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            var g = e.Graphics;
            var b = e.Bounds;
            if (g == null) return;
            using (var br = new SolidBrush(SystemColors.Control)) g.FillRectangle(br, b);
            g.DrawLine(SystemPens.ControlDark, b.Left, b.Bottom - 1, b.Right - 1, b.Bottom - 1);
            g.DrawLine(SystemPens.ControlDark, b.Right - 1, b.Top, b.Right - 1, b.Bottom - 1);
            if (e is GridColumnInfoArgs h)
            {
                if (h.Column != null && h.Column.OptionsColumn.ShowCaption && h.Column.FieldName != GridView.SelectorFieldName)
                    TextRenderer.DrawText(g, h.Caption, Control.DefaultFont, new Rectangle(b.X + 4, b.Y, b.Width - 8, b.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.Left);
                h.InnerElements.Draw(h.Cache);
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
    public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }
    public enum NewItemRowPosition { None, Top, Bottom }
    public enum RowVisibleState { Hidden, Visible, Partially }

    public class GridOptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool FocusLeaveOnTab { get; set; }
    }

    public class GridOptionsClipboard
    {
        public DefaultBoolean AllowCopy { get; set; }
        public DefaultBoolean AllowCsvFormat { get; set; }
        public DefaultBoolean AllowExcelFormat { get; set; }
        public DefaultBoolean AllowHtmlFormat { get; set; }
        public DefaultBoolean AllowRtfFormat { get; set; }
        public DefaultBoolean AllowTxtFormat { get; set; }
        public DefaultBoolean CopyColumnHeaders { get; set; }
        public DevExpress.Export.ProgressMode ShowProgress { get; set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
    }

    public class GridOptionsDetail
    {
        public bool AllowZoomDetail { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
        public bool EnableMasterViewMode { get; set; } = true;
    }

    public class GridOptionsFilter { public bool AllowFilterEditor { get; set; } = true; }
    public class GridOptionsFind { public bool AllowFindPanel { get; set; } = true; }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowAutoFilterRowItem { get; set; } = true;
        public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
        public bool ShowGroupSortSummaryItems { get; set; } = true;
        public bool ShowSplitItem { get; set; } = true;
    }

    public class GridOptionsNavigation { public bool UseTabKey { get; set; } = true; }

    public class GridOptionsSelection
    {
        public int CheckBoxSelectorColumnWidth { get; set; } = 24;
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        /// <summary>
        /// MultiSelect alone does not let the user pick several rows, because the DataGridView
        /// keeps its own MultiSelect off. Without the check-box selector, rows count as selected
        /// only after SelectRow or SelectAll, even the focused one, whereas DevExpress also selects
        /// through clicks with Ctrl and Shift.
        /// </summary>
        public bool MultiSelect { get; set; }
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public bool ResetSelectionClickOutsideCheckboxSelector { get; set; }
        public DefaultBoolean ShowCheckBoxSelectorInColumnHeader { get; set; }
        public DefaultBoolean ShowCheckBoxSelectorInGroupRow { get; set; }
        public bool UseIndicatorForSelection { get; set; } = true;
    }

    public class GridOptionsView
    {
        public bool ColumnAutoWidth { get; set; } = true;
        public DefaultBoolean ColumnHeaderAutoHeight { get; set; }
        public GroupFooterShowMode GroupFooterShowMode { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public bool RowAutoHeight { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowDetailButtons { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public DefaultBoolean ShowHorizontalLines { get; set; }
        public DefaultBoolean ShowVerticalLines { get; set; }
        public bool ShowIndicator { get; set; } = true;
    }

    /// <summary>
    /// None of these appearances is read. The grid paints with fixed system colors and a fixed
    /// light blue for selected rows, so colors must come from RowStyle, RowCellStyle or the custom
    /// draw handlers. DevExpress paints rows with these settings.
    /// </summary>
    public class GridViewAppearances
    {
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    /// <summary>The grid's filter; no filter is applied here, so clearing leaves the rows as they are.</summary>
    public class ViewFilter { public void Clear() { } public bool IsEmpty => true; }

    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);
    public class ColumnHeaderCustomDrawEventArgs : EventArgs
    {
        internal ColumnHeaderCustomDrawEventArgs(GridColumnInfoArgs info, ObjectPainter painter) { Info = info; Painter = painter; }
        public GridColumn Column => Info.Column;
        public GridColumnInfoArgs Info { get; }
        public ObjectPainter Painter { get; }
        public GraphicsCache Cache => Info.Cache;
        public Graphics Graphics => Info.Graphics;
        public Rectangle Bounds => Info.Bounds;
        public bool Handled { get; set; }
    }

    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
    public class CustomRowCellEditEventArgs : EventArgs
    {
        internal CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem item) { RowHandle = rowHandle; Column = column; RepositoryItem = item; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public class PopupMenuShowingEventArgs : EventArgs
    {
        internal PopupMenuShowingEventArgs(GridHitInfo hitInfo, Point point) { HitInfo = hitInfo; Point = point; }
        public GridHitInfo HitInfo { get; }
        public Point Point { get; }
        public bool Allow { get; set; } = true;
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
    public class RowCellStyleEventArgs : EventArgs
    {
        internal RowCellStyleEventArgs(int rowHandle, GridColumn column, object value, AppearanceObject appearance) { RowHandle = rowHandle; Column = column; CellValue = value; Appearance = appearance; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
    public class RowStyleEventArgs : EventArgs
    {
        internal RowStyleEventArgs(int rowHandle, AppearanceObject appearance) { RowHandle = rowHandle; Appearance = appearance; }
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
        /// <summary>
        /// HighPriority is not read. RowStyle handlers run after the focus and selection colors are
        /// set, so their colors always win here. In DevExpress they override a focused or selected
        /// row's colors only when HighPriority is set.
        /// </summary>
        public bool HighPriority { get; set; }
    }

    /// <summary>The table view of a grid: rows of the data source under column headers.</summary>
    public class GridView : ColumnView
    {
        internal const string SelectorFieldName = "DX$CheckboxSelectorColumn";

        /// <summary>One line of the grid: a data row (DataIndex into the list) or a group header.</summary>
        class RowEntry { public int DataIndex = -1; public int Handle; public object GroupValue; public GridColumn GroupColumn; }

        GridControl m_grid;
        IList m_list;
        PropertyDescriptorCollection m_props;
        readonly List<RowEntry> m_rows = new List<RowEntry>();
        readonly Dictionary<int, int> m_handleToLine = new Dictionary<int, int>();
        readonly HashSet<int> m_selected = new HashSet<int>();   // data indices
        readonly List<GridColumn> m_shown = new List<GridColumn>();
        readonly GridColumn m_selector = new GridColumn { FieldName = SelectorFieldName, Caption = "Selection" };
        object m_newRow;
        int m_lastFocused = GridControl.InvalidRowHandle, m_currentLine = -1;
        bool m_building, m_initializing;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection { View = this };
        }

        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; }
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsClipboard OptionsClipboard { get; } = new GridOptionsClipboard();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public ViewFilter ActiveFilter { get; } = new ViewFilter();
        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
        /// <summary>
        /// GroupFormat is not read, and a group line always shows the caption and value as
        /// "caption: value".
        /// </summary>
        public string GroupFormat { get; set; }
        public string NewItemRowText { get; set; }
        public GridColumn AutoFillColumn { get; set; }

        public event EventHandler Click;
        public event KeyEventHandler KeyUp;
        public event MouseEventHandler MouseUp;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;
        public event SelectionChangedEventHandler SelectionChanged;
        public event ValidateRowEventHandler ValidateRow;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event EventHandler StartGrouping;
        public event EventHandler EndGrouping;

        public GridControl GridControl
        {
            get => m_grid;
            set
            {
                if (m_grid == value) return;
                m_grid = value;
                if (value != null) Hook(value.Inner);
            }
        }

        GridDataView Dgv => m_grid?.Inner;
        bool CheckSelector => OptionsSelection.MultiSelect && OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect;
        bool HasNewItemRow => OptionsView.NewItemRowPosition != NewItemRowPosition.None && OptionsBehavior.AllowAddRows != DefaultBoolean.False && m_list != null && !m_list.IsFixedSize && !m_list.IsReadOnly;
        int NewRowLine => !HasNewItemRow ? -1 : OptionsView.NewItemRowPosition == NewItemRowPosition.Top ? 0 : m_rows.Count;
        int FirstEntryLine => HasNewItemRow && OptionsView.NewItemRowPosition == NewItemRowPosition.Top ? 1 : 0;

        public override void BeginInit() { m_initializing = true; }
        public override void EndInit() { m_initializing = false; Reload(); }

        #region data

        internal void ColumnsChanged() { if (!m_building && !m_initializing) BuildColumns(); }

        internal void GroupingChanged()
        {
            if (m_initializing) return;
            StartGrouping?.Invoke(this, EventArgs.Empty);
            BuildRows();
            EndGrouping?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Reads the data source again: its items, their properties, and rebuilds columns and rows.</summary>
        internal void Reload()
        {
            if (m_grid == null || m_initializing) return;
            var ds = m_grid.DataSource;
            IList list = null;
            if (ds is IListSource ls) list = ls.GetList();
            else if (ds is IList l) list = l;
            else if (ds is IEnumerable en) list = en.Cast<object>().ToList();
            if (!ReferenceEquals(list, m_list)) { m_selected.Clear(); m_newRow = null; }
            m_list = list;
            m_props = list == null ? null : ListBindingHelper.GetListItemProperties(list);
            if (m_props != null && Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns)
            {
                m_building = true;
                int i = 0;
                foreach (PropertyDescriptor p in m_props)
                    if (p.IsBrowsable) Columns.Add(new GridColumn { FieldName = p.Name, Caption = (list as System.Data.DataView)?.Table.Columns[p.Name]?.Caption ?? p.DisplayName, VisibleIndex = i++ });
                m_building = false;
            }
            BuildColumns();
        }

        object GetValue(object row, GridColumn column)
        {
            if (row == null || column == null) return null;
            var p = Prop(column.FieldName);
            try { return p?.GetValue(row); } catch { return null; }
        }

        PropertyDescriptor Prop(string name) => m_props?.Find(name, false) ?? m_props?.Find(name, true);

        void SetValue(object row, GridColumn column, object value)
        {
            var p = Prop(column.FieldName);
            if (p == null || p.IsReadOnly || row == null) return;
            var t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            if (value != null && !t.IsInstanceOfType(value))
            {
                if (value is string s && s.Length == 0 && !t.IsValueType) value = null;
                else value = TypeDescriptor.GetConverter(t).ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, value);
            }
            p.SetValue(row, value);
        }

        int DataIndexOfHandle(int handle) => handle >= 0 && m_handleToLine.TryGetValue(handle, out int line) ? m_rows[line].DataIndex : -1;

        int CompareValues(object a, object b)
        {
            if (a == null) return b == null ? 0 : -1;
            if (b == null) return 1;
            if (a is IComparable c && a.GetType() == b.GetType()) return c.CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        /// <summary>Orders the data rows by group columns then sort columns, and puts a header line before each group.</summary>
        void BuildRows()
        {
            int focusedData = DataIndexOfHandle(FocusedRowHandle);
            m_rows.Clear();
            m_handleToLine.Clear();
            if (m_list != null)
            {
                var groups = Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToList();
                var sorts = groups.Select(c => new GridColumnSortInfo(c, c.SortOrder == ColumnSortOrder.Descending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending))
                    .Concat(Columns.Where(c => c.SortOrder != ColumnSortOrder.None && c.GroupIndex < 0).Select(c => new GridColumnSortInfo(c, c.SortOrder))).ToList();
                var order = Enumerable.Range(0, m_list.Count).ToList();
                if (sorts.Count > 0)
                {
                    var rows = m_list;
                    order.Sort((x, y) =>
                    {
                        foreach (var s in sorts)
                        {
                            int r = CompareValues(GetValue(rows[x], s.Column), GetValue(rows[y], s.Column));
                            if (r != 0) return s.SortOrder == ColumnSortOrder.Descending ? -r : r;
                        }
                        return x.CompareTo(y);
                    });
                }
                object[] last = null;
                int groupHandle = -1, dataHandle = 0;
                foreach (int i in order)
                {
                    if (groups.Count > 0)
                    {
                        var key = groups.Select(g => GetValue(m_list[i], g)).ToArray();
                        for (int level = 0; level < groups.Count; level++)
                        {
                            if (last != null && Enumerable.Range(0, level + 1).All(k => Equals(last[k], key[k]))) continue;
                            m_rows.Add(new RowEntry { Handle = groupHandle--, GroupValue = key[level], GroupColumn = groups[level] });
                        }
                        last = key;
                    }
                    m_rows.Add(new RowEntry { DataIndex = i, Handle = dataHandle++ });
                }
            }
            for (int l = 0; l < m_rows.Count; l++) m_handleToLine[m_rows[l].Handle] = l;
            var dgv = Dgv;
            if (dgv == null) return;
            m_building = true;
            try
            {
                dgv.RowCount = 0;
                dgv.RowCount = m_rows.Count + (HasNewItemRow ? 1 : 0);
                int line = focusedData >= 0 ? m_rows.FindIndex(r => r.DataIndex == focusedData) : -1;
                if (line < 0 && m_rows.Count > 0) line = 0;
                if (line >= 0 && dgv.ColumnCount > 0) SetCurrentLine(line + FirstEntryLine);
                else if (HasNewItemRow && dgv.ColumnCount > 0) SetCurrentLine(NewRowLine);
            }
            finally { m_building = false; }
            dgv.Invalidate();
            RaiseFocusedIfChanged();
        }

        /// <summary>Makes the grid's columns from the visible GridColumns (ordered by VisibleIndex), with the selector first.</summary>
        void BuildColumns()
        {
            var dgv = Dgv;
            if (dgv == null || m_building) return;
            m_building = true;
            try
            {
                dgv.RowCount = 0;
                dgv.Columns.Clear();
                m_shown.Clear();
                if (CheckSelector) m_shown.Add(m_selector);
                m_shown.AddRange(Columns.Where(c => c.Visible && c.GroupIndex < 0).OrderBy(c => c.VisibleIndex).ThenBy(c => Columns.IndexOf(c)));
                dgv.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
                dgv.RowHeadersVisible = OptionsView.ShowIndicator;
                // ShowVerticalLines is not read: vertical lines always stay, and only
                // ShowHorizontalLines set to False drops the horizontal ones. DevExpress honors
                // both settings.
                dgv.CellBorderStyle = OptionsView.ShowHorizontalLines == DefaultBoolean.False ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.Single;
                dgv.ReadOnly = false;
                foreach (var c in m_shown)
                {
                    var col = new DataGridViewTextBoxColumn
                    {
                        Name = c.Name ?? c.FieldName,
                        HeaderText = c.OptionsColumn.ShowCaption ? c.Caption : "",
                        SortMode = DataGridViewColumnSortMode.Programmatic,
                        Tag = c,
                    };
                    if (c == m_selector)
                    {
                        col.Width = OptionsSelection.CheckBoxSelectorColumnWidth;
                        col.Resizable = DataGridViewTriState.False;
                        col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    }
                    else
                    {
                        col.MinimumWidth = Math.Max(2, c.MinWidth);
                        col.Width = Math.Max(col.MinimumWidth, c.Width);
                        if ((OptionsView.ColumnAutoWidth && !c.OptionsColumn.FixedWidth) || c == AutoFillColumn) { col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill; col.FillWeight = Math.Max(1, c.Width); }
                        if (c.OptionsColumn.FixedWidth) col.Resizable = DataGridViewTriState.False;
                        if (!string.IsNullOrEmpty(c.ToolTip)) col.ToolTipText = c.ToolTip;
                    }
                    dgv.Columns.Add(col);
                }
            }
            finally { m_building = false; }
            BuildRows();
        }

        #endregion

        #region DataGridView events

        void Hook(GridDataView dgv)
        {
            dgv.CellValueNeeded += (s, e) => e.Value = DisplayText(e.RowIndex, e.ColumnIndex);
            dgv.CellPainting += OnCellPainting;
            dgv.CellBeginEdit += OnCellBeginEdit;
            dgv.CellValidating += OnCellValidating;
            dgv.CellValuePushed += OnCellValuePushed;
            dgv.CellMouseClick += OnCellMouseClick;
            dgv.CellMouseDown += (s, e) => { if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.ColumnIndex >= 0) dgv.CurrentCell = dgv[e.ColumnIndex, e.RowIndex]; };
            dgv.CurrentCellChanged += (s, e) =>
            {
                int line = dgv.CurrentCell?.RowIndex ?? -1;
                int prev = m_currentLine;
                m_currentLine = line;
                if (!m_building && prev >= 0 && prev == NewRowLine && line != prev && m_newRow != null && !CommitNewRow())
                    dgv.BeginInvoke(new Action(() => SetCurrentLine(NewRowLine)));
                if (!m_building) RaiseFocusedIfChanged();
                dgv.Invalidate();
            };
            dgv.RowValidating += OnRowValidating;
            dgv.ColumnWidthChanged += (s, e) => { if (!m_building && e.Column.Tag is GridColumn c && c != m_selector) { m_building = true; c.Width = e.Column.Width; m_building = false; } };
            dgv.ColumnHeaderMouseClick += OnHeaderClick;
            dgv.MouseUp += (s, e) =>
            {
                MouseUp?.Invoke(this, e);
                if (e.Button == MouseButtons.Right)
                {
                    var hit = CalcHitInfo(e.Location);
                    var args = new PopupMenuShowingEventArgs(hit, e.Location);
                    // Allow is not read, and no menu of the grid's own follows, so any menu must
                    // be shown by the handler. DevExpress shows its built-in header menu when
                    // Allow stays true.
                    PopupMenuShowing?.Invoke(this, args);
                }
            };
            dgv.Click += (s, e) => Click?.Invoke(this, e);
            dgv.CellToolTipTextNeeded += (s, e) => { if (e.RowIndex < 0 && e.ColumnIndex >= 0 && e.ColumnIndex < m_shown.Count) e.ToolTipText = m_shown[e.ColumnIndex].ToolTip; };
            dgv.Resize += (s, e) => dgv.Invalidate();
        }

        internal void RaiseKeyUp(KeyEventArgs e) => KeyUp?.Invoke(this, e);

        internal void OnInnerKeyDown(KeyEventArgs e)
        {
            var dgv = Dgv;
            if (e.Handled || dgv == null || dgv.IsCurrentCellInEditMode) return;
            if (e.KeyCode == Keys.Enter && dgv.CurrentCell != null && dgv.CurrentCell.RowIndex == NewRowLine && m_newRow != null)
            { CommitNewRow(); e.Handled = true; }
            else if (e.KeyCode == Keys.Escape && m_newRow != null) { CancelUpdateCurrentRow(); e.Handled = true; }
            else if (e.KeyCode == Keys.Space && CheckSelector && FocusedRowHandle >= 0)
            { ToggleSelection(FocusedRowHandle); e.Handled = true; }
        }

        GridColumn ColumnAt(int index) => index >= 0 && index < m_shown.Count ? m_shown[index] : null;

        /// <summary>Row handle of a line of the DataGridView.</summary>
        int HandleOfLine(int line)
        {
            if (line < 0) return GridControl.InvalidRowHandle;
            if (line == NewRowLine) return GridControl.NewItemRowHandle;
            int i = line - FirstEntryLine;
            return i >= 0 && i < m_rows.Count ? m_rows[i].Handle : GridControl.InvalidRowHandle;
        }

        int LineOfHandle(int handle)
        {
            if (handle == GridControl.NewItemRowHandle) return NewRowLine;
            return m_handleToLine.TryGetValue(handle, out int l) ? l + FirstEntryLine : -1;
        }

        RowEntry EntryOfLine(int line)
        {
            int i = line - FirstEntryLine;
            return line != NewRowLine && i >= 0 && i < m_rows.Count ? m_rows[i] : null;
        }

        object RowOfLine(int line)
        {
            if (line == NewRowLine && line >= 0) return m_newRow;
            var e = EntryOfLine(line);
            return e != null && e.DataIndex >= 0 && e.DataIndex < m_list.Count ? m_list[e.DataIndex] : null;
        }

        /// <summary>The editor of one cell: the column's, unless CustomRowCellEdit picks another.</summary>
        RepositoryItem EditorOf(int handle, GridColumn column)
        {
            if (column == null || column == m_selector) return null;
            var args = new CustomRowCellEditEventArgs(handle, column, column.ColumnEdit);
            CustomRowCellEdit?.Invoke(this, args);
            return args.RepositoryItem;
        }

        string FormatValue(object v) => v == null || v is DBNull ? "" : v is Image ? "" : Convert.ToString(v);

        object DisplayText(int line, int col)
        {
            var c = ColumnAt(col);
            if (c == null || c == m_selector) return null;
            if (line == NewRowLine && m_newRow == null) return col == (CheckSelector ? 1 : 0) ? NewItemRowText : null;
            var entry = EntryOfLine(line);
            if (entry != null && entry.DataIndex < 0) return null;
            return FormatValue(GetValue(RowOfLine(line), c));
        }

        bool IsBool(GridColumn c, RepositoryItem item) => item is RepositoryItemCheckEdit || (item == null && (Nullable.GetUnderlyingType(Prop(c.FieldName)?.PropertyType ?? typeof(string)) ?? Prop(c.FieldName).PropertyType) == typeof(bool));

        bool CanEdit(int handle, GridColumn c, RepositoryItem item)
        {
            if (!OptionsBehavior.Editable || OptionsBehavior.ReadOnly || c == null || c == m_selector || !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly) return false;
            if (item != null && item.ReadOnly) return false;
            if (handle < 0 && handle != GridControl.NewItemRowHandle) return false;
            var p = Prop(c.FieldName);
            return p != null && !p.IsReadOnly;
        }

        void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            var dgv = Dgv;
            if (e.ColumnIndex < 0) return;
            var column = ColumnAt(e.ColumnIndex);
            var cache = new GraphicsCache(e.Graphics);
            if (e.RowIndex < 0)
            {
                var info = new GridColumnInfoArgs(column, e.CellBounds, cache);
                if (column != null && column.SortOrder != ColumnSortOrder.None)
                    info.InnerElements.Add(new SortedShapeObjectPainter(), new SortedShapeObjectInfoArgs { Ascending = column.SortOrder == ColumnSortOrder.Ascending });
                info.InnerElements.CalcBounds(info, cache, new Rectangle(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width - 3, e.CellBounds.Height), e.CellBounds);
                var painter = new HeaderObjectPainter();
                var args = new ColumnHeaderCustomDrawEventArgs(info, painter);
                CustomDrawColumnHeader?.Invoke(this, args);
                if (!args.Handled)
                {
                    painter.DrawObject(info);
                    if (column == m_selector && OptionsSelection.ShowCheckBoxSelectorInColumnHeader != DefaultBoolean.False)
                    {
                        int n = RowCount;
                        DrawCheck(e.Graphics, e.CellBounds, n > 0 && m_selected.Count == n ? CheckState.Checked : m_selected.Count > 0 ? CheckState.Indeterminate : CheckState.Unchecked);
                    }
                }
                e.Handled = true;
                return;
            }
            int handle = HandleOfLine(e.RowIndex);
            var entry = EntryOfLine(e.RowIndex);
            var bounds = e.CellBounds;
            bool focused = dgv.CurrentCell != null && dgv.CurrentCell.RowIndex == e.RowIndex;
            bool selected = entry != null && entry.DataIndex >= 0 && m_selected.Contains(entry.DataIndex);
            if (entry != null && entry.DataIndex < 0)
            {
                var ga = new RowObjectCustomDrawEventArgs { RowHandle = handle, Bounds = bounds, Graphics = e.Graphics };
                ga.Appearance.BackColor = SystemColors.Control;
                // Handled is not read, and the fill below comes after the handlers. Only the
                // BackColor they set survives, and anything they draw is painted over, while
                // DevExpress skips its own drawing when Handled is set.
                CustomDrawGroupRow?.Invoke(this, ga);
                using (var b = new SolidBrush(ga.Appearance.BackColor.IsEmpty ? SystemColors.Control : ga.Appearance.BackColor)) e.Graphics.FillRectangle(b, bounds);
                if (column == m_selector && OptionsSelection.ShowCheckBoxSelectorInGroupRow == DefaultBoolean.True)
                {
                    var kids = GroupChildren(entry).ToList();
                    int sel = kids.Count(k => m_selected.Contains(k));
                    DrawCheck(e.Graphics, bounds, sel == 0 ? CheckState.Unchecked : sel == kids.Count ? CheckState.Checked : CheckState.Indeterminate);
                }
                else if (e.ColumnIndex == (CheckSelector ? 1 : 0))
                {
                    var text = (entry.GroupColumn?.Caption ?? "") + ": " + FormatValue(entry.GroupValue);
                    var r = new Rectangle(bounds.X + 4, bounds.Y, dgv.ClientSize.Width - bounds.X, bounds.Height);
                    e.Graphics.SetClip(new Rectangle(bounds.X, bounds.Y, dgv.ClientSize.Width - bounds.X, bounds.Height));
                    TextRenderer.DrawText(e.Graphics, text, new Font(dgv.Font, FontStyle.Bold), r, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                    e.Graphics.ResetClip();
                }
                e.Handled = true;
                return;
            }
            var row = RowOfLine(e.RowIndex);
            var appearance = new AppearanceObject();
            appearance.BackColor = SystemColors.Window;
            appearance.ForeColor = SystemColors.WindowText;
            if (focused && OptionsSelection.EnableAppearanceFocusedRow && !CheckSelector) { appearance.BackColor = SystemColors.Highlight; appearance.ForeColor = SystemColors.HighlightText; }
            else if (selected || (focused && OptionsSelection.EnableAppearanceFocusedRow)) appearance.BackColor = Color.FromArgb(0xDD, 0xE8, 0xF6);
            if (handle != GridControl.NewItemRowHandle)
            {
                RowStyle?.Invoke(this, new RowStyleEventArgs(handle, appearance));
                if (column != m_selector) RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(handle, column, GetValue(row, column), appearance));
            }
            if (column == m_selector)
            {
                using (var b = new SolidBrush(appearance.BackColor)) e.Graphics.FillRectangle(b, bounds);
                if (handle >= 0) DrawCheck(e.Graphics, bounds, selected ? CheckState.Checked : CheckState.Unchecked);
                DrawFocus(e, focused);
                e.Handled = true;
                return;
            }
            var item = EditorOf(handle, column);
            var value = row == null ? null : GetValue(row, column);
            var cell = new GridCellInfo { Column = column, RowHandle = handle, Bounds = bounds, ViewInfo = new TextEditViewInfo { ContextImage = (item as RepositoryItemTextEdit)?.ContextImage } };
            cell.Appearance.BackColor = appearance.BackColor;
            cell.Appearance.ForeColor = appearance.ForeColor;
            var cd = new RowCellCustomDrawEventArgs
            {
                RowHandle = handle, Column = column, CellValue = value, Cell = cell, Appearance = cell.Appearance, Bounds = bounds,
                Graphics = e.Graphics, Cache = cache, DisplayText = (string)DisplayText(e.RowIndex, e.ColumnIndex) ?? "",
            };
            if (handle != GridControl.NewItemRowHandle) CustomDrawCell?.Invoke(this, cd);
            if (!cd.Handled)
            {
                using (var b = new SolidBrush(cell.Appearance.BackColor)) e.Graphics.FillRectangle(b, bounds);
                using (var p = new Pen(dgv.GridColor)) e.Graphics.DrawLine(p, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
                var r = new Rectangle(bounds.X + 2, bounds.Y, bounds.Width - 4, bounds.Height - 1);
                if (item is RepositoryItemButtonEdit be && (OptionsView.ShowButtonMode == ShowButtonModeEnum.ShowAlways || column.ShowButtonMode == ShowButtonModeEnum.ShowAlways || focused))
                {
                    foreach (var btn in be.Buttons.Where(x => x.Visible).Reverse())
                    {
                        var img = btn.ImageOptions?.Image;
                        int w = img != null ? img.Width + 6 : 18;
                        var br = new Rectangle(r.Right - w, r.Y + 1, w, r.Height - 1);
                        if (img != null) e.Graphics.DrawImage(img, br.X + (br.Width - img.Width) / 2, br.Y + (br.Height - img.Height) / 2, img.Width, img.Height);
                        else ControlPaint.DrawComboButton(e.Graphics, br, ButtonState.Flat);
                        r.Width -= w;
                    }
                }
                if (IsBool(column, item) && handle != GridControl.NewItemRowHandle || (IsBool(column, item) && m_newRow != null))
                    DrawCheck(e.Graphics, bounds, value is bool bv && bv ? CheckState.Checked : CheckState.Unchecked);
                else if (value is Image im)
                    e.Graphics.DrawImage(im, r.X + (r.Width - im.Width) / 2, r.Y + (r.Height - im.Height) / 2, im.Width, im.Height);
                else
                {
                    var ctx = ((TextEditViewInfo)cell.ViewInfo).ContextImage;
                    if (ctx != null)
                    {
                        e.Graphics.DrawImage(ctx, r.X, r.Y + (r.Height - ctx.Height) / 2, ctx.Width, ctx.Height);
                        r = new Rectangle(r.X + ctx.Width + 3, r.Y, r.Width - ctx.Width - 3, r.Height);
                    }
                    var color = handle == GridControl.NewItemRowHandle && m_newRow == null ? SystemColors.GrayText : cell.Appearance.ForeColor;
                    TextRenderer.DrawText(e.Graphics, cd.DisplayText, dgv.Font, r, color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                }
            }
            DrawFocus(e, focused);
            e.Handled = true;
        }

        void DrawFocus(DataGridViewCellPaintingEventArgs e, bool focused)
        {
            if (!focused || FocusRectStyle == DrawFocusRectStyle.None || !Dgv.Focused) return;
            var b = e.CellBounds;
            using (var p = new Pen(SystemColors.ControlDarkDark) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
            {
                e.Graphics.DrawLine(p, b.Left, b.Top, b.Right, b.Top);
                e.Graphics.DrawLine(p, b.Left, b.Bottom - 1, b.Right, b.Bottom - 1);
            }
        }

        static void DrawCheck(Graphics g, Rectangle bounds, CheckState state)
        {
            var r = new Rectangle(bounds.X + (bounds.Width - 13) / 2, bounds.Y + (bounds.Height - 13) / 2, 12, 12);
            g.FillRectangle(SystemBrushes.Window, r);
            g.DrawRectangle(SystemPens.ControlDarkDark, r);
            if (state == CheckState.Indeterminate) g.FillRectangle(SystemBrushes.ControlDarkDark, r.X + 3, r.Y + 3, 7, 7);
            else if (state == CheckState.Checked)
                using (var p = new Pen(SystemColors.ControlText, 2))
                    g.DrawLines(p, new[] { new Point(r.X + 3, r.Y + 6), new Point(r.X + 5, r.Y + 9), new Point(r.X + 10, r.Y + 3) });
        }

        IEnumerable<int> GroupChildren(RowEntry group)
        {
            int line = m_rows.IndexOf(group);
            for (int i = line + 1; i < m_rows.Count; i++)
            {
                var r = m_rows[i];
                if (r.DataIndex < 0) { if (r.GroupColumn.GroupIndex <= group.GroupColumn.GroupIndex) yield break; continue; }
                yield return r.DataIndex;
            }
        }

        void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var c = ColumnAt(e.ColumnIndex);
            int handle = HandleOfLine(e.RowIndex);
            var item = EditorOf(handle, c);
            if (!CanEdit(handle, c, item) || IsBool(c, item) || item is RepositoryItemComboBox
                || (item is RepositoryItemTextEdit te && te.TextEditStyle != TextEditStyles.Standard))
            { e.Cancel = true; return; }
            if (handle == GridControl.NewItemRowHandle && m_newRow == null) { m_newRow = CreateNewRow(); if (m_newRow == null) e.Cancel = true; }
        }

        object CreateNewRow()
        {
            try { return Activator.CreateInstance(ListBindingHelper.GetListItemType(m_list)); }
            catch (Exception) { return null; }
        }

        void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            var dgv = Dgv;
            if (m_building || !dgv.IsCurrentCellInEditMode) return;
            var c = ColumnAt(e.ColumnIndex);
            var args = new ColumnViewValidateEditorEventArgs(c, e.FormattedValue);
            ValidatingEditor?.Invoke(this, args);
            if (!args.Valid)
            {
                e.Cancel = true;
                ShowError(e.RowIndex, e.ColumnIndex, args.ErrorText ?? "Invalid value");
            }
        }

        void ShowError(int line, int col, string text)
        {
            var dgv = Dgv;
            var r = dgv.GetCellDisplayRectangle(col, line, false);
            new ToolTip { IsBalloon = true, ToolTipIcon = ToolTipIcon.Error }.Show(text, dgv, r.X, r.Bottom, 3000);
        }

        void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            var c = ColumnAt(e.ColumnIndex);
            var row = RowOfLine(e.RowIndex);
            try { SetValue(row, c, e.Value); }
            catch (Exception ex) { ShowError(e.RowIndex, e.ColumnIndex, ex.Message); }
            Dgv.InvalidateRow(e.RowIndex);
        }

        void OnRowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            // ValidateRow is raised only when the new-item row is committed. Edits to existing
            // rows are written at once with no row validation, whereas DevExpress also validates a
            // changed existing row when it loses focus.
            if (m_building || e.RowIndex != NewRowLine || m_newRow == null) return;
            if (!CommitNewRow()) e.Cancel = true;
        }

        /// <summary>Adds the new-item row's object to the list when ValidateRow accepts it.</summary>
        bool CommitNewRow()
        {
            var dgv = Dgv;
            if (m_newRow == null) return true;
            if (dgv.IsCurrentCellInEditMode && !dgv.EndEdit()) return false;
            var args = new ValidateRowEventArgs(GridControl.NewItemRowHandle, m_newRow);
            ValidateRow?.Invoke(this, args);
            if (!args.Valid)
            {
                var answer = MessageBox.Show(dgv.FindForm(), (args.ErrorText ?? "Invalid row") + "\n\nDo you want to correct the value?", "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                if (answer == DialogResult.Yes) return false;
                m_newRow = null;
                dgv.BeginInvoke(new Action(BuildRows));
                return true;
            }
            var row = m_newRow;
            m_newRow = null;
            m_list.Add(row);
            dgv.BeginInvoke(new Action(BuildRows));
            return true;
        }

        void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var dgv = Dgv;
            var c = ColumnAt(e.ColumnIndex);
            int handle = HandleOfLine(e.RowIndex);
            var entry = EntryOfLine(e.RowIndex);
            if (c == m_selector)
            {
                if (entry != null && entry.DataIndex < 0)
                {
                    var kids = GroupChildren(entry).ToList();
                    bool all = kids.All(k => m_selected.Contains(k));
                    foreach (var k in kids) if (all) m_selected.Remove(k); else m_selected.Add(k);
                    SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, -1));
                }
                else if (handle >= 0) ToggleSelection(handle);
                dgv.Invalidate();
                return;
            }
            if (CheckSelector && OptionsSelection.ResetSelectionClickOutsideCheckboxSelector && handle >= 0 && Control.ModifierKeys == Keys.None)
            {
                m_selected.Clear();
                m_selected.Add(entry.DataIndex);
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, -1));
                dgv.Invalidate();
            }
            var item = EditorOf(handle, c);
            var row = RowOfLine(e.RowIndex);
            var cellRect = dgv.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            // A combo box cell opens a context menu of its items instead of a drop-down editor.
            // Its text cannot be typed, since OnCellBeginEdit cancels editing for this item type.
            if (item is RepositoryItemComboBox combo && CanEdit(handle, c, item))
            {
                if (handle == GridControl.NewItemRowHandle && m_newRow == null) m_newRow = CreateNewRow();
                var target = RowOfLine(e.RowIndex);
                var menu = new ContextMenuStrip();
                foreach (var it in combo.Items)
                {
                    var v = it;
                    menu.Items.Add(Convert.ToString(v), null, (s2, e2) =>
                    {
                        var a = new ColumnViewValidateEditorEventArgs(c, v);
                        ValidatingEditor?.Invoke(this, a);
                        if (!a.Valid) { ShowError(e.RowIndex, e.ColumnIndex, a.ErrorText); return; }
                        SetValue(target, c, v);
                        dgv.InvalidateRow(e.RowIndex);
                    });
                }
                menu.Show(dgv, new Point(cellRect.X, cellRect.Bottom));
                return;
            }
            if (item is RepositoryItemButtonEdit be)
            {
                var visible = be.Buttons.Where(x => x.Visible).ToList();
                int right = cellRect.Right - 2;
                for (int i = visible.Count - 1; i >= 0; i--)
                {
                    var img = visible[i].ImageOptions?.Image;
                    int w = img != null ? img.Width + 6 : 18;
                    if (e.X + dgv.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).X >= right - w && e.X + cellRect.X < right
                        || be.TextEditStyle == TextEditStyles.HideTextEditor && visible.Count == 1)
                    {
                        // The sender passed here, and for Click below, is the repository item.
                        // DevExpress passes the in-place editor, so a handler that casts the
                        // sender to an editor gets a RepositoryItem instead.
                        be.RaiseButtonClick(be, visible[i]);
                        return;
                    }
                    right -= w;
                }
            }
            if (IsBool(c, item) && CanEdit(handle, c, item) && row != null)
            {
                var old = GetValue(row, c) is bool b && b;
                var a = new ColumnViewValidateEditorEventArgs(c, !old);
                ValidatingEditor?.Invoke(this, a);
                if (a.Valid) SetValue(row, c, !old);
                dgv.InvalidateRow(e.RowIndex);
            }
            item?.RaiseClick(item);
        }

        void OnHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var c = ColumnAt(e.ColumnIndex);
            if (e.Button != MouseButtons.Left || c == null) return;
            if (c == m_selector)
            {
                if (OptionsSelection.ShowCheckBoxSelectorInColumnHeader == DefaultBoolean.False) return;
                if (m_selected.Count == RowCount) ClearSelection(); else SelectAll();
                return;
            }
            // Any left click sets a single ascending or descending sort on this column and drops
            // all other sorts. There is no Ctrl-click to clear a sort or Shift-click to add one,
            // as there is in DevExpress.
            if (!OptionsCustomization.AllowSort || c.OptionsColumn.AllowSort == DefaultBoolean.False) return;
            var next = c.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            foreach (var other in Columns) other.SortOrder = ColumnSortOrder.None;
            SortInfo.Clear();
            c.SortOrder = next;
            BuildRows();
        }

        void ToggleSelection(int handle)
        {
            if (IsRowSelected(handle)) UnselectRow(handle); else SelectRow(handle);
        }

        void SetCurrentLine(int line)
        {
            var dgv = Dgv;
            if (line < 0 || line >= dgv.RowCount || dgv.ColumnCount == 0) { return; }
            int col = dgv.CurrentCell?.ColumnIndex ?? (CheckSelector && dgv.ColumnCount > 1 ? 1 : 0);
            if (col < 0 || col >= dgv.ColumnCount) col = 0;
            try { dgv.CurrentCell = dgv[col, line]; } catch (InvalidOperationException) { }
        }

        void RaiseFocusedIfChanged()
        {
            int now = FocusedRowHandle;
            if (now == m_lastFocused) return;
            int prev = m_lastFocused;
            m_lastFocused = now;
            if (m_newRow != null && prev == GridControl.NewItemRowHandle && now != prev) { }
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, now));
        }

        #endregion

        #region public API

        public int RowCount => m_rows.Count(r => r.DataIndex >= 0);
        public int SelectedRowsCount => CheckSelector || OptionsSelection.MultiSelect ? m_selected.Count : (FocusedRowHandle >= 0 ? 1 : 0);
        public GridColumn FocusedColumn => ColumnAt(Dgv?.CurrentCell?.ColumnIndex ?? -1);

        public int FocusedRowHandle
        {
            get { var c = Dgv?.CurrentCell; return c == null ? GridControl.InvalidRowHandle : HandleOfLine(c.RowIndex); }
            set
            {
                int line = LineOfHandle(value);
                if (line >= 0) SetCurrentLine(line);
                RaiseFocusedIfChanged();
            }
        }

        public object GetRow(int rowHandle) => rowHandle == GridControl.NewItemRowHandle ? m_newRow : (DataIndexOfHandle(rowHandle) is int i && i >= 0 ? m_list[i] : null);
        public object GetFocusedRow() => GetRow(FocusedRowHandle);
        public object GetRowCellValue(int rowHandle, GridColumn column) => GetValue(GetRow(rowHandle), column);
        public object GetRowCellValue(int rowHandle, string fieldName) => GetValue(GetRow(rowHandle), Columns[fieldName] ?? new GridColumn { FieldName = fieldName });
        public int GetRowHandle(int dataSourceIndex) { var e = m_rows.FirstOrDefault(r => r.DataIndex == dataSourceIndex); return e?.Handle ?? GridControl.InvalidRowHandle; }
        public int GetDataSourceRowIndex(int rowHandle) => DataIndexOfHandle(rowHandle);
        public bool IsNewItemRow(int rowHandle) => rowHandle == GridControl.NewItemRowHandle;
        public bool IsRowSelected(int rowHandle)
        {
            int i = DataIndexOfHandle(rowHandle);
            if (!OptionsSelection.MultiSelect) return rowHandle == FocusedRowHandle;
            return i >= 0 && m_selected.Contains(i);
        }

        public int[] GetSelectedRows()
        {
            if (!OptionsSelection.MultiSelect) return FocusedRowHandle >= 0 ? new[] { FocusedRowHandle } : new int[0];
            return m_rows.Where(r => r.DataIndex >= 0 && m_selected.Contains(r.DataIndex)).Select(r => r.Handle).ToArray();
        }

        public void SelectRow(int rowHandle)
        {
            int i = DataIndexOfHandle(rowHandle);
            if (i < 0 || !m_selected.Add(i)) return;
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Add, rowHandle));
            Dgv?.Invalidate();
        }

        public void UnselectRow(int rowHandle)
        {
            int i = DataIndexOfHandle(rowHandle);
            if (i < 0 || !m_selected.Remove(i)) return;
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Remove, rowHandle));
            Dgv?.Invalidate();
        }

        public void SelectAll()
        {
            foreach (var r in m_rows) if (r.DataIndex >= 0) m_selected.Add(r.DataIndex);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, -1));
            Dgv?.Invalidate();
        }

        public void ClearSelection()
        {
            m_selected.Clear();
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, -1));
            Dgv?.Invalidate();
        }

        public void DeleteRow(int rowHandle)
        {
            if (rowHandle == GridControl.NewItemRowHandle) { CancelUpdateCurrentRow(); return; }
            int i = DataIndexOfHandle(rowHandle);
            if (i < 0 || m_list == null || m_list.IsFixedSize) return;
            m_list.RemoveAt(i);
            // The whole selection is cleared, not only the deleted row, because selection is
            // stored by list index and every later index shifts down by one. DevExpress keeps the
            // other rows selected.
            m_selected.Clear();
            BuildRows();
        }

        public void CancelUpdateCurrentRow()
        {
            var dgv = Dgv;
            if (dgv != null && dgv.IsCurrentCellInEditMode) dgv.CancelEdit();
            if (m_newRow != null) { m_newRow = null; dgv?.Invalidate(); }
        }

        public void RefreshData() { BuildRows(); }
        /// <summary>
        /// Group lines are never collapsed in this stub, so this call only repaints. DevExpress
        /// group rows start collapsed, and this call opens them.
        /// </summary>
        public void ExpandAllGroups() { Dgv?.Invalidate(); }

        public void ClearGrouping()
        {
            StartGrouping?.Invoke(this, EventArgs.Empty);
            m_initializing = true;
            foreach (var c in Columns) c.GroupIndex = -1;
            m_initializing = false;
            BuildColumns();
            EndGrouping?.Invoke(this, EventArgs.Empty);
        }

        internal void BestFitColumn(GridColumn c)
        {
            var dgv = Dgv;
            int index = m_shown.IndexOf(c);
            if (dgv == null || index < 0) return;
            int w = TextRenderer.MeasureText(c.Caption ?? "", dgv.ColumnHeadersDefaultCellStyle.Font ?? dgv.Font).Width + 16;
            int lines = Math.Min(dgv.RowCount, 1000);
            for (int l = 0; l < lines; l++)
            {
                var t = DisplayText(l, index) as string;
                var ctx = (EditorOf(HandleOfLine(l), c) as RepositoryItemTextEdit)?.ContextImage;
                if (!string.IsNullOrEmpty(t)) w = Math.Max(w, TextRenderer.MeasureText(t, dgv.Font).Width + 10 + (ctx?.Width + 3 ?? 0));
            }
            if (c.MaxWidth > 0) w = Math.Min(w, c.MaxWidth);
            w = Math.Max(w, c.MinWidth);
            m_building = true;
            c.Width = w;
            var col = dgv.Columns[index];
            if (col.AutoSizeMode == DataGridViewAutoSizeColumnMode.Fill) col.FillWeight = w; else col.Width = w;
            m_building = false;
        }

        public void BestFitColumns() { foreach (var c in m_shown.ToList()) if (c != m_selector) BestFitColumn(c); }

        /// <summary>The rows that fit in the grid's area now, from its size, the header and the row height.</summary>
        public object GetViewInfo()
        {
            var info = new GridViewInfo();
            var dgv = Dgv;
            if (dgv == null) return info;
            int top = dgv.ColumnHeadersVisible ? dgv.ColumnHeadersHeight : 0;
            int rowHeight = dgv.RowTemplate.Height;
            int avail = dgv.ClientSize.Height - top;
            int first = Math.Max(0, dgv.FirstDisplayedScrollingRowIndex);
            for (int line = first, y = top; line < dgv.RowCount && y < top + avail; line++, y += rowHeight)
                info.RowsInfo.Add(new GridRowInfo { RowHandle = HandleOfLine(line), VisibleIndex = line, Bounds = new Rectangle(0, y, dgv.ClientSize.Width, rowHeight) });
            return info;
        }

        public RowVisibleState IsRowVisible(int rowHandle)
        {
            var dgv = Dgv;
            int line = LineOfHandle(rowHandle);
            if (dgv == null || line < 0) return RowVisibleState.Hidden;
            int top = dgv.ColumnHeadersVisible ? dgv.ColumnHeadersHeight : 0;
            int first = Math.Max(0, dgv.FirstDisplayedScrollingRowIndex);
            if (line < first) return RowVisibleState.Hidden;
            int y = top + (line - first) * dgv.RowTemplate.Height;
            if (y >= dgv.ClientSize.Height) return RowVisibleState.Hidden;
            return y + dgv.RowTemplate.Height <= dgv.ClientSize.Height ? RowVisibleState.Visible : RowVisibleState.Partially;
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            var hit = new GridHitInfo();
            var dgv = Dgv;
            if (dgv == null) return hit;
            var t = dgv.HitTest(point.X, point.Y);
            hit.Column = ColumnAt(t.ColumnIndex);
            if (t.Type == DataGridViewHitTestType.ColumnHeader) hit.HitTest = GridHitTest.Column;
            else if (t.Type == DataGridViewHitTestType.Cell) { hit.HitTest = GridHitTest.RowCell; hit.RowHandle = HandleOfLine(t.RowIndex); }
            else if (t.Type == DataGridViewHitTestType.RowHeader) { hit.HitTest = GridHitTest.Row; hit.RowHandle = HandleOfLine(t.RowIndex); }
            else if (t.Type == DataGridViewHitTestType.None && point.Y > 0) hit.HitTest = GridHitTest.EmptyRow;
            return hit;
        }

        #endregion
    }
}
