using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.Metro
{
    /// <summary>The flat ("Metro") look of the older pages.</summary>
    public static class MetroBase
    {
        /// <summary>Gives a page the window colours, as the skin draws the panels around it.</summary>
        public static void SetTheme(Control control)
        {
            control.BackColor = SystemColors.Window;
            control.ForeColor = SystemColors.WindowText;
        }
    }
}
