/*
 * Describes an insert on one table: it accepts only insert log operations and copies the rows of
 * such an operation into a new list that callers can change freely.
 */
using System.Collections.Generic;
using SelsaRen.Engine;

namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
	internal class InsertDmlOperationIncident : DmlOperationIncident
	{
		public InsertDmlOperationIncident(string tableName)
			: base(tableName)
		{
		}

		#region Implementation of DmlOperationIncident

		internal override bool AllowedOperation(DmlLogOperation logOperation)
		{
			return logOperation.OperationType == DmlOperationType.Insert;
		}

		internal override DmlOperationType OperationType
		{
			get { return DmlOperationType.Insert; }
		}

		internal override List<Row> GetRows(DmlLogOperation operation)
		{
			// The cast throws InvalidCastException for any operation that is not an
			// InsertRowOperation.
			var insert = (InsertRowOperation) operation;
			var result = new List<Row>();
			foreach (Row r in insert.Rows)
			{
				result.Add(r);
			}
			return result;
		}

		#endregion
	}
}
