// Stand-in for the DevExpress UI library (third-party, not available here): XtraBars, XtraBars.Ribbon (+Gallery) and
// XtraBars.Navigation. Bar items become ToolStrip items: the ribbon shows its pages as tabs and its groups as captioned
// tool strips of clickable buttons, the status bar and bars are tool strips, popup menus are context menus.
// Navigation frames and tab panes show one page at a time; the accordion shows its elements as a clickable list.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarButtonStyle { Default, DropDown, Check, CheckDropDown }
    public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarItemLinkAlignment { Default, Left, Right }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum MenuDrawMode { Default, LargeImagesText, LargeImagesTextDescription, SmallImagesText }
    public enum BarStaticItemSize { Content, Spring }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
        public bool IsExist => Key != Keys.None;
        public override string ToString() => Key == Keys.None ? "" : new KeysConverter().ConvertToString(Key);
    }

    public class BarItemImageOptions
    {
        internal BarItem Owner;
        Image m_image;
        public Image Image { get => m_image; set { m_image = value; Owner?.OnChanged(); } }
        /// <summary>
        /// LargeImage is only stored in this stub, and the tool strip items always show Image, even
        /// for large ribbon buttons. DevExpress draws large links with LargeImage.
        /// </summary>
        public Image LargeImage { get; set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    /// <summary>A command shown by ribbons, bars, status bars and menus.</summary>
    public class BarItem : Component
    {
        string m_caption;
        bool m_enabled = true;
        BarItemVisibility m_visibility;
        object m_superTip;
        public BarItem() { ImageOptions = new BarItemImageOptions { Owner = this }; }
        internal event EventHandler Changed;
        internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
        public string Name { get; set; }
        public int Id { get; set; }
        public object Tag { get; set; }
        public string Caption { get => m_caption; set { m_caption = value; OnChanged(); } }
        public bool Enabled { get => m_enabled; set { m_enabled = value; OnChanged(); } }
        public BarItemVisibility Visibility { get => m_visibility; set { m_visibility = value; OnChanged(); } }
        public Image Glyph { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public BarItemImageOptions ImageOptions { get; }
        public SuperToolTip SuperTip { get => m_superTip as SuperToolTip; set { m_superTip = value; OnChanged(); } }
        public BarShortcut ItemShortcut { get; set; }
        public DefaultBoolean ShowItemShortcut { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonItemStyles RibbonStyle { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public event ItemClickEventHandler ItemClick;
        public void PerformClick() { if (Enabled) OnClick(null); }
        internal virtual void OnClick(BarItemLink link) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
        internal bool IsVisible => Visibility == BarItemVisibility.Always || Visibility == BarItemVisibility.OnlyInRuntime;

        /// <summary>Makes the tool strip item that shows this bar item.</summary>
        internal virtual ToolStripItem CreateToolStripItem(bool large)
        {
            var b = new ToolStripButton();
            Bind(b, large);
            b.Click += (s, e) => OnClick(null);
            return b;
        }

        internal void Bind(ToolStripItem t, bool large)
        {
            void apply()
            {
                t.Text = Caption;
                t.Image = ImageOptions.Image;
                t.Enabled = Enabled;
                t.Visible = IsVisible;
                t.Alignment = Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
                t.ToolTipText = m_superTip?.ToString() ?? Caption;
                t.DisplayStyle = t.Image != null && !string.IsNullOrEmpty(Caption) ? ToolStripItemDisplayStyle.ImageAndText : t.Image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
                t.TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
                if (t is ToolStripButton tb && this is BarButtonItem bb) tb.Checked = bb.Down;
                if (t is ToolStripMenuItem mi && this is BarButtonItem mb) mi.Checked = mb.Down;
            }
            apply();
            EventHandler h = (s, e) => { if (t.Owner == null || !t.Owner.IsDisposed) apply(); };
            Changed += h;
            t.Disposed += (s, e) => Changed -= h;
        }

        internal virtual ToolStripMenuItem CreateMenuItem()
        {
            var m = new ToolStripMenuItem();
            Bind(m, false);
            m.Click += (s, e) => OnClick(null);
            return m;
        }
    }

    /// <summary>A button; with ButtonStyle Check it keeps a Down state, with DropDown it opens its drop-down menu.</summary>
    public class BarButtonItem : BarItem
    {
        bool m_down;
        public BarButtonStyle ButtonStyle { get; set; }
        public bool ActAsDropDown { get; set; }
        public PopupControl DropDownControl { get; set; }
        public event ItemClickEventHandler DownChanged;
        public bool Down
        {
            get => m_down;
            set { if (m_down == value) return; m_down = value; DownChanged?.Invoke(this, new ItemClickEventArgs(this, null)); OnChanged(); }
        }

        internal override void OnClick(BarItemLink link)
        {
            if (ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown) Down = !Down;
            base.OnClick(link);
        }

        internal override ToolStripItem CreateToolStripItem(bool large)
        {
            // Only a PopupMenu gives a drop-down here, and only with ButtonStyle DropDown. With
            // CheckDropDown, or with any other DropDownControl, this stub makes a plain button,
            // whereas DevExpress also drops down other popup controls such as a popup control
            // container.
            if (ButtonStyle == BarButtonStyle.DropDown && DropDownControl is PopupMenu menu)
            {
                ToolStripDropDownItem d = ActAsDropDown ? (ToolStripDropDownItem)new ToolStripDropDownButton() : new ToolStripSplitButton();
                Bind(d, large);
                if (d is ToolStripSplitButton sb) sb.ButtonClick += (s, e) => OnClick(null);
                d.DropDown = menu.BuildMenu();
                d.DropDownOpening += (s, e) => d.DropDown = menu.BuildMenu();
                return d;
            }
            return base.CreateToolStripItem(large);
        }
    }

    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }
        /// <summary>
        /// AutoSize and TextAlignment are only stored in this stub: the label keeps its content
        /// size, so Spring does not stretch it to fill the status bar as it does in DevExpress.
        /// </summary>
        public BarStaticItemSize AutoSize { get; set; }
        internal override ToolStripItem CreateToolStripItem(bool large)
        {
            var l = new ToolStripLabel();
            Bind(l, large);
            l.Click += (s, e) => OnClick(null);
            return l;
        }
    }

    /// <summary>An item that opens a sub-menu of its links.</summary>
    public class BarSubItem : BarItem
    {
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        internal IEnumerable<BarItemLink> AllLinks => LinksPersistInfo.Select(l => new BarItemLink(l.Item, l.BeginGroup)).Concat(ItemLinks);
        internal override ToolStripItem CreateToolStripItem(bool large)
        {
            var d = new ToolStripDropDownButton();
            Bind(d, large);
            d.DropDownOpening += (s, e) => Fill(d);
            Fill(d);
            return d;
        }
        internal override ToolStripMenuItem CreateMenuItem()
        {
            var m = base.CreateMenuItem();
            Fill(m);
            m.DropDownOpening += (s, e) => Fill(m);
            return m;
        }
        void Fill(ToolStripDropDownItem d)
        {
            d.DropDownItems.Clear();
            foreach (var l in AllLinks) { if (l.BeginGroup && d.DropDownItems.Count > 0) d.DropDownItems.Add(new ToolStripSeparator()); d.DropDownItems.Add(l.Item.CreateMenuItem()); }
        }
    }

    public class BarItemLink
    {
        public BarItemLink(BarItem item, bool beginGroup = false) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
    }

    public class BarItemLinkCollection : System.Collections.ObjectModel.Collection<BarItemLink>
    {
        internal event Action Changed;
        public BarItemLink Add(BarItem item) { var l = new BarItemLink(item); Add(l); return l; }
        public BarItemLink Add(BarItem item, bool beginGroup) { var l = new BarItemLink(item, beginGroup); Add(l); return l; }
        protected override void InsertItem(int index, BarItemLink item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; }
    }

    public class LinksInfo : System.Collections.ObjectModel.Collection<LinkPersistInfo>
    {
        internal event Action Changed;
        public void AddRange(LinkPersistInfo[] links) { foreach (var l in links) Items.Add(l); Changed?.Invoke(); }
    }

    public class BarItems : System.Collections.ObjectModel.Collection<BarItem>
    {
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
    }

    /// <summary>Something shown as a drop-down of a button.</summary>
    public class PopupControl : Component { }

    public delegate void BeforePopupEventHandler(object sender, CancelEventArgs e);

    /// <summary>A context menu of bar items.</summary>
    public class PopupMenu : PopupControl, ISupportInitialize
    {
        public PopupMenu() { }
        public PopupMenu(IContainer container) { container?.Add(this); }
        public string Name { get; set; }
        public BarManager Manager { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; }
        public MenuDrawMode MenuDrawMode { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public event CancelEventHandler BeforePopup;
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void BeginInit() { }
        public void EndInit() { }

        internal ContextMenuStrip BuildMenu()
        {
            var menu = new ContextMenuStrip();
            foreach (var l in LinksPersistInfo.Select(p => new BarItemLink(p.Item, p.BeginGroup)).Concat(ItemLinks))
            {
                if (l.BeginGroup && menu.Items.Count > 0) menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add(l.Item.CreateMenuItem());
            }
            menu.Opening += (s, e) => BeforePopup?.Invoke(this, e);
            return menu;
        }

        public void ShowPopup(Point screenPoint)
        {
            var args = new CancelEventArgs();
            BeforePopup?.Invoke(this, args);
            if (args.Cancel) return;
            var menu = BuildMenu();
            menu.Closed += (s, e) => menu.BeginInvoke(new Action(menu.Dispose));
            menu.Show(screenPoint);
        }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DrawBorder { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
    }

    /// <summary>A tool bar shown in its manager's dock control.</summary>
    public class Bar : Component
    {
        public string BarName { get; set; }
        public string Text { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarOptions OptionsBar { get; } = new BarOptions();

        internal ToolStrip BuildStrip()
        {
            var strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = System.Windows.Forms.DockStyle.Fill, RenderMode = ToolStripRenderMode.System };
            foreach (var l in LinksPersistInfo)
            {
                if (l.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                var t = l.Item.CreateToolStripItem(false);
                strip.Items.Add(t);
            }
            return strip;
        }
    }

    public class Bars : System.Collections.ObjectModel.Collection<Bar>
    {
        public void AddRange(Bar[] bars) { foreach (var b in bars) Add(b); }
    }

    /// <summary>The strip along one side of a form where bars dock.</summary>
    public class BarDockControl : Panel
    {
        public BarManager Manager { get; set; }
    }

    public class BarDockControls : System.Collections.ObjectModel.Collection<BarDockControl> { }

    public class BarManagerProperties
    {
        public Size DefaultGlyphSize { get; set; }
        public Size DefaultLargeGlyphSize { get; set; }
        public bool ScaleIcons { get; set; }
    }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        public void BeginInit() { } public void EndInit() { }
        public BarAndDockingController() { }
        public BarAndDockingController(IContainer container) { container?.Add(this); }
        /// <summary>
        /// The glyph sizes and icon scaling in these properties are only stored in this stub and
        /// change no item's image size, unlike DevExpress, which applies them to bar and ribbon
        /// glyphs.
        /// </summary>
        public BarManagerProperties PropertiesBar { get; } = new BarManagerProperties();
        public BarManagerProperties PropertiesRibbon { get; } = new BarManagerProperties();
    }

    /// <summary>Owns bars and items of a form; places each bar's tool strip in the dock control of its side.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager() { }
        public BarManager(IContainer container) { container?.Add(this); }
        /// <summary>
        /// These customization switches are only stored in this stub: bars cannot be customized,
        /// moved or listed in a toolbars popup, whatever they are set to.
        /// </summary>
        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public bool AllowShowToolbarsPopup { get; set; }
        public Bars Bars { get; } = new Bars();
        public BarDockControls DockControls { get; } = new BarDockControls();
        public BarAndDockingController Controller { get; set; }
        public Control Form { get; set; }
        public BarItems Items { get; } = new BarItems();
        public int MaxItemId { get; set; }
        public void BeginInit() { }
        public void EndInit()
        {
            foreach (var bar in Bars)
            {
                // Bottom, Left and Right map to their sides, and every other dock style goes to
                // the top dock control, so a floating (None) or Standalone bar is shown docked at
                // the top in this stub. DevExpress floats the first and puts the second in its own
                // dock control.
                var dock = bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : bar.DockStyle == BarDockStyle.Left ? DockStyle.Left : bar.DockStyle == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
                var host = DockControls.FirstOrDefault(d => d.Dock == dock);
                if (host == null) continue;
                // Each bar's strip is built once, here at EndInit, so in this stub links added to
                // a bar later and bars added after EndInit are not shown, unlike DevExpress.
                // Caption, image and enabled changes of the items still reach their tool strip
                // items.
                host.Controls.Add(bar.BuildStrip());
            }
        }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, MacOffice, Office2019 }
    [Flags] public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }
    public enum GallerySizeMode { Default, None, Vertical, Both, Stretch }

    public class RibbonPageGroup : Component
    {
        string m_text;
        bool m_visible = true, m_enabled = true;
        internal event Action Changed;
        public RibbonPageGroup() { ItemLinks.Changed += () => Changed?.Invoke(); }
        public string Name { get; set; }
        public string Text { get => m_text; set { m_text = value; Changed?.Invoke(); } }
        public bool Visible { get => m_visible; set { m_visible = value; Changed?.Invoke(); } }
        public bool Enabled { get => m_enabled; set { m_enabled = value; Changed?.Invoke(); } }
        public bool AllowTextClipping { get; set; }
        /// <summary>
        /// AllowTextClipping and ShowCaptionButton are only stored in this stub: no group caption
        /// button is drawn, unlike DevExpress.
        /// </summary>
        public bool ShowCaptionButton { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }

    public class RibbonPageGroupCollection : System.Collections.ObjectModel.Collection<RibbonPageGroup>
    {
        internal event Action Changed;
        public void AddRange(RibbonPageGroup[] groups) { foreach (var g in groups) Add(g); }
        protected override void InsertItem(int index, RibbonPageGroup item) { base.InsertItem(index, item); item.Changed += () => Changed?.Invoke(); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
    }

    public class RibbonPage : Component
    {
        string m_text;
        bool m_visible = true;
        internal event Action Changed;
        public RibbonPage() { Groups.Changed += () => Changed?.Invoke(); }
        public RibbonPage(string text) : this() { m_text = text; }
        public string Name { get; set; }
        public string Text { get => m_text; set { m_text = value; Changed?.Invoke(); } }
        public bool Visible { get => m_visible; set { m_visible = value; Changed?.Invoke(); } }
        public RibbonPageGroupCollection Groups { get; } = new RibbonPageGroupCollection();
    }

    public class RibbonPageCollection : System.Collections.ObjectModel.Collection<RibbonPage>
    {
        internal event Action Changed;
        public void AddRange(RibbonPage[] pages) { foreach (var p in pages) Add(p); }
        protected override void InsertItem(int index, RibbonPage item) { base.InsertItem(index, item); item.Changed += () => Changed?.Invoke(); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
    }

    public class RibbonQuickAccessToolbar { public bool ShowCustomizeItem { get; set; } }

    /// <summary>The ribbon: a tab per visible page; each page shows its groups side by side, each group a captioned tool strip of large buttons.</summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        readonly TabControl m_tabs = new TabControl { Dock = DockStyle.Fill };
        bool m_pending, m_init;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = 100;
            Controls.Add(m_tabs);
            Pages.Changed += Rebuild;
        }

        public BarItem ExpandCollapseItem { get; } = new BarButtonItem { Visibility = BarItemVisibility.Never };
        public BarItems Items { get; } = new BarItems();
        public RibbonPageCollection Pages { get; } = new RibbonPageCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        /// <summary>
        /// These ribbon settings are only stored in this stub: it draws no application button,
        /// quick access toolbar, expand/collapse button or minimize button, whatever they say.
        /// </summary>
        public bool AllowMinimizeRibbon { get; set; }
        public int MaxItemId { get; set; }
        public RibbonControlStyle RibbonStyle { get; set; }
        public DefaultBoolean ShowApplicationButton { get; set; }
        public DefaultBoolean ShowExpandCollapseButton { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        public RibbonPage SelectedPage
        {
            get => m_tabs.SelectedTab?.Tag as RibbonPage;
            set { foreach (TabPage t in m_tabs.TabPages) if (t.Tag == value) m_tabs.SelectedTab = t; }
        }

        public void BeginInit() { m_init = true; }
        public void EndInit() { m_init = false; Rebuild(); }

        void Rebuild()
        {
            if (m_init) return;
            if (IsHandleCreated) { if (!m_pending) { m_pending = true; BeginInvoke(new Action(DoRebuild)); } }
            else DoRebuild();
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); DoRebuild(); }

        void DoRebuild()
        {
            m_pending = false;
            var selected = SelectedPage;
            m_tabs.SuspendLayout();
            foreach (TabPage t in m_tabs.TabPages.Cast<TabPage>().ToList()) { m_tabs.TabPages.Remove(t); t.Dispose(); }
            foreach (var page in Pages.Where(p => p.Visible))
            {
                var tab = new TabPage(page.Text ?? "") { Tag = page, BackColor = SystemColors.Control };
                var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true, Padding = new Padding(2) };
                foreach (var g in page.Groups.Where(x => x.Visible))
                {
                    var box = new Panel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = new Padding(0, 0, 6, 0), Enabled = g.Enabled };
                    // Every image in a group strip is scaled to 32×32 in this stub, including
                    // items drawn small, whereas DevExpress draws small links with small glyphs.
                    var strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, AutoSize = true, CanOverflow = false, RenderMode = ToolStripRenderMode.System, ImageScalingSize = new Size(32, 32), Location = new Point(0, 0) };
                    foreach (var l in g.ItemLinks)
                    {
                        if (l.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                        strip.Items.Add(l.Item.CreateToolStripItem(l.Item.RibbonStyle != RibbonItemStyles.SmallWithoutText));
                    }
                    var caption = new Label { Text = g.Text, AutoSize = true, ForeColor = SystemColors.GrayText };
                    box.Controls.Add(strip);
                    box.Controls.Add(caption);
                    strip.SizeChanged += (s, e) => caption.Location = new Point(Math.Max(0, (strip.Width - caption.Width) / 2), strip.Bottom + 2);
                    caption.Location = new Point(Math.Max(0, (strip.Width - caption.Width) / 2), strip.Bottom + 2);
                    flow.Controls.Add(box);
                }
                tab.Controls.Add(flow);
                m_tabs.TabPages.Add(tab);
            }
            if (selected != null) SelectedPage = selected;
            m_tabs.ResumeLayout();
        }

        /// <summary>Runs the item whose shortcut is the given key.</summary>
        internal bool ProcessShortcut(Keys keys)
        {
            var item = Items.FirstOrDefault(i => i.ItemShortcut != null && i.ItemShortcut.Key == keys && i.Enabled && i.IsVisible);
            if (item == null) return false;
            item.PerformClick();
            return true;
        }
    }

    /// <summary>The status bar under a ribbon form: a strip of its item links.</summary>
    public class RibbonStatusBar : Control
    {
        readonly ToolStrip m_strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, RenderMode = ToolStripRenderMode.System, CanOverflow = false };
        public RibbonStatusBar()
        {
            Dock = DockStyle.Bottom;
            Height = 25;
            Controls.Add(m_strip);
            ItemLinks.Changed += Rebuild;
        }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public RibbonControl Ribbon { get; set; }
        void Rebuild()
        {
            m_strip.Items.Clear();
            foreach (var l in ItemLinks)
            {
                if (l.BeginGroup && m_strip.Items.Count > 0) m_strip.Items.Add(new ToolStripSeparator());
                m_strip.Items.Add(l.Item.CreateToolStripItem(false));
            }
        }
    }

    /// <summary>A form with a ribbon on top and a status bar at the bottom; the ribbon's item shortcuts work form-wide.</summary>
    public class RibbonForm : DevExpress.XtraEditors.XtraForm
    {
        DevExpress.Skins.XtraForm.FormPainter m_painter;
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        protected virtual DevExpress.Skins.XtraForm.FormPainter CreateFormBorderPainter() => new DevExpress.Skins.XtraForm.RibbonFormPainter(this, DevExpress.LookAndFeel.UserLookAndFeel.Default);
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            m_painter = CreateFormBorderPainter();
            if (m_painter != null && m_painter.Icon == null) ShowIcon = false;
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (Ribbon != null && Ribbon.ProcessShortcut(keyData)) return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    public class GalleryItem
    {
        string m_caption, m_description;
        Image m_image;
        bool m_visible = true, m_checked;
        internal GalleryItemGroup Group;
        void Changed() => Group?.OnChanged();
        public string Caption { get => m_caption; set { m_caption = value; Changed(); } }
        public string Description { get => m_description; set { m_description = value; Changed(); } }
        public Image Image { get => m_image; set { m_image = value; Changed(); } }
        public object Value { get; set; }
        public object Tag { get; set; }
        public bool Visible { get => m_visible; set { m_visible = value; Changed(); } }
        public bool Checked
        {
            get => m_checked;
            set
            {
                if (m_checked == value) return;
                m_checked = value;
                Group?.Gallery?.OnItemChecked(this);
                Changed();
            }
        }
    }

    public class GalleryItemCollection : System.Collections.ObjectModel.Collection<GalleryItem>
    {
        internal GalleryItemGroup Group;
        public void AddRange(GalleryItem[] items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, GalleryItem item) { item.Group = Group; base.InsertItem(index, item); Group.OnChanged(); }
    }

    public class GalleryItemGroup
    {
        internal BaseGallery Gallery;
        public GalleryItemGroup() { Items = new GalleryItemCollection { Group = this }; }
        public string Caption { get; set; }
        public GalleryItemCollection Items { get; }
        internal void OnChanged() => Gallery?.OnChanged();
    }

    public class GalleryItemGroupCollection : System.Collections.ObjectModel.Collection<GalleryItemGroup>
    {
        internal BaseGallery Gallery;
        public void AddRange(GalleryItemGroup[] groups) { foreach (var g in groups) Add(g); }
        protected override void InsertItem(int index, GalleryItemGroup item) { item.Gallery = Gallery; base.InsertItem(index, item); Gallery.OnChanged(); }
    }

    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);
    public class GalleryItemClickEventArgs : EventArgs
    {
        public GalleryItemClickEventArgs(GalleryItem item) { Item = item; }
        public GalleryItem Item { get; }
    }

    public delegate void GalleryItemEventHandler(object sender, GalleryItemEventArgs e);
    public class GalleryItemEventArgs : EventArgs
    {
        public GalleryItemEventArgs(GalleryItem item) { Item = item; }
        public GalleryItem Item { get; }
    }

    public class GalleryAppearanceStates
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }

    public class GalleryAppearance
    {
        public GalleryAppearanceStates ItemCaptionAppearance { get; } = new GalleryAppearanceStates();
        public GalleryAppearanceStates ItemDescriptionAppearance { get; } = new GalleryAppearanceStates();
    }

    /// <summary>The items of a gallery and how they are laid out.</summary>
    public class BaseGallery
    {
        internal event Action Changed;
        internal void OnChanged() => Changed?.Invoke();
        public BaseGallery() { Groups = new GalleryItemGroupCollection { Gallery = this }; }
        public GalleryItemGroupCollection Groups { get; }
        public GalleryAppearance Appearance { get; } = new GalleryAppearance();
        public GallerySizeMode AutoSize { get; set; }
        public Color BackColor { get; set; }
        public int ColumnCount { get; set; } = 1;
        public int RowCount { get; set; }
        public int DistanceBetweenItems { get; set; } = 4;
        public int DistanceItemCaptionToDescription { get; set; }
        public int DistanceItemImageToText { get; set; } = 4;
        public bool DrawImageBackground { get; set; }
        public DevExpress.XtraBars.Ribbon.Gallery.GalleryItemAlignment FirstItemVertAlignment { get; set; }
        public bool FixedImageSize { get; set; }
        public Size ImageSize { get; set; }
        public DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode ItemCheckMode { get; set; }
        public DevExpress.Utils.Drawing.ImageLayoutMode ItemImageLayout { get; set; }
        public Locations ItemImageLocation { get; set; }
        public int MaxItemWidth { get; set; }
        public DefaultBoolean ScaleImages { get; set; }
        public bool ShowGroupCaption { get; set; } = true;
        public bool ShowItemText { get; set; }
        public DevExpress.XtraBars.Ribbon.Gallery.ShowScrollBar ShowScrollBar { get; set; }
        public bool StretchItems { get; set; }
        public event GalleryItemClickEventHandler ItemClick;
        public event GalleryItemEventHandler ItemCheckedChanged;
        public GalleryItem GetCheckedItem() => Groups.SelectMany(g => g.Items).FirstOrDefault(i => i.Checked);

        internal void OnItemChecked(GalleryItem item)
        {
            // Only SingleRadio clears the other checked items in this stub. With SingleCheck,
            // clicking toggles each item, so several can stay checked, while DevExpress lets
            // SingleCheck keep at most one.
            if (item.Checked && ItemCheckMode == DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode.SingleRadio)
                foreach (var other in Groups.SelectMany(g => g.Items).Where(i => i != item && i.Checked).ToList()) other.Checked = false;
            ItemCheckedChanged?.Invoke(this, new GalleryItemEventArgs(item));
        }

        internal void OnItemClick(GalleryItem item)
        {
            if (ItemCheckMode != DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode.None) item.Checked = ItemCheckMode == DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode.SingleRadio || !item.Checked;
            ItemClick?.Invoke(this, new GalleryItemClickEventArgs(item));
        }
    }

    /// <summary>A scrolling list of gallery items; each shows its image, caption and description; clicking picks it.</summary>
    public class GalleryControl : Panel, ISupportInitialize
    {
        readonly FlowLayoutPanel m_list = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.LeftToRight, WrapContents = true };
        bool m_pending;
        public GalleryControl()
        {
            Controls.Add(m_list);
            Gallery.Changed += Rebuild;
            m_list.Resize += (s, e) => SizeItems();
        }
        public BaseGallery Gallery { get; } = new BaseGallery();
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public int DesignGalleryGroupIndex { get; set; }
        public int DesignGalleryItemIndex { get; set; }
        public void BeginInit() { }
        public void EndInit() => Rebuild();
        /// <summary>
        /// A client control added by the designer is hidden in this stub, and the items are drawn
        /// by the flow list instead.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); if (e.Control is GalleryControlClient) e.Control.Visible = false; }

        void Rebuild()
        {
            if (IsHandleCreated) { if (!m_pending) { m_pending = true; BeginInvoke(new Action(DoRebuild)); } }
            else DoRebuild();
        }

        void DoRebuild()
        {
            m_pending = false;
            m_list.SuspendLayout();
            foreach (Control c in m_list.Controls.Cast<Control>().ToList()) c.Dispose();
            m_list.Padding = Padding;
            // Items of all groups run on in one list, and no group caption is shown, whatever
            // ShowGroupCaption says, unlike DevExpress, which shows group captions when it is set.
            foreach (var g in Gallery.Groups)
                foreach (var item in g.Items.Where(i => i.Visible))
                    m_list.Controls.Add(new GalleryItemView(this, item) { Margin = new Padding(0, 0, 0, Gallery.DistanceBetweenItems) });
            SizeItems();
            m_list.ResumeLayout();
        }

        void SizeItems()
        {
            int cols = Math.Max(1, Gallery.ColumnCount);
            int w = Math.Max(100, (m_list.ClientSize.Width - m_list.Padding.Horizontal - SystemInformation.VerticalScrollBarWidth) / cols - 4);
            foreach (Control c in m_list.Controls) c.Width = w;
        }

        class GalleryItemView : Control
        {
            readonly GalleryControl m_owner;
            readonly GalleryItem m_item;
            bool m_hot;
            public GalleryItemView(GalleryControl owner, GalleryItem item)
            {
                m_owner = owner; m_item = item;
                SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Selectable, true);
                Height = Math.Max(56, (item.Image?.Height ?? 32) + 12);
                Cursor = Cursors.Hand;
                TabStop = true;
            }
            protected override void OnMouseEnter(EventArgs e) { m_hot = true; Invalidate(); base.OnMouseEnter(e); }
            protected override void OnMouseLeave(EventArgs e) { m_hot = false; Invalidate(); base.OnMouseLeave(e); }
            protected override void OnClick(EventArgs e) { base.OnClick(e); m_owner.Gallery.OnItemClick(m_item); }
            protected override void OnKeyDown(KeyEventArgs e) { if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space) m_owner.Gallery.OnItemClick(m_item); base.OnKeyDown(e); }
            protected override void OnPaint(PaintEventArgs e)
            {
                var g = e.Graphics;
                g.Clear(m_item.Checked ? Color.FromArgb(0xCC, 0xE0, 0xF6) : m_hot ? Color.FromArgb(0xE8, 0xF0, 0xFA) : Parent?.BackColor ?? SystemColors.Window);
                int x = 6;
                if (m_item.Image != null)
                {
                    g.DrawImage(m_item.Image, x, (Height - m_item.Image.Height) / 2, m_item.Image.Width, m_item.Image.Height);
                    x += m_item.Image.Width + m_owner.Gallery.DistanceItemImageToText;
                }
                var capFont = m_owner.Gallery.Appearance.ItemCaptionAppearance.Normal.Font ?? new Font(Font.FontFamily, Font.Size + 3);
                var descFont = m_owner.Gallery.Appearance.ItemDescriptionAppearance.Normal.Font ?? Font;
                int capH = TextRenderer.MeasureText(m_item.Caption ?? "", capFont).Height;
                TextRenderer.DrawText(g, m_item.Caption, capFont, new Rectangle(x, 4, Width - x - 4, capH), ForeColor, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                TextRenderer.DrawText(g, m_item.Description, descFont, new Rectangle(x, 4 + capH + 2, Width - x - 4, Height - capH - 6), SystemColors.GrayText, TextFormatFlags.Left | TextFormatFlags.WordBreak);
                if (Focused) ControlPaint.DrawFocusRectangle(g, ClientRectangle);
            }
        }
    }

    /// <summary>The client area of a gallery control (the gallery draws its items itself here).</summary>
    public class GalleryControlClient : Control
    {
        public GalleryControl GalleryControl { get; set; }
    }
}

