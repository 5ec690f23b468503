/*
 * Static helpers for the log GUI: cached per-user folder paths, project saving with error dialogs,
 * checks that open short-lived database connections, text search matching, elevation and restart,
 * intermediary directory creation, and expansion of wildcard log source paths into files. Folder
 * paths all build on ApexLogAppDataFolder, which is computed once and reused by the log folder,
 * options file and default intermediary directory. Database helpers copy IDatabaseInfo fields into
 * engine connection properties after mapping "(local)" to the machine name. Several helpers report
 * failure by logging or showing it and returning false or a fallback value instead of throwing.
 */
namespace SelsaRen.Log.Gui.Classes
{
	using SelsaRen.Common.Db;
	using SelsaRen.Common.Logging;
	using SelsaRen.Common.Misc;
	using SelsaRen.Common.UI;
	using SelsaRen.Common.UI.Forms;
	using SelsaRen.Engine;
	using SelsaRen.Log.Gui.Properties;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.IO;
	using System.Linq.Expressions;
	using System.Security.Principal;
	using System.Windows.Forms;

	internal static class Utils
	{
		/// <summary>
		/// Set by the static initializer through the ApexLogAppDataFolder getter, so it holds the
		/// same cached per-user folder and is never reassigned afterwards.
		/// </summary>
		private static string s_defaultIntermediaryDir = ApexLogAppDataFolder;
		private static string s_apexLogAppDataFolder;
		private static string s_optionsFileName;

		public const string TEMP_PROJECT_NAME = "EvnoRoProject.temp";
		public const string UAC_ARGUMENT = @"/uac:";

		private static bool s_guiMode = true;

		public static string ApexLogAppDataFolder
		{
			get
			{
				if(string.IsNullOrEmpty(s_apexLogAppDataFolder))
				{
					// Cached after the first read as LocalApplicationData\SelsaRen\EvnoRo, with
					// no trailing backslash.
					s_apexLogAppDataFolder = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"SelsaRen\EvnoRo");
				}

				return s_apexLogAppDataFolder;
			}
		}

		/// <summary>
		/// Gives &lt;LocalApplicationData&gt;\SelsaRen\EvnoRo\LOG; the folder is not created here.
		/// </summary>
		public static string ApexLogLogFolder
		{
			get
			{
				return ApexLogAppDataFolder + @"\LOG";
			}
		}

		public static bool GuiMode
		{
			get { return s_guiMode; }
			set { s_guiMode = value; }
		}

        /// <summary>
        /// Built once from the app data folder and cached; the file is neither read nor created
        /// here.
        /// </summary>
        public static string OptionsFileName
        {
            get
            {
                if(s_optionsFileName == null)
                {
                    s_optionsFileName = ApexLogAppDataFolder + @"\Options.xml";
                }

                return s_optionsFileName;
            }
        }

		internal static string DefaultIntermediaryDir
		{
			get { return s_defaultIntermediaryDir; }
		}

		/// <summary>
		/// Shows a save dialog seeded with the project's filter, name and folder. A non-empty
		/// choice becomes project.FileName and is passed on to SaveProject. Returns false when the
		/// dialog is cancelled or an IOException is shown to the user; other exceptions from the
		/// dialog propagate. FileName is changed before the save, so it keeps the new path even if
		/// SaveProject then fails.
		/// </summary>
		public static bool SaveProjectAs(IWin32Window owner, LogProject project)
		{
			try
			{
                string path = DialogHelper.ShowSaveFileDialog(owner,
                                                              "Save as",
                                                              project.Filter,
                                                              project.FileName,
                                                              project.ProjectFolder);
                if (!string.IsNullOrEmpty(path))
				{
                    project.FileName = path;
					return SaveProject(owner, project);
				}
			}
			catch(IOException ex)
			{
				MetroMessage.Exception(owner, ex);
			}

			return false;
		}

        /// <summary>
        /// Writes the project to its current FileName; any exception is shown in a message box
        /// against owner and turned into false.
        /// </summary>
        public static bool SaveProject(IWin32Window owner, LogProject project)
		{
			try
			{
                project.Save(project.FileName);
				return true;
			}
			catch (Exception ex)
			{
                MetroMessage.Exception(owner, ex);
				return false;
			}
		}

