/*
 * Reports a change in the "status" value only when the bit masked by 0x100 differs between before
 * and after.
 */
namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
	internal class ObjectChangedStatusChecker : ChangedValueChecker
	{
		public ObjectChangedStatusChecker() : base("status")
		{ }

		protected override bool IsInternalAllowed(object valueBefore, object valueAfter)
		{
			int statusBefore = ((int)valueBefore & 0x100);
			int statusAfter = ((int)valueAfter & 0x100);

			return statusBefore != statusAfter;
		}
	}
}
