/*
 * Shows four result choices in a one-column gallery and reports the clicked one through
 * CommandButtonClicked. The constructor builds the designer layout, then overwrites each item's
 * caption and description with localized strings by position. A click maps the item's integer
 * Value to a ResultOptions member and raises the event.
 */
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Properties;

using DevExpress.XtraBars.Ribbon;


namespace SelsaRen.Log.Gui.Controls.Wizard
{
	public partial class Results : DevExpress.XtraEditors.XtraUserControl
	{

		/// <summary> 
		/// Initializes a new instance of the <see cref="Results"/> class.
		/// </summary>
		public Results()
		{
			InitializeComponent();
			// Must run after InitializeComponent, because it indexes Groups[0].Items[0] to
			// Items[3], which only exist once the designer code has built them.
			ApplyUILanguage();
		}

		/// <summary>
		/// Focuses control.
		/// </summary>
		public void FocusFirst()
		{
			gcMain.Focus();
		}

		/// <summary>
		/// Applies the UI language.
		/// </summary>
		private void ApplyUILanguage()
		{
			gcMain.Gallery.Groups[0].Items[0].Caption = GuiStrings.OpenResultsInGrid;
			gcMain.Gallery.Groups[0].Items[0].Description = GuiStrings.OpenResultsInGridDescription;
			gcMain.Gallery.Groups[0].Items[1].Caption = GuiStrings.UndoRedo;
			gcMain.Gallery.Groups[0].Items[1].Description = GuiStrings.UndoRedoDescription;
			gcMain.Gallery.Groups[0].Items[2].Caption = GuiStrings.CreateBeforeAfterReport;
			gcMain.Gallery.Groups[0].Items[2].Description = GuiStrings.CreateBeforeAfterReportDescription;
			gcMain.Gallery.Groups[0].Items[3].Caption = GuiStrings.ExportResultsToFile;
			gcMain.Gallery.Groups[0].Items[3].Description = GuiStrings.ExportResultsToFileDescription;
		}

		private void galleryControl1_Gallery_ItemClick(object sender, GalleryItemClickEventArgs e)
		{
			ResultOptions option = ResultOptions.Grid;

			// The designer gives the items Values 0 to 3; for example, clicking Undo/Redo (Value
			// 1) raises UndoRedo. Any other value returns without raising the event.
			switch ((int)e.Item.Value)
			{
				case 0:
					option = ResultOptions.Grid;
					break;
				case 1:
					option = ResultOptions.UndoRedo;
					break;
				case 2:
					option = ResultOptions.BeforeAfter;
					break;
				case 3:
					option = ResultOptions.Export;
					break;
				default:
					return;
			}

			// With no subscriber attached, the click does nothing.
			if (CommandButtonClicked != null)
			{
				CommandButtonClicked(option);
			}
		}
	}
}
