/*
 * Lets the user map table IDs from a log to existing user tables by name, as one page of the log
 * recover wizard. Setting Project runs UpdateUIFromProject, which refreshes the project mappings,
 * fills the table picker and turns each engine mapping of old and new ID into a grid row of old ID
 * and table name. New rows are entered and validated in the grid's new item row, and existing rows
 * are removed with a trash button after a prompt. Until UpdateProjectFromUI runs, every edit
 * changes only m_gridMappings. UpdateProjectFromUI then rebuilds the database mappings from that
 * list, copies them into the project and marks the project dirty.
 */
using SelsaRen.Common.UI;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using static SelsaRen.Engine.Database;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Properties;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace SelsaRen.LogRecover.Controls.Wizard
{
    /// <summary>
    /// This control is used in the log recover wizard for setting the table ID mappings.
    /// </summary>
    public class TableMappings : XtraUserControl, ILogWizardControl
    {
        /// <summary>
        /// Read by every load and save method. UpdateProjectFromUI and UpdateUIFromProject need it
        /// set, while GetTableName and UpdateProjectFromDatabase check it for null.
        /// </summary>
        private LogProject m_project;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGrid.GridControl gridMappings;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewMappings;
        private DevExpress.XtraGrid.Columns.GridColumn colOldTableID;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private LabelControl WarningLabel;
        private DevExpress.XtraLayout.LayoutControlItem warningLabelHost;
        private DevExpress.XtraGrid.Columns.GridColumn colExistingUserTable;
        /// <summary>
        /// Table picker that CustomRowCellEdit gives only to the new item row; LoadDatabaseTables
        /// fills its items with user table names.
        /// </summary>
        private RepositoryItemComboBox btnCombo;
        /// <summary>
        /// Read-only button editor with a hidden text box, used as the table column's editor for
        /// existing rows; its click asks before deleting the row.
        /// </summary>
        private RepositoryItemButtonEdit btnRemove;
        /// <summary>
        /// Read-only editor that CustomRowCellEdit gives to the old ID cell of existing rows.
        /// </summary>
        private RepositoryItemTextEdit disabledTextEdit;

        /// <summary>
        /// Rows the user adds or deletes in the grid land in this list, and it is the only source
        /// UpdateProjectFromUI saves from.
        /// </summary>
        private BindingList<TableMapping> m_gridMappings = new BindingList<TableMapping>();

        #region TableMapping

        /// <summary>
        /// Grid row type. It holds the existing table's name, while the engine type of the same
        /// name holds its new ID.
        /// </summary>
        public class TableMapping
        {
            /// <summary>
            /// BindingList needs this parameterless constructor to create the row object for the
            /// grid's new item row.
            /// </summary>
            public TableMapping() { }

            public TableMapping(int oldTableId, string existingTableName)
            {
                OldTableId = oldTableId;
                ExistingTableName = existingTableName;
            }

            /// <summary>
            /// Picked from btnCombo for new rows; empty when loaded for an ID with no matching
            /// table.
            /// </summary>
            public string ExistingTableName { get; set; }

            /// <summary>
            /// ID the table had in the log; typed in the new item row and accepted only when zero
            /// or more.
            /// </summary>
            public int OldTableId { get; set; }
        }
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public TableMappings()
        {
            // Must run first, since SetIcons and ApplyUILanguage set properties on controls it
            // creates.
            InitializeComponent();
            SetIcons();

            // Replaces the designer's fixed warning text with the localized string.
            ApplyUILanguage();
            // The same list stays the data source for the life of the control.
            gridMappings.DataSource = m_gridMappings;
        }

        /// <summary>
        /// Log project
        /// </summary>
        [Browsable(false)]
        public LogProject Project
        {
            get
            {
                return m_project;
            }
            set
            {
                // Stored before the reload, because UpdateUIFromProject reads m_project.
                m_project = value;

                // A null project leaves the grid showing what it had.
                if (m_project != null)
                    UpdateUIFromProject();
            }
        }

        /// <summary>
        /// Checks if correctness of the user input
        /// </summary>
        /// <returns>Returns if correctness</returns>
        public bool CheckCorrectness()
        {
            // Accepts the page in every state; bad input is held back earlier by ValidateRow and
            // ValidatingEditor.
            return true;
        }

        /// <summary>
        /// Updates the log project with changes from the user interface
        /// </summary>
        public void UpdateProjectFromUI()
        {
            // Drops any uncommitted edit in the grid, such as a half-filled new row, so only rows
            // already in m_gridMappings are saved.
            gridViewMappings.CancelUpdateCurrentRow();

            // The grid list is the full set of mappings, so rows the user removed vanish from the
            // database too.
            m_project.Database.ClearTableMappings();
            // Rows are written in list order, so rows (5, "Orders") and (7, "Customers") become
            // two AddTableMapping calls in that order.
            foreach (TableMapping mapping in m_gridMappings)
            {
                m_project.Database.AddTableMapping(mapping.OldTableId, mapping.ExistingTableName);
            }

            // Must run after the database mappings are rebuilt, because it copies them into the
            // project.
            UpdateProjectFromDatabase();

            // Set even when nothing changed.
            m_project.IsDirty = true;
        }

        /// <summary>
        /// Updates the user interface from the log project
        /// </summary>
        public void UpdateUIFromProject()
        {
            // Runs before the tables and mappings are read below.
            m_project.UpdateTableMappings();
            // Fills the picker before the rows are built, so the new item row can choose among the
            // current user tables.
            LoadDatabaseTables();
            // The list is cleared in place, so the grid stays bound to the same object.
            m_gridMappings.Clear();
            // Example: a mapping with oldTableId 12 and newTableId 40, where table 40 is named
            // "Orders", becomes the row (12, "Orders").
            foreach (SelsaRen.Engine.Database.TableMapping mapping in m_project.Database.TableMappings)
            {
                // The grid shows names, not IDs. An ID not found in Database.Tables shows as an
                // empty name.
                m_gridMappings.Add(new TableMapping(mapping.oldTableId, GetTableName(mapping.newTableId)));
            }
            gridMappings.DataSource = m_gridMappings;

            // Sizes the columns to the rows just loaded.
            gridViewMappings.BestFitColumns();
        }

        private void ApplyUILanguage()
        {
            WarningLabel.Text = GuiStrings.TableIdMappingWarning;
        }

        private void btnRemove_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Any answer but Yes leaves the row in place.
            if (MetroMessage.Question(Parent, GuiStrings.TableOldIdDeleteConformation, MessageBoxButtons.YesNo)
                == DialogResult.Yes)
            {
                // Removes the row from the bound list only. The project changes when
                // UpdateProjectFromUI runs.
                gridViewMappings.DeleteRow(gridViewMappings.FocusedRowHandle);
            }
        }
        /// <summary>
        /// Linear search of Database.Tables by ID, and the first match wins.
        /// </summary>
        private string GetTableName(int id)
        {
            if (m_project != null && m_project.Database != null)
            {
                foreach (SelsaRen.Engine.ITable table in m_project.Database.Tables)
                {
                    if (table.Id == id)
                    {
                        return table.Name;
                    }
                }
            }
            // Returned when there is no project or database, or no table has this ID.
            return string.Empty;
        }

        /// <summary>
        /// Picks an editor per cell from the column and the row. Columns not named here keep their
        /// own editor.
        /// </summary>
        private void gridViewMappings_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            switch (e.Column.FieldName)
            {
                case "ExistingTableName":
                    // The new item row gets the table picker. Existing rows show only the remove
                    // button, so their table can't be changed once added.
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
                        // Null keeps the column's default editor, so the old ID is typed only in
                        // the new item row. Existing rows get a read-only editor.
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
        /// Setting e.Valid to false keeps the row uncommitted, so it never joins m_gridMappings.
        /// </summary>
        private void gridViewMappings_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            // Only the new item row is checked, since cells of existing rows can't be edited.
            if (gridViewMappings.IsNewItemRow(e.RowHandle))
            {
                TableMapping mapping = e.Row as TableMapping;
                // A row object of another type is rejected without error text.
                if (null == mapping)
                {
                    e.Valid = false;
                    return;
                }
                // Checks stop at the first failure, so a row with no table and ID -3 reports only
                // the missing table.
                if (string.IsNullOrEmpty(mapping.ExistingTableName))
                {
                    e.Valid = false;
                    e.ErrorText = "Existing table must be selected";
                    return;
                }
                // Zero is accepted as an ID.
                if (mapping.OldTableId < 0)
                {
                    e.Valid = false;
                    e.ErrorText = "Table ID cannot be negative";
                    return;
                }
            }
        }

        /// <summary>
        /// Checks a value typed into an editor before it is posted to the cell.
        /// </summary>
        private void gridViewMappings_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            // Only validations raised by a column view are handled.
            if (!(e is DevExpress.XtraGrid.Views.Base.ColumnViewValidateEditorEventArgs))
                return;

            // Matched by column name, so only the old ID column is checked and the table picker
            // passes unchecked.
            if (gridViewMappings.FocusedColumn.Name == colOldTableID.Name)
            {
                int id = 0;
                // On a parse failure id stays 0, so the negative check below does not replace the
                // error text.
                if (!int.TryParse(e.Value.ToString(), out id))
                {
                    e.Valid = false;
                    e.ErrorText = "Table ID must be a number";
                }
                // Example: "abc" fails to parse and gets only the number error, while "-4" parses
                // to -4 and gets the negative error.
                if (id < 0)
                {
                    e.Valid = false;
                    e.ErrorText = "Table ID cannot be negative";
                }
            }
        }

        private void LoadDatabaseTables()
        {
            // Names are added in the order UserTableNames gives them, and that order is what the
            // picker lists.
            foreach (SelsaRen.Engine.TableName table in m_project.Database.UserTableNames)
            {
                btnCombo.Items.Add(table.Name);
            }
        }

        /// <summary>
        /// Set icons whose can't be define in Resource file by using IconLibraryResource useful only for images which comes from image converter
        /// </summary>
        private void SetIcons()
        {
            // Set in code because these images come from the shared icon set, not from the
            // resource file.
            WarningLabel.Appearance.Image = IconsExtensions.Small(SelsaRen.Common.UI.Icons.WarningMessage);
            // Buttons[0] is the single glyph button that InitializeComponent adds to btnRemove.
            btnRemove.Buttons[0].ImageOptions.Image = IconsExtensions.Grid(SelsaRen.Common.UI.Icons.TrashDel20x20);
            btnCombo.ContextImageOptions.Image = IconsExtensions.Grid(SelsaRen.Common.UI.Icons.OpenFolder20x20);
        }
        /// <summary>
        /// Updates the log project table mappings from the database
        /// </summary>
        private void UpdateProjectFromDatabase()
        {
            // Returns without changes if any part is missing.
            if (m_project == null ||
                m_project.Database == null ||
                m_project.TableMappings == null)
            {
                return;
            }

            // The project list is rebuilt from scratch, each entry a new object with the same pair
            // of IDs.
            m_project.TableMappings.Clear();
            // Each engine mapping keeps the same old and new ID, so the project ends up with the
            // same pairs the database holds.
            foreach (SelsaRen.Engine.Database.TableMapping tableMapping in m_project.Database.TableMappings)
            {
                m_project.TableMappings.Add(new SelsaRen.Engine.Database.TableMapping
                {
                    oldTableId = tableMapping.oldTableId,
                    newTableId = tableMapping.newTableId,
                });
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base class releases the child controls added in InitializeComponent.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the grid above the warning label and wires the grid and button events to the
        /// handlers above. It puts the new item row at the top, shows editor buttons always and
        /// hides grouping, filtering and the column menus.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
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
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(688, 457);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl1";
            // 
            // WarningLabel
            // 
            this.WarningLabel.Appearance.Options.UseImage = true;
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
            this.colOldTableID.MinWidth = 60;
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
            this.colExistingUserTable.MinWidth = 60;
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
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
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
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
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
    }
}
