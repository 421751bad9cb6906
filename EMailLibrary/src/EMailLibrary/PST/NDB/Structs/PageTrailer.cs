/*
 * Gives two read-only views of a page trailer, one per file format, and callers read both through
 * IPAGETRAILER. The Unicode view holds a 64-bit bid after the CRC. The ANSI view holds a 32-bit
 * bid before the CRC, which its Bid property widens to ulong.
 */
using System;
namespace EMailLibrary.PST.NDB.Structs
{
    internal struct PAGETRAILERUnicode : IPAGETRAILER
    {
        private byte ptype;
        private byte ptypeRepeat;
        private UInt16 wSig;
        private UInt32 dwCRC;
        private UInt64 bid;
        public byte Ptype
        {
            get { return ptype; }
        }
        public byte PtypeRepeat
        {
            get { return ptypeRepeat; }
        }
        public ushort WSig
        {
            get { return wSig; }
        }
        public uint DwCRC
        {
            get { return dwCRC; }
        }
        public ulong Bid
        {
            get { return bid; }
        }
    }
    internal struct PAGETRAILERAnsi : IPAGETRAILER
    {
        public byte Ptype
        {
            get { return ptype; }
        }
        public byte PtypeRepeat
        {
            get { return ptypeRepeat; }
        }
        public ushort WSig
        {
            get { return wSig; }
        }
        public uint DwCRC
        {
            get { return dwCRC; }
        }
        public ulong Bid
        {
            get { return bid; }
        }
        /// <summary>
        /// These fields are internal, so code in this assembly can set them directly. Their
        /// declaration order is the struct's sequential layout order.
        /// </summary>
        internal byte ptype;
        internal byte ptypeRepeat;
        internal UInt16 wSig;
        /// <summary>
        /// The Bid of the page, 32bit 
        /// </summary>
        internal UInt32 bid;
        internal UInt32 dwCRC;
    }
}
