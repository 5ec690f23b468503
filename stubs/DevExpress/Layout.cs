// Stand-in for the DevExpress UI library (third-party, not available here): XtraLayout. A LayoutControl places the
// controls of its items at the items' designed bounds, with each item's caption to the left; when the control is
// larger or smaller than designed, the extra space goes to the items that can stretch (grids, memos, panels, empty space).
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
    public abstract class BaseLayoutItem : Component
    {
        LayoutVisibility m_visibility;
        string m_text;
        internal LayoutControlGroup ParentGroup;
        internal LayoutControl Owner => ParentGroup?.Owner ?? (this as LayoutControlGroup)?.OwnerControl;
        protected void Changed() => Owner?.RequestLayout();
        public string Name { get; set; }
        public string CustomizationFormText { get; set; }
        public string Text { get => m_text; set { m_text = value; Changed(); } }
        public bool TextVisible { get; set; } = true;
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public Size TextSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public DevExpress.XtraLayout.Utils.Padding Padding { get; set; } = new DevExpress.XtraLayout.Utils.Padding(2);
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
        public LayoutControlGroup() { Items = new LayoutGroupItemCollection(this); Padding = new DevExpress.XtraLayout.Utils.Padding(0); }
        public LayoutGroupItemCollection Items { get; }
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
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

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (m_init || m_root == null) return;
            var items = m_root.AllItems().ToList();
            var visible = new HashSet<BaseLayoutItem>(items.Where(i => IsShown(i)));
            var design = m_root.Size.IsEmpty
                ? new Size(items.Select(i => i.Bounds.Right).DefaultIfEmpty(0).Max(), items.Select(i => i.Bounds.Bottom).DefaultIfEmpty(0).Max())
                : m_root.Size;
            var origin = m_root.Location;
            var leaves = items.Where(i => !(i is LayoutControlGroup)).ToList();
            var mapX = Stretch(leaves.Where(i => visible.Contains(i) && CanGrowX(i)).Select(i => (i.Location.X - origin.X, i.Bounds.Right - origin.X)), ClientSize.Width - design.Width);
            var mapY = Stretch(leaves.Where(i => visible.Contains(i) && CanGrowY(i)).Select(i => (i.Location.Y - origin.Y, i.Bounds.Bottom - origin.Y)), ClientSize.Height - design.Height);
            foreach (var item in items)
            {
                bool show = visible.Contains(item);
                int x0 = mapX(item.Location.X - origin.X), x1 = mapX(item.Bounds.Right - origin.X);
                int y0 = mapY(item.Location.Y - origin.Y), y1 = mapY(item.Bounds.Bottom - origin.Y);
                var r = new Rectangle(x0 - AutoScrollPosition.X * 0, y0, Math.Max(0, x1 - x0), Math.Max(0, y1 - y0));
                r = new Rectangle(r.X + item.Padding.Left, r.Y + item.Padding.Top, Math.Max(0, r.Width - item.Padding.Left - item.Padding.Right), Math.Max(0, r.Height - item.Padding.Top - item.Padding.Bottom));
                if (item is LayoutControlItem li) PlaceControl(li, r, show);
                else if (item is SimpleLabelItem sl) PlaceLabel(sl, r, show);
            }
            Invalidate();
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

        /// <summary>A monotonic map of design coordinates: extra space is shared by the union of the stretchable spans.</summary>
        static Func<int, int> Stretch(IEnumerable<(int a, int b)> spans, int extra)
        {
            var merged = new List<(int a, int b)>();
            foreach (var s in spans.Where(s => s.b > s.a).OrderBy(s => s.a))
            {
                if (merged.Count > 0 && s.a <= merged[merged.Count - 1].b) merged[merged.Count - 1] = (merged[merged.Count - 1].a, Math.Max(merged[merged.Count - 1].b, s.b));
                else merged.Add(s);
            }
            int total = merged.Sum(m => m.b - m.a);
            if (total == 0 || extra == 0) return v => v;
            if (extra < -total / 2) extra = -total / 2;
            return v =>
            {
                int covered = merged.Sum(m => Math.Max(0, Math.Min(v, m.b) - m.a));
                return v + (int)Math.Round((double)extra * covered / total);
            };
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
            if (c is Label l && l.AutoSize) r = new Rectangle(r.Location, new Size(r.Width, r.Height));
            c.Bounds = r;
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
