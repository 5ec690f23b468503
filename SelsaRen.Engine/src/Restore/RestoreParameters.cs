using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using SelsaRen.Engine;

namespace SelsaRen.Restore
{
	/// <summary>
	/// Exception thrown if an argument provided to RestoreParameters or any of its fields does not fit into
	/// the constraints described in the RestoreParameters documentation.
	/// </summary>
	public class IncorrectRestoreParametersException : Exception
	{
		/// <summary>
		/// Constructs a new exception with the specified exception type.
		/// </summary>
		/// <param name="exceptionType"> Specifies exact restore parameters error which has occured. </param>
		public IncorrectRestoreParametersException(RestoreParametersExceptionType exceptionType)
			: base(string.Empty)
		{
			// The base message is empty, so the reason for the failure is carried by ExceptionType
			// alone.
			ExceptionType = exceptionType;
		}

		/// <summary>
		/// Constructs a new exception with the specified exception type and message.
		/// </summary>
		/// <param name="exceptionType"> Specifies exact restore parameters error which has occured. </param>
		/// <param name="message"> An error message clarifying restore exception type. </param>
		public IncorrectRestoreParametersException(RestoreParametersExceptionType exceptionType, string message)
			: base(message)
		{
			ExceptionType = exceptionType;
		}

		/// <summary>
		/// Constructs a new exception with serialization runtime info and serialization context.
		/// </summary>
		/// <param name="info"> Runtime serialization info used while deserializing object.</param>
		/// <param name="context"> Context used for serialization of current object.</param>
		protected IncorrectRestoreParametersException(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{}

		/// <summary>
		/// Specifies exact restore parameters error which has occured.
		/// </summary>
		public RestoreParametersExceptionType ExceptionType { get; private set; }
	}

