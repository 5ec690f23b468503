/*
 * Fixes the UNDO/REDO visitor to UNDO mode, writing its script to the named file.
 */
using SelsaRen.Engine;

namespace SelsaRen.Log.Classes.Exporters
{
    public sealed class UndoSqlExportVisitor : UndoRedoSqlExportVisitor
    {
        public UndoSqlExportVisitor(string fileName, bool isServerUnderEvaluation)
            : base(fileName, false, isServerUnderEvaluation)
        {
        }
    }
}
