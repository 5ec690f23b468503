// Stand-in for the Janus UI library (third-party, not available here): tabs, the command bar rebar and the check box.
// UITab is a TabControl whose pages can be hidden (TabVisible); UICheckBox is a CheckBox. Appearance settings that the
// program only assigns are plain properties.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI
{
    public enum Office2007ColorScheme { Default, Custom }
    public enum VisualStyle { Standard }

    /// <summary>Colours and font of one part of a control.</summary>
    public class FormatStyle
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
    }
}

namespace Janus.Windows.UI.Tab
{
    using Janus.Windows.UI;

    public enum PageBorder { Standard, Flat }
    public enum TabDisplay { Text, ImageAndText }
    public enum TabVisualStyle { Standard }

    public class TabStateStyles
    {
        public FormatStyle FormatStyle { get; } = new FormatStyle();
        public FormatStyle DisabledFormatStyle { get; } = new FormatStyle();
        public FormatStyle HotFormatStyle { get; } = new FormatStyle();
        public FormatStyle PressedFormatStyle { get; } = new FormatStyle();
        public FormatStyle SelectedFormatStyle { get; } = new FormatStyle();
    }

    /// <summary>The tab control.</summary>
    public class UITab : TabControl, ISupportInitialize
    {
        public Color FlatBorderColor { get; set; }
        public Office2007ColorScheme Office2007ColorScheme { get; set; }
        public Color Office2007CustomColor { get; set; }
        public PageBorder PageBorder { get; set; }
        public FormatStyle PanelFormatStyle { get; } = new FormatStyle();
        public bool ShowFocusRectangle { get; set; }
        public TabDisplay TabDisplay { get; set; }
        public TabStateStyles TabsStateStyles { get; } = new TabStateStyles();
        public FormatStyle TabStripFormatStyle { get; } = new FormatStyle();
        public bool UseThemes { get; set; }
        public TabVisualStyle VisualStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A tab page. A hidden page leaves its tab control and goes back to its place when shown again.</summary>
    public class UITabPage : TabPage
    {
        TabControl m_owner;
        int m_index;

        public bool TabVisible
        {
            get { return m_owner == null; }
            set
            {
                if (!value && m_owner == null && Parent is TabControl tabs)
                {
                    m_owner = tabs;
                    m_index = tabs.TabPages.IndexOf(this);
                    tabs.TabPages.Remove(this);
                }
                else if (value && m_owner != null)
                {
                    m_owner.TabPages.Insert(System.Math.Min(m_index, m_owner.TabPages.Count), this);
                    m_owner = null;
                }
            }
        }
    }
}

namespace Janus.Windows.UI.CommandBars
{
    /// <summary>The band that holds command bars; the filter panel's has none, so it is an empty docked panel.</summary>
    public class UIRebar : Panel, ISupportInitialize
    {
        public object CommandManager { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Janus.Windows.EditControls
{
    public class UICheckBox : CheckBox
    {
        public Janus.Windows.UI.VisualStyle VisualStyle { get; set; }
    }
}