namespace DevExpress.XtraBars.Ribbon.Gallery
{
    public enum GalleryItemAlignment { Near, Center, Far, Stretch }
    public enum ItemCheckMode { None, Multiple, SingleCheck, SingleRadio }
    public enum ShowScrollBar { Auto, Show, Hide }
}

namespace DevExpress.XtraBars.Navigation
{
    public enum AnimationType { Default, Simple, Office2016, None }
    public enum ElementStyle { Group, Item }
    public enum ScrollBarMode { Default, Auto, Touch, Hidden }

    public class NavigationPageBase : Panel
    {
        string m_caption;
        public string Caption { get => m_caption; set { m_caption = value; Text = value; CaptionChanged?.Invoke(this, EventArgs.Empty); } }
        internal event EventHandler CaptionChanged;
    }

    public class NavigationPage : NavigationPageBase { }

    public class TabNavigationPage : NavigationPageBase
    {
        bool m_pageVisible = true;
        public Padding BackgroundPadding { get; set; }
        public bool PageVisible { get => m_pageVisible; set { m_pageVisible = value; PageVisibleChanged?.Invoke(this, EventArgs.Empty); } }
        internal event EventHandler PageVisibleChanged;
    }

    public class NavigationPageCollection : System.Collections.ObjectModel.Collection<NavigationPageBase>
    {
        internal Action<NavigationPageBase> Added;
        public void AddRange(NavigationPageBase[] pages) { foreach (var p in pages) if (!Contains(p)) Add(p); }
        protected override void InsertItem(int index, NavigationPageBase item)
        {
            base.InsertItem(index, item);
            item.Dock = DockStyle.Fill;
            Added?.Invoke(item);
        }
    }

