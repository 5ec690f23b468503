// Stand-in for the native core's log source and its readers: the operations of a database's log come from the
// stand-in SQL Server's files (the database's own file for the online log, the given files for log backups, full
// backups and detached files), merged by LSN. The readers hand out the log model's own operation classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SelsaRen.Common;
using SelsaRen.EngineCore;

namespace SelsaRen.Log
{
    /// <summary>
    /// Gathers the log's file paths (the database's own file for an online source, the backup
    /// definitions' paths, or the database file when nothing else is given), drops case-insensitive
    /// duplicates, and loads every file into the shared DataSource before turning any file's
    /// records into operations, so that a table defined in a later file is still found. Progress
    /// and cancellation go through the core's user interface. Operations are kept once per LSN,
    /// with the first file that holds one winning, and sorted by LSN. The sequential reader walks
    /// that sorted list between its limits, in either direction, and logs statistics once a whole
    /// pass is read. The random reader looks operations up by LSN. CreateOperation wraps a record
    /// in a shared pointer and releases its own reference once the log model's operation class is
    /// built.
    /// </summary>
    public sealed class LogSource : ILogOperationSource, IDisposable
    {
        private readonly DataSource m_dataSource = new DataSource();
        private readonly List<CoreOperation> m_operations = new List<CoreOperation>();
        private readonly Dictionary<Lsn, CoreOperation> m_operationsByLsn = new Dictionary<Lsn, CoreOperation>();
        private readonly Dictionary<SelsaRen.Engine.TransactionId, TransactionRecord> m_transactionRecords =
            new Dictionary<SelsaRen.Engine.TransactionId, TransactionRecord>();
        private readonly Dictionary<SelsaRen.Engine.TransactionId, Transaction> m_transactions =
            new Dictionary<SelsaRen.Engine.TransactionId, Transaction>();

        internal LogSource(Database database, IEnumerable<SourceProperties> sources, IEnumerable<IBackup> backups,
            LogReconstructionLevel reconstructionLevel)
        {
            ReconstructionLevel = reconstructionLevel;
            var paths = new List<string>();
            foreach (SourceProperties source in sources ?? Enumerable.Empty<SourceProperties>())
                paths.Add(source.Type == SourceType.Online && database != null ? database.FilePath : source.FileName);
            foreach (IBackup backup in backups ?? Enumerable.Empty<IBackup>())
                if (backup is BackupDefinition definition)
                    paths.Add(definition.Path);
            if (paths.Count == 0 && database != null)
                paths.Add(database.FilePath);
            var files = new List<LogFile>();
            if (database != null && database.File != null)
                m_dataSource.Load(database.File);
            paths = paths.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            // Progress as the core reports it: the files it opens, then the bytes it walks through.
            UserInterface ui = CoreEngineer.UserInterfaceObject;
            ui?.StartingJob(EngineJob.AcquireFileLocks, (ulong)paths.Count);
            ui?.FinishedJob(EngineJob.AcquireFileLocks);
            ui?.StartingJob(EngineJob.WalkingLogFile, (ulong)paths.Sum(path => new System.IO.FileInfo(path).Length));
            foreach (string path in paths)
            {
                if (ui != null && ui.IsJobCancelled(EngineJob.WalkingLogFile))
                    throw new JobCanceledException("Job canceled.");
                // Read afresh each time, so a source made later sees what was added to the file since.
                LogFile file = LogFile.Read(path);
                m_dataSource.Load(file);
                files.Add(file);
                ui?.UpdateProgress(EngineJob.WalkingLogFile, (ulong)new System.IO.FileInfo(path).Length);
                ui?.IncrementStep(EngineJob.WalkingLogFile);
            }
            ui?.FinishedJob(EngineJob.WalkingLogFile);
            foreach (LogFile file in files)
                Add(file);
            m_operations.Sort((a, b) => a.Lsn.CompareTo(b.Lsn));
        }

        public LogReconstructionLevel ReconstructionLevel { get; }

        public LogReadingHint DefaultReadingHint { get; set; } = LogReadingHint.ForwardDirection;

        internal DataSource DataSource
        {
            get { return m_dataSource; }
        }

