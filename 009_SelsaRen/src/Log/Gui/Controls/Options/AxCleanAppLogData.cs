using System;
using System.Windows.Forms;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Properties;
using Janus.Windows.GridEX.EditControls;

namespace SelsaRen.Log.Gui.Controls.Options
{
    /// <summary>
    /// Clean application log data chunk
    /// </summary>
    public partial class AxCleanAppLogData : UserControl
    {
        /// <summary>
        /// Stays null until the host assigns Options, so UpdateOptionsFromUI and
        /// UpdateUIFromOptions both need it set first.
        /// </summary>
        GuiOptions mGuiOptions = null;

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        /// <value>The options.</value>
        [System.ComponentModel.Browsable(false)]
        public GuiOptions Options
        {
            get { return mGuiOptions; }
            set
            {
                mGuiOptions = value;

                // Assigning null keeps the controls as they are instead of clearing them.
                if (mGuiOptions != null)
                {
                    UpdateUIFromOptions();       
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AxCleanAppLogData"/> class.
        /// </summary>
        public AxCleanAppLogData()
        {
            InitializeComponent();
            InitResources();
            // The size labels replace the designer placeholder text as soon as the control is
            // built, before any options are assigned.
            InitApplicationLogSizeInfo();
            InitApplicationMetadataSizeInfo();
            // Both checkboxes start unchecked, so this leaves Clean disabled until an option is
            // chosen.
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
            appLogDataSizePanel.Text = GuiStrings.CleanOLDLogFiles;
            lbTotalSizeOfAppLogFiles.Text = GuiStrings.TotalSizeOfAppLogFiles;
            lbTotalSizeOfAppMetadataFiles.Text = GuiStrings.TotalSizeOfAppMetadataFiles;
            chkCleanAppLogFiles.Text = GuiStrings.CleanAppLogFilesOlderThanDays;
            chkCleanAllAppMetadataFiles.Text = GuiStrings.CleanAllAppMetadataFiles;
            chkCleanAutoAtAppStartup.Text = GuiStrings.CleanAutoAtAppStartup;
            btnClean.Text = GuiStrings.Clean;
            lblAppLogSize.Text = GuiStrings.ApplicationLogSize;
            lblCleaningOptions.Text = GuiStrings.CleaningOptions;
        }

        public void UpdateOptionsFromUI()
        {
            Options.CleanAppLogsEnabled = chkCleanAppLogFiles.Checked;
            Options.CleanAppMetadataEnabled = chkCleanAllAppMetadataFiles.Checked;
            Options.AutoCleanEnabled = chkCleanAutoAtAppStartup.Checked;
            // Decimal.ToInt32 truncates toward zero, so 7.9 becomes 7.
            Options.CleanOlderThanDays = Decimal.ToInt32(nudOlderThanDays.Value);
        }

        public void UpdateUIFromOptions()
        {
            chkCleanAppLogFiles.Checked = Options.CleanAppLogsEnabled;
            chkCleanAllAppMetadataFiles.Checked = Options.CleanAppMetadataEnabled;
            chkCleanAutoAtAppStartup.Checked = Options.AutoCleanEnabled;
            nudOlderThanDays.Value = Options.CleanOlderThanDays;
            // CheckedChanged fires only when the value actually changes, so this call syncs the
            // day box and Clean button even when the loaded values equal the current ones.
            chkCleanAppLogFiles_CheckedChanged(null, null);
        }

        /// <summary>
        /// Either cleanup, or both, may run. The logs go first, and each has its own wait
        /// indicator.
        /// </summary>
        private void btnClean_Click(object sender, EventArgs e)
        {

            if(chkCleanAppLogFiles.Checked)
            {
                using (new SelsaRen.Common.UI.WaitingOperation(this))
                {
                    int olderThanDays = Decimal.ToInt32(nudOlderThanDays.Value);
                    AppDataCleaner.CleanAppLogs(olderThanDays);
                }
            }


            if(chkCleanAllAppMetadataFiles.Checked)
            {
                using (new SelsaRen.Common.UI.WaitingOperation(this))
                {
                    AppDataCleaner.CleanAppMetadata();
                }
            }

            // Recomputed after cleaning so the labels show the space left on disk.
            InitApplicationLogSizeInfo();
            InitApplicationMetadataSizeInfo();
            
        }

        private void chkCleanAppLogFiles_CheckedChanged(object sender, EventArgs e)
        {
            nudOlderThanDays.Enabled = chkCleanAppLogFiles.Checked;
            // The log checkbox also affects whether Clean is enabled, so the button state is
            // recomputed here too.
            chkCleanAllAppMetadataFiles_CheckedChanged(null, null);
        }

        private void chkCleanAllAppMetadataFiles_CheckedChanged(object sender, EventArgs e)
        {
            // The startup auto-clean option does not count, because it never cleans anything
            // immediately.
            btnClean.Enabled = chkCleanAllAppMetadataFiles.Checked || chkCleanAppLogFiles.Checked;
        }



    }
}
