namespace SelsaRen.Engine
{
    /// <summary>Receives the progress of the engine's jobs and tells it whether the user cancelled one
    /// (implemented by the program's EngineUIHandler).</summary>
    public interface UserInterface
    {
        void StartingJob(EngineJob job, Lsn firstLsn, Lsn lastLsn);
        void StartingJob(EngineJob job, ulong steps);
        void UpdateProgress(EngineJob job, Lsn lsn);
        void UpdateProgress(EngineJob job, ulong step);
        void UpdateProgress(EngineJob job, string message);
        void IncrementStep(EngineJob job);
        void FinishedJob(EngineJob job);
        bool IsJobCancelled(EngineJob job);
    }
}
