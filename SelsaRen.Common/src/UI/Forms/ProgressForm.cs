/*
 * Runs one IProgressInfo job in a small modal dialog holding an InlineProgress. The dialog has no
 * close box and closes when the job finishes: OK when it completed, Cancel otherwise.
 */
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>A dialog that runs one job with an <see cref="InlineProgress"/>; OK when the job completed.</summary>
    public class ProgressForm : Form
    {
        readonly InlineProgress m_progress = new InlineProgress { Dock = DockStyle.Fill };
        readonly IProgressInfo m_info;

        ProgressForm(IProgressInfo info)
        {
            m_info = info;
            Text = ProductSettings.ProductDisplayName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // Without a control box the user cannot close the dialog; it ends only through
            // OnFinish.
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 64);
            Padding = new Padding(8);
            Controls.Add(m_progress);
            m_progress.OnFinish += completed =>
            {
                DialogResult = completed ? DialogResult.OK : DialogResult.Cancel;
                Close();
            };
            // The job starts from Shown, so it begins only once the dialog is visible.
            Shown += (s, e) => m_progress.StartProcessing(m_info, true);
        }

        public static DialogResult ShowProgress(IWin32Window parent, IProgressInfo info)
        {
            // The constructor is private, so this is the only way in; the form is disposed once
            // ShowDialog returns.
            using (var form = new ProgressForm(info))
                return form.ShowDialog(parent);
        }
    }
}
