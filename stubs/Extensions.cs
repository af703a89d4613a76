// Stand-in for the in-house library's string extension methods (Core.Lib.Extensions);
// only the members this project calls. Written from the callers in src/ only.
using System;
using System.Globalization;

namespace Core.Lib.Extensions
{
	public static class StringExtensions
	{
		private static readonly CultureInfo english = CultureInfo.GetCultureInfo("en-US");

		/// <summary>
		/// Parses a number written in the current culture or in the invariant culture
		/// ("1,5" and "1.5" in a German culture, "1.5" in an English one).
		/// Throws FormatException (or ArgumentNullException) if it is no number.
		/// </summary>
		public static double ConvertToDouble(this string text)
		{
			if (text == null)
			{
				throw new ArgumentNullException(nameof(text));
			}

			const NumberStyles style = NumberStyles.Float;
			if (double.TryParse(text, style, CultureInfo.CurrentCulture, out double value)
			    || double.TryParse(text, style, CultureInfo.InvariantCulture, out value))
			{
				return value;
			}

			throw new FormatException("Not a number: '" + text + "'");
		}

		/// <summary>The translation of the key from ClassLibService.LangTable, or the key itself.</summary>
		public static string Translate(this string key)
		{
			return ClassLibService.LangTable[key];
		}

		/// <summary>Compares like string.Compare with the English (en-US) culture; null sorts first.</summary>
		public static int EnglishCompare(this string text, string other)
		{
			return string.Compare(text, other, english, CompareOptions.None);
		}
	}
}
