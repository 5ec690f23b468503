/*
 * Hosts a project's log view, which is a main grid plus search, filter and details panels arranged
 * by a DevExpress layout control, and connects them all to one ProjectViewModel. ControlInitialize
 * supplies the model that Process and Dispose rely on. It also subscribes the side panels to the
 * grid's progress events, so search and filter are disabled while the grid shows progress and
 * re-enabled when it hides it. Process sets the m_auditing flag and starts grid processing, and
 * the grid's auditing-finished event clears the flag and reloads the filter's user list. The
 * visibility properties switch details tabs on or off and decide whether search or filter fills
 * the left column.
 */
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Log.Common;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Classes.Controller;
using SelsaRen.Log.Gui.Controls.Filter;
using SelsaRen.Log.Gui.Controls.Grid;
using SelsaRen.Log.Gui.Controls.GridDetails;
using SelsaRen.Log.Gui.Properties;
using SelsaRen.Log.Recover.Gui;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using Lsn = SelsaRen.Log.Common.Lsn;
using WinNative;
using WinNative.MouseMenu.ContextMenu;
using SelsaRen.Log.Gui.Classes.Whatif;
using Support = SelsaRen.Log.Common.Support;
using SelsaRen.Log.Gui.Classes.Events;
using SelsaRen.Log.Gui.Classes.Validation;
using SelsaRen.Log.Gui.Classes.Removal;
using WinNative.MouseMenu.Classes;
using SelsaRen.Log.Gui.Controls.RemovalOptions;
using SelsaRen.Log.Gui.Classes.MessageBoxes;
using SelsaRen.Log.Gui.Classes.ViewModel;
using SelsaRen.Log.Gui.Controls.WhatifOptions;
using LocalAuditorForLogClient;
using LocalAuditorForLogClient.Auditing.Classes;
using LocalAuditorForLogClient.Auditing.Configuration;
using LocalAuditorForLogClient.Base;
using SelsaRen.Log.Gui.Classes.StringConstants;
using SelsaRen.Log.Gui.Classes.GridUpdater;
using SelsaRen.Log.Gui.Classes.GridView;
using System.Diagnostics;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;

namespace SelsaRen.Log.Gui.Controls.Project
{
    #region ProcessToGrid

    /// <summary>
    /// User control which adds auditor functionality to existing project control
    /// </summary>
    public partial class ProcessToGrid : BaseProjectControl
    {
        /// <summary>
        /// True from a successful Process call until the grid reports that auditing has finished.
        /// DisableFilter reads it to keep the details panel and grid enabled during auditing, while
        /// search and filter are still locked.
        /// </summary>
        private bool m_auditing;
        /// <summary>
        /// Backing flags that UpdateFilterAndFindVisibility reads together. Both start false, and
        /// the layout keeps the visibility set in InitializeComponent until either ShowFilter or
        /// ShowFind is assigned.
        /// </summary>
        private bool m_showFilter;
        private bool m_showFind;

        #region ctors

        /// <summary>
        /// Project to grid constructor
        /// </summary>
        public ProcessToGrid()
        {
            // Drawing is suspended around InitializeComponent and the first grid refresh, so the
            // half-built layout is not painted. DisableFilter runs while m_auditing is still
            // false, so filter, search, details and grid all start disabled until the grid's
            // hide-progress event calls EnableFilter.
            NativeMethods.SuspendDrawing(this);
            InitializeComponent();
            axMainGrid.OptimizedGrid.RefreshGrid(true);
            DisableFilter();
            NativeMethods.ResumeDrawing(this);
        }
        #endregion

        /// <summary>
        /// Gets main grid control
        /// </summary>
        public MainGrid MainGrid
        {
            get { return axMainGrid; }
        }

        /// <summary>
        /// Gets/sets if operations details are visible
        /// </summary>
        public bool OperationDetailsVisible
        {
            get { return axDetails.OperationDetailsVisible; }
            set
            {
                axDetails.OperationDetailsVisible = value;
                // Every tab setter ends here, so the details panel and its splitter disappear once
                // all five tabs are hidden and come back as soon as any one is shown again.
                SetDetailsPanel();
            }
        }

        /// <summary>
        /// Gets/sets if redo script tab is visible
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
        /// Gets/sets if row history tab is visible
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
        /// Gets/sets if filter is visible
        /// </summary>
        public bool ShowFilter
        {
            get
            {
                return m_showFilter;
            }
            set
            {
                m_showFilter = value;
                UpdateFilterAndFindVisibility();
            }
        }

        /// <summary>
        /// Gets/sets if find control is visible
        /// </summary>
        public bool ShowFind
        {
            get
            {
                return m_showFind;
            }
            set
            {
                m_showFind = value;
                // The grid is told about find first, then the layout is recomputed. Turning find
                // on also hides the filter panel, whatever ShowFilter is set to.
                MainGrid.SetFind(m_showFind);
                UpdateFilterAndFindVisibility();
            }
        }

        /// <summary>
        /// Gets auditing statistics
        /// </summary>
        public AuditingFilter.Statistics Statistics
        {
            get
            {
                // Returns null instead of a statistics object when the model has no controller, so
                // callers must handle a null result.
                if (Model.Controller == null)
                {
                    return null;
                }
                else
                {
                    return Model.Controller.AuditingStatistics;
                }
            }
        }

