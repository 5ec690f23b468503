/*
 * A wizard step that offers four ways to view results as a single-column gallery; clicking an item
 * stores the matching ResultOptions on the wizard Model and advances to the next step. The
 * constructor builds the gallery, then overwrites each item's image, caption and description by
 * its position in group 0, and hides the before-after and export items according to
 * ApplicationFeatures flags. Clicks are mapped by the item's Value rather than its position, so
 * the text follows item order while the chosen option follows Value.
 */
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Log;
using SelsaRen.Log.Classes;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Ribbon.Gallery;

namespace SelsaRen.LogRecover.Controls.Wizard
{
    public class SelectOutputTlog : WizardBase
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.Ribbon.GalleryControl gcMain;
        private DevExpress.XtraBars.Ribbon.GalleryControlClient galleryControlClient1;

        public SelectOutputTlog()
        {
            // Must run first because the gallery items are created here.
            InitializeComponent();
            // SetIcons and ApplyUILanguage both address items by position. If the items in
            // InitializeComponent are reordered, icons and text move with position while the click
            // mapping still follows Value, so the two can disagree.
            SetIcons();
            ApplyUILanguage();
            // Indexes follow the designer's item order: 2 is the before-after report, 3 is export.
            // Unlicensed options are hidden, not removed, so the indexes stay stable.
            gcMain.Gallery.Groups[0].Items[2].Visible = ApplicationFeatures.HasBeforeAfter;
            gcMain.Gallery.Groups[0].Items[3].Visible = ApplicationFeatures.HasExport;
        }

        private void SetIcons()
        {
            gcMain.Gallery.Groups[0].Items[0].Image = Icons.Eye.Large();
            gcMain.Gallery.Groups[0].Items[1].Image = Icons.UndoRedo.Large();
            gcMain.Gallery.Groups[0].Items[2].Image = Icons.Notepad.Large();
            gcMain.Gallery.Groups[0].Items[3].Image = Icons.Export.Large();
        }

        #region overrides

        public override string HeaderText
        {
            get { return SelsaRen.Log.Properties.GuiStrings.ResultViewingOptions; }
        }

        /// <summary>
        /// Clicking a gallery item advances the wizard, so no Next button is shown.
        /// </summary>
        public override bool ShowNext
        {
            get { return false; }
        }

        #endregion

        #region Public methods

        public void FocusFirst()
        {
            // Gives keyboard focus to the gallery, the only child control and the one with
            // TabIndex 0.
            gcMain.Focus();
        }

        #endregion

        #region Private methods

        private void ApplyUILanguage()
        {
            // The English captions and descriptions assigned in InitializeComponent are replaced
            // here on every construction.
            gcMain.Gallery.Groups[0].Items[0].Caption = SelsaRen.Log.Properties.GuiStrings.OpenResultsInGrid;
            gcMain.Gallery.Groups[0].Items[0].Description = SelsaRen.Log.Properties.GuiStrings.OpenResultsInGridDescription;
            gcMain.Gallery.Groups[0].Items[1].Caption = SelsaRen.Log.Properties.GuiStrings.UndoRedo;
            gcMain.Gallery.Groups[0].Items[1].Description = SelsaRen.Log.Properties.GuiStrings.UndoRedoDescription;
            gcMain.Gallery.Groups[0].Items[2].Caption = SelsaRen.Log.Properties.GuiStrings.CreateBeforeAfterReport;
            gcMain.Gallery.Groups[0].Items[2].Description = SelsaRen.Log.Properties.GuiStrings.CreateBeforeAfterReportDescription;
            gcMain.Gallery.Groups[0].Items[3].Caption = SelsaRen.Log.Properties.GuiStrings.ExportResultsToFile;
            gcMain.Gallery.Groups[0].Items[3].Description = SelsaRen.Log.Properties.GuiStrings.ExportResultsToFileDescription;
        }

        private void gcMain_ItemClick(object sender, DevExpress.XtraBars.Ribbon.GalleryItemClickEventArgs e)
        {
            ResultOptions selectedOption = ResultOptions.Grid;

            // Dispatches on the Value set on each item in InitializeComponent, not on its
            // position, so reordering items keeps the mapping. The cast requires Value to hold a
            // boxed int. Any other value returns without choosing an option or advancing.
            switch ((int)e.Item.Value)
            {
                case 0:
                    selectedOption = ResultOptions.Grid;
                    break;
                case 1:
                    selectedOption = ResultOptions.UndoRedo;
                    break;
                case 2:
                    selectedOption = ResultOptions.BeforeAfter;
                    break;
                case 3:
                    selectedOption = ResultOptions.Export;
                    break;
                default:
                    return;
            }

            // The option is recorded before GoNext so the next step can read it.
            Model.ResultOptionSelected(selectedOption);
            Model.GoNext();
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer's component container when disposing managed resources, then lets
        /// the base class release its own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ColumnCount 1 with RowCount 4 stacks the four items vertically. The Value 0 to 3 set on
        /// each item is what gcMain_ItemClick switches on, and the ItemClick handler is attached
        /// here, so clicks work only after this method has run.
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
            this.gcMain.Cursor = System.Windows.Forms.Cursors.Default;
            this.gcMain.DesignGalleryGroupIndex = 0;
            this.gcMain.DesignGalleryItemIndex = 0;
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
            this.gcMain.Gallery.AutoSize = DevExpress.XtraBars.Ribbon.GallerySizeMode.Default;
            this.gcMain.Gallery.BackColor = System.Drawing.Color.Transparent;
            this.gcMain.Gallery.ColumnCount = 1;
            this.gcMain.Gallery.DistanceBetweenItems = 30;
            this.gcMain.Gallery.DistanceItemCaptionToDescription = 20;
            this.gcMain.Gallery.DistanceItemImageToText = 10;
            this.gcMain.Gallery.DrawImageBackground = false;
            this.gcMain.Gallery.FirstItemVertAlignment = DevExpress.XtraBars.Ribbon.Gallery.GalleryItemAlignment.Stretch;
            this.gcMain.Gallery.FixedImageSize = false;
            galleryItemGroup1.Caption = "Main";
            galleryItem1.Caption = "Open results in grid";
            galleryItem1.Description = "Display results in a grid which allows additional filtering and export options";
            galleryItem1.Value = 0;
            galleryItem2.Caption = "Undo/Redo";
            galleryItem2.Description = "Create Undo or Redo SQL script";
            galleryItem2.Value = 1;
            galleryItem3.Caption = "Before-After report";
            galleryItem3.Description = "Create Before-After report as SQL, SQL Bulk, XML, HTML or save it directly to database";
            galleryItem3.Value = 2;
            galleryItem4.Caption = "Export results to file or database";
            galleryItem4.Description = "Export data to SQL, SQL Bulk, XML, HTML, CSV or directly to database";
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
            this.gcMain.Gallery.ScaleImages = DevExpress.Utils.DefaultBoolean.False;
            this.gcMain.Gallery.ShowGroupCaption = false;
            this.gcMain.Gallery.ShowItemText = true;
            this.gcMain.Gallery.ShowScrollBar = DevExpress.XtraBars.Ribbon.Gallery.ShowScrollBar.Show;
            this.gcMain.Gallery.StretchItems = true;
            this.gcMain.Gallery.ItemClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.gcMain_ItemClick);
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
            // SelectOutputTlog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.gcMain);
            this.Name = "SelectOutputTlog";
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
