using System;
using System.Runtime.Serialization;


namespace SelsaRen.Common.DdlAuditing.Internal
{
    /// <summary>
    /// Is used to handle internal errors during dataflow construction
    /// </summary>
    [Serializable]
    internal class InternalException : System.ApplicationException
    {
        /// <summary>
        /// Instantiates the new exception with given source exception
        /// </summary>
        /// <param name="e">Exception e</param>
        internal InternalException(Exception e)
            : base(string.Empty, e)
        {
        }
      
        /// <summary>
        /// Initializes a new instance of the exception with serialized data.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        protected InternalException(SerializationInfo info, StreamingContext context) : base(info, context)
        {

        }
      
    }
}
