/*
 * Startup actions, where OpenLastProject is an alias of ShowLastOpened and ConnectListener an
 * alias of None.
 */
namespace SelsaRen.Log.Classes
{
    public enum StartupActionType
    {
        None,
        ShowProjectManagementDialog,
        ShowLastOpened,
        OpenLastProject = ShowLastOpened,
        ConnectListener = None
    }
}