    public delegate void SelectedPageChangingEventHandler(object sender, SelectedPageChangingEventArgs e);
    public class SelectedPageChangingEventArgs : CancelEventArgs
    {
        public SelectedPageChangingEventArgs(NavigationPageBase oldPage, NavigationPageBase page) { OldPage = oldPage; Page = page; }
        public NavigationPageBase OldPage { get; }
        public NavigationPageBase Page { get; }
    }

    public class TransitionAnimationProperties
    {
        public int FrameCount { get; set; }
        public int FrameInterval { get; set; }
    }

    /// <summary>Shows one of its pages at a time, filling its area.</summary>
    public class NavigationFrame : Panel, ISupportInitialize
    {
        NavigationPageBase m_selected;
        public NavigationFrame() { Pages = new NavigationPageCollection { Added = p => { if (p.Parent != this) Controls.Add(p); } }; }
        public NavigationPageCollection Pages { get; }
        /// <summary>
        /// The transition settings are only stored in this stub: SelectedPage switches pages at
        /// once, with no animation, unlike DevExpress.
        /// </summary>
        public TransitionAnimationProperties TransitionAnimationProperties { get; } = new TransitionAnimationProperties();
        public DevExpress.Utils.Animation.Transitions TransitionType { get; set; }
        public event SelectedPageChangingEventHandler SelectedPageChanging;
        public event EventHandler SelectedPageChanged;

