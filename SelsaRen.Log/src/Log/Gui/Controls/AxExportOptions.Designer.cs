namespace SelsaRen.Log.Gui.Controls
{
    partial class AxExportOptions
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
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            HtmlRadioButton = new System.Windows.Forms.RadioButton();
            rbtCSV = new System.Windows.Forms.RadioButton();
            BulkRadioButton = new System.Windows.Forms.RadioButton();
            XmlRadioButton = new System.Windows.Forms.RadioButton();
            SQLRadioButton = new System.Windows.Forms.RadioButton();
            RedoRadioButton = new System.Windows.Forms.RadioButton();
            OutputToFileRadioButton = new System.Windows.Forms.RadioButton();
            UndoRadioButton = new System.Windows.Forms.RadioButton();
            tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            labelPath1 = new System.Windows.Forms.Label();
            BrowsePathButton3 = new System.Windows.Forms.Button();
            PathEditBox = new Janus.Windows.GridEX.EditControls.EditBox();
            BrowsePathButton2 = new System.Windows.Forms.Button();
            PathEditBox3 = new Janus.Windows.GridEX.EditControls.EditBox();
            BrowsePathButton = new System.Windows.Forms.Button();
            PathEditBox2 = new Janus.Windows.GridEX.EditControls.EditBox();
            labelPath3 = new System.Windows.Forms.Label();
            labelPath2 = new System.Windows.Forms.Label();
            saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            lblOutputPath = new System.Windows.Forms.Label();
            tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            lblExportType = new System.Windows.Forms.Label();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            tableLayoutPanel5.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 1, 3);
            tableLayoutPanel1.Controls.Add(RedoRadioButton, 1, 1);
            tableLayoutPanel1.Controls.Add(OutputToFileRadioButton, 1, 2);
            tableLayoutPanel1.Controls.Add(UndoRadioButton, 1, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(23, 30);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(614, 182);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.AutoSize = true;
            tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(HtmlRadioButton, 0, 4);
            tableLayoutPanel2.Controls.Add(rbtCSV, 0, 1);
            tableLayoutPanel2.Controls.Add(BulkRadioButton, 0, 3);
            tableLayoutPanel2.Controls.Add(XmlRadioButton, 0, 0);
            tableLayoutPanel2.Controls.Add(SQLRadioButton, 0, 2);
            tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(3, 69);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            tableLayoutPanel2.RowCount = 5;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            tableLayoutPanel2.Size = new System.Drawing.Size(608, 110);
            tableLayoutPanel2.TabIndex = 3;
            // 
            // HtmlRadioButton
            // 
            HtmlRadioButton.AutoSize = true;
            HtmlRadioButton.Dock = System.Windows.Forms.DockStyle.Fill;
            HtmlRadioButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            HtmlRadioButton.Location = new System.Drawing.Point(23, 89);
            HtmlRadioButton.Margin = new System.Windows.Forms.Padding(3, 1, 1, 1);
            HtmlRadioButton.Name = "HtmlRadioButton";
            HtmlRadioButton.Size = new System.Drawing.Size(584, 20);
            HtmlRadioButton.TabIndex = 4;
            HtmlRadioButton.Text = "HTML file";
            HtmlRadioButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            HtmlRadioButton.CheckedChanged += new System.EventHandler(UndoRadioButton_CheckedChanged);
            // 
            // rbtCSV
            // 
            rbtCSV.AutoSize = true;
            rbtCSV.Dock = System.Windows.Forms.DockStyle.Fill;
            rbtCSV.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            rbtCSV.Location = new System.Drawing.Point(23, 23);
            rbtCSV.Margin = new System.Windows.Forms.Padding(3, 1, 1, 1);
            rbtCSV.Name = "rbtCSV";
            rbtCSV.Size = new System.Drawing.Size(584, 20);
            rbtCSV.TabIndex = 1;
            rbtCSV.Text = "CSV file";
            rbtCSV.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            rbtCSV.CheckedChanged += new System.EventHandler(UndoRadioButton_CheckedChanged);
            // 
            // BulkRadioButton
            // 
            BulkRadioButton.AutoSize = true;
            BulkRadioButton.Dock = System.Windows.Forms.DockStyle.Fill;
            BulkRadioButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BulkRadioButton.Location = new System.Drawing.Point(23, 67);
            BulkRadioButton.Margin = new System.Windows.Forms.Padding(3, 1, 1, 1);
            BulkRadioButton.Name = "BulkRadioButton";
            BulkRadioButton.Size = new System.Drawing.Size(584, 20);
            BulkRadioButton.TabIndex = 3;
            BulkRadioButton.Text = "SQL BULK files";
            BulkRadioButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            BulkRadioButton.CheckedChanged += new System.EventHandler(UndoRadioButton_CheckedChanged);
            // 
            // XmlRadioButton
            // 
            XmlRadioButton.AutoSize = true;
            XmlRadioButton.Checked = true;
            XmlRadioButton.Dock = System.Windows.Forms.DockStyle.Fill;
            XmlRadioButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            XmlRadioButton.Location = new System.Drawing.Point(23, 1);
            XmlRadioButton.Margin = new System.Windows.Forms.Padding(3, 1, 1, 1);
            XmlRadioButton.Name = "XmlRadioButton";
            XmlRadioButton.Size = new System.Drawing.Size(584, 20);
            XmlRadioButton.TabIndex = 0;
            XmlRadioButton.TabStop = true;
            XmlRadioButton.Text = "XML file";
            XmlRadioButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            XmlRadioButton.CheckedChanged += new System.EventHandler(UndoRadioButton_CheckedChanged);
            // 
            // SQLRadioButton
            // 
            SQLRadioButton.AutoSize = true;
            SQLRadioButton.Dock = System.Windows.Forms.DockStyle.Fill;
            SQLRadioButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            SQLRadioButton.Location = new System.Drawing.Point(23, 45);
            SQLRadioButton.Margin = new System.Windows.Forms.Padding(3, 1, 1, 1);
            SQLRadioButton.Name = "SQLRadioButton";
            SQLRadioButton.Size = new System.Drawing.Size(584, 20);
            SQLRadioButton.TabIndex = 2;
            SQLRadioButton.Text = "SQL script file";
            SQLRadioButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            SQLRadioButton.CheckedChanged += new System.EventHandler(UndoRadioButton_CheckedChanged);
            // 
            // RedoRadioButton
            // 
            RedoRadioButton.AutoSize = true;
            RedoRadioButton.Dock = System.Windows.Forms.DockStyle.Fill;
            RedoRadioButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            RedoRadioButton.Location = new System.Drawing.Point(3, 23);
            RedoRadioButton.Margin = new System.Windows.Forms.Padding(3, 1, 1, 1);
            RedoRadioButton.Name = "RedoRadioButton";
            RedoRadioButton.Size = new System.Drawing.Size(610, 20);
            RedoRadioButton.TabIndex = 1;
            RedoRadioButton.Text = "Generate reconstruct (REDO) script";
            RedoRadioButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            RedoRadioButton.CheckedChanged += new System.EventHandler(UndoRadioButton_CheckedChanged);
            // 
            // OutputToFileRadioButton
            // 
            OutputToFileRadioButton.AutoSize = true;
            OutputToFileRadioButton.Checked = true;
            OutputToFileRadioButton.Dock = System.Windows.Forms.DockStyle.Fill;
            OutputToFileRadioButton.Location = new System.Drawing.Point(3, 45);
            OutputToFileRadioButton.Margin = new System.Windows.Forms.Padding(3, 1, 1, 1);
            OutputToFileRadioButton.Name = "OutputToFileRadioButton";
            OutputToFileRadioButton.Size = new System.Drawing.Size(610, 20);
            OutputToFileRadioButton.TabIndex = 2;
            OutputToFileRadioButton.TabStop = true;
            OutputToFileRadioButton.Text = "Output transactions and operations info into:";
            OutputToFileRadioButton.CheckedChanged += new System.EventHandler(OutputToFileRadioButton_CheckedChanged);
            // 
            // UndoRadioButton
            // 
            UndoRadioButton.AutoSize = true;
            UndoRadioButton.Dock = System.Windows.Forms.DockStyle.Fill;
            UndoRadioButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            UndoRadioButton.Location = new System.Drawing.Point(3, 1);
            UndoRadioButton.Margin = new System.Windows.Forms.Padding(3, 1, 1, 1);
            UndoRadioButton.Name = "UndoRadioButton";
            UndoRadioButton.Size = new System.Drawing.Size(610, 20);
            UndoRadioButton.TabIndex = 0;
            UndoRadioButton.Text = "Generate rollback (UNDO) script";
            UndoRadioButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            UndoRadioButton.CheckedChanged += new System.EventHandler(UndoRadioButton_CheckedChanged);
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.AutoSize = true;
            tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tableLayoutPanel3.ColumnCount = 4;
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel3.Controls.Add(labelPath1, 1, 0);
            tableLayoutPanel3.Controls.Add(BrowsePathButton3, 3, 2);
            tableLayoutPanel3.Controls.Add(PathEditBox, 2, 0);
            tableLayoutPanel3.Controls.Add(BrowsePathButton2, 3, 1);
            tableLayoutPanel3.Controls.Add(PathEditBox3, 2, 2);
            tableLayoutPanel3.Controls.Add(BrowsePathButton, 3, 0);
            tableLayoutPanel3.Controls.Add(PathEditBox2, 2, 1);
            tableLayoutPanel3.Controls.Add(labelPath3, 1, 2);
            tableLayoutPanel3.Controls.Add(labelPath2, 1, 1);
            tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel3.Location = new System.Drawing.Point(23, 30);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 4;
            tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel3.Size = new System.Drawing.Size(614, 78);
            tableLayoutPanel3.TabIndex = 0;
            // 
            // labelPath1
            // 
            labelPath1.AutoSize = true;
            labelPath1.Dock = System.Windows.Forms.DockStyle.Bottom;
            labelPath1.Location = new System.Drawing.Point(19, 8);
            labelPath1.Name = "labelPath1";
            labelPath1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            labelPath1.Size = new System.Drawing.Size(77, 18);
            labelPath1.TabIndex = 0;
            labelPath1.Text = "File path:";
            // 
            // BrowsePathButton3
            // 
            BrowsePathButton3.Dock = System.Windows.Forms.DockStyle.Fill;
            BrowsePathButton3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BrowsePathButton3.Image = SelsaRen.Log.Gui.Properties.Resources.Folder_Open;
            BrowsePathButton3.Location = new System.Drawing.Point(583, 55);
            BrowsePathButton3.Name = "BrowsePathButton3";
            BrowsePathButton3.Size = new System.Drawing.Size(28, 20);
            BrowsePathButton3.TabIndex = 8;
            BrowsePathButton3.UseVisualStyleBackColor = false;
            BrowsePathButton3.Click += new System.EventHandler(BrowsePathButton3_Click);
            // 
            // PathEditBox
            // 
            PathEditBox.Dock = System.Windows.Forms.DockStyle.Fill;
            PathEditBox.Location = new System.Drawing.Point(102, 3);
            PathEditBox.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            PathEditBox.Name = "PathEditBox";
            PathEditBox.Size = new System.Drawing.Size(478, 20);
            PathEditBox.TabIndex = 1;
            PathEditBox.TextChanged += new System.EventHandler(PathEditBox2_TextChanged);
            // 
            // BrowsePathButton2
            // 
            BrowsePathButton2.Dock = System.Windows.Forms.DockStyle.Fill;
            BrowsePathButton2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BrowsePathButton2.Image = SelsaRen.Log.Gui.Properties.Resources.Folder_Open;
            BrowsePathButton2.Location = new System.Drawing.Point(583, 29);
            BrowsePathButton2.Name = "BrowsePathButton2";
            BrowsePathButton2.Size = new System.Drawing.Size(28, 20);
            BrowsePathButton2.TabIndex = 5;
            BrowsePathButton2.UseVisualStyleBackColor = false;
            BrowsePathButton2.Click += new System.EventHandler(BrowsePathButton2_Click);
            // 
            // PathEditBox3
            // 
            PathEditBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            PathEditBox3.Location = new System.Drawing.Point(102, 55);
            PathEditBox3.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            PathEditBox3.Name = "PathEditBox3";
            PathEditBox3.Size = new System.Drawing.Size(478, 20);
            PathEditBox3.TabIndex = 7;
            PathEditBox3.TextChanged += new System.EventHandler(PathEditBox2_TextChanged);
            // 
            // BrowsePathButton
            // 
            BrowsePathButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            BrowsePathButton.Dock = System.Windows.Forms.DockStyle.Fill;
            BrowsePathButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BrowsePathButton.Image = SelsaRen.Log.Gui.Properties.Resources.Folder_Open;
            BrowsePathButton.Location = new System.Drawing.Point(583, 3);
            BrowsePathButton.Name = "BrowsePathButton";
            BrowsePathButton.Size = new System.Drawing.Size(28, 20);
            BrowsePathButton.TabIndex = 2;
            BrowsePathButton.UseVisualStyleBackColor = false;
            BrowsePathButton.Click += new System.EventHandler(BrowsePathButton_Click);
            // 
            // PathEditBox2
            // 
            PathEditBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            PathEditBox2.Location = new System.Drawing.Point(102, 29);
            PathEditBox2.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            PathEditBox2.Name = "PathEditBox2";
            PathEditBox2.Size = new System.Drawing.Size(478, 20);
            PathEditBox2.TabIndex = 4;
            PathEditBox2.TextChanged += new System.EventHandler(PathEditBox2_TextChanged);
            // 
            // labelPath3
            // 
            labelPath3.AutoSize = true;
            labelPath3.Dock = System.Windows.Forms.DockStyle.Bottom;
            labelPath3.Location = new System.Drawing.Point(19, 60);
            labelPath3.Name = "labelPath3";
            labelPath3.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            labelPath3.Size = new System.Drawing.Size(77, 18);
            labelPath3.TabIndex = 6;
            labelPath3.Text = "Details file:";
            // 
            // labelPath2
            // 
            labelPath2.AutoSize = true;
            labelPath2.Dock = System.Windows.Forms.DockStyle.Bottom;
            labelPath2.Location = new System.Drawing.Point(19, 34);
            labelPath2.Name = "labelPath2";
            labelPath2.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            labelPath2.Size = new System.Drawing.Size(77, 18);
            labelPath2.TabIndex = 3;
            labelPath2.Text = "Operations file:";
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.AutoSize = true;
            tableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tableLayoutPanel4.ColumnCount = 2;
            tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel4.Controls.Add(lblOutputPath, 0, 0);
            tableLayoutPanel4.Controls.Add(tableLayoutPanel3, 1, 1);
            tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            tableLayoutPanel4.Location = new System.Drawing.Point(0, 225);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 3;
            tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel4.Size = new System.Drawing.Size(640, 131);
            tableLayoutPanel4.TabIndex = 7;
            // 
            // lblOutputPath
            // 
            lblOutputPath.AutoSize = true;
            tableLayoutPanel4.SetColumnSpan(lblOutputPath, 2);
            lblOutputPath.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblOutputPath.Location = new System.Drawing.Point(3, 3);
            lblOutputPath.Margin = new System.Windows.Forms.Padding(3);
            lblOutputPath.Name = "lblOutputPath";
            lblOutputPath.Size = new System.Drawing.Size(94, 21);
            lblOutputPath.TabIndex = 5;
            lblOutputPath.Text = "Output Path";
            // 
            // tableLayoutPanel5
            // 
            tableLayoutPanel5.AutoSize = true;
            tableLayoutPanel5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tableLayoutPanel5.ColumnCount = 2;
            tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel5.Controls.Add(lblExportType, 0, 0);
            tableLayoutPanel5.Controls.Add(tableLayoutPanel1, 1, 1);
            tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Top;
            tableLayoutPanel5.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel5.Name = "tableLayoutPanel5";
            tableLayoutPanel5.RowCount = 3;
            tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            tableLayoutPanel5.Size = new System.Drawing.Size(640, 225);
            tableLayoutPanel5.TabIndex = 8;
            // 
            // lblExportType
            // 
            lblExportType.AutoSize = true;
            tableLayoutPanel5.SetColumnSpan(lblExportType, 2);
            lblExportType.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblExportType.Location = new System.Drawing.Point(3, 3);
            lblExportType.Margin = new System.Windows.Forms.Padding(3);
            lblExportType.Name = "lblExportType";
            lblExportType.Size = new System.Drawing.Size(91, 21);
            lblExportType.TabIndex = 5;
            lblExportType.Text = "Export Type";
            // 
            // AxExportOptions
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            Controls.Add(tableLayoutPanel4);
            Controls.Add(tableLayoutPanel5);
            Name = "AxExportOptions";
            Size = new System.Drawing.Size(640, 356);
            SizeChanged += new System.EventHandler(AxExportOptions_SizeChanged);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            tableLayoutPanel5.ResumeLayout(false);
            tableLayoutPanel5.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RadioButton UndoRadioButton;
        private System.Windows.Forms.RadioButton RedoRadioButton;
        private System.Windows.Forms.RadioButton OutputToFileRadioButton;
        private System.Windows.Forms.Button BrowsePathButton;
        private Janus.Windows.GridEX.EditControls.EditBox PathEditBox;
        private System.Windows.Forms.Label labelPath1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button BrowsePathButton3;
        private Janus.Windows.GridEX.EditControls.EditBox PathEditBox3;
        private System.Windows.Forms.Label labelPath3;
        private System.Windows.Forms.Button BrowsePathButton2;
        private Janus.Windows.GridEX.EditControls.EditBox PathEditBox2;
        private System.Windows.Forms.Label labelPath2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.RadioButton HtmlRadioButton;
        private System.Windows.Forms.RadioButton rbtCSV;
        private System.Windows.Forms.RadioButton BulkRadioButton;
        private System.Windows.Forms.RadioButton XmlRadioButton;
        private System.Windows.Forms.RadioButton SQLRadioButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label lblOutputPath;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Label lblExportType;
    }
}
