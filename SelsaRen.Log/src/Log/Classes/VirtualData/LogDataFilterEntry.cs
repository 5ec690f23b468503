/*
 * Captures, at construction, the fields of a log operation that the grid filter checks, and stores
 * them as a fixed binary record. DataManager builds one entry per loaded operation and hands it to
 * CachedList. ApplyFilter later reads the entries back and runs the static Pass* predicates chosen
 * by its Prepare* methods, each with the same filter. Write and Read must keep the same field
 * order and types, because nothing in the record marks where one field ends. The reads in Read add
 * up to 62 bytes, which fits within RECORD_SIZE.
 */
using System;
using System.IO;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Engine;
using SelsaRen.Log.Classes.Data;

namespace SelsaRen.Log.Classes.VirtualData
{
    /// <summary>
    /// What the grid filter needs to know of one operation, small enough to keep every operation of a
    /// session in the paged file of <see cref="CachedList"/>; the Pass* functions each check one part
    /// of a <see cref="LogProjectFilter"/>.
    /// </summary>
    public sealed class LogDataFilterEntry
    {
        /// <summary>Bytes of one entry in a page.</summary>
        internal const int RECORD_SIZE = 64;

        /// <summary>
        /// Used by Read, which sets every property from the stream instead of from an operation.
        /// </summary>
        private LogDataFilterEntry()
        {
        }

        /// <summary>
        /// The shared fields come from the private constructor first. objectId is the id that
        /// DdlObjects returned, or 0 when the operation named no object.
        /// </summary>
        public LogDataFilterEntry(DdlLogOperation operation, int objectId, ushort userId)
            : this((ILogOperation)operation, userId)
        {
            IsDml = false;
            ObjectId = objectId;
            DdlType = operation.OperationType;
        }

        public LogDataFilterEntry(DmlLogOperation operation, ushort userId)
            : this((ILogOperation)operation, userId)
        {
            IsDml = true;
            DmlType = operation.OperationType;
            // A missing table gives TableId 0 and TableIsKnown false, so PassTableIdFilter then
            // decides by ShowDroppedTables alone.
            TableId = operation.Table != null ? operation.Table.Id : 0;
            TableIsKnown = operation.Table != null && operation.Table.IsKnown;
        }

        private LogDataFilterEntry(ILogOperation operation, ushort userId)
        {
            Lsn = operation.Lsn;
            TransId = operation.TransId;
            UserId = userId;
            Transaction transaction = operation.Transaction;
            // Without a transaction, BeginTime and Duration stay null and State and Spid keep
            // their defaults. The date, time and day predicates then reject the entry, while the
            // minimum duration predicate lets it through.
            if (transaction != null)
            {
                BeginTime = transaction.BeginTime;
                Duration = transaction.Duration;
                State = transaction.State;
                Spid = transaction.Spid;
            }
        }

        public Lsn Lsn { get; private set; }
        public TransactionId TransId { get; private set; }
        public bool IsDml { get; private set; }
        public ushort UserId { get; private set; }
        public int ObjectId { get; private set; }
        public int TableId { get; private set; }
        public bool TableIsKnown { get; private set; }
        public DmlOperationType DmlType { get; private set; }
        public DdlOperationTypes DdlType { get; private set; }
        public DateTime? BeginTime { get; private set; }
        public TimeSpan? Duration { get; private set; }
        public TransactionState State { get; private set; }
        public short Spid { get; private set; }

        public static bool PassDmlFilter(LogDataFilterEntry entry, LogProjectFilter filter)
        {
            // Any DML type other than these three passes.
            switch (entry.DmlType)
            {
                case DmlOperationType.Insert:
                    return filter.DataOperationsFilter.Insert.Value;
                case DmlOperationType.Update:
                    return filter.DataOperationsFilter.Update.Value;
                case DmlOperationType.Delete:
                    return filter.DataOperationsFilter.Delete.Value;
                default:
                    return true;
            }
        }

        /// <summary>A table that no longer exists passes only when dropped tables are shown.</summary>
        public static bool PassTableIdFilter(LogDataFilterEntry entry, LogProjectFilter filter)
        {
            if (!entry.TableIsKnown)
                return filter.DataOperationsFilter.ShowDroppedTables.Value;
            return filter.DataOperationsFilter.PassesTable(entry.TableId);
        }

        public static bool PassDdlFilter(LogDataFilterEntry entry, LogProjectFilter filter)
        {
            return filter.SchemaOperationsFilter[entry.DdlType];
        }

        public static bool PassDdlObjectFilter(LogDataFilterEntry entry, LogProjectFilter filter)
        {
            return !filter.SchemaOperationsFilter.ExcludedSchemaObjects.Contains(entry.ObjectId);
        }

