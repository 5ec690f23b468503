/*
 * Declares a serializable DDL operation subtype: it copies through the base constructor and
 * dispatches visitors through the shared DDL-hierarchy helper.
 */
using System;
using SelsaRen.Engine;


namespace SelsaRen.Common.DdlAuditing.Operations
{
    [Serializable]
    public class CreateDdlLogOperation : DdlLogOperation
    {
        internal CreateDdlLogOperation(DdlLogOperation other) : base(other) { }

        public override object Accept(ILogOperationVisitor visitor)
        {
            return AcceptVisitorForDdlHierarchy(this, visitor);
        }
    }
}
