/*
 * Read-only, seekable stream over blob content that hands storage to one of several back ends:
 * empty, byte array, native binary-data handle, native blob handle or file-stream entry. Factory
 * methods pick the back end, and the stream keeps it with a read position. Equality and ordering
 * first apply ReferenceComparisonHelper's reference checks, then the back ends' null flags, then
 * the back ends themselves. Those use native routines when both sides are native kinds and
 * otherwise fall back to the owner's GeneralizedContentCompareTo. Write, SetLength and Flush throw
 * NotImplementedException.
 */
using System;
using System.IO;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using SelsaRen.Common;
using SelsaRen.Engine;
using SelsaRen.EngineCore;

namespace SelsaRen.Log
{
	public sealed partial class BlobBinaryStream : BinaryStream
	{
		/// <summary>
		/// Operations the stream delegates to its back end; as the byte-array version shows, Read
		/// copies up to count bytes starting at position into buffer at bufferOffset and returns
		/// how many it copied.
		/// </summary>
		private interface IBlobStreamImplementation : IDisposable
		{
			BlobBinaryStream Owner { get; }

			int Read (byte[] buffer, int bufferOffset, long position, int count);

			long GetLength ();

			Boolean IsNull ();

			byte[] GetDataHash ();

			IBlobStreamImplementation Clone ();

			Boolean Equals (IBlobStreamImplementation other);

			int CompareTo (IBlobStreamImplementation other);
		}

		/// <summary>
		/// Back end for a stream with no content: reads return 0, length is 0, it reports itself
		/// null and its hash is an empty array.
		/// </summary>
		private class EmptyBinaryStream : IBlobStreamImplementation
		{
			public EmptyBinaryStream (BlobBinaryStream owner)
			{
				m_owner = owner;
			}

			#region Implementation of BinaryData

			public virtual BlobBinaryStream Owner
			{
				get { return m_owner; }
			}

			public virtual int Read (byte[] buffer, int bufferOffset, long position, int count)
			{
				return 0;
			}

			public virtual long GetLength ()
			{
				return 0;
			}

			public virtual Boolean IsNull ()
			{
				return true;
			}

			public virtual byte[] GetDataHash ()
			{
				return s_hash;
			}

			public virtual IBlobStreamImplementation Clone ()
			{
				return new EmptyBinaryStream (m_owner);
			}

			/// <summary>
			/// Equal to any other back end whose length is zero, whatever its kind.
			/// </summary>
			public virtual Boolean Equals (IBlobStreamImplementation other)
			{
				return other.GetLength () == 0;
			}

			/// <summary>
			/// ~0 is -1, so an empty back end ties with any zero-length one and sorts before every
			/// non-empty one; it never returns a positive value.
			/// </summary>
			public virtual int CompareTo (IBlobStreamImplementation other)
			{
				int result = 0;
				if (other.GetLength () != 0)
				{
					result = ~result;
				}
				return result;
			}

			protected virtual void Dispose (Boolean disposing)
			{
			}

			public void Dispose ()
			{
				Dispose (true);
				GC.SuppressFinalize (this);
			}

			#endregion

			#region Data members

			private readonly BlobBinaryStream m_owner;
			private static readonly byte[] s_hash = new byte[] {};

			#endregion
		}

		private partial class BinaryStreamFromBinaryData : IBlobStreamImplementation
		{
			/// <summary>
			/// Keeps the given handle as is; Clone passes the same handle, so clones share the
			/// native data.
			/// </summary>
			public BinaryStreamFromBinaryData (BlobBinaryStream owner, BinaryDataHandle data)
			{
				m_owner = owner;
				m_data = data;
			}

			public unsafe BinaryStreamFromBinaryData (BlobBinaryStream owner, std.NativeBinaryData* data)
			{
				m_owner = owner;
				m_data = new SelsaRen.Common.BinaryDataHandle (data);
			}

			#region Implementation of BinaryData

			public virtual BlobBinaryStream Owner
			{
				get { return m_owner; }
			}

			public virtual unsafe Boolean IsNull ()
			{
				// Null here means the native data reports itself empty, while Equals and CompareTo
				// test whether the handle itself is null.
				return global::Module1.IsBinaryEmpty (m_data.Ptr);
			}

			public virtual IBlobStreamImplementation Clone ()
			{
				return new BinaryStreamFromBinaryData( m_owner, m_data );
			}

