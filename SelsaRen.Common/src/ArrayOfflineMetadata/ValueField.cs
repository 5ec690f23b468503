/*
 * Wraps a raw CLR value as an engine field and converts it on read into the SQL type that matches
 * its array column. InternalColumn must be set before GetValue, ColumnId or Name is used.
 * Comparison and equality work only when the stored value is itself a field. Stream, declaration
 * and key members return fixed null, false or zero values.
 */
using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using IColumn = SelsaRen.Engine.IColumn;
using IField = SelsaRen.Engine.IField;
using IFieldVisitor = SelsaRen.Engine.IFieldVisitor;

namespace SelsaRen.Common.ArrayOfflineMetadata
{
    public sealed class ValueField : IField, ICloneable
    {
        private readonly object m_value;

        /// <summary>
        /// Copied by reference in Clone, so clones share the same column.
        /// </summary>
        internal ArrayColumn InternalColumn { get; set; }
        
        public ValueField(object value)
        {
            m_value = value;
        }

        public object Clone()
        {
            return new ValueField(m_value) {InternalColumn = InternalColumn};
        }

        public int CompareTo(object obj)
        {
            // Delegates only when the stored value is itself an IField; any other value reaches
            // the throw below.
            var field = m_value as IField;
            if (field != null)
            {
                return ((IComparable) field).CompareTo(obj);
            }
            throw new System.NotImplementedException();
        }

        public int CompareTo(IField other)
        {
            var field = m_value as IField;
            if (field != null)
            {
                return ((IComparable<IField>)field).CompareTo(other);
            }
            throw new System.NotImplementedException();
        }

        public bool Equals(IField other)
        {
            // Returns false whenever the stored value is not an IField, so two fields wrapping the
            // same plain number compare unequal.
            return m_value is IField field && field.Equals(other);
        }

        public IAsyncResult BeginGetBinaryStream()
        {
            return null;
        }

        IColumn IField.Column => InternalColumn;

        public int ColumnId => InternalColumn.Id;


        public BinaryStream EndGetBinaryStream(IAsyncResult asyncResult)
        {
            return null;
        }

        public string FullTypeDeclaration
        {
            get
            {
                return null;
            }
        }


        public BinaryStream GetBinaryStream()
        {
            return null;
        }


        public object GetValue()
        {
            // Converts on every call, so each read returns a new SQL wrapper object; a null
            // InternalColumn throws NullReferenceException.
            return ConvertValue(m_value, InternalColumn.ColumnType);
        }


        public string GetValueAsSqlString()
        {
            return null;
        }

        public bool IsBlob { get; } = false;

        public bool IsNull
        {
            get
            {
                // Only DBNull counts as null; a stored C# null is reported as not null.
                return m_value == System.DBNull.Value;
            }
        }


        public bool IsPartOfClusteredIndex { get; } = false;


        public bool IsPartOfPrimaryKey { get; } = false;


        public bool IsValid { get; } = true;


        public string Name => InternalColumn.Name;


        public void SetBinaryStream(BinaryStream stream)
        {
            throw new NotImplementedException();
        }
        

        public uint SizeInBytes { get; } = 0;


        public string SqlServerTypeDeclaration { get; } = null;


        /// <summary>
        /// Always the zero value of DatabaseFieldType, whatever the stored value is.
        /// </summary>
        public DatabaseFieldType Type { get; } = 0;

        public object Accept(IFieldVisitor visitor)
        {
            return VisitorPatternHelper.AcceptVisitor(this, visitor);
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

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(ValueField field1, ValueField field2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(field1, field2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (ReferenceEquals(field1, null))
            {
                throw new ArgumentNullException("field1");
            }

            // Return true if the fields match:
            return field1.Equals(field2);
        }

        public static bool operator >(ValueField field1, ValueField field2)
        {
            if (ReferenceEquals(field1, null))
            {
                throw new ArgumentNullException("field1");
            }

            // CompareTo throws unless the stored value is an IField, so these operators share that
            // limit.
            return field1.CompareTo(field2) > 0;
        }

        public static bool operator !=(ValueField field1, ValueField field2)
        {
            return !(field1 == field2);
        }

        public static bool operator <(ValueField field1, ValueField field2)
        {
            if (ReferenceEquals(field1, null))
            {
                throw new ArgumentNullException("field1");
            }

            return field1.CompareTo(field2) < 0;
        }

        public override string ToString()
        {

            // Substitutes "NULL" for a missing value or column, so it works before InternalColumn
            // is set.
            return string.Format(CultureInfo.InvariantCulture, 
                "Value '{0}', Column name '{1}', Column type '{2}'", 
                m_value??"NULL",
                InternalColumn != null ? InternalColumn.Name : "NULL",
                InternalColumn != null ? InternalColumn.FullTypeDeclaration : "NULL");

        }

        internal object ConvertValue(object inValue, ColumnType columnType)
        {
            // DBNull input, and any column type without a case below, yields DBNull.
            object outValue = DBNull.Value;
            if (inValue != DBNull.Value)
            {
                switch (columnType)
                {
                    case ColumnType.TinyInt:
                        // The casts here unbox, so the stored value must be exactly the matching
                        // CLR type: a boxed int in a TinyInt column throws InvalidCastException
                        // instead of converting.
                        outValue = new SqlByte((byte)inValue);
                        break;
                    case ColumnType.SmallInt:
                        outValue = new SqlInt16((short)inValue);
                        break;
                    case ColumnType.Int:
                        outValue = new SqlInt32((int)inValue);
                        break;
                    case ColumnType.BigInt:
                        // BigInt returns a plain long, not a SqlInt64 wrapper.
                        outValue = (long)inValue;
                        break;
                    case ColumnType.SmallMoney:
                        throw new NotImplementedException();
                    case ColumnType.Real:
                        outValue = new SqlSingle((float)inValue);
                        break;
                    case ColumnType.Float:
                        outValue = new SqlDouble((Double)inValue);
                        break;
                    case ColumnType.Variant:
                        // Variant values are cast to string and wrapped as SqlString only for
                        // char-prefixed column declarations; otherwise the raw value passes
                        // through unchanged.
                        outValue = InternalColumn.IsConvertToSqlString ? new SqlString((string)inValue) : inValue;
                        break;
                    case ColumnType.Bit:
                        outValue = new SqlBoolean((bool)inValue);
                        break;
                    case ColumnType.DateTime:
                        outValue = new SqlDateTime((DateTime)inValue);
                        break;
                    case ColumnType.Unknown:
                        // Infers a column type from the value itself through TypeHelper and
                        // converts again under that type.
                        return ConvertValue(inValue, TypeHelper.GetColumnTypeByValue(inValue));
                    case ColumnType.Timestamp:
                        throw new NotImplementedException();
                    case ColumnType.VarBinary:
                        MemoryStream stream = new MemoryStream();
                        
                        var value = (byte[]) inValue;
                        stream.Write(value, 0, value.Length);
                        // Rewinds to the start so SqlBytes reads the written bytes from position
                        // 0; without it the stream would sit at its end.
                        stream.Seek(0, SeekOrigin.Begin);

                        outValue = new SqlBytes(stream);
                        break;
                    case ColumnType.Guid:
                        outValue = new SqlGuid((Guid)inValue);
                        break;
                }
            }
            return outValue;
        }
    }
}
