using System;

namespace SelsaRen.Common.DdlAuditing.Operations
{
    /// <summary>
    /// Alter DDL operation
    /// </summary>
    [Serializable]
    public class AlterDdlLogOperation : DdlLogOperation
    {
        #region Constructor
        /// <summary>
        /// Initailizes new instance of AlterDdlLogOperation
        /// </summary>
        /// <param name="other">Tamplate log operation</param>
        internal AlterDdlLogOperation(DdlLogOperation other)
            : base(other)
        {
        }
        #endregion

        #region ILogOperation methods
        /// <summary>
        /// Accept visitor pattern
        /// </summary>
        /// <param name="visitor">Visitor
        /// pattern</param>
        /// <returns>Returns new operation</returns>
        public override object Accept(Log.ILogOperationVisitor visitor)
        {
            // Passes the concrete type so a visitor specific to alter operations is preferred,
            // with a fallback to the DdlLogOperation visitor.
            return AcceptVisitorForDdlHierarchy(this, visitor);
        }
        #endregion
    }
}
