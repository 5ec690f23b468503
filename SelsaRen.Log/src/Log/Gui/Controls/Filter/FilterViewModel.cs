/*
 * Turns a log project's grid filter and log filter into short display strings and bindable option
 * objects for a filter panel. The constructor first prepares the grid filter with the data
 * manager's DDL objects. It then subscribes to change events on the grid filter and its
 * data-operation, other and schema-operation sub-filters, builds the user list, and creates
 * Insert, Update and Delete wrappers only for enabled operations. Each handler maps a changed
 * source property to the matching "...Formatted" property and raises a change for it, so bound
 * views re-read the text. The nested DataOperation and User classes read and write one flag in a
 * shared options object through its indexer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Log.Gui.Classes.Data;
using SelsaRen.Log.Gui.Classes.ViewModel;
using SelsaRen.Log.Gui.Classes.VirtualData;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Properties;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace SelsaRen.Log.Gui.Controls.Filter
{
	public class FilterViewModel : BaseProjectViewModel
	{
		/// <summary>
		/// Replaced by a new list on every InitializeUsers call; the previous list is kept only
		/// long enough to detect user names that were not there before.
		/// </summary>
		private List<User> m_users = new List<User>();

		public FilterViewModel(LogProject project, DataManager manager)
			: base(project)
		{
			// Must be assigned before the next line, because DdlObjects reads
			// this.DataManager.DdlObjects; with the order swapped, that read would fail on a null
			// DataManager.
			this.DataManager = manager;

			project.GridFilter.Initialize(project, this.DdlObjects);

			// These subscriptions are what keep the formatted summary properties in step with
			// edits made to the filters elsewhere.
			project.GridFilter.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(GridFilter_PropertyChanged);
			project.GridFilter.DataOperationsFilter.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(DataOperations_PropertyChanged);
			project.GridFilter.OtherFilter.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OtherFilter_PropertyChanged);
			project.GridFilter.SchemaOperationsFilter.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(SchemaOperationsFilter_PropertyChanged);

			// On this first call m_users is still empty, so no names are added to
			// UsersFilter.Users; every name just gets a User wrapper.
			this.InitializeUsers();

			// An operation whose option is not enabled leaves its property null, so bindings to
			// Insert, Update or Delete must tolerate null.
			if (this.Project.GridFilter.DataOperationsFilter.Insert.Enabled)
			{
				this.Insert = new DataOperation(SelsaRen.Log.Gui.Classes.FieldFilter.FilterType.Insert, project.GridFilter.DataOperationsFilter);
			}

			if (this.Project.GridFilter.DataOperationsFilter.Update.Enabled)
			{
				this.Update = new DataOperation(SelsaRen.Log.Gui.Classes.FieldFilter.FilterType.Update, project.GridFilter.DataOperationsFilter);
			}

			if (this.Project.GridFilter.DataOperationsFilter.Delete.Enabled)
			{
				this.Delete = new DataOperation(SelsaRen.Log.Gui.Classes.FieldFilter.FilterType.Delete, project.GridFilter.DataOperationsFilter);
			}
		}

		public DataManager DataManager { get; private set; }

		public string DaysFormatted
		{
			get
			{
				// When all seven days are on, the single All text is shown instead of a seven-item
				// list.
				if (this.Project.GridFilter.DateTimeFilter.UseMonday && 
					this.Project.GridFilter.DateTimeFilter.UseTuesday && 
					this.Project.GridFilter.DateTimeFilter.UseWednesday && 
					this.Project.GridFilter.DateTimeFilter.UseThursday && 
					this.Project.GridFilter.DateTimeFilter.UseFriday && 
					this.Project.GridFilter.DateTimeFilter.UseSaturday && 
					this.Project.GridFilter.DateTimeFilter.UseSunday)
				{
					return GuiStrings.All;
				}

				// Each selected day is appended with a trailing ", ", and the last separator is
				// cut off below. For example, Monday and Friday give "Monday, Friday, ", and
				// trimming two characters leaves "Monday, Friday". With no day selected, the
				// string stays empty.
				string days = this.Project.GridFilter.DateTimeFilter.UseMonday ? string.Format("{0}, ", GuiStrings.Monday) : string.Empty;
				days += this.Project.GridFilter.DateTimeFilter.UseTuesday ? string.Format("{0}, ", GuiStrings.Tuesday) : string.Empty;
				days += this.Project.GridFilter.DateTimeFilter.UseWednesday ? string.Format("{0}, ", GuiStrings.Wednesday) : string.Empty;
				days += this.Project.GridFilter.DateTimeFilter.UseThursday ? string.Format("{0}, ", GuiStrings.Thursday) : string.Empty;
				days += this.Project.GridFilter.DateTimeFilter.UseFriday ? string.Format("{0}, ", GuiStrings.Friday) : string.Empty;
				days += this.Project.GridFilter.DateTimeFilter.UseSaturday ? string.Format("{0}, ", GuiStrings.Saturday) : string.Empty;
				days += this.Project.GridFilter.DateTimeFilter.UseSunday ? string.Format("{0}, ", GuiStrings.Sunday) : string.Empty;

				if (days.Length > 0)
				{
					return days.Substring(0, days.Length - 2);
				}
				return string.Empty;
			}
		}

		public DdlObjects DdlObjects
		{
			get
			{
				return this.DataManager.DdlObjects;
			}
		}

		public string DdlObjectsFormatted
		{
			get
			{
				// Reports only whether any schema object is excluded, not how many.
				if (this.GridFilter.SchemaOperationsFilter.ExcludedSchemaObjects.Count == 0)
				{
					return GuiStrings.NotSet;
				}
				return GuiStrings.Set;
			}
		}

		public DataOperation Delete { get; private set; }

		public string DescriptionsFormatted
		{
			get
			{
				if (this.Project.GridFilter.OtherFilter.Descriptions.Count > 0)
				{
					return GuiStrings.Set;
				}
				return GuiStrings.NotSet;
			}
		}

		public LogProjectFilter GridFilter
		{
			get
			{
				return this.Project.GridFilter;
			}
		}

		public DataOperation Insert { get; private set; }

		public string PeriodFormatted
		{
			get
			{
				// UseWholeDay takes precedence over any from or to times.
				if (this.Project.GridFilter.DateTimeFilter.UseWholeDay)
				{
					return GuiStrings.WholeDay;
				}

				// A disabled endpoint becomes empty, so only a from time of 08:00:00 yields
				// "08:00:00 - ". Times use the 24-hour pattern.
				string from = this.Project.GridFilter.DateTimeFilter.UseFromTime ? this.Project.GridFilter.DateTimeFilter.FromDailyTime.ToString("HH:mm:ss") : string.Empty;
				string to = this.Project.GridFilter.DateTimeFilter.UseToTime ? this.Project.GridFilter.DateTimeFilter.ToDailyTime.ToString("HH:mm:ss") : string.Empty;

				return string.Format("{0} - {1}", from, to);
			}
		}

		public string SessionTimeFormatted
		{
			get
			{
				// Unlike the other summaries, this one reads the project's LogFilter, not the grid
				// filter.
				AuditingFilter.TimeRange timeRange = this.Project.LogFilter.BeginTimeRangeType;

				switch (timeRange)
				{
					case AuditingFilter.TimeRange.DateRange:
						// DateTime.MinValue and DateTime.MaxValue act as "not set" markers and are
						// shown as the beginning and end of data. Set values use a fixed
						// invariant-culture 12-hour pattern with milliseconds and AM/PM.
						string fromTime = this.Project.LogFilter.BeginTimeRangeFrom != DateTime.MinValue ? this.Project.LogFilter.BeginTimeRangeFrom.ToString("MM/dd/yyyy hh:mm:ss.fff tt", System.Globalization.CultureInfo.InvariantCulture) : GuiStrings.BeginningOfData;
						string toTime = this.Project.LogFilter.EndTimeRangeTo != DateTime.MaxValue ? this.Project.LogFilter.EndTimeRangeTo.ToString("MM/dd/yyyy hh:mm:ss.fff tt", System.Globalization.CultureInfo.InvariantCulture) : GuiStrings.EndOfData;

						return string.Format("{0} - {1}", fromTime, toTime );
					case AuditingFilter.TimeRange.LastHours:
						// TotalHours is a double, so a 90-minute span is shown as 1.5.
						return string.Format( GuiStrings.LastParamHoursFromAllDataSources, this.Project.LogFilter.DeltaTimeSpan.TotalHours );
					case AuditingFilter.TimeRange.FirstHours:
						return string.Format( GuiStrings.FirstParamHoursFromAllDataSources, this.Project.LogFilter.DeltaTimeSpan.TotalHours );
					case AuditingFilter.TimeRange.WholeLog: 
						return string.Format("{0}", GuiStrings.WholeTransactionLog);
					default:
						return string.Empty;
				}
			}
		}

		public string SpidFormatted
		{
			get
			{
				if (this.Project.GridFilter.OtherFilter.Spid.Count == 0)
				{
					return GuiStrings.NotSet;
				}
				return GuiStrings.Set;
			}
		}

		public string SystemTablesFormatted
		{
			get
			{
				// The selected count is compared with the passed id list when one exists,
				// otherwise with all system table names in the database. A match gives "All (n)".
				// Anything else gives "n Selected"; for example, 5 of 12 tables gives "5
				// Selected".
				if (this.Project.GridFilter.DataOperationsFilter.SystemTables.Count > 0)
				{
					if (this.Project.LogFilter.SystemTableIdsToPass == null)
					{
						if (this.Project.ProjectDatabase.SystemTableNames.Count == this.Project.GridFilter.DataOperationsFilter.SystemTables.Count)
						{
							return string.Format("{0} ({1})", GuiStrings.All, this.Project.GridFilter.DataOperationsFilter.SystemTables.Count);
						}
					}
					else if (this.Project.LogFilter.SystemTableIdsToPass.Length == this.Project.GridFilter.DataOperationsFilter.SystemTables.Count)
					{
						return string.Format("{0} ({1})", GuiStrings.All, this.Project.GridFilter.DataOperationsFilter.SystemTables.Count);
					}

					return string.Format("{0} {1}", this.Project.GridFilter.DataOperationsFilter.SystemTables.Count, GuiStrings.Selected);
				}

				return GuiStrings.None;
			}
		}

		public bool TimeFilterActive
		{
			get
			{
				// True only when the range type is not WholeLog and at least one endpoint differs
				// from its MinValue or MaxValue marker.
				return (this.Project.LogFilter.BeginTimeRangeType != AuditingFilter.TimeRange.WholeLog)
					&& ((this.Project.LogFilter.BeginTimeRangeFrom != DateTime.MinValue) || (this.Project.LogFilter.EndTimeRangeTo != DateTime.MaxValue));
			}
		}

		public DataOperation Update { get; private set; }

		public IEnumerable<User> Users
		{
			get
			{
				return m_users;
			}
		}

		public string UserTablesFormatted
		{
			get
			{
				if (this.Project.GridFilter.DataOperationsFilter.UserTables.Count > 0)
				{
					// Same rule as for system tables: the comparison base is the passed id list
					// when present, otherwise all user tables in the database.
					if (this.Project.LogFilter.UserTableIdsToPass == null)
					{
						if (this.Project.ProjectDatabase.UserTableNames.Count == this.Project.GridFilter.DataOperationsFilter.UserTables.Count)
						{
							return string.Format("{0} ({1})", GuiStrings.All, this.Project.GridFilter.DataOperationsFilter.UserTables.Count);
						}
					}
					else if (this.Project.LogFilter.UserTableIdsToPass.Length == this.Project.GridFilter.DataOperationsFilter.UserTables.Count)
					{
						return string.Format("{0} ({1})", GuiStrings.All, this.Project.GridFilter.DataOperationsFilter.UserTables.Count);
					}

					// Reached when the counts differ, or when no id list was passed and the
					// database count does not match.
					return string.Format("{0} {1}", this.Project.GridFilter.DataOperationsFilter.UserTables.Count, GuiStrings.Selected);
				}

				return GuiStrings.None;
			}
		}

		public void InitializeUsers()
		{
			// Holds the previous wrappers so that names missing from them can be told apart from
			// names already known.
			List<User> users = this.m_users;

			this.m_users = new List<User>();

			IEnumerable<string> userNames;

			// A null pass list means no restriction, so every user name in the project database is
			// offered.
			if (this.Project.LogFilter.UserNamesToPass == null)
			{
				userNames = this.Project.ProjectDatabase.UserNames;
			}
			else
			{
				userNames = this.Project.LogFilter.UserNamesToPass;
			}

			foreach (string user in userNames)
			{
				// On a refresh, a name absent from the previous list is added to the filter's
				// Users collection before it is wrapped. Each lookup scans the old list linearly.
				if ((users.Count > 0) && (users.FirstOrDefault(t => t.Name == user) == null))
				{
					this.Project.GridFilter.UsersFilter.Users.Add(user);
				}

				// Every User shares the same UsersOptions instance, so toggling one writes into
				// the common filter.
				User userModel = new User(user, this.Project.GridFilter.UsersFilter);
				this.m_users.Add(userModel);
			}

			// Raised after the list is replaced, so views rebind to the new wrappers.
			this.OnPropertyChanged("Users");
		}

		private void DataOperations_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{

			// These literal names must match what DataOperationOptions raises; otherwise the
			// summaries will not refresh.
			if (e.PropertyName == "UserTables")
			{
				OnPropertyChanged("UserTablesFormatted");
			}
			else if (e.PropertyName == "SystemTables")
			{
				OnPropertyChanged("SystemTablesFormatted");
			}
		}

		private void GridFilter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// The grid filter's events are compared with DateTimeOptions property names, so the
			// grid filter must raise those names for the day and period summaries to update.
			if (e.PropertyName == Utils.PropName<DateTimeOptions>(d => d.Days))
			{
				this.OnPropertyChanged(Utils.PropName<FilterViewModel>(m => m.DaysFormatted));
			}
			else if (e.PropertyName == Utils.PropName<DateTimeOptions>(d => d.UseWholeDay) ||
					 e.PropertyName == Utils.PropName<DateTimeOptions>(d => d.ToDailyTime) ||
					 e.PropertyName == Utils.PropName<DateTimeOptions>(d => d.FromDailyTime) ||
					 e.PropertyName == Utils.PropName<DateTimeOptions>(d => d.UseWholeDay) ||
					 e.PropertyName == Utils.PropName<DateTimeOptions>(d => d.UseToTime) ||
					 e.PropertyName == Utils.PropName<DateTimeOptions>(d => d.UseFromTime))
			{
				// The condition checks UseWholeDay twice; the rest covers the from and to times
				// and their switches.
				this.OnPropertyChanged(Utils.PropName<FilterViewModel>(m => m.PeriodFormatted));
			}
		}

		private void OtherFilter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only Spid and Descriptions changes are mapped; other property names are ignored.
			if (e.PropertyName == "Spid")
			{
				OnPropertyChanged("SpidFormatted");
			}
			else if (e.PropertyName == "Descriptions")
			{
				OnPropertyChanged("DescriptionsFormatted");
			}
		}

		private void SchemaOperationsFilter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only a change to ExcludedSchemaObjects refreshes the DDL summary.
			if (e.PropertyName == Utils.PropName<SchemaOperationOptions>(f => f.ExcludedSchemaObjects))
			{
				OnPropertyChanged("DdlObjectsFormatted");
			}
		}

		/// <summary>
		/// Binds one row operation to its on or off flag inside the shared DataOperationOptions,
		/// and also supplies an icon and a display name for it.
		/// </summary>
		public class DataOperation
		{
			public DataOperation(SelsaRen.Log.Gui.Classes.FieldFilter.FilterType filter, DataOperationOptions options)
			{
				this.Filter = filter;
				this.Options = options;
			}

			/// <summary>
			/// Selected Filter
			/// </summary>
			public SelsaRen.Log.Gui.Classes.FieldFilter.FilterType Filter { get; set; }

			/// <summary>
			/// Image for selected filter
			/// </summary>
			public System.Drawing.Image Image
			{
				get
				{
					// Unmatched filter types fall back to the insert icon.
					switch (this.Filter)
					{
						case SelsaRen.Log.Gui.Classes.FieldFilter.FilterType.Insert:
							return SelsaRen.Log.Gui.Properties.Resources.Row_Insert;
						case SelsaRen.Log.Gui.Classes.FieldFilter.FilterType.Update:
							return SelsaRen.Log.Gui.Properties.Resources.Row_Update;
						case SelsaRen.Log.Gui.Classes.FieldFilter.FilterType.Delete:
							return SelsaRen.Log.Gui.Properties.Resources.Row_Delete;
						default:
							return SelsaRen.Log.Gui.Properties.Resources.Row_Insert;
					}
				}
			}

			/// <summary>
			/// Name for selected filter
			/// </summary>
			public string Name
			{
				get
				{
					// Unmatched filter types fall back to the literal "Delete" rather than a
					// GuiStrings resource.
					switch (this.Filter)
					{
						case SelsaRen.Log.Gui.Classes.FieldFilter.FilterType.Insert:
							return SelsaRen.Log.Gui.Properties.GuiStrings.InsertRow;
						case SelsaRen.Log.Gui.Classes.FieldFilter.FilterType.Update:
							return SelsaRen.Log.Gui.Properties.GuiStrings.UpdateRow;
						case SelsaRen.Log.Gui.Classes.FieldFilter.FilterType.Delete:
							return SelsaRen.Log.Gui.Properties.GuiStrings.DeleteRow;
						default:
							return "Delete";
					}
				}
			}

			public DataOperationOptions Options { get; private set; }

			/// <summary>
			/// Use selected filter
			/// </summary>
			public bool Use
			{
				get
				{
					// The options indexer is keyed by filter type, so wrappers with the same type
					// read and write the same flag.
					return this.Options[this.Filter];
				}

				set
				{
					this.Options[this.Filter] = value;
				}
			}
		}

		/// <summary>
		/// Binds one user name to its flag inside the shared UsersOptions.
		/// </summary>
		public class User
		{
			public User(string name, UsersOptions options)
			{
				this.Name = name;
				this.Options = options;
			}

			/// <summary>
			/// Name is also the indexer key, so reassigning it changes which flag Use reads and
			/// writes.
			/// </summary>
			public string Name { get; set; }

			public UsersOptions Options { get; private set; }

			/// <summary>
			/// Use this User as a filter
			/// </summary>
			public bool Use
			{
				get
				{
					// The options indexer is keyed by user name; duplicate names share one flag.
					return this.Options[this.Name];
				}

				set
				{
					this.Options[this.Name] = value;
				}
			}
		}
	}
}