        public NavigationPageBase SelectedPage
        {
            get => m_selected;
            set
            {
                if (m_selected == value) return;
                var args = new SelectedPageChangingEventArgs(m_selected, value);
                SelectedPageChanging?.Invoke(this, args);
                if (args.Cancel) return;
                m_selected = value;
                foreach (var p in Pages) p.Visible = p == value;
                value?.BringToFront();
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int SelectedPageIndex
        {
            get => m_selected == null ? -1 : Pages.IndexOf(m_selected);
            set => SelectedPage = value >= 0 && value < Pages.Count ? Pages[value] : null;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is NavigationPageBase p)
            {
                p.Dock = DockStyle.Fill;
                if (!Pages.Contains(p)) Pages.Add(p);
                p.Visible = m_selected == null ? Pages.Count == 1 && (m_selected = p) == p : p == m_selected;
            }
        }

        public void BeginInit() { }
        public void EndInit() { if (m_selected == null && Pages.Count > 0) SelectedPage = Pages[0]; }
    }

    /// <summary>Tabs along the top; each visible page shows its own controls.</summary>
    public class TabPane : Panel, ISupportInitialize
    {
        readonly TabControl m_tabs = new TabControl { Dock = DockStyle.Fill };
        public TabPane()
        {
            Pages = new NavigationPageCollection { Added = EnsureTab };
            Controls.Add(m_tabs);
            m_tabs.SelectedIndexChanged += (s, e) => SelectedPageChanged?.Invoke(this, EventArgs.Empty);
        }
        public NavigationPageCollection Pages { get; }
        public Size RegularSize { get; set; }
        public event EventHandler SelectedPageChanged;
        public TabNavigationPage SelectedPage
        {
            get => m_tabs.SelectedTab?.Tag as TabNavigationPage;
            set { foreach (TabPage t in m_tabs.TabPages) if (t.Tag == value) m_tabs.SelectedTab = t; }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is NavigationPageBase p)
            {
                if (!Pages.Contains(p)) Pages.Add(p); else EnsureTab(p);
            }
        }

