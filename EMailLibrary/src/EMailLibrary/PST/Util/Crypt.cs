/*
 * Undoes the two block encodings of a PST in place. Two 256-byte substitution tables are read from
 * hex strings, and a third is derived as the inverse of the first, so I[R[x]] = x for every byte.
 * Decrypt picks the routine from the header's CryptMethod: a fixed per-byte substitution, or a
 * keyed sequence that changes with each byte. Any other method leaves the data untouched.
 */
using EMailLibrary.PST.NDB.Structs;

namespace EMailLibrary.PST.Util
{
    /// <summary>
    /// Decodes block data [MS-PST 5.1, 5.2]. mpbbCrypt's three tables: R, S, and I (the inverse of R).
    /// </summary>
    internal static class Crypt
    {
        private static readonly byte[] _mpbbR = HexDataHelper.HexStringToByteArray(
            "41361362A8216EBBF416CC047F64E85D1EF2CB2A74C55E35D295479E962D9A884C7D843FDBAC31B6485FF6C4D8398BE7233B388EC8C1DF25B120A546604E9CFB" +
            "AAD35651457C550007C92B9D859B09A08FADB30F63AB894BD7A7155A716642BF264A6B98FAEA7753B270052CFD593A867ECE06EB827857C78D43AFB41CD45BCD" +
            "E2E9274FC3087280CFB0EFF5286DBE304D3492D50E3C2232E5E4F99FC2D10A8112E1EE918376E397E6618A1779A4B7DC907A5C8C02A6CA69DE501A1193B95287" +
            "58FCED1D37491B6AE0293399BD6CD994F340546FF0C673B8D63E6518441FDD6710F10C19ECAE03A1147BA90BFFF8A3C0A201F72EBC2468750DFEBA2FB5D0DA3D");

        private static readonly byte[] _mpbbS = HexDataHelper.HexStringToByteArray(
            "14530F56B3C87A9CEB65481716159F02CC547C83000D0C0BA262A876DBD9EDC7C5A4DCAC8574D6D0A79BAE9A967166C36399B8DD73928E847DA55ED15D93B157" +
            "5150808952944F4E0A6BBC8D7F6E47464140440111CB033FF7F4E1A98F3C3AF9FBF0193082092EC99DA08649EE6F4D6DC42D813425871B88AAFC06A11238FD4C" +
            "4272641337246A757743FFE6B44B365CE4D8353D45B92CECB7312B290768A30E697B189E2139BE281A5B78F523CA2AB0AF3EFE048CE7E5983295D3F64AE8A6EA" +
            "E9F3D52F7020F21F0567AD5510CECDE3273BDABAD7C226D4911DD21C2233F8FAF15AEFCF90B68BB5BDC0BF08971E6CE261E0C6C159ABBB58DE5FDF60797EB28A");

        /// <summary>
        /// Static fields initialize in textual order, so this line must stay below _mpbbR; moved
        /// above it, Invert would receive null and throw.
        /// </summary>
        private static readonly byte[] _mpbbI = Invert(_mpbbR);

        private static byte[] Invert(byte[] table)
        {
            byte[] result = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                // Each value of table must appear once; result maps it back to its index, so
                // result[table[i]] == i.
                result[table[i]] = (byte)i;
            }
            return result;
        }

        /// <summary>
        /// Decodes data in place; key is the block's BID (only NDB_CRYPT_CYCLIC uses it).
        /// </summary>
        internal static void Decrypt(byte[] data, CryptMethod cryptMethod, uint key)
        {
            // Position-independent: equal input bytes always decode to equal output bytes, and the
            // key is ignored.
            if (cryptMethod == CryptMethod.NDB_CRYPT_PERMUTE)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = _mpbbI[data[i]];
                }
            }
            else if (cryptMethod == CryptMethod.NDB_CRYPT_CYCLIC)
            {
                // Folds the 32-bit key into 16 bits: key 0x00010002 gives 0x0002 ^ 0x0001 =
                // 0x0003.
                ushort w = (ushort)(key ^ (key >> 16));
                for (int i = 0; i < data.Length; i++)
                {
                    byte b = data[i];
                    // The byte casts wrap modulo 256, so only w's low byte takes effect here; w >>
                    // 8 brings in the high byte in the next steps.
                    b = (byte)(b + w);
                    b = _mpbbR[b];
                    b = (byte)(b + (w >> 8));
                    b = _mpbbS[b];
                    b = (byte)(b - (w >> 8));
                    b = _mpbbI[b];
                    b = (byte)(b - w);
                    data[i] = b;
                    // w advances once per byte and wraps from 0xFFFF to 0, so the same stored byte
                    // decodes differently at different offsets; the steps must stay in this order.
                    w++;
                }
            }
        }
    }
}
