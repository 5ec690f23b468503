/*
 * Edits options through a copy that the constructor hands to the options pages. OK validates
 * first, then copies back, saves and applies the theme, in that order. On cancel or failed
 * validation nothing reaches the shared instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Properties;

namespace SelsaRen.Log.Forms
{
    /// <summary>
    /// Application options dialog. The pages edit a copy of the options; OK checks the pages, writes the copy back
    /// into the application's options, saves them and applies the theme. Cancel drops the copy.
    /// </summary>
    public class OptionsForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Built from ApplicationOptions.Instance when the form is created, so the pages start from
        /// current values and change only this object until OK.
        /// </summary>
        private readonly ApplicationOptions m_options = new ApplicationOptions(ApplicationOptions.Instance);
        private SelsaRen.Log.Controls.Options.Options usrOptions;
        private Button btnOk;
        private Button btnCancel;

        public OptionsForm()
        {
            InitializeComponent();
            usrOptions.GuiOptions = m_options;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!usrOptions.ValidateControls())
                return;
            m_options.CopyTo(ApplicationOptions.Instance);
            ApplicationOptions.Instance.Save();
            ApplicationFeatures.SetTheme();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            usrOptions = new SelsaRen.Log.Controls.Options.Options { Dock = DockStyle.Fill, Name = "usrOptions" };
            btnOk = new Button { Text = GuiStrings.OK, Name = "btnOk", Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Size = new Size(80, 25) };
            btnCancel = new Button { Text = GuiStrings.Cancel, Name = "btnCancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Size = new Size(80, 25) };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 40, Name = "pnlButtons" };
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnCancel);
            btnCancel.Location = new Point(buttons.Width - 90, 8);
            btnOk.Location = new Point(buttons.Width - 180, 8);
            btnOk.Click += btnOk_Click;

            SuspendLayout();
            ClientSize = new Size(820, 640);
            buttons.Width = ClientSize.Width;
            btnCancel.Location = new Point(buttons.Width - 90, 8);
            btnOk.Location = new Point(buttons.Width - 180, 8);
            Controls.Add(usrOptions);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "OptionsForm";
            Text = GuiStrings.Options;
            ResumeLayout(false);
        }
    }
}
