using SelsaRen.Common;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.Logging;
using SelsaRen.Engine;
using SelsaRen.Log.Properties;


using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System;

namespace SelsaRen.Log.Classes.Exporters
{
	/// <summary>
	/// Helper methods for different export visitors like <see cref="LogExportVisitor"/>
	/// </summary>
	public static class ExportVisitorHelpers
	{		
		/// <summary>
		/// Binary data prefix string for SQL script outputs
		/// </summary>
		internal const string BINARY_DATA_PREFIX = "0x";
		/// <summary>
		/// Bit false constant
		/// </summary>
		internal const string BIT_FALSE          = "0";
		/// <summary>
		/// Bit true constant
		/// </summary>
		internal const string BIT_TRUE           = "1";
		/// <summary>
		/// Double quoted NULL string
		/// </summary>
		internal const string DOUBLE_QUOTED_NULL_STRING = "\"NULL\"";
		/// <summary>
		/// N/A string
		/// </summary>
		internal const string NA_STRING = "N/A";
		/// <summary>
		/// Null string
		/// </summary>
		internal const string NULL_STRING = "NULL";
		/// <summary>
		/// Pipe character string
		/// </summary>
		internal const string PIPE = "|";
		/// <summary>
		/// Tab character string
		/// </summary>
		internal const string TAB = "\t";
		/// <summary>
		/// Unknown name name constant
		/// </summary>
		internal const string UNKNOWN_NAME = "UNKNOWN"; 
		/// <summary>
		/// SQL transaction state name
		/// </summary>
		private const string ABORTED_TRANSACTION_STATE_NAME = "ABORTED"; 
		/// <summary>
		/// SQL transaction state name
		/// </summary>
		private const string COMMITTED_TRANSACTION_STATE_NAME = "COMMITTED"; 
		/// <summary>
		/// Date time format constant
		/// </summary>
		private const string DATE_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss.fff"; 
		/// <summary>
		/// Date time format for SQL scripts
		/// </summary>
		private const string DATE_TIME_SQL_FORMAT = "yyyyMMdd HH:mm:ss.fff";
		/// <summary>
		/// SQL delete operation name
		/// </summary>
		private const string DELETE_OPERATION_NAME = "DELETE"; 
		/// <summary>
		/// Constant for double double quotes
		/// </summary>
		private const string DOUBLE_DOUBLE_QUOTES = "\"\""; 
		/// <summary>
		/// SQL insert operation name
		/// </summary>
		private const string INSERT_OPERATION_NAME = "INSERT";
		/// <summary>
		/// Question mark character
		/// </summary>
		private const char QUESTION_MARK = '?';
		/// <summary>
		/// SQL running transaction state name
		/// </summary>
		private const string RUNNING_TRANSACTION_STATE_NAME = "RUNNING";
		/// <summary>
		/// Single double quote character string
		/// </summary>
		private const string SINGLE_DOUBLE_QUOTE = "\"";
		/// <summary>
		/// SQL update operation name
		/// </summary>
		private const string UPDATE_OPERATION_NAME = "UPDATE";
		// Special characters that are not allowed in XML or HTML.
		private static readonly char[] s_nonPrintCharSet = new char[]
		{
			'\x00','\x01','\x02','\x03','\x04','\x05','\x06','\x07',
			'\x08','\x09','\x0A','\x0B','\x0C','\x0D','\x0E','\x0F',
			'\x10','\x11','\x12','\x13','\x14','\x15','\x16','\x17',
			'\x18','\x19','\x1A','\x1B','\x1C','\x1D','\x1E','\x1F',
		}; 
		// Special characters that are not allowed in XML or HTML.
		private static readonly char[] s_nonPrintCharSetExceptTab = new char[]
		{
			'\x00','\x01','\x02','\x03','\x04','\x05','\x06','\x07',
			'\x08',           '\x0A','\x0B','\x0C','\x0D','\x0E','\x0F',
			'\x10','\x11','\x12','\x13','\x14','\x15','\x16','\x17',
			'\x18','\x19','\x1A','\x1B','\x1C','\x1D','\x1E','\x1F',
		}; 
		// Special characters that are not allowed in XML or HTML.
		private static readonly char[] s_xmlInvalidCharSet = new char[]
		{
			'\x00','\x01','\x02','\x03','\x04','\x05','\x06','\x07',
			'\x08',           '\x0B','\x0C',       '\x0E','\x0F',
			'\x10','\x11','\x12','\x13','\x14','\x15','\x16','\x17',
			'\x18','\x19','\x1A','\x1B','\x1C','\x1D','\x1E','\x1F',
			'\x7F',
		}; 

