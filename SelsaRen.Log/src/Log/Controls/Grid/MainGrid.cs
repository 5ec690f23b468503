/*
 * Hosts the grid of log operations for a project view and runs the actions on its checked rows:
 * find, check, copy, export, and undo or redo scripts. A VirtualGrid shows the rows and pulls each
 * block of data through RequestRow. The model's DataManager supplies operations, LSNs and search
 * results. Checked rows are kept as row positions in the grid's CheckedRows and matched back to
 * LSNs by position. Long work runs in the inline progress control: ShowProgress subscribes
 * HideProgress to its finish event, and auditing or exporting also subscribes FinishAuditing or
 * OnFinishExport, each of which removes itself when it runs. Calls from other threads are passed
 * to the UI thread with Invoke or BeginInvoke.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Engine;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Classes.VirtualData;
using SelsaRen.Log.Controls.Project;
using SelsaRen.Log.Forms;
using SelsaRen.Log.Properties;
using SelsaRen.Common.Db;
using SelsaRen.Common.Editor;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace SelsaRen.Log.Controls.Grid
{
    /// <summary>
    /// Main grid user control - container of all work
    /// </summary>
    public partial class MainGrid : BaseProjectControl
    {
        /// <summary>
        /// File extensions used for the suggested file name and appended to export paths that lack
        /// them. SQL is also the fallback for file types that have no case in ExportInternal's
        /// first switch.
        /// </summary>
        private const string EXT_CSV = ".csv";
        private const string EXT_HTML = ".html";
        private const string EXT_SQL = ".sql";
        private const string EXT_XML = ".xml";


        /// <summary>
        /// While false, gridPopup_BeforePopup returns at once, so every menu item keeps the
        /// disabled state set by EnableContextMenu and is not recomputed from the grid and the
        /// model.
        /// </summary>
        private bool m_contextMenuEnabled = true;
        /// <summary>
        /// Stays true until NewDataAvailable first gets a row-count update accepted by the grid.
        /// That call then focuses the grid, moves to row 0 and clears the flag, so this happens
        /// only once.
        /// </summary>
        private bool m_firstFocus = true;
        /// <summary>
        /// Records that the current search has already wrapped around once after the user agreed. A
        /// new search clears it. While it is set, reaching the end again shows the nothing-found
        /// message instead of asking a second time.
        /// </summary>
        private bool m_resetSearch;

        /// <summary>
        /// Invoked when the find area should be shown
        /// </summary>
        public Action OnShowFind;

        #region ..ctor

        /// <summary>
        /// Default constructor
        /// </summary>
        public MainGrid()
        {
            // The menu items and child controls are created here, so SetIcons and the event
            // hookups must come after it.
            InitializeComponent();
            SetIcons();

            // The grid pulls row data through RequestRow and asks this control to show the context
            // menu at a given point through OnShowPopup.
            OptimizedGrid.RequestRow += RequestRow;
            OptimizedGrid.OnShowPopup += OnShowPopup;
            // Replaces the design-time title with the localized warning. The label stays hidden
            // until ControlInitialize sees a trial model.
            lblTrial.Text = GuiStrings.TrialWarning;

            // Keeps the model's current operation in step with the grid's current row, through
            // usrVirtualGrid_CurrentRowChanged.
            OptimizedGrid.CurrentRowChanged += usrVirtualGrid_CurrentRowChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Grid to which user have no limitations
        /// </summary>
        public VirtualGrid OptimizedGrid { get; private set; }

        /// <summary>
        /// Progress control
        /// </summary>
        public IProgressUpdate ProgressControl
        {
            // Exposes the inline progress control only through its progress-update interface, so
            // callers can report progress without the concrete control type.
            get { return progressControl; }
        }

        /// <summary>
        /// Total number of exluded rows based on the current filtering options
        /// </summary>
        public int TotalExcludedRows
        {
            // Rows hidden by the current filter, computed as all operations minus the rows the
            // grid shows. For example, 1,000 operations with 750 grid rows gives 250.
            get { return Model.DataManager.NumberOfOperation - OptimizedGrid.RowsCount; }
        }

        /// <summary>
        /// Total number of operations that are present in log
        /// </summary>
        public int TotalRows
        {
            // Counts every operation the data manager holds, whether or not the current filter
            // shows it.
            get { return Model.DataManager.NumberOfOperation; }
        }

        #endregion

        #region BaseProjectControl override

        /// <summary>
        /// Initialize control
        /// </summary>
        /// <param name="model">Project model</param>
        public override void ControlInitialize(ProjectViewModel model)
        {
            // The base call comes first because the following lines read Model and its
            // DataManager.
            base.ControlInitialize(model);
            // The same trial flag is read again in gridPopup_BeforePopup to disable script and
            // export entries.
            lblTrial.Visible = model.IsTrial;

            OptimizedGrid.ControlInitialize(model);

            // Lets listeners refresh their commands now that a model is attached.
            UpdateCommands();

            // Subscribed last, after the grid has the model. NewDataAvailable may be raised off
            // the UI thread and moves itself onto it.
            Model.DataManager.OnNewDataAvailable += NewDataAvailable;
        }

        #endregion

        #region public functions

        /// <summary>
        /// Copies all the selected rows into the clipboard
        /// </summary>
        public void CopySelectionToClipboard()
        {
            // With nothing checked, copying does nothing and shows no message, unlike Export,
            // which warns.
            if (OptimizedGrid.CheckedRows.Count == 0)
            {
                return;
            }

            // Building the text fetches each checked operation, and writing to the clipboard can
            // fail too. Both steps sit inside this try, so a failure in either becomes an error
            // message instead of propagating.
            try
            {
                Clipboard.SetDataObject(SelectedRowsToString());
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(Parent, ex);
            }
        }

        /// <summary>
        /// Creates redo script
        /// </summary>
        public void CreateRedoScript()
        {
            // Same path as the Redo menu item: a script from the checked rows, kept in LSN order.
            ShowScript(true, true);
        }

        /// <summary>
        /// Creates undo script
        /// </summary>
        public void CreateUndoScript()
        {
            // Same path as the Undo menu item: ShowScript reverses the checked LSN order before
            // building the undo script.
            ShowScript(false, true);
        }

        /// <summary>
        /// Find job (invoke when needed)
        /// </summary>
        /// <param name="options">Search options</param>
        /// <param name="isNewSearch">Is this new search</param>
        /// <param name="searchGrid">Search grid</param>
        /// <param name="searchDetails">Search details</param>
        /// <param name="searchHistory">Search history</param>
        /// <param name="searchProgress">Progress recipient</param>
        public void DoFind(SearchOptions options, bool isNewSearch, bool searchGrid, bool searchDetails, bool searchHistory,
            ISearchProgress searchProgress)
        {
            // When called off the UI thread, the call is replayed on it with the same arguments
            // through the FindEventHandler delegate. Only the UI-thread branch does any searching.
            if (InvokeRequired)
            {
                Invoke(new Search.FindEventHandler(DoFind), options, isNewSearch, searchGrid, searchDetails, searchHistory, searchProgress);
            }
            else
            {
                // A new search forgets any earlier wrap-around, so reaching the end again will ask
                // the user once more whether to continue.
                if (isNewSearch)
                {
                    m_resetSearch = false;
                }

                // The range runs from the grid's current row to its row count. The private
                // overload handles the end-of-search question and the wrap-around.
                DoFind(options, isNewSearch, searchGrid, searchDetails, searchHistory, searchProgress,
                    OptimizedGrid.CurrentRowPosition, OptimizedGrid.RowsCount);
            }
        }

        /// <summary>
        ///  Finds all the entries matching the search criteria and checks them
        /// </summary>
        /// <param name="options">Search options</param>
        /// <param name="searchGrid">Should search grid</param>
        /// <param name="searchDetails">Should search details</param>
        /// <param name="searchHistory">Should search history</param>
        /// <param name="searchProgress">Progress reported</param>
        public void DoFindAllAndCheck(SearchOptions options, bool searchGrid, bool searchDetails, bool searchHistory,
            ISearchProgress searchProgress)
        {
            // Marshalled to the UI thread like DoFind, because this method shows dialogs and
            // changes the grid's checks.
            if (InvokeRequired)
            {
                Invoke(new Search.FindAndCheckEventHandler(DoFindAllAndCheck), options, searchGrid, searchDetails, searchHistory,
                    searchProgress);
            }
            else
            {
                // Replace-or-keep is decided before searching, but existing checks are cleared
                // only after a search that finds rows and is not cancelled. Answering anything but
                // No replaces the old checks; No keeps them and adds the new matches.
                bool removeCheckedRows = false;
                if (OptimizedGrid.CheckedRows.Count > 0)
                {
                    if (MetroMessage.Question(Parent, GuiStrings.ClearCurrentlyCheckedRows, MessageBoxButtons.YesNo)
                        != DialogResult.No)
                    {
                        removeCheckedRows = true;
                    }
                }
                
                int found = -1;

                int totalFound = 0;
                // Collects matching row positions without duplicates. totalFound grows only on a
                // first sighting, so a row reported twice counts once.
                var newCheckedRows = new HashSet<int>();
                // A non-negative result is the first matching row position. Later code treats -2
                // apart from other negative results.
                found = Model.DataManager.FindFirst(options, searchGrid, searchDetails, searchHistory, -1, -1, searchProgress,
                    true);
                if (found >= 0)
                {
                    if (!newCheckedRows.Contains(found))
                    {
                        newCheckedRows.Add(found);
                        totalFound++;
                    }
                }

                if (found >= 0)
                {
                    // Continues from the first match, and the delegate receives each further match
                    // index. Setting shouldContinue to true on every call keeps the search going.
                    // The return value replaces found, so a -2 here also skips the checking step.
                    found = Model.DataManager.FindNext(found, -1, searchProgress, true, true,
                        delegate(int index, ref bool shouldContinue)
                        {
                            shouldContinue = true;
                            if (!newCheckedRows.Contains(index))
                            {
                                newCheckedRows.Add(index);
                                totalFound++;
                            }
                        });
                }

                // Example: existing checks {3, 7} are kept and the search finds {7, 9, 12}. Only 9
                // and 12 are added, so numberChecked is 2. If replacing was chosen, the old checks
                // are cleared first and the count is 3.
                if (totalFound > 0 && found != -2) // was not canceled then
                {
                    if (removeCheckedRows)
                    {
                        OptimizedGrid.CheckedRows.Clear();
                    }

                    int numberChecked = 0;
                    //make a synchronized check of all those rows and move current pointer there
                    foreach (var row in newCheckedRows)
                    {
                        // After a clear, every match is added and counted. Otherwise rows already
                        // checked are skipped, so the reported number covers only new checks.
                        if (removeCheckedRows || !OptimizedGrid.CheckedRows.Contains(row))
                        {
                            OptimizedGrid.CheckedRows.Add(row);
                            numberChecked++;
                        }
                    }

                    // The grid is redrawn before check-change listeners are told, and only then is
                    // the count shown to the user.
                    OptimizedGrid.RefreshGrid(true);

                    OptimizedGrid.OnCheckedChanged();

                    MetroMessage.Info(Parent, string.Format(GuiStrings.FindRowsChecked, numberChecked));
                }
                else if (found != -2)
                {
                    // Reached when nothing matched and the search was not cancelled. A cancelled
                    // search ends without any message.
                    MetroMessage.Info(Parent, GuiStrings.FindNothingFound);
                }

                // Runs on every UI-thread path, including cancellation and no matches.
                UpdateCommands();
            }
        }

        /// <summary>
        ///  Exports all the selected entries
        /// </summary>
        /// <param name="exportFileType">Export file type</param>
        public void Export(FileType exportFileType)
        {
            // Warns and stops when no row is checked.
            if (OptimizedGrid.CheckedRows.Count == 0)
            {
                MetroMessage.Warning(Parent, Log.Properties.GuiStrings.PleaseSelectAtLeastOneItemToExport, MessageBoxButtons.OK);
                return;
            }
            // While an export or audit is using the progress control, a new export returns without
            // any message.
            if (progressControl.Visible)
            {
                return;
            }

            // Database targets need a connection instead of a file path, so they go through the
            // logon dialog. Every other type asks for an output file. Both paths pass only checked
            // rows on to the export.
            if (exportFileType == FileType.BaDatabase || exportFileType == FileType.Database)
            {
                ExportInternalDatabase(exportFileType, true);
            }
            else
            {
                ExportInternal(exportFileType);
            }
        }

        /// <summary>
        /// Hides progress control
        /// </summary>
        /// <param name="canceled">Was the progress canceled</param>
        public void HideProgress(bool canceled)
        {
            // When called off the UI thread, the call is replayed on it, since it changes control
            // visibility and event subscriptions.
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(HideProgress), canceled);
            }
            else
            {
                // Listeners are told before the progress control is hidden.
                if (OnHideProgress != null)
                {
                    OnHideProgress.Invoke();
                }
                progressControl.Visible = false;
                // Removes the handler that ShowProgress added. Each ShowProgress call adds one
                // subscription and each HideProgress call removes one.
                progressControl.OnFinish -= HideProgress;
            }
        }
        /// <summary>
        /// On auditing to finished
        /// </summary>
        public event Action OnAuditingFinished;
        /// <summary>
        /// Update commands event
        /// </summary>
        public event Action OnCommandsUpdate;

        /// <summary>
        /// On filter refresh grid
        /// </summary>
        public void OnFilterRefreshGrid()
        {
            // Marshalled to the UI thread. The return stops the rest from also running on the
            // calling thread.
            if (InvokeRequired)
            {
                Invoke((Action)OnFilterRefreshGrid);
                return;
            }

            // Checks are stored as row positions, and a new filter can put different operations at
            // those positions. So all checks are dropped and listeners told before the grid
            // redraws.
            OptimizedGrid.CheckedRows.Clear();
            OptimizedGrid.OnCheckedChanged();
            OptimizedGrid.RefreshGrid(true);
        }

        /// <summary>
        /// Hides progress
        /// </summary>
        public event Action OnHideProgress;
        /// <summary>
        /// On show progress
        /// </summary>
        public event Action OnShowProgress;
        /// <summary>
        /// On refresh requrest
        /// </summary>
        public event EventHandler<EventArgs> RefreshRequest;

        /// <summary>
        /// Selects all the rows who are part of the same transaction as the currently selected transaction
        /// </summary>
        public void SelectTransactionRows()
        {
            // Without a current row there is no transaction to match.
            if (OptimizedGrid.CurrentRow == null)
            {
                return;
            }
            var row = OptimizedGrid.CurrentRow;

            int toCheckIndex = 0;
            // The row holds its transaction as text, which is parsed back so it can be compared
            // with each entry's TransId.
            TransactionId transId = row.TransactionId.TransactionFromString();
            // toCheckIndex counts entries of the filtered data, and that count is what is stored
            // in CheckedRows as the row position. Existing checks are kept. Example: if entries 4,
            // 5 and 9 share the current row's transaction, those three positions are added.
            foreach (var entry in Model.DataManager.GetAllOperationFilteredData())
            {
                if (entry.TransId == transId)
                {
                    OptimizedGrid.CheckedRows.Add(toCheckIndex);
                }
                toCheckIndex++;
            }
            OptimizedGrid.RefreshGrid(true);
        }

        /// <summary>
        /// Sets find button down
        /// </summary>
        /// <param name="down">Is the button down?</param>
        public void SetFind(bool down)
        {
            // mnuFind is a check-style button, so Down shows it as pressed or released without
            // raising its click.
            mnuFind.Down = down;
        }

        /// <summary>
        /// Showes the progress control and starts processing in it
        /// </summary>
        /// <param name="progressInfo">Progress to report</param>
        public void ShowProgress(IProgressInfo progressInfo)
        {
            // Marshalled to the UI thread like HideProgress.
            if (InvokeRequired)
            {
                Invoke(new Action<IProgressInfo>(ShowProgress), progressInfo);
            }
            else
            {
                // Listeners are told before the progress control appears.
                if (OnShowProgress != null)
                {
                    OnShowProgress.Invoke();
                }
                progressControl.Visible = true;
                // HideProgress is subscribed before processing starts, so the finish event both
                // hides the control and removes this subscription.
                progressControl.OnFinish += HideProgress;
                progressControl.StartProcessing(progressInfo, true);
            }
        }

        /// <summary>
        /// Shows select column dialog
        /// </summary>
        public void ShowSelectColumnsForm()
        {
            // The dialog starts from the model's current visible columns. Only an OK result
            // changes the model and then refreshes the grid's columns. The using block disposes
            // the dialog on every path.
            using (var frm = new SelectColumnsForm(Model.GridVisibleColumns))
            {
                if (frm.ShowDialog(Parent) == DialogResult.OK)
                {
                    Model.GridVisibleColumns = frm.Columns;
                    OptimizedGrid.UpdateVisibleColumns();
                }
            }
        }

        /// <summary>
        /// Starts auditing based on the model, shows progress...
        /// </summary>
        public void StartProcessing()
        {
            // Passes no export type, unlike ShowExportProgress, which passes the chosen export
            // into the same AuditProgress.
            var progress = new AuditProgress(Model, progressControl, null);
            // Subscribed before ShowProgress starts processing. FinishAuditing removes itself when
            // it runs, so each audit adds and removes one handler.
            progressControl.OnFinish += FinishAuditing;
            ShowProgress(progress);
        }

        #endregion

        #region internal functions

        /// <summary>
        /// Enables  context menu
        /// </summary>
        /// <param name="enabled"></param>
        internal void EnableContextMenu(bool enabled)
        {
            // The flag is kept so gridPopup_BeforePopup does not recompute item states while the
            // menu is disabled.
            m_contextMenuEnabled = enabled;
            EnableContextMenuItems(m_contextMenuEnabled);
        }

        /// <summary>
        /// Converts selected rows into CSV
        /// </summary>
        /// <returns>CSV string</returns>
        internal string SelectedRowsToString()
        {
            // Output is a header line of visible column names, then one line per checked row.
            // Fields are joined by commas in the order of the visible columns.
            StringBuilder toReturn = new StringBuilder();
            bool firstColumn = true;

            foreach (OutputColumn col in Model.GridVisibleColumns)
            {
                if (firstColumn)
                {
                    firstColumn = false;
                }
                else
                {
                    toReturn.Append(",");
                }

                toReturn.Append(string.Format("{0}",
                    LogGridColumns.GetColumnName(col)));
            }
            toReturn.Append(Environment.NewLine);

            // get all data we need
            LogOperationWrapper operation = null;

            // Rows are written in the enumeration order of CheckedRows. Each row is fetched
            // separately from the data manager by its position.
            foreach (int index in OptimizedGrid.CheckedRows)
            {
                operation = Model.DataManager.GetLogOperations(index, 1).First();
                firstColumn = true;

                foreach (OutputColumn col in Model.GridVisibleColumns)
                {
                    if (firstColumn)
                    {
                        firstColumn = false;
                    }
                    else
                    {
                        toReturn.Append(",");
                    }

                    // Reads the property whose name equals the column value's ToString(), so every
                    // visible OutputColumn needs a matching LogOperationWrapper property, or
                    // GetValue is called on null. A null value formats as an empty field.
                    var value = operation.GetType().GetProperty(col.ToString()).GetValue(operation, null);

                    toReturn.Append(string.Format("{0}", value));
                }
                toReturn.Append(Environment.NewLine);
            }

            return toReturn.ToString();
        }

        #endregion
       
        #region private functions

        /// <summary>
        /// Exports query
        /// </summary>
        /// <param name="exportFileType">Export file type</param>
        /// <param name="exportType">Export type</param>
        private void DoExportInternal(FileType exportFileType, ExportType exportType)
        {
            // Checked rows become LSNs before the model receives the export parameters.
            // ShowExportProgress then starts the run that exports them.
            ReadOnlyCollection<Lsn> LSNs = GetCheckedLsns().AsReadOnly();
            Model.SetExportParameters(exportType, LSNs);
            ShowExportProgress(exportType);
        }

        /// <summary>
        /// Performs the actual find
        /// </summary>
        /// <param name="options">Search options</param>
        /// <param name="isNewSearch">Is this new search</param>
        /// <param name="searchGrid">Search grid</param>
        /// <param name="searchDetails">Search details</param>
        /// <param name="searchHistory">Search history</param>
        /// <param name="searchProgress">The search proress</param>
        /// <param name="startingPosition">Starting position</param>
        /// <param name="toPosition">To position</param>
        private void DoFind(SearchOptions options, bool isNewSearch, bool searchGrid, bool searchDetails, bool searchHistory,
            ISearchProgress searchProgress, int startingPosition, int toPosition)
        {
            int rowPosition;

            // A new search covers startingPosition to toPosition. A continued search ignores
            // startingPosition and goes on from the grid's current row.
            if (isNewSearch)
            {
                rowPosition = Model.DataManager.FindFirst(options, searchGrid, searchDetails, searchHistory, startingPosition,
                    toPosition, searchProgress);
            }
            else
            {
                rowPosition = Model.DataManager.FindNext(OptimizedGrid.CurrentRowPosition, toPosition, searchProgress, searchDetails, searchHistory);
            }

            // A found position moves the grid there and clears FindFirstRequired. Any negative
            // result sets it, so the next find with that progress object starts as a new search.
            if (rowPosition >= 0)
            {
                OptimizedGrid.CurrentRowPosition = rowPosition;
                if (searchProgress != null)
                {
                    searchProgress.FindFirstRequired = false;
                }
            }
            else
            {
                if (searchProgress != null)
                {
                    searchProgress.FindFirstRequired = true;
                }
            }

            // Only -1 leads to the wrap-around question. Other negative results end silently.
            if (rowPosition == -1)
            {
                if (!m_resetSearch)
                {
                    // Yes marks the wrap and searches again from the far end. No or Cancel ends
                    // the search without a message.
                    if (MetroMessage.Question(Parent, GuiStrings.SearchIsComplete, MessageBoxButtons.YesNoCancel) ==
                        DialogResult.Yes)
                    {
                        m_resetSearch = true;

                        // Example with 200 rows and a search started at row 50: searching up, the
                        // second pass gets the range 200 to 49; searching down, it gets -1 to 51.
                        if (options.IsSearchUp)
                        {
                            DoFind(options, true, searchGrid, searchDetails, searchHistory,
                                searchProgress, OptimizedGrid.RowsCount, startingPosition - 1);
                        }
                        else
                        {
                            DoFind(options, true, searchGrid, searchDetails, searchHistory,
                                searchProgress, -1, startingPosition + 1);
                        }
                    }
                }
                else
                {
                    // Reached when the wrapped search also returns -1.
                    MetroMessage.Info(Parent, GuiStrings.FindNothingFound);
                }
            }
        }

        /// <summary>
        /// Enables context menu items
        /// </summary>
        /// <param name="enabled">Are the enabled</param>
        private void EnableContextMenuItems(bool enabled)
        {
            // Covers every item the bar manager owns, including both submenus and all their
            // entries.
            for (int i = 0; i < barManager.Items.Count; i++)
            {
                barManager.Items[i].Enabled = enabled;
            }
        }

        /// <summary>
        /// Exports to an internal file type
        /// </summary>
        /// <param name="exportFileType">Export file type</param>
        private void ExportInternal(FileType exportFileType)
        {
            // The filter and extension follow the file type. Types without a case here, such as
            // Undo and Redo, keep the SQL extension and get no filter.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            string fileExtension = EXT_SQL;
            switch (exportFileType)
            {
                case FileType.Csv:
                    saveFileDialog.Filter = GuiStrings.CSVFiles + GuiStrings.OrAllFiles;
                    fileExtension = EXT_CSV;
                    break;
                case FileType.Xml:
                case FileType.BaXml:
                    saveFileDialog.Filter = GuiStrings.XMLFiles + GuiStrings.OrAllFiles;
                    fileExtension = EXT_XML;
                    break;
                case FileType.Sql:
                case FileType.Bulk:
                case FileType.BaSql:
                case FileType.BaBulk:
                    saveFileDialog.Filter = GuiStrings.SQLFiles + GuiStrings.OrAllFiles;
                    fileExtension = EXT_SQL;
                    break;
                case FileType.Html:
                case FileType.BaHtml:
                    saveFileDialog.Filter = GuiStrings.HtmlFiles + GuiStrings.OrAllFiles;
                    fileExtension = EXT_HTML;
                    break;
            }

            // Before-after exports suggest "before-after" plus the extension and all others
            // suggest "export", for example export.csv.
            if (exportFileType == FileType.BaBulk ||
                exportFileType == FileType.BaHtml ||
                exportFileType == FileType.BaSql ||
                exportFileType == FileType.BaXml)
            {
                saveFileDialog.FileName = "before-after" + fileExtension;
            }
            else
            {
                saveFileDialog.FileName = "export" + fileExtension;
            }
            saveFileDialog.FilterIndex = 0;
            // Opens in the directory of the last export, or the default output directory when none
            // is stored.
            saveFileDialog.InitialDirectory = string.IsNullOrEmpty(ApplicationOptions.Instance.LastUsedDirectory) ? ApplicationOptions.Instance.DefaultOutputDir : ApplicationOptions.Instance.LastUsedDirectory;
            // Cancelling the dialog ends the export with nothing stored.
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK) return;

            // Pending window messages are processed before the export setup continues.
            Application.DoEvents();
            string outputPath = saveFileDialog.FileName;

            // If the directory can't be taken from the path, the last-used directory is left
            // unchanged and the export still goes ahead.
            try
            {
                ApplicationOptions.Instance.LastUsedDirectory = Path.GetDirectoryName(outputPath);
            }
            catch { }

            // The comparison ignores case, so "Report.CSV" is kept as it is while "Report" becomes
            // "Report.csv".
            if (!outputPath.EndsWith(fileExtension, StringComparison.OrdinalIgnoreCase))
            {
                outputPath += fileExtension;
            }

            ExportType exportType = null;
            // Each file type gets its own ExportType built around the final path. OnFinishExport
            // later reads that path back through ExportTypeOutputPath.
            switch (exportFileType)
            {
                case FileType.Csv:
                    exportType = new ExportTypeCsv(outputPath);
                    break;
                case FileType.Xml:
                    exportType = new ExportTypeXml(outputPath);
                    break;
                case FileType.Html:
                    exportType = new ExportTypeHtml(outputPath);
                    break;
                case FileType.Sql:
                    exportType = new ExportTypeSql(outputPath);
                    break;
                case FileType.Undo:
                    exportType = new ExportTypeUndo(outputPath);
                    break;
                case FileType.Redo:
                    exportType = new ExportTypeRedo(outputPath);
                    break;
                case FileType.Bulk:
                    exportType = new ExportTypeBulk(outputPath);
                    break;
                case FileType.BaBulk:
                    exportType = new ExportTypeBeforeAfterSqlBulk(outputPath);
                    break;
                case FileType.BaHtml:
                    exportType = new ExportTypeBeforeAfterHtml(outputPath);
                    break;
                case FileType.BaSql:
                    exportType = new ExportTypeBeforeAfterSql(outputPath);
                    break;
                case FileType.BaXml:
                    exportType = new ExportTypeBeforeAfterXml(outputPath);
                    break;                

            }
            // starts exporting
            DoExportInternal(exportFileType, exportType);
        }

        /// <summary>
        /// Export the selection to internal database
        /// </summary>
        /// <param name="exportFileType">Export file type. BaDatabase or Database</param>
        /// <param name="onlyChecked">Only checked lsns present in checklist will be exported.</param>
        private void ExportInternalDatabase(FileType exportFileType, bool onlyChecked)
        {
            // Starts from the current session's connection unless a database from an earlier
            // export is stored.
            IDatabaseInfo info = new CurrentSession();

            // if we have previously selected last database, we can use it
            if (ApplicationOptions.Instance.LastUsedExportDatabase != null) 
            {
                info = new CurrentSession(ApplicationOptions.Instance.LastUsedExportDatabase);
            }

            // The logon dialog gets the connection info. Cancelling returns before anything is
            // stored or exported, and the using block disposes the dialog either way.
            using (FormLogonEx export = new FormLogonEx(info))
            {
                if (export.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                
            }
            // The accepted connection is stored for the next database export.
            ApplicationOptions.Instance.LastUsedExportDatabase = info;

            ExportType exportType = null;
            // Only Database and BaDatabase produce an export type here, and Export sends only
            // those two types to this method.
            if (exportFileType == FileType.Database)
            {
                exportType = new ExportTypeDatabase(info);
            }
            else if (exportFileType == FileType.BaDatabase)
            {
                exportType = new ExportTypeBeforeAfterDatabase(info);
            }

            DoExportInternal(exportFileType, exportType);
        }

        /// <summary>
        /// Finishes auditing
        /// </summary>
        /// <param name="canceled">Is it canceled</param>
        private void FinishAuditing(bool canceled)
        {
            // Removes itself first, so a later progress run does not call it again.
            progressControl.OnFinish -= FinishAuditing;
            if (OnAuditingFinished != null)
            {
                OnAuditingFinished.Invoke();
            }
        }

        /// <summary>
        /// Gets LSNs of all the operations
        /// </summary>
        /// <returns>All LSNS</returns>
        private ReadOnlyCollection<Lsn> GetAllLsns()
        {
            // Every LSN from the data manager, in its own order. ShowScript uses it when a script
            // is not limited to checked rows.
            return Model.DataManager.GetAllLsns();
        }

        /// <summary>
        /// Gets all checked LSNs
        /// </summary>
        /// <returns>Checked LSNs</returns>
        private List<Lsn> GetCheckedLsns()
        {
            // Walks all LSNs with a running index and keeps those whose position is checked. The
            // result therefore follows the data manager's LSN order, not the order rows were
            // checked. Example: LSNs a, b, c with rows 2 and 0 checked gives a, c.
            List<Lsn> LSNs = new List<Lsn>();
            int currentRowIndex = 0;
            foreach (Lsn lsn in Model.DataManager.GetAllLsns())
            {
                if (OptimizedGrid.CheckedRows.Contains(currentRowIndex))
                {
                    LSNs.Add(lsn);
                }
                currentRowIndex++;
            }
            return LSNs;
        }
        #region Context menu click events

        private void gridPopup_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // While disabled through EnableContextMenu, items keep their disabled state.
            if (!m_contextMenuEnabled)
                return;

            // Enables every item only when the grid has rows. Later assignments override that for
            // single items, so Refresh is always enabled and the trial flag alone decides Undo,
            // Redo, Before-After and Export.
            EnableContextMenuItems(OptimizedGrid.RowsCount > 0);
            mnuRefresh.Enabled = true;
            mnuUndo.Enabled = !Model.IsTrial;
            mnuRedo.Enabled = !Model.IsTrial;
            mnuBeforeAfter.Enabled = !Model.IsTrial;
            // Feature flags decide whether the Before-After, Export and Select columns entries are
            // shown at all.
            mnuBeforeAfter.Visibility = Utils.SetBarVisible(ApplicationFeatures.HasBeforeAfter);
            mnuExport.Enabled = !Model.IsTrial;
            mnuExport.Visibility = Utils.SetBarVisible(ApplicationFeatures.HasExport);
            mnuSelectColumns.Visibility = Utils.SetBarVisible(ApplicationFeatures.HasForensicColumns);
        }

        /// <summary>
        /// Event for auto resizing columns
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void mnuAutoResize_ItemClick(object sender, ItemClickEventArgs e)
        {
            OptimizedGrid.AutoResizeGridExColumns();
        }

        /// <summary>
        /// Export before-after database into internal database
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuBaDatabase_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Database targets skip the file dialog; Export sends them through the logon dialog
            // instead.
            Export(FileType.BaDatabase);
        }

        /// <summary>
        /// Export before-after to html
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuBaHtml_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.BaHtml);
        }

        /// <summary>
        /// Export before-after to sql
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuBaSql_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.BaSql);
        }

        /// <summary>
        /// Export before-after to sql bulk
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuBaSqlBulk_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.BaBulk);
        }

        /// <summary>
        /// Export before-after to xml
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuBaXml_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.BaXml);
        }

        /// <summary>
        /// Check all rows
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void mnuCheckAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            // CheckAll is given true here and false by the Uncheck all item.
            OptimizedGrid.CheckAll(true);
        }

        /// <summary>
        ///  Copies all the selected rows into the clipboard
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void mnuCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            CopySelectionToClipboard();
        }

        /// <summary>
        /// Export grid to CSV file
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void mnuCsv_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.Csv);
        }

        /// <summary>
        /// Export to internal database
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void mnuDatabase_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.Database);
        }

        /// <summary>
        /// Shows finding area
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void mnuFind_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Does nothing when no listener is attached. Showing the find area is left to the
            // listener.
            if (OnShowFind != null)
            {
                OnShowFind.Invoke();
            }
        }

        /// <summary>
        /// Export grid to HTML file
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void mnuHtml_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.Html);
        }

        /// <summary>
        /// Export redo sciprt
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void mnuRedo_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same path as CreateRedoScript: checked rows, kept in LSN order.
            ShowScript(true, true);
        }

        /// <summary>
        /// Refres current data
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void mnuRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Raises RefreshRequest; the refresh itself is left to whoever handles it.
            OnRefreshRequest();
        }

        /// <summary>
        /// Shows select columns form
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void mnuSelectColumns_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowSelectColumnsForm();
        }

        /// <summary>
        /// Selects all transaction rows
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void mnuSelectTransaction_ItemClick(object sender, ItemClickEventArgs e)
        {
            SelectTransactionRows();
        }

        /// <summary>
        /// Export grid to SQL script file
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void mnuSql_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.Sql);
        }

        /// <summary>
        /// Export grid to SQL bulk file
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void mnuSqlBulk_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.Bulk);
        }

        /// <summary>
        /// Un-check all rows
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void mnuUncheckAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            OptimizedGrid.CheckAll(false);
        }

        /// <summary>
        /// Export undo script
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void mnuUndo_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowScript(false, true);
        }

        /// <summary>
        /// Export grid to XML file
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void mnuXml_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.Xml);
        }
        #endregion

        /// <summary>
        /// New data available
        /// </summary>
        private void NewDataAvailable()
        {
            // Posted with BeginInvoke, so the thread that raised the notification does not wait
            // for the UI. The return stops that thread from touching controls.
            if (InvokeRequired)
            {
                BeginInvoke(new ThreadStart(NewDataAvailable));
                return;
            }

            // Skips the update while the control has no window handle.
            if (!IsHandleCreated)
            {
                return;
            }

            // When the grid does not accept the new filtered count, nothing else happens, so the
            // check notification and first focus wait for a later call.
            if (!OptimizedGrid.UpdateRowsCount(Model.DataManager.FilteredOperationsCount))
            {
                return;
            }
            
            OptimizedGrid.OnCheckedChanged();
            if (m_firstFocus)
            {
                // Focus failures are ignored. Moving to row 0 and clearing m_firstFocus still
                // happen.
                try
                {
                    OptimizedGrid.Focus();
                }
                catch
                {
                }
                OptimizedGrid.CurrentRowPosition = 0;
                m_firstFocus = false;
            }
        }

        /// <summary>
        /// On finish export
        /// </summary>
        /// <param name="canceled">Was it canceled</param>
        private void OnFinishExport(bool canceled)
        {
            // Marshalled to the UI thread, since it shows dialogs and opens editors.
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(OnFinishExport), canceled);
                return;
            }

            // Removed first, so the handler runs once per export.
            progressControl.OnFinish -= OnFinishExport;
            // Only an AuditProgress carries the export type. Any other progress info ends here.
            AuditProgress progress = progressControl.ProgressInfo as AuditProgress;
            if (progress == null)
            {
                return;
            }

            ExportType exportType = progress.ExportType;
            try
            {
                bool exportedToEditor = false;
                string title = "";

                // Redo and undo scripts open straight in the editor with a fixed title and no
                // question.
                if (exportType is ExportTypeRedo)
                {
                    title = "Redo script";
                    exportedToEditor = true;
                }
                if (exportType is ExportTypeUndo)
                {
                    title = "Undo script";
                    exportedToEditor = true;
                }
                // Database exports have no file to open, so they end here.
                if (exportType is ExportTypeBeforeAfterDatabase || exportType is ExportTypeDatabase)
                {
                    return;
                }

                if (!exportedToEditor)
                {
                    // Other file exports open only if the user answers Yes.
                    if (MetroMessage.Question(Parent, GuiStrings.OpenExportedFileQuestion, MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        return;
                    }
                }

                // Only export types derived from ExportTypeOutputPath carry a path that can be
                // opened.
                var pathProvider = exportType as ExportTypeOutputPath;

                if (pathProvider == null)
                {
                    return;
                }

                // for performance use internal export for sql and sql bulk
                if (exportType is ExportTypeBulk || exportType is ExportTypeBeforeAfterSqlBulk || exportType is ExportTypeSql || exportType is ExportTypeBeforeAfterSql || exportedToEditor)
                {
                    // The editor arguments are the configured editor string in quotes, followed by
                    // its extra arguments.
                    string args = string.Format("\"{0}\" {1}", ApplicationOptions.Instance.OtherEditorString, ApplicationOptions.Instance.OtherEditorArguments);

                    // File exports opened in the editor get the file name as their title, for
                    // example "export.sql".
                    if (string.IsNullOrWhiteSpace(title))
                    {
                        title = Path.GetFileName(pathProvider.OutputPath);
                    }
                    
                    Editors.ShowEditor(Parent,Model.Project.Session, title, pathProvider.OutputPath, true, ApplicationOptions.Instance.CurrentEditorType, args, null, true, false);
                }
                else
                {
                    // show output file in default editor
                    Process.Start(pathProvider.OutputPath);
                }
            }
            catch (NullReferenceException ex)
            {
                // A null reference is logged and rethrown. Every other failure is shown to the
                // user as an error message.
                Logger.Exception(ex);
                throw;
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(Parent, ex);
            }
        }

        private void OnRefreshRequest()
        {
            if (RefreshRequest != null)
            {
                // The sender is this control and the arguments are empty.
                RefreshRequest.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shows popup form
        /// </summary>
        /// <param name="point">Shown point</param>
        private void OnShowPopup(Point point)
        {
            // The menu's BeforePopup handler sets item states just before it appears.
            gridPopup.ShowPopup(point);
        }

        private void pgFilteringProgress_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            // Without a model, only the raw value is shown as a percentage.
            if (Model == null)
            {
                e.DisplayText = string.Format("{0} %", e.Value);
                return;
            }

            // Shows the filtered operation count and the value divided by ten as an integer, so
            // 450 gives 45.
            e.DisplayText = string.Format(GuiStrings.ReadingLogRecordsProcessed, Model.DataManager.FilteredOperationsCount,
                (int)e.Value / 10);
        }

        /// <summary>
        /// On row requested
        /// </summary>
        /// <param name="operations">Operations ref</param>
        /// <param name="fromPosition">From position</param>
        /// <param name="numberOfRows">Number of rows</param>
        private void RequestRow(IEnumerable<LogOperationWrapper> operations, int fromPosition, int numberOfRows)
        {
            // With no model or data manager, the grid's wrappers are left as they are.
            if (Model == null || Model.DataManager == null)
            {
                return;
            }
            
            // If the fetch returns a different number of rows than requested, the caller's
            // wrappers stay untouched.
            var fetchedOperations = Model.DataManager.GetLogOperations(fromPosition, numberOfRows);


            if (fetchedOperations.Count != numberOfRows)
            {
                return;
            }

            int i = 0;
            // The grid passes its own wrapper objects, and each is overwritten in place from the
            // fetched operation at the same offset. operations must yield no more items than
            // numberOfRows, since i indexes fetchedOperations directly.
            foreach (var operation in operations)
            {
                // we send refernece type
                var fetchedOperation = fetchedOperations[i];

                // we need to preserve existing check mark state
                bool itemChecked = operation.Checked;

                fetchedOperation.CopyTo(operation);               

                operation.Checked = itemChecked;
                i++;
            }
            
        }

        /// <summary>
        /// Sets icon
        /// </summary>
        private void SetIcons()
        {
            // Icons are set in code after InitializeComponent. Matching Before-After and Export
            // entries share an icon, for example the SQL and bulk items.
            mnuBeforeAfter.ImageOptions.Image = Icons.Gears_24.Menu();
            mnuUndo.ImageOptions.Image = Icons.CurvedArrowhead_1.Menu();
            mnuRedo.ImageOptions.Image = Icons.CurvedArrowhead.Menu();
            lblTrial.Image = Icons.AlertTriangle.Small(default(BackColorType));
            mnuRefresh.ImageOptions.Image = Icons.Refresh.Menu();
            mnuFind.ImageOptions.Image = Icons.Binoculars.Menu();
            mnuSelectTransaction.ImageOptions.Image = Icons.ListWithStar.Menu();
            mnuCheckAll.ImageOptions.Image = Icons.BallotBoxWithTick.Menu();
            mnuUncheckAll.ImageOptions.Image = Icons.BallotBox.Menu();
            mnuAutoResize.ImageOptions.Image = Icons.ResizeHorizontal.Menu();
            mnuSelectColumns.ImageOptions.Image = Icons.ListWithCheckBox.Menu();
            mnuBaXml.ImageOptions.Image = Icons.Database2.Menu();
            mnuBaHtml.ImageOptions.Image = Icons.World_.Menu();
            mnuBaSql.ImageOptions.Image = Icons.DocumentWithSql.Menu();
            mnuBaSqlBulk.ImageOptions.Image = Icons.DocumentWithBulk.Menu();
            mnuBaDatabase.ImageOptions.Image = Icons.DatabaseCylinder.Menu();
            mnuExport.ImageOptions.Image = Icons.File.Menu();
            mnuXml.ImageOptions.Image = Icons.Database2.Menu();
            mnuCsv.ImageOptions.Image = Icons.DocumentWithLinesAndNumbers.Menu();
            mnuHtml.ImageOptions.Image = Icons.World_.Menu();
            mnuSql.ImageOptions.Image = Icons.DocumentWithSql.Menu();
            mnuSqlBulk.ImageOptions.Image = Icons.DocumentWithBulk.Menu();
            mnuDatabase.ImageOptions.Image = Icons.DatabaseCylinder.Menu();
            mnuCopy.ImageOptions.Image = Icons.DocumentWithPencil.Menu();
        }

        /// <summary>
        /// ShowsExport progress
        /// </summary>
        /// <param name="exportType">Export type</param>
        private void ShowExportProgress(ExportType exportType)
        {
            // The export type travels inside the AuditProgress, so OnFinishExport can read it back
            // when the run ends.
            AuditProgress progress = new AuditProgress(Model, progressControl, exportType);
            // Subscribed before ShowProgress starts processing, so the finish event always reaches
            // OnFinishExport.
            progressControl.OnFinish += OnFinishExport;
            ShowProgress(progress);
        }

        /// <summary>
        /// Shows the script
        /// </summary>
        /// <param name="isRedo">Is this redo operation</param>
        /// <param name="useChecked">Use selected values</param>
        private void ShowScript(bool isRedo, bool useChecked)
        {
            // With useChecked, the script covers the checked rows; otherwise it covers every LSN.
            // Both callers in this control pass true.
            List<Lsn> LSNs = null;
            if (useChecked)
            {
                LSNs = GetCheckedLsns();
            }
            else
            {
                LSNs = new List<Lsn>(GetAllLsns());
            }

            // The empty check comes before the busy check, so an empty selection warns even while
            // another run is in progress, and a busy control returns silently.
            if (LSNs.Count == 0)
            {
                MetroMessage.Warning(Parent, GuiStrings.NoOperations, MessageBoxButtons.OK);
                return;
            }
            
            if (progressControl.Visible)
            {
                return;
            }
            List<Lsn> correctLSNOrder = new List<Lsn>();

            // Undo scripts reverse the order and redo scripts keep it: a, b, c becomes c, b, a for
            // undo.
            if (!isRedo)
            {
                LSNs.Reverse();
            }
            correctLSNOrder = LSNs;
            // The script goes to a fixed name in the default output directory: RedoScript.sql or
            // UndoScript.sql.
            string outputFilename = Path.Combine(ApplicationOptions.Instance.DefaultOutputDir, (isRedo ? "Redo" : "Undo") + "Script.sql");
            
            if (!string.IsNullOrEmpty(outputFilename))
            {
                try
                {
                    ExportType exportType = null;
                    if (isRedo)
                    {
                        exportType = new ExportTypeRedo(outputFilename);
                    }
                    else
                    {
                        exportType = new ExportTypeUndo(outputFilename);
                    }
                    
                    Model.SetExportParameters(exportType, correctLSNOrder.AsReadOnly());
                    ShowExportProgress(exportType);
                }
                catch (UnauthorizedAccessException ex)
                {
                    Logger.Exception(ex);
                    MetroMessage.Exception(Parent, ex);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    MetroMessage.Exception(Parent, ex);
                }
            }
        }

        /// <summary>
        /// Updates commands
        /// </summary>
        private void UpdateCommands()
        {
            // Raised after ControlInitialize and after each find-all, so listeners can refresh
            // their command state.
            if (OnCommandsUpdate != null)
            {
                OnCommandsUpdate.Invoke();
            }
        }

        private void usrVirtualGrid_CurrentRowChanged(object sender, EventArgs e)
        {
            // The model's current operation follows the grid's current row.
            Model.CurrentOperation = OptimizedGrid.CurrentRow;
        }

        #endregion
    }
}
