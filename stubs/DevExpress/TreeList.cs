// Stand-in for the DevExpress UI library (third-party, not available here): XtraTreeList. A TreeList is a TreeView:
// nodes come from a virtual data source (the list is the top level, IVirtualTreeListData gives each node's children
// and cell text), with check boxes (checking a parent checks its children), state images from the image list, and a
// button drawn at the right of each row for a button-editor column.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum TreeListBestFitNodes { Display, Visible, All }
    public enum DefaultNodeCheckBoxStyle { Default, Check, Radio }
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    public class VirtualTreeGetCellValueInfo
    {
        internal VirtualTreeGetCellValueInfo(object node, TreeListColumn column) { Node = node; Column = column; }
        public object Node { get; }
        public TreeListColumn Column { get; }
        public object CellData { get; set; }
    }

    public class VirtualTreeGetChildNodesInfo
    {
        internal VirtualTreeGetChildNodesInfo(object node) { Node = node; }
        public object Node { get; }
        public IList Children { get; set; }
    }

    public class VirtualTreeSetCellValueInfo
    {
        internal VirtualTreeSetCellValueInfo(object node, TreeListColumn column, object oldData, object newData) { Node = node; Column = column; OldCellData = oldData; NewCellData = newData; }
        public object Node { get; }
        public TreeListColumn Column { get; }
        public object OldCellData { get; }
        public object NewCellData { get; }
        public bool Cancel { get; set; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }

    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
    public class CustomDrawNodeCellEventArgs : EventArgs
    {
        internal CustomDrawNodeCellEventArgs(TreeListNode node, TreeListColumn column) { Node = node; Column = column; }
        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public bool Handled { get; set; }
    }

    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);
    public class GetCustomNodeCellStyleEventArgs : EventArgs
    {
        internal GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column) { Node = node; Column = column; }
        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);
    public class GetStateImageEventArgs : EventArgs
    {
        internal GetStateImageEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
        public int NodeImageIndex { get; set; } = -1;
    }

    public class TreeListOptionsBehavior
    {
        public bool AllowExpandOnDblClick { get; set; } = true;
        public bool AllowRecursiveNodeChecking { get; set; }
        public bool ShowToolTips { get; set; } = true;
    }
    public class TreeListOptionsClipboard { public DefaultBoolean AllowCopy { get; set; } }
    public class TreeListOptionsCustomization
    {
        public bool AllowBandMoving { get; set; }
        public bool AllowBandResizing { get; set; }
        public bool AllowColumnMoving { get; set; }
        public bool AllowColumnResizing { get; set; }
        public bool AllowQuickHideColumns { get; set; }
        public bool ShowBandsInCustomizationForm { get; set; }
    }
    public class TreeListOptionsFilter { public bool AllowFilterEditor { get; set; } public bool AllowFilter { get; set; } = true; }
    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
        public bool ShowAutoFilterRowItem { get; set; }
    }
    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool MultiSelect { get; set; }
    }
    public class TreeListOptionsView
    {
        internal Action Changed;
        bool m_showCheckBoxes;
        public TreeListBestFitNodes BestFitNodes { get; set; }
        public DefaultNodeCheckBoxStyle CheckBoxStyle { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public bool ShowCheckBoxes { get => m_showCheckBoxes || CheckBoxStyle == DefaultNodeCheckBoxStyle.Check; set { m_showCheckBoxes = value; Changed?.Invoke(); } }
        public bool ShowColumns { get; set; } = true;
        public bool ShowHorzLines { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowPreview { get; set; }
        public bool ShowVertLines { get; set; }
    }

    public class TreeListColumnCollection : System.Collections.ObjectModel.Collection<TreeListColumn>
    {
        public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) Add(c); }
    }

    /// <summary>A tree of check-box nodes read from a virtual data source.</summary>
    public class TreeList : Control, ISupportInitialize
    {
        public interface IVirtualTreeListData
        {
            void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info);
            void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info);
            /// <summary>
            /// VirtualTreeSetCellValue is never called here, since cells cannot be edited;
            /// DevExpress calls it when an edited value is posted.
            /// </summary>
            void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info);
        }

        internal readonly TreeView View = new TreeView { Dock = DockStyle.Fill, HideSelection = false, DrawMode = TreeViewDrawMode.OwnerDrawText, BorderStyle = BorderStyle.None, FullRowSelect = true };
        object m_dataSource;
        int m_update;
        bool m_checking;
        DevExpress.Utils.ImageCollection m_images;

        public TreeList()
        {
            Controls.Add(View);
            Nodes = new TreeListNodes(View.Nodes);
            OptionsView.Changed = () => View.CheckBoxes = OptionsView.ShowCheckBoxes;
            View.AfterCheck += OnAfterCheck;
            View.DrawNode += OnDrawNode;
            View.NodeMouseClick += OnNodeClick;
            View.BeforeExpand += (s, e) => { if (m_update > 0) return; };
        }

        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsClipboard OptionsClipboard { get; } = new TreeListOptionsClipboard();
        public TreeListOptionsCustomization OptionsCustomization { get; } = new TreeListOptionsCustomization();
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public bool ActiveFilterEnabled { get; set; }
        public bool BestFitVisibleOnly { get; set; }
        public string DataMember { get; set; }
        public string ParentFieldName { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public TreeListNodes Nodes { get; }
        public object StateImageList
        {
            get => m_images;
            // Only an ImageCollection is taken; any other value, such as an ImageList, leaves no
            // images here, while DevExpress also accepts an ImageList.
            set { m_images = value as DevExpress.Utils.ImageCollection; View.ImageList = m_images?.ImageList; }
        }
        public object DataSource { get => m_dataSource; set { m_dataSource = value; RefreshDataSource(); } }
        /// <summary>
        /// FocusedNode has no setter here; in DevExpress assigning it moves focus to that node.
        /// </summary>
        public TreeListNode FocusedNode => View.SelectedNode == null ? null : TreeListNode.Of(View.SelectedNode);

        public event NodeEventHandler AfterCheckNode;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event GetStateImageEventHandler GetStateImage;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event CancelEventHandler ShowingEditor;

        public void BeginInit() { }
        public void EndInit() { View.CheckBoxes = OptionsView.ShowCheckBoxes; }
        public void BeginUpdate() { m_update++; View.BeginUpdate(); }
        public void EndUpdate() { m_update--; View.EndUpdate(); }
        public void ExpandAll() => View.ExpandAll();
        /// <summary>
        /// BestFitColumns does nothing here; DevExpress resizes the columns to fit their content.
        /// </summary>
        public void BestFitColumns() { }
        public object GetDataRecordByNode(TreeListNode node) => node?.Record;

        IVirtualTreeListData Virtual => m_dataSource as IVirtualTreeListData;
        /// <summary>
        /// Only this one column is shown, as the node's text; DevExpress shows each visible column
        /// as its own cell.
        /// </summary>
        TreeListColumn CaptionColumn => Columns.Where(c => c.Visible && c.ColumnEdit == null).OrderBy(c => c.VisibleIndex).FirstOrDefault() ?? Columns.FirstOrDefault();
        TreeListColumn ButtonColumn => Columns.FirstOrDefault(c => c.Visible && c.ColumnEdit is RepositoryItemButtonEdit);

        /// <summary>Reads the tree again from the data source.</summary>
        public void RefreshDataSource()
        {
            View.BeginUpdate();
            View.Nodes.Clear();
            if (m_dataSource != null)
            {
                // ParentFieldName is ignored: a list that is not IVirtualTreeListData becomes flat
                // top-level nodes, whereas DevExpress builds the hierarchy from key and parent
                // fields.
                IList top = ChildrenOf(m_dataSource) ?? m_dataSource as IList;
                if (top != null) AddNodes(View.Nodes, top, 0);
            }
            View.CheckBoxes = OptionsView.ShowCheckBoxes;
            View.EndUpdate();
        }

        IList ChildrenOf(object record)
        {
            if (Virtual == null) return null;
            var info = new VirtualTreeGetChildNodesInfo(record);
            Virtual.VirtualTreeGetChildNodes(info);
            return info.Children;
        }

        void AddNodes(TreeNodeCollection target, IList records, int depth)
        {
            // Levels deeper than 64 are dropped here, which DevExpress does not do.
            if (depth > 64) return;
            foreach (var r in records)
            {
                var n = new TreeNode(CellText(r, CaptionColumn)) { Tag = new TreeListNode(null, r) };
                ((TreeListNode)n.Tag).Attach(n);
                target.Add(n);
                var kids = ChildrenOf(r);
                if (kids != null && kids.Count > 0) AddNodes(n.Nodes, kids, depth + 1);
                var node = (TreeListNode)n.Tag;
                var img = new GetStateImageEventArgs(node);
                // GetStateImage and NodeCellStyle are raised only once per node, as the tree is
                // built, and only the font style is used; DevExpress raises them while painting
                // and applies the whole appearance.
                GetStateImage?.Invoke(this, img);
                n.ImageIndex = n.SelectedImageIndex = img.NodeImageIndex;
                var style = new GetCustomNodeCellStyleEventArgs(node, CaptionColumn);
                NodeCellStyle?.Invoke(this, style);
                if (style.Appearance.FontStyleDelta != FontStyle.Regular) n.NodeFont = new Font(Font, style.Appearance.FontStyleDelta);
            }
        }

        string CellText(object record, TreeListColumn column)
        {
            if (column == null) return record?.ToString();
            if (Virtual != null)
            {
                var info = new VirtualTreeGetCellValueInfo(record, column);
                Virtual.VirtualTreeGetCellValue(info);
                return Convert.ToString(info.CellData);
            }
            var p = TypeDescriptor.GetProperties(record)[column.FieldName];
            return Convert.ToString(p?.GetValue(record));
        }

        public List<TreeListNode> GetAllCheckedNodes()
        {
            var list = new List<TreeListNode>();
            void walk(TreeNodeCollection nodes) { foreach (TreeNode n in nodes) { if (n.Checked) list.Add(TreeListNode.Of(n)); walk(n.Nodes); } }
            walk(View.Nodes);
            return list;
        }

        public void UncheckAll()
        {
            m_checking = true;
            void walk(TreeNodeCollection nodes) { foreach (TreeNode n in nodes) { n.Checked = false; walk(n.Nodes); } }
            walk(View.Nodes);
            m_checking = false;
        }

        public void SetNodeCheckState(TreeListNode node, CheckState state, bool recursive)
        {
            m_checking = true;
            // CheckState.Indeterminate is stored as unchecked here; DevExpress shows it as a third
            // state.
            node.TreeNode.Checked = state == CheckState.Checked;
            if (recursive) { SetChildren(node.TreeNode); UpdateParents(node.TreeNode); }
            m_checking = false;
        }

        void SetChildren(TreeNode n) { foreach (TreeNode c in n.Nodes) { c.Checked = n.Checked; SetChildren(c); } }
        void UpdateParents(TreeNode n)
        {
            // A parent becomes unchecked when its children are mixed; with recursive checking
            // DevExpress shows it as indeterminate.
            for (var p = n.Parent; p != null; p = p.Parent) p.Checked = p.Nodes.Cast<TreeNode>().All(c => c.Checked);
        }

        void OnAfterCheck(object sender, TreeViewEventArgs e)
        {
            if (m_checking) return;
            if (OptionsBehavior.AllowRecursiveNodeChecking)
            {
                m_checking = true;
                SetChildren(e.Node);
                UpdateParents(e.Node);
                m_checking = false;
            }
            AfterCheckNode?.Invoke(this, new NodeEventArgs(TreeListNode.Of(e.Node)));
        }

        Rectangle ButtonRect(TreeNode n) => new Rectangle(View.ClientSize.Width - 22, n.Bounds.Y, 20, n.Bounds.Height);

        bool HasButton(TreeNode n)
        {
            var col = ButtonColumn;
            if (col == null) return false;
            // CustomDrawNodeCell only decides here whether the button is drawn, with Handled
            // hiding it; in DevExpress the handler draws the cell itself and Handled skips the
            // default drawing.
            var args = new CustomDrawNodeCellEventArgs(TreeListNode.Of(n), col);
            CustomDrawNodeCell?.Invoke(this, args);
            return !args.Handled;
        }

        void OnDrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = false;
            var n = e.Node;
            var font = n.NodeFont ?? View.Font;
            bool selected = (e.State & TreeNodeStates.Selected) != 0 && OptionsSelection.EnableAppearanceFocusedRow;
            var text = new Rectangle(e.Bounds.X, e.Bounds.Y, View.ClientSize.Width - e.Bounds.X - 24, e.Bounds.Height);
            using (var b = new SolidBrush(selected ? SystemColors.Highlight : View.BackColor)) e.Graphics.FillRectangle(b, new Rectangle(e.Bounds.X, e.Bounds.Y, View.ClientSize.Width - e.Bounds.X, e.Bounds.Height));
            TextRenderer.DrawText(e.Graphics, n.Text, font, text, selected ? SystemColors.HighlightText : View.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            // ShowButtonMode is ignored: only the first button of the editor is drawn, on every
            // row.
            if (HasButton(n))
            {
                var img = ((RepositoryItemButtonEdit)ButtonColumn.ColumnEdit).Buttons.FirstOrDefault()?.ImageOptions?.Image;
                var r = ButtonRect(n);
                if (img != null) e.Graphics.DrawImage(img, r.X + (r.Width - img.Width) / 2, r.Y + (r.Height - img.Height) / 2, img.Width, img.Height);
                else TextRenderer.DrawText(e.Graphics, "✕", View.Font, r, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        void OnNodeClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            View.SelectedNode = e.Node;
            if (e.Button != MouseButtons.Left || !ButtonRect(e.Node).Contains(e.Location) || !HasButton(e.Node)) return;
            var cancel = new CancelEventArgs();
            ShowingEditor?.Invoke(this, cancel);
            if (cancel.Cancel) return;
            var edit = (RepositoryItemButtonEdit)ButtonColumn.ColumnEdit;
            edit.RaiseClick(edit);
            var b = edit.Buttons.FirstOrDefault();
            if (b != null) edit.RaiseButtonClick(edit, b);
        }
    }
}

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    public class TreeListOptionsColumnFilter { public bool AllowFilter { get; set; } = true; }

    public class TreeListColumn : Component
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string FieldName { get; set; } = "";
        public RepositoryItem ColumnEdit { get; set; }
        public int MinWidth { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public DevExpress.XtraTreeList.Data.UnboundColumnType UnboundType { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public TreeListOptionsColumnFilter OptionsFilter { get; } = new TreeListOptionsColumnFilter();
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node of a tree list: its record and check state.</summary>
    public class TreeListNode
    {
        internal TreeNode TreeNode;
        internal object Record;
        internal TreeListNode(TreeNode node, object record) { TreeNode = node; Record = record; }
        internal void Attach(TreeNode n) { TreeNode = n; m_nodes = new TreeListNodes(n.Nodes); }
        internal static TreeListNode Of(TreeNode n) => n.Tag as TreeListNode;
        TreeListNodes m_nodes;
        public bool Checked { get => TreeNode.Checked; set => TreeNode.Checked = value; }
        public bool HasChildren => TreeNode.Nodes.Count > 0;
        public TreeListNodes Nodes => m_nodes;
        public TreeListNode ParentNode => TreeNode.Parent == null ? null : Of(TreeNode.Parent);
        public bool Expanded { get => TreeNode.IsExpanded; set { if (value) TreeNode.Expand(); else TreeNode.Collapse(); } }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly TreeNodeCollection m_nodes;
        internal TreeListNodes(TreeNodeCollection nodes) { m_nodes = nodes; }
        public int Count => m_nodes.Count;
        public TreeListNode this[int index] => TreeListNode.Of(m_nodes[index]);
        public IEnumerator<TreeListNode> GetEnumerator() => m_nodes.Cast<TreeNode>().Select(TreeListNode.Of).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
