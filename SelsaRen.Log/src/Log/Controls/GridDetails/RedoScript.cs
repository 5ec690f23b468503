/*
 * Shows the redo SQL script for the operation selected in the project model, in a read-only,
 * syntax-highlighted SQL editor. ControlInitialize subscribes to the model, and every change of
 * CurrentOperation calls BindData. BindData first moves to the UI thread, then resets the view to
 * the unavailable message. It brings the editor forward only once the controller returns a script.
 * The editor and the label both fill the control, so whichever was last brought to front is the
 * one the user sees.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Log.Controls.Project;
using SelsaRen.Log.Properties;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace SelsaRen.Log.Controls.GridDetails
{
    [SuppressMessage("ReSharper", "RedundantBaseQualifier")]
    public class RedoScript: BaseProjectControl
    {
        private IContainer components = null;
        private SelsaRen.Common.UI.Controls.SqlEditor redoSqlEditor;
        private DevExpress.XtraEditors.LabelControl lblDetailsUnavailable;
        
        /// <summary>
        /// Creates a new instance of the RedoScript class
        /// </summary>
        public RedoScript()
        {
            InitializeComponent();
            SetIcons();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize the control with the project model
        /// </summary>
        public override void ControlInitialize(ProjectViewModel model)
        {
            base.ControlInitialize(model);
            // Subscribing after the base call ties every rebind to CurrentOperation changes, so
            // nothing is shown until the first such change.
            Model.PropertyChanged += Model_PropertyChanged;
        }

        public void SetDataUnavailable()
        {
            lblDetailsUnavailable.Text = GuiStrings.NoDataAvailableForSelectedOperation;
            lblDetailsUnavailable.BringToFront();
        }

        private void BindData()
        {
            // PropertyChanged may be raised off the UI thread. In that case the call is re-posted
            // to the control's own thread and this invocation returns, so the controls are only
            // touched from the thread that owns them.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    BindData();
                }));
                return;
            }

            // Clearing first means an early return or a failed fetch never leaves the previous
            // operation's script in the editor.
            redoSqlEditor.Text = string.Empty;
            SetDataUnavailable();

            if (Model == null || Model.CurrentOperation == null ||
                Model.CurrentOperation.LsnSource.IsZero)
            {
                return;
            }


            // Trial-only operations show a separate limitation message and are never sent to the
            // controller.
            if (Model.CurrentOperation.TrialOnly)
            {
                lblDetailsUnavailable.Text = GuiStrings.TrialModeLimitation;
                lblDetailsUnavailable.BringToFront();
                return;
            }


            try
            {
                redoSqlEditor.Text = Model.Controller.GetRedoScript(Model.CurrentOperation.LsnSource);
                redoSqlEditor.Invalidate();
                redoSqlEditor.BringToFront();
            }
            catch (System.Exception exception)
            {
                Logger.Exception(exception);
                SetDataUnavailable();
            }
        }


        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentOperation")
            {
                BindData();
            }
        }

        private void SetIcons()
        {
        }

        private void InitializeComponent()
        {
            this.redoSqlEditor = new SelsaRen.Common.UI.Controls.SqlEditor();
            this.lblDetailsUnavailable = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            this.redoSqlEditor.CurrentLineNumber = 0;
            this.redoSqlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.redoSqlEditor.File = null;
            this.redoSqlEditor.FirstVisibleLineIndex = 0;
            this.redoSqlEditor.HandleInputLineCollectionChange = true;
            this.redoSqlEditor.HighlightLineWithChanges = true;
            this.redoSqlEditor.Location = new System.Drawing.Point(0, 0);
            this.redoSqlEditor.Name = "redoSqlEditor";
            this.redoSqlEditor.ReadOnly = true;
            this.redoSqlEditor.SelectedText = "";
            this.redoSqlEditor.Size = new System.Drawing.Size(644, 290);
            this.redoSqlEditor.SyntaxHighlighting = true;
            this.redoSqlEditor.TabIndex = 0;
            this.lblDetailsUnavailable.Appearance.Options.UseTextOptions = true;
            this.lblDetailsUnavailable.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblDetailsUnavailable.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDetailsUnavailable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDetailsUnavailable.Location = new System.Drawing.Point(0, 0);
            this.lblDetailsUnavailable.Name = "lblDetailsUnavailable";
            this.lblDetailsUnavailable.Size = new System.Drawing.Size(644, 290);
            this.lblDetailsUnavailable.TabIndex = 1;
            this.lblDetailsUnavailable.Text = "No data available for selected operation.";
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lblDetailsUnavailable);
            this.Controls.Add(this.redoSqlEditor);
            this.Name = "RedoScript";
            this.Size = new System.Drawing.Size(644, 290);
            this.ResumeLayout(false);
        }
    }
}
