/*
 * Lets the user edit a list that maps old table ids to existing user table names. Assigning
 * Project copies the project's mappings into editTableMappings, the working copy, and UpdateGrid
 * rebuilds the bound gridSource list from that dictionary after every change. New pairs are
 * entered in the grid's new-record row and committed with Enter or the action column button.
 * Delete or that button removes the selected rows, and the action column header clears all of
 * them. Nothing reaches the project until UpdateProjectFromUI writes the dictionary back, so
 * Project must be set before that call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Log.Gui.Properties;
using Janus.Windows.GridEX;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Metro;
using SelsaRen.Engine;
using Janus.Data;

namespace SelsaRen.Log.Gui.Controls
{
    /// <summary>
    /// Table old id mappings
    /// </summary>
    public partial class AxTableMappings : UserControl
    {
        #region Class GridTableMap

        /// <summary>
        /// Row object bound to the grid. The parameterless constructor builds a placeholder row
        /// with IsEmpty true, which UpdateGrid shows when there are no mappings.
        /// </summary>
        class GridTableMap
        {
            private int m_oldTableId;
            private string m_existingTableName;

            public GridTableMap(int oldTableId, string existingTableName)
            {
                OldTableId = oldTableId;
                ExistingTableName = existingTableName;
                IsEmpty = false;
            }

            public GridTableMap()
            {
                IsEmpty = true;
            }

            public string ExistingTableName { get; set; }

            /// <summary>
            /// True only for the placeholder row. FormattingRow and MappingsGrid_ColumnButtonClick
            /// use it to blank that row and to ignore clicks on it.
            /// </summary>
            public bool IsEmpty { get; private set; }

            public int OldTableId { get; set; }
        };

        #endregion

        /// <summary>
        /// Keys of grid columns. RootTable.Columns and row.Cells look them up by these strings in
        /// the designer layout.
        /// </summary>
        const string ACTION_COLUMN = "ColumnRemove";
        const string TABLE_ID = "ExistingUserTable";
        const string OLDTABLE_ID = "OldTableId";

        /// <summary>
        /// Stays null until Project is assigned, and the grid handlers check for that.
        /// </summary>
        LogProject logProject;
        /// <summary>
        /// List bound as the grid's DataSource. UpdateGrid replaces it with a new instance on each
        /// rebuild.
        /// </summary>
        List<GridTableMap> gridSource = new List<GridTableMap>();

        //Old table ids mapped to table names
        Dictionary<int, string> editTableMappings = new Dictionary<int, string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="AxTableMappings" /> class.
        /// </summary>
        public AxTableMappings()
        {
            // InitText runs after InitializeComponent because it sets captions on grid columns
            // that exist only once the designer layout is loaded.
            InitializeComponent();
            InitText();
            WarningPictureBox.Image = SelsaRen.Log.Gui.Properties.Resources.Warning_small;
            // Binds the still-empty list, so the placeholder row appears only after the first
            // UpdateGrid.
            MappingsGrid.DataSource = gridSource;
        }

        /// <summary>
        /// Gets or sets the project.
        /// </summary>
        /// <value>The project.</value>
        [Browsable(false)]
        public LogProject Project
        {
            get { return logProject; }
            // Assigning null keeps the current grid contents. A non-null project reloads
            // everything from it.
            set
            {
                logProject = value;

                if (logProject != null)
                    UpdateUIFromProject();
            }
        }

        /// <summary>
        /// Update LogProject MappingsGrid
        /// </summary>
        public void UpdateProjectFromUI()
        {

            // Replaces the project's mappings wholesale with the dictionary and marks the project
            // dirty, even if nothing changed. logProject must already be set.
            logProject.GroupTableMappings = GroupByTableCheckBox.Checked;
            // update the table map list
            logProject.ProjectDatabase.ClearTableMappings();
            foreach (KeyValuePair<int, string> ep in editTableMappings)
            {
                // exclude cases where table id mapping is null or empty
                // or where user selected an empty table name to map to
                if (string.IsNullOrEmpty(ep.Value))
                    continue;
                // Entries with an empty name are skipped. For example, a loaded mapping whose new
                // id matched no table got string.Empty from GetUserTableNameByID, so it is dropped
                // on save.
                logProject.ProjectDatabase.AddTableMapping(ep.Key, ep.Value);
            }
            logProject.IsDirty = true;
        }

        /// <summary>
        /// Update UI MappingsGrid
        /// </summary>
        public void UpdateUIFromProject()
        {
            // update the table map list
            editTableMappings.Clear();
            // Setting Checked raises CheckedChanged when the value changes, which applies or
            // removes grouping.
            GroupByTableCheckBox.Checked = logProject.GroupTableMappings;
            foreach (Database.TableMapping tm in logProject.ProjectDatabase.TableMappings)
            {
                // The project stores new table ids, but the dictionary holds names. Dictionary.Add
                // throws if the project lists the same old id twice.
                editTableMappings.Add(tm.oldTableId, GetUserTableNameByID(tm.newTableId));
            }
            // The table name value list is refilled before the grid rebuild so the rows can show
            // the current names.
            FillExistingTableColumnItems();
            UpdateGrid();
        }

        /// <summary>
        /// Add button click event Handler
        /// </summary>
        private void AddButton_Click()
        {
            // Only the first selected row is examined.
            if (MappingsGrid.SelectedItems.Count == 0)
            {
                Messages.ShowWarning(GuiStrings.TableOldIdAddWithNoSelection);
                return;
            }

            int oldTableId;
            GridEXRow row;
            bool isRemoved = false;

            row = MappingsGrid.SelectedItems[0].GetRow();

            // Only the new-record row can add a mapping. Any other row, an empty name or a
            // non-numeric id falls through to the warning at the end.
            if (row.RowType == RowType.NewRecord)//is 'add new row'
            {
                oldTableId = 0;
                string newTableName = row.Cells[TABLE_ID].Text;

                // The displayed cell text is used as the table name, and the old id must parse as
                // an int.
                if (newTableName.Length > 0 && int.TryParse(row.Cells[OLDTABLE_ID].Text, out oldTableId))
                {
                    // Ids under 100 are refused. For example, entering 57 shows this warning and
                    // adds nothing.
                    if (oldTableId < 100)
                    {
                        Messages.ShowWarning(GuiStrings.TableMappingsForSystemTablesNotAllowed);
                        return;
                    }

                    // An id already in the dictionary is refused, and the message shows the name
                    // it already maps to.
                    if (editTableMappings.ContainsKey(oldTableId))
                    {
                        Messages.ShowWarning(string.Format(GuiStrings.TableMappingsAlreadyExists, oldTableId,
                                                           editTableMappings[oldTableId]));
                        return;
                    }

                    try
                    {
                        editTableMappings.Add(oldTableId, newTableName);
                        UpdateGrid();
                    }
                    catch (Exception)
                    { }
                    // Here isRemoved only means the row was handled. It is set whether or not the
                    // try block finished, which suppresses the final warning.
                    isRemoved = true;
                }
            }

            if (!isRemoved)
                Messages.ShowWarning(GuiStrings.TableOldIdAddWithNoSelection);

        }

        /// <summary>
        /// Init all text in control
        /// </summary>
        private void InitText()
        {
            // Replaces the designer's fixed texts and the grid column captions with strings from
            // GuiStrings.
            WarningLabel.Text = GuiStrings.TableIdMappingWarning;
            GroupByTableCheckBox.Text = GuiStrings.GroupByTableTableMappings;
            lblOldTableIDMappings.Text = GuiStrings.OldTableIdMappings;
            MappingsGrid.RootTable.Columns[OLDTABLE_ID].Caption = GuiStrings.OldTableId;
            MappingsGrid.RootTable.Columns[TABLE_ID].Caption = GuiStrings.ExistingUserTable;
        }

        /// <summary>
        /// Add button click event Handler
        /// </summary>
        private void AddButton_Click(object sender, EventArgs e)
        {
            // The parameterless overload does the work so that the Enter key and the grid button
            // share it.
            AddButton_Click();
        }

        /// <summary>
        /// Delete button click event handler
        /// </summary>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            RemoveButton_Click();
        }

        /// <summary>
        /// Group by table check box value changed event Handler
        /// </summary>
        private void GroupByTableCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Clearing first means the existing table column is never added as a group twice.
                if (GroupByTableCheckBox.Checked)
                {
                    MappingsGrid.RootTable.Groups.Clear();
                    MappingsGrid.RootTable.Groups.Add(MappingsGrid.RootTable.Columns[TABLE_ID]);
                }
                else
                {
                    MappingsGrid.RootTable.Groups.Clear();
                }
            }
            catch (IndexOutOfRangeException) { }
        }

        /// <summary>
        /// Return user table name by table ID
        /// </summary>
        /// <param name="newTableId">User table ID</param>
        /// <returns>User table name</returns>
        string GetUserTableNameByID(int newTableId)
        {
            // Linear search of the project's tables. It returns string.Empty when there is no
            // project or database or when no table has that id.
            if (logProject != null && logProject.ProjectDatabase != null)
            {
                foreach (ITable t in logProject.ProjectDatabase.Tables)
                {
                    if (t.Id == newTableId)
                    {
                        return t.Name;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Grid key up event Handler
        /// </summary>
        private void MappingsGrid_KeyUp(object sender, KeyEventArgs e)
        {
            // Keys are ignored until a project with a database is set and something is selected.
            if (logProject == null || logProject.ProjectDatabase == null)
                return;
            if (MappingsGrid.SelectedItems.Count == 0)
            {
                return;
            }
            // Delete removes and Enter adds, but only when pressed without Alt, Ctrl or Shift.
            if (!e.Alt && !e.Control  && !e.Shift && e.KeyCode == Keys.Delete)
            {
                RemoveButton_Click();
            }
            if (!e.Alt && !e.Control && !e.Shift&& e.KeyCode == Keys.Return)
            {
                AddButton_Click();
            }
        }

        /// <summary>
        /// Set column TableName for Grid with available table names
        /// </summary>
        void FillExistingTableColumnItems()
        {
            // The value list is cleared before refilling so that tables no longer in the project
            // drop out. Each item pairs a table id with its name.
            MappingsGrid.RootTable.Columns[TABLE_ID].ValueList.Clear();
            MappingsGrid.RootTable.Columns[TABLE_ID].Image = SelsaRen.Log.Gui.Properties.Resources.Object_Table_small;

            // Requires logProject and its ProjectDatabase to be set.
            foreach (TableName tn in logProject.ProjectDatabase.UserTableNames)
            {
                MappingsGrid.RootTable.Columns[TABLE_ID].ValueList.Add(new GridEXValueListItem(tn.Id, tn.Name));
                MappingsGrid.RootTable.Columns[TABLE_ID].Image = SelsaRen.Log.Gui.Properties.Resources.Object_Table_small;
            }
        }


        /// <summary>
        /// Update grid
        /// </summary>
        void UpdateGrid()
        {
            try
            {
                // Selection and the Row position are reset, and DataSource is detached, before the
                // list is rebuilt and rebound.
                MappingsGrid.SelectedItems.Clear();
                MappingsGrid.Row = -3;
                gridSource.Clear();
                gridSource = new List<GridTableMap>();
                MappingsGrid.DataSource = null;
                MappingsGrid.Refetch();

                foreach (KeyValuePair<int, string> ep in editTableMappings)
                {
                    GridTableMap obj = new GridTableMap(ep.Key, ep.Value);
                    gridSource.Add(obj);
                }
                // With no mappings, one placeholder row is bound instead of none.
                if (gridSource.Count == 0)
                    gridSource.Add(new GridTableMap());
                MappingsGrid.DataSource = gridSource;
                MappingsGrid.Refetch();
            }
            catch (IndexOutOfRangeException) { }
        }

        /// <summary>
        /// Format the 'add new row' and the empty row
        /// </summary>
        private void MappingsGrid_FormattingRow(object sender, RowLoadEventArgs e)
        {
            // The new-record row gets a centred plus icon in cell 2. The placeholder row has its
            // first cell's text and the other two cells' images blanked.
            if (e.Row.RowType == RowType.NewRecord)//is 'add new row'
            {
                e.Row.Cells[2].Image = SelsaRen.Log.Gui.Properties.Resources.Plus_Green;
                e.Row.Cells[2].FormatStyle = new GridEXFormatStyle() { ImageHorizontalAlignment = Janus.Windows.GridEX.ImageHorizontalAlignment.Center, ImageVerticalAlignment = ImageVerticalAlignment.Center };
            }
            else if (e.Row.DataRow != null && e.Row.DataRow is GridTableMap && (e.Row.DataRow as GridTableMap).IsEmpty)
            {
                e.Row.Cells[0].Text = "";
                e.Row.Cells[1].Image = null;
                e.Row.Cells[2].Image = null;
            }
        }

        /// <summary>
        /// Grid column button click event Handler
        /// </summary>
        private void MappingsGrid_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            // On a regular row the button removes every selected row, not only the clicked one.
            if (e.Column.Key == ACTION_COLUMN)
            {
                GridEXRow row = MappingsGrid.GetRow();
                if (row.RowType == RowType.NewRecord)//is 'add new row'
                {
                    AddButton_Click();
                }
                else if (row.DataRow != null && row.DataRow is GridTableMap && (row.DataRow as GridTableMap).IsEmpty)//is an empty row
                    return;
                else
                    RemoveButton_Click();
            }
        }

        /// <summary>
        /// Grid ColumnAction header event handler (button)
        /// </summary>
        private void MappingsGrid_ColumnHeaderClick(object sender, ColumnActionEventArgs e)
        {
            // Clicking the action column header asks to delete all mappings.
            if (e.Column.Key == ACTION_COLUMN)
            {
                DeleteAllButton_Click();
            }
        }

        void DeleteAllButton_Click()
        {
            //No mappings to delete
            if (editTableMappings.Count == 0)
            {
                Messages.ShowWarning(GuiStrings.TableOldIdDeleteAllEmpty);
                return;
            }

            if (DialogResult.Yes == Messages.ShowQuestion(GuiStrings.TableOldIdDeleteAllQuestion))
            {
                editTableMappings.Clear();
                UpdateGrid();
            }

        }

        void RemoveButton_Click()
        {
            // isContinue makes the question appear once, for the first regular row. For example,
            // with three rows selected the user answers once and all three are removed.
            bool isRemoved = false;
            bool isContinue = true;

            foreach (GridEXSelectedItem item in MappingsGrid.SelectedItems)
            {
                GridEXRow row;
                int removeKey;

                row = item.GetRow();

                //confirm msg
                if (isContinue && row.RowType == RowType.Record)//is a regular row
                {
                    if (DialogResult.Yes != Messages.ShowQuestion(GuiStrings.TableOldIdDeleteConformation))
                    {
                        // Answering anything but Yes returns before any removal and before the
                        // grid is rebuilt.
                        return;
                    }
                    isContinue = false;
                }

                // New-record rows and group rows are skipped. Removing a key that is not in the
                // dictionary changes nothing.
                if (row.RowType == RowType.Record)//is a regular row
                {
                    removeKey = (int)row.Cells[OLDTABLE_ID].Value;
                    editTableMappings.Remove(removeKey);
                    isRemoved = true;
                }
            }
            // The grid is rebuilt before the warning, which appears only if no regular row was
            // selected.
            UpdateGrid();

            if (!isRemoved)
                Messages.ShowWarning(GuiStrings.TableOldIdDeleteSelectedEmpty);
        }

        /// <summary>
        /// Mapping Grid Edit Cell event Handler
        /// </summary>
        private void MappingsGrid_EditingCell(object sender, EditingCellEventArgs e)
        {
            // Only the new-record row accepts edits. The selection colour is set to the scheme's
            // selected colour on other rows and to the plain background while editing the new row.
            GridEXRow row = MappingsGrid.GetRow();

            //Only the 'Add new row' can be edited
            if (row.RowType != RowType.NewRecord)
            {
                e.Cancel = true;

                MappingsGrid.SelectedFormatStyle.BackColor = MetroColorScheme.SelectedBack;
            }
            else
                MappingsGrid.SelectedFormatStyle.BackColor = MetroColorScheme.Back;
        }
    }
}
