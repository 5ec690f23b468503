using System.Windows.Forms;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;


namespace SelsaRen.Log.Controls.Filter
{
	partial class Transactions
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
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.transactionAbortedCheckBox = new UICheckBox();
			this.transactionUnknownCheckBox = new UICheckBox();
			this.transactionRunningCheckBox = new UICheckBox();
			this.transactionCommitedCheckBox = new UICheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.minimumDurationUpDown = new IntegerUpDown();
			this.minimumDurationRadioButton = new System.Windows.Forms.RadioButton();
			this.noMinimumDurationRadioButton = new System.Windows.Forms.RadioButton();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panelDuration = new System.Windows.Forms.Panel();
			this.lblTransactionDuration = new System.Windows.Forms.Label();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.panelTransactionState = new System.Windows.Forms.Panel();
			this.lblTransactionState = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.panelDuration.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.panelTransactionState.SuspendLayout();
			this.SuspendLayout();
			// 
			// transactionAbortedCheckBox
			// 
			this.transactionAbortedCheckBox.Location = new System.Drawing.Point(4, 22);
			this.transactionAbortedCheckBox.Name = "transactionAbortedCheckBox";
			this.transactionAbortedCheckBox.Size = new System.Drawing.Size(104, 22);
			this.transactionAbortedCheckBox.TabIndex = 1;
			this.transactionAbortedCheckBox.Text = "Aborted";
			// 
			// transactionUnknownCheckBox
			// 
			this.transactionUnknownCheckBox.Location = new System.Drawing.Point(4, 60);
			this.transactionUnknownCheckBox.Name = "transactionUnknownCheckBox";
			this.transactionUnknownCheckBox.Size = new System.Drawing.Size(104, 22);
			this.transactionUnknownCheckBox.TabIndex = 3;
			this.transactionUnknownCheckBox.Text = "Unknown";
			// 
			// transactionRunningCheckBox
			// 
			this.transactionRunningCheckBox.Location = new System.Drawing.Point(4, 41);
			this.transactionRunningCheckBox.Name = "transactionRunningCheckBox";
			this.transactionRunningCheckBox.Size = new System.Drawing.Size(104, 22);
			this.transactionRunningCheckBox.TabIndex = 2;
			this.transactionRunningCheckBox.Text = "Running";
			// 
			// transactionCommitedCheckBox
			// 
			this.transactionCommitedCheckBox.Location = new System.Drawing.Point(4, 3);
			this.transactionCommitedCheckBox.Name = "transactionCommitedCheckBox";
			this.transactionCommitedCheckBox.Size = new System.Drawing.Size(104, 22);
			this.transactionCommitedCheckBox.TabIndex = 0;
			this.transactionCommitedCheckBox.Text = "Committed";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(152, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(24, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "sec";
			// 
			// minimumDurationUpDown
			// 
			this.minimumDurationUpDown.Location = new System.Drawing.Point(81, 23);
			this.minimumDurationUpDown.Name = "minimumDurationUpDown";
			this.minimumDurationUpDown.Size = new System.Drawing.Size(65, 20);
			this.minimumDurationUpDown.TabIndex = 2;
			// 
			// minimumDurationRadioButton
			// 
			this.minimumDurationRadioButton.Location = new System.Drawing.Point(3, 24);
			this.minimumDurationRadioButton.Name = "minimumDurationRadioButton";
			this.minimumDurationRadioButton.Size = new System.Drawing.Size(72, 17);
			this.minimumDurationRadioButton.TabIndex = 1;
			this.minimumDurationRadioButton.Text = "Minimum:";
			// 
			// noMinimumDurationRadioButton
			// 
			this.noMinimumDurationRadioButton.Location = new System.Drawing.Point(3, 2);
			this.noMinimumDurationRadioButton.Name = "noMinimumDurationRadioButton";
			this.noMinimumDurationRadioButton.Size = new System.Drawing.Size(261, 17);
			this.noMinimumDurationRadioButton.TabIndex = 0;
			this.noMinimumDurationRadioButton.Text = "No minimum transaction duration";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.panelDuration, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblTransactionDuration, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 130);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(297, 91);
			this.tableLayoutPanel1.TabIndex = 8;
			// 
			// panelDuration
			// 
			this.panelDuration.AutoSize = true;
			this.panelDuration.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelDuration.Controls.Add(this.label1);
			this.panelDuration.Controls.Add(this.noMinimumDurationRadioButton);
			this.panelDuration.Controls.Add(this.minimumDurationUpDown);
			this.panelDuration.Controls.Add(this.minimumDurationRadioButton);
			this.panelDuration.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDuration.Location = new System.Drawing.Point(23, 22);
			this.panelDuration.Name = "panelDuration";
			this.panelDuration.Size = new System.Drawing.Size(271, 46);
			this.panelDuration.TabIndex = 4;
			// 
			// lblTransactionDuration
			// 
			this.lblTransactionDuration.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.lblTransactionDuration, 2);
			this.lblTransactionDuration.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTransactionDuration.Location = new System.Drawing.Point(3, 3);
			this.lblTransactionDuration.Margin = new System.Windows.Forms.Padding(3);
			this.lblTransactionDuration.Name = "lblTransactionDuration";
			this.lblTransactionDuration.Size = new System.Drawing.Size(53, 13);
			this.lblTransactionDuration.TabIndex = 5;
			this.lblTransactionDuration.Text = "Duration";
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.Controls.Add(this.panelTransactionState, 1, 1);
			this.tableLayoutPanel2.Controls.Add(this.lblTransactionState, 0, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 3;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(297, 130);
			this.tableLayoutPanel2.TabIndex = 9;
			// 
			// panelTransactionState
			// 
			this.panelTransactionState.AutoSize = true;
			this.panelTransactionState.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelTransactionState.Controls.Add(this.transactionAbortedCheckBox);
			this.panelTransactionState.Controls.Add(this.transactionUnknownCheckBox);
			this.panelTransactionState.Controls.Add(this.transactionRunningCheckBox);
			this.panelTransactionState.Controls.Add(this.transactionCommitedCheckBox);
			this.panelTransactionState.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTransactionState.Location = new System.Drawing.Point(23, 22);
			this.panelTransactionState.Name = "panelTransactionState";
			this.panelTransactionState.Size = new System.Drawing.Size(271, 85);
			this.panelTransactionState.TabIndex = 4;
			// 
			// lblTransactionState
			// 
			this.lblTransactionState.AutoSize = true;
			this.tableLayoutPanel2.SetColumnSpan(this.lblTransactionState, 2);
			this.lblTransactionState.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTransactionState.Location = new System.Drawing.Point(3, 3);
			this.lblTransactionState.Margin = new System.Windows.Forms.Padding(3);
			this.lblTransactionState.Name = "lblTransactionState";
			this.lblTransactionState.Size = new System.Drawing.Size(94, 13);
			this.lblTransactionState.TabIndex = 5;
			this.lblTransactionState.Text = "Transaction state";
			// 
			// Transactions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.tableLayoutPanel2);
			this.Name = "Transactions";
			this.Size = new System.Drawing.Size(297, 231);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.panelDuration.ResumeLayout(false);
			this.panelDuration.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.panelTransactionState.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

    private UICheckBox transactionAbortedCheckBox;
    private UICheckBox transactionUnknownCheckBox;
    private UICheckBox transactionRunningCheckBox;
    private UICheckBox transactionCommitedCheckBox;
    private System.Windows.Forms.Label label1;
    private IntegerUpDown minimumDurationUpDown;
    private System.Windows.Forms.RadioButton minimumDurationRadioButton;
    private System.Windows.Forms.RadioButton noMinimumDurationRadioButton;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Panel panelDuration;
    private System.Windows.Forms.Label lblTransactionDuration;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.Panel panelTransactionState;
    private System.Windows.Forms.Label lblTransactionState;
	}
}
