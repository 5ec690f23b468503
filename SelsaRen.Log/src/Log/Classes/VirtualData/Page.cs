/*
 * Keeps one page of filter entries in memory until Unload writes them to the page's own fixed slot
 * in a FileStream shared with other pages, then drops the list. Add, LogDataList and Unload lock
 * the page, and the first two call Load, which reads the records back when the list is gone. The
 * count stays set while the page is unloaded, so Load knows how many records to read.
 */
using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Log.Classes.VirtualData
{
    /// <summary>
    /// One page of <see cref="CachedList"/>: a fixed number of filter entries at its own place in the
    /// list's file. Unload writes the entries there and frees them; reading them loads them back.
    /// </summary>
    public class Page
    {
        /// <summary>
        /// IsFull compares against this, and DataSizeInBytes is built from it, so it also sets the
        /// size of each page's slot in the file.
        /// </summary>
        private const int ENTRIES_PER_PAGE = 8192;

        private readonly int m_index;
        private readonly FileStream m_stream;
        private List<LogDataFilterEntry> m_entries = new List<LogDataFilterEntry>();
        private int m_count;

        public Page(int index, FileStream stream)
        {
            m_index = index;
            m_stream = stream;
        }

        /// <summary>Bytes one page takes in the file.</summary>
        public static long DataSizeInBytes => (long)ENTRIES_PER_PAGE * LogDataFilterEntry.RECORD_SIZE;

        public bool IsFull => m_count >= ENTRIES_PER_PAGE;

        /// <summary>The page's entries, loaded from the file when the page was unloaded.</summary>
        public IEnumerable<LogDataFilterEntry> LogDataList
        {
            get
            {
                // Load and the copy share one lock, so a concurrent Unload cannot drop the list in
                // between, and the caller gets a copy that later calls do not change.
                lock (this)
                {
                    Load();
                    return m_entries.ToArray();
                }
            }
        }

        public void Add(LogDataFilterEntry entry)
        {
            lock (this)
            {
                Load();
                m_entries.Add(entry);
                m_count++;
            }
        }

        public void Unload()
        {
            lock (this)
            {
                // A null list means the entries are already in the file, so nothing is written.
                if (m_entries == null)
                    return;
                var buffer = new byte[DataSizeInBytes];
                using (var writer = new BinaryWriter(new MemoryStream(buffer)))
                {
                    for (int i = 0; i < m_entries.Count; i++)
                    {
                        // Each record starts at a multiple of RECORD_SIZE, the same offsets Load
                        // reads from.
                        writer.Seek(i * LogDataFilterEntry.RECORD_SIZE, SeekOrigin.Begin);
                        m_entries[i].Write(writer);
                    }
                }
                // Pages share the stream, so setting Position and writing must not interleave with
                // another page's I/O.
                lock (m_stream)
                {
                    // For example, index 3 starts at 3 * DataSizeInBytes; only m_count records are
                    // written there.
                    m_stream.Position = m_index * DataSizeInBytes;
                    m_stream.Write(buffer, 0, m_count * LogDataFilterEntry.RECORD_SIZE);
                }
                m_entries = null;
            }
        }

        private void Load()
        {
            if (m_entries != null)
                return;
            var buffer = new byte[m_count * LogDataFilterEntry.RECORD_SIZE];
            lock (m_stream)
            {
                m_stream.Position = m_index * DataSizeInBytes;
                int read = 0;
                // Read can return fewer bytes than asked for, so it loops until the buffer is
                // full.
                while (read < buffer.Length)
                    read += m_stream.Read(buffer, read, buffer.Length - read);
            }
            m_entries = new List<LogDataFilterEntry>(m_count);
            using (var reader = new BinaryReader(new MemoryStream(buffer)))
            {
                for (int i = 0; i < m_count; i++)
                {
                    reader.BaseStream.Position = i * LogDataFilterEntry.RECORD_SIZE;
                    m_entries.Add(LogDataFilterEntry.Read(reader));
                }
            }
        }
    }
}
