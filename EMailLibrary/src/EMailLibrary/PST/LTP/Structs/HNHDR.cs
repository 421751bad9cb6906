using System.Runtime.InteropServices;

namespace EMailLibrary.PST.LTP.Structs
{
    /// <summary>
    /// Common view of the three heap block headers. Only the first block's header (HNHDR) has a
    /// client signature and a user root; the others return null.
    /// </summary>
    internal interface IHNHDR
    {
        byte? BClientSig { get; }
        HID? HIDUserRoot { get; }
        ushort IbHnpm { get; }
    }

    /// <summary>
    /// Header of the first heap block ([MS-PST] 2.3.1.2).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct HNHDR : IHNHDR
    {
        internal ushort ibHnpm;
        internal byte bSig;
        internal byte bClientSig;
        internal HID hidUserRoot;
        internal uint rgbFillLevel;

        public byte? BClientSig => bClientSig;
        public HID? HIDUserRoot => hidUserRoot;
        public ushort IbHnpm => ibHnpm;
    }

    /// <summary>
    /// Header of the other heap blocks ([MS-PST] 2.3.1.3).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct HNPAGEHDR : IHNHDR
    {
        internal ushort ibHnpm;

        public byte? BClientSig => null;
        public HID? HIDUserRoot => null;
        public ushort IbHnpm => ibHnpm;
    }

    /// <summary>
    /// Header of heap blocks 8, 136, 264, ... ([MS-PST] 2.3.1.4).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct HNBITMAPHDR : IHNHDR
    {
        internal ushort ibHnpm;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        internal byte[] rgbFillLevel;

        public byte? BClientSig => null;
        public HID? HIDUserRoot => null;
        public ushort IbHnpm => ibHnpm;
    }

    /// <summary>
    /// Allocation table at the end of a heap block ([MS-PST] 2.3.1.5): rgibAlloc holds cAlloc + 1
    /// offsets, allocation i (1-based) running from rgibAlloc[i - 1] to rgibAlloc[i].
    /// </summary>
    internal class HNPAGEMAP
    {
        internal ushort cAlloc;
        internal ushort cFree;
        internal ushort[] rgibAlloc;

        internal HNPAGEMAP(byte[] block, ushort ibHnpm)
        {
            cAlloc = System.BitConverter.ToUInt16(block, ibHnpm);
            cFree = System.BitConverter.ToUInt16(block, ibHnpm + 2);
            rgibAlloc = new ushort[cAlloc + 1];
            for (int i = 0; i <= cAlloc; i++)
            {
                rgibAlloc[i] = System.BitConverter.ToUInt16(block, ibHnpm + 4 + 2 * i);
            }
        }
    }
}