        /// <summary>Builds the core's record of each operation the file holds that no earlier file held.</summary>
        private void Add(LogFile file)
        {
            foreach (TransactionRecord transaction in file.Transactions)
            {
                if (!m_transactionRecords.ContainsKey(transaction.Id))
                    m_transactionRecords.Add(transaction.Id, transaction);
                Lsn previous = Lsn.Zero;
                foreach (OperationRecord record in transaction.Operations)
                {
                    if (!m_operationsByLsn.ContainsKey(record.Lsn))
                    {
                        CoreOperation operation = CreateCoreOperation(file, record, previous);
                        m_operations.Add(operation);
                        m_operationsByLsn.Add(record.Lsn, operation);
                    }
                    previous = record.Lsn;
                }
            }
        }

        private CoreOperation CreateCoreOperation(LogFile file, OperationRecord record, Lsn previousLsn)
        {
            try
            {
                Table table = m_dataSource.FindTable(record.TableName);
                TableDefinition definition = table == null ? null : m_dataSource.FindDefinition(table.Id);
                if (definition == null)
                    throw new FormatException("unknown table " + record.TableName);
                var operation = new CoreOperation
                {
                    Type = record.Type,
                    Lsn = record.Lsn,
                    PreviousLsn = previousLsn,
                    TransactionId = record.Transaction.Id,
                    Page = record.Page,
                    Slot = record.Slot,
                    Table = table
                };
                if (record.Type == DmlOperationType.Update)
                {
                    if (record.Before == null && record.After == null)
                        throw new FormatException("an update needs a 'before' or an 'after' line");
                    if (record.Before != null)
                        operation.Before = CoreFieldFactory.CreateRow(definition, record.Before, record.Slot, false);
                    if (record.After != null)
                        operation.After = CoreFieldFactory.CreateRow(definition, record.After, record.Slot, false);
                    foreach (ColumnDefinition column in definition.Columns)
                        if (Literal(record.Before, column.Name) != null || Literal(record.After, column.Name) != null)
                            operation.ColumnIds.Add(column.Id);
                    operation.PartiallyReconstructed = (operation.Before != null && operation.Before.Fields.Count < definition.Columns.Count)
                        || (operation.After != null && operation.After.Fields.Count < definition.Columns.Count);
                }
                else
                {
                    if (record.Rows.Count == 0)
                        throw new FormatException("an " + record.Type.ToString().ToLowerInvariant() + " needs a 'row' line");
                    for (int i = 0; i < record.Rows.Count; i++)
                        operation.Rows.Add(CoreFieldFactory.CreateRow(definition, record.Rows[i], (ushort)(record.Slot + i), true));
                }
                return operation;
            }
            catch (FormatException e)
            {
                throw new LogFileFormatException(file.Path, record.Line, e.Message);
            }
        }

        private static string Literal(List<KeyValuePair<string, string>> values, string column)
        {
            if (values == null)
                return null;
            int index = values.FindIndex(v => string.Equals(v.Key, column, StringComparison.OrdinalIgnoreCase));
            return index < 0 ? null : values[index].Value;
        }

        public Lsn FirstLsn
        {
            get { return m_operations.Count == 0 ? Lsn.Zero : m_operations[0].Lsn; }
        }

        public Lsn LastLsn
        {
            get { return m_operations.Count == 0 ? Lsn.Zero : m_operations[m_operations.Count - 1].Lsn; }
        }

        public DateTime FirstTransactionTime
        {
            get { return Times(t => t.BeginTime).DefaultIfEmpty(DateTime.MinValue).Min(); }
        }

        public DateTime LastTransactionTime
        {
            get { return Times(t => t.EndTime ?? t.BeginTime).DefaultIfEmpty(DateTime.MinValue).Max(); }
        }

        public DateTime LastUserTransactionTime
        {
            get { return Times(t => t.Type == TransactionType.User ? t.EndTime ?? t.BeginTime : null).DefaultIfEmpty(DateTime.MinValue).Max(); }
        }

        private IEnumerable<DateTime> Times(Func<TransactionRecord, DateTime?> select)
        {
            foreach (TransactionRecord transaction in m_transactionRecords.Values)
            {
                DateTime? time = select(transaction);
                if (time.HasValue)
                    yield return time.Value;
            }
        }

