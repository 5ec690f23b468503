using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Recover.Classes;
using SelsaRen.Engine;
using SelsaRen.Log.Classes;
using SelsaRen.Common.UI.Forms;
namespace SelsaRen.LogRecover.Controls.Wizard
{
	partial class Login
		:WizardBase
	{
		System.ComponentModel.IContainer components;
		DevExpress.XtraLayout.LayoutControl layoutControl;
		DevExpress.XtraEditors.LabelControl lbDbRecoveryModel;
		SelsaRen.Common.UI.Controls.SqlServerDatasourceEditor usrConnectToDb;
		DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
		DevExpress.XtraLayout.LayoutControlItem layoutRecoveryModel;
		DevExpress.Utils.ToolTipController toolTipController;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
			this.lbDbRecoveryModel = new DevExpress.XtraEditors.LabelControl();
			this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
			this.usrConnectToDb = new SelsaRen.Common.UI.Controls.SqlServerDatasourceEditor();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutRecoveryModel = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
			this.layoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutRecoveryModel)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl
			// 
			this.layoutControl.AllowCustomization = false;
			this.layoutControl.Controls.Add(this.lbDbRecoveryModel);
			this.layoutControl.Controls.Add(this.usrConnectToDb);
			this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl.Location = new System.Drawing.Point(0, 0);
			this.layoutControl.Name = "layoutControl";
			this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
			this.layoutControl.Root = this.layoutControlGroup1;
			this.layoutControl.Size = new System.Drawing.Size(518, 285);
			this.layoutControl.TabIndex = 2;
			this.layoutControl.Text = "layoutControl1";
			// 
			// lbDbRecoveryModel
			// 
			this.lbDbRecoveryModel.Appearance.Options.UseImage = true;
			this.lbDbRecoveryModel.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
			this.lbDbRecoveryModel.Location = new System.Drawing.Point(211, 216);
			this.lbDbRecoveryModel.Name = "lbDbRecoveryModel";
			this.lbDbRecoveryModel.Size = new System.Drawing.Size(96, 20);
			this.lbDbRecoveryModel.StyleController = this.layoutControl;
			this.lbDbRecoveryModel.TabIndex = 4;
			this.lbDbRecoveryModel.Text = "Recovery mode";
			this.lbDbRecoveryModel.ToolTipController = this.toolTipController;
			// 
			// toolTipController
			// 
			this.toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
			// 
			// usrConnectToDb
			// 
			this.usrConnectToDb.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.usrConnectToDb.Appearance.Options.UseFont = true;
			this.usrConnectToDb.AuthenticationFieldEnabled = true;
			this.usrConnectToDb.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.usrConnectToDb.BackupFiles = new string[0];
			this.usrConnectToDb.DatabaseFieldEnabled = true;
			this.usrConnectToDb.ExecutionTimeout = 7200;
			this.usrConnectToDb.IsServerOnly = false;
			this.usrConnectToDb.Location = new System.Drawing.Point(74, 53);
			this.usrConnectToDb.Name = "usrConnectToDb";
			this.usrConnectToDb.Padding = new System.Windows.Forms.Padding(4);
			this.usrConnectToDb.RememberPasswordVisible = true;
			this.usrConnectToDb.ServerFieldEnabled = true;
			this.usrConnectToDb.ShowBrowseLink = true;
			this.usrConnectToDb.ShowOptionsLink = true;
			this.usrConnectToDb.ShowSystemDatabases = true;
			this.usrConnectToDb.Size = new System.Drawing.Size(370, 159);
			this.usrConnectToDb.SnapshotFilename = "";
			this.usrConnectToDb.TabIndex = 1;
			this.usrConnectToDb.Timeout = ((uint)(15u));
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.layoutRecoveryModel});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(518, 285);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.usrConnectToDb;
			this.layoutControlItem1.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 51);
			this.layoutControlItem1.MaxSize = new System.Drawing.Size(374, 163);
			this.layoutControlItem1.MinSize = new System.Drawing.Size(374, 163);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(518, 163);
			this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(0, 238);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(518, 47);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem3
			// 
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new System.Drawing.Point(0, 0);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(518, 51);
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutRecoveryModel
			// 
			this.layoutRecoveryModel.Control = this.lbDbRecoveryModel;
			this.layoutRecoveryModel.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.layoutRecoveryModel.Location = new System.Drawing.Point(0, 214);
			this.layoutRecoveryModel.Name = "layoutRecoveryModel";
			this.layoutRecoveryModel.Size = new System.Drawing.Size(518, 24);
			this.layoutRecoveryModel.TextSize = new System.Drawing.Size(0, 0);
			this.layoutRecoveryModel.TextVisible = false;
			this.layoutRecoveryModel.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// Login
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.layoutControl);
			this.Name = "Login";
			this.Size = new System.Drawing.Size(518, 285);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
			this.layoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutRecoveryModel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
