using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;

using SelsaRen.Log.Gui.Forms;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Engine;
using Janus.Windows.GridEX.EditControls;
using SelsaRen.Common.UI.Forms;
using Database;
using SelsaRen.Log.Gui.Properties;
using Gui;
using System.Drawing;
using SelsaRen.Common.Metro;

namespace SelsaRen.Log.Gui.Controls
{
	/// <summary>Control used for selecting logs.	/// </summary>
	public class AxLogsBrowser : UserControl
	{
		#region Private constants

		/// <summary>Column name for backup type (full, diferential, log)</summary>
		private const string c_sColumnBackupType = "BackupType";

		/// <summary>Column name for selected property</summary>
		private const string c_sColumnIsSelected = "IsChecked";

		/// <summary>Column name for file name</summary>
		private const string c_sColumnFilename = "FileName";

		/// <summary>Column name for the transaction logs remove column</summary>
		private const string c_sColumnRemove = "ColumnRemove";

		#endregion

		#region Private Fields

		/// <summary>Number of data sources that are still being loaded asynchronously</summary>
		//NOTE: This has to be accessed thru atomic operations
		private volatile int m_iLogsPending = 0;

		/// <summary>Set once loading has finished; the add button then adds sources instead of cancelling.</summary>
		private bool m_LoadFinished = false;

		/// <summary>Counter of cancel requests for the asynchronous loading</summary>
		private volatile int m_iCancelRequests = 0;

		/// <summary>List of data binded to source grid</summary>
		private List<DataSourceWrapper> m_lDataSource;

		/// <summary>Number of logs processed</summary>
		private int m_iProcessed;

		/// <summary>Last time progress was updated</summary>
		private long m_nLastUpdate;

		/// <summary>Project on which we are working</summary>
		private LogProject m_Project;

		/// <summary>Connection properties of the last loaded project</summary>
		private ConnectionProperties propsProject = new ConnectionProperties();

		/// <summary>Object for locking resources</summary>
		private object m_objLock = new object();

		/// <summary>Default constructor. Initializes needed properties</summary>
		public AxLogsBrowser()
		{
			InitializeComponent();

			ApplyUILanguage();

			m_lDataSource = new List<DataSourceWrapper>();
			LogsGrid.AutomaticSort = true;

			LogsGrid.IsAllChecked += LogsGrid_IsAllChecked;
			pbWarning.Visible = false;
			lblWarning.Visible = false;
		}

		#endregion

		#region Public properties

		/// <summary>Gets or sets the text for the "reading logs..." label.		/// </summary>
		public string Caption
		{
			get { return lblChecking.Text; }
			set { lblChecking.Text = value; }
		}

