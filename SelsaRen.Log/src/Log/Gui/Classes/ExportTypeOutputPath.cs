/*
 * Base for export targets that write to a file path; the parameterless constructor starts the path
 * as an empty string rather than null.
 */
using System;

namespace SelsaRen.Log.Gui.Classes
{
    [Serializable]
    public abstract class ExportTypeOutputPath : ExportType
    {
        public ExportTypeOutputPath()
        {
            OutputPath = "";
        }

        protected ExportTypeOutputPath(string outputPath)
        {
            OutputPath = outputPath;
        }

        public string OutputPath { get; set; }
    }
}
