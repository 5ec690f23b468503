/*
 * Describes a delete on one table: it accepts only delete log operations and copies the rows of
 * such an operation into a new list that callers can change freely.
 */
using System.Collections.Generic;
using SelsaRen.Engine;

namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
	internal class DeleteDmlOperationIncident : DmlOperationIncident
	{
		public DeleteDmlOperationIncident(string tableName)
			: base(tableName)
		{
		}

		#region Implementation of DmlOperationIncident

		internal override bool AllowedOperation(DmlLogOperation logOperation)
		{
			return logOperation.OperationType == DmlOperationType.Delete;
		}

		internal override DmlOperationType OperationType
		{
			get { return DmlOperationType.Delete; }
		}

		internal override List<Row> GetRows(DmlLogOperation operation)
		{
			// The cast throws InvalidCastException for any operation that is not a
			// DeleteRowOperation.
			var delete = (DeleteRowOperation) operation;
			var result = new List<Row>();
			foreach (Row r in delete.Rows)
			{
				result.Add(r);
			}
			return result;
		}

		#endregion
	}
}
