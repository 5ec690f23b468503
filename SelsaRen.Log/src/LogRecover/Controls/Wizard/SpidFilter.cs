/*
 * Provides two wizard pages that edit the value lists of a LogProject's LogFilter: server process
 * IDs (SpidsToPass) and transaction descriptions (DescriptionsToPass). Each page binds a
 * BindingList of one-property row objects to a DevExpress grid. Assigning Project copies the
 * filter values into that list. UpdateProjectFromUI copies the rows back and marks the project
 * dirty. On each grid, the new-item row at the top gets a plain text editor, and every other row
 * gets a read-only button editor whose glyph deletes that row.
 */
namespace SelsaRen.LogRecover.Controls.Wizard
{
    using SelsaRen.Common.UI;
    using SelsaRen.Log.Classes;
    using SelsaRen.Log.Properties;
    using DevExpress.XtraEditors.Repository;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class SpidFilter : DevExpress.XtraEditors.XtraUserControl, ILogWizardControl
    {
        private LogProject m_project;
        /// <summary>
        /// Rows shown by gridSpid, kept as text so a half-typed entry can exist before it is
        /// parsed; a Project that is already set is the source for UpdateUIFromProject.
        /// </summary>
        private BindingList<Spid> m_spids = new BindingList<Spid>();

        public SpidFilter()
        {
            // InitializeComponent must run first, because SetIcons and the two grid assignments
            // touch objects it creates.
            InitializeComponent();
            SetIcons();
            gridSpid.DataSource = m_spids;
            gridViewSpid.NewItemRowText = GuiStrings.EnterServerProcessIDHere;
        }

        [Browsable(false)]
        public LogProject Project
        {
            get
            {
                return m_project;
            }
            set
            {
                m_project = value;
                // A null project is stored without refreshing, so the grid keeps its previous rows
                // until a non-null project is assigned.
                if (m_project != null)
                {
                    UpdateUIFromProject();
                }
            }
        }

        public bool CheckCorrectness()
        {
            // Needs no check here: the editor rejects bad input, and UpdateProjectFromUI drops
            // anything that still does not parse.
            return true;
        }

        public void UpdateProjectFromUI()
        {
            // Discards an uncommitted edit in the focused row, so only rows already added to
            // m_spids are read below. Requires Project to be set, as it is dereferenced at the
            // end.
            gridViewSpid.CancelUpdateCurrentRow();
            List<short> spids = new List<short>();
            // get only the good values
            foreach (Spid spid in m_spids)
            {
                int value;
                // Rows that fail to parse or fall outside 0–65535 are skipped without a message,
                // e.g. "abc" or "70000"; " 52 " is accepted as 52.
                if (int.TryParse(spid.Text.Trim(), out value) && value >= 0 && value <= 65535)
                {
                    spids.Add((short)value);
                }
            }
            // Replaces the whole array, so an empty grid writes an empty array rather than null.
            m_project.LogFilter.SpidsToPass = spids.ToArray();
            m_project.IsDirty = true;
        }

        public void UpdateUIFromProject()
        {
            // Clears first so repeated calls do not duplicate rows; a null SpidsToPass leaves the
            // grid empty.
            m_spids.Clear();
            if (m_project.LogFilter.SpidsToPass != null)
            {
                foreach (short spid in m_project.LogFilter.SpidsToPass)
                {
                    m_spids.Add(new Spid() { Text = spid.ToString() });
                }
            }
            gridSpid.RefreshDataSource();
        }

        private void gridViewSpid_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            // The new-item row needs a real text box for typing. Committed rows use btnRemove,
            // which is read-only, so values can be removed but not edited in place.
            if (e.RowHandle == DevExpress.XtraGrid.GridControl.NewItemRowHandle)
            {
                e.RepositoryItem = textEdit;
            }
            else
            {
                e.RepositoryItem = btnRemove;
            }
        }

