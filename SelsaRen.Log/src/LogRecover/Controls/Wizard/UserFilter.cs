/*
 * Wizard page that lets the user choose which database users' operations pass the log filter.
 * Setting Project fills the grid from Project.Database.UserNames and restores the selection from
 * Project.LogFilter. UpdateProjectFromUI writes the selection and the dropped-users checkbox back.
 * Rows are grouped by UserRow.Type into users and certificates. The m_users list is the grid's
 * data source and is refilled in place.
 */
using System;
using System.Collections.Generic;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using SelsaRen.Recover.Classes;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Properties;

namespace SelsaRen.LogRecover.Controls.Wizard
{
	/// <summary>
	/// UserFilter
	/// </summary>
	public partial class UserFilter : DevExpress.XtraEditors.XtraUserControl, ILogWizardControl
	{
        private SelsaRen.Log.Classes.LogProject m_logProject;
        /// <summary>
        /// Stays the same instance for the control's life, because it is bound once as the grid's
        /// data source; refreshes clear and refill it.
        /// </summary>
        private List<UserRow> m_users = new List<UserRow>();

        /// <summary>
        /// Constructor
        /// </summary>
		public UserFilter()
		{
            InitializeComponent();
            SetIcons();
            ApplyUILanguage();

            SelectionGrid.SetupSelectionGrid(gridUsers);
            gridUsers.DataSource = m_users;
            // Grouping by the Type column splits the rows into "Users" and "Certificates" groups.
            colType.GroupIndex = 0;
		}

        /// <summary>
        /// Validates controls
        /// </summary>
        /// <returns>bool</returns>
        public bool CheckCorrectness()
        {
            // At least one selected user or the dropped-users option is required; otherwise
            // nothing would pass the filter.
            if (gridViewUsers.SelectedRowsCount == 0 && !showUnknownUsersCheckBox.Checked)
            {
                MetroMessage.Warning(Parent, GuiStrings.UserFilterValidationmMessage, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets or sets log project
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public SelsaRen.Log.Classes.LogProject Project
        {
            get => m_logProject;
            set
            {
                m_logProject = value;
                // Assigning null keeps the grid's current rows unchanged.
                if (m_logProject != null)
                {
                    UpdateUIFromProject();
                }
            }
        }

        /// <summary>
        /// Updates project according to ui controls
        /// </summary>
        public void UpdateProjectFromUI()
        {
            Project.LogFilter.PassUnknownUsers = showUnknownUsersCheckBox.Checked;
            // When every row is selected, null is stored to mean no name restriction;
            // UpdateUIFromProject reads null back as select all. For example, 3 of 3 selected
            // gives null, and 2 of 3 gives a two-name array.
            if (gridViewUsers.SelectedRowsCount == gridViewUsers.RowCount)
            {
                Project.LogFilter.UserNamesToPass = null;
            }
            else
            {
                List<string> names = new List<string>();
                foreach (int rowHandle in gridViewUsers.GetSelectedRows())
                {
                    // Rows that are not UserRow instances are skipped, so only user names are
                    // collected.
                    UserRow user = gridViewUsers.GetRow(rowHandle) as UserRow;
                    if (user != null)
                        names.Add(user.Name);
                }
                Project.LogFilter.UserNamesToPass = names.ToArray();
            }
            // Marks the project as changed after the filter is rewritten.
            Project.IsDirty = true;
        }

        /// <summary>
        /// Update UI according to project
        /// </summary>
        public void UpdateUIFromProject()
        {
            m_users.Clear();
            // A null name list leaves the grid empty.
            if (Project.Database.UserNames != null)
            {
                foreach (string name in Project.Database.UserNames)
                {
                    m_users.Add(new UserRow(name));
                }
            }
            gridUsers.RefreshDataSource();
            gridViewUsers.BestFitColumns();
            gridViewUsers.ExpandAllGroups();
            if (Project.LogFilter.UserNamesToPass == null)
            {
                gridViewUsers.SelectAll();
            }
            else
            {
                for (int i = 0; i < m_users.Count; i++)
                {
                    // Converts the list index to a grid row handle, so the right row is selected
                    // even when the view is sorted and grouped.
                    int rowHandle = gridViewUsers.GetRowHandle(i);
                    UserRow user = gridViewUsers.GetRow(rowHandle) as UserRow;
                    if (user != null)
                    {
                        // Exact, case-sensitive match; filter names that are not in the database
                        // are ignored.
                        if (Array.IndexOf(Project.LogFilter.UserNamesToPass, user.Name) >= 0)
                        {
                            gridViewUsers.SelectRow(rowHandle);
                        }
                        else
                        {
                            gridViewUsers.UnselectRow(rowHandle);
                        }
                    }
                }
            }
            showUnknownUsersCheckBox.Checked = Project.LogFilter.PassUnknownUsers;
        }

        private void ApplyUILanguage()
        {
                showUnknownUsersCheckBox.Text = GuiStrings.ShowOperationMadeByDroppedUsers;
        }

        private void gridViewUsers_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName == "Name")
            {
                GridCellInfo cell = e.Cell as GridCellInfo;
                UserRow user = gridViewUsers.GetRow(e.RowHandle) as UserRow;
                if (user != null)
                {
                    TextEditViewInfo editInfo = cell.ViewInfo as TextEditViewInfo;
                    // The per-row image replaces the default image set on the repository item in
                    // SetIcons, so certificates get their own icon.
                    editInfo.ContextImage = user.Image;
                }
            }
        }

        private void gridViewUsers_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            ISkinProvider provider = gridViewUsers.GridControl.LookAndFeel;
            Skin skin = CommonSkins.GetSkin(provider);
            System.Drawing.Color color = skin.TranslateColor(System.Drawing.SystemColors.Control);
            // Group rows are painted in the skin's version of the system Control color.
            e.Appearance.BackColor = color;
        }

        private void SetIcons()
        {
            riteUser.ContextImageOptions.Image = Common.UI.Icons.User.Grid();
        }
    }

    /// <summary>
    /// DataRow for user/cerificate gridview.
    /// </summary>
    public class UserRow
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">User/certificat name</param>
        public UserRow(string name)
        {
            Name = name;
        }

        /// <summary>
        /// User or certificate name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// represents user or cetificate
        /// </summary>
        public string Type
        {
            get
            {
                // Example: "##abc" is grouped under Certificates and "user1" under Users.
                if (Name.StartsWith("##"))
                {
                    return "Certificates";
                }
                return "Users";
            }
        }

        /// <summary>
        /// Image depending on name prefix
        /// </summary>
        public System.Drawing.Image Image
        {

            get
            {
                if (Name.StartsWith("##"))
                {
                    return Common.UI.Icons.LoginCertificate.Grid();
                }
                return Common.UI.Icons.User.Grid();
            }

        }
    }
}
