/*
 * Holds a SQL type's full name, its base type name and whether it allows nulls. All three are set
 * once in the constructor and are read-only afterward.
 */
namespace SelsaRen.Engine
{
    public sealed class UserSqlType
    {
        public string BaseTypeName { get; }
        public string FullTypeName { get; }

        public bool Nullable { get; }

        public UserSqlType(string fullTypeName, string baseTypeName, bool nullable)
        {
            this.FullTypeName = fullTypeName;
            this.BaseTypeName = baseTypeName;
            this.Nullable = nullable;
        }
    }
}
