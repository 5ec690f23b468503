using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>Turns a grid into a pick list: a check box per row and one in the header for all.</summary>
    public static class SelectionGrid
    {
        public static void SetupSelectionGrid(GridControl grid)
        {
            var view = (GridView)grid.MainView;
            view.OptionsSelection.MultiSelect = true;
            view.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            view.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DefaultBoolean.True;
        }
    }
}
