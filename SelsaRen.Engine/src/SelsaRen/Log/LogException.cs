/*
 * An exception for errors of the log model. It has message, inner-exception and serialization
 * constructors, so it can be serialized with its data.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Log
{
    /// <summary>An error of the log model.</summary>
    [Serializable]
    public class LogException : Exception
    {
        public LogException(string message) : base(message) { }
        public LogException(string message, Exception inner) : base(message, inner) { }
        protected LogException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
