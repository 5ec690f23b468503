/*
 * Adapts an auditing view model to the IProgressInfo contract so a progress control can list
 * steps, start the work and cancel it. A null ExportType means reading and filtering log sources:
 * three steps, and the model is started with true. A non-null ExportType means an export: one
 * step, and the model is started with false. StartWork first initializes the engine's global UI
 * handler and attaches the progress control to it, then starts the model. CancelWork sets
 * IsStopping on that same handler.
 */
namespace SelsaRen.Log.Gui.Classes
{
	using SelsaRen.Common.UI;
	using SelsaRen.Common.UI.Controls;
	using System.Collections.Generic;

	public class AuditProgress : IProgressInfo
	{
		/// <summary>
		/// Handed to the engine UI handler in StartWork, so progress reported by the engine reaches
		/// this control.
		/// </summary>
		private IProgressUpdate m_progressControl;

		public AuditProgress(ViewModel.AuditingBaseViewModel model, IProgressUpdate progressControl, ExportType exportType)
		{
			Model = model;
			this.m_progressControl = progressControl;
            ExportType = exportType;
		}

		public ExportType ExportType { get; private set; }

		public ViewModel.AuditingBaseViewModel Model { get; private set; }

		public IProgressUpdate ProgressUpdate { get; set; }

		public void CancelWork()
		{
            if (SelsaRen.Engine.Engine.UserInterfaceObject != null)
            {
                EngineUIHandler engineUI = (EngineUIHandler)SelsaRen.Engine.Engine.UserInterfaceObject;
                if (engineUI != null)
                {
                    engineUI.IsStopping = true;
                }
            }
		}

		public List<string> InitializeSteps()
		{
			List<string> steps = new List<string>();

		    if (ExportType == null)
		    {
                steps.Add("Opening log sources");
                steps.Add("Reading log sources");
                steps.Add("Filtering log sources");
            }
            else
            {
                steps.Add("Exporting data");
            }

			return steps;
		}

		/// <summary>
		/// Returns true only when a model exists and Start returns without a JobCanceledException;
		/// with no model, no work runs and the result is false.
		/// </summary>
		public bool StartWork()
		{
			try
			{
                if (SelsaRen.Engine.Engine.UserInterfaceObject != null)
                {
                    EngineUIHandler engineUI = (EngineUIHandler)SelsaRen.Engine.Engine.UserInterfaceObject;
                    if (engineUI != null)
                    {
                        engineUI.Initialize();
                        engineUI.ProgressComponent = this.m_progressControl;
                    }
                }

			    if (this.Model != null)
			    {
			        this.Model.Start(ExportType == null);
			        return true;
			    }
			}
			catch(SelsaRen.Engine.JobCanceledException)
			{
			    // A cancellation raised while starting becomes a Cancel on the model and a false
			    // result; other exceptions propagate to the caller.
			    if (this.Model != null)
			    {
			        this.Model.Cancel();
			    }
                return false;
			}

            return false;
		}
	}
}
