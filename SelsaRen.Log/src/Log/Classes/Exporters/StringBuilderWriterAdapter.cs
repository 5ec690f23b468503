using System.Text;

namespace SelsaRen.Log.Classes.Exporters
{
    /// <summary>
    /// Text format writer which uses <c>StringBuilder</c> for writing.
    /// </summary>
    public sealed class StringBuilderWriterAdapter : WriterAdapter
    {
        #region fields
        /// <summary>
        /// Used <c>StringBuilder</c> instance.
        /// </summary>
        private StringBuilder m_builder;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="StringBuilderWriterAdapter"/> class using given string
        /// builder instance.
        /// </summary>
        /// <param name="adaptedBuilder">String builder instance used as output.</param>
        /// <param name="formatter">Instance of formatter to use.</param>
        public StringBuilderWriterAdapter(StringBuilder adaptedBuilder, Formatter formatter)
            : base(formatter)
        {
            // The builder is shared with the caller and not copied, so the written text shows up
            // in the caller's builder.
            this.m_builder = adaptedBuilder;
        }

        /// <summary>
        /// Writes a specified string as single line.
        /// </summary>
        /// <param name="value">Value to output.</param>
        public override void WriteLineRaw(string value)
        {
            m_builder.AppendLine(value);
        }

        /// <summary>
        /// Writes a given string.
        /// </summary>
        /// <param name="value">Value to write.</param>
        public override void WriteRaw(string value)
        {
            m_builder.Append(value);
        }
    }
}
