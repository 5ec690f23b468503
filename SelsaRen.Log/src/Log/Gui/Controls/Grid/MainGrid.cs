/*
 * Hosts the log-operation grid together with its right-click menu, a trial warning banner and an
 * inline progress panel, and turns menu commands into searches, row checking, clipboard copies,
 * exports and undo/redo script runs. Rows are identified by their integer position in the filtered
 * data. The grid's CheckedRows set of those positions is the shared state that copy, export,
 * script and transaction selection all read. Long operations go through ShowProgress, which shows
 * the panel and attaches OnFinish handlers that detach themselves; while the panel is visible, new
 * exports and scripts are ignored. ControlInitialize must run before the other members, since they
 * read Model. After that, NewDataAvailable resizes the grid as data arrives and RequestRow fills
 * the rows the grid asks for.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common;
using SelsaRen.Common.Db;
using SelsaRen.Common.Editor;
using SelsaRen.Common.Exceptions;
using SelsaRen.Common.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Classes.VirtualData;
using SelsaRen.Log.Gui.Controls.Dialogs;
using SelsaRen.Log.Gui.Controls.Project;
using SelsaRen.Log.Gui.Controls.Search;
using SelsaRen.Log.Gui.Forms;
using SelsaRen.Log.Gui.Properties;
using DevExpress.XtraBars;
using LocalAuditorForLogClient;

namespace SelsaRen.Log.Gui.Controls.Grid
{
    /// <summary>
    /// Main grid for presenting data on screen
    /// </summary>
    public partial class MainGrid : BaseProjectControl
    {
        /// <summary>
        /// These extensions serve two purposes: choosing the suggested file name in the save
        /// dialog, and being appended to a chosen path that does not already end with them.
        /// </summary>
        private const string EXT_CSV = ".csv";
        private const string EXT_HTML = ".html";
        private const string EXT_SQL = ".sql";
        private const string EXT_XML = ".xml";
        /// <summary>
        /// When false, gridPopup_BeforePopup returns early and leaves every item as
        /// EnableContextMenu last set it, so a disabled menu stays fully disabled.
        /// </summary>
        private bool m_contextMenuEnabled = true;
        /// <summary>
        /// True until the first accepted row-count update, at which point the grid is focused and
        /// moved to row 0 exactly once.
        /// </summary>
        private bool m_firstFocus = true;
        /// <summary>
        /// Records that the user already accepted wrapping a search past its end. A second miss
        /// then reports nothing found instead of asking again. Only the public DoFind clears it,
        /// and only when a new search starts.
        /// </summary>
        private bool m_resetSearch;

        private List<ILogOperation> m_operations = new List<ILogOperation>();

        /// <summary>
        /// Initializes a new instance of the <see cref="MainGrid"/> class
        /// </summary>
        public MainGrid()
        {
            // Designer setup must come first, because the grid, banner and menu fields used below
            // are created there.
            InitializeComponent();
            // The grid pulls row content through RequestRow, and it asks this control to open the
            // context menu at a point through OnShowPopup.
            usrVirtualGrid.RequestRow += RequestRow;
            usrVirtualGrid.OnShowPopup += OnShowPopup;
            
            lblTrial.Text = GuiStrings.TrialWarning;

            // Keeps the model's current operation in step with the row focused in the grid.
            usrVirtualGrid.CurrentRowChanged += usrVirtualGrid_CurrentRowChanged;
        }

        /// <summary>
        /// Occurs when auditing is finished
        /// </summary>
        public event Action OnAuditingFinished;

        /// <summary>
        /// Occurs when commands need to be enabled/disabled
        /// </summary>
        public event Action OnCommandsUpdate;

        /// <summary>
        /// Occurs when progress is hidden
        /// </summary>
        public event Action OnHideProgress;

        /// <summary>
        /// Occurs when progress is shown
        /// </summary>
        public event Action OnShowProgress;

        /// <summary>
        /// This is a plain delegate field rather than an event; the Find menu item calls it only
        /// when something has been assigned.
        /// </summary>
        public Action OnShowFind;

        /// <summary>
        /// Occurs when user requests to refresh results
        /// </summary>
        public event EventHandler<EventArgs> RefreshRequest;

        /// <summary>
        /// Gets the optimized grid
        /// </summary>
        public VirtualGrid OptimizedGrid
        {
            get
            {
                return usrVirtualGrid;
            }
        }

        /// <summary>
        /// Gets the progress control
        /// </summary>
        public IProgressUpdate ProgressControl
        {
            get
            {
                return progressControl;
            }
        }

        /// <summary>
        /// Gets number of skipped records
        /// </summary>
        public int TotalExcludedRows
        {
            get
            {
                // Computed as operations read from the log minus rows the grid shows. For example,
                // 1000 operations with 850 visible rows gives 150.
                return Model.DataManager.NumberOfOperation - usrVirtualGrid.RowsCount;
            }
        }

        /// <summary>
        /// Gets total number of operations from log
        /// </summary>
        public int TotalRows
        {
            get
            {
                return Model.DataManager.NumberOfOperation;
            }
        }

        /// <summary>
        ///  Called when filter and reloading required
        /// </summary>
        public void OnFilterRefreshGrid()
        {
            // Re-enters on the UI thread with Invoke, so a caller on a worker thread waits until
            // the refresh has finished.
            if (InvokeRequired)
            {
                Invoke(new Action(OnFilterRefreshGrid));
                return;
            }

            // Checked rows are stored as row positions, so after refiltering the same positions
            // would name different operations. Clearing them and notifying before the refresh
            // keeps the check state in line with what is shown.
            usrVirtualGrid.CheckedRows.Clear();
            usrVirtualGrid.OnCheckedChanged();
            usrVirtualGrid.RefreshGrid(true);
        }

        /// <summary>
        /// See <see cref="BaseProjectControl.ControlInitialize"/>
        /// </summary>
        public override void ControlInitialize(ProjectViewModel model)
        {
            // The base call comes first because every line after it reads Model.
            base.ControlInitialize(model);

            lblTrial.Visible = model.IsTrial;
            usrVirtualGrid.ControlInitialize(model);
            UpdateCommands();
            // Subscribed last, after the grid is initialized, so new-data notifications always
            // find a ready grid.
            Model.DataManager.OnNewDataAvailable += NewDataAvailable;
        }

        /// <summary>
        /// Copy checked rows to clipboard
        /// </summary>
        public void CopySelectionToClipboard()
        {
            // With nothing checked there is nothing to copy, so the clipboard is left untouched
            // and no message is shown.
            if (usrVirtualGrid.CheckedRows.Count == 0)
            {
                return;
            }

            try
            {
                // Clipboard access can throw, for example when another process holds the
                // clipboard; the error is shown to the user instead of propagating.
                Clipboard.SetDataObject(SelectedRowsToString());
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(Parent, ex);
            }
        }

        /// <summary>
        /// Show redo script
        /// </summary>
        public void CreateRedoScript()
        {
            // Passes true for the checked-rows argument, so ShowScript builds the script only from
            // the LSNs of checked rows.
            ShowScript(true, true);
        }

        /// <summary>
        /// Create undo script
        /// </summary>
        public void CreateUndoScript()
        {
            ShowScript(false, true);
        }

        /// <summary>
        /// Does search over grid using provided option. When <paramref name="isNewSearch"/> is true it starts a new search
        /// </summary>
        /// <param name="options">Search options to search by</param>
        /// <param name="isNewSearch">True if it is a new search, false to search next entry based on previous search</param>
        /// <param name="searchGrid">True if grid should be searched</param>
        /// <param name="searchDetails">True if details should be searched</param>
        /// <param name="searchHistory">True if search history</param>
        /// <param name="searchProgress">Search progress</param>
        public void DoFind(SearchOptions options, bool isNewSearch, bool searchGrid, bool searchDetails, bool searchHistory, ISearchProgress searchProgress)
        {
            // Search may be triggered off the UI thread; Invoke re-enters this overload on the UI
            // thread with the same arguments.
            if (InvokeRequired)
            {
                Invoke(new Search.FindEventHandler(DoFind), options, isNewSearch, searchGrid, searchDetails, searchHistory, searchProgress);
                return;
            }

            // Only a new search clears the wrap flag; find-next calls keep it, so at most one wrap
            // prompt is shown per search.
            if (isNewSearch)
            {
                m_resetSearch = false;
            }

            // The current row is passed as the start and the row count as the end. The private
            // overload uses both as its search window and again to build the wrap-around range.
            DoFind(options, isNewSearch, searchGrid, searchDetails, searchHistory, searchProgress, usrVirtualGrid.CurrentRowPosition, usrVirtualGrid.RowsCount);
        }

        /// <summary>
        /// Find all rows and check them
        /// </summary>
        /// <param name="options">Options for finding</param>
        /// <param name="searchGrid">Find in grid</param>
        /// <param name="searchDetails">Find in details</param>
        /// <param name="searchHistory">Find in history</param>
        /// <param name="searchProgress">Performs runtime operations on the search</param>
        public void DoFindAllAndCheck(SearchOptions options, bool searchGrid, bool searchDetails, bool searchHistory, ISearchProgress searchProgress)
        {
            if (InvokeRequired)
            {
                Invoke(new Search.FindAndCheckEventHandler(DoFindAllAndCheck), options, searchGrid, searchDetails, searchHistory, searchProgress);
                return;
            }

            // Any answer other than No replaces the existing checks; No keeps them and merges in
            // the new matches.
            var clearOld = false;
            if (usrVirtualGrid.CheckedRows.Count > 0)
            {
                var result = MetroMessage.Question(this.Parent, GuiStrings.ClearCurrentlyCheckedRows, MessageBoxButtons.YesNo);
                if (result != DialogResult.No)
                {
                    clearOld = true;
                }
            }

            var position = -1;
            var checkedRowsCount = 0;

            var newCheckedRows = new HashSet<int>();

            // The first match is looked up here. FindNext then reports every further match through
            // the callback, which sets shouldContinue to keep it going.
            position = Model.DataManager.FindFirst(options, searchGrid, searchDetails, searchHistory, -1, -1, searchProgress, true);
            if (position >= 0 && !newCheckedRows.Contains(position))
            {
                newCheckedRows.Add(position);
                checkedRowsCount++;
            }

            if (position >= 0)
            {
                // The HashSet keeps each position once, so checkedRowsCount counts distinct
                // matching rows even if a position is reported again.
                position = Model.DataManager.FindNext(position, -1, searchProgress, true, true, (int i, ref bool shouldContinue) =>
                    {
                        shouldContinue = true;
                        if (!newCheckedRows.Contains(i))
                        {
                            newCheckedRows.Add(i);
                            checkedRowsCount++;
                        }
                    });
            }

            // A final position of -2 skips both the checking and every message, leaving the grid
            // and its check state unchanged. Any other result with at least one match applies the
            // checks.
            if (checkedRowsCount > 0 && position != -2)
            {
                if (clearOld)
                {
                    usrVirtualGrid.CheckedRows.Clear();
                }

                // rowsAdded counts only rows that end up newly checked. For example, with {3,7}
                // already checked, matches {3,5,9} and the old set kept, rows 5 and 9 are added
                // and the message reports 2; when clearing, all three count.
                var rowsAdded = 0;
                foreach (var rowNumber in newCheckedRows)
                {
                    if (clearOld || !usrVirtualGrid.CheckedRows.Contains(rowNumber))
                    {
                        usrVirtualGrid.CheckedRows.Add(rowNumber);
                        rowsAdded++;
                    }
                }

                // The grid is redrawn first, then listeners hear that the checked set changed.
                usrVirtualGrid.RefreshGrid(true);
                usrVirtualGrid.OnCheckedChanged();

                MetroMessage.Info(Parent, string.Format(GuiStrings.FindRowsChecked, rowsAdded));
            }
            else if (position != -2)
            {
                MetroMessage.Info(Parent, GuiStrings.FindNothingFound);
            }

            // Runs on every path, including when nothing was found, so the host can re-evaluate
            // which commands are available.
            UpdateCommands();
        }

        /// <summary>
        /// Start export
        /// </summary>
        /// <param name="exportFileType">Type of the export to create</param>
        public void Export(FileType exportFileType)
        {
            // at least one row must be checked for export
            if (usrVirtualGrid.CheckedRows.Count == 0)
            {
                MetroMessage.Warning(Parent,
                            GuiStrings.PleaseSelectAtLeastOneItemToExport,
                            MessageBoxButtons.OK);
                return;
            }

            // A visible progress panel means an audit or export is already running, so this
            // request is dropped without a message.
            if (progressControl.Visible)
            {
                return;
            }

            // Database targets open a logon form instead of a save dialog; every other type goes
            // through the file path flow.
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
        /// Hides running progress
        /// </summary>
        /// <param name="canceled">True if progress is canceled</param>
        public void HideProgress(bool canceled)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(HideProgress), canceled);
                return;
            }

            // Listeners are told before the panel disappears.
            if (OnHideProgress != null)
            {
                OnHideProgress();
            }

            // Hides the panel and detaches this handler. Each ShowProgress call attaches
            // HideProgress again, so this keeps the handler from firing more than once per run.
            progressControl.Visible = false;
            progressControl.OnFinish -= HideProgress;
        }

        private void NewDataAvailable()
        {
            if (InvokeRequired)
            {
                // BeginInvoke is used rather than Invoke, so the thread raising the notification
                // is not blocked waiting for the UI.
                BeginInvoke(new ThreadStart(NewDataAvailable));
                return;
            }

            // InvokeRequired reports false while no window handle exists, so a call can get here
            // from a worker thread before the control is shown. Such calls are dropped.
            if (!IsHandleCreated)
            {
                return;
            }

            if (!usrVirtualGrid.UpdateRowsCount(Model.DataManager.FilteredOperationsCount))
            {
                // some other thread can raise this event before it is the time for that,
                // so when the number of rows is wrong this event is skipped
                // because it will be fine after some amount of time
                return;
            }

            // Only reached after the row count was accepted, so check-state listeners see the new
            // size.
            usrVirtualGrid.OnCheckedChanged();

            if (m_firstFocus)
            {
                // A failed focus attempt is ignored; row 0 is still selected and the first-focus
                // flag is still cleared.
                try
                {
                    usrVirtualGrid.Focus();
                }
                catch
                {
                }

                usrVirtualGrid.CurrentRowPosition = 0;
                m_firstFocus = false;
            }
        }


        /// <summary>
        /// Select all transaction rows
        /// </summary>
        public void SelectTransactionRows()
        {
            // With no focused row there is no transaction to match, so nothing is checked.
            if (usrVirtualGrid.CurrentRow == null)
            {
                return;
            }

            LogOperationWrapper lo = usrVirtualGrid.CurrentRow;
            int i = 0;
            // The current row's transaction id string is parsed once, then compared against each
            // filtered entry.
            TransactionId transid = lo.TransactionId.TransactionFromString();
            // The counter i tracks the position in the filtered data, which is the same numbering
            // CheckedRows uses. Existing checks are kept, and matching rows are only added.
            foreach (LogDataFilterEntry op in Model.DataManager.GetAllOperationFilteredData())
            {
                if (op.TransId == transid)
                {
                    usrVirtualGrid.CheckedRows.Add(i);
                }
                i++;
            }

            usrVirtualGrid.RefreshGrid(true);
        }

        /// <summary>
        /// Sets find checked state
        /// </summary>
        /// <param name="down"></param>
        public void SetFind(bool down)
        {
            // mnuFind is a check-style button, so this only toggles its pressed look and does not
            // open find.
            mnuFind.Down = down;
        }

        /// <summary>
        /// Displays progress on screen
        /// </summary>
        /// <param name="progressInfo">Information about progress which is showing</param>
        public void ShowProgress(IProgressInfo progressInfo)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<IProgressInfo>(ShowProgress), progressInfo);
                return;
            }

            if (OnShowProgress != null)
            {
                OnShowProgress();
            }

            progressControl.Visible = true;
            progressControl.OnFinish += HideProgress;
            // The finish handler is attached before processing starts, so the run's finish
            // notification already has HideProgress attached.
            progressControl.StartProcessing(progressInfo, true);
        }

        /// <summary>
        /// Show select columns form to user
        /// </summary>
        public void ShowSelectColumnsForm()
        {
            // The form starts from the current visible columns. Only on OK is the model updated
            // and the grid's columns rebuilt; cancelling leaves both as they were.
            using (SelectColumnsForm frm = new SelectColumnsForm(Model.GridVisibleColumns))
            {
                if (frm.ShowDialog(Parent) == DialogResult.OK)
                {
                    Model.GridVisibleColumns = frm.Columns;

                    usrVirtualGrid.UpdateVisibleColumns();
                }
            }
        }

        /// <summary>
        /// Starts processing grid
        /// </summary>
        public void StartProcessing()
        {
            // Built with a null export type, which distinguishes a plain audit run from the export
            // runs created in ShowExportProgress.
            AuditProgress progressInfo = new AuditProgress(Model, progressControl, null);
            // FinishAuditing is attached here and HideProgress is attached by ShowProgress, so
            // both run on finish and each detaches itself.
            progressControl.OnFinish += FinishAuditing;

            ShowProgress(progressInfo);
        }

        internal void EnableContextMenu(bool enabled)
        {
            // The stored flag is also read by gridPopup_BeforePopup each time the menu opens.
            m_contextMenuEnabled = enabled;
            EnableContextMenuItems(m_contextMenuEnabled);
        }

        internal string SelectedRowsToString()
        {
            // Produces a header of visible column names separated by commas, then one
            // comma-separated line per checked row. For example, columns A and B with one checked
            // row give "A,B", a newline, then that row's two values and a newline.
            StringBuilder sb = new StringBuilder();
            bool first = true;

            for (int c = 0; c < Model.GridVisibleColumns.Length; c++)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    sb.Append(",");
                }

                sb.Append($"{Model.GridVisibleColumns[c].GetColumnName()}");
            }

            sb.Append(Environment.NewLine);

            LogOperationWrapper operationWrapper = null;

            foreach (int i in usrVirtualGrid.CheckedRows)
            {
                // Each checked position is fetched as a one-row page; rows appear in CheckedRows
                // enumeration order.
                operationWrapper = Model.DataManager.GetLogOperations(i, 1).First();
                first = true;
                for (int c = 0; c < Model.GridVisibleColumns.Length; c++)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        sb.Append(",");
                    }

                    // The value comes from the wrapper property whose name equals the column's
                    // ToString text. A null value becomes empty text through the interpolation.
                    object value = operationWrapper.GetType().GetProperty(Model.GridVisibleColumns[c].ToString()).GetValue(operationWrapper, null);
                    sb.Append($"{value}");
                }

                sb.Append(Environment.NewLine);
            }

            return sb.ToString();
        }

        private void DoExportInternal(FileType exportFileType, ExportType exportType)
        {
            // Checked positions are turned into LSNs and handed to the model as a read-only list
            // before the progress run begins.
            ReadOnlyCollection<Lsn> lsns = GetCheckedLsns().AsReadOnly();

            Model.SetExportParameters(exportType, lsns);
            ShowExportProgress(exportType);
        }

        private void DoFind(SearchOptions options, bool isNewSearch, bool searchGrid, bool searchDetails, bool searchHistory, ISearchProgress searchProgress, int startingPosition, int toPosition)
        {
            var position = -1;
            if (isNewSearch)
            {
                position = Model.DataManager.FindFirst(options, searchGrid, searchDetails, searchHistory, startingPosition, toPosition, searchProgress);
            }
            else
            {
                // Find-next starts from the grid's current row rather than startingPosition, so
                // moving the selection between searches changes where it continues.
                position = Model.DataManager.FindNext(usrVirtualGrid.CurrentRowPosition, toPosition, searchProgress, searchDetails, searchHistory);
            }

            // A match moves the grid to that row. searchProgress.FindFirstRequired is then cleared
            // on a hit and set on a miss.
            if (position >= 0)
            {
                usrVirtualGrid.CurrentRowPosition = position;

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

            // Only -1 leads to the prompt or the nothing-found message; other negative results end
            // silently.
            if (position == -1)
            {
                if (!m_resetSearch)
                {
                    // Only Yes wraps the search; No and Cancel both end it with no further
                    // message.
                    var result = MetroMessage.Question(this.Parent, GuiStrings.SearchIsComplete, MessageBoxButtons.YesNoCancel);
                    if (result == DialogResult.Yes)
                    {
                        m_resetSearch = true;

                        // For example, searching down from row 50 in 200 rows retries as a new
                        // search from -1 to 51; searching up retries from 200 down to 49. The
                        // wrapped pass therefore covers the part not searched yet, up to the start
                        // row.
                        if (options.IsSearchUp)
                        {
                            DoFind(options, true, searchGrid, searchDetails, searchHistory, searchProgress, usrVirtualGrid.RowsCount, startingPosition - 1);
                        }
                        else
                        {
                            DoFind(options, true, searchGrid, searchDetails, searchHistory, searchProgress, -1, startingPosition + 1);
                        }
                    }
                }
                else
                {
                    // This runs when the wrapped pass also misses, or on any later miss before a
                    // new search resets the flag.
                    MetroMessage.Info(Parent, GuiStrings.FindNothingFound);
                }
            }
        }

        private void EnableContextMenuItems(bool enabled)
        {
            // Every item registered with barManager is included, such as the entries inside both
            // submenus, not only the top-level links.
            for (int i = 0; i < barManager.Items.Count; i++)
            {
                barManager.Items[i].Enabled = enabled;
            }
        }

        private void ExportInternal(FileType exportFileType)
        {
            // create save dialog
            SaveFileDialog dlg = new SaveFileDialog();
            // .sql is the fallback for file types with no case in the switch below; those also
            // leave the dialog filter unset.
            string defaultExtension = EXT_SQL;
            switch (exportFileType)
            {
                case FileType.Csv:
                    dlg.Filter = GuiStrings.CSVFiles + GuiStrings.OrAllFiles;
                    defaultExtension = EXT_CSV;
                    break;
                case FileType.Xml:
                case FileType.BaXml:
                    dlg.Filter = GuiStrings.XMLFiles + GuiStrings.OrAllFiles;
                    defaultExtension = EXT_XML;
                    break;
                case FileType.Sql:
                case FileType.Bulk:
                case FileType.BaSql:
                case FileType.BaBulk:
                    dlg.Filter = GuiStrings.SQLFiles + GuiStrings.OrAllFiles;
                    defaultExtension = EXT_SQL;
                    break;
                case FileType.Html:
                case FileType.BaHtml:
                    dlg.Filter = GuiStrings.HtmlFiles + GuiStrings.OrAllFiles;
                    defaultExtension = EXT_HTML;
                    break;
            }

            // Before-after types suggest a name such as "before-after.xml"; all other types
            // suggest one such as "export.csv".
            if (exportFileType == FileType.BaBulk
                || exportFileType == FileType.BaHtml
                || exportFileType == FileType.BaSql
                || exportFileType == FileType.BaXml)
                dlg.FileName = "before-after" + defaultExtension;
            else
                dlg.FileName = "export" + defaultExtension;
            dlg.FilterIndex = 0;
            // Opens in the last used directory when one is recorded, otherwise in the default
            // output directory.
            dlg.InitialDirectory = string.IsNullOrEmpty(LogCommon.RootOptions.LastUsedDirectory) ?
                LogCommon.RootOptions.DefaultOutputDir : LogCommon.RootOptions.LastUsedDirectory;

            // show dialog and if OK start export
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // This call to Application.DoEvents() is REQUIRED to avoid a dialog window that
                // does not fully clean up when it is closed.
                Application.DoEvents();

                // save next selected dir to settings
                string filePath = dlg.FileName;
                try
                {
                    // If storing the directory fails, the error is ignored and the export still
                    // goes ahead.
                    LogCommon.RootOptions.LastUsedDirectory = Path.GetDirectoryName(filePath);
                }
                catch
                {
                }

                // For example, "report" becomes "report.csv", while "data.CSV" stays as it is
                // because the comparison ignores case.
                if (!filePath.EndsWith(defaultExtension, StringComparison.OrdinalIgnoreCase))
                {
                    filePath += defaultExtension;
                }

                ExportType exportType = null;
                switch (exportFileType)
                {
                    case FileType.Csv:
                        exportType = new ExportTypeCsv(filePath);
                        break;
                    case FileType.Xml:
                        exportType = new ExportTypeXml(filePath);
                        break;
                    case FileType.Html:
                        exportType = new ExportTypeHtml(filePath);
                        break;
                    case FileType.Sql:
                        exportType = new ExportTypeSql(filePath);
                        break;
                    case FileType.Undo:
                        exportType = new ExportTypeUndo(filePath);
                        break;
                    case FileType.Redo:
                        exportType = new ExportTypeRedo(filePath);
                        break;
                    case FileType.Bulk:
                        exportType = new ExportTypeBulk(filePath);
                        break;
                    case FileType.BaBulk:
                        exportType = new ExportTypeBeforeAfterSqlBulk(filePath);
                        break;
                    case FileType.BaHtml:
                        exportType = new ExportTypeBeforeAfterHtml(filePath);
                        break;
                    case FileType.BaSql:
                        exportType = new ExportTypeBeforeAfterSql(filePath);
                        break;
                    case FileType.BaXml:
                        exportType = new ExportTypeBeforeAfterXml(filePath);
                        break;
                }

                // The chosen path is now fixed inside the export type, which DoExportInternal
                // pairs with the checked LSNs.
                DoExportInternal(exportFileType, exportType);
            }
        }

        private void ExportInternalDatabase(FileType exportFileType, bool onlyChecked)
        {
            // create log on session object to populate with last session
            IDatabaseInfo session = new CurrentSession();
            if (LogCommon.RootOptions.LastUsedExportDatabase != null)
            {
                session = new CurrentSession(LogCommon.RootOptions.LastUsedExportDatabase);
            }

            // The same session object is given to the logon form and, once the form returns OK,
            // saved as the last used database. Cancelling ends the export with nothing saved.
            using (FormLogonEx frm = new FormLogonEx(session, true))
            {
                if (frm.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
            }

            // save session
            LogCommon.RootOptions.LastUsedExportDatabase = session;

            ExportType exportType = null;
            // Picks between a plain export and a before-after export into the chosen database.
            if (exportFileType == FileType.Database)
            {
                exportType = new ExportTypeDatabase(session);
            }
            else if (exportFileType == FileType.BaDatabase)
            {
                exportType = new ExportTypeBeforeAfterDatabase(session);
            }

            DoExportInternal(exportFileType, exportType);
        }

        private void FinishAuditing(bool canceled)
        {
            // Detached before notifying, so each StartProcessing raises OnAuditingFinished at most
            // once.
            progressControl.OnFinish -= FinishAuditing;

            if (OnAuditingFinished != null)
            {
                OnAuditingFinished();
            }
        }

        private ReadOnlyCollection<Lsn> GetAllLsns()
        {
            return Model.DataManager.GetAllLsns();
        }

        private List<Lsn> GetCheckedLsns()
        {
            // Walks every LSN with a running index and keeps those whose index is checked. For
            // example, LSNs [a,b,c,d] with {3,1} checked give [b,d], always in log order whatever
            // the check order.
            var lsns = new List<Lsn>();

            var index = 0;
            foreach (Lsn lsn in Model.DataManager.GetAllLsns())
            {
                if (usrVirtualGrid.CheckedRows.Contains(index))
                {
                    lsns.Add(lsn);
                }

                index++;
            }

            return lsns;
        }

        private void gridPopup_BeforePopup(object sender, CancelEventArgs e)
        {
            if (!m_contextMenuEnabled)
            {
                return;
            }

            // Every item is enabled only when the grid has rows. Refresh is then re-enabled, so an
            // empty grid can still be reloaded.
            EnableContextMenuItems(usrVirtualGrid.RowsCount > 0);
            mnuRefresh.Enabled = true;

            // Trial mode keeps script generation, before-after reports and exports disabled even
            // when rows exist.
            mnuUndo.Enabled = !Model.IsTrial;
            mnuRedo.Enabled = !Model.IsTrial;
            mnuBeforeAfter.Enabled = !Model.IsTrial;
            mnuExport.Enabled = !Model.IsTrial;
        }

        private void mnuAutoResize_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.usrVirtualGrid.AutoResizeGridExColumns();
        }

        private void mnuBaDatabase_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.BaDatabase);
        }

        private void mnuBaHtml_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.BaHtml);
        }

        private void mnuBaSql_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.BaSql);
        }

        private void mnuBaSqlBulk_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.BaBulk);
        }

        private void mnuBaXml_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.BaXml);
        }

        private void mnuCheckAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            usrVirtualGrid.CheckAll(true);
        }

        private void mnuCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            CopySelectionToClipboard();
        }

        private void mnuCsv_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.Csv);
        }

        private void mnuDatabase_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.Database);
        }

        private void mnuFind_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (OnShowFind != null)
                OnShowFind();
        }

        private void mnuHtml_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.Html);
        }

        /// <summary>
        /// Same path as CreateRedoScript: the redo script is built from the checked rows.
        /// </summary>
        private void mnuRedo_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowScript(true, true);
        }

        private void mnuRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnRefreshRequest();
        }

        private void mnuSelectColumns_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowSelectColumnsForm();
        }

        private void mnuSelectTransaction_ItemClick(object sender, ItemClickEventArgs e)
        {
            SelectTransactionRows();
        }

        private void mnuSql_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.Sql);
        }

        private void mnuSqlBulk_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.Bulk);
        }

        private void mnuUncheckAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            usrVirtualGrid.CheckAll(false);
        }

        /// <summary>
        /// Same path as CreateUndoScript: the undo script is built from the checked rows, in
        /// reversed order.
        /// </summary>
        private void mnuUndo_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowScript(false, true);
        }

        private void mnuXml_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export(FileType.Xml);
        }

        private void OnFinishExport(bool canceled)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(OnFinishExport), canceled);
                return;
            }

            // Detached first, so one export finish is handled once even if later runs raise
            // OnFinish again.
            progressControl.OnFinish -= OnFinishExport;

            // Without an AuditProgress there is no export type to act on, so nothing is opened.
            AuditProgress progressInfo = progressControl.ProgressInfo as AuditProgress;
            if (progressInfo == null)
            {
                return;
            }

            ExportType exportType = progressInfo.ExportType;

            try
            {
                bool isScriptExport = false;
                string title = "";

                if (exportType is ExportTypeRedo)
                {
                    title = "Redo script";
                    isScriptExport = true;
                }

                if (exportType is ExportTypeUndo)
                {
                    title = "Undo script";
                    isScriptExport = true;
                }


                // Database exports end here with no prompt, since there is no output file to open.
                if (exportType is ExportTypeBeforeAfterDatabase || exportType is ExportTypeDatabase)
                {
                    return;
                }

                // Undo and redo scripts skip the question and always open; other file exports open
                // only when the user answers Yes.
                if (!isScriptExport && MetroMessage.Question(Parent, GuiStrings.OpenExportedFileQuestion, MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }

                // Only export types carrying an output path can be opened, so any other type stops
                // here.
                ExportTypeOutputPath exportOutput = exportType as ExportTypeOutputPath;
                if (exportOutput == null)
                {
                    return;
                }

                // SQL, bulk and script outputs open in the configured editor; XML, CSV and HTML
                // outputs go to the shell's default handler.
                if (exportType is ExportTypeBulk || exportType is ExportTypeBeforeAfterSqlBulk || exportType is ExportTypeSql || exportType is ExportTypeBeforeAfterSql || isScriptExport)
                {
                    // try to open exported files for bulk or sql
                    string editorArguments = string.Format("\"{0}\" {1}", LogCommon.RootOptions.OtherEditorString,
                        LogCommon.RootOptions.OtherEditorArguments);

                    // Script exports keep their fixed title; other outputs use the file name, for
                    // example "export.sql".
                    if (string.IsNullOrWhiteSpace(title))
                    {
                        title = Path.GetFileName(exportOutput.OutputPath);
                    }

                    Editors.ShowEditor(Parent,
                    Model.Project.Session,
                            title,
                        exportOutput.OutputPath,
                        true, LogCommon.RootOptions.CurrentEditorType, editorArguments);
                }
                else
                {
                    // just try to start xml, csv and html export (with default actions for opening those)
                    Process.Start(exportOutput.OutputPath);
                }
            }
            catch (NullReferenceException ex)
            {
                // A NullReferenceException is logged and rethrown to the caller; every other
                // exception is shown to the user and swallowed.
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
                RefreshRequest(this, EventArgs.Empty);
            }
        }

        private void OnShowPopup(Point point)
        {
            // The point comes from the grid's OnShowPopup request; BeforePopup sets item states
            // just before the menu appears.
            gridPopup.ShowPopup(point);
        }

        private void pgFilteringProgress_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            // Without a model only the raw value is shown, for example "45 %".
            if (Model == null)
            {
                e.DisplayText = string.Format("{0} %", e.Value);
                return;
            }

            e.DisplayText = string.Format(GuiStrings.ReadingLogRecordsProcessed, Model.DataManager.FilteredOperationsCount, (int)e.Value / 10);
        }

        private void RequestRow(IEnumerable<LogOperationWrapper> operations, int fromPosition, int numberOfRows)
        {
            // The grid may ask for rows before a model is attached; such requests leave the
            // supplied wrappers unchanged.
            if (Model == null || Model.DataManager == null)
            {
                return;
            }

            ReadOnlyCollection<LogOperationWrapper> ops = Model.DataManager.GetLogOperations(fromPosition, numberOfRows);

            // A short page, for example 7 rows returned when 10 were requested, leaves every
            // wrapper unchanged instead of filling only part of them.
            if (ops.Count != numberOfRows)
            {
                return;
            }

            var position = 0;
            // Wrappers are filled in order with the fetched data. Checked is saved and restored
            // around CopyTo, so the grid's own check state survives the copy.
            foreach (LogOperationWrapper op in operations)
            {
                bool isChecked = op.Checked;
                ops[position].CopyTo(op);
                op.Checked = isChecked;

                position++;
            }
        }

        private void ShowExportProgress(ExportType exportType)
        {
            // OnFinishExport is attached here and HideProgress by ShowProgress, so finishing both
            // hides the panel and handles the output.
            AuditProgress progressInfo = new AuditProgress(Model, progressControl, exportType);
            progressControl.OnFinish += OnFinishExport;

            ShowProgress(progressInfo);
        }

        private void ShowScript(bool isRedo, bool useChecked)
        {
            List<Lsn> selectedRows = null;

            // use checked rows or all rows
            if (useChecked)
            {
                selectedRows = GetCheckedLsns();
            }
            else
            {
                selectedRows = new List<Lsn>(GetAllLsns());
            }

            // With nothing selected there is nothing to script, so a warning is shown and no run
            // starts.
            if (selectedRows.Count() == 0)
            {
                MetroMessage.Warning(Parent, GuiStrings.NoOperations,
                            MessageBoxButtons.OK);
                return;
            }

            // A visible progress panel means another run is active; the request is dropped after
            // the selection was checked.
            if (progressControl.Visible)
            {
                return;
            }

            List<Lsn> clipboardLsns = new List<Lsn>();
            if (!isRedo)
            {
                // Undo reverses the order so the latest operation is undone first; for example
                // [a,b,c] becomes [c,b,a].
                selectedRows.Reverse();
            }

            clipboardLsns = selectedRows;

            // Scripts always go to a fixed file in the default output directory, RedoScript.sql or
            // UndoScript.sql, with no save dialog.
            string outputPath = Path.Combine(LogCommon.RootOptions.DefaultOutputDir, (isRedo ? "Redo" : "Undo") + "Script.sql");
            if (!string.IsNullOrEmpty(outputPath))
            {
                try
                {
                    ExportType exportType = null;

                    if (isRedo)
                    {
                        exportType = new ExportTypeRedo(outputPath);
                    }
                    else
                    {
                        exportType = new ExportTypeUndo(outputPath);
                    }

                    // The LSN list and export type are handed to the model first, then the
                    // progress run starts and later calls OnFinishExport.
                    Model.SetExportParameters(exportType, clipboardLsns.AsReadOnly());
                    ShowExportProgress(exportType);
                }
                catch (UnauthorizedAccessException ex)
                {
                    // Both catch branches log the error and show it to the user, so a failed setup
                    // never starts a progress run.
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

        private void UpdateCommands()
        {
            if (OnCommandsUpdate != null)
            {
                // The host decides which commands to enable; this control only signals that it
                // should re-check.
                OnCommandsUpdate();
            }
        }

        private void usrVirtualGrid_CurrentRowChanged(object sender, EventArgs e)
        {
            // The focused row wrapper becomes the model's current operation; the value may be null
            // when no row is focused.
            Model.CurrentOperation = usrVirtualGrid.CurrentRow;
        }
    }
}
