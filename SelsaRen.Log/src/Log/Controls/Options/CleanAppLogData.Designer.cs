namespace SelsaRen.Log.Controls.Options
{
    partial class CleanAppLogData
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.appLogDataSizePanel = new System.Windows.Forms.Panel();
            this.lbAppLogFilesSize = new System.Windows.Forms.Label();
            this.lbTotalSizeOfAppMetadataFiles = new System.Windows.Forms.Label();
            this.lbTotalSizeOfAppLogFiles = new System.Windows.Forms.Label();
            this.lbAppMetadataSize = new System.Windows.Forms.Label();
            this.chkCleanAutoAtAppStartup = new System.Windows.Forms.CheckBox();
            this.nudOlderThanDays = new System.Windows.Forms.NumericUpDown();
            this.chkCleanAllAppMetadataFiles = new System.Windows.Forms.CheckBox();
            this.chkCleanAppLogFiles = new System.Windows.Forms.CheckBox();
            this.btnClean = new System.Windows.Forms.Button();
            this.lblAppLogSize = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblCleaningOptions = new System.Windows.Forms.Label();
            this.cleaningOptionsPanel = new System.Windows.Forms.Panel();
            this.appLogDataSizePanel.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.cleaningOptionsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // appLogDataSizePanel
            // 
            this.appLogDataSizePanel.AutoSize = true;
            this.appLogDataSizePanel.Controls.Add(this.lbAppLogFilesSize);
            this.appLogDataSizePanel.Controls.Add(this.lbTotalSizeOfAppMetadataFiles);
            this.appLogDataSizePanel.Controls.Add(this.lbTotalSizeOfAppLogFiles);
            this.appLogDataSizePanel.Controls.Add(this.lbAppMetadataSize);
            this.appLogDataSizePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.appLogDataSizePanel.Location = new System.Drawing.Point(23, 37);
            this.appLogDataSizePanel.Name = "appLogDataSizePanel";
            this.appLogDataSizePanel.Size = new System.Drawing.Size(738, 32);
            this.appLogDataSizePanel.TabIndex = 2;
            // 
            // lbAppLogFilesSize
            // 
            this.lbAppLogFilesSize.AutoSize = true;
            this.lbAppLogFilesSize.Location = new System.Drawing.Point(216, 0);
            this.lbAppLogFilesSize.Name = "lbAppLogFilesSize";
            this.lbAppLogFilesSize.Size = new System.Drawing.Size(53, 13);
            this.lbAppLogFilesSize.TabIndex = 12;
            this.lbAppLogFilesSize.Text = "13.25 MB";
            // 
            // lbTotalSizeOfAppMetadataFiles
            // 
            this.lbTotalSizeOfAppMetadataFiles.AutoSize = true;
            this.lbTotalSizeOfAppMetadataFiles.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTotalSizeOfAppMetadataFiles.Location = new System.Drawing.Point(3, 19);
            this.lbTotalSizeOfAppMetadataFiles.Name = "lbTotalSizeOfAppMetadataFiles";
            this.lbTotalSizeOfAppMetadataFiles.Size = new System.Drawing.Size(207, 13);
            this.lbTotalSizeOfAppMetadataFiles.TabIndex = 10;
            this.lbTotalSizeOfAppMetadataFiles.Text = "Total size of application metadata files:";
            // 
            // lbTotalSizeOfAppLogFiles
            // 
            this.lbTotalSizeOfAppLogFiles.AutoSize = true;
            this.lbTotalSizeOfAppLogFiles.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTotalSizeOfAppLogFiles.Location = new System.Drawing.Point(3, 0);
            this.lbTotalSizeOfAppLogFiles.Name = "lbTotalSizeOfAppLogFiles";
            this.lbTotalSizeOfAppLogFiles.Size = new System.Drawing.Size(176, 13);
            this.lbTotalSizeOfAppLogFiles.TabIndex = 9;
            this.lbTotalSizeOfAppLogFiles.Text = "Total size of application log files:";
            // 
            // lbAppMetadataSize
            // 
            this.lbAppMetadataSize.AutoSize = true;
            this.lbAppMetadataSize.Location = new System.Drawing.Point(216, 19);
            this.lbAppMetadataSize.Name = "lbAppMetadataSize";
            this.lbAppMetadataSize.Size = new System.Drawing.Size(53, 13);
            this.lbAppMetadataSize.TabIndex = 11;
            this.lbAppMetadataSize.Text = "13.25 MB";
            // 
            // chkCleanAutoAtAppStartup
            // 
            this.chkCleanAutoAtAppStartup.AutoSize = true;
            this.chkCleanAutoAtAppStartup.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCleanAutoAtAppStartup.Location = new System.Drawing.Point(6, 53);
            this.chkCleanAutoAtAppStartup.Name = "chkCleanAutoAtAppStartup";
            this.chkCleanAutoAtAppStartup.Size = new System.Drawing.Size(235, 19);
            this.chkCleanAutoAtAppStartup.TabIndex = 7;
            this.chkCleanAutoAtAppStartup.Text = "Clean automatically at application startup";
            // 
            // nudOlderThanDays
            // 
            this.nudOlderThanDays.Location = new System.Drawing.Point(251, 4);
            this.nudOlderThanDays.Name = "nudOlderThanDays";
            this.nudOlderThanDays.Maximum = 36500;
            this.nudOlderThanDays.Size = new System.Drawing.Size(75, 20);
            this.nudOlderThanDays.TabIndex = 2;
            // 
            // chkCleanAllAppMetadataFiles
            // 
            this.chkCleanAllAppMetadataFiles.AutoSize = true;
            this.chkCleanAllAppMetadataFiles.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCleanAllAppMetadataFiles.Location = new System.Drawing.Point(6, 28);
            this.chkCleanAllAppMetadataFiles.Name = "chkCleanAllAppMetadataFiles";
            this.chkCleanAllAppMetadataFiles.Size = new System.Drawing.Size(201, 19);
            this.chkCleanAllAppMetadataFiles.TabIndex = 5;
            this.chkCleanAllAppMetadataFiles.Text = "Clean all application metadata files";
            this.chkCleanAllAppMetadataFiles.CheckedChanged += new System.EventHandler(this.chkCleanAllAppMetadataFiles_CheckedChanged);
            // 
            // chkCleanAppLogFiles
            // 
            this.chkCleanAppLogFiles.AutoSize = true;
            this.chkCleanAppLogFiles.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCleanAppLogFiles.Location = new System.Drawing.Point(6, 3);
            this.chkCleanAppLogFiles.Name = "chkCleanAppLogFiles";
            this.chkCleanAppLogFiles.Size = new System.Drawing.Size(244, 19);
            this.chkCleanAppLogFiles.TabIndex = 4;
            this.chkCleanAppLogFiles.Text = "Clean application log files older than day(s)";
            this.chkCleanAppLogFiles.CheckedChanged += new System.EventHandler(this.chkCleanAppLogFiles_CheckedChanged);
            // 
            // btnClean
            // 
            this.btnClean.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClean.Location = new System.Drawing.Point(251, 76);
            this.btnClean.Name = "btnClean";
            this.btnClean.Size = new System.Drawing.Size(75, 23);
            this.btnClean.TabIndex = 8;
            this.btnClean.Text = "Clean";
            this.btnClean.UseVisualStyleBackColor = true;
            this.btnClean.Click += new System.EventHandler(this.btnClean_Click);
            // 
            // lblAppLogSize
            // 
            this.lblAppLogSize.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.lblAppLogSize, 2);
            this.lblAppLogSize.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAppLogSize.Location = new System.Drawing.Point(3, 3);
            this.lblAppLogSize.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.lblAppLogSize.Name = "lblAppLogSize";
            this.lblAppLogSize.Size = new System.Drawing.Size(144, 21);
            this.lblAppLogSize.TabIndex = 0;
            this.lblAppLogSize.Text = "Application log size";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.lblAppLogSize, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.appLogDataSizePanel, 1, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(764, 92);
            this.tableLayoutPanel2.TabIndex = 14;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lblCleaningOptions, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cleaningOptionsPanel, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 92);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(764, 162);
            this.tableLayoutPanel1.TabIndex = 15;
            // 
            // lblCleaningOptions
            // 
            this.lblCleaningOptions.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblCleaningOptions, 2);
            this.lblCleaningOptions.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCleaningOptions.Location = new System.Drawing.Point(3, 3);
            this.lblCleaningOptions.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.lblCleaningOptions.Name = "lblCleaningOptions";
            this.lblCleaningOptions.Size = new System.Drawing.Size(127, 21);
            this.lblCleaningOptions.TabIndex = 0;
            this.lblCleaningOptions.Text = "Cleaning options";
            // 
            // cleaningOptionsPanel
            // 
            this.cleaningOptionsPanel.AutoSize = true;
            this.cleaningOptionsPanel.Controls.Add(this.chkCleanAppLogFiles);
            this.cleaningOptionsPanel.Controls.Add(this.btnClean);
            this.cleaningOptionsPanel.Controls.Add(this.chkCleanAllAppMetadataFiles);
            this.cleaningOptionsPanel.Controls.Add(this.chkCleanAutoAtAppStartup);
            this.cleaningOptionsPanel.Controls.Add(this.nudOlderThanDays);
            this.cleaningOptionsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.cleaningOptionsPanel.Location = new System.Drawing.Point(23, 37);
            this.cleaningOptionsPanel.Name = "cleaningOptionsPanel";
            this.cleaningOptionsPanel.Size = new System.Drawing.Size(738, 102);
            this.cleaningOptionsPanel.TabIndex = 2;
            // 
            // AxCleanAppLogData
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "CleanAppLogData";
            this.Size = new System.Drawing.Size(764, 463);
            this.appLogDataSizePanel.ResumeLayout(false);
            this.appLogDataSizePanel.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.cleaningOptionsPanel.ResumeLayout(false);
            this.cleaningOptionsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel appLogDataSizePanel;
        private System.Windows.Forms.CheckBox chkCleanAllAppMetadataFiles;
        private System.Windows.Forms.CheckBox chkCleanAppLogFiles;
        private System.Windows.Forms.NumericUpDown nudOlderThanDays;
        private System.Windows.Forms.Label lbTotalSizeOfAppMetadataFiles;
        private System.Windows.Forms.Button btnClean;
        private System.Windows.Forms.Label lbTotalSizeOfAppLogFiles;
        private System.Windows.Forms.CheckBox chkCleanAutoAtAppStartup;
        private System.Windows.Forms.Label lbAppLogFilesSize;
        private System.Windows.Forms.Label lbAppMetadataSize;
        private System.Windows.Forms.Label lblAppLogSize;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblCleaningOptions;
        private System.Windows.Forms.Panel cleaningOptionsPanel;
    }
}
