/*
 * Hosts an auditing project view: a main grid fills the area, a filter panel docks at the top, and
 * a details panel docks at the bottom, all laid out by a dock panel manager. The constructor
 * builds the layout and disables the filter. ControlInitialize must then be called with a view
 * model; it wires the filter, grid and details to that model and subscribes to the grid's events.
 * Process connects to the server components and hands control to the model, and the grid's
 * AuditingFinished event loads filter users and re-enables the filter. Visibility setters forward
 * to the details control and close its panel once every section is hidden, while panel close
 * changes and grid command updates are re-raised as CommandsUpdate.
 */
using System;
using Janus.Windows.GridEX;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Janus.Windows.FilterEditor;
using Janus.Windows.UI.Dock;
using SelsaRen.Log.ExportModel;
using SelsaRen.Log.Engine;
using SelsaRen.Log.Gui;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Controls.Filter;
using SelsaRen.Log.Gui.Controls.GridFilter;
using SelsaRen.Log.Gui.Forms;
using SelsaRen.Log.Gui.Helpers;
using SelsaRen.Log.Gui.Options;

namespace SelsaRen.Log.Gui.Controls.Project
{
    /// <summary>
    /// Represents auditing project. Provides controls for populating collected auditing data to the structured
    /// grid and displaying details of selected operation. In addition this control provides features like
    /// export, filtering and finding auditing data.
    /// </summary>
    public class AxProject : AxBaseProjectControl
    {
        /// <summary>
        /// Owns the panel manager created in InitializeComponent, so disposing it in Dispose
        /// releases that manager.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Init control

        /// <summary>
        /// Initializes an object of type <see cref="AxProject"/>
        /// </summary>
        public AxProject()
        {
            this.SuspendLayout();
            InitializeComponent();
            this.axMainGrid.OptimizedGrid.SetContainerFontSize();
            this.InitFilterPanel();
            // The filter stays disabled until the grid raises AuditingFinished, whose handler
            // turns it back on.
            this.EnableFilter(false);
            this.ResumeLayout();
        }

        /// <summary>
        /// Initialize control
        /// </summary>
        /// <param name="model">Project view model</param>
        public override void ControlInitialize(ProjectViewModel model)
        {
            base.ControlInitialize(model);
            // The filter gets its own view model, built from the project and the data manager's
            // detailed data, while the grid and details share the project view model.
            this.axFilter.ControlInitialize(new FilterViewModel(model.Project,
                    model.DataManager.GetDetailedData()));
            this.axMainGrid.ControlInitialize(model);
            // Handlers are added with += on every call, so calling ControlInitialize twice would
            // run each handler twice per event.
            this.axMainGrid.CommandsUpdate += new System.EventHandler<System.ComponentModel.CancelEventArgs>(axMainGrid_CommandsUpdate);
            this.axMainGrid.DetailsSearchRequested += new System.EventHandler<DetailsSearchEventsArgs>(DetailsSearchRequested);
            this.axMainGrid.AuditingFinished += new EventHandler(axMainGrid_AuditingFinished);
            this.axDetails.ControlInitialize(model);
        }

        #endregion

        #region Events

        /// <summary>
        /// Executed when user press button which show / hide dependant panels
        /// </summary>
        public event EventHandler<CancelEventArgs> CommandsUpdate;

        #endregion

        #region Properties
        /// <summary>
        /// Gets statistical information of the current active project.
        /// </summary>
        public AuditingFilter.Statistics Statistics
        {
            get
            {
                // Statistics are null until the model has a controller.
                if (Model.Controller == null)
                {
                    return null;
                }

                return Model.Controller.GetStatistics();
            }
        } 
        #endregion

        #region Main grid operations
        /// <summary>
        /// Gets Main grid.
        /// </summary>
        public AxMainGrid MainGrid
        {
            get
            {
                return this.axMainGrid;
            }
        }

        #endregion

        #region Panel manipulation

        /// <summary>
        /// Gets or sets Operation details panel visibility
        /// </summary>
        public Boolean OperationDetailsVisible
        {
            get
            {
                return this.axDetails.OperationDetailsVisible; ;
            }
            set
            {
                // The details flag changes first because UpdatePanelVisibleState reads all five
                // flags to decide whether the panel closes.
                this.axDetails.OperationDetailsVisible = value;
                UpdatePanelVisibleState();
            }
        }

