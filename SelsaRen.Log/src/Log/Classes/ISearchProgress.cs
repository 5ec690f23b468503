/*
 * Progress contract for searches, adding to IProgressInfo a start with a step count, progress
 * updates, a forced update and a stop flag.
 */
namespace SelsaRen.Log.Classes
{
    public interface ISearchProgress : SelsaRen.Common.UI.IProgressInfo
    {
        bool FindFirstRequired
        { get; set; }

        bool StopNeeded
        { get; }

        void ForceUpdateProgress(int progress);

        void Start(int maxSteps);

        void UpdateProgress(int progress, int total);
    }
}