		/// <summary>
		/// Only the first export decides the answer; a null or empty collection counts as not
		/// before/after.
		/// </summary>
		public static bool IsBeforeAfter(ReadOnlyCollection<ExportType> exports)
		{
			if(exports == null || exports.Count == 0)
			{
				return false;
			}

			return 
				exports[0] is ExportTypeBeforeAfterDatabase ||
				exports[0] is ExportTypeBeforeAfterHtml ||
				exports[0] is ExportTypeBeforeAfterSql ||
				exports[0] is ExportTypeBeforeAfterSqlBulk ||
				exports[0] is ExportTypeBeforeAfterXml;
		}

		/// <summary>
		/// Checks the user's role only for a local server on an OS with major version 6 or higher;
		/// in every other case it returns false.
		/// </summary>
		public static bool ElevationNeeded(Database database)
		{
			if(!database.IsServerLocal || 
				Environment.OSVersion.Version.Major < 6)
			{
				return false;
			}

			return ElevationNeeded();
		}

		/// <summary>
		/// True when the current Windows identity is not in the built-in Administrators role.
		/// </summary>
		public static bool ElevationNeeded()
		{
			var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
			return !principal.IsInRole(WindowsBuiltInRole.Administrator);
		}

		public static string GetTempProjectFullPath()
		{
			return Path.Combine(Path.GetTempPath(), TEMP_PROJECT_NAME);
		}

		/// <summary>
		/// Builds connection properties the same way as CreateDatabase, but without setting the
		/// intermediary path or disableSerialization, and lets the engine decide.
		/// </summary>
		public static bool IsDatabaseVirtual(IDatabaseInfo dbInfo, bool caseSensitive = true)
		{
			Database.ConnectionProperties properties = new Database.ConnectionProperties();
			properties.server = ConfigureServerName(dbInfo.ServerName);
			properties.ntAuthentication = dbInfo.TrustedConnection;
			properties.user = dbInfo.Login;
			properties.password = dbInfo.Password;
			properties.database = dbInfo.DatabaseName;
			properties.application = "SelsaRen Log";
			properties.caseSensitive = caseSensitive;

			return SelsaRen.Engine.Engine.IsDatabaseVirtual(properties);
		}

		/// <summary>
		/// Opens a throwaway connection only to read IsSQLAzure; connection errors are logged and
		/// fall through to the false result, and the connection is closed on every path.
		/// </summary>
		public static bool IsSqlAzure(IDatabaseInfo info)
		{
			SelsaRen.Common.Db.Database database = new SelsaRen.Common.Db.Database(new CurrentSession(info));
			try
			{
				database.Connect();
				return database.IsSQLAzure;
			}
			catch(Exception ex)
			{
				Logger.Exception(ex);
			}
			finally
			{
				database.CloseConnection();
			}

			// Assume it is not SQL Azure.
			return false;
		}

		/// <summary>
		/// Same pattern as IsSqlAzure: it connects and compares DBVersion with 90, so 100 gives
		/// true and 80 gives false. A failure is logged and gives false.
		/// </summary>
		public static bool IsDatabaseVersion90OrMore(IDatabaseInfo info)
		{
			SelsaRen.Common.Db.Database database = new SelsaRen.Common.Db.Database(new CurrentSession(info));
			try
			{
				database.Connect();
				return database.DBVersion >= 90;
			}
			catch(Exception ex)
			{
				Logger.Exception(ex);
			}
			finally
			{
				database.CloseConnection();
			}

			return false;
		}

