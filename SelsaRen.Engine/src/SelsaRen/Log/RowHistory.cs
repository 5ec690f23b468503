using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using SelsaRen.Engine;

namespace SelsaRen.Log
{
    /// <summary>
    /// Class which contains all information about historic operation of row.
    /// It is used in visual as part of log operation but not as a part of Log operation.
    /// The reason is performance because we don't want to duplicate code and make
    /// operation too heavy.
    /// </summary>
    [ObfuscationAttribute(Exclude = true, ApplyToMembers = true)]
    [SerializableAttribute()]
    public sealed partial class RowHistory
    {
        /// <summary>
        /// Holds one column's value within a single operation, plus whether that value changed.
        /// </summary>
        [ObfuscationAttribute(Exclude = true, ApplyToMembers = true)]
        [SerializableAttribute()]
        private class HistoricValue
        {
            public bool m_valueChanged;
            public Field m_value;
        }

        [ObfuscationAttribute(Exclude = true, ApplyToMembers = true)]
        [SerializableAttribute()]
        private class HistoricOperation
        {
            public Lsn m_lsn;
            public DmlOperationType m_type;
            public DateTime m_date;
            public string m_userName;
            public TransactionId m_transId;
            public TransactionState m_transState;
            /// <summary>
            /// Indexed by value position, in step with m_columns.
            /// </summary>
            public HistoricValue[] m_values;
        }

        [ObfuscationAttribute(Exclude = true, ApplyToMembers = true)]
        [SerializableAttribute()]
        private class HistoricColumn
        {
            public string m_name;
            public DatabaseFieldType m_type;
        }

        /// <summary>
        /// Operations are indexed from 0 up to m_operationsCount; every per-operation getter
        /// indexes m_operations directly, so out-of-range indexes throw.
        /// </summary>
        private uint m_operationsCount;
        private uint m_valuesCount;
        private HistoricOperation[] m_operations;
        /// <summary>
        /// There is one column entry per value, so column indexes share the GetValuesCount bound.
        /// </summary>
        private HistoricColumn[] m_columns;

        /// <summary>
        /// Returns operations count for row.
        /// </summary>
        public uint GetOperationsCount()
        {
            return m_operationsCount;
        }

        /// <summary>
        /// Returns values count for row.
        /// </summary>
        public uint GetValuesCount()
        {
            return m_valuesCount;
        }

        /// <summary>
        /// Returns true if value was changed after current operation.
        /// </summary>
        /// <remarks>
        /// GetOperationsCount() must be greater than <paramref name="operation"></paramref>,
        /// and GetValuesCount() must be greater than <paramref name="value"></paramref>.
        /// </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool HistoricValueChanged(uint operation, uint value)
        {
            return m_operations[operation].m_values[value].m_valueChanged;
        }

        /// <summary>
        /// Returns historic value of row for value in requested operation.
        /// </summary>
        /// <remarks>
        /// GetOperationsCount() must be greater than <paramref name="operation"></paramref>,
        /// and GetValuesCount() must be greater than <paramref name="value"></paramref>.
        /// </remarks>
        public Field GetHistoricValue(uint operation, uint value)
        {
            return m_operations[operation].m_values[value].m_value;
        }

        /// <summary>
        /// Returns column name.
        /// </summary>
        /// <remarks>
        /// GetValuesCount() must be greater than <paramref name="column"></paramref>.
        /// </remarks>
        public string GetColumnName(uint column)
        {
            return m_columns[column].m_name;
        }

        /// <summary>
        /// Returns column type.
        /// </summary>
        /// <remarks>
        /// GetValuesCount() must be greater than <paramref name="column"></paramref>.
        /// </remarks>
        public DatabaseFieldType GetColumnType(uint column)
        {
            return m_columns[column].m_type;
        }

        /// <summary>
        /// Returns operation date.
        /// </summary>
        /// <remarks>
        /// GetOperationsCount() must be greater than <paramref name="operation"></paramref>.
        /// </remarks>
        public DateTime GetOperationDate(uint operation)
        {
            return m_operations[operation].m_date;
        }

        /// <summary>
        /// Returns operation type.
        /// </summary>
        /// <remarks>
        /// GetOperationsCount() must be greater than <paramref name="operation"></paramref>.
        /// </remarks>
        public DmlOperationType GetOperationType(uint operation)
        {
            return m_operations[operation].m_type;
        }

        /// <summary>
        /// Returns user name for operation.
        /// </summary>
        /// <remarks>
        /// GetOperationsCount() must be greater than <paramref name="operation"></paramref>.
        /// </remarks>
        public string GetOperationUserName(uint operation)
        {
            return m_operations[operation].m_userName;
        }

        /// <summary>
        /// Returns LSN for operation.
        /// </summary>
        /// <remarks>
        /// GetOperationsCount() must be greater than <paramref name="operation"></paramref>.
        /// </remarks>
        public Lsn GetOperationLsn(uint operation)
        {
            return m_operations[operation].m_lsn;
        }

        /// <summary>
        /// Returns TransactionID for operation.
        /// </summary>
        /// <remarks>
        /// GetOperationsCount() must be greater than <paramref name="operation"></paramref>.
        /// </remarks>
        public TransactionId GetOperationTransactionId(uint operation)
        {
            return m_operations[operation].m_transId;
        }

        /// <summary>
        /// Returns transaction state for operation.
        /// </summary>
        /// <remarks>
        /// GetOperationsCount() must be greater than <paramref name="operation"></paramref>.
        /// </remarks>
        public TransactionState GetOperationTransactionState(uint operation)
        {
            return m_operations[operation].m_transState;
        }
    }
}
