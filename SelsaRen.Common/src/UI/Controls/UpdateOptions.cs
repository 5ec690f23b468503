/*
 * Three check boxes mirror an IUpdaterOptions object: assigning UpdaterOptions copies its flags
 * into the boxes, and from then on each tick or untick is written straight back into that object.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.Controls
{
    /// <summary>The update-check settings; each change goes straight into UpdaterOptions.</summary>
    public class UpdateOptions : XtraUserControl
    {
        readonly CheckBox m_chkCheckAtStartup = new CheckBox { Text = "Check for updates at startup", Left = 4, Top = 4, AutoSize = true };
        readonly CheckBox m_chkShowPatches = new CheckBox { Text = "Include patches", Left = 4, Top = 28, AutoSize = true };
        readonly CheckBox m_chkDontShowRenewal = new CheckBox { Text = "Do not remind me of the maintenance renewal", Left = 4, Top = 52, AutoSize = true };
        IUpdaterOptions m_options;

        public UpdateOptions()
        {
            Controls.AddRange(new Control[] { m_chkCheckAtStartup, m_chkShowPatches, m_chkDontShowRenewal });
            m_chkCheckAtStartup.CheckedChanged += (s, e) => { if (m_options != null) m_options.CheckForUpdatesAtStartup = m_chkCheckAtStartup.Checked; };
            m_chkShowPatches.CheckedChanged += (s, e) => { if (m_options != null) m_options.ShowPatches = m_chkShowPatches.Checked; };
            m_chkDontShowRenewal.CheckedChanged += (s, e) => { if (m_options != null) m_options.DontShowRenewal = m_chkDontShowRenewal.Checked; };
        }

        public IUpdaterOptions UpdaterOptions
        {
            get => m_options;
            set
            {
                // Nulled while the boxes are set, so their CheckedChanged handlers do not write
                // the loaded values back; a null value leaves all three unchecked.
                m_options = null;
                m_chkCheckAtStartup.Checked = value != null && value.CheckForUpdatesAtStartup;
                m_chkShowPatches.Checked = value != null && value.ShowPatches;
                m_chkDontShowRenewal.Checked = value != null && value.DontShowRenewal;
                m_options = value;
            }
        }
    }
}
