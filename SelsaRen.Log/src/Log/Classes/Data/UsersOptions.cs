using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using SelsaRen.Log.Classes.VirtualData;
namespace SelsaRen.Log.Classes.Data
{
    ///<summary>
    /// Class which defines which users should be filtered in the log
    ///</summary>
    public class UsersOptions : INotifyPropertyChanged
    {
        private List<string> m_users;

        private SearchList m_usersFastSearch;

        /// <summary>
        /// Runs this() first so the list and the option object exist for CopyTo to fill.
        /// </summary>
        public UsersOptions(UsersOptions source)
            : this()
        {
            source.CopyTo(this);
        }

        public UsersOptions()
        {
            m_users = new List<string>();
            ShowOperationFromDroppedUsers = new FilterOption<bool>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets a value indicating whether [GUI show operation from dropped users].
        /// </summary>
        /// <value>
        /// <c>true</c> if [GUI show operation from dropped users]; otherwise, <c>false</c>.
        /// </value>
        public bool GuiShowOperationFromDroppedUsers
        {
            get { return ShowOperationFromDroppedUsers.Value; }
            set
            {
                // Only a real change raises the event, and it is raised under the name
                // ShowOperationFromDroppedUsers.
                if (ShowOperationFromDroppedUsers.Value != value)
                {
                    ShowOperationFromDroppedUsers.Value = value;
                    OnPropertyChanged("ShowOperationFromDroppedUsers");
                }
            }
        }

        /// <summary>
        /// Gets or sets the dropped user option.
        /// </summary>
        /// <value>The dropped user option.</value>
        public FilterOption<bool> ShowOperationFromDroppedUsers 
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the user fast search.
        /// </summary>
        /// <value>The user fast search.</value>
        public SearchList UserFastSearch
        {
            get
            {
                return m_usersFastSearch;
            }
            set
            {
                m_usersFastSearch = value;
                // The index is prepared from the list held at the moment of assignment.
                m_usersFastSearch.PrepareIndex(m_users);
            }
        }

        public List<string> Users
        {
            get { return m_users; }
            set
            {
                // Only assigning a different list instance notifies; editing the current list in
                // place raises nothing.
                if (!ReferenceEquals(m_users, value))
                {
                    m_users = value;
                    OnPropertyChanged("Users");
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="System.Boolean"/> with the specified name.
        /// </summary>
        public bool this[string name]
        {
            get
            {
                return m_users.Contains(name);
            }
            set
            {
                // Removing before adding keeps a name from being added twice; setting false
                // removes one occurrence.
                m_users.Remove(name);
                if (value)
                {
                    m_users.Add(name);
                }

                OnPropertyChanged("Indexer");
            }
        }

        public bool CompareTo(UsersOptions other)
        {
            // Equal when both counts and the dropped-users flag match and every name here is in
            // the other list; order is ignored.
            if (m_users.Count != other.m_users.Count ||
                ShowOperationFromDroppedUsers.Value != other.ShowOperationFromDroppedUsers.Value)
            {
                return false;
            }

            foreach (string user in m_users)
            {
                if (!other.m_users.Contains(user))
                {
                    return false;
                }
            }
           
            return true;
        }

        public void CopyTo(UsersOptions destination)
        {
            // The destination gets its own copy of the list, so later edits on either side stay
            // separate.
            destination.m_users = new List<string>(m_users);

            ShowOperationFromDroppedUsers.CopyTo(destination.ShowOperationFromDroppedUsers);
        }

        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
