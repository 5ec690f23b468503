using System.Collections.ObjectModel;
using SelsaRen.Engine;
using SelsaRen.Log.Low;

namespace SelsaRen.Log
{
	/// <summary>
	/// Auditing filter used to determine which operations should pass through
	/// the auditing log operation source and which transactions should pass through the auditing log 
	/// transaction source. In can also collect statistics.
	/// </summary>
	public interface IAuditingFilter : ILogOperationFilter, ITransactionFilter, ITableFilter, IRowFilter
	{
		/// <summary>
		/// Description strings, which should be passed by filter.
		/// </summary>
		ReadOnlyCollection<string> DescriptionsToPass { get; }

		/// <summary>
		///Logs the statistics.
		/// </summary>
		void LogStatistics();

		/// <summary>
		/// Logs the state.
		/// </summary>
		void LogState();
	}


	/// <summary>
	/// Filter used to determine whether a DDL operation has passed
	/// through the auditing filter. 
	/// </summary>
	public interface IDdlLogOperationFilter
	{
		/// <summary>
		/// Determines wheter a DDL operation reported to the filter passes through it.
		/// </summary>
		/// <param name="operation">DDl operation.</param>
		/// <returns>True if operation passes, false otherwise.</returns>
		bool Passes(IDdlLogOperation operation);
	}



	/// <summary>
	/// Factory of <see cref="ILogOperationProcessor"/> instances to aid with processing of log operations. 
	/// </summary>
	public interface IDdlLogOperationProcessorFactory
	{
		/// <summary>
		/// Creates a processor for the specified data source and <see cref="AuditingParameters"/>.
		/// </summary>
		ILogOperationProcessor Create(IDataSource dataSource, AuditingParameters auditingParams);
	}
}
