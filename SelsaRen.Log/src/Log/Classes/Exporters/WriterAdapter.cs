using System;
using System.Data.SqlTypes;

namespace SelsaRen.Log.Classes.Exporters
{
    /// <summary>
    /// Class that encapsulates a low-level writer. Inherits all Write methods
    /// of the encapsulated writer so that decisions regarding the formatting of
    /// output are centralized.
    /// </summary>
    public abstract class WriterAdapter 
    {
        /// <summary>
        /// Instantiates a new instance of the WriterAdapter class.
        /// </summary>
        /// <param name="formatter">Formatter used to format values that are to be written.</param>
        protected WriterAdapter( Formatter formatter )
        {
            // The formatter supplies the null text, blob prefix and suffix, character fixing and
            // the value size limit used below. A limit of 0 means unlimited.
            AdapterFormatter = formatter;

            // Initialize buffers with the same size (must not be smaller than the maximum
            // size of a log block).
            m_readingBuffers[0] = new byte[BUFFER_SIZE];
            m_readingBuffers[1] = new byte[BUFFER_SIZE];
        }

        /// <summary>
        /// The formatter used to format values.
        /// </summary>
        public Formatter AdapterFormatter { get; }

        /// <summary>
        /// Writes raw string value to the output.
        /// </summary>
        /// <param name="value">The string to write.</param>
        public void Write( string value )
        {
            WriteRaw(AdapterFormatter.FormatToRaw(value));
        }

        /// <summary>
        /// Writes a Field to the output.
        /// </summary>
        /// <param name="value">The string to write.</param>
        public void Write( SelsaRen.Log.Field value )
        {
            // A null Field and a database NULL are written the same way, as the formatter's
            // RawNull.
            if( value == null || value.IsNull )
            {
                WriteRaw(AdapterFormatter.RawNull);
                return;
            }

            if( value.IsBlob )
            {
                WriteBlob(value);
                return;
            }

            WriteRaw(AdapterFormatter.FormatToRaw(value));
        }

        /// <summary>
        /// Writes a string value to the output followed by a line terminator.
        /// </summary>
        /// <param name="value">The string to write.</param>
        public void WriteLine( string value )
        {
            WriteLineRaw(AdapterFormatter.FormatToRaw(value));
        }

        /// <summary>
        /// Writes a Field to the output followed by a line terminator.
        /// </summary>
        /// <param name="value">The string to write.</param>
        public void WriteLine( SelsaRen.Log.Field value )
        {
            Write(value);
            // An empty raw line write stands for the line terminator. How it renders depends on
            // the concrete adapter.
            WriteLineRaw(string.Empty);
        }

        /// <summary>
        /// Writes a raw string value to the output followed by a line terminator.
        /// </summary>
        /// <param name="value">The string to write.</param>
        public abstract void WriteLineRaw( string value );

        /// <summary>
        /// Writes a string value to the output.
        /// </summary>
        /// <param name="value">The string to write.</param>
        public abstract void WriteRaw( string value );

        /// <summary>
        /// Returns output size limit for X-* outputs as character count.
        /// </summary>
        /// <returns>Size limit in characters for write operations, or 0 if unlimited length.</returns>
        private ulong GetOutputSizeLimitInChars()
        {
            if( AdapterFormatter.ValueSizeOutputLimit == 0 )
            {
                // Zero for formatter property means unlimited.
                return 0;
            }

            // Room is kept for the "..." marker, so a truncated value plus its marker fits the
            // formatter limit. For example, a limit of 1000 leaves 997 value chars. A limit of 1
            // to 2 is smaller than the marker, and the ulong subtraction wraps around.
            return AdapterFormatter.ValueSizeOutputLimit - (ulong) LIMIT_CONTINUATION.Length;
        }

