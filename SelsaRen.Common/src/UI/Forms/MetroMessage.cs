/*
 * Each call shows a standard message box captioned with ProductSettings.ProductDisplayName, with
 * one fixed icon per kind.
 */
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>The program's message boxes, captioned with the product name.</summary>
    public static class MetroMessage
    {
        public static DialogResult Warning(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.OK) =>
            Show(owner, text, buttons, MessageBoxIcon.Warning);

        public static DialogResult Question(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.YesNo) =>
            Show(owner, text, buttons, MessageBoxIcon.Question);

        public static DialogResult Info(IWin32Window owner, string text) =>
            Show(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Information);

        /// <summary>
        /// Only the exception's message is shown, not its type or stack.
        /// </summary>
        public static DialogResult Exception(IWin32Window owner, System.Exception ex) =>
            Show(owner, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

        /// <summary>
        /// A null owner picks the overload without an owner window.
        /// </summary>
        static DialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon) =>
            owner == null ? MessageBox.Show(text, ProductSettings.ProductDisplayName, buttons, icon)
                          : MessageBox.Show(owner, text, ProductSettings.ProductDisplayName, buttons, icon);
    }
}
