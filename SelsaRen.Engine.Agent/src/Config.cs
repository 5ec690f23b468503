using SelsaRen.Log;

namespace SelsaRen.Engine.Agent
{
    // Making this class singleton proved more complex than beneficial.
    /// <summary>
    /// Class for dealing with configuration options.
    /// </summary>
    public class Config : CoreConfig
    {
        /// <summary>
        /// Private constructor to prevent instantiation.
        /// </summary>
        private Config()
        {
        }

        /// <summary>
        /// One time initialization.
        /// </summary>
        public static void Initialize()
        {
            CommonLoggingConfig.InterceptCommonLogging();
        }
    }
}
