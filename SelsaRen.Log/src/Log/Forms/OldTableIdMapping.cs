/*
 * Shows the mappings editor in a modal dialog. The constructor gives the session to the editor
 * once its controls exist. OK runs the editor's check, then writes the edits back and closes with
 * OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Properties;
using SelsaRen.LogRecover.Controls.Wizard;

namespace SelsaRen.Log.Forms
{
    /// <summary>
    /// Old table ID mappings of the open session: maps the ids of dropped and recreated tables found in the log to
    /// the tables that exist now. It edits the session with the wizard's mappings page; OK writes the mappings
    /// into the session.
    /// </summary>
    public class OldTableIdMapping : DevExpress.XtraEditors.XtraForm
    {
        private readonly LogProject m_project;
        private TableMappings usrMappings;
        private Button btnOk;
        private Button btnCancel;

        public OldTableIdMapping(LogProject project)
        {
            m_project = project;
            InitializeComponent();
            // Set after InitializeComponent, because usrMappings is only created there.
            usrMappings.Project = project;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // If the check fails, the dialog stays open and nothing is written to the session.
            if (!usrMappings.CheckCorrectness())
                return;
            usrMappings.UpdateProjectFromUI();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            usrMappings = new TableMappings { Dock = DockStyle.Fill, Name = "usrMappings" };
            btnOk = new Button { Text = GuiStrings.OK, Name = "btnOk", Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Size = new Size(80, 25) };
            btnCancel = new Button { Text = GuiStrings.Cancel, Name = "btnCancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Size = new Size(80, 25) };
            btnOk.Click += btnOk_Click;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 40, Name = "pnlButtons" };
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnCancel);

            SuspendLayout();
            ClientSize = new Size(600, 450);
            buttons.Width = ClientSize.Width;
            btnCancel.Location = new Point(buttons.Width - 90, 8);
            btnOk.Location = new Point(buttons.Width - 180, 8);
            Controls.Add(usrMappings);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "OldTableIdMapping";
            Text = GuiStrings.OldTableIdMapping;
            ResumeLayout(false);
        }
    }
}
