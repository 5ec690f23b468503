using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraBars.Ribbon;

namespace SelsaRen.Log.Gui.Controls.Wizard
{
	partial class Results
	{

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private GalleryControl gcMain;
		private GalleryControlClient galleryControlClient1;

		public event System.Action<SelsaRen.Log.Gui.Classes.ResultOptions> CommandButtonClicked;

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
			this.gcMain = new DevExpress.XtraBars.Ribbon.GalleryControl();
			this.galleryControlClient1 = new DevExpress.XtraBars.Ribbon.GalleryControlClient();
			((System.ComponentModel.ISupportInitialize)(this.gcMain)).BeginInit();
			this.gcMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// gcMain
			// 
			this.gcMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.gcMain.Controls.Add(this.galleryControlClient1);
			this.gcMain.DesignGalleryGroupIndex = 0;
			this.gcMain.DesignGalleryItemIndex = 0;
			this.gcMain.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gcMain.Gallery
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
			this.gcMain.Gallery.AutoSize = DevExpress.XtraBars.Ribbon.GallerySizeMode.None;
			this.gcMain.Gallery.BackColor = System.Drawing.Color.Transparent;
			this.gcMain.Gallery.ColumnCount = 1;
			this.gcMain.Gallery.DistanceBetweenItems = 30;
			this.gcMain.Gallery.DistanceItemCaptionToDescription = 20;
			this.gcMain.Gallery.DistanceItemImageToText = 10;
			this.gcMain.Gallery.DrawImageBackground = false;
			this.gcMain.Gallery.FirstItemVertAlignment = DevExpress.XtraBars.Ribbon.Gallery.GalleryItemAlignment.Far;
			this.gcMain.Gallery.FixedImageSize = false;
			galleryItemGroup1.Caption = "Main";
			galleryItem1.Caption = "Open results in grid";
			galleryItem1.Description = "Display results in a grid which allows additional filtering and export options";
			galleryItem1.Image = global::SelsaRen.Log.Gui.Properties.Resources.Grid_Wizzard;
			galleryItem1.Value = 0;
			galleryItem2.Caption = "Undo/Redo";
			galleryItem2.Description = "Create Undo or Redo SQL script";
			galleryItem2.Image = global::SelsaRen.Log.Gui.Properties.Resources.UndoScript;
			galleryItem2.Value = 1;
			galleryItem3.Caption = "Before-After report";
			galleryItem3.Description = "Create Before-After report as SQL, SQL Bulk, XML, HTML or save it directly to da" +
    "tabase";
			galleryItem3.Image = global::SelsaRen.Log.Gui.Properties.Resources.BeforeAfter;
			galleryItem3.Value = 2;
			galleryItem4.Caption = "Export results to file or database";
			galleryItem4.Description = "Export data to SQL, SQL Bulk, XML, HTML, CSV or directly to database";
			galleryItem4.Image = global::SelsaRen.Log.Gui.Properties.Resources.Table_Export;
			galleryItem4.Value = 3;
			galleryItemGroup1.Items.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItem[] {
            galleryItem1,
            galleryItem2,
            galleryItem3,
            galleryItem4});
			this.gcMain.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            galleryItemGroup1});
			this.gcMain.Gallery.ItemImageLayout = DevExpress.Utils.Drawing.ImageLayoutMode.Default;
			this.gcMain.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Left;
			this.gcMain.Gallery.RowCount = 4;
			this.gcMain.Gallery.ShowGroupCaption = false;
			this.gcMain.Gallery.ShowItemText = true;
			this.gcMain.Gallery.ShowScrollBar = DevExpress.XtraBars.Ribbon.Gallery.ShowScrollBar.Auto;
			this.gcMain.Gallery.StretchItems = true;
			this.gcMain.Gallery.ItemClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.galleryControl1_Gallery_ItemClick);
			this.gcMain.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.gcMain.Location = new System.Drawing.Point(20, 10);
			this.gcMain.Name = "gcMain";
			this.gcMain.Padding = new System.Windows.Forms.Padding(10, 40, 10, 40);
			this.gcMain.Size = new System.Drawing.Size(620, 452);
			this.gcMain.TabIndex = 0;
			// 
			// galleryControlClient1
			// 
			this.galleryControlClient1.GalleryControl = this.gcMain;
			this.galleryControlClient1.Location = new System.Drawing.Point(10, 40);
			this.galleryControlClient1.Size = new System.Drawing.Size(600, 354);
			// 
			// Results
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.gcMain);
			this.Name = "Results";
			this.Padding = new System.Windows.Forms.Padding(20, 10, 20, 20);
			this.Size = new System.Drawing.Size(660, 482);
			((System.ComponentModel.ISupportInitialize)(this.gcMain)).EndInit();
			this.gcMain.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
