/*
 * Gathers log files into a new zip archive as a three-step job run through IProgressInfo. It lists
 * the *.log and crash*.txt files of the log folder, adds whatever paths the additional-logs
 * callback returns, then copies each file into its own zip entry. ProgressUpdate must be set
 * before StartWork, since every step reports through it. CancelWork may come from another thread
 * while StartWork runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Common.UI.Classes.LogFilesCollector
{
    /// <summary>
    /// Gives the paths of more log files to send along (e.g. copied from a server); null when
    /// they could not be had. Runs on the collector's worker thread.
    /// </summary>
    public delegate List<string> CollectAdditionalLogs(IProgressInfo progress);

    /// <summary>Packs the program's log files, and any additional ones, into one zip file for support.</summary>
    public class LogFilesCollector : IProgressInfo
    {
        readonly string m_logFolder;
        readonly CollectAdditionalLogs m_additionalLogs;
        readonly string m_zipFileName;
        /// <summary>
        /// Written by CancelWork on another thread and read before each file, so volatile; a cancel
        /// stops before the next file and leaves a zip holding the entries copied so far.
        /// </summary>
        volatile bool m_canceled;

        public LogFilesCollector(string logFolder, CollectAdditionalLogs additionalLogs, string zipFileName)
        {
            m_logFolder = logFolder;
            m_additionalLogs = additionalLogs;
            m_zipFileName = zipFileName;
        }

        /// <summary>How many files went into the zip file.</summary>
        public int FileCount { get; private set; }

        public IProgressUpdate ProgressUpdate { get; set; }

        public List<string> InitializeSteps() => new List<string> { "Collecting application logs", "Collecting server logs", "Compressing log files" };

        public bool StartWork()
        {
            ProgressUpdate.StartStep(0);
            var files = new List<string>();
            if (!string.IsNullOrEmpty(m_logFolder) && Directory.Exists(m_logFolder))
            {
                files.AddRange(Directory.GetFiles(m_logFolder, "*.log"));
                files.AddRange(Directory.GetFiles(m_logFolder, "crash*.txt"));
            }

            // The second StartStep(0) moves on to the server-logs step with no sub-step count; a
            // null list from the callback adds nothing.
            ProgressUpdate.StartStep(0);
            if (m_additionalLogs != null)
                files.AddRange(m_additionalLogs(this) ?? new List<string>());

            // The compressing step has one sub-step per file; SetProgress(-1) below advances it by
            // one after each file, whether it was copied or not.
            ProgressUpdate.StartStep(files.Count);
            if (File.Exists(m_zipFileName))
                File.Delete(m_zipFileName);
            using (ZipArchive zip = ZipFile.Open(m_zipFileName, ZipArchiveMode.Create))
            {
                var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (string file in files)
                {
                    if (m_canceled)
                        break;
                    string name = Path.GetFileName(file);
                    // Entry names must be unique regardless of case: a second "app.log" becomes
                    // "app_1.log" and a third "app_2.log", with i rising until Add succeeds.
                    for (int i = 1; !names.Add(name); i++)
                        name = Path.GetFileNameWithoutExtension(file) + "_" + i + Path.GetExtension(file);
                    try
                    {
                        // The current log is still being written: read it shared.
                        using (var source = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        using (Stream target = zip.CreateEntry(name).Open())
                            source.CopyTo(target);
                        FileCount++;
                    }
                    catch (IOException ex)
                    {
                        Logger.Warning("Log file {0} not collected: {1}", file, ex.Message);
                    }
                    ProgressUpdate.SetProgress(-1);
                }
            }
            // False when cancelled, even though the zip file exists with what was collected.
            return !m_canceled;
        }

        public void CancelWork()
        {
            m_canceled = true;
        }
    }
}
