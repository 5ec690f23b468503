/*
 * Queues row changes in call order and, when a delete or update is added, reports whether its old
 * key matches no queued insert. The key test uses a RowPredicate that ArrayTable must install
 * through SetRowPredicate; without one every lookup misses. ArrayTable enumerates the queue in
 * ExecutePrepared and then clears it.
 */
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.PreparedActions
{
    internal class PreparedActionCollection : IEnumerable<PreparedAction>
    {
        private readonly List<PreparedAction> m_actions = new List<PreparedAction>();
        private RowPredicate m_rowPredicate;
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        public IEnumerator<PreparedAction> GetEnumerator()
        {
            return m_actions.GetEnumerator();
        }
        public void Clear()
        {
            m_actions.Clear();
        }
        /// <summary>
        /// The delete is queued first, but FindInsertAction looks only at inserts, so it cannot
        /// match itself. A true result tells ArrayTable that no queued insert supplies this key.
        /// </summary>
        internal bool AddDeleteAction(IField[] values)
        {
            m_actions.Add(new PreparedAction(PreparedAction.PreparedActionType.Delete, values, null));
            return FindInsertAction(values) < 0;
        }
        internal bool AddInsertAction(IField[] values)
        {
            // Old and new values are the same array, so ExecutePrepared finds and replaces any row
            // that already has this key. The result is always false.
            m_actions.Add(new PreparedAction(PreparedAction.PreparedActionType.Insert, values, values));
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
        /// <summary>
        /// Overwrites the shared predicate's origin values with these fields, then scans for a
        /// queued insert whose new values equal them on every key column. It returns 1 on a hit and
        /// -1 on a miss or when no predicate is set.
        /// </summary>
        private int FindInsertAction(IField[] values)
        {
            if (m_rowPredicate == null)
            {
                return -1;
            }
            m_rowPredicate.OriginValues = ArrayTable.ConvertToValues(values);
            foreach (PreparedAction action in m_actions)
            {
                if (action.ActionType == PreparedAction.PreparedActionType.Insert &&
                    m_rowPredicate.IsTrue(action.GetNewValues()))
                {
                    return 1;
                }
            }
            return -1;
        }
    }
}
