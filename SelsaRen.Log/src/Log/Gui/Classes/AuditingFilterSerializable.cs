using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using SelsaRen.Common.DdlAuditing;

namespace SelsaRen.Log.Gui.Classes
{
    /// <summary>
    /// <see cref="AuditingFilter"/> class is converted to <see cref="AuditingFilterSerializable"/> class because
    /// some properties can not be serializable
    /// </summary>
    [Serializable]
    [XmlRoot("EvnoRoFilter")]
    public class AuditingFilterSerializable
    {
        /// <summary>
        /// Filter
        /// </summary>
        AuditingFilter m_auditingFilter;
        /// <summary>
        /// Checked columns
        /// </summary>
        private string[] m_checkedColumns = null;
        /// <summary>
        /// Css template path
        /// </summary>
        private string m_cssStyleFile = string.Empty;
        /// <summary>
        /// Output path
        /// </summary>
        private string m_outputPath = string.Empty;
        /// <summary>
        /// Backup folder paths
        /// </summary>
        private string[] m_bulkFolders = new string[3];

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="filter">Run-time filter to wrap</param>
        public AuditingFilterSerializable(AuditingFilter filter)
        {
            // The wrapped filter is held by reference, not copied, so every property set through
            // this object changes the caller's AuditingFilter directly.
            m_auditingFilter = filter;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        private AuditingFilterSerializable()
        {
            // XmlSerializer needs a parameterless constructor; it is private so callers must
            // supply a filter, and the empty filter gives the pass-through properties a target
            // before deserialization sets them.
            m_auditingFilter = new AuditingFilter(null);
        }

        /// <summary>
        /// Get and set the run-time <see cref="AuditingFilter"/>
        /// </summary>
        [XmlIgnore]
        public AuditingFilter AuditingFilter
        {
            get
            {
                return this.m_auditingFilter;
            }
            set
            {
                this.m_auditingFilter = value;
            }
        }

        /// <summary>
        /// Get and set BeginTimeRangeType
        /// </summary>
        public AuditingFilter.TimeRange BeginTimeRangeType
        {
            get
            {
                return this.m_auditingFilter.BeginTimeRangeType;
            }
            set
            {
                this.m_auditingFilter.BeginTimeRangeType = value;
            }
        }

        /// <summary>
        /// Get and set EndTimeRangeType
        /// </summary>
        public AuditingFilter.TimeRange EndTimeRangeType
        {
            get
            {
                return this.m_auditingFilter.EndTimeRangeType;
            }
            set
            {
                this.m_auditingFilter.EndTimeRangeType = value;
            }
        }

        /// <summary>
        /// Get and set if rows which are not in valid database are passed
        /// </summary>
        public bool PassInvalidRows
        {
            get
            {
                return this.m_auditingFilter.PassInvalidRows;
            }
            set
            {
                this.m_auditingFilter.PassInvalidRows = value;
            }
        }

        /// <summary>
        /// Get and set if system tables are passed
        /// </summary>
        public bool PassSystemTables
        {
            get
            {
                return this.m_auditingFilter.PassSystemTables;
            }
            set
            {
                this.m_auditingFilter.PassSystemTables = value;
            }
        }

        /// <summary>
        /// Get and set if the tables of unknown id (usually those deleted) are passed
        /// </summary>
        public bool PassUnknownTables
        {
            get
            {
                return this.m_auditingFilter.PassUnknownTables;
            }
            set
            {
                this.m_auditingFilter.PassUnknownTables = value;
            }
        }

        /// <summary>
        /// Get and set if transactions of unknown user are passed
        /// </summary>
        public bool PassUnknownUsers
        {
            get
            {
                return this.m_auditingFilter.PassUnknownUsers;
            }
            set
            {
                this.m_auditingFilter.PassUnknownUsers = value;
            }
        }

        /// <summary>
        /// Get and set if user tables are passed
        /// </summary>
        public bool PassUserTables
        {
            get
            {
                return this.m_auditingFilter.PassUserTables;
            }
            set
            {
                this.m_auditingFilter.PassUserTables = value;
            }
        }

        /// <summary>
        /// Get and set BeginTimeRangeFrom
        /// </summary>
        public DateTime BeginTimeRangeFrom
        {
            get
            {
                return this.m_auditingFilter.BeginTimeRangeFrom;
            }
            set
            {
                this.m_auditingFilter.BeginTimeRangeFrom = value;
            }
        }

        /// <summary>
        /// Get and set BeginTimeRangeTo
        /// </summary>
        public DateTime BeginTimeRangeTo
        {
            get
            {
                return this.m_auditingFilter.BeginTimeRangeTo;
            }
            set
            {
                this.m_auditingFilter.BeginTimeRangeTo = value;
            }
        }

        /// <summary>
        /// Get and set EndTimeRangeFrom
        /// </summary>
        public DateTime EndTimeRangeFrom
        {
            get
            {
                return this.m_auditingFilter.EndTimeRangeFrom;
            }
            set
            {
                this.m_auditingFilter.EndTimeRangeFrom = value;
            }
        }

        /// <summary>
        /// Get and set EndTimeRangeTo
        /// </summary>
        public DateTime EndTimeRangeTo
        {
            get
            {
                return this.m_auditingFilter.EndTimeRangeTo;
            }
            set
            {
                this.m_auditingFilter.EndTimeRangeTo = value;
            }
        }

        /// <summary>
        /// Get and set DdlOperationTypesToPass
        /// </summary>
        public DdlOperationTypes[] DdlOperationTypesToPass
        {
            get
            {
                return this.m_auditingFilter.DdlOperationTypesToPass;
            }
            set
            {
                this.m_auditingFilter.DdlOperationTypesToPass = value;
            }
        }

        /// <summary>
        /// Get and set OperationTypesToPass
        /// </summary>
        public DmlOperationType[] OperationTypesToPass
        {
            get
            {
                return this.m_auditingFilter.OperationTypesToPass;
            }
            set
            {
                this.m_auditingFilter.OperationTypesToPass = value;
            }
        }

        /// <summary>
        /// Get and set FieldComparerItemsToPass
        /// </summary>
        public FieldComparer[] FieldComparerItemsToPass
        {
            get
            {
                return this.m_auditingFilter.FieldComparerItemsToPass;
            }
            set
            {
                this.m_auditingFilter.FieldComparerItemsToPass = value;
            }
        }

        /// <summary>
        /// Get and set SystemTableIdsToPass
        /// </summary>
        public int[] SystemTableIdsToPass
        {
            get
            {
                return m_auditingFilter.SystemTableIdsToPass;
            }
            set
            {
                this.m_auditingFilter.SystemTableIdsToPass = value;
            }
        }

        /// <summary>
        /// Get and set UserTableIdsToPass
        /// </summary>
        public int[] UserTableIdsToPass
        {
            get
            {
                return this.m_auditingFilter.UserTableIdsToPass;
            }
            set
            {
                this.m_auditingFilter.UserTableIdsToPass = value;
            }
        }

        /// <summary>
        /// Get and set MaxDurationToPass
        /// </summary>
        public long MaxDurationToPass
        {
            get
            {
                // Stored as ticks because TimeSpan does not round-trip through XmlSerializer as a
                // plain element; for example 10 seconds is written as 100000000.
                return this.m_auditingFilter.MaxDurationToPass.Ticks;
            }
            set
            {
                // The tick count read back from XML is turned into a TimeSpan again, so a value of
                // 0 gives a zero duration.
                this.m_auditingFilter.MaxDurationToPass = new TimeSpan(value);
            }
        }

        /// <summary>
        /// Get and set MinDurationToPass
        /// </summary>
        public long MinDurationToPass
        {
            get
            {
                return this.m_auditingFilter.MinDurationToPass.Ticks;
            }
            set
            {
                this.m_auditingFilter.MinDurationToPass = new TimeSpan(value);
            }
        }

        /// <summary>
        /// Get and set SpidsToPass
        /// </summary>
        public short[] SpidsToPass
        {
            get
            {
                return this.m_auditingFilter.SpidsToPass;
            }
            set
            {
                this.m_auditingFilter.SpidsToPass = value;
            }
        }

        /// <summary>
        /// Auditing CSS template path
        /// </summary>
        public string CssStyleFile
        {
            // Kept only on this object, not on the wrapped filter; starts as an empty string.
            get
            {
                return m_cssStyleFile;
            }
            set
            {
                m_cssStyleFile = value;
            }
        }

        /// <summary>
        /// Auditing output path
        /// </summary>
        public string OutputPath
        {
            get
            {
                return m_outputPath;
            }
            set
            {
                m_outputPath = value;
            }
        }

        /// <summary>
        /// Backup paths
        /// </summary>
        public string[] BulkFolders
        {
            // These paths are kept only on this object and are not passed to the wrapped filter; a
            // new instance starts with three null entries.
            get { return m_bulkFolders; }
            set { m_bulkFolders = value; }
        }

        /// <summary>
        /// Get and set checked columns
        /// </summary>
        public string[] CheckedColumns
        {
            // Kept only on this object; null unless set or loaded from XML.
            get { return m_checkedColumns; }
            set { m_checkedColumns = value; }
        }

        /// <summary>
        /// Get and set DescriptionsToExclude
        /// </summary>
        public string[] DescriptionsToExclude
        {
            get
            {
                return this.m_auditingFilter.DescriptionsToExclude;
            }
            set
            {
                this.m_auditingFilter.DescriptionsToExclude = value;
            }
        }

        /// <summary>
        /// Get and set DescriptionsToPass
        /// </summary>
        public string[] DescriptionsToPass
        {
            get
            {
                if (this.AuditingFilter.DescriptionsToPass == null)
                {
                    // A null list on the filter is written as an empty array, so after a save and
                    // reload the filter holds an empty read-only list instead of null.
                    return new System.Collections.Generic.List<string>().ToArray();
                }
                else
                {
                    // The list is copied, so changes to the returned array do not reach the
                    // filter's read-only list.
                    System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>(this.AuditingFilter.DescriptionsToPass);
                    return list.ToArray();
                }
            }
            set
            {
                // A null value throws here because the List constructor rejects null; the filter
                // is always given a read-only wrapper, never the caller's array.
                m_auditingFilter.DescriptionsToPass = new System.Collections.Generic.List<string>(value).AsReadOnly();
            }
        }

        /// <summary>
        /// Get and set UserNamesToPass
        /// </summary>
        public string[] UserNamesToPass
        {
            get
            {
                return this.m_auditingFilter.UserNamesToPass;
            }
            set
            {
                this.m_auditingFilter.UserNamesToPass = value;
            }
        }

        /// <summary>
        /// Get and set StatesToPass
        /// </summary>
        public TransactionState[] StatesToPass
        {
            get
            {
                return this.m_auditingFilter.StatesToPass;
            }
            set
            {
                this.m_auditingFilter.StatesToPass = value;
            }
        }

        /// <summary>
        /// Region passing outdated transactions
        /// </summary>
        public double DeltaTimeSpan
        {
            // Kept in XML as seconds with fractions; for example 90.5 is read back through
            // TimeSpan.FromSeconds as 1 minute 30.5 seconds.
            get { return this.m_auditingFilter.DeltaTimeSpan.TotalSeconds; }
            set { this.m_auditingFilter.DeltaTimeSpan = TimeSpan.FromSeconds(value); }
        }

        /// <summary>
        /// Converts from Xml string to <see cref="AuditingFilterSerializable"/> object.
        /// </summary>
        /// <param name="value">Xml string to be converted</param>
        /// <returns><see cref="AuditingFilterSerializable"/> object</returns>
        public static AuditingFilterSerializable ConvertFromString(string value)
        {
            // The XML root is named by the XmlRoot attribute, so text saved from this type can
            // only be read back while that name stays the same.
            XmlSerializer s = new XmlSerializer(typeof(AuditingFilterSerializable));
            StringReader r = new StringReader(value);
            // This instance is replaced by the result of Deserialize and is never returned on its
            // own; a parse failure throws, and the reader is still closed in finally.
            AuditingFilterSerializable afs = new AuditingFilterSerializable();
            try
            {
                afs = (AuditingFilterSerializable)s.Deserialize(r);
                return afs;
            }
            finally
            {
                r.Close();
                ((IDisposable)r).Dispose();
            }
        }

        /// <summary>
        /// Converts from <see cref="AuditingFilterSerializable"/> object to a Xml string.
        /// </summary>
        /// <param name="filter">Object to be converted</param>
        /// <returns>Xml string of the object</returns>
        public static string ConvertToString(AuditingFilterSerializable filter)
        {
            // Output is written through a StringWriter, so the XML declaration names UTF-16
            // whatever encoding the text is later saved in.
            XmlSerializer s = new XmlSerializer(typeof (AuditingFilterSerializable));
            StringWriter w = new StringWriter();
            try
            {
                s.Serialize(w, filter);
                return w.ToString();
            }
            finally
            {
                w.Close();
                ((IDisposable)w).Dispose();
            }            
        }

        /// <summary>
        /// Deserializes object from the file
        /// </summary>
        /// <param name="fileName">File to load from</param>
        /// <returns>Deserialized object</returns>
        public static AuditingFilterSerializable LoadFromFile(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(AuditingFilterSerializable));
            // Opening the reader happens before the try, so a missing file throws here and nothing
            // has been opened that needs closing.
            TextReader reader = new StreamReader(fileName);
            AuditingFilterSerializable result = null; 
                try
            {
                // A file that is not valid XML for this type throws InvalidOperationException, and
                // result is not returned.
                result = (AuditingFilterSerializable)serializer.Deserialize(reader);
            }
            finally
            {
                reader.Close();
                reader.Dispose();                
            }
            return result;
        }

        /// <summary>
        /// Saves object to the file
        /// </summary>
        /// <param name="fileName">File to save to</param>
        public void SaveToFile(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(AuditingFilterSerializable));
            // StreamWriter creates the file or overwrites it, writing UTF-8.
            TextWriter writer = new StreamWriter(fileName);  
                try
                {
                    serializer.Serialize(writer, this);
                }
                finally
                {
                    writer.Close();
                    writer.Dispose();
                }
        }

        /// <summary>
        /// To string
        /// </summary>
        /// <returns>Xml string of the object</returns>
        public override string ToString()
        {
            // Gives the full XML text, so this is costly and is not a short label.
            return ConvertToString(this);
        }
    }
}
