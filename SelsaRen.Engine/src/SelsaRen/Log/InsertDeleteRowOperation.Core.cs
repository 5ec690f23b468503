using System.Collections.Generic;
using SelsaRen.Common;
using SelsaRen.EngineCore;

namespace SelsaRen.Log
{
    /// <summary>The half of InsertDeleteRowOperation that reads the rows of the core's operation.</summary>
    public abstract partial class InsertDeleteRowOperation
    {
        internal unsafe InsertDeleteRowOperation(ILogOperationSource source, LogOperationSharedPtr* coreOperation, ITable table,
            LogReadingHint readingHint)
            : base(source, coreOperation, table, readingHint)
        {
            m_rows = new SortedDictionary<ushort, Row>();
            m_coreOperation = new NativeOperationHandle(coreOperation);
            ScheduleLazyInitialization();
        }

        /// <summary>Reads the operation's rows, keyed by slot, and lets the core operation go.</summary>
        private unsafe void ReadCoreOperation(BlobDataToOperationRelation relation)
        {
            CoreOperation record = NativeHeap.Operation(m_coreOperation.Ptr);
            var rows = new SortedDictionary<ushort, Row>();
            foreach (CoreRow coreRow in record.Rows)
                rows[coreRow.Slot] = Row.Create(this, relation, Table, coreRow);
            m_rows = rows;
            m_coreOperation.Dispose();
            m_coreOperation = null;
        }
    }
}