		/// <summary>
		/// Gets single or double SQL statement BEFORE/AFTER
		/// </summary>
		public static string BeforeAfterDdl
		{
			// Resource text; the visitor decides whether it holds one or two statements.
			get { return Resources.SELSAREN_BEFORE_AFTER; }
		}
		/// <summary>
		/// Gets exported SQL DB Change Log statement
		/// </summary>
		public static string ExportDdl
		{
			get { return Resources.SELSAREN_EXPORT; }
		}

		/// <summary>
		/// Converts a bool into a bit string
		/// </summary>
		/// <param name="value">Bool value</param>
		/// <returns>Bit string</returns>
		public static string BoolToBit(bool value)
		{
			// Bits are written as "0" or "1" rather than True/False so SQL and bulk loads accept
			// them.
			return value == false ? BIT_FALSE : BIT_TRUE;
		}

		/// <summary>
		/// Converts a DateTime into a SQL string
		/// </summary>
		/// <param name="date">DateTime</param>
		/// <returns>SQL-compliant DateTime string</returns>
		public static string DateToSqlString(DateTime date)
		{
			// Invariant culture plus the unseparated date keeps the text independent of the
			// machine's locale, e.g. 2021-03-05 14:07:09.123 becomes "20210305 14:07:09.123".
			return date.ToString(DATE_TIME_SQL_FORMAT, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Converts a DateTime into a string
		/// </summary>
		/// <param name="date">DateTime</param>
		/// <returns>String</returns>
		public static string DateToString(DateTime date)
		{
			// Display format with dashes, e.g. "2021-03-05 14:07:09.123"; invariant culture keeps
			// separators fixed on any locale.
			return date.ToString(DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Converts a DateTime into a string
		/// </summary>
		/// <param name="date">DateTime</param>
		/// <returns>String</returns>
		public static string DateToString(DateTime? date)
		{
			// A missing date is written as the literal NULL rather than an empty string.
			if (date == null) return NULL_STRING;
			return DateToString(date.Value);
		}

		/// <summary>
		/// Converts a double into a string
		/// </summary>
		/// <param name="value">Double value</param>
		/// <returns>String</returns>
		public static string DoubleToString(double value)
		{
			// Invariant culture always uses '.' as the decimal separator, so 1.5 never comes out
			// as "1,5".
			return value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Duplicates each double quote (") character for that character to be included
		/// in exactly that form in CSV file format
		/// </summary>
		/// <param name="value">Value string</param>
		/// <returns>Copy of the current string where the original double quote (") character is doubled</returns>
		public static string FixDoubleQuotes(string value)
		{
			// Throws on null; callers must pass a string. For example, a"b becomes a""b.
			return value.Replace("\"", "\"\"");
		}

		/// <summary>
		/// Fix XML invalid chars
		/// </summary>
		/// <param name="value">String</param>
		/// <returns>Result</returns>
		public static string FixInvalidXmlChars(string value)
		{
			// Tab, line feed and carriage return are kept because XML allows them; other control
			// characters and DEL become '?'.
			return ConvertCharacterSet(value, s_xmlInvalidCharSet, new Action<StringBuilder, char>(FixInvalidChar));
		}

		/// <summary>
		/// Fix HTML invalid chars
		/// </summary>
		/// <param name="value">String</param>
		/// <returns>Result</returns>
		public static string FixInvalidHtmlChars(string value)
		{
			// Uses the same set as XML, so '&' never reaches the handler's escape branch and only
			// control characters are replaced.
			return ConvertCharacterSet(value, s_xmlInvalidCharSet, new Action<StringBuilder, char>(FixInvalidHtmlChar));
		}

        /// <summary>
        /// Fix invalid HTML char
        /// </summary>
        /// <param name="s">String builder</param>
        /// <param name="c">Char</param>
        private static void FixInvalidHtmlChar(StringBuilder s, char c)
		{			
			// '&' is escaped so that it remains literal text; any other character that reaches
			// here becomes '?'.
			if (c == '&')
				s.Append("&amp;");
			else
				s.Append(QUESTION_MARK);
		}

        /// <summary>
        /// Fix invalid char
        /// </summary>
        /// <param name="s">String builder</param>
        /// <param name="c">Char</param>
        public static void FixInvalidChar(StringBuilder s, char c)
		{
			s.Append(QUESTION_MARK);
		}

		/// <summary>
		/// Fix non-print chars
		/// </summary>
		/// <param name="value">String</param>
		/// <returns>Result</returns>
		public static string FixNonPrintChars(string value)
		{
			// Replaces every character below 0x20, tab and line breaks included, so a value stays
			// on one line of bulk text.
			return ConvertCharacterSet(value, s_nonPrintCharSet, new Action<StringBuilder, char>(FixInvalidChar));
		}

		/// <summary>
		/// Fix non-print chars except tab
		/// </summary>
		/// <param name="value">String</param>
		/// <returns>Result</returns>
		public static string FixNonPrintCharsExceptTab(string value)
		{
			// The same as FixNonPrintChars but it keeps tab.
			return ConvertCharacterSet(value, s_nonPrintCharSetExceptTab, new Action<StringBuilder, char>(FixInvalidChar));
		}

		/// <summary>
		/// Gets the wide decoder for the specified column
		/// </summary>
		/// <param name="column">Column to get the decoder for</param>
		/// <returns>Decoder for the specified column</returns>
		public static Decoder GetDecoderForCollation(IColumn column)
		{
			Decoder decoder;
			switch (column.Type)
			{
				// National (N-prefixed) types are always UTF-16 whatever their collation.
				case DatabaseFieldType.NChar:
				case DatabaseFieldType.NText:
				case DatabaseFieldType.NVarChar:
					decoder = Encoding.Unicode.GetDecoder();
					break;
				default:
					// Non-Unicode text is decoded with the code page of the column's collation.
					decoder = GetEncoding(column.CollationId).GetDecoder();
					break;
			}
			// Starts from a clean state so that no partial bytes carry over from earlier use.
			decoder.Reset();
			return decoder;
		}

		/// <summary>
		/// Gets a row's fields
		/// </summary>
		/// <param name="row">Row</param>
		/// <returns>List of fields</returns>
		public static List<Field> GetFields(Row row)
		{
			List<Field> fields = new List<Field>();
			foreach (Field item in row)
				fields.Add(item);
			return fields;
		}

		/// <summary>
		/// Gets ID key for the specified table and row
		/// </summary>
		/// <param name="table">Table</param>
		/// <param name="row">Row</param>
		/// <param name="clusteredIndexRow">clusteredIndexRow</param>
		/// <returns>ID key</returns>
		public static string GetIdKey(ITable table, Row row, Row clusteredIndexRow)
		{
			// Returns NULL when there is no table, or when both rows are missing.
			if (table == null || (row == null && clusteredIndexRow == null))
				return NULL_STRING;

			// The clustered key takes precedence over the primary key; a supplied clustered-index
			// row is used before the row's own clustered key.
			if (table.HasClusteredIndex)
			{
				if (clusteredIndexRow != null && clusteredIndexRow.IsValid)
					return GetIdKeyString(clusteredIndexRow);
				if (row != null && row.IsValid)
					return GetIdKeyString(row.ClusteredKey);
				return NULL_STRING;
			}
			else if (table.HasPrimaryKey)
			{
				if (row != null && row.IsValid)
					return GetIdKeyString(row.PrimaryKey);
				return NULL_STRING;
			}

			// A heap with no primary key has no identifying key, so the result is empty, which
			// differs from NULL.
			return string.Empty;
		}

		/// <summary>
		/// Converts a key into a string
		/// </summary>
		/// <param name="row">Key key that made of table's key fields</param>
		/// <returns>Unique key</returns>
		public static string GetIdKeyString(Row row)
		{
			// Joins the key fields with '|', e.g. fields 5, null and "A" give "5|NULL|A"; an empty
			// row gives "".
			StringBuilder keyValue = new StringBuilder();
			bool first = true;
			foreach (Field item in row)
			{
				if (first)
					first = false;
				else
					keyValue.Append(PIPE);
                // A missing field, a null flag and a null value all produce the same NULL text.
                if (null == item || item.IsNull || item.GetValue() == null)
				{
					keyValue.Append(NULL_STRING);
				}
				else
				{
					keyValue.Append(item.GetValue());
				}
			}
			return keyValue.ToString();
		}

		/// <summary>
		/// Gets DB operation string
		/// </summary>
		/// <param name="operation">Log operation</param>
		/// <returns>DB operation string</returns>
		public static string GetOperationTypeName(ILogOperation operation)
		{
			// DML operations are named by kind (INSERT/UPDATE/DELETE); DDL operations use their
			// own name.
			if (operation is DmlLogOperation)
            {
                DmlLogOperation dmlLogOperation = operation as DmlLogOperation;
				if (dmlLogOperation != null) return GetOperationTypeName(dmlLogOperation.OperationType);
            }
			else if (operation is DdlLogOperation)
			{
				DdlLogOperation ddlLogOperation = operation as DdlLogOperation;
				if (ddlLogOperation != null) return ddlLogOperation.Name;
			}

			// Unrecognized operation types are logged and exported as UNKNOWN rather than
			// throwing.
			Logger.Error("Unknown operation type {0}", operation.GetType());
			return UNKNOWN_NAME;
		}

		/// <summary>
		/// Gets DB operation string
		/// </summary>
		/// <param name="type">Operation type</param>
		/// <returns>DB operation string</returns>
		public static string GetOperationTypeName(DmlOperationType type)
		{
			switch (type)
			{
				case DmlOperationType.Insert: return INSERT_OPERATION_NAME;
				case DmlOperationType.Update: return UPDATE_OPERATION_NAME;
				case DmlOperationType.Delete: return DELETE_OPERATION_NAME;
				default:
					// New enum members show up as UNKNOWN in exports until they are added here.
					Logger.Error("Unknown operation type {0}", type);
					return UNKNOWN_NAME;
			}
		}

		/// <summary>
		/// Gets the prefix only if the column is a binary (not text, but image) column
		/// </summary>
		/// <param name="type">Column serverside type</param>
		/// <param name="xtype">Column clientside type</param>
		/// <returns>0x if column is truly binary, otherwise - empty string</returns>
		public static string GetPrefixOnlyIfBinaryColumn(DatabaseFieldType type, int xtype)
		{
			if (IsBinaryColumn(type, xtype))
				return BINARY_DATA_PREFIX;
			return string.Empty;
		}

		/// <summary>
		/// Gets a hash of the text that is the same in every run and on every runtime, which
		/// String.GetHashCode is not, so rows exported by separate runs key the same database row
		/// </summary>
		/// <param name="text">Text to hash</param>
		/// <returns>Hash of the text</returns>
		public static int GetStableHash(string text)
		{
			int hash = 0;
			foreach (char c in text)
				Hasher.Combine(ref hash, c);
			return hash;
		}

		/// <summary>
		/// Gets transaction string
		/// </summary>
		/// <param name="state">Transaction state</param>
		/// <returns>Transaction string</returns>
		public static string GetTransactionStateName(TransactionState state)
		{
			switch (state)
			{
				case TransactionState.Committed: return COMMITTED_TRANSACTION_STATE_NAME;
				case TransactionState.Aborted: return ABORTED_TRANSACTION_STATE_NAME;
				case TransactionState.Running: return RUNNING_TRANSACTION_STATE_NAME;
				default:
					// Unrecognized states are logged and exported as UNKNOWN rather than throwing.
					Logger.Error("Unknown transaction state {0}", state);
					return UNKNOWN_NAME;
			}
		}

		/// <summary>
		/// Determines if the field is a binary (not text, but image) column
		/// </summary>
		/// <param name="type">Column serverside type</param>
		/// <param name="xtype">Column clientside type</param>
		/// <returns>True if column is truly binary, otherwise - false</returns>
		public static bool IsBinaryColumn(DatabaseFieldType type, int xtype)
		{
			// For types at or above Udt, except Xml and Udo1, the stored xtype decides the
			// classification.
			if (type != DatabaseFieldType.Xml && type != DatabaseFieldType.Udo1 &&
				type >= DatabaseFieldType.Udt)
			{
				type = (DatabaseFieldType)xtype;
			}

			// Xml and Udo1 are always treated as text, even though they sit in the range that
			// counts as binary.
			switch (type)
			{
				case DatabaseFieldType.Xml:
				case DatabaseFieldType.Udo1:
					return false;
				case DatabaseFieldType.Image:
				case DatabaseFieldType.VarBinary:
				case DatabaseFieldType.Binary:
					return true;
			}
			// Anything above Udt that has not already been matched counts as binary.
			return type > DatabaseFieldType.Udt;
		}

        /// <summary>
        /// Convert character set
        /// </summary>
        /// <param name="str">String</param>
        /// <param name="characterSet">Character set</param>
        /// <param name="handler">Handler</param>
        /// <returns>Converted string</returns>
        private static string ConvertCharacterSet(string str, char[] characterSet, Action<StringBuilder, char> handler)
		{
			// When nothing matches, the input string is returned unchanged with no allocation.
			int matchIndex = str.IndexOfAny(characterSet, 0);
			if (matchIndex < 0)
				return str;
			StringBuilder s = new StringBuilder();
			int copyFrom = 0;
			while (matchIndex >= 0)
			{
				// Copies the text between the previous match and the current one, then lets the
				// handler append the replacement.
				s.Append(str.Substring(copyFrom, matchIndex - copyFrom));
				handler(s, str[matchIndex]);
				copyFrom = matchIndex + 1;
				matchIndex = str.IndexOfAny(characterSet, copyFrom);
			}
			// Appends the tail after the last match; the tail is empty if the string ends with a
			// matched character.
			s.Append(str.Substring(copyFrom, str.Length - copyFrom));
			return s.ToString();
		}

		/// <summary>
		/// Gets the Encoding object associated with the collation identified by the collation ID
		/// </summary>
		/// <param name="collationId">Collation ID</param>
		/// <returns>Encoding object</returns>
		private static Encoding GetEncoding(int collationId)
		{
			// The code page comes from the server's collation table.
			return Encoding.GetEncoding(SystemProperties.Instance().GetCollationCodePage(collationId));
		}

        /// <summary>
        /// GUI formatter implementation
        /// </summary>
        public sealed class GuiFormatter : Formatter
        {
            /// <summary>
            /// Value size output limit
            /// </summary>
            private ulong m_valueSizeOutputLimit;

            /// <summary>
            /// Initializes class instance
            /// </summary>
            /// <param name="valueSizeOutputLimit">Value size output limit</param>
            public GuiFormatter(ulong valueSizeOutputLimit)
            {
                m_valueSizeOutputLimit = valueSizeOutputLimit;
            }

            /// <summary>
            /// Gets value size output limit
            /// </summary>
            public override ulong ValueSizeOutputLimit
            {
                get { return m_valueSizeOutputLimit; }
            }

            /// <summary>
            /// Formats a field to raw
            /// </summary>
            /// <param name="value">The field</param>
            /// <returns>Raw string</returns>
            public override string FormatToRaw(Field value)
            {
                // The cast assumes a Bit field is never null here; a null value would throw.
                if (value.Column.Type == DatabaseFieldType.Bit)
                    return BoolToBit((bool)value.GetValue());

                return value.ToString();
            }

            /// <summary>
            /// Gets a raw blob prefix
            /// </summary>
            /// <param name="type">Type</param>
            /// <param name="xtype">XType</param>
            /// <returns>String prefix</returns>
            public override string GetRawBlobPrefix(DatabaseFieldType type, int xtype)
            {
                return GetPrefixOnlyIfBinaryColumn(type, xtype);
            }
        }

        /// <summary>
        /// Not referenced by any code in this file.
        /// </summary>
        private delegate string ConvertCharEventHandler(char c);
	}
}
