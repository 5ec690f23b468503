/*
 * Describes one column of an in-memory array table: name, id, full type declaration, database
 * field type and the derived ColumnType, all fixed at construction. Its one computed flag,
 * IsConvertToSqlString, tells ValueField.ConvertValue whether a string value of this column is
 * wrapped in SqlString. The second constructor turns any IColumn into this form and derives
 * ColumnType from the field type through OfflineDataReaderHelper.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Engine;


namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    internal class ArrayColumn : IColumn
    {
        private readonly bool m_isConvertToSqlString;
        private readonly ColumnType m_columnType;
        private readonly DatabaseFieldType m_databaseFieldType;
        private readonly int m_id;
        private readonly string m_name;
        private readonly string m_fullTypeName;

        internal ArrayColumn(string name, int id, string fullTypeName, DatabaseFieldType databaseFieldType, ColumnType columnType)
        {
            m_name = name;
            m_id = id;
            m_fullTypeName = fullTypeName;
            m_columnType = columnType;
            m_databaseFieldType = databaseFieldType;
            // This is an ordinal, case-sensitive prefix test on the type text. "char(10)" sets the
            // flag, while "varchar(10)", "nchar(5)" and "CHAR(3)" leave it false. A null
            // fullTypeName throws NullReferenceException here.
            if (fullTypeName.StartsWith("char", StringComparison.Ordinal))
            {
                m_isConvertToSqlString = true;
            }
        }

        /// <summary>
        /// Copies name, id, type declaration and field type from an existing column. ColumnType is
        /// derived from column.Type, so the two type fields stay consistent with each other.
        /// </summary>
        internal ArrayColumn(IColumn column)
            :this(column.Name, column.Id, column.FullTypeDeclaration,  column.Type, OfflineDataReaderHelper.GetColumnType(column.Type))
        {
        }

        public bool IsConvertToSqlString
        {
            get { return m_isConvertToSqlString; }
        }
        public bool IsFileStream
        {
            get { throw new NotImplementedException(); }
        }
        public bool IsComputed
        {
            get { throw new NotImplementedException(); }
        }
        public bool IsPartOfClusteredIndex
        {
            get { throw new NotImplementedException(); }
        }
        public bool IsPartOfPrimaryKey
        {
            get { throw new NotImplementedException(); }
        }
        public ColumnType ColumnType
        {
            get { return m_columnType; }
        }
        public DatabaseFieldType Type
        {
            get { return m_databaseFieldType; }
        }
        public int CollationId
        {
            get { throw new NotImplementedException(); }
        }
        public int Id
        {
            get { return m_id; }
        }
        public int Length
        {
            get { throw new NotImplementedException(); }
        }
        public int MinLength
        {
            get { throw new NotImplementedException(); }
        }
        public int Precision
        {
            get { throw new NotImplementedException(); }
        }
        public int Scale
        {
            get { throw new NotImplementedException(); }
        }
        public int TableOwnerId
        {
            get { throw new NotImplementedException(); }
        }
        public int TypeId
        {
            get { throw new NotImplementedException(); }
        }
        public int UserTypeId
        {
            get { throw new NotImplementedException(); }
        }
        public string CollationName
        {
            get { throw new NotImplementedException(); }
        }
        public string FullTypeDeclaration
        {
            get { return m_fullTypeName; }
        }
        public string Name
        {
            get { return m_name; }
        }

        public override string ToString()
        {
            // Joins name and type declaration with one space; for example, name "Id" with type
            // "int" gives "Id int". Invariant culture keeps the text the same in every locale.
            return String.Format(CultureInfo.InvariantCulture, "{0} {1}", m_name, m_fullTypeName);
        }
    }
}
