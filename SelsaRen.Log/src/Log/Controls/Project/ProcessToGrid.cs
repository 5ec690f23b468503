// ===============================================================================
// ProcessToGrid
//
// User control for showing and filtering 
// transaction log records within the grid.
// ===============================================================================

using System;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Classes.VirtualData;
using SelsaRen.Log.Controls.Filter;
using SelsaRen.Log.Controls.Grid;
using SelsaRen.Log.Controls.GridDetails;
using SelsaRen.Log.Controls.Processing;
using DevExpress.XtraLayout.Utils;
using SelsaRen.LogRecover.Classes;

namespace SelsaRen.Log.Controls.Project
{
    public partial class ProcessToGrid : ProcessingControl
    {
        #region events

        /// <summary>
        /// Occurs when the progress is hidden.
        /// </summary>
        public override event Action OnHideProgress
        {
            // Handlers are attached to MainGrid itself, so removing one must pass the same
            // delegate that was added.
            add { MainGrid.OnHideProgress += value; }
            remove { MainGrid.OnHideProgress -= value; }
        }

        /// <summary>
        /// Occurs when the progress is shown.
        /// </summary>
        public override event Action OnShowProgress
        {
            add { MainGrid.OnShowProgress += value; }
            remove { MainGrid.OnShowProgress -= value; }
        }
        #endregion

        #region properties

        /// <summary>
        /// Gets a value indicating whether this instance has grid controls.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has grid controls; otherwise, <c>false</c>.
        /// </value>
        public override bool HasGridControls { get { return true; } }

        /// <summary>
        /// Gets the main grid.
        /// </summary>
        /// <value>The main grid.</value>
        public MainGrid MainGrid { get { return axMainGrid; } }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>The model.</value>
        public ProjectViewModel Model { get; private set; }

        /// <summary>
        /// A value indicating whether the OperationDetailsControl is visible or not
        /// </summary>
        public bool OperationDetailsVisible
        {
            get { return axDetails.OperationDetailsVisible; }
            set
            {
                axDetails.OperationDetailsVisible = value;
                SetDetailsPanel();
            }
        }

        /// <summary>
        /// A value indicating whether the redo script is visible or not
        /// </summary>
        public bool RedoScriptVisible
        {
            get { return axDetails.RedoScriptVisible; }
            set
            {
                axDetails.RedoScriptVisible = value;
                SetDetailsPanel();
            }
        }

        /// <summary>
        /// A value indicating whether the RowHistoryControl is visible or not
        /// </summary>
        public bool RowHistoryVisible
        {
            get { return axDetails.RowHistoryVisible; }
            set
            {
                axDetails.RowHistoryVisible = value;
                SetDetailsPanel();
            }
        }

        /// <summary>
        /// A value indicating whether the filter is visible or not
        /// </summary>
        public bool ShowFilter
        {
            get { return m_showFilter; }
            set
            {
                m_showFilter = value;
                UpdateFilterAndFindVisibility();
            }
        }

        /// <summary>
        /// A value indicating whether the find is visible or not
        /// </summary>
        public bool ShowFind
        {
            get { return m_showFind; }
            set
            {
                m_showFind = value;
                // The grid is told about find before the layout changes.
                MainGrid.SetFind(m_showFind);
                UpdateFilterAndFindVisibility();
            }
        }

        /// <summary>
        /// Gets the auditing statistics.
        /// </summary>
        /// <value>The statistics.</value>
        public override AuditingFilter.Statistics Statistics
        {
            get
            {
                // Returns null when there is no controller, so callers must handle a missing
                // value.
                if (Model.Controller == null)
                {
                    return null;
                }

                return Model.Controller.AuditingStatistics;
            }
        }

        /// <summary>
        /// A value indicating whether the TransactionInformationControl is visible or not
        /// </summary>
        public bool TransactionInformationVisible
        {
            get { return axDetails.TransactionInformationVisible; }
            set
            {
                axDetails.TransactionInformationVisible = value;
                SetDetailsPanel();
            }
        }

