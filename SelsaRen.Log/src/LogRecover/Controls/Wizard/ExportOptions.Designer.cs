namespace SelsaRen.LogRecover.Controls.Wizard
{
    partial class ExportOptions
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup1 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem1 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem2 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem3 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem4 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem5 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem6 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem7 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem8 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            this.gcMain = new DevExpress.XtraBars.Ribbon.GalleryControl();
            this.galleryControlClient1 = new DevExpress.XtraBars.Ribbon.GalleryControlClient();
            this.txtPath = new DevExpress.XtraEditors.ButtonEdit();
            this.lblOutputPath = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.gtAutomationScript = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.chkExportUnchanged = new DevExpress.XtraEditors.CheckEdit();
            this.gtOptions = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.chkPaging = new DevExpress.XtraEditors.CheckEdit();
            this.udOperationsPerFile = new DevExpress.XtraEditors.SpinEdit();
            this.lblOperations = new DevExpress.XtraEditors.LabelControl();
            this.btnCreateAutomationScript = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).BeginInit();
            this.gcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath.Properties)).BeginInit();
            this.tlpButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkExportUnchanged.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPaging.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udOperationsPerFile.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gcMain
            // 
            this.gcMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tlpButtons.SetColumnSpan(this.gcMain, 3);
            this.gcMain.Controls.Add(this.galleryControlClient1);
            this.gcMain.Cursor = System.Windows.Forms.Cursors.Default;
            this.gcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // 
            // 
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Hovered.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Hovered.Options.UseFont = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Hovered.Options.UseTextOptions = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Hovered.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Normal.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseFont = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseTextOptions = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Normal.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Pressed.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Pressed.Options.UseFont = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Pressed.Options.UseTextOptions = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Pressed.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Hovered.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Hovered.Options.UseFont = true;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Hovered.Options.UseTextOptions = true;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Hovered.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Normal.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Normal.Options.UseFont = true;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Normal.Options.UseTextOptions = true;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Normal.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Pressed.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Pressed.Options.UseFont = true;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Pressed.Options.UseTextOptions = true;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Pressed.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gcMain.Gallery.AutoSize = DevExpress.XtraBars.Ribbon.GallerySizeMode.Vertical;
            this.gcMain.Gallery.BackColor = System.Drawing.Color.Transparent;
            this.gcMain.Gallery.ColumnCount = 1;
            this.gcMain.Gallery.DistanceItemImageToText = 10;
            this.gcMain.Gallery.DrawImageBackground = false;
            this.gcMain.Gallery.FixedImageSize = false;
            galleryItemGroup1.Caption = "Main";
            galleryItem1.Caption = "Undo (Rollback) script";
            galleryItem1.Value = 0;
            galleryItem2.Caption = "Redo (Reconstruct) script";
            galleryItem2.Value = 1;
            galleryItem3.Caption = "SQL script file";
            galleryItem3.Value = 2;
            galleryItem4.Caption = "SQL bulk files";
            galleryItem4.Value = 3;
            galleryItem5.Caption = "XML file";
            galleryItem5.Value = 4;
            galleryItem6.Caption = "HTML file";
            galleryItem6.Value = 5;
            galleryItem7.Caption = "CSV file";
            galleryItem7.Value = 6;
            galleryItem8.Caption = "Export to database";
            galleryItem8.Value = 7;
            galleryItemGroup1.Items.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItem[] {
            galleryItem1,
            galleryItem2,
            galleryItem3,
            galleryItem4,
            galleryItem5,
            galleryItem6,
            galleryItem7,
            galleryItem8});
            this.gcMain.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            galleryItemGroup1});
            this.gcMain.Gallery.ItemCheckMode = DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode.SingleRadio;
            this.gcMain.Gallery.ItemImageLayout = DevExpress.Utils.Drawing.ImageLayoutMode.Default;
            this.gcMain.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Left;
            this.gcMain.Gallery.RowCount = 8;
            this.gcMain.Gallery.ScaleImages = DevExpress.Utils.DefaultBoolean.False;
            this.gcMain.Gallery.ShowGroupCaption = false;
            this.gcMain.Gallery.ShowItemText = true;
            this.gcMain.Gallery.ShowScrollBar = DevExpress.XtraBars.Ribbon.Gallery.ShowScrollBar.Show;
            this.gcMain.Gallery.StretchItems = true;
            this.gcMain.Gallery.ItemCheckedChanged += new DevExpress.XtraBars.Ribbon.GalleryItemEventHandler(this.gcMain_Gallery_ItemCheckedChanged);
            this.gcMain.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.gcMain.Location = new System.Drawing.Point(23, 3);
            this.gcMain.Margin = new System.Windows.Forms.Padding(23, 3, 3, 3);
            this.gcMain.Name = "gcMain";
            this.gcMain.Size = new System.Drawing.Size(334, 266);
            this.gcMain.TabIndex = 1;
            // 
            // galleryControlClient1
            // 
            this.galleryControlClient1.GalleryControl = this.gcMain;
            this.galleryControlClient1.Location = new System.Drawing.Point(0, 0);
            this.galleryControlClient1.Size = new System.Drawing.Size(334, 10000);
            // 
            // txtPath
            // 
            this.tlpButtons.SetColumnSpan(this.txtPath, 3);
            this.txtPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtPath.Location = new System.Drawing.Point(23, 360);
            this.txtPath.Margin = new System.Windows.Forms.Padding(23, 3, 3, 3);
            this.txtPath.Name = "txtPath";
            this.txtPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.txtPath.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEdit1_Properties_ButtonClick);
            this.txtPath.Size = new System.Drawing.Size(334, 20);
            this.txtPath.TabIndex = 2;
            this.txtPath.TextChanged += new System.EventHandler(this.txtPath_TextChanged);
            // 
            // lblOutputPath
            // 
            this.lblOutputPath.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOutputPath.Appearance.Options.UseFont = true;
            this.lblOutputPath.AutoSize = true;
            this.lblOutputPath.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblOutputPath.BottomSpacing = false;
            this.tlpButtons.SetColumnSpan(this.lblOutputPath, 2);
            this.lblOutputPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOutputPath.Image = null;
            this.lblOutputPath.Location = new System.Drawing.Point(3, 330);
            this.lblOutputPath.Name = "lblOutputPath";
            this.lblOutputPath.Size = new System.Drawing.Size(191, 24);
            this.lblOutputPath.TabIndex = 5;
            this.lblOutputPath.Title = "Path";
            this.lblOutputPath.TopSpacing = false;
            // 
            // tlpButtons
            // 
            this.tlpButtons.AutoSize = true;
            this.tlpButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpButtons.ColumnCount = 4;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Controls.Add(this.gtAutomationScript, 0, 6);
            this.tlpButtons.Controls.Add(this.gcMain, 0, 0);
            this.tlpButtons.Controls.Add(this.txtPath, 0, 4);
            this.tlpButtons.Controls.Add(this.lblOutputPath, 0, 3);
            this.tlpButtons.Controls.Add(this.chkExportUnchanged, 0, 2);
            this.tlpButtons.Controls.Add(this.gtOptions, 0, 1);
            this.tlpButtons.Controls.Add(this.chkPaging, 0, 5);
            this.tlpButtons.Controls.Add(this.udOperationsPerFile, 1, 5);
            this.tlpButtons.Controls.Add(this.lblOperations, 2, 5);
            this.tlpButtons.Controls.Add(this.btnCreateAutomationScript, 0, 7);
            this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButtons.Location = new System.Drawing.Point(0, 0);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 9;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.Size = new System.Drawing.Size(1089, 540);
            this.tlpButtons.TabIndex = 11;
            // 
            // gtAutomationScript
            // 
            this.gtAutomationScript.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gtAutomationScript.Appearance.Options.UseFont = true;
            this.gtAutomationScript.AutoSize = true;
            this.gtAutomationScript.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtAutomationScript.BottomSpacing = false;
            this.tlpButtons.SetColumnSpan(this.gtAutomationScript, 2);
            this.gtAutomationScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gtAutomationScript.Image = null;
            this.gtAutomationScript.Location = new System.Drawing.Point(3, 412);
            this.gtAutomationScript.Name = "gtAutomationScript";
            this.gtAutomationScript.Size = new System.Drawing.Size(191, 24);
            this.gtAutomationScript.TabIndex = 18;
            this.gtAutomationScript.Title = "Automation script";
            this.gtAutomationScript.TopSpacing = false;
            // 
            // chkExportUnchanged
            // 
            this.chkExportUnchanged.AutoSizeInLayoutControl = true;
            this.tlpButtons.SetColumnSpan(this.chkExportUnchanged, 3);
            this.chkExportUnchanged.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkExportUnchanged.Location = new System.Drawing.Point(23, 305);
            this.chkExportUnchanged.Margin = new System.Windows.Forms.Padding(23, 3, 3, 3);
            this.chkExportUnchanged.Name = "chkExportUnchanged";
            this.chkExportUnchanged.Properties.Caption = "Export unchanged fields in update statements";
            this.chkExportUnchanged.Size = new System.Drawing.Size(244, 19);
            this.chkExportUnchanged.TabIndex = 12;
            this.chkExportUnchanged.CheckedChanged += new System.EventHandler(this.chkExportUnchanged_CheckedChanged);
            // 
            // gtOptions
            // 
            this.gtOptions.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gtOptions.Appearance.Options.UseFont = true;
            this.gtOptions.AutoSize = true;
            this.gtOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtOptions.BottomSpacing = false;
            this.tlpButtons.SetColumnSpan(this.gtOptions, 2);
            this.gtOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gtOptions.Image = null;
            this.gtOptions.Location = new System.Drawing.Point(3, 275);
            this.gtOptions.Name = "gtOptions";
            this.gtOptions.Size = new System.Drawing.Size(191, 24);
            this.gtOptions.TabIndex = 5;
            this.gtOptions.Title = "Options";
            this.gtOptions.TopSpacing = false;
            this.gtOptions.Visible = false;
            // 
            // chkPaging
            // 
            this.chkPaging.AutoSizeInLayoutControl = true;
            this.chkPaging.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkPaging.Location = new System.Drawing.Point(23, 386);
            this.chkPaging.Margin = new System.Windows.Forms.Padding(23, 3, 3, 3);
            this.chkPaging.Name = "chkPaging";
            this.chkPaging.Properties.Caption = "Split files every";
            this.chkPaging.Size = new System.Drawing.Size(98, 20);
            this.chkPaging.TabIndex = 14;
            this.chkPaging.CheckedChanged += new System.EventHandler(this.chkPaging_CheckedChanged);
            // 
            // udOperationsPerFile
            // 
            this.udOperationsPerFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.udOperationsPerFile.EditValue = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.udOperationsPerFile.Location = new System.Drawing.Point(127, 386);
            this.udOperationsPerFile.Name = "udOperationsPerFile";
            this.udOperationsPerFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.udOperationsPerFile.Properties.IsFloatValue = false;
            this.udOperationsPerFile.Properties.Mask.EditMask = "N00";
            this.udOperationsPerFile.Properties.MaxValue = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.udOperationsPerFile.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udOperationsPerFile.Size = new System.Drawing.Size(67, 20);
            this.udOperationsPerFile.TabIndex = 15;
            this.udOperationsPerFile.EditValueChanged += new System.EventHandler(this.udOperationsPerFile_EditValueChanged);
            // 
            // lblOperations
            // 
            this.lblOperations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOperations.Location = new System.Drawing.Point(200, 386);
            this.lblOperations.Name = "lblOperations";
            this.lblOperations.Size = new System.Drawing.Size(157, 20);
            this.lblOperations.TabIndex = 16;
            this.lblOperations.Text = "operations";
            // 
            // btnCreateAutomationScript
            // 
            this.btnCreateAutomationScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCreateAutomationScript.Location = new System.Drawing.Point(23, 442);
            this.btnCreateAutomationScript.Margin = new System.Windows.Forms.Padding(23, 3, 3, 3);
            this.btnCreateAutomationScript.Name = "btnCreateAutomationScript";
            this.btnCreateAutomationScript.Size = new System.Drawing.Size(98, 23);
            this.btnCreateAutomationScript.TabIndex = 17;
            this.btnCreateAutomationScript.Text = "Create";
            this.btnCreateAutomationScript.Click += new System.EventHandler(this.btnCreateAutomationScript_Click);
            // 
            // ExportOptions
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tlpButtons);
            this.Name = "ExportOptions";
            this.Size = new System.Drawing.Size(1089, 540);
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).EndInit();
            this.gcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtPath.Properties)).EndInit();
            this.tlpButtons.ResumeLayout(false);
            this.tlpButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkExportUnchanged.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPaging.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udOperationsPerFile.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraBars.Ribbon.GalleryControl gcMain;
        private DevExpress.XtraBars.Ribbon.GalleryControlClient galleryControlClient1;
        private DevExpress.XtraEditors.ButtonEdit txtPath;
        private SelsaRen.Common.UI.Controls.GroupTitle lblOutputPath;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        private DevExpress.XtraEditors.CheckEdit chkExportUnchanged;
        private SelsaRen.Common.UI.Controls.GroupTitle gtOptions;
        private DevExpress.XtraEditors.CheckEdit chkPaging;
        private DevExpress.XtraEditors.SpinEdit udOperationsPerFile;
        private DevExpress.XtraEditors.LabelControl lblOperations;
        private DevExpress.XtraEditors.SimpleButton btnCreateAutomationScript;
        private SelsaRen.Common.UI.Controls.GroupTitle gtAutomationScript;
    }
}
