using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.RowConditions
{
    /// <summary>
    /// Interface for row condition.
    /// </summary>
    public interface IRowCondition
    {
        /// <summary>
        /// Return if the condition is true for the passed row.
        /// </summary>
        /// <param name="row">Row to evaluate on.</param>
        /// <returns>True if condition is true otherwise false.</returns>
        bool IsTrue(IRow row);
    }
}
