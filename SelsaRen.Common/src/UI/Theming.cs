/*
 * Applies one named skin to all windows through the default look-and-feel, taking the name from
 * the theme options or falling back to the first listed skin.
 */
using System.Collections.Generic;
using DevExpress.LookAndFeel;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI
{
    /// <summary>The look of all windows: one of the skins, kept in the options.</summary>
    public static class Theming
    {
        public static readonly IList<string> Themes = new[] { "Office 2019 Colorful", "Office 2019 White", "Office 2019 Dark Gray", "The Bezier", "Basic" };

        public static string GetDefaultTheme() => Themes[0];

        public static void ApplyThemes(IThemeOptions options)
        {
            // A null options object or an empty Theme both fall back to Themes[0], "Office 2019
            // Colorful".
            string theme = options == null || string.IsNullOrEmpty(options.Theme) ? GetDefaultTheme() : options.Theme;
            UserLookAndFeel.Default.SetSkinStyle(theme);
        }
    }
}
