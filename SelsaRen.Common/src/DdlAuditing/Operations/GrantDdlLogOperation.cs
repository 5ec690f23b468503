using SelsaRen.Engine;
using System;

namespace SelsaRen.Common.DdlAuditing.Operations
{
	/// <summary>
	/// Defines a log operation that is used for describing an object that 
	/// has been granted with the specific permissions to a role, schema, or a user.
	/// </summary>
	[Serializable]
	public class GrantDdlLogOperation : DdlLogOperation
	{
		#region Constructor(s)
		internal GrantDdlLogOperation(DdlLogOperation other) : base(other) { }
		#endregion //Constructor(s)

		/// <summary>
		/// Performs the visitor pattern on this log operation.
		/// </summary>
		/// <param name="visitor">Visitor.</param>
		/// <returns>Object.</returns>
		public override object Accept(ILogOperationVisitor visitor)
		{
			// Passing this as the derived type lets visitors dispatch to their Grant-specific
			// overload.
			return AcceptVisitorForDdlHierarchy(this, visitor);
		}
	}
}
