using System;
using System.Runtime.InteropServices;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Gives a windowed program the console it was started from, so that its command line writes
    /// there (the program is started as <c>&lt;exe&gt;.com</c> from a console or a script).
    /// </summary>
    public static class ComConsole
    {
        private const int ATTACH_PARENT_PROCESS = -1;

        /// <summary>
        /// Attaches to the parent's console, or opens a new one; true when the program has a console
        /// to write to. Outside Windows every process has its standard streams, so it always has one.
        /// </summary>
        public static bool InitializeConsoleMode(string[] args)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return true;
            return AttachConsole(ATTACH_PARENT_PROCESS) || AllocConsole();
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool AttachConsole(int processId);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool AllocConsole();
    }
}