			/// <summary>
			/// Between two binary-data back ends, two null handles are equal, one null handle makes
			/// them unequal, and otherwise native BinaryEquals decides. Any other kind is asked to
			/// compare itself against this one, so a blob back end's mixed-kind path decides blob
			/// against binary data.
			/// </summary>
			public virtual unsafe Boolean Equals (IBlobStreamImplementation other)
			{
				var target = other as BinaryStreamFromBinaryData;
				if (target != null)
				{
					Boolean dataPtrIsNull = target.m_data.IsNull;
					if (m_data.IsNull)
					{
						return dataPtrIsNull;
					}
					if (dataPtrIsNull)
					{
						return false;
					}
					return global::Module1.BinaryEquals (m_data.Ptr, target.m_data.Ptr);
				}
				return other.Equals (this);
			}

			/// <summary>
			/// Null handles order first: both null gives 0, only this one null gives ~0 = -1, only
			/// the other null gives 1. For other kinds the other back end compares against this
			/// one, and the result goes through InvertCompareToResult because the operands were
			/// swapped.
			/// </summary>
			public virtual unsafe int CompareTo (IBlobStreamImplementation other)
			{
				var target = other as BinaryStreamFromBinaryData;
				if (target != null)
				{
					Boolean dataPtrIsNull = target.m_data.IsNull;
					int result;
					if (m_data.IsNull)
					{
						int nullComparison = 0;
						if (!dataPtrIsNull)
						{
							nullComparison = ~nullComparison;
						}
						result = nullComparison;
					}
					else
					{
						if (dataPtrIsNull)
						{
							result = 1;
						}
						else
						{
							result = global::Module1.CompareBinaries (m_data.Ptr, target.m_data.Ptr);
						}
					}
					return result;
				}
				return ReferenceComparisonHelper.InvertCompareToResult (other.CompareTo (this));
			}

			/// <summary>
			/// Raw native pointer read by the blob back end for its mixed blob-to-binary
			/// comparisons.
			/// </summary>
			public unsafe BinaryData* GetBinaryData ()
			{
				return m_data.Ptr;
			}

			public Boolean IsDataNull
			{
				get { return m_data.IsNull; }
			}

			protected virtual void Dispose (Boolean disposing)
			{
			}

			public void Dispose ()
			{
				Dispose (true);
				GC.SuppressFinalize (this);
			}

			#endregion

			#region Data members

			private readonly BlobBinaryStream m_owner;
			private readonly SelsaRen.Common.BinaryDataHandle m_data;

			#endregion
		}

		private partial class BinaryStreamFromByteArray : IBlobStreamImplementation
		{
			/// <summary>
			/// Stores the array reference without copying; Clone reuses it, so clones read the same
			/// array.
			/// </summary>
			public BinaryStreamFromByteArray (BlobBinaryStream owner, byte[] data)
			{
				m_owner = owner;
				m_data = data;
			}

			#region Implementation of BinaryData

			public virtual BlobBinaryStream Owner
			{
				get { return m_owner; }
			}

			public virtual int Read (byte[] buffer, int bufferOffset, long position, int count)
			{
				// A negative position or one past the end reads nothing; a position equal to the
				// length passes this check and then reads zero bytes below.
				if (position < 0 || position > GetLength ())
				{
					return 0;
				}
				int readBytes = count;
				// Clamps to what remains, for example a 10-byte array, position 7 and count 5 give
				// readBytes 3.
				if (count + position > GetLength ())
				{
					readBytes = (int) (GetLength () - position);
				}
				if (readBytes == 0)
				{
					return 0;
				}
				// The int cast holds because position is at most the array length here.
				Array.Copy (m_data, (int) position, buffer, bufferOffset, readBytes);
				return readBytes;
			}

			public virtual long GetLength ()
			{
				return m_data.Length;
			}

			/// <summary>
			/// False even for a zero-length array, so an empty array does not take the null
			/// branches of CompareContent.
			/// </summary>
			public virtual Boolean IsNull ()
			{
				return false;
			}

			public virtual IBlobStreamImplementation Clone ()
			{
				return new BinaryStreamFromByteArray(m_owner, m_data);
			}

			/// <summary>
			/// No native routine exists for arrays, so Equals and CompareTo hand both owners to
			/// GeneralizedContentCompareTo.
			/// </summary>
			public virtual Boolean Equals (IBlobStreamImplementation other)
			{
				return m_owner.GeneralizedContentCompareTo (other.Owner) == 0;
			}

			public virtual int CompareTo (IBlobStreamImplementation other)
			{
				return m_owner.GeneralizedContentCompareTo (other.Owner);
			}

			protected virtual void Dispose (Boolean disposing)
			{
			}

			public void Dispose ()
			{
				Dispose (true);
				GC.SuppressFinalize (this);
			}

