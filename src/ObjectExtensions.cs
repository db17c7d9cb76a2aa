using System;

namespace PELTANIX.Common.Extensions
{
    /// <summary>
    /// Class of Object extensions
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Compare two values for equality
        /// </summary>
        /// <param name="value">First value</param>
        /// <param name="other">Second value</param>
        /// <param name="isCaseSensitive">Whether two strings compare with case</param>
        /// <returns>true when the values are equal</returns>
        public static bool CompareValues(this object value, object other, Boolean isCaseSensitive)
        {
            var text = value as string;
            var otherText = other as string;
            if (text != null && otherText != null)
            {
                return String.Compare(text, otherText, !isCaseSensitive) == 0;
            }
            return value.Equals(other);
        }
    }
}
