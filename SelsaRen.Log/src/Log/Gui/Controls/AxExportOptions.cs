/*
 * A user control for choosing how a log project is exported and where: a rollback (UNDO) script, a
 * reconstruct (REDO) script, or an output file in XML, CSV, SQL script, HTML or SQL bulk form,
 * with up to three output paths. Assigning Project runs UpdateUIFromProject, which checks the
 * radio buttons and fills the path boxes from the project's first output or from the last-used
 * export in LogCommon.RootOptions. UpdateProjectFromUI writes the selection back as a single
 * output and records it as the last used export. Every radio button's CheckedChanged ends up in
 * UndoRadioButton_CheckedChanged, which sets the file extension, the dialog filter and which path
 * rows are visible. Every path box's TextChanged raises OnOptionsUpdate. The _loading flag stops
 * these handlers while the project is being loaded, and _isProgrammaticallyUpdated stops a path
 * chosen in the browse dialog from clearing WasBrowsing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Janus.Windows.GridEX.EditControls;
using System.Globalization;

namespace SelsaRen.Log.Gui.Controls
{
    public partial class AxExportOptions : UserControl
    {
        #region Fields

        /// <summary>
        /// File extensions that UndoRadioButton_CheckedChanged puts on the first path; SQL is the
        /// default and is also used for UNDO, REDO, SQL script and bulk exports.
        /// </summary>
        const string CsvExtension = ".csv";
        const string SqlExtension = ".sql";
        const string XmlExtension = ".xml";
        const string HtmlExtension = ".html";

        /// <summary>
        /// Default file names. If the first path's file name, without its extension, equals one of
        /// these, the path counts as a default one and is rebuilt with the name that fits the new
        /// selection, instead of keeping the user's name.
        /// </summary>
        const string UndoFileName = "undo";
        const string RedoFileName = "redo";
        const string ExportFileName = "export";

        /// <summary>
        /// Set to true after a path is picked in a save dialog; cleared by any later path text
        /// change made while _isProgrammaticallyUpdated is false.
        /// </summary>
        private bool _wasBrowsing;
        /// <summary>
        /// True only while a browse handler writes the dialog's result into a path box, so that
        /// PathEditBox2_TextChanged leaves WasBrowsing set.
        /// </summary>
        private bool _isProgrammaticallyUpdated;
        /// <summary>
        /// True while UpdateUIFromProject sets the radio buttons, so that their CheckedChanged
        /// handlers return at once instead of rewriting the path halfway through loading.
        /// </summary>
        private bool _loading;
        private LogProject _project;
        /// <summary>
        /// Backing delegate for the OnOptionsUpdate event; it stays null until a handler
        /// subscribes, which is why both places that raise it check for null first.
        /// </summary>
        private OptionsUpdateHandler _optionsUpdateHandler;

        #endregion

        #region Constructors

        /// <summary>
		/// Initializes a new instance of the <see cref="AxExportOptions"/> class.
		/// </summary>
		public AxExportOptions()
        {
            // LocalizeText must run after InitializeComponent, because it replaces the designer's
            // English texts on controls that InitializeComponent creates.
            InitializeComponent();
            LocalizeText();
            WasBrowsing = false;
        }

        #endregion

        #region Overridden methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The format icons are assigned when the control loads rather than in the designer.
            BulkRadioButton.Image = Properties.Resources.ExportToSQL_Bulk_small;
            rbtCSV.Image = Properties.Resources.Export_CSV_small;
            HtmlRadioButton.Image = Properties.Resources.Export_HTML_small;
            RedoRadioButton.Image = Properties.Resources.RedoScript_small;
            SQLRadioButton.Image = Properties.Resources.ExportToSQL_Script_small;
            UndoRadioButton.Image = Properties.Resources.UndoScript_small;
            XmlRadioButton.Image = Properties.Resources.Export_XML_small;
        }

        #endregion

        #region Event delegate declarations

        /// <summary>
        /// Signature of OnOptionsUpdate: it passes no arguments, so subscribers read the new state
        /// back from the control, for example with GetSavePath or HasMoreFiles.
        /// </summary>
        public delegate void OptionsUpdateHandler();

        #endregion

        #region Event declarations

        /// <summary>
        /// Raised after the export selection changes and after any text change in one of the three
        /// path boxes, including changes made by code.
        /// </summary>
        public event OptionsUpdateHandler OnOptionsUpdate
        {
            add { _optionsUpdateHandler += value; }
            remove { _optionsUpdateHandler -= value; }
        }

        #endregion

        #region Properties

        public bool WasBrowsing
        {
            get { return _wasBrowsing; }
            set { _wasBrowsing = value; }
        }

        /// <summary>
        /// Setting a non-null project copies its export settings into the controls at once. Setting
        /// null only stores the null; the controls keep showing the earlier values, and
        /// UpdateProjectFromUI or SetFileOverwrite would then fail on the null project.
        /// </summary>
        public LogProject Project
        {
            get { return _project; }
            set
            {
                _project = value;
                if (_project != null)
                {
                    UpdateUIFromProject();
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// savePathNo is 1-based: 1 is the main file path, 2 the operations file and 3 the details
        /// file. Any other number returns an empty string. Boxes 2 and 3 only matter for bulk
        /// exports.
        /// </summary>
        public string GetSavePath(int savePathNo)
        {
            switch (savePathNo)
            {
                case 1:
                    return PathEditBox.Text;
                case 2:
                    return PathEditBox2.Text;
                case 3:
                    return PathEditBox3.Text;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets if the output files are be exported in more files
        /// </summary>
        /// <returns>True if the output will be exported in more files, otherwise false</returns>
        public bool HasMoreFiles()
        {
            // Both checks are needed, because the format group keeps its checked button while UNDO
            // or REDO is selected; a bulk choice therefore counts only when file output is
            // selected as well.
            return OutputToFileRadioButton.Checked && BulkRadioButton.Checked;
        }

        /// <summary>
        /// Sets if the export will overwrite the output files.
        /// </summary>
        /// <param name="valueOverwrite">True if the export can overwrite the output files, otherwise it cancel the export.</param>
        public void SetFileOverwrite(bool valueOverwrite)
        {
            // Needs a project to have been assigned first; it writes straight into _project with
            // no null check.
            _project.OverwriteDestination = valueOverwrite;
        }

        /// <summary>
        /// Updates Log project based of seleted radio buttons and edit boxes which display path
        /// </summary>
        public void UpdateProjectFromUI()
        {
            // The branches are tested in order, so UNDO and REDO win over any checked file format.
            // If no format button is checked, XML is used.
            Classes.ExportType exportSelected = null;
            // Clearing first means the project ends up with exactly one output.
            // UpdateUIFromProject reads only Outputs[0].
            _project.ClearOutputs();
            if (UndoRadioButton.Checked)
            {
                exportSelected = new Classes.ExportTypeUndo(PathEditBox.Text);
                _project.AddOutput(exportSelected);

                LogCommon.RootOptions.LastUsedExportType = Classes.FileType.Undo;
                LogCommon.RootOptions.LastUsedExport = exportSelected;
            }
            else if (RedoRadioButton.Checked)
            {
                exportSelected = new Classes.ExportTypeRedo(PathEditBox.Text);
                _project.AddOutput(exportSelected);
                LogCommon.RootOptions.LastUsedExportType = Classes.FileType.Redo;
                LogCommon.RootOptions.LastUsedExport = exportSelected;
            }
            else if (rbtCSV.Checked)
            {
                exportSelected = new Classes.ExportTypeCsv(PathEditBox.Text);
                _project.AddOutput(exportSelected);
                LogCommon.RootOptions.LastUsedExportType = Classes.FileType.Csv;
                LogCommon.RootOptions.LastUsedExport = exportSelected;
            }
            else if (HtmlRadioButton.Checked)
            {
                exportSelected = new Classes.ExportTypeHtml(PathEditBox.Text);
                _project.AddOutput(exportSelected);
                LogCommon.RootOptions.LastUsedExportType = Classes.FileType.Html;
                LogCommon.RootOptions.LastUsedExport = exportSelected;
            }
            else if (SQLRadioButton.Checked)
            {
                exportSelected = new Classes.ExportTypeSql(PathEditBox.Text);
                _project.AddOutput(exportSelected);
                LogCommon.RootOptions.LastUsedExportType = Classes.FileType.Sql;
                LogCommon.RootOptions.LastUsedExport = exportSelected;
            }
            else if (BulkRadioButton.Checked)
            {
                // Only the bulk export takes all three paths, as script, operations and details
                // files; every other type takes only the first box.
                exportSelected = new Classes.ExportTypeBulk(PathEditBox.Text, PathEditBox2.Text, PathEditBox3.Text);
                _project.AddOutput(exportSelected);
                LogCommon.RootOptions.LastUsedExportType = Classes.FileType.Bulk;
                LogCommon.RootOptions.LastUsedExport = exportSelected;
            }
            else
            {
                exportSelected = new Classes.ExportTypeXml(PathEditBox.Text);
                _project.AddOutput(exportSelected);
                LogCommon.RootOptions.LastUsedExportType = Classes.FileType.Xml;
                LogCommon.RootOptions.LastUsedExport = exportSelected;
            }
            // Marked dirty even when the selection is the same as before.
            _project.IsDirty = true;
        }

        /// <summary>
        /// Updates UI from Loaded project
        /// </summary>
        public void UpdateUIFromProject()
        {
            // Boxes 2 and 3 are cleared so that bulk paths from an earlier project don't stay
            // behind when the new project has no bulk export.
            _loading = true;
            PathEditBox2.Text = string.Empty;
            PathEditBox3.Text = string.Empty;

            Classes.ExportType exportTypeSelected = null;
            bool projectHasExportSet = false;

            // When the project has outputs, only the first one is shown. Otherwise the last used
            // export from the root options is shown, but only to pick the radio buttons: because
            // projectHasExportSet stays false, its path is replaced by the default further down.
            if (_project.Outputs.Count > 0)
            {
                exportTypeSelected = _project.Outputs[0];
                projectHasExportSet = true;
            }
            else
            {
                exportTypeSelected = LogCommon.RootOptions.LastUsedExport;
            }

            // Each 'as' cast gives null unless the object is of that type, so in the switch below
            // only the case that matches the selected type finds a non-null export to read paths
            // from.
            Classes.ExportTypeUndo exportTypeUndo = exportTypeSelected as Classes.ExportTypeUndo;
            Classes.ExportTypeRedo exportTypeRedo = exportTypeSelected as Classes.ExportTypeRedo;
            Classes.ExportTypeBulk exportTypeBulk = exportTypeSelected as Classes.ExportTypeBulk;
            Classes.ExportTypeCsv exportTypeCsv = exportTypeSelected as Classes.ExportTypeCsv;
            Classes.ExportTypeHtml exportTypeHtml = exportTypeSelected as Classes.ExportTypeHtml;
            Classes.ExportTypeSql exportTypeSql = exportTypeSelected as Classes.ExportTypeSql;
            Classes.ExportTypeXml exportTypeXml = exportTypeSelected as Classes.ExportTypeXml;

            Classes.FileType selectedExportType;
            // With no export object at all, only the last used file type is restored, and no path
            // is read.
            if (exportTypeSelected == null)
            {
                selectedExportType = LogCommon.RootOptions.LastUsedExportType;
            }
            else
            {
                selectedExportType = GetFileTypeFromExportType(exportTypeSelected);
            }
            
            //enable radio button that have been set from project export types list
            //or enable radio button that have been set from last used exported type
            switch (selectedExportType)
            {
                // Checking UNDO or REDO unchecks OutputToFileRadioButton, since the three share
                // one container. The file format cases check it themselves before choosing the
                // format.
                case Classes.FileType.Undo:
                    UndoRadioButton.Checked = true;
                    if (exportTypeUndo != null)
                    {
                        PathEditBox.Text = exportTypeUndo.OutputPath;
                    }
                    break;
                case Classes.FileType.Redo:
                    RedoRadioButton.Checked = true;
                    if (exportTypeRedo != null)
                    {
                        PathEditBox.Text = exportTypeRedo.OutputPath;
                    }
                    break;
                case Classes.FileType.Bulk:
                    OutputToFileRadioButton.Checked = true;
                    BulkRadioButton.Checked = true;
                    if (exportTypeBulk != null)
                    {
                        PathEditBox.Text = exportTypeBulk.BulkFoldersScriptFile;
                        PathEditBox2.Text = exportTypeBulk.BulkFoldersOperationsFile;
                        PathEditBox3.Text = exportTypeBulk.BulkFoldersDataBulkFile;
                    }
                    break;
                case Classes.FileType.Csv:
                    OutputToFileRadioButton.Checked = true;
                    rbtCSV.Checked = true;
                    if (exportTypeCsv != null)
                    {
                        PathEditBox.Text = exportTypeCsv.OutputPath;
                    }
                    break;
                case Classes.FileType.Html:
                    OutputToFileRadioButton.Checked = true;
                    HtmlRadioButton.Checked = true;
                    if (exportTypeHtml != null)
                    {
                        PathEditBox.Text = exportTypeHtml.OutputPath;
                    }
                    break;
                case Classes.FileType.Sql:
                    OutputToFileRadioButton.Checked = true;
                    SQLRadioButton.Checked = true;
                    if (exportTypeSql != null)
                    {
                        PathEditBox.Text = exportTypeSql.OutputPath;
                    }
                    break;
                default:
                    OutputToFileRadioButton.Checked = true;
                    XmlRadioButton.Checked = true;
                    if (exportTypeXml != null)
                    {
                        PathEditBox.Text = exportTypeXml.OutputPath;
                    }
                    break;
            }

            //if text has not been loaded or if project doesn't contain any export types set default export path
            if (string.IsNullOrEmpty(PathEditBox.Text) || !projectHasExportSet)
            {
                PathEditBox.Text = Path.Combine(LogCommon.RootOptions.DefaultOutputDir, ExportFileName + ".out").ToString(CultureInfo.InvariantCulture);
            }

            // _loading is cleared before the handler call, so the handler runs once, on the fully
            // loaded state: it enables or disables the format buttons, sets the extension and
            // raises OnOptionsUpdate.
            _loading = false;
            OutputToFileRadioButton_CheckedChanged(this, null);
        }

        /// <summary>
        /// Gets file type from export type (not all file types have correlative export type)
        /// </summary>
        /// <param name="exportType">Export type object</param>
        /// <returns>File type</returns>
        private Classes.FileType GetFileTypeFromExportType(Classes.ExportType exportType)
        {
            Classes.ExportTypeUndo exportUndo = exportType as Classes.ExportTypeUndo;
            Classes.ExportTypeRedo exportRedo = exportType as Classes.ExportTypeRedo;
            Classes.ExportTypeBulk exportBulk = exportType as Classes.ExportTypeBulk;
            Classes.ExportTypeCsv exportCsv  = exportType as Classes.ExportTypeCsv;
            Classes.ExportTypeHtml exportHtml  = exportType as Classes.ExportTypeHtml;
            Classes.ExportTypeSql exportSql  = exportType as Classes.ExportTypeSql;

            // The first matching check wins. Any type other than the six tested here,
            // ExportTypeXml included, maps to Xml.
            if (exportUndo != null)
            {
                return Classes.FileType.Undo;
            }
            if (exportRedo != null)
            {
                return Classes.FileType.Redo;
            }
            if (exportBulk != null)
            {
                return Classes.FileType.Bulk;
            }
            if (exportCsv != null)
            {
                return Classes.FileType.Csv;
            }
            if (exportHtml != null)
            {
                return Classes.FileType.Html;
            }
            if (exportSql != null)
            {
                return Classes.FileType.Sql;
            }
            return Classes.FileType.Xml;
        }

        /// <summary>
        /// Texts come from the GuiStrings resources and replace the ones set in
        /// InitializeComponent. UndoRadioButton_CheckedChanged later sets labelPath1 again, to
        /// FilePath or ScriptFile.
        /// </summary>
        private void LocalizeText()
        {
            RedoRadioButton.Text = Properties.GuiStrings.GenerateReconstructRedoScript;
            UndoRadioButton.Text = Properties.GuiStrings.GenerateRollbackUndoScript;
            OutputToFileRadioButton.Text = Properties.GuiStrings.OutputTransactionsInto;
            XmlRadioButton.Text = Properties.GuiStrings.XmlFile;
            rbtCSV.Text = Properties.GuiStrings.CSVFile;
            HtmlRadioButton.Text = Properties.GuiStrings.HtmlFile;
            BulkRadioButton.Text = Properties.GuiStrings.SQLBulkFiles;
            SQLRadioButton.Text = Properties.GuiStrings.SQLScriptFile;
            lblOutputPath.Text = Properties.GuiStrings.OutputPath;
            labelPath3.Text = Properties.GuiStrings.DetailsFile;
            labelPath2.Text = Properties.GuiStrings.OperationsFile;
            labelPath1.Text = Properties.GuiStrings.FilePath;
            lblExportType.Text = Properties.GuiStrings.ExportType;
        }

        #endregion

        #region Event handlers

        private void AxExportOptions_SizeChanged(object sender, EventArgs e)
        {
            // these buttons don't have AutoSize because of lack of graphics from GridEx.
            // resize them here
            BrowsePathButton.Size = new Size(BrowsePathButton.Size.Width, PathEditBox.Size.Height);
            // The browse buttons keep their widths but take their heights from the edit boxes, so
            // they line up with the boxes whenever the control is resized.
            BrowsePathButton2.Size = new Size(BrowsePathButton2.Size.Width, PathEditBox2.Size.Height);
            BrowsePathButton3.Size = new Size(BrowsePathButton2.Size.Width, PathEditBox2.Size.Height);
        }

        private void BrowsePathButton_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current path's file name and folder. If the user cancels,
            // nothing changes.
            saveFileDialog1.FileName = Path.GetFileName(PathEditBox.Text);
            saveFileDialog1.FilterIndex = 0;
            string folder = string.Empty;
            try
            {
                // GetDirectoryName can throw on a malformed path; the dialog then just opens
                // without a starting folder.
                folder = Path.GetDirectoryName(PathEditBox.Text);
            }
            catch
            {
                // no problem. We do not really need the folder.
            }

            saveFileDialog1.InitialDirectory = folder;
            saveFileDialog1.Title = Properties.GuiStrings.SelectOutputFile;
            if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // WasBrowsing is set before the text is written, and the flag keeps the TextChanged
            // handler from clearing it.
            WasBrowsing = true;

            _isProgrammaticallyUpdated = true;
            PathEditBox.Text = saveFileDialog1.FileName;
            _isProgrammaticallyUpdated = false;

            // In bulk mode a new script path also regenerates the operations and details paths
            // from it. Those writes happen without the flag, so they clear WasBrowsing again.
            if (OutputToFileRadioButton.Checked && BulkRadioButton.Checked)
            {
                UpdateBulkExportPathTextboxes();
            }
        }

        private void BrowsePathButton2_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = Path.GetFileName(PathEditBox2.Text);
            saveFileDialog1.FilterIndex = 0;
            string folder = string.Empty;
            try
            {
                folder = Path.GetDirectoryName(PathEditBox2.Text);
            }
            catch
            {
                // no problem. We do not really need the folder.
            }

            saveFileDialog1.InitialDirectory = folder;
            saveFileDialog1.Title = Properties.GuiStrings.SelectOutputFile;
            if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            WasBrowsing = true;

            _isProgrammaticallyUpdated = true;
            PathEditBox2.Text = saveFileDialog1.FileName;
            _isProgrammaticallyUpdated = false;
        }

        private void BrowsePathButton3_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = Path.GetFileName(PathEditBox3.Text);
            saveFileDialog1.FilterIndex = 0;
            string folder = string.Empty;
            try
            {
                folder = Path.GetDirectoryName(PathEditBox3.Text);
            }
            catch
            {
                // no problem. We do not really need the folder.
            }

            saveFileDialog1.InitialDirectory = folder;
            saveFileDialog1.Title = Properties.GuiStrings.SelectOutputFile;
            if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            WasBrowsing = true;

            _isProgrammaticallyUpdated = true;
            PathEditBox3.Text = saveFileDialog1.FileName;
            _isProgrammaticallyUpdated = false;
        }

        /// <summary>
        /// Builds the bulk companion paths from the first path's folder and its name without
        /// extension, plus the suffixes from the resources. For example, 'C:\Out\export.sql' gives
        /// 'C:\Out\export' followed by the operations suffix, and the same stem followed by the
        /// details suffix.
        /// </summary>
        private void UpdateBulkExportPathTextboxes()
        {
            PathEditBox2.Text = Path.GetDirectoryName(PathEditBox.Text) + @"\" + Path.GetFileNameWithoutExtension(PathEditBox.Text) + Properties.GuiStrings.BulkExportOperationsSuffix;
            PathEditBox3.Text = Path.GetDirectoryName(PathEditBox.Text) + @"\" + Path.GetFileNameWithoutExtension(PathEditBox.Text) + Properties.GuiStrings.BulkExportDetailsSuffix;
        }

        /// <summary>
        /// Shared by the UNDO and REDO buttons and every format button. A change of selection fires
        /// it for both the button being unchecked and the one being checked; since the path it
        /// writes already has the chosen name and extension, the second run with the same selection
        /// gives the same path.
        /// </summary>
        private void UndoRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (_loading)
            {
                return;
            }

            bool replace;
            string path, file, ext;

            // Defaults for UNDO, REDO and the SQL script format: a .sql extension, an SQL dialog
            // filter and the single-path layout. The branches below override only what differs.
            ext = SqlExtension;

            file = ExportFileName;
            saveFileDialog1.Filter = Properties.GuiStrings.SQLFiles + Properties.GuiStrings.OrAllFiles;
            labelPath1.Text = Properties.GuiStrings.FilePath;
            labelPath2.Visible = false;
            PathEditBox2.Visible = false;
            BrowsePathButton2.Visible = false;
            labelPath3.Visible = false;
            PathEditBox3.Visible = false;
            BrowsePathButton3.Visible = false;

            //get only the file name, not the whole path
            string fileName = Path.GetFileNameWithoutExtension(PathEditBox.Text);
            replace = fileName == UndoFileName || fileName == RedoFileName || fileName == ExportFileName;
            if (OutputToFileRadioButton.Checked)
            {
                if (rbtCSV.Checked)
                {
                    ext = CsvExtension;
                    saveFileDialog1.Filter = Properties.GuiStrings.CSVFiles + Properties.GuiStrings.OrAllFiles;
                }
                else if (HtmlRadioButton.Checked)
                {
                    ext = HtmlExtension;
                    saveFileDialog1.Filter = Properties.GuiStrings.HtmlFiles + Properties.GuiStrings.OrAllFiles;
                }
                else if (XmlRadioButton.Checked)
                {
                    ext = XmlExtension;
                    saveFileDialog1.Filter = Properties.GuiStrings.XMLFiles + Properties.GuiStrings.OrAllFiles;
                }
                else if (BulkRadioButton.Checked)
                {
                    labelPath1.Text = Properties.GuiStrings.ScriptFile;
                    labelPath2.Visible = true;
                    PathEditBox2.Visible = true;
                    BrowsePathButton2.Visible = true;
                    labelPath3.Visible = true;
                    PathEditBox3.Visible = true;
                    BrowsePathButton3.Visible = true;

                    // The bulk paths are generated only when both extra boxes are empty, so paths
                    // the user has entered survive switching formats.
                    if (string.IsNullOrEmpty(PathEditBox2.Text) && string.IsNullOrEmpty(PathEditBox3.Text))
                    {
                        UpdateBulkExportPathTextboxes();
                    }
                }
            }
            else if (UndoRadioButton.Checked)
            {
                // For file output the name stays 'export'; only UNDO and REDO get their own
                // default names.
                file = UndoFileName;
            }
            else
            {
                file = RedoFileName;
            }

            if (replace)
            {
                path = Path.GetDirectoryName(PathEditBox.Text);
                string slash = path.EndsWith(@"\") ? "" : @"\";
                PathEditBox.Text = path + slash + file + ext;
            }
            else
            {
                // A user-chosen name is kept and only its extension changes. For example,
                // 'C:\Out\mylog.xml' becomes 'C:\Out\mylog.csv' for CSV or 'C:\Out\mylog.sql' for
                // UNDO.
                PathEditBox.Text = Path.ChangeExtension(PathEditBox.Text, ext);
            }
            if (_optionsUpdateHandler != null)
            {
                _optionsUpdateHandler();
            }
        }

        /// <summary>
        /// Wired to all three path boxes. It raises OnOptionsUpdate on every change, even while
        /// loading, and then clears WasBrowsing unless a browse handler is writing the text.
        /// </summary>
        private void PathEditBox2_TextChanged(object sender, EventArgs e)
        {
            if (_optionsUpdateHandler != null)
            {
                _optionsUpdateHandler();
            }

            if (_isProgrammaticallyUpdated)
            {
                return;
            }
            WasBrowsing = false;
        }

        private void OutputToFileRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (_loading)
            {
                return;
            }

            // The format buttons can be used only while file output is selected. Their checked
            // state is kept, so the earlier format returns when file output is selected again.
            BulkRadioButton.Enabled = rbtCSV.Enabled = HtmlRadioButton.Enabled = SQLRadioButton.Enabled = XmlRadioButton.Enabled = OutputToFileRadioButton.Checked;
            // Runs the shared handler so the extension, dialog filter and visible path rows follow
            // the new mode.
            UndoRadioButton_CheckedChanged(this, null);
        }

        #endregion
    }
}
