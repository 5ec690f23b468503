/*
 * A filter panel shows the DDL operation types as a checkbox grid and keeps each row's checked
 * state in step with Model.Project.GridFilter.SchemaOperationsFilter in both directions.
 * ControlInitialize builds the rows, keeping only types the log filter passes, then refreshes the
 * grid and copies the stored flags into the selection. UpdateDdlSelections pushes model to grid
 * with the SelectionChanged handler detached, and that handler pushes grid to model. The grouping
 * buttons regroup the rows; StartGrouping detaches the handler, and EndGrouping restores the
 * selection and reattaches it. The hyperlink opens an object chooser and then reports a change to
 * ExcludedSchemaObjects.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Classes.Data;
using SelsaRen.Log.Gui.Controls.DdlParts;
using System.Collections.Generic;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Log.Gui.Forms;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace SelsaRen.Log.Gui.Controls.Filter
{
    public partial class SchemaOp : BaseFilterControls
    {
        /// <summary>
        /// The grid is bound to this one list instance in the constructor, so InitOperations
        /// refills it in place rather than replacing it, and the grid sees the new contents only
        /// after RefreshDataSource.
        /// </summary>
        private List<OperationRow> m_ddlDataSource
            = new List<OperationRow>();

        public SchemaOp()
        {
            InitializeComponent();
            gridDdlOperations.DataSource = m_ddlDataSource;
        }

        public override void ControlInitialize(FilterViewModel model)
        {
            // The base call comes first; everything after it reads Model.
            base.ControlInitialize(model);
            
            //init
            InitOperations();
            // Must follow InitOperations so the grid is refreshed from the refilled list before
            // rows are selected.
            InitDataDefinitionFilter();

            //binding
            lnkObjects.DataBindings.Add("Text", Model, "DdlObjectsFormatted");
            // Model_PropertyChanged reacts only to the "AllInstance" notification from this
            // object.
            Model.GridFilter.PropertyChanged += Model_PropertyChanged;
        }

        public void InitDataDefinitionFilter()
        {
            // Refresh before selecting, because the row handles used by UpdateDdlSelections come
            // from the grid's current data.
            gridDdlOperations.RefreshDataSource();
            gridViewDdlOperations.BestFitColumns();
            gridViewDdlOperations.ExpandAllGroups();
            UpdateDdlSelections();
        }

        private void btnGrouping_CheckedChanged(object sender, EventArgs e)
        {
            // Clearing first leaves at most one grouping column, and the None button leaves the
            // grid ungrouped.
            gridViewDdlOperations.ClearGrouping();
            if (btnGroupByObject.Checked)
            {
                colDdlObjectType.GroupIndex = 0;
            }
            else if (btnGroupByOperation.Checked)
            {
                colDdlOperationGroup.GroupIndex = 0;
            }

            // Clearing grouping can show a formerly grouped column again; hiding both keeps Name
            // as the only displayed column.
            colDdlOperationGroup.Visible = false;
            colDdlObjectType.Visible = false;
            // Newly built groups are expanded so no operation row is hidden.
            gridViewDdlOperations.ExpandAllGroups();
        }

        private void gridViewDdlOperations_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Only the Name column uses the shared text editor, whose single context image is
            // replaced per cell with the row's own image.
            if (e.Column.FieldName == "Name")
            {
                var columnEdit = e.Column.ColumnEdit;
                var cell = e.Cell as GridCellInfo;
                var row = gridViewDdlOperations.GetRow(e.RowHandle) as OperationRow;
                // Group rows have no OperationRow behind their handle, so they keep the default
                // drawing.
                if (row != null)
                {
                    ((TextEditViewInfo)cell.ViewInfo).ContextImage = row.Image;
                }
            }
        }

        private void gridViewDdlOperations_EndGrouping(object sender, EventArgs e)
        {
            // Regrouping rebuilds the rows; this restores the selection from the model and
            // reattaches the SelectionChanged handler removed in StartGrouping.
            UpdateDdlSelections();
        }

        private void gridViewDdlOperations_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // GetRowHandle takes a data source index, so each list entry is visited whatever the
            // grouping or order, e.g. i = 0 is the first row that passed InitOperations.
            for (int i = 0; i < m_ddlDataSource.Count; i++)
            {
                var rowHandle = gridViewDdlOperations.GetRowHandle(i);
                var operationRow = gridViewDdlOperations.GetRow(rowHandle) as OperationRow;
                // Only entries whose stored flag differs from the row's checked state are written.
                if(operationRow != null && Model.Project.GridFilter.SchemaOperationsFilter[operationRow.DdlOperationType] != gridViewDdlOperations.IsRowSelected(rowHandle))
                {
                    Model.Project.GridFilter.SchemaOperationsFilter[operationRow.DdlOperationType] = gridViewDdlOperations.IsRowSelected(rowHandle);
                }
            }
        }

        private void gridViewDdlOperations_StartGrouping(object sender, EventArgs e)
        {
            // Rebuilding groups can raise selection events; without this they would be written
            // into the filter before EndGrouping restores the real selection.
            gridViewDdlOperations.SelectionChanged -= gridViewDdlOperations_SelectionChanged;
        }

        private void InitOperations()
        {
            // Clearing first keeps repeated initialization from adding every row twice.
            m_ddlDataSource.Clear();

            // Rows are added in Alter, Create, Drop, then Other order, each tagged with its
            // operation group and object type for the two grouping modes.
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterFunction, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Function));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterProcedure, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Procedure));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterSequence, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Sequence));

            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterTrigger, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Trigger));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterView, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.View));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterTable, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Table));
          

            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateCheckConstraint, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.CheckConstraint));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateDefault, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Default));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateDefaultConstraint, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.DefaultConstraint));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateForeignKey, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.ForeignKey));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateFunction, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Function));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateIndex, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Index));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreatePrimaryKey, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.PrimaryKey));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateProcedure, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Procedure));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateRule, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Rule));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateSchema, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Schema));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateSequence, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Sequence));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateStatistics, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Statistics));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateTable, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Table));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateTrigger, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Trigger));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateType, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Type));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateView, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.View));



            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropCheckConstraint, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.CheckConstraint));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropDefault, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Default));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropDefaultConstraint, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.DefaultConstraint));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropForeignKey, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.ForeignKey));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropFunction, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Function));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropIndex, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Index));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropPrimaryKey, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.PrimaryKey));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropProcedure, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Procedure));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropRule, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Rule));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropSchema, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Schema));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropSequence, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Sequence));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropStatistics, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Statistics));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropTable, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Table));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropTrigger, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Trigger));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropType, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Type));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropView, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.View));
           

            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.Other, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.Trigger));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.SetNewRoleProperty, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.Permissions));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.SetNewSchemaProperty, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.None));
            m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.SetNewUserProperty, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.Permissions));
            
            // delete if not passing through the filter
            var index = 0;
            // The index advances only when a row is kept, because removing shifts the next row
            // into the same slot; if rows 0 and 1 both fail the check, index stays 0 for both
            // removals.
            while (index < m_ddlDataSource.Count)
            {
                if (!Model.Project.LogFilter.DdlOperationTypesToPass.Contains(m_ddlDataSource[index].DdlOperationType))
                {
                    m_ddlDataSource.Remove(m_ddlDataSource[index]);
                }
                else
                {
                    index++;
                }
            }
        }

        private void lnkObjects_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            // The dialog receives the excluded-objects collection itself, and disposing the form
            // is left to the using block.
            using (var form = new ChooseObjectsForm(Model.DdlObjects, Model.GridFilter.SchemaOperationsFilter.ExcludedSchemaObjects))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The notification is raised only when the dialog returns OK, naming the
                    // property through Utils.PropName rather than a string literal.
                    Model.GridFilter.SchemaOperationsFilter.OnPropertyChanged(Utils.PropName<SchemaOperationOptions>(prop => prop.ExcludedSchemaObjects));
                }
            }
        }

        private void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AllInstance")
            {
                // The selection is rebuilt from the model and the link text is set directly, in
                // addition to the data binding set up in ControlInitialize.
                UpdateDdlSelections();
                lnkObjects.Text = Model.DdlObjectsFormatted;
            }
        }

        private void UpdateDdlSelections()
        {
            // Without detaching, ClearSelection would raise SelectionChanged and write false for
            // every operation into the filter before the loop reselects the stored ones.
            gridViewDdlOperations.SelectionChanged -= gridViewDdlOperations_SelectionChanged;

            gridViewDdlOperations.ClearSelection();
            // Same data-source-index walk as the SelectionChanged handler, so every row's state is
            // taken from the model.
            for (int i = 0; i < m_ddlDataSource.Count; i++)
            {
                var rowHandle = gridViewDdlOperations.GetRowHandle(i);
                var row = gridViewDdlOperations.GetRow(rowHandle) as OperationRow;
                if (row != null)
                {
                    if (Model.Project.GridFilter.SchemaOperationsFilter[row.DdlOperationType])
                    {
                        gridViewDdlOperations.SelectRow(rowHandle);
                    }
                    else
                    {
                        gridViewDdlOperations.UnselectRow(rowHandle);
                    }
                }
            }

            // Because the handler is always removed at the top, a C# removal that finds nothing is
            // a no-op, and this re-adds it exactly once even after StartGrouping has already
            // detached it.
            gridViewDdlOperations.SelectionChanged += gridViewDdlOperations_SelectionChanged;
        }
    }
}
