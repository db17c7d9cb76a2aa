using System;

namespace PELTANIX.Common.Extensions
{
    /// <summary>
    /// Class of Array extensions
    /// </summary>
    public static class ArrayExtensions
    {
        /// <summary>
        /// Check if any element of the array matches the predicate
        /// </summary>
        /// <param name="array">Array</param>
        /// <param name="match">Condition to match</param>
        /// <returns>true or false</returns>
        public static bool Exists<T>(this T[] array, Predicate<T> match) { return Array.Exists(array, match); }
    }
}
