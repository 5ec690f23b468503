/*
 * Wraps a value of any type together with a read-write selected flag, so a list can carry which of
 * its items are chosen; both can be changed after construction.
 */
namespace SelsaRen.Log.Gui.Classes
{
    public class SelectedItem<TItem>
    {
        private bool m_selected;
        private TItem m_item;
        public SelectedItem(bool selected, TItem item)
        {
            m_selected = selected;
            m_item = item;
        }

        public bool Selected
        {
            get
            {
                return m_selected;
            }

            set
            {
                m_selected = value;
            }
        }

        public TItem Item
        {
            get
            {
                return m_item;
            }

            set
            {
                m_item = value;
            }
        }
    }
}
