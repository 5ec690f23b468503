namespace SelsaRen.LogRecover.Controls.Wizard
{
    partial class TimeRangeFilter
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.DateTimePicker calendarTo;
        private System.Windows.Forms.DateTimePicker calendarFrom;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RadioButton rbCustom;
        private System.Windows.Forms.RadioButton rbWholeLog;
        private System.Windows.Forms.NumericUpDown udLastNHours;
        private System.Windows.Forms.RadioButton rbLast;
        private System.Windows.Forms.Label labelHoursInDataSources1;
        private System.Windows.Forms.NumericUpDown udFirstNHours;
        private System.Windows.Forms.RadioButton rbFirst;
        private System.Windows.Forms.Label labelHoursInDataSources2;
        private System.Windows.Forms.MaskedTextBox mtbFromMilliseconds;
        private System.Windows.Forms.MaskedTextBox mtbToMilliseconds;
        private System.Windows.Forms.TableLayoutPanel tlpDateTimeRange;
        private System.Windows.Forms.Label lblDateTimeRange;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.Label lblFrom;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelHoursInDataSources2 = new System.Windows.Forms.Label();
            this.udFirstNHours = new System.Windows.Forms.NumericUpDown();
            this.rbFirst = new System.Windows.Forms.RadioButton();
            this.rbCustom = new System.Windows.Forms.RadioButton();
            this.rbWholeLog = new System.Windows.Forms.RadioButton();
            this.udLastNHours = new System.Windows.Forms.NumericUpDown();
            this.rbLast = new System.Windows.Forms.RadioButton();
            this.labelHoursInDataSources1 = new System.Windows.Forms.Label();
            this.calendarTo = new System.Windows.Forms.DateTimePicker();
            this.calendarFrom = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.lblFrom = new System.Windows.Forms.Label();
            this.mtbFromMilliseconds = new System.Windows.Forms.MaskedTextBox();
            this.mtbToMilliseconds = new System.Windows.Forms.MaskedTextBox();
            this.tlpDateTimeRange = new System.Windows.Forms.TableLayoutPanel();
            this.lblDateTimeRange = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tlpDateTimeRange.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.labelHoursInDataSources2, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.udFirstNHours, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.rbFirst, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.rbCustom, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.rbWholeLog, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.udLastNHours, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.rbLast, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelHoursInDataSources1, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.calendarTo, 3, 6);
            this.tableLayoutPanel1.Controls.Add(this.calendarFrom, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblTo, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblFrom, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.mtbFromMilliseconds, 6, 4);
            this.tableLayoutPanel1.Controls.Add(this.mtbToMilliseconds, 6, 6);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(23, 24);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 9;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(378, 170);
            this.tableLayoutPanel1.TabIndex = 10;
            // 
            // labelHoursInDataSources2
            // 
            this.labelHoursInDataSources2.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.labelHoursInDataSources2, 2);
            this.labelHoursInDataSources2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelHoursInDataSources2.Location = new System.Drawing.Point(139, 26);
            this.labelHoursInDataSources2.Name = "labelHoursInDataSources2";
            this.labelHoursInDataSources2.Size = new System.Drawing.Size(202, 26);
            this.labelHoursInDataSources2.TabIndex = 12;
            this.labelHoursInDataSources2.Text = "hours in data sources";
            this.labelHoursInDataSources2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // udFirstNHours
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.udFirstNHours, 2);
            this.udFirstNHours.Location = new System.Drawing.Point(62, 29);
            this.udFirstNHours.Maximum = 100000;
            this.udFirstNHours.Minimum = 1;
            this.udFirstNHours.Name = "udFirstNHours";
            this.udFirstNHours.Size = new System.Drawing.Size(71, 20);
            this.udFirstNHours.TabIndex = 11;
            this.udFirstNHours.Value = 24;
            // 
            // rbFirst
            // 
            this.rbFirst.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.rbFirst, 2);
            this.rbFirst.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbFirst.Location = new System.Drawing.Point(3, 29);
            this.rbFirst.Name = "rbFirst";
            this.rbFirst.Size = new System.Drawing.Size(53, 20);
            this.rbFirst.TabIndex = 10;
            this.rbFirst.Text = "&First";
            this.rbFirst.UseVisualStyleBackColor = true;
            this.rbFirst.CheckedChanged += new System.EventHandler(this.rbLast_CheckedChanged);
            // 
            // rbCustom
            // 
            this.rbCustom.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.rbCustom, 6);
            this.rbCustom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbCustom.Location = new System.Drawing.Point(3, 78);
            this.rbCustom.Name = "rbCustom";
            this.rbCustom.Size = new System.Drawing.Size(338, 17);
            this.rbCustom.TabIndex = 7;
            this.rbCustom.Text = "C&ustom";
            this.rbCustom.UseVisualStyleBackColor = true;
            this.rbCustom.CheckedChanged += new System.EventHandler(this.rbLast_CheckedChanged);
            // 
            // rbWholeLog
            // 
            this.rbWholeLog.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.rbWholeLog, 6);
            this.rbWholeLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbWholeLog.Location = new System.Drawing.Point(3, 55);
            this.rbWholeLog.Name = "rbWholeLog";
            this.rbWholeLog.Size = new System.Drawing.Size(338, 17);
            this.rbWholeLog.TabIndex = 6;
            this.rbWholeLog.Text = "&Whole transaction log";
            this.rbWholeLog.UseVisualStyleBackColor = true;
            this.rbWholeLog.CheckedChanged += new System.EventHandler(this.rbLast_CheckedChanged);
            // 
            // udLastNHours
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.udLastNHours, 2);
            this.udLastNHours.Location = new System.Drawing.Point(62, 3);
            this.udLastNHours.Maximum = 100000;
            this.udLastNHours.Minimum = 1;
            this.udLastNHours.Name = "udLastNHours";
            this.udLastNHours.Size = new System.Drawing.Size(71, 20);
            this.udLastNHours.TabIndex = 3;
            this.udLastNHours.Value = 24;
            // 
            // rbLast
            // 
            this.rbLast.AutoSize = true;
            this.rbLast.Checked = true;
            this.tableLayoutPanel1.SetColumnSpan(this.rbLast, 2);
            this.rbLast.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbLast.Location = new System.Drawing.Point(3, 3);
            this.rbLast.Name = "rbLast";
            this.rbLast.Size = new System.Drawing.Size(53, 20);
            this.rbLast.TabIndex = 4;
            this.rbLast.TabStop = true;
            this.rbLast.Text = "&Last";
            this.rbLast.UseVisualStyleBackColor = true;
            this.rbLast.CheckedChanged += new System.EventHandler(this.rbLast_CheckedChanged);
            // 
            // labelHoursInDataSources1
            // 
            this.labelHoursInDataSources1.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.labelHoursInDataSources1, 2);
            this.labelHoursInDataSources1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelHoursInDataSources1.Location = new System.Drawing.Point(139, 0);
            this.labelHoursInDataSources1.Name = "labelHoursInDataSources1";
            this.labelHoursInDataSources1.Size = new System.Drawing.Size(202, 26);
            this.labelHoursInDataSources1.TabIndex = 5;
            this.labelHoursInDataSources1.Text = "hours in data sources";
            this.labelHoursInDataSources1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // calendarTo
            // 
            this.calendarTo.Checked = false;
            this.tableLayoutPanel1.SetColumnSpan(this.calendarTo, 3);
            this.calendarTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.calendarTo.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.calendarTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calendarTo.Location = new System.Drawing.Point(100, 127);
            this.calendarTo.Name = "calendarTo";
            this.calendarTo.ShowCheckBox = true;
            this.calendarTo.Size = new System.Drawing.Size(241, 20);
            this.calendarTo.TabIndex = 9;
            this.calendarTo.ValueChanged += new System.EventHandler(this.calendarTo_ValueChanged);
            // 
            // calendarFrom
            // 
            this.calendarFrom.Checked = false;
            this.tableLayoutPanel1.SetColumnSpan(this.calendarFrom, 3);
            this.calendarFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.calendarFrom.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.calendarFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calendarFrom.Location = new System.Drawing.Point(100, 101);
            this.calendarFrom.Name = "calendarFrom";
            this.calendarFrom.ShowCheckBox = true;
            this.calendarFrom.Size = new System.Drawing.Size(241, 20);
            this.calendarFrom.TabIndex = 7;
            this.calendarFrom.ValueChanged += new System.EventHandler(this.calendarFrom_ValueChanged);
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTo.Location = new System.Drawing.Point(23, 124);
            this.lblTo.Name = "lblTo";
            this.lblTo.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lblTo.Size = new System.Drawing.Size(33, 26);
            this.lblTo.TabIndex = 18;
            this.lblTo.Text = "To:";
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFrom.Location = new System.Drawing.Point(23, 98);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lblFrom.Size = new System.Drawing.Size(33, 26);
            this.lblFrom.TabIndex = 17;
            this.lblFrom.Text = "From:";
            // 
            // mtbFromMilliseconds
            // 
            this.mtbFromMilliseconds.Location = new System.Drawing.Point(347, 101);
            this.mtbFromMilliseconds.Mask = "000";
            this.mtbFromMilliseconds.Name = "mtbFromMilliseconds";
            this.mtbFromMilliseconds.Size = new System.Drawing.Size(25, 20);
            this.mtbFromMilliseconds.TabIndex = 11;
            this.mtbFromMilliseconds.Text = "000";
            // 
            // mtbToMilliseconds
            // 
            this.mtbToMilliseconds.Location = new System.Drawing.Point(347, 127);
            this.mtbToMilliseconds.Mask = "000";
            this.mtbToMilliseconds.Name = "mtbToMilliseconds";
            this.mtbToMilliseconds.Size = new System.Drawing.Size(25, 20);
            this.mtbToMilliseconds.TabIndex = 16;
            this.mtbToMilliseconds.Text = "000";
            // 
            // tlpDateTimeRange
            // 
            this.tlpDateTimeRange.AutoSize = true;
            this.tlpDateTimeRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpDateTimeRange.ColumnCount = 2;
            this.tlpDateTimeRange.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpDateTimeRange.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDateTimeRange.Controls.Add(this.tableLayoutPanel1, 1, 1);
            this.tlpDateTimeRange.Controls.Add(this.lblDateTimeRange, 0, 0);
            this.tlpDateTimeRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpDateTimeRange.Location = new System.Drawing.Point(0, 0);
            this.tlpDateTimeRange.Name = "tlpDateTimeRange";
            this.tlpDateTimeRange.RowCount = 3;
            this.tlpDateTimeRange.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDateTimeRange.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDateTimeRange.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpDateTimeRange.Size = new System.Drawing.Size(404, 198);
            this.tlpDateTimeRange.TabIndex = 7;
            // 
            // lblDateTimeRange
            // 
            this.lblDateTimeRange.AutoSize = true;
            this.tlpDateTimeRange.SetColumnSpan(this.lblDateTimeRange, 2);
            this.lblDateTimeRange.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDateTimeRange.Location = new System.Drawing.Point(3, 0);
            this.lblDateTimeRange.Name = "lblDateTimeRange";
            this.lblDateTimeRange.Size = new System.Drawing.Size(123, 21);
            this.lblDateTimeRange.TabIndex = 5;
            this.lblDateTimeRange.Text = "Date/time range";
            // 
            // AxTimeRangeFilter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tlpDateTimeRange);
            this.Name = "TimeRangeFilter";
            this.Size = new System.Drawing.Size(404, 198);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tlpDateTimeRange.ResumeLayout(false);
            this.tlpDateTimeRange.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
