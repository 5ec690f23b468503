/*
 * Holds one backup set as a row for a GUI list: server, database, end date, position within its
 * source, a display label for its kind, a user-toggled check flag and a link back to the owning
 * DataSourceWrapper. One constructor copies these values from an IBackup and maps its BackupType
 * to a GuiStrings label. The other records only a position and a parent. DataSourceWrapper creates
 * these objects and sets Checked on each of them when its own Checked changes.
 */
using SelsaRen.Engine;
using SelsaRen.Log.Gui.Properties;

namespace SelsaRen.Log.Gui.Controls
{
    public class BackupSetWrapper
    {
        private bool m_checked;
        private string m_database;
        private System.DateTime m_date;
        private DataSourceWrapper m_parent;
        private uint m_position;
        private string m_server;
        private string m_type;

        /// <summary>
        /// Checked starts false, so a newly read backup set stays unselected until the user or the
        /// parent's Checked setter changes it.
        /// </summary>
        public BackupSetWrapper(DataSourceWrapper parent, IBackup backup)
        {
            Checked = false;
            Server = backup.ServerName;
            Database = backup.DatabaseName;
            Date = backup.EndDate;
            Position = backup.Position;
            Parent = parent;
            // The default branch sits between cases, but a C# switch takes it only when no case
            // matches, so any BackupType value without a case here gets the Unknown label.
            switch (backup.Type)
            {
                case BackupType.Database:
                    Type = GuiStrings.BackupTypeDatabase;
                    break;
                case BackupType.Log:
                    Type = GuiStrings.BackupTypeTransactionLog;
                    break;
                default:
                    Type = GuiStrings.BackupTypeUnknown;
                    break;
                case BackupType.File:
                    Type = GuiStrings.BackupTypeFile;
                    break;
                case BackupType.DifferentialDatabase:
                    Type = GuiStrings.BackupTypeDifferentialDatabase;
                    break;
                case BackupType.DifferentialFile:
                    Type = GuiStrings.BackupTypeDifferentialFile;
                    break;
                case BackupType.Partial:
                    Type = GuiStrings.BackupTypePartial;
                    break;
                case BackupType.DifferentialPartial:
                    Type = GuiStrings.BackupTypeDifferentialPartial;
                    break;
            }
        }

        /// <summary>
        /// Server, Database and Type stay null and Date keeps the DateTime default, so anything
        /// that displays this row must cope with those values.
        /// </summary>
        public BackupSetWrapper(DataSourceWrapper parent, uint position)
        {
            Position = position;
            Parent = parent;
        }

        public bool Checked
        {
            get { return m_checked; }
            set { m_checked = value; }
        }

        public string Database
        {
            get { return m_database; }
            private set { m_database = value; }
        }

        public System.DateTime Date
        {
            get { return m_date; }
            private set { m_date = value; }
        }

        public DataSourceWrapper Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        public uint Position
        {
            get { return m_position; }
            private set { m_position = value; }
        }

        public string Server
        {
            get { return m_server; }
            private set { m_server = value; }
        }

        public string Type
        {
            get { return m_type; }
            private set { m_type = value; }
        }
    }
}
