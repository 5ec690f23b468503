using System;
using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Log.Gui.Classes.VirtualData
{
    /// <summary>
    /// Used for large lists of <see cref="LogDataFilterEntry"/> in memory caching of chunks to disk (index format)
    /// </summary>
    public class CachedList : IDisposable
    {
        private FileStream m_fileStream;
        private List<Page> m_pages;
        private string m_filterFilename;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:CachedList"/> class.
        /// </summary>
        public CachedList()
        {
            var filterFileName = $"{Guid.NewGuid().ToString()}.index";
            m_filterFilename = Path.Combine(LogCommon.RootOptions.IntermediaryDir, filterFileName);
            m_pages = new List<Page>();
            // DeleteOnClose removes the index file when the stream is closed, so Dispose also
            // deletes the cache. The buffer size equals one page.
            m_fileStream = new FileStream(m_filterFilename, FileMode.Create, FileAccess.ReadWrite, FileShare.None, (int)Page.DataSizeInBytes, FileOptions.DeleteOnClose);
            // The list always holds at least one page, so LastPage never indexes an empty list.
            AddNewPage();
        }

        private Page LastPage
        {
            get { return m_pages[m_pages.Count - 1]; }
        }

        /// <summary>
        /// Adds the specified entry to the list
        /// </summary>
        /// <param name="entry"><see cref="LogDataFilterEntry"/> instance</param>
        public void Add(LogDataFilterEntry entry)
        {
            if (LastPage.IsFull)
            {
                AddNewPage();
            }

            LastPage.Add(entry);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            if (m_fileStream != null)
            {
                m_fileStream.Close();
                m_fileStream = null;
            }
        }

        /// <summary>
        /// Gets all cached entries
        /// </summary>
        /// <returns>Cached entries</returns>
        public IEnumerable<LogDataFilterEntry> GetAllEntries()
        {
            foreach (var page in m_pages)
            {
                foreach (var entry in page.LogDataList)
                {
                    yield return entry;
                }
                // Each page is unloaded once it has been read, so at most one page stays in
                // memory. Stopping the enumeration early leaves the current page loaded.
                page.Unload();
            }
        }

        /// <summary>
        /// Gets all filter entries
        /// </summary>
        /// <param name="filteredList">Filtered entries</param>
        /// <returns>Filter entries</returns>
        public IEnumerable<LogDataFilterEntry> GetAllFilteredEntries(List<Lsn> filteredList)
        {
            // filteredList must be in the same order as the entries were added. Matching is a
            // single forward pass, so an Lsn that is missing or out of order stops all later
            // matches.
            var cursor = filteredList.GetEnumerator();
            cursor.MoveNext();
            foreach (var page in m_pages)
            {
                foreach (var item in page.LogDataList)
                {
                    if (cursor.Current == item.Lsn)
                    {
                        yield return item;
                        if (!cursor.MoveNext())
                        {
                            // Ending here skips Unload, so the page being read stays loaded.
                            yield break;
                        }
                    }
                }
                page.Unload();
            }
        }

        private void AddNewPage()
        {
            // The previous page is unloaded before a new one starts, so only the newest page is
            // kept in memory while adding.
            if (m_pages.Count > 0)
            {
                LastPage.Unload();
            }
            // The file grows by one page at a time. For example, with 2 pages the new length is 3
            // × DataSizeInBytes. The new page's index is the count before it is added.
            var endOfFile = (m_pages.Count + 1L) * Page.DataSizeInBytes;
            m_fileStream.SetLength(endOfFile);
            m_pages.Add(new Page(m_pages.Count, m_fileStream));
        }
    }
}
