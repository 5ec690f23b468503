using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq.Expressions;
using System.Security.Principal;
using System.Windows.Forms;
using SelsaRen.Engine;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Forms;
using Environment = System.Environment;
using System.Drawing;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraBars;
using SelsaRen.Engine;
using Database = SelsaRen.Engine.Database;
using SelsaRen.Common.UI;

namespace SelsaRen.Log.Classes
{
    /// <summary>
    /// Defines a group of convenient utility functions for various actions throughout the application
    /// </summary>
    internal static class Utils
    {
        #region Constants

        /// <summary>
        /// Defines the name of a temporary project that holds the data about transactions locally viewed.
        /// </summary>
        public const string TEMP_PROJECT_NAME = "EvnoRoProject.temp";

        /// <summary>
        /// Defines the UAC argument used for password persistence.
        /// </summary>
        public const string UAC_ARGUMENT = "/uac";

        #endregion
    
        #region Static fields

        static string s_appDataFolder;

        #endregion

        #region Static properties
        /// <summary>
        /// Gets the default intermediary directory. 
        /// </summary>
        /// <value>
        /// The default intermediary directory.
        /// </value>
        internal static string DefaultIntermediaryDir { get; } = ApplicationDataFolder;

        /// <summary>
        /// Gets the full path to local application data folder.
        /// <example>e.g. 'C:\Users\[UserName]\AppData\Local\SelsaRen\EvnoRo'</example>
        /// </summary>
        public static string ApplicationDataFolder
        {
            get
            {
                // The path is built once and cached; an empty cache is treated as not yet built.
                if (string.IsNullOrEmpty(s_appDataFolder))
                {
                    s_appDataFolder = $"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\\SelsaRen\\EvnoRo";
                }
                return s_appDataFolder;
            }
        }

        /// <summary>
        /// Gets the full path to local log folder.
        /// </summary>
        public static string ApplicationLogFolder
        {
            get
            {
                return ApplicationDataFolder + @"\LOG";
            }
        }

        /// <summary>
        /// Gets the full path to server log collection directory.
        /// </summary>
        public static string ServerLogCollectionFolder
        {
            get
            {
                return ApplicationLogFolder + @"\ServerLogs";
            }
        }

        public static bool GuiMode { get; set; } = true;
        #endregion
    
        #region Methods

        /// <summary>
        /// Creates connection source properties from source files
        /// </summary>
        /// <returns>Source file source properties</returns>
        public static List<SourceProperties> CreateSources(string[] files, SourceType type)
        {
            List<SourceProperties> sources = new List<SourceProperties>();
            // An empty array returns an empty list; a null array throws on Length.
            if (files.Length == 0)
                return sources;

            foreach (string file in files)
                sources.Add(new SourceProperties(type, file));
            return sources;
        }

        /// <summary>
        /// Gets the DateTime format with milliseconds.
        /// </summary>
        /// <returns>DateTime format with milliseconds</returns>
        public static string GetDateTimeFormatWithMilliseconds()
        {
            // If the long time pattern has no "ss", for example a single "s", the text is
            // unchanged and no milliseconds are shown. With "h:mm:ss tt" the result is
            // "h:mm:ss.fff tt", joined to the short date pattern by one space.
            string TimeFormat = CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern.Replace("ss", "ss.fff");
            return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + TimeFormat;
        }

        /// <summary>
        /// Checks whether UAC elevation is necessary in case of using SQL server authentication 
        /// </summary>
        /// <param name="database">Database properties</param>
        /// <returns>True if elevation is necessary; else false</returns>
        public static bool ElevationNeeded(Database database)
        {
             // A major version below 6 means a Windows release without UAC, so elevation is never
             // requested there. A remote server never requires local elevation.
             if (database.IsServerLocal == false || Environment.OSVersion.Version.Major < 6) 
                return false;

            return ElevationNeeded();
        }

        /// <summary>
        /// Checks whether elevation is needed for local server
        /// </summary>
        /// <param name="isServerLocal">True if the server is local; else false</param>
        /// <returns>True if elevation is needed; else false</returns>
        public static bool ElevationNeeded(bool isServerLocal)
        {
            if (isServerLocal == false || Environment.OSVersion.Version.Major < 6) 
                return false;

            return ElevationNeeded();
        }
        
