/*
 * A wizard page where the user picks which data operations (insert, update, delete) and which
 * schema operations the log filter lets through, each shown as a checkbox row in its own grid.
 * Setting Project copies the project's two filter lists into private fields, rebuilds both grids'
 * rows, then checks the rows that match. Every checkbox change runs UpdateProjectFromUI, which
 * writes the checked types back to the project's LogFilter and stores null when every row is
 * checked. The schema grid can be grouped by object type, by operation or not at all through three
 * buttons, and its row formatting shortens the operation text to suit the active grouping.
 * CheckCorrectness is the wizard's gate before moving on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Log.Gui.Controls.DdlParts;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Properties;
using SelsaRen.Common.Metro;
using SelsaRen.Common.UI.Forms;
using Janus.Windows.GridEX;


namespace SelsaRen.Log.Gui.Controls.Wizard
{
	/// <summary>
	/// Page for selecting operation filters
	/// </summary>
    public class AxLogOperationFilter : UserControl, ILogWizardControl
    {
		/// <summary>
		/// Column names
		/// </summary>
		private const string COL_OPERATION = "Operation";

		private IContainer components;
		private Label lblDmlOperations;
		private Panel pnlDmlOperation;
		/// <summary>
		/// Data grid, bound to dmlToPass; its checked rows are the DML selection.
		/// </summary>
		private GridEX gexDML;
		private Label lblDdlOperations;
		private TableLayoutPanel tlpBottomMessage;
		private Label lblWarningMessage;
		private TableLayoutPanel tableLayoutPanel4;
		private Label lblWarning;
		private PictureBox picWarning;
		private PictureBox picWar;
		private TableLayoutPanel tlpDmlOperations;
		private TableLayoutPanel tlpDdlOperation;
		private TableLayoutPanel tlpRoot;
		/// <summary>
		/// Schema grid, bound to ddlToPass; it may be grouped, so its top-level rows can be group
		/// headers instead of records.
		/// </summary>
		private GridEX gexDDL;
		private TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// Hosts the three grouping buttons that CreatePrintCommands adds in columns 0 to 2.
		/// </summary>
		private TableLayoutPanel tlpPrintCommands;

		/// <summary>
		/// List of the DDL operations (called only from code to update project)
		/// </summary>
		private List<DdlOperationTypes> _ddlOperationTypesToPass;

		/// <summary>
		/// List of the DML operations (called only from code to update project)
		/// </summary>
		private List<DmlOperationType> _dmlOperationTypesToPass;

		/// <summary>
		/// DDL (rows) to pass
		/// </summary>
		List<OperationRow> ddlToPass = new List<OperationRow>();
        
		/// <summary>
		/// Private logproject copy of project from wizard
		/// </summary>
		private LogProject _project;

		/// <summary>
		/// DML (rows) to pass
		/// </summary>
		List<OperationRow> dmlToPass = new List<OperationRow>();

		/// <summary>
		/// List of group buttona
		/// </summary>
		private List<AxMetroButton> _groupButtons;

		/// <summary>
		/// Is warning messsage visible
		/// </summary>
		private bool _warningVisible = true;

		/// <summary>
		/// Ctor
		/// </summary>
		public AxLogOperationFilter()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it sets captions on the grid columns that
            // the designer layout creates.
            CreateActionRowText();

			picWar.Image = Resources.Warning_small;

			// Fills _groupButtons. This has to happen before any data source is built, because
			// CreateDataSourceDdl, SelectGroupDdl and gexDDL_FormattingRow all look up buttons in
			// that list.
			CreatePrintCommands();
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the root table: DML section on the left, DDL section on the right, warning strip
		/// across the bottom. Each grid's columns come from a layout string stored in resources,
		/// and both grids' check-state events (plus the DDL FormattingRow event) are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			GridEXLayout gexDMLLayout = new GridEXLayout();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AxLogOperationFilter));
			GridEXLayout gexDDLLayout = new GridEXLayout();
			lblDmlOperations = new Label();
			pnlDmlOperation = new Panel();
			gexDML = new GridEX();
			gexDDL = new GridEX();
			lblDdlOperations = new Label();
			tableLayoutPanel4 = new TableLayoutPanel();
			lblWarning = new Label();
			picWarning = new PictureBox();
			tlpBottomMessage = new TableLayoutPanel();
			picWar = new PictureBox();
			lblWarningMessage = new Label();
			tlpDdlOperation = new TableLayoutPanel();
			tableLayoutPanel1 = new TableLayoutPanel();
			tlpPrintCommands = new TableLayoutPanel();
			tlpDmlOperations = new TableLayoutPanel();
			tlpRoot = new TableLayoutPanel();
			pnlDmlOperation.SuspendLayout();
			((ISupportInitialize)gexDML).BeginInit();
			((ISupportInitialize)gexDDL).BeginInit();
			tableLayoutPanel4.SuspendLayout();
			((ISupportInitialize)picWarning).BeginInit();
			tlpBottomMessage.SuspendLayout();
			((ISupportInitialize)picWar).BeginInit();
			tlpDdlOperation.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			tlpDmlOperations.SuspendLayout();
			tlpRoot.SuspendLayout();
			SuspendLayout();
			// 
			// lblDmlOperations
			// 
			lblDmlOperations.AutoSize = true;
			tlpDmlOperations.SetColumnSpan(lblDmlOperations, 2);
			lblDmlOperations.Dock = DockStyle.Top;
			lblDmlOperations.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
			lblDmlOperations.Location = new Point(3, 0);
			lblDmlOperations.Name = "lblDmlOperations";
			lblDmlOperations.Size = new Size(238, 21);
			lblDmlOperations.TabIndex = 0;
			lblDmlOperations.Text = "Data operations (DML):";
			// 
			// pnlDmlOperation
			// 
			pnlDmlOperation.AutoSize = true;
			pnlDmlOperation.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			pnlDmlOperation.Controls.Add(gexDML);
			pnlDmlOperation.Dock = DockStyle.Fill;
			pnlDmlOperation.Location = new Point(23, 24);
			pnlDmlOperation.Name = "pnlDmlOperation";
			pnlDmlOperation.Size = new Size(218, 422);
			pnlDmlOperation.TabIndex = 2;
			// 
			// gexDML
			// 
			gexDML.ColumnAutoResize = true;
			gexDMLLayout.LayoutString = resources.GetString("gexDML_DesignTimeLayout.LayoutString");
			gexDML.DesignTimeLayout = gexDMLLayout;
			gexDML.Dock = DockStyle.Top;
			gexDML.FlatBorderColor = Color.White;
			gexDML.FlatBorderInHeaders = false;
			gexDML.FocusCellDisplayMode = FocusCellDisplayMode.UseSelectedFormatStyle;
			gexDML.FocusStyle = FocusStyle.Solid;
			gexDML.Font = new Font("Microsoft Sans Serif", 8.25F);
			gexDML.GridLines = GridLines.Horizontal;
			gexDML.GroupByBoxVisible = false;
			gexDML.Location = new Point(0, 0);
			gexDML.Name = "gexDML";
			gexDML.Size = new Size(218, 422);
			gexDML.TabIndex = 1;
			gexDML.TabKeyBehavior = TabKeyBehavior.ControlNavigation;
			gexDML.RowCheckStateChanged += new RowCheckStateChangeEventHandler(gexDML_RowCheckStateChanged);
			// 
			// gexDDL
			// 
			gexDDL.AllowCardSizing = false;
			gexDDL.AllowColumnDrag = false;
			gexDDL.ColumnAutoResize = true;
			gexDDLLayout.LayoutString = resources.GetString("gexDDL_DesignTimeLayout.LayoutString");
			gexDDL.DesignTimeLayout = gexDDLLayout;
			gexDDL.FlatBorderColor = Color.White;
			gexDDL.FlatBorderInHeaders = false;
			gexDDL.FocusCellDisplayMode = FocusCellDisplayMode.UseSelectedFormatStyle;
			gexDDL.FocusStyle = FocusStyle.Solid;
			gexDDL.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			gexDDL.GridLines = GridLines.Horizontal;
			gexDDL.GroupByBoxVisible = false;
			gexDDL.Location = new Point(3, 9);
			gexDDL.Name = "gexDDL";
			gexDDL.Size = new Size(329, 410);
			gexDDL.TabIndex = 0;
			gexDDL.TabKeyBehavior = TabKeyBehavior.ControlNavigation;
			gexDDL.RowCheckStateChanged += new RowCheckStateChangeEventHandler(gexDDL_RowCheckStateChanged);
			gexDDL.FormattingRow += new RowLoadEventHandler(gexDDL_FormattingRow);
			// 
			// lblDdlOperations
			// 
			lblDdlOperations.AutoSize = true;
			tlpDdlOperation.SetColumnSpan(lblDdlOperations, 2);
			lblDdlOperations.Dock = DockStyle.Top;
			lblDdlOperations.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
			lblDdlOperations.Location = new Point(3, 0);
			lblDdlOperations.Name = "lblDdlOperations";
			lblDdlOperations.Size = new Size(352, 21);
			lblDdlOperations.TabIndex = 0;
			lblDdlOperations.Text = "Schema operations (DDL):";
			// 
			// tableLayoutPanel4
			// 
			tableLayoutPanel4.AutoSize = true;
			tableLayoutPanel4.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanel4.ColumnCount = 2;
			tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel4.Controls.Add(lblWarning, 1, 0);
			tableLayoutPanel4.Dock = DockStyle.Fill;
			tableLayoutPanel4.Location = new Point(0, 0);
			tableLayoutPanel4.Name = "tableLayoutPanel4";
			tableLayoutPanel4.RowCount = 1;
			tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanel4.Size = new Size(200, 100);
			tableLayoutPanel4.TabIndex = 0;
			// 
			// lblWarning
			// 
			lblWarning.AutoSize = true;
			lblWarning.Dock = DockStyle.Fill;
			lblWarning.Location = new Point(3, 0);
			lblWarning.Name = "lblWarning";
			lblWarning.Size = new Size(194, 100);
			lblWarning.TabIndex = 4;
			lblWarning.Text = "Setting an incorrect table ID mapping can easily introduce a large number of errors into the traced history of the table";
			// 
			// picWarning
			// 
			picWarning.Dock = DockStyle.Fill;
			picWarning.Location = new Point(3, 3);
			picWarning.Name = "picWarning";
			picWarning.Size = new Size(16, 421);
			picWarning.SizeMode = PictureBoxSizeMode.AutoSize;
			picWarning.TabIndex = 5;
			picWarning.TabStop = false;
			// 
			// tlpBottomMessage
			// 
			tlpBottomMessage.AutoSize = true;
			tlpBottomMessage.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tlpBottomMessage.ColumnCount = 3;
			tlpRoot.SetColumnSpan(tlpBottomMessage, 2);
			tlpBottomMessage.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			tlpBottomMessage.ColumnStyles.Add(new ColumnStyle());
			tlpBottomMessage.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tlpBottomMessage.Controls.Add(picWar, 1, 0);
			tlpBottomMessage.Controls.Add(lblWarningMessage, 2, 0);
			tlpBottomMessage.Dock = DockStyle.Bottom;
			tlpBottomMessage.Location = new Point(3, 452);
			tlpBottomMessage.Name = "tlpBottomMessage";
			tlpBottomMessage.RowCount = 1;
			tlpBottomMessage.RowStyles.Add(new RowStyle());
			tlpBottomMessage.Size = new Size(596, 26);
			tlpBottomMessage.TabIndex = 7;
			// 
			// picWar
			// 
			picWar.Location = new Point(23, 3);
			picWar.Name = "picWar";
			picWar.Padding = new Padding(0, 3, 0, 0);
			picWar.Size = new Size(16, 20);
			picWar.TabIndex = 0;
			picWar.TabStop = false;
			// 
			// lblWarningMessage
			// 
			lblWarningMessage.AutoSize = true;
			lblWarningMessage.Dock = DockStyle.Fill;
			lblWarningMessage.Location = new Point(45, 5);
			lblWarningMessage.Margin = new Padding(3, 5, 3, 0);
			lblWarningMessage.Name = "lblWarningMessage";
			lblWarningMessage.Size = new Size(548, 21);
			lblWarningMessage.TabIndex = 4;
			lblWarningMessage.Text = "Including DDL operations filter will result ignoring DML operations on system tables.";
			// 
			// tlpDdlOperation
			// 
			tlpDdlOperation.AutoSize = true;
			tlpDdlOperation.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tlpDdlOperation.ColumnCount = 2;
			tlpDdlOperation.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			tlpDdlOperation.ColumnStyles.Add(new ColumnStyle());
			tlpDdlOperation.Controls.Add(lblDdlOperations, 0, 0);
			tlpDdlOperation.Controls.Add(tableLayoutPanel1, 1, 2);
			tlpDdlOperation.Dock = DockStyle.Fill;
			tlpDdlOperation.Location = new Point(244, 0);
			tlpDdlOperation.Margin = new Padding(0);
			tlpDdlOperation.Name = "tlpDdlOperation";
			tlpDdlOperation.RowCount = 3;
			tlpDdlOperation.RowStyles.Add(new RowStyle());
			tlpDdlOperation.RowStyles.Add(new RowStyle());
			tlpDdlOperation.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
			tlpDdlOperation.Size = new Size(358, 449);
			tlpDdlOperation.TabIndex = 8;
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.AutoSize = true;
			tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.Controls.Add(tlpPrintCommands, 0, 0);
			tableLayoutPanel1.Controls.Add(gexDDL, 0, 1);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(20, 21);
			tableLayoutPanel1.Margin = new Padding(0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanel1.Size = new Size(338, 428);
			tableLayoutPanel1.TabIndex = 3;
			// 
			// tlpPrintCommands
			// 
			tlpPrintCommands.AutoSize = true;
			tlpPrintCommands.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tlpPrintCommands.ColumnCount = 8;
			tlpPrintCommands.ColumnStyles.Add(new ColumnStyle());
			tlpPrintCommands.ColumnStyles.Add(new ColumnStyle());
			tlpPrintCommands.ColumnStyles.Add(new ColumnStyle());
			tlpPrintCommands.ColumnStyles.Add(new ColumnStyle());
			tlpPrintCommands.ColumnStyles.Add(new ColumnStyle());
			tlpPrintCommands.ColumnStyles.Add(new ColumnStyle());
			tlpPrintCommands.ColumnStyles.Add(new ColumnStyle());
			tlpPrintCommands.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tlpPrintCommands.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			tlpPrintCommands.Dock = DockStyle.Fill;
			tlpPrintCommands.Location = new Point(3, 3);
			tlpPrintCommands.Name = "tlpPrintCommands";
			tlpPrintCommands.RowCount = 1;
			tlpPrintCommands.RowStyles.Add(new RowStyle());
			tlpPrintCommands.Size = new Size(332, 1);
			tlpPrintCommands.TabIndex = 10;
			// 
			// tlpDmlOperations
			// 
			tlpDmlOperations.AutoSize = true;
			tlpDmlOperations.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tlpDmlOperations.ColumnCount = 2;
			tlpDmlOperations.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			tlpDmlOperations.ColumnStyles.Add(new ColumnStyle());
			tlpDmlOperations.Controls.Add(lblDmlOperations, 0, 0);
			tlpDmlOperations.Controls.Add(pnlDmlOperation, 1, 1);
			tlpDmlOperations.Dock = DockStyle.Fill;
			tlpDmlOperations.Location = new Point(0, 0);
			tlpDmlOperations.Margin = new Padding(0);
			tlpDmlOperations.Name = "tlpDmlOperations";
			tlpDmlOperations.RowCount = 2;
			tlpDmlOperations.RowStyles.Add(new RowStyle());
			tlpDmlOperations.RowStyles.Add(new RowStyle());
			tlpDmlOperations.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tlpDmlOperations.Size = new Size(244, 449);
			tlpDmlOperations.TabIndex = 9;
			// 
			// tlpRoot
			// 
			tlpRoot.AutoSize = true;
			tlpRoot.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tlpRoot.ColumnCount = 3;
			tlpRoot.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40.54054F));
			tlpRoot.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 59.45946F));
			tlpRoot.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
			tlpRoot.Controls.Add(tlpBottomMessage, 0, 1);
			tlpRoot.Controls.Add(tlpDdlOperation, 1, 0);
			tlpRoot.Controls.Add(tlpDmlOperations, 0, 0);
			tlpRoot.Dock = DockStyle.Fill;
			tlpRoot.Location = new Point(0, 0);
			tlpRoot.Name = "tlpRoot";
			tlpRoot.RowCount = 2;
			tlpRoot.RowStyles.Add(new RowStyle());
			tlpRoot.RowStyles.Add(new RowStyle());
			tlpRoot.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tlpRoot.Size = new Size(618, 481);
			tlpRoot.TabIndex = 2;
			// 
			// AxLogOperationFilter
			// 
			AutoScaleMode = AutoScaleMode.Inherit;
			BackColor = Color.Transparent;
			Controls.Add(tlpRoot);
			Name = "AxLogOperationFilter";
			Size = new Size(618, 481);
			pnlDmlOperation.ResumeLayout(false);
			((ISupportInitialize)gexDML).EndInit();
			((ISupportInitialize)gexDDL).EndInit();
			tableLayoutPanel4.ResumeLayout(false);
			tableLayoutPanel4.PerformLayout();
			((ISupportInitialize)picWarning).EndInit();
			tlpBottomMessage.ResumeLayout(false);
			tlpBottomMessage.PerformLayout();
			((ISupportInitialize)picWar).EndInit();
			tlpDdlOperation.ResumeLayout(false);
			tlpDdlOperation.PerformLayout();
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			tlpDmlOperations.ResumeLayout(false);
			tlpDmlOperations.PerformLayout();
			tlpRoot.ResumeLayout(false);
			tlpRoot.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Project to change
		/// </summary>
		[Browsable(false)]
		public LogProject Project
		{
			get { return _project; }
			set
			{
				_project = value;

				if (_project != null)
				{
					// The lists are copied into new List instances, so later edits to the private
					// fields leave the project's own arrays untouched.
					if (_project.LogFilter.OperationTypesToPass != null)
						_dmlOperationTypesToPass = new List<DmlOperationType>(_project.LogFilter.OperationTypesToPass);
					if (_project.LogFilter.DdlOperationTypesToPass != null)
						_ddlOperationTypesToPass = new List<DdlOperationTypes>(_project.LogFilter.DdlOperationTypesToPass);

					// Both data sources must exist before UpdateUIFromProject, because it finds
					// rows by matching each stored type against the bound OperationRow objects.
					CreateDataSourceDml();
					CreateDataSourceDdl();
					UpdateUIFromProject();

					gexDDL.FlatBorderInHeaders = false;
					gexDML.FlatBorderInHeaders = false;
				}
			}
		}

		/// <summary>
		/// Ddl operation types to pass
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ReadOnlyCollection<DdlOperationTypes> DdlOperationTypesToPass => _ddlOperationTypesToPass?.AsReadOnly();

		/// <summary>
		/// Dml operation types to pass
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ReadOnlyCollection<DmlOperationType> DmlOperationTypesToPass => _dmlOperationTypesToPass?.AsReadOnly();

		/// <summary>
		/// True if the warning message visible
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool WarningVisible
		{
			get { return _warningVisible; }
			set
			{
				_warningVisible = value;
				// Shows or hides the whole bottom strip, both the icon and the message.
				tlpBottomMessage.Visible = _warningVisible;
			}
		}

		/// <summary>
		/// Called when user press Next
		/// </summary>
		/// <returns></returns>
		public bool CheckCorrectness()
		{
			// Fails when neither grid has a checked row, because an empty selection would let no
			// operation through.
			if (gexDDL.GetCheckedRows().Length == 0 && gexDML.GetCheckedRows().Length == 0)
			{
				Messages.ShowWarning(GuiStrings.LogOperationFilterValidationMessage);
				return false;
			}

			// Check the table filter
			if (Project != null)
			{
				// With no DDL rows checked, the DML selection depends on the table filter, so at
				// least one of user tables or system tables must be passed. This check is skipped
				// when no project is set.
				if (gexDDL.GetCheckedRows().Length == 0 && !Project.LogFilter.PassUserTables && !Project.LogFilter.PassSystemTables)
				{
					Messages.Show(GuiStrings.LogOperationFilterTableValidationMessage);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Set values for data definition operation filter
		/// </summary>
		public void InitDataDefinitionOperationFilter(IEnumerable<DdlOperationTypes> values)
		{
			// Null means no filter, and UpdateUIFromProject then checks every DDL row.
			if (values == null)
				_ddlOperationTypesToPass = null;
			else
				_ddlOperationTypesToPass = new List<DdlOperationTypes>(values);
			// Rebuilding the DDL source also reapplies the current grouping through
			// UpdateGroupButton; the refresh that follows resets the checks in both grids.
			CreateDataSourceDdl();
			UpdateUIFromProject();
		}

		/// <summary>
		/// Set values for data modification operation filter
		/// </summary>
		public void InitDataModificationOperationFilter(IEnumerable<DmlOperationType> values)
		{
			// Null means no filter, and UpdateUIFromProject then checks every DML row.
			if (values == null)
				_dmlOperationTypesToPass = null;
			else
				_dmlOperationTypesToPass = new List<DmlOperationType>(values);
			CreateDataSourceDml();
			UpdateUIFromProject();
		}

		/// <summary>
		/// Method called by wizard
		/// </summary>
		public void UpdateProjectFromUI()
		{
			// Save DML operations
			_dmlOperationTypesToPass = new List<DmlOperationType>();
			// Rebuilds the DML list from scratch, taking each checked row's bound OperationRow.
			foreach (GridEXRow rw in gexDML.GetCheckedRows())
                _dmlOperationTypesToPass.Add((rw.DataRow as OperationRow).DmlOperationType);

            // Save DDL operations
            _ddlOperationTypesToPass = new List<DdlOperationTypes>();
            // Collects the DDL selection the same way, from the rows the grid reports as checked.
            foreach (GridEXRow rw in gexDDL.GetCheckedRows())

                _ddlOperationTypesToPass.Add((rw.DataRow as OperationRow).DdlOperationType);

            // Save these operations to project
            if (Project != null)
			{
				// With all three DML rows checked, both the field and the project get null rather
				// than a full list. For example, 3 of 3 checked stores null, while 2 of 3 stores a
				// two-element array.
				if (gexDML.GetCheckedRows().Length == gexDML.GetRows().Length)
				{
					_dmlOperationTypesToPass = null;
					Project.LogFilter.OperationTypesToPass = null;
				}
				else
					Project.LogFilter.OperationTypesToPass = _dmlOperationTypesToPass.ToArray();

				// The same all-checked rule as for DML: a full selection is saved as null. The
				// checked count is compared against the source list, because grouping adds header
				// rows to GetRows.
				if (gexDDL.GetCheckedRows().Length == ddlToPass.Count)
				{
					_ddlOperationTypesToPass = null;
					Project.LogFilter.DdlOperationTypesToPass = null;
				}
				else 
					Project.LogFilter.DdlOperationTypesToPass = _ddlOperationTypesToPass.ToArray();

				// Any write marks the project dirty, even when the values did not change.
				Project.IsDirty = true;
			}
		}

		/// <summary>
		/// Called when project changed
		/// </summary>
		public void UpdateUIFromProject()
		{
			// Takes a local reference to the DDL list before the DML section starts.
			var ddlTypes = _ddlOperationTypesToPass;
			// Update DML
			if (_dmlOperationTypesToPass == null)
				gexDML.CheckAllRecords();
			else
			{
				// Clears every DML check first, so only the listed types end up checked.
				gexDML.UnCheckAllRecords();
				foreach (DmlOperationType value in _dmlOperationTypesToPass)
				{
					// A stored type with no matching row is skipped.
					var row = gexDML.GetRows().FirstOrDefault(d => (d.DataRow as OperationRow).DmlOperationType == value);
					if (row != null)
					{
                        row.IsChecked = true;
                    }
				}
			}
			
			// Update DDL
			if (ddlTypes == null)
				gexDDL.CheckAllRecords();
			else
			{
				// For each stored type, walks the top-level rows. A row with no DataRow is a group
				// header, so its child records are searched instead. This lets the same code work
				// whether or not the grid is grouped.
				foreach (DdlOperationTypes value in ddlTypes)
					foreach (GridEXRow rw in gexDDL.GetRows())
						if (rw.DataRow == null)
							foreach (GridEXRow child in rw.GetChildRows())
                            {
                                if ((child.DataRow as OperationRow).DdlOperationType == value)
                                    child.IsChecked = true;
                            }
                            else if ((rw.DataRow as OperationRow).DdlOperationType == value)
                            {
                                rw.IsChecked = true;
                            }
			}
		}

		/// <summary>
		/// Create the action text in all rows
		/// </summary>
		private void CreateActionRowText()
		{
			// Replaces the designer texts with localized strings. The column lookups need a column
			// keyed "Operation" in both grid layouts.
			lblDmlOperations.Text = GuiStrings.DataDMLOperations;
			lblDdlOperations.Text = GuiStrings.SchemaDDLOperations;
			lblWarningMessage.Text = GuiStrings.OperationsFilterWarningMessage;
			gexDML.RootTable.Columns[COL_OPERATION].Caption = GuiStrings.Operation;
			gexDDL.RootTable.Columns[COL_OPERATION].Caption = GuiStrings.Operation;
		}

		/// <summary>
		/// Format the image for DDL table
		/// </summary>
		private void gexDDL_FormattingRow(object sender, RowLoadEventArgs e)
		{
			// Only record rows carry an OperationRow; group headers are handled in the else branch
			// below.
			if (e.Row != null && e.Row.RowType == RowType.Record)
			{
				var row = e.Row.DataRow as OperationRow;
				e.Row.Cells[COL_OPERATION].Image = LogCommon.GetImageForDdlOperationType(row.DdlOperationType);

                // The grouping mode is read from whichever button is selected, so SelectGroupDdl
                // must keep button state and grid groups in step.
                if (_groupButtons.First(d => d.Tag.ToString() == "groupbyobject").IsSelected)
                {
                    //When you group by Object type, the operation name can be displayed without space in all cases,
                    //because the object type is indent above.
                    string[] splitted= e.Row.Cells[COL_OPERATION].Text.Split(' ');
                    e.Row.Cells[COL_OPERATION].Text = splitted[0];
                }
                else if(_groupButtons.First(d => d.Tag.ToString() == "groupbyoperation").IsSelected)
                {
                    //When you group by Operation Type, the operation name can be always substring without operation name.
                    //It will be always only the Object Type.
                    var substring = e.Row.Cells[COL_OPERATION].Text.Substring(Math.Max(0, e.Row.Cells[COL_OPERATION].Text.IndexOf(' ')));
                    // Keeps everything from the first space onward, leading space included: a text
                    // such as "Create Table" becomes " Table". With no space, IndexOf returns -1,
                    // Math.Max clamps it to 0, and the full text is kept.
                    e.Row.Cells[COL_OPERATION].Text = substring;
                }
			}
            else if (e.Row.RowType == RowType.GroupHeader)
            {
                //Apply images for groups
                e.Row.GroupImage = OperationRow.GetImageForGroup(e.Row.GroupValue);
            }
		}
		
		/// <summary>
		/// Update DDL group button from table
		/// </summary>
		private void UpdateGroupButton()
		{
			// Makes the buttons match the grid's existing grouping. A group keyed "OperationType"
			// selects Operation, any other group selects ObjectType, and no group selects None.
			// SelectGroupDdl clears the groups and adds them back, so the grouping is also
			// reapplied after a rebind.
			if (gexDDL.RootTable.Groups.Count > 0)
				if (gexDDL.RootTable.Groups["OperationType"] != null)
					SelectGroupDdl(GroupDdl.Operation);
				else
					SelectGroupDdl(GroupDdl.ObjectType);
			else
				SelectGroupDdl(GroupDdl.None);
		}

		/// <summary>
		/// Create a datasource
		/// </summary>
		private void CreateDataSourceDdl()
		{
			// A new list on every call; the old rows are discarded. There are 42 rows in total: 6
			// alter, 16 create, 16 drop and 4 other. UpdateProjectFromUI compares the checked
			// count against this count.
			ddlToPass = new List<OperationRow>();

			ddlToPass.Add(new OperationRow(DdlOperationTypes.AlterFunction, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Function));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.AlterProcedure, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Procedure));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.AlterSequence, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Sequence));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.AlterTrigger, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Trigger));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.AlterView, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.View));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.AlterTable, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Table));

			ddlToPass.Add(new OperationRow(DdlOperationTypes.CreateCheckConstraint, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.CheckConstraint));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.CreateDefault, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Default));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.CreateDefaultConstraint, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.DefaultConstraint));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.CreateForeignKey, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.ForeignKey));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.CreateFunction, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Function));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.CreateIndex, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Index));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.CreatePrimaryKey, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.PrimaryKey));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.CreateProcedure, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Procedure));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.CreateRule, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Rule));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.CreateSchema, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Schema));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.CreateSequence, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Sequence));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.CreateStatistics, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Statistics));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.CreateTable, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Table));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.CreateTrigger, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Trigger));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.CreateType, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Type));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.CreateView, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.View));

			ddlToPass.Add(new OperationRow(DdlOperationTypes.DropCheckConstraint, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.CheckConstraint));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.DropDefault, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Default));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.DropDefaultConstraint, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.DefaultConstraint));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.DropForeignKey, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.ForeignKey));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.DropFunction, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Function));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.DropIndex, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Index));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.DropPrimaryKey, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.PrimaryKey));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.DropProcedure, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Procedure));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.DropRule, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Rule));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.DropSchema, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Schema));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.DropSequence, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Sequence));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.DropStatistics, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Statistics));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.DropTable, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Table));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.DropTrigger, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Trigger));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.DropType, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Type));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.DropView, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.View));

			ddlToPass.Add(new OperationRow(DdlOperationTypes.EnableDisableTrigger, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.Trigger));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.GrantPermissions, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.Permissions));
			// Rename has no object type, so it is given OperationObjectTypeEnum.None.
			ddlToPass.Add(new OperationRow(DdlOperationTypes.Rename, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.None));
			ddlToPass.Add(new OperationRow(DdlOperationTypes.RevokePermissions, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.Permissions));

			gexDDL.DataSource = ddlToPass;
			// Refetch makes the grid rebuild its rows from the new list before UpdateImages walks
			// them.
			gexDDL.Refetch();
			OperationRow.UpdateImages(gexDDL.GetRows());

			// Runs after binding so the grouping applies to the new rows.
			UpdateGroupButton();
		}

		/// <summary>
		/// Create data source
		/// </summary>
		private void CreateDataSourceDml()
		{
			// Three rows, so "all checked" in UpdateProjectFromUI means 3 checked rows.
			dmlToPass = new List<OperationRow>();
			dmlToPass.Add(new OperationRow(DmlOperationType.Insert, OperationRowGroupEnum.DmlOperation, OperationObjectTypeEnum.Table));
			dmlToPass.Add(new OperationRow(DmlOperationType.Update, OperationRowGroupEnum.DmlOperation, OperationObjectTypeEnum.Table));
			dmlToPass.Add(new OperationRow(DmlOperationType.Delete, OperationRowGroupEnum.DmlOperation, OperationObjectTypeEnum.Table));

			gexDML.DataSource = dmlToPass;
			gexDML.Refetch();
			OperationRow.UpdateImages(gexDML.GetRows());
		}

		private void gexDML_RowCheckStateChanged(object sender, RowCheckStateChangeEventArgs e)
		{
			// Every check toggle writes the whole selection back to the project immediately
			// instead of waiting for Next.
			UpdateProjectFromUI();
		}

		private void gexDDL_RowCheckStateChanged(object sender, RowCheckStateChangeEventArgs e)
		{
			UpdateProjectFromUI();
		}

		/// <summary>
		/// Creats a print commands on panels
		/// </summary>
		private void CreatePrintCommands()
		{
			// The tags "groupbyobject", "groupbyoperation" and "nogroup" are the keys used by
			// OnGroupButtonClick, SelectGroupDdl and gexDDL_FormattingRow. Renaming one without
			// the others makes the First lookups throw InvalidOperationException.
			_groupButtons = new List<AxMetroButton>();

			var btnGroupByObjectType = CreatePrintCommandButton(GuiStrings.GroupByObject, Resources.GroupBy_Object_Type_small, "groupbyobject");
			var btnGroupByOperation = CreatePrintCommandButton(GuiStrings.GroupByOperation, Resources.GroupBy_Operations_Type_small, "groupbyoperation");
			var btnNoGroup = CreatePrintCommandButton(GuiStrings.NoGroup, Resources.No_Group_small, "nogroup");

			_groupButtons.Add(btnGroupByObjectType);
			_groupButtons.Add(btnGroupByOperation);
			_groupButtons.Add(btnNoGroup);

			tlpPrintCommands.Controls.Add(btnGroupByObjectType, 0, 0);
			tlpPrintCommands.Controls.Add(btnGroupByOperation, 1, 0);
			tlpPrintCommands.Controls.Add(btnNoGroup, 2, 0);
		}

		/// <summary>
		/// Creates a single print command
		/// </summary>
		/// <param name="name"></param>
		/// <param name="image"></param>
		/// <returns></returns>
		private AxMetroButton CreatePrintCommandButton(string name, Image image, string tag)
		{
			// The button's Tag, not its text, decides which grouping a click selects; the text is
			// localized.
			var button = new AxMetroButton();
			button.ShowImage = false;
			button.TitleImage = image;
			button.AutoSize = true;
			button.Height = 25;
			button.Dock = DockStyle.Fill;
			button.Click += new EventHandler(OnGroupButtonClick);
			button.UseDarkColorScheme = false;
			button.Text = name; ;
			button.Tag = tag;
			return button;
		}

		/// <summary>
		/// Group button click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnGroupButtonClick(object sender, EventArgs e)
		{
			// A click from a sender that is not an AxMetroButton, or one whose tag is unknown,
			// changes nothing.
			if (sender is AxMetroButton button)
			{
				if (button.Tag.ToString() == "groupbyobject")
					SelectGroupDdl(GroupDdl.ObjectType);
				else if (button.Tag.ToString() == "groupbyoperation")
					SelectGroupDdl(GroupDdl.Operation);
				else if (button.Tag.ToString() == "nogroup")
					SelectGroupDdl(GroupDdl.None);
			}
		}

		/// <summary>
		/// Select a group in DDL
		/// </summary>
		/// <param name="group"></param>
		private void SelectGroupDdl(GroupDdl group)
		{
			// Each case selects exactly one button and clears the grid's groups before adding one,
			// so at most one grouping is active at a time. The names "ObjectType" and
			// "OperationType" must match column keys in the DDL grid, and UpdateGroupButton checks
			// for "OperationType".
			switch (group)
			{
				case GroupDdl.ObjectType:
					_groupButtons.First(d => d.Tag.ToString() == "groupbyobject").IsSelected = true;
					_groupButtons.First(d => d.Tag.ToString() == "groupbyoperation").IsSelected = false;
					_groupButtons.First(d => d.Tag.ToString() == "nogroup").IsSelected = false;
					gexDDL.RootTable.Groups.Clear();
					gexDDL.RootTable.Groups.Add("ObjectType");
					break;
				case GroupDdl.Operation:
					_groupButtons.First(d => d.Tag.ToString() == "groupbyobject").IsSelected = false;
					_groupButtons.First(d => d.Tag.ToString() == "groupbyoperation").IsSelected = true;
					_groupButtons.First(d => d.Tag.ToString() == "nogroup").IsSelected = false;
					gexDDL.RootTable.Groups.Clear();
					gexDDL.RootTable.Groups.Add("OperationType");
					break;
				case GroupDdl.None:
					_groupButtons.First(d => d.Tag.ToString() == "groupbyobject").IsSelected = false;
					_groupButtons.First(d => d.Tag.ToString() == "groupbyoperation").IsSelected = false;
					_groupButtons.First(d => d.Tag.ToString() == "nogroup").IsSelected = true;
					gexDDL.RootTable.Groups.Clear();
					break;
			}
		}
	}
}
