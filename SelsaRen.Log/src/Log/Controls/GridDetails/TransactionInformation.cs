using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Controls.Project;
using SelsaRen.Log.Properties;
using SelsaRen.Recover.Classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace SelsaRen.Log.Controls.GridDetails
{
    public partial class TransactionInformation : BaseProjectControl
    {
        public TransactionInformation()
        {
            InitializeComponent();

            SetIcons();
        }

        /// <summary>
        /// Initialize control
        /// </summary>
        /// <param name="model">Current project view model</param>
        public override void ControlInitialize(ProjectViewModel model)
        {
            base.ControlInitialize(model);

            // subscribe for the model events
            Model.PropertyChanged += Model_PropertyChanged;
        }

        /// <summary>
        /// Bind data to controls
        /// </summary>
        private void BindData()
        {
            // The model can raise PropertyChanged off the UI thread. The call is re-posted to the
            // UI thread and this one returns, so the body below only ever runs on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => 
                    BindData()));
                return;
            }

            // The grid is cleared and the notice shown before any check, so every early return
            // leaves the notice in front instead of rows from the previous operation.
            gridTransactionInformations.DataSource = null;
            SetDataUnavailable();

            // A zero LSN is treated the same as having no operation selected.
            if (Model?.CurrentOperation == null || Model.CurrentOperation.LsnSource.IsZero)
                return;

            // do not bind if trial only
            if (Model.CurrentOperation.TrialOnly)
            {
                // Trial-only operations show the limitation text in the same label, and no data is
                // fetched.
                lblDetailsUnavailable.Text = GuiStrings.TrialModeLimitation;
                lblDetailsUnavailable.BringToFront();
                return;
            }

            BindTransactionInformation();
        }

        /// <summary>
        /// Bind transaction information
        /// </summary>
        private void BindTransactionInformation()
        {
            try
            {
                // Create the output information data table
                DataTable outputInformationDataTable = new DataTable();
                outputInformationDataTable.Locale = System.Globalization.CultureInfo.CurrentCulture;

                // Create the list of output columns
                var outputColumns = new List<OutputColumn>();

                // Add each column in the output information data table
                foreach (OutputColumn outputColumn in Enum.GetValues(typeof(OutputColumn)))
                {
                    // None is not a real column, so it gets no table column and no entry in
                    // outputColumns.
                    if (outputColumn != OutputColumn.None)
                    {
                        outputInformationDataTable.Columns.Add(LogGridColumns.GetColumnName(outputColumn));
                        outputColumns.Add(outputColumn);
                    }
                }

                // Create the new data row
                var newRow = outputInformationDataTable.NewRow();

                // Get the operation
                var operation = Model.Controller.GetOperation(Model.CurrentOperation.LsnSource);

                // Loop through each column
                var i = 0;
                // Values are matched to columns by position, with i indexing outputColumns.
                // GetOperationData must yield them in the same order as the list passed in.
                foreach (string columnValue in Model.Controller.GetOperationData(operation, outputColumns.AsReadOnly()))
                {
                    var val = columnValue;

                    // Make specific values proper cased
                    if (outputColumns[i] == OutputColumn.Operation || outputColumns[i] == OutputColumn.State)
                        val = LogCommon.ProperCase(val);

                    // Set the value in the new row, but only if there’s something to populate
                    if (!string.IsNullOrEmpty(val))
                        newRow[LogGridColumns.GetColumnName(outputColumns[i])] = val;

                    // Go to the next column
                    i++;
                }

                List<TransactionInformationWrapper> items = new List<TransactionInformationWrapper>();
                if (newRow != null)
                {
                    foreach (DataColumn column in newRow.Table.Columns)
                    {
                        // A column named FilterMatched is left out of the name/value list.
                        if (column.ColumnName != "FilterMatched")
                        {
                            // Cells left unset hold DBNull, whose ToString is an empty string, so
                            // those names still appear with a blank value.
                            items.Add(new TransactionInformationWrapper(column.ColumnName, newRow[column].ToString()));
                        }
                    }
                    gridTransactionInformations.DataSource = items;
                    // ColumnAutoWidth is off in the designer, so the columns are sized to their
                    // content here.
                    gridViewTransactionInformations.BestFitColumns();
                    gridTransactionInformations.BringToFront();
                }

            }
            catch (System.Runtime.InteropServices.SEHException)
            {
                // An SEHException from the native layer is reported to the user as a remote server
                // failure. Other exceptions are only logged.
                MetroMessage.Warning(Parent, GuiStrings.CouldNotRetrieveDataFromRemoteServer, MessageBoxButtons.OK);
                SetDataUnavailable();
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
                SetDataUnavailable();
            }
        }

        /// <summary>
        /// Handle the specific event from the model
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event data</param>
        private void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // rebind the data if needed
            if (e.PropertyName == "CurrentOperation")
                BindData();
        }

        /// <summary>
        /// Set data unavailable notice
        /// </summary>
        private void SetDataUnavailable()
        {
            lblDetailsUnavailable.Text = GuiStrings.NoDataAvailableForSelectedOperation;
            lblDetailsUnavailable.BringToFront();
        }

        /// <summary>
        /// Set various icons
        /// </summary>
        private void SetIcons()
        {
        }
    }

    /// <summary>
    /// One row of the name/value grid. The property names must match the FieldName values colName
    /// and colValue use in the designer.
    /// </summary>
    public class TransactionInformationWrapper
    {
        public TransactionInformationWrapper(string columnName, string columnValue)
        {
            ColumnName = columnName;
            ColumnValue = columnValue;
        }
        public string ColumnName { get; set; }
        public string ColumnValue { get; set; }
    }
}
