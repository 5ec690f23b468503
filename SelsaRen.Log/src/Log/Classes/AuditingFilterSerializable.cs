using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using SelsaRen.Common;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Common.Misc;
using SelsaRen.Engine;
using SelsaRen.Log.Classes.Auditing;

namespace SelsaRen.Log.Classes
{
    /// <summary>
    /// A serializable wrapper for AuditingFilter, used for serializing and deserializing Export and Filter objects
    /// </summary>
    [XmlRoot("EvnoRoFilter")]
    [Serializable]
    public class AuditingFilterSerializable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AuditingFilterSerializable"/> class.
        /// </summary>
        /// <param name="filter">The filter.</param>
        public AuditingFilterSerializable(AuditingFilter filter)
        {
            // The wrapper does not copy the filter. Setters change the passed instance directly,
            // and getters reflect its current state.
            AuditingFilter = filter;
        }

        /// <summary>
        /// Only the deserializer uses this constructor. It creates an empty filter first, because
        /// every property setter writes into AuditingFilter and would fail on null.
        /// </summary>
        private AuditingFilterSerializable()
        {
            AuditingFilter = new AuditingFilter(null);
        }

        #region Properties

        /// <summary>
        /// Gets or sets the auditing filter.
        /// </summary>
        /// <value><c>The auditing filter</c>.</value>
        [XmlIgnore]
        public AuditingFilter AuditingFilter { get; set; }

        /// <summary>
        /// Gets or sets the begin time range from.
        /// </summary>
        /// <value>The begin time range from.</value>
        public DateTime BeginTimeRangeFrom
        {
            get { return AuditingFilter.BeginTimeRangeFrom; }
            set { AuditingFilter.BeginTimeRangeFrom = value; }
        }

        /// <summary>
        /// Gets or sets the begin time range to.
        /// </summary>
        /// <value>The begin time range to.</value>
        public DateTime BeginTimeRangeTo
        {
            get { return AuditingFilter.BeginTimeRangeTo; }
            set { AuditingFilter.BeginTimeRangeTo = value; }
        }

        /// <summary>
        /// Gets or sets the type of the begin time range.
        /// </summary>
        /// <value>The type of the begin time range.</value>
        public AuditingFilter.TimeRange BeginTimeRangeType
        {
            get { return AuditingFilter.BeginTimeRangeType; }
            set { AuditingFilter.BeginTimeRangeType = value; }
        }

        /// <summary>
        /// Gets or sets the DDL operation types to pass.
        /// </summary>
        /// <value>The DDL operation types to pass.</value>
        public DdlOperationTypes[] DdlOperationTypesToPass
        {
            get { return AuditingFilter.DdlOperationTypesToPass; }
            set { AuditingFilter.DdlOperationTypesToPass = value; }
        }

        /// <summary>
        /// Gets or sets the delta time span.
        /// </summary>
        /// <value>The delta time span.</value>
        public double DeltaTimeSpan
        {
            // The time span is stored in XML as a number of seconds. For example, 90 seconds is
            // written as 90, and 1.5 is read back as 1500 milliseconds.
            get { return AuditingFilter.DeltaTimeSpan.TotalSeconds; }
            set { AuditingFilter.DeltaTimeSpan = TimeSpan.FromSeconds(value); }
        }

        /// <summary>
        /// Gets or sets the descriptions to exclude.
        /// </summary>
        /// <value>The descriptions to exclude.</value>
        public string[] DescriptionsToExclude
        {
            get { return AuditingFilter.DescriptionsToExclude; }
            set { AuditingFilter.DescriptionsToExclude = value; }
        }

        /// <summary>
        /// Gets or sets the descriptions to pass.
        /// </summary>
        /// <value>The descriptions to pass.</value>
        public string[] DescriptionsToPass
        {
            get
            {
                // The getter always returns a new array and never null, so the serializer writes
                // an element even when the filter has no descriptions.
                return AuditingFilter.DescriptionsToPass == null
                           ? new List<string>().ToArray()
                           : new List<string>(AuditingFilter.DescriptionsToPass).ToArray();
            }
            // The incoming array is copied into a read-only list. A null value makes the List
            // constructor throw.
            set { AuditingFilter.DescriptionsToPass = new List<string>(value).AsReadOnly(); }
        }

