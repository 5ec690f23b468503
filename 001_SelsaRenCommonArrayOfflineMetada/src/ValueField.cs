/*
 * Holds a raw CLR value together with an ArrayColumn and exposes them as an IField. The column is
 * not passed to the constructor; it is assigned afterwards through InternalColumn. ColumnId, Name
 * and GetValue read the column, so it must be set before any of them is used. GetValue turns the
 * raw value into a System.Data.SqlTypes value chosen by the column's ColumnType, through
 * ConvertValue. Equality and ordering are defined only when the stored value is itself an IField,
 * to which they delegate. Most other IField members return fixed defaults.
 */
using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using SelsaRen.Common;

namespace SelsaRen.Common.ArrayOfflineMetadata
{
    public sealed class ValueField : IField
    {
        private readonly object m_value;
        private ArrayColumn m_column;

        public ValueField(object value)
        {
            m_value = value;
        }

        public bool IsBlob
        {
            get { return false; }
        }
        public bool IsNull
        {
            // Only DBNull.Value counts as null; a value stored as C# null does not.
            get { return (Object.ReferenceEquals(m_value , DBNull.Value)); }
        }
        public bool IsPartOfClusteredIndex
        {
            get { return false; }
        }
        public bool IsPartOfPrimaryKey
        {
            get { return false; }
        }
        public bool IsValid
        {
            get { return true; }
        }
        public DatabaseFieldType Type
        {
            get { return  DatabaseFieldType.None; }
        }
        public int ColumnId
        {
           get { return m_column.Id; }
        }
        public string FullTypeDeclaration
        {
            get { return null; }
        }
        public string Name
        {
            get { return InternalColumn.Name; }
        }
        public string SqlServerTypeDeclaration
        {
            get { return null; }
        }
        public uint SizeInBytes
        {
            get { return 0;  }
        }

        IColumn IField.Column
        {
            get {return m_column;}
        }

        internal ArrayColumn InternalColumn
        {
            get { return m_column; } 
            set { m_column = value;}
        }

        public static bool operator ==(ValueField field1, ValueField field2)
        {
            // Two references to the same object, or two nulls, are equal. A null left operand with
            // a non-null right throws ArgumentNullException; in every other case Equals decides.
            if (ReferenceEquals(field1, field2))
                return true;
            if (Object.ReferenceEquals(field1, null))
                throw new ArgumentNullException("field1");
            return field1.Equals(field2);
        }
        public static bool operator !=(ValueField field1, ValueField field2)
        {
            return (!(field1 == field2));
        }
        public static bool operator <(ValueField field1, ValueField field2)
        {
            if (Object.ReferenceEquals(field1, null))
                throw new ArgumentNullException("field1");
            return (field1.CompareTo(field2) < 0);
        }
        public static bool operator >(ValueField field1, ValueField field2)
        {
            if (Object.ReferenceEquals(field1, null))
                throw new ArgumentNullException("field1");
            return (field1.CompareTo(field2) > 0);
        }

        public object Accept(IFieldVisitor visitor)
        {
            return VisitorPatternHelper.AcceptVisitor(this, visitor);
        }
        public IAsyncResult BeginGetBinaryStream()
        {
            return null;
        }
        public object Clone()
        {
            // The copy shares the same value and column references.
            return new ValueField(m_value) { m_column = m_column};
        }
        public int CompareTo(IField other)
        {
            // Comparison is defined only when the stored value is itself an IField, whose
            // IComparable<IField> implementation is used.
            IField field = m_value as IField;
            if (field != null)
                return ((IComparable<IField>)field).CompareTo(other);
            throw new NotImplementedException();
        }
        public int CompareTo(object obj)
        {
            IField field = m_value as IField;
            if (field != null)
                return ((IComparable)field).CompareTo(obj);
            throw new NotImplementedException();
        }
        public BinaryStream EndGetBinaryStream(IAsyncResult asyncResult)
        {
            return null;
        }
        public override bool Equals(object obj)
        {
            IField field = obj as IField;
            if (field == null)
            {
                return false;
            }
            return Equals(field);
        }
        public bool Equals(IField other)
        {
            IField field = m_value as IField;
            // A stored value that is not an IField never equals anything, not even another
            // ValueField holding the same value.
            return field != null && ((IEquatable<IField>)field).Equals(other);
        }
        public BinaryStream GetBinaryStream()
        {
            return null;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public object GetValue()
        {
            return ConvertValue(m_value, InternalColumn.ColumnType);
        }
        public string GetValueAsSqlString()
        {
            return null;
        }
        public void SetBinaryStream(BinaryStream stream)
        {
            throw new NotImplementedException();
        }
        public override string ToString()
        {
            // A null value or an unset column prints as NULL, so this method can be called before
            // InternalColumn is set.
            return String.Format(CultureInfo.InvariantCulture, "Value '{0}', Column name '{1}', Column type '{2}'", m_value ?? "NULL", m_column != null ? m_column.Name : "NULL", m_column != null ? m_column.FullTypeDeclaration : "NULL");
        }
        internal object ConvertValue(object inValue, ColumnType columnType)
        {
            // DBNull.Value passes through unchanged. A column type with no case below also returns
            // DBNull.Value, even for a non-null input.
            object value = DBNull.Value;
            if (!Object.ReferenceEquals(inValue, DBNull.Value))
            {
                switch (columnType)
                {
                    case ColumnType.Tinyint:
                        // Each cast unboxes, so the boxed type must match exactly. A Tinyint
                        // column needs a boxed byte, and a boxed int 5 there throws
                        // InvalidCastException, while the same value in an Int column becomes
                        // SqlInt32 5.
                        value = new SqlByte((byte)inValue);
                        break;
                    case ColumnType.Smallint:
                        value = new SqlInt16((short)inValue);
                        break;
                    case ColumnType.Int:
                        value = new SqlInt32((int)inValue);
                        break;
                    case ColumnType.BigInt:
                        // BigInt values are returned as a plain long rather than a SqlTypes value.
                        value = (long)inValue;
                        break;
                    case ColumnType.Money:
                        throw new NotImplementedException();
                    case ColumnType.Real:
                        value = new SqlSingle((float)inValue);
                        break;
                    case ColumnType.Float:
                        value = new SqlDouble((double)inValue);
                        break;
                    case ColumnType.String:
                        // Columns whose type starts with "char" get a SqlString. Other string
                        // columns keep the raw value, so a varchar value stays a System.String.
                        value = m_column.IsConvertToSqlString ? new SqlString((string)inValue) : inValue;
                        break;
                    case ColumnType.Bit:
                        value = new SqlBoolean((bool)inValue);
                        break;
                    case ColumnType.DateTime:
                        value = new SqlDateTime((DateTime)inValue);
                        break;
                    case ColumnType.DataTable:
                        // The column type is replaced by one derived from the value's own runtime
                        // type, and that conversion's result is returned directly.
                        return ConvertValue(inValue, TypeHelper.GetColumnTypeByValue(inValue));
                    case ColumnType.Decimal:
                        throw new NotImplementedException();
                    case ColumnType.VarBinary:
                        MemoryStream stream = new MemoryStream();
                        byte[] buffer = (byte[])inValue;
                        stream.Write(buffer, 0, buffer.Length);
                        // The bytes are copied into a new stream, which is rewound to position 0
                        // so that readers of the SqlBytes start at the first byte.
                        stream.Seek(0, SeekOrigin.Begin);
                        value = new SqlBytes(stream);
                        break;
                    case ColumnType.UniqueIdentifier:
                        value = new SqlGuid((Guid)inValue);
                        break;
                }
            }
            return value;
        }
    }
}
