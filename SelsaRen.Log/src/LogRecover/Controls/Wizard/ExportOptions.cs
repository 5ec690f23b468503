/*
 * Lets a wizard step choose how the log project's results are written out: which export format,
 * which file path or database, whether output is split into files, and whether unchanged fields go
 * into update statements. UpdateUIFromProject sets the gallery, path box and paging controls from
 * the project's first output, or from the last-used export stored in ApplicationOptions. The event
 * handlers and OutputTypeChanged then rebuild the project's output through UpdateProjectFromUI
 * after each user change. ValidateAndSaveData checks the chosen file path, or tests a connection
 * to the chosen database, before the wizard moves on. Two flags, m_ignoreCheckedChanged and
 * m_disableEvents, stop handlers from writing to the project while the UI is being filled.
 */
using System;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Properties;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;

namespace SelsaRen.LogRecover.Controls.Wizard
{
    /// <summary>
    /// User control that determines which output types are available
    /// </summary>
    public partial class ExportOptions : WizardBase
    {
        public ExportOptions()
        {
            // Must run before SetIcons and ApplyUILanguage, because both index into the gallery
            // items that the designer code creates.
            InitializeComponent();
            SetIcons();
            ApplyUILanguage();

            // The automation-script title and button appear only when ApplicationFeatures.HasCli
            // is set; otherwise the button's click handler can't be reached.
            gtAutomationScript.Visible = ApplicationFeatures.HasCli;
            btnCreateAutomationScript.Visible = ApplicationFeatures.HasCli;

            // Starts out false, so the first ValidateAndSaveData asks before overwriting an
            // existing file.
            m_wasBrowsing = false;
        }

        /// <summary>
        /// Extensions that FillPathInfo appends for each format. Any format not named here,
        /// including both SQL kinds and the undo/redo scripts, uses EXT_SQL.
        /// </summary>
        private const string EXT_CSV = ".csv";
        private const string EXT_HTML = ".html";
        private const string EXT_SQL = ".sql";
        private const string EXT_XML = ".xml";
        /// <summary>
        /// Base names that FillPathInfo treats as generated. A file whose name without extension is
        /// one of these gets rebuilt from scratch when the format changes, so an "export.xml" can
        /// become "undo.sql".
        /// </summary>
        private const string FILENAME_EXPORT = "export";
        private const string FILENAME_REDO = "redo";
        private const string FILENAME_UNDO = "undo";

        /// <summary>
        /// While true, OutputTypeChanged returns at once. UpdateUIFromProject sets it so that
        /// checking gallery items doesn't rebuild the project from half-filled controls.
        /// </summary>
        private bool m_ignoreCheckedChanged;
        /// <summary>
        /// Connection details for the "Export to database" choice. It stays null until
        /// BrowseDatabase creates it or UpdateUIFromProject restores it from an existing database
        /// export.
        /// </summary>
        private IDatabaseInfo m_outputDatabase;
        /// <summary>
        /// Full path of the file export. It is kept apart from txtPath.Text because, while the
        /// database choice is active, that box shows server and database names instead.
        /// </summary>
        private string m_outputFilename;
        /// <summary>
        /// Set by BrowseFile around its update of m_outputFilename. While it is set,
        /// txtPath_TextChanged only pushes the state to the project and leaves m_outputFilename and
        /// m_wasBrowsing alone.
        /// </summary>
        private bool m_textChangedFromBrowsing;
        /// <summary>
        /// True when the current path came from the save dialog. In that case ValidateAndSaveData
        /// skips its own question about overwriting an existing file. Typing in the path box sets
        /// it back to false.
        /// </summary>
        private bool m_wasBrowsing;
        /// <summary>
        /// Blocks the paging check box and spin edit handlers while UpdateUIFromProject copies
        /// project values into those controls.
        /// </summary>
        private bool m_disableEvents;