			#endregion

			#region Data members

			private readonly BlobBinaryStream m_owner;
			private readonly byte[] m_data;

			#endregion
		}

		private partial class BinaryStreamFromBlob : IBlobStreamImplementation
		{
			/// <summary>
			/// Stores the blob handle; Clone passes the same handle, so clones share the native
			/// blob.
			/// </summary>
			public BinaryStreamFromBlob (BlobBinaryStream owner, BlobHandle blob)
			{
				m_owner = owner;
				m_blob = blob;
			}

			public unsafe BinaryStreamFromBlob (BlobBinaryStream owner, std.NativeBlob* blob)
			{
				m_owner = owner;
				m_blob = new SelsaRen.Common.BlobHandle (blob);
			}

			#region Implementation of BinaryData

			public virtual BlobBinaryStream Owner
			{
				get { return m_owner; }
			}

			public virtual IBlobStreamImplementation Clone ()
			{
				return new BinaryStreamFromBlob( m_owner, m_blob );
			}

			/// <summary>
			/// Blob against blob uses BlobEquals and blob against binary data uses
			/// BlobEqualsBinary, each after the same handle rules: both null equal, exactly one
			/// null unequal. Any other kind falls back to a generalized content comparison of the
			/// two owners.
			/// </summary>
			public virtual unsafe Boolean Equals (IBlobStreamImplementation other)
			{
				var target = other as BinaryStreamFromBlob;
				if (target != null)
				{
					Boolean dataPtrIsNull = target.m_blob.IsNull;
					if (m_blob.IsNull)
					{
						return dataPtrIsNull;
					}
					if (dataPtrIsNull)
					{
						return false;
					}
					return global::Module1.BlobEquals (m_blob.Ptr, target.m_blob.Ptr);
				}
				var binaryDataTarget = other as BinaryStreamFromBinaryData;
				if (binaryDataTarget != null)
				{
					Boolean dataPtrIsNull = binaryDataTarget.IsDataNull;
					if (m_blob.IsNull)
					{
						return dataPtrIsNull;
					}
					if (dataPtrIsNull)
					{
						return false;
					}
					return global::Module1.BlobEqualsBinary (m_blob.Ptr, binaryDataTarget.GetBinaryData ());
				}
				return m_owner.GeneralizedContentCompareTo (other.Owner) == 0;
			}

			/// <summary>
			/// Nulls order the same way as in the binary-data back end: both null 0, only this null
			/// -1, only the other null 1. Non-null pairs go to CompareBlobs or CompareBlobToBinary,
			/// and other kinds to GeneralizedContentCompareTo.
			/// </summary>
			public virtual unsafe int CompareTo (IBlobStreamImplementation other)
			{
				var target = other as BinaryStreamFromBlob;
				if (target != null)
				{
					Boolean dataPtrIsNull = target.m_blob.IsNull;
					int result;
					if (m_blob.IsNull)
					{
						int nullComparison = 0;
						if (!dataPtrIsNull)
						{
							nullComparison = ~nullComparison;
						}
						result = nullComparison;
					}
					else
					{
						if (dataPtrIsNull)
						{
							result = 1;
						}
						else
						{
							result = global::Module1.CompareBlobs (m_blob.Ptr, target.m_blob.Ptr);
						}
					}
					return result;
				}
				// The binary-data back end sends mixed pairs here and inverts the result, so this
				// branch sets the order of blob against binary data in both directions.
				var binaryDataTarget = other as BinaryStreamFromBinaryData;
				if (binaryDataTarget != null)
				{
					Boolean dataPtrIsNull = binaryDataTarget.IsDataNull;
					int result;
					if (m_blob.IsNull)
					{
						int nullComparison = 0;
						if (!dataPtrIsNull)
						{
							nullComparison = ~nullComparison;
						}
						result = nullComparison;
					}
					else
					{
						if (dataPtrIsNull)
						{
							result = 1;
						}
						else
						{
							result = global::Module1.CompareBlobToBinary (m_blob.Ptr, binaryDataTarget.GetBinaryData ());
						}
					}
					return result;
				}
				return m_owner.GeneralizedContentCompareTo (other.Owner);
			}

			protected virtual void Dispose (Boolean disposing)
			{
			}

			public void Dispose ()
			{
				Dispose (true);
				GC.SuppressFinalize (this);
			}

			#endregion

			#region Data members

			private readonly BlobBinaryStream m_owner;
			private readonly SelsaRen.Common.BlobHandle m_blob;

			#endregion
		}

