namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// Base of a tool's exit-code constants (LogReturnCodes adds the log program's own).
    /// </summary>
    public class ErrorCodes
    {
        protected ErrorCodes()
        {
        }
    }
}
