/*
 * Output kinds for results, each pinned to an explicit number so reordering members keeps the
 * stored values.
 */
namespace SelsaRen.Log.Gui.Classes
{
    public enum FileType
    {
        Xml = 0,
        Csv = 1,
        Sql = 2,
        Undo = 3,
        Redo = 4,
        Html = 5,
        Bulk = 6,
        BaXml = 7,
        BaHtml = 8,
        BaSql = 9,
        BaBulk = 10,
        Database = 11,
        BaDatabase = 12
    };
}