        /// <summary>
        /// Outputs data from a buffer containing binary blob data.
        /// </summary>
        /// <param name="bytesRead">The number of bytes that were read into the buffer.</param>
        /// <param name="outputSizeIsUnlimited">If <c>true</c> then blob data output is unlimited.</param>
        /// <param name="totalCharsDecoded">The number of characters that were decoded and output before now.</param>
        /// <param name="outputSizeLimitInChars">The output size limit in chars, or 0 if unlimited length.</param>
        /// <param name="buffer">Buffer containing the data to output.</param>
        /// <returns>Total number of characters output.</returns>
        private ulong OutputBinaryBlobData( int bytesRead, bool outputSizeIsUnlimited, ulong totalCharsDecoded, ulong outputSizeLimitInChars, byte[] buffer )
        {
            // Handle special case where we're supposed to show the entire value - this is as close as we
            // can get as far as size goes before outputting it.
            int numberOfBytesToOutput = bytesRead;

            // Take size limit into account.
            if( !outputSizeIsUnlimited && (ulong) ( (long) totalCharsDecoded + 2 * bytesRead ) > outputSizeLimitInChars )
            {
                // When the limit is hit, output only as many whole bytes as fit in the chars left.
                // For example, a limit of 997 with 990 chars already written gives (997 - 990) / 2
                // = 3 bytes, or 6 hex chars, so the total stays at or below the limit.
                numberOfBytesToOutput = (int) ( ( outputSizeLimitInChars - totalCharsDecoded ) / BINARY_DATA_TO_HEX_CHARS_FACTOR );
                // The running total is set so that it lands exactly on the limit, which stops the
                // read loop even when an odd number of chars was left.
                totalCharsDecoded = outputSizeLimitInChars - (ulong) ( BINARY_DATA_TO_HEX_CHARS_FACTOR * numberOfBytesToOutput );
            }

            // The running total counts hex characters, two per byte, so it can be compared
            // directly with the character limit.
            totalCharsDecoded += (ulong) ( BINARY_DATA_TO_HEX_CHARS_FACTOR * numberOfBytesToOutput );

            WriteBlobPart(SelsaRen.Engine.Utility.ConvertBytesToHexString(buffer, numberOfBytesToOutput, false));

            return totalCharsDecoded;
        }

        /// <summary>
        /// Outputs data from a buffer containing textual blob data.
        /// </summary>
        /// <param name="bytesRead">The number of bytes that were read into the buffer.</param>
        /// <param name="outputSizeIsUnlimited">If <c>true</c> then blob data output is unlimited.</param>
        /// <param name="totalCharsDecoded">The number of characters that were decoded and output before now.</param>
        /// <param name="outputSizeLimitInChars">The output size limit in chars, or 0 if unlimited length.</param>
        /// <param name="buffer">Buffer containing the data to output.</param>
        /// <param name="decoder">The decoder to use.</param>
        /// <returns>Total number of characters output.</returns>
        private ulong OutputTextBlobData( int bytesRead, bool outputSizeIsUnlimited, ulong totalCharsDecoded, ulong outputSizeLimitInChars, byte[] buffer, System.Text.Decoder decoder )
        {
            // We must decode the binary data.
            int numberOfCharsDecoded = decoder.GetChars(buffer, 0, bytesRead, m_decodingBuffer, 0, false);

            // Take size limit into account.
            if( !outputSizeIsUnlimited && (ulong) ( (long) totalCharsDecoded + numberOfCharsDecoded ) > outputSizeLimitInChars )
            {
                // We do not want to write more than maximum allowed for the specific output type.
                numberOfCharsDecoded = (int) ( outputSizeLimitInChars - totalCharsDecoded );
            }

            // Once the limit is reached, numberOfCharsDecoded is cut so that the total lands
            // exactly on outputSizeLimitInChars. That is what stops the read loop in
            // WriteNonXmlBlobData.
            totalCharsDecoded += (ulong) numberOfCharsDecoded;

            // Note: m_decodingBuffer contains chars resulting from the decoding.
            string decodedString = new string(m_decodingBuffer, 0, numberOfCharsDecoded);

            WriteBlobPart(decodedString);

            return totalCharsDecoded;
        }

        /// <summary>
        /// Writes the content of a blob to the output.
        /// </summary>
        /// <param name="blob">The blob to be written.</param>
        private void WriteBlob( SelsaRen.Log.Field blob )
        {
            // The prefix and suffix are always written around the blob body, even when the body is
            // empty or XML output fails.
            WriteBlobPrefix(blob.Column.Type, blob.Column.TypeId);

            if( blob.Column.Type == SelsaRen.Engine.DatabaseFieldType.Xml )
            {
                WriteXmlBlob(blob);
            }
            else
            {
                WriteNonXmlBlob(blob);
            }

            WriteBlobSuffix(blob.Column);
        }

