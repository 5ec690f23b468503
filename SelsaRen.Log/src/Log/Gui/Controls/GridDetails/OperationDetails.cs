/*
 * Shows the details of the project's current operation in one of three overlapping, fill-docked
 * controls: a grid for DML row values, a grid for DDL details, or a "no data" label. Whichever one
 * was last brought to front is the one the user sees. ControlInitialize subscribes to the model,
 * and each CurrentOperation change runs BindData on the UI thread. BindData resets the view to the
 * label, then checks for a missing operation or trial mode. It then calls UpdateData, which asks
 * the controller for DML or DDL details. Button cells in the DML grid open a value in a modal
 * viewer, and RowCellStyle highlights changed values for UPDATE operations.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Gui.Controls.Project;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace SelsaRen.Log.Gui.Controls.GridDetails
{
    /// <summary>
    /// Operation details relates to the selected operation in preview data grid
    /// </summary>
    public partial class OperationDetails : BaseProjectControl
    {
        #region Controls initialization
        /// <summary>
        /// Initialize OperationDetails
        /// </summary>
        public OperationDetails()
        {
            InitializeComponent();
        }
        #endregion

        #region overrides
        /// <summary>
        /// Control initialize
        /// </summary>
        /// <param name="model"> Project view model </param>
        public override void ControlInitialize(ProjectViewModel model)
        {
            base.ControlInitialize(model);
            // The handler is attached through Model after the base call, and each call adds one
            // more handler.
            Model.PropertyChanged += Model_PropertyChanged;
        }
        #endregion

        #region events
        /// <summary>
        /// Show the appropriate message
        /// </summary>
        private void SetDataUnavailable()
        {
            lblDetailsUnavailable.Text = Properties.GuiStrings.NoDataAvailableForSelectedOperation;
            // All three controls fill the same area, so bringing the label to front hides both
            // grids.
            lblDetailsUnavailable.BringToFront();
        }

        /// <summary>
        /// Model property changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Changes to any other model property leave the current details in place.
            if (e.PropertyName == "CurrentOperation")
            {
                BindData();
            }
        }

        /// <summary>
        /// Bind data
        /// </summary>
        private void BindData()
        {
            // PropertyChanged may be raised off the UI thread; BeginInvoke queues BindData on the
            // control's thread and returns without waiting.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(BindData));
                return;
            }
            // Both grids are cleared and the label is shown first. An early return, an empty
            // result or a failed load then shows the message rather than the previous operation's
            // rows.
            gridDmlDetails.DataSource = null;
            gridDdlDetails.DataSource = null;
            SetDataUnavailable();
            // A missing model, no current operation or a zero source LSN all leave the "no data"
            // message showing.
            if ((Model == null) || (Model.CurrentOperation == null) || Model.CurrentOperation.LsnSource.IsZero)
            {
                return;
            }
            if (Model.CurrentOperation.TrialOnly)
            {
                lblDetailsUnavailable.Text = Properties.GuiStrings.TrialModeLimitation;
                lblDetailsUnavailable.BringToFront();
                return;
            }
            UpdateData();
        }

        /// <summary>
        /// Update row details grid
        /// </summary>
        private void UpdateData()
        {
            try
            {
                // The controller decides from the source LSN whether this is a DML operation;
                // otherwise the DDL grid is used.
                if (Model.Controller.IsDmlOperation(Model.CurrentOperation.LsnSource))
                {
                    DmlOperationType operationType;
                    var data =
                        Model.Controller.GetRowDetails(Model.CurrentOperation.LsnSource, out operationType);
                    // A null or empty table leaves the label in front, as set by BindData.
                    if (data != null && data.Rows.Count > 0)
                    {
                        // For an UPDATE both value columns show, as "Old value" and "New value".
                        // For any other type the NewValue column is hidden and the old column is
                        // renamed "Value", so an insert shows a single "Value" column.
                        colNewValue.Visible = operationType == DmlOperationType.Update;
                        colOldValue.Caption = operationType == DmlOperationType.Update
                            ? "Old value"
                            : "Value";
                        gridDmlDetails.DataSource = data;
                        // Fitting runs after the data is bound so widths are measured from the new
                        // rows; the designer caps both value columns at 600.
                        gridViewDmlDetails.BestFitColumns();
                        gridDmlDetails.BringToFront();
                    }
                }
                else
                {
                    var data = Model.Controller.GetDdlRowDetails(Model.CurrentOperation.LsnSource,
                        Model.GridVisibleColumns);
                    if (data != null && data.Rows.Count > 0)
                    {
                        gridDdlDetails.DataSource = data;
                        // This must follow the DataSource assignment, because the method returns
                        // early while DataSource is null and walks the view's current columns.
                        SetOpDetailsColumnVisibility();
                        gridViewDdlDetails.BestFitColumns();
                        gridDdlDetails.BringToFront();
                    }
                }
            }
            catch (System.Runtime.InteropServices.SEHException)
            {
                // A native SEH failure gets a warning box owned by the parent control before the
                // label is shown.
                MetroMessage.Warning(Parent, Properties.GuiStrings.CouldNotRetrieveDataFromRemoteServer, MessageBoxButtons.OK);
                SetDataUnavailable();
            }
            catch (Exception ex)
            {
                // Other failures are only logged, with no dialog.
                SelsaRen.Common.Logging.Logger.Exception(ex);
                SetDataUnavailable();
            }
        }

        /// <summary>
        /// Sets the visibility of the op. details columns.
        /// </summary>
        private void SetOpDetailsColumnVisibility()
        {
            if (gridDdlDetails.DataSource == null)
            { return; }
            foreach (DevExpress.XtraGrid.Columns.GridColumn column in gridViewDdlDetails.Columns)
            {
                // Each column's FieldName must be a name in the Column enum. Enum.Parse throws
                // otherwise, and UpdateData's general catch then logs it and shows the label.
                var enumValue = (LocalAuditorForLogClient.Column)Enum.Parse(typeof(LocalAuditorForLogClient.Column), column.FieldName);
                // SPCnt is never toggled here and keeps whatever visibility it already has.
                if (enumValue != LocalAuditorForLogClient.Column.SPCnt)
                {
                    column.Visible = Model.GridVisibleColumns.Contains(enumValue);
                }
            }
        }
        #endregion

        /// <summary>
        /// Opens a value in new window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void newValueButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (sender is ButtonEdit button)
            {
                // The editor's text box is hidden, so this modal viewer is the only way to read a
                // long value.
                var form = new Forms.DataViewerForm(button.EditValue);
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Opens a value in new window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void valueButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (sender is ButtonEdit button)
            {
                // Same as the new-value handler, but serving the old-value column.
                var form = new Forms.DataViewerForm(button.EditValue);
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Set row green if UPDATE modified it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridViewDmlDetails_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            // This runs for every painted cell and looks up the operation each time; nothing is
            // highlighted unless it is an UPDATE.
            if ((Model.Controller.GetOperation(Model.CurrentOperation.LsnSource) is DmlLogOperation dmlLogOperation) 
                && (dmlLogOperation.OperationType == DmlOperationType.Update))
            {
                if (e.Column.FieldName == "NewValue")
                {
                    var value =
                        gridViewDmlDetails.GetRowCellValue(e.RowHandle, colOldValue).ToString();
                    // Values are compared as strings: old "5" and new "7" are highlighted, while
                    // equal values keep the default style.
                    if (e.CellValue.ToString() != value)
                    {
                        // The system highlight colour is translated through the current skin so it
                        // matches the active theme.
                        var skin = CommonSkins.GetSkin(LookAndFeel);
                        e.Appearance.BackColor = skin.TranslateColor(System.Drawing.SystemColors.Highlight);
                    }
                }
            }
        }
    }
}
