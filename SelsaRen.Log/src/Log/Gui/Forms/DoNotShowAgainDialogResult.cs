/*
 * Enumerates the dialog's outcomes: show again, do not show again, or cancel.
 */
namespace SelsaRen.Log.Gui.Forms
{
    public enum DoNotShowAgainDialogResult
    {
        ShowAgain,
        DoNotShowAgain,
        Cancel
    }
}
