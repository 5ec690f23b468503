using SelsaRen.Engine;
using SelsaRen.Common.Logging;
using SelsaRen.Log.Classes.Exporters;
using System;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.IO;

namespace SelsaRen.Log.Classes.Exporters
{
    /// <summary>
    /// Implements visitor that export log operation info to an HTML file
    /// </summary>
    public class HtmlExportVisitor : XmlExportVisitor
    {
        #region Fields

        /// <summary>
        /// Used XLS transformation file name for converting exported XML file into an HTML file
        /// </summary>
        private string m_xslTransform;
        /// <summary>
        /// Temporary XML file extension
        /// </summary>
        private const string TEMPORARY_XML_FILE_EXTENSION = ".xml";
        /// <summary>
        /// Verbose string for converting to HTML
        /// </summary>
        private const string VERBOSE_HTML_TRANSFORM = "Converting exported data to HTML...";
        /// <summary>
        /// Local instance of the original extension
        /// </summary>
        private string m_originalExtension;

        #endregion        


        /// <summary>
        /// Initializes instance for exporting operations into specified HTML file
        /// </summary>
        /// <param name="fileName">HTML file to export into</param>
        /// <param name="isServerUnderEvaluation">True if the server is under evaluation</param>
        /// <param name="includedColumns">Columns included in the export</param>
        public HtmlExportVisitor(string fileName, bool isServerUnderEvaluation, ExportVisitorColumns includedColumns)
            : base(Path.ChangeExtension(fileName, TEMPORARY_XML_FILE_EXTENSION)
            , isServerUnderEvaluation
            , includedColumns)
        {
            // The XML is first written to a temporary .xml file and transformed at Close.
            CreateXslConverter();
            // The requested extension is stored so the final HTML file keeps it.
            m_originalExtension = Path.GetExtension(fileName);
        }

        /// <summary>
        /// Closes the resource decoder and export document
        /// </summary>
        /// <param name="closing">True if closing is invoked from visitor, otherwise - false</param>
        /// <exception cref="Exception">Thrown if there was an error while trasforming exported XML file 
        /// into an HTML file</exception>
        public override void Close(bool closing)
        {
            // Progress is reported only when the visitor itself is closing.
            if (closing && CoreEngineer.UserInterfaceObject != null)
                CoreEngineer.UserInterfaceObject.StartingJob(EngineJob.HtmlTransform, 1);
            // The base close must finish the XML file before it can be transformed.
            base.Close(closing);

            // Memory is released before the transform runs.
            if (closing)
                CoreEngineer.ReleaseMemory();

            //Transform exported XML file into an HTML file
            XslCompiledTransform xslTransform = new XslCompiledTransform();
            try
            {
                // The HTML is written in UTF-16.
                Logger.Info(VERBOSE_HTML_TRANSFORM);

                // Loads the stylesheet from the text prepared in CreateXslConverter.
                InitializeXslConverter(xslTransform);
                StreamWriter writer = StreamWriterCreator.Create(GetHtmlFilename(), false, Encoding.Unicode);
                XmlWriter xmlWriter = XmlWriter.Create(writer);
                // FileName still points to the temporary .xml file; the output goes to that name
                // with the original extension.
                xslTransform.Transform(FileName, xmlWriter);
                // The XML writer is closed before the stream so its buffered output reaches the
                // file.
                xmlWriter.Close();
                writer.Close();
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                // Rethrown after logging; the finally block still runs and removes the temporary
                // XML file.
                throw;
            }
            finally
            {
                //Delete the temporary XML file
                File.Delete(FileName);
                // Deletes scratch files left by the XSLT compilation.
                xslTransform.TemporaryFiles?.Delete();

                if (closing && CoreEngineer.UserInterfaceObject != null)
                    CoreEngineer.UserInterfaceObject.FinishedJob(EngineJob.HtmlTransform);
            }
        }

        /// <summary>
        /// Creates a formatter
        /// </summary>
        protected override void CreateFormatter()
        {
            // HTML output escapes values through HtmlFormatter.
            m_formatter = new HtmlFormatter();
        }

        /// <summary>
        /// Creates an XSL converter
        /// </summary>
        private void CreateXslConverter()
        {
            // converter.xsl and styles.css must sit beside the assembly; if either is missing the
            // constructor throws.
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "converter.xsl");
            m_xslTransform = File.ReadAllText(path);

            string cssContent = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "styles.css"));
            // Inlines the CSS text in place of the CSS_FILE placeholder so the HTML does not
            // depend on an external file.
            m_xslTransform = m_xslTransform.Replace("CSS_FILE", cssContent);
            
            // Fills in the APPLICATION_NAME placeholder with the product name and version.
            m_xslTransform = m_xslTransform.Replace("APPLICATION_NAME", ApplicationFeatures.ProductNameAndVersion);

            // Makes sure this folder exists under the temp path.
            string htmlTempPath = Path.Combine(Path.GetTempPath(), "EvnoRo");
            if (Directory.Exists(htmlTempPath) == false)
                Directory.CreateDirectory(htmlTempPath);
        }

        /// <summary>
        /// Gets an html filename
        /// </summary>
        /// <returns>Html file name</returns>
        private string GetHtmlFilename()
        {
            // Turns the temporary .xml name back into the requested HTML name.
            return Path.ChangeExtension(FileName, m_originalExtension);
        }

        /// <summary>
        /// Initializes an XSL converter
        /// </summary>
        /// <param name="xslTransform">XSL transform</param>
        private void InitializeXslConverter(XslCompiledTransform xslTransform)
        {    
            // The stylesheet is read from memory because its placeholders were replaced in the
            // loaded text.
            using (StringReader textStreamReader = new StringReader(m_xslTransform))
            {
                using (XmlReader xmlReader = XmlReader.Create(textStreamReader))
                {
                    xslTransform.Load(xmlReader);
                }
            }
        }
    }
}
