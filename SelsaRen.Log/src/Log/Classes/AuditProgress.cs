/*
 * Adapts an auditing view model to the IProgressInfo contract used by a progress control. When no
 * export type is set, InitializeSteps lists three reading steps; otherwise it lists a single
 * export step. StartWork first attaches the progress control to the engine's UI handler and then
 * runs the model, passing whether this is a plain read. CancelWork only sets the handler's
 * IsStopping flag.
 */
using System.Collections.Generic;

using SelsaRen.Log.Classes.ViewModel;
using SelsaRen.Log.Properties;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Engine;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;

namespace SelsaRen.Log.Classes
{
	public class AuditProgress : IProgressInfo
	{
		IProgressUpdate m_progressControl;

		public AuditProgress(AuditingBaseViewModel model, IProgressUpdate progressControl, ExportType exportType)
		{
			Model = model;
			m_progressControl = progressControl;
			ExportType = exportType;
		}

		public ExportType ExportType { get; private set; }

		public AuditingBaseViewModel Model { get; private set; }

		public IProgressUpdate ProgressUpdate { get; set; }

		public void CancelWork()
		{
			if (CoreEngineer.UserInterfaceObject != null)
			{
				EngineUIHandler engineUi = (EngineUIHandler)CoreEngineer.UserInterfaceObject;

				if (engineUi != null)
					engineUi.IsStopping = true;
			}
		}

		public List<string> InitializeSteps()
		{
			List<string> progressSteps = new List<string>();

			if (ExportType == null)
			{
				progressSteps.Add("Opening log sources");
				progressSteps.Add("Reading log sources");
				progressSteps.Add("Filtering log sources");
			}
			else
			{
				progressSteps.Add("Exporting data");
			}

			return progressSteps;
		}

		public bool StartWork()
		{
			try
			{
				if (CoreEngineer.UserInterfaceObject != null)
				{
					EngineUIHandler engineUi = (EngineUIHandler)CoreEngineer.UserInterfaceObject;

					if (engineUi != null)
					{
						engineUi.Initialize();
						// The handler is initialized before the control is attached, so progress
						// goes to this run's control.
						engineUi.ProgressComponent = m_progressControl;
					}
				}

				if (Model != null)
				{
					// True means a read without export; the same null test in InitializeSteps
					// keeps the step list in line with the work done.
					Model.Start(ExportType == null);
					return true;
				}
			}
			catch (JobCanceledException)
			{
				// A JobCanceledException becomes a model cancel and a false result; any other
				// exception reaches the caller.
				if (Model != null)
					Model.Cancel();
			}

			// Also reached when there is no model to run.
			return false;
		}
	}
}
