/*
 * Splits a 64-bit value the same way as the 32-bit block ID. Only the low byte feeds A and B, and
 * BidIndex drops the two low bits, so 0x105 gives A true, B false and BidIndex 0x41.
 */
using System;

namespace EMailLibrary.PST.NDB.Structs
{
    public struct BlockIDUnicode : IBlockID
    {
        public BlockIDUnicode(UInt64 value)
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
        private UInt64 _value;
    }
}