        private void gridViewSpid_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            int value;
            // Marking the value invalid keeps the editor open with the error text, so values like
            // "-1" or "65536" never reach m_spids.
            if (!int.TryParse(e.Value.ToString(), out value) || value < 0 || value > 65535)
            {
                e.Valid = false;
                e.ErrorText = GuiStrings.SpidFilterValidationMessage;
            }
        }

        private void repositoryItemButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Deletes whichever row is focused, which relies on the clicked button's row being the
            // focused one.
            gridViewSpid.DeleteRow(gridViewSpid.FocusedRowHandle);
        }

        #region Helpers

        /// <summary>
        /// Set icons
        /// </summary>
        private void SetIcons()
        {
            // Buttons[0] is the single glyph button added in InitializeComponent, so this must run
            // after it.
            btnRemove.Buttons[0].ImageOptions.Image = Icons.delete_small_icon.Grid();
        }

        #endregion

        #region Component Designer generated code

        private IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGrid.GridControl gridSpid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSpid;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraGrid.Columns.GridColumn colSpids;
        private RepositoryItemButtonEdit btnRemove;
        private RepositoryItemTextEdit textEdit;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout control hosting the grid. Its one column binds field "Text", with
        /// btnRemove as the default editor, and the grid view's handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.gridSpid = new DevExpress.XtraGrid.GridControl();
            this.gridViewSpid = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSpids = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnRemove = new RepositoryItemButtonEdit();
            this.textEdit = new RepositoryItemTextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((ISupportInitialize)(this.gridSpid)).BeginInit();
            ((ISupportInitialize)(this.gridViewSpid)).BeginInit();
            ((ISupportInitialize)(this.btnRemove)).BeginInit();
            ((ISupportInitialize)(this.textEdit)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.gridSpid);
            this.layoutControl.Dock = DockStyle.Fill;
            this.layoutControl.Location = new Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(700, 270, 250, 350);
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new Size(572, 499);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl1";
            // 
            // gridSpid
            // 
            this.gridSpid.Location = new Point(2, 2);
            this.gridSpid.MainView = this.gridViewSpid;
            this.gridSpid.Name = "gridSpid";
            this.gridSpid.RepositoryItems.AddRange(new RepositoryItem[] {
            this.btnRemove,
            this.textEdit});
            this.gridSpid.Size = new Size(568, 495);
            this.gridSpid.TabIndex = 4;
            this.gridSpid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSpid});
            // 
            // gridViewSpid
            // 
            this.gridViewSpid.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSpids});
            this.gridViewSpid.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewSpid.GridControl = this.gridSpid;
            this.gridViewSpid.Name = "gridViewSpid";
            this.gridViewSpid.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewSpid.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewSpid.OptionsCustomization.AllowFilter = false;
            this.gridViewSpid.OptionsCustomization.AllowGroup = false;
            this.gridViewSpid.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewSpid.OptionsMenu.EnableColumnMenu = false;
            this.gridViewSpid.OptionsMenu.EnableFooterMenu = false;
            this.gridViewSpid.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewSpid.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewSpid.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            this.gridViewSpid.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridViewSpid.OptionsView.ShowGroupPanel = false;
            this.gridViewSpid.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewSpid.OptionsView.ShowIndicator = false;
            this.gridViewSpid.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridViewSpid_CustomRowCellEdit);
            this.gridViewSpid.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridViewSpid_ValidatingEditor);
            // 
            // colSpids
            // 
            this.colSpids.Caption = "Server process ID";
            this.colSpids.ColumnEdit = this.btnRemove;
            this.colSpids.FieldName = "Text";
            this.colSpids.Name = "colSpids";
            this.colSpids.Visible = true;
            this.colSpids.VisibleIndex = 0;
            // 
            // btnRemove
            // 
            this.btnRemove.AutoHeight = false;
            serializableAppearanceObject1.BackColor = Color.Transparent;
            serializableAppearanceObject1.Options.UseBackColor = true;
            serializableAppearanceObject2.BackColor = Color.Transparent;
            serializableAppearanceObject2.Options.UseBackColor = true;
            serializableAppearanceObject3.BackColor = Color.Transparent;
            serializableAppearanceObject3.Options.UseBackColor = true;
            serializableAppearanceObject4.BackColor = Color.Transparent;
            serializableAppearanceObject4.Options.UseBackColor = true;
            this.btnRemove.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.btnRemove.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.ReadOnly = true;
            this.btnRemove.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.btnRemove.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEdit_ButtonClick);
            // 
            // textEdit
            // 
            this.textEdit.AutoHeight = false;
            this.textEdit.Name = "textEdit";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup1.Location = new Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new Size(572, 499);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridSpid;
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(572, 499);
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // SpidFilter
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl);
            this.Name = "SpidFilter";
            this.Size = new Size(572, 499);
            ((ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((ISupportInitialize)(this.gridSpid)).EndInit();
            ((ISupportInitialize)(this.gridViewSpid)).EndInit();
            ((ISupportInitialize)(this.btnRemove)).EndInit();
            ((ISupportInitialize)(this.textEdit)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Nested types

        public class Spid
        {
            /// <summary>
            /// Column colSpids binds to this property by its name "Text".
            /// </summary>
            public string Text { get; set; }
        }

        #endregion
    }
    /// <summary>
    /// Same structure as SpidFilter, but entries are free text and are checked for blanks only when
    /// CheckCorrectness runs.
    /// </summary>
    public class DescriptionFilter : DevExpress.XtraEditors.XtraUserControl, ILogWizardControl
    {
        public DescriptionFilter()
        {
            InitializeComponent();
            SetIcons();
            gridDescriptions.DataSource = m_descriptions;
            gridViewDescriptions.NewItemRowText = GuiStrings.EnterTransactionDescriptionHere;
        }

        [Browsable(false)]
        public LogProject Project
        {
            get
            {
                return m_project;
            }
            set
            {
                m_project = value;
                if (m_project != null)
                {
                    UpdateUIFromProject();
                }
            }
        }

        public bool CheckCorrectness()
        {
            // Stops at the first row that is empty after trimming, shows a warning over the parent
            // control and returns false. For example, a row of "   " blocks the step.
            foreach (Description description in m_descriptions)
            {
                if (description.Text.Trim().Length == 0)
                {
                    SelsaRen.Common.UI.Forms.MetroMessage.Warning(this.Parent,  GuiStrings.DescriptionFilterValidationMessage, MessageBoxButtons.OK);
                    return false;
                }
            }
            return true;
        }

        public void UpdateProjectFromUI()
        {
            List<string> descriptions = new List<string>();
            foreach (Description description in m_descriptions)
            {
                descriptions.Add(description.Text);
            }
            // Text is stored untrimmed and in grid order, wrapped read-only; no validation happens
            // here, so CheckCorrectness is expected to run first.
            m_project.LogFilter.DescriptionsToPass = descriptions.AsReadOnly();
            m_project.IsDirty = true;
        }

        public void UpdateUIFromProject()
        {
            // Clears before refilling so repeated assignment of Project does not duplicate rows.
            m_descriptions.Clear();
            if (m_project.LogFilter.DescriptionsToPass != null)
            {
                foreach (string description in m_project.LogFilter.DescriptionsToPass)
                {
                    m_descriptions.Add(new Description() { Text = description });
                }
            }
            gridDescriptions.RefreshDataSource();
        }

        private void gridViewDescriptions_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            if (e.RowHandle == DevExpress.XtraGrid.GridControl.NewItemRowHandle)
            {
                // The text editor on the new-item row allows typing; committed rows get the
                // read-only remove button.
                e.RepositoryItem = textEdit;
            }
            else
            {
                e.RepositoryItem = btnRemove;
            }
        }

        private void repositoryItemButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Removes the focused row from the grid and thus from m_descriptions.
            gridViewDescriptions.DeleteRow(gridViewDescriptions.FocusedRowHandle);
        }

        #region Helpers

        /// <summary>
        /// Sets grid icons
        /// </summary>
        private void SetIcons()
        {
            btnRemove.Buttons[0].ImageOptions.Image = Icons.delete_small_icon.Grid();
        }

        #endregion

        #region Component Designer generated code

        private IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGrid.GridControl gridDescriptions;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDescriptions;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private RepositoryItemButtonEdit btnRemove;
        private RepositoryItemTextEdit textEdit;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.gridDescriptions = new DevExpress.XtraGrid.GridControl();
            this.gridViewDescriptions = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnRemove = new RepositoryItemButtonEdit();
            this.textEdit = new RepositoryItemTextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((ISupportInitialize)(this.gridDescriptions)).BeginInit();
            ((ISupportInitialize)(this.gridViewDescriptions)).BeginInit();
            ((ISupportInitialize)(this.btnRemove)).BeginInit();
            ((ISupportInitialize)(this.textEdit)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.gridDescriptions);
            this.layoutControl.Dock = DockStyle.Fill;
            this.layoutControl.Location = new Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new Size(572, 499);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl1";
            // 
            // gridDescriptions
            // 
            this.gridDescriptions.Location = new Point(2, 2);
            this.gridDescriptions.MainView = this.gridViewDescriptions;
            this.gridDescriptions.Name = "gridDescriptions";
            this.gridDescriptions.RepositoryItems.AddRange(new RepositoryItem[] {
            this.btnRemove,
            this.textEdit});
            this.gridDescriptions.Size = new Size(568, 495);
            this.gridDescriptions.TabIndex = 4;
            this.gridDescriptions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDescriptions});
            // 
            // gridViewDescriptions
            // 
            this.gridViewDescriptions.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDescription});
            this.gridViewDescriptions.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewDescriptions.GridControl = this.gridDescriptions;
            this.gridViewDescriptions.Name = "gridViewDescriptions";
            this.gridViewDescriptions.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewDescriptions.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewDescriptions.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewDescriptions.OptionsCustomization.AllowFilter = false;
            this.gridViewDescriptions.OptionsCustomization.AllowGroup = false;
            this.gridViewDescriptions.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewDescriptions.OptionsMenu.EnableColumnMenu = false;
            this.gridViewDescriptions.OptionsMenu.EnableFooterMenu = false;
            this.gridViewDescriptions.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewDescriptions.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewDescriptions.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewDescriptions.OptionsSelection.UseIndicatorForSelection = false;
            this.gridViewDescriptions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            this.gridViewDescriptions.OptionsView.ShowGroupPanel = false;
            this.gridViewDescriptions.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewDescriptions.OptionsView.ShowIndicator = false;
            this.gridViewDescriptions.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridViewDescriptions_CustomRowCellEdit);
            // 
            // colDescription
            // 
            this.colDescription.Caption = "Description";
            this.colDescription.ColumnEdit = this.btnRemove;
            this.colDescription.FieldName = "Text";
            this.colDescription.Name = "colDescription";
            this.colDescription.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 0;
            // 
            // btnRemove
            // 
            serializableAppearanceObject1.BackColor = Color.Transparent;
            serializableAppearanceObject1.Options.UseBackColor = true;
            serializableAppearanceObject2.BackColor = Color.Transparent;
            serializableAppearanceObject2.Options.UseBackColor = true;
            serializableAppearanceObject3.BackColor = Color.Transparent;
            serializableAppearanceObject3.Options.UseBackColor = true;
            serializableAppearanceObject4.BackColor = Color.Transparent;
            serializableAppearanceObject4.Options.UseBackColor = true;
            this.btnRemove.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.btnRemove.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.ReadOnly = true;
            this.btnRemove.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.btnRemove.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEdit_ButtonClick);
            // 
            // textEdit
            // 
            this.textEdit.Name = "textEdit";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup1.Location = new Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new Size(572, 499);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridDescriptions;
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(572, 499);
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // DescriptionFilter
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl);
            this.Name = "DescriptionFilter";
            this.Size = new Size(572, 499);
            ((ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((ISupportInitialize)(this.gridDescriptions)).EndInit();
            ((ISupportInitialize)(this.gridViewDescriptions)).EndInit();
            ((ISupportInitialize)(this.btnRemove)).EndInit();
            ((ISupportInitialize)(this.textEdit)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Declared after the designer region but used by the constructor, which is valid since
        /// field initializers run before constructor bodies.
        /// </summary>
        private LogProject m_project;
        private BindingList<Description> m_descriptions = new BindingList<Description>();

        /// <summary>
        /// Wrapper so colDescription can bind its "Text" field to a named property.
        /// </summary>
        public class Description
        {
            public string Text { get; set; }
        }
    }
}