	/// <summary>
	/// Represents parameters for restore operation.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public sealed class RestoreParameters : MarshalByRefObject
	{
		private List<IBackup> m_backups;

		/// <summary>
		/// Constructs restore parameters.
		/// </summary>
		/// <param name="restoredServerName"> Server to which database will be restored to. </param>
		/// <param name="restoredDatabaseName"> Name of the database after restore.</param>
		/// <param name="backups"> Backups used for Restore operation.</param>
		/// <param name="restorePath"> Path for starting up restore. </param>
		/// <param name="type"> Restore type. </param>
		/// <param name="stopAt"> Point in time to which restore operation will be stopped. </param>
		public RestoreParameters(string restoredServerName, string restoredDatabaseName, IEnumerable<IBackup> backups,
		                         string restorePath, RestorationType type, DateTime? stopAt)
		{
			// Id and filestream size always start at zero here and are meant to be filled in later
			// through their setters.
			RestoredDatabaseId = 0;
			VirtualizedFsSize = 0;

			RestorePath = restorePath;
			Type = type;
			StopAt = stopAt;

			// The database name is checked before the server name, so if both are null the error
			// reported is MissingDatabaseName.
			if (restoredDatabaseName == null)
				throw new IncorrectRestoreParametersException(RestoreParametersExceptionType.MissingDatabaseName);
			if (restoredServerName == null)
				throw new IncorrectRestoreParametersException(RestoreParametersExceptionType.MissingServerName);

			// Every new parameter set gets a fresh guid, while the copy constructor keeps the guid
			// of its source.
			RestoreGuid = Guid.NewGuid();

			// Validation runs before the names are stored, so a rejected backup list leaves no
			// partly built object in use.
			VerifyBackupsArgument(backups);

			RestoredDatabaseName = restoredDatabaseName;
			RestoredServerName = restoredServerName;

			// Sorting Backups : 1st by Type (Full, Differential, Log), then by LastLsn
			AddBackups(backups);
		}

		/// <summary>
		/// Makes copy of restore parameters.
		/// </summary>
		/// <param name="rhs"> Another restore parameters.</param>
		public RestoreParameters(RestoreParameters rhs)
		{
			// The copy shares every scalar value but clones each backup, so changes made to the
			// copy's backups do not reach the original.
			RestoredDatabaseId = rhs.RestoredDatabaseId;
			RestoredDatabaseName = rhs.RestoredDatabaseName;
			RestoreGuid = rhs.RestoreGuid;
			RestorePath = rhs.RestorePath;
			RestoredServerName = rhs.RestoredServerName;
			VirtualizedFsSize = rhs.VirtualizedFsSize;
			Type = rhs.Type;
			StopAt = rhs.StopAt;

			var backups = new List<IBackup>();
			foreach (var backup in rhs.Backups)
				backups.Add(backup.Clone());

			// The cloned list is sorted again by AddBackups, which keeps the same order as the
			// source because the keys are unchanged.
			AddBackups(backups);
		}

		/// <summary>
		/// Restore guid.
		/// </summary>
		public Guid RestoreGuid { get; private set; }

		/// <summary>
		/// Collection of backups used for restoring.
		/// Restoring process require at least one full backup which has to be first in collection.
		/// </summary>
		public ReadOnlyCollection<IBackup> Backups
		{
			get
			{
				// This is a read-only view over the live list, so callers cannot add or remove
				// backups, though the backups themselves are not copied.
				return m_backups.AsReadOnly();
			}
		}

		/// <summary>
		/// Name of restored database.
		/// </summary>
		public string RestoredDatabaseName { get; set; }

		/// <summary>
		/// Server to which database will be restored to.
		/// </summary>
		public string RestoredServerName { get; set; }

		/// <summary>
		/// Path where database files will be created.
		/// </summary>
		public string RestorePath { get; set; }

		/// <summary>
		/// Type of restoring operation.
		/// </summary>
		public RestorationType Type { get; set; }

		/// <summary>
		/// Id of restored database.
		/// </summary>
		public uint RestoredDatabaseId { get; set; }

		/// <summary>
		/// Size of virtualized filestream.
		/// </summary>
		public ulong VirtualizedFsSize { get; set; }

		/// <summary>
		/// Time in past for which the database should be restored to.
		/// </summary>
		public DateTime? StopAt { get; set; }

		/// <summary>
		/// Verifies that backup sequence meets restrictions which are prerequsites of accurate restoring process.
		/// </summary>
		/// <param name="backups">Backup sequence</param>
		public static void VerifyBackupsArgument(IEnumerable<IBackup> backups)
		{
			if (backups == null)
				throw new IncorrectRestoreParametersException(RestoreParametersExceptionType.MissingBackups);

			// Count() may enumerate the whole sequence, and the loops below enumerate it again, so
			// the argument has to be a sequence that can be read more than once.
			if (backups.Count() == 0)
				throw new IncorrectRestoreParametersException(RestoreParametersExceptionType.NoBackupsSpecified);

			// check if all backups are from same database
			List<string> dbNames = new List<string>();

			// A null backup in this loop fails with a null reference before the explicit
			// NullBackupSpecified check in the next loop is reached.
			foreach(IBackup back in backups)
			{
				if (!dbNames.Contains(back.DatabaseName))
				{
					dbNames.Add(back.DatabaseName);

					// The check fires as soon as a second distinct name is seen, so for names A,
					// A, B the error comes at B.
					if (dbNames.Count > 1)
						throw new IncorrectRestoreParametersException(RestoreParametersExceptionType.BackupsAreNotOfTheSameDatabase);
				}
			}

			bool foundFullBackup = false;
			bool foundDiffBackup = false;

			foreach (var backup in backups)
			{
				if (backup == null)
					throw new IncorrectRestoreParametersException(RestoreParametersExceptionType.NullBackupSpecified);

				// At most one full and at most one differential backup is allowed, while any
				// number of log backups may be given.
				switch (backup.Type)
				{
					case BackupType.Full:
						if (foundFullBackup)
							throw new IncorrectRestoreParametersException(RestoreParametersExceptionType.MultipleFullBackupsSelected);
						foundFullBackup = true;
						break;
					case BackupType.Differential:
						if (foundDiffBackup)
							throw new IncorrectRestoreParametersException(RestoreParametersExceptionType.MultipleDiffBackupsSelected);
						foundDiffBackup = true;
						break;
					case BackupType.Log:
						break;
					default:
						throw new IncorrectRestoreParametersException(RestoreParametersExceptionType.UnsupportedBackupType,
						                                              string.Format("Backup type {0} is not supported and may not be specified", backup.Type));
				}
			}

			// Staying without full backup produces invalid restore sequence

			if (!foundFullBackup)
				throw new IncorrectRestoreParametersException(RestoreParametersExceptionType.MissingFullBackup);

			// sort by LastLsn position
			var takenFromSortedList = 2; // Sorting backups only to get first two; to get LastLsn of _first_ full and diff backups

			// Only the earliest backup by LastLsn is inspected, so taking two is more than the
			// check below needs, and the list always has at least one entry because an empty list
			// was rejected above.
			var firstFewSorted = SortBackups(backups).Take(takenFromSortedList).ToList();

			var firstBackupLast = 0;
			// The full backup must have the lowest LastLsn; a log or differential backup that ends
			// earlier than it makes the chain invalid.
			if(firstFewSorted[firstBackupLast].Type != BackupType.Full)
				throw new IncorrectRestoreParametersException(RestoreParametersExceptionType.EarliestBackupIsNotFullBackup);
		}

		/// <summary>
		/// Returning null gives this remoted object an infinite lease, so it is not collected while
		/// remote callers still hold a reference.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		// Backups sorting : by LastLsn, then by FirstLsn, then by CheckPointLsn
		private static IEnumerable<IBackup> SortBackups(IEnumerable<IBackup> backups)
		{
			// FirstLsn and then CheckPointLsn only break ties between backups with equal LastLsn.
			return backups.OrderBy(backup => backup.LastLsn).ThenBy(backup => backup.FirstLsn).ThenBy(backup => backup.CheckPointLsn);
		}

		private void AddBackups(IEnumerable<IBackup> backups)
		{
			// Sorting Backups : 1st by Type (Full, Differential, Log), then by LastLsn
			m_backups = backups.OrderBy(backup => BackupTypeSortCriteria(backup.Type)).ThenBy(backup => backup.LastLsn).ToList();
		}

		/// <summary>
		/// These ranks fix the restore order; the default case can only be reached by a type that
		/// validation would already have rejected.
		/// </summary>
		private int BackupTypeSortCriteria(BackupType type)
		{
			switch(type)
			{
				case BackupType.Full:
					return 0;

				case BackupType.Differential:
					return 1;

				case BackupType.Log:
					return 2;

				default:
					throw new IncorrectRestoreParametersException(RestoreParametersExceptionType.UnsupportedBackupType,
					                                              string.Format("backup type {0} is not supported and may not be specified",type));
			}
		}
	}
}