        /// <summary>
        /// Gets or sets the end time range from.
        /// </summary>
        /// <value>The end time range from.</value>
        public DateTime EndTimeRangeFrom
        {
            get { return AuditingFilter.EndTimeRangeFrom; }
            set { AuditingFilter.EndTimeRangeFrom = value; }
        }

        /// <summary>
        /// Gets or sets the end time range to.
        /// </summary>
        /// <value>The end time range to.</value>
        public DateTime EndTimeRangeTo
        {
            get { return AuditingFilter.EndTimeRangeTo; }
            set { AuditingFilter.EndTimeRangeTo = value; }
        }

        /// <summary>
        /// Gets or sets the type of the end time range.
        /// </summary>
        /// <value>The type of the end time range.</value>
        public AuditingFilter.TimeRange EndTimeRangeType
        {
            get { return AuditingFilter.EndTimeRangeType; }
            set { AuditingFilter.EndTimeRangeType = value; }
        }

        /// <summary>
        /// Gets or sets the field comparer items to pass.
        /// </summary>
        /// <value>The field comparer items to pass.</value>
        public FieldComparer[] FieldComparerItemsToPass
        {
            get { return AuditingFilter.FieldComparerItemsToPass; }
            set { AuditingFilter.FieldComparerItemsToPass = value; }
        }

        /// <summary>
        /// Gets or sets the maximum duration of the pass.
        /// </summary>
        /// <value>The maximum duration of the pass.</value>
        public long MaxDurationToPass
        {
            // The duration is stored as raw ticks; one second is 10,000,000 ticks.
            get { return AuditingFilter.MaxDurationToPass.Ticks; }
            set { AuditingFilter.MaxDurationToPass = new TimeSpan(value); }
        }

        /// <summary>
        /// Gets or sets the minimum duration of the pass.
        /// </summary>
        /// <value>The minimum duration of the pass.</value>
        public long MinDurationToPass
        {
            // The duration uses the same tick encoding as MaxDurationToPass, so both bounds keep
            // sub-millisecond precision.
            get { return AuditingFilter.MinDurationToPass.Ticks; }
            set { AuditingFilter.MinDurationToPass = new TimeSpan(value); }
        }

