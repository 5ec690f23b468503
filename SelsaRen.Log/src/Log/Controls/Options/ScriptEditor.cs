/*
 * Edits the script generation options: assigning Options wraps them in a view model bound to the
 * form and loads them into the embedded editor with a database session and a test script path, and
 * UpdateOptionsFromUI saves the editor's values back into the view model's options.
 */
using System.IO;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.ViewModel;

namespace SelsaRen.Log.Controls.Options
{
    /// <summary>
    /// Control used for change of generation options and script test.
    /// </summary>
    public partial class ScriptEditor : DevExpress.XtraEditors.XtraUserControl
    {
        #region Fields

        #region m_session

        private IDatabaseInfo m_session;
        #endregion

        private OptionsScriptEditorViewModel m_viewModel;
        
        #endregion

        #region Constructor

        public ScriptEditor()
        {

            InitializeComponent();
        }
        #endregion
        
        #region Properties

        #region DataBaseSession

        /// <summary>
        /// Used for set and controlling database session of current user.
        /// </summary>
        private IDatabaseInfo DataBaseSession
        {
            get
            {
                // With none stored, each read creates a new CurrentSession without keeping it.
                if (m_session == null)
                {
                    return new CurrentSession();
                }

                return m_session;
            }
            set
            {
                m_session = value;
            }
        }
        #endregion

        /// <summary>
        /// Property for get and set options.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ApplicationOptions Options
        {
            get
            {
                if (m_viewModel != null)
                {
                    return m_viewModel.Options;
                }
                return null;
            }
            set
            {
                // A null value is ignored, so the earlier view model and editor contents stay in
                // place.
                if (value != null)
                {
                    m_viewModel = new OptionsScriptEditorViewModel(value);
                    scriptEditorBindingSource.DataSource = m_viewModel;

                    // The test path uses the output directory of ApplicationOptions.Instance, not
                    // of the assigned value, joined with the file name $test$.sql.
                    string testFileName = Path.Combine(ApplicationOptions.Instance.DefaultOutputDir, "$test$.sql");

                    usrEditors.TestFolderPath = ApplicationOptions.Instance.DefaultOutputDir;
                    usrEditors.LoadOptions(value, DataBaseSession, testFileName);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Method used to update <c>OptionsScriptEditorViewModel</c> from user control.
        /// </summary>
        public void UpdateOptionsFromUI()
        {
            // Requires Options to have been set with a non-null value, since m_viewModel is only
            // created there.
            usrEditors.SaveOptions(m_viewModel.Options);
        }
        #endregion
    }
}
