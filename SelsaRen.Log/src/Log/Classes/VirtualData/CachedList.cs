/*
 * Stores a growing list of LogDataFilterEntry items in fixed-size pages backed by one temporary
 * file in the intermediary directory. Adding fills the last page and opens a new one when it is
 * full, unloading the previous page first; reading walks pages in order and unloads each after its
 * entries are yielded. The file is opened with DeleteOnClose, so Dispose closing the stream also
 * removes it.
 */
using SelsaRen.Engine;
using System.IO;
using System;
using System.Collections.Generic;

namespace SelsaRen.Log.Classes.VirtualData
{
    public class CachedList : IDisposable
    {
        private FileStream m_fileStream;
        private List<Page> m_pages;

        public CachedList()
        {
            var fileName = $"{Guid.NewGuid()}.index";
            var lpFileName = Path.Combine(ApplicationOptions.Instance.IntermediaryDir, fileName);
            m_pages = new List<Page>();
            // The buffer size is one page, and the GUID name keeps lists created in the same
            // directory from colliding.
            m_fileStream = new FileStream(lpFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None, Convert.ToInt32(Page.DataSizeInBytes), FileOptions.DeleteOnClose);
            AddNewPage(); //at least one page should be always there
        }

        private Page LastPage => m_pages[m_pages.Count - 1];

        public void Dispose()
        {
            if (m_fileStream != null)
            {
                m_fileStream.Close();
                m_fileStream = null;
            }
        }

        public void Add(LogDataFilterEntry entry)
        {
            if (LastPage.IsFull)
            {
                AddNewPage();
            }

            LastPage.Add(entry);
        }

        public IEnumerable<LogDataFilterEntry> GetAllEntries()
        {
            foreach (Page page in m_pages)
            {
                foreach (LogDataFilterEntry entry in page.LogDataList)
                {
                    yield return entry;
                }

                page.Unload();
            }
        }

        public IEnumerable<LogDataFilterEntry> GetAllFilteredEntries(List<Lsn> filteredList)
        {
            // The cursor only moves forward, so filteredList must hold Lsns in the order entries
            // were added; after its last Lsn matches, the walk stops.
            List<Lsn>.Enumerator cursor = filteredList.GetEnumerator();
            cursor.MoveNext();

            foreach (Page page in m_pages)
            {
                foreach (LogDataFilterEntry entry in page.LogDataList)
                {
                    if (cursor.Current == entry.Lsn)
                    {
                        yield return entry;

                        if (!cursor.MoveNext())
                        {
                            yield break;
                        }
                    }
                }

                page.Unload();
            }
        }

        private void AddNewPage()
        {
            if (m_pages.Count > 0)
            {
                LastPage.Unload(); //leave only one physical page in memory
            }

            // With two pages present the file grows to three page sizes, and the new page gets
            // index 2, the count before it is added.
            var newLen = (m_pages.Count + 1L) * Page.DataSizeInBytes;
            m_fileStream.SetLength(Convert.ToInt64(newLen));
            m_pages.Add(new Page(m_pages.Count, m_fileStream));

        }
    }
}
