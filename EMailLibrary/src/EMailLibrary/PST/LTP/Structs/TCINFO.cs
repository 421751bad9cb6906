using EMailLibrary.PST.Util;
using System;
using System.Runtime.InteropServices;

namespace EMailLibrary.PST.LTP.Structs
{
    /// <summary>
    /// Table context header ([MS-PST] 2.3.4.1). TCI_4b, TCI_2b and TCI_1b end the 4-, 2- and
    /// 1-byte cells of a row; TCI_bm is the row size.
    /// </summary>
    internal class TCINFO
    {
        internal byte bType;
        internal byte cCols;
        internal ushort TCI_4b;
        internal ushort TCI_2b;
        internal ushort TCI_1b;
        internal ushort TCI_bm;
        internal HID hidRowIndex;
        internal HNID hnidRows;
        internal HID hidIndex;
        internal TCOLDESC[] rgTCOLDESC;

        internal TCINFO(byte[] block, int offset)
        {
            bType = block[offset];
            cCols = block[offset + 1];
            TCI_4b = BitConverter.ToUInt16(block, offset + 2);
            TCI_2b = BitConverter.ToUInt16(block, offset + 4);
            TCI_1b = BitConverter.ToUInt16(block, offset + 6);
            TCI_bm = BitConverter.ToUInt16(block, offset + 8);
            hidRowIndex = new HID(BitConverter.ToUInt32(block, offset + 10));
            hnidRows = new HNID(BitConverter.ToUInt32(block, offset + 14));
            hidIndex = new HID(BitConverter.ToUInt32(block, offset + 18));
            rgTCOLDESC = new TCOLDESC[cCols];
            for (int i = 0; i < cCols; i++)
            {
                rgTCOLDESC[i] = DataHelper.ByteArrayToStructFromStructIndex<TCOLDESC>(block, i, offset + 22);
            }
        }
    }

    /// <summary>
    /// Column description ([MS-PST] 2.3.4.2): the tag's low word is the type, its high word the ID.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TCOLDESC
    {
        internal uint tag;
        internal ushort ibData;
        internal byte cbData;
        internal byte iBit;

        internal ushort wPropType => (ushort)tag;
        internal PropertyID WPropId => (PropertyID)(tag >> 16);
    }

    /// <summary>
    /// Row index record of a table context ([MS-PST] 2.3.4.3).
    /// </summary>
    internal interface ITCROWID
    {
        uint DwRowID { get; }
        uint DwRowIndex { get; }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TCROWIDUnicode : ITCROWID
    {
        internal uint dwRowID;
        internal uint dwRowIndex;

        public uint DwRowID => dwRowID;
        public uint DwRowIndex => dwRowIndex;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TCROWIDANSI : ITCROWID
    {
        internal uint dwRowID;
        internal ushort dwRowIndex;

        public uint DwRowID => dwRowID;
        public uint DwRowIndex => dwRowIndex;
    }
}
