/*
 * Exception type that wraps another exception with an empty message, and has the constructor that
 * deserialization needs for its Serializable attribute.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    /// <summary>
    /// The internal Exception class
    /// </summary>
    [Serializable]
    internal class InternalException : ApplicationException
    {
        internal InternalException(Exception e)
            : base(string.Empty, e)
        { }
        protected InternalException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
