/*
 * Wizard page that moves data between its UI and a LogProject and validates the input.
 */
namespace SelsaRen.Log.Gui.Controls.Wizard
{
    public interface ILogWizardControl
    {
        LogProject Project { get; set; }
        bool CheckCorrectness();
        void UpdateProjectFromUI();
        void UpdateUIFromProject();
    }
}
