/*
 * Shows the undo SQL script for the project's current operation in a read-only SQL editor. The
 * editor shares its area with a "no data" label, and BringToFront decides which one is visible.
 * ControlInitialize subscribes to the model. Each CurrentOperation change runs BindData on the UI
 * thread, which resets to the label, checks for a missing operation or trial mode, and then loads
 * the script from the controller.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Log.Gui.Controls.Project;

namespace SelsaRen.Log.Gui.Controls.GridDetails
{
    /// <summary>
    /// Undo script displays the undo scrip of an operation
    /// </summary>
    public partial class UndoScript : BaseProjectControl
    {
        /// <summary>
        /// Initialize UndoScript
        /// </summary>
        public UndoScript()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Control initialize
        /// </summary>
        /// <param name="model"> Project view model </param>
        public override void ControlInitialize(ProjectViewModel model)
        {
            base.ControlInitialize(model);
            // Subscription goes through Model after the base call, and each call adds another
            // handler.
            Model.PropertyChanged += Model_PropertyChanged;
        }

        /// <summary>
        /// Show the appropriate message
        /// </summary>
        public void SetDataUnavailable()
        {
            lblDetailsUnavailable.Text = Properties.GuiStrings.NoDataAvailableForSelectedOperation;
            lblDetailsUnavailable.BringToFront();
        }

        /// <summary>
        /// Model property changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentOperation")
            {
                BindData();
            }
        }
        
        /// <summary>
        /// Bind data
        /// </summary>
        private void BindData()
        {
            if (InvokeRequired)
            {
                // PropertyChanged may arrive off the UI thread, so BindData is queued onto the
                // control's thread and this call returns at once.
                BeginInvoke(new MethodInvoker(BindData));
                return;
            }
            // Clearing the editor and showing the label first means any early return or failure
            // never leaves the previous operation's script visible.
            undoSqlEditor.Text = string.Empty;
            SetDataUnavailable();
            // A null model or operation, or a zero source LSN, keeps the "no data" message.
            if ((Model == null) || (Model.CurrentOperation == null) || Model.CurrentOperation.LsnSource.IsZero)
            {
                return;
            }
            if (Model.CurrentOperation.TrialOnly)
            {
                // Trial-only operations replace the message with the trial limitation text instead
                // of loading a script.
                lblDetailsUnavailable.Text = Properties.GuiStrings.TrialModeLimitation;
                lblDetailsUnavailable.BringToFront();
                return;
            }
            try
            {
                undoSqlEditor.Text = Model.Controller.GetUndoScript(Model.CurrentOperation.LsnSource);
                // The editor is repainted and brought in front of the label only after the text
                // has been set without an exception.
                undoSqlEditor.Invalidate();
                undoSqlEditor.BringToFront();
            }
            catch (Exception ex)
            {
                // A failure is logged and the label is shown again, with no dialog.
                SelsaRen.Common.Logging.Logger.Exception(ex);
                SetDataUnavailable();
            }
        }
    }
}