        /// <summary>Puts a page on a tab of its own (once).</summary>
        void EnsureTab(NavigationPageBase p)
        {
            if (p.Parent is TabPage existing && existing.Tag == p) return;
            if (p.Parent == this) Controls.Remove(p);
            var tab = new TabPage(p.Caption ?? p.Text) { Tag = p };
            p.Dock = DockStyle.Fill;
            tab.Controls.Add(p);
            m_tabs.TabPages.Add(tab);
            p.CaptionChanged += (s, a) => tab.Text = p.Caption;
            if (p is TabNavigationPage tp) tp.PageVisibleChanged += (s, a) => SyncTabs();
        }

        void SyncTabs()
        {
            var sel = SelectedPage;
            var all = m_tabs.TabPages.Cast<TabPage>().Concat(m_hidden).Distinct().OrderBy(t => Pages.IndexOf((NavigationPageBase)t.Tag)).ToList();
            m_tabs.TabPages.Clear();
            m_hidden.Clear();
            foreach (var t in all)
                if (!(t.Tag is TabNavigationPage tp) || tp.PageVisible) m_tabs.TabPages.Add(t); else m_hidden.Add(t);
            if (sel != null) SelectedPage = sel;
        }
        readonly List<TabPage> m_hidden = new List<TabPage>();

