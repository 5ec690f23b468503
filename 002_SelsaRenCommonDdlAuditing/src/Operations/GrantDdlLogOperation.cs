using System;

using SelsaRen.Log;

namespace SelsaRen.Common.DdlAuditing.Operations
{
    /// <summary>
    /// DDL GRANT DDL log operation that can be created from DataSource. This operation is a member
    /// of DDL log operations hierarchy.
    /// Class accepts visitor calling visitor's methods with this type as an argument.
    /// </summary>
    [Serializable]
    public class GrantDdlLogOperation : DdlLogOperation
    {
        #region Constructor
        // Internal constructor for casting between DDL log operations types inside this assembly.
        internal GrantDdlLogOperation(DdlLogOperation other) : base(other)
        {
        }
        #endregion

        #region ILogOperation members
        /// <inheritdoc />
        /// <summary>
        /// Accepts <see cref="T:SelsaRen.Log.ILogOperationVisitor" />. Visitor methods is invoked with this type as an argument.
        /// </summary>
        public override object Accept(ILogOperationVisitor visitor)
        {
            return AcceptVisitorForDdlHierarchy(this, visitor);
        }
        #endregion
    }
}
