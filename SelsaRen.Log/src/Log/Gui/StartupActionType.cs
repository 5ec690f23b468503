/*
 * What the program shows at startup, if anything, as three choices.
 */
namespace SelsaRen.Log.Gui
{
    public enum StartupActionType
    {
        None,
        ShowProjectManagementDialog,
        ShowLastOpened
    }
}