        public void BeginInit() { }
        public void EndInit() { SyncTabs(); }
    }

    public class AccordionControlElementCollection : System.Collections.ObjectModel.Collection<AccordionControlElement>
    {
        internal Action Changed;
        internal AccordionControlElement Parent;
        public void AddRange(AccordionControlElement[] elements) { foreach (var e in elements) Add(e); }
        protected override void InsertItem(int index, AccordionControlElement item) { item.ParentElement = Parent; base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
    }

    /// <summary>A group or an item of an accordion.</summary>
    public class AccordionControlElement : Component
    {
        string m_text;
        bool m_visible = true, m_expanded;
        internal event Action Changed;
        internal AccordionControlElement ParentElement;
        public AccordionControlElement() { Elements = new AccordionControlElementCollection { Parent = this, Changed = () => Changed?.Invoke() }; }
        public AccordionControlElement(ElementStyle style) : this() { Style = style; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public string Text { get => m_text; set { m_text = value; Changed?.Invoke(); } }
        public bool Visible { get => m_visible; set { m_visible = value; Changed?.Invoke(); } }
        public bool Expanded { get => m_expanded; set { m_expanded = value; Changed?.Invoke(); } }
        public bool HeaderVisible { get; set; } = true;
        public ElementStyle Style { get; set; }
        public Image Image { get; set; }
        public AccordionControlElementCollection Elements { get; }
        public event EventHandler Click;
        internal void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);
    }

