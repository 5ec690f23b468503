/*
 * Queues pending row changes in the order they are added. For deletes and updates, it reports
 * whether no insert already in the queue matches the affected row. Matching uses a RowPredicate
 * set beforehand through SetRowPredicate, and without one no insert is ever found.
 */
namespace SelsaRen.Common.ArrayOfflineMetadata.PreparedActions
{
    using System.Collections;
    using System.Collections.Generic;
    using SelsaRen.Engine;
    using Types;

    internal class PreparedActionCollection : IEnumerable<PreparedAction>
    {
        private readonly List<PreparedAction> m_actions = new List<PreparedAction>();
        /// <summary>
        /// Shared by all lookups, and each lookup overwrites its OriginValues.
        /// </summary>
        private RowPredicate m_rowPredicate;

        public void Clear()
        {
            m_actions.Clear();
        }

        public IEnumerator<PreparedAction> GetEnumerator()
        {
            return m_actions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal bool AddDeleteAction(IField[] values)
        {
            m_actions.Add(new PreparedAction(PreparedAction.PreparedActionType.Delete,values, null));
            // The delete is queued before the search, but only Insert actions are examined, so it
            // cannot match itself; the result is true when no queued insert matches.
            return FindInsertAction(values) < 0;
        }

        internal bool AddInsertAction(IField[] values)
        {
            m_actions.Add(new PreparedAction(PreparedAction.PreparedActionType.Insert, values, values));
            // Always false, because inserts are never checked against other actions.
            return false;
        }

        internal bool AddUpdateAction(IField[] oldValues, IField[] newValues)
        {
            m_actions.Add(new PreparedAction(PreparedAction.PreparedActionType.Update, oldValues, newValues));
            return FindInsertAction(oldValues) < 0;
        }

        internal void SetRowPredicate(RowPredicate value)
        {
            m_rowPredicate = value;
        }

        private int FindInsertAction(IField[] values)
        {
            if (m_rowPredicate == null)
            {
                return -1;
            }
            // The searched fields go through ArrayTable.ConvertToValues, and each queued insert's
            // new values are then tested against them.
            m_rowPredicate.OriginValues = ArrayTable.ConvertToValues(values);
            foreach (var action in m_actions)
            {
                if (action.ActionType == PreparedAction.PreparedActionType.Insert)
                {
                    if (m_rowPredicate.IsTrue(action.GetNewValues()))
                    {
                        // Callers only test the sign: 1 means a match and -1 means none.
                        return 1;
                    }
                }
            }
            return -1;
        }
    }
}
