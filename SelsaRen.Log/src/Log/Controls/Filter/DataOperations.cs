/*
 * Shows a checkable grid of data operations plus links that open table pickers for user and system
 * tables. ControlInitialize binds the grid to model.DataOperations, binds the dropped-tables check
 * box and both link texts, and listens for GridFilter property changes. Check state is copied both
 * ways: FilterCheckedChanged pushes each operation's Use into its row's check box, and the
 * RowCheckStateChanged handler pushes every row's check box back into Use. Table selections are
 * written to the data-operations filter only when the picker dialog returns true.
 */
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.Metro;
using SelsaRen.Log.Classes.Data;

using Janus.Windows.GridEX;

using SelsaRen.Log.Forms;
using SelsaRen.Log.Properties;

namespace SelsaRen.Log.Controls.Filter
{
    /// <summary>
    /// Class that represents Data tab on filters form.
    /// </summary>
    public partial class DataOperations : BaseFilterControls
    {
        /// <summary>
        /// Constructor of <see cref="DataOperations"/>.
        /// </summary>
        public DataOperations()
        {
            // InitializeComponent must run first so the controls exist before theming and
            // localization touch them.
            InitializeComponent();
            MetroBase.SetTheme(this);
            DictionaryLocalization();
        }

        /// <summary>
        /// Applies localization text.
        /// </summary>
        private void DictionaryLocalization()
        {
            // Replaces the designer texts with localized strings; the link texts set here are
            // later bound to the formatted model properties in ControlInitialize.
            lblOperations.Text = GuiStrings.Operations;
            lblTables.Text = GuiStrings.Tables;
            userTablesLabel.Text = GuiStrings.UserTables;
            systemTablesLabel.Text = GuiStrings.SystemTables;
            userTablesLink.Text = GuiStrings.All;
            systemTablesLink.Text = GuiStrings.None;
            showOperationsCheckBox.Text = GuiStrings.ShowOperationsOnDroppedTables;
        }

        /// <summary>
        /// Initializes a model. Typically, binding of the controls.
        /// </summary>
        public override void ControlInitialize(FilterViewModel model)
        {
            base.ControlInitialize(model);

            // A null data member makes model.DataOperations itself the grid's root table.
            gexFilterGrid.SetDataBinding(model.DataOperations, null);
            gexFilterGrid.AutoSizeColumns();
            gexFilterGrid.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;

            // Checked is bound to GuiShowDroppedTables, but Enabled is assigned once here, so
            // later changes to ShowDroppedTables.Enabled are not reflected.
            SelsaRen.Common.Util.Helper.AddBinding(showOperationsCheckBox, p => p.Checked,
                Model.Project.GridFilter.DataOperationsFilter, p => p.GuiShowDroppedTables);
            showOperationsCheckBox.Enabled = Model.Project.GridFilter.DataOperationsFilter.ShowDroppedTables.Enabled;

            Model.GridFilter.PropertyChanged += GridFilterPropertyChanged;

            SelsaRen.Common.Util.Helper.AddBinding(userTablesLink, p => p.Text, Model, p => p.UserTablesFormatted);
            // Like the check box, each link's Enabled is read once rather than bound.
            userTablesLink.Enabled = Model.Project.GridFilter.DataOperationsFilter.UserTablesEnabled;
            SelsaRen.Common.Util.Helper.AddBinding(systemTablesLink, p => p.Text, Model, p => p.SystemTablesFormatted);
            systemTablesLink.Enabled = Model.Project.GridFilter.DataOperationsFilter.SystemTablesEnabled;

            // Runs after SetDataBinding because rows must exist before their check boxes can be
            // set from Use.
            FilterCheckedChanged();
            // With no operations, the whole Operations section (label and grid) is hidden; only
            // the Tables section remains.
            if (model.DataOperations.Count() == 0)
            {
                tableLayoutPanel2.Visible = false;
            }
        }

        private void GridFilterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the "AllInstance" property triggers a re-sync of the check boxes; all other
            // property changes are ignored.
            if (e.PropertyName == "AllInstance")
            {
                FilterCheckedChanged();
            }
        }

        private void gexFilterGrid_CellValueChanged(object sender, ColumnActionEventArgs e)
        {
            // Pushes the edited cell value into the bound operation right away instead of waiting
            // for the row to be left.
            gexFilterGrid.UpdateData();
        }

        private void gexFilterGrid_FormattingRow(object sender, RowLoadEventArgs e)
        {
            // Only record rows are expanded and get the operation's image in the Name cell; group
            // rows are left alone.
            if (e.Row.RowType == RowType.Record)
            {
                e.Row.Expanded = true;
                FilterViewModel.DataOperation dataOperation = e.Row.DataRow as FilterViewModel.DataOperation;
                e.Row.Cells["Name"].Image = dataOperation.Image;
            }
        }

        private void FilterCheckedChanged()
        {
            foreach (GridEXRow row in gexFilterGrid.GetRows())
            {
                FilterViewModel.DataOperation newItem = row.DataRow as FilterViewModel.DataOperation;
                // Rows whose DataRow is not a DataOperation, such as group rows, are skipped.
                if (newItem == null)
                {
                    continue;
                }
                row.IsChecked = newItem.Use;
            }
        }

        private void gexFilterGrid_RowCheckStateChanged(object sender, RowCheckStateChangeEventArgs e)
        {
            // Rewrites Use on every operation from its row, not only the row that changed, so the
            // model always mirrors the whole grid.
            foreach (GridEXRow row in gexFilterGrid.GetRows())
            {
                FilterViewModel.DataOperation newItem = row.DataRow as FilterViewModel.DataOperation;
                if (newItem == null)
                {
                    continue;
                }
                newItem.Use = row.IsChecked;
            }
        }

        private void systemTablesLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ChooseTableForm chooseTableForm = new ChooseTableForm();
            chooseTableForm.Text = GuiStrings.SystemTablesFilter;
            // The dialog receives all system table names, the log filter's ids to pass, and a
            // read-only view of the current selection; the filter list is replaced by a new list
            // only on a true result, so cancelling leaves it untouched.
            if (chooseTableForm.ShowDialog(Model.Project.Database.SystemTableNames, Model.Project.LogFilter.SystemTableIdsToPass, Model.Project.GridFilter.DataOperationsFilter.SystemTables.AsReadOnly()))
            {
                Model.Project.GridFilter.DataOperationsFilter.SystemTables = chooseTableForm.SelectedTables.ToList<TableNameWrapper>();
            }
        }

        private void userTablesLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ChooseTableForm chooseTableForm = new ChooseTableForm();
            chooseTableForm.Text = GuiStrings.UserTablesFilter;
            // Same flow as the system-tables link, using the user-table names, ids and filter
            // list.
            if (chooseTableForm.ShowDialog(Model.Project.Database.UserTableNames, Model.Project.LogFilter.UserTableIdsToPass, Model.Project.GridFilter.DataOperationsFilter.UserTables.AsReadOnly()))
            {
                Model.Project.GridFilter.DataOperationsFilter.UserTables = chooseTableForm.SelectedTables.ToList<TableNameWrapper>();
            }
        }
    }
}