    public delegate void SelectedElementChangedEventHandler(object sender, SelectedElementChangedEventArgs e);
    public class SelectedElementChangedEventArgs : EventArgs
    {
        public SelectedElementChangedEventArgs(AccordionControlElement element) { Element = element; }
        public AccordionControlElement Element { get; }
    }

    public class AccordionAppearances
    {
        public GalleryLikeStates Group { get; } = new GalleryLikeStates();
        public GalleryLikeStates Item { get; } = new GalleryLikeStates();
    }

    public class GalleryLikeStates
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }

    /// <summary>A vertical list of groups (headers) and their items; clicking an item selects it.</summary>
    public class AccordionControl : Control, ISupportInitialize
    {
        readonly List<(AccordionControlElement e, int level, Rectangle r)> m_layout = new List<(AccordionControlElement, int, Rectangle)>();
        AccordionControlElement m_selected, m_hot;
        const int RowHeight = 28;

        public AccordionControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            Elements = new AccordionControlElementCollection { Changed = Relayout };
            BackColor = SystemColors.Window;
        }

        public AccordionControlElementCollection Elements { get; }
        public AccordionAppearances Appearance { get; } = new AccordionAppearances();
        public bool AllowItemSelection { get; set; }
        public AnimationType AnimationType { get; set; }
        /// <summary>
        /// AnimationType, ScrollBarMode, ShowToolTips and Appearance are only stored in this stub:
        /// the control neither animates nor scrolls, so rows below its height cannot be reached,
        /// unlike the DevExpress accordion.
        /// </summary>
        public ScrollBarMode ScrollBarMode { get; set; }
        public bool ShowGroupExpandButtons { get; set; } = true;
        public bool ShowToolTips { get; set; } = true;
        public event SelectedElementChangedEventHandler SelectedElementChanged;
        public event EventHandler ElementClick;

