namespace SelsaRen.Log.Classes.Data
{
    ///<summary>
    /// An object that DDL operations changed. Its Id is derived from its key, so the same object has
    /// the same Id in every session and a saved filter that excludes it by Id still finds it.
    ///</summary>
    public class DdlObject
    {
        public DdlObject(string name, string schema, OperationObjectTypeEnum objectType)
        {
            Name = name;
            Schema = schema;
            ObjectType = objectType;
            Key = CalculateKey(name, string.IsNullOrEmpty(schema) ? string.Empty : schema, objectType);
            Id = Key.GetHashCode();
        }

        public int Id { get; }

        public string Key { get; }

        public string Name { get; }

        public string Schema { get; }

        public OperationObjectTypeEnum ObjectType { get; }

        /// <summary>The key of an object: its type, schema and name, e.g. "Table:dbo.Orders".</summary>
        public static string CalculateKey(string name, string schema, OperationObjectTypeEnum objectType)
        {
            return objectType + ":" + schema + "." + name;
        }
    }
}
