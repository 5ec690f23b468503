/*
 * Extends ErrorCodes with return code 101 for an expired evaluation; the private constructor
 * prevents creating instances.
 */
using SelsaRen.Common.Cli;

namespace SelsaRen.Log.Gui.Classes.Cli
{
    public sealed class LogReturnCodes : ErrorCodes
    {
        public const int EVALUATION_EXPIRED = 101;

        private LogReturnCodes()
        {
        }
    }
}
