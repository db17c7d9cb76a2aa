/*
 * Tests the typed DataRow getters on one-column rows. The first test reads each value back from a
 * column of its own type. The second shows that a DBNull cell, or a cell whose type differs from
 * the getter's, gives the supplied fallback or else the type's default: empty string, false, zero
 * or DateTime.MinValue.
 */
using System;
using System.Data;
using Xunit;

namespace PELTANIX.Common.Extensions.Tests
{
    public class DataRowExtensionsTests
    {
        /// <summary>
        /// Builds a throwaway table with one column "C" of the given type and returns its only row,
        /// holding value.
        /// </summary>
        private static DataRow Row(Type type, object value)
        {
            var table = new DataTable();
            table.Columns.Add("C", type);
            return table.Rows.Add(value);
        }

        [Fact]
        public void TypedReadsReturnTheColumnValue()
        {
            var day = new DateTime(2024, 3, 1);
#pragma warning disable 618
            Assert.Equal("x", Row(typeof(string), "x").GetText("C"));
#pragma warning restore 618
            Assert.True(Row(typeof(bool), true).GetBooleanValue("C"));
            Assert.Equal(5, Row(typeof(byte), (byte)5).GetByteValue("C"));
            Assert.Equal(day, Row(typeof(DateTime), day).GetDateTimeValue("C"));
            Assert.Equal(2.5m, Row(typeof(decimal), 2.5m).GetDecimalValue("C"));
            Assert.Equal(6, Row(typeof(short), (short)6).GetInt16Value("C"));
            Assert.Equal(7, Row(typeof(int), 7).GetInt32Value("C"));
            Assert.Equal(8L, Row(typeof(long), 8L).GetInt64Value("C"));
            Assert.Equal("y", Row(typeof(string), "y").GetStringValue("C"));
        }

        [Fact]
        public void NullOrOtherTypeGivesTheFallback()
        {
            var nullRow = Row(typeof(int), DBNull.Value);
            var intRow = Row(typeof(int), 5);
#pragma warning disable 618
            Assert.Equal("", nullRow.GetText("C"));
            // An int cell is not turned into text; GetText returns the empty string, just as for
            // DBNull.
            Assert.Equal("", intRow.GetText("C"));
#pragma warning restore 618
            Assert.False(nullRow.GetBooleanValue("C"));
            Assert.True(intRow.GetBooleanValue("C", true));
            Assert.Equal(9, intRow.GetByteValue("C", 9));
            // A date stored as a string is not parsed; the type mismatch alone gives
            // DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, Row(typeof(string), "2024-03-01").GetDateTimeValue("C"));
            Assert.Equal(0m, intRow.GetDecimalValue("C"));
            Assert.Equal(3, intRow.GetInt16Value("C", 3));
            Assert.Equal(4, nullRow.GetInt32Value("C", 4));
            Assert.Equal(0L, intRow.GetInt64Value("C"));
            Assert.Equal("none", intRow.GetStringValue("C", "none"));
        }
    }
}
