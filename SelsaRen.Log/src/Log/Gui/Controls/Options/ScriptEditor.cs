/*
 * Wraps an editor-selection control as the script editor options page. Setting Options builds a
 * view model around the options and binds it. It then loads the editor control from those same
 * options, together with a database session and a test file path in the default output directory.
 * UpdateOptionsFromUI writes the control's state back into the options. Assigning null is ignored,
 * so any earlier view model stays in place.
 */
using System.IO;
using System.Windows.Forms;

using SelsaRen.Log.Gui.Controls.Wizard;
using SelsaRen.Log.Gui.Classes.ViewModel;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Log.Gui.Controls.Options
{
    public class ScriptEditor : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Null until Options is first set to a non-null value; until then the Options getter
        /// returns null.
        /// </summary>
        private OptionsScriptEditorViewModel m_viewModel;
        private IDatabaseInfo m_session;

        private System.ComponentModel.IContainer components;
        private AxEditors usrEditors;
        private BindingSource scriptEditorBindingSource;
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ScriptEditor()
        {
            this.InitializeComponent();
        }

        [System.ComponentModel.Browsable(false)]
        public GuiOptions Options
        {
            get
            {
                return null != this.m_viewModel
                           ? this.m_viewModel.Options
                           : null;
            }
            set
            {
                if (null != value)
                {
                    this.m_viewModel = new OptionsScriptEditorViewModel(value);
                    this.scriptEditorBindingSource.DataSource = this.m_viewModel;
                    // The test file path is the default output directory joined with a fixed file
                    // name; the control receives the folder and the full path separately.
                    var fileToBeTested = Path.Combine(LogCommon.RootOptions.DefaultOutputDir, "$test$.sql");
                    this.usrEditors.TestFolderPath = LogCommon.RootOptions.DefaultOutputDir;
                    // The cast throws InvalidCastException if the options object does not
                    // implement IEditorOptions.
                    this.usrEditors.LoadOptions((IEditorOptions)value, this.DataBaseSession, fileToBeTested);
                }
            }
        }

        private IDatabaseInfo DataBaseSession
        {
            get
            {
                // With no session assigned, each read returns a new CurrentSession; the instance
                // is not stored in m_session.
                if (null == this.m_session)
                {
                    return new CurrentSession();
                }
                return this.m_session;
            }
            set { m_session = value; }
        }

        /// <summary>
        /// This function is maintain updated options about changes.
        /// When you are try to close window is possible that some options are changed.
        /// We definitely have to make sure that last options changes are saved to the options.
        /// </summary>
        public void UpdateOptionsFromUI()
        {
            // Requires Options to have been set to a non-null value first, since m_viewModel is
            // null before that.
            this.usrEditors.SaveOptions((IEditorOptions)this.m_viewModel.Options);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.scriptEditorBindingSource = new BindingSource();
            this.usrEditors = new AxEditors();
            ((System.ComponentModel.ISupportInitialize)(this.scriptEditorBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // scriptEditorBindingSource
            // 
            this.scriptEditorBindingSource.DataSource = typeof(OptionsScriptEditorViewModel);
            // 
            // usrEditors
            // 
            this.usrEditors.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.usrEditors.Appearance.Options.UseFont = true;
            this.usrEditors.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.usrEditors.BuiltInEditorName = "Built-in editor";
            this.usrEditors.Dock = DockStyle.Fill;
            this.usrEditors.Location = new System.Drawing.Point(0, 0);
            this.usrEditors.Margin = new Padding(3, 0, 3, 3);
            this.usrEditors.Name = "usrEditors";
            this.usrEditors.Size = new System.Drawing.Size(563, 351);
            this.usrEditors.TabIndex = 4;
            // 
            // ScriptEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.usrEditors);
            this.Name = "ScriptEditor";
            this.Size = new System.Drawing.Size(563, 351);
            ((System.ComponentModel.ISupportInitialize)(this.scriptEditorBindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
