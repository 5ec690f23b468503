using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Engine;
using SelsaRen.Log.Classes.Auditing;

namespace SelsaRen.Log.Classes.Exporters
{
    /// <summary>
    /// Abstract class for visitors that export to SQL script file.
    /// </summary>
    public abstract class SqlTextExportVisitor : TextExportVisitor
    {
        #region constants
        /// <summary>
        /// Go statement string
        /// </summary>
        private const string GO_STATEMENT = "GO";
        #endregion

        /// <summary>
        /// Initializes the sql text export visitor.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="isServerUnderEvaluation">Value indicating whether SQL Server is under evaluation.</param>
        /// <param name="includedColumns">Columns to be included.</param>
        protected SqlTextExportVisitor(string fileName, bool isServerUnderEvaluation, ExportVisitorColumns includedColumns)
            : base(fileName, isServerUnderEvaluation, includedColumns)
        {            
        }

        #region methods - protected
        /// <summary>
        /// Outputs a go statement.
        /// </summary>
        protected virtual void WriteGo()
        {
            // GO is a batch separator read by the client tools, not T-SQL, so it must stand alone
            // on its own line.
            WriteLineRaw(GO_STATEMENT);
        }
        #endregion
    }
}
