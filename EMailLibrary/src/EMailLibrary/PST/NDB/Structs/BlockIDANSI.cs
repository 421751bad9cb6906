/*
 * Wraps a 32-bit block ID and splits it: A reads bit 0, B reads bit 1, and BidIndex is the value
 * shifted right two bits. For 0x0E, A is false, B is true and BidIndex is 3.
 */
using System;

namespace EMailLibrary.PST.NDB.Structs
{
    public struct BlockIDANSI : IBlockID
    {
        public BlockIDANSI(UInt32 value)
        {
            _value = value;
        }
        public bool A
        {
            get
            {
                return (((byte)_value) & 0x01) > 0;
            }
        }
        public bool B
        {
            get
            {
                return (((byte)_value & 0x03) >> 1) > 0;
            }
        }
        public UInt64 BidIndex
        {
            get
            {
                return (_value >> 2);
            }
        }
        public UInt64 Value
        {
            get { return _value; }
        }
        private UInt32 _value;
    }
}
