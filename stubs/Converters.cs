// Stand-in for the in-house library's ParameterValueDisplayConverter (Core.Lib.Converters);
// only the members this project calls. Written from the callers in src/ only.
using System;
using System.Globalization;
using System.Text;

namespace Core.Lib.Converters
{
	/// <summary>Formats parameter values for display (decimal, hexadecimal, binary).</summary>
	public static class ParameterValueDisplayConverter
	{
		/// <summary>The value with that many decimals in the current culture, optionally with group separators.</summary>
		public static string ConvertNumericToString(double value, int numberOfDecimals, bool useGroupSeparator)
		{
			if (numberOfDecimals < 0)
			{
				numberOfDecimals = 0;
			}
			return value.ToString((useGroupSeparator ? "N" : "F") + numberOfDecimals, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// The value rounded to an integer in hexadecimal (negative values as 64 bit two's complement),
		/// preceded by prefix and a blank when prefix is not empty, e.g. "hex 1A2B".
		/// groupDigits puts a blank between groups of four digits.
		/// </summary>
		public static string FormatHexNumber(double value, string prefix, bool upperCase, bool groupDigits)
		{
			string digits = ToInteger(value).ToString(upperCase ? "X" : "x", CultureInfo.InvariantCulture);
			return Prefix(prefix) + (groupDigits ? Group(digits) : digits);
		}

		/// <summary>The value rounded to an integer in binary, preceded by prefix as for FormatHexNumber.</summary>
		public static string FormatBinaryNumber(double value, string prefix, bool groupDigits)
		{
			string digits = Convert.ToString(ToInteger(value), 2);
			return Prefix(prefix) + (groupDigits ? Group(digits) : digits);
		}

		private static long ToInteger(double value)
		{
			if (double.IsNaN(value) || double.IsInfinity(value))
			{
				return 0;
			}
			if (value >= long.MaxValue)
			{
				return long.MaxValue;
			}
			if (value <= long.MinValue)
			{
				return long.MinValue;
			}
			return (long)Math.Round(value);
		}

		private static string Prefix(string prefix)
		{
			return string.IsNullOrEmpty(prefix) ? string.Empty : prefix + " ";
		}

		private static string Group(string digits)
		{
			var sb = new StringBuilder();
			int first = digits.Length % 4;
			for (int i = 0; i < digits.Length; i++)
			{
				if (i > 0 && (i - first) % 4 == 0)
				{
					sb.Append(' ');
				}
				sb.Append(digits[i]);
			}
			return sb.ToString();
		}
	}
}