        /// <summary>
        /// Gets or sets the operation types to pass.
        /// </summary>
        /// <value>The operation types to pass.</value>
        public DmlOperationType[] OperationTypesToPass
        {
            get { return AuditingFilter.OperationTypesToPass; }
            set { AuditingFilter.OperationTypesToPass = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [pass invalid rows].
        /// </summary>
        /// <value><c>true</c> if [pass invalid rows]; otherwise, <c>false</c>.</value>
        public bool PassInvalidRows
        {
            get { return AuditingFilter.PassInvalidRows; }
            set { AuditingFilter.PassInvalidRows = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [pass system tables].
        /// </summary>
        /// <value><c>true</c> if [pass system tables]; otherwise, <c>false</c>.</value>
        public bool PassSystemTables
        {
            get { return AuditingFilter.PassSystemTables; }
            set { AuditingFilter.PassSystemTables = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [pass unknown tables].
        /// </summary>
        /// <value><c>true</c> if [pass unknown tables]; otherwise, <c>false</c>.</value>
        public bool PassUnknownTables
        {
            get { return AuditingFilter.PassUnknownTables; }
            set { AuditingFilter.PassUnknownTables = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [pass unknown users].
        /// </summary>
        /// <value><c>true</c> if [pass unknown users]; otherwise, <c>false</c>.</value>
        public bool PassUnknownUsers
        {
            get { return AuditingFilter.PassUnknownUsers; }
            set { AuditingFilter.PassUnknownUsers = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [pass user tables].
        /// </summary>
        /// <value><c>true</c> if [pass user tables]; otherwise, <c>false</c>.</value>
        public bool PassUserTables
        {
            get { return AuditingFilter.PassUserTables; }
            set { AuditingFilter.PassUserTables = value; }
        }

        /// <summary>
        /// Gets or sets the spids to pass.
        /// </summary>
        /// <value>The spids to pass.</value>
        public short[] SpidsToPass
        {
            get { return AuditingFilter.SpidsToPass; }
            set { AuditingFilter.SpidsToPass = value; }
        }

        /// <summary>
        /// Gets or sets the states to pass.
        /// </summary>
        /// <value>The states to pass.</value>
        public TransactionState[] StatesToPass
        {
            get { return AuditingFilter.StatesToPass; }
            set { AuditingFilter.StatesToPass = value; }
        }

        /// <summary>
        /// Gets or sets the system table ids to pass.
        /// </summary>
        /// <value>The system table ids to pass.</value>
        public int[] SystemTableIdsToPass
        {
            get { return AuditingFilter.SystemTableIdsToPass; }
            set { AuditingFilter.SystemTableIdsToPass = value; }
        }

        /// <summary>
        /// Gets or sets the name of the user names to pass.
        /// </summary>
        /// <value>The name of the user names to pass.</value>
        public string[] UserNamesToPass
        {
            get { return AuditingFilter.UserNamesToPass; }
            set { AuditingFilter.UserNamesToPass = value; }
        }

        /// <summary>
        /// Gets or sets the user table ids to pass.
        /// </summary>
        /// <value>The user table ids to pass.</value>
        public int[] UserTableIdsToPass
        {
            get { return AuditingFilter.UserTableIdsToPass; }
            set { AuditingFilter.UserTableIdsToPass = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Converts a string to AuditingFilterSerializable object.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static AuditingFilterSerializable ConvertFromString(string value)
        {
            XmlSerializer x = new XmlSerializer(typeof(AuditingFilterSerializable));
            StringReader sr = new StringReader(value);

            AuditingFilterSerializable output = new AuditingFilterSerializable();
            try
            {
                // A deserialization failure propagates to the caller after the reader is closed;
                // the default instance created above is returned only on success paths.
                output = (AuditingFilterSerializable)x.Deserialize(sr);
            }
            finally
            {
                sr.Close();
                sr.Dispose();
            }

            return output;
        }

        /// <summary>
        /// Converts the specified <see cref="AuditingFilterSerializable"/> object to string.
        /// </summary>
        /// <param name="filter">The <see cref="AuditingFilterSerializable"/> object.</param>
        /// <returns><c>string</c> representation of <see cref="AuditingFilterSerializable"/> object</returns>
        public static string ConvertToString(AuditingFilterSerializable filter)
        {
            XmlSerializer x = new XmlSerializer(typeof(AuditingFilterSerializable));
            StringWriter tw = new StringWriter();

            try
            {
                // Only the forwarded properties are written. The AuditingFilter property itself is
                // excluded by XmlIgnore, so any filter state without a matching property here is
                // lost in a round trip.
                x.Serialize(tw, filter);
                return tw.ToString();
            }
            finally
            {
                tw.Close();
                tw.Dispose();
            }
        }

        /// <summary>
        /// Loads from file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns><c>AuditingFilterSerializable</c> object</returns>
        public static AuditingFilterSerializable LoadFromFile(string fileName)
        {
            XmlSerializer x = new XmlSerializer(typeof(AuditingFilterSerializable));
            // The reader is opened before the try block, so a missing or locked file throws here
            // without reaching the cleanup.
            TextReader tr = new StreamReader(fileName);

            AuditingFilterSerializable output = null;
            try
            {
                // If the XML root does not match "EvnoRoFilter", the serializer throws and
                // nothing is returned.
                output = (AuditingFilterSerializable)x.Deserialize(tr);
            }
            finally
            {
                tr.Close();
                tr.Dispose();
            }

            return output;
        }

        /// <summary>
        /// Converts this <see cref="AuditingFilterSerializable"/> object to string.
        /// </summary>
        /// <returns><c>string</c> representation of <see cref="AuditingFilterSerializable"/> object</returns>
        public override string ToString()
        {
            // ToString returns the full XML document, not a short description.
            return ConvertToString(this);
        }

        #endregion
    }
}
