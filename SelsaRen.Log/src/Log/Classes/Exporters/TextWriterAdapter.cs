using System.IO;

namespace SelsaRen.Log.Classes.Exporters
{
    /// <summary>
    /// Text file writing generic operations.
    /// </summary>
    internal sealed class TextWriterAdapter : WriterAdapter
    {
        #region fields
        /// <summary>
        /// Used <c>TextWriter</c> instance.
        /// </summary>
        private TextWriter m_writer;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TextWriterAdapter"/> class using given text writer instance.
        /// </summary>
        /// <param name="adaptedWriter">Text writer instance used as output.</param>
        /// <param name="formatter">Instance of formatter to use.</param>
        public TextWriterAdapter(TextWriter adaptedWriter, Formatter formatter)
            : base(formatter)
        {
            this.m_writer = adaptedWriter;
        }

        /// <summary>
        /// Writes a specified string as single line.
        /// </summary>
        /// <param name="value">Value to output.</param>
        public override void WriteLineRaw(string value)
        {
            // The line break is the writer's NewLine, which on Windows defaults to CRLF.
            m_writer.WriteLine(value);
        }

        /// <summary>
        /// Writes a given string.
        /// </summary>
        /// <param name="value">Value to write.</param>
        public override void WriteRaw(string value)
        {
            m_writer.Write(value);
        }
    }
}
