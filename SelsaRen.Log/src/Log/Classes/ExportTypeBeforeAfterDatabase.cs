using SelsaRen.Common.Db;
using SelsaRen.Log.Classes.Exporters;

namespace SelsaRen.Log.Classes
{
    /// <summary>
    /// DDL is created for the previous and subsequent states only, with no redo or undo.
    /// </summary>
    internal class ExportTypeBeforeAfterDatabase : ExportTypeOutputDatabase
    {
        private BeforeAfterDatabaseExportVisitor m_visitor;

        public override bool CreateDdlPrevious => true;
        public override bool CreateDdlRedo => false;
        public override bool CreateDdlSubsequent => true;
        public override bool CreateDdlUndo => false;
        /// <summary>
        /// False until CreateVisitor has run. It then reflects the most recent visitor only.
        /// </summary>
        public override bool HasExecutionErrors => m_visitor?.HasExecutionErrors == true;        
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="outputDatabase">The database which contains the transactions
        /// which are to be exported</param>
        public ExportTypeBeforeAfterDatabase(IDatabaseInfo outputDatabase) : base(outputDatabase) { }

        /// <summary>
        /// Constructor
        /// </summary>
        public ExportTypeBeforeAfterDatabase() : base() { }

        /// <summary>
        /// Only OutputDatabase is carried over. The clone has no visitor, so HasExecutionErrors
        /// starts false.
        /// </summary>
        public override ExportType Clone()
        {
            // create a new object
            return new ExportTypeBeforeAfterDatabase(OutputDatabase);
        }

        /// <summary>
        /// Implementation of <see cref="CreateVisitor"/>
        /// </summary>
        internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
        {
            // clear error output
            ClearErrorOutput();
                       
            // Error output is cleared before each new visitor, so errors from an earlier export
            // are not mixed in. The field keeps the visitor for HasExecutionErrors.
            return m_visitor = new BeforeAfterDatabaseExportVisitor(new Database(OutputDatabase), ErrorFilePath, serverUnderEvaluation);
        }
    }
}
