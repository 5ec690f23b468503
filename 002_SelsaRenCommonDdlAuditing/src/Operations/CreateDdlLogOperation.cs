using System;
using SelsaRen.Log;

namespace SelsaRen.Common.DdlAuditing.Operations
{
    /// <summary>
    /// Create DDL operation
    /// </summary>
    [Serializable]
    public class CreateDdlLogOperation : DdlLogOperation
    {
        #region Constructor
        /// <summary>
        /// Initailizes new instance of CreateDdlLogOperation
        /// </summary>
        /// <param name="other">Tamplate log operation</param>
        internal CreateDdlLogOperation(DdlLogOperation other)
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
        public override object Accept(ILogOperationVisitor visitor)
        {
            // Passes the concrete type so a visitor specific to create operations is preferred,
            // with a fallback to the DdlLogOperation visitor.
            return AcceptVisitorForDdlHierarchy(this, visitor);
        }
        #endregion
    }
}
