/*
 * Builds a row's history from the columns and the DML operations, taken in list order. Each
 * operation becomes an entry with its LSN, type, transaction details and one value per column. A
 * value is flagged as changed when it differs from the same column's value in the previous entry.
 * Operations that are neither updates nor inserts or deletes yield no row, so all their values are
 * null.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Log
{
    /// <summary>The half of RowHistory that builds it: one entry per operation on the row, each holding the row's
    /// values after the operation (before it for a delete) and whether each changed.</summary>
    public sealed partial class RowHistory
    {
        internal RowHistory(IList<IColumn> columns, IList<DmlLogOperation> operations)
        {
            m_columns = new HistoricColumn[columns.Count];
            for (int i = 0; i < columns.Count; i++)
                m_columns[i] = new HistoricColumn { m_name = columns[i].Name, m_type = columns[i].Type };
            m_operations = new HistoricOperation[operations.Count];
            // With no previous entry, every value of the first entry counts as changed.
            Field[] previous = null;
            for (int i = 0; i < operations.Count; i++)
            {
                DmlLogOperation operation = operations[i];
                Row row = StateOf(operation);
                Transaction transaction = operation.Transaction;
                var values = new HistoricValue[columns.Count];
                var fields = new Field[columns.Count];
                for (int j = 0; j < columns.Count; j++)
                {
                    // The value is null when there is no row or when the row has no field for this
                    // column id.
                    fields[j] = row == null ? null : row[columns[j].Id];
                    values[j] = new HistoricValue
                    {
                        m_value = fields[j],
                        m_valueChanged = previous == null || !Equals(previous[j], fields[j])
                    };
                }
                previous = fields;
                // Without a transaction, the date is DateTime.MinValue, the user is null and the
                // state is Unknown. A transaction with no BeginTime also gives MinValue.
                m_operations[i] = new HistoricOperation
                {
                    m_lsn = operation.Lsn,
                    m_type = operation.OperationType,
                    m_date = transaction != null && transaction.BeginTime.HasValue ? transaction.BeginTime.Value : DateTime.MinValue,
                    m_userName = transaction != null ? transaction.UserName : null,
                    m_transId = operation.TransId,
                    m_transState = transaction != null ? transaction.State : TransactionState.Unknown,
                    m_values = values
                };
            }
            m_operationsCount = (uint)m_operations.Length;
            m_valuesCount = (uint)m_columns.Length;
        }

        private static Row StateOf(DmlLogOperation operation)
        {
            // For an update, the row's state is its after-image.
            var update = operation as UpdateRowOperation;
            if (update != null)
                return update.RowAfter;
            var insertDelete = operation as InsertDeleteRowOperation;
            return insertDelete == null ? null : insertDelete[operation.SlotId];
        }
    }
}
