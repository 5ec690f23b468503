/*
 * The static Show quotes the console path, appends the switches and opens the dialog modally,
 * disposing it afterwards. The text box can be edited, so both Copy and Save use the text as it is
 * at that moment. Save prefixes the text with an echo-off line and writes it as a batch file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Log.Properties;

namespace SelsaRen.Log.Forms
{
    /// <summary>
    /// Shows the command line that runs the current session without the windows (the console host and the session
    /// translated to switches) and saves it as a batch file to schedule, or copies it.
    /// </summary>
    public class CreateAutomationScript : DevExpress.XtraEditors.XtraForm
    {
        private readonly TextBox txtScript = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9F), Name = "txtScript" };

        /// <summary>
        /// The constructor is private, so the dialog is only built through Show.
        /// </summary>
        private CreateAutomationScript(string script, string description)
        {
            Text = "Create automation script";
            ClientSize = new Size(640, 260);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            txtScript.Text = script;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            var btnClose = new Button { Text = GuiStrings.Cancel, DialogResult = DialogResult.Cancel, AutoSize = true, Name = "btnClose" };
            var btnSave = new Button { Text = GuiStrings.Save, AutoSize = true, Name = "btnSave" };
            var btnCopy = new Button { Text = GuiStrings.Copy, AutoSize = true, Name = "btnCopy" };
            btnSave.Click += (s, e) => SaveScript();
            btnCopy.Click += (s, e) => Clipboard.SetText(txtScript.Text);
            buttons.Controls.AddRange(new Control[] { btnClose, btnSave, btnCopy });
            Controls.Add(txtScript);
            // The label appears only for a non-empty description. It is added after the text box,
            // so it docks above it.
            if (!string.IsNullOrEmpty(description))
                Controls.Add(new Label { Text = description, Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(6) });
            Controls.Add(buttons);
            // No accept button is set, so Enter stays in the multiline text box instead of closing
            // the dialog.
            CancelButton = btnClose;
        }

        /// <summary>Shows the command that runs the console host with the given switches.</summary>
        public static void Show(IWin32Window owner, string consolePath, string arguments, string description)
        {
            // The quotes keep a path with spaces as one token. TrimEnd drops the space that empty
            // arguments leave, so x.exe with no switches gives "x.exe" with no trailing space.
            var script = string.Format("\"{0}\" {1}", consolePath, arguments).TrimEnd();
            using (var form = new CreateAutomationScript(script, description))
                form.ShowDialog(owner);
        }

        private void SaveScript()
        {
            var fileName = DialogHelper.ShowSaveFileDialog(this, Text, "Batch files (*.bat)|*.bat|All files (*.*)|*.*", "Automation.bat", null);
            // A cancelled save dialog gives no name, so nothing is written.
            if (string.IsNullOrEmpty(fileName))
                return;
            // Any existing file at that path is overwritten, and the script text is followed by a
            // newline.
            File.WriteAllText(fileName, "@echo off" + Environment.NewLine + txtScript.Text + Environment.NewLine);
        }
    }
}
