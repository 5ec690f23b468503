/*
 * Accordion control that swallows right mouse button presses so the base accordion never handles
 * them; every other button passes through to the base control unchanged.
 */
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;

namespace SelsaRen.Log.Controls.Options
{
    public class CustomAccordionControl : AccordionControl
    {
        #region Constructors

        public CustomAccordionControl()
        {
        }

        #endregion

        #region Methods

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Returning before the base call skips all of the base control's mouse-down handling
            // for right clicks.
            if (e.Button == MouseButtons.Right)
                return;

            base.OnMouseDown(e);
        }

        #endregion
    }
}