        /// <summary>A lower LSN limit for the transactions that begin at or after the time: the first LSN of the
        /// earliest of them (the last LSN if none does).</summary>
        public Lsn GetApproximateOperationBeforeTime(DateTime time)
        {
            Lsn result = Lsn.Zero;
            foreach (TransactionRecord transaction in m_transactionRecords.Values)
                if (transaction.BeginTime.HasValue && transaction.BeginTime.Value >= time && (result.IsZero || transaction.BeginLsn < result))
                    result = transaction.BeginLsn;
            return result.IsZero ? LastLsn : result;
        }

        /// <summary>An upper LSN limit for the transactions that begin before the time: the last LSN of the latest
        /// of them (the first LSN if none does).</summary>
        public Lsn GetApproximateOperationAfterTime(DateTime time)
        {
            Lsn result = Lsn.Zero;
            foreach (TransactionRecord transaction in m_transactionRecords.Values)
                if (transaction.BeginTime.HasValue && transaction.BeginTime.Value < time && transaction.EndLsn > result)
                    result = transaction.EndLsn;
            return result.IsZero ? FirstLsn : result;
        }

        public ILogOperationSourceRandomReader CreateRandomReader()
        {
            return CreateRandomReader(DefaultReadingHint);
        }

        public unsafe ILogOperationSourceRandomReader CreateRandomReader(LogReadingHint readingHint)
        {
            var reader = new LogSourceRandomReader { Record = NativeHeap.Handle(new CoreRandomReader(this)) };
            var block = new std.RandomReaderSharedPtr { Ptr = NativeHeap.New(reader) };
            return new LogRandomReader(this, new NativeLogReaderWrapper(NativeHeap.New(block)), readingHint);
        }

        public ILogOperationSourceSequentialReader CreateSequentialReader(LogReadingHint readingHint)
        {
            return new LogSequentialReader(this, readingHint, Lsn.Zero, Lsn.Zero);
        }

        /// <summary>Reads the operations between the two limits, in the direction of the hint. The limits may come
        /// in either order; a zero upper limit means no upper limit.</summary>
        public ILogOperationSourceSequentialReader CreateSequentialReader(LogReadingHint readingHint, Lsn lowerLimit, Lsn upperLimit)
        {
            return new LogSequentialReader(this, readingHint, lowerLimit, upperLimit);
        }

        public Transaction GetTransaction(SelsaRen.Engine.TransactionId id)
        {
            lock (m_transactions)
            {
                if (m_transactions.TryGetValue(id, out Transaction transaction))
                    return transaction;
                if (!m_transactionRecords.TryGetValue(id, out TransactionRecord record))
                    return null;
                transaction = new Transaction(this, id, record.State, record.Type, record.BeginTime, record.EndTime,
                    record.UserName, !string.IsNullOrEmpty(record.UserName), record.Spid, record.Name, record.LogOnTime,
                    record.UserSid, record.BeginLsn, record.EndLsn);
                m_transactions.Add(id, transaction);
                return transaction;
            }
        }

        /// <summary>The log model's operation for the core's record.</summary>
        internal unsafe ILogOperation CreateOperation(CoreOperation record, LogReadingHint readingHint)
        {
            LogOperationSharedPtr block = NativeHeap.NewOperation(record);
            try
            {
                switch (record.Type)
                {
                    case DmlOperationType.Insert:
                        return new InsertRowOperation(this, &block, record.Table, readingHint);
                    case DmlOperationType.Delete:
                        return new DeleteRowOperation(this, &block, record.Table, readingHint);
                    default:
                        return new UpdateRowOperation(this, &block, record.Table, readingHint);
                }
            }
            finally
            {
                NativeHeap.Release(&block);
            }
        }

        internal CoreOperation FindOperation(Lsn lsn)
        {
            m_operationsByLsn.TryGetValue(lsn, out CoreOperation operation);
            return operation;
        }

