/*
 * Wraps the open, save and folder dialogs behind one call each. Open and save share Show, which
 * fills title, filter, file name and starting folder; the chosen path comes back, or null on
 * anything but OK.
 */
using System.IO;
using System.Windows.Forms;

namespace SelsaRen.Common.UI
{
    /// <summary>The file and folder dialogs; each returns the chosen path, or null when cancelled.</summary>
    public static class DialogHelper
    {
        public static string ShowOpenFileDialog(IWin32Window owner, string title, string filter, string fileName, string initialDirectory)
        {
            // CheckFileExists makes the dialog itself refuse a name that does not exist.
            using (var dialog = new OpenFileDialog { CheckFileExists = true })
                return Show(dialog, owner, title, filter, fileName, initialDirectory);
        }

        public static string ShowSaveFileDialog(IWin32Window owner, string title, string filter, string fileName, string initialDirectory)
        {
            // OverwritePrompt asks before an existing file is chosen.
            using (var dialog = new SaveFileDialog { OverwritePrompt = true })
                return Show(dialog, owner, title, filter, fileName, initialDirectory);
        }

        public static string ShowFolderBrowserDialog(IWin32Window owner, string selectedPath, string description, bool showNewFolderButton)
        {
            using (var dialog = new FolderBrowserDialog { Description = description, ShowNewFolderButton = showNewFolderButton })
            {
                if (!string.IsNullOrEmpty(selectedPath) && Directory.Exists(selectedPath))
                    dialog.SelectedPath = selectedPath;
                return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.SelectedPath : null;
            }
        }

        static string Show(FileDialog dialog, IWin32Window owner, string title, string filter, string fileName, string initialDirectory)
        {
            dialog.Title = title;
            dialog.Filter = filter;
            dialog.FileName = fileName ?? string.Empty;
            // A starting folder is set only when it exists; otherwise the dialog picks its own.
            if (!string.IsNullOrEmpty(initialDirectory) && Directory.Exists(initialDirectory))
                dialog.InitialDirectory = initialDirectory;
            return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.FileName : null;
        }
    }
}
