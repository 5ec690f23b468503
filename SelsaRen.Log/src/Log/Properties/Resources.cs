using System.Drawing;
using System.IO;
using System.Reflection;

namespace SelsaRen.Log.Properties
{
    /// <summary>
    /// The program's own resources, embedded beside this file: the export-table scripts and the
    /// window icons.
    /// </summary>
    internal static class Resources
    {
        /// <summary>Tables of the SQL, bulk and database outputs; {0} is the table name prefix.</summary>
        internal static string SELSAREN_EXPORT => ReadText("SELSAREN_EXPORT.sql");

        /// <summary>Tables of the before/after SQL, bulk and database outputs; {0} is the table name prefix.</summary>
        internal static string SELSAREN_BEFORE_AFTER => ReadText("SELSAREN_BEFORE_AFTER.sql");

        internal static Icon SelsaRen_Log_White => new Icon(Open("SelsaRen_Log_White.ico"));

        internal static Icon SelsaRen_Recover_White => new Icon(Open("SelsaRen_Recover_White.ico"));

        private static Stream Open(string name)
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(Resources).Namespace + "." + name);
        }

        private static string ReadText(string name)
        {
            using (var reader = new StreamReader(Open(name)))
                return reader.ReadToEnd();
        }
    }
}