		private partial class BinaryStreamFromFileStream : IBlobStreamImplementation
		{
			public BinaryStreamFromFileStream (BlobBinaryStream owner,
                                               FileStreamEntry fsEntry )
			{
				m_owner = owner;
			    m_fsEntry = fsEntry;
			}

			/// <summary>
			/// Leaves m_fsEntry null, and Clone then builds another back end that also has a null
			/// entry.
			/// </summary>
			public BinaryStreamFromFileStream (BlobBinaryStream owner)
			{
				m_owner = owner;
			}

			#region Implementation of BinaryData

			public virtual BlobBinaryStream Owner
			{
				get { return m_owner; }
			}

			/// <summary>
			/// Always false, so a file-stream back end never takes the null branches of
			/// CompareContent.
			/// </summary>
			public virtual Boolean IsNull ()
			{
				return false;
			}

			public virtual IBlobStreamImplementation Clone ()
			{
				return new BinaryStreamFromFileStream( m_owner, m_fsEntry );
			}

			public virtual Boolean Equals (IBlobStreamImplementation other)
			{
				return m_owner.GeneralizedContentCompareTo (other.Owner) == 0;
			}

			public virtual int CompareTo (IBlobStreamImplementation other)
			{
				return m_owner.GeneralizedContentCompareTo (other.Owner);
			}

		    protected virtual void Dispose (Boolean disposing)
			{
			}

			public void Dispose ()
			{
				Dispose (true);
				GC.SuppressFinalize (this);
			}

			#endregion

			#region Data members

			private readonly BlobBinaryStream m_owner;
		    private readonly SelsaRen.Common.FileStreamEntry m_fsEntry;

			#endregion
		}

