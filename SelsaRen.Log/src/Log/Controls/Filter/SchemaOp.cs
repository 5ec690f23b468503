/*
 * Shows the DDL operation types in a checkbox grid and keeps the grid's row selection in step with
 * Model.Project.GridFilter.SchemaOperationsFilter in both directions. ControlInitialize builds the
 * row list from a fixed catalog, trimmed to the types that
 * Model.Project.LogFilter.DdlOperationTypesToPass allows, and then copies the filter's flags into
 * the selection. When the user ticks rows, gridViewDdlOperations_SelectionChanged writes the flags
 * back into the filter. UpdateDdlSelections and the grouping handlers unhook that handler while
 * the selection is changed in code, so those changes are not written back. The three grouping
 * buttons regroup the rows by object type or operation group, or not at all.
 */
using SelsaRen.Common.DdlAuditing;

using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Data;
using SelsaRen.Log.Controls.DdlParts;
using SelsaRen.Log.Forms;

using SelsaRen.Common.UI;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.ViewInfo;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using SelsaRen.Log.Controls.SearchObjects;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using System.Linq;
using System.ComponentModel;

namespace SelsaRen.Log.Controls.Filter
{
    /// <summary>
    /// Control that user can use to filter data by Data definition operation
    /// </summary>
    public partial class SchemaOp : BaseFilterControls
    {

        /// <summary>
        /// Bound to the grid once, in the constructor. InitOperations clears and refills this same
        /// instance, so the binding stays valid, but the grid only shows the new contents after
        /// RefreshDataSource.
        /// </summary>
        List<OperationRow> m_ddlDataSource = new List<OperationRow>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SchemaOp"/> class.
        /// </summary>
        public SchemaOp()
        {
            // Builds every designer control, so it must run before any member below touches them.
            InitializeComponent();

            // Passes the designer width of 24 through GetSizeDpiScaled, so the checkbox column
            // keeps its proportion on high-DPI screens.
            gridViewDdlOperations.OptionsSelection.CheckBoxSelectorColumnWidth = SelsaRen.Log.Classes.Utils.GetSizeDpiScaled(gridViewDdlOperations.OptionsSelection.CheckBoxSelectorColumnWidth);

            SetIcons();

            //bind the DDL operation data source
            gridDdlOperations.DataSource = m_ddlDataSource;
        }

        /// <summary>
        /// Initialize the TabItem control
        /// </summary>
        /// <param name="model">Current model object</param>
        public override void ControlInitialize(FilterViewModel model)
        {
            // InitOperations and the data binding below both read Model, so the base
            // initialization comes first.
            base.ControlInitialize(model);
            // The row list has to be filled before InitDataDefinitionFilter refreshes the grid and
            // reads selections from it.
            InitOperations();
            InitDataDefinitionFilter();

            // Keeps the link label's text tied to DdlObjectsFormatted, which summarizes the chosen
            // schema objects.
            lnkObjects.DataBindings.Add("Text", Model, "DdlObjectsFormatted");
            // The handler only reacts to "AllInstance"; every other property change on the grid
            // filter is ignored.
            Model.GridFilter.PropertyChanged += Model_PropertyChanged;
        }

        /// <summary>
        /// Initialize the filter tab content
        /// </summary>
        public void InitDataDefinitionFilter()
        {
            // A plain List gives no change notifications, so the grid has to be told to reread the
            // rows.
            gridDdlOperations.RefreshDataSource();
            gridViewDdlOperations.BestFitColumns();
            gridViewDdlOperations.ExpandAllGroups();
            // Runs after the refresh and expand so row handles point at the current rows when the
            // selection is applied.
            UpdateDdlSelections();
        }

        private void btnGrouping_CheckedChanged(object sender, EventArgs e)
        {
            // Removes every existing grouping first, so at most one column ends up with GroupIndex
            // 0. The buttons share GroupIndex 1, which makes them exclusive, so this handler fires
            // for the button being unchecked as well as the one being checked. Each call reads
            // only the current Checked states, so the final call leaves the right grouping. When
            // "None" is checked, neither branch runs and the grid stays ungrouped.
            gridViewDdlOperations.ClearGrouping();

            if (btnGroupByObject.Checked)
                colDdlObjectType.GroupIndex = 0;
            else if (btnGroupByOperation.Checked)
                colDdlOperationGroup.GroupIndex = 0;

            // The grouping columns are hidden even when grouped; their value shows in the group
            // row, which GroupFormat "[#image]{1}" draws.
            colDdlOperationGroup.Visible = false;
            colDdlObjectType.Visible = false;

            gridViewDdlOperations.ExpandAllGroups();
        }

