/*
 * Starts the application in one of two modes: an engine-backed GUI or a command-line run. Main
 * configures logging and the engine, then RunApplication picks the mode from the argument count,
 * whether the single argument is an existing file or a "/uac" switch, and
 * ApplicationFeatures.HasCli. Startup failures go to HandleStartupCrash, which appends to
 * crash.txt and reports through a message box or the console. Failures after the message loop
 * starts go to DisplayException, which logs and shows the crash dialog.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Engine;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Cli;
using SelsaRen.Log.Forms;
using SelsaRen.Log.Properties;
using System.IO;

namespace SelsaRen.Log.Gui
{
    /// <summary>
    /// Application entry point.
    /// </summary>
    internal class Program
    {
        private static MainForm s_mainForm;

        /// <summary>
        /// Main entry point.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // Runs outside the try block, so an exception here is not written to crash.txt.
            AssemblyResolver.SetupAssemblyResolver();

            try
            {
                // The engine and logger are configured before the mode is chosen, so mode
                // selection and both run paths can log to the file.
                ConfigureEngine();
                return RunApplication(args);
            }
            catch (Exception ex)
            {
                // Fewer than two arguments is treated as GUI mode for the crash report: zero or
                // one argument shows a message box, while two or more print to the console.
                HandleStartupCrash(args.Length < 2, ex);
                return -1;
            }
        }

        /// <summary>
        /// Global exception handler.
        /// Handles every exceptions that wasn't catched directly around
        /// places where it happen.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            DisplayException(e.Exception);
        }

        /// <summary>
        /// As a static field initializer, this requests initial ownership of the named mutex when
        /// Program's statics are initialized, and the static reference keeps it reachable for the
        /// life of the process.
        /// </summary>
        private static System.Threading.Mutex s_installMutex = new Mutex(true, "EvnoRo");

        private static void ConfigureEngine()
        {
            // Formatting the timestamp with the invariant culture keeps a fixed digits-only name
            // whatever the user's locale, and each start gets its own file, to the second.
            Logger.LogFileName = "EvnoRo." + DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + ".log";
            Logger.LogFolder = Utils.ApplicationLogFolder;
            Logger.Level = LoggingLevel.Verbose;
            Logger.Info($"{ProductInfo.Instance.ProductName} {ProductInfo.Instance.FormatVersion}");

            // The logger is set up first so that messages written during engine initialization
            // reach the log file.
            CoreEngineer.Initialize();

            Logger.Info(ApplicationFeatures.ProductNameAndVersion);
        }

        /// <summary>
        /// Display exception.
        /// </summary>
        private static void DisplayException(Exception ex)
        {
            // Each step has its own guard, so a failing logger cannot stop the crash dialog, and a
            // failing dialog is still logged if the logger works.
            try
            {
                Logger.Exception(ex);
            }
            catch
            { }
            try
            {
                ErrorHandlingSupport.HandleCrash(null, ex, true, null);
            }
            catch (Exception exe)
            {
                try
                {
                    Logger.Error("Failed to display exception:");
                    Logger.Exception(exe);
                }
                catch
                { }
            }
        }

        private static void HandleStartupCrash(bool guiMode, Exception ex)
        {
            var crashFolder = Utils.ApplicationDataFolder;
            // With no data folder, no file is written, but the user is still told about the error
            // below.
            if (!String.IsNullOrEmpty(crashFolder))
            {
                try
                {
                    if (!Directory.Exists(crashFolder))
                        Directory.CreateDirectory(crashFolder);

                    // Opens in append mode, so earlier crash reports are kept and each new one is
                    // framed by dashed lines.
                    TextWriter writer = new StreamWriter(crashFolder + @"\crash.txt", true);
                    writer.WriteLine("--------------------------------------");
                    writer.WriteLine(String.Format(CultureInfo.CurrentCulture, "Application crashed on {0}", DateTime.Now));
                    LogException(ex, writer);
                    writer.WriteLine("--------------------------------------\n");
                    writer.Close();
                }
                catch
                {
                }
            }

            if (guiMode)
            {
                MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Unknown error has occur. Please see {0}\\crash.txt", crashFolder),
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
            else
            {
                System.Console.WriteLine("Unknown error has occur. Please see {0}\\crash.txt", crashFolder);
                System.Console.WriteLine("Error: {0}", ex.Message);
                System.Console.WriteLine(ex.StackTrace);
            }
        }

        private static void InjectCustomResourceManagers()
        {
            ResourceManagerEx.InjectCustomResourceManagers(typeof(CliStrings), "CliStrings.resx");
            ResourceManagerEx.InjectCustomResourceManagers(typeof(GuiStrings), "GuiStrings.resx");
        }

        /// <summary>
        /// Only checks that the path is non-empty and names an existing file; the file's contents
        /// are not examined.
        /// </summary>
        private static bool IsValidProject(string projectForStart)
        {
            if (string.IsNullOrEmpty(projectForStart))
                return false;

            if (!File.Exists(projectForStart))
                return false;

            return true;
        }

        /// <summary>
        /// Walks the InnerException chain recursively. For an exception A wrapping B it writes
        /// "Exception: A", "Inner exception:", "Exception: B", "Inner exception:", "None".
        /// </summary>
        private static void LogException(Exception ex, TextWriter log)
        {
            if (ex != null)
            {
                log.WriteLine("Exception: {0}", ex);
                log.WriteLine("Inner exception:");
                LogException(ex.InnerException, log);
            }
            else
                log.WriteLine("None");
        }

        private static int RunApplication(string[] args)
        {
            // Registered before the message loop so that UI-thread exceptions go to
            // DisplayException.
            Application.ThreadException += Application_ThreadException;

            InjectCustomResourceManagers();
            ApplicationFeatures.RebrandActivationAndHost();
            ApplicationOptions.Instance.Load();
            // Set again after options are loaded, taking whatever Utils.ApplicationLogFolder
            // returns at this point.
            Logger.LogFolder = Utils.ApplicationLogFolder;

            // Examples: a single existing file path, or a single "/uac..." argument, counts as
            // valid; "x.txt" that does not exist does not; two arguments never do.
            bool isValidProject = args.Length == 1 && (IsValidProject(args[0]) || args[0].StartsWith("/uac"));
            Utils.GuiMode = args.Length == 0 || isValidProject;
            // A build without CLI support always opens the GUI, even with arguments.
            if (Utils.GuiMode || !ApplicationFeatures.HasCli)
                return RunGui(args);

            if (!ComConsole.InitializeConsoleMode(args))
            {
                // With one bad argument the user is told the project is invalid; otherwise they
                // are told that console mode is unavailable.
                if (args.Length == 1 && !isValidProject)
                    MetroMessage.Warning(null, string.Format(CultureInfo.CurrentCulture, GuiStrings.ProjectIsNotValid, args[0]), MessageBoxButtons.OK);
                else
                    MetroMessage.Warning(null, string.Format(GuiStrings.LogIsNotConsoleApp, "EvnoRo"), MessageBoxButtons.OK);

                Logger.Error(GuiStrings.LogIsNotConsoleApp);
                return 1;
            }
            return RunCli(args);
        }

        private static int RunCli(string[] args)
        {
            Logger.Info("Running in CLI mode.");
            try
            {
                LogConsole log = new LogConsole();
                for (int i = 0; i < args.Length; i++)
                {
                    // The check matches a substring, so every "/D" inside any argument is
                    // rewritten to "/detached" before processing.
                    if (args[i].Contains("/D"))
                    {
                        args[i] = args[i].Replace("/D", "/detached");
                    }
                }
                return log.Process(args);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                Common.Misc.Console.WriteLine(GuiStrings.ErrorFormat, ex.Message);
                return 1;
            }
            finally
            {
                // Runs on success and on failure, so buffered output, including the error line, is
                // written before the exit code is returned.
                Common.Misc.Console.Out.Flush();
            }
        }

        private static int RunGui(string[] args)
        {
            Logger.Info("Running in GUI mode.");
            // Only the windows need visual styles; under Mono they need a display, which a command-line run may not have.
            Application.EnableVisualStyles();
            bool uacElevation = false;
            string projectForStart = null;
            if (args.Length > 0)
            {
                // A leading "/uac" argument means elevation and no project to open; any other
                // first argument is passed on as the project path.
                if (args[0].StartsWith("/uac"))
                    uacElevation = true;
                else
                    projectForStart = args[0];
            }

            CoreEngineer.UserInterfaceObject = new EngineUIHandler();

            return StartGui(projectForStart, uacElevation);
        }

        private static int StartGui(string projectForStart, bool uacElevation)
        {
            try
            {
                DevExpress.XtraEditors.WindowsFormsSettings.AllowDpiScale = true;
                ApplicationFeatures.SetTheme();
                s_mainForm = new MainForm(uacElevation) { ProjectToOpenOnStartFileName = projectForStart };
                PleaseWait.Initialize(s_mainForm);
                Application.Run(s_mainForm);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                DisplayException(ex);
            }
            // Returns 0 even when the GUI failed, because the exception has already been logged
            // and shown.
            return 0;
        }
    }
}
