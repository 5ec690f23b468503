/*
 * Holds the bracketed names of the change-data-capture tables in the cdc schema.
 */
namespace SelsaRen.Common.DdlAuditing.Internal
{
    internal class TableNames2008
    {
        private TableNames2008() { }
        public const string CHANGE_TABLES = "[cdc].[change_tables]";
        public const string CAPTURED_COLUMNS = "[cdc].[captured_columns]";
    }
}
