/*
 * Treats a change of the "status" field as relevant only when bit 256 differs: 258 to 256 reports
 * false, while 257 to 1 reports true.
 */
namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
    internal class ObjectChangedStatusChecker : ChangedValueChecker
    {
        public ObjectChangedStatusChecker():base("status")
        {
        }

        protected override bool IsInternalAllowed(object valueBefore, object valueAfter)
        {
            // Both values must be boxed ints, or the casts throw InvalidCastException.
            var bMasked = ((int) valueBefore)&256;
            var  aMasked = ((int) valueAfter)&256;

            return !(bMasked == aMasked);
        }
    }
}
