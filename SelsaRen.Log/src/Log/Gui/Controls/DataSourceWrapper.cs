/*
 * Represents one data source file as a GUI row, with its type, a description looked up from that
 * type and, when backups are known, a list of BackupSetWrapper children. The children come either
 * from the backups of an IBackupSource or from positions stored in SourceProperties. With neither,
 * Backupsets stays null. Checking the source passes the same value to every child, and
 * BackupSetState reads the children back to show a tri-state checkbox.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.VisualStyles;
using SelsaRen.Engine;

namespace SelsaRen.Log.Gui.Controls
{
    public class DataSourceWrapper
    {
        private bool m_checked;
        private List<BackupSetWrapper> m_backupsets;
        private string m_description;
        private string m_fileName;
        private string m_rowError;
        private SourceType m_type;

        public DataSourceWrapper(string fileName, SourceType type, IBackupSource backupSource = null)
        {
            FileName = fileName;
            Type = type;
            Description = LogCommon.GetDatasourceTypeDescription(Type);

            // Backupsets is created only for a non-null, non-empty source, so callers must treat a
            // null list as having no backup sets.
            if (backupSource != null && !backupSource.Empty)
            {
                Backupsets = new List<BackupSetWrapper>();

                foreach (var backup in backupSource)
                {
                    Backupsets.Add(new BackupSetWrapper(this, backup));
                }
            }
        }

        public DataSourceWrapper(SourceProperties source)
        {
            FileName = source.FileName;
            Type = source.Type;
            Description = LogCommon.GetDatasourceTypeDescription(Type);

            // The same rule applies here: a null or zero-count position list leaves Backupsets
            // null rather than empty.
            if (source.BackupSetPositions != null && source.BackupSetPositions.Count > 0)
            {
                Backupsets = new List<BackupSetWrapper>();

                foreach (var position in source.BackupSetPositions)
                {
                    Backupsets.Add(new BackupSetWrapper(this, position));
                }
            }
        }

        public List<BackupSetWrapper> Backupsets
        {
            get { return m_backupsets; }
            private set { m_backupsets = value; }
        }

        public CheckBoxState BackupSetState
        {
            get
            {
                // Without children, the state follows the source's own flag.
                if (Backupsets == null)
                {
                    return Checked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
                }

                // Example: with three sets and one checked, both some and none are true, giving
                // MixedNormal. With all three checked, only some is true, giving CheckedNormal. An
                // empty list makes both false and falls through to UncheckedNormal. Once children
                // exist, the source's own m_checked is ignored here.
                var some = Backupsets.Any(backupSetWrapper => backupSetWrapper.Checked);
                var none = Backupsets.Any(backupSetWrapper => !backupSetWrapper.Checked);

                if (some && none) return CheckBoxState.MixedNormal;
                if (some) return CheckBoxState.CheckedNormal;

                return CheckBoxState.UncheckedNormal;
            }
        }

        public bool Checked
        {
            get { return m_checked; }
            set
            {
                m_checked = value;

                // Every child gets the same value, so right after this setter runs, BackupSetState
                // reports CheckedNormal or UncheckedNormal, never MixedNormal.
                if (Backupsets != null)
                {
                    foreach (var backupsetWrapper in Backupsets)
                    {
                        backupsetWrapper.Checked = m_checked;
                    }
                }
            }
        }

        public string Description
        {
            get { return m_description; }
            private set { m_description = value; }
        }

        public string FileName
        {
            get { return m_fileName; }
            private set { m_fileName = value; }
        }

        public string RowError
        {
            get { return m_rowError; }
            private set { m_rowError = value; }
        }

        public SourceType Type
        {
            get { return m_type; }
            private set { m_type = value; }
        }

        /// <summary>
        /// Sets checked property without setting backupset properties to checked
        /// </summary>
        /// <param name="value">Value used to set checked property</param>
        public void SetChecked(bool value)
        {
            m_checked = value;
        }
    }
}
