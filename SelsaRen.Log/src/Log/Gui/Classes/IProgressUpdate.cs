namespace SelsaRen.Log.Gui.Classes
{
    /// <summary>
    /// Interface for logging operation progress update
    /// </summary>
    public interface IProgressUpdate
    {
        /// <summary>
        /// Sets the step progress
        /// </summary>
        /// <param name="progress">Progress</param>
        void SetStepProgress(int progress);
        /// <summary>
        /// Sets the step progress
        /// </summary>
        /// <param name="progressText">Progress text</param>
        void SetStepProgress(string progressText);
        /// <summary>
        /// Sets the step progress
        /// </summary>
        /// <param name="progressText">Progress text</param>
        /// <param name="progress">Progress</param>
        void SetStepProgress(string progressText, int progress);
        /// <summary>
        /// Finishes the step
        /// </summary>
        void FinishStep();
        /// <summary>
        /// Increments the substep
        /// </summary>
        void IncrementSubStep();
        /// <summary>
        /// Starts the step
        /// </summary>
        /// <param name="stepInfo">Step info</param>
        /// <param name="maxSteps">Max steps</param>
        /// <param name="useWaitingControl">Use waiting control</param>
        void StartStep(string stepInfo, int maxSteps, bool useWaitingControl);
    }
}
