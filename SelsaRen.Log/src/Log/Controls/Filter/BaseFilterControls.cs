namespace SelsaRen.Log.Controls.Filter
{
    /// <summary>Base of the pages of the grid filter panel: each page is bound to the panel's filter view model.</summary>
    public class BaseFilterControls : DevExpress.XtraEditors.XtraUserControl
    {
        public FilterViewModel Model { get; private set; }

        public virtual void ControlInitialize(FilterViewModel model)
        {
            Model = model;
        }
    }
}
