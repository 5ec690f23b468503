using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Data;
using SelsaRen.Log.Properties;

namespace SelsaRen.Log.Controls.Filter
{
    /// <summary>
    /// The grid's filter panel. Its pages edit the session's grid filter (date and time, data operations, schema
    /// operations, users, transactions, SPIDs and descriptions); Apply runs the filter over the audited operations in
    /// the grid's progress bar and then refreshes the grid; Clear restores the filter the audit started with.
    /// </summary>
    public class FilterMetro : BaseFilterControls, IProgressInfo
    {
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill, Name = "tabs" };
        private readonly CheckBox chkFrom = new CheckBox { Text = "From", AutoSize = true, Location = new Point(8, 12), Name = "chkFrom" };
        private readonly DateTimePicker dtFrom = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss", Location = new Point(70, 10), Width = 170, Name = "dtFrom" };
        private readonly CheckBox chkTo = new CheckBox { Text = "To", AutoSize = true, Location = new Point(8, 42), Name = "chkTo" };
        private readonly DateTimePicker dtTo = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss", Location = new Point(70, 40), Width = 170, Name = "dtTo" };
        private readonly CheckBox chkInsert = new CheckBox { Text = GuiStrings.InsertRow, AutoSize = true, Location = new Point(8, 12), Name = "chkInsert" };
        private readonly CheckBox chkUpdate = new CheckBox { Text = GuiStrings.UpdateRow, AutoSize = true, Location = new Point(8, 36), Name = "chkUpdate" };
        private readonly CheckBox chkDelete = new CheckBox { Text = GuiStrings.DeleteRow, AutoSize = true, Location = new Point(8, 60), Name = "chkDelete" };
        private readonly CheckBox chkDroppedTables = new CheckBox { Text = GuiStrings.ShowOperationsOnDroppedTables, AutoSize = true, Location = new Point(8, 90), Name = "chkDroppedTables" };
        private readonly SchemaOp usrSchemaOp = new SchemaOp { Dock = DockStyle.Fill, Name = "usrSchemaOp" };
        private readonly CheckedListBox lstUsers = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, Name = "lstUsers" };
        private readonly CheckBox chkCommitted = new CheckBox { Text = GuiStrings.Committed, AutoSize = true, Location = new Point(8, 12), Name = "chkCommitted" };
        private readonly CheckBox chkAborted = new CheckBox { Text = GuiStrings.Aborted, AutoSize = true, Location = new Point(8, 36), Name = "chkAborted" };
        private readonly CheckBox chkRunning = new CheckBox { Text = GuiStrings.FilterTransRunning, AutoSize = true, Location = new Point(8, 60), Name = "chkRunning" };
        private readonly CheckBox chkUnknown = new CheckBox { Text = GuiStrings.FilterTransUnknown, AutoSize = true, Location = new Point(8, 84), Name = "chkUnknown" };
        private readonly CheckBox chkMinDuration = new CheckBox { Text = GuiStrings.Minimum, AutoSize = true, Location = new Point(8, 114), Name = "chkMinDuration" };
        private readonly NumericUpDown udMinDuration = new NumericUpDown { Maximum = 1000000, Location = new Point(100, 112), Width = 80, Name = "udMinDuration" };
        private readonly TextBox txtSpids = new TextBox { Location = new Point(8, 28), Width = 260, Name = "txtSpids" };
        private readonly TextBox txtDescriptions = new TextBox { Location = new Point(8, 78), Width = 260, Height = 80, Multiline = true, ScrollBars = ScrollBars.Vertical, Name = "txtDescriptions" };
        private readonly Button btnApply = new Button { Text = "Apply", AutoSize = true, Name = "btnApply" };
        private readonly Button btnClear = new Button { Text = GuiStrings.Clear, AutoSize = true, Name = "btnClear" };
        private readonly Button btnOpen = new Button { Text = GuiStrings.Open, AutoSize = true, Name = "btnOpen" };
        private readonly Button btnSave = new Button { Text = GuiStrings.Save, AutoSize = true, Name = "btnSave" };
        private bool m_updating;

        public FilterMetro()
        {
            tabs.TabPages.Add(Page("Date and time", chkFrom, dtFrom, chkTo, dtTo));
            tabs.TabPages.Add(Page("Data operations", chkInsert, chkUpdate, chkDelete, chkDroppedTables));
            tabs.TabPages.Add(Page("Schema operations", usrSchemaOp));
            tabs.TabPages.Add(Page("Users", lstUsers));
            tabs.TabPages.Add(Page(GuiStrings.TransactionStatus, chkCommitted, chkAborted, chkRunning, chkUnknown, chkMinDuration, udMinDuration,
                new Label { Text = "sec", AutoSize = true, Location = new Point(185, 116) }));
            tabs.TabPages.Add(Page("Other", new Label { Text = GuiStrings.ServerProcessID + " (comma separated)", AutoSize = true, Location = new Point(8, 8) }, txtSpids,
                new Label { Text = GuiStrings.Description + " (one per line)", AutoSize = true, Location = new Point(8, 58) }, txtDescriptions));
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, WrapContents = false, Name = "pnlButtons" };
            buttons.Controls.AddRange(new Control[] { btnApply, btnClear, btnOpen, btnSave });
            // The pages keep their height in a short panel; the panel scrolls (AutoScroll) instead of squeezing them.
            var content = new Panel { Dock = DockStyle.Top, Height = 260, Name = "pnlContent" };
            content.Controls.Add(tabs);
            content.Controls.Add(buttons);
            Controls.Add(content);
            Name = "FilterMetro";

            btnApply.Click += (s, e) => Apply();
            btnClear.Click += (s, e) =>
            {
                if (MetroMessage.Question(this, GuiStrings.ClearFilterQuestion, MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return;
                Model.GridFilter.Clear();
                UpdateUIFromFilter();
                Apply();
            };
            btnOpen.Click += (s, e) => OpenFilter();
            btnSave.Click += (s, e) => SaveFilter();
        }

        /// <summary>The grid's progress bar, which runs the filtering.</summary>
        public IProgressUpdate ProgressUpdate { get; set; }

        /// <summary>Asks the grid to run this panel's filtering in its progress bar.</summary>
        public event Action<IProgressInfo> OnShowProgress;

        /// <summary>Raised when the filtered operations are ready to be shown.</summary>
        public event Action OnFilterRefreshGrid;

        public override void ControlInitialize(FilterViewModel model)
        {
            base.ControlInitialize(model);
            usrSchemaOp.ControlInitialize(model);
            model.GridFilter.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "AllInstance" && !m_updating)
                    UpdateUIFromFilter();
            };
            UpdateUIFromFilter();
        }

        #region IProgressInfo (the filtering run)
        public List<string> InitializeSteps()
        {
            return new List<string> { "Filtering operations" };
        }

        public bool StartWork()
        {
            ProgressUpdate?.StartStep(1);
            bool canceled = Model.DataManager.ApplyFilter(Model.GridFilter);
            if (canceled)
                return false;
            Model.GridFilter.SaveAppliedFilter();
            OnFilterRefreshGrid?.Invoke();
            return true;
        }

        public void CancelWork()
        {
            Model.DataManager.CancelFiltering = true;
        }
        #endregion

        /// <summary>Writes the pages into the grid filter, checks it and runs it.</summary>
        private void Apply()
        {
            UpdateFilterFromUI();
            var error = Model.GridFilter.Validate();
            if (!string.IsNullOrEmpty(error))
            {
                MetroMessage.Warning(this, error, MessageBoxButtons.OK);
                return;
            }
            OnShowProgress?.Invoke(this);
        }

        private void UpdateFilterFromUI()
        {
            var filter = Model.GridFilter;
            m_updating = true;
            try
            {
                filter.DateTimeFilter.UseFrom = chkFrom.Checked;
                filter.DateTimeFilter.FromDateTime = dtFrom.Value;
                filter.DateTimeFilter.UseTo = chkTo.Checked;
                filter.DateTimeFilter.ToDateTime = dtTo.Value;

                if (Model.Insert != null) Model.Insert.Use = chkInsert.Checked;
                if (Model.Update != null) Model.Update.Use = chkUpdate.Checked;
                if (Model.Delete != null) Model.Delete.Use = chkDelete.Checked;
                filter.DataOperationsFilter.ShowDroppedTables.Value = chkDroppedTables.Checked;

                for (int i = 0; i < lstUsers.Items.Count; i++)
                    filter.UsersFilter[(string)lstUsers.Items[i]] = lstUsers.GetItemChecked(i);

                filter.TransactionFilter.GuiCommited = chkCommitted.Checked;
                filter.TransactionFilter.GuiAborted = chkAborted.Checked;
                filter.TransactionFilter.GuiRunning = chkRunning.Checked;
                filter.TransactionFilter.GuiUnknown = chkUnknown.Checked;
                filter.TransactionFilter.GuiUseMinimumTransactionDuration = chkMinDuration.Checked;
                filter.TransactionFilter.MinimumTransactionDuration = (int)udMinDuration.Value;

                filter.OtherFilter.Spid.Clear();
                foreach (var part in txtSpids.Text.Split(new[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    short spid;
                    // Entries that are no SPID (0 to 32767) are left out.
                    if (short.TryParse(part, out spid) && spid >= 0 && !filter.OtherFilter.Spid.Contains(spid))
                        filter.OtherFilter.Spid.Add(spid);
                }
                filter.OtherFilter.Descriptions.Clear();
                foreach (var line in txtDescriptions.Lines.Select(l => l.Trim()).Where(l => l.Length > 0).Distinct())
                    filter.OtherFilter.Descriptions.Add(line);
                filter.OtherFilter.OnPropertyChanged("Spid");
            }
            finally
            {
                m_updating = false;
            }
        }

        private void UpdateUIFromFilter()
        {
            var filter = Model.GridFilter;
            chkFrom.Checked = filter.DateTimeFilter.UseFrom;
            SetDate(dtFrom, filter.DateTimeFilter.FromDateTime);
            chkTo.Checked = filter.DateTimeFilter.UseTo;
            SetDate(dtTo, filter.DateTimeFilter.ToDateTime);

            SetOperation(chkInsert, Model.Insert);
            SetOperation(chkUpdate, Model.Update);
            SetOperation(chkDelete, Model.Delete);
            chkDroppedTables.Checked = filter.DataOperationsFilter.ShowDroppedTables.Value;
            chkDroppedTables.Enabled = filter.DataOperationsFilter.ShowDroppedTables.Enabled;

            lstUsers.Items.Clear();
            foreach (var user in Model.Users)
                lstUsers.Items.Add(user.Name, user.Use);

            SetState(chkCommitted, filter.TransactionFilter.Commited);
            SetState(chkAborted, filter.TransactionFilter.Aborted);
            SetState(chkRunning, filter.TransactionFilter.Running);
            SetState(chkUnknown, filter.TransactionFilter.Unknown);
            SetState(chkMinDuration, filter.TransactionFilter.UseMinimumTransactionDuration);
            udMinDuration.Minimum = filter.TransactionFilter.MinimumTransactionDurationMinValue;
            udMinDuration.Value = Math.Max(udMinDuration.Minimum, filter.TransactionFilter.MinimumTransactionDuration);

            txtSpids.Text = string.Join(", ", filter.OtherFilter.Spid);
            txtDescriptions.Lines = filter.OtherFilter.Descriptions.ToArray();
        }

        private static void SetOperation(CheckBox box, FilterViewModel.DataOperation operation)
        {
            // An operation the audit did not read has no row and cannot be chosen.
            box.Enabled = operation != null;
            box.Checked = operation != null && operation.Use;
        }

        private static void SetState(CheckBox box, FilterOption<bool> option)
        {
            box.Checked = option.Value;
            box.Enabled = option.Enabled;
        }

        private static void SetDate(DateTimePicker picker, DateTime value)
        {
            if (value >= picker.MinDate && value <= picker.MaxDate)
                picker.Value = value;
        }

        private void OpenFilter()
        {
            var fileName = DialogHelper.ShowOpenFileDialog(this, GuiStrings.Open, "Filter files (*.xml)|*.xml|All files (*.*)|*.*", string.Empty,
                ApplicationOptions.Instance.DefaultOutputDir);
            if (string.IsNullOrEmpty(fileName))
                return;
            try
            {
                Model.GridFilter.OpenFilter(fileName);
                UpdateUIFromFilter();
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(this, ex);
            }
        }

        private void SaveFilter()
        {
            UpdateFilterFromUI();
            var fileName = DialogHelper.ShowSaveFileDialog(this, GuiStrings.Save, "Filter files (*.xml)|*.xml|All files (*.*)|*.*", GuiStrings.ObjectFilter + ".xml",
                ApplicationOptions.Instance.DefaultOutputDir);
            if (string.IsNullOrEmpty(fileName))
                return;
            try
            {
                Model.GridFilter.SaveFilter(fileName);
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(this, ex);
            }
        }

        private static TabPage Page(string text, params Control[] controls)
        {
            var page = new TabPage(text) { AutoScroll = true };
            page.Controls.AddRange(controls);
            return page;
        }
    }
}
