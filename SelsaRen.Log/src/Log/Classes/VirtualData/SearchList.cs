using System.Collections.Generic;

namespace SelsaRen.Log.Classes.VirtualData
{
    /// <summary>
    /// Gives each name a small id (from 1; 0 stands for an unknown name), so the grid's filter entries
    /// keep ids instead of names; PrepareIndex marks the names a filter passes, for a quick check by id.
    /// </summary>
    public class SearchList
    {
        private readonly object m_lock = new object();
        private readonly Dictionary<string, ushort> m_ids = new Dictionary<string, ushort>();
        private HashSet<ushort> m_index = new HashSet<ushort>();

        /// <summary>The id of the name, given on its first Add.</summary>
        public ushort Add(string name)
        {
            lock (m_lock)
            {
                ushort id;
                if (!m_ids.TryGetValue(name ?? string.Empty, out id))
                {
                    id = (ushort)(m_ids.Count + 1);
                    m_ids.Add(name ?? string.Empty, id);
                }
                return id;
            }
        }

        /// <summary>Marks these names (and only these) as passed.</summary>
        public void PrepareIndex(List<string> names)
        {
            var index = new HashSet<ushort>();
            lock (m_lock)
            {
                foreach (string name in names)
                {
                    ushort id;
                    if (m_ids.TryGetValue(name ?? string.Empty, out id))
                        index.Add(id);
                }
            }
            m_index = index;
        }

        /// <summary>True when the name of this id was given to PrepareIndex.</summary>
        public bool IsIndexed(ushort id)
        {
            return m_index.Contains(id);
        }
    }
}
