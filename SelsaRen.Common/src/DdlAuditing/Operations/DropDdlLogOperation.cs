using SelsaRen.Engine;
using System;

namespace SelsaRen.Common.DdlAuditing.Operations
{
	/// <summary>
	/// Defines a log operation that is used for describing an affected object.
	/// </summary>
	[Serializable]
	public class DropDdlLogOperation : DdlLogOperation
	{
		#region Constructor(s)
		internal DropDdlLogOperation(DdlLogOperation other) : base(other) { }
		#endregion //Constructor(s)

		/// <summary>
		/// Performs the visitor pattern on this log operation.
		/// </summary>
		/// <param name="visitor">Visitor.</param>
		/// <returns>Object.</returns>
		public override object Accept(ILogOperationVisitor visitor)
		{
			// Passing this as the derived type lets visitors dispatch to their Drop-specific
			// overload.
			return AcceptVisitorForDdlHierarchy(this, visitor);
		}
	}
}
