// ===============================================================================
// BaseProjectControl
//
// User control base class. containing model reference
// ===============================================================================

using System.Windows.Forms;

namespace SelsaRen.Log.Controls.Project
{
    /// <summary>
    /// Base control class
    /// </summary>
	public partial class BaseProjectControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region properties

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>The model.</value>
        public ProjectViewModel Model { get; private set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseProjectControl" /> class.
        /// </summary>
        public BaseProjectControl()
        {
            InitializeComponent();
        }

        #region public methods

        /// <summary>
        /// Controls the initialize.
        /// </summary>
        /// <param name="model">The model.</param>
        public virtual void ControlInitialize(ProjectViewModel model)
        {
            // Model has no other setter, so it stays null until this runs. Overrides should call
            // this base method.
            Model = model;
        }
        #endregion
    }
}
