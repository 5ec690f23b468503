/*
 * Holds the per-project state behind ProcessToGrid: one AuditorController created in the
 * constructor, the grid's visible columns, the selected operation and the export parameters. Start
 * sends the work to auditing or exporting through that controller. Exporting uses whatever
 * SetExportParameters stored last, so that call must come first. Aborting and disposing are
 * separate steps: ProcessToGrid calls AbortAuditor first, then Dispose, which runs the
 * controller's cleanup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelsaRen.Log.Common;
using SelsaRen.Log.Gui.Properties;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Classes.Controller;
using SelsaRen.Log.Gui.Classes.VirtualData;
using SelsaRen.Log.Gui.Classes.ViewModel;
using Lsn = SelsaRen.Log.Common.Lsn;
using LocalAuditorForLogClient;
using SelsaRen.Log.Gui.Classes.GridView;
using SelsaRen.Log.Recover.Gui;

namespace SelsaRen.Log.Gui.Controls.Project
{
    /// <summary>
    /// class which implements ViewModel for ProjectViewModel
    /// </summary>
    public class ProjectViewModel : AuditingBaseViewModel, IDisposable
    {
        private AuditorController m_auditorController;
        private ExportType m_exportType;
        private ReadOnlyCollection<Lsn> m_lsns;
        private LogOperationWrapper m_currentOperation;
        private IEnumerable<Column> m_gridVisibleColumns; 

        #region ctors
        /// <summary>
        /// The visible columns start as the project's selected column list. The controller is
        /// created here and never replaced, so Controller does not return null.
        /// </summary>
        public ProjectViewModel(LogProject project)
            : base(project)
        {
            m_gridVisibleColumns = project.SelectedColumns.ColumnsList;
            m_auditorController = new AuditorController();
        }

        #endregion

        #region properties
        /// <summary>
        /// Gets auditor controller
        /// </summary>
        internal AuditorController Controller
        {
            get { return m_auditorController; }
        }

        /// <summary>
        /// Gets grid visible columns
        /// </summary>
        internal IEnumerable<Column> GridVisibleColumns
        {
            get { return m_gridVisibleColumns; }
            set
            {
                // Compares references only. Assigning a new collection that holds the same columns
                // still raises GridVisibleColumns, while assigning the same instance again raises
                // nothing.
                if (m_gridVisibleColumns != value)
                {
                    m_gridVisibleColumns = value;
                    OnPropertyChanged("GridVisibleColumns");
                }
            }
        }

        /// <summary>
        /// Currently selected operation
        /// </summary>
        internal LogOperationWrapper CurrentOperation
        {
            get { return m_currentOperation; }
            set
            {
                if (m_currentOperation != value)
                {
                    m_currentOperation = value;
                    OnPropertyChanged("CurrentOperation");
                }
            }
        }

        /// <summary>
        /// DataManager
        /// </summary>
        public DataManager DataManager { get { return m_auditorController.DataManager; } }
        #endregion

        #region methods

        /// <summary>
        /// Cancels operation
        /// </summary>
        public override void Cancel()
        {
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
            // Runs the controller's cleanup only and does not abort a running audit; ProcessToGrid
            // calls AbortAuditor before this.
            if (m_auditorController != null)
                m_auditorController.Cleanup();
        }
        
        /// <summary>
        /// Set exporting parameters
        /// </summary>
        /// <param name="exportType">Export type</param>
        /// <param name="lsns">Log LSNS to export</param>
        public void SetExportParameters(ExportType exportType, ReadOnlyCollection<Lsn> lsns)
        {
            // Stores the values without checking them. Until this is called, StartExporting passes
            // the default export type and a null LSN collection.
            m_exportType = exportType;
            m_lsns = lsns;
        }

        /// <summary>
        /// Start auditing or exporting
        /// </summary>
        /// <param name="processToGrid">True auditing, else exporting</param>
        public override void Start(bool processToGrid)
        {
            // True starts auditing of Project through the controller; false exports using the
            // stored export type, the selected columns and the stored LSNs.
            if (processToGrid)
            {
                StartAuditing();
            }
            else
            {
                StartExporting();
            }
        }

        /// <summary>
        /// Start auditing
        /// </summary>
        public void StartAuditing()
        {
            m_auditorController.Process(Project);
        }

        /// <summary>
        /// Start exporting
        /// </summary>
        public void StartExporting()
        {
            m_auditorController.Export(m_exportType, Project.SelectedColumns, m_lsns);
        }

        /// <summary>
        /// Abort Auditor
        /// </summary>
        internal void AbortAuditor()
        {
            // Any exception from Abort is swallowed, so disposal in ProcessToGrid still goes on to
            // Model.Dispose even when aborting fails.
            try
            {
                m_auditorController.Abort();
            }
            catch
            {
            }
        }

        #endregion
    }
}
