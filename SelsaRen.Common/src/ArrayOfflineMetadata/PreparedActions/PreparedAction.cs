/*
 * Holds one queued row change: its kind, the old values used to find the row, and the new values
 * to store.
 */
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.PreparedActions
{
    internal class PreparedAction
    {
        private readonly IField[] m_newValues;
        private readonly IField[] m_oldValues;
        /// <summary>
        /// PreparedActionCollection passes null new values for a Delete and the same array as old
        /// and new values for an Insert.
        /// </summary>
        internal PreparedAction(PreparedActionType actionType, IField[] oldValues, IField[] newValues)
        {
            m_oldValues = oldValues;
            m_newValues = newValues;
            ActionType = actionType;
        }
        public PreparedActionType ActionType { get; }
        public IField[] GetNewValues()
        {
            return m_newValues;
        }
        public IField[] GetOldValues()
        {
            return m_oldValues;
        }
        internal enum PreparedActionType
        {
            Insert,
            Delete,
            Update
        }
    }
}
