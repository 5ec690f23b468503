/*
 * Judges a change to the integer status column as allowed when any of three bit flags differs
 * between the old and new values, with a low-bit test as the fallback.
 */
namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
	internal class ChangedStatusChecker : ChangedValueChecker
	{
		private static readonly int[] _allowedOneIncrement = {
		   1,
		   2,
		   256
	   };

		public ChangedStatusChecker()
			: base("status")
		{
		}

		#region Implementation of ChangedValueChecker

		protected override bool IsInternalAllowed(object valueBefore, object valueAfter)
		{
			// Unboxing throws InvalidCastException if either value is not a boxed int.
			int intValueBefore = (int) valueBefore;
			int intValueAfter = (int) valueAfter;
			foreach (int iFlag in _allowedOneIncrement)
			{
				int iValBefore = intValueBefore & iFlag;
				int iValAfter = intValueAfter & iFlag;

				if (iValBefore != iValAfter)
					return true;
			}

			// Reached only when bits 1, 2 and 256 agree in both values; the result then depends on
			// the lowest bit of each.
			return (intValueAfter % 2) == 0 || (intValueBefore % 2) == 1;
		}

		#endregion
	}
}
