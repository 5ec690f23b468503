/*
 * Carries a DDL operation with an Id and an IndId for primary-key grouping; only DdlOperation can
 * be reassigned later, and constructors leaving out ddlOperation or indId keep null or 0.
 */
using SelsaRen.Common.DdlAuditing.Operations;

namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
	internal class PrimaryKeyOperationContext
	{
		public PrimaryKeyOperationContext(DdlLogOperation ddlOperation, int id, int indId)
		{
			DdlOperation = ddlOperation;
			Id = id;
			IndId = indId;
		}

		public PrimaryKeyOperationContext(DdlLogOperation ddlOperation, int id)
		{
			DdlOperation = ddlOperation;
			Id = id;
		}

		public PrimaryKeyOperationContext(int id, int indId)
		{
			Id = id;
			IndId = indId;
		}

		public DdlLogOperation DdlOperation { get; set; }
		public int Id { get; private set; }
		public int IndId { get; private set; }
	}
}
