/*
 * Orders DML log operations by the row each one touches, comparing the columns in m_fields one at
 * a time and returning at the first difference, so the order of m_fields sets the sort priority.
 */
using System.Collections.Generic;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
	internal class PermissionComparer : IComparer<DmlLogOperation>
	{
		#region IComparer Implementation

		public int Compare(DmlLogOperation x, DmlLogOperation y)
		{
			var row1 = DdlAuditingHelper.GetRowFromDmlOperation(x);
			var row2 = DdlAuditingHelper.GetRowFromDmlOperation(y);

			var compareResult = 0;
			foreach (var field in m_fields)
			{
				var value1 = OfflineDataReaderHelper.GetValue(row1[field].GetValue());
				var value2 = OfflineDataReaderHelper.GetValue(row2[field].GetValue());
				// class compares as Byte, type and state as Char, and every other column as Int.
				switch (field)
				{
					case "class":
						compareResult = TypeHelper.CompareValues(ColumnType.Byte, value1, value2);
						break;
					case "type":
					case "state":
						compareResult = TypeHelper.CompareValues(ColumnType.Char, value1, value2);
						break;
					default:
						compareResult = TypeHelper.CompareValues(ColumnType.Int, value1, value2);
						break;
				}
				if (compareResult != 0)
					return compareResult;
			}

			// Zero here means every listed column was equal.
			return compareResult;
		}

		#endregion

		private readonly string[] m_fields = new[] {"class", "id", "subid", "grantee", "grantor", "type", "state"};
	}
}
