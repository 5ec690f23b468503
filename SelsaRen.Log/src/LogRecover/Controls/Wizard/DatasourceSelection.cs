/*
 * Builds the wizard page where the user picks the log files, backup files and backup sets used by
 * a recovery or auditing project, shown as a three-level tree: source type, then file, then backup
 * set. On initialization it reloads the candidate sources from the project or its database only
 * when the connection settings have changed, then checks each one on a thread-pool worker that
 * adds it to the shared tree list under m_lock. Progress and refreshes are marshalled back to the
 * UI thread, and the last worker to finish calls FinishProgress. Check marks are copied between
 * tree nodes and DataSourceWrapper.Checked in both directions, so they survive each rebuild of the
 * tree. On leaving the page, the checked nodes are written back to the project as its source list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Engine;
using static SelsaRen.Engine.Database;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Forms;
using SelsaRen.Log.Properties;
using SelsaRen.Recover.Classes;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;

namespace SelsaRen.LogRecover.Controls.Wizard
{
    public class DatasourceSelection : WizardBase
    {
        /// <summary>
        /// One node of the tree, at one of three levels; which constructor is used decides the
        /// level, and the fields that level fills in.
        /// </summary>
        private class DataSourceWrapper
        {
            public enum TreeLevel
            {
                Top,
                File,
                Backupset
            }

            /// <summary>
            /// Top-level category node for one source type; it is created by
            /// TreeDatasource.AddWrapper when the first file of that type arrives.
            /// </summary>
            public DataSourceWrapper(SourceType type)
            {
                Level = TreeLevel.Top;

                Type = type;
                Caption = GetSourceTypeString(Type);
            }

            /// <summary>
            /// File-level node; its caption is the full file name or pattern, which
            /// SourceAlreadyExists and GetSelectedSources also use as the file's identity.
            /// </summary>
            public DataSourceWrapper(SourceProperties source, bool isPattern)
            {
                Level = TreeLevel.File;

                Type = source.Type;
                Filename = source.FileName;
                Caption = Filename;
                IsPattern = isPattern;
            }

            /// <summary>
            /// Backup-set node inside a backup file, kept as an HttpBackupFile child so
            /// GetSelectedSources can collect its Position.
            /// </summary>
            public DataSourceWrapper(IBackup backup)
            {
                Level = TreeLevel.Backupset;

                Type = SourceType.HttpBackupFile;

                Database = backup.DatabaseName;

                BackupSetType = backup.Type;

                string type;
                switch (BackupSetType)
                {
                    case BackupType.Database:
                        type = GuiStrings.BackupTypeDatabase;
                        break;
                    case BackupType.TransactionLog:
                        type = GuiStrings.BackupTypeTransactionLog;
                        break;
                    case BackupType.File:
                        type = GuiStrings.BackupTypeFile;
                        break;
                    case BackupType.DifferentialDatabase:
                        type = GuiStrings.BackupTypeDifferentialDatabase;
                        break;
                    case BackupType.DifferentialFile:
                        type = GuiStrings.BackupTypeDifferentialFile;
                        break;
                    case BackupType.Partial:
                        type = GuiStrings.BackupTypePartial;
                        break;
                    case BackupType.DifferentialPartial:
                        type = GuiStrings.BackupTypeDifferentialPartial;
                        break;
                    default:
                        type = GuiStrings.BackupTypeUnknown;
                        break;
                }

                // The caption reads as set type, server and database in parentheses, then the end
                // date, e.g. "Full (SRV1 - Sales) on <end date>" if that is the localized text for
                // a full backup.
                Caption = string.Format("{0} ({1} - {2}) on {3}", type, backup.ServerName, backup.DatabaseName, backup.EndDate);

                Position = backup.Position;
            }

            public BackupType? BackupSetType { get; set; }
            public string Caption { get; set; }
            public bool Checked { get; set; }

            /// <summary>
            /// Null until the first AddChild call, so callers test HasChildren or check for null
            /// before iterating.
            /// </summary>
            public List<DataSourceWrapper> Children { get; protected set; }
            public string Database { get; private set; }
            public string Filename { get; private set; }

            public bool HasChildren
            {
                get { return Children != null && Children.Count > 0; }
            }

            public bool IsPattern { get; private set; }

            public TreeLevel Level { get; private set; }

            /// <summary>
            /// Position of the backup set inside its file; GetSelectedSources saves it and
            /// AddSource uses it to restore the set's check mark.
            /// </summary>
            public uint Position { get; private set; }
            public SourceType Type { get; private set; }

            public void AddChild(DataSourceWrapper wrapper)
            {
                if (Children == null)
                    Children = new List<DataSourceWrapper>();

                Children.Add(wrapper);
            }

            /// <summary>
            /// Types with no case here, such as Undefined, get an empty caption for their category
            /// node.
            /// </summary>
            private static string GetSourceTypeString(SourceType type)
            {
                switch (type)
                {
                    case SourceType.TransactionLog:
                        return GuiStrings.OnlineTransactionLog;
                    case SourceType.HttpBackupFile:
                        return GuiStrings.BackupFile;
                    case SourceType.DetachedTransactionLog:
                        return GuiStrings.DetachedTransactionLog;
                    case SourceType.DetachedDataFile:
                        return GuiStrings.DetachedDataFile;
                    case SourceType.Snapshot:
                        return GuiStrings.DatabaseSnapshot;
                }
                return "";
            }
        }

        /// <summary>
        /// Root list of category nodes, and the virtual data source that hands the tree each node's
        /// caption and children.
        /// </summary>
        private class TreeDatasource : List<DataSourceWrapper>, TreeList.IVirtualTreeListData
        {
            /// <summary>
            /// Files are grouped under one category per SourceType, and the category is created on
            /// first use. The online transaction log category is inserted at index 0 so it stays
            /// first, while the others keep the order in which they first appeared. Callers hold
            /// m_lock because worker threads call this.
            /// </summary>
            public void AddWrapper(DataSourceWrapper wrapper)
            {
                DataSourceWrapper top = null;

                foreach (DataSourceWrapper entry in this)
                {
                    if (entry.Type == wrapper.Type)
                    {
                        top = entry;
                        break;
                    }
                }

                if (top == null)
                {
                    top = new DataSourceWrapper(wrapper.Type);

                    if (wrapper.Type == SourceType.TransactionLog)
                        Insert(0, top);
                    else
                        Add(top);
                }

                top.AddChild(wrapper);
            }

            /// <summary>
            /// Only the Caption column gets a value; the remove column is drawn and edited through
            /// the tree events instead.
            /// </summary>
            void TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo e)
            {
                DataSourceWrapper wrapper = e.Node as DataSourceWrapper;
                if (wrapper != null)
                {
                    if (e.Column.FieldName.Equals("Caption")) e.CellData = wrapper.Caption;
                }
            }

            void TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo e)
            {
                DataSourceWrapper wrapper = e.Node as DataSourceWrapper;
                if (wrapper != null)
                {
                    if (wrapper.HasChildren)
                    {
                        e.Children = wrapper.Children;
                    }
                }
            }

            /// <summary>
            /// Edits made in the tree are not stored in the wrappers; check states are copied over
            /// by UpdateCheckedFromUI.
            /// </summary>
            void TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo e)
            {
            }
        }

        /// <summary>
        /// Snapshot of the LoadAddtionalSources option, so UpdateConnectionProperties can tell
        /// whether it changed since the last load.
        /// </summary>
        private bool m_automaticallyAddSources;
        private ConnectionProperties m_connectionProperties = new ConnectionProperties();
        /// <summary>
        /// Cancel flag shared with the workers; btnCancel_Click increments it, StartProgress resets
        /// it to 0, and CheckSource stops once it is 1 or more.
        /// </summary>
        private int m_cancel;
        /// <summary>
        /// Guards m_dataSource and the tree rebuilds that read it, because workers add nodes while
        /// the UI thread refreshes.
        /// </summary>
        private readonly object m_lock = new object();

        private bool m_checkingFinished;
        /// <summary>
        /// Number of queued CheckSource calls not yet finished; the worker that brings it to zero
        /// ends the progress display.
        /// </summary>
        private int m_checkSourcePendingWorkItems;
        private TreeDatasource m_dataSource;
        /// <summary>
        /// Tick count of the last tree refresh, used by RefreshDataSource to throttle refreshes.
        /// </summary>
        private long m_lastRefreshTicks;
        private int m_progressCount;
        /// <summary>
        /// Tick count of the last progress bar update, used to limit updates from the workers to
        /// one per 20 ms.
        /// </summary>
        private long m_progressTicks;

        private IContainer components;
        private TreeList tlMain;
        private SimpleButton btnCancel;
        private LabelControl lblWarning;
        private ProgressBarControl pgProgress;
        private TableLayoutPanel tlpProgress;
        private TableLayoutPanel tlpButtons;
        private SimpleButton btnAdd;
        private RepositoryItemButtonEdit ribeRemove;
        private TreeListColumn tlcCaption;
        private ImageCollection imageCollection;
        private TreeListColumn tlcRemove;
        private SimpleButton btnAddPattern;

        public DatasourceSelection()
        {
            InitializeComponent();
            SetIcons();

            // Taken now so the first Initialize can compare against the option value as it was
            // when the page was built.
            m_automaticallyAddSources = ApplicationOptions.Instance.LoadAddtionalSources;

            tlMain.OptionsView.ShowColumns = false;

            ApplyUILanguage();

            InitImages();

            lblWarning.Visible = false;

            tlpProgress.Visible = false;
            tlpButtons.Visible = true;

            // Pattern sources are offered only when continuous auditing is available.
            btnAddPattern.Visible = ApplicationFeatures.HasContiniousAuditing;
        }

        public override string HeaderText
        {
            get
            {
                switch (Model.Project.ProjectType)
                {
                    case RecoverType.DataFromBackup:
                        return GuiStrings.SpecifyBackupSource;
                    case RecoverType.TlogAuditing:
                        return GuiStrings.SelectDatasource;
                    default:
                        return GuiStrings.SpecifyAdditionalDataSources;
                }
            }
        }

        /// <summary>
        /// True when the file name holds a wildcard, e.g. "Sales*.bak"; such sources are not opened
        /// or checked when they are loaded.
        /// </summary>
        public static bool IsPattern(SourceProperties props)
        {
            return props.FileName.Contains("*") || props.FileName.Contains("?");
        }

        /// <summary>
        /// Passes only when at least one node is checked. For a backup-based recovery, one of the
        /// checked backup sets must also be a full database backup. The saved list includes
        /// unchecked files too, marked as not selected, so they show again when the page is
        /// reloaded. Every path with nothing checked returns false, and it shows a warning only for
        /// the four project types named in the switch.
        /// </summary>
        public override bool ValidateAndSaveData()
        {
            if (tlMain.GetAllCheckedNodes().Count > 0)
            {
                if (Model.Project.ProjectType == RecoverType.DataFromBackup &&
                    !IsAtLeastOneFullBackupSelected())
                {
                    MetroMessage.Warning(this, GuiStrings.OneFullBackupRequired, MessageBoxButtons.OK);
                    return false;
                }
                Model.Project.Sources = GetSelectedSources();
                return true;
            }

            switch (Model.Project.ProjectType)
            {
                case RecoverType.DataDelete:
                case RecoverType.DataDrop:
                    MetroMessage.Warning(this, GuiStrings.OneBackupOrLdfRequired, MessageBoxButtons.OK);
                    break;
                case RecoverType.DataFromBackup:
                    MetroMessage.Warning(this, GuiStrings.OneFullBackupRequired, MessageBoxButtons.OK);
                    break;
                case RecoverType.TlogAuditing:
                    MetroMessage.Warning(Parent, GuiStrings.ChooseAtLeastOneLogSource,
                                         MessageBoxButtons.OK);
                    break;
            }
            return false;
        }

        /// <summary>
        /// Rebuilding the tree drops the user's additions and check marks, so it happens only when
        /// UpdateConnectionProperties reports a change, or when no database is set.
        /// </summary>
        protected override void Initialize()
        {
            if (UpdateConnectionProperties())
            {
                InitDataSources();
            }
        }

        /// <summary>
        /// Lets the user pick files, then guesses each file's type by probing. It tries a backup
        /// file first, then a detached transaction log; if neither passes CheckSourceForError, the
        /// file is kept as Undefined. Probing runs on the UI thread, and the tree is refreshed
        /// afterwards by btnAdd_Click.
        /// </summary>
        private void AddSource()
        {
            var sources = new List<string>();

            using (var openFile = new OpenFileDialog())
            {
                // Right after the database changes, the dialog opens in the SQL instance's backup
                // folder; after that it opens in the last folder the user browsed.
                if (Model.Project.Database != null && LogCommon.ResetBackupLocation)
                {
                    openFile.InitialDirectory =
                        LogCommon.GetSqlInstanceBackupFolder(Model.Project.Database.ServerInstanceName);
                }
                else
                {
                    openFile.InitialDirectory = ApplicationOptions.Instance.LastBackupPath;
                }

                openFile.Multiselect = true;

                var filter = new StringBuilder();
                if (Model.Project.ProjectType == RecoverType.DataFromBackup)
                {
                    filter.Append(GuiStrings.AdditionalDatasourcesBakFilesOnlyFilter);
                }
                else
                {
                    filter.Append(GuiStrings.AdditionalDatasourcesBackupFilesFilter);
                    filter.Append("|");
                    filter.Append(GuiStrings.AdditionalSourcesDataDeleteFilter);
                }
                filter.Append(GuiStrings.AdditionalDataSourcesAllFilesFilter);

                openFile.Multiselect = true;
                openFile.Filter = filter.ToString();

                if (openFile.ShowDialog(Parent) != DialogResult.OK)
                {
                    return;
                }

                // Save not-default path for next file search
                ApplicationOptions.Instance.LastBackupPath = Path.GetDirectoryName(openFile.FileName);

                // Clearing the flag makes later dialogs start in LastBackupPath.
                LogCommon.ResetBackupLocation = false;

                foreach (string file in openFile.FileNames)
                {
                    sources.Add(file);
                }
            }

            if (sources.Count == 0)
            {
                return;
            }

            foreach (string file in sources)
            {
                // Files already in the tree under any category are skipped, compared without
                // regard to case.
                if (!SourceAlreadyExists(file))
                {
                    var source = new SourceProperties(SourceType.HttpBackupFile, file);

                    if (!CheckSourceForError(source))
                    {
                        source = new SourceProperties(SourceType.DetachedTransactionLog, file);
                        if (!CheckSourceForError(source))
                        {
                            source = new SourceProperties(SourceType.Undefined, file);
                        }
                    }
                    AddSource(new SelectedItem<SourceProperties>(true, source), false);
                }
            }
        }

        /// <summary>
        /// Wraps the source and adds it to the tree. A non-pattern backup file is opened to list
        /// its backup sets as children, and each set is checked if its position was saved in
        /// BackupSetPositions. A backup file with no sets shows a warning and is not added. The
        /// warning is marshalled through Invoke because this also runs on pool threads from
        /// CheckSource.
        /// </summary>
        private void AddSource(SelectedItem<SourceProperties> selectedSource, bool isPattern)
        {
            SourceProperties source = selectedSource.Item;

            var datasourceWrapper = new DataSourceWrapper(source, isPattern);
            datasourceWrapper.Checked = selectedSource.Selected;
            IBackupSource backup = null;

            if (!isPattern && source.Type == SourceType.HttpBackupFile)
            {
                backup = CoreEngineer.CreateBackupSource(new List<string> { source.FileName }.AsReadOnly());
                if (backup.Empty)
                {
                    if (InvokeRequired)
                        Invoke(new Action(() => MetroMessage.Warning(this, GuiStrings.NoBackupsSets, MessageBoxButtons.OK)));
                    else
                        MetroMessage.Warning(this, GuiStrings.NoBackupsSets, MessageBoxButtons.OK);
                    return;
                }

                foreach (IBackup entry in backup)
                {
                    var entryWrapper = new DataSourceWrapper(entry);
                    entryWrapper.Checked = source.BackupSetPositions.Contains(entry.Position);
                    datasourceWrapper.AddChild(entryWrapper);
                }
            }

            // The grouping step alters shared lists that the UI thread may be reading during a
            // refresh.
            lock (m_lock)
            {
                m_dataSource.AddWrapper(datasourceWrapper);
            }
        }

        private void ApplyUILanguage()
        {
            lblWarning.Text = GuiStrings.SelectedBackupWarning;
            btnAdd.Text = GuiStrings.AddFile;
        }

        /// <summary>
        /// The dialog adds sources synchronously, so FinishProgress runs at once to refresh the
        /// tree and the database-name warning.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddSource();

            FinishProgress();
        }

        private void btnAddPattern_Click(object sender, EventArgs e)
        {
            // Proposes a pattern built from the database name, e.g. "Sales*.bak" for a database
            // named Sales, in the server's default backup folder.
            string databaseDirectory = Model.Project.Database.ServerDefaultBackupPath;
            string filenamePattern = string.Format("{0}*.bak", Model.Project.Database.Name);
            using (var filenamePatternForm = new FilenamePatternForm(databaseDirectory, filenamePattern))
            {
                if (filenamePatternForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // Added as a checked pattern; AddSource does not open pattern files, so no backup
                // sets appear beneath it.
                AddSource(
                    new SelectedItem<SourceProperties>(true,
                                                       new SourceProperties(SourceType.HttpBackupFile,
                                                                            filenamePatternForm.FullPattern)), true);

                FinishProgress();

                Model.LogProject.IsDirty = true;
            }
        }

        /// <summary>
        /// Once checking has finished, the flag is left alone; work items already past their last
        /// cancel check still add their source.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (!m_checkingFinished)
            {
                Interlocked.Increment(ref m_cancel);

                btnCancel.Enabled = false;
            }
        }

        /// <summary>
        /// Returns false when checked backup sets name two different databases. The first non-empty
        /// name found is the reference, and later empty names are ignored. Names are compared
        /// without regard to case, so "Sales", "SALES" and an empty name pass, while "Sales" and
        /// "HR" fail. Patterns and categories other than backup files are not looked at.
        /// </summary>
        private bool CheckAllSourcesForDatabaseName()
        {
            string databaseName = string.Empty;
            foreach (DataSourceWrapper topLevel in m_dataSource)
            {
                if (topLevel.Type != SourceType.HttpBackupFile)
                {
                    continue;
                }
                if (topLevel.Children != null)
                {
                    foreach (DataSourceWrapper fileLevel in topLevel.Children)
                    {
                        if (fileLevel.IsPattern)
                        {
                            continue;
                        }
                        if (fileLevel.Children != null)
                        {
                            foreach (DataSourceWrapper backupLevel in fileLevel.Children)
                            {
                                if (NodeSelected(backupLevel))
                                {
                                    if (string.IsNullOrEmpty(databaseName))
                                    {
                                        databaseName = backupLevel.Database;
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(backupLevel.Database))
                                        {
                                            if (string.Compare(databaseName, backupLevel.Database,
                                                               StringComparison.InvariantCultureIgnoreCase) != 0)
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Thread-pool work item for one source. The cancel flag is tested both before and after
        /// the slow source check. A source that fails the check is dropped without a message, but
        /// it still counts toward progress.
        /// </summary>
        private void CheckSource(object state)
        {
            try
            {
                if (m_cancel >= 1)
                    return;

                var selectedSource = (SelectedItem<SourceProperties>) state;
                SourceProperties source = selectedSource.Item;

                bool pattern = IsPattern(source);

                if (!pattern && !CheckSourceForError(source))
                    return;

                if (m_cancel >= 1)
                    return;

                AddSource(selectedSource, pattern);
            }
            finally
            {
                Interlocked.Increment(ref m_progressCount);
                Interlocked.Decrement(ref m_checkSourcePendingWorkItems);

                if (m_checkSourcePendingWorkItems == 0)
                {
                    FinishProgress();
                }
                else if (DateTime.Now.Ticks - m_progressTicks >= 200000)
                {
                    m_progressTicks = DateTime.Now.Ticks;

                    UpdateProgress(m_progressCount);
                }
            }
        }

        /// <summary>
        /// Reports true when the engine's check does not throw; any exception means the file is not
        /// usable as this type. Without a database, every source passes.
        /// </summary>
        private bool CheckSourceForError(SourceProperties source)
        {
            try
            {
                if (Model.Project.Database == null)
                {
                    return true;
                }
                EngineUtility.CheckSource(Model.Project.Database, source.Type, source.FileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Marshals itself to the UI thread. A refresh called with the default argument always
        /// runs, so the final state is always shown. Setting m_checkingFinished then makes Cancel
        /// do nothing.
        /// </summary>
        private void FinishProgress()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(FinishProgress));
                return;
            }
            pgProgress.ShowProgressInTaskBar = false;

            tlpProgress.Visible = false;
            tlpButtons.Visible = true;

            RefreshDataSource();
            m_checkingFinished = true;

            UpdateWarning();
        }

        /// <summary>
        /// Turns every file node into a SourceProperties, whether it is checked or not. A backup
        /// file counts as selected if its own node is checked or if any of its backup sets is
        /// checked, and the positions of the checked sets are collected.
        /// </summary>
        private List<SelectedItem<SourceProperties>> GetSelectedSources()
        {
            var sources = new List<SelectedItem<SourceProperties>>();

            foreach (DataSourceWrapper topCategory in m_dataSource)
            {
                foreach (DataSourceWrapper sourceWrapper in topCategory.Children)
                {
                    bool selected = NodeSelected(sourceWrapper);
                    var source = new SourceProperties(sourceWrapper.Type, sourceWrapper.Filename);

                    if (sourceWrapper.Type == SourceType.HttpBackupFile && sourceWrapper.HasChildren)
                    {
                        foreach (DataSourceWrapper buWrapper in sourceWrapper.Children)
                        {
                            if (NodeSelected(buWrapper))
                            {
                                source.BackupSetPositions.Add(buWrapper.Position);
                                selected = true;
                            }
                        }
                    }

                    sources.Add(new SelectedItem<SourceProperties>(selected, source));
                }
            }

            return sources;
        }

        /// <summary>
        /// Adds each backup device file not already in the dictionary as an unchecked backup-file
        /// source. The key is the lowercased path, so paths differing only in case are added once.
        /// </summary>
        private void GetSourcesFromBackups(ReadOnlyCollection<BackupDeviceInformation> backupInfo,
                                           Dictionary<string, SelectedItem<SourceProperties>> sources)
        {
            foreach (BackupDeviceInformation info in backupInfo)
            {
                if (!sources.ContainsKey(info.physicalDeviceName.ToLowerInvariant()))
                {
                    var source = new SourceProperties(SourceType.HttpBackupFile, info.physicalDeviceName);

                    var entry = new SelectedItem<SourceProperties>(false, source);

                    sources.Add(info.physicalDeviceName.ToLowerInvariant(), entry);
                }
            }
        }

        /// <summary>
        /// If the project already has sources, only those are returned, with duplicate file names
        /// removed case-insensitively and the first entry kept. Otherwise the database's online
        /// transaction logs are added as checked. When the option is on, files from log backups and
        /// then database backups are added as unchecked; a path already present keeps its earlier
        /// entry.
        /// </summary>
        private List<SelectedItem<SourceProperties>> GetSourcesFromDatabase()
        {
            var sources = new Dictionary<string, SelectedItem<SourceProperties>>();

            if (Model.Project.Sources != null)
            {
                foreach (SelectedItem<SourceProperties> entry in Model.Project.Sources)
                {
                    if (!sources.ContainsKey(entry.Item.FileName.ToLowerInvariant()))
                    {
                        sources.Add(entry.Item.FileName.ToLowerInvariant(), entry);
                    }
                }
            }

            if (sources.Count > 0)
            {
                return sources.Values.ToList();
            }

            foreach (string file in Model.Project.Database.TransactionLogs)
            {
                if (!sources.ContainsKey(file.ToLowerInvariant()))
                {
                    var source = new SourceProperties(SourceType.TransactionLog, file);
                    var entry = new SelectedItem<SourceProperties>(true, source);
                    sources.Add(source.FileName.ToLowerInvariant(), entry);
                }
            }

            if (ApplicationOptions.Instance.LoadAddtionalSources)
            {
                GetSourcesFromBackups(Model.Project.Database.TransactionLogBackupDevicesInformation, sources);
                GetSourcesFromBackups(Model.Project.Database.DatabaseBackupDevicesInformation, sources);
            }

            return sources.Values.ToList();
        }

        /// <summary>
        /// For backup-based recovery, no sources are loaded and the tree starts empty until the
        /// user adds files. Otherwise each candidate source is queued for checking and the progress
        /// bar is shown.
        /// </summary>
        private void InitDataSources()
        {
            // Detaching the tree first stops it reading the old list while the new one is being
            // built.
            tlMain.DataSource = null;
            m_dataSource = new TreeDatasource();
            m_checkSourcePendingWorkItems = 0;

            if (Model.Project.ProjectType != RecoverType.DataFromBackup)
            {
                List<SelectedItem<SourceProperties>> sources = GetSourcesFromDatabase();
                StartProgress(sources.Count);

                // The counter is set for all items before any is queued. Without this, an early
                // worker could bring it to zero and finish progress while items were still
                // being queued.
                m_checkSourcePendingWorkItems = sources.Count;
                foreach (SelectedItem<SourceProperties> source in sources)
                {
                    ThreadPool.QueueUserWorkItem(
                        CheckSource, source);
                }
            }

            // The workers queued above may already be adding to the list, so the tree reads it
            // under their lock.
            lock (m_lock)
            {
                tlMain.DataSource = m_dataSource;
            }
            RefreshDataSource();
        }

        /// <summary>
        /// The order of the images fixes the indexes that tlMain_GetStateImage uses: Find861 is at
        /// 1 and the warning image, added last, is at 6.
        /// </summary>
        private void InitImages()
        {
            imageCollection.Clear();
            Image image = IconsExtensions.Grid(Icons.DatabaseSnapshot);
            imageCollection.ImageSize = new Size(image.Width, image.Height);
            imageCollection.AddImage(image);
            imageCollection.AddImage(IconsExtensions.Grid(Icons.Find861));
            imageCollection.AddImage(IconsExtensions.Grid(Icons.Database));
            imageCollection.AddImage(IconsExtensions.Grid(Icons.TransactionLogFile));
            imageCollection.AddImage(IconsExtensions.Grid(Icons.BackupFile));
            imageCollection.AddImage(IconsExtensions.Grid(Icons.DatabaseFile));
            imageCollection.AddImage(IconsExtensions.Grid(Icons.Warning));
        }

        /// <summary>
        /// Only sets whose type is known count; sets with a null type are skipped.
        /// </summary>
        private bool IsAtLeastOneFullBackupSelected()
        {
            foreach (DataSourceWrapper topCategory in m_dataSource)
            {
                foreach (DataSourceWrapper sourceWrapper in topCategory.Children)
                {
                    if (sourceWrapper.Type == SourceType.HttpBackupFile && sourceWrapper.HasChildren)
                    {
                        foreach (DataSourceWrapper buWrapper in sourceWrapper.Children)
                        {
                            if (NodeSelected(buWrapper))
                            {
                                if (!buWrapper.BackupSetType.HasValue)
                                {
                                    continue;
                                }
                                if (buWrapper.BackupSetType.Value == BackupType.Database)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Compares by reference against the record behind each checked node. This scans all
        /// checked nodes on every call.
        /// </summary>
        private bool NodeSelected(DataSourceWrapper wrapper)
        {
            foreach (TreeListNode node in tlMain.GetAllCheckedNodes())
            {
                if (tlMain.GetDataRecordByNode(node) == wrapper)
                {
                    return true;
                }
            }
            return false;
        }

        private void pgProgress_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // Integer percentage of the position over the maximum, truncated; e.g. 3 of 8 checked
            // gives 37.
            int percentage = (int)(pgProgress.Position / (float)pgProgress.Properties.Maximum * 100);

            e.DisplayText = string.Format(GuiStrings.ReadingLogs, percentage);
        }

        /// <summary>
        /// A ticks of 0 always refreshes. A larger value skips the refresh unless that many ticks
        /// have passed since the last one; e.g. 20000000 ticks means 2 s. The tree is unchecked and
        /// then re-checked from the wrappers, so Checked must be up to date before the call.
        /// </summary>
        private void RefreshDataSource(Int64 ticks = 0)
        {
            if (DateTime.Now.Ticks - ticks < m_lastRefreshTicks)
            {
                return;
            }

            lock (m_lock)
            {
                tlMain.BeginUpdate();

                tlMain.RefreshDataSource();
                tlMain.ExpandAll();
                tlMain.UncheckAll();

                tlMain.BestFitColumns();

                UpdateCheckedFromDataSource(tlMain.Nodes);

                tlMain.EndUpdate();

                m_lastRefreshTicks = DateTime.Now.Ticks;
            }
        }

        /// <summary>
        /// Searches depth-first and removes the node from whichever list holds it. A parent left
        /// with no children is removed as well, so removing a category's only file also removes the
        /// category. Each branch returns right after a Remove, so the enumeration of the altered
        /// list does not go on.
        /// </summary>
        private bool RemoveDatasource(List<DataSourceWrapper> datasource, DataSourceWrapper source)
        {
            foreach (DataSourceWrapper item in datasource)
            {
                if (item == source)
                {
                    datasource.Remove(source);
                    return true;
                }
                else if (item.HasChildren)
                {
                    if (RemoveDatasource(item.Children, source))
                    {
                        if (!item.HasChildren)
                        {
                            datasource.Remove(item);
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Online transaction logs cannot be removed, which matches the drawing and editor rules
        /// that hide the button for them.
        /// </summary>
        private void ribeRemove_Click(object sender, EventArgs e)
        {
            if (!(tlMain.GetDataRecordByNode(tlMain.FocusedNode) is DataSourceWrapper wrapper))
            {
                return;
            }
            if (wrapper.Type == SourceType.TransactionLog)
            {
                return;
            }
            if (MetroMessage.Question(Parent, GuiStrings.RemoveSelectedLogs, MessageBoxButtons.YesNo) !=
                DialogResult.Yes)
            {
                return;
            }

            lock (m_lock)
            {
                RemoveDatasource(m_dataSource, wrapper);
            }

            RefreshDataSource();

            UpdateWarning();
        }

        private void SetIcons()
        {
            // labels
            lblWarning.Appearance.Image = IconsExtensions.Small(Icons.Warning);

            // buttons
            btnAdd.ImageOptions.Image = IconsExtensions.Button(Icons.Plus);
            // The same image is used as index 0 of imageCollection.
            ribeRemove.Buttons[0].ImageOptions.Image = IconsExtensions.Grid(Icons.DatabaseSnapshot);
            btnCancel.ImageOptions.Image = IconsExtensions.Button(Icons.Stop);
            btnAddPattern.ImageOptions.Image = IconsExtensions.Button(Icons.Find861);
        }

        /// <summary>
        /// Matches file names case-insensitively across every category, so a file cannot be added
        /// again under another guessed type.
        /// </summary>
        private bool SourceAlreadyExists(string filename)
        {
            foreach (DataSourceWrapper topLevel in m_dataSource)
            {
                if (topLevel.Level == DataSourceWrapper.TreeLevel.Top && topLevel.HasChildren)
                {
                    foreach (DataSourceWrapper entry in topLevel.Children)
                    {
                        if (string.Compare(entry.Filename, filename, true) == 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs on the UI thread before any worker is queued, so the counters and cancel flag are
        /// reset before the workers read them.
        /// </summary>
        private void StartProgress(int max)
        {
            tlpProgress.Visible = true;
            tlpButtons.Visible = false;

            pgProgress.Properties.Minimum = 0;
            pgProgress.Properties.Maximum = max;
            pgProgress.Position = 0;

            pgProgress.ShowProgressInTaskBar = false;

            btnCancel.Enabled = true;

            m_cancel = 0;
            m_progressCount = 0;
            m_checkingFinished = false;
        }

        /// <summary>
        /// Copies every node's check state into its wrapper, parents included, so the next rebuild
        /// keeps the user's choices.
        /// </summary>
        private void tlMain_AfterCheckNode(object sender, NodeEventArgs e)
        {
            UpdateCheckedFromUI(tlMain.Nodes);

            UpdateWarning();
        }

        /// <summary>
        /// Leaves the remove column blank on category, backup-set and online-log rows by marking
        /// them as handled; only removable file rows get the button.
        /// </summary>
        private void tlMain_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            var dataRecord = tlMain.GetDataRecordByNode(e.Node) as DataSourceWrapper;
            if (dataRecord == null)
            {
                return;
            }

            if (e.Column.FieldName.Equals("Caption"))
            {
                return;
            }

            if (dataRecord.Level == DataSourceWrapper.TreeLevel.File && dataRecord.Type != SourceType.TransactionLog)
            {
                return;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Category rows get no image. Patterns take precedence over the type and get index 1, and
        /// other types fall through to the warning image at index 6.
        /// </summary>
        private void tlMain_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            var dataRecord = tlMain.GetDataRecordByNode(e.Node) as DataSourceWrapper;
            if (dataRecord == null)
            {
                return;
            }

            if (dataRecord.Level == DataSourceWrapper.TreeLevel.Top)
            {
                return;
            }

            if (dataRecord.IsPattern)
            {
                e.NodeImageIndex = 1;
                return;
            }

            switch (dataRecord.Type)
            {
                case SourceType.TransactionLog:
                    e.NodeImageIndex = 2;
                    break;
                case SourceType.DetachedTransactionLog:
                case SourceType.DetachedDataFile:
                    e.NodeImageIndex = 3;
                    break;
                case SourceType.Snapshot:
                    e.NodeImageIndex = 4;
                    break;
                case SourceType.HttpBackupFile:
                    e.NodeImageIndex = 5;
                    break;
                default:
                    e.NodeImageIndex = 6;
                    break;
            }
        }

        private void tlMain_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            var dataRecord = tlMain.GetDataRecordByNode(e.Node) as DataSourceWrapper;
            if (dataRecord == null)
            {
                return;
            }

            if (dataRecord.Level == DataSourceWrapper.TreeLevel.Top)
            {
                e.Appearance.FontStyleDelta = FontStyle.Italic;
                return;
            }
        }

        /// <summary>
        /// Mirrors the drawing rule, so the remove button can only be pressed on rows where it is
        /// shown.
        /// </summary>
        private void tlMain_ShowingEditor(object sender, CancelEventArgs e)
        {
            var dataRecord = tlMain.GetDataRecordByNode(tlMain.FocusedNode) as DataSourceWrapper;
            if (dataRecord == null)
            {
                return;
            }
            if (dataRecord.Level == DataSourceWrapper.TreeLevel.File && dataRecord.Type != SourceType.TransactionLog)
            {
                return;
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Sets only leaf nodes from their wrappers; the check state of parent nodes follows from
        /// their children.
        /// </summary>
        private void UpdateCheckedFromDataSource(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                var dataRecord = tlMain.GetDataRecordByNode(node) as DataSourceWrapper;
                if (dataRecord != null)
                {
                    if (node.HasChildren)
                    {
                        UpdateCheckedFromDataSource(node.Nodes);
                    }
                    else
                    {
                        tlMain.SetNodeCheckState(node, dataRecord.Checked ? CheckState.Checked : CheckState.Unchecked, true);
                    }
                }
            }
        }

        private void UpdateCheckedFromUI(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                var dataRecord = tlMain.GetDataRecordByNode(node) as DataSourceWrapper;
                if (dataRecord != null)
                {
                    dataRecord.Checked = node.Checked;

                    if (node.HasChildren)
                    {
                        UpdateCheckedFromUI(node.Nodes);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when there is no database, or when any connection field or the
        /// LoadAddtionalSources option differs from the stored snapshot. Password, user and
        /// additional options are compared case-sensitively; application, database and server names
        /// ignore case. The current values are always stored as the new snapshot.
        /// </summary>
        private bool UpdateConnectionProperties()
        {
            if (Model.Project.Database == null)
            {
                return true;
            }
            ConnectionProperties props = Model.Project.Database.Properties;

            var result =
                string.Compare(m_connectionProperties.additionalOptions, props.additionalOptions,
                               StringComparison.Ordinal) != 0 ||
                string.Compare(m_connectionProperties.application, props.application,
                               StringComparison.OrdinalIgnoreCase) != 0 ||
                string.Compare(m_connectionProperties.database, props.database, StringComparison.OrdinalIgnoreCase) !=
                0 ||
                string.Compare(m_connectionProperties.password, props.password, StringComparison.Ordinal) != 0 ||
                string.Compare(m_connectionProperties.server, props.server, StringComparison.OrdinalIgnoreCase) != 0 ||
                string.Compare(m_connectionProperties.user, props.user, StringComparison.Ordinal) != 0 ||
                m_connectionProperties.caseSensitive != props.caseSensitive ||
                m_connectionProperties.ntAuthentication != props.ntAuthentication ||
                m_automaticallyAddSources != ApplicationOptions.Instance.LoadAddtionalSources;

            m_connectionProperties = props;
            m_automaticallyAddSources = ApplicationOptions.Instance.LoadAddtionalSources;

            return result;
        }

        /// <summary>
        /// Called from workers and marshalled to the UI thread; the tree itself refreshes at most
        /// once every 2 s during checking.
        /// </summary>
        private void UpdateProgress(int progress)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<int>(UpdateProgress), progress);
                return;
            }

            pgProgress.Position = progress;

            RefreshDataSource(20000000);
        }

        /// <summary>
        /// The check walks lists that the workers may be changing, so it runs under the same lock.
        /// </summary>
        private void UpdateWarning()
        {
            lock (m_lock)
            {
                lblWarning.Visible = !CheckAllSourcesForDatabaseName();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their event handlers. The tree has a caption column and a
        /// remove-button column, and it reads children through the "Children" member. Recursive
        /// node checking is enabled, so checking a file or category also checks everything beneath
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var editorButtonImageOptions1 = new EditorButtonImageOptions();
            var serializableAppearanceObject1 = new SerializableAppearanceObject();
            var serializableAppearanceObject2 = new SerializableAppearanceObject();
            var serializableAppearanceObject3 = new SerializableAppearanceObject();
            var serializableAppearanceObject4 = new SerializableAppearanceObject();
            var resources = new ComponentResourceManager(typeof(DatasourceSelection));
            tlMain = new TreeList();
            tlcCaption = new TreeListColumn();
            tlcRemove = new TreeListColumn();
            ribeRemove = new RepositoryItemButtonEdit();
            imageCollection = new ImageCollection(components);
            btnCancel = new SimpleButton();
            lblWarning = new LabelControl();
            pgProgress = new ProgressBarControl();
            tlpProgress = new TableLayoutPanel();
            tlpButtons = new TableLayoutPanel();
            btnAddPattern = new SimpleButton();
            btnAdd = new SimpleButton();
            ((ISupportInitialize)tlMain).BeginInit();
            ((ISupportInitialize)ribeRemove).BeginInit();
            ((ISupportInitialize)imageCollection).BeginInit();
            ((ISupportInitialize)pgProgress.Properties).BeginInit();
            tlpProgress.SuspendLayout();
            tlpButtons.SuspendLayout();
            SuspendLayout();
            // 
            // tlMain
            // 
            tlMain.ActiveFilterEnabled = false;
            tlMain.Columns.AddRange(new TreeListColumn[] { tlcCaption, tlcRemove });
            tlMain.Cursor = Cursors.Default;
            tlMain.DataMember = "Children";
            tlMain.Dock = DockStyle.Fill;
            tlMain.Location = new Point(0, 0);
            tlMain.Name = "tlMain";
            tlMain.OptionsBehavior.AllowExpandOnDblClick = false;
            tlMain.OptionsBehavior.AllowRecursiveNodeChecking = true;
            tlMain.OptionsBehavior.ShowToolTips = false;
            tlMain.OptionsClipboard.AllowCopy = DefaultBoolean.False;
            tlMain.OptionsCustomization.AllowBandMoving = false;
            tlMain.OptionsCustomization.AllowBandResizing = false;
            tlMain.OptionsCustomization.AllowColumnMoving = false;
            tlMain.OptionsCustomization.AllowColumnResizing = false;
            tlMain.OptionsCustomization.AllowQuickHideColumns = false;
            tlMain.OptionsCustomization.ShowBandsInCustomizationForm = false;
            tlMain.OptionsFilter.AllowFilterEditor = false;
            tlMain.OptionsMenu.EnableColumnMenu = false;
            tlMain.OptionsMenu.EnableFooterMenu = false;
            tlMain.OptionsMenu.ShowAutoFilterRowItem = false;
            tlMain.OptionsSelection.EnableAppearanceFocusedCell = false;
            tlMain.OptionsSelection.EnableAppearanceFocusedRow = false;
            tlMain.OptionsSelection.MultiSelect = true;
            tlMain.OptionsView.BestFitNodes = TreeListBestFitNodes.All;
            tlMain.OptionsView.CheckBoxStyle = DefaultNodeCheckBoxStyle.Check;
            tlMain.OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
            tlMain.OptionsView.ShowHorzLines = false;
            tlMain.OptionsView.ShowIndicator = false;
            tlMain.OptionsView.ShowPreview = true;
            tlMain.OptionsView.ShowVertLines = false;
            tlMain.ParentFieldName = "";
            tlMain.RepositoryItems.AddRange(new RepositoryItem[] { ribeRemove });
            tlMain.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            tlMain.Size = new Size(617, 377);
            tlMain.StateImageList = imageCollection;
            tlMain.TabIndex = 0;
            tlMain.GetStateImage += tlMain_GetStateImage;
            tlMain.NodeCellStyle += tlMain_NodeCellStyle;
            tlMain.AfterCheckNode += tlMain_AfterCheckNode;
            tlMain.CustomDrawNodeCell += tlMain_CustomDrawNodeCell;
            tlMain.ShowingEditor += tlMain_ShowingEditor;
            // 
            // tlcCaption
            // 
            tlcCaption.Caption = "Name";
            tlcCaption.FieldName = "Caption";
            tlcCaption.MinWidth = 52;
            tlcCaption.Name = "tlcCaption";
            tlcCaption.OptionsColumn.AllowEdit = false;
            tlcCaption.OptionsColumn.AllowSort = false;
            tlcCaption.Visible = true;
            tlcCaption.VisibleIndex = 0;
            tlcCaption.Width = 600;
            // 
            // tlcRemove
            // 
            tlcRemove.ColumnEdit = ribeRemove;
            tlcRemove.MinWidth = 24;
            tlcRemove.Name = "tlcRemove";
            tlcRemove.OptionsFilter.AllowFilter = false;
            tlcRemove.UnboundType = UnboundColumnType.Bound;
            tlcRemove.Visible = true;
            tlcRemove.VisibleIndex = 1;
            tlcRemove.Width = 24;
            // 
            // ribeRemove
            // 
            serializableAppearanceObject1.BackColor = Color.Transparent;
            serializableAppearanceObject1.Options.UseBackColor = true;
            serializableAppearanceObject2.BackColor = Color.Transparent;
            serializableAppearanceObject2.Options.UseBackColor = true;
            serializableAppearanceObject3.BackColor = Color.Transparent;
            serializableAppearanceObject3.Options.UseBackColor = true;
            serializableAppearanceObject4.BackColor = Color.Transparent;
            serializableAppearanceObject4.Options.UseBackColor = true;
            ribeRemove.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton(ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1,
                                 new KeyShortcut(Keys.None), serializableAppearanceObject1,
                                 serializableAppearanceObject2, serializableAppearanceObject3,
                                 serializableAppearanceObject4, "", null, null, ToolTipAnchor.Default)
            });
            ribeRemove.ButtonsStyle = BorderStyles.UltraFlat;
            ribeRemove.Name = "ribeRemove";
            ribeRemove.TextEditStyle = TextEditStyles.HideTextEditor;
            ribeRemove.Click += ribeRemove_Click;
            // 
            // imageCollection
            // 
            imageCollection.ImageStream = (ImageCollectionStreamer)resources.GetObject("imageCollection.ImageStream");
            // 
            // btnCancel
            // 
            btnCancel.Dock = DockStyle.Fill;
            btnCancel.Location = new Point(539, 3);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            btnCancel.Click += btnCancel_Click;
            // 
            // lblWarning
            // 
            lblWarning.Appearance.FontSizeDelta = 1;
            lblWarning.Appearance.Options.UseFont = true;
            lblWarning.Appearance.Options.UseImage = true;
            lblWarning.AutoSizeMode = LabelAutoSizeMode.Vertical;
            lblWarning.Dock = DockStyle.Bottom;
            lblWarning.ImageAlignToText = ImageAlignToText.LeftCenter;
            lblWarning.Location = new Point(0, 377);
            lblWarning.Name = "lblWarning";
            lblWarning.Padding = new Padding(0, 0, 0, 5);
            lblWarning.Size = new Size(617, 19);
            lblWarning.TabIndex = 4;
            lblWarning.Text = "Selected backup sets do not belong to the same database. This may result in incorrect recovery results";
            // 
            // pgProgress
            // 
            pgProgress.Dock = DockStyle.Fill;
            pgProgress.Location = new Point(3, 3);
            pgProgress.Name = "pgProgress";
            pgProgress.Properties.PercentView = false;
            pgProgress.Properties.ShowTitle = true;
            pgProgress.Properties.Step = 1;
            pgProgress.Size = new Size(530, 23);
            pgProgress.TabIndex = 5;
            pgProgress.CustomDisplayText += pgProgress_CustomDisplayText;
            // 
            // tlpProgress
            // 
            tlpProgress.AutoSize = true;
            tlpProgress.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpProgress.ColumnCount = 2;
            tlpProgress.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpProgress.ColumnStyles.Add(new ColumnStyle());
            tlpProgress.Controls.Add(btnCancel, 1, 0);
            tlpProgress.Controls.Add(pgProgress, 0, 0);
            tlpProgress.Dock = DockStyle.Bottom;
            tlpProgress.Location = new Point(0, 424);
            tlpProgress.Name = "tlpProgress";
            tlpProgress.RowCount = 1;
            tlpProgress.RowStyles.Add(new RowStyle());
            tlpProgress.Size = new Size(617, 29);
            tlpProgress.TabIndex = 6;
            // 
            // tlpButtons
            // 
            tlpButtons.AutoSize = true;
            tlpButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpButtons.ColumnCount = 3;
            tlpButtons.ColumnStyles.Add(new ColumnStyle());
            tlpButtons.ColumnStyles.Add(new ColumnStyle());
            tlpButtons.ColumnStyles.Add(new ColumnStyle());
            tlpButtons.Controls.Add(btnAddPattern, 0, 0);
            tlpButtons.Controls.Add(btnAdd, 1, 0);
            tlpButtons.Dock = DockStyle.Bottom;
            tlpButtons.Location = new Point(0, 396);
            tlpButtons.Name = "tlpButtons";
            tlpButtons.RowCount = 1;
            tlpButtons.RowStyles.Add(new RowStyle());
            tlpButtons.Size = new Size(617, 28);
            tlpButtons.TabIndex = 7;
            // 
            // btnAddPattern
            // 
            btnAddPattern.AutoSize = true;
            btnAddPattern.Dock = DockStyle.Fill;
            btnAddPattern.Location = new Point(0, 3);
            btnAddPattern.Margin = new Padding(0, 3, 6, 3);
            btnAddPattern.Name = "btnAddPattern";
            btnAddPattern.Size = new Size(65, 22);
            btnAddPattern.TabIndex = 3;
            btnAddPattern.Text = "Add pattern";
            btnAddPattern.Click += btnAddPattern_Click;
            // 
            // btnAdd
            // 
            btnAdd.AutoSize = true;
            btnAdd.Dock = DockStyle.Fill;
            btnAdd.Location = new Point(71, 3);
            btnAdd.Margin = new Padding(0, 3, 3, 3);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(43, 22);
            btnAdd.TabIndex = 2;
            btnAdd.Text = "Add file";
            btnAdd.Click += btnAdd_Click;
            // 
            // DatasourceSelection
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(tlMain);
            Controls.Add(lblWarning);
            Controls.Add(tlpButtons);
            Controls.Add(tlpProgress);
            Name = "DatasourceSelection";
            Size = new Size(617, 453);
            ((ISupportInitialize)tlMain).EndInit();
            ((ISupportInitialize)ribeRemove).EndInit();
            ((ISupportInitialize)imageCollection).EndInit();
            ((ISupportInitialize)pgProgress.Properties).EndInit();
            tlpProgress.ResumeLayout(false);
            tlpButtons.ResumeLayout(false);
            tlpButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