        /// <summary>
        /// Writes a part of a possibly partial blob value to the output.
        /// </summary>
        /// <param name="partValue">A part of the contents of the blob.</param>
        private void WriteBlobPart( string partValue )
        {
            WriteRaw(AdapterFormatter.FormatBlobPartToRaw(partValue));
        }

        /// <summary>
        /// Writes the content of the blob prefix.
        /// </summary>
        /// <param name="type">The type of output to query.</param>
        /// <param name="xtype">Raw type.</param>
        private void WriteBlobPrefix( SelsaRen.Engine.DatabaseFieldType type, int xtype )
        {
            WriteRaw(AdapterFormatter.GetRawBlobPrefix(type, xtype));
        }

        /// <summary>
        /// Writes the content of the blob suffix.
        /// </summary>
        /// <param name="column">The column to write suffix for.</param>
        private void WriteBlobSuffix( SelsaRen.Engine.IColumn column )
        {
            WriteRaw(AdapterFormatter.GetRawBlobSuffix(column));
        }

        /// <summary>
        /// Writes a non-XML blob.
        /// </summary>
        /// <param name="blob">The blob to be written.</param>
        private void WriteNonXmlBlob( SelsaRen.Log.Field blob )
        {
            // This blob could have a significant size so we must be careful not to infinitely extend the
            // stack or buffer with its data.
            SelsaRen.Log.Column column = blob.Column as SelsaRen.Log.Column;

            using (SelsaRen.Engine.BinaryStream blobStream = blob.GetBinaryStream())
            {
                // Empty blob - nothing to write.
                if( blobStream.Length == 0 )
                {
                    // An empty blob writes no body and no truncation marker. The caller still
                    // writes the prefix and suffix.
                    return;
                }

                var blobIsBinaryData = ExportVisitorHelpers.IsBinaryColumn(column.Type, column.TypeId);

                System.Text.Decoder decoder = null;
                if( !blobIsBinaryData )
                {
                    decoder = ExportVisitorHelpers.GetDecoderForCollation(column);
                }

                WriteNonXmlBlobData(blobStream, blobIsBinaryData, decoder);
            }
        }

        /// <summary>
        /// Actually writes the non-XML blob data from a BinaryStream to the output.
        /// </summary>
        /// <param name="blobStream">The BinaryStream to read data from.</param>
        /// <param name="blobIsBinaryData">True if blob contains binary data.</param>
        /// <param name="decoder">The Decoder to use if the blob is not binary data blob.</param>
        private void WriteNonXmlBlobData( SelsaRen.Engine.BinaryStream blobStream, bool blobIsBinaryData, System.Text.Decoder decoder)
        {
            uint totalBytesRead = 0;
            ulong totalCharsDecoded = 0;

            // Size limit accounting for the limit continuation string.
            ulong outputSizeLimitInChars = GetOutputSizeLimitInChars();
            bool outputSizeIsUnlimited = outputSizeLimitInChars == 0;

            long blobLength = blobStream.Length;

            // We read the blob in pieces using this buffer.
            int bytesRead = blobStream.Read(m_readingBuffers[0], 0, 64 * 1024);
            // The first chunk is read synchronously into buffer 0, at most 64 KB. Each later chunk
            // is started asynchronously into the other buffer while the previous one is written
            // out.
            totalBytesRead += (uint) bytesRead;
            int readingBufferIndex = 0;
            int writingBufferIndex;
            System.IAsyncResult asyncResult = null;

            do
            {
                // Incrementing first makes the next async read go into buffer (index % 2), while
                // writingBufferIndex points at the buffer that was just filled. The two buffers
                // alternate, so a read never overwrites data still being written.
                ++readingBufferIndex;

                if (asyncResult != null)
                {
                    // The pending read must be completed before its byte count is used. On the
                    // first pass asyncResult is null, so bytesRead still holds the synchronous
                    // first read.
                    bytesRead = blobStream.EndRead(asyncResult);
                    totalBytesRead += (uint)bytesRead;
                }

                if (bytesRead == 0)
                {
                    // A zero-byte read ends the loop even if fewer than blobLength bytes arrived,
                    // so a short stream cannot loop forever.
                    break;
                }

                byte[] readBuffer = m_readingBuffers[readingBufferIndex % 2];

                // A new read is started only while bytes remain. Otherwise asyncResult keeps the
                // finished read, and the loop condition ends the loop before EndRead would be
                // called on it again.
                if (totalBytesRead < blobLength)
                {
                    asyncResult = blobStream.BeginRead(readBuffer, 0, readBuffer.Length, null, null);
                }

                writingBufferIndex = 1 - readingBufferIndex % 2;
                byte[] writeBuffer = m_readingBuffers[writingBufferIndex];

                if (blobIsBinaryData)
                {
                    totalCharsDecoded = OutputBinaryBlobData(bytesRead, outputSizeIsUnlimited, totalCharsDecoded, outputSizeLimitInChars, writeBuffer);
                }
                else
                {
                    totalCharsDecoded = OutputTextBlobData(bytesRead, outputSizeIsUnlimited, totalCharsDecoded, outputSizeLimitInChars, writeBuffer, decoder);
                }

                // Reading stops as soon as the character budget is spent. A pending async read may
                // be left unfinished when this happens.
                if (!outputSizeIsUnlimited &&
                    totalCharsDecoded >= outputSizeLimitInChars)
                {
                    // We've decoded as much as we're allowed to - time to wrap things up.
                    break;
                }
            }
            while (totalBytesRead < blobLength);

            // Write the LIMIT_CONTINUATION string to indicate that output is incomplete,
            // if that was the case.
            if( !outputSizeIsUnlimited && totalCharsDecoded >= outputSizeLimitInChars )
            {
                // The marker is appended only when the limit was reached. A value that ends
                // exactly at the limit also gets the marker.
                WriteBlobPart(LIMIT_CONTINUATION);
            }
        }

