using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Recover.Classes;
using SelsaRen.Engine;
using SelsaRen.Log.Properties;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Forms;
namespace SelsaRen.LogRecover.Controls.Wizard
{
	/// <summary>
	/// The first page in the Recover wizard - Login page.
	/// </summary>
	public partial class Login : WizardBase
	{
		private string m_lastDatabase;

		/// <summary>
		/// The Login widget
		/// </summary>
		/// <remarks>
		/// The Login page contains the design surface for including a new server/database to connect, or choosing between already made connections
		/// </remarks>
		public Login()
		{
			InitializeComponent();
			SetIcons();
			// Each database change starts a new check. Results are applied in the order the checks
			// finish.
			this.usrConnectToDb.DatabaseChanged += usrConnectToDb_OptionsChanged;
		}

		private void SetIcons()
		{
			lbDbRecoveryModel.Appearance.Image = SelsaRen.Common.UI.Icons.About.Small();
		}

		/// <summary>
		/// When implemented by a class, gets the text to display in the header of the form.
		/// </summary>
		/// <value></value>
		/// <returns>
		/// The <see cref="T:System.String"/> that specifies the text to display in the header of the form.
		/// </returns>
		public override string HeaderText
		{
			get
			{
				switch (Model.Project.ProjectType)
				{
					case RecoverType.DataDelete:
					case RecoverType.DataTruncate:
					case RecoverType.DataDrop:
						return GuiStrings.SelectDbToRecoverFrom;

					case RecoverType.DataFromBackup:
						return GuiStrings.SelectDatabaseBackup;

					case RecoverType.LostBlobs:
					case RecoverType.ActiveBlobs:
						return GuiStrings.SelectBLOB;

					case RecoverType.TlogAuditing:
					    return GuiStrings.SelectDatabase;

					default:
						// Other project types have no header text.
						return null;
				}
			}
		}

		public event Action<bool> OnUpdateUAC;

		/// <summary>
		/// The parameterless constructor means not connected. The other constructor means a
		/// connection was made.
		/// </summary>
		private class DatabaseRecoveryMessage
		{
			public DatabaseRecoveryMessage(DatabaseRecoveryMode mode, bool isServerLocal, string customMessage = "")
			{
				Mode = mode;
				IsServerLocal = isServerLocal;
				CustomMessage = customMessage;
				IsConnected = true;
			}

			public DatabaseRecoveryMessage()
			{
				IsConnected = false;
			}

			public string CustomMessage { get; }
			public bool IsConnected { get; }
			public bool IsServerLocal { get; }
			public DatabaseRecoveryMode Mode { get; }
		}

		/// <summary>
		/// Check if Azure or Linux database is selected
		/// </summary>
		/// <returns></returns>
		public bool CheckAzureAndLinux()
		{
			SelsaRen.Common.Db.Database database = new SelsaRen.Common.Db.Database(new SelsaRen.Common.Db.CurrentSession(usrConnectToDb));
			try
			{
				database.Connect();

				if (database.IsSQLAzure)
				{
					MetroMessage.Warning(Model.ParentForm, SelsaRen.Log.Properties.GuiStrings.AzureWarning, MessageBoxButtons.OK);
					return false;
				}

				if (database.IsSQLOnLinux)
				{
					MetroMessage.Warning(Model.ParentForm, SelsaRen.Log.Properties.GuiStrings.LinuxWarning, MessageBoxButtons.OK);
					return false;
				}

				var encrypted =
					(int?)
					database.ExecuteScalar(
						"SELECT encryption_state FROM sys.dm_database_encryption_keys WHERE database_id = DB_ID()");

				//https://docs.microsoft.com/en-us/sql/relational-databases/system-dynamic-management-views/sys-dm-database-encryption-keys-transact-sql
				if (encrypted.HasValue && encrypted.Value > 1)
				{
					MetroMessage.Warning(Model.ParentForm, SelsaRen.Log.Properties.GuiStrings.TdeWarning, MessageBoxButtons.OK);
					return false;
				}
			}
			catch (Exception exception)
			{
				Logger.Exception(exception);
			}
			finally
			{
				// Runs on the early false returns too, so every rejection closes the connection.
				database.CloseConnection();
			}
			return true;
		}

