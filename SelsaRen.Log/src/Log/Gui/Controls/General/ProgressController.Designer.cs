using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Metro;

namespace SelsaRen.Log.Gui.Controls.General
{
    public partial class ProgressController : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
         
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlSteps = new System.Windows.Forms.Panel();
            this.pnlStepProgress = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.BackColor = System.Drawing.Color.White;
            this.tlpMain.ColumnCount = 3;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.Controls.Add(this.pnlSteps, 0, 0);
            this.tlpMain.Controls.Add(this.pnlStepProgress, 1, 0);
            this.tlpMain.Controls.Add(this.btnCancel, 2, 1);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.Size = new System.Drawing.Size(475, 87);
            this.tlpMain.TabIndex = 0;
            // 
            // pnlSteps
            // 
            this.pnlSteps.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSteps.Location = new System.Drawing.Point(3, 3);
            this.pnlSteps.MinimumSize = new System.Drawing.Size(200, 80);
            this.pnlSteps.Name = "pnlSteps";
            this.tlpMain.SetRowSpan(this.pnlSteps, 3);
            this.pnlSteps.Size = new System.Drawing.Size(200, 81);
            this.pnlSteps.TabIndex = 13;
            // 
            // pnlStepProgress
            // 
            this.pnlStepProgress.AutoSize = true;
            this.pnlStepProgress.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlStepProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStepProgress.Location = new System.Drawing.Point(209, 3);
            this.pnlStepProgress.MinimumSize = new System.Drawing.Size(200, 50);
            this.pnlStepProgress.Name = "pnlStepProgress";
            this.tlpMain.SetRowSpan(this.pnlStepProgress, 3);
            this.pnlStepProgress.Size = new System.Drawing.Size(200, 81);
            this.pnlStepProgress.TabIndex = 12;
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(415, 36);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ProgressController
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.Name = "ProgressController";
            this.Size = new System.Drawing.Size(475, 87);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Panel pnlStepProgress;
        private System.Windows.Forms.Panel pnlSteps;
        private System.Windows.Forms.Button btnCancel;
    }

}
