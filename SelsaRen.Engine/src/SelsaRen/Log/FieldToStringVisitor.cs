/*
 * Turns typed log field values into text through a visitor: FieldToStringVisitor builds plain
 * display strings, and FieldToSqlStringVisitor reuses or overrides those overloads to build SQL
 * literal text. The Visit overload is picked by the field's concrete generic type, and each
 * returns its string as an object. Floating-point, money, decimal and date values are formatted
 * with the invariant culture, so the output does not depend on the thread's locale. Date and time
 * formats come from per-scale tables, and Date columns get a date-only format instead.
 */
using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text;

using SelsaRen.Common;
using SelsaRen.Engine;

namespace SelsaRen.Log
{
	internal partial class FieldToStringVisitor : IFieldVisitor
	{
		/// <summary>
		/// Text shown for a null SqlDateTime in display output; the SQL visitor returns "NULL"
		/// instead.
		/// </summary>
		protected static string DATE_TIME_NULL = "N/A";
		protected static string ZERO = "0", ONE = "1";
		protected static string DATE_ISO_FORMAT = "yyyy-MM-dd";
		/// <summary>
		/// Entry i carries i fractional-second digits, from none up to seven, matching the scale
		/// range of a time column.
		/// </summary>
		protected static string[] DATE_TIME_ISO_FORMAT_BY_SCALE = new string[]
		{
			"yyyy-MM-dd HH:mm:ss",
			"yyyy-MM-dd HH:mm:ss.f",
			"yyyy-MM-dd HH:mm:ss.ff",
			"yyyy-MM-dd HH:mm:ss.fff",
			"yyyy-MM-dd HH:mm:ss.ffff",
			"yyyy-MM-dd HH:mm:ss.fffff",
			"yyyy-MM-dd HH:mm:ss.ffffff",
			"yyyy-MM-dd HH:mm:ss.fffffff"
		};
		protected static string[] DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE = new string[]
		{
			"yyyy-MM-dd HH:mm:ss zzz",
			"yyyy-MM-dd HH:mm:ss.f zzz",
			"yyyy-MM-dd HH:mm:ss.ff zzz",
			"yyyy-MM-dd HH:mm:ss.fff zzz",
			"yyyy-MM-dd HH:mm:ss.ffff zzz",
			"yyyy-MM-dd HH:mm:ss.fffff zzz",
			"yyyy-MM-dd HH:mm:ss.ffffff zzz",
			"yyyy-MM-dd HH:mm:ss.fffffff zzz"
		};
		/// <summary>
		/// "g8" and "g16" keep enough significant digits for float and double, for example 1.0/3 as
		/// a double prints "0.3333333333333333". "f4" always prints four decimals, so 12.5 money
		/// prints "12.5000".
		/// </summary>
		protected static string SINGLE_FORMAT = "g8",
								DOUBLE_FORMAT = "g16",
								MONEY_FORMAT = "f4";

		public virtual object Visit(NullFieldImplementation field)
		{
			// NULL value
			return Utility.NULL_STRING;
		}

		public virtual object Visit(IncomparableFieldImplementation<SqlBytes> field)
		{
			// VariableSize value
			return SelsaRen.Engine.Utility.ConvertBytesToHexString(field.Value.Value);
		}

		public virtual object Visit(ComparableFieldImplementation<SqlGuid> field)
		{
			// Fixed-Size value
			SqlGuid value = field.Value;
			return value.ToString();
		}

		public virtual object Visit(ComparableFieldImplementation<SqlByte> field)
		{
			// Fixed-Size value
			SqlByte value = field.Value;
			return value.ToSqlString().ToString();
		}

		public virtual object Visit(ComparableFieldImplementation<TimeSpan> field)
		{
			// Fixed-Size value
			TimeSpan value = field.Value;
			return value.ToString();
		}

		public virtual object Visit(ComparableFieldImplementation<SqlInt32> field)
		{
			// Fixed-Size value
			SqlInt32 value = field.Value;
			return value.ToSqlString().ToString();
		}

		public virtual object Visit(ComparableFieldImplementation<SqlInt16> field)
		{
			// Fixed-Size value
			SqlInt16 value = field.Value;
			return value.ToSqlString().ToString();
		}

