/*
 * Shows the details of the selected log operation as a header-less, two-column name/value grid. On
 * each change of the model's CurrentOperation, BindData resets the view and checks guards on the
 * UI thread. BindTransactionInformation then fills a one-row DataTable, with a column for each
 * Column enum value except Nothing and EntryNumber, using values from the controller. It turns
 * that row into TransactionInformationWrapper pairs bound to the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Controls.Project;
using SelsaRen.Log.Gui.Properties;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using LocalAuditorForLogClient;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Gui.Controls;

namespace SelsaRen.Log.Gui.Controls.GridDetails
{
	public class TransactionInformation : BaseProjectControl
	{
		private System.ComponentModel.IContainer components = null;
		private LabelControl lblDetailsUnavailable;
		private GridControl gridTransactionInformations;
		private GridView gridViewTransactionInformations;
		private GridColumn colName;
		private GridColumn colValue;

		public TransactionInformation()
		{
			InitializeComponent();
		}

		public override void ControlInitialize(ProjectViewModel model)
		{
			base.ControlInitialize(model);

			Model.PropertyChanged += Model_PropertyChanged;
		}

		private void SetDataUnavailable()
		{
			this.lblDetailsUnavailable.Text = GuiStrings.NoDataAvailableForSelectedOperation;
			this.lblDetailsUnavailable.BringToFront();
		}

		private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "CurrentOperation")
			{
				BindData();
			}
		}

		private void BindData()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(() => { BindData(); }));

				return;
			}
			
			// Clearing first and showing the generic message means an early return or a caught
			// exception leaves no earlier details visible.
			gridTransactionInformations.DataSource = null;
			SetDataUnavailable();

			if (Model == null ||
				Model.CurrentOperation == null ||
				Model.CurrentOperation.LsnSource.IsZero)
			{
				return;
			}

			if (Model.CurrentOperation.TrialOnly)
			{
				this.lblDetailsUnavailable.Text = GuiStrings.TrialModeLimitation;
				this.lblDetailsUnavailable.BringToFront();
				
				return;
			}

			BindTransactionInformation();
		}
		
		private void BindTransactionInformation()
		{		
			try
			{
				DataTable dataTable = new DataTable();
				dataTable.Locale = CultureInfo.CurrentCulture;
				
				// Holds the chosen Column values in table-column order, so the i-th value returned
				// by GetOperationData is written to the i-th entry; the controller must yield
				// values in this list's order.
				List<Column> columnNameWrapper = new List<Column>();

				foreach (Column column in Enum.GetValues(typeof(Column)))
				{
					switch (column)
					{
						case Column.Nothing:
						case Column.EntryNumber:
							break;
						default:
							dataTable.Columns.Add(LogGridColumns.GetColumnName(column));
							columnNameWrapper.Add(column);
							break;
					}
				}
				
				DataRow dataRow = dataTable.NewRow();
				ILogOperation operation = Model.Controller.GetOperation(Model.CurrentOperation.LsnSource);	
				
				int i = 0;
				foreach (string result in Model.Controller.GetOperationData(operation, columnNameWrapper.AsReadOnly()))
				{
					string columnResult = result;

					// Database and user names are passed through LogCommon.ProperCase before
					// display.
					if (columnNameWrapper[i] == Column.Database || columnNameWrapper[i] == Column.User)
					{
						columnResult = LogCommon.ProperCase(columnResult);
					}

					// Null or empty results leave the cell as DBNull, which later shows as an
					// empty string.
					if (!string.IsNullOrEmpty(columnResult))
					{
						dataRow[LogGridColumns.GetColumnName(columnNameWrapper[i])] = columnResult;
					}
					
					i++;
				}
				List<TransactionInformationWrapper> transactionInformations =
					new List<TransactionInformationWrapper>();
				if (dataRow != null)
				{
					foreach (DataColumn column in dataRow.Table.Columns)
					{
						// Columns named Log operation, Log context and FilterMatched are left out
						// of the name/value list; names must match exactly.
						if (string.Compare(column.ColumnName, "Log operation", StringComparison.Ordinal) != 0
							&& string.Compare(column.ColumnName, "Log context", StringComparison.Ordinal) != 0
							&& column.ColumnName != "FilterMatched")
						{
							transactionInformations.Add(
								new TransactionInformationWrapper(column.ColumnName, dataRow[column].ToString()));
						}
					}

					gridTransactionInformations.DataSource = transactionInformations;
					gridViewTransactionInformations.BestFitColumns();
					gridTransactionInformations.BringToFront();
				}
			}
			catch (SEHException)
			{
				// An SEHException is reported as a failure to reach the remote server; any other
				// exception is only logged, and both leave the generic message showing.
				MetroMessage.Warning(Parent, GuiStrings.CouldNotRetrieveDataFromRemoteServer, MessageBoxButtons.OK);
				SetDataUnavailable();
			}
			catch (Exception exception)
			{
				Logger.Exception(exception);
				SetDataUnavailable();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblDetailsUnavailable = new LabelControl();
			this.gridTransactionInformations = new GridControl();
			this.gridViewTransactionInformations = new GridView();
			this.colName = new GridColumn();
			this.colValue = new GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.gridTransactionInformations)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewTransactionInformations)).BeginInit();
			this.SuspendLayout();
			// 
			// lblDetailsUnavailable
			// 
			this.lblDetailsUnavailable.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblDetailsUnavailable.AutoSizeMode = LabelAutoSizeMode.None;
			this.lblDetailsUnavailable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblDetailsUnavailable.Location = new System.Drawing.Point(0, 0);
			this.lblDetailsUnavailable.Name = "lblDetailsUnavailable";
			this.lblDetailsUnavailable.Size = new System.Drawing.Size(718, 340);
			this.lblDetailsUnavailable.TabIndex = 1;
			this.lblDetailsUnavailable.Text = "No data available for selected operation.";
			// 
			// gridTransactionInformations
			// 
			this.gridTransactionInformations.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridTransactionInformations.Location = new System.Drawing.Point(0, 0);
			this.gridTransactionInformations.MainView = this.gridViewTransactionInformations;
			this.gridTransactionInformations.Name = "gridTransactionInformations";
			this.gridTransactionInformations.Size = new System.Drawing.Size(718, 340);
			this.gridTransactionInformations.TabIndex = 2;
			this.gridTransactionInformations.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridViewTransactionInformations});
			// 
			// gridViewTransactionInformations
			// 
			this.gridViewTransactionInformations.Columns.AddRange(new GridColumn[] {
			this.colName,
			this.colValue});
			this.gridViewTransactionInformations.FocusRectStyle = DrawFocusRectStyle.None;
			this.gridViewTransactionInformations.GridControl = this.gridTransactionInformations;
			this.gridViewTransactionInformations.Name = "gridViewTransactionInformations";
			this.gridViewTransactionInformations.OptionsBehavior.Editable = false;
			this.gridViewTransactionInformations.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridViewTransactionInformations.OptionsView.ColumnAutoWidth = false;
			this.gridViewTransactionInformations.OptionsView.ShowColumnHeaders = false;
			this.gridViewTransactionInformations.OptionsView.ShowGroupPanel = false;
			this.gridViewTransactionInformations.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
			this.gridViewTransactionInformations.OptionsView.ShowIndicator = false;
			// 
			// colName
			// 
			this.colName.Caption = "Name";
			this.colName.FieldName = "ColumnName";
			this.colName.Name = "colName";
			this.colName.Visible = true;
			this.colName.VisibleIndex = 0;
			// 
			// colValue
			// 
			this.colValue.Caption = "Value";
			this.colValue.FieldName = "ColumnValue";
			this.colValue.Name = "colValue";
			this.colValue.Visible = true;
			this.colValue.VisibleIndex = 1;
			// 
			// TransactionInformation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblDetailsUnavailable);
			this.Controls.Add(this.gridTransactionInformations);
			this.Name = "TransactionInformation";
			this.Size = new System.Drawing.Size(718, 340);
			((System.ComponentModel.ISupportInitialize)(this.gridTransactionInformations)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewTransactionInformations)).EndInit();
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// Wrapper class needed for gridView. Can't use Tuple or KeyValuePair as type
	/// because GridView doesn't support multiple column mapping to the same property.
	/// </summary>
	public class TransactionInformationWrapper
	{
		#region Properties
		/// <summary>
		/// ColumnName and ColumnValue are bound by name through the FieldName of colName and
		/// colValue, so renaming either breaks its grid column.
		/// </summary>
		public string ColumnName { get; set; }

		public string ColumnValue { get; set; }
		#endregion
		#region Ctors
		public TransactionInformationWrapper(string columnName, string columnValue)
		{
			ColumnName = columnName;
			ColumnValue = columnValue;
		}
		#endregion
	}
}
