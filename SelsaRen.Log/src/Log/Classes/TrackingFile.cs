/*
 * Persists one log sequence number, LastAuditedLsn, to an XML file at Filename. Load copies the
 * stored value into this object and treats a missing file as success, and Save overwrites the file
 * with the current value. The value travels through the string property LastLsn because the Lsn
 * property is excluded from XML. The path is excluded too, so it must be set before Load or Save.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using SelsaRen.Engine;
using SelsaRen.Common.Logging;

namespace SelsaRen.Log.Classes
{
	[Serializable]
	[XmlRoot("EvnoRoTracking")]
	public class TrackingFile
	{
		/// <summary>
		/// XmlSerializer needs this parameterless constructor; it leaves both properties unset.
		/// </summary>
		public TrackingFile(){}

		public TrackingFile(string filename)
		{
			LastAuditedLsn = Lsn.Zero;
			Filename = filename;
		}

		public TrackingFile(TrackingFile trackingFile)
		{
			Filename = trackingFile.Filename;
			CopyFrom(trackingFile);
		}

		/// <summary>
		/// Audit file extension
		/// </summary>
		public const string FILE_EXTENSION = "axtr";

		[XmlIgnore]
		public string Filename { get; set; }

		[XmlIgnore]
		public Lsn LastAuditedLsn { get; set; }

		public string LastLsn
		{
			get { return LastAuditedLsn.ToString(); }
			// Deserialization goes through this setter, so a malformed value fails in Lsn.Parse
			// and Load then returns false.
			set { LastAuditedLsn = Lsn.Parse(value); }
		}

		public bool Exists()
		{
			return File.Exists(Filename);
		}

		public bool Load()
		{
			// A missing file is not an error; the object keeps its current value, for example
			// Lsn.Zero from the filename constructor.
			if (!Exists())
				return true;

			XmlSerializer serializer = new XmlSerializer(typeof(TrackingFile));
			// The reader is opened before the try, so a failure to open the file is thrown instead
			// of returning false.
			TextReader textReader = new StreamReader(Filename);
			TrackingFile trackingFile = null;

			try
			{
				trackingFile = (TrackingFile)serializer.Deserialize(textReader);
				// Only the LSN is taken from the deserialized copy; Filename stays as set on this
				// object.
				CopyFrom(trackingFile);
				return true;
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return false;
			}
			finally
			{
				textReader.Close();
				textReader.Dispose();
			}
		}

		public bool Save()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(TrackingFile));
			// StreamWriter creates or truncates the file at this point; as in Load, an open
			// failure is thrown rather than reported as false.
			TextWriter textWriter = new StreamWriter(Filename);

			try
			{
				serializer.Serialize(textWriter, this);
				return true;
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return false;
			}
			finally
			{
				textWriter.Close();
				textWriter.Dispose();
			}
		}

		private void CopyFrom(TrackingFile trackingFile)
		{
			LastAuditedLsn = trackingFile.LastAuditedLsn;
		}
	}
}
