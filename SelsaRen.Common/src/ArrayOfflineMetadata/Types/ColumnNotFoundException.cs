/*
 * Exception for a column that cannot be found, with the usual four exception constructors.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    [Serializable]
    public class ColumnNotFoundException : Exception
    {
        public ColumnNotFoundException()
        {
        }

        public ColumnNotFoundException(string message)
            : base(message)
        {
        }

        public ColumnNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor, used when an instance is rebuilt from serialized data.
        /// </summary>
        protected ColumnNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
