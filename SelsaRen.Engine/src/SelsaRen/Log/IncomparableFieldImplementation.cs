using System;
using System.Reflection;

using SelsaRen.Activation;
using SelsaRen.Common;
using SelsaRen.Engine;

namespace SelsaRen.Log
{
    /// <summary>
    /// A typed implementation of <i>incomparable</i> data fields of in transaction log.
    /// </summary>
    /// <remarks>
    /// Bit and image types as well as any object types and all become instances of
    /// IncomparableFieldImplementation. Binary comparison has to be used to compare their content (if possible).
    /// All members are thread safe.
    /// </remarks>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    internal sealed class IncomparableFieldImplementation<IncomparableFieldType> : Field
	{
        public sealed override object GetValue()
        {
            return m_value;            
        }

        public sealed override object Accept(IFieldVisitor visitor)
        {
            return VisitorPatternHelper.AcceptVisitor(this, visitor);
        }
        
        internal IncomparableFieldType Value
        {
            get { return m_value; }
        }
        
        internal IncomparableFieldImplementation(IncomparableFieldType value, Row row, FieldHandle coreField)
			: base(row, coreField)
		{
            m_value = value;
		}
        
        protected sealed override int CompareToVirtual(IField other)
        {
            // The value has no ordering of its own, so the fields are ordered through their binary
            // stream contents.
            return GetBinaryStream().CompareTo(other.GetBinaryStream());
        }
        
        private IncomparableFieldType m_value;
	}
}
