/*
 * Adapts the project's grid filter and log filter for a filter panel. It exposes short summary
 * strings for each filter section and raises change notifications for them when the underlying
 * option objects report changes. The constructor passes the data manager's DDL objects into the
 * grid filter and hooks the option objects' PropertyChanged events. It then builds user rows and
 * builds operation rows only for operations that are enabled. User and DataOperation rows do not
 * hold their own checked state: their Use property reads and writes the shared option object by
 * key, so ticking a row edits the filter directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Classes.Data;
using SelsaRen.Log.Classes;
using static SelsaRen.Log.Classes.Utils;
using SelsaRen.Log.Classes.VirtualData;
using FieldFilter = SelsaRen.Log.Classes.FieldFilter;
using SelsaRen.Log.Classes.ViewModel;
using SelsaRen.Log.Properties;
using SelsaRen.Engine;
using SelsaRen.Common.UI;

namespace SelsaRen.Log.Controls.Filter
{
    public class FilterViewModel : BaseProjectViewModel
    {
        #region Classes

        /// <summary>
        /// Row for one user name; its checked state lives in the UsersOptions object passed in,
        /// indexed by Name.
        /// </summary>
        public class User
        {
            public User(string name, UsersOptions options)
            {
                Name = name;
                Options = options;
            }

            /// <summary>
            /// Reads and writes the Options entry keyed by the current Name, so changing Name
            /// afterwards makes Use point at a different entry.
            /// </summary>
            public bool Use
            {
                get { return Options[Name]; }
                set { Options[Name] = value; }
            }

            public string Name { get; set; }

            public UsersOptions Options { get; private set; }
        }

        /// <summary>
        /// Row for one data operation type; its checked state is the DataOperationOptions entry
        /// indexed by Filter.
        /// </summary>
        public class DataOperation
        {
            public DataOperation(
                FieldFilter.FilterType filter,
                DataOperationOptions options)
            {
                Filter = filter;
                Options = options;
            }

            public bool Use
            {
                get { return Options[Filter]; }
                set { Options[Filter] = value; }
            }

            public FieldFilter.FilterType Filter { get; set; }

            public DataOperationOptions Options { get; private set; }

            /// <summary>
            /// Display text for the row; Insert, Update and Delete map to localized strings, and
            /// any other FilterType value yields the literal "Delete".
            /// </summary>
            public string Name
            {
                get
                {
                    switch (Filter)
                    {
                        case FieldFilter.FilterType.Insert:
                            return GuiStrings.InsertRow;
                        case FieldFilter.FilterType.Update:
                            return GuiStrings.UpdateRow;
                        case FieldFilter.FilterType.Delete:
                            return GuiStrings.DeleteRow;
                    }

                    return "Delete";
                }
            }

            /// <summary>
            /// Small icon for the row; a FilterType other than Insert, Update or Delete gets the
            /// insert icon.
            /// </summary>
            public System.Drawing.Image Image
            {
                get
                {
                    switch (Filter)
                    {
                        case FieldFilter.FilterType.Insert:
                            return Icons.InsertPlus.Small();
                        case FieldFilter.FilterType.Update:
                            return Icons.UpdatePencil.Small();
                        case FieldFilter.FilterType.Delete:
                            return Icons.DeleteMinus.Small();
                    }

                    return Icons.InsertPlus.Small();
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Statement order matters here: DataManager must be assigned before GridFilter.Initialize,
        /// because the DdlObjects property reads DataManager.DdlObjects.
        /// </summary>
        public FilterViewModel(
            LogProject project,
            DataManager manager)
            : base(project)
        {
            DataManager = manager;
            
            project.GridFilter.Initialize(project, DdlObjects);

            // Each handler turns a change in a sub-filter into a notification for the matching
            // *Formatted property, so bound summary labels refresh.
            project.GridFilter.PropertyChanged += GridFilter_PropertyChanged;
            project.GridFilter.DataOperationsFilter.PropertyChanged +=
                DataOperations_PropertyChanged;
            project.GridFilter.OtherFilter.PropertyChanged += OtherFilter_PropertyChanged;
            project.GridFilter.SchemaOperationsFilter.PropertyChanged +=
                SchemaOperationsFilter_PropertyChanged;


            // On this first call m_users is still empty, so no names are added to
            // UsersFilter.Users; only the rows are built.
            InitializeUsers();

            // Operations whose Enabled flag is false keep a null property, which DataOperations
            // filters out.
            if (Project.GridFilter.DataOperationsFilter.Insert.Enabled)
                Insert = new DataOperation(
                    FieldFilter.FilterType.Insert,
                    project.GridFilter.DataOperationsFilter);

            if (Project.GridFilter.DataOperationsFilter.Update.Enabled)
                Update = new DataOperation(
                    FieldFilter.FilterType.Update,
                    project.GridFilter.DataOperationsFilter);

            if (Project.GridFilter.DataOperationsFilter.Delete.Enabled)
                Delete = new DataOperation(FieldFilter.FilterType.Delete,
                    project.GridFilter.DataOperationsFilter);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Rebuilds the user rows from the names the log filter passes, or from every database user
        /// name when that list is null. When a previous row list exists, any name it lacked is
        /// added to UsersFilter.Users. For example, if the old rows were A and B and the source now
        /// gives A, B and C, then C is added. On the first call, or whenever the old list is empty,
        /// nothing is added.
        /// </summary>
        public void InitializeUsers()
        {
            // Keeps the previous rows so that new names can be detected by comparing against them.
            List<User> old = m_users;
            m_users = new List<User>();
            
            IEnumerable<string> users = Project.LogFilter.UserNamesToPass == null
                ? Project.Database.UserNames
                : Project.LogFilter.UserNamesToPass;

            foreach (string user in users)
            {
                if (old.Count > 0)
                {
                    User findUser = old.FirstOrDefault(t => t.Name == user);

                    if (findUser == null) Project.GridFilter.UsersFilter.Users.Add(user);
                }
                
                m_users.Add(new User(user, Project.GridFilter.UsersFilter));
            }

            // Announces Users as changed, because m_users now refers to a new list.
            OnPropertyChanged(PropName<FilterViewModel>(m => m.Users));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only a change to ExcludedSchemaObjects affects DdlObjectsFormatted; other schema option
        /// changes are ignored.
        /// </summary>
        private void SchemaOperationsFilter_PropertyChanged(
            object sender,
            PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropName<SchemaOperationOptions>(f => f.ExcludedSchemaObjects))
                OnPropertyChanged(PropName<FilterViewModel>(m => m.DdlObjectsFormatted));
        }

        /// <summary>
        /// Compares against DateTimeOptions property names: a change to Days refreshes the day
        /// summary, and a change to any time-of-day setting refreshes the period summary.
        /// </summary>
        private void GridFilter_PropertyChanged(
            object sender,
            PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropName<DateTimeOptions>(d => d.Days))
            {
                OnPropertyChanged(PropName<FilterViewModel>(m => m.DaysFormatted));
            }
            else if (e.PropertyName == PropName<DateTimeOptions>(d => d.UseWholeDay)
                     || e.PropertyName == PropName<DateTimeOptions>(d => d.ToDailyTime)
                     || e.PropertyName == PropName<DateTimeOptions>(d => d.FromDailyTime)
                     || e.PropertyName == PropName<DateTimeOptions>(d => d.UseWholeDay)
                     || e.PropertyName == PropName<DateTimeOptions>(d => d.UseToTime)
                     || e.PropertyName == PropName<DateTimeOptions>(d => d.UseFromTime))
            {
                OnPropertyChanged(PropName<FilterViewModel>(m => m.PeriodFormatted));
            }
        }

        /// <summary>
        /// Property names here are string literals, so renaming Spid or Descriptions in the options
        /// class would silently stop these notifications.
        /// </summary>
        private void OtherFilter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "Spid")
                OnPropertyChanged(PropName<FilterViewModel>(model => model.SpidFormatted));

            if (e.PropertyName == "Descriptions")
            {
                OnPropertyChanged(PropName<FilterViewModel>(model => model.DescriptionsFormatted));
            }
        }

        /// <summary>
        /// Matches on literal property names as well; a change to UserTables or SystemTables
        /// refreshes the corresponding count summary.
        /// </summary>
        private void DataOperations_PropertyChanged(
            object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "UserTables")
                OnPropertyChanged(PropName<FilterViewModel>(m => m.UserTablesFormatted));
            else if (e.PropertyName == "SystemTables")
                OnPropertyChanged(PropName<FilterViewModel>(m => m.SystemTablesFormatted));
        }

        #endregion

        #region Properties

        public DataManager DataManager { get; private set; }
        
        public SelsaRen.Log.Classes.Data.DdlObjects DdlObjects
        {
            get { return DataManager.DdlObjects; }
        }

        /// <summary>
        /// Starts as an empty list rather than null, which InitializeUsers relies on when it reads
        /// old.Count.
        /// </summary>
        private List<User> m_users = new List<User>();
        public IEnumerable<User> Users
        {
            get { return m_users; }
        }

        /// <summary>The operation rows that the audit read, in the order insert, update, delete.</summary>
        public IEnumerable<DataOperation> DataOperations
        {
            // Builds a new list on every read, in insert, update, delete order, skipping
            // operations that were not enabled at construction.
            get { return new[] { Insert, Update, Delete }.Where(o => o != null).ToList(); }
        }

        public DataOperation Insert { get; private set; }
        public DataOperation Update { get; private set; }
        public DataOperation Delete { get; private set; }

        /// <summary>
        /// Same object as Project.GridFilter, exposed so bindings can reach the filter options
        /// directly.
        /// </summary>
        public LogProjectFilter GridFilter
        {
            get { return Project.GridFilter; }
        }
        
        #region DateTimeFilter

        /// <summary>
        /// Shows the whole-day text, or the enabled bounds in 24-hour form with a blank for an
        /// unused side. For example, a from time of 08:30 with no to time gives "08:30:00 - ".
        /// </summary>
        public string PeriodFormatted
        {
            get
            {
                if (Project.GridFilter.DateTimeFilter.UseWholeDay)
                    return GuiStrings.WholeDay;
                else
                {
                    string from = Project.GridFilter.DateTimeFilter.UseFromTime ?
                        Project.GridFilter.DateTimeFilter.FromDailyTime.ToString("HH:mm:ss") : string.Empty;

                    string to = Project.GridFilter.DateTimeFilter.UseToTime ?
                        Project.GridFilter.DateTimeFilter.ToDailyTime.ToString("HH:mm:ss") : string.Empty;
                    
                    return string.Format("{0} - {1}", from, to);
                }
            }
        }

        /// <summary>
        /// When all seven days are selected it returns the localized "all" text. Otherwise it joins
        /// the selected day names in Monday-to-Sunday order. Each name gets ", " appended, and the
        /// last two characters are cut off, so Monday plus Friday gives "Monday, Friday". With no
        /// days selected it returns an empty string.
        /// </summary>
        public string DaysFormatted
        {
            get
            {
                if (Project.GridFilter.DateTimeFilter.UseMonday
                    && Project.GridFilter.DateTimeFilter.UseTuesday
                    && Project.GridFilter.DateTimeFilter.UseWednesday
                    && Project.GridFilter.DateTimeFilter.UseThursday
                    && Project.GridFilter.DateTimeFilter.UseFriday
                    && Project.GridFilter.DateTimeFilter.UseSaturday
                    && Project.GridFilter.DateTimeFilter.UseSunday)
                    return GuiStrings.All;
                else
                {
                    string ret = Project.GridFilter.DateTimeFilter.UseMonday ?
                        string.Format("{0}, ", GuiStrings.Monday) : string.Empty;
                    ret += Project.GridFilter.DateTimeFilter.UseTuesday ?
                        string.Format("{0}, ", GuiStrings.Tuesday) : string.Empty;
                    ret += Project.GridFilter.DateTimeFilter.UseWednesday ?
                        string.Format("{0}, ", GuiStrings.Wednesday) : string.Empty;
                    ret += Project.GridFilter.DateTimeFilter.UseThursday ?
                        string.Format("{0}, ", GuiStrings.Thursday) : string.Empty;
                    ret += Project.GridFilter.DateTimeFilter.UseFriday ?
                        string.Format("{0}, ", GuiStrings.Friday) : string.Empty;
                    ret += Project.GridFilter.DateTimeFilter.UseSaturday ?
                        string.Format("{0}, ", GuiStrings.Saturday) : string.Empty;
                    ret += Project.GridFilter.DateTimeFilter.UseSunday ?
                        string.Format("{0}, ", GuiStrings.Sunday) : string.Empty;

                    if (ret.Length > 0)
                        return ret.Substring(0, ret.Length - 2);
                    else
                        return string.Empty;
                }
            }
        }
        
        /// <summary>
        /// Describes the log filter's time range: a custom range prints both ends in invariant
        /// 12-hour format with milliseconds. DateTime.MinValue and DateTime.MaxValue mean an open
        /// start or end. The span modes insert DeltaTimeSpan.TotalHours into a format string, so 90
        /// minutes shows as 1.5. An unmatched range type returns an empty string.
        /// </summary>
        public string SessionTimeFormatted
        {
            get
            {
                switch (Project.LogFilter.BeginTimeRangeType)
                {
                    case AuditingFilter.TimeRange.Custom:
                    {
                        string fromTime = Project.LogFilter.BeginTimeRangeFrom == DateTime.MinValue ? GuiStrings.BeginningOfData : Project.LogFilter.BeginTimeRangeFrom.ToString("MM/dd/yyyy hh:mm:ss.fff tt", System.Globalization.CultureInfo.InvariantCulture);
                        string toTime = Project.LogFilter.EndTimeRangeTo == DateTime.MaxValue ? GuiStrings.EndOfData : Project.LogFilter.EndTimeRangeTo.ToString("MM/dd/yyyy hh:mm:ss.fff tt", System.Globalization.CultureInfo.InvariantCulture);

                        return string.Format("{0} - {1}", fromTime, toTime);
                    }
                    case AuditingFilter.TimeRange.TimeSpanToLastOperation:
                        return string.Format(GuiStrings.LastParamHoursFromAllDataSources, Project.LogFilter.DeltaTimeSpan.TotalHours);
                    case AuditingFilter.TimeRange.TimeSpanFromFirstOperation:
                        return string.Format(GuiStrings.FirstParamHoursFromAllDataSources, Project.LogFilter.DeltaTimeSpan.TotalHours);
                    case AuditingFilter.TimeRange.Everything:
                        return string.Format("{0}",GuiStrings.WholeTransactionLog);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// True only when the range type is not Everything and at least one bound differs from its
        /// MinValue or MaxValue sentinel. For example, a Custom range from MinValue to MaxValue
        /// counts as inactive.
        /// </summary>
        public bool TimeFilterActive
        {
            get
            {
                return (Project.LogFilter.BeginTimeRangeType != AuditingFilter.TimeRange.Everything &&
                       (Project.LogFilter.BeginTimeRangeFrom != DateTime.MinValue ||
                       Project.LogFilter.EndTimeRangeTo != DateTime.MaxValue));
            }
        }
        #endregion

        #region OtherFilter

        /// <summary>
        /// Reports only whether any SPID is set, not how many.
        /// </summary>
        public string SpidFormatted
        {
            get
            {
                if (Project.GridFilter.OtherFilter.Spid.Count == 0)
                {
                    return GuiStrings.NotSet;
                }
                else
                    return GuiStrings.Set;
            }
        }

        /// <summary>
        /// Set as soon as at least one description entry exists.
        /// </summary>
        public string DescriptionsFormatted
        {
            get
            {
                if (Project.GridFilter.OtherFilter.Descriptions.Count > 0)
                    return GuiStrings.Set;
                else
                    return GuiStrings.NotSet;
            }
        }

        #endregion
        #region DataOperationsFilter

        /// <summary>
        /// An empty selection gives the localized "none" text. The selection counts as all when its
        /// size equals the number of available user tables. Available tables are the database's
        /// user table names when UserTableIdsToPass is null, otherwise the length of that array.
        /// For example, 12 of 12 gives "All (12)" and 5 of 12 gives "5 Selected", using the
        /// localized words. Only counts are compared, not which tables are selected.
        /// </summary>
        public string UserTablesFormatted
        {
            get
            {
                if (Project.GridFilter.DataOperationsFilter.UserTables.Count > 0)
                {
                    // A null id array means the log filter passes every user table, so the
                    // database's own table count is the total.
                    if (Project.LogFilter.UserTableIdsToPass == null)
                    {
                        if (Project.Database.UserTableNames.Count ==
                            Project.GridFilter.DataOperationsFilter.UserTables.Count)
                            return string.Format("{0} ({1})",
                                GuiStrings.All, Project.GridFilter.DataOperationsFilter.UserTables.Count);
                    }
                    else if (Project.LogFilter.UserTableIdsToPass.Length ==
                        Project.GridFilter.DataOperationsFilter.UserTables.Count)
                        return string.Format("{0} ({1})",
                            GuiStrings.All, Project.GridFilter.DataOperationsFilter.UserTables.Count);

                    // Reached both when the counts differ and when the null-array branch finds
                    // unequal counts.
                    return string.Format("{0} {1}",
                        Project.GridFilter.DataOperationsFilter.UserTables.Count, GuiStrings.Selected);
                }

                return GuiStrings.None;
            }
        }

        /// <summary>
        /// Mirrors UserTablesFormatted for system tables. The total is the database's system table
        /// names when SystemTableIdsToPass is null, otherwise the length of that array.
        /// </summary>
        public string SystemTablesFormatted
        {
            get
            {
                if (Project.GridFilter.DataOperationsFilter.SystemTables.Count > 0)
                {
                    if (Project.LogFilter.SystemTableIdsToPass == null)
                    {
                        if (Project.Database.SystemTableNames.Count ==
                            Project.GridFilter.DataOperationsFilter.SystemTables.Count)
                            return string.Format("{0} ({1})",
                                GuiStrings.All, Project.GridFilter.DataOperationsFilter.SystemTables.Count);
                    }
                    else if (Project.LogFilter.SystemTableIdsToPass.Length ==
                        Project.GridFilter.DataOperationsFilter.SystemTables.Count)
                        return string.Format("{0} ({1})",
                            GuiStrings.All, Project.GridFilter.DataOperationsFilter.SystemTables.Count);


                    return string.Format("{0} {1}",
                        Project.GridFilter.DataOperationsFilter.SystemTables.Count,
                        GuiStrings.Selected);
                }

                return GuiStrings.None;
            }
        }

        #endregion

        #region SchemaOperationsFilter

        /// <summary>
        /// Set when at least one schema object is excluded; goes through the GridFilter property,
        /// which is the same object as Project.GridFilter.
        /// </summary>
        public string DdlObjectsFormatted
        {
            get
            {
                if (GridFilter.SchemaOperationsFilter.ExcludedSchemaObjects.Count == 0)
                {
                    return GuiStrings.NotSet;
                }
                else
                    return GuiStrings.Set;
            }
        }

        #endregion

        #endregion

    }
}