        /// <summary>
        /// Gets/sets if transaction information tab is visible
        /// </summary>
        public bool TransactionInformationVisible
        {
            get
            {
                return axDetails.TransactionInformationVisible;
            }
            set
            {
                axDetails.TransactionInformationVisible = value;
                SetDetailsPanel();
            }
        }

        /// <summary>
        /// Gets/sets if undo script tab is visible
        /// </summary>
        public bool UndoScriptVisible
        {
            get
            {
                return axDetails.UndoScriptVisible;
            }
            set
            {
                axDetails.UndoScriptVisible = value;
                SetDetailsPanel();
            }
        }

        /// <summary>
        /// Initialize control
        /// </summary>
        /// <param name="model">Project object</param>
        public override void ControlInitialize(ProjectViewModel model)
        {
            base.ControlInitialize(model);
            axMainGrid.ControlInitialize(model);
            // Progress start and end on the grid disable and re-enable the side panels, so search
            // and filter stay locked while a grid operation shows progress.
            axMainGrid.OnShowProgress += DisableFilter;
            axMainGrid.OnHideProgress += EnableFilter;
            axMainGrid.OnAuditingFinished += AuditingFinished;

            axDetails.ControlInitialize(model);

            search.ControlInitialize(model);
            // Search and filter share the grid's progress control, and their show-progress events
            // call the grid's ShowProgress, so every progress display goes through the grid.
            search.ProgressUpdate = axMainGrid.ProgressControl;
            search.OnFind += axMainGrid.DoFind;
            search.OnCheckAll += axMainGrid.DoFindAllAndCheck;
            search.OnShowProgress += axMainGrid.ShowProgress;

            // The filter gets its own view model, built from the same project and data manager;
            // AuditingFinished later reloads that model's user list.
            axFilter.ControlInitialize(new FilterViewModel(model.Project, model.DataManager));
            axFilter.ProgressUpdate = axMainGrid.ProgressControl;
            axFilter.OnShowProgress += axMainGrid.ShowProgress;
            axFilter.OnFilterRefreshGrid += axMainGrid.OnFilterRefreshGrid;
        }

        /// <summary>
        /// Disable filter and find control
        /// </summary>
        public void DisableFilter()
        {
            axFilter.Enabled = false;
            search.Enabled = false;
            // While auditing, details and grid stay enabled and only search and filter are locked.
            // Otherwise, for example during the constructor call, all four controls are disabled.
            axDetails.Enabled = m_auditing;
            axMainGrid.OptimizedGrid.Enabled = m_auditing;
        }

        public void EnableContextMenu (bool enable)
        {
            axMainGrid.EnableContextMenu(enable);
        }
        
        /// <summary>
        /// Enable filter and find control
        /// </summary>
        public void EnableFilter()
        {
            axFilter.Enabled = true;
            search.Enabled = true;
            axDetails.Enabled = true;
            axMainGrid.OptimizedGrid.Enabled = true;
        }

        /// <summary>
        /// Process
        /// </summary>
        public bool Process()
        {
            // If the installer check fails, this returns false without touching m_auditing, and
            // the grid never starts. Otherwise the flag is set before StartProcessing, so any
            // DisableFilter raised during processing leaves details and grid enabled.
            if (SscInstaller.Instance.CheckAndInstallSsc(Model.Project.ProjectDatabase, Parent) == false)
            {
                return false;
            }
            m_auditing = true;
            axMainGrid.StartProcessing();
            return true;
        }

        private void AuditingFinished()
        {
            // Runs from the grid's auditing-finished event. The filter's user list is rebuilt,
            // then m_auditing is cleared, so later progress phases disable details and grid again.
            axFilter.Model.InitializeUsers();
            m_auditing = false;
        }

        /// <summary>
        /// Show or hide details panel
        /// </summary>
        private void SetDetailsPanel()
        {
            // Example: with only RowHistoryVisible true, visible is true and both the panel and
            // the splitter show. Turning that tab off too leaves all five flags false, so both
            // items are hidden.
            bool visible = axDetails.OperationDetailsVisible || 
                axDetails.RowHistoryVisible ||
                axDetails.UndoScriptVisible ||
                axDetails.RedoScriptVisible ||
                axDetails.TransactionInformationVisible;

            layoutDetails.Visibility = visible ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            detailsSplitter.Visibility = visible ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        /// <summary>
        /// Update find and filter visibility
        /// </summary>
        private void UpdateFilterAndFindVisibility()
        {
            lcgMain.BeginUpdate();
            // Only one of form, find or filter can be always visible
            layoutSearch.Visibility = m_showFind ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // Find takes priority. With both flags true, search is Always and filter is Never;
            // with only ShowFilter true, filter shows and search hides; with both false, neither
            // side panel shows.
            layoutFilter.Visibility = m_showFilter && !m_showFind ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            lcgMain.EndUpdate();
            // OnShown is called only after EndUpdate, once the search item's visibility has been
            // applied to the layout.
            if (m_showFind)
            {
                search.OnShown();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The grid is disposed before the auditor is aborted and the model disposed; Model
                // is null when ControlInitialize never ran.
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
    }
    #endregion

}
