/*
 * Holds a table's id, schema and name, and whether it is a system table or a view. The holder is
 * immutable and prints the bracketed full name.
 */
using System;
using System.Reflection;

namespace SelsaRen.Engine
{
    /// <summary>A table's id and names, and whether it is a system table or a view.</summary>
    [Serializable]
    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public sealed class TableName
    {
        public TableName(int id, string schema, string name, bool isSystem, bool isView)
        {
            Id = id;
            Schema = schema;
            Name = name;
            IsSystem = isSystem;
            IsView = isView;
        }

        public int Id { get; }
        public string Schema { get; }
        public string Name { get; }
        public bool IsSystem { get; }
        public bool IsView { get; }

        /// <summary>[schema].[name]</summary>
        public string FullName
        {
            // Schema "dbo" with name "Orders" gives "[dbo].[Orders]", while a null or empty schema
            // gives only "[Orders]".
            get { return string.IsNullOrEmpty(Schema) ? "[" + Name + "]" : "[" + Schema + "].[" + Name + "]"; }
        }

        public override string ToString()
        {
            return FullName;
        }
    }
}
