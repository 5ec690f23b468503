/*
 * Shows and edits the transaction part of the project's grid filter: which transaction states to
 * include and an optional minimum duration in seconds. The constructor lays out the controls,
 * applies the theme and swaps in localized texts, while ControlInitialize wires each control to
 * the shared transaction filter settings. Two radio buttons represent one boolean setting and are
 * kept in step by their CheckedChanged handlers. When the grid filter is cleared, the buttons are
 * re-read from the settings.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using SelsaRen.Common.Util;
using SelsaRen.Log.Classes.Data;
using Janus.Windows.EditControls;

namespace SelsaRen.Log.Controls.Filter
{
	public partial class Transactions : BaseFilterControls
	{
		public Transactions()
		{
			// Must run before SetStrings, because the controls whose Text is set there are created
			// here.
			InitializeComponent();

			SelsaRen.Common.Metro.MetroBase.SetTheme(this);
			SetStrings();
		}

		private void SetStrings()
		{
			label1.Text = Properties.GuiStrings.Sec;
			minimumDurationRadioButton.Text = Properties.GuiStrings.Minimum;
      noMinimumDurationRadioButton.Text = Properties.GuiStrings.NoMinimumTransactionDuration;
			transactionUnknownCheckBox.Text = Properties.GuiStrings.FilterTransUnknown;
			transactionRunningCheckBox.Text = Properties.GuiStrings.FilterTransRunning;
			transactionAbortedCheckBox.Text = Properties.GuiStrings.Aborted;
			transactionCommitedCheckBox.Text = Properties.GuiStrings.Committed;
      lblTransactionState.Text = Properties.GuiStrings.TransactionStatus;
      lblTransactionDuration.Text = Properties.GuiStrings.TransactionDuration;
    }

		/// <summary>
		/// Initiliaze controls on the user control
		/// </summary>
		/// <param name="model">Object to initialize user control value items</param>
		public override void ControlInitialize(FilterViewModel model)
		{
			base.ControlInitialize(model);

			var transactionOptions = Model.Project.GridFilter.TransactionFilter;
			transactionCommitedCheckBox.AddBinding(p => p.Checked, transactionOptions, p => p.GuiCommited);
      transactionCommitedCheckBox.Enabled = Model.Project.GridFilter.TransactionFilter.Commited.Enabled;

      transactionAbortedCheckBox.AddBinding(p => p.Checked, transactionOptions, p => p.GuiAborted);
      transactionAbortedCheckBox.Enabled = transactionOptions.Aborted.Enabled;

      transactionRunningCheckBox.AddBinding(p => p.Checked, transactionOptions, p => p.GuiRunning);
      transactionRunningCheckBox.Enabled = transactionOptions.Running.Enabled;

      transactionUnknownCheckBox.AddBinding(p => p.Checked, transactionOptions, p => p.GuiUnknown);
      transactionUnknownCheckBox.Enabled = transactionOptions.Unknown.Enabled;

      panelTransactionState.Visible = Model.Project.GridFilter.IsTransactionStateFilterAvailable;

      // This button is not bound; it is set once as the inverse of the bound setting and then kept
      // consistent by the handlers below.
      noMinimumDurationRadioButton.Checked = !transactionOptions.GuiUseMinimumTransactionDuration;
      noMinimumDurationRadioButton.Enabled = transactionOptions.UseMinimumTransactionDuration.Enabled;
      minimumDurationRadioButton.AddBinding(p => p.Checked, transactionOptions, p => p.GuiUseMinimumTransactionDuration);
      minimumDurationRadioButton.Enabled = transactionOptions.UseMinimumTransactionDuration.Enabled;
      minimumDurationUpDown.AddBinding(p => p.Value, transactionOptions, p => p.GuiMinimumTransactionDuration);
      // Ties the seconds box to the "Minimum" button, so the value can be edited only while that
      // option is chosen.
      minimumDurationUpDown.AddBinding(p => p.Enabled, minimumDurationRadioButton, p => p.Checked);
      minimumDurationUpDown.Minimum = transactionOptions.MinimumTransactionDurationMinValue;

			panelDuration.Visible =  Model.Project.GridFilter.IsTransactionDurationFilterAvailable;

      // Either handler writes the same setting: switching options fires both buttons, and the two
      // computed values agree.
      noMinimumDurationRadioButton.CheckedChanged += (sender, e) =>
        { 
          transactionOptions.GuiUseMinimumTransactionDuration = !noMinimumDurationRadioButton.Checked; 
        };
      minimumDurationRadioButton.CheckedChanged += (sender, e) =>
      {
        transactionOptions.GuiUseMinimumTransactionDuration = minimumDurationRadioButton.Checked;
      };

			Model.Project.GridFilter.FilterCleared += (Model_Project_GridFilter_FilterCleared);
		}

    void Model_Project_GridFilter_FilterCleared(object sender, EventArgs e)
    {
      // The setting is read first and the other button set to its inverse, so both buttons match
      // the settings after a clear.
      minimumDurationRadioButton.Checked = Model.Project.GridFilter.TransactionFilter.GuiUseMinimumTransactionDuration;
      noMinimumDurationRadioButton.Checked = !minimumDurationRadioButton.Checked;
    }
	}
}
