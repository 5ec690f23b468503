using SelsaRen.Engine;

using System;
using System.Globalization;

namespace SelsaRen.Log.Classes.Exporters
{
    /// <summary>
    /// Formatter that transforms a strongly typed value to its raw string form in
    /// the format specified by the actual implementation
    /// </summary>
    public class Formatter : IFormatterToRaw<string>, IFormatterToRaw<long>, IFormatterToRaw<ulong>,
        IFormatterToRaw<int>, IFormatterToRaw<uint>, IFormatterToRaw<short>, IFormatterToRaw<ushort>,
        IFormatterToRaw<byte>, IFormatterToRaw<bool>, IFormatterToRaw<DmlOperationType>,
        IFormatterToRaw<TransactionState>, IFormatterToRaw<DateTime>, IFormatterToRaw<TimeSpan>,
        IFormatterToRaw<double>
    {
        /// <summary>
        /// Gets the string representation of N/A value
        /// </summary>
        public virtual string RawNotAvailable
        {
            // Used by nullable overloads when there is no value.
            get { return ExportVisitorHelpers.NA_STRING; }
        }
        /// <summary>
        /// Gets the string representation of null value
        /// </summary>
        public virtual string RawNull
        {
            get { return ExportVisitorHelpers.NULL_STRING; }
        }
        /// <summary>
        /// Gets value size output limit
        /// </summary>
        public virtual ulong ValueSizeOutputLimit
        {
            // Zero is the default when no limit is set.
            get { return 0; }
        }

        /// <summary>
        /// Formats a boolean to raw
        /// </summary>
        /// <param name="value">Boolean</param>
        /// <returns>String</returns>
        public virtual string FormatToRaw(bool value)
        {
            // Every typed overload routes through FormatToRaw(string), so a subclass that
            // overrides it applies its escaping to every value.
            return FormatToRaw(ExportVisitorHelpers.BoolToBit(value));
        }

        /// <summary>
        /// Formats a byte to raw
        /// </summary>
        /// <param name="value">Byte</param>
        /// <returns>Raw string</returns>
        public virtual string FormatToRaw(byte value)
        {
            return FormatToRaw(value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Formats a DateTime to raw
        /// </summary>
        /// <param name="value">DateTime</param>
        /// <returns>String</returns>
        public virtual string FormatToRaw(DateTime value)
        {
            return FormatToRaw(ExportVisitorHelpers.DateToString(value));
        }

        /// <summary>
        /// Formats a value to raw
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>String</returns>
        public virtual string FormatToRaw(DmlOperationType value)
        {
            return FormatToRaw(ExportVisitorHelpers.GetOperationTypeName(value));
        }

        /// <summary>
        /// Formats a value to raw
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>String</returns>
        public virtual string FormatToRaw(Double value)
        {
            return FormatToRaw(ExportVisitorHelpers.DoubleToString(value));
        }

        /// <summary>
        /// Formats a value to raw
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>String</returns>
        public virtual string FormatToRaw(int value)
        {
            return FormatToRaw(value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Formats a value to raw
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>String</returns>
        public virtual string FormatToRaw(long value)
        {
            return FormatToRaw(value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Formats a value to raw
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>String</returns>
        public virtual string FormatToRaw(short value)
        {
            return FormatToRaw(value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Formats a value to raw
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>String</returns>
        public virtual string FormatToRaw(string value)
        {
            if (value == null)
                return RawNull;

            return value;
        }

        /// <summary>
        /// Formats a time span to raw
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>String</returns>
        public virtual string FormatToRaw(TimeSpan value)
        {
            // A duration is written as total seconds, e.g. 90 s gives "90".
            return FormatToRaw(value.TotalSeconds);
        }

        /// <summary>
        /// Formats a value to raw
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>String</returns>
        public virtual string FormatToRaw(TransactionState value)
        {
            return FormatToRaw(ExportVisitorHelpers.GetTransactionStateName(value));
        }

        /// <summary>
        /// Formats a value to raw
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>String</returns>
        public virtual string FormatToRaw(uint value)
        {
            return FormatToRaw(value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Formats a value to raw
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>String</returns>
        public virtual string FormatToRaw(ulong value)
        {
            return FormatToRaw(value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Formats a value to raw
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>String</returns>
        public virtual string FormatToRaw(ushort value)
        {
            return FormatToRaw(value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Formats a string to raw
        /// </summary>
        /// <param name="value">String</param>
        /// <returns>Raw string</returns>
        public virtual string FormatBlobPartToRaw(string value)
        {
            return FormatToRaw(value);
        }

        /// <summary>
        /// Formats a value to raw
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>String</returns>
        public virtual string FormatToRaw(object value)
        {
            if (value == null)
                return RawNull;

            // Text produced from an object still passes through the string overload for escaping.
            return FormatToRaw(value.ToString());
        }

        /// <summary>
        /// Formats a value to raw
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>String</returns>
        public string FormatToRaw<T>(T? value) where T : struct
        {
            // A missing nullable value is N/A, which is distinct from NULL.
            if (!value.HasValue)
                return RawNotAvailable;

            // A type with a dedicated overload (e.g. int?) uses that overload; any other type
            // falls back to the object overload.
            IFormatterToRaw<T> formatter = this as IFormatterToRaw<T>;

            if (formatter != null)
                return formatter.FormatToRaw(value.Value);
            else
                return FormatToRaw(value.Value);
        }

        /// <summary>
        /// Formats a field to raw
        /// </summary>
        /// <param name="value">The field</param>
        /// <returns>String</returns>
        public virtual string FormatToRaw(Field value)
        {
            // Null fields and fields whose value is null both produce RawNull.
            if (value == null || value.IsNull)
                return RawNull;

            return FormatToRaw(value.ToString());
        }

        /// <summary>
        /// Gets a starting blob characters
        /// </summary>
        /// <param name="type">Type</param>
        /// <param name="xtype">XType</param>
        /// <returns>Characters</returns>
        public virtual string GetRawBlobPrefix(DatabaseFieldType type, int xtype)
        {
            return string.Empty;
        }

        /// <summary>
        /// Get a raw blob suffix
        /// </summary>
        /// <param name="column">Column</param>
        /// <returns>Suffix</returns>
        public virtual string GetRawBlobSuffix(IColumn column)
        {
            return string.Empty;
        }
    }
}
