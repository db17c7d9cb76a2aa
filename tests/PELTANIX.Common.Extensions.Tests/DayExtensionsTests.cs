/*
 * Checks the month helpers on two 2024 dates: First and Last give the month's first or last day,
 * or its first or last given weekday, and Next gives the following such weekday.
 */
using System;
using Xunit;

namespace PELTANIX.Common.Extensions.Tests
{
    public class DayExtensionsTests
    {
        [Fact]
        public void CalendarHelpersFindDaysOfTheMonth()
        {
            var march = new DateTime(2024, 3, 15);
            var may = new DateTime(2024, 5, 10);

            Assert.Equal(new DateTime(2024, 3, 1), march.First());
            Assert.Equal(new DateTime(2024, 3, 1), march.First(DayOfWeek.Friday));
            Assert.Equal(new DateTime(2024, 3, 4), march.First(DayOfWeek.Monday));
            Assert.Equal(new DateTime(2024, 3, 31), march.Last());
            Assert.Equal(new DateTime(2024, 5, 31), may.Last(DayOfWeek.Friday));
            Assert.Equal(new DateTime(2024, 5, 27), may.Last(DayOfWeek.Monday));
            // 10 May is itself a Friday, yet Next skips a full week to 17 May.
            Assert.Equal(new DateTime(2024, 5, 17), may.Next(DayOfWeek.Friday));
            Assert.Equal(new DateTime(2024, 5, 13), may.Next(DayOfWeek.Monday));
        }
    }
}
