using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

using SelsaRen.Common.Ssc;
using SelsaRen.Log.Gui.Properties;
using SelsaRen.Common.Logging;

using SelsaRen.Log.Gui.Classes.Cli;
using SelsaRen.Log.Gui.Forms;

namespace SelsaRen.Log
{
    /// <summary>
    /// Server components manager,
    /// used for GUI workflow
    /// </summary>
    public static class ServerComponentsManager
    {
        #region Public constructos and methods

        /// <summary>
        /// How to operate with selected objects
        /// </summary>
        public enum InstallType
        {
            /// <summary>
            /// Install objects
            /// </summary>
            Install = 0,

            /// <summary>
            /// Remove objects
            /// </summary>
            Uninstall = 2
        };

        /// <summary>
        /// Checks server-side components state
        /// </summary>
        /// <param name="database"></param>
        /// <returns></returns>
        public static ServerSideComponentsState ComponentsState(Database database)
        {
            // Each call creates a new manager, so every call queries the server again.
            return Engine.CreateServerSideComponentsManager(database).ComponentsState;
        }

        /// <summary>
        /// Client version of installed server-side components components
        /// </summary>
        /// <param name="database"></param>
        /// <returns></returns>
        public static string ComponentsVersion(Database database)
        {
            // Also creates a new manager, so the version is read from the server on each call.
            return Engine.CreateServerSideComponentsManager(database).ComponentsVersion;
        }

        /// <summary>
        /// Installs server-side components - stored procedures, CLR assemblies,
        /// all dependencies including database
        /// </summary>
        /// <param name="console"></param>
        /// <param name="database">Database to install on</param>
        /// <param name="concole"></param>
        public static bool InstallSscFromCli(LogConsole console, Database database, LogConsole concole)
        {
            // Command-line install stops early, with a message, unless the connected login is
            // sysadmin and no elevation is needed.
            if (!CanUserInstallComponents(database))
            {
                concole.WriteLine(GuiStrings.InsufficientPermissionsToProceedCliInstall);
                return false;
            }

            if (LogGuiUtils.IsElevationNeeded(database))
            {
                concole.WriteLine(GuiStrings.CliElevationNeededInstall);
                return false;
            }

            // The first attempt uses the default server logon. Credentials are prompted only if it
            // fails with a permission-type exception.
            return InstallSscFromCli(console, database, false, InstallType.Install);
        }

