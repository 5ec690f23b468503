/*
 * Builds a command line for a log project and shows it in a read-only box, rebuilding it whenever
 * either check box changes. Initialize stores the project and builds the first script.
 * UpdateScript writes the overwrite choice into the project, gets the arguments from
 * CliTranslator, and puts the quoted executable path, with its extension changed to "com", in
 * front of them. With no project the box is cleared but Script keeps its last value.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Log.Gui.Classes;

namespace SelsaRen.Log.Gui.Controls
{
    /// <summary>
    /// A control that allows to specify options for the batch (CLI type) script.
    /// </summary>
    public partial class AxBatchFileOptions : UserControl
    {
        #region Fields

        LogProject m_LogProject;
        /// <summary>
        /// Null until UpdateScript runs with a project.
        /// </summary>
        String m_Script;

        #endregion

        #region Constructors

        public AxBatchFileOptions()
        {
            this.InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Returns the generated batch script.
        /// </summary>
        public String Script
        {
            get
            {
                return m_Script;
            }
        }
        #endregion Properties

        #region Methods

        public void Initialize(LogProject logProject)
        {
            m_LogProject = logProject;

            UpdateScript();
        }
        

        /// <summary>Regenerates the batch file script.</summary>
        public void UpdateScript()
        {
            if (m_LogProject == null)
            {
                this.ScriptRichTextBox.Text = String.Empty;
                this.ScriptRichTextBox.Refresh();
                return;
            }

            // Update the project log based on the options
            m_LogProject.OverwriteDestination = this.OverwriteCheckBox.Checked;

            string mode = Classes.CliTranslator.Translate(m_LogProject, this.VerboseCheckBox.Checked);
            // For example, C:\App\Log.exe becomes "C:\App\Log.com" followed by the translated
            // arguments.
            m_Script = String.Format(System.Globalization.CultureInfo.CurrentCulture, "\"{0}\" {1}",
                System.IO.Path.ChangeExtension(Application.ExecutablePath, "com"), mode);
            

            ScriptRichTextBox.Text = m_Script;
            ScriptRichTextBox.Refresh();
        }

        void VerboseCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateScript();
        }

        void OverwriteCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateScript();
        }
        #endregion Methods
    }
}
