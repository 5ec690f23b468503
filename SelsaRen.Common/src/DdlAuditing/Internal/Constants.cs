/*
 * Shared fixed codes: two-character object type names, with a trailing space padding the
 * single-letter codes, two Status2 bit masks, and two value-class numbers.
 */
namespace SelsaRen.Common.DdlAuditing.Internal
{
    internal static class Constants
    {
        #region TypeNames

        internal const string USER_TABLE_TYPE = "U ";

        internal const string FOREIGN_KEY_TYPE = "F ";

        internal const string PRIMARY_KEY_TYPE = "PK";

        internal const string UNIQUE_CONSTRAINT_TYPE = "UQ";

        internal const string DEFAULT_CONSTRAINT_TYPE = "D ";

        internal const string CHECK_CONSTRAINT_TYPE = "C ";

        internal const string TRIGGER_TYPE = "TR";

        internal const string CLR_TRIGGER_TYPE = "TA";

        #endregion TypeNames

        #region Status2 bit
        /// <summary>
        /// Each mask is a single distinct bit, so both can be tested within one Status2 value.
        /// </summary>
        internal const int FILE_TABLE_STATUS2_BIT = 0x00000002;

        internal const int FILE_TABLE_SUBOBJECT_STATUS2_BIT = 0x00000001;
        #endregion Status2 bit

        internal const int COMPUTED_COLUMN_VALCLASS = 2;

        internal const int FILE_TABLE_OPTION_VALCLASS = 98;
    }
}
