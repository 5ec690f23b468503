/*
 * Saves the last audited Lsn to an XML file and reads it back, and also defines two small data
 * holders. TrackingFile keeps the Lsn as an Lsn object but serializes it through the string
 * property LastLsn, which is parsed again on read. Load deserializes a fresh instance and copies
 * only the Lsn into the current one. GridTableName carries a table's id, name, owner and filter
 * flag, and KeyValuePairSerializable exposes a generic pair as XML attributes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Log.Engine;
using SelsaRen.Common.Logging;

namespace SelsaRen.Log.Gui
{
    [Serializable]
    [XmlRoot("EvnoRoTracking")]
    public class TrackingFile
    {
        public const string FILE_EXTENSION = "axtr";

        /// <summary>
        /// XmlSerializer needs this constructor; it leaves Filename null and LastAuditedLsn at its
        /// default.
        /// </summary>
        public TrackingFile()
        { }

        public TrackingFile(string filename)
        {
            LastAuditedLsn = Lsn.Zero;
            Filename = filename;
        }

        /// <summary>
        /// Filename is copied here because CopyFrom copies only the Lsn.
        /// </summary>
        public TrackingFile(TrackingFile trackingFile)
        {
            Filename = trackingFile.Filename;
            CopyFrom(trackingFile);
        }

        [XmlIgnore]
        public string Filename { get; set; }

        [XmlIgnore]
        public Lsn LastAuditedLsn { get; set; }

        /// <summary>
        /// The serializer writes this string instead of the ignored LastAuditedLsn; on read the
        /// setter calls Lsn.Parse, so a malformed value fails inside Deserialize and Load returns
        /// false.
        /// </summary>
        public string LastLsn
        {
            get
            {
                return LastAuditedLsn.ToString();
            }
            set
            {
                LastAuditedLsn = Lsn.Parse(value);
            }
        }

        public bool Exists()
        {
            return File.Exists(Filename);
        }

        public bool Load()
        {
            // A missing file counts as success and keeps the current values, such as Lsn.Zero from
            // the filename constructor.
            if (!Exists())
            {
                return true;
            }

            XmlSerializer xs = new XmlSerializer(typeof(TrackingFile));
            // The reader is opened outside the try, so an error opening the file reaches the
            // caller instead of being logged.
            TextReader tr = new StreamReader(Filename);
            TrackingFile tFile = null;
            try
            {
                tFile = (TrackingFile)xs.Deserialize(tr);
                // Only the Lsn is taken from the loaded instance, so this object's Filename stays
                // as it was.
                CopyFrom(tFile);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
            finally
            {
                tr.Close();
                tr.Dispose();
            }
        }

        public bool Save()
        {
            XmlSerializer xs = new XmlSerializer(typeof(TrackingFile));
            // StreamWriter replaces any existing file content, and an error opening the file
            // reaches the caller.
            TextWriter tw = new StreamWriter(Filename);
            try
            {
                xs.Serialize(tw, this);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
            finally
            {
                tw.Close();
                tw.Dispose();
            }
        }

        private void CopyFrom(TrackingFile trackingFile)
        {
            LastAuditedLsn = trackingFile.LastAuditedLsn;
        }
    }
    
    public class GridTableName
    {
        public GridTableName(int id, string name, string owner, bool filterMatched)
        {
            Id = id;
            Name = name;
            Owner = owner;
            FilterMatched = filterMatched;
        }

        /// <summary>
        /// FilterMatched stays false here, and Owner takes the table's Schema.
        /// </summary>
        public GridTableName(TableName tn)
        {
            Id = tn.Id;
            Name = tn.Name;
            Owner = tn.Schema;
        }

        public bool FilterMatched { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public string Owner { get; set; }
    }

    /// <summary>
    /// Key and Value serialize as XML attributes, so both type arguments must have a simple text
    /// form.
    /// </summary>
    [Serializable]
    public struct KeyValuePairSerializable<TKey, TValue>
    {
        /// <summary>
        /// Key part of KeyValue pair
        /// </summary>
        private TKey m_key;

        /// <summary>
        /// Value part of KeyValue pair
        /// </summary>
        private TValue m_value;

        /// <summary>
        /// Initializes a new instance of the KeyValuePairSerializable structure.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public KeyValuePairSerializable(TKey key, TValue value)
        {
            m_key = key;
            m_value = value;
        }

        /// <summary>
        /// Key part of KeyValue pair
        /// </summary>
        [XmlAttribute("key")]
        public TKey Key
        {
            get
            {
                return m_key;
            }
            set
            {
                m_key = value;
            }
        }

        /// <summary>
        /// Value part of KeyValue pair
        /// </summary>
        [XmlAttribute("value")]
        public TValue Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
            }
        }
    }
}
