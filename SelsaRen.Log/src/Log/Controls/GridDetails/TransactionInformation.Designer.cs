namespace SelsaRen.Log.Controls.GridDetails
{
    partial class TransactionInformation
    {
        /// <summary>
        /// Required designer variable
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout of the control
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDetailsUnavailable = new DevExpress.XtraEditors.LabelControl();
            this.gridTransactionInformations = new DevExpress.XtraGrid.GridControl();
            this.gridViewTransactionInformations = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridTransactionInformations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTransactionInformations)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDetailsUnavailable
            // 
            this.lblDetailsUnavailable.Appearance.Options.UseTextOptions = true;
            this.lblDetailsUnavailable.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblDetailsUnavailable.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDetailsUnavailable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDetailsUnavailable.Location = new System.Drawing.Point(0, 0);
            this.lblDetailsUnavailable.Name = "lblDetailsUnavailable";
            this.lblDetailsUnavailable.Size = new System.Drawing.Size(718, 340);
            this.lblDetailsUnavailable.TabIndex = 1;
            this.lblDetailsUnavailable.Text = "No data available for selected operation.";
            // 
            // gridTransactionInformations
            // 
            this.gridTransactionInformations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridTransactionInformations.Location = new System.Drawing.Point(0, 0);
            this.gridTransactionInformations.MainView = this.gridViewTransactionInformations;
            this.gridTransactionInformations.Name = "gridTransactionInformations";
            this.gridTransactionInformations.Size = new System.Drawing.Size(718, 340);
            this.gridTransactionInformations.TabIndex = 2;
            this.gridTransactionInformations.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewTransactionInformations});
            // 
            // gridViewTransactionInformations
            // 
            this.gridViewTransactionInformations.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colValue});
            this.gridViewTransactionInformations.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewTransactionInformations.GridControl = this.gridTransactionInformations;
            this.gridViewTransactionInformations.Name = "gridViewTransactionInformations";
            this.gridViewTransactionInformations.OptionsBehavior.Editable = false;
            this.gridViewTransactionInformations.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewTransactionInformations.OptionsView.ColumnAutoWidth = false;
            this.gridViewTransactionInformations.OptionsView.ShowColumnHeaders = false;
            this.gridViewTransactionInformations.OptionsView.ShowGroupPanel = false;
            this.gridViewTransactionInformations.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewTransactionInformations.OptionsView.ShowIndicator = false;
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "ColumnName";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // colValue
            // 
            this.colValue.Caption = "Value";
            this.colValue.FieldName = "ColumnValue";
            this.colValue.Name = "colValue";
            this.colValue.Visible = true;
            this.colValue.VisibleIndex = 1;
            // 
            // TransactionInformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lblDetailsUnavailable);
            this.Controls.Add(this.gridTransactionInformations);
            this.Name = "TransactionInformation";
            this.Size = new System.Drawing.Size(718, 340);
            ((System.ComponentModel.ISupportInitialize)(this.gridTransactionInformations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTransactionInformations)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.LabelControl lblDetailsUnavailable;
        private DevExpress.XtraGrid.GridControl gridTransactionInformations;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewTransactionInformations;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colValue;
    }
}
