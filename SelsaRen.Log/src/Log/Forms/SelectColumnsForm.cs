/*
 * Builds a checked list of every grid column and ticks those passed in. On OK it maps the checked
 * rows back to columns by index, which relies on the list items and m_columns sharing one order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Properties;

namespace SelsaRen.Log.Forms
{
    /// <summary>Chooses the grid's visible columns, in the grid's column order; at least one must stay.</summary>
    public class SelectColumnsForm : DevExpress.XtraEditors.XtraForm
    {
        private readonly CheckedListBox lstColumns = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, Name = "lstColumns" };
        /// <summary>
        /// Same order as the lstColumns items, so a checked index i names m_columns[i].
        /// </summary>
        private readonly List<OutputColumn> m_columns;

        public SelectColumnsForm(IEnumerable<OutputColumn> visibleColumns)
        {
            // A null argument counts as no visible columns. The set makes the Contains checks
            // below quick.
            var visible = new HashSet<OutputColumn>(visibleColumns ?? Enumerable.Empty<OutputColumn>());
            m_columns = LogGridColumns.AllColumns.ToList();
            foreach (var column in m_columns)
                lstColumns.Items.Add(LogGridColumns.GetColumnName(column), visible.Contains(column));
            // Until OK succeeds, Columns is this passed-in set, whose order is unspecified and
            // which may include columns not in AllColumns.
            Columns = visible.ToList();

            Text = GuiStrings.SelectColumns;
            ClientSize = new Size(320, 440);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            var btnCancel = new Button { Text = GuiStrings.Cancel, DialogResult = DialogResult.Cancel, Name = "btnCancel" };
            var btnOk = new Button { Text = GuiStrings.OK, Name = "btnOk" };
            btnOk.Click += (s, e) =>
            {
                // With nothing checked, the dialog stays open after the warning and Columns is
                // unchanged.
                if (lstColumns.CheckedIndices.Count == 0)
                {
                    SelsaRen.Common.UI.Forms.MetroMessage.Warning(this, GuiStrings.AtLeastOneColumnMustBeSelected);
                    return;
                }
                // Checked indices come in ascending order, so with items A, B, C and C, A checked
                // the result is [A, C].
                Columns = lstColumns.CheckedIndices.Cast<int>().Select(i => m_columns[i]).ToList();
                DialogResult = DialogResult.OK;
            };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });
            Controls.Add(lstColumns);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>The chosen columns, in the grid's column order.</summary>
        public IEnumerable<OutputColumn> Columns { get; private set; }
    }
}
