/*
 * Row test; ReferencedData.IsAllowedProcess returns false where this returns false.
 */
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.RowConditions
{
    public interface IRowCondition
    {
        bool IsTrue(IRow row);
    }
}
