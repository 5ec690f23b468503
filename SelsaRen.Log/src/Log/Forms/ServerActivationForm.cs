/*
 * Keeps a list of SQL Server connections for licence activation. The list is read from an XML file
 * when the form is shown and written back when it closes. Once the list is loaded, every row is
 * queued to a thread-pool worker that opens the database to learn the server's names, checks the
 * server-side components (SSC) and fills the row with activation details under a lock. The grid is
 * then rebound on the UI thread. Toolbar buttons add a server through a logon dialog, install or
 * update the SSC, or open the activation dialog, and a grid button removes a row. A row's
 * IsConnecting flag blocks user actions on it and stops the list from being saved while any
 * connect is still running.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Classes;
using SelsaRen.Common.UI;
using SelsaRen.Log.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Engine.Communication;
using System.Threading;
using System.IO;
using System.Xml;
using System.Net;
using SelsaRen.Common.Db;
using Database = SelsaRen.Engine.Database;
using SelsaRen.Activation.UI;
using SelsaRen.Activation;
using SelsaRen.Engine;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.ViewInfo;

namespace SelsaRen.Log.Forms
{
    public class ServerActivationForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// SaveToXml replaces this file entirely on every save, and LoadServerList reads it once,
        /// when the form is shown.
        /// </summary>
        private static readonly string s_serverExplorerFilename = 
            Utils.ApplicationDataFolder + @"\Servers.xml";
        /// <summary>
        /// This list is shared with thread-pool workers and is rebound to the grid on each refresh.
        /// It is the source for the saved server file.
        /// </summary>
        List<ActivationStatusInfo> m_activationList = new List<ActivationStatusInfo>();
        /// <summary>
        /// Taken only in PopulateDataFromManagers. The IsConnecting = true writes in AddNewServer
        /// and ConectAllServers, and the list itself, are not guarded by it.
        /// </summary>
        readonly object m_monitor = new object();

        /// <summary>
        /// Owns barManager, which is created with this container, so disposing the form disposes
        /// the toolbar.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        /// <summary>
        /// Bound to m_activationList. Its columns show ServerName and ActivationStatusText, plus a
        /// remove button.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridActivation;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewActivation;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.LabelControl lblServerName;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.LabelControl lblHardwareID2;
        private DevExpress.XtraEditors.LabelControl lblActivationKey2;
        private DevExpress.XtraEditors.LabelControl lblLicensedTo2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraEditors.LabelControl lblActivationStatus2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraEditors.LabelControl lblError;
        private DevExpress.XtraLayout.LayoutControlItem layoutLblError;
        private DevExpress.XtraGrid.Columns.GridColumn colServer;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colRemove;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit buttonRemove;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        /// <summary>
        /// Holds the detail labels under the grid; UpdateDetails shows or hides the whole group.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutDetails;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit txtStatus;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        /// <summary>
        /// Hosts the single toolbar that carries the Add, SSC and Activate buttons.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem btnAddServer;
        private DevExpress.XtraBars.BarButtonItem btnUpdateSsc;
        private DevExpress.XtraBars.BarButtonItem btnActivate;

        #region *** Constructors ***

        public ServerActivationForm()
        {
            // Builds the controls first, because the DataSource assignment below needs
            // gridActivation to exist.
            InitializeComponent();
            // The list is still empty here; rows arrive from LoadServerList when the form is
            // shown.
            gridActivation.DataSource = m_activationList;
        }

        #endregion

        #region *** Help ***

        /// <summary>
        /// Check if server is selected from list
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        bool CheckSelected(ActivationStatusInfo info)
        {
            // A null row means that no row is focused, for example when the grid is empty.
            if (info == null)
            {
                MetroMessage.Warning(this, GuiStrings.ActivationPleaseSelectServer, MessageBoxButtons.OK);
                return false;
            }
            // Actions are blocked while a background connect may still be writing to this row.
            if (info.IsConnecting)
            {
                // The product name is inserted into the localized warning text.
                MetroMessage.Warning(this, string.Format(GuiStrings.ActivationServerCurentlyConnecting, "SelsaRen Log"), MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Activate server
        /// </summary>
        /// <param name="info"></param>
        private void ActivateServer(ActivationStatusInfo info)
        {
            //check and install ssc
            if (!SscInstaller.Instance.CheckAndInstallSsc(info.SqlServerName, this, false))
            {
                // When the SSC check or install does not succeed, no activation manager is created
                // and the grid is left as it was.
                return;
            }

            try
            {
                // Uses the SqlServerName that ConnectToServer stored on the row.
                EngineActivationManager activationManager = ApplicationFeatures.CreateActivationManager(info.SqlServerName);
                // Gets the manager and the row's display name; the grid status is only re-read
                // once this call returns.
                ActivationForm.Show(this, activationManager, null, info.ServerName);
                // After the activation dialog closes, the status is re-read synchronously so that
                // the grid shows the new licence state.
                ConnectToServer(info);
            }
            catch (Exception ex)
            {
                // The SSC flags already on the row are passed through, so only the error message
                // changes.
                PopulateDataFromManagers(info, info.SscWorking, info.HostInstalled, ex.Message);

            }
            finally
            {
                // Runs on success and on failure. On success, ConnectToServer has also queued its
                // own UpdateGrid through BeginInvoke, so the grid is rebound twice.
                UpdateGrid();
            }
        }

        /// <summary>
        /// Add server to server list 
        /// </summary>
        private void AddNewServer()
        {
            //create current session
            CurrentSession session = new CurrentSession(ApplicationOptions.Instance.LastUsedSession);
            // The database field is hidden below, and only the server connection is needed, so any
            // database name carried over from the last session is cleared.
            session.DatabaseName = "";
            // Requested on the session before it is passed to the logon dialog.
            session.StoreEncryptedPassword = true;

            //login window
            using (FormLogonEx dlg = new FormLogonEx(session, true))
            {
                dlg.DatabaseVisible = false;
                dlg.ShowOptionsLink = false;
                // A cancelled logon leaves the list and the file unchanged.
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                try
                {
                    // The session edited by the dialog becomes the new row's session, which is
                    // later written to the file through its AsXml.
                    var info = new ActivationStatusInfo(session);
                    // The row is marked as connecting before it is shown, so CheckSelected rejects
                    // actions on it until the background connect finishes.
                    info.IsConnecting = true;
                    // The row is appended as it stands, with no comparison against servers already
                    // in the list.
                    m_activationList.Add(info);
                    UpdateGrid();
                    // ConnectToServer takes an object parameter, which lets it serve directly as
                    // the WaitCallback here.
                    ThreadPool.QueueUserWorkItem(ConnectToServer, info);
                }
                catch
                {
                    // Any failure while creating or queueing the row is reported with this
                    // message.
                    MetroMessage.Warning(this, GuiStrings.ServerNameCannotBeEmpty, MessageBoxButtons.OK);
                }

            }
        }

        /// <summary>
        /// Add new server
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddServer_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // All work happens in AddNewServer.
            AddNewServer();
        }

        /// <summary>
        /// Update Server-side components
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpdateSsc_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Gets the focused row, or null when there is none.
            ActivationStatusInfo info = GetSelectedServer();
            // CheckSelected shows its own warning, so this handler simply returns.
            if (!CheckSelected(info))
            {
                return;
            }
            // The last argument is true only when the SSC host is not yet installed.
            // ActivateServer always passes false.
            if (!SscInstaller.Instance.CheckAndInstallSsc(info.SqlServerName, this, !info.HostInstalled))
            {
                //SSC intallation canceled
                return;
            }
            // Runs on the UI thread without setting IsConnecting, so the form waits while the
            // database opens and the SSC are checked.
            ConnectToServer(info);
        }

        /// <summary>
        /// Activate server manually
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnActivate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Gets the focused row; ActivateServer relies on CheckSelected having rejected null
            // and connecting rows.
            ActivationStatusInfo info = GetSelectedServer();
            if (!CheckSelected(info))
            {
                return;
            }
            // The Activate button is only visible for rows with working SSC and no permanent
            // licence, as set by UpdateDetails.
            ActivateServer(info);
        }

        /// <summary>
        /// Check if SQL Server names matches 
        /// </summary>
        /// <param name="server1"></param>
        /// <param name="server2"></param>
        /// <returns></returns>
        private bool CompareServerNames(SqlServerName server1, SqlServerName server2)
        {
            // Example: "SRV\SQL" and "srv\sql" match in the first test. Otherwise, both NetBIOS
            // names are resolved, and the names match only if any address of the first equals any
            // address of the second and the instance names are equal ignoring case.
            try
            {
                //simple check
                if (server1.FullServerName.Equals(server2.FullServerName, StringComparison.OrdinalIgnoreCase))
                {
                    // A textual match needs no DNS lookup.
                    return true;
                }

                //convert all inputs to the same format
                var arrayA = Dns.GetHostAddresses(server1.MachineNetBiosAddress);
                var arrayB = Dns.GetHostAddresses(server2.MachineNetBiosAddress);

                //strong check, check if the same ip and instance name
                foreach (var a in arrayA)
                {
                    foreach (var b in arrayB)
                    {
                        // Every address pair is tried, so two hosts with 2 and 3 addresses give 6
                        // comparisons.
                        if (a.Equals(b))
                        {
                            // The same machine with a different instance name is a different
                            // server.
                            if (server1.InstanceName.Equals(server2.InstanceName, StringComparison.OrdinalIgnoreCase))
                            {
                                return true;
                            }
                        }
                    }
                }
                // No shared address, or addresses shared but instances different.
                return false;
            }
            catch
            {}
            // A DNS failure or a null name makes the comparison report that the servers are not
            // the same.
            return false;
        }

        /// <summary>
        /// Connect all servers from list
        /// </summary>
        private void ConectAllServers()
        {
            // The refresh comes first so that rows loaded from the file appear before their
            // connections complete.
            UpdateGrid();
            // The workers only change row fields and never the list itself, so this loop is not
            // disturbed by them.
            foreach (var ram in m_activationList)
            {
                // Each flag is set on the UI thread before the work is queued, so a row never
                // shows as idle in the gap before its worker starts.
                ram.IsConnecting = true;
                // One work item per row; the rows connect in parallel, in no fixed order.
                ThreadPool.QueueUserWorkItem(ConnectToServer, ram);
            }
        }

        /// <summary>
        /// Connect to server by name
        /// </summary>
        /// <param name="server"></param>
        private void ConnectToServer(object server)
        {
            // This runs on a thread-pool worker when queued, and on the UI thread when called
            // directly after activation or an SSC update. Any failure is logged and stored on the
            // row as an error message.
            ActivationStatusInfo item = (ActivationStatusInfo)server;
            // The cast needs an ActivationStatusInfo; any other argument would throw before the
            // try block.
            try
            {
                // The database connection is opened only to learn the instance and NetBIOS names
                // that the SSC check and the activation manager need.
                Database dbTemp = Utils.CreateDatabase(item.Session, true);
                try
                {
                    // Both names come from the live connection, not from the session, and they
                    // replace any SqlServerName already on the row.
                    item.SqlServerName = new SqlServerName(dbTemp.ServerInstanceName , dbTemp.ServerNetBiosName);
                }
                finally
                {
                    // The connection is closed even if reading the names throws.
                    dbTemp.CloseConnection();
                }

                // CheckSsc reports through this out parameter whether the SSC host is present,
                // separately from whether the SSC work.
                bool hostInstalled = false;
                bool ok = SscInstaller.Instance.CheckSsc(item.SqlServerName, out hostInstalled);
                // This also clears IsConnecting, which happens before the grid refresh is queued.
                PopulateDataFromManagers(item, ok, hostInstalled);

                // BeginInvoke queues the refresh without waiting, so this worker thread returns as
                // soon as the row data is filled in.
                BeginInvoke(new Action(UpdateGrid));
            }
            catch (Exception ex)
            {
                // The exception is logged before its message is stored on the row.
                Logger.Exception(ex);
                // Both SSC flags are set to false. UpdateDetails then shows the SSC button with
                // the install caption for this row, because HostInstalled is false.
                PopulateDataFromManagers(item, false, false, ex.Message);
                // The row shows its error as soon as the grid is refreshed; a form already closed
                // has no grid to refresh.
                if (IsHandleCreated)
                    BeginInvoke(new Action(UpdateGrid));
            }
        }

        /// <summary>
        /// Get selected server from the grid
        /// </summary>
        /// <returns></returns>
        private ActivationStatusInfo GetSelectedServer()
        {
            // The "as" cast turns a missing focused row into null, which CheckSelected then
            // reports.
            return gridViewActivation.GetFocusedRow() as ActivationStatusInfo;
        }

        /// <summary>
        /// Remove selected row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRemove_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            ActivationStatusInfo info = GetSelectedServer();
            if (!CheckSelected(info))
            {
                return;
            }

            // The server's display name is inserted into the confirmation text.
            DialogResult answer = MetroMessage.Question(this, 
                string.Format(GuiStrings.RemoveServerConformation, info.ServerName),
                MessageBoxButtons.YesNoCancel);
            // Only Yes removes the server. No and Cancel both keep it. The change reaches the file
            // only when the form closes.
            if (answer == DialogResult.Yes)
            {
                // The row is removed by reference, so only this object leaves the list.
                m_activationList.Remove(info);
                UpdateGrid();
            }
        }

        /// <summary>
        /// Custom draw cell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridViewActivation_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Only status cells receive an icon; other columns draw normally.
            if (e.Column == colStatus)
            {
                // The row is looked up by the handle of the cell being drawn, not by the focused
                // row.
                ActivationStatusInfo info = gridViewActivation.GetRow(e.RowHandle) as ActivationStatusInfo;
                if (info == null)
                {
                    return;
                }
                // The status column uses a text editor (txtStatus), so this cell's view info is
                // expected to be a TextEditViewInfo.
                var vi = (((GridCellInfo)e.Cell).ViewInfo) as TextEditViewInfo;
                // The check icon needs both a permanent licence and working SSC. Trial states show
                // a clock, and all other states show no image.
                if (info.Status == ActivationState.PermanentLicense && info.SscWorking)
                {
                    // A permanent licence without working SSC falls through to the final branch
                    // and shows no icon.
                    vi.ContextImage = Icons.BallotBoxWithTick.Small();
                }
                else if (info.Status == ActivationState.InvalidTrialKey || info.Status == ActivationState.TrialLicense)
                {
                    // An invalid trial key shows the same clock icon as a running trial.
                    vi.ContextImage = Icons.Trial_Status_16x16.Small();
                }
                else
                {
                    // Cleared explicitly, so the cell does not keep an icon set for it earlier.
                    vi.ContextImage = null;
                }
            }
        }

        /// <summary>
        /// Focused row changed, update status info
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridViewActivation_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Reads the newly focused row from the view; GetSelectedServer would return the same
            // row.
            ActivationStatusInfo info = gridViewActivation.GetFocusedRow() as ActivationStatusInfo;
            if (info != null)
            {
                // A null row leaves the details panel as it is.
                UpdateDetails(info);
            }
        }

        /// <summary>
        /// Load servers from XML to list
        /// </summary>
        private void LoadServerList()
        {
            // With no file, the list stays empty and ConectAllServers has nothing to queue.
            if (!File.Exists(s_serverExplorerFilename))
            {
                return;
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities in the file are not fetched while it
            // loads.
            doc.XmlResolver = null;
            // A file that cannot be read or a bad entry stops loading at that point. Servers read
            // before it stay in the list.
            try
            {
                // Read through a stream: a path string would be taken as a URI, which turns the
                // application folder's backslashes into separators on Mono.
                using (var stream = File.OpenRead(s_serverExplorerFilename))
                    doc.Load(stream);
                // Elements are matched by tag name at any depth, so the wrapping element does not
                // matter to the load.
                foreach (XmlNode item in doc.GetElementsByTagName("Database"))
                {
                    // Each session is rebuilt from the element's full XML. The row has no server
                    // names or status until its connect finishes.
                    ActivationStatusInfo info = new ActivationStatusInfo(new CurrentSession() { AsXml = item.OuterXml });
                    // Rows are appended, so loading a second time would add duplicate rows.
                    m_activationList.Add(info);
                }
            }
            catch
            {}
        }

        /// <summary>
        /// Populate data from activation manager and activation server manager
        /// </summary>
        /// <param name="info"></param>
        private void PopulateDataFromManagers(ActivationStatusInfo info, bool sscOk, bool sscHostInstalled, string errorMessage = "")
        {
            // This can run on several thread-pool workers at once and on the UI thread, so writes
            // to the shared row objects are serialised here.
            lock(m_monitor)
            {
                // Clearing first ensures that a failed or partial refresh never leaves the
                // previous server's key, holder or hardware ID on the row.
                info.ResetActivationInfo();
                // Clearing IsConnecting here re-enables the row for CheckSelected and lets the
                // list be saved on close.
                info.IsConnecting = false;
                // Every caller supplies all three values, so the row's SSC state always reflects
                // the latest check.
                info.HostInstalled = sscHostInstalled;
                // Defaults to an empty string, which UpdateDetails treats as no error and hides
                // the error label.
                info.ErrorMessage = errorMessage;
                info.SscWorking = sscOk;

                // Without working server-side components no activation manager is queried. The row
                // keeps only the SSC flags and any error message.
                if (!sscOk)
                {
                    // Example: CheckSsc returning false with the host installed leaves
                    // HostInstalled true and SscWorking false, so the button reads Update.
                    return;
                }

                try
                {
                    // A second manager is created here, apart from the one that ActivateServer
                    // uses.
                    EngineActivationManager activationManager = ApplicationFeatures.CreateActivationManager(info.SqlServerName);
                    // When no manager is returned, the licence fields keep the values set by the
                    // reset above, with no error message.
                    if (activationManager != null)
                    {
                        info.Status = activationManager.State;
                        info.ProductKey = activationManager.ProductKey;
                        info.LicensedTo = activationManager.RegistrationInformation;
                        info.TrialDaysLeft = activationManager.TrialDaysLeft;
                        // Stored as text in the current culture's short date format.
                        info.KeyExpirationDate = activationManager.KeyExpirationDate.ToShortDateString();
                        info.HardwareId = activationManager.HardwareId;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    // The reset is repeated so that values assigned before the exception are not
                    // left half-filled.
                    info.ResetActivationInfo();
                    // This replaces any error message that the caller passed in.
                    info.ErrorMessage = ex.Message;
                }
            }
        }

        /// <summary>
        /// Save list to XML
        /// </summary>
        private void SaveToXml()
        {
            // The file is overwritten on each save. With a null encoding the writer produces
            // UTF-8, and no XML declaration is written because WriteStartDocument is never called.
            using (XmlTextWriter xmlWriter = new XmlTextWriter(s_serverExplorerFilename, null))
            {
                // The element name of the root is not checked when loading; only the Database
                // elements inside it are read.
                xmlWriter.WriteStartElement("Servers");
                foreach (var item in m_activationList)
                {
                    // Each session's XML is written verbatim under the Servers root.
                    // LoadServerList reads back every element named Database, so a session's AsXml
                    // must produce a Database element for it to survive a save and load.
                    xmlWriter.WriteRaw(item.Session.AsXml);
                }
                // Closes the Servers root after the last session's XML.
                xmlWriter.WriteEndElement();
                // Pushes buffered output to the file before the using block disposes the writer.
                xmlWriter.Flush();
            }
        }

        /// <summary>
        /// The activation form is closing. Save connections to file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ServerActivationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The list is written only when no server is still connecting. If any row is still
            // connecting, the file on disk stays as it was.
            foreach (var info in m_activationList)
            {
                // A row is connecting from the moment its work is queued until
                // PopulateDataFromManagers clears the flag.
                if (info.IsConnecting)
                {
                    // The close itself goes ahead; only the save is skipped.
                    return;
                }
            }
            // Any removals and additions since the form opened are written here.
            SaveToXml();
        }

        /// <summary>
        /// Load server list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ServerActivationForm_Shown(object sender, EventArgs e)
        {
            // Loading must come first; otherwise ConectAllServers would find an empty list.
            LoadServerList();
            // Running from Shown means the form and its handle already exist, which the workers'
            // Invoke and BeginInvoke calls need.
            ConectAllServers();
        }

        /// <summary>
        /// Check if SQL Server name exist in the list
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        bool ServerNameExist(SqlServerName name)
        {
            // Example: a row whose connect has not finished has a null SqlServerName.
            // CompareServerNames then throws inside its try block and returns false, so such rows
            // never match.
            foreach (var info in m_activationList)
            {
                if (CompareServerNames(name, info.SqlServerName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Update detail windows for selected server 
        /// </summary>
        /// <param name="info"></param>
        private void UpdateDetails(ActivationStatusInfo info)
        {
            // Activate is offered only for a selected server that has working SSC and is not yet
            // permanently licensed.
            btnActivate.Visibility = info != null 
                && info.Status != ActivationState.PermanentLicense
                && info.SscWorking ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;

            // When no row is focused, the details panel is hidden.
            if (info == null)
            {
                // Returning here leaves the labels and the SSC button as they were for the last
                // row shown.
                layoutDetails.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                return;
            }

            // The panel is shown again whenever a row is passed in.
            layoutDetails.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

            // The install/update button shows only once connecting has finished and the SSC are
            // not working. Its caption depends on whether the host is already installed.
            btnUpdateSsc.Visibility = !info.IsConnecting && !info.SscWorking ?
                DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
            // HostInstalled is false both when the host is missing and after a failed connect, so
            // the caption reads Install in both cases.
            btnUpdateSsc.Caption = info.HostInstalled ? GuiStrings.UpdateSscButton : GuiStrings.InstallSscButton;

            if (info != null)
            {
                //update info's 
                lblServerName.Text = info.ServerName;
                // ActivationStatusText is the same property that the grid's status column shows.
                lblActivationStatus2.Text = info.ActivationStatusText;
                lblLicensedTo2.Text = info.LicensedTo;
                lblActivationKey2.Text = info.ProductKey;
                lblHardwareID2.Text = info.HardwareId;

                //error text
                if (!string.IsNullOrEmpty(info.ErrorMessage))
                {
                    // An error that was hidden for the previous row is shown again for this one.
                    layoutLblError.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    // The label sizes itself vertically, so long messages wrap rather than being
                    // cut off.
                    lblError.Text = info.ErrorMessage;
                }
                else
                {
                    // The previous row's error text stays in the label but is hidden.
                    layoutLblError.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                }
            }
        }

        /// <summary>
        /// Update grid.
        /// Grid properties reset on refresh
        /// </summary>
        private void UpdateGrid()
        {
            // Work started on thread-pool threads ends up here, so the rebind is marshalled to the
            // UI thread. Invoke blocks the worker until the grid has been refreshed.
            if (InvokeRequired)
            {
                // The worker waits here until the UI thread has finished the rebind, unlike the
                // BeginInvoke calls in ConnectToServer.
                Invoke(new Action(UpdateGrid));
                // The UI-thread call above has already done the refresh, so this one stops here.
                return;
            }
            // The grid is bound to a plain List<T>, which raises no change notifications. Clearing
            // and re-setting DataSource forces the grid to re-read every row after an add, remove
            // or status change.
            gridActivation.DataSource = null;
            // Rebinding the same list makes the grid re-read every row.
            gridActivation.DataSource = m_activationList;
            // Column widths are fitted to the newly read contents.
            gridViewActivation.BestFitColumns();
        }

        #endregion

        #region *** Designer ***

        protected override void Dispose(bool disposing)
        {
            // The components container holds barManager; the other controls are disposed through
            // the form's Controls collection by the base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Base disposal must still run when disposing is false.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the layout, grid, labels and toolbar, and wires CustomDrawCell,
        /// FocusedRowChanged, the remove button, the three toolbar items, FormClosing and Shown.
        /// btnClose returns Cancel and is the form's CancelButton, so pressing Escape closes the
        /// form and triggers the save in FormClosing. The remove column is 24 pixels wide and
        /// fixed, and its text editor is disabled so that only the button reacts.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            layoutControl = new DevExpress.XtraLayout.LayoutControl();
            lblError = new DevExpress.XtraEditors.LabelControl();
            lblActivationStatus2 = new DevExpress.XtraEditors.LabelControl();
            lblHardwareID2 = new DevExpress.XtraEditors.LabelControl();
            lblActivationKey2 = new DevExpress.XtraEditors.LabelControl();
            lblLicensedTo2 = new DevExpress.XtraEditors.LabelControl();
            lblServerName = new DevExpress.XtraEditors.LabelControl();
            gridActivation = new DevExpress.XtraGrid.GridControl();
            gridViewActivation = new DevExpress.XtraGrid.Views.Grid.GridView();
            colServer = new DevExpress.XtraGrid.Columns.GridColumn();
            colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            txtStatus = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            colRemove = new DevExpress.XtraGrid.Columns.GridColumn();
            buttonRemove = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            btnClose = new DevExpress.XtraEditors.SimpleButton();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutDetails = new DevExpress.XtraLayout.LayoutControlGroup();
            emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutLblError = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            barManager = new DevExpress.XtraBars.BarManager(components);
            bar1 = new DevExpress.XtraBars.Bar();
            btnAddServer = new DevExpress.XtraBars.BarButtonItem();
            btnUpdateSsc = new DevExpress.XtraBars.BarButtonItem();
            btnActivate = new DevExpress.XtraBars.BarButtonItem();
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridActivation).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridViewActivation).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtStatus).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonRemove).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutDetails).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutLblError).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)barManager).BeginInit();
            SuspendLayout();
            // 
            // layoutControl
            // 
            layoutControl.AllowCustomization = false;
            layoutControl.Controls.Add(lblError);
            layoutControl.Controls.Add(lblActivationStatus2);
            layoutControl.Controls.Add(lblHardwareID2);
            layoutControl.Controls.Add(lblActivationKey2);
            layoutControl.Controls.Add(lblLicensedTo2);
            layoutControl.Controls.Add(lblServerName);
            layoutControl.Controls.Add(gridActivation);
            layoutControl.Controls.Add(btnClose);
            layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl.Location = new System.Drawing.Point(0, 36);
            layoutControl.Name = "layoutControl";
            layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(824, 262, 380, 613);
            layoutControl.Root = layoutControlGroup1;
            layoutControl.Size = new System.Drawing.Size(438, 424);
            layoutControl.TabIndex = 0;
            layoutControl.Text = "layoutControl1";
            // 
            // lblError
            // 
            lblError.Appearance.Image = Icons.Warning.Small();
            lblError.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            lblError.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftTop;
            lblError.Location = new System.Drawing.Point(12, 356);
            lblError.Name = "lblError";
            lblError.Size = new System.Drawing.Size(414, 20);
            lblError.StyleController = layoutControl;
            lblError.TabIndex = 14;
            lblError.Text = "Error";
            // 
            // lblActivationStatus2
            // 
            lblActivationStatus2.Location = new System.Drawing.Point(100, 288);
            lblActivationStatus2.Name = "lblActivationStatus2";
            lblActivationStatus2.Size = new System.Drawing.Size(26, 13);
            lblActivationStatus2.StyleController = layoutControl;
            lblActivationStatus2.TabIndex = 11;
            lblActivationStatus2.Text = "value";
            // 
            // lblHardwareID2
            // 
            lblHardwareID2.Location = new System.Drawing.Point(100, 339);
            lblHardwareID2.Name = "lblHardwareID2";
            lblHardwareID2.Size = new System.Drawing.Size(26, 13);
            lblHardwareID2.StyleController = layoutControl;
            lblHardwareID2.TabIndex = 10;
            lblHardwareID2.Text = "value";
            // 
            // lblActivationKey2
            // 
            lblActivationKey2.Location = new System.Drawing.Point(100, 322);
            lblActivationKey2.Name = "lblActivationKey2";
            lblActivationKey2.Size = new System.Drawing.Size(26, 13);
            lblActivationKey2.StyleController = layoutControl;
            lblActivationKey2.TabIndex = 9;
            lblActivationKey2.Text = "value";
            // 
            // lblLicensedTo2
            // 
            lblLicensedTo2.Location = new System.Drawing.Point(100, 305);
            lblLicensedTo2.Name = "lblLicensedTo2";
            lblLicensedTo2.Size = new System.Drawing.Size(26, 13);
            lblLicensedTo2.StyleController = layoutControl;
            lblLicensedTo2.TabIndex = 8;
            lblLicensedTo2.Text = "value";
            // 
            // lblServerName
            // 
            lblServerName.Location = new System.Drawing.Point(100, 271);
            lblServerName.Name = "lblServerName";
            lblServerName.Size = new System.Drawing.Size(26, 13);
            lblServerName.StyleController = layoutControl;
            lblServerName.TabIndex = 7;
            lblServerName.Text = "value";
            // 
            // gridActivation
            // 
            gridActivation.Location = new System.Drawing.Point(12, 2);
            gridActivation.MainView = gridViewActivation;
            gridActivation.Name = "gridActivation";
            gridActivation.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { buttonRemove, txtStatus });
            gridActivation.Size = new System.Drawing.Size(414, 255);
            gridActivation.TabIndex = 5;
            gridActivation.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewActivation });
            // 
            // gridViewActivation
            // 
            gridViewActivation.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colServer, colStatus, colRemove });
            gridViewActivation.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            gridViewActivation.GridControl = gridActivation;
            gridViewActivation.Name = "gridViewActivation";
            gridViewActivation.OptionsCustomization.AllowQuickHideColumns = false;
            gridViewActivation.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridViewActivation.OptionsView.ShowGroupPanel = false;
            gridViewActivation.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            gridViewActivation.OptionsView.ShowIndicator = false;
            gridViewActivation.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(gridViewActivation_CustomDrawCell);
            gridViewActivation.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gridViewActivation_FocusedRowChanged);
            // 
            // colServer
            // 
            colServer.Caption = "Server";
            colServer.FieldName = "ServerName";
            colServer.Name = "colServer";
            colServer.OptionsColumn.AllowEdit = false;
            colServer.Visible = true;
            colServer.VisibleIndex = 0;
            colServer.Width = 197;
            // 
            // colStatus
            // 
            colStatus.Caption = "Status";
            colStatus.ColumnEdit = txtStatus;
            colStatus.FieldName = "ActivationStatusText";
            colStatus.Name = "colStatus";
            colStatus.OptionsColumn.AllowEdit = false;
            colStatus.Visible = true;
            colStatus.VisibleIndex = 1;
            colStatus.Width = 197;
            // 
            // txtStatus
            // 
            txtStatus.AutoHeight = false;
            txtStatus.ContextImage = Icons.Refresh.Small();
            txtStatus.Name = "txtStatus";
            // 
            // colRemove
            // 
            colRemove.Caption = "Remove";
            colRemove.ColumnEdit = buttonRemove;
            colRemove.Name = "colRemove";
            colRemove.OptionsColumn.FixedWidth = true;
            colRemove.OptionsColumn.ShowCaption = false;
            colRemove.Visible = true;
            colRemove.VisibleIndex = 2;
            colRemove.Width = 24;
            // 
            // buttonRemove
            // 
            buttonRemove.AutoHeight = false;
            serializableAppearanceObject1.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject1.Options.UseBackColor = true;
            serializableAppearanceObject2.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject2.Options.UseBackColor = true;
            serializableAppearanceObject3.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject3.Options.UseBackColor = true;
            serializableAppearanceObject4.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject4.Options.UseBackColor = true;
            buttonRemove.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false,
                    DevExpress.XtraEditors.ImageLocation.MiddleCenter, Icons.Delete.Small(),
                    new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None),
                    serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4,
                    "", null, (DevExpress.Utils.SuperToolTip)null, true) });
            buttonRemove.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            buttonRemove.Name = "buttonRemove";
            buttonRemove.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            buttonRemove.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(buttonRemove_ButtonClick);
            // 
            // btnClose
            // 
            btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnClose.Location = new System.Drawing.Point(350, 390);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(76, 22);
            btnClose.StyleController = layoutControl;
            btnClose.TabIndex = 4;
            btnClose.Text = "Close";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, layoutDetails, emptySpaceItem5 });
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 10, 0, 10);
            layoutControlGroup1.Size = new System.Drawing.Size(438, 424);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = btnClose;
            layoutControlItem1.Location = new System.Drawing.Point(338, 388);
            layoutControlItem1.MaxSize = new System.Drawing.Size(80, 26);
            layoutControlItem1.MinSize = new System.Drawing.Size(80, 26);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(80, 26);
            layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = gridActivation;
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(418, 259);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutDetails
            // 
            layoutDetails.GroupBordersVisible = false;
            layoutDetails.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem4, layoutControlItem4, layoutControlItem8, layoutControlItem5, layoutControlItem6, layoutControlItem7, layoutLblError, emptySpaceItem1 });
            layoutDetails.Location = new System.Drawing.Point(0, 259);
            layoutDetails.Name = "layoutDetails";
            layoutDetails.Size = new System.Drawing.Size(418, 129);
            // 
            // emptySpaceItem4
            // 
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.Location = new System.Drawing.Point(0, 0);
            emptySpaceItem4.MaxSize = new System.Drawing.Size(0, 10);
            emptySpaceItem4.MinSize = new System.Drawing.Size(10, 10);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new System.Drawing.Size(418, 10);
            emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = lblServerName;
            layoutControlItem4.Location = new System.Drawing.Point(0, 10);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(418, 17);
            layoutControlItem4.Text = "SQL Server:";
            layoutControlItem4.TextSize = new System.Drawing.Size(85, 13);
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = lblActivationStatus2;
            layoutControlItem8.Location = new System.Drawing.Point(0, 27);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new System.Drawing.Size(418, 17);
            layoutControlItem8.Text = "Activation status:";
            layoutControlItem8.TextSize = new System.Drawing.Size(85, 13);
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = lblLicensedTo2;
            layoutControlItem5.Location = new System.Drawing.Point(0, 44);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(418, 17);
            layoutControlItem5.Text = "Licensed to:";
            layoutControlItem5.TextSize = new System.Drawing.Size(85, 13);
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = lblActivationKey2;
            layoutControlItem6.Location = new System.Drawing.Point(0, 61);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(418, 17);
            layoutControlItem6.Text = "Activation key:";
            layoutControlItem6.TextSize = new System.Drawing.Size(85, 13);
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = lblHardwareID2;
            layoutControlItem7.Location = new System.Drawing.Point(0, 78);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new System.Drawing.Size(418, 17);
            layoutControlItem7.Text = "Hardware ID:";
            layoutControlItem7.TextSize = new System.Drawing.Size(85, 13);
            // 
            // layoutLblError
            // 
            layoutLblError.Control = lblError;
            layoutLblError.Location = new System.Drawing.Point(0, 95);
            layoutLblError.Name = "layoutLblError";
            layoutLblError.Size = new System.Drawing.Size(418, 24);
            layoutLblError.TextSize = new System.Drawing.Size(0, 0);
            layoutLblError.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 119);
            emptySpaceItem1.MaxSize = new System.Drawing.Size(0, 10);
            emptySpaceItem1.MinSize = new System.Drawing.Size(10, 10);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(418, 10);
            emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.AllowHotTrack = false;
            emptySpaceItem5.Location = new System.Drawing.Point(0, 388);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new System.Drawing.Size(338, 26);
            emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // barManager
            // 
            barManager.AllowMoveBarOnToolbar = false;
            barManager.AllowQuickCustomization = false;
            barManager.AllowShowToolbarsPopup = false;
            barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] { bar1 });
            barManager.DockControls.Add(barDockControlTop);
            barManager.DockControls.Add(barDockControlBottom);
            barManager.DockControls.Add(barDockControlLeft);
            barManager.DockControls.Add(barDockControlRight);
            barManager.Form = this;
            barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] { btnAddServer, btnUpdateSsc, btnActivate });
            barManager.MaxItemId = 3;
            // 
            // bar1
            // 
            bar1.BarName = "Tools";
            bar1.DockCol = 0;
            bar1.DockRow = 0;
            bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(btnAddServer),
                new DevExpress.XtraBars.LinkPersistInfo(btnUpdateSsc),
                new DevExpress.XtraBars.LinkPersistInfo(btnActivate) });
            bar1.OptionsBar.AllowQuickCustomization = false;
            bar1.OptionsBar.DrawBorder = false;
            bar1.OptionsBar.DrawDragBorder = false;
            bar1.Text = "Tools";
            // 
            // btnAddServer
            // 
            btnAddServer.Caption = "Add server";
            btnAddServer.Glyph = Icons.Server.Small();
            btnAddServer.Id = 0;
            btnAddServer.Name = "btnAddServer";
            btnAddServer.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            btnAddServer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnAddServer_ItemClick);
            // 
            // btnUpdateSsc
            // 
            btnUpdateSsc.Caption = "Update server-side components";
            btnUpdateSsc.Glyph = Icons.Refresh.Small();
            btnUpdateSsc.Id = 1;
            btnUpdateSsc.Name = "btnUpdateSsc";
            btnUpdateSsc.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            btnUpdateSsc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnUpdateSsc_ItemClick);
            // 
            // btnActivate
            // 
            btnActivate.Caption = "Activate server";
            btnActivate.Glyph = Icons.Key.Small();
            btnActivate.Id = 2;
            btnActivate.Name = "btnActivate";
            btnActivate.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            btnActivate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnActivate_ItemClick);
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            barDockControlTop.Location = new System.Drawing.Point(0, 0);
            barDockControlTop.Size = new System.Drawing.Size(438, 36);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            barDockControlBottom.Location = new System.Drawing.Point(0, 460);
            barDockControlBottom.Size = new System.Drawing.Size(438, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            barDockControlLeft.Location = new System.Drawing.Point(0, 36);
            barDockControlLeft.Size = new System.Drawing.Size(0, 424);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            barDockControlRight.Location = new System.Drawing.Point(438, 36);
            barDockControlRight.Size = new System.Drawing.Size(0, 424);
            // 
            // ServerActivationForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnClose;
            ClientSize = new System.Drawing.Size(438, 460);
            Controls.Add(layoutControl);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ServerActivationForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Server activation center";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(ServerActivationForm_FormClosing);
            Shown += new System.EventHandler(ServerActivationForm_Shown);
            ((System.ComponentModel.ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gridActivation).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridViewActivation).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtStatus).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonRemove).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutDetails).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutLblError).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)barManager).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

    }
}