        public AccordionControlElement SelectedElement
        {
            get => m_selected;
            set
            {
                if (m_selected == value) return;
                m_selected = value;
                Invalidate();
                SelectedElementChanged?.Invoke(this, new SelectedElementChangedEventArgs(value));
            }
        }

        public void BeginInit() { }
        public void EndInit() { Relayout(); }

        void Relayout()
        {
            m_layout.Clear();
            int y = 0;
            void add(IEnumerable<AccordionControlElement> list, int level)
            {
                foreach (var el in list.Where(x => x.Visible))
                {
                    el.Changed -= Relayout;
                    el.Changed += Relayout;
                    if (el.HeaderVisible) { m_layout.Add((el, level, new Rectangle(0, y, Width, RowHeight))); y += RowHeight; }
                    if (el.Style == ElementStyle.Group && (el.Expanded || !el.HeaderVisible || !ShowGroupExpandButtons)) add(el.Elements, el.HeaderVisible ? level + 1 : level);
                }
            }
            add(Elements, 0);
            Invalidate();
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); Relayout(); }

        AccordionControlElement At(Point p) => m_layout.FirstOrDefault(x => x.r.Contains(p)).e;

        protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); var h = At(e.Location); if (h != m_hot) { m_hot = h; Invalidate(); } }
        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); m_hot = null; Invalidate(); }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            var el = At(e.Location);
            if (el == null || e.Button != MouseButtons.Left) return;
            if (el.Style == ElementStyle.Group) { el.Expanded = !el.Expanded; el.RaiseClick(); return; }
            el.RaiseClick();
            ElementClick?.Invoke(this, EventArgs.Empty);
            // A clicked item always becomes SelectedElement and is painted highlighted in this
            // stub, whatever AllowItemSelection says. In DevExpress the selected highlight depends
            // on that setting.
            SelectedElement = el;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            foreach (var (el, level, r) in m_layout)
            {
                bool group = el.Style == ElementStyle.Group;
                var back = el == m_selected ? Color.FromArgb(0xCC, 0xE0, 0xF6) : el == m_hot ? Color.FromArgb(0xE8, 0xF0, 0xFA) : group ? SystemColors.Control : BackColor;
                using (var b = new SolidBrush(back)) g.FillRectangle(b, r);
                int x = 8 + level * 14;
                if (group && ShowGroupExpandButtons) { TextRenderer.DrawText(g, el.Expanded ? "▾" : "▸", Font, new Rectangle(x, r.Y, 14, r.Height), ForeColor, TextFormatFlags.VerticalCenter); x += 14; }
                if (el.Image != null) { g.DrawImage(el.Image, x, r.Y + (r.Height - el.Image.Height) / 2, el.Image.Width, el.Image.Height); x += el.Image.Width + 4; }
                var font = group ? new Font(Font, FontStyle.Bold) : Font;
                TextRenderer.DrawText(g, el.Text, font, new Rectangle(x, r.Y, r.Width - x, r.Height), Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
