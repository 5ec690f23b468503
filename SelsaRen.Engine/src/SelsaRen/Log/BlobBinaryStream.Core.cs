/*
 * Builds each kind of stream by wrapping its source in an implementation object, and forwards
 * Read, Length and the data hash to that object. The stream itself keeps only the read position,
 * which Read passes in and advances. Fields, row data, byte arrays and native binary data become
 * byte-array implementations, while a native blob keeps its own. The content comparison reads
 * fresh clones in fixed chunks, so neither stream's position moves.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using SelsaRen.Common;
using SelsaRen.EngineCore;

namespace SelsaRen.Log
{
    /// <summary>The half of BlobBinaryStream that reads its data: constructors over each kind of source, Read and
    /// Length through the implementation at the stream's own position, and the content comparison.</summary>
    public sealed partial class BlobBinaryStream
    {
        private const int COMPARE_BUFFER_SIZE = 8192;

        private unsafe BlobBinaryStream(std.NativeBlob* blob)
        {
            m_pImpl = new BinaryStreamFromBlob(this, blob);
        }

        private unsafe BlobBinaryStream(SelsaRen.Engine.ITable table, std.NativeField* coreField)
        {
            // The field's record is resolved through NativeHeap.Target to a CoreField, and its
            // Data array is wrapped.
            m_pImpl = new BinaryStreamFromByteArray(this, ((CoreField)NativeHeap.Target(coreField->Ptr->Record)).Data);
        }

        private BlobBinaryStream(Row row, Field field)
        {
            m_pImpl = new BinaryStreamFromByteArray(this, field.BinaryData);
        }

        private BlobBinaryStream(byte[] data)
        {
            m_pImpl = new BinaryStreamFromByteArray(this, data);
        }

        private unsafe BlobBinaryStream(BinaryData* data)
        {
            m_pImpl = new BinaryStreamFromByteArray(this, NativeHeap.Bytes(data->Record));
        }

        public override long Length
        {
            get { return m_pImpl.GetLength(); }
        }

        /// <summary>
        /// The implementation keeps no position: this stream passes its own and advances it by the
        /// count copied. With length 10, position 7 and count 5, 3 bytes are read and the position
        /// becomes 10.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            int read = m_pImpl.Read(buffer, offset, m_position, count);
            m_position += read;
            return read;
        }

        private byte[] DataHash
        {
            get { return m_pImpl.GetDataHash(); }
        }

        private void ReleaseImplementation()
        {
            // The empty implementation is swapped in before the old one is disposed, so the stream
            // never refers to a disposed implementation and afterwards has length 0.
            IBlobStreamImplementation implementation = m_pImpl;
            m_pImpl = new EmptyBinaryStream(this);
            implementation.Dispose();
        }

        /// <summary>Compares the two contents byte by byte, each read from the start by a fresh clone; a content
        /// that is the beginning of the other sorts first.</summary>
        private int GeneralizedContentCompareTo(BinaryStream other)
        {
            // A null other sorts first, so this stream compares as greater.
            if (other == null)
                return 1;
            using (BinaryStream mine = CreateFreshCloneStream())
            using (BinaryStream theirs = other.CreateFreshCloneStream())
            {
                byte[] first = new byte[COMPARE_BUFFER_SIZE], second = new byte[COMPARE_BUFFER_SIZE];
                while (true)
                {
                    // ReadFully fills each buffer unless the stream ends, so both chunks cover the
                    // same byte range even when Read returns short counts.
                    int firstCount = ReadFully(mine, first), secondCount = ReadFully(theirs, second);
                    for (int i = 0; i < Math.Min(firstCount, secondCount); i++)
                        if (first[i] != second[i])
                            return first[i] < second[i] ? -1 : 1;
                    // A shorter count means that stream ended. For example, "ab" against "abc"
                    // gives counts 2 and 3 with equal bytes, so the result is -1.
                    if (firstCount != secondCount)
                        return firstCount < secondCount ? -1 : 1;
                    if (firstCount == 0)
                        return 0;
                }
            }
        }

        /// <summary>
        /// Returns less than the buffer length only after Read returns 0, which marks the end of
        /// the stream.
        /// </summary>
        private static int ReadFully(Stream stream, byte[] buffer)
        {
            int total = 0, read;
            while (total < buffer.Length && (read = stream.Read(buffer, total, buffer.Length - total)) > 0)
                total += read;
            return total;
        }

        private static int ReadBytes(byte[] data, byte[] buffer, int bufferOffset, long position, int count)
        {
            // A position outside the array reads nothing rather than throwing. The check also
            // keeps the int casts below in range.
            if (position < 0 || position >= data.Length)
                return 0;
            // Clamps the count to the bytes left: length 10, position 8 and count 5 copy 2 bytes.
            int readBytes = (int)Math.Min(count, data.Length - position);
            Array.Copy(data, (int)position, buffer, bufferOffset, readBytes);
            return readBytes;
        }

        private static byte[] Hash(byte[] data)
        {
            // The MD5 digest becomes DataHash, which GetHashCode folds into the hash code.
            using (var md5 = MD5.Create())
                return md5.ComputeHash(data);
        }

        private partial class BinaryStreamFromBinaryData
        {
            private unsafe byte[] Bytes
            {
                // A null handle reads as an empty array. Otherwise NativeHeap.Bytes is called on
                // every access, so each Read and GetLength fetches the bytes again.
                get { return m_data.IsNull ? new byte[0] : NativeHeap.Bytes(m_data.Ptr->Record); }
            }

            public virtual int Read(byte[] buffer, int bufferOffset, long position, int count)
            {
                return ReadBytes(Bytes, buffer, bufferOffset, position, count);
            }

            public virtual long GetLength()
            {
                return Bytes.Length;
            }

            public virtual byte[] GetDataHash()
            {
                return Hash(Bytes);
            }
        }

        private partial class BinaryStreamFromByteArray
        {
            public virtual byte[] GetDataHash()
            {
                return Hash(m_data);
            }
        }

        private partial class BinaryStreamFromBlob
        {
            private unsafe byte[] Bytes
            {
                get { return m_blob.IsNull ? new byte[0] : NativeHeap.Bytes(m_blob.Ptr->Record); }
            }

            public virtual int Read(byte[] buffer, int bufferOffset, long position, int count)
            {
                return ReadBytes(Bytes, buffer, bufferOffset, position, count);
            }

            public virtual long GetLength()
            {
                return Bytes.Length;
            }

            public virtual bool IsNull()
            {
                return m_blob.IsNull;
            }

            public virtual byte[] GetDataHash()
            {
                return Hash(Bytes);
            }
        }

        private partial class BinaryStreamFromFileStream
        {
            private byte[] Bytes
            {
                // Reads the whole file on each access. Only the hash uses it.
                get { return m_fsEntry == null ? new byte[0] : File.ReadAllBytes(m_fsEntry.Path); }
            }

            public virtual int Read(byte[] buffer, int bufferOffset, long position, int count)
            {
                if (m_fsEntry == null)
                    return 0;
                // The file is opened anew for each call with FileShare.ReadWrite, so other handles
                // may keep it open for reading or writing meanwhile.
                using (var file = new FileStream(m_fsEntry.Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    if (position >= file.Length)
                        return 0;
                    file.Position = position;
                    // Clamps the count to the bytes left. FileStream.Read may still return fewer,
                    // and ReadFully covers that by calling again.
                    return file.Read(buffer, bufferOffset, (int)Math.Min(count, file.Length - position));
                }
            }

            public virtual long GetLength()
            {
                // Takes the length from the file's metadata without reading its content.
                return m_fsEntry == null ? 0 : new FileInfo(m_fsEntry.Path).Length;
            }

            public virtual byte[] GetDataHash()
            {
                return Hash(Bytes);
            }
        }
    }
}
