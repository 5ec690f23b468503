using System.ComponentModel;
using System.Windows.Forms;

using SelsaRen.Log.Classes.Data;
using SelsaRen.Common.UI;
using SelsaRen.Log.Properties;
using Janus.Windows.GridEX;

namespace SelsaRen.Log.Controls.Filter
{
    public partial class Users : BaseFilterControls
    {
        /// <summary>
        /// Key of the grid column that holds the user name. Both the caption and the per-row icon
        /// look this column up by the same key, so it has to match the layout's column key.
        /// </summary>
        private const string SELECTED_OBJECTS_FLAG = "Name";

        public Users()
        {
            InitializeComponent();

            // Mono's table layout leaves controls that span both columns out of its automatic size: the
            // table keeps at least its designed size.
            tableLayoutPanel1.MinimumSize = tableLayoutPanel1.Size;

            Common.Metro.MetroBase.SetTheme(this);

            // Set captions
            LocalizeCaptions();
        }

        public override void ControlInitialize(FilterViewModel model)
        {
            base.ControlInitialize(model);

            // Subscribe for model property change event
            Model.GridFilter.PropertyChanged += ModelOnPropertyChanged;

            // Load all users defined in the database selected region
            gexFilter.DataSource = Model.Users;

            // Reselect objects if changed selected region
            ReselectUsers();

            Common.Util.Helper.AddBinding(showUnknownUsersCheckBox, chk => chk.Checked,
                model.Project.GridFilter.UsersFilter, opt => opt.GuiShowOperationFromDroppedUsers);

            // Whether the checkbox is enabled is read once here, so it does not follow later
            // changes to that option.
            showUnknownUsersCheckBox.Enabled = model.Project.GridFilter.UsersFilter.ShowOperationFromDroppedUsers.Enabled;

            // Show warning if there not selected objects
            ShowWarning();
        }

        private void LocalizeCaptions()
        {
            // Chekbox checkState
            showUnknownUsersCheckBox.Text = GuiStrings.ShowOperationMadeByDroppedUsers;

            // Columns - user
            gexFilter.RootTable.Columns[SELECTED_OBJECTS_FLAG].Caption = GuiStrings.User;
        }

        /// <summary>
        /// Inserting image next to user
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">argument</param>
        private void gexFilter_FormattingRow(object sender, RowLoadEventArgs e)
        {
            if (e.Row.RowType == RowType.Record)
            {
                string user = (e.Row.DataRow as FilterViewModel.User).Name;
                // Names starting with "##" get the certificate icon and all other names get the
                // user icon. The cast assumes every record row is bound to a FilterViewModel.User.
                if (user.StartsWith("##"))
                {
                    e.Row.Cells[SELECTED_OBJECTS_FLAG].Image = Icons.Certificate.Small();
                }
                else
                {
                    e.Row.Cells[SELECTED_OBJECTS_FLAG].Image = Icons.User.Small();
                }
            }
        }

        /// <summary>
        /// Executes on grid check state change
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">arguments</param>
        private void gexFilter_RowCheckStateChanged(object sender, RowCheckStateChangeEventArgs e)
        {
            // Check for root checkbox check state changes
            if (e.ChangeType == CheckStateChangeType.ColumnHeaderChange)
            {
                // The header checkbox can also report an indeterminate state. That state is
                // ignored here so a partial selection is left as it is.
                if (e.CheckState == RowCheckState.Checked)
                {
                    ChangeState(true);
                }
                else if (e.CheckState == RowCheckState.Unchecked)
                {
                    ChangeState(false);
                }
            }
            else if (e.ChangeType == CheckStateChangeType.RowChange)
            {
                // Rows not bound to a user are skipped, so only real users are written to the
                // filter.
                if ((e.Row.DataRow as FilterViewModel.User) != null)
                {
                    if (e.CheckState == RowCheckState.Checked)
                    {
                        Model.Project.GridFilter.UsersFilter[(e.Row.DataRow as FilterViewModel.User).Name] = true;
                    }
                    else if (e.CheckState == RowCheckState.Unchecked)
                    {
                        Model.Project.GridFilter.UsersFilter[(e.Row.DataRow as FilterViewModel.User).Name] = false;
                    }
                }
            }
        }

        /// <summary>
        /// Getting all object defined in database and Select them
        /// </summary>
        /// <param name="b">Checked - true, UnChecked - false</param>
        private void ChangeState(bool b)
        {
            // Updates both the visible check mark and the stored filter so the two stay in step
            // for every user row.
            foreach (GridEXRow row in gexFilter.GetRows())
            {
                FilterViewModel.User user = row.DataRow as FilterViewModel.User;
                if (user != null)
                {
                    row.IsChecked = b;
                    Model.Project.GridFilter.UsersFilter[user.Name] = b;
                }
            }
        }

        /// <summary>
        /// Renew list of users on all user changed
        /// </summary>
        private void ReselectUsers()
        {
            foreach (GridEXRow row in gexFilter.GetRows())
            {
                FilterViewModel.User user = row.DataRow as FilterViewModel.User;
                if (user != null)
                {
                    // Each row's check mark is taken from the filter entry for that user's name.
                    row.IsChecked = Model.Project.GridFilter.UsersFilter[user.Name];
                }
            }
        }

        private void ShowWarning()
        {
            // The warning shows only when no users are selected and operations from dropped users
            // are not being included. That happens when the option is disabled or left unchecked,
            // because in either case the filter has nothing to match.
            bool show = (Model.Project.GridFilter.UsersFilter.Users.Count == 0) &&
                        (!Model.Project.GridFilter.UsersFilter.ShowOperationFromDroppedUsers.Enabled || !Model.Project.GridFilter.UsersFilter.ShowOperationFromDroppedUsers.Value);
            pbWarning.Visible = show;
            lblWarning.Text = show ? GuiStrings.NoUsersSelected : " ";
        }

        /// <summary>
        /// Execute when FilterViewModel property is changed
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event argument</param>
        private void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AllInstance")
            {
                // Load all users defined in the database selected region
                gexFilter.DataSource = null;
                gexFilter.DataSource = Model.Users;

                // Reselect objects if changed selected region
                ReselectUsers();
            }

            // Runs on every filter property change, not only on region changes, so the warning
            // follows selections made elsewhere.
            ShowWarning();
        }

        /// <summary>
        /// Execute when changed CheckState
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments</param>
        private void showUnknownUsersCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
        }

    }
}
