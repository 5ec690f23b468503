using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    /// <summary>
    /// Delegate to get data for depended table.
    /// </summary>
    /// <param name="dependedTable">Table for which depended data should be returned.</param>
    /// <param name="fields">Fields for corresponding table for which data is needed.</param>
    /// <returns>Array of depended fields.</returns>
    public delegate IField[] GetData(ITable dependedTable, IField[] fields);
        /// <summary>
    /// Delegate to return correct value.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <returns>Correct value.</returns>
    public delegate object GetValue(object value);
}