        /// <summary>
        /// Outputs the given XML blob.
        /// </summary>
        /// <param name="xmlBlob">Blob containing SQL XML data.</param>
        private void WriteXmlBlob( SelsaRen.Log.Field xmlBlob )
        {
            try
            {
                using (var blobStream = xmlBlob.GetBinaryStream())
                {
                    var sqlXml = new SqlXml(blobStream);

                    var xmlReader = sqlXml.CreateReader();

                    bool outputSucceeded = true;

                    xmlReader.Read();
                    while (xmlReader.ReadState == System.Xml.ReadState.Interactive)
                    {
                        // ReadOuterXml moves the reader past the node it returns, so each loop
                        // iteration emits one top-level node.
                        var xmlReadOuter = xmlReader.ReadOuterXml();
                        if (!string.IsNullOrEmpty(xmlReadOuter))
                        {
                            WriteBlobPart(xmlReadOuter);
                        }
                        else
                        {
                            // Try to output the old way if method OuterXml fails.
                            outputSucceeded = false;
                            break;
                        }
                    }

                    // Fall back on the old way of doing things.
                    if (!outputSucceeded)
                    {
                        // If a node yields empty outer XML, the whole value is written again via
                        // sqlXml.Value. Any nodes already written stay in front of it, so output
                        // can be duplicated.
                        WriteBlobPart(sqlXml.Value);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed so that one bad XML value does not stop the
                // export. The element may end up with a partial value.
                SelsaRen.Common.Logging.Logger.Error("Failed output of XML value: {0}", e.Message);
            }
        }

        #region Constants

        /// <summary>
        /// Each byte translates to a hex string with two characters.
        /// </summary>
        private const int BINARY_DATA_TO_HEX_CHARS_FACTOR = 2;

        /// <summary>
        /// Buffer size in number of byte that is read at once from a data source.
        /// </summary>
        private const int BUFFER_SIZE = 256 * 1024;

        /// <summary>
        /// Continuation string used to indicate horizontally or vertically limited output.
        /// </summary>
        private const string LIMIT_CONTINUATION = "...";

        #endregion Constants

        #region Member variables

        /// <summary>
        /// Buffer for decoding blob data.
        /// </summary>
        private char[] m_decodingBuffer = new char[BUFFER_SIZE];

        /// <summary>
        /// Buffers for reading blob data.
        /// </summary>
        private byte[][] m_readingBuffers = new byte[2][];

        #endregion Member Variables
    }
}
