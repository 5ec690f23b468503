// Part of the stand-in for the native log-reading core: its statistics monitor and its check of log sources.
using System;
using System.IO;
using SelsaRen.EngineCore;

namespace SelsaRen.Engine
{
    /// <summary>Asks the program to log its statistics when the core logs its own (at the end of a reading pass).</summary>
    public static class DotNetStatisticsMonitor
    {
        public static event Action OnLogStatistics;

        public static void LogStatistics()
        {
            OnLogStatistics?.Invoke();
        }
    }

    public static class EngineUtility
    {
        /// <summary>Throws CannotAccessLogSourceException when the source cannot be read: its file is missing or is
        /// not in the stand-in server's format; the online log is the database's own file.</summary>
        public static void CheckSource(Database database, SourceType type, string fileName)
        {
            string path = type == SourceType.Online && database != null ? database.FilePath : fileName;
            try
            {
                LogFile.Read(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is LogFileFormatException || e is ArgumentException)
            {
                throw new CannotAccessLogSourceException(path);
            }
        }
    }
}
