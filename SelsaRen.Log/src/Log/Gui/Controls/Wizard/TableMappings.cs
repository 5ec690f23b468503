/*
 * Lets the user pair old numeric table IDs with existing user tables of the project's database in
 * an editable grid. Assigning a project refreshes its mappings, loads the user table names into
 * the row combo and builds one grid row per database mapping, turning the mapped new table id into
 * a table name. UpdateProjectFromUI goes the other way: it rebuilds the database mappings from the
 * grid rows by name, copies them into the project's own mapping list and marks the project dirty.
 * Grid events choose a different editor for the new-item row than for saved rows and validate a
 * row before it is added.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.Misc;
using SelsaRen.Engine;
using SelsaRen.Log.Gui.Properties;
using SelsaRen.Log.Misc;
using SelsaRen.Common.CommonLib;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Log.Gui.Controls.Wizard
{
    public class TableMappings : DevExpress.XtraEditors.XtraUserControl, ILogWizardControl
    {
        #region Private properties

        /// <summary>
        /// Stays null until Project is set, and UpdateUIFromProject and UpdateProjectFromUI use it
        /// without a null check, so a project must be assigned before either runs.
        /// </summary>
        private LogProject m_project;        

        /// <summary>
        /// Bound to the grid; rows added through the new-item row and rows removed with the remove
        /// button change this list, and it is the only source UpdateProjectFromUI reads.
        /// </summary>
        private BindingList<TableMapping> m_gridMappings = new BindingList<TableMapping>();

        #endregion

        #region Designer fields

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGrid.GridControl gridMappings;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewMappings;
        private DevExpress.XtraGrid.Columns.GridColumn colOldTableID;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.LabelControl WarningLabel;
        private DevExpress.XtraLayout.LayoutControlItem warningLabelHost;
        private DevExpress.XtraGrid.Columns.GridColumn colExistingUserTable;
        /// <summary>
        /// Combo editor that holds the user table names from LoadDatabaseTables; CustomRowCellEdit
        /// gives it only to the new-item row.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox btnCombo;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnRemove;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit disabledTextEdit;

        #endregion

        #region Constructor

        public TableMappings()
        {
            InitializeComponent();
            ApplyUILanguage();
            // Binding here gives the grid an empty list to show before any project is assigned.
            this.gridMappings.DataSource = this.m_gridMappings;
        }

        #endregion

        #region Interface methods

        /// <summary>
        /// Project property implementation
        /// </summary>
        [Browsable(false)]
        public LogProject Project
        {
            get
            {
                return this.m_project;
            }
            set
            {
                this.m_project = value;
                // Assigning null stores it but leaves the current grid rows in place.
                if (this.m_project != null)
                {                    
                    UpdateUIFromProject();
                }
            }
        }

        /// <summary>
        /// Method to check control correctness
        /// </summary>
        /// <returns>True if controls is correct, false if not</returns>
        public bool CheckCorrectness()
        {
            // Always true, because the row checks run in the grid's ValidateRow and
            // ValidatingEditor handlers before a row reaches the list.
            return true;           
        }

        /// <summary>
        /// Sets project data from UI data
        /// </summary>
        public void UpdateProjectFromUI()
        {
            // Drops any edit still pending on the focused row, such as a half-filled new-item row,
            // so it is not committed into the list while the list is being read.
            this.gridViewMappings.CancelUpdateCurrentRow();
            // Clearing first means the database ends up with exactly the grid's rows, so a row
            // deleted in the grid is also gone from the database.
            m_project.ProjectDatabase.ClearTableMappings();
            foreach (TableMapping mapping in m_gridMappings)
            {
                m_project.ProjectDatabase.AddTableMapping(mapping.OldTableId, mapping.ExistingTableName);
            }
            
            // Runs after the database mappings are rebuilt so the project's own list copies the
            // new state.
            UpdateProjectFromDatabase();           
            m_project.IsDirty = true;
        }

        /// <summary>
        /// Sets UI data from project
        /// </summary>
        public void UpdateUIFromProject()
        {
            m_project.UpdateTableMappings();
            // Fills the combo that the new-item row uses to pick a table.
            LoadDatabaseTables();

            this.m_gridMappings.Clear();
            foreach (Database.TableMapping mapping in m_project.ProjectDatabase.TableMappings)
            {
                // The stored new table id is shown as a name; an id that matches no table gives an
                // empty name.
                m_gridMappings.Add(new TableMapping(mapping.oldTableId, GetTableName(mapping.newTableId)));
            }
            this.gridMappings.DataSource = m_gridMappings;
            // Resizes the columns to fit the freshly loaded content.
            this.gridViewMappings.BestFitColumns();
        }

        /// <summary>
        /// Updates the project renaming related part from the database
        /// </summary>
        private void UpdateProjectFromDatabase()
        {
            // With no project, database or project mapping list there is nothing to sync, so it
            // returns quietly.
            if (m_project == null || m_project.ProjectDatabase == null || m_project.TableMappings == null)
            {
                return;
            }

            m_project.TableMappings.Clear();

            foreach (Database.TableMapping mapping in m_project.ProjectDatabase.TableMappings)
            {
                // Each entry becomes a new object with the same two ids, so the project's list
                // holds its own entries rather than the database's objects.
                m_project.TableMappings.Add(new Database.TableMapping()
                {
                    oldTableId = mapping.oldTableId,
                    newTableId = mapping.newTableId
                });
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Localizes all UI elements to the selected language
        /// </summary>
        private void ApplyUILanguage()
        {
            WarningLabel.Text = GuiStrings.TableIdMappingWarning;
        }

        /// <summary>
        /// Handles <c>Remove button</c> click event 
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event data</param>
        private void btnRemove_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Only a Yes answer deletes; No and Cancel leave the row in place.
            if (MetroMessage.Question(Parent, GuiStrings.TableOldIdDeleteConformation, MessageBoxButtons.YesNoCancel)
                == DialogResult.Yes)
            {
                // Removes the focused row from the bound list, so the next UpdateProjectFromUI
                // leaves it out of the database.
                this.gridViewMappings.DeleteRow(this.gridViewMappings.FocusedRowHandle);
            }
        }

        /// <summary>
        /// Gets the selected user object name based on the input <paramref name="id"/>
        /// </summary>
        /// <param name="id">The object id</param>
        /// <returns>The object name</returns>
        private String GetTableName(int id)
        {
            // Linear search over all tables where the first id match wins; a missing project or
            // database, or no match, returns an empty string.
            if (m_project != null && m_project.ProjectDatabase != null)
            {
                foreach (ITable table in m_project.ProjectDatabase.Tables)
                {
                    if (table.Id == id)
                    {
                        return table.Name;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets the combo box items
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void gridViewMappings_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            // In the name column the new-item row gets the combo so a table can be picked, while
            // saved rows get the read-only remove button with its text hidden. In the id column
            // the new-item row gets null, which keeps the column's default editor so an id can be
            // typed, while saved rows get a read-only text edit so their id cannot change.
            switch (e.Column.FieldName)
            {
                case "ExistingTableName":
                    if (e.RowHandle == DevExpress.XtraGrid.GridControl.NewItemRowHandle)
                    {
                        e.RepositoryItem = btnCombo;
                    }
                    else
                    {
                        e.RepositoryItem = btnRemove;
                    }                    
                    break;
                case "OldTableId":
                    if (e.RowHandle == DevExpress.XtraGrid.GridControl.NewItemRowHandle)
                    {
                        e.RepositoryItem = null;
                    }
                    else
                    {
                        e.RepositoryItem = disabledTextEdit;
                    }                    
                    break;
            }
        }

        /// <summary>
        /// Validates the inserted row data
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void gridViewMappings_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            // Only the new-item row is checked, since saved rows are shown with read-only editors.
            if (gridViewMappings.IsNewItemRow(e.RowHandle))
            {
                TableMapping selectedRow = e.Row as TableMapping;
                if (selectedRow == null)
                {
                    e.Valid = false;
                    return;
                }

                // A row without a table name would have nothing to map the id to, so it cannot be
                // added.
                if (String.IsNullOrEmpty(selectedRow.ExistingTableName))
                {
                    e.Valid = false;
                    e.ErrorText = "Existing table must be selected";
                    return;
                }

                // Zero is accepted; only values below zero are rejected.
                if (selectedRow.OldTableId < 0)
                {
                    e.Valid = false;
                    e.ErrorText = "Table ID cannot be negative";
                }
            }
        }

        /// <summary>
        /// Checks for vaild values in the edit fields
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void gridViewMappings_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            // Other validation sources are ignored; only editors working inside a grid view are
            // checked here.
            if (!(e is DevExpress.XtraGrid.Views.Base.ColumnViewValidateEditorEventArgs))
            {
                return;
            }

            // Compares the column's Name, not its FieldName "OldTableId", so a renamed column
            // would skip this check.
            if (gridViewMappings.FocusedColumn.Name == "colOldTableID")
            {
                int typedValue = 0;
                // On a failed parse TryParse leaves typedValue at 0, so for "abc" the negative
                // check below passes and the number error stays. For "-3" the parse succeeds and
                // the negative check then sets its own error.
                if (!Int32.TryParse(Convert.ToString(e.Value), out typedValue))
                {
                    e.Valid = false;
                    e.ErrorText = "Table ID must be a number";
                }

                if (typedValue < 0)
                {
                    e.Valid = false;
                    e.ErrorText = "Table ID cannot be negative";
                }
            }
        }

        /// <summary>
        /// Loads database tables to the grid sell combobox
        /// </summary>
        private void LoadDatabaseTables()
        {
            // The names added here are the strings a new row stores in ExistingTableName and later
            // passes to AddTableMapping.
            foreach (TableName tableName in m_project.ProjectDatabase.UserTableNames)
            {
                btnCombo.Items.Add(tableName.Name);
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer-created components when disposed from code rather than from a
            // finalizer.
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
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.WarningLabel = new DevExpress.XtraEditors.LabelControl();
            this.gridMappings = new DevExpress.XtraGrid.GridControl();
            this.gridViewMappings = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colOldTableID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExistingUserTable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnRemove = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.btnCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.disabledTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.warningLabelHost = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disabledTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningLabelHost)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.WarningLabel);
            this.layoutControl.Controls.Add(this.gridMappings);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(788, 228, 250, 350);
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(688, 457);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl1";
            // 
            // WarningLabel
            // 
            this.WarningLabel.Appearance.Image = global::SelsaRen.Log.Gui.Properties.Resources.Warning_small;
            this.WarningLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.WarningLabel.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftTop;
            this.WarningLabel.Location = new System.Drawing.Point(2, 429);
            this.WarningLabel.Name = "WarningLabel";
            this.WarningLabel.Size = new System.Drawing.Size(684, 26);
            this.WarningLabel.StyleController = this.layoutControl;
            this.WarningLabel.TabIndex = 7;
            this.WarningLabel.Text = "Setting an incorrect table ID mapping can easily introduce a large number of errors into the traced history of the table. Please make sure to verify your name pairings are correct.";
            // 
            // gridMappings
            // 
            this.gridMappings.Location = new System.Drawing.Point(2, 2);
            this.gridMappings.MainView = this.gridViewMappings;
            this.gridMappings.Name = "gridMappings";
            this.gridMappings.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.btnCombo,
            this.btnRemove,
            this.disabledTextEdit});
            this.gridMappings.Size = new System.Drawing.Size(684, 423);
            this.gridMappings.TabIndex = 5;
            this.gridMappings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewMappings});
            // 
            // gridViewMappings
            // 
            this.gridViewMappings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colOldTableID,
            this.colExistingUserTable});
            this.gridViewMappings.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewMappings.GridControl = this.gridMappings;
            this.gridViewMappings.GroupFormat = "[#image]{1} {2}";
            this.gridViewMappings.Name = "gridViewMappings";
            this.gridViewMappings.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewMappings.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewMappings.OptionsCustomization.AllowFilter = false;
            this.gridViewMappings.OptionsCustomization.AllowGroup = false;
            this.gridViewMappings.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewMappings.OptionsMenu.EnableColumnMenu = false;
            this.gridViewMappings.OptionsMenu.EnableFooterMenu = false;
            this.gridViewMappings.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewMappings.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewMappings.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            this.gridViewMappings.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridViewMappings.OptionsView.ShowGroupPanel = false;
            this.gridViewMappings.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewMappings.OptionsView.ShowIndicator = false;
            this.gridViewMappings.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridViewMappings_CustomRowCellEdit);
            this.gridViewMappings.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.gridViewMappings_ValidateRow);
            this.gridViewMappings.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridViewMappings_ValidatingEditor);
            // 
            // colOldTableID
            // 
            this.colOldTableID.Caption = "Old table ID";
            this.colOldTableID.FieldName = "OldTableId";
            this.colOldTableID.Name = "colOldTableID";
            this.colOldTableID.Visible = true;
            this.colOldTableID.VisibleIndex = 0;
            this.colOldTableID.Width = 297;
            // 
            // colExistingUserTable
            // 
            this.colExistingUserTable.Caption = "Existing user table";
            this.colExistingUserTable.ColumnEdit = this.btnRemove;
            this.colExistingUserTable.FieldName = "ExistingTableName";
            this.colExistingUserTable.Name = "colExistingUserTable";
            this.colExistingUserTable.Visible = true;
            this.colExistingUserTable.VisibleIndex = 1;
            this.colExistingUserTable.Width = 341;
            // 
            // btnRemove
            // 
            this.btnRemove.AutoHeight = false;
            serializableAppearanceObject1.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject1.Options.UseBackColor = true;
            serializableAppearanceObject2.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject2.Options.UseBackColor = true;
            serializableAppearanceObject3.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject3.Options.UseBackColor = true;
            serializableAppearanceObject4.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject4.Options.UseBackColor = true;
            this.btnRemove.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleLeft, global::SelsaRen.Log.Gui.Properties.Resources.Delete_small, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, true)});
            this.btnRemove.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.ReadOnly = true;
            this.btnRemove.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.btnRemove.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnRemove_ButtonClick);
            // 
            // btnCombo
            // 
            this.btnCombo.AutoHeight = false;
            this.btnCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.btnCombo.ContextImage = global::SelsaRen.Log.Gui.Properties.Resources.Table_small;
            this.btnCombo.Name = "btnCombo";
            this.btnCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // disabledTextEdit
            // 
            this.disabledTextEdit.AutoHeight = false;
            this.disabledTextEdit.Name = "disabledTextEdit";
            this.disabledTextEdit.ReadOnly = true;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.warningLabelHost});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(688, 457);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridMappings;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(688, 427);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // warningLabelHost
            // 
            this.warningLabelHost.Control = this.WarningLabel;
            this.warningLabelHost.Location = new System.Drawing.Point(0, 427);
            this.warningLabelHost.Name = "warningLabelHost";
            this.warningLabelHost.Size = new System.Drawing.Size(688, 30);
            this.warningLabelHost.TextSize = new System.Drawing.Size(0, 0);
            this.warningLabelHost.TextVisible = false;
            // 
            // TableMappings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl);
            this.Name = "TableMappings";
            this.Size = new System.Drawing.Size(688, 457);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disabledTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningLabelHost)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Inner class

        /// <summary>
        /// Inner class to set the same name for the grid fields
        /// </summary>
        public class TableMapping
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public TableMapping()
            {

            }

            /// <summary>
            /// Constructor with initial values
            /// </summary>
            /// <param name="oldTableId">Old table id</param>
            /// <param name="existingTableName">Existing table name</param>
            public TableMapping(int oldTableId, string existingTableName)
            {
                // The grid shows one such object per row; its property names match the column
                // field names OldTableId and ExistingTableName.
                this.OldTableId = oldTableId;
                this.ExistingTableName = existingTableName;
            }

            /// <summary>
            /// Gets or sets the database object name
            /// </summary>
            public String ExistingTableName
            {
                // Holds a table name, not an id; UpdateUIFromProject fills it through GetTableName
                // and UpdateProjectFromUI saves it by name.
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the database object id
            /// </summary>
            public int OldTableId
            {
                // The old id that the named table is mapped from; grid validation rejects negative
                // values when a new row is added.
                get;
                set;
            }
        }

        #endregion
    } 
}
