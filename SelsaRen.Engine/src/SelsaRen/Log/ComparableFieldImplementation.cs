using System;
using System.Reflection;

using SelsaRen.Activation;
using SelsaRen.Common;
using SelsaRen.Engine;

namespace SelsaRen.Log
{
	/// <summary>
	/// A typed implementation of <i>comparable</i> data fields in transaction log.
	/// </summary>
	/// <typeparam name="ComparableFieldType">
	/// IComparable implementation type
	/// </typeparam>
	/// <remarks>
	/// An abstraction of database log field for types whose content is comparable with the other type.
	/// All members are thread safe.
	/// </remarks>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	internal sealed class ComparableFieldImplementation<ComparableFieldType> : Field
        where ComparableFieldType : IComparable
	{		 
        public sealed override object GetValue()
        {
            return m_value;
        }

		public sealed override object Accept(IFieldVisitor visitor)
		{
            return VisitorPatternHelper.AcceptVisitor(this, visitor);
		}

        /// <summary>
        /// A null value falls back to the reference hash. Otherwise the hash follows the value.
        /// </summary>
        public sealed override int GetHashCode()
        {
            if (object.ReferenceEquals(m_value, null))
                return base.GetHashCode();
            else
                return m_value.GetHashCode();
        }

        internal ComparableFieldType Value
        {
            get { return m_value; }
        }

		internal ComparableFieldImplementation(ComparableFieldType value, Row row, FieldHandle coreField)
			: base(row, coreField)
		{
            m_value = value;            	
		}
                
        protected sealed override int CompareToVirtual(IField otherIField)
        {   
            ComparableFieldType thisValue  =  m_value;
            // The cast succeeds because CompareContent has already required both fields to be the
            // same runtime class.
            ComparableFieldType otherValue  = (otherIField as ComparableFieldImplementation<ComparableFieldType>).m_value;
			
            // Null values are settled by the reference check before thisValue.CompareTo is called.
            ReferenceComparisonHelper.ReferenceComparisonResult result = 
                ReferenceComparisonHelper.ReferenceComparison(thisValue, otherValue);
            if (ReferenceComparisonHelper.CanConvertResultToCompareToResult(result))
                return ReferenceComparisonHelper.ConvertResultToCompareToResult(result);
            else
                return thisValue.CompareTo(otherValue);
        }    

        private ComparableFieldType m_value = default(ComparableFieldType);
	}
}
