/*
 * Lets the user pick one output for a log project (undo or redo script, SQL script or bulk files,
 * XML, HTML, CSV, or a database) and its target, writes that choice into the project, and shows
 * the matching console command line. SetProject stores the project and mode, then
 * UpdateUIFromProject restores the checked gallery item and path from the project's first output
 * or the last-used export, and OutputTypeChanged fills the path box. After that, gallery clicks,
 * browsing, typed path edits in file mode and the two check boxes lead to UpdateScript, which
 * rebuilds the project output through UpdateProjectFromUI and regenerates the script text.
 * ValidateData, called by Export and before saving a batch file, checks the path or test-connects
 * to the database, and for an existing file asks before overwriting. UpdateProjectFromUI,
 * UpdateUIFromProject and SetFileOverwrite read the project without a null check, so SetProject
 * must be called first.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Properties;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.Misc;
using ExportType = SelsaRen.Log.Gui.Classes.ExportType;

namespace SelsaRen.Log.Gui.Controls.Export
{
    /// <summary>
    /// Settings panel that turns the chosen output kind and its target (file path or database) into
    /// the project's single output, and shows the matching command-line batch script.
    /// </summary>
    public class ExportOptions : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Set while UpdateUIFromProject checks gallery items itself, so OutputTypeChanged does
        /// nothing until the whole selection is restored; it is cleared and OutputTypeChanged is
        /// called once at the end.
        /// </summary>
        private bool m_ignoreCheckedChanged;

        /// <summary>
        /// Connection info for the database output. It stays null until BrowseDatabase creates it
        /// or UpdateUIFromProject restores it from a database export. While it is null, the
        /// database choice adds no output to the project and ValidateData refuses it.
        /// </summary>
        private IDatabaseInfo m_outputDatabase;
        /// <summary>
        /// Output filename
        /// </summary>
        private string m_outputFilename;

        /// <summary>
        /// Set by SetProject. UpdateScript clears the script when this is null, but the methods
        /// that build or read outputs use it directly.
        /// </summary>
        private LogProject m_project;
        /// <summary>
        /// Chooses which gallery items are visible and which export class UpdateProjectFromUI
        /// builds for the checked item. A checked item with no case in that mode's switch adds no
        /// output.
        /// </summary>
        private ResultOptions m_resultOptions;

        /// <summary>
        /// Extensions appended by FillPathInfo. SQL is the starting value, so SQL script, SQL bulk,
        /// undo and redo outputs all end in .sql.
        /// </summary>
        private const string EXT_CSV = ".csv";
        private const string EXT_HTML = ".html";
        private const string EXT_SQL = ".sql";
        private const string EXT_XML = ".xml";
        /// <summary>
        /// Base names that FillPathInfo treats as generated and may replace when the type changes.
        /// UpdateUIFromProject builds its default name from the export base with a .out extension,
        /// which FillPathInfo then replaces.
        /// </summary>
        private const string FILENAME_EXPORT = "export";
        private const string FILENAME_REDO = "redo";
        private const string FILENAME_UNDO = "undo";
        /// <summary>
        /// While true, txtPath_TextChanged only rebuilds the script and skips copying the box text
        /// into m_outputFilename.
        /// </summary>
        private bool m_textChangedFromBrowsing;
        /// <summary>
        /// True when the current path came from the save dialog; ValidateData then skips its own
        /// "file already exists" prompt. Typing into the path box clears it.
        /// </summary>
        private bool m_wasBrowsing;

        /// <summary>
        /// Last command line built by UpdateScript. The copy button puts it on the clipboard and
        /// CreateBatchFile writes it.
        /// </summary>
        private string m_script;

        /// <summary>
        /// Designer-created components and controls. gcMain holds the eight output items in a
        /// single group, and txtPath shows either the file path or the database summary.
        /// </summary>
        private IContainer components;
        private GalleryControl gcMain;
        private GalleryControlClient galleryControlClient1;
        private DevExpress.XtraEditors.ButtonEdit txtPath;
        private GroupTitle lblOutput;
        private GroupTitle lblOutputPath;
        private SaveFileDialog saveFileDialog;
        private GroupTitle lblBatchScript;
        private DevExpress.XtraEditors.MemoEdit txtBatch;
        private TableLayoutPanel tlpButtons;
        private DevExpress.XtraEditors.CheckEdit VerboseCheckBox;
        private DevExpress.XtraEditors.CheckEdit OverwriteCheckBox;
        private DevExpress.XtraEditors.SimpleButton btnCopy;
        private DevExpress.XtraEditors.SimpleButton btnSaveBatch;
        private GroupTitle lblTrial;

        /// <summary>
        /// Each value must equal the Value and the index of its gallery item (0 to 7). The casts of
        /// GetCheckedItem().Value and the Items[n] lookups depend on this order.
        /// </summary>
        private enum SelectedExportType
        {
            Undo,
            Redo,
            SqlScript,
            SqlBulk,
            Xml,
            Html,
            Csv,
            /// <summary>
            /// Only this value takes its target from m_outputDatabase; all the others use
            /// m_outputFilename.
            /// </summary>
            Database
        } ;
        public ExportOptions()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because it sets captions by index on the gallery
            // items created there.
            ApplyUILanguage();

            m_wasBrowsing = false;
        }

        /// <summary>
        /// Sets active project    
        /// </summary>
        /// <param name="project">Project to set as active</param>
        /// <param name="resultOptions">Result options</param>
        public void SetProject(LogProject project, ResultOptions resultOptions)
        {
            m_project = project;
            m_resultOptions = resultOptions;

            if (m_project != null)
            {
                // Restores the checked item and path, and finishes by calling OutputTypeChanged,
                // which fills the path box and rebuilds the script.
                UpdateUIFromProject();
            }

            // The trial banner is shown or hidden from the project database on each call.
            lblTrial.Visible = LogCommon.IsTrial(m_project.ProjectDatabase);

            // Rebuilds the script once more so it reflects the project and mode just set.
            UpdateScript();
        }

        /// <summary>
        /// Rebuilds the project outputs from the UI and then the script text. As a side effect the
        /// project is marked dirty and the last-used export is stored in the root options.
        /// </summary>
        private void UpdateScript()
        {
            // Without a project there are no outputs to translate, so the script box is simply
            // emptied.
            if (m_project == null)
            {
                txtBatch.Text = string.Empty;
                return;
            }

            // CliTranslator receives the whole project, so its single output is rebuilt first from
            // the current UI selection.
            UpdateProjectFromUI();

            // Written before translation so the generated command line carries the overwrite
            // switch as currently ticked.
            m_project.OverwriteDestination = OverwriteCheckBox.Checked;
            // The verbose check box goes straight to the translator and is not stored in the
            // project.
            string outputCommands = CliTranslator.Translate(m_project, VerboseCheckBox.Checked);

            // The console companion of the running executable is quoted so paths with spaces
            // survive. For example, C:\Tools\Log.exe gives "C:\Tools\Log.com" followed by the
            // translated options.
            m_script = string.Format("\"{0}\" {1}",
                Path.ChangeExtension(Application.ExecutablePath, "com"), outputCommands);
            
            // The box is read-only, so this assignment is the only way its text changes.
            txtBatch.Text = m_script;
        }

        /// <summary>
        /// Updates current status from UI control.
        /// </summary>
        public void UpdateProjectFromUI()
        {
            // Stays null when the checked item has no case in the current mode, or when the
            // database item is checked without a database. In either case the project is left with
            // no output.
            ExportType exportType = null;

            // There must be only one output, remove all
            m_project.ClearOutputs();

            // Assumes a gallery item is checked; the single-radio check mode keeps one checked
            // once any has been.
            SelectedExportType selectedExportType =
                    (SelectedExportType)gcMain.Gallery.GetCheckedItem().Value;

            // The outer switch picks the family of export classes by mode and the inner one picks
            // the format. Every built export is stored both in the project and as the last-used
            // export in the root options, which UpdateUIFromProject falls back on for a project
            // with no output.
            switch (m_resultOptions)
            {
                case ResultOptions.BeforeAfter:
                    switch (selectedExportType)
                    {
                        case SelectedExportType.SqlScript:
                            exportType = new ExportTypeBeforeAfterSql(m_outputFilename);
                            m_project.AddOutput(exportType);
                            LogCommon.RootOptions.LastUsedExportType = FileType.BaSql;
                            LogCommon.RootOptions.LastUsedExport = exportType;
                            break;
                        case SelectedExportType.SqlBulk:
                            exportType = new ExportTypeBeforeAfterSqlBulk(m_outputFilename);
                            m_project.AddOutput(exportType);
                            LogCommon.RootOptions.LastUsedExportType = FileType.BaBulk;
                            LogCommon.RootOptions.LastUsedExport = exportType;
                            break;
                        case SelectedExportType.Xml:
                            exportType = new ExportTypeBeforeAfterXml(m_outputFilename);
                            m_project.AddOutput(exportType);
                            LogCommon.RootOptions.LastUsedExportType = FileType.BaXml;
                            LogCommon.RootOptions.LastUsedExport = exportType;
                            break;
                        case SelectedExportType.Html:
                            exportType = new ExportTypeBeforeAfterHtml(m_outputFilename);
                            m_project.AddOutput(exportType);
                            LogCommon.RootOptions.LastUsedExportType = FileType.BaHtml;
                            LogCommon.RootOptions.LastUsedExport = exportType;
                            break;
                        // Before/after database output is built only once a database has been
                        // chosen. Otherwise the project stays without output and the root options
                        // keep their previous values.
                        case SelectedExportType.Database:
                            if (m_outputDatabase != null)
                            {
                                exportType = new ExportTypeBeforeAfterDatabase(new CurrentSession(m_outputDatabase));
                                m_project.AddOutput(exportType);
                                LogCommon.RootOptions.LastUsedExportType = FileType.Database;
                                LogCommon.RootOptions.LastUsedExport = exportType;
                            }
                            break;
                    }
                    break;
                case ResultOptions.Export:
                    switch (selectedExportType)
                    {
                        case SelectedExportType.SqlScript:
                            exportType = new ExportTypeSql(m_outputFilename);
                            m_project.AddOutput(exportType);
                            LogCommon.RootOptions.LastUsedExportType = FileType.Sql;
                            LogCommon.RootOptions.LastUsedExport = exportType;
                            break;
                        case SelectedExportType.SqlBulk:
                            exportType = new ExportTypeBulk(m_outputFilename);
                            m_project.AddOutput(exportType);
                            LogCommon.RootOptions.LastUsedExportType = FileType.Bulk;
                            LogCommon.RootOptions.LastUsedExport = exportType;
                            break;
                        case SelectedExportType.Xml:
                            exportType = new ExportTypeXml(m_outputFilename);
                            m_project.AddOutput(exportType);
                            LogCommon.RootOptions.LastUsedExportType = FileType.Xml;
                            LogCommon.RootOptions.LastUsedExport = exportType;
                            break;
                        case SelectedExportType.Html:
                            exportType = new ExportTypeHtml(m_outputFilename);
                            m_project.AddOutput(exportType);
                            LogCommon.RootOptions.LastUsedExportType = FileType.Html;
                            LogCommon.RootOptions.LastUsedExport = exportType;
                            break;
                        case SelectedExportType.Csv:
                            exportType = new ExportTypeCsv(m_outputFilename);
                            m_project.AddOutput(exportType);
                            LogCommon.RootOptions.LastUsedExportType = FileType.Csv;
                            LogCommon.RootOptions.LastUsedExport = exportType;
                            break;
                        case SelectedExportType.Database:
                            if (m_outputDatabase != null)
                            {
                                exportType = new ExportTypeDatabase(new CurrentSession(m_outputDatabase));
                                m_project.AddOutput(exportType);
                                LogCommon.RootOptions.LastUsedExportType = FileType.Database;
                                LogCommon.RootOptions.LastUsedExport = exportType;
                            }
                            break;
                    }
                    break;
                // Only the undo and redo items produce output in this mode. Any other checked
                // value adds nothing.
                case ResultOptions.UndoRedo:
                    switch (selectedExportType)
                    {
                        case SelectedExportType.Undo:
                            exportType = new ExportTypeUndo(m_outputFilename);
                            m_project.AddOutput(exportType);
                            LogCommon.RootOptions.LastUsedExportType = FileType.Undo;
                            LogCommon.RootOptions.LastUsedExport = exportType;
                            break;
                        case SelectedExportType.Redo:
                            exportType = new ExportTypeRedo(m_outputFilename);
                            m_project.AddOutput(exportType);
                            LogCommon.RootOptions.LastUsedExportType = FileType.Redo;
                            LogCommon.RootOptions.LastUsedExport = exportType;
                            break;
                    }
                    break;
            }

            // Set on every call, even when nothing was added, because the earlier ClearOutputs has
            // already changed the project.
            m_project.IsDirty = true;
        }

        /// <summary>
        /// Updates current UI from project.
        /// </summary>
        public void UpdateUIFromProject()
        {
            // Suppresses OutputTypeChanged while the Checked assignments below fire
            // ItemCheckedChanged.
            m_ignoreCheckedChanged = true;
            // The export whose type and path are restored. It comes from the project's own output
            // or, failing that, from the last one used anywhere.
            ExportType exportType = null;
            bool fromProject = false;
            // if nothing is selected previously select the last used export
            if (m_project.Outputs.Count > 0)
            {
                // Only the first output is read, since UpdateProjectFromUI never stores more than
                // one.
                exportType = m_project.Outputs[0];
                // Remembered so the path is kept only when it came from this project. Paths from
                // the last-used export are replaced by the default name further down.
                fromProject = true;
            }
            else
            {
                // May be null, for example before any export has been built. The remembered file
                // type then decides the item.
                exportType = LogCommon.RootOptions.LastUsedExport;
            }
            // Each cast gives null unless the export is of exactly that class or derives from it,
            // so only the matching branch below can read a path.
            ExportTypeUndo exportTypeUndo = exportType as ExportTypeUndo;
            ExportTypeRedo exportTypeRedo = exportType as ExportTypeRedo;
            ExportTypeBulk exportTypeBulk = exportType as ExportTypeBulk;
            ExportTypeCsv exportTypeCsv = exportType as ExportTypeCsv;
            ExportTypeHtml exportTypeHtml = exportType as ExportTypeHtml;
            ExportTypeSql exportTypeSql = exportType as ExportTypeSql;
            ExportTypeXml exportTypeXml = exportType as ExportTypeXml;
            ExportTypeDatabase exportTypeDatabase = exportType as ExportTypeDatabase;
            ExportTypeBeforeAfterHtml exportTypeBeforeAfterHtml = exportType as ExportTypeBeforeAfterHtml;
            ExportTypeBeforeAfterXml exportTypeBeforeAfterXml = exportType as ExportTypeBeforeAfterXml;
            ExportTypeBeforeAfterSqlBulk exportTypeBeforeAfterSqlBulk = exportType as ExportTypeBeforeAfterSqlBulk;
            ExportTypeBeforeAfterSql exportTypeBeforeAfterSql = exportType as ExportTypeBeforeAfterSql;
            ExportTypeBeforeAfterDatabase exportTypeBeforeAfterDatabase = exportType as ExportTypeBeforeAfterDatabase;
            // With no export object at all, only the remembered file type decides which item is
            // checked; the path is then rebuilt below.
            FileType fileType = exportType == null
                ? LogCommon.RootOptions.LastUsedExportType
                : GetFileTypeByExportType(exportType);


            // Items 0 and 1 are for undo/redo only. Items 2 to 5 and the database item 7 serve
            // both before/after and export. CSV, item 6, is export only.
            bool showUndoRedoOptions = (m_resultOptions == ResultOptions.UndoRedo);
            bool showExportOptions = (m_resultOptions == ResultOptions.Export);
            bool showExportBeforeAfterOptions =
                (m_resultOptions == ResultOptions.BeforeAfter ||
                 m_resultOptions == ResultOptions.Export);

            //undo/redo fileType
            gcMain.Gallery.Groups[0].Items[0].Visible = showUndoRedoOptions;
            gcMain.Gallery.Groups[0].Items[1].Visible = showUndoRedoOptions;
            // before/after fileType
            gcMain.Gallery.Groups[0].Items[2].Visible = showExportBeforeAfterOptions;
            gcMain.Gallery.Groups[0].Items[3].Visible = showExportBeforeAfterOptions;
            gcMain.Gallery.Groups[0].Items[4].Visible = showExportBeforeAfterOptions;
            gcMain.Gallery.Groups[0].Items[5].Visible = showExportBeforeAfterOptions;
            //export only fileType
            gcMain.Gallery.Groups[0].Items[6].Visible = showExportOptions;
            //database only fileType
            gcMain.Gallery.Groups[0].Items[7].Visible = showExportBeforeAfterOptions;

            // Each branch checks exactly one item. Under SingleRadio this unchecks the rest, and
            // the ItemCheckedChanged events it raises are ignored because of the flag set above.
            switch (m_resultOptions)
            {
                case ResultOptions.BeforeAfter:
                    if (fileType == FileType.BaHtml)
                    {
                        gcMain.Gallery.Groups[0].Items[5].Checked = true;
                        if (exportTypeBeforeAfterHtml != null)
                        {
                            m_outputFilename = exportTypeBeforeAfterHtml.OutputPath;
                        }
                    }
                    else if (fileType == FileType.BaBulk)
                    {
                        gcMain.Gallery.Groups[0].Items[3].Checked = true;
                        if (exportTypeBeforeAfterSqlBulk != null)
                        {
                            m_outputFilename = exportTypeBeforeAfterSqlBulk.OutputPath;
                        }
                    }
                    else if (fileType == FileType.BaSql)
                    {
                        gcMain.Gallery.Groups[0].Items[2].Checked = true;
                        if (exportTypeBeforeAfterSql != null)
                        {
                            m_outputFilename = exportTypeBeforeAfterSql.OutputPath;
                        }
                    }
                    else if (fileType == FileType.BaDatabase)
                    {
                        gcMain.Gallery.Groups[0].Items[7].Checked = true;
                        if (exportTypeBeforeAfterDatabase != null)
                        {
                            // The stored database info is wrapped in a new CurrentSession rather
                            // than kept as the same object.
                            m_outputDatabase = new CurrentSession(exportTypeBeforeAfterDatabase.OutputDatabase);
                        }
                    }
                    else //fileType.BaXml
                    {
                        // Also reached for any file type without its own branch, such as an undo
                        // output while the mode is before/after, so XML is the fallback item here.
                        gcMain.Gallery.Groups[0].Items[4].Checked = true;
                        if (exportTypeBeforeAfterXml != null)
                        {
                            m_outputFilename = exportTypeBeforeAfterXml.OutputPath;
                        }
                    }
                    break;
                case ResultOptions.Export:
                    if (fileType == FileType.Bulk)
                    {
                        gcMain.Gallery.Groups[0].Items[3].Checked = true;
                        if (exportTypeBulk != null)
                        {
                            m_outputFilename = exportTypeBulk.OutputPath;
                        }
                    }
                    else if (fileType == FileType.Csv)
                    {
                        gcMain.Gallery.Groups[0].Items[6].Checked = true;
                        if (exportTypeCsv != null)
                        {
                            m_outputFilename = exportTypeCsv.OutputPath;
                        }
                    }
                    else if (fileType == FileType.Html)
                    {
                        gcMain.Gallery.Groups[0].Items[5].Checked = true;
                        if (exportTypeHtml != null)
                        {
                            m_outputFilename = exportTypeHtml.OutputPath;
                        }
                    }
                    else if (fileType == FileType.Sql)
                    {
                        gcMain.Gallery.Groups[0].Items[2].Checked = true;
                        if (exportTypeSql != null)
                        {
                            m_outputFilename = exportTypeSql.OutputPath;
                        }
                    }
                    else if (fileType == FileType.Database)
                    {
                        gcMain.Gallery.Groups[0].Items[7].Checked = true;
                        if(exportTypeDatabase != null)
                        {
                            m_outputDatabase = new CurrentSession(exportTypeDatabase.OutputDatabase);
                        }
                    }
                    else  //fileType.Xml
                    {
                        // Also the fallback for unmatched types in export mode, for example
                        // FileType.BaSql, which has no branch in this mode.
                        gcMain.Gallery.Groups[0].Items[4].Checked = true;
                        if (exportTypeXml != null)
                        {
                            m_outputFilename = exportTypeXml.OutputPath;
                        }
                    }
                    break;
                case ResultOptions.UndoRedo:
                    if (fileType == FileType.Redo)
                    {
                        gcMain.Gallery.Groups[0].Items[1].Checked = true;
                        if (exportTypeRedo != null)
                        {
                            m_outputFilename = exportTypeRedo.OutputPath;
                        }
                    }
                    else
                    {
                        // Every type other than Redo lands here, so undo is the fallback in
                        // undo/redo mode.
                        gcMain.Gallery.Groups[0].Items[0].Checked = true;
                        if (exportTypeUndo != null)
                        {
                            m_outputFilename = exportTypeUndo.OutputPath;
                        }
                    }
                    break;
            }

            //if file wasn't set, construct new one
            if (string.IsNullOrEmpty(m_outputFilename) || !fromProject)
            {
                // For example, with DefaultOutputDir C:\Out this gives C:\Out\export.out.
                // FillPathInfo then sees the generated base name and rewrites the path as, say,
                // C:\Out\export.sql for the checked type.
                m_outputFilename = Path.Combine(LogCommon.RootOptions.DefaultOutputDir, 
                    FILENAME_EXPORT + ".out").ToString();
            }

            // The flag is cleared before the call, otherwise OutputTypeChanged would return at
            // once and the path box and script would keep stale values.
            m_ignoreCheckedChanged = false;
            OutputTypeChanged();
        }
        /// <summary>
        /// Validates controls. 
        /// </summary>
        public bool ValidateData()
        {
            string outputPath;
            // Assumes an item is checked; the cast follows the item Value numbering shared with
            // the enum.
            SelectedExportType exportType =
                (SelectedExportType)gcMain.Gallery.GetCheckedItem().Value;
            if (exportType == SelectedExportType.Database)
            {
                if (m_outputDatabase == null)
                {
                    MetroMessage.Warning(this, GuiStrings.NoDatabaseSelected, MessageBoxButtons.OK);
                    return false;
                }

                SelsaRen.Common.Db.Database database = null;
                try
                {
                    // A successful Connect is the whole database check. The connection is closed
                    // again in finally, and nothing is read from it.
                    database = new SelsaRen.Common.Db.Database(m_outputDatabase);
                    database.Connect();

                    // This return leaves from inside try, so the UpdateProjectFromUI call at the
                    // end of the method runs only for file outputs.
                    return true;
                }
                catch (Exception ex)
                {
                    MetroMessage.Warning(this, string.Format(GuiStrings.CouldnConnectToDatabase, ex.Message), MessageBoxButtons.OK);
                    return false;
                }
                finally
                {
                    if (database != null)
                    {
                        // Runs whether or not Connect succeeded, so a partly opened connection is
                        // closed too.
                        database.CloseConnection();
                    }
                }
            }
            else
            {
                // The stored file name is checked, not the box text, although txtPath_TextChanged
                // normally keeps the two equal.
                outputPath = m_outputFilename;
                // First rejects text the FileInfo constructor refuses, then relative or
                // drive-relative paths, in that order.
                if (!IsPathValid(outputPath))
                {
                    MetroMessage.Warning(Parent, GuiStrings.FilePathInvalid, MessageBoxButtons.OK);
                    return false;
                }

                if (!IsAbsolutePath(outputPath))
                {
                    MetroMessage.Warning(Parent, GuiStrings.ProvideAbsolutePath, MessageBoxButtons.OK);
                    return false;
                }

                // Reset first so an earlier "yes" does not carry over to a path that no longer
                // exists.
                SetFileOverwrite(false);
                // Only an existing file triggers the prompt. A new path goes through without
                // asking, with the overwrite flag left false.
                if (File.Exists(outputPath))
                {
                    // A path picked in the save dialog has already been through that dialog's own
                    // overwrite prompt, so the question is not asked twice.
                    if (!m_wasBrowsing && MetroMessage.Warning(this.Parent, 
                                string.Format(GuiStrings.FileAlreadyExists, Path.GetFileName(outputPath)), 
                                MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        return false;
                    }
                    // Reached when the user answered yes or the path came from the dialog. The
                    // project is then told to overwrite the file.
                    SetFileOverwrite(true);
                }
            }


            // Pushes the validated selection into the project, so a true result leaves the
            // project's output matching the UI.
            UpdateProjectFromUI();

            return true;
        }
        /// <summary>
        /// Writes the same project property that UpdateScript sets from the overwrite check box, so
        /// whichever of the two runs last decides its value.
        /// </summary>
        public void SetFileOverwrite(bool valueOverwrite)
        {
            m_project.OverwriteDestination = valueOverwrite;
        }
        /// <summary>
        /// Checks if path is absolute
        /// </summary>
        /// <param name="path">The path</param>
        /// <returns>If path is valid</returns>
        private static bool IsAbsolutePath(string path)
        {
            // Null, empty or blank text is never absolute.
            if (string.IsNullOrWhiteSpace(path))
            {
                return false;
            }

            try
            {
                // A plain relative path such as out\a.sql stops here.
                if (!Path.IsPathRooted(path))
                {
                    return false;
                }

                // A root of length one is a bare separator. For example, \a.sql is rooted but
                // names no drive or share and is rejected.
                string pathRoot = Path.GetPathRoot(path);
                if (pathRoot.Length <= 1)
                {
                    return false;
                }

                // Accepts drive paths with a separator after the colon. C:\a.sql passes with root
                // C:\, while the drive-relative C:a.sql fails because its third character is a.
                if (Char.IsLetter(pathRoot[0]) && path[1] == ':' && (path[2] == '\\' || path[2] == '/'))
                {
                    return true;
                }

                // Accepts UNC paths. For \\server\share\a.sql the root is \\server\share.
                if (pathRoot.StartsWith(@"\\"))
                {
                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Checks if path is valid
        /// </summary>
        /// <param name="path">The path</param>
        /// <returns>If path is valid</returns>
        private static bool IsPathValid(string path)
        {
            // The result rests only on whether the FileInfo constructor throws, for example for
            // null or empty text. The disk is not touched.
            try
            {
                FileInfo fi = new FileInfo(path);
                return fi != null;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Applies selected UI language
        /// </summary>
        private void ApplyUILanguage()
        {
            lblOutput.Text = GuiStrings.Output;
            lblOutputPath.Text = GuiStrings.Path;

            // Captions are replaced by index and overwrite the designer's English text, so this
            // order must match SelectedExportType.
            gcMain.Gallery.Groups[0].Items[0].Caption = GuiStrings.GenerateRollbackUndoScript;
            gcMain.Gallery.Groups[0].Items[1].Caption = GuiStrings.GenerateReconstructRedoScript;

            gcMain.Gallery.Groups[0].Items[2].Caption = GuiStrings.SQLScriptFile;
            gcMain.Gallery.Groups[0].Items[3].Caption = GuiStrings.SQLBulkFiles;
            gcMain.Gallery.Groups[0].Items[4].Caption = GuiStrings.XmlFile;
            gcMain.Gallery.Groups[0].Items[5].Caption = GuiStrings.HtmlFile;
            gcMain.Gallery.Groups[0].Items[6].Caption = GuiStrings.CSVFile;
            gcMain.Gallery.Groups[0].Items[7].Caption = GuiStrings.ExportToDatabase;

            // Only the banner text is set here; SetProject decides whether it is visible.
            lblTrial.Title = GuiStrings.TrialWarning;
        }
        /// <summary>
        /// Browses for database
        /// </summary>
        private void BrowseDatabase()
        {
            // Once this has run, the field is non-null even if the logon dialog is cancelled, so
            // FillDatabaseInfo then shows the session's server and database fields instead of the
            // prompt.
            if (m_outputDatabase == null)
            {
                m_outputDatabase = new CurrentSession();
            }
            // The logon form is given the session object itself; nothing is read back from the
            // form afterwards.
            using (Common.UI.Forms.FormLogonEx f = new Common.UI.Forms.FormLogonEx(m_outputDatabase, true))
            {
                f.ShowDialog(this);
            }
        }
        /// <summary>
        /// Browses for file
        /// </summary>
        private void BrowseFile()
        {
            // The dialog opens on the current name and folder, so browsing starts where the
            // present output points.
            saveFileDialog.FileName = Path.GetFileName(m_outputFilename);
            saveFileDialog.FilterIndex = 0;

            string directoryName = string.Empty;
            try
            {
                // GetDirectoryName can throw on malformed text. The folder then stays empty and
                // the dialog picks its own starting folder.
                directoryName = Path.GetDirectoryName(m_outputFilename);
            }
            catch { }

            saveFileDialog.InitialDirectory = directoryName;

            saveFileDialog.Title = GuiStrings.SelectOutputFile;
            // On cancel nothing changes. The caller still runs OutputTypeChanged, which refreshes
            // the box from the unchanged name.
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // Records that the path came from the dialog, so ValidateData will not ask again about
            // an existing file.
            m_wasBrowsing = true;
            // Only the field is assigned here, not the box. The caller's OutputTypeChanged puts
            // the new path into txtPath.
            m_textChangedFromBrowsing = true;
            m_outputFilename = saveFileDialog.FileName;
            m_textChangedFromBrowsing = false;
        }
        /// <summary>
        /// Handles ButtonClick event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        private void buttonEdit1_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The same path button browses for a database or a file, depending on the checked
            // item.
            SelectedExportType exportType =
                    (SelectedExportType)this.gcMain.Gallery.GetCheckedItem().Value;
            if (exportType == SelectedExportType.Database)
            {
                BrowseDatabase();
            }
            else
            {
                BrowseFile();
            }

            // Refreshes the box and script after either dialog. In file mode the checked type's
            // extension is applied again, so choosing C:\data\x.txt with XML checked yields
            // C:\data\x.xml.
            OutputTypeChanged();
        }
        /// <summary>
        /// Fills Database info.
        /// </summary>
        private void FillDatabaseInfo()
        {
            // Shows the prompt text until a database has been chosen.
            if (m_outputDatabase == null)
            {
                txtPath.Text = GuiStrings.SelectOutputDatabase;
                return;
            }
            // For example, server SRV1 and database Sales are shown as SRV1 - [Sales].
            txtPath.Text = string.Format("{0} - [{1}]",
                m_outputDatabase.ServerName, m_outputDatabase.DatabaseName);
        }
        /// <summary>
        /// Fills path info.
        /// </summary>
        private void FillPathInfo()
        {
            // Builds the file name for the checked type and mode, and assigns it to the box.
            SelectedExportType exportType = (SelectedExportType)gcMain.Gallery.GetCheckedItem().Value;
            // Starts from the SQL extension and the export base name. The switch below changes
            // them only for XML, HTML, CSV, undo and redo.
            string ext = EXT_SQL;
            string baseFilename = FILENAME_EXPORT;
            this.saveFileDialog.Filter = GuiStrings.SQLFiles + GuiStrings.OrAllFiles;

            // Only the name part without extension is compared, so C:\out\export.xml counts as
            // generated while C:\out\myexport.xml does not.
            string filename = Path.GetFileNameWithoutExtension(m_outputFilename);
            // A name is treated as generated when it is empty, when its base is undo, redo or
            // export, or when it still holds the database prompt text left from database mode.
            // Generated names are replaced entirely; a name the user chose keeps its name and gets
            // only the new extension, e.g. C:\out\mydata.xml becomes C:\out\mydata.csv when CSV is
            // chosen.
            bool newFile = string.IsNullOrWhiteSpace(m_outputFilename) ||
                    filename == FILENAME_UNDO || filename == FILENAME_REDO || filename == FILENAME_EXPORT ||
                    m_outputFilename.CompareTo(GuiStrings.SelectOutputDatabase) == 0;
            switch (m_resultOptions)
            {
                case ResultOptions.BeforeAfter:
                    switch (exportType)
                    {
                        case SelectedExportType.Xml:
                            ext = EXT_XML;
                            this.saveFileDialog.Filter = GuiStrings.XMLFiles + GuiStrings.OrAllFiles;
                            break;
                        case SelectedExportType.Html:
                            ext = EXT_HTML;
                            this.saveFileDialog.Filter = GuiStrings.HtmlFiles + GuiStrings.OrAllFiles;
                            break;
                    }
                    break;
                case ResultOptions.Export:
                    switch (exportType)
                    {
                        case SelectedExportType.Csv:
                            ext = EXT_CSV;
                            this.saveFileDialog.Filter = GuiStrings.CSVFiles + GuiStrings.OrAllFiles;
                            break;
                        case SelectedExportType.Xml:
                            ext = EXT_XML;
                            this.saveFileDialog.Filter = GuiStrings.XMLFiles + GuiStrings.OrAllFiles;
                            break;
                        case SelectedExportType.Html:
                            ext = EXT_HTML;
                            this.saveFileDialog.Filter = GuiStrings.HtmlFiles + GuiStrings.OrAllFiles;
                            break;
                    }
                    break;
                case ResultOptions.UndoRedo:
                    switch (exportType)
                    {
                        case SelectedExportType.Undo:
                            baseFilename = FILENAME_UNDO;
                            break;
                        case SelectedExportType.Redo:
                            baseFilename = FILENAME_REDO;
                            break;
                    }
                    break;
            }
            // if new file was selected generate name for it
            if (newFile)
            {
                string directoryName = string.Empty;
                try
                {
                    // GetDirectoryName returns null for a root or empty path and can throw on bad
                    // text. Both cases leave an empty folder, giving a bare name such as
                    // export.sql, which IsAbsolutePath later rejects.
                    directoryName = Path.GetDirectoryName(m_outputFilename) ?? string.Empty;
                }
                catch { }
                // Avoids a doubled separator when the folder is a drive root, e.g. "C:\" +
                // "export.sql" gives C:\export.sql.
                string dirNameEndWitSlash = directoryName.Length == 0 || directoryName.EndsWith(@"\") ? "" : @"\";
                // For example, C:\out with export and .xml gives C:\out\export.xml.
                m_outputFilename = directoryName + dirNameEndWitSlash + baseFilename + ext;
            }
            else
            {
                // A name without an extension simply gains one, so C:\out\report with HTML checked
                // becomes C:\out\report.html.
                m_outputFilename = Path.ChangeExtension(m_outputFilename, ext);
            }

            // Assigning the text raises TextChanged, which copies it back into m_outputFilename
            // and rebuilds the script.
            this.txtPath.Text = m_outputFilename;
        }
        /// <summary>
        /// Handles ItemCheckedChanged event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        private void gcMain_Gallery_ItemCheckedChanged(object sender, GalleryItemEventArgs e)
        {
            // The event also fires for the item being unchecked. OutputTypeChanged therefore reads
            // the item that is checked now rather than the event's item.
            OutputTypeChanged();
        }
        /// <summary>
        /// Gets fileType for concrete export type
        /// </summary>
        /// <param name="export">Export type</param>
        /// <returns>FileType for concrete type</returns>
        private FileType GetFileTypeByExportType(ExportType export)
        {
            ExportTypeUndo exportTypeUndo = export as ExportTypeUndo;
            ExportTypeRedo exportTypeRedo = export as ExportTypeRedo;
            ExportTypeBulk exportTypeBulk = export as ExportTypeBulk;
            ExportTypeCsv exportTypeCsv = export as ExportTypeCsv;
            ExportTypeHtml exportTypeHtml = export as ExportTypeHtml;
            ExportTypeSql exportTypeSql = export as ExportTypeSql;
            ExportTypeBeforeAfterHtml exportTypeBeforeAfterHtml = export as ExportTypeBeforeAfterHtml;
            ExportTypeBeforeAfterXml exportTypeBeforeAfterXml = export as ExportTypeBeforeAfterXml;
            ExportTypeBeforeAfterSqlBulk exportTypeBeforeAfterSqlBulk = export as ExportTypeBeforeAfterSqlBulk;
            ExportTypeBeforeAfterSql exportTypeBeforeAfterSql = export as ExportTypeBeforeAfterSql;
            ExportTypeDatabase exportTypeDatabase = export as ExportTypeDatabase;
            ExportTypeBeforeAfterDatabase exportTypeBeforeAfterDatabase = export as ExportTypeBeforeAfterDatabase;

            if (exportTypeUndo != null)
            {
                return FileType.Undo;
            }
            if (exportTypeRedo != null)
            {
                return FileType.Redo;
            }
            if (exportTypeBulk != null)
            {
                return FileType.Bulk;
            }
            if (exportTypeCsv != null)
            {
                return FileType.Csv;
            }
            if (exportTypeHtml != null)
            {
                return FileType.Html;
            }
            if (exportTypeSql != null)
            {
                return FileType.Sql;
            }
            if(exportTypeBeforeAfterSqlBulk != null)
            {
                return FileType.BaBulk;
            }
            if (exportTypeBeforeAfterSql != null)
            {
                return FileType.BaSql;
            }
            if (exportTypeBeforeAfterXml != null)
            {
                return FileType.BaXml;
            }
            if (exportTypeBeforeAfterHtml != null)
            {
                return FileType.BaHtml;
            }
            if (exportTypeBeforeAfterDatabase != null)
            {
                return FileType.BaDatabase;
            }
            if (exportTypeDatabase != null)
            {
                return FileType.Database;
            }

            return FileType.Xml;
        }
        /// <summary>
        /// Outputs type changed in UI
        /// </summary>
        private void OutputTypeChanged()
        {
            // Set only while UpdateUIFromProject checks items itself, which then calls this method
            // once at the end.
            if (m_ignoreCheckedChanged)
            {
                return;
            }

            // Null when no item is checked, so there is nothing to show or translate yet.
            GalleryItem item = gcMain.Gallery.GetCheckedItem();
            if (item == null)
            {
                return;
            }

            SelectedExportType exportType = (SelectedExportType)item.Value;
            if (exportType == SelectedExportType.Database)
            {
                // The path box's button and label switch to database mode. Making the box
                // read-only keeps the summary text from being edited.
                txtPath.Properties.Buttons[0].Image = Resources.Database_Details_small;
                lblOutputPath.Text = GuiStrings.Database;
                txtPath.ReadOnly = true;
                // Setting the box text here raises TextChanged, which returns early in database
                // mode, so the UpdateScript call below is the only script rebuild.
                FillDatabaseInfo();
            }
            else
            {
                txtPath.Properties.Buttons[0].Image = Resources.Folder_Open;
                lblOutputPath.Text = GuiStrings.Path;
                txtPath.ReadOnly = false;
                // In file mode, setting the box text in FillPathInfo already rebuilds the script
                // through TextChanged, so the call below rebuilds it a second time.
                FillPathInfo();
            }

            this.UpdateScript();
        }

        /// <summary>
        /// Handles TextChanged event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        private void txtPath_TextChanged(object sender, EventArgs e)
        {
            // Lets a programmatic text change rebuild the script without copying the box text back
            // over the file name.
            if (m_textChangedFromBrowsing)
            {
                UpdateScript();
                return;
            }

            // Assumes an item is checked; the cast relies on item Values matching the enum.
            SelectedExportType exportType =
                    (SelectedExportType)this.gcMain.Gallery.GetCheckedItem().Value;
            // In database mode the box only displays the server and database, so its text must not
            // become the output file name.
            if (exportType == SelectedExportType.Database)
            {
                return;
            }

            // Typed text replaces any browsed path, so the overwrite prompt is shown again on
            // validation.
            m_wasBrowsing = false;
            // Typed text becomes the output file name exactly as entered. Checks on it wait until
            // ValidateData.
            m_outputFilename = txtPath.Text;
            UpdateScript();
        }

        /// <summary>
        /// Validation also writes the chosen output into the project, so a true result means the
        /// project is ready to run.
        /// </summary>
        public bool Export()
        {
            // For a database output, validation returns before updating the project. The project
            // keeps whatever output the last UpdateScript built.
            return this.ValidateData();
        }

        /// <summary>
        /// Handles CheckedChanged event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        private void OverwriteCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The overwrite flag is copied into the project inside UpdateScript, so the script's
            // switch follows the box.
            this.UpdateScript();
        }
        /// <summary>
        /// Handles CheckedChanged event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        private void VerboseCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Verbose affects only the generated command line.
            this.UpdateScript();
        }
        /// <summary>
        /// Handles Click event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        private void btnSaveBatch_Click(object sender, EventArgs e)
        {
            // A batch file is written only for a valid output. Validation also asks about an
            // existing output file first.
            if (!ValidateData())
            {
                return;
            }

            CreateBatchFile();
        }
        /// <summary>
        /// Handles Click event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            // Regenerated first so the clipboard matches the current UI, not an older script.
            this.UpdateScript();
            // copy to clipboard
            Clipboard.SetText(this.m_script);
        }

        /// <summary>
        /// Creates batch file
        /// </summary>
        public void CreateBatchFile()
        {
            // The file gets the script for the current UI, not an older one kept in m_script.
            UpdateScript();

            using (SaveFileDialog saveDialog = new SaveFileDialog())
            {
                saveDialog.Filter = GuiStrings.BatchFiles + GuiStrings.OrAllFiles;
                saveDialog.FilterIndex = 0;
                // Starts in the default output folder, not the folder of the export file.
                saveDialog.InitialDirectory = LogCommon.RootOptions.DefaultOutputDir;

                if (saveDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                try
                {
                    // The false argument overwrites any existing file instead of appending. The
                    // text is encoded with the current culture's OEM code page, the code page the
                    // Windows console uses by default when it runs batch files.
                    using (StreamWriter sw = new StreamWriter(saveDialog.FileName, false,
                        System.Text.Encoding.GetEncoding(System.Globalization.CultureInfo.CurrentCulture.TextInfo.OEMCodePage)))
                    {
                        sw.Write(m_script);
                        sw.Flush();
                        sw.Close();

                        // The success message is shown only after the write and flush have
                        // completed without an exception.
                        MetroMessage.Info(Parent, GuiStrings.BatchFileSuccesfullyCreated);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while opening or writing the file is reported with the exception
                    // message, and no partial file is removed.
                    MetroMessage.Warning(Parent, string.Format("Error writing batch script: {0}", ex.Message),
                        MessageBoxButtons.OK);
                }
            }
        }

        #region Required for WinForms

        /// <summary>
        /// Disposes the designer's component container along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The gallery items are created here with Values 0 to 7 in
        /// SelectedExportType order, the gallery is set to SingleRadio check mode, and the gallery,
        /// path box, check box and button handlers are wired up. The English captions set here are
        /// replaced later by ApplyUILanguage.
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
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.gcMain = new DevExpress.XtraBars.Ribbon.GalleryControl();
            this.galleryControlClient1 = new DevExpress.XtraBars.Ribbon.GalleryControlClient();
            this.txtPath = new DevExpress.XtraEditors.ButtonEdit();
            this.lblOutputPath = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.lblOutput = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.lblBatchScript = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.txtBatch = new DevExpress.XtraEditors.MemoEdit();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.lblTrial = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.OverwriteCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.VerboseCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.btnCopy = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveBatch = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).BeginInit();
            this.gcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBatch.Properties)).BeginInit();
            this.tlpButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OverwriteCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VerboseCheckBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gcMain
            // 
            this.gcMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tlpButtons.SetColumnSpan(this.gcMain, 3);
            this.gcMain.Controls.Add(this.galleryControlClient1);
            this.gcMain.DesignGalleryGroupIndex = 0;
            this.gcMain.DesignGalleryItemIndex = 0;
            this.gcMain.Dock = System.Windows.Forms.DockStyle.Fill;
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
            galleryItem1.Image = Resources.UndoScript_small;
            galleryItem1.Value = 0;
            galleryItem2.Caption = "Redo (Reconstruct) script";
            galleryItem2.Image = Resources.RedoScript_small;
            galleryItem2.Value = 1;
            galleryItem3.Caption = "SQL script file";
            galleryItem3.Image = Resources.ExportToSQL_Script_small;
            galleryItem3.Value = 2;
            galleryItem4.Caption = "SQL bulk files";
            galleryItem4.Image = Resources.ExportToSQL_Bulk_small;
            galleryItem4.Value = 3;
            galleryItem5.Caption = "XML file";
            galleryItem5.Image = Resources.Export_XML_small;
            galleryItem5.Value = 4;
            galleryItem6.Caption = "HTML file";
            galleryItem6.Image = Resources.Export_HTML_small;
            galleryItem6.Value = 5;
            galleryItem7.Caption = "CSV file";
            galleryItem7.Image = Resources.Export_CSV_small;
            galleryItem7.Value = 6;
            galleryItem8.Caption = "Export to database";
            galleryItem8.Image = Resources.Database_Details_small;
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
            this.gcMain.Gallery.ItemImageLayout = DevExpress.Utils.Drawing.ImageLayoutMode.TopLeft;
            this.gcMain.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Left;
            this.gcMain.Gallery.RowCount = 8;
            this.gcMain.Gallery.ShowGroupCaption = false;
            this.gcMain.Gallery.ShowItemText = true;
            this.gcMain.Gallery.ShowScrollBar = DevExpress.XtraBars.Ribbon.Gallery.ShowScrollBar.Auto;
            this.gcMain.Gallery.StretchItems = true;
            this.gcMain.Gallery.ItemCheckedChanged += new DevExpress.XtraBars.Ribbon.GalleryItemEventHandler(this.gcMain_Gallery_ItemCheckedChanged);
            this.gcMain.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.gcMain.Location = new System.Drawing.Point(23, 67);
            this.gcMain.Name = "gcMain";
            this.gcMain.Size = new System.Drawing.Size(231, 266);
            this.gcMain.TabIndex = 1;
            // 
            // galleryControlClient1
            // 
            this.galleryControlClient1.GalleryControl = this.gcMain;
            this.galleryControlClient1.Location = new System.Drawing.Point(0, 0);
            this.galleryControlClient1.Size = new System.Drawing.Size(231, 10000);
            // 
            // txtPath
            // 
            this.tlpButtons.SetColumnSpan(this.txtPath, 6);
            this.txtPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtPath.Location = new System.Drawing.Point(23, 378);
            this.txtPath.Name = "txtPath";
            this.txtPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, Resources.Folder_Open, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, true)});
            this.txtPath.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEdit1_Properties_ButtonClick);
            this.txtPath.Size = new System.Drawing.Size(545, 22);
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
            this.tlpButtons.SetColumnSpan(this.lblOutputPath, 7);
            this.lblOutputPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOutputPath.Image = null;
            this.lblOutputPath.Location = new System.Drawing.Point(3, 339);
            this.lblOutputPath.Name = "lblOutputPath";
            this.lblOutputPath.Size = new System.Drawing.Size(565, 33);
            this.lblOutputPath.TabIndex = 5;
            this.lblOutputPath.Title = "Path";
            this.lblOutputPath.TopSpacing = true;
            // 
            // lblOutput
            // 
            this.lblOutput.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOutput.Appearance.Options.UseFont = true;
            this.lblOutput.AutoSize = true;
            this.lblOutput.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblOutput.BottomSpacing = false;
            this.tlpButtons.SetColumnSpan(this.lblOutput, 7);
            this.lblOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOutput.Image = null;
            this.lblOutput.Location = new System.Drawing.Point(3, 37);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(565, 24);
            this.lblOutput.TabIndex = 5;
            this.lblOutput.Title = "Output";
            this.lblOutput.TopSpacing = false;
            // 
            // lblBatchScript
            // 
            this.lblBatchScript.AutoSize = true;
            this.lblBatchScript.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblBatchScript.BottomSpacing = false;
            this.tlpButtons.SetColumnSpan(this.lblBatchScript, 7);
            this.lblBatchScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBatchScript.Image = null;
            this.lblBatchScript.Location = new System.Drawing.Point(3, 406);
            this.lblBatchScript.Name = "lblBatchScript";
            this.lblBatchScript.Size = new System.Drawing.Size(565, 33);
            this.lblBatchScript.TabIndex = 6;
            this.lblBatchScript.Title = "Batch script";
            this.lblBatchScript.TopSpacing = true;
            // 
            // txtBatch
            // 
            this.tlpButtons.SetColumnSpan(this.txtBatch, 6);
            this.txtBatch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBatch.Location = new System.Drawing.Point(23, 445);
            this.txtBatch.Name = "txtBatch";
            this.txtBatch.Properties.Appearance.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBatch.Properties.Appearance.Options.UseFont = true;
            this.txtBatch.Properties.ReadOnly = true;
            this.txtBatch.Properties.UseReadOnlyAppearance = false;
            this.txtBatch.Size = new System.Drawing.Size(545, 55);
            this.txtBatch.TabIndex = 10;
            // 
            // tlpButtons
            // 
            this.tlpButtons.AutoSize = true;
            this.tlpButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpButtons.ColumnCount = 7;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.Controls.Add(this.lblTrial, 0, 0);
            this.tlpButtons.Controls.Add(this.txtBatch, 1, 6);
            this.tlpButtons.Controls.Add(this.gcMain, 1, 2);
            this.tlpButtons.Controls.Add(this.OverwriteCheckBox, 1, 7);
            this.tlpButtons.Controls.Add(this.VerboseCheckBox, 1, 7);
            this.tlpButtons.Controls.Add(this.lblBatchScript, 0, 5);
            this.tlpButtons.Controls.Add(this.btnCopy, 6, 7);
            this.tlpButtons.Controls.Add(this.txtPath, 1, 4);
            this.tlpButtons.Controls.Add(this.btnSaveBatch, 5, 7);
            this.tlpButtons.Controls.Add(this.lblOutputPath, 0, 3);
            this.tlpButtons.Controls.Add(this.lblOutput, 0, 1);
            this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButtons.Location = new System.Drawing.Point(0, 0);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 8;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.Size = new System.Drawing.Size(571, 537);
            this.tlpButtons.TabIndex = 11;
            // 
            // lblTrial
            // 
            this.lblTrial.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTrial.Appearance.Options.UseFont = true;
            this.lblTrial.AutoSize = true;
            this.lblTrial.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblTrial.BottomSpacing = false;
            this.tlpButtons.SetColumnSpan(this.lblTrial, 7);
            this.lblTrial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTrial.Image = Resources.Warning_medium;
            this.lblTrial.Location = new System.Drawing.Point(0, 0);
            this.lblTrial.Margin = new System.Windows.Forms.Padding(0);
            this.lblTrial.Name = "lblTrial";
            this.lblTrial.Size = new System.Drawing.Size(571, 34);
            this.lblTrial.TabIndex = 11;
            this.lblTrial.Title = "";
            this.lblTrial.TopSpacing = false;
            // 
            // OverwriteCheckBox
            // 
            this.OverwriteCheckBox.AutoSizeInLayoutControl = true;
            this.OverwriteCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OverwriteCheckBox.Location = new System.Drawing.Point(23, 506);
            this.OverwriteCheckBox.Name = "OverwriteCheckBox";
            this.OverwriteCheckBox.Properties.Caption = "Overwrite exisiting files";
            this.OverwriteCheckBox.Size = new System.Drawing.Size(134, 28);
            this.OverwriteCheckBox.TabIndex = 7;
            this.OverwriteCheckBox.CheckedChanged += new System.EventHandler(this.OverwriteCheckBox_CheckedChanged);
            // 
            // VerboseCheckBox
            // 
            this.VerboseCheckBox.AutoSizeInLayoutControl = true;
            this.VerboseCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VerboseCheckBox.Location = new System.Drawing.Point(163, 506);
            this.VerboseCheckBox.Name = "VerboseCheckBox";
            this.VerboseCheckBox.Properties.Caption = "Verbose";
            this.VerboseCheckBox.Size = new System.Drawing.Size(61, 28);
            this.VerboseCheckBox.TabIndex = 6;
            this.VerboseCheckBox.CheckedChanged += new System.EventHandler(this.VerboseCheckBox_CheckedChanged);
            // 
            // btnCopy
            // 
            this.btnCopy.AutoSize = true;
            this.btnCopy.AutoWidthInLayoutControl = true;
            this.btnCopy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCopy.Image = Resources.Copy_medium;
            this.btnCopy.Location = new System.Drawing.Point(509, 506);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(59, 28);
            this.btnCopy.TabIndex = 8;
            this.btnCopy.Text = "Copy";
            this.btnCopy.ToolTip = "Copy to clipboard";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnSaveBatch
            // 
            this.btnSaveBatch.AutoSize = true;
            this.btnSaveBatch.AutoWidthInLayoutControl = true;
            this.btnSaveBatch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSaveBatch.Image = Resources.Save_medium;
            this.btnSaveBatch.Location = new System.Drawing.Point(445, 506);
            this.btnSaveBatch.Name = "btnSaveBatch";
            this.btnSaveBatch.Size = new System.Drawing.Size(58, 28);
            this.btnSaveBatch.TabIndex = 9;
            this.btnSaveBatch.Text = "Save";
            this.btnSaveBatch.ToolTip = "Save batch script";
            this.btnSaveBatch.Click += new System.EventHandler(this.btnSaveBatch_Click);
            // 
            // ExportOptions
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tlpButtons);
            this.Name = "ExportOptions";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.Size = new System.Drawing.Size(571, 547);
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).EndInit();
            this.gcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBatch.Properties)).EndInit();
            this.tlpButtons.ResumeLayout(false);
            this.tlpButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OverwriteCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VerboseCheckBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