        /// <summary>
        /// Uninstalls server-side components - stored procedures, CLR assemblies,
        /// all dependencies including database
        /// </summary>
        /// <param name="console"></param>
        /// <param name="database">Database to uninstall from</param>
        /// <param name="concole"></param>
        public static bool UninstallSscFromCli(LogConsole console, Database database, LogConsole concole)
        {
            // Same preconditions as the command-line install, with uninstall-specific messages.
            if (!CanUserInstallComponents(database))
            {
                concole.WriteLine(GuiStrings.InsufficientPermissionsToProceedCliUninstall);
                return false;
            }

            if (LogGuiUtils.IsElevationNeeded(database))
            {
                concole.WriteLine(GuiStrings.CliElevationNeededUninstall);
                return false;
            }

            // The first attempt uses the default server logon, as for install.
            return InstallSscFromCli(console, database, false, InstallType.Uninstall);
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Checks if the state of the server-side components
        /// (i.e. SQL Server components) is as expected for the operation
        /// - if not, it informs the user and does necessary actions
        /// to make sure that the operation can work as expected:
        /// - if server-side components are not installed, 
        ///   it asks the user if they should be installed
        /// - if server-side components are of earlier version or incomplete,
        ///   it asks the user if they should be updated
        /// - if server-side components are installed but with newer version,
        ///   it displays the appropriate warning
        /// </summary>
        /// <param name="database">Database to connect to</param>
        /// <param name="componentsVersion">Version of required server-side components
        /// (i.e. SQL Server components)</param>
        /// <param name="isFromLicensing">If false, local servers are accepted without checking</param>
        /// <returns><c>True</c> if server-side components are in expected state
        /// at the end of the method, <c>false</c> otherwise</returns>
        internal static bool CheckComponentsStateIsAsExpected(Database database, int componentsVersion, bool isFromLicensing = false)
        {
            try
            {
                if (database == null) return false;
                // Unless the call comes from licensing, a local server skips the component check
                // entirely and counts as ready.
                if (!isFromLicensing && database.IsServerLocal) return true;

                switch (ComponentsState(database))
                {
                    // Everything is OK
                    case ServerSideComponentsState.ComponentsStateOk:
                        return true;

                    // Server-side components are not installed
                    case ServerSideComponentsState.ComponentsNotInstalled:
                        // Only the not-installed case checks permissions before prompting. The
                        // update paths reach the same check later inside InstallComponents, which
                        // shows its own message.
                        if (!CanUserInstallComponents(database))
                        {
                            // The "<database>" placeholder in the RTF help text is replaced with
                            // the database name.
                            string help = GuiStrings.CannotFindOrAccessXprocsRtfHelp.Replace("<database>", database.Name);
                            MessageWithHelpForm.ShowMessageWithRtfHelp(GuiStrings.CannotFindOrAccessXprocs, string.Empty, help);
                            return false;
                        }
                        return UpdateComponentsPrompt(database, GuiStrings.SscNotInstalled, GuiStrings.SscInstallPrompt, componentsVersion, isFromLicensing);

                    // Server-side components are of earlier version
                    case ServerSideComponentsState.ComponentsOfEarlierVersion:
                        return UpdateComponentsPrompt(database, GuiStrings.SscEarlier, GuiStrings.SscUpdate, componentsVersion, isFromLicensing);

                    // Server-side components are more recent than application
                    case ServerSideComponentsState.ComponentsOfNewerVersion:
                        // A newer component version is never changed from here; the user is only
                        // warned, and the operation does not proceed.
                        SscPromptForm.ShowMessage(GuiStrings.SscNewer, GuiStrings.SscNewerMessage, GuiStrings.OK, string.Empty, string.Empty);
                        return false;

                    // Lazy components installation
                    case ServerSideComponentsState.ComponentsInstalledButIncomplete:
                        return UpdateComponentsPrompt(database, GuiStrings.SscIncomplete, GuiStrings.SscUpdate, componentsVersion, isFromLicensing);

                    // Unknown state
                    default:
                        // ComponentsState is queried a second time just to build the message, so
                        // the state shown comes from a new query.
                        SelsaRen.Common.UI.Forms.Messages.ShowWarning(string.Format(
                            CultureInfo.CurrentCulture,
                            "Unknown state of server-side components: {0}",
                            ComponentsState(database)));
                        return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure during the check is logged and shown, and the operation is treated
                // as not ready.
                Logger.Exception(ex);
                LogGuiUtils.ProcessException(ex, null, null);
                return false;
            }
        }

        /// <summary>
        /// Quotes one argument of the helper's command line so that the helper reads it as
        /// written: a quote is escaped, and backslashes before a quote or at the end are doubled.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            return "\"" + Regex.Replace(Regex.Replace(value ?? string.Empty, @"(\\*)""", "$1$1\\\""),
                @"(\\+)$", "$1$1") + "\"";
        }

