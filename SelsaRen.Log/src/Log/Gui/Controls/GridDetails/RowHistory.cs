/*
 * Shows, as a read-only grid with one row per recorded operation, how the row touched by the
 * selected log operation changed over time. A change of the model's CurrentOperation runs BindData
 * on the UI thread, which resets the view and checks guards. BindLogHistory then builds a
 * DataTable from the controller's row history: four fixed columns followed by one per tracked
 * value. Binary values are re-read from the operation at each history LSN and, when they load as
 * images, are shown as small JPEG thumbnails. The label and grid fill the same area, and
 * BringToFront picks which one is seen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelsaRen.Engine;
using SelsaRen.Log.Exports;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Classes.Controller;
using SelsaRen.Log.Gui.Controls.Project;
using SelsaRen.Log.Gui.Properties;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using SelsaRen.Common.Logging;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Gui.Controls;

namespace SelsaRen.Log.Gui.Controls.GridDetails
{
    public class RowHistory : BaseProjectControl
    {
        /// <summary>
        /// Size limit passed to GetBlobFieldValue when reading a binary field for display.
        /// </summary>
        private const int IMAGE_OUTPUT_SIZE_LIMIT = 1048576;
        /// <summary>
        /// Thumbnails must fit within 256 pixels wide by 64 high; images already inside both limits
        /// keep their original bytes and size.
        /// </summary>
        private const int MAX_THUMBNAIL_SIZE_HORIZONTAL = 256;
        private const int MAX_THUMBNAIL_SIZE_VERTICAL = 64;		
		/// <summary>
		/// Operation, date, user name and LSN occupy columns 0 to 3, so history value j lands in
		/// column 4 + j.
		/// </summary>
		private const int ROW_HISTORY_STATIC_COLUMN_COUNT = 4;

        /// <summary>
        /// History last fetched for the selected operation; cleared on every bind so it never
        /// refers to an earlier selection.
        /// </summary>
        private global::SelsaRen.Log.RowHistory m_rowHistory = null;

        private System.ComponentModel.IContainer components = null;
        private LabelControl lblDetailsUnavailable;
        private GridControl gridRowHistory;
        private GridView gridViewRowHistory;
        
        public RowHistory()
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
            // Re-queued on the UI thread because the grid and label may only be changed there.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => { BindData(); }));

                return;
            }
			
            // Resetting the grid and showing the generic message first means an early return or a
            // caught exception leaves no earlier history on screen.
            m_rowHistory = null;
            this.gridRowHistory.DataSource = null;
			SetDataUnavailable();
			
            if (Model == null ||
                Model.CurrentOperation == null ||
                Model.CurrentOperation.LsnSource.IsZero)
            {
                return;
            }
			
			// Trial-only operations get their own message instead of data.
			if (Model.CurrentOperation.TrialOnly)
			{
				this.lblDetailsUnavailable.Text = GuiStrings.TrialModeLimitation;
				this.lblDetailsUnavailable.BringToFront();
				
				return;
			}

            BindLogHistory();
        }
		
        private void BindLogHistory()
        {
            try
            {
                // Only DML operations get a history; any other operation shows the generic
                // message.
                if (!Model.Controller.IsDmlOperation(Model.CurrentOperation.LsnSource))
                {
                    SetDataUnavailable();
                    return;
                }

                m_rowHistory = Model.Controller.GetRowHistory(Model.CurrentOperation.LsnSource);

                // A null history leaves the generic message set by BindData in front.
                if (m_rowHistory == null)
                {
                    return;
                }

                DataTable dataTable = new DataTable();
                dataTable.Locale = CultureInfo.CurrentCulture;

                dataTable.Columns.Add().Caption = GuiStrings.Operation;
                dataTable.Columns.Add().Caption = GuiStrings.Date;
                dataTable.Columns.Add().Caption = GuiStrings.UserName;
                dataTable.Columns.Add().Caption = GuiStrings.LSN;
                
                // With no tracked values, a single row-info column at index 4 carries a
                // per-operation notice instead.
                bool hasValues = m_rowHistory.GetValuesCount() != 0;

                if (hasValues)
                {
                    for (int i = 0; i < m_rowHistory.GetValuesCount(); i++)
                    {
                        DataColumn column = dataTable.Columns.Add();
                        column.Caption = m_rowHistory.GetColumnName(Convert.ToUInt32(i));
                        DatabaseFieldType columnType = m_rowHistory.GetColumnType(Convert.ToUInt32(i));
                            
                        // Binary columns are typed object so a cell can hold either the text from
                        // GetBlobFieldValue or a thumbnail byte array; other columns keep the
                        // DataTable default of string.
                        if (ExportVisitorHelpers.IsBinaryColumn(columnType, (int)columnType))
                        {
                            column.DataType = typeof(object);
                        }
                    }
                }
                else
                {
                    dataTable.Columns.Add().Caption = GuiStrings.RowInfo;
                }
                
                // One flag per table column, set when any row's cell in that column became a
                // thumbnail; read after binding to give the matching grid column a picture editor.
                bool[] isImageColumn = new bool[dataTable.Columns.Count];
                // BeginLoadData suspends notifications, index maintenance and constraints while
                // rows are loaded; EndLoadData below restores them.
                dataTable.BeginLoadData();

                for (uint operationIndex = 0; operationIndex < m_rowHistory.GetOperationsCount(); operationIndex++)
                {
                    object[] row = new object[dataTable.Columns.Count];

                    row[0] = m_rowHistory.GetOperationType(operationIndex).ToString();
                    row[1] = m_rowHistory.GetOperationDate(operationIndex);
                    row[2] = m_rowHistory.GetOperationUserName(operationIndex);
                    row[3] = m_rowHistory.GetOperationLsn(operationIndex).ToString();

                    if (hasValues)
                    {
                        for (uint j = 0; j < m_rowHistory.GetValuesCount(); j++)
                        {
                            int rowIndex = ROW_HISTORY_STATIC_COLUMN_COUNT + (int)j;
							DatabaseFieldType columnType = m_rowHistory.GetColumnType(j);
                            // Non-binary values are taken straight from the history as text.
                            if (!ExportVisitorHelpers.IsBinaryColumn(columnType, (int)columnType))
                            {
                                Field cellValue = m_rowHistory.GetHistoricValue(operationIndex, j);
                                row[rowIndex] = cellValue.ToString();
                            }
                            else
                            {
                                // Binary values are not read from the history: the operation at
                                // this LSN is fetched again and its row is read by column name.
                                Lsn operationLsn = m_rowHistory.GetOperationLsn(operationIndex);

                                Row rowHistoric = null;

                                if (!operationLsn.IsZero)
                                {
                                    ILogOperation operation = Model.Controller.GetOperation(operationLsn);
                                    if (operation is DmlLogOperation)
                                    {
                                        DmlOperationType type = (operation as DmlLogOperation).OperationType;
                                        switch (type)
                                        {
                                            // Insert and delete operations enumerate their rows;
                                            // only the first row is used.
                                            case DmlOperationType.Delete:
                                            case DmlOperationType.Insert:
                                                {
                                                    InsertDeleteRowOperation insertDelete = (InsertDeleteRowOperation)operation;
                                                    foreach (Row historicRow in insertDelete)
                                                    {
                                                        rowHistoric = historicRow;
                                                        break;
                                                    }
                                                }
                                                break;
                                            // For an update the row after the change is used.
                                            case DmlOperationType.Update:
                                                {
                                                    UpdateRowOperation update = (UpdateRowOperation)operation;
                                                    rowHistoric = update.RowAfter;
                                                }
                                                break;
                                        }
                                    }
                                }

                                // When the LSN is zero, the operation is not DML, or its type is
                                // none of the three handled, the cell stays empty.
                                if (rowHistoric != null)
                                {
                                    string columnName = m_rowHistory.GetColumnName(j);
                                    Field field = rowHistoric[columnName];

                                    if (field != null)
                                    {
                                        row[rowIndex] = AuditorController.GetBlobFieldValue(field, IMAGE_OUTPUT_SIZE_LIMIT);

                                        byte[] thumbnailBytes;
                                        // If the text loads as an image, the cell holds image
                                        // bytes and the column is marked; otherwise the text
                                        // stays.
                                        if (CreateThumbnailFromHexString(row[rowIndex] as string, out thumbnailBytes))
                                        {
                                            row[rowIndex] = thumbnailBytes;
                                            isImageColumn[rowIndex] = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // RowDataUnavailable is formatted with the zero-based operation index,
                        // e.g. 2 for the third row.
                        row[4] = string.Format(CultureInfo.CurrentCulture, GuiStrings.RowDataUnavailable, operationIndex);
                    }

                    dataTable.LoadDataRow(row, false);
                }

                dataTable.EndLoadData();
                dataTable.DefaultView.AllowEdit = false;
                gridRowHistory.DataSource = dataTable;
                gridViewRowHistory.BestFitColumns();
                gridRowHistory.BringToFront();
                // Grid columns exist only once DataSource is set, so picture editors are assigned
                // here; this relies on grid columns following the DataTable's column order.
                int columnIndex = 0;

                foreach (bool isImage in isImageColumn)
                {
                    if (isImage)
                    {
                        gridViewRowHistory.Columns[columnIndex].ColumnEdit = new RepositoryItemPictureEdit();
                    }
                    columnIndex++;
                }
            }
			catch(SEHException)
			{
				// An SEHException is reported to the user as a failure to reach the remote server;
				// any other exception is only logged, and both leave the generic message showing.
				MetroMessage.Warning(Parent, GuiStrings.CouldNotRetrieveDataFromRemoteServer, MessageBoxButtons.OK);
				SetDataUnavailable();
			}
			catch(Exception exception)
			{
                Logger.Exception(exception);
                SetDataUnavailable();
			}
        }

        /// <summary>
        /// Turns the hex text of a blob into bytes and returns true when they load as an image,
        /// with outputImageBytes holding either the original bytes (image already within 256 by 64)
        /// or a JPEG thumbnail. Null, empty or the literal NULL return false with null output;
        /// bytes that do not load as an image also return false.
        /// </summary>
        private static bool CreateThumbnailFromHexString(string hexString, out byte[] outputImageBytes)
        {
            if (string.IsNullOrEmpty(hexString) || hexString == "NULL")
            {
                outputImageBytes = null;
                return false;
            }
            // The first two characters are skipped, then each pair of hex digits becomes one byte,
            // e.g. remaining text FF10 gives bytes 255 and 16.
            string hexStringTmp = hexString.Substring(2);
            int numChars = hexStringTmp.Length;
            byte[] imageBytes = new byte[numChars / 2];

            for (int i = 0; i < numChars; i += 2)
                imageBytes[i / 2] = Convert.ToByte(hexStringTmp.Substring(i, 2), 16);

            // Set before decoding so an image already within the limits is returned as its
            // original bytes.
            outputImageBytes = imageBytes;

            using (var inputStream = new System.IO.MemoryStream())
            {
                try
                {
                    inputStream.Write(imageBytes, 0, imageBytes.Length);
                    inputStream.Seek(0, System.IO.SeekOrigin.Begin);
                    System.Drawing.Image image = System.Drawing.Image.FromStream(inputStream);

                    if (image.Width > MAX_THUMBNAIL_SIZE_HORIZONTAL || image.Height > MAX_THUMBNAIL_SIZE_VERTICAL)
                    {
                        int newWidth = image.Width;
                        int newHeight = image.Height;

                        // Width is fitted first with height scaled in proportion, then height if
                        // still too tall, using integer division: 1024x128 becomes 256x32, while
                        // 300x200 becomes 256x170 and then 96x64.
                        if (image.Width > MAX_THUMBNAIL_SIZE_HORIZONTAL)
                        {
                            newWidth = MAX_THUMBNAIL_SIZE_HORIZONTAL;
                            newHeight = image.Height * newWidth / image.Width;
                        }

                        if (newHeight > MAX_THUMBNAIL_SIZE_VERTICAL)
                        {
                            newHeight = MAX_THUMBNAIL_SIZE_VERTICAL;
                            newWidth = image.Width * newHeight / image.Height;
                        }

                        Bitmap outputImage = new Bitmap(newWidth, newHeight);
                        Graphics outputImageGraph = Graphics.FromImage(outputImage);
                        // Nearest-neighbour sampling draws the scaled copy, which is then
                        // re-encoded as JPEG.
                        outputImageGraph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                        outputImageGraph.DrawImage(image, 0, 0, newWidth, newHeight);
                        outputImageGraph.Dispose();

                        System.IO.MemoryStream outputStream = new System.IO.MemoryStream();
                        outputImage.Save(outputStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                        outputStream.Seek(0, System.IO.SeekOrigin.Begin);

                        byte[] imageArray = new byte[outputStream.Length];
                        outputStream.Read(imageArray, 0, imageArray.Length);
                        outputImageBytes = imageArray;
                    }
                }
                catch
                {
                    // Any failure to load or scale the bytes reports false, so the caller keeps
                    // the text value in the cell.
                    return false;
                }
            }

            return true;
        }

        private void gridViewRowHistory_RowStyle(object sender, RowStyleEventArgs e)
        {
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
            this.gridRowHistory = new GridControl();
            this.gridViewRowHistory = new GridView();
            ((System.ComponentModel.ISupportInitialize)(this.gridRowHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewRowHistory)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDetailsUnavailable
            // 
            this.lblDetailsUnavailable.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblDetailsUnavailable.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblDetailsUnavailable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDetailsUnavailable.Location = new System.Drawing.Point(0, 0);
            this.lblDetailsUnavailable.Name = "lblDetailsUnavailable";
            this.lblDetailsUnavailable.Size = new System.Drawing.Size(706, 345);
            this.lblDetailsUnavailable.TabIndex = 1;
            this.lblDetailsUnavailable.Text = "No data available for selected operation.";
            // 
            // gridRowHistory
            // 
            this.gridRowHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridRowHistory.Location = new System.Drawing.Point(0, 0);
            this.gridRowHistory.MainView = this.gridViewRowHistory;
            this.gridRowHistory.Name = "gridRowHistory";
            this.gridRowHistory.Size = new System.Drawing.Size(706, 345);
            this.gridRowHistory.TabIndex = 2;
            this.gridRowHistory.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewRowHistory});
            // 
            // gridViewRowHistory
            // 
            this.gridViewRowHistory.FocusRectStyle = DrawFocusRectStyle.None;
            this.gridViewRowHistory.GridControl = this.gridRowHistory;
            this.gridViewRowHistory.Name = "gridViewRowHistory";
            this.gridViewRowHistory.OptionsBehavior.Editable = false;
            this.gridViewRowHistory.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewRowHistory.OptionsView.ColumnAutoWidth = false;
            this.gridViewRowHistory.OptionsView.ShowGroupPanel = false;
            this.gridViewRowHistory.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewRowHistory.OptionsView.ShowIndicator = false;
            this.gridViewRowHistory.RowStyle += new RowStyleEventHandler(this.gridViewRowHistory_RowStyle);
            // 
            // RowHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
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
