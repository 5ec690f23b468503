using SelsaRen.Engine;
using System;
using System.IO;

namespace SelsaRen.Log.Classes.Exporters
{
    /// <summary>
    /// Provides text file output for visitors.
    /// Output operations which does not require special formatting.
    /// </summary>
    public abstract class TextExportVisitor : LogExportVisitor
    {
        #region fields
        /// <summary>
        /// Used TextWriter instance.
        /// </summary>
        private TextWriter m_writer;

        /// <summary>
        /// Adapter for writing constructs.
        /// </summary>
        private TextWriterAdapter m_writerAdapter;
        #endregion

        /// <summary>
        /// Initializes the text export visitor.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="isServerUnderEvaluation">Value indicating whether SQL Server is under evaluation.</param>
        /// <param name="includedColumns">Columns to be included.</param>
        protected TextExportVisitor(string fileName, bool isServerUnderEvaluation, ExportVisitorColumns includedColumns)
            : base(fileName, isServerUnderEvaluation, includedColumns)
        {
        }

        /// <summary>
        /// Closes used TextWriter.
        /// </summary>
        public override void Close(bool closing)
        {
            // Close can be called more than once; after the first call the writer is null and
            // later calls do nothing.
            if (m_writer == null)
            {
                return;
            }
            m_writer.Flush();
            m_writer.Close();
            m_writer = null;
        }

        /// <summary>
        /// Flushes stream writer.
        /// </summary>
        protected void FlushStreamWriter()
        {
            if (m_writer != null)
            {
                m_writer.Flush();
            }
        }

        /// <summary>
        /// Sets writer to be used.
        /// </summary>
        /// <param name="writer">Writer to set.</param>
        /// <param name="formatter">Formatter to use.</param>
        protected void SetTextWriterAndFormatter(TextWriter writer, Formatter formatter)
        {
            if (m_writer != null)
            {
                // A visitor binds to only one writer, so a second Open without Close is refused.
                throw new InvalidOperationException("Writer is already initialized.");
            }
            m_writerAdapter = new TextWriterAdapter(writer, formatter);
            // The raw writer is kept next to the adapter because the adapter gives no access to
            // flushing or closing it.
            m_writer = writer; // We need to hold writer for Flush() and Close() methods.
        }

        #region methods - protected
        /// <summary>
        /// Writes a specified string without adding new line at end.
        /// </summary>
        /// <param name="value">Value to output.</param>
        protected void Write(string value)
        {
            // These writes assume the writer has been set; calling them before Open fails because
            // the adapter is null.
            m_writerAdapter.Write(value);
        }

        /// <summary>
        /// Writes a specified field without adding new line at end.
        /// The field is formatted as string.
        /// </summary>
        /// <param name="value">A <see cref="SelsaRen.Log.Field"/> value.</param>
        protected void Write(SelsaRen.Log.Field value)
        {
            m_writerAdapter.Write(value);
        }

        /// <summary>
        /// Writes an empty line.
        /// </summary>
        protected virtual void WriteEmptyLineRaw()
        {
            m_writerAdapter.WriteLineRaw(string.Empty);
        }

        /// <summary>
        /// Writes a specified string as single line.
        /// </summary>
        /// <param name="value">Value to output.</param>
        protected void WriteLineRaw(string value)
        {
            m_writerAdapter.WriteLineRaw(value);
        }

        /// <summary>
        /// Writes a specified string without adding new line at end.
        /// </summary>
        /// <param name="value">Value to output.</param>
        protected void WriteRaw(string value)
        {
            m_writerAdapter.WriteRaw(value);
        }
        #endregion
    }
}
