/*
 * Shows the change history of the row touched by the selected DML operation as a read-only grid,
 * one line per logged operation. A CurrentOperation change drives BindData, which returns to the
 * UI thread and resets to the unavailable label. For a non-trial operation with a nonzero LSN it
 * then calls BindLogHistory. That method builds a DataTable of four fixed columns plus one per
 * recorded value column. It fills binary cells by re-reading each historic operation's row and
 * turning blob hex text into thumbnails, and gives those columns a picture editor.
 */
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Utils;
using SelsaRen.Log.Classes.Exporters;
using SelsaRen.Log.Controls.Project;
using SelsaRen.Log.Properties;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using SelsaRen.Common.Logging;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Log.Controls.GridDetails
{
    [SuppressMessage("ReSharper", "RedundantBaseQualifier")]
    [SuppressMessage("ReSharper", "UnusedMember.Local")]
    public class RowHistory: BaseProjectControl
    {
        /// <summary>
        /// History returned by the controller for the last bound operation; BindData resets it to
        /// null each time.
        /// </summary>
        private SelsaRen.Log.RowHistory m_rowHistory;
        private IContainer components = null;
        private DevExpress.XtraEditors.LabelControl lblDetailsUnavailable;
        private DevExpress.XtraGrid.GridControl gridRowHistory;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewRowHistory;
        /// <summary>
        /// Passed to GetBlobFieldValue as its limit argument when reading binary values.
        /// </summary>
        private const int IMAGE_OUTPUT_SIZE_LIMIT = 1048576;

        /// <summary>
        /// Thumbnail bounds in pixels. A larger image is scaled down to fit inside 256 by 64 while
        /// keeping its aspect ratio.
        /// </summary>
        private const int MAX_THUMBNAIL_SIZE_HORIZONTAL = 256;
        private const int MAX_THUMBNAIL_SIZE_VERTICAL = 64;
        /// <summary>
        /// Operation, date, user name and LSN occupy columns 0 to 3, so value column j is stored at
        /// index 4 + j; with three value columns, j = 2 lands at index 6.
        /// </summary>
        private const int ROW_HISTORY_STATIC_COLUMN_COUNT = 4;

        /// <summary>
        /// Creates a new instance of the RowHistory class
        /// </summary>
        public RowHistory()
        {
            InitializeComponent();
            SetIcons();
        }

        /// <summary>
        /// Initialize the control with the project model
        /// </summary>
        public override void ControlInitialize(ProjectViewModel model)
        {
            base.ControlInitialize(model);
            Model.PropertyChanged += Model_PropertyChanged;
        }

        /// <summary>
        /// Create thumbnail from hex string
        /// </summary>
        private static bool CreateThumbnailFromHexString(string hexString, out byte[] outputImageBytes)
        {
            // Decodes hex text into bytes. If those bytes load as an image, it returns them, or a
            // JPEG thumbnail when the image is too large, together with true. Null, empty or the
            // literal NULL yield false and no bytes.
            if(string.IsNullOrEmpty(hexString) || hexString == "NULL")
            {
                outputImageBytes = null; return false;
            }

            // The first two characters are skipped and the rest is read as pairs of hex digits,
            // one byte per pair; a 10-character input gives 8 digits and 4 bytes.
            string hex = hexString.Substring(2);
            int inputHexLength = hex.Length;
            byte[] bytes = new byte[inputHexLength / 2];

            for (int i = 0; i < inputHexLength; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }

            // The raw bytes are assigned before decoding is tried, so an image within bounds is
            // returned unchanged. On a decode failure they are still assigned, but the false
            // result tells the caller to ignore them.
            outputImageBytes = bytes;

            MemoryStream ms = new MemoryStream();

            try
            {
                ms.Write(bytes, 0, bytes.Length);
                ms.Seek(0, SeekOrigin.Begin);

                // Image.FromStream throws for bytes that are not a readable image. The catch turns
                // that into false, so the cell keeps its text.
                var img = Image.FromStream(ms);

                if (img.Width > MAX_THUMBNAIL_SIZE_HORIZONTAL || img.Height > MAX_THUMBNAIL_SIZE_VERTICAL)
                {
                    // Width is clamped first, then height, and the other side is recomputed each
                    // time. 512x100 becomes 256x50, while 300x300 becomes 256x256 and then 64x64.
                    int preferredWidth = img.Width, preferredHeight = img.Height;

                    if (img.Width > MAX_THUMBNAIL_SIZE_HORIZONTAL)
                    {
                        preferredWidth = MAX_THUMBNAIL_SIZE_HORIZONTAL;
                        preferredHeight = img.Height * preferredWidth / img.Width;
                    }

                    if (preferredHeight > MAX_THUMBNAIL_SIZE_VERTICAL)
                    {
                        preferredHeight = MAX_THUMBNAIL_SIZE_VERTICAL;

                        preferredWidth = img.Width * preferredHeight / img.Height;
                    }
                    var resizedImg = new Bitmap(preferredWidth, preferredHeight);

                    var graphics = Graphics.FromImage(resizedImg);

                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    graphics.DrawImage(img, 0, 0, preferredWidth, preferredHeight);
                    graphics.Dispose();

                    MemoryStream ms2 = new MemoryStream();

                    // The scaled image is re-encoded as JPEG and copied into a new array, which
                    // replaces the raw bytes as the output.
                    resizedImg.Save(ms2, ImageFormat.Jpeg);

                    ms2.Seek(0, SeekOrigin.Begin);

                    byte[] buffer = new byte[ms2.Length];
                    ms2.Read(buffer, 0, buffer.Length);
                    outputImageBytes = buffer;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        private void BindData()
        {
            // A model change raised on another thread is re-posted to the control's thread, and
            // this call returns early so grid and label are only touched there.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    BindData();
                }));
                return;
            }

            // Clearing the history and the grid source and showing the label first means any early
            // return or exception below leaves the unavailable message, not the previous
            // operation's rows.
            m_rowHistory = null;
            gridRowHistory.DataSource = null;
            SetDataUnavailable();

            if (Model == null || Model.CurrentOperation == null ||
                Model.CurrentOperation.LsnSource.IsZero)
            {
                return;
            }

            if (Model.CurrentOperation.TrialOnly)
            {
                lblDetailsUnavailable.Text = GuiStrings.TrialModeLimitation;
                lblDetailsUnavailable.BringToFront();
                return;
            }

            BindLogHistory();
        }

        private void BindLogHistory()
        {
            try
            {
                // Only DML operations get a row history; any other kind keeps the unavailable
                // label.
                if (!Model.Controller.IsDmlOperation(Model.CurrentOperation.LsnSource))
                {
                    SetDataUnavailable();
                    return;
                }

                m_rowHistory = Model.Controller.GetRowHistory(Model.CurrentOperation.LsnSource);

                // A null history leaves the label set by BindData in front.
                if (m_rowHistory == null)
                {
                    return;
                }

                DataTable rowHistoryDataTable = new DataTable();
                rowHistoryDataTable.Locale = CultureInfo.CurrentCulture;

                // These untyped columns default to string, and their positions must match
                // ROW_HISTORY_STATIC_COLUMN_COUNT and the row[0] to row[3] assignments below.
                rowHistoryDataTable.Columns.Add().Caption = GuiStrings.Operation;
                rowHistoryDataTable.Columns.Add().Caption = GuiStrings.Date;
                rowHistoryDataTable.Columns.Add().Caption = GuiStrings.UserName;
                rowHistoryDataTable.Columns.Add().Caption = GuiStrings.LSN;

                bool addValueColumns = m_rowHistory.GetValuesCount() != 0;

                if (addValueColumns)
                {
                    for (int i = 0; i < m_rowHistory.GetValuesCount(); i++)
                    {
                        DataColumn column = rowHistoryDataTable.Columns.Add();
                        column.Caption = m_rowHistory.GetColumnName((uint)i);
                        
                        Engine.DatabaseFieldType columnType = m_rowHistory.GetColumnType((uint)i);
                        // Binary columns are typed object so a cell can hold either blob text or
                        // thumbnail bytes; every other value column stays string.
                        if(ExportVisitorHelpers.IsBinaryColumn(columnType, (int)columnType))
                        {
                            column.DataType = typeof(object);
                        }
                    }
                }
                else
                {
                    // With no recorded values, a single RowInfo column takes index 4 and each row
                    // gets a per-operation message there.
                    rowHistoryDataTable.Columns.Add().Caption = GuiStrings.RowInfo;
                }

                // Parallel to the table's columns; an entry turns true once any cell in that
                // column receives thumbnail bytes.
                var imageFields = new bool[rowHistoryDataTable.Columns.Count];

                // BeginLoadData suspends notifications and index maintenance while rows are
                // loaded, and EndLoadData below restores them.
                rowHistoryDataTable.BeginLoadData();

                for (uint i = 0; i < m_rowHistory.GetOperationsCount(); i++)
                {
                    object[] row = new object[rowHistoryDataTable.Columns.Count];

                    row[0] = m_rowHistory.GetOperationType(i).ToString();
                    row[1] = m_rowHistory.GetOperationDate(i);
                    row[2] = m_rowHistory.GetOperationUserName(i);
                    row[3] = m_rowHistory.GetOperationLsn(i).ToString();

                    if (addValueColumns)
                    {
                        for (uint j = 0; j < m_rowHistory.GetValuesCount(); j++)
                        {
                            Engine.DatabaseFieldType columnType = m_rowHistory.GetColumnType(j);

                            if (!ExportVisitorHelpers.IsBinaryColumn(columnType, (int)columnType))
                            {
                                SelsaRen.Log.Field field = m_rowHistory.GetHistoricValue(i, j);
                                // Non-binary values come directly from the history as text, while
                                // binary cells are rebuilt from the operation logged at that LSN.
                                row[ROW_HISTORY_STATIC_COLUMN_COUNT + j] = field.ToString();
                            }
                            else
                            {
                                // The full operation is fetched by its LSN. A zero LSN or a
                                // non-DML operation leaves historicRow null and the cell empty.
                                Engine.Lsn lsn = m_rowHistory.GetOperationLsn(i);
                                SelsaRen.Log.Row historicRow = null;

                                if (!lsn.IsZero)
                                {
                                    var operation = Model.Controller.GetOperation(lsn);

                                    if (operation is SelsaRen.Log.DmlLogOperation)
                                    {
                                        var dmlLogOperation = operation as SelsaRen.Log.DmlLogOperation;
                                        switch(dmlLogOperation.OperationType)
                                        {
                                            // Insert and delete operations are enumerated as rows,
                                            // and only the first row is used; an update
                                            // contributes its RowAfter.
                                            case Engine.DmlOperationType.Insert:
                                            case Engine.DmlOperationType.Delete:
                                                foreach (SelsaRen.Log.Row value in ((SelsaRen.Log.InsertDeleteRowOperation)operation))
                                                {
                                                    historicRow = value; break;
                                                }
                                                break;
                                            case Engine.DmlOperationType.Update:
                                                historicRow = ((SelsaRen.Log.UpdateRowOperation)operation).RowAfter;
                                                break;
                                            default:
                                                break;
                                        }
                                    } 
                                }

                                if (historicRow != null)
                                {
                                    string columnName = m_rowHistory.GetColumnName(j);
                                    // The blob is looked up by column name in that row. Its value,
                                    // read with IMAGE_OUTPUT_SIZE_LIMIT, is stored first as text
                                    // and is replaced by image bytes when that text decodes to an
                                    // image.
                                    var blobField = (SelsaRen.Log.Field)historicRow[columnName];

                                    if (blobField != null)
                                    {
                                        row[ROW_HISTORY_STATIC_COLUMN_COUNT + j] = 
                                            Classes.Controller.AuditorController.GetBlobFieldValue(blobField, IMAGE_OUTPUT_SIZE_LIMIT);
                                        byte[] outputImage;
                                        if (CreateThumbnailFromHexString(
                                            row[ROW_HISTORY_STATIC_COLUMN_COUNT + j] as string, out outputImage))
                                        {
                                            row[ROW_HISTORY_STATIC_COLUMN_COUNT + j] = outputImage;
                                            imageFields[ROW_HISTORY_STATIC_COLUMN_COUNT + j] = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // RowDataUnavailable is formatted with the operation index i.
                        row[ROW_HISTORY_STATIC_COLUMN_COUNT] = string.Format(CultureInfo.CurrentCulture,
                            GuiStrings.RowDataUnavailable, i);
                    }

                    // The table has no primary key, so LoadDataRow appends a new row for each
                    // operation.
                    rowHistoryDataTable.LoadDataRow(row, false);
                }

                rowHistoryDataTable.EndLoadData();
                rowHistoryDataTable.DefaultView.AllowEdit = false;
                gridRowHistory.DataSource = rowHistoryDataTable;
                gridViewRowHistory.BestFitColumns();
                gridRowHistory.BringToFront();

                // The grid's columns follow the table's order, so index n in imageFields addresses
                // the same column. This runs after DataSource is set so the grid has built its
                // columns from the table.
                int n = 0;
                foreach (var image in imageFields)
                {
                    if (image)
                    {
                        gridViewRowHistory.Columns[n].ColumnEdit = new RepositoryItemPictureEdit();
                    }
                    n++;
                }
            }
            catch (SEHException)
            {
                MetroMessage.Warning(this.Parent, GuiStrings.CouldNotRetrieveDataFromRemoteServer, MessageBoxButtons.OK);
                SetDataUnavailable();
            }
            catch (System.Exception exception)
            {
                Logger.Exception(exception);
                SetDataUnavailable();
            }
        }

        private void gridViewRowHistory_RowStyle(object sender, RowStyleEventArgs e)
        {
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of CurrentOperation triggers a rebind.
            if (e.PropertyName == "CurrentOperation")
            {
                BindData();
            }
        }

        private void SetDataUnavailable()
        {
            lblDetailsUnavailable.Text = GuiStrings.NoDataAvailableForSelectedOperation;
            lblDetailsUnavailable.BringToFront();
        }

        private void SetIcons()
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblDetailsUnavailable = new DevExpress.XtraEditors.LabelControl();
            this.gridRowHistory = new DevExpress.XtraGrid.GridControl();
            this.gridViewRowHistory = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.gridRowHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewRowHistory)).BeginInit();
            this.SuspendLayout();
            this.lblDetailsUnavailable.Appearance.Options.UseTextOptions = true;
            this.lblDetailsUnavailable.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblDetailsUnavailable.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDetailsUnavailable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDetailsUnavailable.Location = new System.Drawing.Point(0, 0);
            this.lblDetailsUnavailable.Name = "lblDetailsUnavailable";
            this.lblDetailsUnavailable.Size = new System.Drawing.Size(706, 345);
            this.lblDetailsUnavailable.TabIndex = 1;
            this.lblDetailsUnavailable.Text = "No data available for selected operation.";
            this.gridRowHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridRowHistory.Location = new System.Drawing.Point(0, 0);
            this.gridRowHistory.MainView = this.gridViewRowHistory;
            this.gridRowHistory.Name = "gridRowHistory";
            this.gridRowHistory.Size = new System.Drawing.Size(706, 345);
            this.gridRowHistory.TabIndex = 2;
            this.gridRowHistory.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewRowHistory});
            this.gridViewRowHistory.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewRowHistory.GridControl = this.gridRowHistory;
            this.gridViewRowHistory.Name = "gridViewRowHistory";
            this.gridViewRowHistory.OptionsBehavior.Editable = false;
            this.gridViewRowHistory.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewRowHistory.OptionsView.ColumnAutoWidth = false;
            this.gridViewRowHistory.OptionsView.ShowGroupPanel = false;
            this.gridViewRowHistory.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewRowHistory.OptionsView.ShowIndicator = false;
            this.gridViewRowHistory.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridViewRowHistory_RowStyle);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lblDetailsUnavailable);
            this.Controls.Add(this.gridRowHistory);
            this.Name = "RowHistory";
            this.Size = new System.Drawing.Size(706, 345);
            ((System.ComponentModel.ISupportInitialize)(this.gridRowHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewRowHistory)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
