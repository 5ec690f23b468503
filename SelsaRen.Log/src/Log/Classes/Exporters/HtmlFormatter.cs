using System;
using SelsaRen.Log.Classes.Exporters;

namespace SelsaRen.Log.Classes.Exporters
{
	/// <summary>
	/// Variant of a XmlFormatter that doesn't format as XML but
	/// rather for HTML files that are used in web browsers
	/// </summary>
	public class HtmlFormatter : XmlFormatter
	{
		/// <summary>
		/// Formats a string to raw
		/// </summary>
		/// <param name="value">String</param>
		/// <returns>Raw string</returns>
		public override string FormatBlobPartToRaw(string value)
		{
			// Blob parts use the same replacement as plain values.
			return ExportVisitorHelpers.FixInvalidHtmlChars(value);
		}

		/// <summary>
		/// Formats a value to raw
		/// </summary>
		/// <param name="value">String</param>
		/// <returns>String</returns>
		public override string FormatToRaw(string value)
		{
			if (value == null)
				return RawNull;

			// XML-invalid control characters become '?'.
			return ExportVisitorHelpers.FixInvalidHtmlChars(value);
		}
	}
}
