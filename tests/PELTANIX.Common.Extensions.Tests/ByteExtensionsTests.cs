/*
 * Checks ToHex: two lowercase hex digits per byte, zero-padded, an empty string for an empty
 * array, and the same format for a single byte.
 */
using Xunit;

namespace PELTANIX.Common.Extensions.Tests
{
    public class ByteExtensionsTests
    {
        [Fact]
        public void ToHexWritesTwoLowercaseDigitsPerByte()
        {
            Assert.Equal("0aff", new byte[] { 0x0A, 0xFF }.ToHex());
            Assert.Equal("", new byte[0].ToHex());
            Assert.Equal("07", ((byte)7).ToHex());
        }
    }
}
