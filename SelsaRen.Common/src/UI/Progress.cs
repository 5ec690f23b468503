using System.Collections.Generic;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// A job that a progress control runs: it names its steps, does the work (on a worker thread)
    /// and reports through ProgressUpdate, which the control sets before StartWork.
    /// </summary>
    public interface IProgressInfo
    {
        IProgressUpdate ProgressUpdate { get; set; }

        List<string> InitializeSteps();

        /// <summary>Runs the job; false when it did not complete.</summary>
        bool StartWork();

        void CancelWork();
    }
}

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>What a running job reports to its progress control; callable from any thread.</summary>
    public interface IProgressUpdate
    {
        /// <summary>Moves to the next step, which has <paramref name="maxSubSteps"/> units (0: no measure).</summary>
        void StartStep(int maxSubSteps);

        /// <summary>Sets the current step's progress; -1 advances it by one unit.</summary>
        void SetProgress(int progress);

        void ReportError(string message);
    }
}
