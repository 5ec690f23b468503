/*
 * Holds the log grid's filter as six option objects and tracks it against two snapshots.
 * Initialize reads the project's audit filter, sets each option's value and whether the user may
 * change it, then copies itself into DefaultFilter. SaveAppliedFilter later copies the current
 * state into a private last-applied snapshot. ApplyEnabled, ClearEnabled and most of the
 * Is…Applied queries compare the live options with those snapshots, and Clear copies DefaultFilter
 * back, so Initialize must run before any of them. Changes raised by the option objects are
 * relayed as this object's own PropertyChanged, and filters are saved to and loaded from XML files
 * with XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Engine;
using SelsaRen.Log.Properties;

namespace SelsaRen.Log.Classes.Data
{
    ///<summary>
    /// Class which defines which log records should be filtered in the gui
    ///</summary>
    public class LogProjectFilter : INotifyPropertyChanged
    {
        /// <summary>
        /// Snapshot taken by SaveAppliedFilter. It is null until then and again after Clear, which
        /// sends ApplyEnabled and ClearEnabled back to comparing against DefaultFilter. Being
        /// private, XmlSerializer does not write it.
        /// </summary>
        private LogProjectFilter m_lastAppliedFilter;

        /// <summary>
        /// The option objects are created and subscribed by this(), and the source's values are
        /// then copied into them, so the new instance relays its own events. DefaultFilter and
        /// DdlOperationsSelected are not copied, so a copy has no DefaultFilter of its own.
        /// </summary>
        public LogProjectFilter(LogProjectFilter source)
            : this()
        {
            source.CopyTo(this);
        }

        public LogProjectFilter()
        {
            // Starts false. CopyTo carries the source's value across, so copies and loaded files
            // keep whatever the source held.
            Initialized = false;

            DataOperationsFilter = new DataOperationOptions();
            DateTimeFilter = new DateTimeOptions();
            SchemaOperationsFilter = new SchemaOperationOptions();
            UsersFilter = new UsersOptions();
            OtherFilter = new OtherOptions();
            TransactionFilter = new TransactionOptions();

            // Relays come only from the six objects created here. An object later assigned through
            // one of the property setters is not subscribed.
            DataOperationsFilter.PropertyChanged += filter_PropertyChanged;
            DateTimeFilter.PropertyChanged += filter_PropertyChanged;
            SchemaOperationsFilter.PropertyChanged += filter_PropertyChanged;
            UsersFilter.PropertyChanged += filter_PropertyChanged;
            OtherFilter.PropertyChanged += filter_PropertyChanged;
            TransactionFilter.PropertyChanged += filter_PropertyChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the data operations filter.
        /// </summary>
        /// <value>The data operations filter.</value>
        public DataOperationOptions DataOperationsFilter 
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date time filter.
        /// </summary>
        /// <value>The date time filter.</value>
        public DateTimeOptions DateTimeFilter 
        { 
            get; 
            set;
        }

        /// <summary>
        /// Gets a value indicating whether [DDL operations selected].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [DDL operations selected]; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool DdlOperationsSelected 
        {
            // Set only by Initialize. XmlIgnore keeps it out of saved files, and OpenFilter does
            // not touch it.
            get;
            private set;
        }

        /// <summary>
        /// Gets the default filter.
        /// </summary>
        /// <value>The default filter.</value>
        [XmlIgnore]
        public LogProjectFilter DefaultFilter
        {
            // Snapshot built at the end of Initialize. Clear, ClearEnabled and the Is…Applied
            // queries read it, so they expect Initialize to have run first.
            get;
            private set;
        }

        /// <summary>
        /// Not set to true anywhere in this class. It only travels with CopyTo.
        /// </summary>
        public bool Initialized
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the other filter.
        /// </summary>
        /// <value>The other filter.</value>
        public OtherOptions OtherFilter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the schema operations filter.
        /// </summary>
        /// <value>The schema operations filter.</value>
        public SchemaOperationOptions SchemaOperationsFilter 
        { 
            get; 
            set;
        }

        /// <summary>
        /// Gets or sets the transaction filter.
        /// </summary>
        /// <value>The transaction filter.</value>
        public TransactionOptions TransactionFilter 
        { 
            get; 
            set;
        }

        public UsersOptions UsersFilter 
        { 
            get; 
            set;
        }

        /// <summary>Raised by Clear once the filter is back to its defaults.</summary>
        public event EventHandler FilterCleared;

        // Whether the grid filter panel's pages have anything to narrow: the audit's own filter
        // bounds what the grid can choose.
        public bool IsDateTimeFilterAvailable => true;
        /// <summary>
        /// The Enabled flags come from the audit filter in Initialize. The data page is offered
        /// when at least one DML operation or one table kind was allowed by the audit.
        /// </summary>
        public bool IsDataOperationsFilterAvailable =>
            DataOperationsFilter.Insert.Enabled || DataOperationsFilter.Update.Enabled || DataOperationsFilter.Delete.Enabled ||
            DataOperationsFilter.UserTablesEnabled || DataOperationsFilter.SystemTablesEnabled;
        /// <summary>
        /// Follows the audit's DDL list. It is false when that list is empty or holds only
        /// DdlOperationTypes.All.
        /// </summary>
        public bool IsSchemaOperationsFilterAvailable => DdlOperationsSelected;
        public bool IsUsersFilterAvailable => true;
        /// <summary>
        /// The states page is offered when the audit allowed at least one state. Because the
        /// duration check is fixed to true, the transaction page is always available.
        /// </summary>
        public bool IsTransactionStateFilterAvailable =>
            TransactionFilter.Aborted.Enabled || TransactionFilter.Commited.Enabled ||
            TransactionFilter.Running.Enabled || TransactionFilter.Unknown.Enabled;
        public bool IsTransactionDurationFilterAvailable => true;
        public bool IsTransactionFilterAvailable => IsTransactionStateFilterAvailable || IsTransactionDurationFilterAvailable;
        public bool IsOtherFilterAvailableSpid => true;
        public bool IsOtherFilterAvailableDescription => true;
        public bool IsOtherFilterAvailable => IsOtherFilterAvailableSpid || IsOtherFilterAvailableDescription;

        /// <summary>
        /// Apply is offered only when the current state differs from the last applied filter, or
        /// from the default if nothing has been applied yet. For example, after Initialize and one
        /// checkbox change, CompareTo is false, so this returns true.
        /// </summary>
        public bool ApplyEnabled()
        {
            LogProjectFilter check = m_lastAppliedFilter != null ? 
                m_lastAppliedFilter : DefaultFilter;

            // Before Initialize there is nothing to compare against, so Apply stays disabled
            // instead of throwing.
            if (check == null) return false;

            return !CompareTo(check);
        }

        /// <summary>
        /// Copies the default values into the existing option objects, so subscriptions stay in
        /// place. It then drops the applied snapshot, so both Apply and Clear read against the
        /// default afterwards.
        /// </summary>
        public void Clear()
        {
            DefaultFilter.CopyTo(this);
            m_lastAppliedFilter = null;
            FilterCleared?.Invoke(this, EventArgs.Empty);
        }

        public bool ClearEnabled()
        {
            // Once a filter has been applied, Clear stays offered even when the current state
            // matches the default, because the grid still shows the applied result.
            return m_lastAppliedFilter != null ? true : !CompareTo(DefaultFilter);
        }

        /// <summary>
        /// Tests equality, not ordering. It is true only when all six option groups match, and it
        /// stops at the first group that differs.
        /// </summary>
        public bool CompareTo(LogProjectFilter other)
        {
            return 
                DataOperationsFilter.CompareTo(other.DataOperationsFilter) &&
                SchemaOperationsFilter.CompareTo(other.SchemaOperationsFilter) &&
                UsersFilter.CompareTo(other.UsersFilter) &&
                OtherFilter.CompareTo(other.OtherFilter) &&
                TransactionFilter.CompareTo(other.TransactionFilter) &&
                DateTimeFilter.CompareTo(other.DateTimeFilter);
        }

        /// <summary>
        /// Copies into the destination's existing option objects rather than replacing them. The
        /// single "AllInstance" notification then tells the destination's listeners that everything
        /// may have changed.
        /// </summary>
        public void CopyTo(LogProjectFilter destination)
        {
            DataOperationsFilter.CopyTo(destination.DataOperationsFilter);
            SchemaOperationsFilter.CopyTo(destination.SchemaOperationsFilter);
            UsersFilter.CopyTo(destination.UsersFilter);
            OtherFilter.CopyTo(destination.OtherFilter);
            TransactionFilter.CopyTo(destination.TransactionFilter);
            DateTimeFilter.CopyTo(destination.DateTimeFilter);
            destination.Initialized = Initialized;
            destination.OnPropertyChanged("AllInstance");
        }

        public void Initialize(LogProject project, DdlObjects ddlObjects)
        {
            // A list holding only the All entry counts as not narrowed, so the schema page is not
            // offered for it.
            DdlOperationsSelected = project.LogFilter.DdlOperationTypesToPass.Length != 0;

            if(DdlOperationsSelected && project.LogFilter.DdlOperationTypesToPass.Length == 1 && 
                project.LogFilter.DdlOperationTypesToPass[0] == DdlOperationTypes.All)
            {
                DdlOperationsSelected = false;
            }

            // A null or empty state list means the audit passes every state, so all four boxes
            // start checked. Otherwise only the listed states are checked, and Rollback maps to
            // Aborted.
            if (project.LogFilter.StatesToPass == null || project.LogFilter.StatesToPass.Length == 0)
            {
                TransactionFilter.Aborted.Value = true;
                TransactionFilter.Commited.Value = true;
                TransactionFilter.Running.Value = true;
                TransactionFilter.Unknown.Value = true;
            }
            else
            {
                TransactionFilter.Aborted.Value = false;
                TransactionFilter.Commited.Value = false;
                TransactionFilter.Running.Value = false;
                TransactionFilter.Unknown.Value = false;

                foreach (TransactionState state in project.LogFilter.StatesToPass)
                {
                    switch (state)
                    {
                        case TransactionState.Rollback:
                            TransactionFilter.Aborted.Value = true;
                            break;
                        case TransactionState.Committed:
                            TransactionFilter.Commited.Value = true;
                            break;
                        case TransactionState.Running:
                            TransactionFilter.Running.Value = true;
                            break;
                        case TransactionState.Unknown:
                            TransactionFilter.Unknown.Value = true;
                            break;
                    }
                }
            }

            // All three operations are cleared first, so an empty OperationTypesToPass leaves none
            // checked. The All entry checks all three at once.
            DataOperationsFilter.Delete.Value = false;
            DataOperationsFilter.Insert.Value = false;
            DataOperationsFilter.Update.Value = false;
            foreach (DmlOperationType op in project.LogFilter.OperationTypesToPass)
            {
                switch (op)
                {
                    case DmlOperationType.All:
                        DataOperationsFilter.Delete.Value = true;
                        DataOperationsFilter.Insert.Value = true;
                        DataOperationsFilter.Update.Value = true;
                        break;
                    case DmlOperationType.Delete:
                        DataOperationsFilter.Delete.Value = true;
                        break;
                    case DmlOperationType.Insert:
                        DataOperationsFilter.Insert.Value = true;
                        break;
                    case DmlOperationType.Update:
                        DataOperationsFilter.Update.Value = true;
                        break;
                }
            }

            SchemaOperationsFilter.InitializeOperationsToUse(project.LogFilter.DdlOperationTypesToPass);
            // Each Initialize starts with no excluded schema objects. IsExcludeDdlFilterApplied
            // relies on this empty starting point.
            SchemaOperationsFilter.ExcludedSchemaObjects.Clear();

            // TimeSpan.MinValue marks "no audit minimum". Otherwise the minimum is taken in whole
            // seconds, with the fraction dropped: 90.7 s becomes 90. It is also stored as the
            // lowest value the grid may choose.
            TransactionFilter.UseMinimumTransactionDuration.Value =
                project.LogFilter.MinDurationToPass != TimeSpan.MinValue;
            TransactionFilter.MinimumTransactionDuration = project.LogFilter.MinDurationToPass != TimeSpan.MinValue ? 
                (int)project.LogFilter.MinDurationToPass.TotalSeconds : 0;
            TransactionFilter.MinimumTransactionDurationMinValue = TransactionFilter.MinimumTransactionDuration;

            DataOperationsFilter.ShowDroppedTables.Value = project.LogFilter.PassUnknownTables;
            UsersFilter.ShowOperationFromDroppedUsers.Value = project.LogFilter.PassUnknownUsers;

            // Table lists are rebuilt only for the table kinds the audit passes. When a kind is
            // not passed, its list keeps whatever it held before.
            if (project.LogFilter.PassUserTables)
            {
                DataOperationsFilter.UserTables = GetSelectedTables(project.Database.UserTableNames,
                    project.LogFilter.UserTableIdsToPass);
            }

            if (project.LogFilter.PassSystemTables)
            {
                DataOperationsFilter.SystemTables = GetSelectedTables(project.Database.SystemTableNames,
                    project.LogFilter.SystemTableIdsToPass);
            }

            OtherFilter.Descriptions.Clear();
            OtherFilter.Spid.Clear();

            // A null name list means every database user passes. A non-null list, even an empty
            // one, is used as it stands.
            IEnumerable<string> selectedUsers;
            if (project.LogFilter.UserNamesToPass == null)
            {
                selectedUsers = project.Database.UserNames;
            }
            else
            {
                selectedUsers = project.LogFilter.UserNamesToPass;
            }

            UsersFilter.Users.Clear();
            foreach (string selectedUser in selectedUsers)
            {
                UsersFilter.Users.Add(selectedUser);
            }

            // Mirrors the value pass above. States the audit excludes are both unchecked and
            // locked, so the grid can only narrow within what the audit kept.
            if (project.LogFilter.StatesToPass == null || project.LogFilter.StatesToPass.Length == 0)
            {
                TransactionFilter.Aborted.Enabled = true;
                TransactionFilter.Commited.Enabled = true;
                TransactionFilter.Running.Enabled = true;
                TransactionFilter.Unknown.Enabled = true;
            }
            else
            {
                TransactionFilter.Aborted.Enabled = false;
                TransactionFilter.Commited.Enabled = false;
                TransactionFilter.Running.Enabled = false;
                TransactionFilter.Unknown.Enabled = false;

                foreach (TransactionState state in project.LogFilter.StatesToPass)
                {
                    switch (state)
                    {
                        case TransactionState.Rollback:
                            TransactionFilter.Aborted.Enabled = true;
                            break;
                        case TransactionState.Committed:
                            TransactionFilter.Commited.Enabled = true;
                            break;
                        case TransactionState.Running:
                            TransactionFilter.Running.Enabled = true;
                            break;
                        case TransactionState.Unknown:
                            TransactionFilter.Unknown.Enabled = true;
                            break;
                    }
                }
            }

            // When the audit already sets a minimum duration, the checkbox is checked and locked.
            // It can be changed only when the audit has no minimum.
            TransactionFilter.UseMinimumTransactionDuration.Enabled =
                project.LogFilter.MinDurationToPass == TimeSpan.MinValue;

            DataOperationsFilter.Delete.Enabled = false;
            DataOperationsFilter.Insert.Enabled = false;
            DataOperationsFilter.Update.Enabled = false;

            foreach (DmlOperationType op in project.LogFilter.OperationTypesToPass)
            {
                switch (op)
                {
                    case DmlOperationType.All:
                        DataOperationsFilter.Delete.Enabled = true;
                        DataOperationsFilter.Insert.Enabled = true;
                        DataOperationsFilter.Update.Enabled = true;
                        break;
                    case DmlOperationType.Delete:
                        DataOperationsFilter.Delete.Enabled = true;
                        break;
                    case DmlOperationType.Insert:
                        DataOperationsFilter.Insert.Enabled = true;
                        break;
                    case DmlOperationType.Update:
                        DataOperationsFilter.Update.Enabled = true;
                        break;
                }
            }

            DataOperationsFilter.ShowDroppedTables.Enabled = project.LogFilter.PassUnknownTables;
            DataOperationsFilter.UserTablesEnabled = project.LogFilter.PassUserTables;
            DataOperationsFilter.SystemTablesEnabled = project.LogFilter.PassSystemTables;
            UsersFilter.ShowOperationFromDroppedUsers.Enabled = project.LogFilter.PassUnknownUsers;

            // The date and time options are reset before the snapshot is taken, so the default
            // holds no date range.
            DateTimeFilter.Reset();

            // Must come last, after every option is set, because this snapshot is what later
            // queries compare against. Its own DefaultFilter stays null.
            DefaultFilter = new LogProjectFilter(this);
            DefaultFilter.DateTimeFilter.Reset();
        }

        public bool? IsDataOperationsFilterApplied()
        {
            // Never returns null. It is true when any data-operation setting differs from the
            // default.
            return !DataOperationsFilter.CompareTo(DefaultFilter.DataOperationsFilter);
        }

        public bool IsDateFilterApplied()
        {
            // Looks only at whether the from and to dates are switched on, not at the dates
            // themselves. IsDateTimeFilterApplied covers the values.
            return DateTimeFilter.UseFrom != DefaultFilter.DateTimeFilter.UseFrom ||
                DateTimeFilter.UseTo != DefaultFilter.DateTimeFilter.UseTo;
        }

        public bool IsDateTimeFilterApplied()
        {
            // True if any date or time setting differs from the default, including the boundary
            // values and the day selection.
            return DateTimeFilter.UseFrom != DefaultFilter.DateTimeFilter.UseFrom ||
                DateTimeFilter.UseTo != DefaultFilter.DateTimeFilter.UseTo ||
                DateTimeFilter.UseFromTime != DefaultFilter.DateTimeFilter.UseFromTime ||
                DateTimeFilter.UseToTime != DefaultFilter.DateTimeFilter.UseToTime ||
                DateTimeFilter.UseWholeDay != DefaultFilter.DateTimeFilter.UseWholeDay ||
                DateTimeFilter.FromDateTime != DefaultFilter.DateTimeFilter.FromDateTime ||
                DateTimeFilter.ToDateTime != DefaultFilter.DateTimeFilter.ToDateTime ||
                DateTimeFilter.Days != DefaultFilter.DateTimeFilter.Days;
        }

        public bool IsDaysFilterApplied()
        {
            // Covers the whole-day switch and the day selection only.
            return DateTimeFilter.UseWholeDay != DefaultFilter.DateTimeFilter.UseWholeDay ||
                DateTimeFilter.Days != DefaultFilter.DateTimeFilter.Days;
        }

        public bool IsDescriptionFilterApplied()
        {
            // A count mismatch settles it at once. Otherwise every default entry must appear in
            // the current list, in any order. Duplicates are not matched one to one: a default of
            // {a, a} against a current {a, b} reads as not applied.
            if (OtherFilter.Descriptions.Count != DefaultFilter.OtherFilter.Descriptions.Count)
            {
                return true;
            }

            foreach (string description in DefaultFilter.OtherFilter.Descriptions)
            {
                if (!OtherFilter.Descriptions.Any(s => s == description))
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsExcludeDdlFilterApplied()
        {
            // Compares against zero rather than the default, because Initialize always leaves the
            // default with no excluded objects.
            return SchemaOperationsFilter.ExcludedSchemaObjects.Count > 0;
        }

        public bool IsIncludeDdlFilterApplied()
        {
            // Only the chosen DDL operations are compared here. Excluded objects are left to
            // IsExcludeDdlFilterApplied.
            return !SchemaOperationsFilter.SelectedDdlOperationsEqual(DefaultFilter.SchemaOperationsFilter);
        }

        public bool IsOtherFilterApplied()
        {
            // Combines the SPID and description checks below. It returns true as soon as either
            // list differs in size or misses a default entry.
            if (OtherFilter.Spid.Count != DefaultFilter.OtherFilter.Spid.Count ||
                OtherFilter.Descriptions.Count != DefaultFilter.OtherFilter.Descriptions.Count)
            {
                return true;
            }

            foreach (short spid in DefaultFilter.OtherFilter.Spid)
            {
                if(!OtherFilter.Spid.Any(s => s == spid))
                {
                    return true;
                }
            }

            foreach (string description in DefaultFilter.OtherFilter.Descriptions)
            {
                if (!OtherFilter.Descriptions.Any(s => s == description))
                {
                    return true;
                }
            }
            
            return false;
        }

        public bool IsSpidFilterApplied()
        {
            // Same count-then-membership test as the description check, applied to the SPID list.
            if(OtherFilter.Spid.Count != DefaultFilter.OtherFilter.Spid.Count)
            {
                return true;
            }

            foreach(short spid in DefaultFilter.OtherFilter.Spid)
            {
                if(!OtherFilter.Spid.Any(s => s == spid))
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsTransactionsFilterApplied()
        {
            // Compares the state checkboxes and the minimum-duration switch, but not the number of
            // seconds. A changed minimum with the switch unchanged reads as not applied.
            return TransactionFilter.GuiCommited != DefaultFilter.TransactionFilter.GuiCommited ||
                TransactionFilter.GuiAborted != DefaultFilter.TransactionFilter.GuiAborted ||
                TransactionFilter.GuiRunning != DefaultFilter.TransactionFilter.GuiRunning ||
                TransactionFilter.GuiUnknown != DefaultFilter.TransactionFilter.GuiUnknown ||
                TransactionFilter.GuiUseMinimumTransactionDuration !=
                DefaultFilter.TransactionFilter.GuiUseMinimumTransactionDuration;
        }

        public bool IsTimeFilterApplied()
        {
            return DateTimeFilter.UseFromTime != DefaultFilter.DateTimeFilter.UseFromTime ||
                DateTimeFilter.UseToTime != DefaultFilter.DateTimeFilter.UseToTime;
        }

        public bool? IsUserFilterApplied()
        {
            // Returns null when no user is selected and dropped users are hidden, which is the
            // "nothing passes" state. Otherwise it returns true when the dropped-user switch, the
            // user count or user membership differs from the default.
            if (UsersFilter.Users.Count == 0 && !UsersFilter.GuiShowOperationFromDroppedUsers)
            {
                return null;
            }

            if(UsersFilter.GuiShowOperationFromDroppedUsers != DefaultFilter.UsersFilter.GuiShowOperationFromDroppedUsers ||
                UsersFilter.Users.Count != DefaultFilter.UsersFilter.Users.Count)
            {
                return true;
            }
            foreach (string user in DefaultFilter.UsersFilter.Users)
            {
                if(!UsersFilter.Users.Any(s => s == user))
                {
                    return true;
                }
            }

            return false;
        }

        public void OpenFilter(string fileName)
        {
            // Deserializes into a separate instance and copies its values into this one, so this
            // object's subscriptions and DefaultFilter survive. An unreadable file or invalid XML
            // throws from the read or from Deserialize.
            LogProjectFilter filter = DeserializeFilter(File.ReadAllText(fileName));
            filter.CopyTo(this);
        }

        public void SaveAppliedFilter()
        {
            // Stores a copy, not a reference, so later edits to this filter make ApplyEnabled true
            // again.
            m_lastAppliedFilter = new LogProjectFilter(this);
        }

        public void SaveFilter(string fileName)
        {
            string xml = SerializeFilter(this);
            File.WriteAllText(fileName, xml);
        }

        public string Validate()
        {
            // Returns an empty string when the filter is valid. The only check is that both dates
            // are in use and the start is after the end, in which case the resource message is
            // returned.
            if (DateTimeFilter.UseFrom && DateTimeFilter.UseTo &&
                DateTimeFilter.FromDateTime > DateTimeFilter.ToDateTime)
            {
                return GuiStrings.DailyTimeRangeIncorrect;
            }
            return string.Empty;
        }

        internal static LogProjectFilter DeserializeFilter(string xml)
        {
            // Properties marked XmlIgnore are not read back, so DefaultFilter and
            // DdlOperationsSelected stay at their constructor defaults in the result.
            XmlSerializer serializer = new XmlSerializer(typeof(LogProjectFilter));
            using (StringReader stringReader = new StringReader(xml))
            {
                using (XmlReader xmlReader = XmlReader.Create(stringReader))
                {
                    return (LogProjectFilter)serializer.Deserialize(xmlReader);
                }
            }
        }

        internal static string SerializeFilter(LogProjectFilter filter)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(LogProjectFilter));
            var settings = new XmlWriterSettings();
            // Omitting the declaration means the returned string holds only the filter element.
            // SaveFilter writes exactly that string to the file.
            settings.OmitXmlDeclaration = true;
            using (var stringWriter = new StringWriter(CultureInfo.CurrentCulture))
            using (var xmlWriter = XmlWriter.Create(stringWriter, settings))
            {
                serializer.Serialize(xmlWriter, filter);
                return stringWriter.ToString();
            }
        }

        void filter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Relays the option's property name unchanged, so listeners on this filter see the
            // child's name, such as "Users", not the name of the option group.
            OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// A null ID array means every table passes, so each name is wrapped. Otherwise only tables
        /// whose Id appears in the array are kept, in the order of tableNames. For example, with
        /// IDs {5, 9} and tables 3, 5 and 9, the result holds 5 then 9.
        /// </summary>
        List<TableNameWrapper> GetSelectedTables(System.Collections.ObjectModel.ReadOnlyCollection<SelsaRen.Engine.TableName> tableNames, int[] tableIds)
        {
            List<TableNameWrapper> selectedTables = new List<TableNameWrapper>();

            if (tableIds == null)
            {
                selectedTables = new List<TableNameWrapper>();
                foreach (SelsaRen.Engine.TableName tn in tableNames)
                {
                    selectedTables.Add(new TableNameWrapper(tn));
                }
            }
            else
            {
                foreach (SelsaRen.Engine.TableName tn in tableNames)
                {
                    if (tableIds.Contains(tn.Id))
                    {
                        selectedTables.Add(new TableNameWrapper(tn));
                    }
                }
            }

            return selectedTables;
        }

        void OnPropertyChanged(string propertyName)
        {
            // Checks for subscribers first, because raising an event with no handlers attached
            // would throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
