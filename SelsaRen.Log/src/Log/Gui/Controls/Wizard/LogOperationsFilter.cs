/*
 * A wizard page that lets the user choose which DML and DDL operation types the project's log
 * filter lets through, by selecting rows in two grids. The chosen operations are held only as grid
 * row selection. InitOperations builds a fixed list of 42 DDL rows and 3 DML rows, and both lists
 * are bound once in the constructor. Setting Project, or calling UpdateUIFromProject, turns the
 * filter's lists into row selection. UpdateProjectFromUI turns the selection back into filter
 * lists and stores null when every row is chosen. The Group by buttons regroup the DDL grid, and
 * the StartGrouping and EndGrouping handlers save and reapply the selection around each regroup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Common.Misc;
using SelsaRen.Log.Gui.Controls.DdlParts;
using SelsaRen.Log.Gui.Properties;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using OperationObjectType = SelsaRen.Log.Gui.Classes.OperationObjectTypeEnum;
using SelsaRen.Common.UI.Forms;
using System.Windows.Forms;
using SelsaRen.Log.Gui.Classes;

namespace SelsaRen.Log.Gui.Controls.Wizard
{
    public partial class LogOperationsFilter : XtraUserControl, ILogWizardControl
	{
		/// <summary>
		/// List of Data Definition operation for saving user selection before grouping
		/// </summary>
		private List<DdlOperationTypes> m_ddlBeforeGrouping = new List<DdlOperationTypes>();

		/// <summary>
		/// Link to active project
		/// </summary>
		private LogProject m_project;

		/// <summary>
		/// List of operation for data source in Data Definition data grid
		/// </summary>
		private List<OperationRow> m_ddlDataSource = new List<OperationRow>();

		/// <summary>
		/// List of operations for data source in Data Modifications data grid
		/// </summary>
		private List<OperationRow> m_dmlDataSource = new List<OperationRow>();

		/// <summary>
		/// Property for storing information is warning message visible
		/// </summary>
		private bool m_warningVisible = true;

		/// <summary>
		/// Constructor
		/// </summary>
		public LogOperationsFilter()
		{
			// InitializeComponent must run first because ApplyUILanguage writes to
			// lblWarningMessage. InitOperations then fills both lists before they are bound as
			// data sources below.
			InitializeComponent();            
            ApplyUILanguage();
            InitOperations();

			// The grids are bound to the lists themselves. Any later change to the lists shows
			// only after RefreshDataSource, as the Init methods call it.
			gridDdlOperations.DataSource = m_ddlDataSource;
			gridDmlOperations.DataSource = m_dmlDataSource;

            SelectionGrid.SetupSelectionGrid(gridDmlOperations);
            SelectionGrid.SetupSelectionGrid(gridDdlOperations);
		}

		/// <summary>
        /// Get or set project that currently active in GUI
		///</summary>
		[Browsable(false)]
		public LogProject Project
		{
			get { return m_project; }
			// A null project is stored but leaves the current grid selection unchanged. A non-null
			// project loads both filter lists into the selection straight away, and a null filter
			// list selects every row.
			set
			{
				m_project = value;

                if (m_project != null)
                {
                    InitDataModificationOperationFilter(m_project.LogFilter.OperationTypesToPass);
                    InitDataDefinitionOperationFilter(m_project.LogFilter.DdlOperationTypesToPass);
                }
			}
		}
		
		/// <summary>
        /// Get selected DDL operations
		///</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ReadOnlyCollection<DdlOperationTypes> DdlOperationTypesToPass
		{
			get
			{
				// Built afresh from the current DDL grid selection on each read, so the returned
				// collection is a snapshot that later clicks do not change.
				return GetSelectedDdlOperations().AsReadOnly();
            }
		}

		/// <summary>
        /// Get selected DML operations
		///</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ReadOnlyCollection<DmlOperationType> DmlOperationTypesToPass
		{
			get
			{
				return GetSelectedDmlOperations().AsReadOnly();
            }
		}

		/// <summary>
        /// Get or set whether the warning message is visible
        ///</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool WarningVisible
		{
			get { return m_warningVisible; }
            set
            {
                m_warningVisible = value;
                // Never takes the label out of the layout entirely, instead of leaving an empty
                // gap.
                lblWarningMessage.Visibility = m_warningVisible ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;            
            }
		}

		/// <summary>
		/// Apply labels,messages,tooltips on user interface
		/// </summary>
		private void ApplyUILanguage()
		{
			// Replaces the text set in the designer with the localized warning string.
			lblWarningMessage.Text = GuiStrings.OperationsFilterWarningMessage;
		}

		/// <summary>
		/// Check correctness of user input
		/// </summary>
		/// <returns>True if correct, otherwise false</returns>
		public bool CheckCorrectness()
		{
			// The first check fails when neither grid has any selected row. It shows a warning and
			// returns false before the project-based check is reached.
			if (gridViewDdlOperations.GetSelectedRows().Length == 0 && 
                gridViewDmlOperations.GetSelectedRows().Length == 0)
			{
				MetroMessage.Warning(Parent, GuiStrings.LogOperationFilterValidationMessage, MessageBoxButtons.OK);
				return false;
            }

		    // The second check needs a project. When no DDL row is selected, a DML-only selection
		    // is rejected if the filter passes neither user tables nor system tables.
		    if (Project != null)
		    {
                if (gridViewDdlOperations.GetSelectedRows().Length == 0 &&
                    !Project.LogFilter.PassUserTables && !Project.LogFilter.PassSystemTables)
                {
                    MetroMessage.Warning(Parent, GuiStrings.LogOperationFilterTableValidationMessage, MessageBoxButtons.OK);
                    return false;
                }
            }

            return true;
		}

		/// <summary>
		/// Initialize Data Definition operation filter
		/// </summary>
		/// <param name="values">Values to init</param>
		public void InitDataDefinitionOperationFilter(IEnumerable<DdlOperationTypes> values)
		{
            // The data source is refreshed and columns are fitted before selection is applied, so
            // the row handles used by UpdateDdlSelection match the rows now shown.
            gridDdlOperations.RefreshDataSource();
            gridViewDdlOperations.BestFitColumns();

            UpdateDdlSelection(values);
		}

        /// <summary>
        /// Walks the data-source indexes 0 to Count-1 and maps each one through GetRowHandle to its
        /// handle in the current view, which may be grouped. Every row is set explicitly: null
        /// values selects all 42 rows, an empty collection unselects all, and {CreateTable,
        /// DropTable} leaves exactly 2 selected.
        /// </summary>
        private void UpdateDdlSelection(IEnumerable<DdlOperationTypes> values)
        {
            for (int i = 0; i < m_ddlDataSource.Count; i++)
            {
                int rowHandle = gridViewDdlOperations.GetRowHandle(i);

                OperationRow row = gridViewDdlOperations.GetRow(rowHandle) as OperationRow;

                if (row != null)
                {
                    // Contains here is the LINQ extension, so values is enumerated once per row.
                    if (values == null || values.Contains(row.DdlOperationType))
                    {
                        gridViewDdlOperations.SelectRow(rowHandle);
                    }
                    else
                    {
                        gridViewDdlOperations.UnselectRow(rowHandle);
                    }
                }
            }
        }

		/// <summary>
		/// Initialize Data Modifications operation filter
		/// </summary>
		/// <param name="values">Values to init</param>
		public void InitDataModificationOperationFilter(IEnumerable<DmlOperationType> values)
		{
            gridDmlOperations.RefreshDataSource();
            gridViewDmlOperations.BestFitColumns();

            UpdateDmlSelection(values);
        }

        /// <summary>
        /// Works like UpdateDdlSelection over the three DML rows. For example, values {Insert}
        /// selects one row and unselects Delete and Update.
        /// </summary>
        private void UpdateDmlSelection(IEnumerable<DmlOperationType> values)
        {
            for (int i = 0; i < m_dmlDataSource.Count; i++)
            {
                int rowHandle = gridViewDmlOperations.GetRowHandle(i);

                OperationRow row = gridViewDmlOperations.GetRow(rowHandle) as OperationRow;

                if (row != null)
                {
                    if (values == null || values.Contains(row.DmlOperationType))
                    {
                        gridViewDmlOperations.SelectRow(rowHandle);
                    }
                    else
                    {
                        gridViewDmlOperations.UnselectRow(rowHandle);
                    }
                }
            }
        }

		/// <summary>
        /// Update project from GUI
		/// </summary>
		public void UpdateProjectFromUI()
		{
			// Does nothing without a project. A full selection is saved as null and a partial one
			// as an array. For example, 3 of 3 DML rows gives null and 2 of 3 gives a two-element
			// array. When read back, null selects everything and an empty array selects nothing,
			// so the round trip keeps the choice.
			if (Project != null)
			{
				List<DmlOperationType> dmlRows = GetSelectedDmlOperations();

				Project.LogFilter.OperationTypesToPass = dmlRows.Count == m_dmlDataSource.Count
					? null
					: dmlRows.ToArray();

				List<DdlOperationTypes> ddlRows = GetSelectedDdlOperations();

				Project.LogFilter.DdlOperationTypesToPass = ddlRows.Count == m_ddlDataSource.Count
					? null
					: ddlRows.ToArray();

                // The project is marked dirty on every call with a project, even if nothing
                // changed.
                Project.IsDirty = true;
			}
		}

		/// <summary>
		/// Returns only selected Data Modifications operations
		/// </summary>
		/// <returns></returns>
		private List<DmlOperationType> GetSelectedDmlOperations()
		{
			// Items follow the order GetSelectedRows returns, which need not be the data-source
			// order. Handles whose row is not an OperationRow are skipped, so the result has only
			// operation types.
			List<DmlOperationType> dmlRows = new List<DmlOperationType>();

			foreach (int rowHandle in gridViewDmlOperations.GetSelectedRows())
			{
				OperationRow row = gridViewDmlOperations.GetRow(rowHandle) as OperationRow;

				if (row != null)
				{
					dmlRows.Add(row.DmlOperationType);
				}
			}

			return dmlRows;
		}

		/// <summary>
		/// Returns only selected Data Defition operations
		/// </summary>
		/// <returns></returns>
		private List<DdlOperationTypes> GetSelectedDdlOperations()
		{
			// Same as GetSelectedDmlOperations but for the DDL grid. UpdateProjectFromUI compares
			// the resulting count with m_ddlDataSource.Count to detect a full selection.
			List<DdlOperationTypes> ddlRows = new List<DdlOperationTypes>();

			foreach (int rowHandle in gridViewDdlOperations.GetSelectedRows())
			{
				OperationRow row = gridViewDdlOperations.GetRow(rowHandle) as OperationRow;

				if (row != null)
				{
					ddlRows.Add(row.DdlOperationType);
				}
			}

			return ddlRows;
		}

		/// <summary>
		/// Init property dataOperations collection for both Definition and Modification Control
		/// </summary>
		private void InitOperations()
		{
			// Each DDL row pairs an operation type with the operation group and object type that
			// the grouping buttons group by. The rows are only appended, so calling this twice
			// would duplicate every row.
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterFunction, OperationRowGroupEnum.AlterOperation, OperationObjectType.Function));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterProcedure, OperationRowGroupEnum.AlterOperation, OperationObjectType.Procedure));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterSequence, OperationRowGroupEnum.AlterOperation, OperationObjectType.Sequence));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterTrigger, OperationRowGroupEnum.AlterOperation, OperationObjectType.Trigger));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterView, OperationRowGroupEnum.AlterOperation, OperationObjectType.View));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterTable, OperationRowGroupEnum.AlterOperation, OperationObjectType.Table));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateCheckConstraint, OperationRowGroupEnum.CreateOperation, OperationObjectType.CheckConstraint));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateDefault, OperationRowGroupEnum.CreateOperation, OperationObjectType.Default));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateDefaultConstraint, OperationRowGroupEnum.CreateOperation, OperationObjectType.DefaultConstraint));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateForeignKey, OperationRowGroupEnum.CreateOperation, OperationObjectType.ForeignKey));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateFunction, OperationRowGroupEnum.CreateOperation, OperationObjectType.Function));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateIndex, OperationRowGroupEnum.CreateOperation, OperationObjectType.Index));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreatePrimaryKey, OperationRowGroupEnum.CreateOperation, OperationObjectType.PrimaryKey));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateProcedure, OperationRowGroupEnum.CreateOperation, OperationObjectType.Procedure));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateRule, OperationRowGroupEnum.CreateOperation, OperationObjectType.Rule));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateSchema, OperationRowGroupEnum.CreateOperation, OperationObjectType.Schema));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateSequence, OperationRowGroupEnum.CreateOperation, OperationObjectType.Sequence));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateStatistics, OperationRowGroupEnum.CreateOperation, OperationObjectType.Statistics));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateTable, OperationRowGroupEnum.CreateOperation, OperationObjectType.Table));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateTrigger, OperationRowGroupEnum.CreateOperation, OperationObjectType.Trigger));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateType, OperationRowGroupEnum.CreateOperation, OperationObjectType.Type));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateView, OperationRowGroupEnum.CreateOperation, OperationObjectType.View));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropCheckConstraint, OperationRowGroupEnum.DropOperation, OperationObjectType.CheckConstraint));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropDefault, OperationRowGroupEnum.DropOperation, OperationObjectType.Default));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropDefaultConstraint, OperationRowGroupEnum.DropOperation, OperationObjectType.DefaultConstraint));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropForeignKey, OperationRowGroupEnum.DropOperation, OperationObjectType.ForeignKey));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropFunction, OperationRowGroupEnum.DropOperation, OperationObjectType.Function));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropIndex, OperationRowGroupEnum.DropOperation, OperationObjectType.Index));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropPrimaryKey, OperationRowGroupEnum.DropOperation, OperationObjectType.PrimaryKey));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropProcedure, OperationRowGroupEnum.DropOperation, OperationObjectType.Procedure));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropRule, OperationRowGroupEnum.DropOperation, OperationObjectType.Rule));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropSchema, OperationRowGroupEnum.DropOperation, OperationObjectType.Schema));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropSequence, OperationRowGroupEnum.DropOperation, OperationObjectType.Sequence));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropStatistics, OperationRowGroupEnum.DropOperation, OperationObjectType.Statistics));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropTable, OperationRowGroupEnum.DropOperation, OperationObjectType.Table));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropTrigger, OperationRowGroupEnum.DropOperation, OperationObjectType.Trigger));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropType, OperationRowGroupEnum.DropOperation, OperationObjectType.Type));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropView, OperationRowGroupEnum.DropOperation, OperationObjectType.View));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.OtherDDL, OperationRowGroupEnum.OtherOperation, OperationObjectType.Trigger));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.OtherPermissions, OperationRowGroupEnum.OtherOperation, OperationObjectType.Permissions));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.OtherSynonym, OperationRowGroupEnum.OtherOperation, OperationObjectType.None));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.TruncateTable, OperationRowGroupEnum.OtherOperation, OperationObjectType.Permissions));

			// All DML rows share one group and object type. The DML grid has no grouping buttons.
			m_dmlDataSource.Add(new OperationRow(DmlOperationType.Delete, OperationRowGroupEnum.DmlOperation, OperationObjectType.Table));
			m_dmlDataSource.Add(new OperationRow(DmlOperationType.Insert, OperationRowGroupEnum.DmlOperation, OperationObjectType.Table));
			m_dmlDataSource.Add(new OperationRow(DmlOperationType.Update, OperationRowGroupEnum.DmlOperation, OperationObjectType.Table));
		}

		/// <summary>
		/// Change grouping on Data Definition grid view
		/// </summary>
		/// <param name="sender">Sender of event</param>
		/// <param name="e">Arguments for event</param>
		private void btnGrouping_CheckedChanged(object sender, EventArgs e)
		{
			// Grouping is cleared first so that only one column is ever grouped. The Object or
			// Operation button then sets GroupIndex 0 on its column, and None leaves the grid
			// flat. Because the three check buttons share GroupIndex 1, only one of them is
			// checked at a time.
			gridViewDdlOperations.ClearGrouping();
			if (btnGroupByObject.Checked)
			{
				colDdlObjectType.GroupIndex = 0;
			}
			else if (btnGroupByOperation.Checked)
			{
				colDdlOperationGroup.GroupIndex = 0;
			}
			// Both helper columns are hidden in every mode, so only the DDL name column shows as a
			// data column.
			colDdlOperationGroup.Visible = false;
			colDdlObjectType.Visible = false;

			// Newly created groups are expanded so every operation row stays visible after a
			// regroup.
			gridViewDdlOperations.ExpandAllGroups();
		}

		/// <summary>
		/// Save Data Definition selection before grouping
		/// </summary>
		/// <param name="sender">Sender of event</param>
		/// <param name="e">Arguments for event</param>
		private void gridViewDdlOperations_StartGrouping(object sender, EventArgs e)
		{
			// Saves operation types rather than row handles, because the handles change when the
			// grid is regrouped.
			m_ddlBeforeGrouping = GetSelectedDdlOperations();
		}

		/// <summary>
		/// Restore Data Definition selection after grouping
		/// </summary>
		/// <param name="sender">Sender of event</param>
		/// <param name="e">Arguments for event</param>
		private void gridViewDdlOperations_EndGrouping(object sender, EventArgs e)
		{            
			// Reapplies the saved types to the new row handles. The saved value is a list and
			// never null, so rows missing from it are unselected.
			UpdateDdlSelection(m_ddlBeforeGrouping);
		}

        /// <summary>
        /// Update interface from project
        /// </summary>
        public void UpdateUIFromProject()
        {
            // Reads m_project's filter directly, so a project must already be set. Unlike the
            // Project setter, this method does not check for null.
            InitDataModificationOperationFilter(m_project.LogFilter.OperationTypesToPass);
            InitDataDefinitionOperationFilter(m_project.LogFilter.DdlOperationTypesToPass);
	    }

        /// <summary>
        /// Custom draw cell on grid (icon draw)
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">Arguments for event</param>
        private void gridViewDmlOperations_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			// Only cells of the Name column are changed. The editor's context image is replaced
			// with the row's own image, and a row that is not an OperationRow keeps the image
			// already set on the editor.
			if (e.Column.FieldName == "Name")
			{
				GridCellInfo ci = e.Cell as GridCellInfo;

				OperationRow row = gridViewDmlOperations.GetRow(e.RowHandle) as OperationRow;
				if (row != null)
				{
					((TextEditViewInfo)ci.ViewInfo).ContextImage = row.Image;
				}
			}
		}

        /// <summary>
        /// Custom draw cell on grid (icon draw)
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">Arguments for event</param>
        private void gridViewDdlOperations_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			// Same icon replacement as the DML handler, applied to the DDL grid. The DDL name
			// column uses its own editor, repositoryItemTextEdit2.
			if (e.Column.FieldName == "Name")
			{
				GridCellInfo ci = e.Cell as GridCellInfo;

				OperationRow row = gridViewDdlOperations.GetRow(e.RowHandle) as OperationRow;
				if (row != null)
				{
					((TextEditViewInfo)ci.ViewInfo).ContextImage = row.Image;
				}
			}
		}
	}
}
