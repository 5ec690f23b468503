using System;
using System.Xml.Serialization;
using SelsaRen.Activation;
using SelsaRen.Common.Db;
using SelsaRen.Engine.Communication;
using SelsaRen.Log.Gui.Properties;

namespace SelsaRen.Log.Gui.Classes
{
	/// <summary>
	/// Class for storing activation information
	/// </summary>
	[Serializable]
	public class ActivationStatusInfo
	{
		/// <summary>
		/// A new instance starts in the same state ResetActivationInfo leaves: TrialExpired with
		/// TrialDaysLeft of -1. It stays there until a real status is loaded for the session's
		/// server.
		/// </summary>
		public ActivationStatusInfo(CurrentSession info)
		{
			SqlServerName = new SqlServerName(info.ServerName, "");
			Session = info;
			Status = ActivationState.TrialExpired;
			TrialDaysLeft = -1;
		}

		/// <summary>
		/// Gets server activation text
		/// </summary>
		/// <value>The server activation text.</value>
		[XmlIgnore]
		public string ActivationStatusText
		{
			// This is derived from other properties on every read, so it is excluded from XML
			// serialization.
			get
			{
				// The checks run in priority order. The connecting state wins over everything,
				// then the agent state. Status is only shown once the server side component works.
				if (IsConnecting)
				{
					return GuiStrings.ActConnecting;
				}

				if (!SscWorking)
				{
					// When the agent is not working, HostInstalled chooses between the
					// not-installed text and the update-needed text.
					if (!HostInstalled)
					{
						return GuiStrings.SscNotInstalled;
					}

					return GuiStrings.SscUpdateNeeded;
				}

				switch (Status)
				{
					case ActivationState.Activated:
						return GuiStrings.Activated;
					case ActivationState.Trial:
						// The stored TrialDaysLeft is shown as is, and it holds -1 until a value
						// is loaded.
						return string.Format(GuiStrings.TrialDaysLeft, TrialDaysLeft);
					case ActivationState.TrialSoftwareExpired:
						return string.Format(GuiStrings.TrialExpirationDate, KeyExpirationDate);
					case ActivationState.TrialExpired:
						return GuiStrings.TrialExpired;
					default:
						return GuiStrings.Unknown;
				}
			}
		}

		/// <summary>
		/// Gets or sets the error message.
		/// </summary>
		/// <value>The error message.</value>
		public string ErrorMessage
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the hardware id.
		/// </summary>
		/// <value>The hardware id.</value>
		public string HardwareId
		{
			get;
			set;
		}

		/// <summary>
		/// Whether software component is installed
		/// </summary>
		public bool HostInstalled
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is connecting.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is connecting; otherwise, <c>false</c>.
		/// </value>
		public bool IsConnecting
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the key expiration date.
		/// </summary>
		/// <value>The key expiration date.</value>
		public string KeyExpirationDate
		{
			get;
			set;
		}

		/// <summary>
		/// Licensed information
		/// </summary>
		public string LicensedTo
        {
            get;
            set;
        }

		/// <summary>
		/// Gets or sets the product key.
		/// </summary>
		/// <value>The product key.</value>
		public string ProductKey
		{
			get;
			set;
		}

		/// <summary>
		/// Server name where metadata is to be activated
		/// </summary>
		public string ServerName
		{
			get { return SqlServerName.FullServerName; }
		}

		/// <summary>
		/// SQL Server name
		/// </summary>
		public SqlServerName SqlServerName
		{
			get;
			set;
		}

		/// <summary>
		/// Whether server side component is working
		/// </summary>
		public bool SscWorking
        {
			get;
			set;
        }

		/// <summary>
		/// Gets or sets the status.
		/// </summary>
		/// <value>The status.</value>
		public ActivationState Status
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the number of trial days left.
		/// </summary>
		/// <value>The number of trial days left.</value>
		public int TrialDaysLeft
		{
			get;
			set;
		}

		/// <summary>
		/// Current server info
		/// </summary>
		public CurrentSession Session
		{
			get; 
			set;
		}

		/// <summary>
		/// Resets the activation info.
		/// </summary>
		public void ResetActivationInfo()
		{
			// Only license fields are cleared. SqlServerName, Session and the connection and agent
			// flags keep their values.
			Status = ActivationState.TrialExpired;
			ProductKey = string.Empty;
			TrialDaysLeft = -1;
			KeyExpirationDate = string.Empty;
			LicensedTo = string.Empty;
		    HardwareId = string.Empty;
		}
	}
}
