using System;
using System.Globalization;
using System.IO;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// Runs a command line: builds the program's switches, applies the arguments, shows the help
    /// when asked, lets the program validate and run, and turns a <see cref="CliException"/> into its
    /// message and exit code.
    /// </summary>
    public abstract class CliProcessor
    {
        private CliSwitchCollection m_switches;

        /// <summary>Text shown after the switch listing of the help.</summary>
        protected abstract string AppOptionsAsString { get; }

        /// <summary>Where users get support; shown after an error when not empty.</summary>
        protected abstract string ProductSupportForum { get; }

        protected abstract CliSwitchCollection CreateSwitches();

        protected abstract void InitializeAndValidateOptions(CliSwitchCollection switches);

        protected abstract int Process();

        /// <summary>Runs the command line and returns the process exit code.</summary>
        public int Process(string[] args)
        {
            WriteLine(ProductInfo.Instance.ProductName + " " + ProductInfo.Instance.FormatVersion);
            try
            {
                m_switches = CreateSwitches();
                m_switches.Parse(args);
                if (m_switches.HelpRequested)
                {
                    WriteHelp();
                    return 0;
                }

                InitializeAndValidateOptions(m_switches);
                return Process();
            }
            catch (CliException ex)
            {
                Logger.Error("Command line ended with code {0}: {1}", ex.ExitCode, ex.Message);
                if (!string.IsNullOrEmpty(ex.Message))
                    WriteLine(string.Format(CultureInfo.CurrentCulture, "Error: {0}", ex.Message));
                WriteLine("Run with /? for the list of switches.");
                if (!string.IsNullOrEmpty(ProductSupportForum))
                    WriteLine(ProductSupportForum);
                return ex.ExitCode;
            }
        }

        protected void WriteLine(string text)
        {
            Misc.Console.WriteLine("{0}", text);
        }

        /// <summary>Writes the line only when verbose output was asked for.</summary>
        protected void WriteVerboseLine(string text)
        {
            if (m_switches != null && m_switches.Verbose)
                WriteLine(text);
        }

        /// <summary>Lists every switch that is not hidden, by category, with its help text.</summary>
        protected void WriteHelp()
        {
            string exe = Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);
            WriteLine(string.Format(CultureInfo.CurrentCulture, "Usage: {0} /switch[:value] ...", exe));
            foreach (CliCategory category in m_switches.Categories)
            {
                bool titled = false;
                foreach (CliSwitch cliSwitch in category.Switches)
                {
                    if (cliSwitch.Hidden)
                        continue;
                    if (!titled)
                    {
                        WriteLine(string.Empty);
                        WriteLine(category.Text + ":");
                        titled = true;
                    }
                    WriteLine("  " + cliSwitch.Usage);
                    if (!string.IsNullOrEmpty(cliSwitch.HelpText))
                        foreach (string line in cliSwitch.HelpText.Split('\n'))
                            WriteLine("      " + line.TrimEnd('\r'));
                }
            }
            if (!string.IsNullOrEmpty(AppOptionsAsString))
            {
                WriteLine(string.Empty);
                WriteLine(AppOptionsAsString);
            }
        }
    }
}
