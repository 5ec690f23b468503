/*
 * Builds a wizard page that lets the user pick SQL Server log sources: active transaction logs,
 * backup files and filename patterns, shown as a checkable tree grouped by source type.
 * UpdateUIFromProject collects candidates from the project and its database, then checks each one
 * on a thread-pool worker. Each worker adds a wrapper to the shared TreeDatasource under m_lock
 * and reports progress back to the UI thread. Check states live on the wrappers and are copied to
 * and from the tree around every refresh. UpdateProjectFromUI turns the checked nodes back into
 * SourceProperties, with the backup set positions the user picked.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Misc;
using SelsaRen.Engine;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Forms;
using SelsaRen.Log.Gui.Properties;
using Database = SelsaRen.Engine.Database;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using DataSource = SelsaRen.Engine.DataSource;

namespace SelsaRen.Log.Gui.Controls.Wizard
{
    public class DatasourceSelection : XtraUserControl
    {
        /// <summary>
        /// Last connection settings the tree was built for; starts as a fresh default instance and
        /// is replaced only when SetProject sees a change.
        /// </summary>
        private Database.ConnectionProperties m_connectionProperties = new Database.ConnectionProperties();
        /// <summary>
        /// Cancel flag kept as an int so Interlocked can set it from the UI thread while workers
        /// read it; any value of 1 or more means cancelled.
        /// </summary>
        private int m_cancel;
        /// <summary>
        /// Set by FinishProgress and cleared by StartProgress; once set, the Cancel button does
        /// nothing.
        /// </summary>
        private bool m_checkingFinished;
        /// <summary>
        /// Number of queued CheckSource items still running; the worker that brings it to zero ends
        /// the progress display.
        /// </summary>
        private int m_checkSourcePendingWorkItems;
        /// <summary>
        /// Guards m_dataSource while workers add wrappers and while RefreshDataSource rebinds the
        /// tree.
        /// </summary>
        private readonly object m_lock = new object();
        /// <summary>
        /// Root list of the tree: one Top-level group per source type, holding File wrappers, which
        /// may hold Backupset wrappers.
        /// </summary>
        private TreeDatasource m_dataSource;
        /// <summary>
        /// Count of finished workers, whether they added a source or not, used as the progress bar
        /// position.
        /// </summary>
        private int m_progressCount;
        /// <summary>
        /// Time of the last progress update, used to send updates to the UI at most every 20 ms
        /// (TicksPerSecond / 50 = 200,000 ticks).
        /// </summary>
        private long m_progressTicks;
        private LogProject m_project;
        /// <summary>
        /// Time of the last tree refresh, compared with the minimum gap passed to
        /// RefreshDataSource.
        /// </summary>
        private long m_lastRefreshTicks;

        #region Public

        /// <summary>
        /// Sets up the page in its idle state: column headers hidden, images loaded and the Add
        /// buttons hidden until a check run finishes.
        /// </summary>
        public DatasourceSelection()
        {
            InitializeComponent();
            // Only the single Caption column and the remove glyph are shown, so the header row is
            // hidden.
            tlMain.OptionsView.ShowColumns = false;
            ApplyUILanguage();

            InitImages();

            lblWarning.Visible = false;
            btnCancel.Visible = true;
            btnCancel.Enabled = true;
            btnAdd.Visible = false;
            btnAddPattern.Visible = false;
        }

        /// <summary>
        /// Treats a filename with '*' or '?' as a pattern, e.g. "Sales*.bak"; patterns are not
        /// opened or checked as files.
        /// </summary>
        public static bool IsPattern(SourceProperties props)
        {
            return props.FileName.Contains("*") || props.FileName.Contains("?");
        }

        /// <summary>
        /// Lets the wizard move on only when at least one node is checked; otherwise it warns the
        /// user and returns false.
        /// </summary>
        public bool CheckCorrectness()
        {
            if(tlMain.GetAllCheckedNodes().Count > 0)
                return true;

            MetroMessage.Warning( Parent, GuiStrings.ChooseAtLeastOneLogSource, MessageBoxButtons.OK);
            return false;
        }

        /// <summary>
        /// Stores the project and rebuilds the tree only if the database connection settings differ
        /// from those used last time, so revisiting the page keeps the user's edits. A null project
        /// leaves the page unchanged.
        /// </summary>
        public void SetProject(LogProject project, bool addAdditionalSources)
        {
            m_project = project;
            if(m_project == null)
                return;

            if(CheckConnectionPropertiesChanged(m_project.ProjectDatabase.Properties))
            {
                m_connectionProperties = m_project.ProjectDatabase.Properties;
                UpdateUIFromProject(addAdditionalSources);
            }
        }

        /// <summary>
        /// Requires a project set by SetProject; every file-level entry is written back, each
        /// marked selected or not.
        /// </summary>
        public void UpdateProjectFromUI()
        {
            m_project.Sources = GetSelectedSources();
        }

        /// <summary>
        /// Clears the tree, then checks every candidate source in parallel. The tree is bound right
        /// after queueing, so entries show up as workers add them.
        /// </summary>
        public void UpdateUIFromProject(bool addAdditionalSources)
        {
            // Detaches the old list before it is replaced, so the tree does not read a list that
            // is being swapped.
            tlMain.DataSource = null;
            m_dataSource = new TreeDatasource();
            m_checkSourcePendingWorkItems = 0;

            List<SelectedItem<SourceProperties>> sources = GetSourcesFromProjectAndDatabase(addAdditionalSources);
            // The bar maximum equals the number of queued items; every worker adds one to the
            // position in its finally block.
            StartProgress(sources.Count);
            // The counter is set for all items before any is queued. A fast item that finishes
            // early then cannot see zero while other items are still being queued.
            m_checkSourcePendingWorkItems = sources.Count;
            foreach(SelectedItem<SourceProperties> source in sources)
            {
                ThreadPool.QueueUserWorkItem(CheckSource, source);
            }

            // Binding now, before the workers finish, lets RefreshDataSource show partial results;
            // later refreshes come from UpdateProgress and FinishProgress.
            tlMain.DataSource = m_dataSource;
            RefreshDataSource();
        }

        #endregion

        #region Protected

        /// <summary>
        /// Only the warning label and the Add file button get localized text here; other captions
        /// keep their designer text.
        /// </summary>
        protected void ApplyUILanguage()
        {
            lblWarning.Text = GuiStrings.SelectedBackupWarning;
            btnAdd.Text = GuiStrings.AddFile;
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region Private

        /// <summary>
        /// Lets the user pick one or more files and adds each one not already in the tree. The type
        /// is found by trying the source check as a TransactionLogBackup, then as
        /// TransactionLogBackupDisk, and falling back to the enum default when both fail.
        /// </summary>
        private void AddSource()
        {
            List<string> filenames = new List<string>();
            OpenFileDialog dlg;

            dlg = new OpenFileDialog();
            // The first dialog after the flag is set opens in the SQL instance backup folder; a
            // confirmed dialog clears the flag.
            if(LogCommon.ResetFolderDetached == true)
            {
                dlg.InitialDirectory = LogCommon.GetSqlInstanceBackupFolder(m_project.ProjectDatabase.ServerInstanceName);
            }

            dlg.Multiselect = true;
            dlg.Filter = GuiStrings.SourceFilesFilter;
            if(dlg.ShowDialog(Parent) == DialogResult.OK)
            {
                LogCommon.ResetFolderDetached = false;
            }

            // Files are taken from the dialog whatever its result; a freshly created dialog that
            // was cancelled has no file names.
            foreach(string filename in dlg.FileNames)
                filenames.Add(filename);

            if(filenames.Count > 0)
            {
                foreach(string filename in filenames)
                {
                    // The comparison is case-insensitive, so "C:\B\x.bak" and "c:\b\X.BAK" count
                    // as the same file.
                    if(SourceAlreadyExists(filename))
                        continue;

                    SourceProperties source = new SourceProperties(SourceType.TransactionLogBackup, filename);
                    if(!CheckSourceForError(source))
                    {
                        source = new SourceProperties(SourceType.TransactionLogBackupDisk, filename);
                        if(!CheckSourceForError(source))
                            source = new SourceProperties(default(SourceType), filename);
                        
                    }

                    // Files added by hand start checked.
                    AddSource(new SelectedItem<SourceProperties>(true, source), false);
                }
            }
        }

        /// <summary>
        /// Wraps one source for the tree. For a non-pattern TransactionLogBackup, it opens the file
        /// and adds one child per backup set, checked when its position is in BackupSetPositions. A
        /// backup file with no backup sets produces a warning and is not added. Runs on worker
        /// threads and on the UI thread.
        /// </summary>
        private void AddSource(SelectedItem<SourceProperties> selectedSource, bool isPattern)
        {
            SourceProperties source = selectedSource.Item;
            DataSourceWrapper wrapper = new DataSourceWrapper(source);
            wrapper.Checked = selectedSource.Selected;

            IBackupSource backupSource = null;
            if(!isPattern && source.Type == SourceType.TransactionLogBackup)
            {
                List<string> files = new List<string>();
                files.Add(source.FileName);
                backupSource = Engine.CreateBackupSource(files.AsReadOnly());
                if(backupSource.Empty)
                {
                    // Invoke marshals the message box to the UI thread, since this method runs on
                    // thread-pool workers.
                    Invoke(new Action(() => MetroMessage.Warning(this, string.Format(GuiStrings.NoBackupsSets, source.FileName), MessageBoxButtons.OK)));
                    return;
                }

                foreach(IBackup backup in backupSource)
                {
                    DataSourceWrapper backupWrapper = new DataSourceWrapper(backup);
                    backupWrapper.Checked = source.BackupSetPositions.Contains(backup.Position);
                    wrapper.AddChild(backupWrapper);
                }
            }

            // Several workers can reach this point at once, and RefreshDataSource reads the list
            // under the same lock.
            lock(m_lock)
            {
                m_dataSource.AddWrapper(wrapper);
            }
        }

        /// <summary>
        /// FinishProgress is reused here to refresh the tree and re-evaluate the database-name
        /// warning after the files are added.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddSource();
            FinishProgress();
            m_project.IsDirty = true;
        }

        /// <summary>
        /// Offers a pattern in the server's default backup path, starting from "&lt;database
        /// name&gt;*.bak", e.g. "Sales*.bak". The pattern is added as a TransactionLogBackup source
        /// but with isPattern true, so no file is opened.
        /// </summary>
        private void btnAddPattern_Click(object sender, EventArgs e)
        {
            string path = m_project.ProjectDatabase.ServerDefaultBackupPath;
            string filter;
            filter = string.Format("{0}*.bak", ((DataSource)m_project.ProjectDatabase).Name);

            using(FilenamePatternForm form = new FilenamePatternForm(path, filter))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;

                AddSource(new SelectedItem<SourceProperties>(true, new SourceProperties(SourceType.TransactionLogBackup, form.FullPattern)), true);
                FinishProgress();
                m_project.IsDirty = true;
            }
        }

        /// <summary>
        /// Only raises the cancel flag; workers that are still queued return early, but each one
        /// still counts down in its finally block so FinishProgress runs.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if(m_checkingFinished)
                return;

            Interlocked.Increment(ref m_cancel);
            btnCancel.Enabled = false;
        }

        /// <summary>
        /// Returns false when the checked backup sets name more than one database, ignoring case.
        /// Backup sets with an empty database name are skipped. Example: checked sets from "Sales"
        /// and "SALES" pass, while "Sales" and "HR" fail and show the warning.
        /// </summary>
        private bool CheckAllSourcesForDatabaseName()
        {
            string dbName = string.Empty;
            // Walks Top groups of type TransactionLogBackup, then their File wrappers (patterns
            // skipped), then each file's Backupset wrappers.
            foreach(DataSourceWrapper outerWrapper in m_dataSource)
            {
                if(outerWrapper.Type != SourceType.TransactionLogBackup)
                    continue;

                foreach(DataSourceWrapper sourceWrapper in outerWrapper.Children)
                {
                    if(sourceWrapper.IsPattern)
                        continue;

                    foreach(DataSourceWrapper backupWrapper in sourceWrapper.Children)
                    {
                        if(!NodeSelected(backupWrapper))
                            continue;

                        if(string.IsNullOrEmpty(dbName))
                            dbName = backupWrapper.Database;

                        //If backup database name is empty it should not break
                        if(!string.IsNullOrEmpty(backupWrapper.Database))
                        {
                            //Different database name in backuop
                            if(string.Compare(dbName, backupWrapper.Database, StringComparison.InvariantCultureIgnoreCase)!=0)
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// True when any connection field differs. Server, database and application names are
        /// compared ignoring case; user, password and extra options must match exactly. The
        /// case-sensitivity and NT authentication flags are compared as booleans.
        /// </summary>
        private bool CheckConnectionPropertiesChanged(Database.ConnectionProperties newConnectionProperties)
        {
            return string.Compare(m_connectionProperties.additionalOptions, newConnectionProperties.additionalOptions, StringComparison.Ordinal) != 0 ||
                string.Compare(m_connectionProperties.application, newConnectionProperties.application, StringComparison.OrdinalIgnoreCase) != 0 ||
                string.Compare(m_connectionProperties.database, newConnectionProperties.database, StringComparison.OrdinalIgnoreCase) != 0 ||
                string.Compare(m_connectionProperties.password, newConnectionProperties.password, StringComparison.Ordinal) != 0 ||
                string.Compare(m_connectionProperties.server, newConnectionProperties.server, StringComparison.OrdinalIgnoreCase) != 0 ||
                string.Compare(m_connectionProperties.user, newConnectionProperties.user, StringComparison.Ordinal) != 0 ||
                m_connectionProperties.caseSensitive != newConnectionProperties.caseSensitive ||
                m_connectionProperties.ntAuthentication != newConnectionProperties.ntAuthentication;
        }

        /// <summary>
        /// Thread-pool worker for one candidate source. It checks the source, skipping patterns,
        /// and adds it to the tree if no cancel came in. A source that fails the check is dropped
        /// without a message. The finally block always counts progress and pending items.
        /// </summary>
        private void CheckSource(object state)
        {
            try
            {
                // Checked before and after the slow source check, so a cancel during the check
                // still keeps the source out of the tree.
                if(m_cancel >= 1)
                    return;

                SelectedItem<SourceProperties> selectedSource = (SelectedItem<SourceProperties>)state;
                SourceProperties source = selectedSource.Item;

                bool isPattern = IsPattern(source);
                if(!isPattern && !CheckSourceForError(source))
                    return;

                if(m_cancel >= 1)
                    return;

                AddSource(selectedSource, isPattern);
            }
            finally
            {
                Interlocked.Increment(ref m_progressCount);
                Interlocked.Decrement(ref m_checkSourcePendingWorkItems);
                // The worker whose decrement reaches zero closes the progress display; the others
                // update the bar, limited to one update every 20 ms.
                if(m_checkSourcePendingWorkItems == 0)
                    FinishProgress();
                else if(DateTime.Now.Ticks - m_progressTicks >= TimeSpan.TicksPerSecond / 50)
                {
                    m_progressTicks = DateTime.Now.Ticks;
                    UpdateProgress(m_progressCount);
                }
            }
        }

        /// <summary>
        /// Any exception thrown by the engine's source check is turned into false; the exception
        /// itself is discarded.
        /// </summary>
        private bool CheckSourceForError(SourceProperties source)
        {
            try
            {
                Utility.CheckSource(m_project.ProjectDatabase, source.Type, source.FileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Marshals itself to the UI thread, then restores the idle layout: bar hidden, Cancel
        /// hidden and re-enabled, Add buttons shown. It then refreshes the tree without a time
        /// limit and updates the warning.
        /// </summary>
        private void FinishProgress()
        {
            if(InvokeRequired)
            {
                Invoke(new Action(FinishProgress));
                return;
            }

            pgProgress.ShowProgressInTaskBar = false;
            pgProgress.Visible = false;
            btnCancel.Enabled = true;
            btnCancel.Visible = false;
            btnAdd.Visible = true;
            btnAddPattern.Visible = true;
            RefreshDataSource();

            // Set after the refresh so the Cancel button has no effect once results are final.
            m_checkingFinished = true;
            UpdateWarning();
        }

        /// <summary>
        /// Flattens the tree to one entry per File wrapper. A backup file counts as selected if its
        /// own node is checked or any of its backup sets is checked, and only the positions of
        /// checked sets are kept.
        /// </summary>
        private List<SelectedItem<SourceProperties>> GetSelectedSources()
        {
            List<SelectedItem<SourceProperties>> selectedSources = new List<SelectedItem<SourceProperties>>();

            foreach(DataSourceWrapper wrapper in m_dataSource)
            {
                foreach(DataSourceWrapper source in wrapper.Children)
                {
                    bool selected = NodeSelected(source);

                    SourceProperties properties = new SourceProperties(source.Type, source.Filename);
                    if(source.Type == SourceType.TransactionLogBackup && source.HasChildren)
                    {
                        foreach(DataSourceWrapper backup in source.Children)
                        {
                            if(NodeSelected(backup))
                            {
                                properties.BackupSetPositions.Add(backup.Position);
                                selected = true;
                            }
                        }
                    }

                    selectedSources.Add(new SelectedItem<SourceProperties>(selected, properties));
                }
            }

            return selectedSources;
        }

        /// <summary>
        /// Adds backup devices reported by the database as unchecked TransactionLogBackup
        /// candidates. Device paths already in the dictionary are skipped; keys are lower-cased
        /// paths.
        /// </summary>
        private void GetSourcesFromBackups(ReadOnlyCollection<Database.BackupDeviceInformation> backupInfo, Dictionary<string, SelectedItem<SourceProperties>> sources)
        {
            foreach(Database.BackupDeviceInformation info in backupInfo)
            {
                if(sources.ContainsKey(info.physicalDeviceName.ToLowerInvariant()))
                    continue;
                SourceProperties source = new SourceProperties(SourceType.TransactionLogBackup, info.physicalDeviceName);
                SelectedItem<SourceProperties> selectedItem = new SelectedItem<SourceProperties>(false, source);
                sources.Add(info.physicalDeviceName.ToLowerInvariant(), selectedItem);
            }
        }

        /// <summary>
        /// Merges candidates into a dictionary keyed by lower-cased filename, so each file appears
        /// once. Project sources come first and keep their selection. The database's active
        /// transaction logs are added checked, and, when the root option allows it, backup devices
        /// are added unchecked.
        /// </summary>
        private List<SelectedItem<SourceProperties>> GetSourcesFromProjectAndDatabase(bool addAdditionalSources)
        {
            Dictionary<string, SelectedItem<SourceProperties>> selectedSources = new Dictionary<string, SelectedItem<SourceProperties>>();
            if(m_project.Sources != null)
            {
                foreach(var source in m_project.Sources)
                {
                    if(selectedSources.ContainsKey(source.Item.FileName.ToLowerInvariant()) == false)
                        selectedSources.Add(source.Item.FileName.ToLowerInvariant(), source);
                }
            }

            //If there are already preselected sourcesd, and user doesn't want to add additional sources, we are done here.
            if(selectedSources.Count > 0 && addAdditionalSources == false)
                return selectedSources.Values.ToList();

            //Add all transaction logs
            foreach(string log in m_project.ProjectDatabase.TransactionLogs)
            {
                if(selectedSources.ContainsKey(log.ToLowerInvariant()))
                    continue;

                SourceProperties source = new SourceProperties(SourceType.ActiveTransactionLog, log);
                SelectedItem<SourceProperties> selectedSource = new SelectedItem<SourceProperties>(true, source);
                selectedSources.Add(source.FileName.ToLowerInvariant(), selectedSource);
            }

            if(LogCommon.RootOptions.LoadAddtionalSources)
            {
                GetSourcesFromBackups(m_project.ProjectDatabase.TransactionLogBackupDevicesInformation, selectedSources);
                GetSourcesFromBackups(m_project.ProjectDatabase.DatabaseBackupDevicesInformation, selectedSources);
            }

            return selectedSources.Values.ToList();
        }

        /// <summary>
        /// The order sets the indices used in tlMain_GetStateImage: 0 delete, 1 pattern, 2 active
        /// log, 3 detached log, 4 snapshot, 5 backup sets, 6 warning. Clearing first replaces the
        /// images loaded from the resource stream in InitializeComponent.
        /// </summary>
        private void InitImages()
        {
            imageCollection.Clear();
            imageCollection.AddImage(Resources.Delete_small);
            imageCollection.AddImage(Resources.Folder_Add_small);
            imageCollection.AddImage(Resources.Log_File_small);
            imageCollection.AddImage(Resources.Log_File_Detached_small);
            imageCollection.AddImage(Resources.Database_Snapshot_small);
            imageCollection.AddImage(Resources.Backupsets_small);
            imageCollection.AddImage(Resources.Warning_small);
        }

        /// <summary>
        /// Looks the wrapper up by reference among all checked nodes, so each call scans every
        /// checked node.
        /// </summary>
        private bool NodeSelected(DataSourceWrapper wrapper)
        {
            var selected = tlMain.GetAllCheckedNodes();
            foreach(var node in selected)
            {
                DataSourceWrapper currentWrapper = tlMain.GetDataRecordByNode(node) as DataSourceWrapper;
                if(ReferenceEquals(currentWrapper, wrapper))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Shows the percentage in the localized text; e.g. position 3 of maximum 8 gives 37.5,
        /// cast to 37.
        /// </summary>
        private void pgProgress_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            int percent = (int)((float)pgProgress.Position / (float)pgProgress.Properties.Maximum * 100);
            e.DisplayText = string.Format(GuiStrings.ReadingLogs, percent);
        }

        /// <summary>
        /// Refreshes only when at least 'ticks' have passed since the last refresh; the default of
        /// 0 always refreshes, while UpdateProgress passes two seconds. The tree's check state is
        /// cleared and rebuilt from the wrappers, which keep the real selection.
        /// </summary>
        private void RefreshDataSource(long ticks = 0)
        {
            if(DateTime.Now.Ticks - ticks < m_lastRefreshTicks)
                return;

            lock(m_lock)
            {
                tlMain.BeginUpdate();
                tlMain.RefreshDataSource();
                tlMain.ExpandAll();
                // Clearing before re-applying means nodes whose wrappers are unchecked end up
                // unchecked, even after nodes were added or removed.
                tlMain.UncheckAll();
                tlMain.BestFitColumns();
                UpdateCheckedFromDataSource(tlMain.Nodes);
                tlMain.EndUpdate();

                m_lastRefreshTicks = DateTime.Now.Ticks;
            }
        }

        /// <summary>
        /// Removes the wrapper by reference anywhere in the tree. A parent left with no children is
        /// removed as well, so empty type groups disappear. Each Remove is followed straight away
        /// by a return, so the loop does not continue over the changed list.
        /// </summary>
        private bool RemoveDatasource(List<DataSourceWrapper> datasource, DataSourceWrapper source)
        {
            foreach(DataSourceWrapper wrapper in datasource)
            {
                if(ReferenceEquals(wrapper, source))
                {
                    datasource.Remove(source);
                    return true;
                }

                if(wrapper.HasChildren)
                {
                    if(RemoveDatasource(wrapper.Children, source) == true)
                    {
                        if(wrapper.HasChildren == false)
                            datasource.Remove(wrapper);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Handles the row's delete glyph. Active transaction logs cannot be removed, and only a
        /// Yes answer removes the row; No and Cancel leave it.
        /// </summary>
        private void ribeRemove_Click(object sender, EventArgs e)
        {
            DataSourceWrapper wrapper = tlMain.GetDataRecordByNode(tlMain.FocusedNode) as DataSourceWrapper;
            if(wrapper == null)
                return;

            if(wrapper.Type == SourceType.ActiveTransactionLog)
                return;

            if(MetroMessage.Question(this.Parent, GuiStrings.RemoveSelectedLogs, MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
            {
                RemoveDatasource(m_dataSource, wrapper);
                RefreshDataSource();
                m_project.IsDirty = true;
                UpdateWarning();


            }
        }

        /// <summary>
        /// Scans only File wrappers under Top groups, comparing paths case-insensitively.
        /// </summary>
        private bool SourceAlreadyExists(string filename)
        {
            foreach(DataSourceWrapper node in m_dataSource)
            {
                if(node.Level == DataSourceWrapper.TreeLevel.Top && node.HasChildren)
                {
                    foreach(DataSourceWrapper child in node.Children)
                    {
                        if(String.Compare(child.Filename, filename, true) == 0)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Resets the cancel flag and counters for a new run and swaps the Add buttons for the
        /// Cancel button while checking runs.
        /// </summary>
        private void StartProgress(int max)
        {
            pgProgress.Properties.Minimum = 0;
            pgProgress.Properties.Maximum = max;
            pgProgress.Position = 0;
            pgProgress.Visible = true;
            pgProgress.ShowProgressInTaskBar = true;
            m_cancel = 0;
            m_progressCount = 0;
            m_checkingFinished = false;
            btnCancel.Visible = true;
            btnAdd.Visible = false;
            btnAddPattern.Visible = false;
        }

        /// <summary>
        /// Copies every node's check state back to the wrappers, because the next RefreshDataSource
        /// rebuilds the tree's checks from them and would otherwise undo the click.
        /// </summary>
        private void tlMain_AfterCheckNode(object sender, NodeEventArgs e)
        {
            UpdateCheckedFromUI(tlMain.Nodes);

            UpdateWarning();
            m_project.IsDirty = true;
        }

        /// <summary>
        /// The Caption column always draws normally. The remove column is drawn only on removable
        /// File rows (not active logs); elsewhere Handled suppresses default painting, which hides
        /// the glyph.
        /// </summary>
        private void tlMain_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            DataSourceWrapper wrapper = tlMain.GetDataRecordByNode(e.Node) as DataSourceWrapper;
            if(wrapper == null)
                return;

            if(e.Column.FieldName.Equals("Caption"))
                return;

            if(wrapper.Level == DataSourceWrapper.TreeLevel.File && wrapper.Type != SourceType.ActiveTransactionLog)
            {
                return;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Top group rows get no image; pattern rows use the pattern image whatever their type, and
        /// unknown types fall back to the warning image.
        /// </summary>
        private void tlMain_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            DataSourceWrapper wrapper = tlMain.GetDataRecordByNode(e.Node) as DataSourceWrapper;
            if(wrapper == null)
                return;

            if(wrapper.Level == DataSourceWrapper.TreeLevel.Top)
                return;

            if(wrapper.IsPattern)
            {
                e.NodeImageIndex = 1;
                return;
            }
            
            switch(wrapper.Type)
            {
                case SourceType.ActiveTransactionLog: e.NodeImageIndex = 2; break;
                // Disk and multiple-file log backups share one image.
                case SourceType.TransactionLogBackupDisk: case SourceType.TransactionLogBackupMultiple: e.NodeImageIndex = 3; break;
                case SourceType.TransactionLogBackupSnapshot: e.NodeImageIndex = 4; break;
                case SourceType.TransactionLogBackup: e.NodeImageIndex = 5; break;
                default: e.NodeImageIndex = 6; break;
            }
        }

        /// <summary>
        /// Top-level group captions are drawn in italics; other rows keep the default style.
        /// </summary>
        private void tlMain_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            DataSourceWrapper wrapper = tlMain.GetDataRecordByNode(e.Node) as DataSourceWrapper;
            if(wrapper == null)
                return;

            if(wrapper.Level == DataSourceWrapper.TreeLevel.Top)
            {
                e.Appearance.FontStyleDelta = FontStyle.Italic;
                return;
            }
        }

        /// <summary>
        /// Matches the drawing rule in tlMain_CustomDrawNodeCell: the remove editor opens only on
        /// File rows that are not active transaction logs.
        /// </summary>
        private void tlMain_ShowingEditor(object sender, CancelEventArgs e)
        {
            DataSourceWrapper wrapper = tlMain.GetDataRecordByNode(tlMain.FocusedNode) as DataSourceWrapper;
            if(wrapper == null)
                return;

            if(wrapper.Level == DataSourceWrapper.TreeLevel.File && wrapper.Type != SourceType.ActiveTransactionLog)
                return;

            e.Cancel = true;
        }

        /// <summary>
        /// Sets the wrapper and all descendants of the node to the same checked value.
        /// </summary>
        private void UpdateChecked(TreeListNode node, bool check)
        {
            DataSourceWrapper wrapper = tlMain.GetDataRecordByNode(node) as DataSourceWrapper;
            if(wrapper == null)
                return;
            
            wrapper.Checked = check;
            if(node.HasChildren)
            {
                foreach(TreeListNode child in node.Nodes)
                {
                    UpdateChecked(child, check);
                }
            }
        }

        /// <summary>
        /// Applies wrapper checks to leaf nodes only. The recursive flag lets the tree derive
        /// parent states, so a group with some checked children shows as partly checked.
        /// </summary>
        private void UpdateCheckedFromDataSource(TreeListNodes nodes)
        {
            foreach(TreeListNode node in nodes)
            {
                DataSourceWrapper wrapper = tlMain.GetDataRecordByNode(node) as DataSourceWrapper;
                if(wrapper == null)
                    continue;

                if(node.HasChildren)
                {
                    UpdateCheckedFromDataSource(node.Nodes);
                    continue;
                }

                tlMain.SetNodeCheckState(node, wrapper.Checked?CheckState.Checked:CheckState.Unchecked, true);
            }
        }

        /// <summary>
        /// Stores every node's check state, parents included, on its wrapper.
        /// </summary>
        private void UpdateCheckedFromUI(TreeListNodes nodes)
        {
            foreach(TreeListNode node in nodes)
            {
                DataSourceWrapper wrapper = tlMain.GetDataRecordByNode(node) as DataSourceWrapper;
                if(wrapper == null)
                    continue;

                wrapper.Checked = node.Checked;
                if(node.HasChildren)
                    UpdateCheckedFromUI(node.Nodes);
            }
        }

        /// <summary>
        /// Marshals to the UI thread, moves the bar, and refreshes the tree at most every two
        /// seconds while workers are still adding sources.
        /// </summary>
        private void UpdateProgress(int progress)
        {
            if(InvokeRequired)
            {
                Invoke(new Action<int>(UpdateProgress), progress);
                return;
            }

            pgProgress.Position = progress;
            RefreshDataSource(TimeSpan.TicksPerSecond * 2);
        }

        /// <summary>
        /// Shows the warning label whenever the checked backup sets belong to more than one
        /// database.
        /// </summary>
        private void UpdateWarning()
        {
            lblWarning.Visible = CheckAllSourcesForDatabaseName() == false ? true : false;
        }

        #endregion

        #region Component Designer generated code

        private IContainer components;
        private TreeList tlMain;
        private SimpleButton btnCancel;
        private LabelControl lblWarning;
        private ProgressBarControl pgProgress;
        private TableLayoutPanel tlpProgress;
        private TableLayoutPanel tlpButtons;
        private SimpleButton btnAddPattern;
        private SimpleButton btnAdd;
        private RepositoryItemButtonEdit ribeRemove;
        private TreeListColumn tlcCaption;
        private ImageCollection imageCollection;
        private TreeListColumn tlcRemove;

        /// <summary>
        /// Lays out the tree filling the control, with the warning label, the Add buttons row and
        /// the progress row docked at the bottom. The remove column uses a glyph-only button editor
        /// that raises ribeRemove_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            SerializableAppearanceObject appearanceNormal = new SerializableAppearanceObject();
            SerializableAppearanceObject appearanceHovered = new SerializableAppearanceObject();
            SerializableAppearanceObject appearancePressed = new SerializableAppearanceObject();
            SerializableAppearanceObject appearanceDisabled = new SerializableAppearanceObject();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DatasourceSelection));
            this.tlMain = new TreeList();
            this.tlcCaption = new TreeListColumn();
            this.tlcRemove = new TreeListColumn();
            this.ribeRemove = new RepositoryItemButtonEdit();
            this.imageCollection = new ImageCollection(this.components);
            this.btnCancel = new SimpleButton();
            this.lblWarning = new LabelControl();
            this.pgProgress = new ProgressBarControl();
            this.tlpProgress = new TableLayoutPanel();
            this.tlpButtons = new TableLayoutPanel();
            this.btnAddPattern = new SimpleButton();
            this.btnAdd = new SimpleButton();
            ((ISupportInitialize)(this.tlMain)).BeginInit();
            ((ISupportInitialize)(this.ribeRemove)).BeginInit();
            ((ISupportInitialize)(this.imageCollection)).BeginInit();
            ((ISupportInitialize)(this.pgProgress.Properties)).BeginInit();
            this.tlpProgress.SuspendLayout();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlMain
            // 
            this.tlMain.ActiveFilterEnabled = false;
            this.tlMain.BestFitVisibleOnly = true;
            this.tlMain.Columns.AddRange(new TreeListColumn[] {
            this.tlcCaption,
            this.tlcRemove});
            this.tlMain.Cursor = Cursors.Default;
            this.tlMain.DataMember = "Children";
            this.tlMain.Dock = DockStyle.Fill;
            this.tlMain.Location = new Point(0, 0);
            this.tlMain.Name = "tlMain";
            this.tlMain.OptionsBehavior.AllowExpandOnDblClick = false;
            this.tlMain.OptionsBehavior.AllowRecursiveNodeChecking = true;
            this.tlMain.OptionsBehavior.ShowToolTips = false;
            this.tlMain.OptionsClipboard.AllowCopy = DefaultBoolean.False;
            this.tlMain.OptionsCustomization.AllowBandMoving = false;
            this.tlMain.OptionsCustomization.AllowBandResizing = false;
            this.tlMain.OptionsCustomization.AllowColumnMoving = false;
            this.tlMain.OptionsCustomization.AllowColumnResizing = false;
            this.tlMain.OptionsCustomization.AllowQuickHideColumns = false;
            this.tlMain.OptionsCustomization.ShowBandsInCustomizationForm = false;
            this.tlMain.OptionsFilter.AllowFilterEditor = false;
            this.tlMain.OptionsMenu.EnableColumnMenu = false;
            this.tlMain.OptionsMenu.EnableFooterMenu = false;
            this.tlMain.OptionsMenu.ShowAutoFilterRowItem = false;
            this.tlMain.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tlMain.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.tlMain.OptionsSelection.MultiSelect = true;
            this.tlMain.OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
            this.tlMain.OptionsView.ShowCheckBoxes = true;
            this.tlMain.OptionsView.ShowHorzLines = false;
            this.tlMain.OptionsView.ShowIndicator = false;
            this.tlMain.OptionsView.ShowPreview = true;
            this.tlMain.OptionsView.ShowVertLines = false;
            this.tlMain.ParentFieldName = "";
            this.tlMain.RepositoryItems.AddRange(new RepositoryItem[] {
            this.ribeRemove});
            this.tlMain.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            this.tlMain.Size = new Size(617, 371);
            this.tlMain.StateImageList = this.imageCollection;
            this.tlMain.TabIndex = 0;
            this.tlMain.GetStateImage += new GetStateImageEventHandler(this.tlMain_GetStateImage);
            this.tlMain.NodeCellStyle += new GetCustomNodeCellStyleEventHandler(this.tlMain_NodeCellStyle);
            this.tlMain.AfterCheckNode += new NodeEventHandler(this.tlMain_AfterCheckNode);
            this.tlMain.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(this.tlMain_CustomDrawNodeCell);
            this.tlMain.ShowingEditor += new CancelEventHandler(this.tlMain_ShowingEditor);
            // 
            // tlcCaption
            // 
            this.tlcCaption.Caption = "Name";
            this.tlcCaption.FieldName = "Caption";
            this.tlcCaption.MinWidth = 52;
            this.tlcCaption.Name = "tlcCaption";
            this.tlcCaption.OptionsColumn.AllowEdit = false;
            this.tlcCaption.OptionsColumn.AllowSort = false;
            this.tlcCaption.Visible = true;
            this.tlcCaption.VisibleIndex = 0;
            this.tlcCaption.Width = 600;
            // 
            // tlcRemove
            // 
            this.tlcRemove.ColumnEdit = this.ribeRemove;
            this.tlcRemove.MinWidth = 24;
            this.tlcRemove.Name = "tlcRemove";
            this.tlcRemove.OptionsFilter.AllowFilter = false;
            this.tlcRemove.UnboundType = UnboundColumnType.Bound;
            this.tlcRemove.Visible = true;
            this.tlcRemove.VisibleIndex = 1;
            this.tlcRemove.Width = 24;
            // 
            // ribeRemove
            // 
            appearanceNormal.BackColor = Color.Transparent;
            appearanceNormal.Options.UseBackColor = true;
            appearanceHovered.BackColor = Color.Transparent;
            appearanceHovered.Options.UseBackColor = true;
            appearancePressed.BackColor = Color.Transparent;
            appearancePressed.Options.UseBackColor = true;
            appearanceDisabled.BackColor = Color.Transparent;
            appearanceDisabled.Options.UseBackColor = true;
            this.ribeRemove.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Glyph, "", -1, true, true, false, ImageLocation.MiddleCenter, Resources.Delete_small, new KeyShortcut(Keys.None), appearanceNormal, appearanceHovered, appearancePressed, appearanceDisabled, "", null, null, true)});
            this.ribeRemove.ButtonsStyle = BorderStyles.UltraFlat;
            this.ribeRemove.Name = "ribeRemove";
            this.ribeRemove.TextEditStyle = TextEditStyles.HideTextEditor;
            this.ribeRemove.Click += new EventHandler(this.ribeRemove_Click);
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            // 
            // btnCancel
            // 
            this.btnCancel.Dock = DockStyle.Fill;
            this.btnCancel.Image = Resources.Stop_small;
            this.btnCancel.Location = new Point(539, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // lblWarning
            // 
            this.lblWarning.Appearance.FontSizeDelta = 2;
            this.lblWarning.Appearance.Image = Resources.Warning_small;
            this.lblWarning.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblWarning.Dock = DockStyle.Bottom;
            this.lblWarning.ImageAlignToText = ImageAlignToText.LeftCenter;
            this.lblWarning.Location = new Point(0, 371);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Padding = new Padding(0, 0, 0, 5);
            this.lblWarning.Size = new Size(617, 25);
            this.lblWarning.TabIndex = 4;
            this.lblWarning.Text = "Selected backup sets do not belong to the same database. This may result in incorrect audit.";
            // 
            // pgProgress
            // 
            this.pgProgress.Dock = DockStyle.Fill;
            this.pgProgress.Location = new Point(3, 3);
            this.pgProgress.Name = "pgProgress";
            this.pgProgress.Properties.PercentView = false;
            this.pgProgress.Properties.ShowTitle = true;
            this.pgProgress.Properties.Step = 1;
            this.pgProgress.Size = new Size(530, 23);
            this.pgProgress.TabIndex = 5;
            this.pgProgress.CustomDisplayText += new CustomDisplayTextEventHandler(this.pgProgress_CustomDisplayText);
            // 
            // tlpProgress
            // 
            this.tlpProgress.AutoSize = true;
            this.tlpProgress.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpProgress.ColumnCount = 2;
            this.tlpProgress.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpProgress.ColumnStyles.Add(new ColumnStyle());
            this.tlpProgress.Controls.Add(this.btnCancel, 1, 0);
            this.tlpProgress.Controls.Add(this.pgProgress, 0, 0);
            this.tlpProgress.Dock = DockStyle.Bottom;
            this.tlpProgress.Location = new Point(0, 424);
            this.tlpProgress.Name = "tlpProgress";
            this.tlpProgress.RowCount = 1;
            this.tlpProgress.RowStyles.Add(new RowStyle());
            this.tlpProgress.Size = new Size(617, 29);
            this.tlpProgress.TabIndex = 6;
            // 
            // tlpButtons
            // 
            this.tlpButtons.AutoSize = true;
            this.tlpButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpButtons.ColumnCount = 3;
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
            this.tlpButtons.Controls.Add(this.btnAddPattern, 0, 0);
            this.tlpButtons.Controls.Add(this.btnAdd, 1, 0);
            this.tlpButtons.Dock = DockStyle.Bottom;
            this.tlpButtons.Location = new Point(0, 396);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 1;
            this.tlpButtons.RowStyles.Add(new RowStyle());
            this.tlpButtons.Size = new Size(617, 28);
            this.tlpButtons.TabIndex = 7;
            // 
            // btnAddPattern
            // 
            this.btnAddPattern.AutoSize = true;
            this.btnAddPattern.Dock = DockStyle.Fill;
            this.btnAddPattern.Image = Resources.Folder_Add_small;
            this.btnAddPattern.Location = new Point(3, 3);
            this.btnAddPattern.Name = "btnAddPattern";
            this.btnAddPattern.Size = new Size(84, 22);
            this.btnAddPattern.TabIndex = 1;
            this.btnAddPattern.Text = "Add pattern";
            this.btnAddPattern.Click += new EventHandler(this.btnAddPattern_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.AutoSize = true;
            this.btnAdd.Dock = DockStyle.Fill;
            this.btnAdd.Image = Resources.Database_Add_small;
            this.btnAdd.Location = new Point(93, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(62, 22);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Add file";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // DatasourceSelection
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tlMain);
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.tlpButtons);
            this.Controls.Add(this.tlpProgress);
            this.Name = "DatasourceSelection";
            this.Size = new Size(617, 453);
            ((ISupportInitialize)(this.tlMain)).EndInit();
            ((ISupportInitialize)(this.ribeRemove)).EndInit();
            ((ISupportInitialize)(this.imageCollection)).EndInit();
            ((ISupportInitialize)(this.pgProgress.Properties)).EndInit();
            this.tlpProgress.ResumeLayout(false);
            this.tlpButtons.ResumeLayout(false);
            this.tlpButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Types

        /// <summary>
        /// One node of the source tree. The constructor chosen sets its level: a Top group per
        /// SourceType, a File from SourceProperties, or a Backupset from an IBackup.
        /// </summary>
        private class DataSourceWrapper
        {
            public enum TreeLevel
            {
                Top,
                File,
                Backupset,
            }

            /// <summary>
            /// Group node; its caption is the display name for the source type.
            /// </summary>
            public DataSourceWrapper(SourceType type)
            {
                this.Level = TreeLevel.Top;
                this.Type = type;
                this.Caption = LogCommon.GetSourceTypeString(Type);
            }

            /// <summary>
            /// File node; the caption is the path itself, and '*' or '?' in it marks a pattern, as
            /// in IsPattern.
            /// </summary>
            public DataSourceWrapper(SourceProperties source)
            {
                this.Level = TreeLevel.File;
                this.Type = source.Type;
                this.Filename = source.FileName;
                this.Caption = Filename;
                this.IsPattern = Filename.Contains("*") || Filename.Contains("?");
            }

            /// <summary>
            /// Backup set node, always of type TransactionLogBackup. Position identifies the set
            /// within its file and is what BackupSetPositions stores.
            /// </summary>
            public DataSourceWrapper(IBackup backup)
            {
                this.Level = TreeLevel.Backupset;
                this.Type = SourceType.TransactionLogBackup;
                this.Database = backup.DatabaseName;
                string backupTypeString;
                switch(backup.Type)
                {
                    case BackupType.Database:
                        backupTypeString = GuiStrings.BackupTypeDatabase;
                        break;
                    case BackupType.TransactionLog:
                        backupTypeString = GuiStrings.BackupTypeTransactionLog;
                        break;
                    case BackupType.File:
                        backupTypeString = GuiStrings.BackupTypeFile;
                        break;
                    case BackupType.DifferentialDatabase:
                        backupTypeString = GuiStrings.BackupTypeDifferentialDatabase;
                        break;
                    case BackupType.DifferentialFile:
                        backupTypeString = GuiStrings.BackupTypeDifferentialFile;
                        break;
                    case BackupType.Partial:
                        backupTypeString = GuiStrings.BackupTypePartial;
                        break;
                    case BackupType.DifferentialPartial:
                        backupTypeString = GuiStrings.BackupTypeDifferentialPartial;
                        break;
                    default:
                        backupTypeString = GuiStrings.BackupTypeUnknown;
                        break;
                }

                // E.g. "<type> (SRV1 - Sales) on <end date>", with the type text taken from the
                // localized strings above.
                Caption = string.Format("{0} ({1} - {2}) on {3}", backupTypeString, backup.ServerName, backup.DatabaseName, backup.EndDate);
                Position = backup.Position;
            }

            public string Caption { get; set; }

            public bool Checked { get; set; }
            public List<DataSourceWrapper> Children { get; protected set; }

            public string Database { get; private set; }

            public string Filename { get; private set; }

            /// <summary>
            /// False both before any child is added (Children is null) and for an empty list.
            /// </summary>
            public bool HasChildren
            {
                get { return Children != null && Children.Count > 0; }
            }

            public bool IsPattern { get; private set; }
            public TreeLevel Level { get; private set; }
            public uint Position { get; private set; }

            public SourceType Type { get; private set; }

            /// <summary>
            /// Creates the child list on first use.
            /// </summary>
            public void AddChild(DataSourceWrapper wrapper)
            {
                if(Children == null)
                    Children = new List<DataSourceWrapper>();

                Children.Add(wrapper);
            }
        }

        /// <summary>
        /// The tree's root list and virtual data provider: the root holds Top groups, and the tree
        /// asks it for captions and child lists.
        /// </summary>
        private class TreeDatasource : List<DataSourceWrapper>, DevExpress.XtraTreeList.TreeList.IVirtualTreeListData
        {
            /// <summary>
            /// Files the wrapper under the group of the same type, creating the group if none
            /// exists. The active transaction log group is inserted first; other groups are
            /// appended in the order their first member arrives. Callers hold m_lock.
            /// </summary>
            public void AddWrapper(DataSourceWrapper wrapper)
            {
                DataSourceWrapper parent = null;
                foreach(DataSourceWrapper parentCheck in this)
                {
                    //New wrapper is ActiveTransactionLogs
                    if(wrapper.Type == SourceType.ActiveTransactionLog)
                        if(parentCheck.Type == SourceType.ActiveTransactionLog)
                        {
                            parent = parentCheck;
                            break;
                        }

                    //New wrapper type is same as type of one of the parents
                    if(parentCheck.Type == wrapper.Type)
                    {
                        parent = parentCheck;
                        break;
                    }
                }

                if(parent == null)
                {
                    parent = new DataSourceWrapper(wrapper.Type);
                    if(wrapper.Type == SourceType.ActiveTransactionLog)
                        Insert(0, parent);
                    else
                        Add(parent);
                }

                parent.AddChild(wrapper);
            }

            #region TreeList.IVirtualTreeListData

            /// <summary>
            /// Only the Caption column gets a value; the remove column stays empty and is drawn by
            /// the control.
            /// </summary>
            void DevExpress.XtraTreeList.TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo e)
            {
                DataSourceWrapper wrapper = e.Node as DataSourceWrapper;
                if(wrapper == null)
                    return;

                if(e.Column.FieldName.Equals("Caption"))
                    e.CellData = wrapper.Caption;
            }

            /// <summary>
            /// Leaf nodes return without setting Children, so the tree shows them without an expand
            /// button.
            /// </summary>
            void DevExpress.XtraTreeList.TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo e)
            {
                DataSourceWrapper wrapper = e.Node as DataSourceWrapper;
                if(wrapper == null)
                    return;

                if(wrapper.HasChildren == false)
                    return;

                e.Children = wrapper.Children;
            }

            /// <summary>
            /// Cell edits are not stored; selection lives in the wrappers' Checked property
            /// instead.
            /// </summary>
            void DevExpress.XtraTreeList.TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo e)
            {
            }

            #endregion TreeList.IVirtualTreeListData
        }

        #endregion
    }
}
