/*
 * Joins the operation, transaction, table and row filters into one auditing filter. Transaction
 * filters expose a begin-time range and are given the first and last transaction times through
 * set-only properties.
 */
using System;
using System.Collections.ObjectModel;

namespace SelsaRen.Engine
	{
	public interface IAuditingFilter : ILogOperationFilter, ITransactionFilter, ITableFilter, IRowFilter
		{
		ReadOnlyCollection<string> DescriptionsToPass { get; }
		void LogStatistics();
		void LogState();
		}

	public interface ITransactionFilter
		{
		bool Passes(Transaction transaction);

		DateTime BeginTimeRangeFrom { get; }
		DateTime BeginTimeRangeTo { get; }

		DateTime FirstTransactionBeginTime { set; }
		DateTime LastTransactionEndTime { set; }
		}
	}
