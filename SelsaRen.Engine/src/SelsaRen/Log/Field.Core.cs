/*
 * Connects a Field to its native core field. Create chooses the implementation class from the core
 * record: an error field, a NULL field, a wrapper around a field built recursively from the inner
 * value, or a typed field chosen by the value's runtime type. Initialize copies size, flags and
 * column from the record once. The byte data and the internal stream are built separately, and
 * each step drops the core handle once both exist.
 */
using System;
using System.Data.SqlTypes;
using SelsaRen.Common;
using SelsaRen.EngineCore;

namespace SelsaRen.Log
{
    /// <summary>The half of Field that reads the core's field: its column and flags, its bytes and its stream.</summary>
    public abstract partial class Field
    {
        /// <summary>The field of the kind that the core field's value calls for.</summary>
        internal static unsafe Field Create(Row row, FieldHandle coreField)
        {
            // Validity is checked before nullness, and both come before the value switch, so an
            // invalid record never reaches a typed implementation.
            CoreField record = coreField.Record;
            if (!record.IsValid)
                return new ErrorFieldImplementation(record.Error, row, coreField);
            if (record.IsNull)
                return new NullFieldImplementation(row, coreField);
            // The inner field is created first through the same rules, then wrapped together with
            // this row and core field.
            if (record.Inner != null)
                return new SqlVariantFieldImplementation(Create(row, new FieldHandle(NativeHeap.NewField(record.Inner))), row, coreField);
            switch (record.Value)
            {
                case bool value: return new ComparableFieldImplementation<bool>(value, row, coreField);
                case SqlByte value: return new ComparableFieldImplementation<SqlByte>(value, row, coreField);
                case SqlInt16 value: return new ComparableFieldImplementation<SqlInt16>(value, row, coreField);
                case SqlInt32 value: return new ComparableFieldImplementation<SqlInt32>(value, row, coreField);
                case long value: return new ComparableFieldImplementation<long>(value, row, coreField);
                case SqlSingle value: return new ComparableFieldImplementation<SqlSingle>(value, row, coreField);
                case SqlDouble value: return new ComparableFieldImplementation<SqlDouble>(value, row, coreField);
                case SqlMoney value: return new ComparableFieldImplementation<SqlMoney>(value, row, coreField);
                case decimal value: return new ComparableFieldImplementation<decimal>(value, row, coreField);
                case SqlDecimal value: return new ComparableFieldImplementation<SqlDecimal>(value, row, coreField);
                case SqlString value: return new ComparableFieldImplementation<SqlString>(value, row, coreField);
                case SqlDateTime value: return new ComparableFieldImplementation<SqlDateTime>(value, row, coreField);
                case DateTime value: return new ComparableFieldImplementation<DateTime>(value, row, coreField);
                case TimeSpan value: return new ComparableFieldImplementation<TimeSpan>(value, row, coreField);
                case DateTimeOffset value: return new ComparableFieldImplementation<DateTimeOffset>(value, row, coreField);
                case SqlGuid value: return new ComparableFieldImplementation<SqlGuid>(value, row, coreField);
                // XML and binary values get the incomparable implementation; every other listed
                // type gets the comparable one.
                case SqlXml value: return new IncomparableFieldImplementation<SqlXml>(value, row, coreField);
                case SqlBytes value: return new IncomparableFieldImplementation<SqlBytes>(value, row, coreField);
                case string value: return new ComparableFieldImplementation<string>(value, row, coreField);
                // Any other runtime type gives an error field that names the type, rather than
                // throwing.
                default:
                    return new ErrorFieldImplementation("no field kind for " + record.Value.GetType().Name, row, coreField);
            }
        }

        /// <summary>Takes the column and the flags from the core field; blobs the row's operation hints at get
        /// their stream prepared in the background.</summary>
        private void Initialize(bool invokedFromBinaryStreamInitialization)
        {
            // Returns when already initialized (m_column set) or when there is no core handle, as
            // after deserialization.
            if (m_column != null || m_coreField == null)
                return;
            CoreField record = m_coreField.Record;
            // The size is the byte length of the record's data; for example, 12 bytes give 12.
            m_size = (uint)record.Data.Length;
            m_isValid = record.IsValid;
            m_isNull = record.IsNull;
            m_isBlob = record.IsBlob;
            m_column = record.Column;
            // The call from stream initialization skips scheduling, because that caller is already
            // building the stream.
            if (m_isBlob && !invokedFromBinaryStreamInitialization)
                ScheduleBackgroundInitializationOfBlobBinaryStream();
        }

        private void LazyBinaryDataInitialization()
        {
            // This unlocked check keeps the loaded path lock-free, and the check is repeated under
            // the lock.
            if (m_binaryData != null)
                return;
            using (new Lock(m_monitor))
            {
                // Once the handle is released, m_binaryData stays as it was.
                if (m_binaryData == null && m_coreField != null)
                    m_binaryData = m_coreField.Record.Data;
                ReleaseCoreFieldIfNoLongerNeeded();
            }
        }

        /// <summary>Builds the field's stream over its bytes (an empty stream for NULL).</summary>
        private void InitializeBinaryStream()
        {
            // This takes no lock itself; GetBinaryStream and the background path call it while
            // holding the monitor.
            InitializeForBinaryStreamInitialization();
            byte[] data = Data;
            // A NULL field gets an empty stream whatever bytes it has.
            m_internalBinaryStream = m_isNull ? BlobBinaryStream.CreateEmpty() : BlobBinaryStream.CreateFromByteArray(data);
            // The bytes and the stream now both exist, so the core handle can be dropped here.
            ReleaseCoreFieldIfNoLongerNeeded();
        }

        /// <summary>True when both fields hold the same bytes in the row.</summary>
        private bool InRowDataEquals(Field other)
        {
            // A null argument, including a non-Field passed through an as-cast, is never equal.
            if (ReferenceEquals(other, null))
                return false;
            byte[] mine = Data, theirs = other.Data;
            // Different lengths differ at once; for example, 3 bytes against 4 bytes gives false.
            if (mine.Length != theirs.Length)
                return false;
            for (int i = 0; i < mine.Length; i++)
                if (mine[i] != theirs[i])
                    return false;
            return true;
        }
    }
}

namespace SelsaRen.Log
{
    public abstract partial class Field
    {
        /// <summary>The field's bytes as the row holds them.</summary>
        internal byte[] BinaryData
        {
            // Reading this completes lazy initialization, including the byte data.
            get { return Data; }
        }
    }
}
