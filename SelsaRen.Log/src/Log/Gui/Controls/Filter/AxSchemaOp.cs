/*
 * A filter panel that lists DDL operation types as checkable grid rows and keeps each row's check
 * mark in step with the schema-operations filter, keyed by the row's operation type.
 * ControlInitialize must run after construction. It creates the three grouping buttons, loads and
 * binds the operation rows, copies check states from the filter, and subscribes to filter changes.
 * Ticking a row, a group header or the column header writes back into the filter, while the
 * grouping buttons regroup the grid and decide how the row formatter trims each name. A link label
 * shows the formatted object list and opens a dialog for choosing excluded schema objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Common.Metro;
using SelsaRen.Common.Util;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Classes.Data;
using SelsaRen.Log.Gui.Controls.DdlParts;
using SelsaRen.Log.Gui.Properties;
using Janus.Windows.GridEX;

namespace SelsaRen.Log.Gui.Controls.Filter
{
	public class AxSchemaOp : AxBaseFilterControl
	{
		/// <summary>
		/// Disposed together with the control in Dispose when it is not null.
		/// </summary>
		private IContainer components;

		private GridEX gexDDL;

		private Panel pnlBottom;

		private Label lblObjects;

		private LinkLabel lnkObjects;

		private TableLayoutPanel tlpPrintCommands;

		private TableLayoutPanel tableLayoutPanel1;

		/// <summary>
		/// Holds the three grouping buttons, which are always found by their Tag string. The row
		/// formatter reads their IsSelected state, so the list must exist before any row is
		/// formatted.
		/// </summary>
		private List<AxMetroButton> groupButtons;

		/// <summary>
		/// Key of the grid column that shows the operation name; it is used for the caption, the
		/// icon and the trimmed text.
		/// </summary>
		private const string NameColumn = "Name";

		/// <summary>
		/// Data source of the grid. LoadOperations replaces it with a new list each time it runs.
		/// </summary>
		private List<OperationRow> operationRows = new List<OperationRow>();

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a one-column table: an auto-sized toolbar row for the grouping buttons, a grid
		/// row that takes the remaining height, and a bottom panel with the objects link. The grid
		/// columns come from the design-time layout string stored in resources.
		/// </summary>
		private void InitializeComponent()
		{
			GridEXLayout gridEXLayout = new GridEXLayout();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(AxSchemaOp));
			this.gexDDL = new GridEX();
			this.pnlBottom = new Panel();
			this.lnkObjects = new LinkLabel();
			this.lblObjects = new Label();
			this.tlpPrintCommands = new TableLayoutPanel();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			((ISupportInitialize)this.gexDDL).BeginInit();
			this.pnlBottom.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			base.SuspendLayout();
			this.gexDDL.AllowCardSizing = false;
			this.gexDDL.AllowColumnDrag = false;
			this.gexDDL.ColumnAutoResize = true;
			gridEXLayout.LayoutString = componentResourceManager.GetString("gexDDL_DesignTimeLayout.LayoutString");
			this.gexDDL.DesignTimeLayout = gridEXLayout;
			this.gexDDL.Dock = DockStyle.Fill;
			this.gexDDL.FlatBorderColor = Color.White;
			this.gexDDL.FlatBorderInHeaders = false;
			this.gexDDL.FocusCellDisplayMode = FocusCellDisplayMode.UseTextOrImage;
			this.gexDDL.FocusStyle = FocusStyle.LightRow;
			this.gexDDL.Font = new Font("Microsoft Sans Serif", 8.25f);
			this.gexDDL.GridLines = GridLines.Horizontal;
			this.gexDDL.GroupByBoxVisible = false;
			this.gexDDL.HeaderFormatStyle.BackColorGradient = Color.White;
			this.gexDDL.Location = new Point(3, 9);
			this.gexDDL.Name = "gexDDL";
			this.gexDDL.Office2007ColorScheme = Office2007ColorScheme.Custom;
			this.gexDDL.Office2007CustomColor = Color.White;
			this.gexDDL.Size = new Size(330, 542);
			this.gexDDL.TabIndex = 1;
			this.gexDDL.TabKeyBehavior = TabKeyBehavior.ControlSpaces;
			this.gexDDL.RowCheckStateChanged += new RowCheckStateChangeEventHandler(this.gexDDL_RowCheckStateChanged);
			this.gexDDL.FormattingRow += new RowLoadEventHandler(this.gexDDL_FormattingRow);
			this.pnlBottom.Controls.Add(this.lnkObjects);
			this.pnlBottom.Controls.Add(this.lblObjects);
			this.pnlBottom.Dock = DockStyle.Fill;
			this.pnlBottom.Location = new Point(3, 557);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new Size(330, 44);
			this.pnlBottom.TabIndex = 3;
			this.lnkObjects.AutoSize = true;
			this.lnkObjects.Location = new Point(55, 15);
			this.lnkObjects.Name = "lnkObjects";
			this.lnkObjects.Size = new Size(39, 13);
			this.lnkObjects.TabIndex = 1;
			this.lnkObjects.TabStop = true;
			this.lnkObjects.Text = "not set";
			this.lnkObjects.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkObjects_LinkClicked);
			this.lblObjects.AutoSize = true;
			this.lblObjects.Location = new Point(3, 15);
			this.lblObjects.Name = "lblObjects";
			this.lblObjects.Size = new Size(46, 13);
			this.lblObjects.TabIndex = 0;
			this.lblObjects.Text = "Objects:";
			this.tlpPrintCommands.AutoSize = true;
			this.tlpPrintCommands.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tlpPrintCommands.ColumnCount = 8;
			this.tlpPrintCommands.ColumnStyles.Add(new ColumnStyle());
			this.tlpPrintCommands.ColumnStyles.Add(new ColumnStyle());
			this.tlpPrintCommands.ColumnStyles.Add(new ColumnStyle());
			this.tlpPrintCommands.ColumnStyles.Add(new ColumnStyle());
			this.tlpPrintCommands.ColumnStyles.Add(new ColumnStyle());
			this.tlpPrintCommands.ColumnStyles.Add(new ColumnStyle());
			this.tlpPrintCommands.ColumnStyles.Add(new ColumnStyle());
			this.tlpPrintCommands.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			this.tlpPrintCommands.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
			this.tlpPrintCommands.Dock = DockStyle.Fill;
			this.tlpPrintCommands.Location = new Point(3, 3);
			this.tlpPrintCommands.Name = "tlpPrintCommands";
			this.tlpPrintCommands.RowCount = 1;
			this.tlpPrintCommands.RowStyles.Add(new RowStyle());
			this.tlpPrintCommands.Size = new Size(330, 1);
			this.tlpPrintCommands.TabIndex = 10;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			this.tableLayoutPanel1.Controls.Add(this.tlpPrintCommands, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.gexDDL, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.pnlBottom, 0, 2);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
			this.tableLayoutPanel1.Size = new Size(336, 624);
			this.tableLayoutPanel1.TabIndex = 2;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.AutoSize = true;
			base.BackColor = Color.White;
			base.Controls.Add(this.tableLayoutPanel1);
			base.Name = "AxSchemaOp";
			base.Size = new Size(336, 624);
			((ISupportInitialize)this.gexDDL).EndInit();
			this.pnlBottom.ResumeLayout(false);
			this.pnlBottom.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Theming and column localization must follow InitializeComponent, because the Name column
		/// only exists once the design-time layout has been applied.
		/// </summary>
		public AxSchemaOp()
		{
			this.InitializeComponent();
			MetroBase.SetTheme(this);
			this.LocalizeColumns();
		}

		private void LocalizeColumns()
		{
			this.gexDDL.RootTable.Columns[NameColumn].Caption = GuiStrings.Operation;
		}

		/// <summary>
		/// The order matters here. base.ControlInitialize supplies Model, which LoadOperations and
		/// the binding both use. CreateGroupButtons must come before LoadOperations, because
		/// LoadOperations ends in SyncGroupButtons and ApplyGrouping, which dereference
		/// groupButtons.
		/// </summary>
		public override void ControlInitialize(FilterViewModel model)
		{
			base.ControlInitialize(model);
			this.gexDDL.FlatBorderInHeaders = false;
			this.CreateGroupButtons();
			this.LoadOperations();
			// Keeps the link text bound to the model's formatted object list, so it updates
			// without any extra handler.
			Helper.AddBinding<LinkLabel, FilterViewModel>(this.lnkObjects, p => p.Text, base.Model, p => p.DdlObjectsFormatted);
		}

		/// <summary>
		/// Record rows get an icon for their operation type and may have their text shortened to
		/// suit the current grouping. For a cell text "X Y", grouping by object leaves "X" (the
		/// first space-separated word), grouping by operation leaves " Y" (Substring starts at the
		/// space, so the space stays), and no grouping leaves the text unchanged.
		/// </summary>
		private void gexDDL_FormattingRow(object sender, RowLoadEventArgs e)
		{
			if (e.Row != null && e.Row.RowType == RowType.Record)
			{
				OperationRow operationRow = e.Row.DataRow as OperationRow;
				e.Row.Cells[NameColumn].Image = LogCommon.GetOperationImage(operationRow.DdlOperationType);
				if (this.groupButtons.Where(p => p.Tag.ToString() == "groupbyobject").First<AxMetroButton>().IsSelected)
				{
					string text = e.Row.Cells[NameColumn].Text;
					char[] separators = new char[]
					{
						' '
					};
					string[] words = text.Split(separators);
					e.Row.Cells[NameColumn].Text = words[0];
					return;
				}
				if (this.groupButtons.Where(p => p.Tag.ToString() == "groupbyoperation").First<AxMetroButton>().IsSelected)
				{
					e.Row.Cells[NameColumn].Text = e.Row.Cells[NameColumn].Text.Substring(e.Row.Cells[NameColumn].Text.IndexOf(' '));
					return;
				}
			}
			else if (e.Row.RowType == RowType.GroupHeader)
			{
				// Group header rows get an image chosen from their group value.
				e.Row.GroupImage = OperationRow.GetImageForGroup(e.Row.GroupValue);
			}
		}

		/// <summary>
		/// A change to the column-header checkbox sets every row and filter entry at once.
		/// </summary>
		private void gexDDL_RowCheckStateChanged(object sender, RowCheckStateChangeEventArgs e)
		{
			if (e.ChangeType == CheckStateChangeType.Column)
			{
				if (e.CheckState == RowCheckState.Checked)
				{
					this.SetAllChecked(true);
					return;
				}
				this.SetAllChecked(false);
				return;
			}
			else if (e.ChangeType == CheckStateChangeType.Row || e.ChangeType == CheckStateChangeType.GroupHeaderRow)
			{
				// For a group header, each child row's check state is copied into the filter
				// first, then the header row itself is passed on. Rows not backed by an
				// OperationRow are skipped inside UpdateRowFilter, so only operation rows reach
				// the filter.
				if (e.Row.Children > 0)
				{
					foreach (GridEXRow childRow in e.Row.GetChildRows())
					{
						this.UpdateRowFilter(childRow);
					}
				}
				this.UpdateRowFilter(e.Row);
			}
		}

		/// <summary>
		/// The dialog receives the model's object list and the current excluded set. Nothing is
		/// assigned here, so when ShowDialog returns true the manual ExcludedSchemaObjects
		/// notification is the only signal that the filter changed.
		/// </summary>
		private void lnkObjects_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			using (ChooseObjectsForm chooseObjectsForm = new ChooseObjectsForm())
			{
				if (chooseObjectsForm.ShowDialog(base.Model.DdlObjects, base.Model.GridFilter.SchemaOperationsFilter.ExcludedSchemaObjects))
				{
					base.Model.GridFilter.SchemaOperationsFilter.OnPropertyChanged(GuiExtensions.GetPropertyName<SchemaOperationOptions>(f => f.ExcludedSchemaObjects));
				}
			}
		}

		/// <summary>
		/// Builds the fixed catalogue of 42 operations. Each one pairs an operation type with an
		/// Alter, Create, Drop or Other group and an object type, and these two values feed the
		/// grid's grouping columns.
		/// </summary>
		private void LoadOperations()
		{
			this.operationRows = new List<OperationRow>();
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Function_Alter, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Function));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Procedure_Alter, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Procedure));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Sequence_Alter, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Sequence));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Trigger_Alter, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Trigger));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.View_Alter, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.View));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Table_Alter, OperationRowGroupEnum.AlterOperation, OperationObjectTypeEnum.Table));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.CheckConstraint_Create, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.CheckConstraint));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Default_Create, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Default));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.DefaultConstraint_Create, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.DefaultConstraint));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.ForeignKey_Create, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.ForeignKey));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Function_Create, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Function));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Index_Create, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Index));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.PrimaryKey_Create, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.PrimaryKey));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Procedure_Create, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Procedure));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Rule_Create, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Rule));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Schema_Create, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Schema));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Sequence_Create, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Sequence));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Stats_Create, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Statistics));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Table_Create, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Table));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Trigger_Create, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Trigger));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Type_Create, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.Type));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.View_Create, OperationRowGroupEnum.CreateOperation, OperationObjectTypeEnum.View));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.CheckConstraint_Drop, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.CheckConstraint));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Default_Drop, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Default));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.DefaultConstraint_Drop, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.DefaultConstraint));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.ForeignKey_Drop, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.ForeignKey));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Function_Drop, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Function));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Index_Drop, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Index));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.PrimaryKey_Drop, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.PrimaryKey));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Procedure_Drop, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Procedure));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Rule_Drop, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Rule));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Schema_Drop, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Schema));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Sequence_Drop, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Sequence));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Statistics_Drop, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Statistics));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Table_Drop, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Table));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Trigger_Drop, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Trigger));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Type_Drop, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.Type));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.View_Drop, OperationRowGroupEnum.DropOperation, OperationObjectTypeEnum.View));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Trigger_Other, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.Trigger));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Permissions, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.Permissions));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Other_Other, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.None));
			this.operationRows.Add(new OperationRow(DdlOperationTypes.Permissions_Other, OperationRowGroupEnum.OtherOperation, OperationObjectTypeEnum.Permissions));
			// Trimming happens before binding, so the grid never shows an operation that
			// DdlOperationTypesToPass does not contain.
			this.RemoveUnauditedOperations();
			this.gexDDL.DataSource = this.operationRows;
			// Check states can only be applied once DataSource has produced grid rows.
			this.RefreshCheckStates();
			OperationRow.UpdateImages(this.gexDDL.GetRows());
			// Sets the button highlight to match whatever grouping the grid already has, for
			// example from the design-time layout.
			this.SyncGroupButtons();
			// Each call adds another handler to the filter's PropertyChanged event.
			base.Model.GridFilter.PropertyChanged += new PropertyChangedEventHandler(this.GridFilter_PropertyChanged);
		}

		/// <summary>
		/// Only the "AllInstance" property causes the check marks to be re-read from the filter;
		/// other property changes are ignored.
		/// </summary>
		private void GridFilter_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "AllInstance")
			{
				this.RefreshCheckStates();
			}
		}

		/// <summary>
		/// Any existing group other than one named "Operation" is treated as object-type grouping.
		/// A grid with no groups maps to None.
		/// </summary>
		private void SyncGroupButtons()
		{
			if (this.gexDDL.RootTable.Groups.Count > 0)
			{
				if (this.gexDDL.RootTable.Groups["Operation"] != null)
				{
					this.ApplyGrouping(GroupDdl.Operation);
					return;
				}
				this.ApplyGrouping(GroupDdl.ObjectType);
				return;
			}
			else
			{
				this.ApplyGrouping(GroupDdl.None);
			}
		}

		/// <summary>
		/// The index only advances when a row is kept, because Remove shifts the later items down.
		/// For example, with [A, B, C] where B is not passed, B is removed at index 1, C moves to
		/// index 1 and is checked on the next pass.
		/// </summary>
		private void RemoveUnauditedOperations()
		{
			int index = 0;
			while (index < this.operationRows.Count)
			{
				if (!base.Model.Project.LogFilter.DdlOperationTypesToPass.Contains(this.operationRows[index].DdlOperationType))
				{
					this.operationRows.Remove(this.operationRows[index]);
				}
				else
				{
					index++;
				}
			}
		}

		/// <summary>
		/// Updates the grid check mark and the matching filter entry together, so the two never
		/// disagree after a header toggle. Rows without an OperationRow are left alone.
		/// </summary>
		private void SetAllChecked(bool isChecked)
		{
			foreach (GridEXRow current in GuiExtensions.GetAllRows(this.gexDDL))
			{
				OperationRow operationRow = current.DataRow as OperationRow;
				if (operationRow != null)
				{
					current.IsChecked = isChecked;
					base.Model.Project.GridFilter.SchemaOperationsFilter[operationRow.DdlOperationType] = isChecked;
				}
			}
		}

		/// <summary>
		/// Treats the filter as the source of truth: it only reads the filter into the grid and
		/// never writes back.
		/// </summary>
		private void RefreshCheckStates()
		{
			foreach (GridEXRow current in GuiExtensions.GetAllRows(this.gexDDL))
			{
				OperationRow operationRow = current.DataRow as OperationRow;
				if (operationRow != null)
				{
					current.IsChecked = base.Model.Project.GridFilter.SchemaOperationsFilter[operationRow.DdlOperationType];
				}
			}
		}

		/// <summary>
		/// Null rows, and rows without an OperationRow behind them, are ignored; otherwise the
		/// row's IsChecked becomes the filter value for its operation type.
		/// </summary>
		private void UpdateRowFilter(GridEXRow row)
		{
			if (row != null && row.DataRow != null)
			{
				OperationRow operationRow = row.DataRow as OperationRow;
				if (operationRow != null)
				{
					base.Model.Project.GridFilter.SchemaOperationsFilter[operationRow.DdlOperationType] = row.IsChecked;
				}
			}
		}

		/// <summary>
		/// The tags "groupbyobject", "groupbyoperation" and "nogroup" are the lookup keys used by
		/// the formatter, the click handler and ApplyGrouping. The buttons take the first three
		/// toolbar columns in that order.
		/// </summary>
		private void CreateGroupButtons()
		{
			this.groupButtons = new List<AxMetroButton>();
			AxMetroButton groupByObjectButton = this.CreateGroupButton(GuiStrings.GroupByObject, Resources.GroupBy_Object_Type_small, "groupbyobject");
			AxMetroButton groupByOperationButton = this.CreateGroupButton(GuiStrings.GroupByOperation, Resources.GroupBy_Operations_Type_small, "groupbyoperation");
			AxMetroButton noGroupButton = this.CreateGroupButton(GuiStrings.NoGroup, Resources.No_Group_small, "nogroup");
			this.groupButtons.Add(groupByObjectButton);
			this.groupButtons.Add(groupByOperationButton);
			this.groupButtons.Add(noGroupButton);
			this.tlpPrintCommands.Controls.Add(groupByObjectButton, 0, 0);
			this.tlpPrintCommands.Controls.Add(groupByOperationButton, 1, 0);
			this.tlpPrintCommands.Controls.Add(noGroupButton, 2, 0);
		}

		/// <summary>
		/// The image is set as TitleImage while ShowImage is false. Every button created here
		/// routes its clicks to GroupButton_Click.
		/// </summary>
		private AxMetroButton CreateGroupButton(string text, Image image, string tag)
		{
			AxMetroButton axMetroButton = new AxMetroButton
			{
				ShowImage = false,
				TitleImage = image,
				AutoSize = true,
				Height = 25,
				Dock = DockStyle.Fill
			};
			axMetroButton.Click += new EventHandler(this.GroupButton_Click);
			axMetroButton.UseDarkColorScheme = false;
			axMetroButton.Text = text;
			axMetroButton.Tag = tag;
			return axMetroButton;
		}

		/// <summary>
		/// Maps the clicked button's tag to a GroupDdl value; an unknown tag does nothing.
		/// </summary>
		private void GroupButton_Click(object sender, EventArgs e)
		{
			AxMetroButton axMetroButton = sender as AxMetroButton;
			if (axMetroButton != null)
			{
				string text = axMetroButton.Tag.ToString();
				if (text != null)
				{
					if (!(text == "groupbyobject"))
					{
						if (!(text == "groupbyoperation"))
						{
							if (!(text == "nogroup"))
							{
								return;
							}
							this.ApplyGrouping(GroupDdl.None);
						}
						else
						{
							this.ApplyGrouping(GroupDdl.Operation);
						}
					}
					else
					{
						this.ApplyGrouping(GroupDdl.ObjectType);
					}
				}
			}
		}

		/// <summary>
		/// Selects exactly one button and rebuilds the grid grouping: groups are cleared first,
		/// then grouping is by the "ObjType" or "Operation" column, or left empty. SyncGroupButtons
		/// looks for the "Operation" name, and the formatter relies on the IsSelected flags set
		/// here. Any other GroupDdl value changes nothing.
		/// </summary>
		private void ApplyGrouping(GroupDdl group)
		{
			if (group != GroupDdl.Operation)
			{
				if (group != GroupDdl.ObjectType)
				{
					if (group == GroupDdl.None)
					{
						this.groupButtons.Where(p => p.Tag.ToString() == "groupbyobject").First<AxMetroButton>().IsSelected = false;
						this.groupButtons.Where(p => p.Tag.ToString() == "groupbyoperation").First<AxMetroButton>().IsSelected = false;
						this.groupButtons.Where(p => p.Tag.ToString() == "nogroup").First<AxMetroButton>().IsSelected = true;
						this.gexDDL.RootTable.Groups.Clear();
					}
				}
				else
				{
					this.groupButtons.Where(p => p.Tag.ToString() == "groupbyobject").First<AxMetroButton>().IsSelected = true;
					this.groupButtons.Where(p => p.Tag.ToString() == "groupbyoperation").First<AxMetroButton>().IsSelected = false;
					this.groupButtons.Where(p => p.Tag.ToString() == "nogroup").First<AxMetroButton>().IsSelected = false;
					this.gexDDL.RootTable.Groups.Clear();
					this.gexDDL.RootTable.Groups.Add("ObjType");
				}
			}
			else
			{
				this.groupButtons.Where(p => p.Tag.ToString() == "groupbyobject").First<AxMetroButton>().IsSelected = false;
				this.groupButtons.Where(p => p.Tag.ToString() == "groupbyoperation").First<AxMetroButton>().IsSelected = true;
				this.groupButtons.Where(p => p.Tag.ToString() == "nogroup").First<AxMetroButton>().IsSelected = false;
				this.gexDDL.RootTable.Groups.Clear();
				this.gexDDL.RootTable.Groups.Add("Operation");
			}
		}
	}
}
