/*
 * Edits row-level field conditions for a log project in a grid, and moves them between the grid
 * and the project's filter. UpdateUIFromProject fills the table choices from the database and
 * lists each stored group as one line for its root condition, then one line per nested condition.
 * UpdateProjectFromUI turns each grid line back into a comparison item that holds a table id and a
 * 1-based column position. Both methods, and CheckCorrectness, read m_project, so Project has to
 * be set before they run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Properties;

namespace SelsaRen.LogRecover.Controls.Wizard
{
    /// <summary>
    /// Wizard page that keeps only the rows whose field values match conditions: one line per condition (table,
    /// column, comparison, value), joined by AND/OR in order per table, as the command line's /fs switch does.
    /// </summary>
    public class FieldValuesFilter : DevExpress.XtraEditors.XtraUserControl, ILogWizardControl
    {
        /// <summary>
        /// Maps each comparison operator to the text shown in the Operator combo. OperatorOf looks
        /// up by text and UpdateUIFromProject looks up by operator, so each text must stay unique.
        /// </summary>
        private static readonly KeyValuePair<DmlFilterFieldComparisonOperator, string>[] s_operators =
        {
            new KeyValuePair<DmlFilterFieldComparisonOperator, string>(DmlFilterFieldComparisonOperator.Equal, "="),
            new KeyValuePair<DmlFilterFieldComparisonOperator, string>(DmlFilterFieldComparisonOperator.NotEqual, "<>"),
            new KeyValuePair<DmlFilterFieldComparisonOperator, string>(DmlFilterFieldComparisonOperator.GreaterThan, ">"),
            new KeyValuePair<DmlFilterFieldComparisonOperator, string>(DmlFilterFieldComparisonOperator.LessThan, "<"),
            new KeyValuePair<DmlFilterFieldComparisonOperator, string>(DmlFilterFieldComparisonOperator.GreaterThanOrEqual, ">="),
            new KeyValuePair<DmlFilterFieldComparisonOperator, string>(DmlFilterFieldComparisonOperator.LessThanOrEqual, "<="),
            new KeyValuePair<DmlFilterFieldComparisonOperator, string>(DmlFilterFieldComparisonOperator.Like, "LIKE"),
            new KeyValuePair<DmlFilterFieldComparisonOperator, string>(DmlFilterFieldComparisonOperator.IsNull, "IS NULL"),
        };

        private LogProject m_project;
        private DataGridView gridConditions;
        private DataGridViewComboBoxColumn colLogical;
        private DataGridViewComboBoxColumn colTable;
        private DataGridViewTextBoxColumn colColumn;
        private DataGridViewComboBoxColumn colOperator;
        private DataGridViewTextBoxColumn colValue;
        private CheckBox chkMatchCase;
        private Label lblCaption;

        public FieldValuesFilter()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        public LogProject Project
        {
            get { return m_project; }
            set
            {
                m_project = value;
                // A null project leaves the grid showing its previous conditions.
                if (m_project != null)
                    UpdateUIFromProject();
            }
        }

        /// <summary>Every line needs a known table and column; a value is needed except for IS NULL.</summary>
        public bool CheckCorrectness()
        {
            gridConditions.EndEdit();
            // Rows() leaves out the grid's empty new-row placeholder, so a blank trailing line is
            // not reported as an error.
            foreach (DataGridViewRow row in Rows())
            {
                var tableName = row.Cells[colTable.Index].Value as string;
                var column = (row.Cells[colColumn.Index].Value as string ?? string.Empty).Trim();
                // ColumnIndex returns 0 for a name it does not find, so a result below 1 means the
                // column is unknown.
                if (FindTable(tableName) == null || ColumnIndex(FindTable(tableName).Id, column) < 1)
                {
                    // Condition numbers are shown 1-based, so the grid's first line is reported as
                    // condition 1.
                    MetroMessage.Warning(this, string.Format("Unknown table or column in condition {0}.", row.Index + 1), MessageBoxButtons.OK);
                    return false;
                }
                // A value of only spaces passes this check, because only null or empty is
                // rejected.
                if (OperatorOf(row) != DmlFilterFieldComparisonOperator.IsNull && string.IsNullOrEmpty(row.Cells[colValue.Index].Value as string))
                {
                    MetroMessage.Warning(this, GuiStrings.PleaseEnterNonEmptyValue, MessageBoxButtons.OK);
                    return false;
                }
            }
            return true;
        }

        public void UpdateProjectFromUI()
        {
            var items = new List<RowFieldComparisonItem>();
            foreach (DataGridViewRow row in Rows())
            {
                var table = FindTable(row.Cells[colTable.Index].Value as string);
                // A line whose table no longer exists is dropped here without a warning.
                if (table == null)
                    continue;
                // The column name is trimmed but the value is stored as typed. Any logical text
                // other than "OR" becomes And. The one match-case checkbox is applied to every
                // item.
                items.Add(new RowFieldComparisonItem
                {
                    table = table.Id,
                    column = ColumnIndex(table.Id, ((string)row.Cells[colColumn.Index].Value ?? string.Empty).Trim()),
                    comparisonOp = OperatorOf(row),
                    logicalOp = "OR".Equals(row.Cells[colLogical.Index].Value as string) ? DmlFilterFieldLogicalOperator.Or : DmlFilterFieldLogicalOperator.And,
                    value = row.Cells[colValue.Index].Value as string ?? string.Empty,
                    matchCase = chkMatchCase.Checked
                });
            }
            // No condition removes the field filter; the setter groups the conditions by table.
            m_project.LogFilter.RowFieldComparisonItemsToPass = items.Count == 0 ? null : items.ToArray();
            m_project.IsDirty = true;
        }

        public void UpdateUIFromProject()
        {
            // Clearing the rows first keeps a reload from adding to earlier lines. The table list
            // is rebuilt because the combo only accepts names in its Items.
            gridConditions.Rows.Clear();
            colTable.Items.Clear();
            foreach (var table in Tables())
                colTable.Items.Add(table.Name);

            var comparers = m_project.LogFilter.FieldComparerItemsToPass;
            if (comparers == null)
                return;
            foreach (var root in comparers)
            {
                // Each group overwrites the checkbox, so the last group's setting is the one
                // shown.
                chkMatchCase.Checked = root.MatchCase;
                foreach (var comparer in new[] { root }.Concat(root.Conditions))
                {
                    var table = Tables().FirstOrDefault(t => t.Id == comparer.Table);
                    var columns = table == null ? null : m_project.Database.GetTableColumns(table.Id).ToList();
                    // A group's root line is always shown as "AND". Column positions are 1-based:
                    // with three columns, Column 2 shows columns[1].name, while 0 or 5 shows an
                    // empty name.
                    gridConditions.Rows.Add(comparer == root ? "AND" : comparer.LogicalOp == DmlFilterFieldLogicalOperator.Or ? "OR" : "AND",
                        table?.Name,
                        columns != null && comparer.Column >= 1 && comparer.Column <= columns.Count ? columns[comparer.Column - 1].name : string.Empty,
                        s_operators.First(o => o.Key == comparer.ComparisonOp).Value,
                        comparer.Value);
                }
            }
        }

        private IEnumerable<DataGridViewRow> Rows()
        {
            // AllowUserToAddRows keeps an empty editing row at the end of the grid, and this
            // filter skips it.
            return gridConditions.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow);
        }

        /// <summary>The user tables of the session's database, by id and name.</summary>
        private List<TableItem> Tables()
        {
            // A new list is built from the database on every call.
            return m_project.Database.UserTableNames.Select(t => new TableItem { Id = t.Id, Name = t.Name }).ToList();
        }

        private TableItem FindTable(string name)
        {
            return name == null ? null : Tables().FirstOrDefault(t => t.Name == name);
        }

        private class TableItem
        {
            public int Id;
            public string Name;
        }

        /// <summary>1-based position of the column in the table, as the filter counts columns; 0 when unknown.</summary>
        private int ColumnIndex(int tableId, string column)
        {
            // The match ignores case, so "price" among [Id, Name, Price] returns 3.
            var columns = m_project.Database.GetTableColumns(tableId).ToList();
            for (int i = 0; i < columns.Count; i++)
                if (string.Equals(columns[i].name, column, StringComparison.OrdinalIgnoreCase))
                    return i + 1;
            return 0;
        }

        private DmlFilterFieldComparisonOperator OperatorOf(DataGridViewRow row)
        {
            // An empty cell counts as "=", the same default that DefaultValuesNeeded gives new
            // lines.
            var text = row.Cells[colOperator.Index].Value as string ?? "=";
            return s_operators.First(o => o.Value == text).Key;
        }

        private void InitializeComponent()
        {
            lblCaption = new Label { Text = "Show only the rows whose field values match these conditions", AutoSize = true, Dock = DockStyle.Top, Padding = new Padding(0, 0, 0, 8), Font = new System.Drawing.Font("Segoe UI", 12F) };
            chkMatchCase = new CheckBox { Text = GuiStrings.MatchCase, AutoSize = true, Dock = DockStyle.Bottom, Name = "chkMatchCase" };
            colLogical = new DataGridViewComboBoxColumn { HeaderText = "And/Or", Name = "colLogical", Width = 70 };
            colLogical.Items.AddRange("AND", "OR");
            colTable = new DataGridViewComboBoxColumn { HeaderText = "Table", Name = "colTable", Width = 180 };
            colColumn = new DataGridViewTextBoxColumn { HeaderText = "Column", Name = "colColumn", Width = 120 };
            colOperator = new DataGridViewComboBoxColumn { HeaderText = "Operator", Name = "colOperator", Width = 80 };
            colOperator.Items.AddRange(s_operators.Select(o => (object)o.Value).ToArray());
            colValue = new DataGridViewTextBoxColumn { HeaderText = GuiStrings.Value, Name = "colValue", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
            gridConditions = new DataGridView { Dock = DockStyle.Fill, Name = "gridConditions", AllowUserToAddRows = true, AllowUserToDeleteRows = true, RowHeadersWidth = 24 };
            gridConditions.Columns.AddRange(colLogical, colTable, colColumn, colOperator, colValue);
            gridConditions.DefaultValuesNeeded += (s, e) =>
            {
                e.Row.Cells[colLogical.Index].Value = "AND";
                e.Row.Cells[colOperator.Index].Value = "=";
            };
            SuspendLayout();
            Controls.Add(gridConditions);
            Controls.Add(chkMatchCase);
            Controls.Add(lblCaption);
            Name = "FieldValuesFilter";
            Size = new System.Drawing.Size(629, 583);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
