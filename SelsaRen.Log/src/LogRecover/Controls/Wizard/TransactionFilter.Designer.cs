namespace SelsaRen.LogRecover.Controls.Wizard
{
    partial class TransactionFilter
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

        private void InitializeComponent()
        {
            this.transactionDurationPanel = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.durationUpDown = new System.Windows.Forms.NumericUpDown();
            this.minimumDurationRadioButton = new System.Windows.Forms.RadioButton();
            this.noMinimumDurationRadioButton = new System.Windows.Forms.RadioButton();
            this.lblTransactionDuration = new System.Windows.Forms.Label();
            this.transactionStatePanel = new System.Windows.Forms.Panel();
            this.transactionUnknownCheckBox = new System.Windows.Forms.CheckBox();
            this.transactionRunningCheckBox = new System.Windows.Forms.CheckBox();
            this.transactionAbortedCheckBox = new System.Windows.Forms.CheckBox();
            this.transactionCommitedCheckBox = new System.Windows.Forms.CheckBox();
            this.lblTransactionState = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.transactionDurationPanel.SuspendLayout();
            this.transactionStatePanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // transactionDurationPanel
            // 
            this.transactionDurationPanel.AutoSize = true;
            this.transactionDurationPanel.BackColor = System.Drawing.Color.Transparent;
            this.transactionDurationPanel.Controls.Add(this.label3);
            this.transactionDurationPanel.Controls.Add(this.durationUpDown);
            this.transactionDurationPanel.Controls.Add(this.minimumDurationRadioButton);
            this.transactionDurationPanel.Controls.Add(this.noMinimumDurationRadioButton);
            this.transactionDurationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.transactionDurationPanel.Location = new System.Drawing.Point(23, 24);
            this.transactionDurationPanel.Name = "transactionDurationPanel";
            this.transactionDurationPanel.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.transactionDurationPanel.Size = new System.Drawing.Size(350, 51);
            this.transactionDurationPanel.TabIndex = 1;
            this.transactionDurationPanel.Text = "Transaction duration";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(146, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "sec";
            // 
            // durationUpDown
            // 
            this.durationUpDown.Enabled = false;
            this.durationUpDown.Maximum = 1000000;
            this.durationUpDown.Location = new System.Drawing.Point(78, 28);
            this.durationUpDown.Name = "durationUpDown";
            this.durationUpDown.Size = new System.Drawing.Size(62, 20);
            this.durationUpDown.TabIndex = 2;
            this.durationUpDown.Value = 10;
            this.durationUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.durationUpDown_Validating);
            // 
            // minimumDurationRadioButton
            // 
            this.minimumDurationRadioButton.AutoSize = true;
            this.minimumDurationRadioButton.Location = new System.Drawing.Point(3, 29);
            this.minimumDurationRadioButton.Name = "minimumDurationRadioButton";
            this.minimumDurationRadioButton.Size = new System.Drawing.Size(69, 17);
            this.minimumDurationRadioButton.TabIndex = 1;
            this.minimumDurationRadioButton.Text = "&Minimum:";
            this.minimumDurationRadioButton.CheckedChanged += new System.EventHandler(this.noMinimumDurationRadioButton_CheckedChanged);
            // 
            // noMinimumDurationRadioButton
            // 
            this.noMinimumDurationRadioButton.Checked = true;
            this.noMinimumDurationRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.noMinimumDurationRadioButton.Location = new System.Drawing.Point(3, 0);
            this.noMinimumDurationRadioButton.Name = "noMinimumDurationRadioButton";
            this.noMinimumDurationRadioButton.Size = new System.Drawing.Size(302, 23);
            this.noMinimumDurationRadioButton.TabIndex = 0;
            this.noMinimumDurationRadioButton.TabStop = true;
            this.noMinimumDurationRadioButton.Text = "&No minimum transaction duration";
            this.noMinimumDurationRadioButton.CheckedChanged += new System.EventHandler(this.noMinimumDurationRadioButton_CheckedChanged);
            // 
            // lblTransactionDuration
            // 
            this.lblTransactionDuration.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.lblTransactionDuration, 2);
            this.lblTransactionDuration.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTransactionDuration.Location = new System.Drawing.Point(3, 0);
            this.lblTransactionDuration.Name = "lblTransactionDuration";
            this.lblTransactionDuration.Size = new System.Drawing.Size(153, 21);
            this.lblTransactionDuration.TabIndex = 4;
            this.lblTransactionDuration.Text = "Transaction duration";
            // 
            // transactionStatePanel
            // 
            this.transactionStatePanel.AutoSize = true;
            this.transactionStatePanel.BackColor = System.Drawing.Color.Transparent;
            this.transactionStatePanel.Controls.Add(this.transactionUnknownCheckBox);
            this.transactionStatePanel.Controls.Add(this.transactionRunningCheckBox);
            this.transactionStatePanel.Controls.Add(this.transactionAbortedCheckBox);
            this.transactionStatePanel.Controls.Add(this.transactionCommitedCheckBox);
            this.transactionStatePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.transactionStatePanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transactionStatePanel.Location = new System.Drawing.Point(23, 24);
            this.transactionStatePanel.Name = "transactionStatePanel";
            this.transactionStatePanel.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.transactionStatePanel.Size = new System.Drawing.Size(350, 84);
            this.transactionStatePanel.TabIndex = 0;
            this.transactionStatePanel.Text = "Transaction state";
            // 
            // transactionUnknownCheckBox
            // 
            this.transactionUnknownCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.transactionUnknownCheckBox.Location = new System.Drawing.Point(3, 63);
            this.transactionUnknownCheckBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.transactionUnknownCheckBox.Name = "transactionUnknownCheckBox";
            this.transactionUnknownCheckBox.Size = new System.Drawing.Size(104, 18);
            this.transactionUnknownCheckBox.TabIndex = 3;
            this.transactionUnknownCheckBox.Text = "&Unknown";
            this.transactionUnknownCheckBox.CheckedChanged += new System.EventHandler(this.transactionCommitedCheckBox_CheckedChanged);
            // 
            // transactionRunningCheckBox
            // 
            this.transactionRunningCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.transactionRunningCheckBox.Location = new System.Drawing.Point(3, 42);
            this.transactionRunningCheckBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.transactionRunningCheckBox.Name = "transactionRunningCheckBox";
            this.transactionRunningCheckBox.Size = new System.Drawing.Size(104, 18);
            this.transactionRunningCheckBox.TabIndex = 2;
            this.transactionRunningCheckBox.Text = "&Running";
            this.transactionRunningCheckBox.CheckedChanged += new System.EventHandler(this.transactionCommitedCheckBox_CheckedChanged);
            // 
            // transactionAbortedCheckBox
            // 
            this.transactionAbortedCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.transactionAbortedCheckBox.Location = new System.Drawing.Point(3, 21);
            this.transactionAbortedCheckBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.transactionAbortedCheckBox.Name = "transactionAbortedCheckBox";
            this.transactionAbortedCheckBox.Size = new System.Drawing.Size(104, 18);
            this.transactionAbortedCheckBox.TabIndex = 1;
            this.transactionAbortedCheckBox.Text = "&Aborted";
            this.transactionAbortedCheckBox.CheckedChanged += new System.EventHandler(this.transactionCommitedCheckBox_CheckedChanged);
            // 
            // transactionCommitedCheckBox
            // 
            this.transactionCommitedCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.transactionCommitedCheckBox.Location = new System.Drawing.Point(3, 0);
            this.transactionCommitedCheckBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.transactionCommitedCheckBox.Name = "transactionCommitedCheckBox";
            this.transactionCommitedCheckBox.Size = new System.Drawing.Size(104, 18);
            this.transactionCommitedCheckBox.TabIndex = 0;
            this.transactionCommitedCheckBox.Text = "&Committed";
            this.transactionCommitedCheckBox.CheckedChanged += new System.EventHandler(this.transactionCommitedCheckBox_CheckedChanged);
            // 
            // lblTransactionState
            // 
            this.lblTransactionState.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblTransactionState, 2);
            this.lblTransactionState.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTransactionState.Location = new System.Drawing.Point(3, 0);
            this.lblTransactionState.Name = "lblTransactionState";
            this.lblTransactionState.Size = new System.Drawing.Size(127, 21);
            this.lblTransactionState.TabIndex = 4;
            this.lblTransactionState.Text = "Transaction state";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lblTransactionState, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.transactionStatePanel, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(376, 131);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.lblTransactionDuration, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.transactionDurationPanel, 1, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 131);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(376, 98);
            this.tableLayoutPanel2.TabIndex = 8;
            // 
            // AxTransactionFilter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "TransactionFilter";
            this.Size = new System.Drawing.Size(376, 256);
            this.transactionDurationPanel.ResumeLayout(false);
            this.transactionDurationPanel.PerformLayout();
            this.transactionStatePanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel transactionDurationPanel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown durationUpDown;
        private System.Windows.Forms.RadioButton minimumDurationRadioButton;
        private System.Windows.Forms.RadioButton noMinimumDurationRadioButton;
        private System.Windows.Forms.Panel transactionStatePanel;
        private System.Windows.Forms.CheckBox transactionRunningCheckBox;
        private System.Windows.Forms.CheckBox transactionAbortedCheckBox;
        private System.Windows.Forms.CheckBox transactionCommitedCheckBox;
        private System.Windows.Forms.CheckBox transactionUnknownCheckBox;
        private System.Windows.Forms.Label lblTransactionDuration;
        private System.Windows.Forms.Label lblTransactionState;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
