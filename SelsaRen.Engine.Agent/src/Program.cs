/*
 * Entry point of the engine agent process. The static constructor hooks assembly resolution so the
 * core assembly loads from a DLL matching the process bitness. Main then intercepts Common
 * logging, configures the engine log, starts the agent service and runs a message loop. Any
 * exception from startup or the loop is written to the Common logger.
 */
using System;
using System.IO;
using System.Reflection;
using SelsaRen.Engine.Agent;
using SelsaRen.Log;
using SelsaRen.Common.Logging;
using System.Windows.Forms;

namespace SelsaRen.Engine.Agent
{
    /// <summary>
    /// Main program class.
    /// </summary>
    class Program
    {
        private const string CORE_ASSEMBLY_NAME = @"SelsaRen.LogCore";
        private const string DLL_X86_SUFFIX = @"x86.dll";
        private const string DLL_X64_SUFFIX = @"x64.dll";

        private const string LOG_FOLDER = @"Log";
        private const string LOG_FILENAME = @"SelsaRenEngine.log";

        /// <summary>
        /// Indicator whether the current process is 64 bit
        /// </summary>
        private static bool Is64BitProcess
        {
            get { return IntPtr.Size == 8; }
        }

        /// <summary>
        /// Centralized place for logging configuration.
        /// </summary>
        private static void ConfigureEngine()
        {
            // This sets a log size limit of 10 * 1024 * 1024 = 10,485,760 bytes and one backup,
            // with the log in a Log folder next to the executable.
            CoreConfig.ConfigureLogging(
                     new CoreConfig.LoggingConfiguration()
                     {
                         loggingEnabled = true,
                         maximumLogSize = 10 * 1024 * 1024,
                         maximumNumberOfLogBackups = 1,
                         logFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), LOG_FOLDER),
                         logFileName = LOG_FILENAME,
                         useInterprocessLogger = true,
                         additionalHeaderInfo = "[AGENT  ]"
                     }
                 );
        }

        /// <summary>
        /// Method used to resolve assembly reference dynamically, depending on bitness.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="args">Event arguments.</param>
        /// <returns>Loaded assembly.</returns>
        private static Assembly LoadAssembly(object sender, ResolveEventArgs args)
        {
            // args.Name is a full assembly name such as "SelsaRen.LogCore, Version=…"; the text
            // before the first comma is the simple name.
            if (args.Name.Split(new char[] { ',' })[0] == CORE_ASSEMBLY_NAME)
            {
                // The suffix is appended with no separator, so a 64-bit process loads <exe
                // folder>\SelsaRen.LogCorex64.dll.
                String corePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + CORE_ASSEMBLY_NAME;

                if (Is64BitProcess)
                    corePath += DLL_X64_SUFFIX;
                else
                    corePath += DLL_X86_SUFFIX;

                return Assembly.LoadFrom(corePath);
            }
            return null;
        }

        /// <summary>
        /// Static constructor, establishes event handler for AssemblyResolve.
        /// </summary>
        static Program()
        {
            // The handler is registered in the static constructor, so it is in place before Main
            // first needs the core assembly.
            AppDomain.CurrentDomain.AssemblyResolve += LoadAssembly;
        }

        /// <summary>
        /// Engine agent main.
        /// </summary>
        static void Main()
        {
            try
            {
                Config.Initialize();
                ConfigureEngine();

                EngineAgent.Instance.Run();

                // The loop blocks until Application.Exit, which EngineAgent calls on an exit
                // request or when five minutes pass without a ping.
                Application.Run();
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
            }
        }
    }
}
