// Stand-in for the DevExpress UI library (third-party, not available here): XtraLayout. A LayoutControl places the
// controls of its items at the items' designed bounds, with each item's caption to the left; when the control is
// larger or smaller than designed, the extra space goes to the items that can stretch (grids, memos, panels, empty space),
// and a hidden item's place to the item under it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }

    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public Padding(int all) : this(all, all, all, all) { }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }
}

namespace DevExpress.XtraLayout
{
    public enum AutoSizeModes { Default, AutoSize, UseMinSizeAndGrow, UseMinAndMaxSize, ResizeToMinSize }
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }
    public enum TextAlignModeGroup { UseParentOptions, AlignLocal, AlignWithChildren, AutoSize, CustomSize }
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize }

    public class OptionsItemText { public TextAlignModeGroup TextAlignMode { get; set; } public int TextToControlDistance { get; set; } = 5; }

    public class AppearanceItemCaption : AppearanceObject { }

    /// <summary>An item of a layout: a rectangle in the layout control.</summary>
    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        public void BeginInit() { } public void EndInit() { }
        LayoutVisibility m_visibility;
        string m_text;
        internal LayoutControlGroup ParentGroup;
        internal LayoutControl Owner => ParentGroup?.Owner ?? (this as LayoutControlGroup)?.OwnerControl;
        protected void Changed() => Owner?.RequestLayout();
        public string Name { get; set; }
        public string CustomizationFormText { get; set; }
        public string Text { get => m_text; set { m_text = value; Changed(); } }
        public bool TextVisible { get; set; } = true;
        /// <summary>
        /// Changing Location or Size does not lay the control out again here, while in DevExpress
        /// resizing an item rearranges the layout at once.
        /// </summary>
        public Point Location { get; set; }
        public Size Size { get; set; }
        /// <summary>
        /// MinSize is never read here, so an item can shrink below it when the control is small;
        /// DevExpress keeps each item at least its minimum size.
        /// </summary>
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public Size TextSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        DevExpress.XtraLayout.Utils.Padding m_padding = new DevExpress.XtraLayout.Utils.Padding(2);
        internal bool PaddingSet;
        public DevExpress.XtraLayout.Utils.Padding Padding { get => m_padding; set { m_padding = value; PaddingSet = true; } }
        /// <summary>
        /// Spacing is never applied here; DevExpress adds it around an item, outside its padding.
        /// </summary>
        public DevExpress.XtraLayout.Utils.Padding Spacing { get; set; }
        public bool AllowHotTrack { get; set; }
        public Image Image { get; set; }
        public ContentAlignment ImageAlignment { get; set; }
        public int ImageToTextDistance { get; set; }
        public TextAlignModeItem TextAlignMode { get; set; }
        public int TextToControlDistance { get; set; } = 5;
        public AppearanceItemCaption AppearanceItemCaption { get; } = new AppearanceItemCaption();
        public LayoutVisibility Visibility { get => m_visibility; set { m_visibility = value; Changed(); } }
        internal bool IsVisible => m_visibility == LayoutVisibility.Always || m_visibility == LayoutVisibility.OnlyInRuntime;
        internal Rectangle Bounds => new Rectangle(Location, Size);
    }

    /// <summary>An item that shows one control with a caption.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        Control m_control;
        internal Label CaptionLabel;
        public Control Control
        {
            get => m_control;
            set { m_control = value; Changed(); }
        }
        public ContentAlignment ControlAlignment { get; set; }
        public bool FillControlToClientArea { get; set; } = true;
        public bool TrimClientAreaToControl { get; set; } = true;
    }

    public class EmptySpaceItem : BaseLayoutItem { public EmptySpaceItem() { TextVisible = false; } }
    /// <summary>
    /// A splitter here is only a blank rectangle that cannot be dragged; in DevExpress dragging it
    /// resizes the items on both sides.
    /// </summary>
    public class SplitterItem : BaseLayoutItem { }

    /// <summary>A caption with no control.</summary>
    public class SimpleLabelItem : BaseLayoutItem { internal Label CaptionLabel; }

    public class LayoutGroupItemCollection : System.Collections.ObjectModel.Collection<BaseLayoutItem>
    {
        readonly LayoutControlGroup m_group;
        internal LayoutGroupItemCollection(LayoutControlGroup group) { m_group = group; }
        public void AddRange(BaseLayoutItem[] items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, BaseLayoutItem item) { item.ParentGroup = m_group; base.InsertItem(index, item); m_group.Owner?.RequestLayout(); }
    }

    /// <summary>A group of layout items, with an optional border and caption.</summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        internal LayoutControl OwnerControl;
        public LayoutControlGroup() { Items = new LayoutGroupItemCollection(this); Padding = new DevExpress.XtraLayout.Utils.Padding(0); PaddingSet = false; }
        public LayoutGroupItemCollection Items { get; }
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        /// <summary>
        /// BeginUpdate does nothing here, so each change to Text, Visibility or the items is still
        /// laid out at once; DevExpress holds such changes until EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() => Owner?.RequestLayout();
        internal IEnumerable<BaseLayoutItem> AllItems()
        {
            foreach (var i in Items)
            {
                yield return i;
                if (i is LayoutControlGroup g) foreach (var c in g.AllItems()) yield return c;
            }
        }
    }

    public class OptionsCustomizationForm { public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; } }
    public class LayoutOptionsView
    {
        public AutoSizeModes AutoSizeInLayoutControl { get; set; }
        public bool UseParentAutoScaleFactor { get; set; }
    }

    /// <summary>Places the controls of its items.</summary>
    public class LayoutControl : Panel, ISupportInitialize, DevExpress.XtraEditors.IStyleController
    {
        LayoutControlGroup m_root;
        bool m_init;
        public LayoutControl() { }
        /// <summary>
        /// AllowCustomization has no effect here; in DevExpress it lets the user rearrange the
        /// layout at run time.
        /// </summary>
        public bool AllowCustomization { get; set; }
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public LayoutOptionsView OptionsView { get; } = new LayoutOptionsView();
        public LayoutControlGroup Root
        {
            get => m_root;
            set { m_root = value; if (value != null) value.OwnerControl = this; RequestLayout(); }
        }
        public void BeginInit() { m_init = true; }
        public void EndInit() { m_init = false; RequestLayout(); }
        internal void RequestLayout() { if (!m_init) PerformLayout(); }

        /// <summary>Where a group's items start: its padding when indents apply (always for an explicit padding).</summary>
        static Point Offset(LayoutControlGroup g) =>
            g.PaddingSet ? new Point(g.Padding.Left, g.Padding.Top)
            : g.EnableIndentsWithoutBorders == DefaultBoolean.True || g.GroupBordersVisible ? new Point(10, 10) : Point.Empty;

        /// <summary>Each item's rectangle in the layout control at design size (item locations are relative to their group).</summary>
        Dictionary<BaseLayoutItem, Rectangle> DesignBounds()
        {
            var result = new Dictionary<BaseLayoutItem, Rectangle>();
            void walk(LayoutControlGroup g, Point origin)
            {
                var o = Offset(g);
                var inner = new Point(origin.X + o.X, origin.Y + o.Y);
                foreach (var i in g.Items)
                {
                    var r = new Rectangle(inner.X + i.Location.X, inner.Y + i.Location.Y, i.Size.Width, i.Size.Height);
                    result[i] = r;
                    if (i is LayoutControlGroup sub) walk(sub, r.Location);
                }
            }
            walk(m_root, Point.Empty);
            return result;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (m_init || m_root == null) return;
            var bounds = DesignBounds();
            var items = bounds.Keys.ToList();
            var leaves = items.Where(i => !(i is LayoutControlGroup)).ToList();
            var visible = new HashSet<BaseLayoutItem>(items.Where(IsShown));
            // A hidden item's place goes to the shown item right under it in the same column.
            foreach (var hidden in leaves.Where(i => !visible.Contains(i)).OrderByDescending(i => bounds[i].Top))
            {
                var h = bounds[hidden];
                var below = leaves.FirstOrDefault(i => visible.Contains(i) && i.ParentGroup == hidden.ParentGroup
                    && bounds[i].Left == h.Left && bounds[i].Right == h.Right && bounds[i].Top == h.Bottom);
                if (below != null)
                    bounds[below] = Rectangle.FromLTRB(h.Left, h.Top, h.Right, bounds[below].Bottom);
            }
            var design = m_root.Size.IsEmpty
                ? new Size(bounds.Values.Select(r => r.Right).DefaultIfEmpty(0).Max(), bounds.Values.Select(r => r.Bottom).DefaultIfEmpty(0).Max())
                : m_root.Size;
            var mapX = Map(leaves, bounds, visible, r => (r.Left, r.Right), CanGrowX, ClientSize.Width, design.Width);
            var mapY = Map(leaves, bounds, visible, r => (r.Top, r.Bottom), CanGrowY, ClientSize.Height, design.Height);
            foreach (var item in items)
            {
                var d = bounds[item];
                int x0 = mapX(d.Left), x1 = mapX(d.Right), y0 = mapY(d.Top), y1 = mapY(d.Bottom);
                var r = new Rectangle(x0 + item.Padding.Left, y0 + item.Padding.Top, Math.Max(0, x1 - x0 - item.Padding.Left - item.Padding.Right), Math.Max(0, y1 - y0 - item.Padding.Top - item.Padding.Bottom));
                bool show = visible.Contains(item);
                if (item is LayoutControlItem li) PlaceControl(li, r, show);
                else if (item is SimpleLabelItem sl) PlaceLabel(sl, r, show);
            }
            Invalidate();
        }

        /// <summary>
        /// A monotonic map of one axis from design to actual coordinates: bands where only hidden items lie collapse,
        /// and the space left over (or missing) is shared by the spans of the visible items that can stretch.
        /// </summary>
        static Func<int, int> Map(List<BaseLayoutItem> leaves, Dictionary<BaseLayoutItem, Rectangle> bounds, HashSet<BaseLayoutItem> visible,
            Func<Rectangle, (int a, int b)> axis, Func<BaseLayoutItem, bool> canGrow, int actual, int design)
        {
            var shown = Union(leaves.Where(visible.Contains).Select(i => axis(bounds[i])));
            var hidden = Union(leaves.Where(i => !visible.Contains(i)).Select(i => axis(bounds[i])));
            var collapse = Subtract(hidden, shown);
            int collapsed(int v) => collapse.Sum(c => Math.Max(0, Math.Min(v, c.b) - c.a));
            int total = collapsed(int.MaxValue);
            var grow = Union(leaves.Where(i => visible.Contains(i) && canGrow(i)).Select(i => axis(bounds[i])).Select(s => (s.a - collapsed(s.a), s.b - collapsed(s.b))));
            int growTotal = grow.Sum(g => g.b - g.a);
            int extra = actual - (design - total);
            if (growTotal == 0) extra = 0;
            if (extra < -growTotal / 2) extra = -growTotal / 2;
            return v =>
            {
                int w = v - collapsed(v);
                int covered = grow.Sum(g => Math.Max(0, Math.Min(w, g.b) - g.a));
                return w + (growTotal == 0 ? 0 : (int)Math.Round((double)extra * covered / growTotal));
            };
        }

        static List<(int a, int b)> Union(IEnumerable<(int a, int b)> spans)
        {
            var merged = new List<(int a, int b)>();
            foreach (var s in spans.Where(s => s.b > s.a).OrderBy(s => s.a))
            {
                if (merged.Count > 0 && s.a <= merged[merged.Count - 1].b) merged[merged.Count - 1] = (merged[merged.Count - 1].a, Math.Max(merged[merged.Count - 1].b, s.b));
                else merged.Add(s);
            }
            return merged;
        }

        static List<(int a, int b)> Subtract(List<(int a, int b)> from, List<(int a, int b)> minus)
        {
            var result = new List<(int a, int b)>();
            foreach (var f in from)
            {
                int start = f.a;
                foreach (var m in minus.Where(m => m.b > f.a && m.a < f.b))
                {
                    if (m.a > start) result.Add((start, m.a));
                    start = Math.Max(start, m.b);
                }
                if (start < f.b) result.Add((start, f.b));
            }
            return result;
        }

        static bool IsShown(BaseLayoutItem i)
        {
            for (var x = i; x != null; x = x.ParentGroup) if (!x.IsVisible) return false;
            return true;
        }

        static bool Fixed(int max, BaseLayoutItem i) => i.SizeConstraintsType == SizeConstraintsType.Custom && max > 0;

        static bool CanGrowX(BaseLayoutItem i)
        {
            if (Fixed(i.MaxSize.Width, i)) return false;
            if (i is LayoutControlItem li && (li.Control is ButtonBase || li.Control is Label)) return false;
            return !(i is SimpleLabelItem);
        }

        static bool CanGrowY(BaseLayoutItem i)
        {
            if (Fixed(i.MaxSize.Height, i)) return false;
            if (i is EmptySpaceItem) return true;
            if (i is LayoutControlItem li)
            {
                var c = li.Control;
                if (c is TextBoxBase tb) return tb.Multiline;
                return !(c is ButtonBase || c is Label || c is ComboBox || c is NumericUpDown || c is ProgressBar || c is DateTimePicker);
            }
            return false;
        }

        void PlaceControl(LayoutControlItem item, Rectangle r, bool show)
        {
            var c = item.Control;
            bool hasText = item.TextVisible && !string.IsNullOrEmpty(item.Text);
            if (hasText)
            {
                if (item.CaptionLabel == null)
                {
                    item.CaptionLabel = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
                    Controls.Add(item.CaptionLabel);
                }
                item.CaptionLabel.Text = item.Text;
                // Each caption gets its own measured width here, and the group's
                // OptionsItemText.TextAlignMode is not read; DevExpress can give the captions of a
                // group one common width so that their controls line up.
                int tw = item.TextAlignMode == TextAlignModeItem.CustomSize && item.TextSize.Width > 0 ? item.TextSize.Width : TextRenderer.MeasureText(item.Text, Font).Width + 2;
                int ch = c == null ? r.Height : Math.Min(r.Height, Math.Max(c.Height, 20));
                item.CaptionLabel.Bounds = new Rectangle(r.X, r.Y + (c is TextBoxBase tb && tb.Multiline ? 0 : Math.Max(0, (Math.Min(r.Height, ch) - 20) / 2)), tw, 20);
                item.CaptionLabel.Visible = show;
                int dx = tw + item.TextToControlDistance;
                r = new Rectangle(r.X + dx, r.Y, Math.Max(0, r.Width - dx), r.Height);
            }
            else if (item.CaptionLabel != null) item.CaptionLabel.Visible = false;
            if (c == null) return;
            if (c.Parent != this) Controls.Add(c);
            bool autoHeight = c is TextBox t && !t.Multiline || c is ComboBox || c is NumericUpDown || c is CheckBox;
            if (autoHeight && !(c is CheckBox)) r = new Rectangle(r.X, r.Y + Math.Max(0, (r.Height - c.Height) / 2), r.Width, Math.Min(r.Height, c.Height));
            if (c is DevExpress.XtraEditors.LabelControl lc && lc.AutoSizeMode == DevExpress.XtraEditors.LabelAutoSizeMode.Vertical) c.SetBounds(r.X, r.Y, r.Width, 0, BoundsSpecified.X | BoundsSpecified.Y | BoundsSpecified.Width);
            else if (c is Label l && l.AutoSize) c.Location = new Point(r.X, r.Y + Math.Max(0, (r.Height - c.Height) / 2));
            else c.Bounds = r;
            c.Visible = show;
        }

        void PlaceLabel(SimpleLabelItem item, Rectangle r, bool show)
        {
            if (item.CaptionLabel == null)
            {
                item.CaptionLabel = new Label { AutoSize = false, AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft, ImageAlign = ContentAlignment.MiddleLeft };
                Controls.Add(item.CaptionLabel);
            }
            var lbl = item.CaptionLabel;
            // The image is kept clear of the text by leading spaces, and ImageAlignment and
            // ImageToTextDistance are not read; DevExpress places the image itself using those
            // settings.
            lbl.Text = item.Image != null ? new string(' ', Math.Max(1, item.Image.Width / 4 + 1)) + item.Text : item.Text;
            lbl.Image = item.Image;
            if (item.AppearanceItemCaption.Font != null || item.AppearanceItemCaption.FontSizeDelta != 0) lbl.Font = item.AppearanceItemCaption.GetFont(Font);
            if (!item.AppearanceItemCaption.ForeColor.IsEmpty) lbl.ForeColor = item.AppearanceItemCaption.ForeColor;
            lbl.Bounds = r;
            lbl.Visible = show;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_root == null) return;
            foreach (var g in m_root.AllItems().OfType<LayoutControlGroup>().Where(x => x.GroupBordersVisible && IsShown(x)))
            {
                var r = g.Bounds;
                ControlPaint.DrawBorder(e.Graphics, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                if (g.TextVisible && !string.IsNullOrEmpty(g.Text))
                    TextRenderer.DrawText(e.Graphics, g.Text, new Font(Font, FontStyle.Bold), new Point(r.X + 6, r.Y + 3), ForeColor);
            }
        }
    }
}
