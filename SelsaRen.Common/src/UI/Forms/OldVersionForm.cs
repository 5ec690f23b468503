using System.Windows.Forms;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>Tells that the chosen server is older than the program supports.</summary>
    public static class OldVersionForm
    {
        public static void ShowWarning(IWin32Window owner)
        {
            MetroMessage.Warning(owner, "The selected SQL Server is of a version that is not supported. " +
                ProductSettings.ProductDisplayName + " works with SQL Server 2005 and newer.");
        }
    }
}
