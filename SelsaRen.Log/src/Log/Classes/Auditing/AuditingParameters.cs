/*
 * Carries the settings for one auditing run: the log sources and backups to read, a filter, output
 * option, reading hint, reconstruction level and a cap on operations. The constructor sets no
 * reconstruction, the Suitable hint and All output, while the filter and both lists start null.
 */
namespace SelsaRen.Log.Classes.Auditing
{
    using SelsaRen.Engine;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    [Serializable]
    public class AuditingParameters
    {
        private List<IBackup> m_backupSources;
        private List<SourceProperties> m_sources;

        public AuditingParameters()
        {
            this.ReconstructionLevel = LogReconstructionLevel.None;
            this.ReadingHint = LogReadingHint.Suitable;
            this.OutputOption = AuditingOutputOption.All;
        }

        public ReadOnlyCollection<IBackup> BackupSources
        {
            get
            {
                // Null until set; otherwise a read-only view of the stored list, so callers cannot
                // add or remove backups through it.
                return this.m_backupSources?.AsReadOnly();
            }
            set
            {
                // Copies the items into a new list, so later changes to the caller's collection do
                // not reach these parameters; null clears it.
                this.m_backupSources = value == null ? default(List<IBackup>) : new List<IBackup>(value);
            }
        }

        public AuditingFilter Filter { get; set; }

        public AuditingOutputOption OutputOption { get; set; }

        public LogReadingHint ReadingHint { get; set; }

        public LogReconstructionLevel ReconstructionLevel { get; set; }

        /// <summary>Most matching operations to read; 0 reads all (as in the engine's copy of this class).</summary>
        public uint RequestedOperations { get; set; }

        public ReadOnlyCollection<SourceProperties> Sources
        {
            get
            {
                return this.m_sources?.AsReadOnly();
            }
            set
            {
                // Same null-or-copy rule as BackupSources.
                this.m_sources = value == null ? default(List<SourceProperties>) : new List<SourceProperties>(value);
            }
        }
    }
}
