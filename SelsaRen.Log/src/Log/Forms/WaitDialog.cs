using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Log.Forms
{
    /// <summary>
    /// The "please wait" window that PleaseWaitLog shows through the splash screen manager while a long step runs:
    /// a caption and a description under it.
    /// </summary>
    public class WaitDialog : DevExpress.XtraEditors.XtraForm
    {
        private readonly Label lblCaption = new Label { Dock = DockStyle.Top, Height = 28, Font = new Font("Segoe UI", 11F), Name = "lblCaption", Text = "Please wait" };
        private readonly Label lblDescription = new Label { Dock = DockStyle.Fill, Name = "lblDescription", Text = "Loading ..." };

        public WaitDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 70);
            Padding = new Padding(12);
            Controls.Add(lblDescription);
            Controls.Add(lblCaption);
            Name = "WaitDialog";
        }

        /// <summary>Called by the splash screen manager (SetWaitFormCaption).</summary>
        public void SetCaption(string caption)
        {
            lblCaption.Text = caption;
        }

        /// <summary>Called by the splash screen manager (SetWaitFormDescription).</summary>
        public void SetDescription(string description)
        {
            lblDescription.Text = description;
        }
    }

    /// <summary>The splash window shown while the main window starts: the product name and version.</summary>
    public class SplashScreen : DevExpress.XtraEditors.XtraForm
    {
        public SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 120);
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Segoe UI", 14F),
                Text = SelsaRen.Log.Classes.ApplicationFeatures.ProductNameAndVersion,
                Name = "lblProduct"
            });
            Name = "SplashScreen";
        }
    }
}
