/*
 * Output file kinds, with Xml at 0 and the rest numbered consecutively through BaDatabase at 12.
 */
namespace SelsaRen.Log.Classes
{
    public enum FileType : int
    {
        Xml = 0,
        Csv,
        Sql,
        Undo,
        Redo,
        Html,
        Bulk,
        BaXml,
        BaHtml,
        BaSql,
        BaBulk,
        Database,
        BaDatabase
    }
}
