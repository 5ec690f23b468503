namespace SelsaRen.Log.Gui.Controls.GridDetails
{
    partial class UndoScript
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.undoSqlEditor = new SelsaRen.Common.UI.Controls.SqlEditor();
            this.lblDetailsUnavailable = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // undoSqlEditor
            // 
            this.undoSqlEditor.CurrentLineNumber = 0;
            this.undoSqlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.undoSqlEditor.File = null;
            this.undoSqlEditor.FirstVisibleLineIndex = 0;
            this.undoSqlEditor.HandleInputLineCollectionChange = true;
            this.undoSqlEditor.HighlightLineWithChanges = true;
            this.undoSqlEditor.Location = new System.Drawing.Point(0, 0);
            this.undoSqlEditor.Name = "undoSqlEditor";
            this.undoSqlEditor.ReadOnly = true;
            this.undoSqlEditor.SelectedText = "";
            this.undoSqlEditor.Size = new System.Drawing.Size(644, 290);
            this.undoSqlEditor.SyntaxHighlighting = true;
            this.undoSqlEditor.TabIndex = 0;
            // 
            // lblDetailsUnavailable
            // 
            this.lblDetailsUnavailable.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblDetailsUnavailable.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDetailsUnavailable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDetailsUnavailable.Location = new System.Drawing.Point(0, 0);
            this.lblDetailsUnavailable.Name = "lblDetailsUnavailable";
            this.lblDetailsUnavailable.Size = new System.Drawing.Size(644, 290);
            this.lblDetailsUnavailable.TabIndex = 1;
            this.lblDetailsUnavailable.Text = "No data available for selected operation.";
            // 
            // UndoScript
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblDetailsUnavailable);
            this.Controls.Add(this.undoSqlEditor);
            this.Name = "UndoScript";
            this.Size = new System.Drawing.Size(644, 290);
            this.ResumeLayout(false);

        }

        #endregion

        private SelsaRen.Common.UI.Controls.SqlEditor undoSqlEditor;
        private DevExpress.XtraEditors.LabelControl lblDetailsUnavailable;
    }
}
