/*
 * Keeps up to a fixed number of key/value pairs and evicts the least recently used pair when a new
 * one is added to a full cache. A linked list holds entries from newest at the head to oldest at
 * the tail. A dictionary maps each key to its list node, so lookups, moves and removals need no
 * list search. Add, Flush, Query and Remove take the same private lock. Because Query moves a hit
 * to the head, eviction follows recent use.
 */
using System.Collections.Generic;

namespace SelsaRen.Common
{
    public class ObjectCache<TKeyType, TObjectType>
    {
        private int m_cacheSize;
        /// <summary>
        /// Ordered from newest (First) to oldest (Last); RemoveOldestEntry takes from the tail.
        /// </summary>
        private LinkedList<CacheEntry> m_entries = new LinkedList<CacheEntry>();
        /// <summary>
        /// Must hold exactly the nodes in m_entries, one per key; each change to one collection is
        /// paired with the same change to the other.
        /// </summary>
        private Dictionary<TKeyType, LinkedListNode<CacheEntry>> m_keyIndex = new Dictionary<TKeyType, LinkedListNode<CacheEntry>>();
        private object m_monitor = new object();

        public int Count
        {
            get { return this.m_entries.Count; }
        }

        public bool IsFull
        {
            // Tested with equality, so it is true only when Count equals the size given to the
            // constructor.
            get { return (this.m_cacheSize == this.m_entries.Count); }
        }

        public ObjectCache(int cacheSize)
        {
            this.m_cacheSize = cacheSize;
        }

        public void Add(TKeyType key, TObjectType value)
        {
            lock (this.m_monitor)
            {
                // A size of zero turns the cache off: nothing is stored, so Query always misses.
                if (this.m_cacheSize == 0)
                {
                    return;
                }

                // Makes room before inserting: with a size of 2 holding A (newest) and B, adding C
                // evicts B and leaves C, A.
                if (this.m_entries.Count >= this.m_cacheSize)
                {
                    RemoveOldestEntry();
                }

                AddEntry(key, value);
            }
        }

        public void Flush()
        {
            lock (this.m_monitor)
            {
                // Both collections are replaced together under the lock, so they stay in step.
                this.m_entries = new LinkedList<CacheEntry>();
                this.m_keyIndex = new Dictionary<TKeyType, LinkedListNode<CacheEntry>>();
            }
        }

        public bool Query(TKeyType key, out TObjectType value)
        {
            LinkedListNode<CacheEntry> node;

            lock (this.m_monitor)
            {
                // A miss returns false, with value set to the type's default.
                if (!this.m_keyIndex.TryGetValue(key, out node))
                {
                    value = default(TObjectType);
                    return false;
                }

                // A hit becomes the newest entry, so it is the last to be evicted.
                SetAsNewestEntry(node);
            }

            // SetAsNewestEntry unlinked this node but it still carries the entry, so the value can
            // be read after the lock is released.
            value = node.Value.m_value;
            return true;
        }

        public void Remove(TKeyType key)
        {
            lock (this.m_monitor)
            {
                if (this.m_cacheSize == 0)
                {
                    return;
                }

                LinkedListNode<CacheEntry> node;
                if (!this.m_keyIndex.TryGetValue(key, out node))
                {
                    return;
                }

                // Unlinks the node and drops its key together, so the list and the index stay
                // matched.
                this.m_entries.Remove(node);
                this.m_keyIndex.Remove(key);
            }
        }

        private void AddEntry(TKeyType key, TObjectType value)
        {
            LinkedListNode<CacheEntry> node;

            // An existing key is only moved to the head; the entry already stored for it stays in
            // place.
            if (this.m_keyIndex.TryGetValue(key, out node))
            {
                SetAsNewestEntry(node);
            }
            else
            {
                CacheEntry cacheEntry = new CacheEntry();
                cacheEntry.m_key = key;
                cacheEntry.m_value = value;

                // New entries go to the head as the newest.
                node = this.m_entries.AddFirst(cacheEntry);
                this.m_keyIndex.Add(key, node);
            }
        }

        private void RemoveOldestEntry()
        {
            // The tail is the least recently added or queried entry; its key is read before the
            // node is removed so the index entry can be dropped too.
            TKeyType key = this.m_entries.Last.Value.m_key;
            this.m_entries.RemoveLast();
            this.m_keyIndex.Remove(key);
        }

        private void SetAsNewestEntry(LinkedListNode<CacheEntry> node)
        {
            // The node is unlinked and its value is re-added at the head as a new node, so the
            // index is pointed at that new node.
            this.m_entries.Remove(node);
            node = this.m_entries.AddFirst(node.Value);
            this.m_keyIndex[node.Value.m_key] = node;
        }

        /// <summary>
        /// Value type holding one pair; each list node stores its own copy.
        /// </summary>
        private struct CacheEntry
        {
            public TKeyType m_key;
            public TObjectType m_value;
        }
    }
}