        /// <summary>
        /// Checks whether UAC elevation is necessary
        /// </summary>
        /// <returns>True if elevation is necessary; else false</returns>
        public static bool ElevationNeeded()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            // Under UAC a non-elevated admin token is not in the Administrator role, so this
            // returns true until the process is restarted elevated.
            return !principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Parses the specified list of source properties. If any of those containg wildcards ('*' or '?'),
        /// all appropriate file names are loaded to new instance of SourceProperties. All other (non-wildcarded)
        /// SourceProperties are copied as they are.
        /// </summary>
        /// <param name="properties">The list of source properties</param>
        /// <returns>List of source properties</returns>
        public static ReadOnlyCollection<SourceProperties> ExtractLogSourcesWithWildcards(List<SourceProperties> properties)
        {
            List<SourceProperties> loadedProperties = new List<SourceProperties>();
            foreach (SourceProperties origProperty in properties)
            {
                // Only the file name is checked for '*' or '?'. An entry without them is passed
                // through as the same instance, not a copy.
                if (origProperty.FileName.Contains("*") || origProperty.FileName.Contains("?"))
                {
                    string[] fileNames = GetFileNamesFromAsteriskString(origProperty.FileName);
                    // A pattern that matches no files adds nothing, so that source disappears from
                    // the result.
                    if (fileNames != null && fileNames.Length > 0)
                    {
                        foreach (string file in fileNames)
                        {
                            SourceProperties newProperty = new SourceProperties(origProperty.Type, file);
                            // Each expanded file gets its own copy of the backup set positions, so
                            // later changes to one source do not reach the others.
                            foreach (uint i in origProperty.BackupSetPositions)
                            {
                                newProperty.BackupSetPositions.Add(i);
                            }
                            loadedProperties.Add(newProperty);
                        }
                    }
                }
                else
                {
                    loadedProperties.Add(origProperty);
                }
            }

            return loadedProperties.AsReadOnly();
        }

        /// <summary>
        /// Gets the file names from asterix string.
        /// </summary>
        /// <param name="value">The asterix string</param>
        /// <returns>Array of file names</returns>
        public static string[] GetFileNamesFromAsteriskString(string value)
        {
            string cleanFileName = value;
            string directory = Directory.GetCurrentDirectory();

            string[] fileNameParts = value.Split(new char[] { '\\' });
            if (fileNameParts.Length > 1)
            {
                cleanFileName = fileNameParts[fileNameParts.Length - 1];
                // This removes the file part from the full path and keeps the trailing backslash.
                // For example, "C:\logs\*.trn" gives the directory "C:\logs\" and the pattern
                // "*.trn". A value with no backslash is searched in the current working directory.
                directory = value.Replace(cleanFileName, string.Empty);
            }

            // Only the last path segment may hold wildcards; a wildcard in the directory part
            // yields no files rather than an exception.
            if (directory.Contains("*") || directory.Contains("?"))
                return new string[] { };

            DirectoryInfo info = new DirectoryInfo(directory);
            if (!info.Exists)
                return new string[] { };

            // Only the top directory is searched. The result can be empty, and then the caller
            // drops the source.
            return Directory.GetFiles(info.FullName, cleanFileName, SearchOption.TopDirectoryOnly);
        }

        /// <summary>
        /// Gets the size dpi scaled.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <returns></returns>
        public static int GetSizeDpiScaled(int size)
        {
            var graphics = Graphics.FromHwnd(IntPtr.Zero);
            // 96 DPI is the unscaled baseline. At 144 DPI the multiplier is 1.5, so 20 becomes 30.
            // Fractions are truncated, so at 120 DPI 15 becomes 18.
            double dpiMultiplier = graphics.DpiX / 96.0;
            return (int)(size * dpiMultiplier);
        }

        /// <summary>
        /// Returns the full path of a temporary project.
        /// </summary>
        /// <returns>Path of a temporary project.</returns>
        public static string GetTempProjectFullPath()
        {
            return Path.Combine(Path.GetTempPath(), TEMP_PROJECT_NAME);
        }

        /// <summary>
        /// Gets a value indicating whether exports are before and after type of export.
        /// </summary>
        /// <param name="exports">The exports.</param>
        /// <value><c>true</c> if type of exports is before and after; otherwise, false.</value>
        public static bool IsBeforeAfter(ReadOnlyCollection<ExportType> exports)
        {
            // A null or empty collection is treated as not before/after.
            if (exports == null || exports.Count == 0)
                return false;

            // Only the first export is inspected, so a collection is treated as before/after by
            // its first element alone.
            return exports[0] is ExportTypeBeforeAfterDatabase
                || exports[0] is ExportTypeBeforeAfterHtml
                || exports[0] is ExportTypeBeforeAfterSql
                || exports[0] is ExportTypeBeforeAfterSqlBulk
                || exports[0] is ExportTypeBeforeAfterXml;
        }//IsBeforeAfter

