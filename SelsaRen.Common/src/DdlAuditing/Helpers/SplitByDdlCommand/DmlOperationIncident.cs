/*
 * Pairs a table name with one DML operation kind; subclasses decide which log operations match and
 * how their rows are pulled out.
 */
using System.Collections.Generic;
using SelsaRen.Engine;

namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
	internal abstract class DmlOperationIncident
	{
		internal DmlOperationIncident(string tableName)
		{
			TableName = tableName;
		}

		public string TableName { get; private set; }

		internal abstract bool AllowedOperation(DmlLogOperation logOperation);

		/// <summary>
		/// Internal overload, not an override of Object.Equals; table names compare
		/// case-sensitively and a null argument throws.
		/// </summary>
		internal bool Equals(DmlOperationIncident other)
		{
			return other.OperationType == OperationType && TableName.Equals(other.TableName);
		}

		internal abstract DmlOperationType OperationType { get; }

		internal abstract List<Row> GetRows(DmlLogOperation operation);
	}
}
