using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using SelsaRen.Engine;

namespace SelsaRen.Log
{
	/// <summary>
	/// Value indicating which operations to pass through the auditing log operation source. Note that operations that
	/// don't pass will not come out of the auditing log operation source. Also, unknown log operations are stripped.
	/// </summary>
	[Flags]
	public enum AuditingOutputOption : uint
	{
		None = 0,
		Dml = 1,
		Ddl = 2,
		/// <summary>
		/// All is the complement of None, so every bit is set and any future flag is included
		/// automatically.
		/// </summary>
		All = ~None
	}

	/// <summary>
	/// Lets user set all parameters for live/backup auditing.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class AuditingParameters
	{
		private AuditingOutputOption m_outputOption;
		private IAuditingFilter m_filter;
		private List<IBackup> m_backupSources;
		private List<SourceProperties> m_sources;
		private LogReadingHint m_readingHint;
		private LogReconstructionLevel m_reconstructionLevel;
		private uint m_noRequestedOperations;

		/// <summary>
		/// Constructor.
		/// </summary>
		public AuditingParameters()
		{
			// The defaults are no requested operations, exhaustive reconstruction, forward
			// reading, and every operation kind passing.
			m_noRequestedOperations = 0;
			m_reconstructionLevel = LogReconstructionLevel.Exhaustive;
			m_readingHint = LogReadingHint.ForwardDirection;
			m_outputOption = AuditingOutputOption.All;
		}

		/// <summary>
		/// Indicates which kinds of operations pass the auditing log operation source.
		/// </summary>
		public AuditingOutputOption OutputOption
		{
			get
			{
				return m_outputOption;
			}

			set
			{
				m_outputOption = value;
			}
		}

		/// <summary>
		/// Filter used to determine which operations should pass through the auditing log operation source and which
		/// transactions should pass through the auditing log  transaction source. Note that filters on the
		/// operation, transaction and data levels are used to form their corresponding sources.
		/// </summary>
		/// <seealso cref="SelsaRen.Log.IAuditingFilter"/>
		public IAuditingFilter Filter
		{
			get
			{
				return m_filter;
			}

			set
			{
				m_filter = value;
			}
		}

		/// <summary>
		/// Reading hint indicating in what order and in which direction the log operation visitor wishes to inspect
		/// log operations. The visitor is required to visit operations in the specified order. The hint is advisory
		/// only; sources are free to pass operations through the filter in whichever order they see fit, e.g. if the
		/// visitor is not interested in the order of operations.
		/// </summary>
		public LogReadingHint ReadingHint
		{
			get
			{
				return m_readingHint;
			}

			set
			{
				m_readingHint = value;
			}
		}

		/// <summary>
		/// Level at which log audit sessions should be reconstructed. This is a hint; sources are allowed to reconstruct
		/// log audit sessions at a lower level, higher level or not at all, if they know better.
		/// </summary>
		public LogReconstructionLevel ReconstructionLevel
		{
			get
			{
				return m_reconstructionLevel;
			}

			set
			{
				m_reconstructionLevel = value;
			}
		}

		/// <summary>
		/// All backup sources to analyze.
		/// </summary>
		public ReadOnlyCollection<IBackup> BackupSources
		{
			get
			{
				// The null distinction is kept: no backups set gives null, not an empty
				// collection.
				if (m_backupSources == null) return null;
				return m_backupSources.AsReadOnly();
			}

			set
			{
				if (value == null) m_backupSources = null;
				else m_backupSources = new List<IBackup>(value);
			}
		}

		/// <summary>
		/// Source of log operations to audit.
		/// </summary>
		public ReadOnlyCollection<SourceProperties> Sources
		{
			get
			{
				if (m_sources == null) return null;
				return m_sources.AsReadOnly();
			}

			set
			{
				if (value == null) m_sources = null;
				else m_sources = new List<SourceProperties>(value);
			}
		}

		/// <summary>
		/// Gets or sets number which indicates which operations are requested for logging - at least those that can be 
		/// inverted or otherwise manually corrected.
		///</summary>
		public uint RequestedOperations
		{
			get { return m_noRequestedOperations; }
			set { m_noRequestedOperations = value; }
		}

		/// <summary>
		/// Adds single audit source.
		/// </summary>
		/// <param name="source">
		/// Single audit source
		/// </param>
		public void AddSource(SourceProperties source)
		{
			// The list is created on first add, so adding sources also works when Sources was
			// never set or was set to null.
			if (m_sources == null)
				m_sources = new List<SourceProperties>();
			m_sources.Add(source);
		}

		/// <summary>
		/// Adds backup source.
		/// </summary>
		/// <param name="source">
		/// Single audit source
		/// </param>
		public void AddSource(IBackup source)
		{
			// Backup sources live in their own list, separate from Sources; this overload never
			// touches m_sources.
			if (m_backupSources == null)
				m_backupSources = new List<IBackup>();
			m_backupSources.Add(source);
		}
	}
}
