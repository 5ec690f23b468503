/*
 * Reads a row's field at a fixed column id and passes its value through
 * OfflineDataReaderHelper.GetValue before returning it.
 */
namespace SelsaRen.Common.ArrayOfflineMetadata.CorrectNotFullData
{
	using SelsaRen.Common.OfflineMetadata.Helpers;
	using SelsaRen.Engine;

	internal class ReferencedColumn : IReferencedColumn
    {
        private readonly int m_columnId;
	    public ReferencedColumn(int columnId)
        {
	        m_columnId = columnId;
        }
	    /// <summary>
	    /// ReferencedData maps this id to a table index when it builds its search predicate.
	    /// </summary>
	    public int ColumnId
	    {
		    get
		    {
			    return m_columnId;
		    }
	    }

	    public virtual object GetValue(IRow row)
        {
	        return OfflineDataReaderHelper.GetValue(row[ColumnId].GetValue());
        }
    }
}
