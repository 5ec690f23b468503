/*
 * A user control that shows the sizes of application log and metadata files and lets the user
 * clean them. The constructor loads label texts from resources and sizes from AppDataCleaner, then
 * sets the Clean button's state. Assigning Options copies the stored settings into the controls,
 * and UpdateOptionsFromUI copies them back, so Options must be set before that call. Clean runs
 * the checked cleanups under a wait cursor and then re-reads both sizes.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Properties;

namespace SelsaRen.Log.Controls.Options
{
    /// <summary>
    /// Clean application log data chunk
    /// </summary>
    public partial class CleanAppLogData : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Stays null until Options is assigned; both Update methods dereference it without a
        /// check.
        /// </summary>
        ApplicationOptions mGuiOptions = null;

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        /// <value>The options.</value>
        [System.ComponentModel.Browsable(false)]
        public ApplicationOptions Options
        {
            get { return mGuiOptions; }
            set
            {
                mGuiOptions = value;

                // Assigning null only clears the reference and leaves the controls unchanged.
                if (mGuiOptions != null)
                {
                    UpdateUIFromOptions();       
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AxCleanAppLogData"/> class.
        /// </summary>
        public CleanAppLogData()
        {
            InitializeComponent();
            InitResources();
            InitApplicationLogSizeInfo();
            InitApplicationMetadataSizeInfo();
            // The handler ignores its arguments, so null is passed; with both boxes unchecked,
            // Clean starts disabled.
            chkCleanAllAppMetadataFiles_CheckedChanged(null, null);
        }

        void InitApplicationLogSizeInfo()
        {
            lbAppLogFilesSize.Text = AppDataCleaner.TotalSizeOfAppLogs;
        }

        void InitApplicationMetadataSizeInfo()
        {
            lbAppMetadataSize.Text = AppDataCleaner.TotalSizeOfAppMetadata;
        }

        void InitResources()
        {
            lbTotalSizeOfAppLogFiles.Text = GuiStrings.AppLogFiles;
            lbTotalSizeOfAppMetadataFiles.Text = GuiStrings.AppMetadataFiles;
            chkCleanAppLogFiles.Text = GuiStrings.AppLogFilesOlderThanDays;
            chkCleanAllAppMetadataFiles.Text = GuiStrings.AllAppMetadataFiles;
            chkCleanAutoAtAppStartup.Text = GuiStrings.AutoAtAppStartup;
            btnClean.Text = GuiStrings.Clean;
            lblAppLogSize.Text = GuiStrings.ApplicationLogSize;
        }

        public void UpdateOptionsFromUI()
        {
            Options.CleanAppLogsEnabled = chkCleanAppLogFiles.Checked;
            Options.CleanAppMetadataEnabled = chkCleanAllAppMetadataFiles.Checked;
            Options.AutoCleanEnabled = chkCleanAutoAtAppStartup.Checked;
            // The control's 0–36500 range keeps this conversion within int.
            Options.CleanOlderThanDays = Decimal.ToInt32(nudOlderThanDays.Value);
        }

        public void UpdateUIFromOptions()
        {
            chkCleanAppLogFiles.Checked = Options.CleanAppLogsEnabled;
            chkCleanAllAppMetadataFiles.Checked = Options.CleanAppMetadataEnabled;
            chkCleanAutoAtAppStartup.Checked = Options.AutoCleanEnabled;
            // NumericUpDown throws ArgumentOutOfRangeException if the stored value lies outside
            // 0–36500.
            nudOlderThanDays.Value = Options.CleanOlderThanDays;
            // CheckedChanged fires only when a value actually changes, so this call refreshes the
            // day box and the Clean button regardless.
            chkCleanAppLogFiles_CheckedChanged(null, null);
        }

        private void btnClean_Click(object sender, EventArgs e)
        {

            // Each cleanup runs independently; with both boxes checked, logs are cleaned before
            // metadata.
            if(chkCleanAppLogFiles.Checked)
            {
                // Dispose restores the cursor even if cleaning throws.
                using (new WaitCursor(this))
                {
                    int olderThanDays = Decimal.ToInt32(nudOlderThanDays.Value);
                    AppDataCleaner.CleanAppLogs(olderThanDays);
                }
            }


            if(chkCleanAllAppMetadataFiles.Checked)
            {
                using (new WaitCursor(this))
                {
                    AppDataCleaner.CleanAppMetadata();
                }
            }

            // Re-reading the sizes makes the labels reflect what was deleted.
            InitApplicationLogSizeInfo();
            InitApplicationMetadataSizeInfo();
            
        }

        private void chkCleanAppLogFiles_CheckedChanged(object sender, EventArgs e)
        {
            nudOlderThanDays.Enabled = chkCleanAppLogFiles.Checked;
            // Chaining keeps the Clean button's state in step with both checkboxes.
            chkCleanAllAppMetadataFiles_CheckedChanged(null, null);
        }

        /// <summary>Shows the wait cursor on the control while a cleanup runs.</summary>
        private sealed class WaitCursor : IDisposable
        {
            private readonly Control m_control;

            public WaitCursor(Control control)
            {
                m_control = control;
                m_control.Cursor = Cursors.WaitCursor;
            }

            public void Dispose()
            {
                // This sets the default cursor, not whatever cursor the control had before.
                m_control.Cursor = Cursors.Default;
            }
        }

        private void chkCleanAllAppMetadataFiles_CheckedChanged(object sender, EventArgs e)
        {
            // For example, logs unchecked and metadata checked enables Clean; both unchecked
            // disables it.
            btnClean.Enabled = chkCleanAllAppMetadataFiles.Checked || chkCleanAppLogFiles.Checked;
        }



    }
}