		/// <summary>Gets whether there are checked items in the grid or not.
		/// This property assumes that the current project is active (you've called SetProject method w/o touching the parameters)
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasCheckedItems
		{
			get
			{
				// A source that has backup sets counts through its sets. Only a source without
				// backup sets counts through its own Checked flag.
				foreach (DataSourceWrapper sourceWrapper in m_lDataSource)
				{
					if (sourceWrapper.Backupsets != null)
					{
						foreach (BackupSetWrapper backupSetWrapper in sourceWrapper.Backupsets)
						{
							if (backupSetWrapper.Checked)
							{
								return true;
							}
						}
					}
					else
					{
						if (sourceWrapper.Checked)
						{
							return true;
						}
					}
				}

				return false;
			}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Checks correctness of the control
		/// </summary>
		/// <param name="step"></param> 
		/// <returns>true if we can move to the next step, else false.		/// </returns> 
		public bool CheckCorrectness(StepDirection step)
		{
			// Moving forward requires at least one checked source or backup set. Moving back is
			// always allowed.
			if (step == StepDirection.Next)
			{
				if (!HasCheckedItems)
				{
					Messages.Show(GuiStrings.ChooseAtLeastOneLogSource);
					return false;
				}
				else
				{
					return true;
				}
			}
			else if (step == StepDirection.Previous)
			{
				return true;
			}

			// Any other direction is refused.
			return false;
		}

		public bool LogsGrid_IsAllChecked()
		{
			foreach (DataSourceWrapper sourceWrapper in m_lDataSource)
			{
				// Same rule as HasCheckedItems: a source with backup sets is fully checked only
				// when every one of its sets is checked.
				if (sourceWrapper.Backupsets == null)
				{
					if (!sourceWrapper.Checked)
						return false;
					
					continue;
				}

				foreach (BackupSetWrapper backupSetWrapper in sourceWrapper.Backupsets)
				{
					if (!backupSetWrapper.Checked)
						return false;
				}
			}

			return true;
		}

		/// <summary>Initializes the control to a new project, Resets the UI completely</summary>
		/// <param name="project">Project to edit</param>
		/// 
		/// <param name="addAdditionalSources"></param>
		public void SetProject(LogProject project, bool addAdditionalSources)
		{
			m_Project = project;

			if (m_Project == null)
			{
				return;
			}

			// CredentialsChanged returns true when the connection properties differ from the last
			// loaded ones. The UI is rebuilt only when the connection has changed. On the first
			// call they are compared against a new, empty ConnectionProperties.
			if (CredentialsChanged(m_Project.ProjectDatabase.Properties))
			{
				propsProject = m_Project.ProjectDatabase.Properties;
				UpdateUIFromProject(addAdditionalSources);
			}
		}

		/// <summary>  
		/// Updates the Project object from the UI.
		/// </summary>
		public void UpdateProjectFromUI()
		{
			m_Project.Sources = GetListFromUI();
		}

		/// <summary>
		/// Updates the UI from the current state of the project
		/// </summary>
		/// <param name="addAdditionalSources"></param>
		public void UpdateUIFromProject(bool addAdditionalSources)
		{			
			UpdateUI(addAdditionalSources);			

			LogsGrid.Refetch();
		}

		/// <summary>Applies the language from localized strings.		/// </summary>
		protected void ApplyUILanguage()
		{
			lblChecking.Text = GuiStrings.ReadingLogs;
			btnAdd.Text = GuiStrings.Cancel;
            btnAdd.TitleImage = Resources.Error_medium;
			LogsGrid.RootTable.Columns[c_sColumnFilename].Caption = GuiStrings.LogFilePath;
		    lblWarning.Text = GuiStrings.SelectedBackupWarning;
		}

		#endregion

		#region Private methods

		/// <summary>Puts the additional (not transaction log) sources in the processing list</summary>
		/// <param name="addresses">BackupDeviceInformation to read from</param>
		/// <param name="list">Dictionary to put the new sources in</param>
		private void AddNewSources(ReadOnlyCollection<BackupDeviceInformation> addresses, Dictionary<string, DataSourceWrapper> list)
		{
			foreach (BackupDeviceInformation bdi in addresses)
			{
				// Keys are lower-cased paths, so two device names that differ only in case count
				// as one source. A path that is already listed keeps its existing wrapper.
				if (list.ContainsKey(bdi.physicalDeviceName.ToLowerInvariant()))
				{
					continue;
				}

				SourceProperties source = new SourceProperties(SourceType.BackupSet, bdi.physicalDeviceName);

				DataSourceWrapper wrapper = new DataSourceWrapper(source);
				list.Add(bdi.physicalDeviceName.ToLowerInvariant(), wrapper);
			}
		}

		/// <summary>Handler that gets called when the add button is pressed		
		/// Cancels the loading, or adds an additional source once loading has finished.		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e)
		{
			// While loading, the button acts as Cancel. After SetUIFinished sets m_LoadFinished, it adds a
			// source.
			if (!m_LoadFinished)
			{
				Interlocked.Increment(ref m_iCancelRequests);
				btnAdd.Enabled = false;
			}
			else
			{
				LogCommon.AddAdditioanalSource(ParentForm, m_Project.ProjectDatabase, m_lDataSource);
				LogsGrid.Refetch();

                // false keeps the current row instead of jumping to the first nested row.
                SetUIFinished(false);

			    m_Project.IsDirty = true;
			}
		}

		private void UpdateUI(bool asyncCapable)
		{
			// The grid is unbound before the list is replaced, so it never holds on to the old
			// list.
			LogsGrid.SetDataBinding(null, string.Empty);
			m_lDataSource = new List<DataSourceWrapper>();
			m_iLogsPending = 0;

			Dictionary<string, DataSourceWrapper> dictionary = GetAllUISources(asyncCapable);
			// Resets the progress bar, the cancel flag and the processed count before any worker
			// starts.
			SetUIProgress(dictionary.Count);

			// The pending counter is set for all items before any is queued. Otherwise a fast
			// worker could bring it to 0 while other items are still waiting to be queued.
			m_iLogsPending = dictionary.Count;
			foreach (KeyValuePair<string, DataSourceWrapper> wrapper in dictionary)
			{
				ThreadPool.QueueUserWorkItem(ProcessLog, wrapper.Value);
			}

			// The grid is bound to the list that the workers are still filling. New rows appear on
			// each Refetch in SetUIProcessed.
			LogsGrid.SetDataBinding(m_lDataSource, string.Empty);
		}

		/// <summary>Checks if backup sets are from the same database</summary>
		/// <returns></returns>
		private bool CheckBackupsetsDbNames()
		{
			string dbNameFirst = string.Empty;

			foreach (DataSourceWrapper sourceWrapper in m_lDataSource)
			{
				// Only backup-set sources take part. Online logs never trigger the database
				// warning.
				if (sourceWrapper.Backupsets != null && sourceWrapper.Type == SourceType.BackupSet)
				{
					foreach (BackupSetWrapper backupSetWrapper in sourceWrapper.Backupsets)
					{
						if (backupSetWrapper.Checked)
						{
							// The first checked backup set with a non-empty database name becomes
							// the reference. Sets with an empty name never count as a mismatch.
							// The comparison ignores case.
							if (string.IsNullOrEmpty(dbNameFirst))
							{
								dbNameFirst = backupSetWrapper.Database;
							}
							else if (!string.IsNullOrEmpty(backupSetWrapper.Database) && String.Compare(dbNameFirst, backupSetWrapper.Database, StringComparison.InvariantCultureIgnoreCase) != 0)
							{
								return false;
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>Compares value is connection properties value</summary>
		/// <param name="cp">Connection properties to compare to</param>
		/// <returns></returns>
		private bool CredentialsChanged(ConnectionProperties cp)
		{
			// Options, password and user are compared case-sensitively. Application, database and
			// server names are compared ignoring case.
			if (String.Compare(propsProject.additionalOptions, cp.additionalOptions, StringComparison.Ordinal) != 0)
				return true;

			if (String.Compare(propsProject.application, cp.application, StringComparison.OrdinalIgnoreCase) != 0)
				return true;

			if (String.Compare(propsProject.database, cp.database, StringComparison.OrdinalIgnoreCase) != 0)
				return true;

			if (String.Compare(propsProject.password, cp.password, StringComparison.Ordinal) != 0)
				return true;

			if (String.Compare(propsProject.server, cp.server, StringComparison.OrdinalIgnoreCase) != 0)
				return true;

			if (String.Compare(propsProject.user, cp.user, StringComparison.Ordinal) != 0)
				return true;

			if (propsProject.caseSensitive != cp.caseSensitive)
				return true;

			if (propsProject.ntAuthentication != cp.ntAuthentication)
				return true;

			return false;
		}

		/// <summary>
		/// Processes one log with specified properties. Does an atomic operation to add to processed logs		/// </summary>
		/// <param name="param">Properties of the log file to process</param>
		private void ProcessLog(object param)
		{
			try
			{
				// Cancellation is signalled by m_iCancelRequests being exactly 1. btnAdd_Click
				// raises it once and then disables the button, and SetUIProgress resets it to 0
				// for every new load.
				if (m_iCancelRequests == 1)
				{
					return;
				}

				if (!IsPathGood((DataSourceWrapper)param))
				{
					return;
				}

				// The flag is checked again after IsPathGood because that check can take a while.
				// This way a cancel issued during the check still skips reading the source.
				if (m_iCancelRequests == 1)
				{
					return;
				}

				// The engine call is done one worker at a time, and the add to the shared
				// m_lDataSource list is posted to the UI thread, where the grid reads it,
				// because List<T> is not thread-safe.
				lock (m_objLock)
				{
					IBackupSource backupSource = null;

					if (((DataSourceWrapper)param).Type == SourceType.BackupSet)
					{
						List<string> list = new List<string>();
						list.Add(((DataSourceWrapper)param).FileName);

						backupSource = Engine.CreateBackupSource(m_Project.ProjectDatabase, LogCommon.RootOptions.AuditorType, list.AsReadOnly());
					}

					// A fresh wrapper is built from the engine's backup source. The wrapper that
					// was queued only carries the file name, the type and the saved check state.
					DataSourceWrapper dsw = new DataSourceWrapper(((DataSourceWrapper)param).FileName, ((DataSourceWrapper)param).Type, backupSource);
					dsw.Checked = ((DataSourceWrapper)param).Checked;

					if (((DataSourceWrapper)param).Backupsets != null)
					{
						// Saved backup sets are matched to the newly read ones by Position. A
						// matched set takes the parent source's checked state, not its own.
						// Unmatched sets keep the wrapper's default.
						foreach (BackupSetWrapper wrapper in dsw.Backupsets)
						{
							foreach (BackupSetWrapper source in ((DataSourceWrapper)param).Backupsets)
							{
								if (source.Position == wrapper.Position)
								{
									wrapper.Checked = ((DataSourceWrapper)param).Checked;
									break;
								}
							}
						}
					}

					BeginInvoke(new MethodInvoker(delegate { m_lDataSource.Add(dsw); }));
				}
			}
			finally
			{
				// This runs for every queued item, including ones that returned early on cancel or
				// a bad path. Without it m_iLogsPending would never reach 0 and the UI would
				// never switch to its finished state.
				Interlocked.Increment(ref m_iProcessed);
				Interlocked.Decrement(ref m_iLogsPending);

				// Only the worker that brings the pending count to 0 finishes the UI. Every other
				// worker just reports progress.
				if (m_iLogsPending == 0)
				{
					SetUIProcessed(m_iProcessed);
					SetUIFinished(true);
				}
				else
				{
					DateTime now = DateTime.Now;

					// A tick is 100 ns, so 20,000,000 ticks is 2 seconds. Progress is redrawn at
					// most about once every 2 seconds while workers are still running.
					if (now.Ticks - m_nLastUpdate >= 20000000)
					{
						m_nLastUpdate = DateTime.Now.Ticks;
						SetUIProcessed(m_iProcessed);
					}
				}
			}
		}

		/// <summary>Checks whether the backup set with CheckBackupsetPath is good		/// </summary>
		/// <param name="dataSourceWrapper">Backup set to check</param>
		/// <returns>True if the backup set is good, else false</returns>
		private bool IsPathGood(DataSourceWrapper dataSourceWrapper)
		{
			try
			{
				LogCommon.CheckBackupsetPath(m_Project.ProjectDatabase, dataSourceWrapper.Type, dataSourceWrapper.FileName);
				return true;
			}
			catch
			{
				// Any exception from the path check drops the source from the list entirely.
				return false;
			}
		}

		/// <summary>Updates UI on the main thread so we don't get and exception</summary>
		/// <param name="bZoomGrid">Whether to zoom in on the first nested row</param>
		private void SetUIFinished(bool bZoomGrid)
		{
			if (InvokeRequired)
			{
				// Workers call this from the thread pool, so the call is posted to the UI thread.
				BeginInvoke(new MethodInvoker(delegate { SetUIFinished(bZoomGrid); }));
			}
			else
			{
				pbMainProgress.Visible = false;
				lblChecking.Visible = false;
				LogsGrid.ExpandRecords();				
				LogsGrid.AutoSizeColumns();
				// Assumes the layout has at least one child table, the backup set level.
				LogsGrid.AutoSizeColumns(LogsGrid.RootTable.ChildTables[0]);

				btnAdd.Enabled = true;

				btnAdd.Text = GuiStrings.Add;
                btnAdd.TitleImage = Resources.Database_Add_small;
				// From here on the add button adds sources instead of cancelling.
				m_LoadFinished = true;

				if (bZoomGrid && LogsGrid.RowCount > 0)
				{
					//Send focus to the additional source
					LogsGrid.Row = 1;
				}				

				CheckProperSelection();
			}
		}

		private void CheckProperSelection()
		{
			bool ok = CheckBackupsetsDbNames();
            pbWarning.Visible = !ok;
            lblWarning.Visible = !ok;
		}

		private Dictionary<string, DataSourceWrapper> GetAllUISources(bool bLoadAdditionalSources)
		{
			Dictionary<string, DataSourceWrapper> dictionary = new Dictionary<string, DataSourceWrapper>();

			if (m_Project.Sources != null)
			{
				foreach (SelectedItem<SourceProperties> selectedItem in m_Project.Sources)
				{
                    // Saved sources are added first. A later online log or backup device with the
                    // same path, ignoring case, does not replace them or their saved check state.
                    if (!dictionary.ContainsKey(selectedItem.Item.FileName.ToLowerInvariant()))
					{
						DataSourceWrapper dataSourceWrapper = new DataSourceWrapper(selectedItem.Item);
						dataSourceWrapper.Checked = selectedItem.Selected;
                        dictionary.Add(selectedItem.Item.FileName.ToLowerInvariant(), dataSourceWrapper);
					}
				}
			}

			// When the project already has saved sources and no additional sources are requested,
			// only those saved sources are loaded.
			if(dictionary.Count > 0 && !bLoadAdditionalSources)
			{
				return dictionary;
			}

			foreach (string log in m_Project.ProjectDatabase.TransactionLogs)
			{
                if (!dictionary.ContainsKey(log.ToLowerInvariant()))
				{
					SourceProperties sourceProperties = new SourceProperties(SourceType.TransactionLog, log);
					DataSourceWrapper dataSourceWrapper = new DataSourceWrapper(sourceProperties);
					// Online transaction logs that are not already in the project start out
					// checked.
					dataSourceWrapper.Checked = true;

					dictionary.Add(log.ToLowerInvariant(), dataSourceWrapper);
				}
			}

			// Backup devices from the log backups and the database backups are added only when the
			// root option allows it. They start with the wrapper's default check state.
			if (LogCommon.RootOptions.LoadAddtionalSources)
			{
				AddNewSources(m_Project.ProjectDatabase.TransactionLogBackupDevicesInformation, dictionary);
				AddNewSources(m_Project.ProjectDatabase.DatabaseBackupDevicesInformation, dictionary);
			}

			return dictionary;
		}

		private List<SelectedItem<SourceProperties>> GetListFromUI()
		{
			List<SelectedItem<SourceProperties>> list = new List<SelectedItem<SourceProperties>>();

			foreach (Janus.Windows.GridEX.GridEXRow gridExRow in LogsGrid.GetDataRows())
			{
				// Only top-level source rows are saved. Backup set rows are read through their
				// parent's Backupsets.
				DataSourceWrapper dataSourceWrapper = gridExRow.DataRow as DataSourceWrapper;

				if (dataSourceWrapper != null)
				{
					SourceProperties sourceProperties = new SourceProperties(dataSourceWrapper.Type, dataSourceWrapper.FileName);

					bool bSelected = false;

					if (string.IsNullOrEmpty(dataSourceWrapper.RowError))
					{
						if (dataSourceWrapper.Backupsets != null)
						{
							foreach (BackupSetWrapper wrapper in dataSourceWrapper.Backupsets)
							{
								if (wrapper.Checked)
								{
									sourceProperties.BackupSetPositions.Add(wrapper.Position);
									bSelected = true;
								}
							}
						}

						// A source with a row error is always saved unselected and without backup
						// set positions. A source without an error is selected if it or any of its
						// sets is checked.
						bSelected |= dataSourceWrapper.Checked;
					}

					list.Add(new SelectedItem<SourceProperties>(bSelected, sourceProperties));
				}
			}

			return list;
		}

		/// <summary>Hides the checkbox of sources with errors and the remove button of transaction logs</summary>
		/// <param name="sender"></param> 
		/// <param name="e"></param>
		private void LogsGrid_DrawGridArea(object sender, Janus.Windows.GridEX.DrawGridAreaEventArgs e)
		{
			if (e.Row != null && e.Row.DataRow is DataSourceWrapper)
			{
				DataSourceWrapper dsw = (DataSourceWrapper)e.Row.DataRow;

				if (e.GridArea != Janus.Windows.GridEX.OwnerDrawnArea.Cell)
				{
					return;
				}

				// Error rows get no checkbox, and online transaction logs get no remove button.
				// Painting only the background hides the cell content.
				if ((e.Column.Key == c_sColumnIsSelected && !string.IsNullOrEmpty(dsw.RowError)) || (e.Column.Key == c_sColumnRemove && dsw.Type == SourceType.TransactionLog))
				{
					e.PaintBackground();
					e.Handled = true;
				}
			}
		}

		/// <summary>Doesn't allow checking the checkbox for sources which have errors</summary>
		/// <param name="sender"></param> 
		/// <param name="e"></param> 
		private void LogsGrid_EditingCell(object sender, Janus.Windows.GridEX.EditingCellEventArgs e)
		{
			if (!(LogsGrid.GetRow().DataRow is DataSourceWrapper))
			{
				return;
			}

			DataSourceWrapper datasource = LogsGrid.GetRow().DataRow as DataSourceWrapper;
			if (!string.IsNullOrEmpty(datasource.RowError))
			{
				// Editing is blocked for error rows, but the project is still marked dirty below.
				e.Cancel = true;
			}

			m_Project.IsDirty = true;
		}

		/// <summary>Sets the icon of each source row and shows its error as a tooltip</summary>
		/// <param name="sender"></param> 
		/// <param name="e"></param> 
		private void LogsGrid_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
		{
			if (e.Row.RowType != Janus.Windows.GridEX.RowType.Record)
			{
				return;
			}

			if (e.Row.DataRow is BackupSetWrapper)
			{
				return;
			}
			else if (e.Row.DataRow is DataSourceWrapper)
			{
				Image ico;
				DataSourceWrapper dataSourceWrapper = (DataSourceWrapper)e.Row.DataRow;

				if (!string.IsNullOrEmpty(dataSourceWrapper.RowError))
				{
					ico = Resources.Delete_small;
					e.Row.Cells[c_sColumnFilename].ToolTipText = dataSourceWrapper.RowError;
				}
				else
				{
					switch (dataSourceWrapper.Type)
					{
						case SourceType.TransactionLog:
							ico = Resources.Log_File_small;
							break;

						case SourceType.BackupSet:
							ico = Resources.Backupsets_small;
							break;

						case SourceType.TransactionLogDetached:
							ico = Resources.Log_File_Detached_small;
							break;

						case SourceType.BackupSetDetached:
							ico = Resources.Log_File_Detached_small;
							break;

						case SourceType.DbSnapshot:
							ico = Resources.Database_Snapshot_small;
							break;

						default:
							ico = Resources.Warning_small;
							break;
					}
				}

				e.Row.Cells[c_sColumnFilename].Image = ico;
			}
		}

		/// <summary>Removes the additional source</summary>
		/// <param name="sender"></param> 
		/// <param name="e"></param> 
		private void LogsGrid_ColumnButtonClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
			if (LogsGrid.CurrentRow == null)
			{
				return;
			}

			DataSourceWrapper datasource = LogsGrid.CurrentRow.DataRow as DataSourceWrapper;

			if (datasource == null)
			{
				return;
			}

			// Online transaction logs can never be removed, matching the hidden remove button.
			if (datasource.Type == SourceType.TransactionLog)
			{
				return;
			}

			if (Messages.ShowQuestion(GuiStrings.RemoveSelectedLogs) == DialogResult.Yes)
			{
				m_lDataSource.Remove(datasource);
				// A new BindingContext makes the grid drop its cached position in the list that
				// was changed.
				LogsGrid.BindingContext = new BindingContext();
				LogsGrid.Refetch();
				LogsGrid.ExpandRecords();

				if (LogsGrid.RowCount > 0 && LogsGrid.SelectedItems.Count == 0)
				{
					LogsGrid.MoveFirst();
				}

				m_Project.IsDirty = true;
				CheckProperSelection();
			}
		}

		/// <summary>Removes all additional sources, keeping only the transaction logs</summary>
		/// <param name="sender"></param> 
		/// <param name="e"></param> 
		private void LogsGrid_ColumnHeaderClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
			if (e.Column.Key != c_sColumnRemove)
			{
				return;
			}

			if (Messages.ShowQuestion(GuiStrings.TransactionLogRemoveQuestion) == DialogResult.Yes)
			{
				List<DataSourceWrapper> temp = new List<DataSourceWrapper>();

				// The header click keeps only online transaction logs. Every other source type is
				// dropped.
				foreach (DataSourceWrapper datasource in m_lDataSource)
				{
					if (datasource.Type == SourceType.TransactionLog)
					{
						temp.Add(datasource);
					}
				}

				m_lDataSource = temp;
				LogsGrid.BindingContext = new BindingContext();
				// The list object was replaced, so the grid has to be rebound, not just refetched.
				LogsGrid.SetDataBinding(m_lDataSource, "");
				LogsGrid.Refetch();

				if (LogsGrid.RowCount > 0 && LogsGrid.SelectedItems.Count == 0)
				{
					LogsGrid.MoveFirst();
				}

				m_Project.IsDirty = true;
			}
		}

		/// <summary>Keeps the checked state of the sources and backup sets in sync with the grid</summary>
		/// <param name="sender"></param> 
		/// <param name="e"></param> 
		private void LogsGrid_RowCheckStateChanged(object sender, Janus.Windows.GridEX.RowCheckStateChangeEventArgs e)
		{
			if (e.Row == null)
			{
				return;
			}

			DataSourceWrapper datasource = e.Row.DataRow as DataSourceWrapper;

			if (datasource == null)
			{
				BackupSetWrapper backupSetWrapper = e.Row.DataRow as BackupSetWrapper;

				if (backupSetWrapper != null)
				{
					backupSetWrapper.Checked = e.Row.IsChecked;
					CheckProperSelection();
				}

				return;
			}

			if (!string.IsNullOrEmpty(datasource.RowError))
			{
				// Reverts the check on an error row, so an erroneous source can never end up
				// selected.
				e.Row.CheckState = Janus.Windows.GridEX.RowCheckState.Unchecked;
				datasource.Checked = false;
			}
			else
			{
				datasource.Checked = e.Row.IsChecked;
			}
			CheckProperSelection();
		}

		/// <summary>Updates UI size the progress bar minimum and maximum value so it would have a visual feedback</summary>
		/// <param name="count">Number of the additional sources</param>
		private void SetUIProgress(int count)
		{
			pbMainProgress.Minimum = 0;
			pbMainProgress.Maximum = count;
			pbMainProgress.Value = 0;

			pbMainProgress.Visible = true;

			lblChecking.Text = GuiStrings.ReadingLogs;
			// Clears the cancel flag so a previous cancel does not stop the new load.
			m_iCancelRequests = 0;
			m_LoadFinished = false;
			btnAdd.Text = GuiStrings.Cancel;
			btnAdd.TitleImage = Resources.Error_medium;
			m_iProcessed = 0;
		}

		/// <summary>Updates UI to display up to date bar</summary>
		/// <param name="processed">Number of logs checked so far</param>
		private void SetUIProcessed(int processed)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(delegate { SetUIProcessed(processed); }));
			}
			else
			{
				pbMainProgress.Value = processed;
				LogsGrid.Refetch();
			}
		}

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
        #endregion

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblChecking;
		private ApexGridEx LogsGrid;
		private SelsaRen.Common.Metro.AxMetroButton btnAdd;
		private System.Windows.Forms.TableLayoutPanel tlpProgress;
		private Janus.Windows.EditControls.UIProgressBar pbMainProgress;
		private System.Windows.Forms.Label lblWarning;
		private System.Windows.Forms.PictureBox pbWarning;

		private void InitializeComponent()
		{
			Janus.Windows.GridEX.GridEXLayout logsGridLayout = new Janus.Windows.GridEX.GridEXLayout();
			Janus.Windows.Common.Layouts.JanusLayoutReference buttonImageReference = new Janus.Windows.Common.Layouts.JanusLayoutReference("GridEXLayoutData.RootTable.Columns.Column5.ButtonImage");
			System.ComponentModel.ComponentResourceManager resourceManager = new System.ComponentModel.ComponentResourceManager(typeof(AxLogsBrowser));
			Janus.Windows.Common.Layouts.JanusLayoutReference headerImageReference = new Janus.Windows.Common.Layouts.JanusLayoutReference("GridEXLayoutData.RootTable.Columns.Column5.HeaderImage");
			this.lblChecking = new System.Windows.Forms.Label();
			this.pbMainProgress = new Janus.Windows.EditControls.UIProgressBar();
			this.btnAdd = new SelsaRen.Common.Metro.AxMetroButton();
			this.tlpProgress = new System.Windows.Forms.TableLayoutPanel();
			this.lblWarning = new System.Windows.Forms.Label();
			this.pbWarning = new System.Windows.Forms.PictureBox();
			this.LogsGrid = new ApexGridEx();
			this.tlpProgress.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbWarning)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LogsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// lblChecking
			// 
			this.lblChecking.AutoSize = true;
			this.tlpProgress.SetColumnSpan(this.lblChecking, 2);
			this.lblChecking.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblChecking.Location = new System.Drawing.Point(3, 25);
			this.lblChecking.Margin = new System.Windows.Forms.Padding(3);
			this.lblChecking.Name = "lblChecking";
			this.lblChecking.Size = new System.Drawing.Size(78, 30);
			this.lblChecking.TabIndex = 0;
			this.lblChecking.Text = "Reading logs...";
			this.lblChecking.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pbMainProgress
			// 
			this.pbMainProgress.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pbMainProgress.Location = new System.Drawing.Point(87, 25);
			this.pbMainProgress.Name = "pbMainProgress";
			this.pbMainProgress.Size = new System.Drawing.Size(377, 30);
			this.pbMainProgress.TabIndex = 1;
			// 
			// btnAdd
			// 
			this.btnAdd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnAdd.BackColor = System.Drawing.Color.Transparent;
			this.btnAdd.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnAdd.LargeFont = true;
			this.btnAdd.Location = new System.Drawing.Point(467, 27);
			this.btnAdd.Margin = new System.Windows.Forms.Padding(0, 5, 5, 0);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.ShowImage = true;
			this.btnAdd.Size = new System.Drawing.Size(98, 31);
			this.btnAdd.TabIndex = 3;
			this.btnAdd.Text = "&Cancel";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// tlpProgress
			// 
			this.tlpProgress.AutoSize = true;
			this.tlpProgress.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpProgress.ColumnCount = 4;
			this.tlpProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpProgress.Controls.Add(this.lblWarning, 1, 0);
			this.tlpProgress.Controls.Add(this.lblChecking, 0, 1);
			this.tlpProgress.Controls.Add(this.btnAdd, 3, 1);
			this.tlpProgress.Controls.Add(this.pbMainProgress, 2, 1);
			this.tlpProgress.Controls.Add(this.pbWarning, 0, 0);
			this.tlpProgress.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tlpProgress.Location = new System.Drawing.Point(0, 348);
			this.tlpProgress.Name = "tlpProgress";
			this.tlpProgress.RowCount = 2;
			this.tlpProgress.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpProgress.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpProgress.Size = new System.Drawing.Size(570, 58);
			this.tlpProgress.TabIndex = 41;
			// 
			// lblWarning
			// 
			this.lblWarning.AutoSize = true;
			this.tlpProgress.SetColumnSpan(this.lblWarning, 3);
			this.lblWarning.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblWarning.Location = new System.Drawing.Point(25, 3);
			this.lblWarning.Margin = new System.Windows.Forms.Padding(3);
			this.lblWarning.Name = "lblWarning";
			this.lblWarning.Size = new System.Drawing.Size(542, 16);
			this.lblWarning.TabIndex = 4;
			this.lblWarning.Text = "Selected backup sets do not belong to the same database. This may result in incorrect audit.";
			this.lblWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pbWarning
			// 
			this.pbWarning.Image = SelsaRen.Log.Gui.Properties.Resources.Warning_small;
			this.pbWarning.Location = new System.Drawing.Point(3, 3);
			this.pbWarning.Name = "pbWarning";
			this.pbWarning.Size = new System.Drawing.Size(16, 16);
			this.pbWarning.TabIndex = 5;
			this.pbWarning.TabStop = false;
			// 
			// LogsGrid
			// 
			this.LogsGrid.AcceptsEscape = false;
			this.LogsGrid.AllowCardSizing = false;
			this.LogsGrid.AllowColumnDrag = false;
			this.LogsGrid.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
			this.LogsGrid.AlternatingRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.LogsGrid.ColumnAutoResize = true;
			this.LogsGrid.ColumnAutoSizeMode = Janus.Windows.GridEX.ColumnAutoSizeMode.AllCellsAndHeader;
			this.LogsGrid.ColumnSetHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
			buttonImageReference.Instance = resourceManager.GetObject("LogsGrid_DesignTimeLayout_Reference_0.Instance");
			headerImageReference.Instance = resourceManager.GetObject("LogsGrid_DesignTimeLayout_Reference_1.Instance");
			logsGridLayout.LayoutReferences.AddRange(new Janus.Windows.Common.Layouts.JanusLayoutReference[] {
				buttonImageReference,
				headerImageReference});
			logsGridLayout.LayoutString = resourceManager.GetString("LogsGrid_DesignTimeLayout.LayoutString");
			this.LogsGrid.DesignTimeLayout = logsGridLayout;
			this.LogsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LogsGrid.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseSelectedFormatStyle;
			this.LogsGrid.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.LogsGrid.GroupByBoxVisible = false;
			this.LogsGrid.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.Outlook2003;
			this.LogsGrid.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
			this.LogsGrid.Location = new System.Drawing.Point(0, 0);
			this.LogsGrid.Name = "LogsGrid";
			this.LogsGrid.RepeatHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
			this.LogsGrid.RowCheckStateBehavior = Janus.Windows.GridEX.RowCheckStateBehavior.CheckCascade;
			this.LogsGrid.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelectionSameTable;
			this.LogsGrid.Size = new System.Drawing.Size(570, 348);
			this.LogsGrid.TabIndex = 0;
			this.LogsGrid.RowCheckStateChanged += new Janus.Windows.GridEX.RowCheckStateChangeEventHandler(this.LogsGrid_RowCheckStateChanged);
			this.LogsGrid.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.LogsGrid_FormattingRow);
			this.LogsGrid.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.LogsGrid_EditingCell);
			this.LogsGrid.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.LogsGrid_ColumnButtonClick);
			this.LogsGrid.ColumnHeaderClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.LogsGrid_ColumnHeaderClick);
			this.LogsGrid.DrawGridArea += new Janus.Windows.GridEX.DrawGridAreaEventHandler(this.LogsGrid_DrawGridArea);
			// 
			// AxLogsBrowser
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.LogsGrid);
			this.Controls.Add(this.tlpProgress);
			this.Name = "AxLogsBrowser";
			this.Size = new System.Drawing.Size(570, 406);
			this.tlpProgress.ResumeLayout(false);
			this.tlpProgress.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbWarning)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LogsGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
    }
}
