// Part of the stand-in for the native log-reading core: its entry point (the rest of CoreEngineer), which opens
// databases of the stand-in SQL Server (stubs/Core/StandInServer.cs) and log sources over their files.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using SelsaRen.EngineCore;

namespace SelsaRen.Engine
{
    public static partial class CoreEngineer
    {
        private static bool s_initialized;

        /// <summary>Receives the progress of the core's jobs; null when nobody listens.</summary>
        public static UserInterface UserInterfaceObject { get; set; }

        /// <summary>The core's version: the version of the engine assembly.</summary>
        public static string Version
        {
            get { return typeof(CoreEngineer).Assembly.GetName().Version.ToString(); }
        }

        /// <summary>Starts the core: notes in its log which stand-in server folder it reads.</summary>
        public static void Initialize()
        {
            if (s_initialized)
                return;
            s_initialized = true;
            Log.Message(LogMessageLevel.Info, "Core " + Version + " started; SQL Server folder: " + StandInServer.Folder);
        }

        /// <summary>Opens a database of the stand-in server; a database without a file there cannot be opened.</summary>
        public static Database CreateDatabase(Database.ConnectionProperties properties, bool silent)
        {
            Log.Message(LogMessageLevel.Debug, "Opening database " + properties.database + " on " + properties.server);
            return new Database(properties);
        }

        /// <summary>A log source over the given sources (the database's online log when there are none) and backup sets.</summary>
        public static LogSource CreateLogSource(Database database, ReadOnlyCollection<SourceProperties> sources,
            ReadOnlyCollection<IBackup> backups, LogReconstructionLevel reconstructionLevel)
        {
            foreach (SourceProperties source in sources ?? new ReadOnlyCollection<SourceProperties>(new SourceProperties[0]))
                if (!(source.Type == SourceType.Online && database != null) && !File.Exists(source.FileName))
                    throw new CannotAccessLogSourceException(source.FileName);
            return new LogSource(database, sources, backups, reconstructionLevel);
        }

        /// <summary>The tables of detached files or backups, without a database.</summary>
        public static OfflineDatabase CreateOfflineDatabase(ReadOnlyCollection<SourceProperties> sources)
        {
            return new OfflineDatabase(sources);
        }

        /// <summary>The backup sets of backup files: one per file that has a 'backup' line.</summary>
        public static IBackupSource CreateBackupSource(ReadOnlyCollection<string> files)
        {
            var backups = new List<IBackup>();
            foreach (string file in files)
            {
                LogFile logFile = LogFile.Read(file);
                if (logFile.Backup != null)
                    backups.Add(logFile.Backup);
            }
            return new BackupSource(backups);
        }

        /// <summary>Lets the garbage collector give back the memory of finished jobs.</summary>
        public static void ReleaseMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        private sealed class BackupSource : IBackupSource
        {
            private readonly List<IBackup> m_backups;

            public BackupSource(List<IBackup> backups)
            {
                m_backups = backups;
            }

            public bool Empty
            {
                get { return m_backups.Count == 0; }
            }

            public IEnumerator<IBackup> GetEnumerator()
            {
                return m_backups.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
