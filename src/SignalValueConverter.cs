using Core.Lib.Converters;
using System;
using System.Globalization;
using System.Linq;

namespace MonCtrlLib
{
    /// <summary>
    /// Provides common signal value conversion logic for Logic and Standard Analog signals.
    /// Handles conversion between internal double values and display/edit strings based on
    /// UserDisplayFormat and DisplayFormat settings.
    /// </summary>
    public static class SignalValueConverter
    {
        private static readonly DisplayFormat[] _signedDisplayFormats = Enum.GetValues(typeof(DisplayFormat)).Cast<DisplayFormat>().Where(f => f != DisplayFormat.Binary).ToArray();

        /// <summary>
        /// Converts a double value to its display string representation.
        /// </summary>
        /// <param name="value">The internal double value.</param>
        /// <param name="displayFormat">The signal's display format (Standard, Signed, Logic, Enumerated).</param>
        /// <param name="userDisplayFormat">The user-selected display format (Float, Hexa, Binary).</param>
        /// <param name="numberOfDecimals">Number of decimal places for float format.</param>
        /// <returns>The display string.</returns>
        public static string ConvertToString(double value, DisplayFormat displayFormat, UserDisplayFormat userDisplayFormat, int numberOfDecimals)
        {
            if (userDisplayFormat == UserDisplayFormat.default_format
                || (userDisplayFormat == UserDisplayFormat.float_format && numberOfDecimals > 0))
            {
                if (_signedDisplayFormats.Contains(displayFormat))
                {
                    return ParameterValueDisplayConverter.ConvertNumericToString(value, numberOfDecimals, false);
                }

                return ParameterValueDisplayConverter.FormatHexNumber(value, "hex", true, false);
            }

            if (userDisplayFormat == UserDisplayFormat.float_format)
            {
                return value.ToString(CultureInfo.CurrentCulture);
            }

            if (userDisplayFormat == UserDisplayFormat.hexa_format)
            {
                return ParameterValueDisplayConverter.FormatHexNumber(value, "hex", true, false);
            }

            return ParameterValueDisplayConverter.FormatBinaryNumber(value, null, false);
        }

        /// <summary>
        /// Tries to parse user input back to a double value based on display format.
        /// </summary>
        /// <param name="inputValue">The user input string.</param>
        /// <param name="displayFormat">The signal's display format.</param>
        /// <param name="userDisplayFormat">The user-selected display format.</param>
        /// <param name="numberOfDecimals">Number of decimal places.</param>
        /// <returns>0 and the parsed value if conversion succeeded, -1 and 0 otherwise.</returns>
        public static (int returnValue, double value) TryConvertToDouble(string inputValue, DisplayFormat displayFormat, UserDisplayFormat userDisplayFormat, int numberOfDecimals)
        {
            if (string.IsNullOrWhiteSpace(inputValue))
            {
                return (-1, 0);
            }

            if (userDisplayFormat != UserDisplayFormat.default_format && (userDisplayFormat != UserDisplayFormat.float_format || numberOfDecimals <= 0))
            {
                if (userDisplayFormat == UserDisplayFormat.binary_format)
                {
                    return TryConvertBinaryToDouble(inputValue);
                }
                if (userDisplayFormat == UserDisplayFormat.float_format)
                {
                    return TryConvertFloatToDouble(inputValue);
                }
                if (userDisplayFormat == UserDisplayFormat.hexa_format)
                {
                    return TryConvertHexadecimalToDouble(inputValue);
                }

                return (-1, 0);
            }

            if (_signedDisplayFormats.Contains(displayFormat))
            {
                return TryConvertFloatToDouble(inputValue);
            }

            return TryConvertHexadecimalToDouble(inputValue);
        }

        private static (int, double) TryConvertBinaryToDouble(string inputValue)
        {
            if (string.IsNullOrWhiteSpace(inputValue))
            {
                return (-1, 0);
            }

            string cleanedValue = RemoveAllWhitespace(inputValue);
            cleanedValue = CleanAndExtractBaseValue(cleanedValue, "bit");

            if (string.IsNullOrWhiteSpace(cleanedValue))
            {
                return (-1, 0);
            }

            try
            {
                return (0, Convert.ToInt64(cleanedValue, fromBase: 2));
            }
            catch
            {
                return (-1, 0);
            }
        }

        private static (int, double) TryConvertFloatToDouble(string inputValue)
        {
            if (!double.TryParse(inputValue, NumberStyles.Any, CultureInfo.CurrentCulture, out double result)
                && !double.TryParse(inputValue, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                return (-1, 0);
            }

            return (0, result);
        }

        private static (int, double) TryConvertHexadecimalToDouble(string inputValue)
        {
            if (string.IsNullOrWhiteSpace(inputValue))
            {
                return (-1, 0);
            }

            string cleanedValue = RemoveAllWhitespace(inputValue);
            cleanedValue = CleanAndExtractBaseValue(cleanedValue, "hex");

            if (string.IsNullOrWhiteSpace(cleanedValue))
            {
                return (-1, 0);
            }

            if (!long.TryParse(cleanedValue, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out long result)
                && !long.TryParse(cleanedValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result))
            {
                return TryConvertFloatToDouble(cleanedValue);
            }

            return (0, result);
        }

        private static string CleanAndExtractBaseValue(string inputValue, string prefix)
        {
            if (!inputValue.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                return inputValue;
            }

            return inputValue.Substring(prefix.Length);
        }

        private static string RemoveAllWhitespace(string value)
        {
            return new string(value
                .ToCharArray()
                .Where(c => !char.IsWhiteSpace(c))
                .ToArray());
        }
    }
}
