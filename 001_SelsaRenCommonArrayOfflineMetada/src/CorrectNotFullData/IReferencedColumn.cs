using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.CorrectNotFullData
{
    /// <summary>
    /// Interface for depended column.
    /// </summary>
    internal interface IReferencedColumn
    {
        /// <summary>
        /// Get value for the column.
        /// </summary>
        /// <param name="row">Row for which value should be returned.</param>
        /// <returns>Column value.</returns>
        object GetValue(IRow row);
    }
}
