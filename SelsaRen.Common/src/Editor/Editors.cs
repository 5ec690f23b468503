using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Common.Editor
{
    /// <summary>Opens a generated script in the editor the options name.</summary>
    public static class Editors
    {
        /// <summary>The place in the other editor's arguments where the script's path goes.</summary>
        public const string FileNamePlaceholder = "$(FilePath)";

        /// <param name="parent">The window the built-in editor belongs to.</param>
        /// <param name="session">The database the script was made for (shown in the built-in editor's caption); may be null.</param>
        /// <param name="title">Caption of the built-in editor.</param>
        /// <param name="fileName">The script file, or the script itself when <paramref name="isFile"/> is false.</param>
        /// <param name="otherEditor">For <see cref="EditorType.Other"/>: the quoted program followed by its arguments.</param>
        /// <param name="readOnly">The built-in editor does not let the script be changed.</param>
        /// <param name="modal">The built-in editor is shown as a dialog.</param>
        public static void ShowEditor(Control parent, IDatabaseInfo session, string title, string fileName, bool isFile,
            EditorType editorType, string otherEditor, Icon icon = null, bool readOnly = true, bool modal = false)
        {
            switch (editorType)
            {
                case EditorType.Text when isFile:
                    Process.Start(fileName);
                    break;
                case EditorType.Other when isFile:
                    StartOtherEditor(otherEditor, fileName);
                    break;
                default:
                    ShowBuiltInEditor(parent, session, title, fileName, isFile, icon, readOnly, modal);
                    break;
            }
        }

        static void StartOtherEditor(string otherEditor, string fileName)
        {
            // "C:\Tools\editor.exe" -n $(FilePath): the program is the first (quoted) part.
            string command = (otherEditor ?? string.Empty).Trim();
            string program, arguments;
            if (command.StartsWith("\"", StringComparison.Ordinal))
            {
                int end = command.IndexOf('"', 1);
                program = end > 0 ? command.Substring(1, end - 1) : command.Trim('"');
                arguments = end > 0 ? command.Substring(end + 1).Trim() : string.Empty;
            }
            else
            {
                int space = command.IndexOf(' ');
                program = space > 0 ? command.Substring(0, space) : command;
                arguments = space > 0 ? command.Substring(space + 1).Trim() : string.Empty;
            }
            string quoted = "\"" + fileName + "\"";
            arguments = arguments.Contains(FileNamePlaceholder)
                ? arguments.Replace("\"" + FileNamePlaceholder + "\"", quoted).Replace(FileNamePlaceholder, quoted)
                : (arguments + " " + quoted).Trim();
            Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false });
        }

        static void ShowBuiltInEditor(Control parent, IDatabaseInfo session, string title, string fileName, bool isFile,
            Icon icon, bool readOnly, bool modal)
        {
            var editor = new SqlEditor { Dock = DockStyle.Fill, ReadOnly = readOnly, SyntaxHighlighting = true };
            editor.Text = isFile ? File.ReadAllText(fileName) : fileName;
            var form = new Form
            {
                Text = session == null || string.IsNullOrEmpty(session.ServerName) ? title
                    : string.Format("{0} - {1}.{2}", title, session.ServerName, session.DatabaseName),
                ClientSize = new Size(800, 560),
                StartPosition = FormStartPosition.CenterScreen
            };
            if (icon != null)
                form.Icon = icon;
            form.Controls.Add(editor);
            Form owner = parent?.FindForm();
            if (modal)
            {
                using (form)
                    form.ShowDialog(owner);
            }
            else
            {
                form.FormClosed += (s, e) => form.Dispose();
                form.Show(owner);
            }
        }
    }
}
