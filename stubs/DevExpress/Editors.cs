// Stand-in for the DevExpress UI library (third-party, not available here): XtraEditors, its Controls, Repository and
// ViewInfo namespaces. Each editor is the nearest Windows Forms control; appearance settings are plain properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>Something that gives editors a common look (a layout control).</summary>
    public interface IStyleController { }

    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum ImageLocation { Default, MiddleCenter, MiddleLeft, MiddleRight, TopCenter, BottomCenter }
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, TopCenter, BottomCenter }

    public static class WindowsFormsSettings
    {
        public static bool AllowDpiScale { get; set; }
    }

    public class XtraUserControl : UserControl
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// Every XtraUserControl and XtraForm here hands back the one shared
        /// UserLookAndFeel.Default, so a style set through one control's LookAndFeel reaches every
        /// control. A DevExpress control has a LookAndFeel object of its own.
        /// </summary>
        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }

    public class XtraForm : Form
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }

    /// <summary>Applies an appearance's font changes to a control once it is created.</summary>
    internal static class AppearanceHelper
    {
        public static void ApplyFont(Control c, AppearanceObject a)
        {
            if (a.Font != null || a.FontSizeDelta != 0 || a.FontStyleDelta != FontStyle.Regular)
                c.Font = a.GetFont(c.Font);
            if (a.Options.UseForeColor || !a.ForeColor.IsEmpty) { if (!a.ForeColor.IsEmpty) c.ForeColor = a.ForeColor; }
            if (a.Options.UseBackColor && !a.BackColor.IsEmpty) c.BackColor = a.BackColor;
        }
    }

    /// <summary>A label that can show an image before its text.</summary>
    public class LabelControl : Label
    {
        LabelAutoSizeMode m_autoSizeMode = LabelAutoSizeMode.Default;
        public LabelControl() { AutoSize = true; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public ImageAlignToText ImageAlignToText { get; set; }
        public IStyleController StyleController { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public string ToolTipTitle { get; set; }
        string m_toolTip;
        public string ToolTip { get => m_toolTip; set { m_toolTip = value; ToolTipController?.SetToolTip(this, value); } }
        public LabelAutoSizeMode AutoSizeMode
        {
            get => m_autoSizeMode;
            set { m_autoSizeMode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; FitHeight(); }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            AppearanceHelper.ApplyFont(this, Appearance);
            if (ToolTipController != null && !string.IsNullOrEmpty(m_toolTip)) ToolTipController.SetToolTip(this, m_toolTip);
            else if (!string.IsNullOrEmpty(m_toolTip)) new System.Windows.Forms.ToolTip().SetToolTip(this, m_toolTip);
            base.OnHandleCreated(e);
            FitHeight();
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); FitHeight(); }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); FitHeight(); }

        int ImageWidth => Appearance.Image != null ? Appearance.Image.Width + 4 : 0;

        /// <summary>Vertical mode keeps the width and grows the height to the wrapped text.</summary>
        void FitHeight()
        {
            if (m_autoSizeMode != LabelAutoSizeMode.Vertical || Width <= 0) return;
            var size = TextRenderer.MeasureText(Text ?? "", Font, new Size(Math.Max(1, Width - ImageWidth - Padding.Horizontal), int.MaxValue), TextFormatFlags.WordBreak);
            int h = Math.Max(size.Height, Appearance.Image?.Height ?? 0) + Padding.Vertical;
            if (Height != h) Height = h;
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            var s = base.GetPreferredSize(proposedSize);
            if (Appearance.Image != null) s = new Size(s.Width + ImageWidth, Math.Max(s.Height, Appearance.Image.Height + Padding.Vertical));
            return s;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            OnPaintBackground(e);
            var img = Appearance.Image;
            var r = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
            if (img != null)
            {
                int y = ImageAlignToText == ImageAlignToText.LeftTop ? r.Y : r.Y + (r.Height - img.Height) / 2;
                e.Graphics.DrawImage(img, r.X, y, img.Width, img.Height);
                r = new Rectangle(r.X + ImageWidth, r.Y, Math.Max(0, r.Width - ImageWidth), r.Height);
            }
            var flags = TextFormatFlags.WordBreak | (AutoEllipsis ? TextFormatFlags.EndEllipsis : 0);
            var h = Appearance.TextOptions.HAlignment;
            flags |= h == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : h == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left;
            var v = Appearance.TextOptions.VAlignment;
            flags |= v == VertAlignment.Top ? TextFormatFlags.Top : v == VertAlignment.Bottom ? TextFormatFlags.Bottom : (img != null ? TextFormatFlags.VerticalCenter : TextFormatFlags.Top);
            TextRenderer.DrawText(e.Graphics, Text, Font, r, Enabled ? ForeColor : SystemColors.GrayText, flags);
        }
    }

    /// <summary>A label whose whole text is a link.</summary>
    public class HyperlinkLabelControl : LinkLabel
    {
        public HyperlinkLabelControl() { AutoSize = true; }
        public event HyperlinkClickEventHandler HyperlinkClick;
        public IStyleController StyleController { get; set; }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); LinkArea = new LinkArea(0, (Text ?? "").Length); }
        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            // The whole text is one link, and the event reports that text as both Text and Link.
            // The DevExpress control builds links from href tags inside its text and reports the
            // tag's target as the link.
            HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Text = Text, Link = Text });
        }
    }

    public class ImageOptions { public Image Image { get; set; } }

    public class SimpleButton : Button
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public ButtonImageOptions ImageOptions { get; }
        public SimpleButton() { ImageOptions = new ButtonImageOptions(this); TextImageRelation = TextImageRelation.ImageBeforeText; }
        public bool AutoWidthInLayoutControl { get; set; }
        public bool ShowFocusRectangle { get; set; }
        public IStyleController StyleController { get; set; }
        string m_toolTip;
        public string ToolTip { get => m_toolTip; set { m_toolTip = value; if (!string.IsNullOrEmpty(value)) new System.Windows.Forms.ToolTip().SetToolTip(this, value); } }
        protected override void OnHandleCreated(EventArgs e) { AppearanceHelper.ApplyFont(this, Appearance); base.OnHandleCreated(e); }
    }

    /// <summary>Image settings that show the image on their button.</summary>
    public class ButtonImageOptions
    {
        readonly ButtonBase m_owner;
        public ButtonImageOptions(ButtonBase owner) { m_owner = owner; }
        public Image Image { get => m_owner.Image; set => m_owner.Image = value; }
    }

    /// <summary>A toggle button; buttons with the same GroupIndex are exclusive.</summary>
    public class CheckButton : CheckBox
    {
        public CheckButton() { Appearance = System.Windows.Forms.Appearance.Button; ImageOptions = new ButtonImageOptions(this); TextImageRelation = TextImageRelation.ImageBeforeText; TextAlign = ContentAlignment.MiddleCenter; }
        public ButtonImageOptions ImageOptions { get; }
        public bool AutoWidthInLayoutControl { get; set; }
        public int GroupIndex { get; set; } = -1;
        public IStyleController StyleController { get; set; }
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && GroupIndex >= 0 && Parent != null)
                foreach (Control c in Parent.Controls)
                    if (c != this && c is CheckButton b && b.GroupIndex == GroupIndex) b.Checked = false;
            base.OnCheckedChanged(e);
        }
        protected override void OnClick(EventArgs e)
        {
            if (GroupIndex >= 0 && Checked) { OnClickNoToggle(); return; }
            base.OnClick(e);
        }
        void OnClickNoToggle() => InvokeOnClick(this, EventArgs.Empty);
    }

    public class CheckEditProperties : ISupportInitialize
    {
        public void BeginInit() { } public void EndInit() { }
        readonly CheckEdit m_owner;
        internal CheckEditProperties(CheckEdit owner) { m_owner = owner; }
        public string Caption { get => m_owner.Text; set => m_owner.Text = value; }
        public CheckStyles CheckStyle { get; set; }
        public object RadioGroupIndex { get; set; }
    }

    /// <summary>A check box; with CheckStyle Radio and a RadioGroupIndex it acts as a radio button of that group.</summary>
    public class CheckEdit : CheckBox
    {
        public CheckEdit() { Properties = new CheckEditProperties(this); }
        public CheckEditProperties Properties { get; }
        public bool AutoSizeInLayoutControl { get; set; }
        public IStyleController StyleController { get; set; }
        public object EditValue { get => Checked; set => Checked = value is bool b ? b : value != null && Convert.ToBoolean(value); }
        bool IsRadio => Properties.CheckStyle == CheckStyles.Radio && Properties.RadioGroupIndex != null;
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && IsRadio)
                foreach (var c in RootControls())
                    if (c != this && c.IsRadio && Equals(c.Properties.RadioGroupIndex, Properties.RadioGroupIndex)) c.Checked = false;
            base.OnCheckedChanged(e);
        }
        protected override void OnClick(EventArgs e)
        {
            if (IsRadio && Checked) { InvokeOnClick(this, EventArgs.Empty); return; }
            base.OnClick(e);
        }
        IEnumerable<CheckEdit> RootControls()
        {
            Control root = Parent;
            while (root?.Parent != null && !(root is UserControl) && !(root is Form)) root = root.Parent;
            var stack = new Stack<Control>();
            if (root != null) stack.Push(root);
            while (stack.Count > 0)
            {
                var c = stack.Pop();
                if (c is CheckEdit ce) yield return ce;
                foreach (Control ch in c.Controls) stack.Push(ch);
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!IsRadio) { base.OnPaint(e); return; }
            e.Graphics.Clear(BackColor);
            int s = 13, y = (Height - s) / 2;
            RadioButtonRenderer.DrawRadioButton(e.Graphics, new Point(0, y), Checked ? System.Windows.Forms.VisualStyles.RadioButtonState.CheckedNormal : System.Windows.Forms.VisualStyles.RadioButtonState.UncheckedNormal);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(s + 4, 0, Width - s - 4, Height), Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    /// <summary>A one-line text editor.</summary>
    public class TextEdit : TextBox
    {
        public IStyleController StyleController { get; set; }
        /// <summary>
        /// Reading EditValue gives the text as a string, and null is stored as an empty string, so
        /// a number or null set here comes back as a string. A DevExpress editor keeps the object
        /// that was assigned.
        /// </summary>
        public virtual object EditValue { get => Text; set => Text = value?.ToString() ?? ""; }
    }

    public class ButtonEditProperties : ISupportInitialize
    {
        public void BeginInit() { } public void EndInit() { }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public event ButtonPressedEventHandler ButtonClick;
        internal void Raise(object sender, EditorButton b) => ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(b));
    }

    /// <summary>A text box with buttons at its right.</summary>
    public class ButtonEdit : TextEdit
    {
        readonly FlowLayoutPanel m_panel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
        public ButtonEdit()
        {
            Controls.Add(m_panel);
            Properties.Buttons.Changed += BuildButtons;
        }
        /// <summary>
        /// The button list starts empty, so a ButtonEdit shows no button until some are added. A
        /// DevExpress ButtonEdit starts with one ellipsis button.
        /// </summary>
        public ButtonEditProperties Properties { get; } = new ButtonEditProperties();
        public event ButtonPressedEventHandler ButtonClick { add => Properties.ButtonClick += value; remove => Properties.ButtonClick -= value; }
        void BuildButtons()
        {
            m_panel.Controls.Clear();
            foreach (var b in Properties.Buttons)
            {
                var eb = b;
                var btn = new Button { Text = eb.Caption ?? (eb.Kind == ButtonPredefines.Combo ? "▼" : "…"), Image = eb.ImageOptions?.Image, Width = 22, Height = Math.Max(18, ClientSize.Height), Margin = Padding.Empty, FlatStyle = FlatStyle.Flat, Cursor = Cursors.Default, Visible = eb.Visible, Enabled = eb.Enabled };
                if (btn.Image != null) btn.Text = "";
                btn.Click += (s, e) => Properties.Raise(this, eb);
                m_panel.Controls.Add(btn);
            }
        }
    }

    public class ComboBoxProperties : ISupportInitialize
    {
        public void BeginInit() { } public void EndInit() { }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        internal ComboBox Owner;
        public ComboBoxItemCollection Items => new ComboBoxItemCollection(Owner);
    }

    /// <summary>The items of a combo box editor.</summary>
    public class ComboBoxItemCollection
    {
        private readonly ComboBox m_owner;
        internal ComboBoxItemCollection(ComboBox owner) { m_owner = owner; }
        public void AddRange(System.Collections.ICollection items) { foreach (var item in items) m_owner.Items.Add(item); }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit() { Properties = new ComboBoxProperties { Owner = this }; }
        public ComboBoxProperties Properties { get; }
        public IStyleController StyleController { get; set; }
        /// <summary>
        /// As in TextEdit here, the getter returns the text rather than the selected item object
        /// that DevExpress returns.
        /// </summary>
        public object EditValue { get => Text; set => Text = value?.ToString() ?? ""; }
    }

    public class MemoEditProperties : ISupportInitialize
    {
        public void BeginInit() { } public void EndInit() { }
        readonly TextBox m_owner;
        internal MemoEditProperties(TextBox owner) { m_owner = owner; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// AppearanceReadOnly is never applied in this stub. Of Appearance, only the font and
        /// colors reach the box, and only when its handle is created.
        /// </summary>
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public bool ReadOnly { get => m_owner.ReadOnly; set => m_owner.ReadOnly = value; }
        public bool UseReadOnlyAppearance { get; set; } = true;
        public ScrollBars ScrollBars { get => m_owner.ScrollBars; set => m_owner.ScrollBars = value; }
        public bool WordWrap { get => m_owner.WordWrap; set => m_owner.WordWrap = value; }
    }

    /// <summary>A multi-line text editor.</summary>
    public class MemoEdit : TextEdit
    {
        public MemoEdit() { Multiline = true; ScrollBars = ScrollBars.Both; WordWrap = false; Properties = new MemoEditProperties(this); }
        public MemoEditProperties Properties { get; }
        protected override void OnHandleCreated(EventArgs e)
        {
            AppearanceHelper.ApplyFont(this, Properties.Appearance);
            if (ReadOnly && !Properties.UseReadOnlyAppearance) BackColor = SystemColors.Window;
            base.OnHandleCreated(e);
        }
    }

    public class PictureEditProperties : ISupportInitialize
    {
        public void BeginInit() { } public void EndInit() { }
        public bool AllowFocused { get; set; }
        public bool ReadOnly { get; set; }
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
        /// <summary>
        /// Properties.SizeMode and ReadOnly change nothing in this stub, and the picture keeps the
        /// Zoom mode set on the PictureBox itself. DevExpress sizes the image by
        /// Properties.SizeMode.
        /// </summary>
        public PictureBoxSizeMode SizeMode { get; set; } = PictureBoxSizeMode.Zoom;
    }

    public class PictureEdit : PictureBox
    {
        public PictureEdit() { SizeMode = PictureBoxSizeMode.Zoom; }
        public PictureEditProperties Properties { get; } = new PictureEditProperties();
        public object EditValue { get => Image; set => Image = value as Image; }
    }

    public class SpinEditProperties : ISupportInitialize
    {
        public void BeginInit() { } public void EndInit() { }
        readonly NumericUpDown m_owner;
        internal SpinEditProperties(NumericUpDown owner) { m_owner = owner; }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        /// <summary>
        /// Turning IsFloatValue on gives two decimal places and turning it off gives none. Mask is
        /// never read, so the shown format does not follow a mask as it would in DevExpress.
        /// </summary>
        public bool IsFloatValue { get => m_owner.DecimalPlaces > 0; set => m_owner.DecimalPlaces = value ? 2 : 0; }
        public Mask.MaskProperties Mask { get; } = new Mask.MaskProperties();
        /// <summary>
        /// Both limits start at the decimal extremes and act as plain NumericUpDown bounds, so
        /// setting MinValue and MaxValue to 0 pins the value to 0. In DevExpress, two zero limits
        /// mean no limit.
        /// </summary>
        public decimal MaxValue { get => m_owner.Maximum; set => m_owner.Maximum = value; }
        public decimal MinValue { get => m_owner.Minimum; set => m_owner.Minimum = value; }
    }

    /// <summary>A number editor with up/down buttons.</summary>
    public class SpinEdit : NumericUpDown
    {
        public SpinEdit() { Properties = new SpinEditProperties(this); Maximum = decimal.MaxValue; Minimum = decimal.MinValue; ValueChanged += (s, e) => m_outOfRange = null; }
        private decimal? m_outOfRange;
        /// <summary>A value set in code is kept as given; MinValue and MaxValue only limit what the user types.</summary>
        public new decimal Value
        {
            get => m_outOfRange ?? base.Value;
            set { if (value < Minimum || value > Maximum) m_outOfRange = value; else { m_outOfRange = null; base.Value = value; } }
        }
        public SpinEditProperties Properties { get; }
        public IStyleController StyleController { get; set; }
        public object EditValue { get => Value; set => Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToDecimal(value ?? 0m))); }
        public event EventHandler EditValueChanged { add => ValueChanged += value; remove => ValueChanged -= value; }
    }

    public class ProgressBarProperties : ISupportInitialize
    {
        public void BeginInit() { } public void EndInit() { }
        readonly ProgressBar m_owner;
        internal ProgressBarProperties(ProgressBar owner) { m_owner = owner; }
        public int Maximum { get => m_owner.Maximum; set => m_owner.Maximum = value; }
        public int Minimum { get => m_owner.Minimum; set => m_owner.Minimum = value; }
        public int Step { get => m_owner.Step; set => m_owner.Step = value; }
        public bool PercentView { get; set; } = true;
        public bool ShowTitle { get; set; }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl() { Properties = new ProgressBarProperties(this); }
        public ProgressBarProperties Properties { get; }
        public int Position { get => Value; set => Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        public bool ShowProgressInTaskBar { get; set; }
        /// <summary>
        /// PercentView and ShowTitle draw nothing and CustomDisplayText is never raised, since this
        /// bar shows no text. DevExpress raises the event for the title text it draws.
        /// </summary>
        public event CustomDisplayTextEventHandler CustomDisplayText;
    }

    public class VScrollBar : System.Windows.Forms.VScrollBar { }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric, RegEx, Simple, DateTime }
    public class MaskProperties
    {
        public string EditMask { get; set; }
        public MaskType MaskType { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum ButtonPredefines { Ellipsis, Glyph, Combo, Close, Delete, OK, Plus, Minus, Search, Clear }
    public enum CameraMenuItemVisibility { Auto, Always, Never }
    public enum CheckStyles { Standard, Radio }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public class EditorButtonImageOptions : ImageOptions { }

    /// <summary>A button of a button editor.</summary>
    public class EditorButton
    {
        public EditorButton() { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        /// <summary>
        /// isLeft, shortcut, the appearances, superTip and toolTipAnchor are dropped. Width is
        /// stored, but ButtonEdit here draws every button 22 pixels wide at the right edge, while
        /// DevExpress honors both the width and the left placement.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, SerializableAppearanceObject appearance,
            SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed,
            SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor)
        {
            Kind = kind; Caption = string.IsNullOrEmpty(caption) ? null : caption; Width = width; Enabled = enabled; Visible = visible;
            ImageOptions = imageOptions ?? new EditorButtonImageOptions(); ToolTip = toolTip; Tag = tag;
        }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, SerializableAppearanceObject appearance,
            SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed,
            SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : this(kind, caption, width, enabled, visible, isLeft, new EditorButtonImageOptions { Image = image }, shortcut, appearance,
                  appearanceHovered, appearancePressed, appearanceDisabled, toolTip, tag, superTip, ToolTipAnchor.Default) { }
        public ButtonPredefines Kind { get; set; } = ButtonPredefines.Ellipsis;
        /// <summary>
        /// Only a change of Image is reported through Changed. Setting Caption, Visible or Enabled
        /// later does not rebuild a ButtonEdit's buttons, unlike DevExpress, which repaints the
        /// editor.
        /// </summary>
        public Image Image { get => ImageOptions.Image; set { ImageOptions.Image = value; Changed?.Invoke(); } }
        internal event Action Changed;
        public string Caption { get; set; }
        public int Width { get; set; } = -1;
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public EditorButtonImageOptions ImageOptions { get; set; } = new EditorButtonImageOptions();
        public string ToolTip { get; set; }
        public object Tag { get; set; }
    }

    public class EditorButtonCollection : System.Collections.ObjectModel.Collection<EditorButton>
    {
        internal event Action Changed;
        public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) { Items.Add(b); b.Changed += () => Changed?.Invoke(); } Changed?.Invoke(); }
        protected override void InsertItem(int index, EditorButton item) { base.InsertItem(index, item); item.Changed += () => Changed?.Invoke(); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }

    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);
    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }

    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);
    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value) { Value = value; }
        public object Value { get; set; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an in-place editor for grid cells.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public void BeginInit() { } public void EndInit() { }
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool ReadOnly { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public event EventHandler Click;
        internal void RaiseClick(object sender) => Click?.Invoke(sender, EventArgs.Empty);
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public Image ContextImage { get => ContextImageOptions.Image; set => ContextImageOptions.Image = value; }
        public ImageOptions ContextImageOptions { get; } = new ImageOptions();
        public TextEditStyles TextEditStyle { get; set; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public BorderStyles ButtonsStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick;
        internal void RaiseButtonClick(object sender, EditorButton b) => ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(b));
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public List<object> Items { get; } = new List<object>();
    }

    public class RepositoryItemCheckEdit : RepositoryItem { }

    public class RepositoryItemPictureEdit : RepositoryItem { }

    public class RepositoryItemCollection : System.Collections.ObjectModel.Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) Add(i); }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>What a text cell shows: its text and an optional image before it.</summary>
    public class TextEditViewInfo
    {
        public Image ContextImage { get; set; }
    }
}
