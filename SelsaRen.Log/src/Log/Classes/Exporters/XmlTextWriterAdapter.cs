/*
 * Routes WriterAdapter output into an XmlTextWriter. WriteRaw emits each string as escaped text
 * content of the current element, and WriteLineRaw adds no line terminator but only forwards to
 * WriteRaw.
 */
#region

using System.Xml;

#endregion

namespace SelsaRen.Log.Classes.Exporters
{
    public sealed class XmlTextWriterAdapter : WriterAdapter
    {
        #region Constructors and Destructors

        public XmlTextWriterAdapter(XmlTextWriter adaptedWriter, Formatter formatter)
            : base(formatter)
        {
            m_writer = adaptedWriter;
        }

        public override void WriteLineRaw( string value )
        {
            WriteRaw(value);
        }

        public override void WriteRaw( string value )
        {
            m_writer.WriteValue(value);
        }

        #endregion Constructors and Destructors

        #region Member Variables

        private XmlTextWriter m_writer;

        #endregion Member Variables
    }
}
