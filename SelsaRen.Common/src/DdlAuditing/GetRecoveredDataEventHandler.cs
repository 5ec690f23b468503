/*
 * Delegate that takes a table and an array of fields and returns an array of fields.
 */
using SelsaRen.Engine;

namespace SelsaRen.Common.DdlAuditing
{
    public delegate IField[] GetRecoveredDataEventHandler(ITable table, IField[] fields);
}
