/*
 * The grid's filter panel: tabs of filter pages above four command buttons (open, save, clear,
 * apply), whose clicks are routed by the string in each button's Tag. ControlInitialize must run
 * before anything else, because every later step reads Model. It stores the model, listens to the
 * grid filter, hides unavailable tabs, binds each page and adds the buttons. Apply checks the
 * filter and raises OnShowProgress with this panel as the work. The grid's progress bar then calls
 * InitializeSteps, StartWork and, on cancel, CancelWork. StartWork raises OnFilterRefreshGrid once
 * the data manager has filtered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using SelsaRen.Common.Metro;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Data;
using SelsaRen.Log.Properties;

namespace SelsaRen.Log.Controls.Filter
{
	/// <summary>
	/// The grid's filter panel. Its pages edit the session's grid filter; Apply runs the filter over the audited
	/// operations in the grid's progress bar and then refreshes the grid; Clear restores the filter the audit started
	/// with and applies it.
	/// </summary>
	public partial class FilterMetro : BaseFilterControls, IProgressInfo
	{
 
		# region Constructors ........................................................
		public FilterMetro()
		{
			InitializeComponent();
			InitializeControlTitles();

			axUsers.AutoScroll = false;
		}
		# endregion

		# region Methods .............................................................
        private void InitializeControlTitles()
        {

            tabDateTime.Text = GuiStrings.DateAndTime;
            tabDataOperations.Text = GuiStrings.DataOperations;
            tabSchemaOperations.Text = GuiStrings.SchemaOperations;
            tabUsers.Text = GuiStrings.Users;
            tabTransaction.Text = GuiStrings.Transactions;
            tabOther.Text = GuiStrings.Other;
        }

		public override void ControlInitialize(FilterViewModel model)
		{

			base.ControlInitialize(model);
			// Only this handler does any work: it refreshes the panel when the whole filter
			// reports an "AllInstance" change.
			model.Project.GridFilter.PropertyChanged += new PropertyChangedEventHandler(FilterManager_PropertyChanged);
			// With these no-op handlers each sub-filter's PropertyChanged always has a subscriber,
			// and changes on a single page cause no refresh here.
			model.Project.GridFilter.DateTimeFilter.PropertyChanged += delegate { };
			model.Project.GridFilter.DataOperationsFilter.PropertyChanged += delegate { };
			model.Project.GridFilter.SchemaOperationsFilter.PropertyChanged += delegate { };
			model.Project.GridFilter.TransactionFilter.PropertyChanged += delegate { };
			model.Project.GridFilter.UsersFilter.PropertyChanged += delegate { };
			model.Project.GridFilter.OtherFilter.PropertyChanged += delegate { };
			// This must follow base.ControlInitialize, because it reads Model.GridFilter and Model
			// is null until then.
			InitializeVisibleTabs();

			axDateTime.ControlInitialize(model);
			axDataOperations.ControlInitialize(model);
			axSchemaOperations.ControlInitialize(model);
			axTransactions.ControlInitialize(model);
			axUsers.ControlInitialize(model);
			axOther.ControlInitialize(model);
            // The buttons are built after the pages are bound, so a click can only reach a panel
            // whose Model is set.
            InitializeFilterCommands();
        }

        private void InitializeFilterCommands()
        {
            AxMetroButton openFilter = FilterCommandButton(
                GuiStrings.OpenFilter, Icons.Open_2_Ribbon_16x16.Small(), "open");

            AxMetroButton saveFilter = FilterCommandButton(
                GuiStrings.SaveFilter, Icons.Save_2_Ribbon_16x16.Small(), "save");

            AxMetroButton clearFilter = FilterCommandButton(
                GuiStrings.ClearFilter, Icons.Filter_Ribbon_16x16.Small(), "clear");

            AxMetroButton applyFilter = FilterCommandButton(
                GuiStrings.ApplyFilter, Icons.Filter_Ribbon_16x16.Small(), "apply");

            // Open, Save and Clear go in columns 1 to 3 of row 0.
            tlpFilterCommands.Controls.Add(openFilter, 1, 0);

            tlpFilterCommands.Controls.Add(saveFilter, 2, 0);

            tlpFilterCommands.Controls.Add(clearFilter, 3, 0);

            // The three fill the panel's width: Apply takes a second row, under Open.
            tlpFilterCommands.RowCount++;
            tlpFilterCommands.RowStyles.Add(new RowStyle());
            tlpFilterCommands.Controls.Add(applyFilter, 1, 1);

            // The tabs fill the space that the buttons leave.
            filterTabs.BringToFront();
        }

        /// <summary>
        /// Every button gets the same click handler, and the tag string is what control_Click later
        /// compares to pick the action.
        /// </summary>
        private AxMetroButton FilterCommandButton(
            string text, Image image, string tag)
        {
            AxMetroButton commandButton = new AxMetroButton();
            commandButton.ShowImage = true;
            commandButton.TitleImage = image;
            commandButton.AutoSize = true;
            commandButton.Height = 25;
            commandButton.Dock = DockStyle.Fill;
            commandButton.Click += new EventHandler(control_Click);
            commandButton.UseDarkColorScheme = false;

            commandButton.Text = text;
            commandButton.Tag = tag;

            return commandButton;
        }


        /// <summary>
        /// An unknown tag or a sender that is not an AxMetroButton does nothing.
        /// </summary>
        private void control_Click(object sender, EventArgs e)
        {
            var button = (sender as AxMetroButton);

            if (button != null)
            {
                if (button.Tag.ToString() == "save")
                {
                    SaveFilter();
                }
                else  if (button.Tag.ToString() == "open")
                    {
                        OpenFilter();
                }
                else if ( button.Tag.ToString() == "clear")
                {
                    // Clear only acts on a Yes answer. It then applies straight away, so the grid
                    // shows the restored filter without a separate Apply.
                    if (MetroMessage.Question(this, GuiStrings.ClearFilterQuestion) == DialogResult.Yes)
                    {
                        this.Model.GridFilter.Clear();
                        Apply();
                    }
                }
                else if (button.Tag.ToString() == "apply")
                {
                    Apply();
                }
            }
        }

		/// <summary>
		/// Walks every nested control. A grid with a data source refetches its rows, and a bound
		/// control re-reads only its first binding, so any further bindings keep their old values.
		/// </summary>
		public virtual void ForceUpdateDataSource()
		{
            foreach (Control control in LogCommon.GetAllControls(this.Controls))
            {
                if (control != null)
                {
                    GridEX grid = control as GridEX;
                    if (grid != null)
                        if (grid.DataSource != null)
                            grid.Refetch();

                    if (control.DataBindings!= null && control.DataBindings.Count > 0)
                        control.DataBindings[0].ReadValue();
                }
            }
		}

		private void FilterManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Any other property name is ignored.
			if (e.PropertyName == "AllInstance")
			{
				ForceUpdateDataSource();
			}
		}

		private void OpenFilter()
		{

			using (OpenFileDialog of = new OpenFileDialog())
			{
				of.Filter = GuiStrings.SelsaRenObjectFilterExtension;
				of.InitialDirectory = ApplicationOptions.Instance.DefaultOutputDir;
                // The parent form's icon is hidden while the dialog is open and shown again after
                // it closes. Errors from loading are caught below, so they do not skip this step.
                ParentForm.ShowIcon = false;
				if (of.ShowDialog() == DialogResult.OK)
				{
                    try { 
					    // Whatever the filter's OpenFilter throws is shown as a message, and the
					    // panel stays open.
					    this.Model.GridFilter.OpenFilter(of.FileName);
                    }
                    catch (Exception ex)
                    {
                        MetroMessage.Exception(this, ex);
                    }
                }
                ParentForm.ShowIcon = true;
			}
		}

		private void SaveFilter()
		{
			using (SaveFileDialog sf = new SaveFileDialog())
			{
				sf.Filter = GuiStrings.SelsaRenObjectFilterExtension;
				// The dialog starts with a default file name, and the user can change it.
				sf.FileName = GuiStrings.ObjectFilter;
				sf.InitialDirectory = ApplicationOptions.Instance.DefaultOutputDir;
                ParentForm.ShowIcon = false;
                if (sf.ShowDialog() == DialogResult.OK)
				{
                    try
                    {
                        this.Model.GridFilter.SaveFilter(sf.FileName);
                    }
                    catch (Exception ex)
                    {
                        MetroMessage.Exception(this, ex);
                    }
                }
                ParentForm.ShowIcon = true;
			}
		}

        /// <summary>
        /// A tab whose filter is not available for this session is hidden. Its page is still given
        /// the model below.
        /// </summary>
        private void InitializeVisibleTabs()
        {
            tabDataOperations.TabVisible = this.Model.GridFilter.IsDataOperationsFilterAvailable;
            tabDateTime.TabVisible = this.Model.GridFilter.IsDateTimeFilterAvailable;
            tabOther.TabVisible = this.Model.GridFilter.IsOtherFilterAvailable;
            tabSchemaOperations.TabVisible = this.Model.GridFilter.IsSchemaOperationsFilterAvailable;
            tabTransaction.TabVisible = this.Model.GridFilter.IsTransactionFilterAvailable;
            tabUsers.TabVisible = this.Model.GridFilter.IsUsersFilterAvailable;
        }
		# endregion

		#region The grid's filtering ..................................................
		/// <summary>The grid's progress bar, which runs the filtering.</summary>
		public IProgressUpdate ProgressUpdate { get; set; }

		/// <summary>Asks the grid to run this panel's filtering in its progress bar.</summary>
		public event Action<IProgressInfo> OnShowProgress;

		/// <summary>Raised when the filtered operations are ready to be shown.</summary>
		public event Action OnFilterRefreshGrid;

		/// <summary>
		/// A single step, which matches the StartStep(1) call in StartWork.
		/// </summary>
		public List<string> InitializeSteps()
		{
			return new List<string> { GuiStrings.FilteringOperations };
		}

		public bool StartWork()
		{
			ProgressUpdate?.StartStep(1);
			// When ApplyFilter returns true, the work ends with false: the applied filter is not
			// saved and the grid is not told to refresh. Otherwise the applied filter is recorded
			// first and then the refresh is raised.
			if (Model.DataManager.ApplyFilter(Model.GridFilter))
				return false;
			Model.GridFilter.SaveAppliedFilter();
			OnFilterRefreshGrid?.Invoke();
			return true;
		}

		public void CancelWork()
		{
			// This only sets the data manager's CancelFiltering flag; it neither waits for the
			// filtering to stop nor resets the flag.
			Model.DataManager.CancelFiltering = true;
		}

		/// <summary>Checks the grid filter and runs it.</summary>
		private void Apply()
		{
			// Validate returns an error text, and a null or empty text means the filter is valid.
			// On an error the warning is shown and no filtering starts.
			var error = Model.GridFilter.Validate();
			if (!string.IsNullOrEmpty(error))
			{
				MetroMessage.Warning(this, error);
				return;
			}
			// With no subscriber to OnShowProgress, nothing runs after validation.
			OnShowProgress?.Invoke(this);
		}
		#endregion
	}
}
