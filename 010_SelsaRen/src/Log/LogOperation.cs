using System;
using SelsaRen.Common;
using SelsaRen.Log.Low;

namespace SelsaRen.Log
{
	/// <summary>
	/// A log operation is a record of a logged database operation. It contains in its raw form the low-level
	/// information that describes the operation. A visitor can, however, be applied which is able to present an elevated
	/// view of the record. A visitor can also be used to gather information about the operation. The operation itself
	/// supports unambiguous identification, comparison and comparison based sorting.
	/// </summary>
	public interface ILogOperation : IVisitable<ILogOperationVisitor, object>, IEquatable<ILogOperation>, IComparable<ILogOperation>, IComparable
	{
		/// <summary>The ID of the transaction that generated the operation. May equal <see cref="TransactionId">TransId.Zero</see>
		/// in the case of virution access (direct page disk access, i.e. to the pages where system data is stored.
		/// </summary>
		TransactionId TransId { get; }

		/// <summary>
		/// The transaction that generated the operation. May be <code>null</code> in the case of virution access.
		/// </summary>
		Transaction Transaction { get; }

		/// <summary>
		/// The unique identifier of the operation within its source. The internal details of an LSN identifier are undefined
		/// but format does follow those of Microsoft SQL Server.
		/// </summary>
		Lsn Lsn { get; }

		/// <summary>
		/// Unique identifier of the operation preceding the current one, within the same source. The internal details of an LSN identifier are undefined
		/// but format does follow those of Microsoft SQL Server.
		/// </summary>
		Lsn PreviousOperationLsn { get; }
	}

	/// <summary>
	/// Operation filter -- used to create iterators which returns only filtered operations. Most filter implementations are also
	/// valid transactions and page filters, i.e. are also ITransactionFilter and IPageFilter respectively.
	/// </summary>
	public interface ILogOperationFilter
	{
		/// <summary>Gets the range start value for the operation Id, if there is an operation range start.</summary>
		Lsn OperationRangeFrom { get; }

		/// <summary>Gets the range finish value for the operation Id, if there is an operation range finish.</summary>
		Lsn OperationRangeTo { get; }


		/// <summary>
		/// Filters elements from an enumerator and returns an IEnumerator which only returns return elements that was
		/// not filtered out.
		/// </summary>
		/// <param name="enumerator">The enumerator to filter.</param>
		/// <returns>An enumerator which filters the input enumerator.</returns>
		System.Collections.Generic.IEnumerator<ILogOperation> GetFilteredEnumerator(
			System.Collections.Generic.IEnumerator<ILogOperation> enumerator);

		/// <summary>
		/// Filters elements from an enumerator and returns an IEnumerable which only returns return elements that was
		/// not filtered out.
		/// </summary>
		/// <param name="enumerator">The enumerator to filter.</param>
		/// <returns>An enumerable which filters the input enumerator.</returns>
		System.Collections.Generic.IEnumerable<ILogOperation> GetFilteredOperations(
			System.Collections.Generic.IEnumerator<ILogOperation> enumerator);

		/// <summary>Determines whether an operation passes the filter, i.e. should be returned from a filtered iterator (or not
		/// filtered out)</summary>
		/// <param name="operation">The operation in question.</param>
		/// <returns><code>true</code> if the operation passed the filter, <code>false</code> if the operation did not
		/// pass the filter.</returns>
		bool Passes(ILogOperation operation);
	}

	/// <summary>
	/// Processor for <see cref="ILogOperation"/> which external libraries can implement to aid with processing. This
	/// interface is primarily provided for applications to implement which then are registered using a factory
	/// mechanism.
	/// </summary>
	/// <remarks>
	/// These processors were designed primarily as a mechanism for creating <see cref="ILogOperation"/> scrubbers, that is
	/// components which removes or modifies data present in a log operation that needs to be masked.
	/// </remarks>
	public interface ILogOperationProcessor
	{
		/// <summary>
		/// Return an effectively <see cref="ILogOperation"/> that is a possible modified version of the operation passed
		/// in the call to Process. This mechanism allows the processor to modify a single operation or even to completely
		/// replace it. The caller is required to use the return value from this method rather than the operation passed
		/// in the method call. Returning <code>null</code> means that the operation should be filtered from the output of
		/// the method processing it. Chosing to return the operation untouched is equal to not processing the operation
		/// at all. Changing the operation, but returning <code>this</code> is allowed, should the implementation not want
		/// to create additional processing instances.
		/// <remarks>Note that any chaining of processors is the responsability of the caller.</remarks>
		/// </summary>
		/// <param name="operation">The operation to process.</param>
		/// <returns><code>null</code> if the operation should be filtered out, otherwise the possibly modified operation.
		/// </returns>
		ILogOperation Process(ILogOperation operation);
	}

