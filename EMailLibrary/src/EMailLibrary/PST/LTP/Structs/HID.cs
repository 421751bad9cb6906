using System.Runtime.InteropServices;

namespace EMailLibrary.PST.LTP.Structs
{
    /// <summary>
    /// Heap-on-node item ID ([MS-PST] 2.3.1.1): hidType bits 0-4 (always 0), hidIndex bits 5-15
    /// (1-based into rgibAlloc) and hidBlockIndex bits 16-31. OST 2013 files, with their 64 KB
    /// blocks, widen hidIndex to bits 5-18 and leave bits 19-31 for the block index.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct HID
    {
        internal uint hidValue;

        internal HID(uint value)
        {
            hidValue = value;
        }

        internal bool IsEmpty => hidValue == 0;

        internal int GetHidIndex(bool isOST2013)
        {
            return (int)((hidValue >> 5) & (isOST2013 ? 0x3FFFu : 0x7FFu));
        }

        internal uint GetHidBlockIndex(bool isOST2013)
        {
            return hidValue >> (isOST2013 ? 19 : 16);
        }

        /// <summary>
        /// Size of the allocation: the distance between its offset and the next one.
        /// </summary>
        internal int Size(ushort[] rgibAlloc, bool isOST2013)
        {
            int hidIndex = GetHidIndex(isOST2013);
            return rgibAlloc[hidIndex] - rgibAlloc[hidIndex - 1];
        }
    }

    /// <summary>
    /// HID or subnode NID ([MS-PST] 2.3.3.2): the low five bits (the NID type) are 0 for a HID.
    /// </summary>
    internal struct HNID
    {
        internal uint hnidValue;

        internal HNID(uint value)
        {
            hnidValue = value;
        }

        internal bool IsHID => (hnidValue & 0x1F) == 0;

        internal HID? HID => IsHID ? new HID(hnidValue) : (HID?)null;

        internal NDB.Structs.NodeID? NID => IsHID ? (NDB.Structs.NodeID?)null : new NDB.Structs.NodeID(hnidValue);
    }
}
