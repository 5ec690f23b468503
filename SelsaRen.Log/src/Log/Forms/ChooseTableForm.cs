using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Engine;
using SelsaRen.Log.Classes.Data;
using SelsaRen.Log.Properties;

namespace SelsaRen.Log.Forms
{
    /// <summary>
    /// Chooses the tables whose operations the grid shows: the tables the audit read are listed, the chosen ones
    /// checked. After OK, SelectedTables holds the checked tables.
    /// </summary>
    public class ChooseTableForm : DevExpress.XtraEditors.XtraForm
    {
        private readonly CheckedListBox lstTables = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, Name = "lstTables" };

        public ChooseTableForm()
        {
            ClientSize = new Size(420, 480);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            var btnCancel = new Button { Text = GuiStrings.Cancel, DialogResult = DialogResult.Cancel, Name = "btnCancel" };
            var btnOk = new Button { Text = GuiStrings.OK, DialogResult = DialogResult.OK, Name = "btnOk" };
            var btnAll = new Button { Text = GuiStrings.All, Name = "btnAll" };
            var btnNone = new Button { Text = GuiStrings.None, Name = "btnNone" };
            btnAll.Click += (s, e) => CheckAll(true);
            btnNone.Click += (s, e) => CheckAll(false);
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk, btnNone, btnAll });
            Controls.Add(lstTables);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public IEnumerable<TableNameWrapper> SelectedTables
        {
            get { return lstTables.CheckedItems.Cast<TableNameWrapper>(); }
        }

        /// <summary>
        /// Lists the tables whose ids the audit passed (every table when tableIds is null), checks the selected ones and
        /// shows the dialog. True when it is closed with OK.
        /// </summary>
        public bool ShowDialog(ReadOnlyCollection<TableName> tableNames, int[] tableIds, ReadOnlyCollection<TableNameWrapper> selectedTables)
        {
            lstTables.Items.Clear();
            foreach (TableName table in tableNames.Where(t => tableIds == null || tableIds.Contains(t.Id)))
                lstTables.Items.Add(new TableNameWrapper(table), selectedTables.Any(t => t.Id == table.Id));
            return ShowDialog() == DialogResult.OK;
        }

        private void CheckAll(bool value)
        {
            for (int i = 0; i < lstTables.Items.Count; i++)
                lstTables.SetItemChecked(i, value);
        }
    }
}
