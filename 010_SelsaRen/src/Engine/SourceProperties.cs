using System;
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Engine
{
	/// <summary>
	/// Describes the type of a database log source.	
	/// </summary>
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public enum SourceType
	{
		/// <summary>No source.</summary>
		None,

		/// <summary>Live source.</summary>
		Online = 20130713,

		/// <summary>Backup log source.</summary>
		Backup,

		/// <summary>LDF source.</summary>
		DetachedLdf,

		/// <summary>MDF source.</summary>
		DetachedMdf,

		/// <summary>Snapshot source.</summary>
		Snapshot,
	}


	/// <summary>
	/// Holds type of a source, i.e. online, backup, or file.
	/// plus filename where is necessary (to differentiate different
	/// sources) and set of backupset positions (below).
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public sealed class SourceProperties
	{
		public SourceProperties(SourceType type, string fileName)
		{
			Type = type;
			FileName = fileName;
			BackupSetPositions = new HashSet<uint>();
		}

		/// <summary>
		/// The positions are copied into a new set, so changing the copy's positions does not
		/// affect oldProperties; passing null throws.
		/// </summary>
		public SourceProperties(SourceProperties oldProperties)
		{
			Type = oldProperties.Type;
			FileName = oldProperties.FileName; 
			BackupSetPositions = new HashSet<uint>();
			foreach (uint i in oldProperties.BackupSetPositions)
			{
				BackupSetPositions.Add(i);
			}
		}

		#region Properties

		/// <summary>
		/// The set is not read-only to callers: positions can be added through the getter even
		/// though the property itself cannot be replaced.
		/// </summary>
		public HashSet<uint> BackupSetPositions { get; private set; }
		public SourceType Type { get; private set; }
		public string FileName { get; private set; }
		#endregion
	}
}
