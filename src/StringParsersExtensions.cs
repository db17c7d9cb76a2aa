using System;
using System.ComponentModel;

namespace PELTANIX.Common.Extensions
{
    public static class StringParsersExtensions
    {
        /// <summary>
        /// Extracts the leading int value from the string. A leading "-" is considered as negative sign.
        /// </summary>
        /// <param name="string">The string.</param>
        /// <returns></returns>
        public static int ExtractInt(this string @string)
        {

            // Surrounding whitespace is ignored, so "  7 " gives 7; a leading "+" is not a sign
            // and throws.
            @string = @string.Trim();

            if (@string.Length == 0)
                throw new FormatException();

            bool isNegative = @string[0] == '-';

            if (isNegative && @string.Length == 1)
                throw new FormatException();

            int position = isNegative ? 1 : 0;

            // At least one digit must follow the optional sign, so "-" and "x1" throw.
            if (@string[position] < '0' || @string[position] > '9')
                throw new FormatException();

            long mainValue = 0;

            for (; position < @string.Length; position++)
            {
                char poschar = @string[position];

                // Parsing stops at the first non-digit, so "12abc" gives 12 and "-42.9" gives -42.
                if (poschar < '0' || poschar > '9') break;

                // A value beyond the range of int throws OverflowException.
                mainValue = checked((mainValue * 10) + (poschar - '0'));
            }

            if (!isNegative)
                return checked((int)mainValue);
            else
                return checked((int)((-1) * mainValue));
        }

        public static bool TryExtractInt(this string @string, out int value)
        {
            // Only FormatException and OverflowException become false; any other exception
            // still propagates.
            try
            {
                value = @string.ExtractInt();

                return true;
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                value = 0;
                return false;
            }
        }

        public static int ToInt(this string @string)
        {
            return Int32.Parse(@string);
        }

        public static bool ToBoolean(this string @string)
        {
            switch (@string)
            {
                case "0":
                    return false;
                case "1":
                    return true;
                default:
                    // Boolean.Parse accepts "true" or "false" in any case, and throws on anything
                    // else, such as "2".
                    return Boolean.Parse(@string);
            }

        }

        public static double ToDouble(this string @string)
        {
            return Double.Parse(@string);
        }

        public static float ToFloat(this string @string)
        {
            return Single.Parse(@string);
        }

        /// <summary>
        /// Check if the string is null or empty
        /// </summary>
        /// <param name="string">The string.</param>
        /// <returns>true or false</returns>
        public static bool IsEmpty(this string @string)
        {
            return String.IsNullOrEmpty(@string);
        }

        /// <summary>
        /// Convert the string to T (numbers, bool, enums, Guid, DateTime and their Nullable forms)
        /// </summary>
        /// <param name="string">The string.</param>
        /// <param name="defaultValue">Return Value If the string does not convert to T</param>
        /// <returns>Converted value</returns>
        public static T ConvertTo<T>(this string @string, T defaultValue)
        {
            try
            {
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(@string);
            }
            catch
            {
                return defaultValue;
            }
        }
    }
}
