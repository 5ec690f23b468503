/*
 * Holds one pending row change: its kind and its old and new field arrays, all stored as given
 * without copying.
 */
namespace SelsaRen.Common.ArrayOfflineMetadata.PreparedActions
{
    using SelsaRen.Engine;

    internal class PreparedAction
    {
	    internal enum PreparedActionType
	    {
		    Insert,
		    Delete,
		    Update
	    }

	    /// <summary>
	    /// PreparedActionCollection passes null new values for Delete and the same array as both
	    /// old and new for Insert.
	    /// </summary>
	    internal PreparedAction(PreparedActionType actionType, IField[] oldValues, IField[] newValues)
        {
            m_oldValues = oldValues;
            m_newValues = newValues;
            m_actionType = actionType;
        }

	    public PreparedActionType ActionType
	    {
		    get { return m_actionType; }
	    }

	    /// <summary>
	    /// Returns the stored array itself, so changes made through it are seen by every holder.
	    /// </summary>
	    public IField[] GetNewValues()
	    {
		    return m_newValues;
	    }
        public IField[] GetOldValues()
	    {
		    return m_oldValues;
	    }

	    private readonly IField[] m_oldValues;
	    private readonly IField[] m_newValues;
	    private readonly PreparedActionType m_actionType;

    }
}
