using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.UI
{
    /// <summary>A small "please wait" window over the main window while it is busy on its own thread.</summary>
    public static class PleaseWait
    {
        static Form s_owner;
        static Form s_form;

        public static void Initialize(Form owner)
        {
            s_owner = owner;
        }

        public static void Show()
        {
            if (s_form != null)
                return;
            s_form = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedSingle,
                ControlBox = false,
                ShowInTaskbar = false,
                Text = ProductSettings.ProductDisplayName,
                ClientSize = new Size(240, 60),
                StartPosition = FormStartPosition.CenterScreen
            };
            s_form.Controls.Add(new Label { Text = "Please wait...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            if (s_owner != null && s_owner.Visible)
            {
                s_form.StartPosition = FormStartPosition.Manual;
                s_form.Location = new Point(s_owner.Left + (s_owner.Width - s_form.Width) / 2, s_owner.Top + (s_owner.Height - s_form.Height) / 2);
                s_form.Show(s_owner);
            }
            else
                s_form.Show();
            // The caller keeps the UI thread busy until Hide, so the window is painted now.
            s_form.Refresh();
        }

        public static void Hide()
        {
            if (s_form == null)
                return;
            s_form.Close();
            s_form.Dispose();
            s_form = null;
        }
    }
}
