/*
 * Formats values for the XML export. Nulls and unavailable values become empty strings, text and
 * blob parts pass through ExportVisitorHelpers.FixInvalidXmlChars, and blob prefixes come from
 * GetPrefixOnlyIfBinaryColumn.
 */
using SelsaRen.Engine;
using System;

namespace SelsaRen.Log.Classes.Exporters
{
    public class XmlFormatter : Formatter
    {
        #region Constructors and Destructors

        public XmlFormatter()
        {
        }

        #endregion Constructors and Destructors

        #region Public Properties

        public override string RawNotAvailable
        {
            get { return string.Empty; }
        }

        public override string RawNull
        {
            get { return string.Empty; }
        }

        #endregion Public Properties

        #region Public Methods

        public override string FormatBlobPartToRaw( string value )
        {
            return ExportVisitorHelpers.FixInvalidXmlChars(value);
        }

        /// <summary>
        /// A null string maps to RawNull, which is empty here.
        /// </summary>
        public override string FormatToRaw( string value )
        {
            if( value == null )
            {
                return RawNull;
            }

            return ExportVisitorHelpers.FixInvalidXmlChars(value);
        }

        /// <summary>
        /// A Bit column's value is cast to bool and written through BoolToBit; any other type is
        /// formatted from its ToString text, which goes through the string overload.
        /// </summary>
        public override string FormatToRaw( Field value )
        {
            if( value.Column.Type == DatabaseFieldType.Bit )
            {
                return ExportVisitorHelpers.BoolToBit((bool) value.GetValue());
            }
            return FormatToRaw(value.ToString());
        }

        public override string GetRawBlobPrefix( DatabaseFieldType type, int xtype )
        {
            return ExportVisitorHelpers.GetPrefixOnlyIfBinaryColumn(type, xtype);
        }

        #endregion Public Methods
    }
}
