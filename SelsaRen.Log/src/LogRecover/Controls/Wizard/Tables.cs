/*
 * Shows the model's tables in a checkbox-selection grid and saves the ids of the checked tables to
 * the recover project. Initialize refills m_tables from Model.TableNames, refreshes the grid bound
 * to that list and checks every row. ValidateAndSaveData rejects an empty selection and otherwise
 * replaces SelectedTables with the ids of the selected rows. Each selection change calls
 * ShowWarning, which shows the warning label while any row is left unchecked. Clicking a data cell
 * toggles that row's selection, so a row can be checked without hitting the checkbox column.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Properties;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using SelsaRen.Common.UI;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Skins;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout.Utils;

namespace SelsaRen.LogRecover.Controls.Wizard
{
    /// <summary>
    /// Tables control of the Wizard control
    /// </summary>
    public partial class Tables : WizardBase
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public Tables()
        {
            InitializeComponent();
            // SetupSelectionGrid, called next, sets this width again to the scaled value of 24, so
            // its value is the one in effect.
            this.gridViewUserTables.OptionsSelection.CheckBoxSelectorColumnWidth = Utils.GetSizeDpiScaled(this.gridViewUserTables.OptionsSelection.CheckBoxSelectorColumnWidth);
            SetIcons();
            SetupSelectionGrid();
            ApplyUILanguage();
            // The grid stays bound to this same list instance; Initialize clears and refills it in
            // place and then calls RefreshDataSource, so replacing the list would leave the grid
            // showing the old one.
            gridUserTables.DataSource = m_tables;
        }

        public override string HeaderText
        {
            get { return GuiStrings.HeaderTextTables; }
        }

        /// <summary>
        /// validate and save data
        /// </summary>
        /// <returns>if succeed return true otherwise false</returns>
        public override bool ValidateAndSaveData()
        {
            // With nothing checked the wizard cannot move on, and SelectedTables keeps its earlier
            // contents.
            if (gridViewUserTables.SelectedRowsCount == 0)
            {
                MetroMessage.Warning(this, GuiStrings.AtLeastOneTableMustBeSelected, MessageBoxButtons.OK);
                return false;
            }
            // Clearing before adding makes the saved ids match the current checks exactly, with no
            // ids left over from an earlier pass.
            this.Model.RecoverProject.SelectedTables.Clear();
            foreach (var selectedRow in gridViewUserTables.GetSelectedRows())
            {
                // A handle that does not map to a TableRow gives null and is skipped, so only real
                // table rows add an id.
                TableRow row = gridViewUserTables.GetRow(selectedRow) as TableRow;
                if (row != null)
                {
                    this.Model.RecoverProject.SelectedTables.Add(row.TableId);
                }
            }
            return true;
        }

        /// <summary>
        /// Initialize the control values
        /// </summary>
        protected override void Initialize()
        {
            // The filter is cleared before reloading so that SelectAll and the RowCount comparison
            // in ShowWarning cover every table and not just a filtered subset.
            gridViewUserTables.ActiveFilter.Clear();
            m_tables.Clear();
            foreach (SelsaRen.Engine.TableName tableName in Model.TableNames)
            {
                m_tables.Add(new TableRow(tableName.Name, tableName.Schema, tableName.Id));
            }

            gridUserTables.RefreshDataSource();
            gridViewUserTables.BestFitColumns();
            colUserSchema.BestFit();

            //After initialize all objects are selected
            gridViewUserTables.ClearSelection();
            // Every table starts checked, so the warning stays hidden until the user unchecks a
            // row.
            gridViewUserTables.SelectAll();
        }

        private void ApplyUILanguage()
        {
            lblWarningText.Text = GuiStrings.WarningDeselectingTables;
        }

        /// <summary>
        /// Selection changed event handler - single or multi check boxes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridViewUserTables_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ShowWarning();
        }

        private void SelectionGrid_Click(object sender, EventArgs e)
        {
            try
            {
                if (!(sender is GridView grid))
                {
                    return;
                }

                // The Click event carries no position, so the current mouse position is turned
                // into grid coordinates to find what was clicked.
                var hitInfo = grid.CalcHitInfo(grid.GridControl.PointToClient(Control.MousePosition));
                // Only clicks on a cell of a data row go on; headers and empty space are ignored.
                if (!hitInfo.InDataRow || !hitInfo.IsValid || !hitInfo.InRowCell)
                {
                    return;
                }
                // The checkbox column toggles the row by itself, and toggling here as well would
                // undo that click.
                if (hitInfo.Column.Caption.Equals("Selection")) // skip selection column
                {
                    return;
                }
                //Clicking on a row should toggle a selection
                if (grid.IsRowSelected(grid.FocusedRowHandle))
                {
                    grid.UnselectRow(grid.FocusedRowHandle);
                }
                else
                {
                    grid.SelectRow(grid.FocusedRowHandle);
                }
            }
            catch (Exception er)
            { }
        }

        /// <summary>
        /// Selection grid custom draw cell event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SelectionGrid_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            GridView grid = sender as GridView;
            if (grid == null)
            {
                return;
            }
            GridCellInfo cell = e.Cell as GridCellInfo;
            cell.Appearance.Options.UseBackColor = true;
            Skin skin = CommonSkins.GetSkin(grid.GridControl.LookAndFeel);
            // Every cell is painted with the skin's window color, and the designer makes selected
            // rows transparent, so the checkbox is the only sign that a row is selected.
            cell.Appearance.BackColor = skin.TranslateColor(SystemColors.Window);
        }

        private void SetIcons()
        {
            this.lblWarningText.Appearance.Image = Icons.Warning.Small();
        }

        private void SetupSelectionGrid()
        {
            GridView view = this.gridViewUserTables;
            view.FocusRectStyle = DrawFocusRectStyle.None;
            view.OptionsMenu.EnableColumnMenu = false;
            view.OptionsMenu.EnableFooterMenu = false;
            view.OptionsMenu.EnableGroupPanelMenu = false;
            view.OptionsCustomization.AllowFilter = false;
            view.OptionsCustomization.AllowSort = true;
            view.OptionsSelection.CheckBoxSelectorColumnWidth = Utils.GetSizeDpiScaled(24);
            view.OptionsSelection.EnableAppearanceFocusedCell = false;
            view.OptionsSelection.EnableAppearanceFocusedRow = false;
            view.OptionsSelection.EnableAppearanceHideSelection = true;
            view.OptionsSelection.MultiSelect = true;
            view.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            view.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;
            view.OptionsSelection.UseIndicatorForSelection = false;
            view.OptionsView.ShowGroupPanel = false;
            view.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            view.OptionsView.ShowIndicator = false;
        }

        private void ShowWarning()
        {
            // RowCount is the number of rows the view shows. For example, with 10 rows and 9
            // checked the counts differ and the warning shows; with 10 of 10 checked it is hidden.
            this.layoutWarning.Visibility = gridViewUserTables.SelectedRowsCount == gridViewUserTables.RowCount
                ? LayoutVisibility.Never
                : LayoutVisibility.Always;            
        }
    }
}
