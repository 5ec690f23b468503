/*
 * Redo exporter that passes the file name, true and the evaluation flag to
 * UndoRedoSqlExportVisitor and adds nothing else.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Log.Classes.Exporters
{
	public sealed class RedoSqlExportVisitor:UndoRedoSqlExportVisitor
	{
		public RedoSqlExportVisitor(string fileName, bool isServerUnderEvaluation) :
			base(fileName, true, isServerUnderEvaluation)
		{
		}
	}
}