		/// <summary>
		/// Validates the selected and/or entered data in the widget for the wizard navigation to the next page and saves the data.
		/// </summary>
		/// <returns>
		/// Returns True if the data is valid and saved, otherwise False.
		/// </returns>
		/// <remarks>
		/// This method is used for internal UI widget purposes and should not be further customized.
		/// </remarks>
		public override bool ValidateAndSaveData()
		{
			// The checks go from cheapest to costliest. Options are saved only after all of them
			// pass.
			if (!usrConnectToDb.ValidateUserInput(false))
				return false;

			if (!usrConnectToDb.CheckConnection())
			{
				return false;
			}

			if (!CheckAzureAndLinux())
				return false;

			if (!Utils.IsDatabaseVersion90OrMore(usrConnectToDb))
			{
				OldVersionForm.ShowWarning(this.Model.ParentForm);
				return false;
			}

			usrConnectToDb.SaveOptions();
			// These must be read before Clone overwrites the session with the editor's values.
			string lastDb = Model.Project.Session.DatabaseName;
			string lastServer = Model.Project.Session.ServerName;
			Model.Project.Session.Clone(usrConnectToDb);

			try
			{
				Model.Project.Database = Utils.CreateDatabase(Model.Project.Session, true, true);
				// Sources are cleared when the database differs from the last one accepted. A
				// first visit (null) keeps them.
				if (m_lastDatabase != null && m_lastDatabase != Model.Project.Database.Name)
				{
					Model.Project.Sources = null;
				}
				else if (lastDb != Model.Project.Session.DatabaseName || lastServer != Model.Project.Session.ServerName)
				{
					//Reset sources because selected database or server have changed
					if (m_lastDatabase != null && Model.Project.Sources != null)
					{
						Model.Project.Sources = null;
					}
				}

				//Remember last database to avoid resetting sources repeatedly if user made same db change
				m_lastDatabase = Model.Project.Database.Name;
			}
			catch (EngineException ex)
			{
				// Detection relies on the engine's message text containing "too low".
				if (ex.Message.Contains("too low"))
				{
					OldVersionForm.ShowWarning(this.Model.ParentForm);
					return false;
				}
				else
				{
					// An empty database name is replaced with the default name in the warning.
					string dbName = string.IsNullOrEmpty(Model.Project.Session.DatabaseName) ? GuiStrings.DefultDbName : Model.Project.Session.DatabaseName;
					string msg = string.Format(GuiStrings.ConncetionWizardCompleteLoginMessage, dbName, Model.Project.Session.ServerName);
					MetroMessage.Warning(this.Model.ParentForm, msg, MessageBoxButtons.OK);
					return false;
				}
			}
			ApplicationOptions.Instance.LastUsedSession.Clone(Model.Project.Session);
			// The last-used session keeps the password only when it is stored encrypted.
			if (ApplicationOptions.Instance.LastUsedSession.StoreEncryptedPassword == false)
			{
				ApplicationOptions.Instance.LastUsedSession.Password = string.Empty;
			}
			return true;
		}


		/// <summary>
		/// Initializes the controls on the widget
		/// </summary>
		protected override void Initialize()
		{
		    // The built database's name takes precedence over the session's database name.
		    if (Model.Project.Database != null)
		    {
		        m_lastDatabase = Model.Project.Database.Name;
            }
            else if (Model.Project.Session != null)
		    {
                m_lastDatabase = Model.Project.Session.DatabaseName;
            }

            this.usrConnectToDb.Initialize(Model.Project.Session);
			this.ScheduleUpdateRecoveryModelCheck();
		}

		private void ScheduleUpdateRecoveryModelCheck()
		{
			Func<DatabaseRecoveryMessage> func = UpdateRecoveryModel;
			// Runs UpdateRecoveryModel on a thread-pool thread. The delegate is passed as state so
			// the callback can call EndInvoke on the same instance.
			func.BeginInvoke(UpdateRecoveryModelCallback, func);
		}