        /// <summary>
        /// Gets or sets redo script panel visibility
        /// </summary>

        public Boolean RedoScriptVisible
        {
            get
            {
                return this.axDetails.RedoScriptVisible; ;
            }
            set
            {
                this.axDetails.RedoScriptVisible = value;
                UpdatePanelVisibleState();
            }
        }

        /// <summary>
        /// Gets or sets row history panel visibility
        /// </summary>
        public Boolean RowHistoryVisible
        {
            get
            {
                return this.axDetails.RowHistoryVisible;
            }
            set
            {
                this.axDetails.RowHistoryVisible = value;
                UpdatePanelVisibleState();
            }
        }

        /// <summary>
        /// Gets or sets grid filter panel visibility
        /// </summary>
        public Boolean ShowFilter
        {
            get
            {
                // Maps directly to the panel's Closed flag inverted; unlike the other setters it
                // does not recompute the details panel state.
                return !filterPanel.Closed;
            }
            set
            {
                filterPanel.Closed = !value;
            }
        }

        /// <summary>
        /// Gets or sets transaction information panel visibility
        /// </summary>
        public Boolean TransactionInformationVisible
        {
            get
            {
                return this.axDetails.TransactionInformationVisible;
            }
            set
            {
                this.axDetails.TransactionInformationVisible = value;
                UpdatePanelVisibleState();
            }
        }