        /// <summary>
        /// Used for communication with <see cref="LogWizard"/>, what will be the title of Next button
        /// </summary>
        public override string HeaderText
        {
            get
            {
                // An unknown result option gives an empty title.
                switch(Model.ResultOption)
                {
                    case ResultOptions.BeforeAfter:
                        return GuiStrings.BeforeAfterReport;
                    case ResultOptions.Export:
                        return GuiStrings.ExportToFile;
                    case ResultOptions.UndoRedo:
                        return GuiStrings.UndoRedo;
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Update the log project according to UI
        /// </summary>
        public void UpdateProjectFromUI()
        {
            ExportType export = null;

            // Clears the outputs first, so the project ends up with at most one output. It can end
            // up with none, for example when Database is chosen but no database is set yet, or
            // when the checked item doesn't belong to the current result option.
            Model.LogProject.ClearOutputs();
            // Gallery item values run from 0 to 7 in the same order as SelectedExportType, so the
            // cast picks the matching enum member. This throws if no item is checked.
            SelectedExportType selectedOutputType = (SelectedExportType)gcMain.Gallery.GetCheckedItem().Value;
            switch (Model.ResultOption)
            {
                // Each branch creates the export, adds it, sets paging and records the choice as
                // the last used, so the next new project starts from it.
                case ResultOptions.BeforeAfter:
                    switch (selectedOutputType)
                    {
                        case SelectedExportType.SqlScript:
                            export = new ExportTypeBeforeAfterSql(m_outputFilename);
                            Model.LogProject.AddOutput(export);
                            // Zero means no splitting. With paging on and the spin edit at its
                            // designer default of 500, OperationsPerFile becomes 500; with the box
                            // unchecked it becomes 0 whatever the spin edit shows.
                            Model.LogProject.OperationsPerFile = chkPaging.Checked ? Convert.ToUInt32(udOperationsPerFile.Value) : 0;
                            ApplicationOptions.Instance.LastUsedExportType = FileType.BaSql;
                            ApplicationOptions.Instance.LastUsedExport = export;
                            break;
                        case SelectedExportType.SqlBulk:
                            export = new ExportTypeBeforeAfterSqlBulk(m_outputFilename);
                            Model.LogProject.AddOutput(export);
                            // Bulk output always gets 0 here, which matches OutputTypeChanged
                            // hiding the paging controls for SqlBulk.
                            Model.LogProject.OperationsPerFile = 0;
                            ApplicationOptions.Instance.LastUsedExportType = FileType.BaBulk;
                            ApplicationOptions.Instance.LastUsedExport = export;
                            break;
                        case SelectedExportType.Xml:
                            export = new ExportTypeBeforeAfterXml(m_outputFilename);
                            Model.LogProject.AddOutput(export);
                            Model.LogProject.OperationsPerFile = chkPaging.Checked ? Convert.ToUInt32(udOperationsPerFile.Value) : 0;
                            ApplicationOptions.Instance.LastUsedExportType = FileType.BaXml;
                            ApplicationOptions.Instance.LastUsedExport = export;
                            break;
                        case SelectedExportType.Html:
                            export = new ExportTypeBeforeAfterHtml(m_outputFilename);
                            Model.LogProject.AddOutput(export);
                            Model.LogProject.OperationsPerFile = chkPaging.Checked ? Convert.ToUInt32(udOperationsPerFile.Value) : 0;
                            ApplicationOptions.Instance.LastUsedExportType = FileType.BaHtml;
                            ApplicationOptions.Instance.LastUsedExport = export;
                            break;
                        case SelectedExportType.Database:
                            //should never happen but whatever
                            if (m_outputDatabase != null)
                            {
                                // The export gets a new CurrentSession built from m_outputDatabase
                                // rather than the field's object itself.
                                export = new ExportTypeBeforeAfterDatabase(new CurrentSession(m_outputDatabase));
                                Model.LogProject.AddOutput(export);
                                //paging does not work for database export...
                                Model.LogProject.OperationsPerFile = 0;
                                ApplicationOptions.Instance.LastUsedExportType = FileType.Database;
                                ApplicationOptions.Instance.LastUsedExport = export;
                            }
                            break;
                    }

                    // Applies to both branches that produce data statements. Undo/redo never sets
                    // it, and its check box is hidden in that mode.
                    Model.LogProject.ExportUnchangedFields = chkExportUnchanged.Checked;
                    break;
                case ResultOptions.Export:
                    switch (selectedOutputType)
                    {
                        case SelectedExportType.SqlScript:
                            export = new ExportTypeSql(m_outputFilename);
                            Model.LogProject.AddOutput(export);
                            Model.LogProject.OperationsPerFile = chkPaging.Checked ? Convert.ToUInt32(udOperationsPerFile.Value) : 0;
                            ApplicationOptions.Instance.LastUsedExportType = FileType.Sql;
                            ApplicationOptions.Instance.LastUsedExport = export;
                            break;
                        case SelectedExportType.SqlBulk:
                            export = new ExportTypeBulk(m_outputFilename);
                            Model.LogProject.AddOutput(export);
                            Model.LogProject.OperationsPerFile = 0;
                            ApplicationOptions.Instance.LastUsedExportType = FileType.Bulk;
                            ApplicationOptions.Instance.LastUsedExport = export;
                            break;
                        case SelectedExportType.Xml:
                            export = new ExportTypeXml(m_outputFilename);
                            Model.LogProject.AddOutput(export);
                            Model.LogProject.OperationsPerFile = chkPaging.Checked ? Convert.ToUInt32(udOperationsPerFile.Value) : 0;
                            ApplicationOptions.Instance.LastUsedExportType = FileType.Xml;
                            ApplicationOptions.Instance.LastUsedExport = export;
                            break;
                        case SelectedExportType.Html:
                            export = new ExportTypeHtml(m_outputFilename);
                            Model.LogProject.AddOutput(export);
                            Model.LogProject.OperationsPerFile = chkPaging.Checked ? Convert.ToUInt32(udOperationsPerFile.Value) : 0;
                            ApplicationOptions.Instance.LastUsedExportType = FileType.Html;
                            ApplicationOptions.Instance.LastUsedExport = export;
                            break;
                        case SelectedExportType.Csv:
                            export = new ExportTypeCsv(m_outputFilename);
                            Model.LogProject.AddOutput(export);
                            Model.LogProject.OperationsPerFile = chkPaging.Checked ? Convert.ToUInt32(udOperationsPerFile.Value) : 0;
                            ApplicationOptions.Instance.LastUsedExportType = FileType.Csv;
                            ApplicationOptions.Instance.LastUsedExport = export;
                            break;
                        case SelectedExportType.Database:
                            //should never happen but whatever
                            if (m_outputDatabase != null)
                            {
                                export = new ExportTypeDatabase(new CurrentSession(m_outputDatabase));
                                Model.LogProject.AddOutput(export);
                                //paging does not work for database export...
                                Model.LogProject.OperationsPerFile = 0;
                                ApplicationOptions.Instance.LastUsedExportType = FileType.Database;
                                ApplicationOptions.Instance.LastUsedExport = export;
                            }
                            break;
                    }

                    Model.LogProject.ExportUnchangedFields = chkExportUnchanged.Checked;
                    break;
                // Only the undo and redo items are handled here; any other checked item leaves the
                // project with no output.
                case ResultOptions.UndoRedo:
                    switch (selectedOutputType)
                    {
                        case SelectedExportType.Undo:
                            export = new ExportTypeUndo(m_outputFilename);
                            Model.LogProject.AddOutput(export);
                            Model.LogProject.OperationsPerFile = chkPaging.Checked ? Convert.ToUInt32(udOperationsPerFile.Value) : 0;
                            ApplicationOptions.Instance.LastUsedExportType = FileType.Undo;
                            ApplicationOptions.Instance.LastUsedExport = export;
                            break;
                        case SelectedExportType.Redo:
                            export = new ExportTypeRedo(m_outputFilename);
                            Model.LogProject.AddOutput(export);
                            Model.LogProject.OperationsPerFile = chkPaging.Checked ? Convert.ToUInt32(udOperationsPerFile.Value) : 0;
                            ApplicationOptions.Instance.LastUsedExportType = FileType.Redo;
                            ApplicationOptions.Instance.LastUsedExport = export;
                            break;
                    }
                    break;
            }

            // Marks the project as changed even when nothing was added.
            Model.LogProject.IsDirty = true;
        }

        /// <summary>
        /// Update the UI according to the log project
        /// </summary>
        public void UpdateUIFromProject()
        {
            // Only the paging handlers test m_disableEvents. chkExportUnchanged_CheckedChanged
            // still runs when its box is set below.
            m_disableEvents = true;
            //should be temporarily disabled to prevent unnecessary updates of project
            //in UpateProject... methods
            m_ignoreCheckedChanged = true;

            //first we need to determine the default values
            //we will have only one Output, but in case user loaded project with multiple outputs
            //we will use output 0
            ExportType export = null;
            // Tells a project that already has an output apart from a fresh one. Further down, a
            // fresh project always gets the default file name, even when LastUsedExport carried a
            // path.
            bool outputAlreadyDefined = false;
            if (Model.LogProject.Outputs.Count > 0)
            {
                export = Model.LogProject.Outputs[0];
                outputAlreadyDefined = true;
            }
            else
                export = ApplicationOptions.Instance.LastUsedExport;

            ExportTypeUndo undoExport = export as ExportTypeUndo;
            ExportTypeRedo redoExport = export as ExportTypeRedo;
            ExportTypeBulk bulkExport = export as ExportTypeBulk;
            ExportTypeCsv csvExport = export as ExportTypeCsv;
            ExportTypeHtml htmlExport = export as ExportTypeHtml;
            ExportTypeSql sqlExport = export as ExportTypeSql;
            ExportTypeXml xmlExport = export as ExportTypeXml;
            ExportTypeDatabase dbExport = export as ExportTypeDatabase;
            ExportTypeBeforeAfterHtml baHtmlExport = export as ExportTypeBeforeAfterHtml;
            ExportTypeBeforeAfterXml baXmlExport = export as ExportTypeBeforeAfterXml;
            ExportTypeBeforeAfterSqlBulk baBulkExport = export as ExportTypeBeforeAfterSqlBulk;
            ExportTypeBeforeAfterSql baSqlExport = export as ExportTypeBeforeAfterSql;
            ExportTypeBeforeAfterDatabase baDbExport = export as ExportTypeBeforeAfterDatabase;

            // With no export to inspect, only the last-used type picks the gallery item, and no
            // path or database is restored.
            FileType? fileType;
            if (export == null)
                fileType = ApplicationOptions.Instance.LastUsedExportType;
            else
                fileType = GetFileTypeByExportType(export);

            // Undo/redo shows only Undo and Redo. Before/after shows SQL script, bulk, XML, HTML
            // and database. Export shows those same five plus CSV.
            bool groupUndoRedoVisible = Model.ResultOption == ResultOptions.UndoRedo;
            bool groupExportVisible = Model.ResultOption == ResultOptions.Export;
            bool beforeAfterAndExportVisible = Model.ResultOption == ResultOptions.BeforeAfter || Model.ResultOption == ResultOptions.Export;

            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Undo].Visible = groupUndoRedoVisible;
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Redo].Visible = groupUndoRedoVisible;
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.SqlScript].Visible = beforeAfterAndExportVisible;
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.SqlBulk].Visible = beforeAfterAndExportVisible;
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Xml].Visible = beforeAfterAndExportVisible;
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Html].Visible = beforeAfterAndExportVisible;
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Csv].Visible = groupExportVisible;
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Database].Visible = beforeAfterAndExportVisible;
            // The options title and the unchanged-fields option belong only to the data-export
            // modes.
            gtOptions.Visible = !groupUndoRedoVisible;
            chkExportUnchanged.Visible = !groupUndoRedoVisible;

            // Copied while m_disableEvents is set, so these assignments don't write back through
            // UpdateProjectFromUI.
            chkExportUnchanged.Checked = Model.LogProject.ExportUnchangedFields;
            chkPaging.Checked = Model.LogProject.OperationsPerFile != 0;
            udOperationsPerFile.Value = Model.LogProject.OperationsPerFile;

            // In each mode, a file type that matches none of the listed cases falls to the last
            // branch: XML for before/after and export, Undo for undo/redo. A path is copied only
            // when the export actually has the matching class.
            switch (Model.ResultOption)
            {
                case ResultOptions.BeforeAfter:
                    if (fileType == FileType.BaHtml)
                    {
                        gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Html].Checked = true;
                        if (baHtmlExport != null)
                            m_outputFilename = baHtmlExport.OutputPath;
                    }
                    else if (fileType == FileType.BaBulk)
                    {
                        gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.SqlBulk].Checked = true;
                        if (baBulkExport != null)
                            m_outputFilename = baBulkExport.OutputPath;
                    }
                    else if (fileType == FileType.BaSql)
                    {
                        gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.SqlScript].Checked = true;
                        if (baSqlExport != null)
                            m_outputFilename = baSqlExport.OutputPath;
                    }
                    else if (fileType == FileType.BaDatabase)
                    {
                        gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Database].Checked = true;
                        // Restores a database target as a new CurrentSession built from the
                        // export's OutputDatabase.
                        if (baDbExport != null)
                            m_outputDatabase = new CurrentSession(baDbExport.OutputDatabase);
                    }
                    else //Xml
                    {
                        gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Xml].Checked = true;
                        if (baXmlExport != null)
                            m_outputFilename = baXmlExport.OutputPath;
                    }
                    break;
                case ResultOptions.Export:
                    if (fileType == FileType.Bulk)
                    {
                        gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.SqlBulk].Checked = true;
                        if (bulkExport != null)
                            m_outputFilename = bulkExport.OutputPath;
                    }
                    else if (fileType == FileType.Csv)
                    {
                        gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Csv].Checked = true;
                        if (csvExport != null)
                            m_outputFilename = csvExport.OutputPath;
                    }
                    else if (fileType == FileType.Html)
                    {
                        gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Html].Checked = true;
                        if (htmlExport != null)
                            m_outputFilename = htmlExport.OutputPath;
                    }
                    else if (fileType == FileType.Sql)
                    {
                        gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.SqlScript].Checked = true;
                        if (sqlExport != null)
                            m_outputFilename = sqlExport.OutputPath;
                    }
                    else if (fileType == FileType.Database)
                    {
                        gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Database].Checked = true;
                        if (dbExport != null)
                            m_outputDatabase = new CurrentSession(dbExport.OutputDatabase);
                    }
                    else //Xml
                    {
                        gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Xml].Checked = true;
                        if (xmlExport != null)
                            m_outputFilename = xmlExport.OutputPath;
                    }
                    break;
                case ResultOptions.UndoRedo:
                    if (fileType == FileType.Redo)
                    {
                        gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Redo].Checked = true;
                        if (redoExport != null)
                            m_outputFilename = redoExport.OutputPath;
                    }
                    else
                    {
                        gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Undo].Checked = true;
                        if (undoExport != null)
                            m_outputFilename = undoExport.OutputPath;
                    }
                    break;
            }

            // For example, when LastUsedExport supplied a path but the project had no output,
            // m_outputFilename becomes DefaultOutputDir plus "export.out". FillPathInfo then sees
            // the generated name "export" and swaps in the right extension.
            if (string.IsNullOrEmpty(m_outputFilename) || !outputAlreadyDefined)
                m_outputFilename = Path.Combine(ApplicationOptions.Instance.DefaultOutputDir, FILENAME_EXPORT + ".out");

            // Both flags are cleared before OutputTypeChanged, which would otherwise return
            // without filling the path box.
            m_ignoreCheckedChanged = false;
            m_disableEvents = false;

            // Fills the path or database text, shows or hides the paging controls for the checked
            // item, and writes the project once from the settled UI.
            OutputTypeChanged();

            // Follows the spin edit's current value rather than the project's OperationsPerFile.
            chkPaging.Checked = udOperationsPerFile.Value > 0;
            // Called directly so udOperationsPerFile.Enabled and the project are updated even when
            // the assignment above doesn't change Checked and so fires no event.
            chkPaging_CheckedChanged(null, null);
        }

        /// <inheritdoc />
        /// <summary>
        /// Which prepares everything required for next step in wizard. This method is used in wizard to have better control
        /// of data flow.
        /// </summary>
        /// <returns>True if data is validated successfully, false otherwise</returns>
        public override bool ValidateAndSaveData()
        {
            //output database
            if ((SelectedExportType)(gcMain.Gallery.GetCheckedItem().Value) == SelectedExportType.Database)
            {
                // The database branch returns from inside this block in every case. The project
                // already reflects this choice through OutputTypeChanged.
                if (m_outputDatabase == null)
                {
                    MetroMessage.Warning(this, GuiStrings.NoDatabaseSelected, MessageBoxButtons.OK);
                    return false;
                }

                //check is server and database accessible
                Database db = null;
                // This only opens a test connection. Any failure's message goes into the warning
                // text, and the finally block closes the connection on both success and failure.
                try
                {
                    db = new Database(m_outputDatabase);
                    db.Connect();
                    return true;
                }
                catch (Exception ex)
                {
                    MetroMessage.Warning(this, string.Format(GuiStrings.CouldnConnectToDatabase, ex.Message), 
                        MessageBoxButtons.OK);
                    return false;
                }
                finally
                {
                    if (db != null)
                        db.CloseConnection();
                }
            }

            // File checks go in this order: the path must be well formed, then absolute, then, if
            // the file already exists and the path was typed rather than picked in the save
            // dialog, the user must agree to overwrite it.
            string path = m_outputFilename;

            //is valid path, file name, etc...
            if (!IsPathValid(path))
            {
                MetroMessage.Warning(Parent, GuiStrings.FilePathInvalid, MessageBoxButtons.OK);
                return false;
            }

            //is absolute path
            if (!IsAbsolutePath(path))
            {
                MetroMessage.Warning(Parent, GuiStrings.ProvideAbsolutePath, MessageBoxButtons.OK);
                return false;
            }

            //is file already exists
            if (File.Exists(path) && !m_wasBrowsing)
            {
                // Any answer other than Yes keeps the wizard on this step.
                if (MetroMessage.Warning(Parent, string.Format(GuiStrings.FileAlreadyExists, Path.GetFileName(path)),
                    MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return false;
            }

            // Writes the project only after every check has passed.
            UpdateProjectFromUI();

            return true;
        }

        #region Private methods

        /// <summary>
        /// Runs only when there is a project. It fills the UI first, then writes the project back,
        /// so the project ends up with exactly the one output the UI now shows.
        /// </summary>
        protected override void Initialize()
        {
            if(Model.LogProject != null)
            {
                UpdateUIFromProject();

                UpdateProjectFromUI();
            }
        }

        /// <summary>
        /// Applies UI language
        /// </summary>
        private void ApplyUILanguage()
        {
            // Replaces the designer's fixed captions with localized strings. Items are found by
            // SelectedExportType index, so the enum order and the designer's item order must stay
            // the same.
            lblOutputPath.Text = GuiStrings.Path;

            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Undo].Caption = GuiStrings.GenerateRollbackUndoScript;
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Redo].Caption = GuiStrings.GenerateReconstructRedoScript;
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.SqlScript].Caption = GuiStrings.SQLScriptFile;
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.SqlBulk].Caption = GuiStrings.SQLBulkFiles;
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Xml].Caption = GuiStrings.XmlFile;
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Html].Caption = GuiStrings.HtmlFile;
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Csv].Caption = GuiStrings.CSVFile;
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Database].Caption = GuiStrings.ExportToDatabase;
        }

        /// <summary>
        /// Used when user selects export to database and there is no information about output database
        /// </summary>
        private void BrowseDatabase()
        {
            // Creates an empty session the first time, so the logon form always has an object to
            // edit.
            if (m_outputDatabase == null)
            {
                m_outputDatabase = new CurrentSession();
            }

            // The dialog's result isn't checked. After this method m_outputDatabase is always
            // non-null, and FillDatabaseInfo shows whatever server and database names it holds.
            using (FormLogonEx frmLogin = new FormLogonEx(m_outputDatabase))
            {
                frmLogin.ShowDialog(this);
            }
        }

        /// <summary>
        /// Used when user selects export to file and there is no information about file location
        /// </summary>
        private void BrowseFile()
        {
            // Starts the dialog at the current file name and folder.
            saveFileDialog.FileName = Path.GetFileName(m_outputFilename);
            saveFileDialog.FilterIndex = 0;

            string initDir = string.Empty;
            // GetDirectoryName can throw on an ill-formed path. In that case the dialog opens with
            // an empty initial directory.
            try
            {
                initDir = Path.GetDirectoryName(m_outputFilename);
            }
            catch
            {}

            saveFileDialog.InitialDirectory = initDir;
            saveFileDialog.Title = GuiStrings.SelectOutputFile;
            // Cancelling leaves m_outputFilename and both browsing flags as they were.
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
                return;

            // Remembers that the dialog chose this path, so ValidateAndSaveData won't ask again
            // about overwriting.
            m_wasBrowsing = true;
            m_textChangedFromBrowsing = true;
            m_outputFilename = saveFileDialog.FileName;
            m_textChangedFromBrowsing = false;
        }

        private void btnCreateAutomationScript_Click(object sender, EventArgs e)
        {
            try
            {
                // Rebuilds the project from the UI before translating it. Any exception is
                // swallowed, so the script is still made from whatever state the project holds.
                m_wasBrowsing = true;
                UpdateProjectFromUI();
            }
            catch { }
            finally
            {
                m_wasBrowsing = false;
            }

            #region Cli support

            // With no project the command line stays empty, but the script window still opens.
            string cliCmd = "";

            if (Model.LogProject != null)
            {
                cliCmd = CliTranslator.Translate(Model.LogProject);
            }

            // Passes the running executable's path with its extension changed to "com", for
            // example "App.exe" becomes "App.com", together with the project translated to
            // command-line form.
            Log.Forms.CreateAutomationScript.Show(this, Path.ChangeExtension(Application.ExecutablePath, "com"),
                cliCmd, "");
            #endregion
        }

        private void buttonEdit1_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The single button on the path box opens either the logon form or the save dialog,
            // depending on the checked item.
            if ((SelectedExportType)(gcMain.Gallery.GetCheckedItem().Value) == SelectedExportType.Database)
                BrowseDatabase();
            else
                BrowseFile();

            // Refreshes the box text from the chosen file or database and writes the project.
            OutputTypeChanged();
        }

        private void chkExportUnchanged_CheckedChanged(object sender, EventArgs e)
        {
            // Not guarded by m_disableEvents, so setting this box from code also rewrites the
            // project.
            UpdateProjectFromUI();
        }

        private void chkPaging_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while UpdateUIFromProject is copying values, which otherwise would rebuild
            // the project mid-fill.
            if(m_disableEvents)
                return;

            // The spin edit stays visible but can be edited only while paging is checked.
            udOperationsPerFile.Enabled = chkPaging.Checked;
            UpdateProjectFromUI();
        }

        /// <summary>
        /// Fills the database information according to options
        /// </summary>
        private void FillDatabaseInfo()
        {
            //invalid database
            if (m_outputDatabase == null)
            {
                // With no database chosen, the box shows a prompt instead of a connection.
                txtPath.Text = GuiStrings.SelectOutputDatabase;
                return;
            }

            // For server "SRV1" and database "Sales" the box reads "SRV1 - [Sales]".
            txtPath.Text = string.Format("{0} - [{1}]", m_outputDatabase.ServerName, m_outputDatabase.DatabaseName);
        }

        /// <summary>
        /// Fills the path information according to options
        /// </summary>
        private void FillPathInfo()
        {
            // Starts from the "export" base name, the ".sql" extension and the SQL file filter.
            // The switch below changes them only for XML, HTML, CSV and the undo/redo names.
            SelectedExportType currType = (SelectedExportType)(gcMain.Gallery.GetCheckedItem().Value);
            string extension = EXT_SQL;
            string filename = FILENAME_EXPORT;
            //default filter for save dialog is no longer singleton, need to initialize it here
            saveFileDialog.Filter = GuiStrings.SQLFiles + GuiStrings.OrAllFiles;
            
            // GetFileNameWithoutExtension returns null for a null path. The IsNullOrWhiteSpace
            // test comes first, so the comparisons with the generated names never run on a null
            // value.
            string existingFilenameWithoutExtension = Path.GetFileNameWithoutExtension(m_outputFilename);
            // A new name is built when the path is empty, when it still has one of the generated
            // base names, or when it equals the database prompt text. Otherwise the user's own
            // file name is kept and only its extension changes.
            bool generateNewFile =
                string.IsNullOrWhiteSpace(m_outputFilename) || //file is empty
                existingFilenameWithoutExtension == FILENAME_UNDO ||
                existingFilenameWithoutExtension == FILENAME_REDO ||
                existingFilenameWithoutExtension == FILENAME_EXPORT || //previous file has a default name
                m_outputFilename.CompareTo(GuiStrings.SelectOutputDatabase) == 0; //database option was selected

            switch (Model.ResultOption)
            {
                case ResultOptions.BeforeAfter:
                    switch (currType)
                    {
                        case SelectedExportType.Xml:
                            extension = EXT_XML;
                            saveFileDialog.Filter = GuiStrings.XMLFiles + GuiStrings.OrAllFiles;
                            break;
                        case SelectedExportType.Html:
                            extension = EXT_HTML;
                            saveFileDialog.Filter = GuiStrings.HtmlFiles + GuiStrings.OrAllFiles;
                            break;
                    }
                    break;
                case ResultOptions.Export:
                    switch (currType)
                    {
                        case SelectedExportType.Csv:
                            extension = EXT_CSV;
                            saveFileDialog.Filter = GuiStrings.CSVFiles + GuiStrings.OrAllFiles;
                            break;
                        case SelectedExportType.Xml:
                            extension = EXT_XML;
                            saveFileDialog.Filter = GuiStrings.XMLFiles + GuiStrings.OrAllFiles;
                            break;
                        case SelectedExportType.Html:
                            extension = EXT_HTML;
                            saveFileDialog.Filter = GuiStrings.HtmlFiles + GuiStrings.OrAllFiles;
                            break;
                    }
                    break;
                case ResultOptions.UndoRedo:
                    switch (currType)
                    {
                        case SelectedExportType.Undo:
                            filename = FILENAME_UNDO;
                            break;
                        case SelectedExportType.Redo:
                            filename = FILENAME_REDO;
                            break;
                    }
                    break;
            }

            //if there is no previously defined export, create new file containing proper format and filename
            //otherwise, update the previous file with the new extension
            if (generateNewFile)
            {
                // Keeps the folder of the current path, falling back to DefaultOutputDir only when
                // there is no path at all.
                string dir = string.IsNullOrWhiteSpace(m_outputFilename)
                    ? ApplicationOptions.Instance.DefaultOutputDir
                    : Path.GetDirectoryName(m_outputFilename);
                string lastChar = dir.EndsWith(@"\") ? "" : @"\";

                m_outputFilename = dir + lastChar + filename + extension;
            }
            else
                m_outputFilename = Path.ChangeExtension(m_outputFilename, extension);

            // Setting the text raises txtPath_TextChanged, which copies the path back into
            // m_outputFilename and writes the project.
            txtPath.Text = m_outputFilename;
        }

        private void gcMain_Gallery_ItemCheckedChanged(object sender, GalleryItemEventArgs e)
        {
            OutputTypeChanged();
        }

        private FileType GetFileTypeByExportType(ExportType export)
        {
            ExportTypeUndo undoExport = export as ExportTypeUndo;
            ExportTypeRedo redoExport = export as ExportTypeRedo;
            ExportTypeBulk bulkExport = export as ExportTypeBulk;
            ExportTypeCsv csvExport = export as ExportTypeCsv;
            ExportTypeHtml htmlExport = export as ExportTypeHtml;
            ExportTypeSql sqlExport = export as ExportTypeSql;
            ExportTypeBeforeAfterHtml baHtmlExport = export as ExportTypeBeforeAfterHtml;
            ExportTypeBeforeAfterXml baXmlExport = export as ExportTypeBeforeAfterXml;
            ExportTypeBeforeAfterSqlBulk baBulkExport = export as ExportTypeBeforeAfterSqlBulk;
            ExportTypeBeforeAfterSql baSqlExport = export as ExportTypeBeforeAfterSql;
            ExportTypeDatabase dbExport = export as ExportTypeDatabase;
            ExportTypeBeforeAfterDatabase baDbExport = export as ExportTypeBeforeAfterDatabase;

            // Checks run in this order and the first match wins. ExportTypeXml has no check of its
            // own, so it maps to Xml through the default return, as does ExportTypeBeforeAfterXml
            // only when the earlier checks don't match it.
            if (undoExport != null)
                return FileType.Undo;
            if (redoExport != null)
                return FileType.Redo;
            if (bulkExport != null)
                return FileType.Bulk;
            if (csvExport != null)
                return FileType.Csv;
            if (htmlExport != null)
                return FileType.Html;
            if (sqlExport != null)
                return FileType.Sql;
            if (baBulkExport != null)
                return FileType.BaBulk;
            if (baSqlExport != null)
                return FileType.BaSql;
            if(baXmlExport != null)
                return FileType.BaXml;
            if (baHtmlExport != null)
                return FileType.BaHtml;
            if (baDbExport != null)
                return FileType.BaDatabase;
            if (dbExport != null)
                return FileType.Database;
            
            //default option
            return FileType.Xml;
        }

        private static bool IsAbsolutePath(string path)
        {
            // Null, empty or blank paths are never absolute.
            if (string.IsNullOrWhiteSpace(path))
                return false;

            try
            {
                // Paths with no root, such as "out\file.sql", fail here.
                if (!Path.IsPathRooted(path))
                    return false;

                //drive-relative path, for example: "c:file.txt" (BAD)
                //directory-relative path, for example: "\directory\file.txt" (BAD)
                string pathRoot = Path.GetPathRoot(path);
                // On a system whose root is "/" (Mono on Linux) that root starts an absolute path.
                if (pathRoot == "/" && Path.DirectorySeparatorChar == '/')
                    return true;
                // "\dir\f.sql" has root "\" with length 1, so it falls through to false.
                // "C:\x\f.sql" has root "C:\", so the test at path[2] finds '\' and returns true.
                // For "C:" alone, reading path[2] throws, and the catch turns that into false.
                if (pathRoot.Length > 1)
                {
                    if (char.IsLetter(pathRoot[0]) && path[1] == ':') //Case "C:" pathRoot is "C:\" pathRoot is "C:"
                        if (path[2] == '\\' || path[2] == '/')
                            return true;
                    // A UNC path such as "\\server\share\f.sql" has a root starting with two
                    // backslashes.
                    if (pathRoot.StartsWith(@"\\")) //UNC path
                        return true;
                }
            }
            catch
            {
            }

            return false;
        }

        private static bool IsPathValid(string path)
        {
            try
            {
                // The comparison with null is always true. The result is false only when the
                // FileInfo constructor throws, for example on a null, empty or ill-formed path.
                return new FileInfo(path) != null;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Event handling for output type - user selects different option from list of available outputs
        /// </summary>
        private void OutputTypeChanged()
        {
            // Returns while UpdateUIFromProject is checking items, and when no gallery item is
            // checked.
            if (m_ignoreCheckedChanged)
                return;

            GalleryItem checkedItem = gcMain.Gallery.GetCheckedItem();
            if(checkedItem == null)
                return;

            SelectedExportType outputType = (SelectedExportType)(checkedItem.Value);

            //Database
            if (outputType == SelectedExportType.Database)
            {
                // For a database target, the path box becomes read-only and shows connection text,
                // and paging is hidden.
                txtPath.Properties.Buttons[0].Image = Icons.Sql.Small();
                lblOutputPath.Text = GuiStrings.Database;
                txtPath.ReadOnly = true;
                SetPagingEnabled(false);
                FillDatabaseInfo();
            }
            else //Files
            {
                txtPath.Properties.Buttons[0].Image = Icons.Account.Grid();
                lblOutputPath.Text = GuiStrings.Path;
                txtPath.ReadOnly = false;
                // File outputs allow paging, except SQL bulk files. UpdateProjectFromUI always
                // stores 0 operations per file for bulk output.
                SetPagingEnabled(outputType != SelectedExportType.SqlBulk);
                FillPathInfo();
            }

            // Runs after the path text has been filled, so the new export is created with the
            // current file name or database.
            UpdateProjectFromUI();
        }

        /// <summary>
        /// Set different icons to buttons
        /// </summary>
        private void SetIcons()
        {
            // Icons are assigned by SelectedExportType index, the same way as the captions in
            // ApplyUILanguage.
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Undo].Image = Icons.Rollback.Small();
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Redo].Image = Icons.Reconstruct.Small();
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.SqlScript].Image = Icons.SqlFile.Small();
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.SqlBulk].Image = Icons.SqlBulk.Small();
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Xml].Image = Icons.XmlLarge.Small();
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Html].Image = Icons.HTML.Small();
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Csv].Image = Icons.CsvLarge.Small();
            gcMain.Gallery.Groups[0].Items[(int)SelectedExportType.Database].Image = Icons.ExportWizard.Small();
            txtPath.Properties.Buttons[0].ImageOptions.Image = Icons.Account.Grid();
            btnCreateAutomationScript.Image = Icons.CliLarge.Small();
        }

        /// <summary>
        /// Function enables/disables paging depending on the selected output type
        /// </summary>
        /// <param name="enable">Should paging be enabled?</param>
        private void SetPagingEnabled(bool enable)
        {
            // The three controls share one table row whose style is sized to its content, so
            // hiding all three collapses that row.
            chkPaging.Visible = enable; // Visible instead Enabled
            lblOperations.Visible = enable;
            udOperationsPerFile.Visible = enable;
        }

        private void txtPath_TextChanged(object sender, EventArgs e)
        {
            // While BrowseFile is running, the text change only writes the project;
            // m_outputFilename and m_wasBrowsing stay as BrowseFile left them.
            if (m_textChangedFromBrowsing)
            {
                UpdateProjectFromUI();
                return;
            }

            //if field database is selected, databases name should be displayed
            //so this should only happen if it's regular file options
            if ((SelectedExportType)(gcMain.Gallery.GetCheckedItem().Value) == SelectedExportType.Database)
                return;

            // A typed path clears the dialog flag, so ValidateAndSaveData again asks before
            // overwriting an existing file.
            m_wasBrowsing = false;
            m_outputFilename = txtPath.Text;

            UpdateProjectFromUI();
        }

        private void udOperationsPerFile_EditValueChanged(object sender, EventArgs e)
        {
            // Skipped while UpdateUIFromProject copies OperationsPerFile into the spin edit.
            if(m_disableEvents)
                return;

            UpdateProjectFromUI();
        }

        #endregion

        #region inner types

        /// <summary>
        /// Type of SelectedExportType selected by user
        /// </summary>
        private enum SelectedExportType
        {
            /// <summary>
            /// Each value is also the index of its item in the gallery's only group and equals that
            /// item's Value in the designer code, so reordering either one breaks the casts and the
            /// indexing.
            /// </summary>
            Undo = 0,
            Redo,
            SqlScript,
            SqlBulk,
            Xml,
            Html,
            Csv,
            Database
        }

        #endregion
    }
}
