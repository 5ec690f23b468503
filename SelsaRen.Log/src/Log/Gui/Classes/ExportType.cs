/*
 * Abstract export target: subclasses report which DDL scripts (previous, redo, subsequent, undo)
 * to create, clone themselves and build the visitor that writes the export.
 */
using System;
using SelsaRen.Log.Exports;

namespace SelsaRen.Log.Gui.Classes
{
    [Serializable]
    public abstract class ExportType
    {
        public abstract bool CreateDdlPrevious { get; }
        public abstract bool CreateDdlRedo { get; }
        public abstract bool CreateDdlSubsequent { get; }
        public abstract bool CreateDdlUndo { get; }

        public abstract ExportType Clone();
        internal abstract LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns);
    }
}
