/*
 * Tests the string parsers. After trimming, ExtractInt reads an optional leading minus and the
 * digits that follow, stopping at the first non-digit, so "  -42.9 " gives -42 and "12abc" gives
 * 12.
 */
using System;
using Xunit;

namespace PELTANIX.Common.Extensions.Tests
{
    public class StringParsersExtensionsTests
    {
        [Fact]
        public void ParsersReadNumbersAndBooleans()
        {
            int value;
            Assert.Equal(-42, "  -42.9 ".ExtractInt());
            Assert.Equal(12, "12abc".ExtractInt());
            Assert.True("7".TryExtractInt(out value));
            Assert.Equal(7, value);
            Assert.Equal(15, "15".ToInt());
            Assert.False("0".ToBoolean());
            Assert.True("1".ToBoolean());
            Assert.True("TRUE".ToBoolean());
            Assert.Equal(1.5, "1.5".ToDouble());
            Assert.Equal(2.5f, "2.5".ToFloat());
        }

        [Fact]
        public void ExtractIntNeedsADigitAfterTheSign()
        {
            int value = 1;
            // Empty, blank, a lone sign, a leading letter and a plus sign all throw
            // FormatException.
            foreach (var text in new[] { "", "  ", "-", "x1", "-x", "+1" })
            {
                Assert.Throws<FormatException>(() => text.ExtractInt());
            }
            Assert.False("-".TryExtractInt(out value));
            // A failed TryExtractInt sets the out value to 0.
            Assert.Equal(0, value);
            Assert.Throws<FormatException>(() => "2".ToBoolean());
            // Eleven digits overflow int, yet int.MinValue still parses.
            Assert.Throws<OverflowException>(() => "99999999999".ExtractInt());
            Assert.False("99999999999".TryExtractInt(out value));
            Assert.Equal(int.MinValue, "-2147483648".ExtractInt());
        }
    }
}
