/*
 * Lets the user pick which database user names pass a log project's filter, and whether operations
 * by users missing from the database pass too. Setting Project fills m_users, the grid's bound
 * list, from Project.ProjectDatabase.UserNames and restores the row selection and check box from
 * Project.LogFilter. UpdateProjectFromUI writes the selection and check box back and marks the
 * project dirty. CheckCorrectness warns and returns false when nothing at all would pass. Two
 * custom-draw handlers put each row's image in the user name cell and recolor the Type group rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Log.Gui.Controls.Wizard
{
    /// <summary>
    /// Defines wizard filter tab for user names
    /// </summary>
    public class UserFilter : XtraUserControl, ILogWizardControl
    {
        /// <summary>
        /// Backing field for Project; stays null until a project is assigned.
        /// </summary>
        private LogProject m_logProject;

        private IContainer components;
        private LayoutControl layoutControl;
        private LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGrid.GridControl gridUsers;
        private GridView gridViewUsers;
        private GridColumn colUser;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private LayoutControlItem layoutControlItem1;
        private GridColumn colType;
        private CheckEdit showUnknownUsersCheckBox;
        private LayoutControlItem layoutControlItem2;

        // List of all users
        private List<UserRow> m_users = new List<UserRow>();

        /// <summary>
        /// Default constructor
        /// </summary>
        public UserFilter()
        {
            // Must run first, because the steps below use the grid, column and check box it
            // creates.
            InitializeComponent();
            // Apply selected UI language
            ApplyUILanguage();

            // Apply grid selection setup
            SelectionGrid.SetupSelectionGrid(gridUsers);

            // Set users list as data source of grid
            gridUsers.DataSource = m_users;

            // Group users by type
            colType.GroupIndex = 0;
        }

        /// <summary>
        /// Gets or sets the project the filter is applied to
        /// </summary>
        [Browsable(false)]
        public LogProject Project
        {
            get
            {
                return m_logProject;
            }
            set
            {
                m_logProject = value;
                // Assigning null only stores the reference and leaves the grid as it was, while a
                // project rebuilds the user list and the selection.
                if (m_logProject != null)
                {
                    UpdateUIFromProject();
                }
            }
        }

        /// <summary>
        /// Applies UI language
        /// </summary>
        void ApplyUILanguage()
        {
            showUnknownUsersCheckBox.Text = Properties.GuiStrings.ShowOperationMadeByDroppedUsers;
        }
        
        /// <summary>
        /// Check if control states are correct before going to next tab
        /// </summary>
        /// <returns>True if correct, else - false</returns>
        public bool CheckCorrectness()
        {
            // Fails only when nothing could pass: no user row is selected and operations by
            // unknown users are excluded as well.
            if (gridViewUsers.SelectedRowsCount == 0 && !showUnknownUsersCheckBox.Checked)
            {
                MetroMessage.Warning(Parent, Properties.GuiStrings.UserFilterValidationmMessage, MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Updates project object from UI
        /// </summary>
        public void UpdateProjectFromUI()
        {
            Project.LogFilter.PassUnknownUsers = showUnknownUsersCheckBox.Checked;

            // Equal counts are stored as null, which UpdateUIFromProject reads back as "select
            // every row", including users that appear in the database later.
            if (gridViewUsers.SelectedRowsCount == gridViewUsers.RowCount)
            {
                Project.LogFilter.UserNamesToPass = null;
            }
            else
            {
                List<string> users = new List<string>();

                // Handles that do not resolve to a UserRow, such as group rows, are skipped by the
                // cast and null check.
                foreach (int rowHandle in gridViewUsers.GetSelectedRows())
                {
                    UserRow userRow = gridViewUsers.GetRow(rowHandle) as UserRow;
                    if (userRow != null)
                    {
                        users.Add(userRow.Name);
                    }
                }
                Project.LogFilter.UserNamesToPass = users.ToArray();
            }
            // Set on every call, even when the selection is unchanged.
            Project.IsDirty = true;
        }

        /// <summary>
        /// Sets UI according to project object values
        /// </summary>
        public void UpdateUIFromProject()
        {
            // The list is the grid's DataSource instance, so it is cleared and refilled in place
            // and RefreshDataSource makes the grid read it again.
            m_users.Clear();
            
            // Get database user names
            if (Project.ProjectDatabase.UserNames != null)
            {
                foreach (string userName in Project.ProjectDatabase.UserNames)
                {
                    UserRow user = new UserRow(userName);
                    m_users.Add(user);
                }
            }

            // Update grid
            gridUsers.RefreshDataSource();
            gridViewUsers.BestFitColumns();
            // Groups by Type are expanded so that every user row is visible and can be selected.
            gridViewUsers.ExpandAllGroups();

            // Check users which are selected in project
            if (Project.LogFilter.UserNamesToPass == null)
            {
                // No users specified - select all
                gridViewUsers.SelectAll();
            }
            else
            {
                for (int i = 0; i < m_users.Count; i++)
                {
                    // i is an index into m_users. GetRowHandle maps it to the grid's handle,
                    // because grouping by Type changes the display order.
                    int rowHandle = gridViewUsers.GetRowHandle(i);
                    UserRow user = gridViewUsers.GetRow(rowHandle) as UserRow;
                    if (user != null)
                    {
                        bool isSelected = false;
                        // Names are matched with a case-sensitive == test. A filter name that has
                        // no database row simply selects nothing.
                        foreach (string name in Project.LogFilter.UserNamesToPass)
                        {
                            if (user.Name == name)
                            {
                                isSelected = true;
                            }
                        }

                        if (isSelected)
                        {
                            gridViewUsers.SelectRow(rowHandle);
                        }
                        else
                        {
                            // The row is unselected explicitly so that no selection from an
                            // earlier load is kept.
                            gridViewUsers.UnselectRow(rowHandle);
                        }
                    }
                }
            }

            showUnknownUsersCheckBox.Checked = Project.LogFilter.PassUnknownUsers;
        }

        /// <summary>
        /// Set user icon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridViewUsers_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Only the Name column (colUser) is given a per-row image.
            if (e.Column.FieldName == "Name")
            {
                GridCellInfo cell = e.Cell as GridCellInfo;

                UserRow userRow = gridViewUsers.GetRow(e.RowHandle) as UserRow;
                if (userRow != null)
                {
                    (cell.ViewInfo as TextEditViewInfo).ContextImage = userRow.Image;
                }
            }
        }

        /// <summary>
        /// Changes backcolor of the group rows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void gridViewUsers_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            // SystemColors.Control is translated through the active skin so the group rows match
            // the grid's look and feel.
            DevExpress.Skins.Skin skin = DevExpress.Skins.CommonSkins.GetSkin(gridViewUsers.GridControl.LookAndFeel);
            e.Appearance.BackColor = skin.TranslateColor(SystemColors.Control);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: the components container is disposed only for explicit
            // disposal, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl = new LayoutControl();
            this.showUnknownUsersCheckBox = new CheckEdit();
            this.gridUsers = new DevExpress.XtraGrid.GridControl();
            this.gridViewUsers = new GridView();
            this.colUser = new GridColumn();
            this.repositoryItemTextEdit1 = new RepositoryItemTextEdit();
            this.colType = new GridColumn();
            this.repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
            this.repositoryItemPictureEdit1 = new RepositoryItemPictureEdit();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            ((ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((ISupportInitialize)(this.showUnknownUsersCheckBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.gridUsers)).BeginInit();
            ((ISupportInitialize)(this.gridViewUsers)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.showUnknownUsersCheckBox);
            this.layoutControl.Controls.Add(this.gridUsers);
            this.layoutControl.Dock = DockStyle.Fill;
            this.layoutControl.Location = new Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new Size(510, 485);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl1";
            // 
            // showUnknownUsersCheckBox
            // 
            this.showUnknownUsersCheckBox.Location = new Point(2, 464);
            this.showUnknownUsersCheckBox.Name = "showUnknownUsersCheckBox";
            this.showUnknownUsersCheckBox.Properties.Caption = "Show operations made by dropped (non-existent) users";
            this.showUnknownUsersCheckBox.Size = new Size(506, 19);
            this.showUnknownUsersCheckBox.StyleController = this.layoutControl;
            this.showUnknownUsersCheckBox.TabIndex = 6;
            // 
            // gridUsers
            // 
            this.gridUsers.Location = new Point(2, 2);
            this.gridUsers.MainView = this.gridViewUsers;
            this.gridUsers.Name = "gridUsers";
            this.gridUsers.RepositoryItems.AddRange(new RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemPictureEdit1,
            this.repositoryItemTextEdit1});
            this.gridUsers.Size = new Size(506, 458);
            this.gridUsers.TabIndex = 5;
            this.gridUsers.ViewCollection.AddRange(new BaseView[] {
            this.gridViewUsers});
            // 
            // gridViewUsers
            // 
            this.gridViewUsers.Columns.AddRange(new GridColumn[] {
            this.colUser,
            this.colType});
            this.gridViewUsers.GridControl = this.gridUsers;
            this.gridViewUsers.GroupFormat = "[#image]{1} {2}";
            this.gridViewUsers.Name = "gridViewUsers";
            this.gridViewUsers.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewUsers.CustomDrawCell += new RowCellCustomDrawEventHandler(this.gridViewUsers_CustomDrawCell);
            this.gridViewUsers.CustomDrawGroupRow += new RowObjectCustomDrawEventHandler(this.gridViewUsers_CustomDrawGroupRow);
            // 
            // colUser
            // 
            this.colUser.Caption = "User";
            this.colUser.ColumnEdit = this.repositoryItemTextEdit1;
            this.colUser.FieldName = "Name";
            this.colUser.Name = "colUser";
            this.colUser.OptionsColumn.AllowEdit = false;
            this.colUser.OptionsColumn.AllowFocus = false;
            this.colUser.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colUser.Visible = true;
            this.colUser.VisibleIndex = 0;
            this.colUser.Width = 99;
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.ContextImage = Properties.Resources.BeforeAfter_small;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // colType
            // 
            this.colType.Caption = "Type";
            this.colType.FieldName = "Type";
            this.colType.Name = "colType";
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2});
            this.layoutControlGroup1.Location = new Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new Size(510, 485);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridUsers;
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(510, 462);
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.showUnknownUsersCheckBox;
            this.layoutControlItem2.Location = new Point(0, 462);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new Size(510, 23);
            this.layoutControlItem2.TextSize = new Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // UserFilter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl);
            this.Name = "UserFilter";
            this.Size = new Size(510, 485);
            ((ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((ISupportInitialize)(this.showUnknownUsersCheckBox.Properties)).EndInit();
            ((ISupportInitialize)(this.gridUsers)).EndInit();
            ((ISupportInitialize)(this.gridViewUsers)).EndInit();
            ((ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
