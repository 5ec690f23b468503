/*
 * Selects log operations that are DML changes to certain system tables, made in DML transaction
 * states, and drops transactions whose description is one of five excluded values. The constructor
 * builds three lookup sets once: allowed states, excluded descriptions, and ids of system tables
 * the helper lists. GetFilteredOperations reads the input eagerly and keeps each operation that
 * Passes accepts, which checks type, then table id, then PassesTransactionFilter.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.DdlAuditing.Helpers;
using SelsaRen.Engine;

namespace SelsaRen.Common.DdlAuditing.Internal
{
	internal class DmlOperationFilter : ILogOperationFilter
	{
		#region Constants
		private const string ALLOCATE_ROOT_DESCRIPTION = "Allocate Root";
		private const string SPLIT_NEXT_ROOT_DESCRIPTION = "SplitNextRoot";
		private const string SPLIT_NEXT_DESCRIPTION = "SplitNext";
		private const string SHRINK_FILE_DESCRIPTION = "ShrinkFile";
		private const string MOVE_INDEX_PAGE_DESCRIPTION = "MoveIndexPage";
		#endregion //Constants

		#region Fields
		private readonly HashSet<string> m_descriptionsToExclude;
		private readonly HashSet<TransactionState> m_statesToPass;
		private readonly HashSet<int> m_tableIdsToPass;
		#endregion //Fields

		#region Constructor(s)
		public DmlOperationFilter(Database database)
		{
			m_statesToPass = new HashSet<TransactionState>
			{
				TransactionState.CommitDml,
				TransactionState.ImpliciteCommitDml,
				TransactionState.NonCommitDml
			};

			m_descriptionsToExclude = new HashSet<string>
			{
				ALLOCATE_ROOT_DESCRIPTION,
				SPLIT_NEXT_ROOT_DESCRIPTION,
				SPLIT_NEXT_DESCRIPTION,
				SHRINK_FILE_DESCRIPTION,
				MOVE_INDEX_PAGE_DESCRIPTION
			};

			var systemTables = DdlAuditingHelper.GetSystemTablesForLoadFromLog(database);

			m_tableIdsToPass = new HashSet<int>();

			// A table is kept only when its FullName is in the helper's list; listed names with no
			// matching table add nothing.
			foreach (var tableName in database.SystemTableNames)
			{
				if (systemTables.Contains(tableName.FullName))
				{
					m_tableIdsToPass.Add(tableName.Id);
				}
			}
		}
		#endregion //Constructor(s)

		#region ILogOperationFilter Methods

		public IEnumerator<ILogOperation> GetFilteredEnumerator(IEnumerator<ILogOperation> enumerator)
		{
			return this.GetFilteredOperations(enumerator).GetEnumerator();
		}

		public IEnumerable<ILogOperation> GetFilteredOperations(IEnumerator<ILogOperation> enumerator)
		{
			var operations = new List<ILogOperation>();

			// The whole input is read before returning, so the caller's enumerator ends exhausted
			// and the result is not lazy.
			while (enumerator.MoveNext())
			{
				var operation = enumerator.Current;

				if (Passes(operation))
				{
					operations.Add(operation);
				}
			}

			return operations;
		}

		/// <summary>
		/// Both range bounds return Lsn.Zero; selection here depends only on Passes.
		/// </summary>
		public Lsn OperationRangeFrom => Lsn.Zero;

		public Lsn OperationRangeTo => Lsn.Zero;

		public bool Passes(ILogOperation operation)
		{
			var dmlOperation = operation as DmlLogOperation;

			// A null or non-DML operation fails the cast and is rejected before Table is read.
			return dmlOperation != null && m_tableIdsToPass.Contains(dmlOperation.Table.Id) &&
				   PassesTransactionFilter(dmlOperation);
		}
		#endregion //ILogOperationFilter Methods

		#region Public Methods
		public bool PassesTransactionFilter(DmlLogOperation dmlOperation)
		{
			var transaction = dmlOperation.Transaction;

			// Both conditions must hold: a CommitDml transaction described as "SplitNext" is still
			// rejected.
			return m_statesToPass.Contains(transaction.State) && !m_descriptionsToExclude.Contains(transaction.Description);
		}
		#endregion //Public Methods
	}
}
