/*
 * Renders an XmlDocument as indented text.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace SelsaRen.Common.Misc
{
    /// <summary>String helpers.</summary>
    public static class StrUtils
    {
        /// <summary>The document as indented XML text, with its declaration.</summary>
        public static string GetFormattedXml(XmlDocument document)
        {
            var builder = new StringBuilder();
            // Over a StringWriter the declaration names UTF-16, the writer's encoding.
            var settings = new XmlWriterSettings { Indent = true, IndentChars = "  " };
            using (var writer = new StringWriter(builder))
            using (XmlWriter xml = XmlWriter.Create(writer, settings))
                document.Save(xml);
            // The writer was disposed above, which flushes its last output into the builder.
            return builder.ToString();
        }
    }
}