        /// <summary>
        /// Attempts to install / uninstall server-side components on <paramref name="database"/>
        /// by running the server-side components manager
        /// </summary>
        /// <param name="database">Database server to install components to</param>
        /// <param name="installType">Whether to install or uninstall the components</param>
        /// <param name="componentsVersion">Version of required server-side components</param>
        /// <returns><c>True</c> if the operation succeeded,
        /// <c>false</c> otherwise</returns>
        internal static bool StartComponentsInstallProcedure(Database database, InstallType installType, int componentsVersion)
        {
            ProcessStartInfo processStartInfo = new ProcessStartInfo();
            processStartInfo.UseShellExecute = true;
            processStartInfo.WorkingDirectory = Environment.CurrentDirectory;

            // The helper is looked up next to the running executable, not in the working
            // directory.
            processStartInfo.FileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\LogSscManager.exe";

            // Six quoted arguments, in a fixed order the helper program depends on: install type
            // as an integer, server, Windows-authentication flag, user, password, components
            // version. For example, an install with version 5 starts with "0" and ends with "5".
            // The Boolean flag is written as "True" or "False". Each value is escaped, so a quote
            // or backslash in it cannot end its argument or start another.
            processStartInfo.Arguments = string.Format(
            CultureInfo.InvariantCulture,
            "{0} {1} {2} {3} {4} {5}",
                    QuoteArgument(((int)installType).ToString(CultureInfo.InvariantCulture)),
                    QuoteArgument(database.Properties.server),
                    QuoteArgument(database.Properties.ntAuthentication.ToString(CultureInfo.InvariantCulture)),
                    QuoteArgument(database.Properties.user),
                    QuoteArgument(database.Properties.password),
                    QuoteArgument(componentsVersion.ToString(CultureInfo.InvariantCulture))
            );

            if (LogGuiUtils.IsElevationNeeded(database))
            {
                // The "runas" verb is honoured only because UseShellExecute is true. It makes
                // Windows ask for elevation. If the user declines, Process.Start throws, and the
                // catch below returns false.
                processStartInfo.Verb = "runas";
            }
            try
            {
                Process process = Process.Start(processStartInfo);
                // This blocks the calling (UI) thread until the helper process exits.
                process.WaitForExit();

                // Only exit code 0 counts as success.
                return (process.ExitCode == 0);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Attempts to uninstall server-side components on <paramref name="database"/>
        /// </summary>
        /// <param name="database">Database server to uninstall components from</param>
        /// <param name="componentsVersion">Version of required server-side components</param>
        /// <returns><c>True</c> if server-side components were successfully uninstalled,
        /// <c>false</c> otherwise</returns>
        internal static bool UninstallComponents(Database database, int componentsVersion)
        {
            if (!CanUserInstallComponents(database))
            {
                MessageWithHelpForm.ShowMessage(
                    GuiStrings.InsufficientPermissionsToProceed,
                    string.Empty,
                    GuiStrings.InsufficientPermissionsToProceedHelpUninstall);
                return false;
            }

            // Uninstall runs only after the sysadmin check above has passed; otherwise the user
            // sees the permissions help and false is returned.
            return StartComponentsInstallProcedure(database, InstallType.Uninstall, componentsVersion);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Attempts to install server-side components on <paramref name="database"/>
        /// </summary>
        /// <param name="database">Database server to install components to</param>
        /// <param name="componentsVersion">Version of required server-side components</param>
        /// <returns><c>True</c> if server-side components were successfully installed,
        /// <c>false</c> otherwise</returns>
        private static bool InstallComponents(Database database, int componentsVersion)
        {
            if (!CanUserInstallComponents(database))
            {
                MessageWithHelpForm.ShowMessage(
                    GuiStrings.InsufficientPermissionsToProceed,
                    string.Empty,
                    GuiStrings.InsufficientPermissionsToProceedHelpInstall);
                return false;
            }

            return StartComponentsInstallProcedure(database, InstallType.Install, componentsVersion);
        }

        /// <summary>
        /// Pops up the server-side components update/remove message,
        /// with "remove" as the first option to promote safe scenarios
        /// </summary>
        /// <param name="database">Database to install components for</param>
        /// <param name="message">Message to show in the prompt</param>
        /// <param name="componentsVersion">Components version</param>
        private static void UpdateComponentsPromptWithSafeRemove(Database database, string message, int componentsVersion)
        {
            DialogResult dialogResult = SscPromptForm.ShowMessage(message,
                GuiStrings.SscUpdateRemove, GuiStrings.Remove, GuiStrings.Update, GuiStrings.Ignore);

            switch (dialogResult)
            {
                // Yes corresponds to the first button, Remove, and No to Update. Any other result,
                // including Ignore, does nothing. The outcome of the install or uninstall is not
                // returned to the caller.
                case DialogResult.Yes:
                    UninstallComponents(database, componentsVersion);
                    break;
                case DialogResult.No:
                    InstallComponents(database, componentsVersion);
                    break;
            }
        }

        /// <summary>
        /// Shows a prompt if user wants to install/update server-side components
        /// </summary>
        /// <param name="database">Database to install components for</param>
        /// <param name="message">Message to show in the prompt</param>
        /// <param name="question">Question to show in the prompt</param>
        /// <param name="componentsVersion">Components version</param>
        /// <returns>True if the user wants to install/update server-side components
        /// and they were installed, false otherwise</returns>
        private static bool UpdateComponentsPrompt(Database database, string message,
            string question, int componentsVersion, bool isFromLicensing)
        {
            DialogResult dialogResult = SscPromptForm.ShowMessage(message, question,
                GuiStrings.Yes, GuiStrings.No, string.Empty);

            // Closing the prompt or choosing anything other than Yes counts as declining the
            // install.
            if (dialogResult != DialogResult.Yes) return false;
            return InstallComponents(database, componentsVersion);
        }

        /// <summary>
        /// Checks if current user can install server-side components
        /// </summary>
        /// <returns></returns>
        private static bool CanUserInstallComponents(Database database)
        {
            SelsaRen.Common.Db.CurrentSession currentSession = new SelsaRen.Common.Db.CurrentSession(database.ServerInstanceName, database.Properties.database, database.Properties.ntAuthentication, database.Properties.user, database.Properties.password);
            SelsaRen.Common.Db.Database commonDatabase = new SelsaRen.Common.Db.Database(currentSession);

            try
            {
                commonDatabase.Connect();

                // IS_SRVROLEMEMBER returns 1 only for members of the sysadmin role. Any other
                // value, a connection failure, or a null result (where ToString throws into the
                // empty catch) ends in false.
                string result = commonDatabase.ExecuteScalar("SELECT IS_SRVROLEMEMBER('sysadmin') AS Result").ToString();
                if (result.Equals("1"))
                {
                    return true;
                }
            }
            catch
            {
            }
            finally
            {
                // The connection is closed whether or not the query succeeded.
                commonDatabase.CloseConnection();
            }

            return false;
        }

        /// <summary>
        /// Installs server-side components - stored procedures, CLR assemblies,
        /// all dependencies including database; command line version
        /// </summary>
        /// <param name="logConsole">Console to write messages to</param>
        /// <param name="database">Database to install on</param>
        /// <param name="credentialsSpecified">Whether to ask for server logon credentials</param>
        /// <param name="installType">Install/Uninstall</param>
        private static bool InstallSscFromCli(LogConsole logConsole, Database database,
            bool credentialsSpecified, InstallType installType)
        {
            try
            {
                ServerSideComponentsManager manager =
                    Engine.CreateServerSideComponentsManager(database);

                if (credentialsSpecified)
                {
                    SelsaRen.Common.Util.Tuple<string, string> credentials = RetrieveCredentialsFromForm(manager);
                    // A null result means the user cancelled the logon form. This returns false
                    // without exiting the application.
                    if (credentials == null) return false;

                    switch (installType)
                    {
                        case InstallType.Install:
                            // The middle argument, the domain, is always passed empty, so the
                            // whole account name has to be typed into the user name field.
                            manager.InstallComponentsWithServerLogon(credentials.Item1,
                                string.Empty, credentials.Item2);
                            break;
                        case InstallType.Uninstall:
                            manager.UninstallComponentsWithServerLogon(credentials.Item1,
                                string.Empty, credentials.Item2);
                            break;
                    }
                }
                else
                {
                    switch (installType)
                    {
                        case InstallType.Install:
                            manager.InstallComponentsWithDefaultServerLogon();
                            break;
                        case InstallType.Uninstall:
                            manager.UninstallComponentsWithDefaultServerLogon();
                            break;
                    }
                }

                return true;
            }
            catch (CannotInstallServerSideComponentsException ex)
            {
                Logger.Exception(ex);
                string message = string.Format(
                CultureInfo.CurrentCulture,
                installType == InstallType.Uninstall ?
                GuiStrings.CannotUninstallSSC : GuiStrings.CannotInstallSSC, ex.Message);
                // The application exits with code 1 and a message that includes the exception
                // text, formatted into the install or uninstall template.
                LOSubs.ExitApplication(1, message);
                return false;
            }
            catch (Exception ex)
            {
                // Only these four permission-related exceptions lead to the logon retry. Any other
                // exception ends the application with exit code 1 and the install or uninstall
                // message.
                if (!(ex is InsufficientCredentialsException
                    || ex is CannotAccessServerSharesException
                    || ex is InsufficientFileAccessPermissionsException
                    || ex is InsufficientInstallPermissionsException))
                {
                    string message = installType == InstallType.Uninstall ?
                        GuiStrings.ExceptionSscUninstallation : GuiStrings.ExceptionSscInstallation;
                    LOSubs.ExitApplication(1, message, ex);
                    return false;
                }

                // On the first attempt (default logon) the exception is not logged or reported;
                // the code goes straight to the credentials retry. Messages appear only on the
                // later, credential-based attempts.
                if (credentialsSpecified)
                {
                    Logger.Exception(ex);
                    if (!database.IsServerLocal)
                    {
                        if (ex is CannotAccessServerSharesException)
                        {
                            logConsole.WriteLine(GuiStrings.CannotAccessServerShares);
                        }
                        else if (ex is InsufficientFileAccessPermissionsException)
                        {
                            logConsole.WriteLine(GuiStrings.CannotWriteToBinnFolder);
                        }
                        else if (ex is InsufficientCredentialsException)
                        {
                            logConsole.WriteLine(GuiStrings.WarningInsufficientWindowsAdminCredentials);
                        }
                    }
                    else
                    {
                        // A local server always gets the generic admin-credentials message,
                        // whatever the exception type.
                        logConsole.WriteLine(GuiStrings.AdminCredentialsRequired);
                    }
                }

                // Retries with credentials prompted from a form. If the same permission-type
                // exception occurs again, this recurses once more and shows the form again. The
                // loop ends only on success, on an exception outside the four listed types, or
                // when the user cancels the form.
                return InstallSscFromCli(logConsole, database,
                    true, installType);
            }
        }

        /// <summary>
        /// Asks the user for server logon credentials
        /// </summary>
        /// <param name="serverSideComponentsManager"></param>
        /// <returns>User name and password, or null if the user cancelled</returns>
        private static SelsaRen.Common.Util.Tuple<string, string> RetrieveCredentialsFromForm(ServerSideComponentsManager serverSideComponentsManager)
        {
            using (ServerLoginForm loginForm = new ServerLoginForm(serverSideComponentsManager.ServerNetworkName))
            {
                if (loginForm.ShowDialog() == DialogResult.OK)
                {
                    if (!serverSideComponentsManager.CheckConnect(loginForm.UserName, loginForm.Password))
                    {
                        SelsaRen.Common.UI.Forms.Messages.ShowWarning(GuiStrings.CredentialsIncorrect, GuiStrings.EvnoRo);
                        // Recursion shows the form again after each failed connection check, until
                        // the credentials connect or the user cancels.
                        return RetrieveCredentialsFromForm(serverSideComponentsManager);
                    }

                    return new SelsaRen.Common.Util.Tuple<string, string>(loginForm.UserName, loginForm.Password);
                }

                return null;
            }
        }

        #endregion
    }
}
