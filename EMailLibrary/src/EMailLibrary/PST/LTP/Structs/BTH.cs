using System;
using System.Runtime.InteropServices;
using EMailLibrary.PST.Util;

namespace EMailLibrary.PST.LTP.Structs
{
    /// <summary>
    /// Header of a BTree-on-heap ([MS-PST] 2.3.2.1).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct BTHHEADER
    {
        internal byte bType;
        internal byte cbKey;
        internal byte cbEnt;
        internal byte bIdxLevels;
        internal HID hidRoot;
    }

    /// <summary>
    /// Intermediate BTH record ([MS-PST] 2.3.2.2): a key of cbKey bytes, then the child's HID.
    /// </summary>
    internal struct BTHRecordIntermediate
    {
        internal byte[] key;
        internal HID hidNextLevel;

        internal static BTHRecordIntermediate FromData(byte cbKey, byte[] data, int offset)
        {
            return new BTHRecordIntermediate { key = data.GetBufferPart(offset, cbKey), hidNextLevel = new HID(BitConverter.ToUInt32(data, offset + cbKey)) };
        }
    }

    /// <summary>
    /// Property context BTH leaf record ([MS-PST] 2.3.3.3).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PCBTHRecord
    {
        internal ushort wPropId;
        internal ushort wPropType;
        internal uint dwValueHnid;

        internal PropertyID WPropId => (PropertyID)wPropId;
    }

    /// <summary>
    /// Value of a PtypObject property ([MS-PST] 2.3.3.5): the subnode holding the object and its size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PtypObject
    {
        internal NDB.Structs.NodeID NodeID;
        internal uint Size;
    }
}
