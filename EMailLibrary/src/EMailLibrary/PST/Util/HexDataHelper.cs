/*
 * Converts between bytes and uppercase two-digit hex text through two lookup tables built once
 * when the class is first used. One table packs the two characters for each byte value into a
 * uint; the other maps each two-character uppercase string back to its byte.
 */
using System;
using System.Collections.Generic;

namespace EMailLibrary.PST.Util
{
    /// <summary>
    /// Provides helper methods for hex-byte conversions 
    /// </summary>
    internal static class HexDataHelper
    {
        private static readonly uint[] _lookup32 = CreateLookup32();

        /// <summary>
        /// Create lookup table of hex string from byte
        /// </summary>
        private static uint[] CreateLookup32()
        {
            var result = new uint[256];
            for (int i = 0; i < 256; i++)
            {
                string s = i.ToString("X2");
                // The first character goes in the low 16 bits and the second in the high 16 bits;
                // for 0xAB the entry holds 'A' low and 'B' high.
                result[i] = ((uint)s[0]) + ((uint)s[1] << 16);
            }
            return result;
        }

        private static readonly Dictionary<string, byte> _lookupHex = CreateLookupHexStr();

        /// <summary>
        /// Generate lookup table of hex string to byte
        /// </summary>
        private static Dictionary<string, byte> CreateLookupHexStr()
        {
            Dictionary<string, byte> lookup = new Dictionary<string, byte>(256);
            for (int start = 0; start <= 255; start++)
            {
                byte val;
                // Each of the 256 keys is unique, so this throw is never reached; the dictionary
                // keys are only uppercase strings such as "0A".
                if (lookup.TryGetValue(start.ToString("X2"), out val))
                {
                    throw new Exception();
                }
                lookup.Add(start.ToString("X2"), (byte)start);
            }
            return lookup;
        }

        /// <summary>
        /// HEX string to byte array
        /// </summary>
        internal static byte[] HexStringToByteArray(string hexStr)
        {
            // Each pair of characters becomes one byte, so the output is half the string length;
            // pairs are matched exactly against the uppercase keys.
            byte[] result = new byte[(hexStr.Length) / 2];
            for (int i = 0; i < hexStr.Length; i += 2)
            {
                result[i / 2] = _lookupHex[hexStr.Substring(i, 2)];
            }
            return result;
        }

        /// <summary>
        /// INLINE method converts byte array into hex string, using lookup table 
        /// </summary>
        internal static string ByteArrayToHexViaLookup32(byte[] bytes)
        {
            uint[] lookup32 = _lookup32;
            var result = new char[bytes.Length * 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                uint val = lookup32[bytes[i]];
                // Unpacks the low half as the first character and the high half as the second,
                // giving two characters per byte in input order.
                result[2 * i] = (char)val;
                result[2 * i + 1] = (char)(val >> 16);
            }
            return new string(result);
        }
    }
}
