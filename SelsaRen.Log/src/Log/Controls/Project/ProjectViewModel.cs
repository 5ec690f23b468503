using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelsaRen.Engine;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Classes.Controller;
using SelsaRen.Log.Classes.ViewModel;
using SelsaRen.Log.Classes.VirtualData;
using SelsaRen.Log.Controls.Filter;
using SelsaRen.Log.Controls.Grid;
using SelsaRen.Log.Controls.GridDetails;
using SelsaRen.Common.UI;
using SelsaRen.LogRecover.Classes;

namespace SelsaRen.Log.Controls.Project
{
	/// <summary>
	/// Project view model.
	/// </summary>
	public class ProjectViewModel : AuditingBaseViewModel, IDisposable
	{
		#region fields
		private AuditorController m_auditorController;
		private LogOperationWrapper m_currentOperation;
		private ExportType m_exportType;
		private IEnumerable<OutputColumn> m_gridVisibleColumns;
		private ReadOnlyCollection<Lsn> m_lsns;
		#endregion

		#region properties
		/// <summary>
		/// Gets the data manager.
		/// </summary>
		/// <value>The data manager.</value>
		public DataManager DataManager
		{
			get { return m_auditorController.DataManager; }
		}

		/// <summary>
		/// Gets the controller.
		/// </summary>
		/// <value>The controller.</value>
		internal AuditorController Controller
		{
			get { return m_auditorController; }
		}

		/// <summary>
		/// Gets or sets the current operation.
		/// </summary>
		/// <value>The current operation.</value>
		internal LogOperationWrapper CurrentOperation
		{
			get { return m_currentOperation; }
			set
			{
				// Reference comparison, so assigning the same wrapper again raises no
				// PropertyChanged.
				if (m_currentOperation != value)
				{
					m_currentOperation = value;
					OnPropertyChanged("CurrentOperation");
				}
			}
		}

		/// <summary>
		/// Gets the grid visible columns.
		/// </summary>
		/// <value>The grid visible columns.</value>
		internal IEnumerable<OutputColumn> GridVisibleColumns
		{
			get { return m_gridVisibleColumns; }
			set
			{
				if (m_gridVisibleColumns != value)
				{
					m_gridVisibleColumns = value;
					OnPropertyChanged("GridVisibleColumns");
				}
			}
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		/// <param name="project">The project</param>
		public ProjectViewModel(LogProject project)
			: base(project)
		{
			// Assigned to the field directly, so the starting columns raise no PropertyChanged.
			m_gridVisibleColumns = project.SelectedColumns.ColumnsList;
			m_auditorController = new AuditorController();
		}

		#region public methods
		public override void Cancel()
		{
		}
		#endregion

		#region public methods
		/// <summary>
		/// Sets export parameters.
		/// </summary>
		/// <param name="exportType">Type of the export.</param>
		/// <param name="lsns">The LSNs.</param>
		public void SetExportParameters(ExportType exportType, ReadOnlyCollection<Lsn> lsns)
		{
			m_exportType = exportType;
			m_lsns = lsns;
		}

		/// <summary>
		/// Starts auditing.
		/// </summary>
		public void StartAuditing()
		{
			// Audits into the grid using the project's own settings; unlike export, it ignores
			// anything passed to SetExportParameters.
			m_auditorController.Process(Project);
		}

		/// <summary>
		/// Starts exporting.
		/// </summary>
		public void StartExporting()
		{
			// Uses the values from SetExportParameters. If that was never called, the export type
			// is its default and the LSN list is null.
			m_auditorController.Export(m_exportType, Project.SelectedColumns, m_lsns);
		}

		/// <summary>
		/// Starts the specified process to grid.
		/// </summary>
		/// <param name="processToGrid">if set to <c>true</c> [process to grid].</param>
		public override void Start(bool processToGrid)
		{
			// true fills the grid with audited operations; false exports them using the stored
			// export parameters.
			if (processToGrid)
			{
				StartAuditing();
			}
			else
			{
				StartExporting();
			}
		}
		#endregion

		#region internal methods
		/// <summary>
		/// Aborts the auditor.
		/// </summary>
		internal void AbortAuditor()
		{
			try
			{
				// Any exception from Abort is discarded, so a caller that is tearing down can
				// still go on to Dispose.
				m_auditorController.Abort();
			}
			catch
			{ }
		}
		#endregion

		#region IDisposable Members
		/// <summary>
		/// Clean up
		/// </summary>
		public void Dispose()
		{
			if (m_auditorController != null)
			{
				// Only runs Cleanup and does not abort. ProcessToGrid calls AbortAuditor before
				// this.
				m_auditorController.Cleanup();
			}
		}
		#endregion
	}
}
