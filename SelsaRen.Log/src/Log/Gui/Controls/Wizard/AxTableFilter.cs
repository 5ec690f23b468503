/*
 * Wizard page that lists a database's user and system tables in two checkable grids and maps the
 * checked rows to and from the project's log filter. Setting Project loads the tables, restores
 * check marks from the filter's table ID lists, then applies saved grid layouts.
 * UpdateProjectFromUI writes the check marks back, storing a fully checked grid as a null ID list,
 * which FindRecordUser in turn reads as every row checked. Column resizing saves each grid's
 * layout under the same key that Project uses to load it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Log.Gui.Properties;
using Janus.Data;



namespace SelsaRen.Log.Gui.Controls.Wizard
{
	public class AxTableFilter : UserControl, ILogWizardControl
	{
		/// <summary>
		/// Drop-down filters and value lists are built only below this row count: 99 user tables
		/// get them, 100 do not.
		/// </summary>
		const int MAXROWS_PERFORMANCE = 100;
		/// <summary>
		/// Column keys must match the columns in the design-time layouts; captions and filter setup
		/// both index columns by these keys.
		/// </summary>
		const string COLUMN_NAME = "Name";
		const string COLUMN_SCHEMA = "Schema";



		#region Inner classes

		/// <summary>
		/// Data item bound to both grids; TableId is the value copied into the filter's ID lists.
		/// </summary>
		private class TableRow
		{
			public TableRow(string name, string schema, int tableId)
			{
				this.Name = name;
				this.Schema = schema;
				this.TableId = tableId;
			}

			public int TableId { get; private set; }
			public string Name { get; private set; }
			public string Schema { get; private set; }
		}

		#endregion

		#region Fields

		List<TableRow> m_userTables = new List<TableRow>();
		List<TableRow> m_systemTables = new List<TableRow>();

		/// <summary>
		/// Database last loaded, so LoadTables can skip rebinding when it is unchanged. Because it
		/// starts null, a first unforced call with a null ProjectDatabase returns before the grids
		/// are ever bound.
		/// </summary>
		Database m_dataSource = null;

		RowColoring m_gridUserTablesRowColoring;
		RowColoring m_gridSystemTablesRowColoring;

		LogProject m_project;

		#endregion

		#region Designer fields

		private System.ComponentModel.IContainer components = null;
		private Janus.Windows.EditControls.UICheckBox chkShowOperationsOnDroppedTables;
		private System.Windows.Forms.TableLayoutPanel tlpMain;
		private Janus.Windows.GridEX.GridEX gexSystemTables;
		private System.Windows.Forms.TableLayoutPanel tlpUserTables;
		private System.Windows.Forms.Label lblUserTables;
		private Janus.Windows.GridEX.GridEX gexUserTables;
		private System.Windows.Forms.TableLayoutPanel tlpSystemTables;
		private System.Windows.Forms.Label lblSystemTables;

		#endregion



		#region Ctors and Dtors

		/// <summary>
		/// Constructor for <see cref="SelsaRen.Log.Gui.Controls.Wizard.AxTableFilter"/>
		/// </summary>
		public AxTableFilter()
		{
			InitializeComponent();
			
			// Must follow InitializeComponent, since it looks up grid columns by key in the
			// design-time layouts.
			ApplyLocalizations();

		    m_gridUserTablesRowColoring = new RowColoring(gexUserTables);
			m_gridUserTablesRowColoring.UseAlternatingColors = false;

		    m_gridSystemTablesRowColoring = new RowColoring(gexSystemTables);
			m_gridSystemTablesRowColoring.UseAlternatingColors = false;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion 

		#region Component Designer generated code

		private void InitializeComponent()
		{
			Janus.Windows.GridEX.GridEXLayout gexSystemTables_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			Janus.Windows.Common.Layouts.JanusLayoutReference gexSystemTables_DesignTimeLayout_Reference_0 = new Janus.Windows.Common.Layouts.JanusLayoutReference("GridEXLayoutData.RootTable.Columns.Column2.Image");
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxTableFilter));
			Janus.Windows.GridEX.GridEXLayout gexUserTables_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			Janus.Windows.Common.Layouts.JanusLayoutReference gexUserTables_DesignTimeLayout_Reference_0 = new Janus.Windows.Common.Layouts.JanusLayoutReference("GridEXLayoutData.RootTable.Columns.Column2.Image");
			this.chkShowOperationsOnDroppedTables = new Janus.Windows.EditControls.UICheckBox();
			this.gexSystemTables = new Janus.Windows.GridEX.GridEX();
			this.gexUserTables = new Janus.Windows.GridEX.GridEX();
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.tlpSystemTables = new System.Windows.Forms.TableLayoutPanel();
			this.lblSystemTables = new System.Windows.Forms.Label();
			this.tlpUserTables = new System.Windows.Forms.TableLayoutPanel();
			this.lblUserTables = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.gexSystemTables)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gexUserTables)).BeginInit();
			this.tlpMain.SuspendLayout();
			this.tlpSystemTables.SuspendLayout();
			this.tlpUserTables.SuspendLayout();
			this.SuspendLayout();
			// 
			// chkShowOperationsOnDroppedTables
			// 
			this.chkShowOperationsOnDroppedTables.AutoSize = true;
			this.chkShowOperationsOnDroppedTables.Checked = true;
			this.chkShowOperationsOnDroppedTables.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tlpMain.SetColumnSpan(this.chkShowOperationsOnDroppedTables, 2);
			this.chkShowOperationsOnDroppedTables.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.chkShowOperationsOnDroppedTables.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkShowOperationsOnDroppedTables.Location = new System.Drawing.Point(25, 440);
			this.chkShowOperationsOnDroppedTables.Margin = new System.Windows.Forms.Padding(25, 3, 3, 3);
			this.chkShowOperationsOnDroppedTables.Name = "chkShowOperationsOnDroppedTables";
			this.chkShowOperationsOnDroppedTables.Size = new System.Drawing.Size(598, 17);
			this.chkShowOperationsOnDroppedTables.TabIndex = 4;
			this.chkShowOperationsOnDroppedTables.Text = "Show operations on &dropped tables";
			// 
			// gexSystemTables
			// 
			gexSystemTables_DesignTimeLayout_Reference_0.Instance = resources.GetObject("gexSystemTables_DesignTimeLayout_Reference_0.Instance");
			gexSystemTables_DesignTimeLayout.LayoutReferences.AddRange(new Janus.Windows.Common.Layouts.JanusLayoutReference[] {
				gexSystemTables_DesignTimeLayout_Reference_0});
			gexSystemTables_DesignTimeLayout.LayoutString = resources.GetString("gexSystemTables_DesignTimeLayout.LayoutString");
			this.gexSystemTables.DesignTimeLayout = gexSystemTables_DesignTimeLayout;
			this.gexSystemTables.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gexSystemTables.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
			this.gexSystemTables.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
			this.gexSystemTables.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseSelectedFormatStyle;
			this.gexSystemTables.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gexSystemTables.GroupByBoxVisible = false;
			this.gexSystemTables.Location = new System.Drawing.Point(23, 24);
			this.gexSystemTables.Name = "gexSystemTables";
			this.gexSystemTables.Size = new System.Drawing.Size(284, 405);
			this.gexSystemTables.TabIndex = 1;
			this.gexSystemTables.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
			this.gexSystemTables.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gexSystemTables_SizingColumn);
			// 
			// gexUserTables
			// 
			this.gexUserTables.AllowCardSizing = false;
			this.gexUserTables.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
			this.gexUserTables.CardBorders = false;
			this.gexUserTables.CardHeaders = false;
			this.gexUserTables.CardSpacing = 0;
			gexUserTables_DesignTimeLayout_Reference_0.Instance = resources.GetObject("gexUserTables_DesignTimeLayout_Reference_0.Instance");
			gexUserTables_DesignTimeLayout.LayoutReferences.AddRange(new Janus.Windows.Common.Layouts.JanusLayoutReference[] {
				gexUserTables_DesignTimeLayout_Reference_0});
			gexUserTables_DesignTimeLayout.LayoutString = resources.GetString("gexUserTables_DesignTimeLayout.LayoutString");
			this.gexUserTables.DesignTimeLayout = gexUserTables_DesignTimeLayout;
			this.gexUserTables.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gexUserTables.FilterMode = Janus.Windows.GridEX.FilterMode.Manual;
			this.gexUserTables.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
			this.gexUserTables.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseSelectedFormatStyle;
			this.gexUserTables.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gexUserTables.GroupByBoxVisible = false;
			this.gexUserTables.Location = new System.Drawing.Point(23, 24);
			this.gexUserTables.Name = "gexUserTables";
			this.gexUserTables.Size = new System.Drawing.Size(287, 405);
			this.gexUserTables.TabIndex = 0;
			this.gexUserTables.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
			this.gexUserTables.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridUserTables_SizingColumn);
			// 
			// tlpMain
			// 
			this.tlpMain.AutoSize = true;
			this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpMain.ColumnCount = 2;
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tlpMain.Controls.Add(this.tlpSystemTables, 1, 0);
			this.tlpMain.Controls.Add(this.tlpUserTables, 0, 0);
			this.tlpMain.Controls.Add(this.chkShowOperationsOnDroppedTables, 0, 1);
			this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpMain.Location = new System.Drawing.Point(0, 0);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 3;
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpMain.Size = new System.Drawing.Size(626, 480);
			this.tlpMain.TabIndex = 6;
			// 
			// tlpSystemTables
			// 
			this.tlpSystemTables.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpSystemTables.ColumnCount = 2;
			this.tlpSystemTables.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpSystemTables.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpSystemTables.Controls.Add(this.gexSystemTables, 1, 1);
			this.tlpSystemTables.Controls.Add(this.lblSystemTables, 0, 0);
			this.tlpSystemTables.Location = new System.Drawing.Point(313, 0);
			this.tlpSystemTables.Margin = new System.Windows.Forms.Padding(0);
			this.tlpSystemTables.Name = "tlpSystemTables";
			this.tlpSystemTables.RowCount = 3;
			this.tlpSystemTables.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpSystemTables.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpSystemTables.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tlpSystemTables.Size = new System.Drawing.Size(310, 437);
			this.tlpSystemTables.TabIndex = 11;
			// 
			// lblSystemTables
			// 
			this.lblSystemTables.AutoSize = true;
			this.tlpSystemTables.SetColumnSpan(this.lblSystemTables, 2);
			this.lblSystemTables.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblSystemTables.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSystemTables.Location = new System.Drawing.Point(3, 0);
			this.lblSystemTables.Name = "lblSystemTables";
			this.lblSystemTables.Size = new System.Drawing.Size(304, 21);
			this.lblSystemTables.TabIndex = 0;
			this.lblSystemTables.Text = "System Tables";
			// 
			// tlpUserTables
			// 
			this.tlpUserTables.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpUserTables.ColumnCount = 2;
			this.tlpUserTables.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpUserTables.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpUserTables.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpUserTables.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpUserTables.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpUserTables.Controls.Add(this.lblUserTables, 0, 0);
			this.tlpUserTables.Controls.Add(this.gexUserTables, 1, 1);
			this.tlpUserTables.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpUserTables.Location = new System.Drawing.Point(0, 0);
			this.tlpUserTables.Margin = new System.Windows.Forms.Padding(0);
			this.tlpUserTables.Name = "tlpUserTables";
			this.tlpUserTables.RowCount = 3;
			this.tlpUserTables.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpUserTables.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpUserTables.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tlpUserTables.Size = new System.Drawing.Size(313, 437);
			this.tlpUserTables.TabIndex = 10;
			// 
			// lblUserTables
			// 
			this.lblUserTables.AutoSize = true;
			this.tlpUserTables.SetColumnSpan(this.lblUserTables, 2);
			this.lblUserTables.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblUserTables.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblUserTables.Location = new System.Drawing.Point(3, 0);
			this.lblUserTables.Name = "lblUserTables";
			this.lblUserTables.Size = new System.Drawing.Size(307, 21);
			this.lblUserTables.TabIndex = 0;
			this.lblUserTables.Text = "User Tables";
			// 
			// AxTableFilter
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.tlpMain);
			this.Name = "AxTableFilter";
			this.Size = new System.Drawing.Size(626, 480);
			((System.ComponentModel.ISupportInitialize)(this.gexSystemTables)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gexUserTables)).EndInit();
			this.tlpMain.ResumeLayout(false);
			this.tlpSystemTables.ResumeLayout(false);
			this.tlpSystemTables.PerformLayout();
			this.tlpUserTables.ResumeLayout(false);
			this.tlpUserTables.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Project property
		/// </summary>
		[Browsable(false)]
		public LogProject Project
		{
			get { return m_project; }
			set
			{
				// A null project is stored without touching the UI.
				m_project = value;

				if (m_project != null)
				{
					// Rows and check marks are set before the saved layouts are loaded onto the
					// grids.
					this.UpdateUIFromProject();

					LogCommon.Layouts.LoadGridEX(gexUserTables, "axTableFilter.gexUserTables");
                    LogCommon.Layouts.LoadGridEX(gexSystemTables, "axTableFilter.gexSystemTables");
				}
			}
		}

		#endregion

		#region Interface ILogWizardControl

		/// <summary>
		/// Checks whether the control contains valid settings
		/// </summary>
		/// <returns>returns "true" if all controls are valid</returns>
		/// <returns>Type: <see cref="System.Boolean"/></returns>
		public bool CheckCorrectness()
		{
			// Fails only when the DDL filter holds just None, no row is checked in either grid and
			// the user grid is not empty. With an empty user grid the check passes, matching
			// UpdateProjectFromUI, which keeps PassUserTables true in that case.
			if (this.Project.LogFilter.DdlOperationTypesToPass.Length == 1 &&
				this.Project.LogFilter.DdlOperationTypesToPass[0] == SelsaRen.Common.DdlAuditing.DdlOperationTypes.None &&
				this.gexSystemTables.GetCheckedRows().Length == 0 &&
				this.gexUserTables.GetCheckedRows().Length == 0 &&
				this.gexUserTables.GetRows().Length != 0)
			{
				SelsaRen.Common.UI.Forms.Messages.Show(GuiStrings.TableFilterValidationMessage);

				return false;
			}

			return true;
		}

		/// <summary>
		/// Load tables in the gridEX
		/// </summary>
		/// <param name="force">Force load</param>
		public void LoadTables(bool force)
		{
			Database source = this.Project.ProjectDatabase;

			// Unforced calls reuse the current rows when the database has not changed, so existing
			// check marks are kept.
			if (!force && source == m_dataSource)
				return;

			m_dataSource = source;
			// New lists, not cleared ones, so each grid is given a new DataSource before Refetch.
			m_userTables = new List<TableRow>();
			m_systemTables = new List<TableRow>();

			if (source != null)
			{
				foreach (TableName tn in source.UserTableNames)
					m_userTables.Add(new TableRow(tn.Name, tn.Schema, tn.Id));

				foreach (TableName tn in source.SystemTableNames)
					m_systemTables.Add(new TableRow(tn.Name, tn.Schema, tn.Id));
			}

			this.gexUserTables.DataSource = m_userTables;
			this.gexUserTables.Refetch();


			this.gexSystemTables.DataSource = m_systemTables;
			this.gexSystemTables.Refetch();

			// Both grids are filled the same way; only the row count decides whether filter
			// drop-downs are offered.
			if (m_userTables.Count < AxTableFilter.MAXROWS_PERFORMANCE)
			{
				this.gexUserTables.RootTable.Columns[AxTableFilter.COLUMN_NAME].FilterEditType = Janus.Windows.GridEX.FilterEditType.DropDownList;
				this.gexUserTables.RootTable.Columns[AxTableFilter.COLUMN_SCHEMA].FilterEditType = Janus.Windows.GridEX.FilterEditType.DropDownList;

				foreach (TableRow tableRow in m_userTables)
				{
					//Populate the valuelist	 
					if (this.gexUserTables.RootTable.Columns[AxTableFilter.COLUMN_NAME].ValueList != null)
						this.gexUserTables.RootTable.Columns[AxTableFilter.COLUMN_NAME].ValueList.Add(new Janus.Windows.GridEX.GridEXValueListItem(tableRow.Name, tableRow.Name));

					if (this.gexUserTables.RootTable.Columns[AxTableFilter.COLUMN_SCHEMA].ValueList != null)
					{
						// Schemas are added once each: three tables in one schema give a single
						// entry. Names are added for every row.
						if (!this.gexUserTables.RootTable.Columns[AxTableFilter.COLUMN_SCHEMA].ValueList.Contains(tableRow.Schema))
							this.gexUserTables.RootTable.Columns[AxTableFilter.COLUMN_SCHEMA].ValueList.Add(new Janus.Windows.GridEX.GridEXValueListItem(tableRow.Schema, tableRow.Schema));
					}
				}
			}

			if (m_systemTables.Count < AxTableFilter.MAXROWS_PERFORMANCE)
			{
				this.gexSystemTables.RootTable.Columns[AxTableFilter.COLUMN_NAME].FilterEditType = Janus.Windows.GridEX.FilterEditType.DropDownList;
				this.gexSystemTables.RootTable.Columns[AxTableFilter.COLUMN_SCHEMA].FilterEditType = Janus.Windows.GridEX.FilterEditType.DropDownList;

				foreach (TableRow tableRow in m_systemTables)
				{
					//Populate the valuelist		
					if (this.gexSystemTables.RootTable.Columns[AxTableFilter.COLUMN_NAME].ValueList != null)
						this.gexSystemTables.RootTable.Columns[AxTableFilter.COLUMN_NAME].ValueList.Add(new Janus.Windows.GridEX.GridEXValueListItem(tableRow.Name, tableRow.Name));

					if (this.gexSystemTables.RootTable.Columns[AxTableFilter.COLUMN_SCHEMA].ValueList != null)
					{
						if (!this.gexSystemTables.RootTable.Columns[AxTableFilter.COLUMN_SCHEMA].ValueList.Contains(tableRow.Schema))
							this.gexSystemTables.RootTable.Columns[AxTableFilter.COLUMN_SCHEMA].ValueList.Add(new Janus.Windows.GridEX.GridEXValueListItem(tableRow.Schema, tableRow.Schema));
					}
				}
			}
		}
		
		/// <summary>
		/// Updates <see cref="SelsaRen.Log.Gui.Controls.Wizard.AxTableFilter.Project"/> from the UI controls
		/// </summary>
		public void UpdateProjectFromUI()
		{
			// System tables pass only when at least one system row is checked.
			this.Project.LogFilter.PassSystemTables = this.gexSystemTables.GetCheckedRows().Length > 0;
			// User tables also pass when the grid has no rows, so an empty user table list does
			// not block them.
			this.Project.LogFilter.PassUserTables = this.gexUserTables.GetRows().Length == 0 || this.gexUserTables.GetCheckedRows().Length > 0;

			List<int> userTableIds = new List<int>();
			List<int> systemTableIds = new List<int>();

			// All rows checked, including the 0 == 0 case of an empty grid, stores null, which
			// means no ID restriction.
			if (this.gexUserTables.GetCheckedRows().Length == this.gexUserTables.GetRows().Length)
			{
				this.Project.LogFilter.UserTableIdsToPass = null;
			}
			else
			{
				// Otherwise the IDs of checked rows are stored; with nothing checked this is an
				// empty array, which is combined with PassUserTables being false.
				foreach (Janus.Windows.GridEX.GridEXRow row in this.gexUserTables.GetCheckedRows())
					userTableIds.Add((row.DataRow as TableRow).TableId);

				this.Project.LogFilter.UserTableIdsToPass = userTableIds.ToArray();
			}

			if (this.gexSystemTables.GetCheckedRows().Length == this.gexSystemTables.GetRows().Length)
			{
				this.Project.LogFilter.SystemTableIdsToPass = null;
			}
			else
			{
				foreach (Janus.Windows.GridEX.GridEXRow row in this.gexSystemTables.GetCheckedRows())
					systemTableIds.Add((row.DataRow as TableRow).TableId);

				this.Project.LogFilter.SystemTableIdsToPass = systemTableIds.ToArray();
			}

			// Controls whether operations on tables not in these lists, such as dropped ones,
			// pass.
			this.Project.LogFilter.PassUnknownTables = this.chkShowOperationsOnDroppedTables.Checked;			
			// Marks the project changed every time, even when nothing differs.
			this.Project.IsDirty = true;


		}

		/// <summary>
		/// Updates UI from the <see cref="SelsaRen.Log.Gui.Controls.Wizard.AxTableFilter.Project"/>
		/// </summary>
		public void UpdateUIFromProject()
		{
			// Loads without forcing, so rows are rebuilt only for a new database; check marks are
			// then always reapplied from the filter.
			this.LoadTables(false);
			this.UpdateUISelectionsFromProject();

			this.chkShowOperationsOnDroppedTables.Checked = this.Project.LogFilter.PassUnknownTables;
		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		#region Localizations

		void ApplyLocalizations()
		{
			this.lblSystemTables.Text = GuiStrings.SystemTables;
			this.chkShowOperationsOnDroppedTables.Text = GuiStrings.ShowOperationsOnDroppedTables;
			this.lblUserTables.Text = GuiStrings.UserTables;

			//User tables
			Janus.Windows.GridEX.GridEXColumnCollection gexUserTablesCols = this.gexUserTables.RootTable.Columns;

			gexUserTablesCols[AxTableFilter.COLUMN_NAME].Caption = GuiStrings.Name;
			gexUserTablesCols[AxTableFilter.COLUMN_SCHEMA].Caption = GuiStrings.Schema;

			//System tables
			Janus.Windows.GridEX.GridEXColumnCollection gexSystemTablesCols = this.gexSystemTables.RootTable.Columns;

			gexSystemTablesCols[AxTableFilter.COLUMN_NAME].Caption = GuiStrings.Name;
			gexSystemTablesCols[AxTableFilter.COLUMN_SCHEMA].Caption = GuiStrings.Schema;

		}
		#endregion

		/// <summary>
		/// Saves on every sizing event, under the key Project loads from.
		/// </summary>
		private void gexSystemTables_SizingColumn(object sender, Janus.Windows.GridEX.SizingColumnEventArgs e)
		{
            LogCommon.Layouts.SaveGridEX(this.gexSystemTables, "axTableFilter.gexSystemTables");
		}
		
		private void gridUserTables_SizingColumn(object sender, Janus.Windows.GridEX.SizingColumnEventArgs e)
		{
            LogCommon.Layouts.SaveGridEX(this.gexUserTables, "axTableFilter.gexUserTables");
		}

		/// <summary>
		/// Returns true when the relevant ID list is null or empty, so every row shows checked;
		/// otherwise returns whether the row's ID is listed. Example: list {5, 9} gives true for ID
		/// 9 and false for ID 7. The flag picks the user list when true and the system list when
		/// false.
		/// </summary>
		private bool FindRecordUser(TableRow tableRow, bool user)
		{
			int[] selectedObjects;

			if (user)
				selectedObjects = this.Project.LogFilter.UserTableIdsToPass;
			else
				selectedObjects = this.Project.LogFilter.SystemTableIdsToPass;

			if (selectedObjects != null && selectedObjects.Length > 0)
			{
				foreach (int id in selectedObjects)
					if (id == tableRow.TableId)
						return true;

				return false;
			}

			return true;
		}

		void UpdateUISelectionsFromProject()
		{
			// Clears all marks first, so a false Pass flag leaves that grid fully unchecked.
			this.gexSystemTables.UnCheckAllRecords();
			this.gexUserTables.UnCheckAllRecords();

			if (this.Project.LogFilter.PassSystemTables)
			{
				foreach (Janus.Windows.GridEX.GridEXRow row in this.gexSystemTables.GetRows())
					row.IsChecked = FindRecordUser(row.DataRow as TableRow, false);
			}

			if (this.Project.LogFilter.PassUserTables)
			{
				foreach (Janus.Windows.GridEX.GridEXRow row in this.gexUserTables.GetRows())
					row.IsChecked = FindRecordUser(row.DataRow as TableRow, true);
			}

			// Automatic resizing is turned off before columns are sized once to their content.
			this.gexUserTables.ColumnAutoResize = false;
			this.gexUserTables.ColumnAutoSizeMode = Janus.Windows.GridEX.ColumnAutoSizeMode.None;

			this.gexUserTables.AutoSizeColumns();


			this.gexSystemTables.ColumnAutoResize = false;
			this.gexSystemTables.ColumnAutoSizeMode = Janus.Windows.GridEX.ColumnAutoSizeMode.None;

			this.gexSystemTables.AutoSizeColumns();
		}

	}
}
