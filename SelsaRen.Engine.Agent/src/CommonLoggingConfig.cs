/*
 * Forwards messages from the SelsaRen.Common.Logging logger into the engine log held by
 * CoreEngineer.Log. InterceptCommonLogging first checks that the six named levels have equal
 * integer values in both enums, because forwarding converts a level by casting. It then opens the
 * Common logger to all levels and subscribes a handler that converts each level and writes the
 * message to the engine log.
 */
using SelsaRen.Log;
using System;

namespace SelsaRen.Engine.Agent
{
    /// <summary>
    /// Static class with code of SelsaRen.Common.Logging configuration.
    /// </summary>
    public static class CommonLoggingConfig
    {
        /// <summary>
        /// Enforces the intercepting of Common.Logging messages and sends them to the internal logging.
        /// </summary>
        public static void InterceptCommonLogging()
        {
            // Throwing here stops the handler from being attached when the enums disagree, since
            // the cast would otherwise file messages under the wrong engine level.
            if (!EnforceCommonAndEngineLoggingLevelEquality())
                throw new Exception(Constants.CommonAndEngineLogLevelsAreNotIdenticalError);

            // Setting the level to All means no Common message is filtered out before it reaches
            // the handler.
            SelsaRen.Common.Logging.Logger.Level = SelsaRen.Common.Logging.LoggingLevel.All;
            // Removing the handler before adding it keeps a repeated call from logging each
            // message twice.
            SelsaRen.Common.Logging.Logger.MessageLogged -= LoggerMessageLogged;
            SelsaRen.Common.Logging.Logger.MessageLogged += LoggerMessageLogged;
        }

        private static LogMessageLevel ConvertFromCommonToEngineLoggingLevel(SelsaRen.Common.Logging.LoggingLevel level)
        {
            // All is mapped by name because only the six named levels are checked for equal
            // values; Warn, for example, keeps its integer value through the cast.
            return level == (SelsaRen.Common.Logging.LoggingLevel.All)
                ? LogMessageLevel.All
                : (LogMessageLevel)level;
        }

        private static bool CommonAndEngineLoggingLevelEquals(SelsaRen.Common.Logging.LoggingLevel commonLevel, LogMessageLevel engineLevel)
        {
            return (int)commonLevel == (int)engineLevel;
        }

        private static bool EnforceCommonAndEngineLoggingLevelEquality()
        {
            return CommonAndEngineLoggingLevelEquals(SelsaRen.Common.Logging.LoggingLevel.Fatal, LogMessageLevel.Fatal)
                && CommonAndEngineLoggingLevelEquals(SelsaRen.Common.Logging.LoggingLevel.Error, LogMessageLevel.Error)
                && CommonAndEngineLoggingLevelEquals(SelsaRen.Common.Logging.LoggingLevel.Warn, LogMessageLevel.Warn)
                && CommonAndEngineLoggingLevelEquals(SelsaRen.Common.Logging.LoggingLevel.Info, LogMessageLevel.Info)
                && CommonAndEngineLoggingLevelEquals(SelsaRen.Common.Logging.LoggingLevel.Debug, LogMessageLevel.Debug)
                && CommonAndEngineLoggingLevelEquals(SelsaRen.Common.Logging.LoggingLevel.Trace, LogMessageLevel.Trace);
        }

        private static void LoggerMessageLogged(SelsaRen.Common.Logging.LoggingLevel level, string message)
        {
            CoreEngineer.Log.Message(ConvertFromCommonToEngineLoggingLevel(level), message);
        }
    }
}
