namespace SelsaRen.Log.Classes.Data
{
    ///<summary>
    /// A table the grid filter passes, kept by id with its schema and name so the filter can be saved.
    ///</summary>
    public class TableNameWrapper
    {
        public TableNameWrapper()
        {
        }

        public TableNameWrapper(SelsaRen.Engine.TableName tableName)
        {
            Id = tableName.Id;
            Schema = tableName.Schema;
            Name = tableName.Name;
        }

        public int Id { get; set; }

        public string Schema { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Schema) ? Name : Schema + "." + Name;
        }
    }
}
