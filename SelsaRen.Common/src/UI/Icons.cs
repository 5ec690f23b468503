/*
 * Names the program's icons and turns each into an Image sized for where it is shown: 16 pixels
 * for small, grid, button, menu, status and ribbon uses, 24 for medium, 32 for large, and 48
 * through IconManager. Every one of these requests ends in PlaceholderImages.Create, which returns
 * a new transparent square bitmap, so callers never share an image. The overlay form of Small then
 * paints a coloured dot into one corner of that bitmap, sized and placed by the OverlaySize and
 * OverlayDock values.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using SelsaRen.Common.UI.Utils;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// The program's icon set, by name. The pictures themselves are not part of the sources: each
    /// one is drawn as a blank placeholder of the size its use asks for (see IconsExtensions).
    /// </summary>
    public enum Icons
    {
        About, Account, Add, AlertTriangle, ApplicationLogBlue, ApplicationRecoverBlue, Assembly,
        Auto_Size_Columns_Ribbon_16x16, BackupFile, Backup_Data_Ribbon_16x16, BallotBox, BallotBoxWithTick,
        Binoculars, Blobs_Deleted_Ribbon_16x16, Blobs_Ribbon_16x16, BlueSm, BuySmall, Certificate,
        CheckConstraint16_24, CliLarge, CloseOperation, ClusteredIndex, CommitSmall, Copy_Ribbon_16x16,
        CriticalErrorSmall, Csv, CsvLarge, CurvedArrowhead, CurvedArrowhead_1, Cylinders, DataType, Database,
        Database2, DatabaseColor, DatabaseCylinder, DatabaseFile, DatabaseRole, DatabaseSnapshot, DatabaseUser,
        Database_Status_16x16, Default, Default16_24, DefaultConstraint16_24, Delete, DeleteMinus,
        Details_Ribbon_16x16, DocumentWithBulk, DocumentWithLinesAndNumbers, DocumentWithPencil, DocumentWithSql,
        EvnoRo, Export, ExportMenu, ExportWizard, Export_BulkCopy_RibbonMenu_16x16, Export_CSV_RibbonMenu_16x16,
        Export_Database_RibbonMenu_16x16, Export_HTML_RibbonMenu_16x16, Export_SQLScript_RibbonMenu_16x16,
        Export_XML_RibbonMenu_16x16, Export_to_File_Ribbon_16x16, Eye, Field, File, Filter_Ribbon_16x16, Find861,
        Find_Ribbon_16x16, Folder, Function, Function16_24, Gears_24, GoToTable, Grid, GroupByNone, GroupByObject,
        GroupByOperation, HTML, HighPrioritySmall, Highlight_Ribbon_16x16, History_Ribbon_16x16, Html,
        ImportSelectedBackups, Index, Index16_24, InsertPlus, Key, Layer, LayoutSmallHorizontal, LayoutSmallVertical,
        ListWithCheckBox, ListWithStar, LoginCertificate, LowPrioritySmall, LowerOrEqualTo, MixedChangesSmall,
        NoBackups, NoteDocument, NoteDocumentWrite, Notepad, OpenFolder20x20, Open_2_Ribbon_16x16, Permission,
        Permission16_24, Plus, PrimaryKey16_24, Procedure, Procedure16_24, Question, Reconstruct, RedBallSmall,
        RedoColor, Redo_Ribbon_16x16, ReferencesConstraint16_24, Refresh, Refresh_Ribbon_16x16,
        Replace_Actions_Ribbon_16x16, ResizeHorizontal, Ribbon_03_Edit_16x16, Ribbon_04_New_16x16, Role16_24,
        Rollback, RowDelete, RowInsert, RowUpdate, Rows_Truncated_Ribbon_16x16, Rows_deleted_Ribbon_16x16, Rule,
        Rule16_24, Save_2_Ribbon_16x16, Save_As_RibbonMenu_16x16, Select_Columns_Ribbon_16x16, Sequence, Server,
        Server_Dropdown_Status_16x16, Settings_Ribbon_16x16, Sql, SqlBulk, SqlFile, SqlScript, Statistics,
        Statistics16_24, StatisticsUpdate, Stop, Substitute_Ribbon_16x16, Summary_Info_Status_16x16, Synonym, Table,
        Table16_24, TableBlob, TableTruncate, Table_Dropped_Ribbon_16x16, TransactionLogFile,
        Transaction_Information_Ribbon_16x16, TrashDel20x20, Trial_Status_16x16, Trigger, Trigger16_24, UndoColor,
        UndoRedo, Undo_Ribbon_16x16, UpdatePencil, User, View, View16_24, Warning, WarningMessage, WhiteFlagSmall,
        World_, Xml, XmlLarge, _24, delete_small_icon
    }

    /// <summary>A small sign drawn over an icon's corner (added, deleted, changed …).</summary>
    public enum Overlays { Add, Block, Check, Delete, Edit, Refresh }

    /// <summary>
    /// DrawOverlay asks only whether the corner is on the right and whether it is at the bottom,
    /// which gives one x and one y choice per value.
    /// </summary>
    public enum OverlayDock { BottomRight, BottomLeft, TopRight, TopLeft }

    /// <summary>
    /// Large makes the dot half the image width, Normal a third.
    /// </summary>
    public enum OverlaySize { Normal, Large }

    public enum BackColorType { Default, Transparent }

    /// <summary>The icon as an image in the size of each place it is shown.</summary>
    public static class IconsExtensions
    {
        public static Image Small(this Icons icon, BackColorType backColor = BackColorType.Default) => PlaceholderImages.Create(icon, 16, backColor);

        /// <summary>
        /// Create returns a Bitmap, so the cast holds; the dot is drawn into that same new image,
        /// which the caller then owns.
        /// </summary>
        public static Image Small(this Icons icon, Overlays overlay, OverlayDock dock, OverlaySize size, BackColorType backColor)
        {
            var image = (Bitmap)PlaceholderImages.Create(icon, 16, backColor);
            PlaceholderImages.DrawOverlay(image, overlay, dock, size);
            return image;
        }

        /// <summary>
        /// These six uses all ask for 16 pixels, so they return images of the same size; changing
        /// one number here changes only that use.
        /// </summary>
        public static Image Grid(this Icons icon) => PlaceholderImages.Create(icon, 16);
        public static Image Button(this Icons icon) => PlaceholderImages.Create(icon, 16);
        public static Image Menu(this Icons icon) => PlaceholderImages.Create(icon, 16);
        public static Image Status(this Icons icon) => PlaceholderImages.Create(icon, 16);
        public static Image Ribbon(this Icons icon) => PlaceholderImages.Create(icon, 16);
        public static Image RibbonMenu(this Icons icon) => PlaceholderImages.Create(icon, 16);
        public static Image Medium(this Icons icon) => PlaceholderImages.Create(icon, 24);
        public static Image Large(this Icons icon) => PlaceholderImages.Create(icon, 32);
    }
}

namespace SelsaRen.Common.UI.Utils
{
    /// <summary>Draws the blank stand-in pictures of the icon set.</summary>
    public static class PlaceholderImages
    {
        public static Image Create(Icons icon, int size, BackColorType backColor = BackColorType.Default)
        {
            // A new bitmap each time: callers own (and may dispose) what they get.
            var image = new Bitmap(size, size);
            using (var g = Graphics.FromImage(image))
                g.Clear(Color.Transparent);
            return image;
        }

        /// <summary>Marks the overlay corner with a small dot, so overlaid variants differ from the plain icon.</summary>
        public static void DrawOverlay(Bitmap image, Overlays overlay, OverlayDock dock, OverlaySize size)
        {
            // Integer division: a 16-pixel image gives d 5 for Normal and 8 for Large, so
            // BottomRight with Normal puts the dot at x 11 and y 11.
            int d = size == OverlaySize.Large ? image.Width / 2 : image.Width / 3;
            int x = dock == OverlayDock.BottomRight || dock == OverlayDock.TopRight ? image.Width - d : 0;
            int y = dock == OverlayDock.BottomRight || dock == OverlayDock.BottomLeft ? image.Height - d : 0;
            // Delete and Block are drawn red, Add and Check green, Edit and Refresh blue.
            Color color = overlay == Overlays.Delete || overlay == Overlays.Block ? Color.Firebrick
                : overlay == Overlays.Add || overlay == Overlays.Check ? Color.ForestGreen : Color.SteelBlue;
            using (var g = Graphics.FromImage(image))
            using (var brush = new SolidBrush(color))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Width and height are d - 1, so the far edge lands on the last pixel column and
                // row: 11 + 4 = 15 for a 16-pixel image.
                g.FillEllipse(brush, x, y, d - 1, d - 1);
            }
        }
    }
}

namespace SelsaRen.Common.UI.Controls.Activation
{
    /// <summary>Hands out the icon pictures in their full size (product logos of the about and activation screens).</summary>
    public class IconManager
    {
        /// <summary>
        /// One instance, created with the type and handed to every caller; it holds no state.
        /// </summary>
        public static IconManager Instance { get; } = new IconManager();

        /// <summary>
        /// A new 48-pixel bitmap on each call, like the other sizes.
        /// </summary>
        public Image GetImage(Icons icon) => PlaceholderImages.Create(icon, 48);
    }
}
