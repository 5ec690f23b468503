using System;
using System.Reflection;

using SelsaRen.Activation;
using SelsaRen.Common;
using SelsaRen.Engine;

namespace SelsaRen.Log
{
    /// <summary>
    /// A signature to define NULL value.
    /// </summary>
    /// <remarks>
    /// This class implements concept of NULL-able types in support for visitors.
    /// </remarks>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    internal sealed class NullFieldImplementation : Field
    {       
        public sealed override object GetValue()
        {
			// NULL is exposed as DBNull.Value.
			return DBNull.Value;
        }
        
        public sealed override object Accept(IFieldVisitor visitor)
        {
            return VisitorPatternHelper.AcceptVisitor(this, visitor);
        }

        /// <summary>
        /// Built from a Column, this field counts as initialized at once and keeps IsNull true.
        /// </summary>
        internal NullFieldImplementation(Row row, Column column)
            : base(row, column)
        {
        }

        internal NullFieldImplementation(Row row, FieldHandle coreField)
            : base(row, coreField)
        {
        }       

        protected sealed override int CompareToVirtual(IField other)
        {
            // This is reached only after the validity and null checks. Any two such fields compare
            // as equal.
            return 0;
        }
    }
}
