/*
 * Running CRC over byte arrays: one 256-entry table is shared by all instances, and each
 * instance's value carries over from one AddData call to the next, so data can be fed in pieces.
 */
namespace EMailLibrary.PST.Util
{
    /// <summary>
    /// CRC of [MS-PST 5.3]: the CRC-32 table (polynomial 0xEDB88320), started at 0, with no final XOR.
    /// </summary>
    internal class Crc32
    {
        private static readonly uint[] _table = CreateTable();

        private static uint[] CreateTable()
        {
            uint[] table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                {
                    // Reflected bitwise step; for i = 1, eight steps give 0x77073096, the table's
                    // second entry.
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[i] = c;
            }
            return table;
        }

        /// <summary>
        /// Starts at 0 and is never reset, so each checksum needs a new instance.
        /// </summary>
        internal uint Crc32Value { get; private set; }

        internal void AddData(byte[] data)
        {
            uint crc = Crc32Value;
            foreach (byte b in data)
            {
                // Because the start value is 0 and table[0] is 0, leading zero bytes leave the
                // value at 0.
                crc = _table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            Crc32Value = crc;
        }
    }
}
