/*
 * A wizard page that lets the user pick which DML and DDL operation types the project's log filter
 * passes, using two DevExpress grids: DML on the left and DDL on the right. Both grids are bound
 * to fixed row lists built once in the constructor, and a selected row counts as a checked
 * operation. Assigning Project, or calling UpdateUIFromProject, copies the filter's arrays into
 * the grid selections, where a null array means every row is selected. UpdateProjectFromUI writes
 * the selections back, storing null again when every row is selected. The grouping buttons regroup
 * only the DDL grid, and the StartGrouping and EndGrouping handlers save the DDL selection before
 * regrouping and restore it afterwards.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.ViewInfo;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Engine;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Controls.DdlParts;
using SelsaRen.Common.DdlAuditing;


namespace SelsaRen.LogRecover.Controls.Wizard
{
	/// <summary>
	/// The grids have no check-box column, so the set of selected rows in each grid is the only
	/// record of which operations are checked.
	/// </summary>
	public class OperationsFilter : DevExpress.XtraEditors.XtraUserControl, ILogWizardControl
	{
		#region Fields

		/// <summary>
		/// Holds the DDL operations that were selected when the DDL grid began regrouping, so the
		/// EndGrouping handler can select them again.
		/// </summary>
		List<DdlOperationTypes> m_ddlBeforeGrouping = new List<DdlOperationTypes>();
		/// <summary>
		/// Filled once by InitOperations and never changed afterwards. Its Count is the total
		/// number of DDL rows, which UpdateProjectFromUI compares with the selection count to
		/// detect that every row is selected.
		/// </summary>
		List<OperationRow> m_ddlDataSource = new List<OperationRow>();
		/// <summary>
		/// Holds the three DML rows. Like the DDL list, its Count is used to detect that every row
		/// is selected.
		/// </summary>
		List<OperationRow> m_dmlDataSource = new List<OperationRow>();		
		private LogProject m_project;
		/// <summary>
		/// Mirrors the layout visibility of lblWarningMessage and is kept in step only through the
		/// WarningVisible setter.
		/// </summary>
		private bool m_warningVisible = true; // Flag that determines if warning is visible.

		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraLayout.LayoutControl layoutControl;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraGrid.GridControl gridDdlOperations;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewDdlOperations;
		private DevExpress.XtraGrid.GridControl gridDmlOperations;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewDmlOperations;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.SimpleLabelItem lblWarningMessage;
		private DevExpress.XtraGrid.Columns.GridColumn colDmlOperation;
		private DevExpress.XtraGrid.Columns.GridColumn colDdlOperation;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit2;
		private DevExpress.XtraGrid.Columns.GridColumn colDdlOperationGroup;
		private DevExpress.XtraGrid.Columns.GridColumn colDdlObjectType;
		private DevExpress.XtraEditors.CheckButton btnGroupByOperation;
		private DevExpress.XtraEditors.CheckButton btnNoGrouping;
		private DevExpress.XtraEditors.CheckButton btnGroupByObject;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;
		
		#endregion

		#region Constructor

		public OperationsFilter()
		{		
			// InitializeComponent has to run first because SetIcons and ApplyUILanguage write to
			// controls it creates. InitOperations then fills the lists before they are bound as
			// data sources, so the grids start with rows.
			InitializeComponent();
			SetIcons();
			ApplyUILanguage();
			InitOperations();
			gridDdlOperations.DataSource = m_ddlDataSource;
			gridDmlOperations.DataSource = m_dmlDataSource;

			// Applied to both grids only after their data sources have been assigned.
			SelectionGrid.SetupSelectionGrid(gridDmlOperations);
			SelectionGrid.SetupSelectionGrid(gridDdlOperations);
		}

		#endregion

		#region Properties

		/// <summary>
		///     Gets a list of selected DDL operations.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ReadOnlyCollection<DdlOperationTypes> DdlOperationTypesToPass
		{
			// Rebuilt from the current grid selection on every read, so the result is a snapshot
			// and does not follow later changes in the grid.
			get { return GetSelectedDdlOperations().AsReadOnly(); }
		}

		/// <summary>
		///     Gets a list of selected DML operations.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ReadOnlyCollection<DmlOperationType> DmlOperationTypesToPass
		{
			get { return GetSelectedDmlOperations().AsReadOnly(); }
		}

		/// <summary>
		///     Gets or sets value indicating if warning is visible.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool WarningVisible
		{
			get { return m_warningVisible; }
			set
			{
				m_warningVisible = value;
				// Uses Always and Never rather than leaving visibility to the layout, so the
				// label's space is also taken out of the layout when it is hidden.
				lblWarningMessage.Visibility   = (m_warningVisible) 
												? DevExpress.XtraLayout.Utils.LayoutVisibility.Always
												: DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			}
		}
		
		#endregion

		/// <summary>
		///     Checks if at least one operation is checked.
		/// </summary>
		public bool CheckCorrectness()
		{
            // The first rule is that at least one row must be selected across both grids. If
            // neither grid has a selection, the user is warned and the step fails.
            if (gridViewDdlOperations.GetSelectedRows().Length == 0 &&
                gridViewDmlOperations.GetSelectedRows().Length == 0)
            {
                MetroMessage.Warning(this.Parent,
                       Log.Properties.GuiStrings.LogOperationFilterValidationMessage, MessageBoxButtons.OK);
                return false;
            }

			// Without a project there is no table filter to check against, so a non-empty
			// selection is enough to pass.
			if (Project == null)
			{
				return true;
			}

            // The second rule rejects a selection that has DML rows only when the project's filter
            // passes neither user tables nor system tables. Any selected DDL row skips this check.
            if (gridViewDdlOperations.GetSelectedRows().Length == 0 &&
                Project.LogFilter.PassUserTables == false &&
                Project.LogFilter.PassSystemTables == false)
            {
                MetroMessage.Warning(this.Parent,
                       Log.Properties.GuiStrings.LogOperationFilterTableValidationMessage, MessageBoxButtons.OK);
                return false;
            }

			return true;
		}

		/// <summary>
		///     Gets or sets the LogProject.
		/// </summary>
		[Browsable(false)]
		public LogProject Project
		{
			get
			{
				return m_project;
			}
			set
			{
			  	// A null value only clears the field and leaves the grid selections as they were.
			  	// A non-null value reloads both grids from its LogFilter.
			  	m_project = value;
				if (m_project != null)
				{
					InitDataModificationOperationFilter(m_project.LogFilter.OperationTypesToPass);
					InitDataDefinitionOperationFilter(m_project.LogFilter.DdlOperationTypesToPass);
				}
			}
		}

		/// <summary>
		///		Updates Project settings from UI.
		/// </summary>
		public void UpdateProjectFromUI()
		{
			if (Project != null)
			{
				var dmlOperations = GetSelectedDmlOperations();
				// Null stands for "all operations" and is read back by UpdateDmlSelection as
				// select-all, so the round trip holds. For example, selecting all 3 of 3 DML rows
				// stores null, while selecting Delete and Insert stores a two-element array.
				Project.LogFilter.OperationTypesToPass = (dmlOperations.Count == m_dmlDataSource.Count) ? (DmlOperationType[])null : dmlOperations.ToArray();

				var ddlOperations = GetSelectedDdlOperations();
				// Uses the same null-for-all rule as the DML line above, applied to the 43 DDL
				// rows.
				Project.LogFilter.DdlOperationTypesToPass = (ddlOperations.Count == m_ddlDataSource.Count) ? (DdlOperationTypes[])null : ddlOperations.ToArray();

				// Set on every call while a project is present, even when the arrays written are
				// unchanged.
				Project.IsDirty = true;
			}
		}

		/// <summary>
		///		Updates UI settings from Project.
		/// </summary>
		public void UpdateUIFromProject()
		{
			// Reads m_project directly with no null check, so a non-null Project must be assigned
			// before this is called.
			InitDataModificationOperationFilter(m_project.LogFilter.OperationTypesToPass);
			InitDataDefinitionOperationFilter(m_project.LogFilter.DdlOperationTypesToPass);
		}

		/// <summary>
		/// Initializes the DLL operation filter
		/// </summary>
		/// <param name="values">Array of operations that should be checked in the filter</param>
		public void InitDataDefinitionOperationFilter(IEnumerable<DdlOperationTypes> values)
		{			
			// The data source is refreshed before the selection is applied, so UpdateDdlSelection
			// maps list indexes to the grid's current row handles.
			gridDdlOperations.RefreshDataSource();
			gridViewDdlOperations.BestFitColumns();
			UpdateDdlSelection(values);
		}

		/// <summary>
		/// Initializes the DML operation filter
		/// </summary>
		/// <param name="values">Array of operations that should be checked in the filter</param>
		public void InitDataModificationOperationFilter(IEnumerable<DmlOperationType> values)
		{			
			// Follows the same refresh, best-fit and select order as the DDL method, applied to
			// the DML grid.
			gridDmlOperations.RefreshDataSource();
			gridViewDmlOperations.BestFitColumns();
			UpdateDmlSelection(values);
		}

		void ApplyUILanguage()
		{
			lblWarningMessage.Text = SelsaRen.Log.Properties.GuiStrings.OperationsFilterWarningMessage;
		}

		/// <summary>
		/// All three check buttons share GroupIndex 1 and this one handler, so it runs both for the
		/// button being unchecked and for the one being checked. Because it always clears grouping
		/// and rebuilds it from whichever button is checked, running it twice leaves the same
		/// result. When "None" is checked, neither branch matches and the grid stays ungrouped.
		/// </summary>
		void btnGrouping_CheckedChanged(object sender, System.EventArgs e)
		{
			gridViewDdlOperations.ClearGrouping();
			if (btnGroupByObject.Checked)
			{
				colDdlObjectType.GroupIndex = 0;
			}
			else if (btnGroupByOperation.Checked)
			{
				colDdlOperationGroup.GroupIndex = 0;
			}

			// The grouping columns are always hidden from the data rows. The grouped value appears
			// only in the group rows, through GroupFormat "[#image]{1}".
			colDdlOperationGroup.Visible = false;
			colDdlObjectType.Visible = false;
			// Expanding all groups keeps every operation row visible after regrouping, so none of
			// the selected rows are hidden under a collapsed group.
			gridViewDdlOperations.ExpandAllGroups();
		}

		/// <summary>
		///     Gets a list of selected DDL operations.
		/// </summary>
		List<DdlOperationTypes> GetSelectedDdlOperations()
		{
			// Walks the selected row handles in the order the view returns them. A handle with no
			// OperationRow behind it, such as a group row, contributes nothing.
			var operations = new List<DdlOperationTypes>();
			foreach(var selectedRow in gridViewDdlOperations.GetSelectedRows())
			{
				var row = gridViewDdlOperations.GetRow(selectedRow) as OperationRow;
				if (row != null)
				{
					operations.Add(row.DdlOperationType);
				}
			}

			return operations;
		}

		/// <summary>
		///     Gets a list of selected DML operations.
		/// </summary>
		List<DmlOperationType> GetSelectedDmlOperations()
		{
			// Follows the same approach as GetSelectedDdlOperations, reading DmlOperationType from
			// each selected row.
			var operations = new List<DmlOperationType>();
			foreach(var selectedRow in gridViewDmlOperations.GetSelectedRows())
			{
				var row = gridViewDmlOperations.GetRow(selectedRow) as OperationRow;
				if (row != null)
				{
					operations.Add(row.DmlOperationType);
				}
			}

			return operations;
		}

		void gridViewDdlOperations_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			// Only the "Name" column gets a per-row image. The image is set on the cell's
			// text-edit view info at draw time, which replaces for that cell the context image
			// SetIcons assigned to the repository item.
			if (e.Column.FieldName == "Name")
			{
				// Type of cell is text editor
				var cell = e.Cell as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo;

				var row = gridViewDdlOperations.GetRow(e.RowHandle) as OperationRow;
				if (row != null)
				{
					// The cast relies on the Name column using repositoryItemTextEdit2 as its
					// editor, so its cell view info is a TextEditViewInfo.
					TextEditViewInfo textInfo = cell.ViewInfo as TextEditViewInfo;
					textInfo.ContextImage = row.Image;
				}
			}
		}

		/// <summary>
		/// Restores the snapshot taken in the StartGrouping handler, looking rows up by operation
		/// type rather than by handle, because the handles change once the rows are regrouped.
		/// </summary>
		void gridViewDdlOperations_EndGrouping(object sender, System.EventArgs e)
		{
			UpdateDdlSelection(m_ddlBeforeGrouping);
		}

		/// <summary>
		/// Runs before the grid regroups, while the current selection still refers to the old row
		/// handles.
		/// </summary>
		void gridViewDdlOperations_StartGrouping(object sender, System.EventArgs e)
		{
			m_ddlBeforeGrouping = GetSelectedDdlOperations();
		}

		/// <summary>
		/// Sets the per-row image on the DML grid's "Name" cells in the same way as the DDL
		/// handler.
		/// </summary>
		void gridViewDmlOperations_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			if (e.Column.FieldName == "Name")
			{
				// Type of cell is text editor
				var cell = e.Cell as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo;

				var row = gridViewDmlOperations.GetRow(e.RowHandle) as OperationRow;
				if (row != null)
				{
					TextEditViewInfo textInfo = cell.ViewInfo as TextEditViewInfo;
					textInfo.ContextImage = row.Image;
				}
			}
		}

		/// <summary>
		/// Builds the fixed row lists: 43 DDL rows (6 alter, 16 create, 16 drop, 5 other) and 3 DML
		/// rows. Each row's group and object type back the OperationGroup and ObjType columns used
		/// for grouping. The order in which rows are added sets their list indexes, which
		/// UpdateDdlSelection and UpdateDmlSelection iterate.
		/// </summary>
		void InitOperations()
		{

			#region DDLOperations
			// DDL data source definition
			#region InitAlter

			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterFunction,    OperationRowGroupEnum.AlterOperation,   OperationObjectTypeEnum.Function));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterProcedure,   OperationRowGroupEnum.AlterOperation,   OperationObjectTypeEnum.Procedure));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterSequence,    OperationRowGroupEnum.AlterOperation,   OperationObjectTypeEnum.Sequence));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterTrigger,     OperationRowGroupEnum.AlterOperation,   OperationObjectTypeEnum.Trigger));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterView,        OperationRowGroupEnum.AlterOperation,   OperationObjectTypeEnum.View));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterTable,       OperationRowGroupEnum.AlterOperation,   OperationObjectTypeEnum.Table));
			
			#endregion InitAlter
			#region InitCreate

			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateCheckConstraint,	OperationRowGroupEnum.CreateOperation,	 OperationObjectTypeEnum.CheckConstraint));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateDefault,			OperationRowGroupEnum.CreateOperation,   OperationObjectTypeEnum.Default));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateDefaultConstraint,	OperationRowGroupEnum.CreateOperation,	 OperationObjectTypeEnum.DefaultConstraint));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateForeignKey,		OperationRowGroupEnum.CreateOperation,	 OperationObjectTypeEnum.ForeignKey));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateFunction,			OperationRowGroupEnum.CreateOperation,	 OperationObjectTypeEnum.Function));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateIndex,				OperationRowGroupEnum.CreateOperation,	 OperationObjectTypeEnum.Index));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreatePrimaryKey,		OperationRowGroupEnum.CreateOperation,	 OperationObjectTypeEnum.PrimaryKey));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateProcedure,			OperationRowGroupEnum.CreateOperation,   OperationObjectTypeEnum.Procedure));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateRule,			    OperationRowGroupEnum.CreateOperation,	 OperationObjectTypeEnum.Rule));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateSchema,			OperationRowGroupEnum.CreateOperation,	 OperationObjectTypeEnum.Schema));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateSequence,			OperationRowGroupEnum.CreateOperation,	 OperationObjectTypeEnum.Sequence));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateStatistics,        OperationRowGroupEnum.CreateOperation,	 OperationObjectTypeEnum.Statistics));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateTable,				OperationRowGroupEnum.CreateOperation,	 OperationObjectTypeEnum.Table));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateTrigger,			OperationRowGroupEnum.CreateOperation,	 OperationObjectTypeEnum.Trigger));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateType,				OperationRowGroupEnum.CreateOperation,	 OperationObjectTypeEnum.Type));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.CreateView,				OperationRowGroupEnum.CreateOperation,	 OperationObjectTypeEnum.View));

			#endregion InitCreate
			#region InitDrop

			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropCheckConstraint,    OperationRowGroupEnum.DropOperation,	OperationObjectTypeEnum.CheckConstraint));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropDefault,            OperationRowGroupEnum.DropOperation,	OperationObjectTypeEnum.Default));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropDefaultConstraint,  OperationRowGroupEnum.DropOperation,	OperationObjectTypeEnum.DefaultConstraint));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropForeignKey,         OperationRowGroupEnum.DropOperation,	OperationObjectTypeEnum.ForeignKey));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropFunction,           OperationRowGroupEnum.DropOperation,	OperationObjectTypeEnum.Function));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropIndex,              OperationRowGroupEnum.DropOperation,	OperationObjectTypeEnum.Index));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropPrimaryKey,         OperationRowGroupEnum.DropOperation,	OperationObjectTypeEnum.PrimaryKey));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropProcedure,          OperationRowGroupEnum.DropOperation,	OperationObjectTypeEnum.Procedure));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropRule,               OperationRowGroupEnum.DropOperation,	OperationObjectTypeEnum.Rule));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropSchema,             OperationRowGroupEnum.DropOperation,	OperationObjectTypeEnum.Schema));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropSequence,           OperationRowGroupEnum.DropOperation,	OperationObjectTypeEnum.Sequence));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropStatistics,         OperationRowGroupEnum.DropOperation,	OperationObjectTypeEnum.Statistics));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropTable,              OperationRowGroupEnum.DropOperation,	OperationObjectTypeEnum.Table));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropTrigger,            OperationRowGroupEnum.DropOperation,	OperationObjectTypeEnum.Trigger));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropType,               OperationRowGroupEnum.DropOperation,	OperationObjectTypeEnum.Type));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DropView,               OperationRowGroupEnum.DropOperation,	OperationObjectTypeEnum.View));
			
			#endregion InitDrop
			#region InitOther

			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.StartTrigger,			OperationRowGroupEnum.OtherOperation,	OperationObjectTypeEnum.Trigger));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.GrantPermissions,		OperationRowGroupEnum.OtherOperation,	OperationObjectTypeEnum.Permissions));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.RevokePermissions,        OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.None));
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.DenyPermissions,			OperationRowGroupEnum.OtherOperation,	OperationObjectTypeEnum.Permissions));
			// AlterIndex is placed in OtherOperation rather than AlterOperation, so grouping by
			// operation lists it with the permission rows.
			m_ddlDataSource.Add(new OperationRow(DdlOperationTypes.AlterIndex,				OperationRowGroupEnum.OtherOperation,	OperationObjectTypeEnum.Index));

			#endregion InitOther
			#endregion DDLOperations

			// DML data source definition
			#region DMLOperations
			{
				// Every DML row shares the DmlOperation group and the Table object type, and the
				// DML grid has no grouping columns.
				m_dmlDataSource.Add(new OperationRow(DmlOperationType.Delete, OperationRowGroupEnum.DmlOperation, OperationObjectTypeEnum.Table));
				m_dmlDataSource.Add(new OperationRow(DmlOperationType.Insert, OperationRowGroupEnum.DmlOperation, OperationObjectTypeEnum.Table));
                m_dmlDataSource.Add(new OperationRow(DmlOperationType.Update, OperationRowGroupEnum.DmlOperation, OperationObjectTypeEnum.Table));
			}
			#endregion DMLOperations
		}

		/// <summary>
		/// Assigns the three grouping buttons their images and gives both text editors a default
		/// context image, which CustomDrawCell replaces per row.
		/// </summary>
		void SetIcons()
		{	
			btnGroupByOperation.ImageOptions.Image = IconsExtensions.Button(Icons.LayoutSmallVertical);
			btnNoGrouping.ImageOptions.Image = IconsExtensions.Button(Icons.BuySmall);
			btnGroupByObject.ImageOptions.Image = IconsExtensions.Button(Icons.LayoutSmallHorizontal);

			repositoryItemTextEdit2.ContextImageOptions.Image = IconsExtensions.Small(Icons.LowerOrEqualTo);
			repositoryItemTextEdit1.ContextImageOptions.Image = IconsExtensions.Small(Icons.LowerOrEqualTo);
		}

		/// <summary>
		/// Selects a row when values is null, meaning every operation, or when values contains the
		/// row's operation, and unselects every other row. For example, values {CreateTable} leaves
		/// exactly one of the 43 rows selected, and an empty collection leaves none selected.
		/// GetRowHandle turns list index i into the grid's handle, because the two can differ once
		/// rows are sorted or grouped.
		/// </summary>
		void UpdateDdlSelection(IEnumerable<DdlOperationTypes> values)
		{
			for (int i = 0; i < m_ddlDataSource.Count; i++)
			{
				int rowHandle = gridViewDdlOperations.GetRowHandle(i);
				var row = gridViewDdlOperations.GetRow(rowHandle) as OperationRow;
				
				if (row != null)
				{
					// Select operations checked in the project settings.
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
		/// Applies the same select and unselect rule to the three DML rows. For example, values
		/// {Update} leaves only the Update row selected.
		/// </summary>
		void UpdateDmlSelection(IEnumerable<DmlOperationType> values)
		{
			for (int i = 0; i < m_dmlDataSource.Count; i++)
			{
				int rowHandle = gridViewDmlOperations.GetRowHandle(i);
				var row = gridViewDmlOperations.GetRow(rowHandle) as OperationRow;

				if (row != null)
				{
					// Select operations checked in the project settings.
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
		///     Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes only the components container. The controls placed in Controls are released
			// by base.Dispose.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// btnNoGrouping.Checked is set to true before its CheckedChanged handler is attached, so
		/// no grouping handler runs while the control is being built. The DDL grid defines three
		/// columns, but only "Name" is visible, and the other two exist only to be grouped on.
		/// </summary>
		void InitializeComponent()
		{
			this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
			this.btnGroupByOperation = new DevExpress.XtraEditors.CheckButton();
			this.btnNoGrouping = new DevExpress.XtraEditors.CheckButton();
			this.btnGroupByObject = new DevExpress.XtraEditors.CheckButton();
			this.gridDdlOperations = new DevExpress.XtraGrid.GridControl();
			this.gridViewDdlOperations = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colDdlOperation = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.colDdlOperationGroup = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDdlObjectType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.repositoryItemPictureEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			this.gridDmlOperations = new DevExpress.XtraGrid.GridControl();
			this.gridViewDmlOperations = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colDmlOperation = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.lblWarningMessage = new DevExpress.XtraLayout.SimpleLabelItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.simpleLabelItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
			this.layoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridDdlOperations)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewDdlOperations)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDmlOperations)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewDmlOperations)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblWarningMessage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl
			// 
			this.layoutControl.AllowCustomization = false;
			this.layoutControl.Controls.Add(this.btnGroupByOperation);
			this.layoutControl.Controls.Add(this.btnNoGrouping);
			this.layoutControl.Controls.Add(this.btnGroupByObject);
			this.layoutControl.Controls.Add(this.gridDdlOperations);
			this.layoutControl.Controls.Add(this.gridDmlOperations);
			this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl.Location = new System.Drawing.Point(0, 0);
			this.layoutControl.Name = "layoutControl";
			this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1120, 275, 250, 350);
			this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
			this.layoutControl.Root = this.layoutControlGroup1;
			this.layoutControl.Size = new System.Drawing.Size(584, 373);
			this.layoutControl.TabIndex = 0;
			this.layoutControl.Text = "layoutControl1";
			// 
			// btnGroupByOperation
			// 
			this.btnGroupByOperation.AutoWidthInLayoutControl = true;
			this.btnGroupByOperation.GroupIndex = 1;
			this.btnGroupByOperation.Location = new System.Drawing.Point(334, 332);
			this.btnGroupByOperation.Name = "btnGroupByOperation";
			this.btnGroupByOperation.Size = new System.Drawing.Size(55, 22);
			this.btnGroupByOperation.StyleController = this.layoutControl;
			this.btnGroupByOperation.TabIndex = 8;
			this.btnGroupByOperation.TabStop = false;
			this.btnGroupByOperation.Text = "Operation";
			this.btnGroupByOperation.CheckedChanged += new System.EventHandler(this.btnGrouping_CheckedChanged);
			// 
			// btnNoGrouping
			// 
			this.btnNoGrouping.AutoWidthInLayoutControl = true;
			this.btnNoGrouping.Checked = true;
			this.btnNoGrouping.GroupIndex = 1;
			this.btnNoGrouping.Location = new System.Drawing.Point(393, 332);
			this.btnNoGrouping.Name = "btnNoGrouping";
			this.btnNoGrouping.Size = new System.Drawing.Size(32, 22);
			this.btnNoGrouping.StyleController = this.layoutControl;
			this.btnNoGrouping.TabIndex = 7;
			this.btnNoGrouping.Text = "None";
			this.btnNoGrouping.CheckedChanged += new System.EventHandler(this.btnGrouping_CheckedChanged);
			// 
			// btnGroupByObject
			// 
			this.btnGroupByObject.AutoWidthInLayoutControl = true;
			this.btnGroupByObject.GroupIndex = 1;
			this.btnGroupByObject.Location = new System.Drawing.Point(291, 332);
			this.btnGroupByObject.Name = "btnGroupByObject";
			this.btnGroupByObject.Size = new System.Drawing.Size(39, 22);
			this.btnGroupByObject.StyleController = this.layoutControl;
			this.btnGroupByObject.TabIndex = 6;
			this.btnGroupByObject.TabStop = false;
			this.btnGroupByObject.Text = "Object";
			this.btnGroupByObject.CheckedChanged += new System.EventHandler(this.btnGrouping_CheckedChanged);
			// 
			// gridDdlOperations
			// 
			this.gridDdlOperations.Location = new System.Drawing.Point(238, 2);
			this.gridDdlOperations.MainView = this.gridViewDdlOperations;
			this.gridDdlOperations.Name = "gridDdlOperations";
			this.gridDdlOperations.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.repositoryItemCheckEdit2,
				this.repositoryItemPictureEdit2,
				this.repositoryItemTextEdit2});
			this.gridDdlOperations.Size = new System.Drawing.Size(344, 326);
			this.gridDdlOperations.TabIndex = 5;
			this.gridDdlOperations.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.gridViewDdlOperations});
			// 
			// gridViewDdlOperations
			// 
			this.gridViewDdlOperations.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.colDdlOperation,
				this.colDdlOperationGroup,
				this.colDdlObjectType});
			this.gridViewDdlOperations.GridControl = this.gridDdlOperations;
			this.gridViewDdlOperations.GroupFormat = "[#image]{1}";
			this.gridViewDdlOperations.Name = "gridViewDdlOperations";
			this.gridViewDdlOperations.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridViewDdlOperations.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewDdlOperations_CustomDrawCell);
			this.gridViewDdlOperations.StartGrouping += new System.EventHandler(this.gridViewDdlOperations_StartGrouping);
			this.gridViewDdlOperations.EndGrouping += new System.EventHandler(this.gridViewDdlOperations_EndGrouping);
			// 
			// colDdlOperation
			// 
			this.colDdlOperation.Caption = "DDL";
			this.colDdlOperation.ColumnEdit = this.repositoryItemTextEdit2;
			this.colDdlOperation.FieldName = "Name";
			this.colDdlOperation.Name = "colDdlOperation";
			this.colDdlOperation.OptionsColumn.AllowEdit = false;
			this.colDdlOperation.Visible = true;
			this.colDdlOperation.VisibleIndex = 0;
			this.colDdlOperation.Width = 78;
			// 
			// repositoryItemTextEdit2
			// 
			this.repositoryItemTextEdit2.AutoHeight = false;
			this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
			// 
			// colDdlOperationGroup
			// 
			this.colDdlOperationGroup.Caption = "Operation group";
			this.colDdlOperationGroup.FieldName = "OperationGroup";
			this.colDdlOperationGroup.Name = "colDdlOperationGroup";
			this.colDdlOperationGroup.OptionsColumn.AllowEdit = false;
			this.colDdlOperationGroup.Width = 88;
			// 
			// colDdlObjectType
			// 
			this.colDdlObjectType.Caption = "Object type";
			this.colDdlObjectType.FieldName = "ObjType";
			this.colDdlObjectType.Name = "colDdlObjectType";
			this.colDdlObjectType.OptionsColumn.AllowEdit = false;
			// 
			// repositoryItemCheckEdit2
			// 
			this.repositoryItemCheckEdit2.AutoHeight = false;
			this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
			// 
			// repositoryItemPictureEdit2
			// 
			this.repositoryItemPictureEdit2.Name = "repositoryItemPictureEdit2";
			// 
			// gridDmlOperations
			// 
			this.gridDmlOperations.Location = new System.Drawing.Point(2, 2);
			this.gridDmlOperations.MainView = this.gridViewDmlOperations;
			this.gridDmlOperations.Name = "gridDmlOperations";
			this.gridDmlOperations.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.repositoryItemCheckEdit1,
				this.repositoryItemPictureEdit1,
				this.repositoryItemTextEdit1});
			this.gridDmlOperations.Size = new System.Drawing.Size(232, 326);
			this.gridDmlOperations.TabIndex = 4;
			this.gridDmlOperations.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.gridViewDmlOperations});
			// 
			// gridViewDmlOperations
			// 
			this.gridViewDmlOperations.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.colDmlOperation});
			this.gridViewDmlOperations.GridControl = this.gridDmlOperations;
			this.gridViewDmlOperations.Name = "gridViewDmlOperations";
			this.gridViewDmlOperations.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridViewDmlOperations.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewDmlOperations_CustomDrawCell);
			// 
			// colDmlOperation
			// 
			this.colDmlOperation.Caption = "DML";
			this.colDmlOperation.ColumnEdit = this.repositoryItemTextEdit1;
			this.colDmlOperation.FieldName = "Name";
			this.colDmlOperation.Name = "colDmlOperation";
			this.colDmlOperation.OptionsColumn.AllowEdit = false;
			this.colDmlOperation.OptionsColumn.AllowFocus = false;
			this.colDmlOperation.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.colDmlOperation.Visible = true;
			this.colDmlOperation.VisibleIndex = 0;
			this.colDmlOperation.Width = 99;
			// 
			// repositoryItemTextEdit1
			// 
			this.repositoryItemTextEdit1.AutoHeight = false;
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			// 
			// repositoryItemCheckEdit1
			// 
			this.repositoryItemCheckEdit1.AutoHeight = false;
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			// 
			// repositoryItemPictureEdit1
			// 
			this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				this.layoutControlItem1,
				this.layoutControlItem2,
				this.lblWarningMessage,
				this.layoutControlItem3,
				this.layoutControlItem4,
				this.layoutControlItem5,
				this.emptySpaceItem1,
				this.emptySpaceItem2,
				this.simpleLabelItem1});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(584, 373);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.gridDmlOperations;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(236, 330);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.gridDdlOperations;
			this.layoutControlItem2.Location = new System.Drawing.Point(236, 0);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(348, 330);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// lblWarningMessage
			// 
			this.lblWarningMessage.AllowHotTrack = false;
			this.lblWarningMessage.Location = new System.Drawing.Point(0, 356);
			this.lblWarningMessage.Name = "lblWarningMessage";
			this.lblWarningMessage.Size = new System.Drawing.Size(584, 17);
			this.lblWarningMessage.Text = "Including DDL operations filter will result ignoring DML operations on system tables";
			this.lblWarningMessage.TextSize = new System.Drawing.Size(393, 13);
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.btnGroupByObject;
			this.layoutControlItem3.Location = new System.Drawing.Point(289, 330);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new System.Drawing.Size(43, 26);
			this.layoutControlItem3.Text = "Group by";
			this.layoutControlItem3.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextToControlDistance = 0;
			this.layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.btnNoGrouping;
			this.layoutControlItem4.Location = new System.Drawing.Point(391, 330);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(36, 26);
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.btnGroupByOperation;
			this.layoutControlItem5.Location = new System.Drawing.Point(332, 330);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Size = new System.Drawing.Size(59, 26);
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(427, 330);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(157, 26);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(0, 330);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(236, 26);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// simpleLabelItem1
			// 
			this.simpleLabelItem1.AllowHotTrack = false;
			this.simpleLabelItem1.Location = new System.Drawing.Point(236, 330);
			this.simpleLabelItem1.Name = "simpleLabelItem1";
			this.simpleLabelItem1.Size = new System.Drawing.Size(53, 26);
			this.simpleLabelItem1.Text = "Group by:";
			this.simpleLabelItem1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.simpleLabelItem1.TextSize = new System.Drawing.Size(48, 13);
			// 
			// OperationsFilter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.layoutControl);
			this.Name = "OperationsFilter";
			this.Size = new System.Drawing.Size(584, 373);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
			this.layoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridDdlOperations)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewDdlOperations)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDmlOperations)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewDmlOperations)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblWarningMessage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