        [SuppressMessage("ReSharper", "PossibleNullReferenceException", Justification = "Verdified")]
        private void gridViewDdlOperations_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Only the operation-name cell is changed: the row's image is set as the context image
            // of the text editor, so it is drawn next to the name.
            if (e.Column.FieldName == "Name")
            {
                GridCellInfo info = e.Cell as GridCellInfo;
                OperationRow row = gridViewDdlOperations.GetRow(e.RowHandle) as OperationRow;
                // Group rows have no OperationRow behind them, so GetRow returns null for them and
                // they are skipped.
                if (row != null)
                {
                    (info.ViewInfo as TextEditViewInfo).ContextImage = row.Image;
                }
            }
        }

        private void gridViewDdlOperations_EndGrouping(object sender, EventArgs e)
        {
            // Grouping rebuilds the row handles, so the selection is reapplied from the filter.
            // This also reattaches the SelectionChanged handler that StartGrouping removed.
            UpdateDdlSelections();
        }

        private void gridViewDdlOperations_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Walks the data-source indexes, not the visible rows, and maps each index to its
            // current row handle with GetRowHandle. This reaches every operation whatever the
            // grouping or collapse state.
            for (int i = 0; i < m_ddlDataSource.Count; i++)
            {
                int rowHandle = gridViewDdlOperations.GetRowHandle(i);
                OperationRow ddlTypeRow = gridViewDdlOperations.GetRow(rowHandle) as OperationRow;
                // Only flags that differ from the grid are written, so operations the user did not
                // touch are left alone.
                if (ddlTypeRow != null && Model.Project.GridFilter.SchemaOperationsFilter[ddlTypeRow.DdlOperationType] != gridViewDdlOperations.IsRowSelected(rowHandle))
                    Model.Project.GridFilter.SchemaOperationsFilter[ddlTypeRow.DdlOperationType] = gridViewDdlOperations.IsRowSelected(rowHandle);
            }
        }

        private void gridViewDdlOperations_StartGrouping(object sender, EventArgs e)
        {
            // Stops the selection changes made during regrouping from being saved into the filter.
            // UpdateDdlSelections, called from EndGrouping, subscribes the handler again.
            gridViewDdlOperations.SelectionChanged -= gridViewDdlOperations_SelectionChanged;
        }

        private void InitOperations()  
        {
            // Clearing first means a second call rebuilds the list instead of adding duplicate
            // rows.
            m_ddlDataSource.Clear();
            // Each row pairs an operation type with its operation group and object type, which are
            // the values shown by the two grouping columns. The order of the calls is the order of
            // the rows when nothing is grouped.
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.ALTER_FUNCTION, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Function));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.ALTER_PROCEDURE, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Procedure));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.ALTER_SEQUENCE, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Sequence));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.ALTER_TRIGGER, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Trigger));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.ALTER_VIEW, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.View));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.ALTER_TABLE, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Table));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CREATE_CHECK_CONSTRAINT, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.CheckConstraint));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CREATE_DEFAULT, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Default));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CREATE_DEFAULT_CONSTRAINT, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.DefaultConstraint));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CREATE_FOREIGN_KEY, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.ForeignKey));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CREATE_FUNCTION, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Function));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CREATE_INDEX, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Index));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CREATE_PRIMARY_KEY, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.PrimaryKey));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CREATE_PROCEDURE, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Procedure));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CREATE_RULE, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Rule));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CREATE_SCHEMA, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Schema));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CREATE_SEQUENCE, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Sequence));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CREATE_STATISTICS, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Statistics));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CREATE_TABLE, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Table));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CREATE_TRIGGER, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Trigger));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CREATE_TYPE, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Type));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CREATE_VIEW, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.View));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DROP_CHECK_CONSTRAINT, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.CheckConstraint));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DROP_DEFAULT, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Default));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DROP_DEFAULT_CONSTRAINT, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.DefaultConstraint));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DROP_FOREIGN_KEY, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.ForeignKey));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DROP_FUNCTION, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Function));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DROP_INDEX, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Index));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DROP_PRIMARY_KEY, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.PrimaryKey));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DROP_PROCEDURE, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Procedure));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DROP_RULE, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Rule));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DROP_SCHEMA, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Schema));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DROP_SEQUENCE, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Sequence));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DROP_STATISTICS, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Statistics));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DROP_TABLE, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Table));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DROP_TRIGGER, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Trigger));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DROP_TYPE, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Type));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DROP_VIEW, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.View));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.RENAME_TRIGGER, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.Trigger));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.GRANT_STATEMENT, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.Permissions));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.REVOKE_STATEMENT, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.None));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DENY_STATEMENT, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.Permissions));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.RENAME_INDEX, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.Index));

            // Removes the operations that the log filter does not pass. The index only moves on
            // when a row is kept, because Remove shifts later rows down. For example, if rows 0
            // and 1 are both excluded, removing row 0 moves the old row 1 into index 0, and index
            // 0 is checked again.
            for (int i = 0; i < m_ddlDataSource.Count;)
            {
                if (!Model.Project.LogFilter.DdlOperationTypesToPass.Contains(m_ddlDataSource[i].DdlOperationType))
                {
                    m_ddlDataSource.Remove(m_ddlDataSource[i]);
                }
                else
                {
                    i++;
                }
            }
        }

        private void lnkObjects_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // The dialog gets the available objects and the current excluded set, and is disposed
            // when the using block ends.
            using (ChooseObjectsForm frmDdlObjects = new ChooseObjectsForm(Model.DdlObjects, Model.GridFilter.SchemaOperationsFilter.ExcludedSchemaObjects))
            {
                if (frmDdlObjects.ShowDialog() == DialogResult.OK)
                {
                    // On OK the code does not assign ExcludedSchemaObjects itself. It only raises
                    // the change notification for that property, so that listeners pick up the
                    // edited exclusions.
                    Model.GridFilter.SchemaOperationsFilter.OnPropertyChanged(Classes.Utils.PropName<SchemaOperationOptions>(f => f.ExcludedSchemaObjects));
                }
            }
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // On "AllInstance" the grid selection is reloaded from the filter, and the link text
            // is refreshed directly as well as through its binding.
            switch (e.PropertyName)
            {
                case "AllInstance":
                    {
                        UpdateDdlSelections();
                        lnkObjects.Text = Model.DdlObjectsFormatted;
                        break;
                    }
            }
        }

        /// <summary>
        /// Setting icons
        /// </summary>
        private void SetIcons()
        {
            // Each grouping button gets its icon from the shared Icons set, formatted for a
            // button.
            btnGroupByOperation.ImageOptions.Image = Icons.GroupByOperation.Button();
            btnNoGrouping.ImageOptions.Image = Icons.GroupByNone.Button();
            btnGroupByObject.ImageOptions.Image = Icons.GroupByObject.Button();
        }

        /// <summary>
        /// Update DDL selections
        /// </summary>
        private void UpdateDdlSelections()
        {
            // Selecting rows in code would otherwise call the SelectionChanged handler and write
            // every row back into the filter. Removing a handler that is not attached does
            // nothing, so this also covers the detach made by StartGrouping. The single add at the
            // end then leaves exactly one subscription.
            gridViewDdlOperations.SelectionChanged -= gridViewDdlOperations_SelectionChanged;
            // Clears the selection before the loop, so every row, including any row not reached by
            // the loop, starts unselected.
            gridViewDdlOperations.ClearSelection();

            for (int i = 0; i < m_ddlDataSource.Count; i++)
            {
                int rowHandle = gridViewDdlOperations.GetRowHandle(i);
                OperationRow ddlTypeRow = gridViewDdlOperations.GetRow(rowHandle) as OperationRow;
                if (ddlTypeRow != null)
                {
                    // The filter's indexer gives the stored flag for one operation type, and the
                    // row is selected or unselected to match it.
                    if (Model.Project.GridFilter.SchemaOperationsFilter[ddlTypeRow.DdlOperationType])
                        gridViewDdlOperations.SelectRow(rowHandle);
                    else
                        gridViewDdlOperations.UnselectRow(rowHandle);
                }
            }

            gridViewDdlOperations.SelectionChanged += gridViewDdlOperations_SelectionChanged;
        }
    }
}
