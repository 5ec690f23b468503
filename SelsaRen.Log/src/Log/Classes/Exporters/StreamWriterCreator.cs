/*
 * Creates StreamWriter instances for export paths, except that a path whose last segment is
 * exactly "nul" or "con" gets a writer over Stream.Null, so everything written is discarded and no
 * file is opened.
 */
using System;
using System.IO;
using System.Text;

namespace SelsaRen.Log.Classes.Exporters
{
    internal static class StreamWriterCreator
    {
        public static StreamWriter Create(String path, Boolean append, Encoding encoding)
        {
            // Path.GetFileName drops the directories, so "C:\out\nul" matches too; the == test is
            // case-sensitive, so "NUL" falls through to the StreamWriter constructor.
            if (Path.GetFileName(path) == "nul" || 
                Path.GetFileName(path) == "con")
            {
                return new StreamWriter(Stream.Null, encoding);
            }
            
            return new StreamWriter(path, append, encoding);
        }

        public static StreamWriter Create(String path)
        {
            if (Path.GetFileName(path) == "nul" || 
                Path.GetFileName(path) == "con")
            {
                return new StreamWriter(Stream.Null);
            }
            
            // If opening the file fails, the exception is passed on to the caller so that it can
            // tell that nothing was written.
            return new StreamWriter(path);
        }

        /// <summary>
        /// Uses the same name test as the other overloads; append only matters when a real file is
        /// opened.
        /// </summary>
        public static StreamWriter Create(String path, Boolean append)
        {
            if (Path.GetFileName(path) == "nul" || 
                Path.GetFileName(path) == "con")
            {
                return new StreamWriter(Stream.Null);
            }
            
            return new StreamWriter(path, append);
        }

    }
}
