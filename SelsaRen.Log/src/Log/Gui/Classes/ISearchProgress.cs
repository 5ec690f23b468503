/*
 * Progress reporting for a search, adding a start call, step updates and a stop request to
 * IProgressInfo.
 */
using SelsaRen.Common.UI; 

namespace SelsaRen.Log.Gui.Classes
{
    public interface ISearchProgress : IProgressInfo
    {
        bool FindFirstRequired { get; set; }
        bool StopNeeded { get; }
        void ForceUpdateProgress(int progress);
        void Start(int maxSteps);
        void UpdateProgress(int progress, int total);
    }
}