		/// <summary>
		/// Null values never match. In regular expression mode only RegExp is used. Otherwise
		/// whole-word mode requires the entire value to equal FindWhat, and the default is a
		/// substring test.
		/// </summary>
		public static bool MatchesValue(string value, SearchOptions searchOptions)
		{
			if(value == null)
			{
				return false; // Ignore NULLs, always.
			}

			if (searchOptions.IsRegularExpressionSearch)
			{
				if (value != null && searchOptions.RegExp.IsMatch(value))
				{
					return true;
				}
			}
			else
			{
				StringComparison sc;
				if (searchOptions.IsMatchCase)
				{
					sc = StringComparison.InvariantCulture;
				}
				else
				{
					sc = StringComparison.InvariantCultureIgnoreCase;
				}

				// Whole word means equality with the entire value: FindWhat "err" does not match
				// "err 1".
				if (searchOptions.IsMatchWholeWord)
				{
					if (searchOptions.FindWhat.Equals(value, sc))
					{
						return true;
					}
				}
				else
				{
					// Case-insensitive substring search upper-cases both sides, so "err" matches
					// "Error". With match case on, the test is an ordinal Contains and "err" does
					// not match "Error".
					if (sc == StringComparison.InvariantCultureIgnoreCase)
					{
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
		/// Returns the member name from a lambda such as x =&gt; x.Name. A value-type member is
		/// wrapped in a Convert node to fit Func&lt;T, object&gt;, which is why the UnaryExpression
		/// operand is checked. Any other body shape, such as a method call, gives an empty string.
		/// </summary>
		public static string PropName<T>(Expression<Func<T, object>> property)
		{
			MemberExpression propExpr = property.Body as MemberExpression;
			if (propExpr == null)
			{
				UnaryExpression uExpr = property.Body as UnaryExpression;
				if (uExpr != null)
				{
					propExpr = uExpr.Operand as MemberExpression;
				}
			}

			if (propExpr == null)
			{
				return string.Empty;
			}

			return propExpr.Member.Name;
		}

		/// <summary>
		/// Returns false unconditionally, so callers never take a restart path from it.
		/// </summary>
		public static bool CheckWindows10Restart()
		{
			return false;
		}

		/// <summary>
		/// Relaunches this executable through the shell with the runas verb, so Windows asks for
		/// elevation. When a project is given, it is saved to the temp project path with
		/// ForcePassword set, and the /uac: argument is passed. Returns false when Process.Start
		/// throws, for example when the elevation prompt is declined.
		/// </summary>
		public static bool RestartGuiElevated(LogProject project)
		{
			ProcessStartInfo psi = new ProcessStartInfo();
			psi.UseShellExecute = true;
			psi.WorkingDirectory = Environment.CurrentDirectory;
			psi.FileName = Application.ExecutablePath;
			psi.Verb = "runas";

			if(project != null)
			{
				project.ForcePassword = true;
				project.Save(GetTempProjectFullPath());
				psi.Arguments = UAC_ARGUMENT;
			}

			try
			{
				Process.Start(psi);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Only the text "(local)", in any letter case, is replaced with the machine name; null and
		/// all other names pass through unchanged.
		/// </summary>
		internal static string ConfigureServerName(string server)
		{
			if (server != null && server.ToLower(CultureInfo.CurrentCulture) == "(local)")
			{
				return Environment.MachineName;
			}

			return server;
		}

		/// <summary>
		/// Uses the intermediary directory from the root options and always asks for a
		/// case-sensitive connection.
		/// </summary>
		internal static Database CreateDatabase(IDatabaseInfo dbInfo, bool silent = false)
		{
			return CreateDatabase(dbInfo, LogCommon.RootOptions.IntermediaryDir, true, silent);
		}

		/// <summary>
		/// Points the engine's intermediate files path at the directory returned by
		/// CreateIntermediaryDir, which may be a fallback, before creating the database object.
		/// silent is also copied into disableSerialization.
		/// </summary>
		internal static Database CreateDatabase(IDatabaseInfo dbInfo, string intermediaryFilesLocation, bool caseSensitive = true, bool silent = false)
		{
			Database.ConnectionProperties properties = new Database.ConnectionProperties();
			properties.server = ConfigureServerName(dbInfo.ServerName);
			properties.ntAuthentication = dbInfo.TrustedConnection;
			properties.user = dbInfo.Login;
			properties.password = dbInfo.Password;
			properties.database = dbInfo.DatabaseName;
			properties.application = "SelsaRen Log";
			properties.caseSensitive = caseSensitive;
			properties.disableSerialization = silent;

			CoreConfig.ConfigureIntermediateFilesPath(CreateIntermediaryDir(intermediaryFilesLocation));

			var result = SelsaRen.Engine.Engine.CreateDatabase(properties, silent);

			return result;
		}

		/// <summary>
		/// Returns the directory that will actually be used. A non-empty argument is created if
		/// missing and returned. A null or empty argument falls back to the default app data
		/// folder. If creation throws, the error is logged and the current directory is returned
		/// instead.
		/// </summary>
		internal static string CreateIntermediaryDir(string intermediaryDir)
		{
			if (!string.IsNullOrEmpty(intermediaryDir))
			{
				try
				{
					if (!Directory.Exists(intermediaryDir))
					{
						Directory.CreateDirectory(intermediaryDir);
					}
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);

					return Environment.CurrentDirectory;
				}
			}
			else
			{
				return CreateIntermediaryDir(s_defaultIntermediaryDir);
			}

			return intermediaryDir;
		}

		internal static string CreateIntermediaryDir()
		{
			return CreateIntermediaryDir(DefaultIntermediaryDir);
		}

		/// <summary>
		/// Maps each backup type to its localized label; Unknown and any unlisted value both get
		/// the unknown label.
		/// </summary>
		internal static string GetBackupTypeDescription(BackupType type)
		{
			switch(type)
			{
				case BackupType.Database:
					return GuiStrings.BackupTypeDatabase;
				case BackupType.TransactionLog:
					return GuiStrings.BackupTypeTransactionLog;
				case BackupType.File:
					return GuiStrings.BackupTypeFile;
				case BackupType.DifferentialDatabase:
					return GuiStrings.BackupTypeDifferentialDatabase;
				case BackupType.DifferentialFile:
					return GuiStrings.BackupTypeDifferentialFile;
				case BackupType.Partial:
					return GuiStrings.BackupTypePartial;
				case BackupType.DifferentialPartial:
					return GuiStrings.BackupTypeDifferentialPartial;
				case BackupType.Unknown:
				default:
					return GuiStrings.BackupTypeUnknown;
			}
		}

		/// <summary>
		/// Copies the existing connection properties, including the already-configured server name,
		/// into a fresh engine database. The intermediate files path and disableSerialization are
		/// not copied.
		/// </summary>
		internal static Database RecreateDatabase(Database database, bool silent = false)
		{
			Database.ConnectionProperties properties = new Database.ConnectionProperties();
			properties.server = database.Properties.server;
			properties.ntAuthentication = database.Properties.ntAuthentication;
			properties.user = database.Properties.user;
			properties.password = database.Properties.password;
			properties.database = database.Properties.database;
			properties.application = database.Properties.application;
			properties.caseSensitive = database.Properties.caseSensitive;

			var result = SelsaRen.Engine.Engine.CreateDatabase(properties, silent);

			return result;
		}

        /// <summary>
        /// Replaces each source whose file name contains * or ? with one source per matching file,
        /// copying the type and every backup set position. A pattern that matches nothing drops the
        /// source. Sources without wildcards are kept as the same objects. Example: C:\logs\*.trn
        /// matching a.trn and b.trn yields two sources.
        /// </summary>
        public static ReadOnlyCollection<SourceProperties> ExtractLogSourcesWithWildcards(List<SourceProperties> properties)
        {
            var result = new List<SourceProperties>();

            foreach (var prop in properties)
            {
                if (prop.FileName.Contains("*") || prop.FileName.Contains("?"))
                {
                    string[] files = GetFileNamesFromAsteriskString(prop.FileName);

                    if (files != null && files.Length > 0)
                    {
                        foreach (string filePath in files)
                        {
                            var newProp = new SourceProperties(prop.Type, filePath);

                            foreach (var position in prop.BackupSetPositions)
                            {
                                newProp.BackupSetPositions.Add(position);
                            }

                            result.Add(newProp);
                        }
                    }
                }
                else
                {
                    result.Add(prop);
                }
            }

            return result.AsReadOnly();
        }

		/// <summary>
		/// files must not be null; an empty array gives an empty list.
		/// </summary>
		public static List<SourceProperties> CreateSources(string[] files, SourceType type)
		{
			List<SourceProperties> result = new List<SourceProperties>();

			if(files.Length == 0)
			{
				return result;
			}

			foreach(string filePath in files)
			{
				result.Add(new SourceProperties(type, filePath));
			}

			return result;
		}

        /// <summary>
        /// Splits on backslashes: the last segment is the search pattern, and the value with that
        /// segment removed is the folder. Without a backslash, the folder is the current directory.
        /// Wildcards in the folder part or a missing folder give an empty array. Otherwise the
        /// top-level matching files are returned as full paths. Example: C:\logs\*.trn searches
        /// C:\logs\ for *.trn.
        /// </summary>
        public static string[] GetFileNamesFromAsteriskString(string value)
        {
            string logFileWildCard = value;
            string logFileParentFolder = Directory.GetCurrentDirectory();

            string[] logFileNamesParts = value.Split(new char[] { '\\' });

            if (logFileNamesParts.Length > 1)
            {
                logFileWildCard = logFileNamesParts[logFileNamesParts.Length - 1];
                logFileParentFolder = value.Replace(logFileWildCard, string.Empty);
            }

            if (logFileParentFolder.Contains("*") || logFileParentFolder.Contains("?"))
            {
                return new string[] {};
            }

            DirectoryInfo parentFolder = new DirectoryInfo(logFileParentFolder);

            if (!parentFolder.Exists)
            {
                return new string[] {};
            }

            return Directory.GetFiles(parentFolder.FullName, logFileWildCard, SearchOption.TopDirectoryOnly);
        }
	}
}