        internal IEnumerable<CoreOperation> Operations(bool reverse, Lsn lowerLimit, Lsn upperLimit)
        {
            if (!upperLimit.IsZero && upperLimit < lowerLimit)
            {
                Lsn swap = lowerLimit;
                lowerLimit = upperLimit;
                upperLimit = swap;
            }
            for (int i = 0; i < m_operations.Count; i++)
            {
                CoreOperation operation = m_operations[reverse ? m_operations.Count - 1 - i : i];
                if (operation.Lsn >= lowerLimit && (upperLimit.IsZero || operation.Lsn <= upperLimit))
                    yield return operation;
            }
        }

        /// <summary>The operations on the row that the operation with this LSN changed, oldest first: those on the
        /// same table whose row has the same key (clustered index, else primary key, else page and slot).</summary>
        public RowHistory GetRowHistory(Lsn lsn)
        {
            CoreOperation target = FindOperation(lsn);
            if (target == null)
                return null;
            TableDefinition definition = m_dataSource.FindDefinition(target.Table.Id);
            List<ColumnDefinition> keyColumns = definition.Columns.FindAll(c => c.IsPartOfClusteredIndex);
            if (keyColumns.Count == 0)
                keyColumns = definition.Columns.FindAll(c => c.IsPartOfPrimaryKey);
            string key = Key(target, keyColumns);
            var operations = new List<DmlLogOperation>();
            foreach (CoreOperation operation in m_operations)
                if (operation.Table.Id == target.Table.Id && Key(operation, keyColumns) == key)
                    operations.Add((DmlLogOperation)CreateOperation(operation, DefaultReadingHint));
            var columns = new List<IColumn>();
            foreach (ColumnDefinition column in definition.Columns)
                columns.Add(column.ToColumn());
            return new RowHistory(columns, operations);
        }

        private static string Key(CoreOperation operation, List<ColumnDefinition> keyColumns)
        {
            CoreRow row = operation.Type == DmlOperationType.Update ? operation.Before ?? operation.After : operation.Rows[0];
            if (keyColumns.Count == 0)
                return operation.Page + "/" + row.Slot;
            var parts = new List<string>();
            foreach (ColumnDefinition column in keyColumns)
            {
                CoreField field = row.Fields.Find(f => f.Column.Id == column.Id);
                parts.Add(field == null || field.IsNull ? "NULL" : Convert.ToString(field.Value, System.Globalization.CultureInfo.InvariantCulture));
            }
            return string.Join("|", parts);
        }

        public void Dispose()
        {
        }

        /// <summary>Reads the source from one end to the other within the limits.</summary>
        private sealed class LogSequentialReader : ILogOperationSourceSequentialReader
        {
            private readonly LogSource m_source;
            private readonly Lsn m_lowerLimit;
            private readonly Lsn m_upperLimit;

            public LogSequentialReader(LogSource source, LogReadingHint readingHint, Lsn lowerLimit, Lsn upperLimit)
            {
                m_source = source;
                ReadingHint = readingHint;
                m_lowerLimit = lowerLimit;
                m_upperLimit = upperLimit;
            }

            public LogReadingHint ReadingHint { get; }

            public ILogOperationSource Source
            {
                get { return m_source; }
            }

            public IEnumerator<ILogOperation> GetEnumerator()
            {
                bool reverse = (ReadingHint & LogReadingHint.RandomDirection) == LogReadingHint.ReverseDirection;
                foreach (CoreOperation operation in m_source.Operations(reverse, m_lowerLimit, m_upperLimit))
                    yield return m_source.CreateOperation(operation, ReadingHint);
                // A whole pass read: the core logs its statistics, and the program its own.
                DotNetStatisticsMonitor.LogStatistics();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}

namespace SelsaRen.EngineCore
{
    /// <summary>The core's random reader: finds an operation of its source by LSN.</summary>
    public sealed class CoreRandomReader
    {
        private readonly LogSource m_source;

        public CoreRandomReader(LogSource source)
        {
            m_source = source;
        }

        public ILogOperation Read(Lsn lsn, LogReadingHint readingHint)
        {
            CoreOperation operation = m_source.FindOperation(lsn);
            return operation == null ? null : m_source.CreateOperation(operation, readingHint);
        }
    }
}
