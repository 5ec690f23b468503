// Part of the stand-in for the native log-reading core: the exceptions it raises to the program.
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Engine
{
    [Serializable]
    public class EngineException : Exception
    {
        public EngineException(string message) : base(message) { }
        public EngineException(string message, Exception inner) : base(message, inner) { }
        protected EngineException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>A file the core was given is not a log, backup or database file it can read.</summary>
    [Serializable]
    public class UnknownFileFormatException : EngineException
    {
        public UnknownFileFormatException(string message) : base(message) { }
        protected UnknownFileFormatException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>The user cancelled a job.</summary>
    [Serializable]
    public class JobCanceledException : EngineException
    {
        public JobCanceledException(string message) : base(message) { }
        protected JobCanceledException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>A log source (file) cannot be read.</summary>
    [Serializable]
    public class CannotAccessLogSourceException : EngineException
    {
        public CannotAccessLogSourceException(string fileName)
            : base(string.Format("Cannot access the log source \"{0}\".", fileName))
        {
            FileName = fileName;
        }

        protected CannotAccessLogSourceException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public string FileName { get; }
    }
}
