using SelsaRen.Engine;

namespace SelsaRen.Recover
{


	/// <summary>
	/// Represents a out-of-row LOB data.
	/// </summary>
	public sealed class BlobData
	{

		private readonly BinaryStream m_stream;
		private readonly ITable m_table;
		private readonly uint m_id;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SelsaRen.Recover.BlobData"/> class.
		/// </summary>
		/// <param name="blobStream">A binary stream of data of the out-of-block data that is extracted from the database file.</param>
		/// <param name="blobId">Unique object id which is a part of the blob full identifier.</param>
		/// <param name="table">An object of the <see cref="SelsaRen.Engine.ITable"/> type, the table to which the extracted LOB belongs.</param>
		public BlobData(BinaryStream blobStream, uint blobId, ITable table)
		{
			// The stream, id and table are stored as given, with no null checks.
			m_stream = blobStream;
			m_id = blobId;
			m_table = table;
		}

		public BinaryStream Stream
		{
			get
			{
				return m_stream;
			}
		}

		public ITable Table
		{
			get
			{
				return m_table;
			}
		}

		public uint Id
		{
			get
			{
				return m_id;
			}
		}	
	}
}
