namespace SelsaRen.Log.Gui.Controls.GridDetails
{
    partial class OperationDetails
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            this.lblDetailsUnavailable = new DevExpress.XtraEditors.LabelControl();
            this.gridDmlDetails = new DevExpress.XtraGrid.GridControl();
            this.gridViewDmlDetails = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colField = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOldValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.valueButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colNewValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.newValueButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gridDdlDetails = new DevExpress.XtraGrid.GridControl();
            this.gridViewDdlDetails = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.gridDmlDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDmlDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.newValueButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDdlDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDdlDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDetailsUnavailable
            // 
            this.lblDetailsUnavailable.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblDetailsUnavailable.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDetailsUnavailable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDetailsUnavailable.Location = new System.Drawing.Point(0, 0);
            this.lblDetailsUnavailable.Name = "lblDetailsUnavailable";
            this.lblDetailsUnavailable.Size = new System.Drawing.Size(681, 298);
            this.lblDetailsUnavailable.TabIndex = 0;
            this.lblDetailsUnavailable.Text = "No data available for selected operation.";
            // 
            // gridDmlDetails
            // 
            this.gridDmlDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDmlDetails.Location = new System.Drawing.Point(0, 0);
            this.gridDmlDetails.MainView = this.gridViewDmlDetails;
            this.gridDmlDetails.Name = "gridDmlDetails";
            this.gridDmlDetails.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.newValueButtonEdit,
            this.valueButtonEdit});
            this.gridDmlDetails.Size = new System.Drawing.Size(681, 298);
            this.gridDmlDetails.TabIndex = 1;
            this.gridDmlDetails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDmlDetails});
            // 
            // gridViewDmlDetails
            // 
            this.gridViewDmlDetails.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colField,
            this.colType,
            this.colOldValue,
            this.colNewValue});
            this.gridViewDmlDetails.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewDmlDetails.GridControl = this.gridDmlDetails;
            this.gridViewDmlDetails.Name = "gridViewDmlDetails";
            this.gridViewDmlDetails.OptionsCustomization.AllowFilter = false;
            this.gridViewDmlDetails.OptionsCustomization.AllowGroup = false;
            this.gridViewDmlDetails.OptionsMenu.EnableColumnMenu = false;
            this.gridViewDmlDetails.OptionsMenu.EnableFooterMenu = false;
            this.gridViewDmlDetails.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewDmlDetails.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewDmlDetails.OptionsView.ColumnAutoWidth = false;
            this.gridViewDmlDetails.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridViewDmlDetails.OptionsView.ShowGroupPanel = false;
            this.gridViewDmlDetails.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewDmlDetails.OptionsView.ShowIndicator = false;
            this.gridViewDmlDetails.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridViewDmlDetails_RowCellStyle);
            // 
            // colField
            // 
            this.colField.Caption = "Field";
            this.colField.FieldName = "Field";
            this.colField.Name = "colField";
            this.colField.OptionsColumn.AllowEdit = false;
            this.colField.Visible = true;
            this.colField.VisibleIndex = 0;
            // 
            // colType
            // 
            this.colType.Caption = "Type";
            this.colType.FieldName = "Type";
            this.colType.Name = "colType";
            this.colType.OptionsColumn.AllowEdit = false;
            this.colType.Visible = true;
            this.colType.VisibleIndex = 1;
            // 
            // colOldValue
            // 
            this.colOldValue.Caption = "Old value";
            this.colOldValue.ColumnEdit = this.valueButtonEdit;
            this.colOldValue.FieldName = "Value";
            this.colOldValue.MaxWidth = 600;
            this.colOldValue.Name = "colOldValue";
            this.colOldValue.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colOldValue.Visible = true;
            this.colOldValue.VisibleIndex = 2;
            // 
            // valueButtonEdit
            // 
            this.valueButtonEdit.AutoHeight = false;
            this.valueButtonEdit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            serializableAppearanceObject1.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject1.Options.UseBackColor = true;
            serializableAppearanceObject2.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject2.Options.UseBackColor = true;
            serializableAppearanceObject3.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject3.Options.UseBackColor = true;
            serializableAppearanceObject4.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject4.Options.UseBackColor = true;
            this.valueButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::SelsaRen.Log.Gui.Properties.Resources.Find_small, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, true)});
            this.valueButtonEdit.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.valueButtonEdit.Name = "valueButtonEdit";
            this.valueButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.valueButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.valueButtonEdit_ButtonClick);
            // 
            // colNewValue
            // 
            this.colNewValue.Caption = "New value";
            this.colNewValue.ColumnEdit = this.newValueButtonEdit;
            this.colNewValue.FieldName = "NewValue";
            this.colNewValue.MaxWidth = 600;
            this.colNewValue.Name = "colNewValue";
            this.colNewValue.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colNewValue.Visible = true;
            this.colNewValue.VisibleIndex = 3;
            // 
            // newValueButtonEdit
            // 
            this.newValueButtonEdit.AutoHeight = false;
            serializableAppearanceObject5.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject5.Options.UseBackColor = true;
            serializableAppearanceObject6.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject6.Options.UseBackColor = true;
            serializableAppearanceObject7.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject7.Options.UseBackColor = true;
            serializableAppearanceObject8.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject8.Options.UseBackColor = true;
            this.newValueButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::SelsaRen.Log.Gui.Properties.Resources.Find_small, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, true)});
            this.newValueButtonEdit.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.newValueButtonEdit.Name = "newValueButtonEdit";
            this.newValueButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.newValueButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.newValueButtonEdit_ButtonClick);
            // 
            // gridDdlDetails
            // 
            this.gridDdlDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDdlDetails.Location = new System.Drawing.Point(0, 0);
            this.gridDdlDetails.MainView = this.gridViewDdlDetails;
            this.gridDdlDetails.Name = "gridDdlDetails";
            this.gridDdlDetails.Size = new System.Drawing.Size(681, 298);
            this.gridDdlDetails.TabIndex = 2;
            this.gridDdlDetails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDdlDetails});
            // 
            // gridViewDdlDetails
            // 
            this.gridViewDdlDetails.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewDdlDetails.GridControl = this.gridDdlDetails;
            this.gridViewDdlDetails.Name = "gridViewDdlDetails";
            this.gridViewDdlDetails.OptionsBehavior.Editable = false;
            this.gridViewDdlDetails.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewDdlDetails.OptionsView.ColumnAutoWidth = false;
            this.gridViewDdlDetails.OptionsView.ShowGroupPanel = false;
            this.gridViewDdlDetails.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewDdlDetails.OptionsView.ShowIndicator = false;
            // 
            // OperationDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridDmlDetails);
            this.Controls.Add(this.gridDdlDetails);
            this.Controls.Add(this.lblDetailsUnavailable);
            this.Name = "OperationDetails";
            this.Size = new System.Drawing.Size(681, 298);
            ((System.ComponentModel.ISupportInitialize)(this.gridDmlDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDmlDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.newValueButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDdlDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDdlDetails)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lblDetailsUnavailable;
        private DevExpress.XtraGrid.GridControl gridDmlDetails;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDmlDetails;
        private DevExpress.XtraGrid.Columns.GridColumn colField;
        private DevExpress.XtraGrid.Columns.GridColumn colType;
        private DevExpress.XtraGrid.Columns.GridColumn colOldValue;
        private DevExpress.XtraGrid.Columns.GridColumn colNewValue;
        private DevExpress.XtraGrid.GridControl gridDdlDetails;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDdlDetails;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit newValueButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit valueButtonEdit;
    }
}
