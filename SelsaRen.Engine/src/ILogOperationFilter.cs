/*
 * Sets the contract for selecting log operations: an Lsn range, a per-operation Passes test, and
 * two ways to wrap an enumerator so only passing operations come out.
 * Transaction.GetFilteredEnumerator calls Passes on each operation itself.
 */
using System.Collections.Generic;

namespace SelsaRen.Engine
{
    public interface ILogOperationFilter
    {
        Lsn OperationRangeFrom { get; }
        Lsn OperationRangeTo { get; }

        IEnumerator<ILogOperation> GetFilteredEnumerator(IEnumerator<ILogOperation> enumerator);
        IEnumerable<ILogOperation> GetFilteredOperations(IEnumerator<ILogOperation> enumerator);

        bool Passes(ILogOperation operation);
    }
}
