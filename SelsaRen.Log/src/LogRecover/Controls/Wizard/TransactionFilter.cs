using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Engine;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Properties;
using SelsaRen.Common.UI.Forms;
using System.ComponentModel;
namespace SelsaRen.LogRecover.Controls.Wizard
{
    /// <summary>
    /// Narrow the number of transactions displayed in the list of all transactions which were
    /// executed in the server instance. Transactions can be narrowed by the state 
    /// in which the transaction occured or by a transaction duration
    /// </summary>
    public partial class TransactionFilter : DevExpress.XtraEditors.XtraUserControl, ILogWizardControl
    {
        private OptionsTransactionState transactionState;
        private LogProject project;

        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        public TransactionFilter()
        {
            InitializeComponent();
            // Captions are replaced after InitializeComponent, so the localized strings override
            // the designer texts.
            LanguageItemInitialiser();
        }
        #endregion
        /// <summary>
        /// Gets or sets the transaction state(s) to pass and minimum duration
        /// </summary>
        public OptionsTransactionState OptionsTransactionState
        {
            get
            {
                return this.transactionState;
            }
            set
            {
                // The value is stored before the UI is filled, so UpdateProjectFromUI, raised by
                // the check boxes during filling, already writes into this instance.
                this.transactionState = value;
                if (this.transactionState != null)
                {
                    SetTransactionState(transactionState.StatesToPass, transactionState.MinDurationToPass);
                }
            }
        }
        /// <summary>
        /// Project object
        /// </summary>
        [Browsable(false)]
        public LogProject Project
        {
            get
            {
                return this.project;
            }
            set
            {
                // Assigning the project refreshes the UI from its filter right away. A null
                // project leaves the UI unchanged.
                this.project = value;
                this.UpdateUIFromProject();
            }
        }

