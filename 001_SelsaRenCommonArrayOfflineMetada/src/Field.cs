/*
 * Wraps another IField together with an ArrayColumn so that a value can be shown under the array
 * column's name. The members forward to the wrapped field: type, size, key flags, streams, value,
 * SQL text and comparisons. Only Name comes from the column, and IsNull adds a blob rule on top of
 * the wrapped field's own flag. Equality and ordering are exactly those of the wrapped field, so
 * the wrapper compares like the value it holds.
 */
using System;
using SelsaRen.Engine;
using SelsaRen.Common.ArrayOfflineMetadata.Types;

namespace SelsaRen.Common.ArrayOfflineMetadata
{
    sealed internal class Field : IField
    {
        private readonly IField m_value;
        private readonly ArrayColumn m_column;

        internal Field(IField value, ArrayColumn column)
        {
            m_value = value;
            m_column = column;
        }

        public bool IsNull
        {
            // The field is null when the wrapped field says so, or when it is a blob whose
            // GetValue returns null; short-circuit evaluation means the value is fetched only for
            // blobs.
            get { return (m_value.IsNull || (m_value.IsBlob && (m_value.GetValue() == null))); }
        }
        public bool IsBlob
        {
            get { return m_value.IsBlob; }
        }
        public string Name
        {
            // The name comes from the column given to this wrapper, not from the wrapped field,
            // which is how the wrapper renames a value; Column below, by contrast, is still the
            // wrapped field's column.
            get { return m_column.Name; }
        }
        public uint SizeInBytes
        {
            get { return m_value.SizeInBytes; }
        }
        public string SqlServerTypeDeclaration
        {
            get { return m_value.SqlServerTypeDeclaration; }
        }
        public string FullTypeDeclaration
        {
            get { return m_value.FullTypeDeclaration; }
        }
        public DatabaseFieldType Type
        {
            get { return m_value.Type; }
        }
        public int ColumnId
        {
            get { return m_value.ColumnId; }
        }
        public IColumn Column
        {
            get { return m_value.Column; }
        }
        public bool IsPartOfPrimaryKey
        {
            get { return m_value.IsPartOfPrimaryKey; }
        }
        public bool IsPartOfClusteredIndex
        {
            get { return m_value.IsPartOfClusteredIndex; }
        }
        public bool IsValid
        {
            get { return m_value.IsValid; }
        }

        public BinaryStream GetBinaryStream()
        {
            return m_value.GetBinaryStream();
        }
        public IAsyncResult BeginGetBinaryStream()
        {
            return m_value.BeginGetBinaryStream();
        }
        public BinaryStream EndGetBinaryStream(IAsyncResult asyncResult)
        {
            return m_value.EndGetBinaryStream(asyncResult);
        }
        public void SetBinaryStream(BinaryStream stream)
        {
            m_value.SetBinaryStream(stream);
        }
        public object GetValue()
        {
            return m_value.GetValue();
        }
        public string GetValueAsSqlString()
        {
            return m_value.GetValueAsSqlString();
        }

        public object Clone()
        {
            // The clone shares the same wrapped field and column references.
            return new Field(m_value, m_column);
        }
        public object Accept(IFieldVisitor visitor)
        {
            // The wrapper itself, not the wrapped field, is passed to the visitor.
            return VisitorPatternHelper.AcceptVisitor(this, visitor);
        }

        public override bool Equals(object obj)
        {
            IField field = obj as IField;
            // Any object that is not an IField, including null, is unequal; otherwise the IField
            // overload decides.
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
        #region IEquatable<IField> Members
        public bool Equals(IField other)
        {
            // Equality and both comparisons require the wrapped field to implement
            // IEquatable<IField> or IComparable, and the casts throw InvalidCastException
            // otherwise.
            return ((IEquatable<IField>)m_value).Equals(other);
        }
        #endregion
        #region IComparable<IField> Members
        public int CompareTo(IField other)
        {
            return ((IComparable<IField>)m_value).CompareTo(other);
        }
        #endregion
        #region IComparable Members
        public int CompareTo(object obj)
        {
            return ((IComparable)m_value).CompareTo(obj);
        }
        #endregion
    }
}
