// Stand-in for the DevExpress UI library (third-party, not available here): Utils, Data, Export, LookAndFeel, Skins,
// XtraSplashScreen. Only the types and members the program calls; appearance settings are plain properties.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum Locations { Default, Left, Top, Right, Bottom }
    public enum ToolTipAnchor { Default, Object, Cursor }
    public enum ToolTipType { Default, Standard, SuperTip }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public StringAlignment Near(HorzAlignment a) => a == HorzAlignment.Center ? StringAlignment.Center : a == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseImage { get; set; }
        public bool UseImageAlign { get; set; }
        public bool UseBorderColor { get; set; }
    }

    /// <summary>Colours, font and text layout of one painted element.</summary>
    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public Font Font { get; set; }
        public Image Image { get; set; }
        public ContentAlignment ImageAlign { get; set; }
        public float FontSizeDelta { get; set; }
        public FontStyle FontStyleDelta { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public Font GetFont(Font baseFont)
        {
            var f = Font ?? baseFont ?? Control.DefaultFont;
            if (FontSizeDelta != 0 || FontStyleDelta != FontStyle.Regular)
                f = new Font(f.FontFamily, Math.Max(1f, f.Size + FontSizeDelta), f.Style | FontStyleDelta);
            return f;
        }
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);
    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Text { get; set; }
        public string Link { get; set; }
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
        public override string ToString() => Key == Keys.None ? "" : new KeysConverter().ConvertToString(Key);
    }

    public class ImageCollectionStreamer { public Image[] Images { get; set; } = new Image[0]; }

    /// <summary>A list of images of one size.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        public void BeginInit() { } public void EndInit() { }
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }
        public ImageList.ImageCollection Images => m_list.Images;
        readonly ImageList m_list = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
        public Size ImageSize { get => m_list.ImageSize; set => m_list.ImageSize = value; }
        public ImageCollectionStreamer ImageStream
        {
            set { if (value != null) foreach (var i in value.Images) m_list.Images.Add(i); }
        }
        public void AddImage(Image image) => m_list.Images.Add(image);
        public void AddImage(Image image, string name) => m_list.Images.Add(name, image);
        public void Clear() => m_list.Images.Clear();
        public ImageList ImageList => m_list;
    }

    public class ToolTipItem { public string Text { get; set; } }
    public class ToolTipTitleItem : ToolTipItem { }

    public class SuperToolTipSetupArgs
    {
        public ToolTipTitleItem Title { get; } = new ToolTipTitleItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
    }

    /// <summary>A tool tip with a title and a text.</summary>
    public class SuperToolTip
    {
        public string Title { get; private set; }
        public string Text { get; private set; }
        public void Setup(SuperToolTipSetupArgs args) { Title = args.Title.Text; Text = args.Contents.Text; }
        public override string ToString() => string.IsNullOrEmpty(Title) ? Text ?? "" : Title + "\n" + Text;
    }

    /// <summary>Shows tool tips for the controls that name it.</summary>
    public class ToolTipController : Component
    {
        readonly ToolTip m_tip = new ToolTip();
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container?.Add(this); }
        /// <summary>
        /// ToolTipType and SuperTipMaxWidth are stored but never read, so every tip shows as a
        /// plain WinForms tool tip, while DevExpress can show super tips capped at that width.
        /// </summary>
        public ToolTipType ToolTipType { get; set; }
        public int SuperTipMaxWidth { get; set; }
        public void SetToolTip(Control c, string text) => m_tip.SetToolTip(c, text);
        protected override void Dispose(bool disposing) { if (disposing) m_tip.Dispose(); base.Dispose(disposing); }
    }
}

namespace DevExpress.Utils.Animation
{
    public enum Transitions { None, Fade, Push, SlideFade, Cover, Dissolve, Shape, Comb }
}

namespace DevExpress.Utils.Drawing
{
    public enum ImageLayoutMode { Default, Squeeze, TopLeft, Stretch, ZoomInside, MiddleCenter }

    /// <summary>Graphics of one paint pass.</summary>
    public class GraphicsCache
    {
        public GraphicsCache(Graphics g) { Graphics = g; }
        public Graphics Graphics { get; }
    }

    /// <summary>What one painted element needs: where it goes.</summary>
    public class ObjectInfoArgs
    {
        public Rectangle Bounds { get; set; }
        public GraphicsCache Cache { get; set; }
        public Graphics Graphics => Cache?.Graphics;
    }

    /// <summary>Paints one element.</summary>
    public class ObjectPainter
    {
        public virtual void DrawObject(ObjectInfoArgs e) { }
    }

    public class SortedShapeObjectInfoArgs : ObjectInfoArgs
    {
        public bool Ascending { get; set; }
        public bool UseAlternateShapes { get; set; }
    }