        /// <summary>As in the audit's own filter, a transaction of unknown duration passes.</summary>
        public static bool PassTransactionMinDurationFilter(LogDataFilterEntry entry, LogProjectFilter filter)
        {
            // With a minimum of 3, a duration of 2.5 seconds fails and one of exactly 3 seconds
            // passes.
            return !entry.Duration.HasValue
                || entry.Duration.Value.TotalSeconds >= filter.TransactionFilter.MinimumTransactionDuration;
        }

        public static bool PassTransactionStateFilter(LogDataFilterEntry entry, LogProjectFilter filter)
        {
            switch (entry.State)
            {
                case TransactionState.Committed:
                    return filter.TransactionFilter.Commited.Value;
                case TransactionState.Aborted:
                    return filter.TransactionFilter.Aborted.Value;
                case TransactionState.Running:
                    return filter.TransactionFilter.Running.Value;
                // Every state other than the three above is judged by the Unknown flag.
                default:
                    return filter.TransactionFilter.Unknown.Value;
            }
        }

        public static bool PassDateFilter(LogDataFilterEntry entry, LogProjectFilter filter)
        {
            // An entry without a begin time never passes a date, time or day filter.
            return entry.BeginTime.HasValue && filter.DateTimeFilter.PassesDate(entry.BeginTime.Value);
        }

        public static bool PassTimeFilter(LogDataFilterEntry entry, LogProjectFilter filter)
        {
            return entry.BeginTime.HasValue && filter.DateTimeFilter.PassesTime(entry.BeginTime.Value);
        }

        public static bool PassDaysFilter(LogDataFilterEntry entry, LogProjectFilter filter)
        {
            return entry.BeginTime.HasValue && filter.DateTimeFilter.PassesDay(entry.BeginTime.Value);
        }

        /// <summary>An unknown user (id 0) passes only when operations of dropped users are shown.</summary>
        public static bool PassUserFilter(LogDataFilterEntry entry, LogProjectFilter filter)
        {
            if (entry.UserId == 0)
                return filter.UsersFilter.GuiShowOperationFromDroppedUsers;
            // ApplyFilter assigns the filler's search list to the user filter, so this id refers
            // to the same list that produced it.
            return filter.UsersFilter.UserFastSearch.IsIndexed(entry.UserId);
        }

        public static bool PassSpidFilter(LogDataFilterEntry entry, LogProjectFilter filter)
        {
            return filter.OtherFilter.Spid.Contains(entry.Spid);
        }

        /// <summary>
        /// Each value is written with its own fixed width, and Read must consume them in exactly
        /// this order.
        /// </summary>
        internal void Write(BinaryWriter writer)
        {
            writer.Write(Lsn.Lsn1);
            writer.Write(Lsn.Lsn2);
            writer.Write(Lsn.Lsn3);
            writer.Write(TransId.HighId);
            writer.Write(TransId.LowId);
            writer.Write(IsDml);
            writer.Write(UserId);
            writer.Write(ObjectId);
            writer.Write(TableId);
            writer.Write(TableIsKnown);
            writer.Write((int)DmlType);
            writer.Write((long)DdlType);
            // DateTime ticks are never negative, so -1 can stand for a missing begin time.
            writer.Write(BeginTime.HasValue ? BeginTime.Value.Ticks : -1L);
            // Negative ticks are valid for a TimeSpan, so long.MinValue stands for a missing
            // duration instead.
            writer.Write(Duration.HasValue ? Duration.Value.Ticks : long.MinValue);
            writer.Write((int)State);
            writer.Write(Spid);
        }

        internal static LogDataFilterEntry Read(BinaryReader reader)
        {
            var entry = new LogDataFilterEntry();
            // The LSN is read as two 32-bit parts and one 16-bit part, and the transaction id as a
            // 16-bit high part followed by a 32-bit low part, in the order Write produced them.
            entry.Lsn = new Lsn(reader.ReadUInt32(), reader.ReadUInt32(), reader.ReadUInt16());
            entry.TransId = new TransactionId(reader.ReadUInt16(), reader.ReadUInt32());
            entry.IsDml = reader.ReadBoolean();
            entry.UserId = reader.ReadUInt16();
            entry.ObjectId = reader.ReadInt32();
            entry.TableId = reader.ReadInt32();
            entry.TableIsKnown = reader.ReadBoolean();
            entry.DmlType = (DmlOperationType)reader.ReadInt32();
            entry.DdlType = (DdlOperationTypes)reader.ReadInt64();
            long begin = reader.ReadInt64();
            // Any negative value, and not only -1, is read back as a missing begin time.
            entry.BeginTime = begin < 0 ? (DateTime?)null : new DateTime(begin);
            long duration = reader.ReadInt64();
            entry.Duration = duration == long.MinValue ? (TimeSpan?)null : new TimeSpan(duration);
            entry.State = (TransactionState)reader.ReadInt32();
            entry.Spid = reader.ReadInt16();
            return entry;
        }
    }
}