        /// <summary>
        /// A value indicating whether the undo script is visible or not
        /// </summary>
        public bool UndoScriptVisible
        {
            get { return axDetails.UndoScriptVisible; }
            set
            {
                axDetails.UndoScriptVisible = value;
                SetDetailsPanel();
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public ProcessToGrid()
        {
            //reduce painting and resizing flickering
            WinNative.NativeMethods.SuspendDrawing(this);

            InitializeComponent();

            //fixes issue when grid for some reason does not paint
            axMainGrid.OptimizedGrid.RefreshGrid(true);

            // m_auditing is still false here, so every panel starts disabled until processing
            // begins.
            DisableFilter();

            WinNative.NativeMethods.ResumeDrawing(this);
        }

        #region public methods

        /// <summary>
        /// Disables the filter.
        /// </summary>
        public void DisableFilter()
        {
            axFilter.Enabled = false;
            search.Enabled = false;
            // Search and filter are always turned off. The grid and details stay usable only
            // during an audit, so that rows can be browsed as they arrive.
            axDetails.Enabled = m_auditing;
            axMainGrid.OptimizedGrid.Enabled = m_auditing;
        }

        /// <summary>
        /// Enables or disables context menu.
        /// </summary>
        /// <param name="enable">True to enable else false</param>
        public void EnableContextMenu(bool enable)
        {
            axMainGrid.EnableContextMenu(enable);
        }

        /// <summary>
        /// Enables the filter.
        /// </summary>
        public void EnableFilter()
        {
            axFilter.Enabled = true;
            search.Enabled = true;
            axDetails.Enabled = true;
            axMainGrid.OptimizedGrid.Enabled = true;
        }

        /// <summary>
        /// Initializes the specified project.
        /// </summary>
        /// <param name="project">The project.</param>
        public override void Initialize(LogRecoverProjectBase project)
        {
            base.Initialize(project);

            // project must be a LogProject, because the view model reads its SelectedColumns. The
            // controller created there also provides the DataManager that the filter uses below.
            Model = new ProjectViewModel(project as LogProject);
            axMainGrid.ControlInitialize(Model);
            // Every progress display on the grid locks the side panels, and they unlock when it
            // hides.
            axMainGrid.OnShowProgress += new Action(DisableFilter);
            axMainGrid.OnHideProgress += new Action(EnableFilter);
            axMainGrid.OnAuditingFinished += new Action(AuditingFinished);

            axDetails.ControlInitialize(Model);

            search.ControlInitialize(Model);
            // Search and filter report through the grid's progress control, so only one progress
            // display is shared.
            search.ProgressUpdate = axMainGrid.ProgressControl;
            search.OnFind += new Grid.Search.FindEventHandler(axMainGrid.DoFind);
            search.OnCheckAll += new Grid.Search.FindAndCheckEventHandler(axMainGrid.DoFindAllAndCheck);
            search.OnShowProgress += new Action<IProgressInfo>(axMainGrid.ShowProgress);

            axFilter.ControlInitialize(new FilterViewModel(Model.Project, Model.DataManager));
            axFilter.ProgressUpdate = axMainGrid.ProgressControl;
            axFilter.OnShowProgress += new Action<IProgressInfo>(axMainGrid.ShowProgress);
            axFilter.OnFilterRefreshGrid += new Action(axMainGrid.OnFilterRefreshGrid);
        }

        /// <summary>
        /// Processes this instance.
        /// </summary>
        public override bool Process()
        {
            // If the required component is not installed, or installing it fails, nothing starts
            // and the caller gets false.
            if (!SscInstaller.Instance.CheckAndInstallSsc(Model.Project.Database, Parent))
            {
                return false;
            }

            // This must be set before StartProcessing. DisableFilter runs when progress is shown,
            // and it keeps the grid and details enabled only while this flag is true.
            m_auditing = true;
            axMainGrid.StartProcessing();

            return true;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Auditings the finished.
        /// </summary>
        private void AuditingFinished()
        {
            // The filter's user list is filled only after an audit completes. Clearing the flag
            // means later progress displays disable the grid as well.
            axFilter.Model.InitializeUsers();
            m_auditing = false;
        }

        /// <summary>
        /// Sets the details panel.
        /// </summary>
        private void SetDetailsPanel()
        {
            // The panel and its splitter are hidden only when all five detail sections are off.
            // Turning any one on shows them again.
            var visible = axDetails.OperationDetailsVisible ||
                axDetails.RowHistoryVisible ||
                axDetails.UndoScriptVisible ||
                axDetails.RedoScriptVisible ||
                axDetails.TransactionInformationVisible;
            layoutDetails.Visibility = visible ? LayoutVisibility.Always : LayoutVisibility.Never;
            detailsSplitter.Visibility = visible ? LayoutVisibility.Always : LayoutVisibility.Never;
        }

        /// <summary>
        /// Updates the filter and find visibility.
        /// </summary>
        private void UpdateFilterAndFindVisibility()
        {
            // BeginUpdate and EndUpdate group both visibility changes into one layout pass.
            lcgMain.BeginUpdate();

            layoutSearch.Visibility = m_showFind ? LayoutVisibility.Always : LayoutVisibility.Never;
            // Search and filter share the left column (search at the top, filter below it). The
            // filter appears only when find is hidden, even if ShowFilter is true.
            layoutFilter.Visibility = m_showFilter && !m_showFind ? LayoutVisibility.Always : LayoutVisibility.Never;

            lcgMain.EndUpdate();

            if (m_showFind)
            {
                // Called after EndUpdate, so search runs once its layout item is visible and
                // sized.
                search.OnShown();
            }
        }
        #endregion

        #region fields

        private bool m_auditing;
        private bool m_showFilter;
        private bool m_showFind;
        #endregion

        #region IDisposable

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The grid is disposed first. The auditor is then aborted before cleanup, so
                // Cleanup does not run while processing is still active.
                axMainGrid.Dispose();
                if (Model != null)
                {
                    Model.AbortAuditor();
                    Model.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
