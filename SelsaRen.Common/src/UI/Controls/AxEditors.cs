/*
 * Option page that loads the editor settings into three radio buttons and two text boxes, writes
 * them back trimmed, and lets the user try the choice on a throwaway script. LoadOptions supplies
 * the session and test file that Test uses, so it has to come first. The program box, browse
 * button and arguments box are enabled only while "Another editor" is checked.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Db;
using SelsaRen.Common.Editor;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>Chooses the editor for generated scripts (built-in, the system's, or another program) and tries it out.</summary>
    public class AxEditors : XtraUserControl
    {
        public const string DefaultOtherEditorString = "notepad.exe";
        /// <summary>
        /// The placeholder is wrapped in double quotes inside the default argument string.
        /// </summary>
        public const string DefaultOtherEditorArgsString = "\"" + Editors.FileNamePlaceholder + "\"";

        readonly RadioButton m_rbBuiltIn = new RadioButton { Text = "Built-in script editor", Left = 4, Top = 4, AutoSize = true };
        readonly RadioButton m_rbText = new RadioButton { Text = "The program the system opens .sql files with", Left = 4, Top = 28, AutoSize = true };
        readonly RadioButton m_rbOther = new RadioButton { Text = "Another editor:", Left = 4, Top = 52, AutoSize = true };
        readonly TextBox m_txtProgram = new TextBox { Left = 24, Top = 78, Width = 330 };
        readonly Button m_btnBrowse = new Button { Text = "...", Left = 358, Top = 77, Width = 28 };
        readonly TextBox m_txtArguments = new TextBox { Left = 100, Top = 106, Width = 286 };
        readonly Button m_btnTest = new Button { Text = "Test", Left = 4, Top = 140, Width = 90 };
        IDatabaseInfo m_session;
        string m_testFileName;

        public AxEditors()
        {
            Controls.AddRange(new Control[] { m_rbBuiltIn, m_rbText, m_rbOther, m_txtProgram, m_btnBrowse,
                new Label { Text = "Arguments:", Left = 24, Top = 109, AutoSize = true }, m_txtArguments, m_btnTest });
            // Enables the three controls for another editor only while their radio button is
            // checked; LoadOptions sets the same state itself, since setting Checked to the value
            // it already has raises no CheckedChanged.
            m_rbOther.CheckedChanged += (s, e) => m_txtProgram.Enabled = m_btnBrowse.Enabled = m_txtArguments.Enabled = m_rbOther.Checked;
            m_btnBrowse.Click += (s, e) =>
            {
                // Opens at the current program text; a cancelled dialog gives null and leaves the
                // text unchanged.
                string program = DialogHelper.ShowOpenFileDialog(this, "Editor", "Programs (*.exe)|*.exe|All files (*.*)|*.*", m_txtProgram.Text, null);
                if (program != null)
                    m_txtProgram.Text = program;
            };
            m_btnTest.Click += (s, e) => Test();
            // Built-in stays selected until LoadOptions chooses another.
            m_rbBuiltIn.Checked = true;
        }

        /// <summary>Where the test script is written when no test file was given.</summary>
        public string TestFolderPath { get; set; }

        /// <summary>
        /// Built-in maps to EditorType.None; any state in which neither other button is checked
        /// counts as built-in.
        /// </summary>
        EditorType SelectedType => m_rbText.Checked ? EditorType.Text : m_rbOther.Checked ? EditorType.Other : EditorType.None;

        public void LoadOptions(IEditorOptions options, IDatabaseInfo session, string testFileName)
        {
            m_session = session;
            m_testFileName = testFileName;
            (options.CurrentEditorType == EditorType.Text ? m_rbText : options.CurrentEditorType == EditorType.Other ? m_rbOther : m_rbBuiltIn).Checked = true;
            // An empty or missing program falls back to notepad.exe, but only null arguments fall
            // back to the default: an empty argument string stays empty.
            m_txtProgram.Text = string.IsNullOrEmpty(options.OtherEditorString) ? DefaultOtherEditorString : options.OtherEditorString;
            m_txtArguments.Text = options.OtherEditorArguments ?? DefaultOtherEditorArgsString;
            m_txtProgram.Enabled = m_btnBrowse.Enabled = m_txtArguments.Enabled = m_rbOther.Checked;
        }

        public void SaveOptions(IEditorOptions options)
        {
            options.CurrentEditorType = SelectedType;
            // Program and arguments are saved even when another editor is not chosen, so they come
            // back if the user switches to it later.
            options.OtherEditorString = m_txtProgram.Text.Trim();
            options.OtherEditorArguments = m_txtArguments.Text.Trim();
        }

        /// <summary>Writes a small script and opens it with the editor as now chosen.</summary>
        void Test()
        {
            try
            {
                // A given test file takes precedence; otherwise "$test$.sql" is written into
                // TestFolderPath or, when that is null, the temp folder, replacing any earlier
                // test script.
                string fileName = m_testFileName ?? Path.Combine(TestFolderPath ?? Path.GetTempPath(), "$test$.sql");
                File.WriteAllText(fileName, "-- Test script" + Environment.NewLine + "SELECT @@VERSION" + Environment.NewLine + "GO" + Environment.NewLine);
                // The command passed on is the program in double quotes followed by the arguments,
                // e.g. "notepad.exe" and the quoted placeholder; it is built whichever editor type
                // is chosen.
                Editors.ShowEditor(this, m_session, "Test script", fileName, true, SelectedType,
                    string.Format("\"{0}\" {1}", m_txtProgram.Text.Trim(), m_txtArguments.Text.Trim()));
            }
            catch (Exception ex)
            {
                // Failures in writing the file or starting the editor are logged and shown, not
                // thrown out of the button click.
                Logger.Exception(ex);
                MetroMessage.Exception(this, ex);
            }
        }
    }
}
