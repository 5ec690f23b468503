/*
 * A fixed-size dialog that asks for a folder and a file name pattern, with a browse button for the
 * folder. The caller reads FullPattern after OK.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>Asks for a folder and a file name pattern (e.g. Sales*.bak) of backups to add.</summary>
    public class FilenamePatternForm : Form
    {
        readonly TextBox m_txtFolder = new TextBox();
        readonly TextBox m_txtPattern = new TextBox();

        public FilenamePatternForm(string folder, string pattern)
        {
            Text = "Add files by pattern";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 130);

            var btnBrowse = new Button { Text = "...", Bounds = new Rectangle(420, 14, 28, 23) };
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(292, 92, 75, 25) };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(373, 92, 75, 25) };
            m_txtFolder.Bounds = new Rectangle(90, 15, 324, 23);
            m_txtPattern.Bounds = new Rectangle(90, 50, 358, 23);
            m_txtFolder.Text = folder ?? string.Empty;
            m_txtPattern.Text = pattern ?? string.Empty;
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Folder:", Bounds = new Rectangle(12, 18, 76, 20) }, m_txtFolder, btnBrowse,
                new Label { Text = "File pattern:", Bounds = new Rectangle(12, 53, 76, 20) }, m_txtPattern, btnOk, btnCancel
            });
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            btnBrowse.Click += (s, e) =>
            {
                // The form's caption becomes the browser's description; no new-folder button is
                // offered, and a cancelled browse keeps the typed folder.
                string selected = DialogHelper.ShowFolderBrowserDialog(this, m_txtFolder.Text, Text, false);
                if (selected != null)
                    m_txtFolder.Text = selected;
            };
            btnOk.Click += (s, e) =>
            {
                // Only the pattern must be non-blank; the folder may stay empty, and FullPattern
                // then returns the pattern alone.
                if (m_txtPattern.Text.Trim().Length == 0)
                {
                    MetroMessage.Warning(this, "Please enter a file name pattern.");
                    // The OK button sets the form's result to OK before its Click handlers run, so
                    // resetting it to None here keeps the dialog open.
                    DialogResult = DialogResult.None;
                }
            };
        }

        /// <summary>The folder and the pattern as one path, e.g. C:\Backups\Sales*.bak.</summary>
        public string FullPattern => Path.Combine(m_txtFolder.Text.Trim(), m_txtPattern.Text.Trim());
    }
}
