/*
 * Describes one column of an in-memory array table: its name, id, type declaration, engine field
 * type and script column type. It also carries a flag that tells value conversion to wrap variant
 * values as SQL strings. It can be built from explicit values or copied from any engine column.
 */
using System.Globalization;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.Scripting.Types;
using IColumn = SelsaRen.Engine.IColumn;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    internal class ArrayColumn : IColumn
    {
        internal ArrayColumn(string name, int id, string fullTypeName, Engine.DatabaseFieldType databaseFieldType, ColumnType columnType)
        {
            Name = name;
            Id = id;
            FullTypeDeclaration = fullTypeName;
            ColumnType = columnType;
            Type = databaseFieldType;

            // Ordinal, case-sensitive prefix test: "char(10)" sets the flag, while "varchar(10)",
            // "nchar(10)" and "CHAR(10)" do not. A null fullTypeName throws here.
            if (fullTypeName.StartsWith("char", System.StringComparison.Ordinal))
            {
                IsConvertToSqlString = true;
            }
        }

        /// <summary>
        /// Copies the source column's values and derives the script column type from its engine
        /// field type through OfflineDataReaderHelper.GetColumnType.
        /// </summary>
        internal ArrayColumn(Engine.IColumn column):
            this (
            column.Name,
            column.Id,
            column.FullTypeDeclaration,
            column.Type,
            OfflineDataReaderHelper.GetColumnType(column.Type))
        {
        }

        /// <summary>
        /// Set once at construction; ValueField.GetValue chooses its conversion from it.
        /// </summary>
        public ColumnType ColumnType { get;  }

        /// <summary>
        /// Read by ValueField.ConvertValue: when true, a Variant column's value is cast to string
        /// and returned as SqlString.
        /// </summary>
        public bool IsConvertToSqlString { get; }
        #region NotImplemented
        public int CollationId
        {
            get { throw new System.NotImplementedException(); }
        }

        public string CollationName
        {
            get { throw new System.NotImplementedException(); }
        }

        public string FullTypeDeclaration { get; }

        public int Id { get; }

        public bool IsComputed
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsFileStream
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsPartOfClusteredIndex
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsPartOfPrimaryKey
        {
            get { throw new System.NotImplementedException(); }
        }

        public int Length
        {
            get { throw new System.NotImplementedException(); }
        }

        public int MinLength
        {
            get { throw new System.NotImplementedException(); }
        }

        public string Name { get;  }

        public int Precision
        {
            get { throw new System.NotImplementedException(); }
        }

        public int Scale
        {
            get { throw new System.NotImplementedException(); }
        }

        public int TableOwnerId
        {
            get { throw new System.NotImplementedException(); }
        }

        public Engine.DatabaseFieldType Type { get;  }

        public int TypeId
        {
            get { throw new System.NotImplementedException(); }
        }

        public int UserTypeId
        {
            get { throw new System.NotImplementedException(); }
        }
        #endregion

        /// <summary>
        /// Produces the name and type declaration separated by a space, for example "Id int",
        /// independent of the current culture.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1}", Name, FullTypeDeclaration);
        }
    }
}
