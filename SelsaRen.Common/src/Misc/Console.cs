using System.IO;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// The program's console output. The windowed program writes here once
    /// <see cref="ComConsole.InitializeConsoleMode"/> has given it a console.
    /// </summary>
    public static class Console
    {
        public static TextWriter Out => System.Console.Out;

        public static void WriteLine(string format, params object[] args)
        {
            Out.WriteLine(format, args);
        }
    }
}
