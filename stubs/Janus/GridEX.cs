// Stand-in for the Janus UI library (third-party, not available here): the GridEX grid and its integer editor. GridEX
// hosts a DataGridView that lists the rows of its data source with a check box in front of each: the columns are the
// layout's (DesignTimeLayout.LayoutString: column keys separated by commas, each showing the data member of the same
// name), a cell can show an image before its text, and the header's check box checks or unchecks every row. Checking a
// row by hand raises RowCheckStateChanged; setting IsChecked in code does not. Appearance settings that the program only
// assigns are plain properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    public enum AlphaMode { Background, UseAlpha }
    public enum BackgroundGradientMode { None, Vertical, ForwardDiagonal, To }
    public enum BackgroundImageDrawMode { Tile, Stretch, Translate, BestFit }
    public enum BorderStyle { None, Flat }
    public enum CheckStateChangeType { RowChange, ColumnHeaderChange }
    public enum ColumnAutoSizeMode { None, DisplayedCellsAndHeader }
    public enum FocusCellDisplayMode { Line, UseSelectedFormatStyle }
    public enum FocusStyle { Solid, Dotted }
    public enum GridLines { None, Horizontal, Both }
    public enum GroupRowVisualStyle { Default, Outlook }
    public enum InheritableBoolean { Default, True, False }
    public enum Office2007ColorScheme { Default, Custom }
    public enum RowCheckState { Unchecked, Checked, Indeterminate }
    public enum RowType { Record }
    public enum TabKeyBehavior { ColumnNavigation, ControlNavigation }
    public enum VisualStyle { Standard, Office2003, Office2007 }

    public delegate void RowLoadEventHandler(object sender, RowLoadEventArgs e);
    public delegate void RowCheckStateChangeEventHandler(object sender, RowCheckStateChangeEventArgs e);
    public delegate void ColumnActionEventHandler(object sender, ColumnActionEventArgs e);

    public class GridEXFormatStyle
    {
        public int Alpha { get; set; }
        public Color BackColor { get; set; }
        public AlphaMode BackColorAlphaMode { get; set; }
        public Color BackColorGradient { get; set; }
        public BackgroundGradientMode BackgroundGradientMode { get; set; }
        public BackgroundImageDrawMode BackgroundImageDrawMode { get; set; }
        public Color ForeColor { get; set; }
    }

    public class VisualStyleAreas
    {
        public VisualStyle GroupRowsStyle { get; set; }
    }

    /// <summary>The grid's layout as the designer stores it.</summary>
    public class GridEXLayout
    {
        public string LayoutString { get; set; }
    }

    public class GridEXColumn
    {
        internal GridEXColumn(DataGridViewColumn column) { Column = column; }
        internal DataGridViewColumn Column { get; }
        public string Key => Column.Name;
        public string Caption { get => Column.HeaderText; set => Column.HeaderText = value; }
    }

    public class GridEXColumnCollection : IEnumerable<GridEXColumn>
    {
        internal readonly List<GridEXColumn> Items = new List<GridEXColumn>();
        public GridEXColumn this[string key] => Items.FirstOrDefault(c => c.Key == key);
        public int Count => Items.Count;
        public IEnumerator<GridEXColumn> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();
    }

    public class GridEXTable
    {
        public GridEXColumnCollection Columns { get; } = new GridEXColumnCollection();
    }

    public class GridEXCell
    {
        public Image Image { get; set; }
    }

    /// <summary>One row: the data source's item it shows, its check state and its cells.</summary>
    public class GridEXRow
    {
        readonly GridEX m_grid;
        readonly Dictionary<string, GridEXCell> m_cells = new Dictionary<string, GridEXCell>();

        internal GridEXRow(GridEX grid, object dataRow) { m_grid = grid; DataRow = dataRow; }

        public object DataRow { get; }
        /// <summary>
        /// Every row reports Record here, since the stub builds no group or other kinds of rows.
        /// </summary>
        public RowType RowType => RowType.Record;
        public bool Expanded { get; set; }
        internal DataGridViewRow ViewRow { get; set; }

        public bool IsChecked
        {
            get => ViewRow.Cells[0].Value is bool c && c;
            set => m_grid.SetChecked(this, value);
        }

        public Dictionary<string, GridEXCell> Cells
        {
            get
            {
                foreach (var column in m_grid.RootTable.Columns)
                    if (!m_cells.ContainsKey(column.Key)) m_cells[column.Key] = new GridEXCell();
                return m_cells;
            }
        }
    }

    public class RowLoadEventArgs : EventArgs
    {
        public RowLoadEventArgs(GridEXRow row) { Row = row; }
        public GridEXRow Row { get; }
    }

    public class RowCheckStateChangeEventArgs : EventArgs
    {
        public RowCheckStateChangeEventArgs(CheckStateChangeType changeType, GridEXRow row, RowCheckState checkState)
        {
            ChangeType = changeType; Row = row; CheckState = checkState;
        }
        public CheckStateChangeType ChangeType { get; }
        public GridEXRow Row { get; }
        public RowCheckState CheckState { get; }
    }

    public class ColumnActionEventArgs : EventArgs
    {
        public ColumnActionEventArgs(GridEXColumn column) { Column = column; }
        public GridEXColumn Column { get; }
    }

    /// <summary>The grid: a check list of its data source's items.</summary>
    public class GridEX : Control, ISupportInitialize
    {
        readonly DataGridView m_view = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AllowUserToResizeRows = false,
            RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false,
            BackgroundColor = SystemColors.Window, BorderStyle = System.Windows.Forms.BorderStyle.None,
            CellBorderStyle = DataGridViewCellBorderStyle.None, ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing,
        };
        readonly List<GridEXRow> m_rows = new List<GridEXRow>();
        object m_dataSource;
        bool m_setting;
        bool m_changing;

        public GridEX()
        {
            m_view.Columns.Add(new DataGridViewCheckBoxColumn { Name = "", Width = 24, Resizable = DataGridViewTriState.False });
            m_view.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (m_view.IsCurrentCellDirty) m_view.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            m_view.CellValueChanged += View_CellValueChanged;
            m_view.ColumnHeaderMouseClick += (s, e) =>
            {
                if (e.ColumnIndex != 0 || m_rows.Count == 0) return;
                bool check = !m_rows.All(r => r.IsChecked);
                foreach (var row in m_rows) SetChecked(row, check);
                RowCheckStateChanged?.Invoke(this, new RowCheckStateChangeEventArgs(CheckStateChangeType.ColumnHeaderChange, null,
                    check ? RowCheckState.Checked : RowCheckState.Unchecked));
            };
            m_view.CellPainting += View_CellPainting;
            Controls.Add(m_view);
            Size = new Size(200, 100);
        }

        public event RowLoadEventHandler FormattingRow;
        public event RowCheckStateChangeEventHandler RowCheckStateChanged;
        public event ColumnActionEventHandler CellValueChanged;

        public GridEXTable RootTable { get; } = new GridEXTable();

        /// <summary>Sets the columns from the layout's column keys.</summary>
        public GridEXLayout DesignTimeLayout
        {
            // Always gives null in this stub, unlike Janus, which returns the current layout; each
            // assignment also adds columns to those already present rather than replacing them.
            get => null;
            set
            {
                foreach (string key in (value?.LayoutString ?? string.Empty).Split(',').Select(k => k.Trim()).Where(k => k.Length > 0))
                {
                    var column = new DataGridViewTextBoxColumn { Name = key, HeaderText = key, DataPropertyName = key, ReadOnly = true,
                        AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
                    m_view.Columns.Add(column);
                    RootTable.Columns.Items.Add(new GridEXColumn(column));
                }
            }
        }

        public object DataSource
        {
            get => m_dataSource;
            set { m_dataSource = value; Refetch(); }
        }

        /// <summary>
        /// dataMember is ignored here and the whole object is used as the list, while Janus uses
        /// the member to pick a list inside the source.
        /// </summary>
        public void SetDataBinding(object dataSource, string dataMember) => DataSource = dataSource;

        /// <summary>Reads the data source's items again; an item that stays keeps its check state.</summary>
        public void Refetch()
        {
            var checkedItems = new HashSet<object>(m_rows.Where(r => r.IsChecked).Select(r => r.DataRow));
            m_rows.Clear();
            m_view.Rows.Clear();
            foreach (object item in (m_dataSource as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>())
            {
                var row = new GridEXRow(this, item);
                var values = new List<object> { checkedItems.Contains(item) };
                var properties = TypeDescriptor.GetProperties(item);
                foreach (var column in RootTable.Columns)
                    values.Add(properties[column.Key]?.GetValue(item));
                m_setting = true;
                row.ViewRow = m_view.Rows[m_view.Rows.Add(values.ToArray())];
                m_setting = false;
                m_rows.Add(row);
                FormattingRow?.Invoke(this, new RowLoadEventArgs(row));
            }
        }

        public GridEXRow[] GetRows() => m_rows.ToArray();

        /// <summary>Ends the edit of the current cell.</summary>
        public void UpdateData()
        {
            if (m_view.IsCurrentCellInEditMode) m_view.EndEdit();
        }

        public void AutoSizeColumns() => m_view.AutoResizeColumns();

        internal void SetChecked(GridEXRow row, bool value)
        {
            m_setting = true;
            try { row.ViewRow.Cells[0].Value = value; }
            finally { m_setting = false; }
        }

        void View_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Ending the edit in a handler reports the same change again: it is reported once.
            if (m_setting || m_changing || e.RowIndex < 0 || e.RowIndex >= m_rows.Count) return;
            m_changing = true;
            try
            {
                if (e.ColumnIndex == 0)
                {
                    var row = m_rows[e.RowIndex];
                    RowCheckStateChanged?.Invoke(this, new RowCheckStateChangeEventArgs(CheckStateChangeType.RowChange, row,
                        row.IsChecked ? RowCheckState.Checked : RowCheckState.Unchecked));
                }
                CellValueChanged?.Invoke(this, new ColumnActionEventArgs(e.ColumnIndex == 0 ? null : RootTable.Columns.Items[e.ColumnIndex - 1]));
            }
            finally
            {
                m_changing = false;
            }
        }

        /// <summary>Draws a cell's image before its text.</summary>
        void View_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 1 || e.RowIndex >= m_rows.Count) return;
            GridEXCell cell;
            if (!m_rows[e.RowIndex].Cells.TryGetValue(RootTable.Columns.Items[e.ColumnIndex - 1].Key, out cell) || cell.Image == null) return;
            e.PaintBackground(e.ClipBounds, false);
            var bounds = e.CellBounds;
            e.Graphics.DrawImage(cell.Image, bounds.Left + 2, bounds.Top + (bounds.Height - cell.Image.Height) / 2, cell.Image.Width, cell.Image.Height);
            TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font,
                new Rectangle(bounds.Left + cell.Image.Width + 6, bounds.Top, bounds.Width - cell.Image.Width - 6, bounds.Height),
                e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            e.Handled = true;
        }

        public new BorderStyle BorderStyle { get; set; }
        public InheritableBoolean ColumnHeaders
        {
            get => m_view.ColumnHeadersVisible ? InheritableBoolean.True : InheritableBoolean.False;
            set => m_view.ColumnHeadersVisible = value != InheritableBoolean.False;
        }
        public bool AllowChildTableGroups { get; set; }
        public bool ColumnAutoResize { get; set; }
        public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
        public InheritableBoolean ExpandableGroups { get; set; }
        public Color FlatBorderColor { get; set; }
        public FocusCellDisplayMode FocusCellDisplayMode { get; set; }
        public FocusStyle FocusStyle { get; set; }
        public GridLines GridLines { get; set; }
        public GridEXFormatStyle GroupByBoxFormatStyle { get; } = new GridEXFormatStyle();
        public GridEXFormatStyle GroupByBoxInfoFormatStyle { get; } = new GridEXFormatStyle();
        public bool GroupByBoxVisible { get; set; }
        public int GroupIndent { get; set; }
        public GridEXFormatStyle GroupRowFormatStyle { get; } = new GridEXFormatStyle();
        public GroupRowVisualStyle GroupRowVisualStyle { get; set; }
        public GridEXFormatStyle HeaderFormatStyle { get; } = new GridEXFormatStyle();
        public int Indent { get; set; }
        public Office2007ColorScheme Office2007ColorScheme { get; set; }
        public Color Office2007CustomColor { get; set; }
        public TabKeyBehavior TabKeyBehavior { get; set; }
        public bool TreeLines { get; set; }
        public bool UseCompatibleTextRendering { get; set; }
        public bool UseGroupRowSelector { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public VisualStyleAreas VisualStyleAreas { get; } = new VisualStyleAreas();
        /// <summary>
        /// BeginInit and EndInit do nothing here, so properties set between them take effect at
        /// once.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Janus.Windows.GridEX.EditControls
{
    /// <summary>An up-down editor of whole numbers.</summary>
    public class IntegerUpDown : NumericUpDown
    {
        public IntegerUpDown() { Maximum = int.MaxValue; }
    }
}