        /// <summary>
        /// Gets or sets undo script panel visibility
        /// </summary>
        public Boolean UndoScriptVisible
        {
            get
            {
                return this.axDetails.UndoScriptVisible;
            }
            set
            {
                this.axDetails.UndoScriptVisible = value;
                UpdatePanelVisibleState();
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Create connections between selected servers components(log readers and agents), synchronize time
        /// and start auditing operation
        /// </summary>
        /// <returns>false, if process was canceled</returns>
        public Boolean Process()
        {
            // Reading Handle forces the control's window handle to exist. A false result returns
            // early without starting the model's processing.
            if (ServerComponentsManager.ConnectToServerComponents(Model.Project.ProjectDatabase,
                    this.Handle.ToInt32(), false) == false)
            {
                return false;
            }

            // The model's result is returned unchanged, so false here also means processing did
            // not go ahead.
            return Model.Process(this.ParentForm, this.axMainGrid);

        }
        #endregion

        #region Private methods

        private void axMainGrid_AuditingFinished(object sender, EventArgs e)
        {
            // Users are loaded into the filter model before the filter is enabled, so the panel
            // never becomes usable with an empty user list.
            axFilter.Model.InitializeUsers();
            this.EnableFilter(true);
            // Only the first open form is checked; if it is not a MainForm the as cast yields null
            // and the main form's controls are left alone.
            MainForm mainForm = Application.OpenForms[0] as MainForm;
            if (mainForm != null)
                mainForm.EnableControlsOnAuditingFinnished();
        }

        private void axMainGrid_CommandsUpdate(object sender, CancelEventArgs e)
        {
            this.UpdatePanelCollapsedState();
        }

        /// <summary>
        /// Executed when user perform search within details region
        /// </summary>
        /// <param name="sender">Object(axMainGrid)</param>
        /// <param name="e">Event args</param>
        private void DetailsSearchRequested(object sender, DetailsSearchEventsArgs e)
        {
            axDetails.SearchDetails(e.Options, e.IsDetailsSearch, e.IsHistorySearch);
        }

        private void UpdatePanelCollapsedState()
        {
            // With no subscribers the event delegate is null, so the check avoids a null call. A
            // fresh CancelEventArgs is passed and its Cancel value is never read back.
            if (CommandsUpdate != null)
            {
                CommandsUpdate(this, new CancelEventArgs());
            }
        }

        /// <summary>
        /// Enable/disable filter panel
        /// </summary>
        /// <param name="enable">enable/disable filter panel</param>
        public void EnableFilter(Boolean enable)
        {
            this.filterPanel.Enabled = enable;
        }

        /// <summary>
        /// Enable/disable grid context menu
        /// </summary>
        /// <param name="enable">enable/disable grid context menu</param>
        public void EnableContextMenu(Boolean enable)
        {
            axMainGrid.EnableContextMenu(enable);
        }

        /// <summary>
        /// Shows or hide details panel
        /// </summary>
        private void UpdatePanelVisibleState()
        {
            // For example, if all five sections are false then hide is true and the panel closes;
            // turning any one back on reopens it.
            Boolean hide = !(axDetails.OperationDetailsVisible || axDetails.RowHistoryVisible ||
                axDetails.UndoScriptVisible || axDetails.RedoScriptVisible ||
                axDetails.TransactionInformationVisible);

            this.detailsPanel.Closed = hide;
        }

        private void InitFilterPanel()
        {
            // The width scales with screen DPI: at 96 DPI it stays 315, and at 144 DPI 315*144/96
            // = 472.5 truncates to 472. This overrides the designer's 300x300 minimum, so it must
            // run after InitializeComponent.
            this.filterPanel.MinimumSize = new Size((int)(this.CreateGraphics().DpiX * 315 / 96), 300);
        }

        #endregion

        /// <summary>
        /// Raised by the panel manager when a docked panel opens or closes, and forwarded as
        /// CommandsUpdate.
        /// </summary>
        private void uiPanelManager_PanelClosedChanged(object sender, PanelActionEventArgs e)
        {
            UpdatePanelCollapsedState();
        }

        /// <summary>
        /// Clean - up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed children are released only when disposing is true; base.Dispose still runs
            // in both cases.
            if (disposing)
            {
                // Disposes the grid before the model stops the process and is disposed. Model is
                // null when ControlInitialize never ran.
                axMainGrid.Dispose();
                if (Model != null)
                {
                    // Processing is stopped before the model is disposed, so the model is not torn
                    // down while still running.
                    Model.StopProcess();
                    Model.Dispose();
                }
                
                // Disposing the container also disposes the panel manager it owns.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Control generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uiPanelManager = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
            this.detailsPanel = new Janus.Windows.UI.Dock.UIPanel();
            this.detailsPanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.axDetails = new SelsaRen.Log.Gui.Controls.Project.AxDetails();
            this.filterPanel = new Janus.Windows.UI.Dock.UIPanel();
            this.filterPanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.axFilter = new SelsaRen.Log.Gui.Controls.GridFilter.AxFilterMetro();
            this.uiPanel0 = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanel0Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.axMainGrid = new SelsaRen.Log.Gui.Controls.Project.AxMainGrid();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailsPanel)).BeginInit();
            this.detailsPanel.SuspendLayout();
            this.detailsPanelContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.filterPanel)).BeginInit();
            this.filterPanel.SuspendLayout();
            this.filterPanelContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).BeginInit();
            this.SuspendLayout();
            // 
            // uiPanelManager
            // 
            this.uiPanelManager.AllowPanelDrag = false;
            this.uiPanelManager.AllowPanelDrop = false;
            this.uiPanelManager.BackColorAutoHideStrip = System.Drawing.Color.White;
            this.uiPanelManager.BackColorGradientAutoHideStrip = System.Drawing.Color.White;
            this.uiPanelManager.BackColorGradientResizeBar = System.Drawing.Color.White;
            this.uiPanelManager.BackColorGradientSplitter = System.Drawing.Color.White;
            this.uiPanelManager.BackColorResizeBar = System.Drawing.Color.White;
            this.uiPanelManager.BackColorSplitter = System.Drawing.Color.White;
            this.uiPanelManager.ContainerControl = this;
            this.uiPanelManager.DefaultPanelSettings.BorderCaptionColor = System.Drawing.Color.White;
            this.uiPanelManager.DefaultPanelSettings.BorderPanelColor = System.Drawing.Color.White;
            this.uiPanelManager.DefaultPanelSettings.CaptionFormatStyle.BackColor = System.Drawing.Color.White;
            this.uiPanelManager.DefaultPanelSettings.CaptionFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.uiPanelManager.TabStripFormatStyle.BackColor = System.Drawing.Color.White;
            this.uiPanelManager.UseThemes = false;
            this.uiPanelManager.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            this.uiPanelManager.PanelClosedChanged += new Janus.Windows.UI.Dock.PanelActionEventHandler(this.uiPanelManager_PanelClosedChanged);
            // 
            // detailsPanel
            // 
            this.detailsPanel.Id = new System.Guid("fe3b02a5-73a2-47ed-a67d-0efd38b28fb9");
            this.uiPanelManager.Panels.Add(this.detailsPanel);
            this.filterPanel.Id = new System.Guid("288122f9-0f97-4cda-952f-2479c6186de1");
            this.uiPanelManager.Panels.Add(this.filterPanel);
            // 
            // Design time panel info:
            // 
            this.uiPanelManager.BeginPanelInfo();
            this.uiPanelManager.AddDockPanelInfo(new System.Guid("cb5054fc-0206-423f-98b5-05997d5091cb"), Janus.Windows.UI.Dock.PanelDockStyle.Top, new System.Drawing.Size(307, 446), false);
            this.uiPanelManager.AddDockPanelInfo(new System.Guid("ff969aec-d0c7-4f70-bb21-1cd32840934c"), Janus.Windows.UI.Dock.PanelDockStyle.Top, new System.Drawing.Size(200, 279), false);
            this.uiPanelManager.AddDockPanelInfo(new System.Guid("fe3b02a5-73a2-47ed-a67d-0efd38b28fb9"), Janus.Windows.UI.Dock.PanelDockStyle.Bottom, new System.Drawing.Size(718, 129), true);
            this.uiPanelManager.AddDockPanelInfo(new System.Guid("288122f9-0f97-4cda-952f-2479c6186de1"), Janus.Windows.UI.Dock.PanelDockStyle.Top, new System.Drawing.Size(375, 317), true);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("1bc72801-92d4-4a9b-a838-39791db3745c"), Janus.Windows.UI.Dock.PanelGroupStyle.Tab, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("c0d05b27-4ce9-4b99-87be-5fd5268cc079"), Janus.Windows.UI.Dock.PanelGroupStyle.Stack, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("58abf9aa-3832-458b-a7bb-f9634862eb51"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("c5c434c5-2b83-4cd8-a8c5-e59d46538569"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("db619ffe-0f5e-4ba3-8fe1-59a9120d9c93"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("fe3b02a5-73a2-47ed-a67d-0efd38b28fb9"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("288122f9-0f97-4cda-952f-2479c6186de1"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager.EndPanelInfo();
            // 
            // detailsPanel
            // 
            this.detailsPanel.BorderCaption = Janus.Windows.UI.InheritableBoolean.False;
            this.detailsPanel.BorderPanel = Janus.Windows.UI.InheritableBoolean.True;
            this.detailsPanel.BorderPanelColor = System.Drawing.Color.DarkGray;
            this.detailsPanel.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.detailsPanel.InnerContainer = this.detailsPanelContainer;
            this.detailsPanel.Location = new System.Drawing.Point(3, 320);
            this.detailsPanel.Name = "detailsPanel";
            this.detailsPanel.Size = new System.Drawing.Size(718, 129);
            this.detailsPanel.TabIndex = 4;
            this.detailsPanel.Text = "Panel 1";
            // 
            // detailsPanelContainer
            // 
            this.detailsPanelContainer.Controls.Add(this.axDetails);
            this.detailsPanelContainer.Location = new System.Drawing.Point(1, 5);
            this.detailsPanelContainer.Name = "detailsPanelContainer";
            this.detailsPanelContainer.Size = new System.Drawing.Size(716, 123);
            this.detailsPanelContainer.TabIndex = 0;
            // 
            // axDetails
            // 
            this.axDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axDetails.Location = new System.Drawing.Point(0, 0);
            this.axDetails.Margin = new System.Windows.Forms.Padding(4);
            this.axDetails.Name = "axDetails";
            this.axDetails.OperationDetailsVisible = true;
            this.axDetails.RedoScriptVisible = true;
            this.axDetails.RowHistoryVisible = true;
            this.axDetails.Size = new System.Drawing.Size(716, 123);
            this.axDetails.TabIndex = 0;
            this.axDetails.TransactionInformationVisible = true;
            this.axDetails.UndoScriptVisible = true;

            // 
            // filterPanel
            // 
            this.filterPanel.ActiveCaptionFormatStyle.BackColor = System.Drawing.Color.White;
            this.filterPanel.ActiveCaptionFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.filterPanel.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.filterPanel.BorderCaption = Janus.Windows.UI.InheritableBoolean.False;
            this.filterPanel.BorderCaptionColor = System.Drawing.Color.White;
            this.filterPanel.BorderPanelColor = System.Drawing.Color.DarkGray;
            this.filterPanel.CaptionFormatStyle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterPanel.CaptionFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.filterPanel.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.filterPanel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterPanel.ForeColor = System.Drawing.Color.White;
            this.filterPanel.InnerContainer = this.filterPanelContainer;
            this.filterPanel.Location = new System.Drawing.Point(3, 3);
            this.filterPanel.MinimumSize = new System.Drawing.Size(300, 300);
            this.filterPanel.Name = "filterPanel";
            this.filterPanel.Size = new System.Drawing.Size(375, 317);
            this.filterPanel.TabIndex = 4;
            this.filterPanel.Text = "Grid filter";
            // 
            // filterPanelContainer
            // 
            this.filterPanelContainer.BackColor = System.Drawing.Color.White;
            this.filterPanelContainer.Controls.Add(this.axFilter);
            this.filterPanelContainer.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterPanelContainer.ForeColor = System.Drawing.Color.White;
            this.filterPanelContainer.Location = new System.Drawing.Point(1, 28);
            this.filterPanelContainer.Name = "filterPanelContainer";
            this.filterPanelContainer.Size = new System.Drawing.Size(369, 288);
            this.filterPanelContainer.TabIndex = 0;
            // 
            // axFilter
            // 
            this.axFilter.AutoScroll = true;
            this.axFilter.AutoSize = true;
            this.axFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axFilter.BackColor = System.Drawing.Color.White;
            this.axFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axFilter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.axFilter.Location = new System.Drawing.Point(0, 0);
            this.axFilter.Name = "axFilter";
            this.axFilter.Size = new System.Drawing.Size(369, 288);
            this.axFilter.TabIndex = 0;

            // 
            // uiPanel0
            // 
            this.uiPanel0.Location = new System.Drawing.Point(3, 3);
            this.uiPanel0.Name = "uiPanel0";
            this.uiPanel0.Size = new System.Drawing.Size(200, 374);
            this.uiPanel0.TabIndex = 4;
            this.uiPanel0.Text = "Panel 0";
            // 
            // uiPanel0Container
            // 
            this.uiPanel0Container.Location = new System.Drawing.Point(0, 0);
            this.uiPanel0Container.Name = "uiPanel0Container";
            this.uiPanel0Container.Size = new System.Drawing.Size(200, 200);
            this.uiPanel0Container.TabIndex = 0;
            // 
            // axMainGrid
            // 
            this.axMainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axMainGrid.Location = new System.Drawing.Point(378, 3);
            this.axMainGrid.Name = "axMainGrid";
            this.axMainGrid.Size = new System.Drawing.Size(343, 317);
            this.axMainGrid.TabIndex = 5;
            // 
            // AxProject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.axMainGrid);
            this.Controls.Add(this.filterPanel);
            this.Controls.Add(this.detailsPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.Name = "AxProject";
            this.Size = new System.Drawing.Size(724, 452);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailsPanel)).EndInit();
            this.detailsPanel.ResumeLayout(false);
            this.detailsPanelContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.filterPanel)).EndInit();
            this.filterPanel.ResumeLayout(false);
            this.filterPanelContainer.ResumeLayout(false);
            this.filterPanelContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Docks the details and filter panels registered in its Panels collection; its
        /// PanelClosedChanged event drives CommandsUpdate.
        /// </summary>
        private Janus.Windows.UI.Dock.UIPanelManager uiPanelManager;
        private Janus.Windows.UI.Dock.UIPanel uiPanel0;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanel0Container;
        /// <summary>
        /// Fills the space left by the docked panels and raises the auditing, command and search
        /// events this control handles.
        /// </summary>
        private AxMainGrid axMainGrid;
        /// <summary>
        /// Hosts the filter control. Its Closed flag backs ShowFilter, and it is enabled only after
        /// auditing finishes.
        /// </summary>
        private Janus.Windows.UI.Dock.UIPanel filterPanel;
        /// <summary>
        /// Hosts the details control and is closed whenever all five detail sections are hidden.
        /// </summary>
        private Janus.Windows.UI.Dock.UIPanel detailsPanel;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer detailsPanelContainer;
        private AxDetails axDetails;
        private AxFilterMetro axFilter;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer filterPanelContainer;
    }
}
