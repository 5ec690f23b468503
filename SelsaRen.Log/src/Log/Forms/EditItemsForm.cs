using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Log.Properties;

namespace SelsaRen.Log.Forms
{
    /// <summary>
    /// Edits a list of values (server process IDs, transaction descriptions): a value is typed or picked from the known
    /// ones and added; the selected value is removed. OK writes the list back.
    /// </summary>
    public class EditItemsForm : DevExpress.XtraEditors.XtraForm
    {
        private readonly Label lblNewItem = new Label { Dock = DockStyle.Top, Height = 20, Name = "lblNewItem" };
        private readonly ComboBox cmbNewItem = new ComboBox { Dock = DockStyle.Fill, Name = "cmbNewItem" };
        private readonly Label lblItems = new Label { Dock = DockStyle.Top, Height = 20, Name = "lblItems" };
        private readonly ListBox lstItems = new ListBox { Dock = DockStyle.Fill, Name = "lstItems" };
        private bool m_numeric;

        public EditItemsForm()
        {
            ClientSize = new Size(360, 400);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            var btnAdd = new Button { Text = GuiStrings.Add, Dock = DockStyle.Right, Name = "btnAdd" };
            var newItem = new Panel { Dock = DockStyle.Top, Height = 26, Padding = new Padding(0, 0, 0, 2) };
            newItem.Controls.AddRange(new Control[] { cmbNewItem, btnAdd });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            var btnCancel = new Button { Text = GuiStrings.Cancel, DialogResult = DialogResult.Cancel, Name = "btnCancel" };
            var btnOk = new Button { Text = GuiStrings.OK, DialogResult = DialogResult.OK, Name = "btnOk" };
            var btnRemove = new Button { Text = GuiStrings.Remove, Name = "btnRemove" };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk, btnRemove });
            var content = new Panel { Dock = DockStyle.Fill, Padding = new Padding(6) };
            content.Controls.AddRange(new Control[] { lstItems, lblItems, newItem, lblNewItem });
            Controls.Add(content);
            Controls.Add(buttons);
            CancelButton = btnCancel;

            btnAdd.Click += (s, e) => AddItem();
            btnRemove.Click += (s, e) =>
            {
                if (lstItems.SelectedIndex >= 0)
                    lstItems.Items.RemoveAt(lstItems.SelectedIndex);
            };
            cmbNewItem.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    AddItem();
                    e.SuppressKeyPress = true;
                }
            };
            // Numbers only: other keys than digits are not typed.
            cmbNewItem.KeyPress += (s, e) => e.Handled = m_numeric && !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
        }

        /// <summary>
        /// Shows the items under the column caption, with the prompt for a new one and the known values to pick from
        /// (null for none); numeric lets only digits be typed. On OK the items are replaced by the edited list and true
        /// is returned.
        /// </summary>
        public bool ShowDialog(ICollection<string> items, string columnCaption, string newItemText, string caption, bool numeric,
            IEnumerable<string> knownItems)
        {
            Text = caption;
            lblItems.Text = columnCaption;
            lblNewItem.Text = newItemText;
            m_numeric = numeric;
            cmbNewItem.Items.Clear();
            if (knownItems != null)
                cmbNewItem.Items.AddRange(knownItems.Cast<object>().ToArray());
            lstItems.Items.Clear();
            lstItems.Items.AddRange(items.Cast<object>().ToArray());
            if (ShowDialog() != DialogResult.OK)
                return false;
            AddItem();
            items.Clear();
            foreach (string item in lstItems.Items)
                items.Add(item);
            return true;
        }

        private void AddItem()
        {
            string item = cmbNewItem.Text.Trim();
            if (item.Length > 0 && !lstItems.Items.Contains(item))
                lstItems.Items.Add(item);
            cmbNewItem.Text = string.Empty;
        }
    }
}
