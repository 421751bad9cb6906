/*
 * Expands compressed RTF (the LZFu format) from its 16-byte header and payload. An
 * uncompressed-type payload is copied straight out. A compressed payload is decoded with an LZ
 * scheme in which two-byte references point back into a 4096-byte window, and the output buffer is
 * preloaded with a fixed prefix so early references can point into it. Any other type returns
 * null. A reference that runs past the buffer yields a fixed RTF error document instead of an
 * exception.
 */
using System;
using System.Text;

namespace EMailLibrary.PST.Util
{
    class RTFDecompressor
    {
        private static uint getU8(byte[] buf, int offset)
        {
            return (uint)buf[offset] & 0xffu;
        }

        /// <summary>
        /// These helpers read little-endian unsigned values, least significant byte first. For
        /// example, bytes 0x34 and 0x12 give 0x1234.
        /// </summary>
        private static uint getU16(int b1, int b2)
        {
            return (((uint)b1 & 0xff) | (((uint)b2 & 0xff) << 8)) & 0xffff;
        }

        private static uint getU16(byte[] buf, int offset)
        {
            return (((uint)buf[offset] & 0xffu) | (((uint)buf[offset + 1] & 0xffu) << 8)) & 0xffffu;
        }

        private static long getU32(int b1, int b2, int b3, int b4)
        {
            return (((uint)b1 & 0xff) | (((uint)b2 & 0xff) << 8) | (((uint)b3 & 0xff) << 16) |
                (((uint)b4 & 0xff) << 24)) & 0xffffffff;
        }

        private static long getU32(byte[] buf, int offset)
        {
            return (((uint)buf[offset] & 0xff) | (((uint)buf[offset + 1] & 0xff) << 8) | (((uint)buf[offset + 2] & 0xff) << 16) |
                (((uint)buf[offset + 3] & 0xff) << 24)) & 0xffffffff;
        }

        /// <summary>
        /// Decompress an RTF payload
        /// </summary>
        /// <param name="src">Compressed RTF payload</param>
        /// <returns>Decompressed RTF payload</returns>
        public static byte[] DecompressRTF(byte[] src)
        {
            byte[] dst = null;
            int sp = 0;
            int dp = 0;

            // The header holds four 32-bit fields: compressed size, raw size, compression type,
            // and a fourth field that is skipped without being checked.
            if (src.Length < 16)
                throw new ArgumentException("Invalid compressed-RTF header");

            uint compressedSize = (uint)getU32(src, sp);
            sp += 4;
            uint rawSize = (uint)getU32(src, sp);
            sp += 4;
            int compressionType = (int)getU32(src, sp);
            sp += 4;
            sp += 4;

            // The compressed size counts every byte after its own 4-byte field, hence src.Length -
            // 4.
            if (compressedSize != src.Length - 4)
                throw new ArgumentException("Compressed-RTF data size mismatch.");

            if (compressionType == LZFU_UNCOMPRESSED)
            {
                if (rawSize > (uint)(src.Length - sp))
                    throw new ArgumentException("Compressed-RTF raw size exceeds available data.");
                dst = new byte[(int)rawSize];
                Array.Copy(src, sp, dst, 0, (int)rawSize);
                return dst;
            }

            // An unrecognized compression type returns null, not an exception.
            if (compressionType != LZFU_COMPRESSED)
                return dst;

            // Fixed prefix that back-references may point into. It is written ahead of the output
            // and stripped at the end.
            StringBuilder init = new StringBuilder();
            init.Append("{\\rtf1\\ansi\\mac\\deff0\\deftab720{\\fonttbl;}");
            init.Append("{\\f0\\fnil \\froman \\fswiss \\fmodern \\fscript ");
            init.Append("\\fdecor MS Sans SerifSymbolArialTimes New RomanCourier");
            init.Append("{\\colortbl\\red0\\green0\\blue0\r\n\\par ");
            init.Append("\\pard\\plain\\f0\\fs20\\b\\i\\u\\tab\\tx");

            string initial = init.ToString();
            byte[] bytes = Encoding.ASCII.GetBytes(initial);

            // Each flag byte controls at most eight references of two bytes, each expanding to at most 17 bytes
            if ((long)rawSize > (long)(src.Length - sp) * 8 || (long)rawSize > int.MaxValue - bytes.Length)
                throw new ArgumentException("Compressed-RTF raw size exceeds possible output.");

            // The output starts right after the prefix, so dp begins at its length and references
            // can reach back into it.
            dst = new byte[bytes.Length + (int)rawSize];
            Array.Copy(bytes, 0, dst, 0, bytes.Length);
            dp = bytes.Length;

            int flagCount = 0;
            uint flags = 0;
            while (dp < dst.Length)
            {
                // A new flag byte is due but the input is exhausted, so decoding stops.
                if ((flagCount % 8) == 0 && sp >= src.Length)
                    break;

                // One flag byte covers the next eight tokens, read lowest bit first. A 1 bit marks
                // a two-byte reference and a 0 bit a single literal byte.
                flags = ((flagCount++ % 8) == 0) ? getU8(src, sp++) : flags >> 1;

                if ((flags & 1) == 1)
                {
                    if (sp + 1 >= src.Length)
                        break;

                    // Get reference
                    uint offset = getU8(src, sp++);
                    uint length = getU8(src, sp++);
                    offset = (offset << 4) | (length >> 4);
                    // The 12-bit offset comes from the first byte and the high nibble of the
                    // second; the low nibble plus 2 is the length. For example, 0x12 and 0x34 give
                    // offset 0x123 and length 6.
                    length = (length & 0xF) + 2;

                    // Calculate actual offset
                    offset = (uint)((dp / 4096) * 4096 + offset);
                    if (offset >= dp)
                        offset -= 4096;

                    // Copy data from reference
                    uint end = offset + length;
                    while (offset < end)
                    {
                        if (dp >= dst.Length || offset >= dst.Length)
                        {
                            // Stands in for the whole output when a reference would read or write
                            // past the buffer.
                            string rtfError = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fprq1\\fcharset0 Courier New;}{\\f1\\fswiss\\fcharset0 Arial;}}\\viewkind4\\pard\\f0\\fs20 <<ERROR:DATACORRUPTION\\cf0\\f1\\par}\0";
                            dst = System.Text.Encoding.ASCII.GetBytes(rtfError);
                            return dst;
                        }
                        // Copying one byte at a time lets a reference overlap the bytes it is
                        // producing, which repeats a short run.
                        dst[dp++] = dst[offset++];
                    }
                }
                else
                {
                    // Copy compressed data
                    if (dp >= dst.Length || sp >= src.Length)
                    {
                        break;
                    }

                    dst[dp++] = src[sp++];
                }
            }

            // Remove header
            src = dst;
            dst = new byte[(int)rawSize];
            Array.Copy(src, bytes.Length, dst, 0, dst.Length);
            return dst;
        }
        #region constants
        const int LZFU_UNCOMPRESSED = 1095517517;
        const int LZFU_COMPRESSED = 1967544908;
        #endregion
    }
}