    /// <summary>Draws the sort arrow of a column header.</summary>
    public class SortedShapeObjectPainter : ObjectPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            var a = e as SortedShapeObjectInfoArgs;
            var b = e.Bounds;
            if (a == null || e.Graphics == null || b.Width <= 0) return;
            int cx = b.X + b.Width / 2, cy = b.Y + b.Height / 2;
            var pts = a.Ascending
                ? new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 2) }
                : new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) };
            // Always fills the same small triangle in the system dark colour and never reads
            // UseAlternateShapes, whereas the library paints the arrow from the current skin.
            e.Graphics.FillPolygon(SystemBrushes.ControlDark, pts);
        }
    }

    /// <summary>Small elements drawn inside a larger one (e.g. a sort arrow at the right of a header).</summary>
    public class DrawElementInfoCollection : System.Collections.ObjectModel.Collection<DrawElementInfo>
    {
        public void Add(ObjectPainter painter, ObjectInfoArgs info) => Add(new DrawElementInfo(painter, info));

        /// <summary>Places the elements at the right of the given rectangle, one after the other.</summary>
        public void CalcBounds(ObjectInfoArgs owner, GraphicsCache cache, Rectangle client, Rectangle bounds)
        {
            int right = client.Right;
            for (int i = Count - 1; i >= 0; i--)
            {
                right -= 12;
                this[i].Info.Bounds = new Rectangle(right, client.Y, 12, client.Height);
                this[i].Info.Cache = cache;
            }
        }

        public void Draw(GraphicsCache cache)
        {
            foreach (var e in this) { e.Info.Cache = cache; e.Painter.DrawObject(e.Info); }
        }
    }

    public class DrawElementInfo
    {
        public DrawElementInfo(ObjectPainter painter, ObjectInfoArgs info) { Painter = painter; Info = info; }
        public ObjectPainter Painter { get; }
        public ObjectInfoArgs Info { get; }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public CollectionChangeAction Action { get; }
        public int ControllerRow { get; }
    }
}

namespace DevExpress.Export
{
    public enum ProgressMode { Automatic, Always, Never }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Skin settings; one default shared by all controls.</summary>
    public class UserLookAndFeel : DevExpress.Skins.ISkinProvider
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        public string SkinName { get; set; } = "Default";
        public bool UseDefaultLookAndFeel { get; set; } = true;
        /// <summary>
        /// Only records the name in this stub; in DevExpress, setting a skin style also repaints
        /// the controls that use the default look and feel in that skin.
        /// </summary>
        public void SetSkinStyle(string skinName) => SkinName = skinName;
    }
}

namespace DevExpress.Skins
{
    public interface ISkinProvider { string SkinName { get; } }

    /// <summary>A skin: here the plain system colours.</summary>
    public class Skin
    {
        /// <summary>
        /// Returns the colour unchanged in this stub, whereas a DevExpress skin maps system colours
        /// to the skin's own palette.
        /// </summary>
        public Color TranslateColor(Color color) => color;
    }

    public static class CommonSkins
    {
        static readonly Skin s_skin = new Skin();
        /// <summary>
        /// The provider is ignored here, so every caller gets the same skin object; DevExpress
        /// returns the skin named by the provider's settings.
        /// </summary>
        public static Skin GetSkin(ISkinProvider provider) => s_skin;
    }
}

namespace DevExpress.Skins.XtraForm
{
    /// <summary>Paints a form's border and title bar; here it only supplies the title icon.</summary>
    public class FormPainter
    {
        public FormPainter(Form owner, DevExpress.LookAndFeel.UserLookAndFeel provider) { Owner = owner; }
        public Form Owner { get; }
        protected virtual Icon GetIcon() => Owner?.Icon;
        internal Icon Icon => GetIcon();
    }

    public class RibbonFormPainter : FormPainter
    {
        public RibbonFormPainter(Form owner, DevExpress.LookAndFeel.UserLookAndFeel provider) : base(owner, provider) { }
    }
}

namespace DevExpress.XtraSplashScreen
{
    /// <summary>Shows a wait form (a Form type given to the constructor) on its own thread over a parent form.</summary>
    public class SplashScreenManager : Component
    {
        readonly Form m_parent;
        readonly Type m_formType;
        Form m_form;
        System.Threading.Thread m_thread;
        readonly System.Threading.ManualResetEvent m_shown = new System.Threading.ManualResetEvent(false);

        /// <summary>
        /// useFadeIn and useFadeOut are ignored, so the wait form appears and closes without the
        /// fading that DevExpress can apply.
        /// </summary>
        public SplashScreenManager(Form parent, Type formType, bool useFadeIn, bool useFadeOut)
        {
            m_parent = parent;
            m_formType = formType;
        }

        /// <summary>
        /// This stub keeps ClosingDelay but never reads it, so closing the wait form does not wait.
        /// </summary>
        public int ClosingDelay { get; set; }
        public bool IsSplashFormVisible => m_form != null;

        public void ShowWaitForm()
        {
            if (m_form != null) return;
            m_shown.Reset();
            m_thread = new System.Threading.Thread(() =>
            {
                var f = (Form)Activator.CreateInstance(m_formType);
                f.StartPosition = FormStartPosition.CenterScreen;
                f.ShowInTaskbar = false;
                f.TopMost = true;
                f.Shown += (s, e) => m_shown.Set();
                m_form = f;
                Application.Run(f);
            }) { IsBackground = true };
            m_thread.SetApartmentState(System.Threading.ApartmentState.STA);
            m_thread.Start();
            m_shown.WaitOne(5000);
        }

        public void CloseWaitForm()
        {
            var f = m_form;
            m_form = null;
            if (f != null && f.IsHandleCreated) f.BeginInvoke(new Action(f.Close));
        }

        public void SetWaitFormCaption(string caption) => Send(caption, 0);
        public void SetWaitFormDescription(string description) => Send(description, 1);

        void Send(string text, int which)
        {
            var f = m_form;
            if (f == null || !f.IsHandleCreated) return;
            var m = f.GetType().GetMethod(which == 0 ? "SetCaption" : "SetDescription", new[] { typeof(string) });
            f.BeginInvoke(new Action(() => { if (m != null) m.Invoke(f, new object[] { text }); else if (which == 0) f.Text = text; }));
        }
    }
}

namespace DevExpress.Utils.Extensions
{
    /// <summary>Extension helpers of the library; the program imports the namespace but calls none of them.</summary>
    public static class ExtensionsNamespace { }
}