		public virtual object Visit(ComparableFieldImplementation<SqlSingle> field)
		{
			// Fixed-Size value
			SqlSingle value = field.Value;
			// Uses the underlying float rather than SqlSingle's own text so the "g8" format and
			// invariant culture apply.
			return value.Value.ToString(SINGLE_FORMAT, CultureInfo.InvariantCulture);
		}

		public virtual object Visit(ComparableFieldImplementation<SqlString> field)
		{
			// VariableSize value
			SqlString value = field.Value;
			return value.Value;
		}

		public virtual object Visit(ComparableFieldImplementation<SqlMoney> field)
		{
			// Fixed-Size value
			SqlMoney value = field.Value;
			return value.Value.ToString(MONEY_FORMAT, CultureInfo.InvariantCulture);
		}

		public virtual object Visit(ComparableFieldImplementation<SqlDouble> field)
		{
			// Fixed-Size value
			SqlDouble value = field.Value;
			return value.Value.ToString(DOUBLE_FORMAT, CultureInfo.InvariantCulture);
		}

		public virtual object Visit(ComparableFieldImplementation<decimal> field)
		{
			// Fixed-Size value
			decimal value = field.Value;
			// Decimal keeps its stored scale, so 1234.50m prints "1234.50" and not "1234.5".
			return value.ToString(CultureInfo.InvariantCulture);
		}

		public virtual object Visit(ComparableFieldImplementation<DateTimeOffset> field)
		{
			// Fixed-Size value
			DateTimeOffset value = field.Value;
			// The column's scale picks how many fractional-second digits appear before the offset.
			string dateTimeOffsetIsoFormat = GetDateTimeFormatByScale(DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE, field.Column.Scale);
			return value.ToString(dateTimeOffsetIsoFormat, CultureInfo.InvariantCulture);
		}

		public virtual object Visit(ComparableFieldImplementation<SqlDateTime> field)
		{
			// Fixed-Size value
			SqlDateTime value = field.Value;
			// SqlDateTime.Value throws for a null value, so null is checked first and mapped to
			// DATE_TIME_NULL.
			if (!value.IsNull)
			{
				DateTime realValue = value.Value;
				return realValue.ToString(GetDateTimeIsoFormat(field.Column), CultureInfo.InvariantCulture);
			}
			return DATE_TIME_NULL;
		}

		public virtual object Visit(ComparableFieldImplementation<DateTime> field)
		{
			// Fixed-Size value
			DateTime value = field.Value;
			return value.ToString(GetDateTimeIsoFormat(field.Column), CultureInfo.InvariantCulture);
		}

		public virtual object Visit(ComparableFieldImplementation<bool> field)
		{
			// Fixed-Size value
			return field.Value ? ONE : ZERO;
		}

		public virtual object Visit(ComparableFieldImplementation<long> field)
		{
			// Fixed-Size value
			long value = field.Value;
			return value.ToString();
		}

		public virtual object Visit(ComparableFieldImplementation<string> field)
		{
			// Fixed-Size value
			return field.Value;
		}

		public virtual object Visit(IField field)
		{
			// Fallback for fields with no typed overload; it uses the value type's own ToString,
			// with no fixed format or culture.
			return field.GetValue().ToString();
		}

		protected static string GetDateTimeIsoFormat(IColumn column)
		{
			// A Date column always gets the date-only format, whatever its scale; other columns
			// take the scale-based format.
			if (column.Type == DatabaseFieldType.Date)
				return DATE_ISO_FORMAT;
			return GetDateTimeFormatByScale(DATE_TIME_ISO_FORMAT_BY_SCALE, column.Scale);
		}

		protected static string GetDateTimeOffsetIsoFormat(int scale)
		{
			return GetDateTimeFormatByScale(DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE, scale);
		}	
	}

