using System;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// A command-line failure that ends the run with its own exit code.
    /// </summary>
    [Serializable]
    public class CliException : Exception
    {
        public CliException(int exitCode, string message)
            : base(message)
        {
            ExitCode = exitCode;
        }

        /// <summary>The code the process exits with.</summary>
        public int ExitCode { get; }
    }
}
