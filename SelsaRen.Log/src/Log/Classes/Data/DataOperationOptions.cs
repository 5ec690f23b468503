/*
 * Holds the data-operation part of a grid filter: flags for insert, update, delete and dropped
 * tables, plus lists of user and system tables. Flag setters raise PropertyChanged only when the
 * value really changes, while the list setters raise it on every assignment. PassesTable tests a
 * table id against both lists. CompareTo and CopyTo let one instance be checked against or copied
 * onto another.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SelsaRen.Log.Classes.FieldFilter;

namespace SelsaRen.Log.Classes.Data
{
    ///<summary>
    /// Grid filter on the data operations to show (insert, update, delete), the user and system tables
    /// they changed, and operations on tables that no longer exist.
    ///</summary>
    public class DataOperationOptions : INotifyPropertyChanged
    {
        /// <summary>
        /// PassesTable, CompareTo and CopyTo read and replace these fields directly, so those paths
        /// raise no PropertyChanged.
        /// </summary>
        private List<TableNameWrapper> m_userTables = new List<TableNameWrapper>();
        private List<TableNameWrapper> m_systemTables = new List<TableNameWrapper>();

        public DataOperationOptions()
        {
            Insert = new FilterOption<bool>();
            Update = new FilterOption<bool>();
            Delete = new FilterOption<bool>();
            ShowDroppedTables = new FilterOption<bool>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public FilterOption<bool> Insert { get; set; }
        public FilterOption<bool> Update { get; set; }
        public FilterOption<bool> Delete { get; set; }
        public FilterOption<bool> ShowDroppedTables { get; set; }

        public bool GuiShowDroppedTables
        {
            get { return ShowDroppedTables.Value; }
            set
            {
                // The event is raised under the name ShowDroppedTables, not GuiShowDroppedTables.
                if (ShowDroppedTables.Value != value)
                {
                    ShowDroppedTables.Value = value;
                    OnPropertyChanged("ShowDroppedTables");
                }
            }
        }

        /// <summary>User tables whose operations are shown.</summary>
        public List<TableNameWrapper> UserTables
        {
            get { return m_userTables; }
            set
            {
                // There is no equality check, so assigning the same list still raises the event.
                m_userTables = value;
                OnPropertyChanged("UserTables");
            }
        }

        /// <summary>System tables whose operations are shown.</summary>
        public List<TableNameWrapper> SystemTables
        {
            get { return m_systemTables; }
            set
            {
                m_systemTables = value;
                OnPropertyChanged("SystemTables");
            }
        }

        /// <summary>
        /// This is a plain flag with no event, and PassesTable does not read it.
        /// </summary>
        public bool UserTablesEnabled { get; set; }

        public bool SystemTablesEnabled { get; set; }

        /// <summary>Whether the insert, update or delete operations are shown.</summary>
        public bool this[FilterType type]
        {
            // GetOption maps every value other than Insert and Update to Delete.
            get { return GetOption(type).Value; }
            set
            {
                FilterOption<bool> option = GetOption(type);
                if (option.Value != value)
                {
                    option.Value = value;
                    // The event name is the enum member's name, so setting FilterType.Update
                    // raises "Update".
                    OnPropertyChanged(type.ToString());
                }
            }
        }

        /// <summary>True when the table id is one of the user or system tables shown.</summary>
        public bool PassesTable(int tableId)
        {
            // With both lists empty, every id fails. With user ids {3, 7} and no system tables, id
            // 7 passes and id 5 fails.
            return m_userTables.Any(t => t.Id == tableId) || m_systemTables.Any(t => t.Id == tableId);
        }

        public bool CompareTo(DataOperationOptions other)
        {
            // Only the option values and table ids are compared; UserTablesEnabled and
            // SystemTablesEnabled are left out.
            return Insert.Value == other.Insert.Value && Update.Value == other.Update.Value
                && Delete.Value == other.Delete.Value && ShowDroppedTables.Value == other.ShowDroppedTables.Value
                && SameTables(m_userTables, other.m_userTables) && SameTables(m_systemTables, other.m_systemTables);
        }

        public void CopyTo(DataOperationOptions destination)
        {
            Insert.CopyTo(destination.Insert);
            Update.CopyTo(destination.Update);
            Delete.CopyTo(destination.Delete);
            ShowDroppedTables.CopyTo(destination.ShowDroppedTables);
            // The destination gets its own lists, so later edits on either side stay separate.
            destination.m_userTables = new List<TableNameWrapper>(m_userTables);
            destination.m_systemTables = new List<TableNameWrapper>(m_systemTables);
            // The enabled flags are plain properties, so copying them raises no event on the
            // destination.
            destination.UserTablesEnabled = UserTablesEnabled;
            destination.SystemTablesEnabled = SystemTablesEnabled;
        }

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private FilterOption<bool> GetOption(FilterType type)
        {
            switch (type)
            {
                case FilterType.Insert:
                    return Insert;
                case FilterType.Update:
                    return Update;
                default:
                    return Delete;
            }
        }

        private static bool SameTables(List<TableNameWrapper> first, List<TableNameWrapper> second)
        {
            // Order is ignored, and the comparison is one-way with only the counts matched. For
            // example, first {1, 1} and second {1, 2} have equal counts, and every id in first
            // occurs in second, so the result is true.
            return first.Count == second.Count && first.All(t => second.Any(s => s.Id == t.Id));
        }
    }
}