	internal partial class FieldToSqlStringVisitor : FieldToStringVisitor
	{
		/// <summary>
		/// Characters used by the SQL visitor to build literal text.
		/// </summary>
		private static char SINGLE_QUOTE = '\'';
		private static string COLLATE_SUFFIX = " COLLATE ";
		private static string DATE_SQL_FORMAT = "yyyyMMdd";
		/// <summary>
		/// Same scale ordering as the display tables, but with the compact yyyyMMdd date part.
		/// </summary>
		private static string[] DATE_TIME_SQL_FORMAT_BY_SCALE = new string[]
		{
			"yyyyMMdd HH:mm:ss",
			"yyyyMMdd HH:mm:ss.f",
			"yyyyMMdd HH:mm:ss.ff",
			"yyyyMMdd HH:mm:ss.fff",
			"yyyyMMdd HH:mm:ss.ffff",
			"yyyyMMdd HH:mm:ss.fffff",
			"yyyyMMdd HH:mm:ss.ffffff",
			"yyyyMMdd HH:mm:ss.fffffff"
		};
		private static string[] DATE_TIME_OFFSET_SQL_FORMAT_BY_SCALE = new string[]
		{
			"yyyyMMdd HH:mm:ss zzz",
			"yyyyMMdd HH:mm:ss.f zzz",
			"yyyyMMdd HH:mm:ss.ff zzz",
			"yyyyMMdd HH:mm:ss.fff zzz",
			"yyyyMMdd HH:mm:ss.ffff zzz",
			"yyyyMMdd HH:mm:ss.fffff zzz",
			"yyyyMMdd HH:mm:ss.ffffff zzz",
			"yyyyMMdd HH:mm:ss.fffffff zzz"
		};

		public override object Visit(IncomparableFieldImplementation<SqlXml> field)
		{
			// VariableSize Value
			return PrepareForSql(base.Visit(field).ToString(), field.Column);
		}

		public override object Visit(ComparableFieldImplementation<SqlGuid> field)
		{
			// Fixed-Length Value
			return PutInQuotes(base.Visit(field).ToString());
		}

		public override object Visit(ComparableFieldImplementation<TimeSpan> field)
		{
			// Fixed-Length Value
			return PutInQuotes(base.Visit(field).ToString());
		}

		public override object Visit(ComparableFieldImplementation<SqlString> field)
		{
			// VariableSize Value
			SqlString value = field.Value;
			// Takes the raw string and not the base result, so PrepareForSql gets the unmodified
			// text along with the column.
			return PrepareForSql(value.Value, field.Column);
		}

		public override object Visit(ComparableFieldImplementation<DateTimeOffset> field)
		{
			// Fixed-Length Value
			DateTimeOffset value = field.Value;
			string dateTimeOffsetSqlFormat = GetDateTimeFormatByScale(DATE_TIME_OFFSET_SQL_FORMAT_BY_SCALE, field.Column.Scale);
			// Uses the SQL offset table, so the date part is yyyyMMdd, and the result is quoted.
			return PutInQuotes(value.ToString(dateTimeOffsetSqlFormat, CultureInfo.InvariantCulture));
		}

		public override object Visit(ComparableFieldImplementation<SqlDateTime> field)
		{
			// Fixed-Length Value
			SqlDateTime value = field.Value;
			if (!value.IsNull)
			{
				DateTime realValue = value.Value;
				return PutInQuotes(realValue.ToString(GetDateTimeSqlFormat(field.Column), CultureInfo.InvariantCulture));
			}
			// A null SqlDateTime becomes the unquoted keyword NULL, not the "N/A" used for
			// display.
			return "NULL";
		}

		public override object Visit(ComparableFieldImplementation<DateTime> field)
		{
			// Fixed-Length Value
			DateTime value = field.Value;
			return PutInQuotes(value.ToString(GetDateTimeSqlFormat(field.Column), CultureInfo.InvariantCulture));
		}

		public override object Visit(ComparableFieldImplementation<string> field)
		{
			return PrepareForSql(field.Value, field.Column);
		}

		private static string PutInQuotes(string value)
		{
			// The capacity is the value length plus the two quote characters, so "abc" becomes
			// "'abc'" in a single allocation.
			StringBuilder sb = new StringBuilder(value.Length + 2);
			sb.Append(SINGLE_QUOTE);
			sb.Append(value);
			sb.Append(SINGLE_QUOTE);
			return sb.ToString();
		}

		private static string GetDateTimeSqlFormat(IColumn column)
		{
			// Mirrors GetDateTimeIsoFormat: a Date column gets yyyyMMdd, and any other column gets
			// the scale-based SQL format.
			if (DatabaseFieldType.Date == column.Type)
				return DATE_SQL_FORMAT;
			return GetDateTimeFormatByScale(DATE_TIME_SQL_FORMAT_BY_SCALE, column.Scale);
		}

		private static string GetDateTimeOffsetSqlFormat(int scale)
		{
			return GetDateTimeFormatByScale(DATE_TIME_OFFSET_SQL_FORMAT_BY_SCALE, scale);
		}
  	}
}
