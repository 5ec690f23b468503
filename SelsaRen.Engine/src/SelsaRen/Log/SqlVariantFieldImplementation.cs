/*
 * Represents a sql_variant log field by wrapping another Field, m_value, that carries the real
 * typed value. Value access, visiting, hashing and comparison are passed to that inner field.
 * Validity, nullness and column data come from the base Field's lazy initialization. SQL output
 * wraps the inner value in a CAST to its declared type, and the type declaration appends the inner
 * type as a SQL comment.
 */
using System.Text;

using System;
using System.Reflection;

using SelsaRen.Activation;
using SelsaRen.Common;
using SelsaRen.Engine;

namespace SelsaRen.Log
{
    /// <summary>
    /// A typed implementation of variant data fields in transaction log.
    /// </summary>
    /// <remarks>
    /// Sql_variant fields are responsible for representing database's sql_variant data type.
    /// </remarks>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    internal sealed class SqlVariantFieldImplementation : Field, ISqlVariantField
    {    
        public sealed override object GetValue()
        {            
            return m_value.GetValue();            
        }

        public sealed override object Accept(IFieldVisitor visitor)
        {            
            return m_value.Accept(visitor); // visit inner value (Path: visitor.LogFieldSqlVariantValue)            
        }

        public sealed override int GetHashCode()
        {
            // Uses the inner field's hash instead of the base Field hash, which is taken from the
            // column Type.
            return m_value.GetHashCode();
        }

        public override string SqlServerTypeDeclaration
        {
            get
            {
				StringBuilder sb = new StringBuilder();

				sb.Append( base.SqlServerTypeDeclaration );

            	if (m_value != null)
            	{
					sb.Append( START_SQL_COMMENT );
					sb.Append( m_value.SqlServerTypeDeclaration );
					sb.Append( END_SQL_COMMENT );					
            	}

                return sb.ToString();
            }
        }

        public sealed override string GetValueAsSqlString()
        {                          
            // Invalid is checked before null, in the same order as the base GetValueAsSqlString.
            if (!IsValid)
                return INVALID_VALUE_SQL_STRING;

            if (IsNull)
                return Utility.NULL_STRING;

			// Builds CAST(inner AS TYPE) with the type upper-cased; e.g. an inner SQL string 42
			// with the declaration int yields "CAST(42 AS INT)".
			StringBuilder sb = new StringBuilder();

			sb.Append( START_CAST );
			sb.Append( m_value.GetValueAsSqlString() );
			sb.Append( CAST_AS );              
			sb.Append( m_value.FullTypeDeclaration.ToUpper() );
			sb.Append( END_CAST );

            return sb.ToString();     
        }

        public IField InnerValue
        {
            get
            {
                return m_value;
            }
        }
        
        internal SqlVariantFieldImplementation(Field value, Row row, FieldHandle coreField)
			: base(row, coreField)
		{
            m_value = value;            
		}

        protected sealed override int CompareToVirtual(IField otherIField)
        {                        
            Field thisValue  =  m_value;
            // The cast holds because CompareContent only calls CompareToVirtual when both objects
            // have the same runtime type.
            Field otherValue  = (otherIField as SqlVariantFieldImplementation).m_value;

			// Different inner types are ordered by their DatabaseFieldType value: the smaller type
			// returns -1, the larger returns 1.
			if( thisValue.Type != otherValue.Type )
			{
				int ret = -1;

				if( thisValue.Type >= otherValue.Type )
					ret = -(ret);

				return ret;
			}

            // http://social.msdn.microsoft.com/forums/en-us/csharpgeneral/thread/2882b10a-752a-48a5-9aef-118a3d5db25a
            // Serch for SqlVariant
            // Interpretation 2011.03.28 - static and dynamic .Net type of the field object shall determine 
            // availabilty of the reference comparison operator outcome.
            ReferenceComparisonHelper.ReferenceComparisonResult result =
				ReferenceComparisonHelper.ReferenceComparison(thisValue, otherValue);
            // Same-instance and null cases are settled here. Otherwise the inner CompareTo runs
            // the full Field comparison on the inner fields.
            if (ReferenceComparisonHelper.CanConvertResultToCompareToResult(result))
                return ReferenceComparisonHelper.ConvertResultToCompareToResult(result);
            else
				return thisValue.CompareTo(otherValue);
        }

        private Field m_value;

        /// <summary>
        /// These delimiters wrap the inner type declaration in SqlServerTypeDeclaration.
        /// </summary>
        private static string START_SQL_COMMENT =" /*";
        private static string END_SQL_COMMENT  = "*/";

        /// <summary>
        /// These pieces form the CAST expression built in GetValueAsSqlString.
        /// </summary>
        private static string START_CAST = "CAST(";
        private static string CAST_AS     = " AS ";
        private static string END_CAST    = ")";
    }
}
