namespace SelsaRen.Log.Controls.Options
{
    partial class ScriptEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Overrides the <c>Dispose</c> method.
        /// </summary>
        /// <param name="disposing">
        ///  Boolean value that specifies if explicit placement of the object, such as 
        /// in <c>using</c> block has been used.
        /// </param>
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.scriptEditorBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.usrEditors = new SelsaRen.Common.UI.Controls.AxEditors();
            ((System.ComponentModel.ISupportInitialize)(this.scriptEditorBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // scriptEditorBindingSource
            // 
            this.scriptEditorBindingSource.DataSource = typeof(SelsaRen.Log.Classes.ViewModel.OptionsScriptEditorViewModel);
            // 
            // usrEditors
            // 
            this.usrEditors.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.usrEditors.Appearance.Options.UseFont = true;
            this.usrEditors.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.usrEditors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrEditors.Location = new System.Drawing.Point(0, 0);
            this.usrEditors.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.usrEditors.Name = "usrEditors";
            this.usrEditors.Size = new System.Drawing.Size(563, 351);
            this.usrEditors.TabIndex = 4;
            // 
            // ScriptEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.usrEditors);
            this.Name = "ScriptEditor";
            this.Size = new System.Drawing.Size(563, 351);
            ((System.ComponentModel.ISupportInitialize)(this.scriptEditorBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource scriptEditorBindingSource;
        private SelsaRen.Common.UI.Controls.AxEditors usrEditors;
    }
}
