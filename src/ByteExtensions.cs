using System;
using System.Text;

namespace PELTANIX.Common.Extensions
{
    /// <summary>
    /// Class of Byte extensions
    /// </summary>
    public static class ByteExtensions
    {
        /// <summary>
        /// Convert Bytes[] to Hex string
        /// </summary>
        /// <param name="bytes"> Bytes[]</param>
        /// <returns> Hex string</returns>
        public static string ToHex(this byte[] bytes)
        {
            // Each byte becomes exactly two lowercase hex digits, so { 0x0A, 0xFF } gives "0aff"
            // and an empty array gives an empty string.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++) { sb.Append(bytes[i].ToString("x2")); }
            return sb.ToString();
        }

        /// <summary>
        /// Convert Byte object to Hex string
        /// </summary>
        /// <param name="byte"> Byte object</param>
        /// <returns> Hex string</returns>
        public static string ToHex(this byte @byte) { return @byte.ToString("x2"); }
    }
}
