/*
 * Serializable settings for an auditing run: output kinds, filter, log reading hint,
 * reconstruction level, two source lists and a requested-operations count. Both source lists start
 * null. Each list is created either by assigning a collection, which is copied into a new list, or
 * on the first AddSource call for that item type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SelsaRen.Engine
	{
	[ Serializable ]
	public class AuditingParameters
		{
		#region Constructors

		/// <summary>
		/// Defaults are no requested operations, exhaustive reconstruction, forward reading and all
		/// output kinds; the filter and both source lists stay null.
		/// </summary>
		public AuditingParameters()
			{
			m_noRequestedOperations = 0;
			m_reconstructionLevel = LogReconstructionLevel.Exhaustive;
			m_readingHint = LogReadingHint.ForwardDirection;
			m_outputOption = AuditingOutputOption.All;
			}

		#endregion

		#region Public methods

		public AuditingOutputOption OutputOption
			{
			get { return m_outputOption; }
			set { m_outputOption = value; }
			}

		public IAuditingFilter Filter
			{
			get { return m_filter; }
			set { m_filter = value; }
			}

		public LogReadingHint ReadingHint
			{
			get { return m_readingHint; }
			set { m_readingHint = value; }
			}

		public LogReconstructionLevel ReconstructionLevel
			{
			get { return m_reconstructionLevel; }
			set { m_reconstructionLevel = value; }
			}

		public ReadOnlyCollection<IBackup> BackupSources
			{
			// Returns a read-only wrapper over the live list, so later AddSource calls show
			// through it; returns null when no list has been created.
			get 
				{
				if (m_backupSources == null) return null;
				return m_backupSources.AsReadOnly(); 
				}
			set 
				{
				// Assigning copies the items, so later changes to the passed collection don't
				// reach this object; null discards the list.
				if (value == null)
					m_backupSources = null;
				else
					m_backupSources = new List<IBackup>(value);
				}
			}

		public ReadOnlyCollection<SourceProperties> Sources 
			{ 
			get 
				{
				if (m_sources == null) return null;
				return m_sources.AsReadOnly(); 
				}
			set 
				{
				if (value == null)
					m_sources = null;
				else
					m_sources = new List<SourceProperties>(value);
				}
			}

		public void AddSource( SourceProperties source )
			{
			if (m_sources == null)
				m_sources = new List<SourceProperties>();
			m_sources.Add(source);
			}
		
		public void AddSource( IBackup source )
			{
			if (m_backupSources == null)
				m_backupSources = new List<IBackup>();
			m_backupSources.Add(source);
			}

		public uint RequestedOperations
			{
			get { return m_noRequestedOperations; }
			set { m_noRequestedOperations = value; }
			}

		#endregion

		#region Member variables

		AuditingOutputOption m_outputOption;
		IAuditingFilter m_filter;
		
		List<IBackup> m_backupSources;
		List<SourceProperties> m_sources;
		LogReadingHint m_readingHint;
		LogReconstructionLevel m_reconstructionLevel;

		uint m_noRequestedOperations;

		#endregion
		}
	}