        /// <summary>
        /// Determines whether the server is SQL Server 2005 or more.
        /// </summary>
        /// <param name="info">The database info.</param>
        /// <returns>
        ///   <c>true</c> if the server is SQL Server 2005 or more; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDatabaseVersion90OrMore(IDatabaseInfo info)
        {

            SelsaRen.Common.Db.Database database = new SelsaRen.Common.Db.Database(new CurrentSession(info));
            try
            {
                database.Connect();
                // A DBVersion of 90 or higher counts as SQL Server 2005 or later. Any connection
                // failure is logged and reported as false.
                return database.DBVersion >= 90;
            }
            catch (Exception x)
            {
                Logger.Exception(x);
                return false;
            }
            finally
            {
                // The connection is closed in every case, including when Connect itself failed.
                database.CloseConnection();
            }
        }

        /// <summary>
        /// Compares the specified string to find and specified search options.
        /// </summary>
        /// <param name="value">The string to compare.</param>
        /// <param name="searchOptions">The search options.</param>
        /// <returns></returns>
        public static bool MatchesValue(string value, SearchOptions searchOptions)
        {
            // A null value never matches, whatever the options.
            if (value == null)
                return false;

            if (searchOptions.IsRegularExpressionSearch)
            {
                // A regular expression search ignores the match-case and whole-word options; those
                // apply to its pattern only.
                if (value != null && searchOptions.RegExp.IsMatch(value))
                {
                    return true;
                }
            }
            else
            {
                StringComparison comparison;
                if (searchOptions.IsMatchCase)
                {
                    comparison = StringComparison.InvariantCulture;
                }
                else
                {
                    comparison = StringComparison.InvariantCultureIgnoreCase;
                }

                if (searchOptions.IsMatchWholeWord)
                {
                    // Whole word means the entire value must equal FindWhat, not that FindWhat
                    // appears as a separate word inside it.
                    if (searchOptions.FindWhat.Equals(value, comparison))
                    {
                        return true;
                    }
                }
                else
                {
                    if (comparison == StringComparison.InvariantCultureIgnoreCase)
                    {
                        // The case-insensitive contains check uses current-culture upper-casing,
                        // while the whole-word check above uses invariant comparison.
                        if (value.ToUpper().Contains(searchOptions.FindWhat.ToUpper()))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (value.Contains(searchOptions.FindWhat))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="property">The property.</param>
        /// <returns></returns>
        public static string PropName<T>(Expression<Func<T, object>> property)
        {
            // Value-type members are wrapped in a Convert node when boxed to object, so the member
            // is taken from the unary operand. For example, x => x.Count yields "Count".
            var body = property.Body as MemberExpression;
            if (body == null)
            {
                UnaryExpression ubody = property.Body as UnaryExpression;
                if (ubody != null)
                {
                    body = ubody.Operand as MemberExpression;
                }
            }
            // Anything other than a member access, such as a method call, returns an empty string
            // instead of throwing.
            if (body == null)
                return string.Empty;

            return body.Member.Name;
        }

        /// <summary>
        /// Restarts the application elevated.
        /// </summary>
        /// <returns>True if restarting is successful.</returns>
        public static bool RestartElevated()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.UseShellExecute = true;
            startInfo.WorkingDirectory = Environment.CurrentDirectory;
            startInfo.FileName = Application.ExecutablePath;
            startInfo.Arguments = UAC_ARGUMENT;
            // The "runas" verb only works when UseShellExecute is true. If the user declines the
            // UAC prompt, Process.Start throws and false is returned. The current instance keeps
            // running either way.
            startInfo.Verb = "runas";

            try
            {
                System.Diagnostics.Process.Start(startInfo);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Restarts the application elevated.
        /// </summary>
        /// <param name="project">The current project where connection data is.</param>
        /// <returns>True if restart was successful; else false.</returns>
        public static bool RestartLogElevated(LogProject project)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.UseShellExecute = true;
            startInfo.WorkingDirectory = Environment.CurrentDirectory;
            startInfo.FileName = Application.ExecutablePath;
            startInfo.Verb = "runas";

            if (project != null)
            {
                // The project is saved with its password forced into the temporary project file,
                // so the elevated instance started with UAC_ARGUMENT can read it back and
                // reconnect.
                project.ForcePassword = true;
                project.Save(GetTempProjectFullPath());
                // Without a project, the new instance starts without the argument and has no saved
                // connection to pick up.
                startInfo.Arguments = UAC_ARGUMENT;
            }

            try
            {
                System.Diagnostics.Process.Start(startInfo);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Saves the current active project.
        /// </summary>
        /// <param name="project">The active project.</param>
        /// <returns>True if saving is successful; else it returns false.</returns>
        public static bool SaveProject(IWin32Window owner, LogProject project, bool forceSaveAs = false)
        {
            string currentFileName = project.FileName;
            try
            {
                // A save dialog is shown for a new project or when save-as is forced; otherwise
                // the project is written to its existing file name.
                if (project.IsNew | forceSaveAs)
                {
                    if (project != null && project.IsNew == true)
                    {
                        string databaseName = "Project";

                        if (project != null && project.Session != null && string.IsNullOrWhiteSpace(project.Session.DatabaseName) == false)
                            databaseName = project.Session.DatabaseName;

                        // A new project gets a default name from the session's database name, or
                        // "Project", plus year, month and day, without zero padding.
                        project.FileName = string.Format("{0}_{1}_{2}_{3}", databaseName, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                    }

                    string selected = DialogHelper.ShowSaveFileDialog(owner, "Save as", project.Filter, project.FileName, ApplicationOptions.Instance.LastOpenedProjectFolder);

                    if (string.IsNullOrEmpty(selected))
                    {
                        // On cancel, the file name that was replaced by the suggested default is
                        // restored, so the project is not left pointing at an unsaved path.
                        project.FileName = currentFileName;
                        return false;
                    }

                    project.FileName = selected;
                }//if

                project.Save(project.FileName);
                // The recent list is only updated after a successful write.
                ApplicationOptions.Instance.AddToRecentList(project.FileName);
                return true;
            }
            catch (Exception x)
            {
                // A failed save also restores the previous file name, so FileName always refers to
                // the last file actually written.
                project.FileName = currentFileName;
                MetroMessage.Exception(owner, x);
                return false;
            }
        }

        /// <summary>
        /// Sets the visibility of a bar item.
        /// </summary>
        /// <param name="visible">Value indicating whether the item is visible or not.</param>
        /// <returns>DevExpress.Xtra.Bars.BarItemVisibility type object</returns>
        public static BarItemVisibility SetBarVisible(bool visible)
        {
            if (!visible)
                return BarItemVisibility.Never;
            return BarItemVisibility.Always;
        }

        /// <summary>
        /// Sets the visibility of BarItem objects
        /// </summary>
        /// <param name="visible">Value indicating whether the object is visible or not</param>
        /// <returns>LayoutVisibility object</returns>
        public static LayoutVisibility SetVisible(bool visible)
        {
            if (!visible)
                return LayoutVisibility.Never;
            return LayoutVisibility.Always;
        }
        #endregion
        #region Engine Helpers

        internal static string ConfigureServerName(string server)
        {
            // "(local)" in any casing is replaced by the machine name before the engine connects;
            // every other name is passed through unchanged.
            if (server != null && server.ToLower(CultureInfo.CurrentCulture) == "(local)")
                return Environment.MachineName;
            return server;
        }

        internal static Database CreateDatabase(IDatabaseInfo dbInfo,
            bool silent = false, bool caseSensitive = true)
        {
            Database.ConnectionProperties properties = new Database.ConnectionProperties()
            {
                server = ConfigureServerName(dbInfo.ServerName),
                ntAuthentication = dbInfo.TrustedConnection,
                user = dbInfo.Login,
                password = dbInfo.Password,
                database = dbInfo.DatabaseName,
                application = "SelsaRen Log",
                caseSensitive = caseSensitive,
                disableSerialization = silent
            };

            // The intermediate files path is configured before each database is created, so a
            // change to the intermediary directory option applies to the next connection.
            CoreConfig.ConfigureIntermediateFilesPath(CreateIntermediaryDir(ApplicationOptions.Instance.IntermediaryDir));
            return CoreEngineer.CreateDatabase(properties, silent);
        }

        internal static string CreateIntermediaryDir(string intermediaryDir)
        {
            if (!string.IsNullOrEmpty(intermediaryDir))
            {
                try
                {
                    if (!Directory.Exists(intermediaryDir))
                        Directory.CreateDirectory(intermediaryDir);
                }
                catch (Exception x)
                {
                    Logger.Exception(x);
                    // If the directory cannot be created, the current working directory is used,
                    // so callers always get a path back.
                    return Environment.CurrentDirectory;
                }
            }
            else
                return CreateIntermediaryDir(DefaultIntermediaryDir);

            return intermediaryDir;
        }

        internal static string CreateIntermediaryDir()
        {
            return CreateIntermediaryDir(DefaultIntermediaryDir);
        }

        internal static Database RecreateDatabase(Database database, bool silent = false)
        {
            // Connection settings are copied field by field into a new properties object, and the
            // silent flag comes only from the argument.
            return CoreEngineer.CreateDatabase(new Database.ConnectionProperties()
            {
                server = database.Properties.server,
                ntAuthentication = database.Properties.ntAuthentication,
                user = database.Properties.user,
                password = database.Properties.password,
                database = database.Properties.database,
                application = database.Properties.application,
                caseSensitive = database.Properties.caseSensitive
            }, silent);
        }
        #endregion
    }
}
