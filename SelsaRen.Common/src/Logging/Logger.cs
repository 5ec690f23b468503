/*
 * Routes log messages: Log filters by level, formats the message, then gives it to the
 * MessageLogged subscribers when there are any, and otherwise appends a timestamped line to a
 * file. Level, LogFolder and LogFileName are static settings shared by the whole process.
 */
using System;
using System.IO;

namespace SelsaRen.Common.Logging
{
    /// <summary>Message levels; each equals the engine's LogMessageLevel of the same name.</summary>
    public enum LoggingLevel
    {
        /// <summary>
        /// All is zero and lifts the level filter, so every message passes; Verbose is another name
        /// for Trace.
        /// </summary>
        All = 0,
        Fatal = 1,
        Error = 2,
        Warn = 3,
        Info = 4,
        Debug = 5,
        Trace = 6,
        /// <summary>Every message (the log program's setting).</summary>
        Verbose = Trace
    }

    public delegate void MessageLoggedHandler(LoggingLevel level, string message);

    /// <summary>
    /// The program's logger: hands each message at or above <see cref="Level"/> to <see cref="MessageLogged"/>,
    /// or, when nobody listens, appends it to LogFolder\LogFileName.
    /// </summary>
    public static class Logger
    {
        private static readonly object s_lock = new object();

        public static event MessageLoggedHandler MessageLogged;

        public static LoggingLevel Level { get; set; } = LoggingLevel.Info;
        public static string LogFolder { get; set; }
        public static string LogFileName { get; set; }

        public static void Fatal(string format, params object[] args) => Log(LoggingLevel.Fatal, format, args);
        public static void Error(string format, params object[] args) => Log(LoggingLevel.Error, format, args);
        public static void Warning(string format, params object[] args) => Log(LoggingLevel.Warn, format, args);
        public static void Info(string format, params object[] args) => Log(LoggingLevel.Info, format, args);
        public static void Debug(string format, params object[] args) => Log(LoggingLevel.Debug, format, args);

        public static void Exception(Exception ex)
        {
            // The exception goes in as an argument, so braces in its text are not read as format
            // items.
            Log(LoggingLevel.Error, "{0}", new object[] { ex });
        }

        private static void Log(LoggingLevel level, string format, object[] args)
        {
            // Lower numbers are more severe: with Level Info (4), Debug (5) and Trace (6) are
            // dropped.
            if (Level != LoggingLevel.All && level > Level)
                return;
            // Without arguments the text is used as it is, so braces in a plain message do not
            // throw.
            string message = args == null || args.Length == 0 ? format : string.Format(format, args);
            // Copied to a local, so the null check and the call see the same subscribers.
            var handler = MessageLogged;
            if (handler != null)
            {
                handler(level, message);
                // With a subscriber nothing is written to the file.
                return;
            }
            // With no folder or no file name set, an unheard message is dropped.
            if (string.IsNullOrEmpty(LogFolder) || string.IsNullOrEmpty(LogFileName))
                return;
            // The lock keeps appends from threads in this process from overlapping.
            lock (s_lock)
            {
                Directory.CreateDirectory(LogFolder);
                File.AppendAllText(Path.Combine(LogFolder, LogFileName),
                    string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1,-5} {2}{3}", DateTime.Now, level, message, Environment.NewLine));
            }
        }
    }
}
