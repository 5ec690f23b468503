/*
 * Offers the names in Theming.Themes in a drop-down and writes each pick into the IThemeOptions it
 * was given. Assigning ThemeOptions selects that object's theme, or the default one, without
 * writing anything back.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>Picks the skin of the windows; the choice goes straight into ThemeOptions.</summary>
    public class ThemeChooser : XtraUserControl
    {
        readonly ComboBox m_cmbTheme = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 80, Top = 4, Width = 220 };
        IThemeOptions m_options;

        public ThemeChooser()
        {
            Controls.Add(new Label { Text = "Theme:", Left = 4, Top = 7, AutoSize = true });
            Controls.Add(m_cmbTheme);
            foreach (string theme in Theming.Themes)
                m_cmbTheme.Items.Add(theme);
            Height = 30;
            m_cmbTheme.SelectedIndexChanged += (s, e) =>
            {
                if (m_options != null && m_cmbTheme.SelectedItem != null)
                    m_options.Theme = (string)m_cmbTheme.SelectedItem;
            };
        }

        public IThemeOptions ThemeOptions
        {
            get => m_options;
            set
            {
                // Cleared first so the SelectedIndexChanged raised below does not store the
                // fallback theme into the new options; a null or unknown Theme gives index -1 and
                // falls back to the default theme.
                m_options = null;
                int index = value == null ? -1 : m_cmbTheme.Items.IndexOf(value.Theme ?? string.Empty);
                m_cmbTheme.SelectedIndex = index >= 0 ? index : m_cmbTheme.Items.IndexOf(Theming.GetDefaultTheme());
                m_options = value;
            }
        }
    }
}