		/// <summary>
		/// ReleaseImplementation runs first, and the finally block still calls base.Dispose(true)
		/// if it throws; the attribute lets this method handle corrupted-state exceptions such as
		/// access violations, which it could not otherwise see.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected sealed override void Dispose (Boolean disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseImplementation ();
				}
				finally
				{
					base.Dispose (true);
				}
			}
			else
			{
				// On the finalizer path only the base class cleans up; the back end is not
				// released here.
				base.Dispose (false);
			}
		}

		#region Overrides of System.IO.Stream

		public override Boolean CanRead
		{
			get { return true; }
		}

		public override Boolean CanSeek
		{
			get { return true; }
		}

		public override Boolean CanWrite
		{
			get { return false; }
		}

		public sealed override void Flush ()
		{
			throw new NotImplementedException ("The method or operation is not implemented.");
		}

		/// <summary>
		/// The setter accepts any value up to and including Length and throws
		/// IndexOutOfRangeException above it; Seek assigns m_position directly and does not go
		/// through this check.
		/// </summary>
		public override long Position
		{
			get { return m_position; }
			set
			{
				if (value > Length)
				{
					throw new IndexOutOfRangeException ("Position cannot be greater than the length.");
				}
				m_position = value;
			}
		}

		/// <summary>
		/// Returns the new absolute position: with Length 100, Seek(-10, End) gives 90 and then
		/// Seek(5, Current) gives 95. An origin outside the three cases leaves the position
		/// unchanged.
		/// </summary>
		public sealed override long Seek (long offset, SeekOrigin origin)
		{
			switch (origin)
			{
				case SeekOrigin.Begin:
					m_position = offset;
					break;

				case SeekOrigin.Current:
					m_position += offset;
					break;

				case SeekOrigin.End:
					m_position = Length + offset;
					break;
			}
			return m_position;
		}

		public sealed override void SetLength (long value)
		{
			throw new NotImplementedException ("The method or operation is not implemented.");
		}

		public sealed override void Write (byte[] buffer, int offset, int count)
		{
			throw new NotImplementedException ("The method or operation is not implemented.");
		}

		#endregion

		#region Overrides of BasicStream

		/// <summary>
		/// The new stream starts at position 0 whatever this stream's position is, over a cloned
		/// back end that shares the same data.
		/// </summary>
		public sealed override BinaryStream CreateFreshCloneStream ()
		{
			return new BlobBinaryStream (m_pImpl.Clone (), 0);
		}

		/// <summary>
		/// Reference checks go first, then a Length mismatch returns false without reading content,
		/// and only equal-length streams reach the content comparison.
		/// </summary>
		public sealed override Boolean Equals (BinaryStream other)
		{
			var result = ReferenceComparisonHelper.ReferenceComparisonRight (this, other);
			if (ReferenceComparisonHelper.CanConvertResultToEqualsResult (result))
			{
				return ReferenceComparisonHelper.ConvertResultToEqualsResult (result);
			}
            if (Length != other.Length)
            {
                return false;
            }
			return CompareContentForEquals (other);
		}

		public sealed override Boolean Equals (object other)
		{
			return Equals (other as BinaryStream);
		}

		/// <summary>
		/// Folds each byte of DataHash into the result in order with Hasher.Combine; an empty hash
		/// leaves the result at 0.
		/// </summary>
		public sealed override int GetHashCode ()
		{
			Int32 result = 0;
			Byte[] dataHash = DataHash;
			for (int i = 0; i < dataHash.Length; i++)
			{
				Hasher.Combine (ref result, dataHash[i]);
			}
			return result;
		}

		public sealed override int CompareTo (object other)
		{
			return CompareTo (other as BinaryStream);
		}

		/// <summary>
		/// Unlike Equals there is no length shortcut, because unequal lengths alone do not say
		/// which stream orders first.
		/// </summary>
		public sealed override int CompareTo (BinaryStream other)
		{
			var result = ReferenceComparisonHelper.ReferenceComparisonRight (this, other);
			if (ReferenceComparisonHelper.CanConvertResultToCompareToResult (result))
			{
				return ReferenceComparisonHelper.ConvertResultToCompareToResult (result);
			}
			return CompareContentForCompareTo (other);
		}

		#endregion

		internal static unsafe BlobBinaryStream CreateFromCoreBlob (std.NativeBlob* blob)
		{
			return new BlobBinaryStream (blob);
		}

        internal static unsafe BlobBinaryStream CreateFromField( SelsaRen.Engine.ITable table, std.NativeField* coreField )
        {
            return new BlobBinaryStream( table, coreField );
        }

		internal static BlobBinaryStream CreateFromRowAssociatedData (Row row, Field field)
		{
			return new BlobBinaryStream (row, field);
		}

		/// <summary>
		/// Used by cloning; takes the given back end as is and starts at the given position.
		/// </summary>
		private BlobBinaryStream (BlobBinaryStream.IBlobStreamImplementation pImpl, long position)
		{
			m_pImpl = pImpl;
			m_position = position;
		}

		/// <summary>
		/// If creating the empty back end throws, base.Dispose(true) runs before the exception
		/// leaves, because the caller never receives a reference to dispose.
		/// </summary>
		private BlobBinaryStream ()
		{
			m_position = 0;
			bool succeeded = false;
			try
			{
				this.m_pImpl = new BlobBinaryStream.EmptyBinaryStream (this);
				succeeded = true;
			}
			finally
			{
				if (!succeeded)
				{
					base.Dispose (true);
				}
			}
		}

		internal static BlobBinaryStream CreateEmpty ()
		{
			return new BlobBinaryStream ();
		}

		internal static BlobBinaryStream CreateFromByteArray (byte[] data)
		{
			return new BlobBinaryStream (data);
		}

		internal static unsafe BlobBinaryStream CreateFromBinaryData (BinaryData* data)
		{
			return new BlobBinaryStream (data);
		}

		private Boolean CompareContentForEquals (BinaryStream other)
		{
			return CompareContent (other, true) == 0;
		}

		private int CompareContentForCompareTo (BinaryStream other)
		{
			return CompareContent (other, false);
		}

		/// <summary>
		/// Streams of another kind go to GeneralizedContentCompareTo. Otherwise null back ends
		/// order first: both null gives 0, only this one null gives ~0 = -1, only the other null
		/// gives 1. In equality mode the result is only 0 or 1, so callers may test it against zero
		/// only.
		/// </summary>
		private Int32 CompareContent (BinaryStream other, Boolean compareForEqualityOnly)
		{
			var stream = other as BlobBinaryStream;
			if (stream == null)
			{
				return GeneralizedContentCompareTo (other);
			}
			Boolean isNull = stream.m_pImpl.IsNull ();
			if (m_pImpl.IsNull ())
			{
				int returnValue = 0;
				if (!isNull)
				{
					returnValue = ~returnValue;
				}
				return returnValue;
			}
			if (isNull)
			{
				return 1;
			}
			if (compareForEqualityOnly)
			{
				return m_pImpl.Equals (stream.m_pImpl) ? 0 : 1;
			}
			return m_pImpl.CompareTo (stream.m_pImpl);
		}

		/// <summary>
		/// Set by each constructor shown, and every content operation delegates to it.
		/// </summary>
		private BlobBinaryStream.IBlobStreamImplementation m_pImpl;
		/// <summary>
		/// Read offset; Seek and Position change it, and a fresh clone starts at 0.
		/// </summary>
		private Int64 m_position;
	}
}
