/*
 * Base for per-column change checks: IsAllowed reads one named column from the row images before
 * and after a change, unwraps both values, and passes them to the subclass test with the before
 * value first.
 */
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Engine;

namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
	internal abstract class ChangedValueChecker
	{
		private readonly string m_columnName;

		internal ChangedValueChecker(string columnName)
		{
			m_columnName = columnName;
		}

		internal bool IsAllowed(IRow rowBefore, IRow rowAfter)
		{
			// A null row image on either side counts as allowed, and no column is read.
			if (rowAfter == null || rowBefore == null)
				return true;

			var field1 = rowAfter[m_columnName];
			var field2 = rowBefore[m_columnName];

			var value1 = OfflineDataReaderHelper.GetValue(field1.GetValue());
			var value2 = OfflineDataReaderHelper.GetValue(field2.GetValue());

			return IsInternalAllowed(value2, value1);
		}

		protected abstract bool IsInternalAllowed(object valueBefore, object valueAfter);
	}
}
