/*
 * Checks a CRC-32 over part of a buffer, and computes a 16-bit signature by XOR-ing an offset with
 * a block ID and then folding the high and low halves together.
 */
using System;

namespace EMailLibrary.PST.Util
{
    internal static class DataValidator
    {
        internal static bool ValidateCRC(byte[] data, int index, int lengt, uint crc)
        {
            Crc32 crc32 = new Crc32();
            byte[] bufferToEncrypt = new byte[lengt];
            Array.Copy(data, index, bufferToEncrypt, 0, lengt);
            crc32.AddData(bufferToEncrypt);
            return crc == crc32.Crc32Value;
        }

        internal static UInt16 WSig(uint ib, uint bid)
        {
            ib = ib ^ bid;
            return (UInt16)(((UInt16)(ib >> 16)) ^ ((UInt16)ib));
        }
    }
}
