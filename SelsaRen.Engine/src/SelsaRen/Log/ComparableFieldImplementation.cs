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
            ComparableFieldType val0  =  m_value;
            // The cast succeeds because CompareContent has already required both fields to be the
            // same runtime class.
            ComparableFieldType val1  = (otherIField as ComparableFieldImplementation<ComparableFieldType>).m_value;
			
            // Null values are settled by the reference check before val0.CompareTo is called.
            ReferenceComparisonHelper.ReferenceComparisonResult result = 
                ReferenceComparisonHelper.ReferenceComparison(val0, val1);
            if (ReferenceComparisonHelper.CanConvertResultToCompareToResult(result))
                return ReferenceComparisonHelper.ConvertResultToCompareToResult(result);
            else
                return val0.CompareTo(val1);
        }    

        private ComparableFieldType m_value = default(ComparableFieldType);
	}
}
