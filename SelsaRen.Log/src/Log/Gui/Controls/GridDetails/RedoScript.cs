/*
 * Shows the redo SQL script for the operation selected in the project model, or a message label
 * when no script can be shown. After ControlInitialize subscribes to the model, each change of
 * CurrentOperation runs BindData. BindData clears the editor, fetches the script from the
 * controller by the operation's LSN, and brings the editor in front of the label that fills the
 * same area.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Log.Gui.Controls.Project;
using SelsaRen.Log.Gui.Properties;
using DevExpress.XtraEditors;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Log.Gui.Controls;

namespace SelsaRen.Log.Gui.Controls.GridDetails
{
	public class RedoScript : BaseProjectControl
	{
		private System.ComponentModel.IContainer components = null;
		private SqlEditor redoSqlEditor;
		private LabelControl lblDetailsUnavailable;

		public RedoScript()
		{
			InitializeComponent();
		}

		public override void ControlInitialize(ProjectViewModel model)
		{
			base.ControlInitialize(model);

			Model.PropertyChanged += Model_PropertyChanged;		
		}
		
		public void SetDataUnavailable()
		{			
			this.lblDetailsUnavailable.Text = GuiStrings.NoDataAvailableForSelectedOperation;
			this.lblDetailsUnavailable.BringToFront();
		}

		private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "CurrentOperation")
			{
				BindData();
			}
		}
		
		private void BindData()
		{
			// PropertyChanged may be raised off the UI thread, so the call is queued on the
			// control's thread and this invocation returns before touching the editor or label.
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(() => { BindData(); }));

				return;
			}

			// Clearing first and showing the generic message means no stale script stays visible
			// when a guard below returns early or the fetch throws.
			redoSqlEditor.Text = string.Empty;
			SetDataUnavailable();
			
			if (Model == null ||
				Model.CurrentOperation == null ||
				Model.CurrentOperation.LsnSource.IsZero)
			{
				return;
			}
			
			if (Model.CurrentOperation.TrialOnly)
			{
				this.lblDetailsUnavailable.Text = GuiStrings.TrialModeLimitation;
				this.lblDetailsUnavailable.BringToFront();
				
				return;
			}

			try
			{
				redoSqlEditor.Text = Model.Controller.GetRedoScript(Model.CurrentOperation.LsnSource);
				redoSqlEditor.Invalidate();
				redoSqlEditor.BringToFront();
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				SetDataUnavailable();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.redoSqlEditor = new SqlEditor();
			this.lblDetailsUnavailable = new LabelControl();
			this.SuspendLayout();
			// 
			// redoSqlEditor
			// 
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
			// 
			// lblDetailsUnavailable
			// 
			this.lblDetailsUnavailable.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblDetailsUnavailable.AutoSizeMode = LabelAutoSizeMode.None;
			this.lblDetailsUnavailable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblDetailsUnavailable.Location = new System.Drawing.Point(0, 0);
			this.lblDetailsUnavailable.Name = "lblDetailsUnavailable";
			this.lblDetailsUnavailable.Size = new System.Drawing.Size(644, 290);
			this.lblDetailsUnavailable.TabIndex = 1;
			this.lblDetailsUnavailable.Text = "No data available for selected operation.";
			// 
			// RedoScript
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblDetailsUnavailable);
			this.Controls.Add(this.redoSqlEditor);
			this.Name = "RedoScript";
			this.Size = new System.Drawing.Size(644, 290);
			this.ResumeLayout(false);
		}
	}
}
