using SelsaRen.Log.Classes;

namespace SelsaRen.LogRecover.Controls.Wizard
{
    /// <summary>
    /// Interface for common actions
    /// </summary>
    public interface ILogWizardControl
    {
        /// <summary>
        /// Check the correctness of the new values
        /// </summary>
        bool CheckCorrectness();
        /// <summary>
        /// Updates project from UI
        /// </summary>
        void UpdateProjectFromUI();
        /// <summary>
        /// Updates UI from project
        /// </summary>
        void UpdateUIFromProject();
        /// <summary>
        /// Project is updated
        /// </summary>
        LogProject Project
        { set; get; }
    }
}
