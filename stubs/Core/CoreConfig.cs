// Part of the stand-in for the native log-reading core (assembly "SelsaRen.LogCore"): its configuration
// and its log file.
using System;
using System.IO;

namespace SelsaRen.Log
{
    /// <summary>Levels of the core's log; each equals SelsaRen.Common.Logging.LoggingLevel of the same name.</summary>
    public enum LogMessageLevel
    {
        All = 0,
        Fatal = 1,
        Error = 2,
        Warn = 3,
        Info = 4,
        Debug = 5,
        Trace = 6
    }

    public class CoreConfig
    {
        public class LoggingConfiguration
        {
            public bool loggingEnabled;
            public long maximumLogSize;
            public int maximumNumberOfLogBackups;
            public string logFolder;
            public string logFileName;
            public bool useInterprocessLogger;
            public string additionalHeaderInfo;
        }

        protected CoreConfig()
        {
        }

        internal static LoggingConfiguration Logging { get; private set; }

        /// <summary>Folder for the core's intermediate files.</summary>
        public static string IntermediateFilesPath { get; private set; } = Path.GetTempPath();

        public static void ConfigureLogging(LoggingConfiguration configuration)
        {
            Logging = configuration;
        }

        public static void ConfigureIntermediateFilesPath(string path)
        {
            IntermediateFilesPath = path;
        }
    }

    /// <summary>The core's log: writes each message to the file that CoreConfig.ConfigureLogging names, rolling it over at its size limit.</summary>
    public class CoreLog
    {
        private readonly object m_lock = new object();

        public void Message(LogMessageLevel level, string message)
        {
            var config = CoreConfig.Logging;
            if (config == null || !config.loggingEnabled || string.IsNullOrEmpty(config.logFolder))
                return;
            lock (m_lock)
            {
                Directory.CreateDirectory(config.logFolder);
                string path = Path.Combine(config.logFolder, config.logFileName);
                if (config.maximumLogSize > 0 && File.Exists(path) && new FileInfo(path).Length > config.maximumLogSize)
                    RollOver(path, config.maximumNumberOfLogBackups);
                File.AppendAllText(path, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2,-5} {3}{4}",
                    DateTime.Now, config.additionalHeaderInfo, level, message, Environment.NewLine));
            }
        }

        private static void RollOver(string path, int backups)
        {
            for (int i = backups; i >= 1; i--)
            {
                string from = i == 1 ? path : path + "." + (i - 1);
                string to = path + "." + i;
                if (!File.Exists(from))
                    continue;
                File.Delete(to);
                File.Move(from, to);
            }
            File.Delete(path);
        }
    }
}

namespace SelsaRen.Engine
{
    public static partial class CoreEngineer
    {
        public static CoreLog Log { get; } = new CoreLog();
    }
}
