/*
 * Produces an HTML before/after report by letting the base XML export visitor write to a temporary
 * .xml file, then transforming that file with an XSL stylesheet on Close. The constructor reads
 * the stylesheet from beside the executing assembly and puts the styles.css text and product name
 * into it, so both files must exist before any export starts. Close first lets the base visitor
 * finish the XML. It then loads the stylesheet into a fresh XslCompiledTransform and writes the
 * HTML under the caller's original extension. Finally it deletes the XML file whether or not the
 * transform succeeded.
 */
using SelsaRen.Common.Logging;

using SelsaRen.Engine;

using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

namespace SelsaRen.Log.Classes.Exporters
{
    public class BeforeAfterHtmlExportVisitor : BeforeAfterXmlExportVisitor
    {
        private const string VERBOSE_HTML_TRANSFORM = "Converting exported data to HTML...";
        private const string TEMPORARY_XML_FILE_EXTENSION = ".xml";
        private string m_originalExtension;
        private string m_xslTransform;

        public BeforeAfterHtmlExportVisitor(string fileName, bool isServerUnderEvaluation,
            ExportVisitorColumns includedColumns)
            : base(Path.ChangeExtension(fileName, TEMPORARY_XML_FILE_EXTENSION), isServerUnderEvaluation, includedColumns)
        {
            CreateXslConverter();
            m_originalExtension = Path.GetExtension(fileName);
        }

        public override void Close(bool closing)
        {
            // The progress notifications and the memory release happen only on a final close; the
            // conversion itself runs either way.
            if (closing && CoreEngineer.UserInterfaceObject != null)
            {
                CoreEngineer.UserInterfaceObject.StartingJob(EngineJob.CreatingHtmlFile, 1);
            }

            base.Close(closing);

            if (closing)
            {
                CoreEngineer.ReleaseMemory();
            }

            XslCompiledTransform converter = new XslCompiledTransform();

            try
            {
                Logger.Info(VERBOSE_HTML_TRANSFORM);
                InitializeXslConverter(converter);

                StreamWriter sw =
                    StreamWriterCreator.Create(GetHtmlFilename(), false, Encoding.Unicode);

                XmlWriter writer = XmlWriter.Create(sw);
                // FileName here is the temporary XML path, so base.Close must have finished
                // writing it before this line.
                converter.Transform(FileName, writer);
                writer.Close();
                sw.Close();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw;
            }
            finally
            {
                // This also runs after a failed transform, so the temporary XML is removed even
                // though the exception is rethrown.
                File.Delete(FileName);
                converter.TemporaryFiles?.Delete();

                if (closing && CoreEngineer.UserInterfaceObject != null)
                {
                    CoreEngineer.UserInterfaceObject.FinishedJob(EngineJob.CreatingHtmlFile);
                }
            }
        }

        protected override void CreateFormatter()
        {
            m_formatter = new HtmlFormatter();
        }

        private void CreateXslConverter()
        {
            string xslPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "converterBeforeAfter.xsl");
            m_xslTransform = File.ReadAllText(xslPath);
            string cssFile = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "styles.css"));
            // The CSS text replaces every CSS_FILE placeholder, so the stylesheet text itself
            // contains the styles.
            m_xslTransform = m_xslTransform.Replace("CSS_FILE", cssFile);
            m_xslTransform = m_xslTransform.Replace("APPLICATION_NAME", ApplicationFeatures.ProductNameAndVersion);

            string tmp = Path.Combine(Path.GetTempPath(), "EvnoRo");

            if (!Directory.Exists(tmp))
            {
                Directory.CreateDirectory(tmp);
            }
        }

        private string GetHtmlFilename()
        {
            return Path.ChangeExtension(FileName, m_originalExtension);
        }

        private void InitializeXslConverter(XslCompiledTransform xslTransform)
        {
            using (StringReader textReader = new StringReader(m_xslTransform))
            {
                using (XmlReader xmlReader = XmlReader.Create(textReader))
                {
                    xslTransform.Load(xmlReader);
                }
            }
        }
    }
}
