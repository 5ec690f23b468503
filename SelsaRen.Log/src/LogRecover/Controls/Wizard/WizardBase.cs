using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.LogRecover.Controls.Wizard
{
    /// <summary>
    /// wizard base class
    /// </summary>
    public class WizardBase : XtraUserControl
    {
        private IContainer components;

        public WizardBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// wizard header text
        /// </summary>
        public virtual string HeaderText
        {
            // Pages that do not override this show an empty header.
            get { return string.Empty; }
        }

        /// <summary>
        /// wizard show next
        /// </summary>
        public virtual bool ShowNext
        {
            get { return true; }
        }

        /// <summary>
        /// wizard model
        /// </summary>
        protected WizardModel Model { get; private set; }

        /// <summary>
        /// initilize wizard model
        /// </summary>
        /// <param name="model"> wozard model</param>
        public void InitializeModel(WizardModel model)
        {
            // Model is set before Initialize runs, so overrides of Initialize can read Model.
            this.Model = model;
            this.Initialize();
        }

        /// <summary>
        /// validate and save data
        /// </summary>
        /// <returns></returns>
        public virtual bool ValidateAndSaveData()
        {
            // By default a page accepts its input, so navigation is never blocked.
            return true;
        }

        /// <summary>
        /// beging override 
        /// </summary>
        protected virtual void Initialize()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // components is null unless designer-added components created it.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Name = "WizardBase";
            this.ResumeLayout(false);
        }
    }
}
