/*
 * Callback type taking a table and fields, returning a field array.
 */
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    public delegate IField[] GetData(ITable dependedTable, IField[] fields);
}
