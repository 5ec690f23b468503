using System;
using System.Collections.Generic;

namespace SelsaRen.Common
{
	/// <summary>
	/// Somewhat generic cache, optimized for efficient lookups of cached objects. The
	/// cache can be configured to have a fixed maximum capacity and will throw out old
	/// cached objects according to a LRU replacement strategy.
	/// </summary>
	/// <typeparam name="TKeyType">Type of key for an lement added to cache used for identify that element.</typeparam>
	/// <typeparam name="TObjectType">Type of element aded to cache.</typeparam>
	public class ObjectCache<TKeyType, TObjectType>
	{
		private struct CacheEntry
		{
			public TObjectType m_value;
			public TKeyType m_key;
		}

		/// <summary>
		/// Construct a new instance for the specified maximum cache size.
		/// </summary>
		public ObjectCache(int cacheSize)
		{
			m_cacheSize = cacheSize;
		}

		/// <summary>
		/// Gets whether the cache is full, i.e. if the number of cached objects equals the maximum cache size.
		/// </summary>
		public bool IsFull
		{
			get
			{
				// A cache built with size 0 never holds entries, so it never reports full unless
				// its entry count is also 0.
				return m_cacheSize == m_entries.Count;
			}
		}

		/// <summary>
		/// Gets the current number of cache entries, i.e. elements added to the cache.
		/// </summary>
		public int Count
		{
			get
			{
				return m_entries.Count;
			}
		}

		/// <summary>
		/// Generic method for adding a new element to the cache. The key is used to perform 
		/// lookups of the value using <see cref="Query"/> method
		/// </summary>
		public void Add(TKeyType key, TObjectType value)
		{
			lock (m_monitor)
			{
				// Size zero turns the cache off: adds are ignored and every query misses.
				if (m_cacheSize == 0)
					return;

				// The oldest entry is evicted before the duplicate check in AddEntry, so adding a
				// key that is already cached to a full cache still drops an entry.
				if (m_entries.Count >= m_cacheSize)
					RemoveOldestEntry();

				AddEntry(key, value);
			}
		}

		/// <summary>
		/// Flushes the cache, that is removes all elements from the cache.
		/// </summary>
		public void Flush()
		{
			lock (m_monitor)
			{
				m_entries = new LinkedList<CacheEntry>();
				m_keyIndex = new Dictionary<TKeyType, LinkedListNode<CacheEntry>>();
			}
		}

		/// <summary>
		/// Generic lookup method. If the cache holds a value cached for the key then that value
		/// is returned through the out parameter and the lookup itself returns true. Otherwise,
		/// the lookup returns false to indicate that the cache did not hold a value for the key.
		/// The out parameter is undefined in this case.
		/// </summary>
		public bool Query(TKeyType key, out TObjectType value)
		{
			LinkedListNode<CacheEntry> entry;

			lock (m_monitor)
			{
				// A hit moves the entry to the front, which is what makes eviction least recently
				// used rather than first in first out.
				if (m_keyIndex.TryGetValue(key, out entry))
					SetAsNewestEntry(entry);
				else
				{
					++m_missCounter;
					value = default(TObjectType);
					return false;
				}
			}

			// The entry is read after the lock is released; the node's value is a copied struct,
			// so a later eviction does not change what is returned.
			value = entry.Value.m_value;
			// The hit counter is updated outside the lock, so concurrent hits can lose increments.
			++m_hitCounter;
			return true;
		}

		/// <summary>
		/// Method for removing an entry from the cache.
		/// </summary>
		public void Remove(TKeyType key)
		{
			lock (m_monitor)
			{
				if (m_cacheSize == 0)
					return;

				LinkedListNode<CacheEntry> entry;
				if (!m_keyIndex.TryGetValue(key, out entry))
					return;

				++m_removeCounter;

				m_entries.Remove(entry);
				m_keyIndex.Remove(key);
			}
		}

		/// <summary>
		/// Helper function for adding elements in the cache.
		/// </summary>
		private void AddEntry(TKeyType key, TObjectType value)
		{
			LinkedListNode<CacheEntry> existingEntry;
			if (m_keyIndex.TryGetValue(key, out existingEntry))
			{
				// A duplicate add keeps the old value and only refreshes its position; the new
				// value is discarded.
				++m_addDuplicateCounter;

				SetAsNewestEntry(existingEntry);
				return;
			}

			CacheEntry entry = new CacheEntry();
			entry.m_key = key;
			entry.m_value = value;

			existingEntry = m_entries.AddFirst(entry);
			m_keyIndex.Add(key, existingEntry);

			++m_addCounter;
		}

		/// <summary>
		/// Method for removing the oldest element from cache, the element that
		/// was least recently added or queried for.
		/// </summary>
		private void RemoveOldestEntry()
		{
			// The key is read from the last node before that node is removed; with no entries,
			// Last is null and this throws.
			m_keyIndex.Remove(m_entries.Last.Value.m_key);
			m_entries.RemoveLast();
			++m_popCounter;
		}

		/// <summary>
		/// Helper function for moving an element to the front of the cache.
		/// </summary>
		private void SetAsNewestEntry(LinkedListNode<CacheEntry> node)
		{
			m_entries.Remove(node);
			// Re-adding the value creates a new node, so the index must be updated to point at it
			// or later lookups would reach a detached node.
			node = m_entries.AddFirst(node.Value);
			m_keyIndex[node.Value.m_key] = node;
		}

		
		// Number of times an object was added
		private int m_addCounter;

		// Number of times an object was added although it already existed in the cache
		private int m_addDuplicateCounter;

		// Size of cache
		private int m_cacheSize;

		// Key index
		private Dictionary<TKeyType, LinkedListNode<CacheEntry>> m_keyIndex = 
			new Dictionary<TKeyType, LinkedListNode<CacheEntry>>();

		// Number of times a cache hit occurred
		private int m_hitCounter;

		// Nodes in cache
		private LinkedList<CacheEntry> m_entries = new LinkedList<CacheEntry>();

		// Number of times a cache miss occurred
		private int m_missCounter;

		// Monitor
		private object m_monitor = new object();

		// Number of times an object was popped from the cache
		private int m_popCounter;

		// Number of times an object was removed
		private int m_removeCounter;
	}

}