	/// <summary>
	/// A log operation source is a source of LogOperations. The source supports different ways of accessing the log
	/// operations it introduces, through returning of <see cref="ILogOperationSourceSequentialReader"/> and
	/// <see cref="ILogOperationSourceRandomReader"/> instances.
	/// <para/>
	/// Operations introduced by a log operation source supports direct comparison. This, however, also requires the
	/// source to introduce consistent logical times, which introduces certain limitations to online log operation
	/// sources. Log operations may also be sorted using a sort comparison implementation.
	/// </summary>
	public interface ILogOperationSource
	{
		/// <summary>
		/// Create a new sequential reader for the system with the specified hint. The returned
		/// reader may or may not observe the changes to the system that occur after the reader
		/// is created. This is system-dependent behavior.
		/// </summary>
		/// <param name="readingHint">Config instructions to the reader.</param>
		/// <returns>A new sequential reader.</returns>
		ILogOperationSourceSequentialReader CreateSequentialReader(LogReadingHint readingHint);

		/// <summary>
		/// Create a new sequential reader for the system with the specified hint and bounds. The returned
		/// reader may or may not observe the changes to the system that occur after the reader
		/// is created. This is system-dependent behavior.
		/// </summary>
		/// <param name="readingHint">Config instructions to reader.</param>
		/// <param name="lowerLimit">The lower Lsn limit for the operations which will be read.</param>
		/// <param name="upperLimit">The upper Lsn limit for the operations which will be read.</param>
		/// <returns>A new sequential reader.</returns>
		ILogOperationSourceSequentialReader CreateSequentialReader(LogReadingHint readingHint, Lsn lowerLimit, Lsn upperLimit);

		/// <summary>
		/// Create a new random reader for the system with the default reading hint.
		/// </summary>
		ILogOperationSourceRandomReader CreateRandomReader();

		/// <summary>
		/// Create a new random reader for the system with the specified reading hint.
		/// </summary>
		/// <param name="readingHint">Managed instructions to reader.</param>
		ILogOperationSourceRandomReader CreateRandomReader(LogReadingHint readingHint);

		/// <summary>
		/// Gets a specific transaction from the log source, by its identifier.
		/// </summary>
		/// <param name="id">The transaction identifier.</param>
		/// <returns>The transaction instance, or null if no transaction with that identifier could be found.</returns>
		Transaction GetTransaction(TransactionId id);

		/// <summary>
		/// The naive reading hint to use for this sources. Can be configured for sources where the reading hint does
		/// not influence data result order, e.g. online sources.
		/// </summary>
		LogReadingHint DefaultReadingHint { get; set; }

		/// <summary>
		/// Gets the log sequence number of the earliest operation in the source.
		/// </summary>
		Lsn FirstLsn { get; }

		/// <summary>
		/// Gets the log sequence number of the latest operation in the source.
		/// </summary>
		Lsn LastLsn { get; }

		/// <summary>
		/// The time of the earliest transaction.
		/// </summary>
		DateTime FirstTransactionTime { get; }

		/// <summary>
		/// The time of the latest transaction.
		/// </summary>
		DateTime LastTransactionTime { get; }

	}

	/// <summary>
	/// A log operation source reader which supports random access to the log. Random readers are intended for different
	/// access patterns and supports different implementation than sequential readers.
	/// </summary>
	public interface ILogOperationSourceRandomReader : ILogOperationSourceReader
	{
		/// <summary>
		/// Read the operation in the log source.
		/// </summary>
		/// <param name="lsn">The log position of the operation to read.</param>
		/// <returns>The operation.</returns>
		ILogOperation ReadLogOperation(Lsn lsn);
	}

	/// <summary>
	/// A log operation source reader is a lowlevel interface for reading log operations from a source. Log operation
	/// sources may have different characteristics and may support different kinds of reading. A log operation source
	/// is such a physical reader.
	/// </summary>
	public interface ILogOperationSourceReader 
	{
		/// <summary>
		/// The source that the reader is reading from.
		/// </summary>
		ILogOperationSource Source { get; }

		/// <summary>
		/// Loghint specifying the prefered order for reading
		/// </summary>
		LogReadingHint ReadingHint { get; }
	}

	/// <summary>
	/// Transaction filter -- used to create iterators which returns only filtered transactions. Most filter implementations
	/// are also valid operation and page filters, i.e. are also ILogOperationFilter and IPageFilter respectively.
	/// </summary>
	public interface ITransactionFilter
	{
		/// <summary>Gets the range start value for the transaction  begin time, if there is a transaction begin time range start.
		/// </summary>
		DateTime BeginTimeRangeFrom { get; }

		/// <summary>Gets the range finish value for the transaction  begin time, if there is a transaction begin time range finish.
		/// </summary>
		DateTime BeginTimeRangeTo { get;  }

		/// <summary>Set the begin time of the first transaction, if the filter suppports fuzzy transaction end time filtering.</summary>
		DateTime FirstTransactionBeginTime { set; }
		
		/// <summary>Set the end time of the last transaction, if the filter suppports fuzzy transaction end time filtering.</summary>
		DateTime LastTransactionEndTime { set; }
		
		/// <summary>Determines whether a transaction passes the filter, i.e. should be returned from a filtered iterator
		/// (or not filtered out)</summary>
		/// <param name="transaction">The transaction in question.</param>
		/// <returns><code>true</code> if the transaction passed the filter, <code>false</code> if the transaction did not
		/// pass the filter.</returns>
		bool Passes(Transaction transaction);

	}
}
