using System;
using System.Reflection;

using SelsaRen.Activation;
using SelsaRen.Common;
using SelsaRen.Engine;

namespace SelsaRen.Log
{
    /// <summary>
    /// A signature to define field that can't be cast to specific data type.
    /// </summary>
    /// <remarks>
    /// This class implements concept of NULL-able types in support for invalid value in field.
    /// </remarks>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    internal sealed class ErrorFieldImplementation : Field
    {   
        public sealed override object GetValue()
        {
			return DBNull.Value;
        }

        /// <summary>
        /// This override skips the base lazy initialization and visitor and always reports the
        /// error text.
        /// </summary>
        public sealed override string ToString()
        {
            return String.Format("Conversion error: {0}", m_error);
        }

        public sealed override string GetValueAsSqlString()
        {
            // The error is kept as a NULL literal with the message in a block comment.
            return String.Format("NULL/*Conversion error: {0}*/", m_error);
        }

        public sealed override object Accept(IFieldVisitor visitor)
        {
            return VisitorPatternHelper.AcceptVisitor(this, visitor);
        }

        internal ErrorFieldImplementation(string error, Row row, FieldHandle coreField)
            : base(row, coreField)
        {
            m_error = error;                        
        }

        protected sealed override int CompareToVirtual(IField other)
        {
            // Two error fields that reach content comparison always compare as equal; m_error
            // plays no part.
            return 0;
        }
        
        /// <summary>
        /// m_error affects only ToString and the SQL text, never comparison or hashing.
        /// </summary>
        private string m_error; // used only for decoration
    }
}
