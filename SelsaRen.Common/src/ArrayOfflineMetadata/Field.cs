/*
 * Wraps an existing field so it reports the name of a given array column. Values, streams,
 * comparisons, type details and key flags are forwarded to the wrapped field. Only Name, IsNull
 * and visitor dispatch behave differently from plain forwarding.
 */
using System;
using SelsaRen.Engine;
using IColumn = SelsaRen.Engine.IColumn;
using IField = SelsaRen.Engine.IField;
using IFieldVisitor = SelsaRen.Engine.IFieldVisitor;

namespace SelsaRen.Common.ArrayOfflineMetadata
{
    internal sealed class Field : IField, ICloneable
    {
        private readonly Types.ArrayColumn m_column;
        private readonly IField m_value;

        internal Field(IField value, Types.ArrayColumn column)
        {
            m_value = value;
            m_column = column;
        }

        public object Clone()
        {
            // Shallow copy: the clone shares the same wrapped field and column objects.
            return new Field(m_value, m_column);
        }

        public int CompareTo(object obj)
        {
            // The wrapped field must implement IComparable, otherwise the cast throws
            // InvalidCastException; the same holds for the generic interfaces cast below.
            return ((IComparable) m_value).CompareTo(obj);
        }

        public int CompareTo(IField other)
        {
            return ((IComparable<IField>) m_value).CompareTo(other);
        }

        public bool Equals(IField other)
        {
            return ((IEquatable<IField>) m_value).Equals(other);
        }

        public IAsyncResult BeginGetBinaryStream()
        {
            return m_value.BeginGetBinaryStream();
        }

        /// <summary>
        /// Column comes from the wrapped field, not from the array column stored here, so
        /// Column.Name can differ from Name.
        /// </summary>
        public IColumn Column => m_value.Column;

        public int ColumnId => m_value.ColumnId;

        public BinaryStream EndGetBinaryStream(IAsyncResult asyncResult)
        {
            return m_value.EndGetBinaryStream(asyncResult);
        }

        public string FullTypeDeclaration => m_value.FullTypeDeclaration;

        public BinaryStream GetBinaryStream()
        {
            return m_value.GetBinaryStream();
        }

        public object GetValue()
        {
            return m_value.GetValue();
        }

        public string GetValueAsSqlString()
        {
            return m_value.GetValueAsSqlString();
        }

        public bool IsBlob => m_value.IsBlob;

        /// <summary>
        /// Also reports null for a blob whose GetValue returns null, even when the wrapped field's
        /// own IsNull is false; &amp;&amp; binds before ||, so the blob test forms one term.
        /// </summary>
        public bool IsNull => m_value.IsNull || m_value.IsBlob && m_value.GetValue()==null;

        public bool IsPartOfClusteredIndex => m_value.IsPartOfClusteredIndex;

        public bool IsPartOfPrimaryKey => m_value.IsPartOfPrimaryKey;

        public bool IsValid => m_value.IsValid;

        public string Name => m_column.Name;

        public void SetBinaryStream(BinaryStream stream)
        {
            m_value.SetBinaryStream(stream);
        }

        public uint SizeInBytes => m_value.SizeInBytes;

        public string SqlServerTypeDeclaration => m_value.SqlServerTypeDeclaration;

        public DatabaseFieldType Type => m_value.Type;

        public object Accept(IFieldVisitor visitor)
        {
            // Passes the wrapper, not the wrapped field, so the visitor sees this Name and IsNull.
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
    }
}
