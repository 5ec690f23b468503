namespace SelsaRen.Log.Gui.Controls.Project
{
    partial class ProcessToGrid
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.axFilter = new SelsaRen.Log.Gui.Controls.Filter.FilterMetro();
            this.axMainGrid = new SelsaRen.Log.Gui.Controls.Grid.MainGrid();
            this.axDetails = new SelsaRen.Log.Gui.Controls.GridDetails.Details();
            this.lcMain = new DevExpress.XtraLayout.LayoutControl();
            this.search = new SelsaRen.Log.Gui.Controls.Grid.Search();
            this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutFilter = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDetails = new DevExpress.XtraLayout.LayoutControlItem();
            this.detailsSplitter = new DevExpress.XtraLayout.SplitterItem();
            this.layoutSearch = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
            this.lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailsSplitter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSearch)).BeginInit();
            this.SuspendLayout();
            // 
            // axFilter
            // 
            this.axFilter.AutoScroll = true;
            this.axFilter.Location = new System.Drawing.Point(7, 362);
            this.axFilter.MinimumSize = new System.Drawing.Size(325, 0);
            this.axFilter.Name = "axFilter";
            this.axFilter.ProgressUpdate = null;
            this.axFilter.Size = new System.Drawing.Size(346, 130);
            this.axFilter.TabIndex = 0;
            // 
            // axMainGrid
            // 
            this.axMainGrid.Location = new System.Drawing.Point(357, 7);
            this.axMainGrid.Name = "axMainGrid";
            this.axMainGrid.Size = new System.Drawing.Size(732, 485);
            this.axMainGrid.TabIndex = 5;
            // 
            // axDetails
            // 
            this.axDetails.Location = new System.Drawing.Point(7, 508);
            this.axDetails.Name = "axDetails";
            this.axDetails.OperationDetailsVisible = true;
            this.axDetails.RedoScriptVisible = true;
            this.axDetails.RowHistoryVisible = true;
            this.axDetails.Size = new System.Drawing.Size(1082, 142);
            this.axDetails.TabIndex = 0;
            this.axDetails.TransactionInformationVisible = true;
            this.axDetails.UndoScriptVisible = true;
            // 
            // lcMain
            // 
            this.lcMain.AllowCustomization = false;
            this.lcMain.Controls.Add(this.search);
            this.lcMain.Controls.Add(this.axMainGrid);
            this.lcMain.Controls.Add(this.axDetails);
            this.lcMain.Controls.Add(this.axFilter);
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMain.Location = new System.Drawing.Point(0, 0);
            this.lcMain.Name = "lcMain";
            this.lcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(998, 432, 250, 350);
            this.lcMain.OptionsView.AutoSizeInLayoutControl = DevExpress.XtraLayout.AutoSizeModes.UseMinSizeAndGrow;
            this.lcMain.Root = this.lcgMain;
            this.lcMain.Size = new System.Drawing.Size(1093, 654);
            this.lcMain.TabIndex = 6;
            this.lcMain.Text = "layoutControl1";
            // 
            // search
            // 
            this.search.FindFirstRequired = true;
            this.search.Location = new System.Drawing.Point(7, 7);
            this.search.Name = "search";
            this.search.ProgressUpdate = null;
            this.search.Size = new System.Drawing.Size(346, 351);
            this.search.TabIndex = 6;
            // 
            // lcgMain
            // 
            this.lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgMain.GroupBordersVisible = false;
            this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutFilter,
            this.layoutDetails,
            this.detailsSplitter,
            this.layoutSearch});
            this.lcgMain.Location = new System.Drawing.Point(0, 0);
            this.lcgMain.Name = "lcgMain";
            this.lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 2, 5, 2);
            this.lcgMain.Size = new System.Drawing.Size(1093, 654);
            this.lcgMain.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.axMainGrid;
            this.layoutControlItem1.Location = new System.Drawing.Point(350, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(736, 489);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutFilter
            // 
            this.layoutFilter.Control = this.axFilter;
            this.layoutFilter.Location = new System.Drawing.Point(0, 355);
            this.layoutFilter.MaxSize = new System.Drawing.Size(350, 0);
            this.layoutFilter.MinSize = new System.Drawing.Size(350, 5);
            this.layoutFilter.Name = "layoutFilter";
            this.layoutFilter.Size = new System.Drawing.Size(350, 134);
            this.layoutFilter.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutFilter.TextSize = new System.Drawing.Size(0, 0);
            this.layoutFilter.TextVisible = false;
            // 
            // layoutDetails
            // 
            this.layoutDetails.Control = this.axDetails;
            this.layoutDetails.Location = new System.Drawing.Point(0, 501);
            this.layoutDetails.Name = "layoutDetails";
            this.layoutDetails.Size = new System.Drawing.Size(1086, 146);
            this.layoutDetails.TextSize = new System.Drawing.Size(0, 0);
            this.layoutDetails.TextVisible = false;
            // 
            // detailsSplitter
            // 
            this.detailsSplitter.AllowHotTrack = true;
            this.detailsSplitter.Location = new System.Drawing.Point(0, 489);
            this.detailsSplitter.Name = "detailsSplitter";
            this.detailsSplitter.Size = new System.Drawing.Size(1086, 12);
            // 
            // layoutSearch
            // 
            this.layoutSearch.Control = this.search;
            this.layoutSearch.Location = new System.Drawing.Point(0, 0);
            this.layoutSearch.MaxSize = new System.Drawing.Size(350, 0);
            this.layoutSearch.MinSize = new System.Drawing.Size(350, 337);
            this.layoutSearch.Name = "layoutSearch";
            this.layoutSearch.Size = new System.Drawing.Size(350, 355);
            this.layoutSearch.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutSearch.TextSize = new System.Drawing.Size(0, 0);
            this.layoutSearch.TextVisible = false;
            this.layoutSearch.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // ProcessToGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcMain);
            this.Name = "ProcessToGrid";
            this.Size = new System.Drawing.Size(1093, 654);
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
            this.lcMain.ResumeLayout(false);
            this.lcMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailsSplitter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSearch)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private SelsaRen.Log.Gui.Controls.Grid.MainGrid axMainGrid;
        private SelsaRen.Log.Gui.Controls.Filter.FilterMetro axFilter;
        private SelsaRen.Log.Gui.Controls.GridDetails.Details axDetails;
        private DevExpress.XtraLayout.LayoutControl lcMain;
        private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutFilter;
        private DevExpress.XtraLayout.LayoutControlItem layoutDetails;
        private DevExpress.XtraLayout.SplitterItem detailsSplitter;
        private SelsaRen.Log.Gui.Controls.Grid.Search search;
        private DevExpress.XtraLayout.LayoutControlItem layoutSearch;
    }
}