		private void SetRecoveryModel(DatabaseRecoveryMessage message)
		{
			if (lbDbRecoveryModel.InvokeRequired)
			{
				// Worker threads come through here from the delegate callback, so the call
				// re-enters on the UI thread. Invoke blocks the worker until the label is updated.
				Invoke(new Action<DatabaseRecoveryMessage>(SetRecoveryModel), message);
				return;
			}

			if (message.IsConnected == false)
			{
				layoutRecoveryModel.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				// Returns before OnUpdateUAC, so the event fires only for connected results.
				return;
			}

			switch (message.Mode)
			{
				case DatabaseRecoveryMode.UnknownRecoveryMode:
					this.lbDbRecoveryModel.Text = string.IsNullOrEmpty(message.CustomMessage) ? GuiStrings.UnknownRecoveryModel : message.CustomMessage;
					this.lbDbRecoveryModel.ToolTipTitle = string.Empty;
					this.lbDbRecoveryModel.ToolTip = GuiStrings.UnknownRecoveryModel;
					this.layoutRecoveryModel.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
					break;
				default:
					this.lbDbRecoveryModel.Text = string.Format(GuiStrings.ThisDbIsInParamRecoveryMode, message.Mode);

					// Full and BulkLogged need no warning. Every other mode shows the label with
					// the explanatory tooltip.
					if (message.Mode == DatabaseRecoveryMode.Full || message.Mode == DatabaseRecoveryMode.BulkLogged)
					{
						this.layoutRecoveryModel.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
					}
					else
					{
						this.layoutRecoveryModel.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
						this.lbDbRecoveryModel.ToolTipTitle = string.Format("{0} recovery model", message.Mode);
						this.lbDbRecoveryModel.ToolTip = GuiStrings.SimpleRecoveryModelMessage;
						this.lbDbRecoveryModel.ToolTipController.SuperTipMaxWidth = 400;
					}

					break;
			}
			OnUpdateUAC?.Invoke(message.IsServerLocal);
		}

		private DatabaseRecoveryMessage UpdateRecoveryModel()
		{
			// Hides the label before the query starts, so a result for the previous database is
			// not left on screen while this one is checked.
			SetRecoveryModel(new DatabaseRecoveryMessage());
			try
			{
				// With no database chosen, the result counts as not connected, so the label stays
				// hidden.
				if (string.IsNullOrEmpty(usrConnectToDb.DatabaseName))
				{
					return new DatabaseRecoveryMessage();
				}
				Database db = Utils.CreateDatabase(usrConnectToDb, false, true);
				return new DatabaseRecoveryMessage(db.DatabaseRecoveryModel, db.IsServerLocal);
			}
			catch (EngineException ex)
			{
				if (ex.Message.Contains("too low"))
				{
					// Carries the engine text as CustomMessage. SetRecoveryModel shows it only
					// when Mode is UnknownRecoveryMode.
					return new DatabaseRecoveryMessage(0, false, ex.Message);
				}
				else if (ex.Message.Contains("Error opening connection"))
				{
					// A failed connection hides the label instead of reporting an unknown recovery
					// model.
					return new DatabaseRecoveryMessage();
				}
				else
				{
					return new DatabaseRecoveryMessage(0, false, "");
				}
			}
			catch
			{
				return new DatabaseRecoveryMessage(0, false, "");
			}
		}

		private void UpdateRecoveryModelCallback(IAsyncResult ar)
		{
			Func<DatabaseRecoveryMessage> func = (Func<DatabaseRecoveryMessage>) ar.AsyncState;
			try
			{
				DatabaseRecoveryMessage message = func.EndInvoke(ar);
				SetRecoveryModel(message);
			}
			catch (InvalidOperationException)
			{
				// The page was closed or disposed before the check finished; there is nothing left to update.
			}
		}

		private void usrConnectToDb_OptionsChanged()
		{
			ScheduleUpdateRecoveryModelCheck();
		}
	}
}
