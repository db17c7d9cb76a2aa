using System;

namespace PELTANIX.Common.Extensions
{
    /// <summary>
    /// Date extensions class
    /// </summary>
    public static class DayExtensions
    {
        /// <summary>
        /// Get first day of the month
        /// </summary>
        /// <param name="current">current date</param>
        /// <returns>First day of the month</returns>
        public static DateTime First(this DateTime current) { return current.AddDays(1 - current.Day); }

        /// <summary>
        /// This is the first date in the month that falls on dayOfWeek. For March 2024, where the
        /// 1st is a Friday, Monday gives the 4th.
        /// </summary>
        public static DateTime First(this DateTime current, DayOfWeek dayOfWeek)
        {
            DateTime first = First(current);
            if (first.DayOfWeek != dayOfWeek)
            {
                first = Next(first, dayOfWeek);
            }
            return first;
        }

        /// <summary>
        /// Get last day of the month
        /// </summary>
        /// <param name="current">current date</param>
        /// <returns>last day of the month</returns>
        public static DateTime Last(this DateTime current)
        {
            var daysInMonth = DateTime.DaysInMonth(current.Year, current.Month);
            return First(current).AddDays(daysInMonth - 1);
        }

        /// <summary>
        /// The offset wraps into 0..6 days back from the month end. May 2024 ends on Friday the
        /// 31st, so Monday gives 31 - 4 = the 27th.
        /// </summary>
        public static DateTime Last(this DateTime current, DayOfWeek dayOfWeek)
        {
            DateTime last = Last(current);
            int offset = (int)last.DayOfWeek - (int)dayOfWeek;
            if (offset < 0)
            {
                offset += 7;
            }
            return last.AddDays(offset * (-1));
        }

        /// <summary>
        /// The result is always strictly after the current date: the same weekday moves a full 7
        /// days ahead, never 0.
        /// </summary>
        public static DateTime Next(this DateTime current, DayOfWeek dayOfWeek)
        {
            int offset = (int)dayOfWeek - (int)current.DayOfWeek;

            if (offset <= 0)
            {
                offset += 7;
            }
            return current.AddDays(offset);
        }
    }
}
