/*
 * Defines an internal serializable exception type in namespace j whose three constructors hand
 * message, inner exception or serialization data straight to System.Exception.
 */
using System;
using System.Runtime.Serialization;

namespace j
{
    [SerializableAttribute()]
    internal class Exception : System.Exception
    {
        public Exception(string message, System.Exception innerException) :
            base(message, innerException)
        {
        }

        public Exception(string message) :
            base(message)
        {
        }

        protected Exception(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