        #region ILogWizardControl Members
        /// <summary>
        /// Checks if at least one state is selected and that the minimum number is set 
        /// </summary>
        /// <returns></returns>
        public bool CheckCorrectness()
        {
            // At least one state must be checked. The duration is checked only when the minimum
            // option is selected.
            if (!this.transactionAbortedCheckBox.Checked && !this.transactionCommitedCheckBox.Checked && !this.transactionRunningCheckBox.Checked && !this.transactionUnknownCheckBox.Checked)
            {
                MetroMessage.Warning(this, GuiStrings.TransactionFilterAtLeastOne, MessageBoxButtons.OK);
                return false;
            } 
            else if(this.durationUpDown.Value <= 0 && this.minimumDurationRadioButton.Checked)
            {
                MetroMessage.Warning(this, GuiStrings.TransactionFilterMinimumDuration, MessageBoxButtons.OK);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Updates transaction filter and options instance on
        /// the UI WITH the choices made
        /// </summary>
        public void UpdateProjectFromUI()
        {
            List<TransactionState> filterState = new List<TransactionState>();
            if (this.transactionAbortedCheckBox.Checked)
            {
                filterState.Add(TransactionState.Aborted);
            }
            if (this.transactionCommitedCheckBox.Checked)
            {
                filterState.Add(TransactionState.Committed);
            }
            if (this.transactionRunningCheckBox.Checked)
            {
                filterState.Add(TransactionState.Running);
            }
            if (this.transactionUnknownCheckBox.Checked)
            {
                filterState.Add(TransactionState.Unknown);
            }            
            // MinValue is written as the marker for "no minimum". SetTransactionState reads it
            // back the same way, so both places must use the same marker.
            TimeSpan filterDuration = TimeSpan.MinValue;
            if (this.minimumDurationRadioButton.Checked)
            {
                // The up-down holds whole seconds, so a value of 10 gives a TimeSpan of 10
                // seconds. CheckCorrectness rejects values of 0 or less before the wizard moves
                // on.
                filterDuration = new TimeSpan(0, 0, (int)this.durationUpDown.Value);
            }

            // The project and the options object are each optional. Whichever of them is set
            // receives the same states and duration.
            if (this.project != null)
            {
                // Separate arrays are given to the project filter and the options, so each holds
                // its own copy of the selection.
                this.project.LogFilter.StatesToPass = filterState.ToArray();
                this.project.LogFilter.MinDurationToPass = filterDuration;
                // The project is marked dirty on every call, including calls raised by
                // CheckedChanged while the UI is being filled.
                this.project.IsDirty = true;
            }
            if (this.transactionState != null)
            {
                transactionState.StatesToPass = filterState.ToArray();
                transactionState.MinDurationToPass = filterDuration;
            }
            
        }
        /// <summary>
        /// Updates UI according to the existing filter instance
        /// </summary>
        public void UpdateUIFromProject()
        {
            if (this.project != null)
            {
                this.SetTransactionState(project.LogFilter.StatesToPass, project.LogFilter.MinDurationToPass);
            }
        }
        #endregion
        /// <summary>
        /// Initaliser language control
        /// </summary>
        private void LanguageItemInitialiser()
        {
            this.transactionDurationPanel.Text = "Transaction duration";
            this.label3.Text = "sec";
            this.minimumDurationRadioButton.Text = GuiStrings.Minimum;
            this.noMinimumDurationRadioButton.Text = GuiStrings.NoMinimumTransactionDuration;
            this.transactionStatePanel.Text = GuiStrings.TransactionStatus;
            this.transactionUnknownCheckBox.Text = GuiStrings.FilterTransUnknown;
            this.transactionRunningCheckBox.Text = GuiStrings.FilterTransRunning;
            this.transactionAbortedCheckBox.Text = GuiStrings.Aborted;
            this.transactionCommitedCheckBox.Text = GuiStrings.Committed;
            this.lblTransactionState.Text = GuiStrings.TransactionStatus;
            this.lblTransactionDuration.Text = "Transaction duration";            
        }

        private void durationUpDown_Validating(object sender, CancelEventArgs e)
        {
            if (this.durationUpDown.Value - this.durationUpDown.Value != 0)
            {
                this.durationUpDown.Value = this.durationUpDown.Value;
            }
        }

        /// <summary>
        /// Both radio buttons are wired to this handler, so one switch between them raises it
        /// twice. The up-down is enabled only while a minimum is chosen.
        /// </summary>
        private void noMinimumDurationRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.durationUpDown.Enabled = this.minimumDurationRadioButton.Checked;
            this.UpdateProjectFromUI();
        }

        /// <summary>
        /// All four state check boxes share this handler, so any change is written back at once.
        /// </summary>
        private void transactionCommitedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateProjectFromUI();
        }
		/// <summary>
        /// Sets set of transaction state(s) and the minimum duration
        /// </summary>
        /// <param name="transactionState">Transaction states to pass</param>
        /// <param name="timeToCheck">Minimum duration to pass</param>
        private void SetTransactionState(TransactionState[] transactionState, TimeSpan timeToCheck)
        {            
            // TimeSpan.MinValue is the marker for "no minimum duration", matching what
            // UpdateProjectFromUI writes when the minimum option is off. Any other value selects
            // the minimum option.
            if (timeToCheck == TimeSpan.MinValue)
            {
                // Each Checked assignment here can raise CheckedChanged, which calls
                // UpdateProjectFromUI. While loading, the project filter and options are rewritten
                // from the partly updated UI, and the project is marked dirty.
                this.minimumDurationRadioButton.Checked = false;
                this.noMinimumDurationRadioButton.Checked = true;
            }
            else
            {
                // The cast drops fractional seconds, so 90.7 seconds shows as 90.
                this.durationUpDown.Value = (int)timeToCheck.TotalSeconds;
                this.minimumDurationRadioButton.Checked = true;
                this.noMinimumDurationRadioButton.Checked = false;
            }
            // A null or empty state array means no narrowing by state, so all four boxes are
            // checked. Otherwise only listed states are set to checked. Boxes for states not in
            // the array are cleared.
            if (transactionState != null && transactionState.Length > 0)
            {
                this.transactionAbortedCheckBox.Checked = false;
                this.transactionCommitedCheckBox.Checked = false;
                this.transactionRunningCheckBox.Checked = false;
                this.transactionUnknownCheckBox.Checked = false;
                foreach (TransactionState state in transactionState)
                {
                    switch (state)
                    {
                        case TransactionState.Running:
                            this.transactionRunningCheckBox.Checked = true;
                            break;
                        case TransactionState.Committed:
                            this.transactionCommitedCheckBox.Checked = true;
                            break;
                        case TransactionState.Aborted:
                            this.transactionAbortedCheckBox.Checked = true;
                            break;
                        case TransactionState.Unknown:
                            this.transactionUnknownCheckBox.Checked = true;
                            break;
                    }
                }
            }
            else
            {
                // if no state is set, check all values
                this.transactionAbortedCheckBox.Checked = true;
                this.transactionCommitedCheckBox.Checked = true;
                this.transactionRunningCheckBox.Checked = true;
                this.transactionUnknownCheckBox.Checked = true;
            }
        }
    }
}
