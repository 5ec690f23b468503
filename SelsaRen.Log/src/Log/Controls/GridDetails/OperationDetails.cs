/*
 * Shows the details of the operation that is currently selected in the project view model. For a
 * DML operation it fills a grid of field values, for other operations a DDL grid plus a table ID
 * label, and otherwise a centered "no data" or trial message. ControlInitialize subscribes to the
 * model's PropertyChanged, and each change of CurrentOperation runs BindData on the UI thread,
 * which resets the view and then calls UpdateData. The label and both grids are docked Fill on top
 * of one another, so BringToFront decides which one is visible. Grid events draw per-row field
 * icons and highlight changed values on updates, and the value buttons open a cell's value in a
 * viewer dialog.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Engine;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Controls.Project;
using SelsaRen.Log.Forms;
using SelsaRen.Log.Properties;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using GuiStrings = SelsaRen.Log.Properties.GuiStrings;

namespace SelsaRen.Log.Controls.GridDetails
{
    public partial class OperationDetails : BaseProjectControl
    {
        #region Constructor

        public OperationDetails()
        {
            InitializeComponent();
            // SetIcons uses the repository items and the single button that InitializeComponent
            // adds to each one, so it must run after InitializeComponent, or Buttons[0] would
            // fail.
            SetIcons();
        }

        #endregion

        #region Base methods

        /// <summary>
        /// Control init action
        /// </summary>
        /// <param name="model">Project view model</param>
        public override void ControlInitialize(ProjectViewModel model)
        {
            base.ControlInitialize(model);

            // From here on, every change of CurrentOperation rebinds the control through BindData.
            Model.PropertyChanged += Model_PropertyChanged;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Binds operation detalis data on control
        /// </summary>
        private void BindData()
        {
            // When the call comes from a thread other than the control's, BeginInvoke queues this
            // same method on the UI thread without blocking the caller.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(BindData));
            }
            else
            {
                // Everything is reset first so that a stale grid never stays visible: both grids
                // lose their data and the label comes to the front with the default text, and only
                // a successful load later brings a grid back in front.
                gridDmlDetails.DataSource = null;
                gridDdlDetails.DataSource = null;
                SetDataUnavailable();

                // With no operation, or with one whose LsnSource is zero, the "no data" label
                // stays in front.
                if (Model?.CurrentOperation == null || Model.CurrentOperation.LsnSource.IsZero)
                {
                    return;
                }

                if (Model.CurrentOperation.TrialOnly)
                {
                    lblDetailsUnavailable.Text = GuiStrings.TrialModeLimitation;
                    lblDetailsUnavailable.BringToFront();
                }
                else
                {
                    UpdateData();
                }
            }
        }

        private void gridViewDmlDetails_CustomDrawCell(object sender,
            RowCellCustomDrawEventArgs e)
        {
            if (!(gridViewDmlDetails.GetRow(e.RowHandle) is DataRowView row))
            {
                return;
            }

            // The repository item is shared by every cell of the Field column, so its image is set
            // again just before each cell is drawn. A PK value of "True" (case-insensitive) wins
            // over CI, which wins over the plain field icon. A null or non-string value counts as
            // false.
            if (e.Column.FieldName == "Field")
            {
                if (!(e.Column.ColumnEdit is RepositoryItemTextEdit item))
                {
                    return;
                }

                string primaryKey = row["PK"] as string;

                if (primaryKey?.Equals("True", StringComparison.InvariantCultureIgnoreCase) == true)
                {
                    item.ContextImage = IconsExtensions.Grid(Icons.Key);
                }
                else
                {
                    string indexKey = row["CI"] as string;
                    if (indexKey?.Equals("True", StringComparison.InvariantCultureIgnoreCase) == true)
                    {
                        item.ContextImage = IconsExtensions.Grid(Icons.ClusteredIndex);
                    }
                    else
                    {
                        item.ContextImage = IconsExtensions.Grid(Icons.Field);
                    }
                }
            }
        }

        private void gridViewDmlDetails_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // The operation is fetched through the controller each time a cell is styled. Only for
            // updates is a NewValue cell compared, as text, with the "Value" cell of the same row.
            DmlLogOperation operation = Model.Controller.GetOperation(Model.CurrentOperation.LsnSource) as DmlLogOperation;

            if (operation != null &&
                operation.OperationType == DmlOperationType.Update &&
                e.Column.FieldName == "NewValue")
            {
                string oldValue = gridViewDmlDetails
                    .GetRowCellValue(e.RowHandle, colOldValue).ToString();

                if (e.CellValue.ToString() != oldValue)
                {
                    // The orange is chosen for contrast against the skin's window color. A dark
                    // background (brightness below 0.5) gets the lighter (255,172,90), and a light
                    // background gets (255,128,0).
                    Skin skin = CommonSkins.GetSkin(LookAndFeel);
                    Color currentColor = skin.TranslateColor(SystemColors.Window);
                    e.Appearance.ForeColor = currentColor.GetBrightness() < 0.5
                        ? Color.FromArgb(255, 172, 90)
                        : Color.FromArgb(255, 128, 0);
                }
            }
        }

        private void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentOperation")
            {
                BindData();
            }
        }

        private void newValueButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (sender is ButtonEdit buttonEdit)
            {
                // This opens the cell's value in a modal viewer, in the same way as
                // valueButtonEdit_ButtonClick.
                DataViewerForm dataViewer = new DataViewerForm(buttonEdit.EditValue);
                dataViewer.ShowDialog();
            }
        }

        private void SetDataUnavailable()
        {
            lblDetailsUnavailable.Text = GuiStrings.NoDataAvailableForSelectedOperation;
            lblDetailsUnavailable.BringToFront();
        }

        private void SetIcons()
        {
            riteField.ContextImageOptions.Image = IconsExtensions.Grid(Icons.Field);
            valueButtonEdit.Buttons[0].ImageOptions.Image = IconsExtensions.Grid(Icons.Grid);
            newValueButtonEdit.Buttons[0].ImageOptions.Image = IconsExtensions.Grid(Icons.Grid);
        }

        private void SetOpDetailsColumnVisibility()
        {
            if (gridDdlDetails.DataSource == null)
            {
                return;
            }

            foreach (GridColumn column in gridViewDdlDetails.Columns)
            {
                // Each DDL column's FieldName has to be an OutputColumn name, because Enum.Parse
                // throws otherwise, and UpdateData's catch then logs the error. Columns that parse
                // to None keep their visibility, and the rest are shown only if GridVisibleColumns
                // lists them.
                OutputColumn columnName =
                    (OutputColumn)Enum.Parse(typeof(OutputColumn), column.FieldName);

                if (columnName != OutputColumn.None)
                {
                    column.Visible = Model.GridVisibleColumns.Contains(columnName);
                }
            }
        }

        private void UpdateData()
        {
            try
            {
                // The controller decides from LsnSource whether the DML or the DDL path is taken.
                if (Model.Controller.IsDmlOperation(Model.CurrentOperation.LsnSource))
                {
                    lblTableId.Visible = false;
                    DmlOperationType operationType;
                    DataTable dataTable =
                        Model.Controller.GetRowDetails(Model.CurrentOperation.LsnSource, out operationType);

                    // A null or empty table leaves the label from BindData in front. For an Update
                    // all four columns show, with "Old value"; any other type hides NewValue and
                    // renames the first value column to "Value".
                    if (dataTable?.Rows.Count > 0)
                    {
                        colNewValue.Visible = operationType == DmlOperationType.Update;
                        colOldValue.Caption = operationType == DmlOperationType.Update ? "Old value" : "Value";
                        gridDmlDetails.DataSource = dataTable;
                        gridViewDmlDetails.BestFitColumns();
                        gridDmlDetails.BringToFront();
                    }
                }
                else
                {
                    int tableId;
                    DataTable dataTable =
                        Model.Controller
                            .GetDdlRowDetails(Model.CurrentOperation.LsnSource, Model.GridVisibleColumns, out tableId);

                    // A tableId of 0 hides the label, and 42, for example, shows "Table ID: 42".
                    lblTableId.Visible = tableId != 0;

                    if (tableId != 0)
                    {
                        lblTableId.Text = $"Table ID: {tableId}";
                    }

                    if (dataTable?.Rows.Count > 0)
                    {
                        gridDdlDetails.DataSource = dataTable;
                        // Visibility is applied after DataSource is set, because the DDL view has
                        // no designer columns, so its columns exist only once data is bound.
                        SetOpDetailsColumnVisibility();
                        gridViewDdlDetails.BestFitColumns();
                        gridDdlDetails.BringToFront();
                    }
                }
            }
            catch (SEHException)
            {
                // A native SEH failure is reported to the user as a failed remote retrieval. Any
                // other exception is only logged, and both paths fall back to the "no data" label.
                MetroMessage.Warning(Parent,
                    GuiStrings.CouldNotRetrieveDataFromRemoteServer, MessageBoxButtons.OK);
                SetDataUnavailable();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                SetDataUnavailable();
            }
        }

        private void valueButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (sender is ButtonEdit buttonEdit)
            {
                DataViewerForm dataViewer = new DataViewerForm(buttonEdit.EditValue);
                dataViewer.ShowDialog();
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
        
        #endregion
    }
}
