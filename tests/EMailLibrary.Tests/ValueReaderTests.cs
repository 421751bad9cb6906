/*
 * Drives ValueReader's decoding of property context values and table cells against a heap built in
 * memory. Heap lays the items out as one heap block with a page map, so each item's HID finds it.
 * A delegate passed to each call answers subnode reads and returns bytes only for NID 0x2A1. Show
 * turns each decoded value into a string, so one expected column covers every type.
 */
using EMailLibrary.PST.LTP;
using EMailLibrary.PST.LTP.Higher;
using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.NDB.Structs;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace EMailLibrary.Tests
{
    public class ValueReaderTests
    {
        /// <summary>
        /// One heap block: a 12-byte HNHDR, the items (HID of item i is i &lt;&lt; 5), the page map.
        /// </summary>
        private static HeapOnNode Heap(params byte[][] items)
        {
            // Room for the 12-byte header, left zero because the HNHDR is passed to the block
            // separately.
            var data = new List<byte>(new byte[12]);
            // Each item adds its end offset, so item i spans offsets[i-1] to offsets[i]; a single
            // 6-byte item gives { 12, 18 }.
            var offsets = new List<ushort> { 12 };
            foreach (var item in items)
            {
                data.AddRange(item);
                offsets.Add((ushort)data.Count);
            }
            // The page map starts right after the last item, and its offset goes into the header.
            ushort ibHnpm = (ushort)data.Count;
            // The page map holds the item count, a free count of zero, then all count + 1 offsets.
            data.AddRange(BitConverter.GetBytes((ushort)items.Length));
            data.AddRange(BitConverter.GetBytes((ushort)0));
            offsets.ForEach(o => data.AddRange(BitConverter.GetBytes(o)));
            var block = data.ToArray();
            var hnhdr = new HNHDR { ibHnpm = ibHnpm, bSig = 0xEC, bClientSig = (byte)BClientSigTypes.bTypePC };
            return new HeapOnNode(new List<HeapOnNodeDataBlock> { new HeapOnNodeDataBlock(hnhdr, new HNPAGEMAP(block, ibHnpm), block) }, false);
        }

        private static string Show(object value)
        {
            switch (value)
            {
                // Multi-valued results are joined with "|", each element shown by the same rules.
                case object[] a: return string.Join("|", a.Select(Show));
                // Bytes are shown as hyphenated hex, so { 1, 2 } gives "01-02"; node IDs and
                // objects print their NIDs in hex.
                case byte[] b: return BitConverter.ToString(b);
                case DateTime d: return d.ToString("s");
                case NodeID n: return "nid " + n.Value.ToString("X");
                case PtypObject o: return "obj " + o.NodeID.Value.ToString("X") + "/" + o.Size;
                default: return value.ToString();
            }
        }

        // Heap item 1 (HID 0x20) holds `item`; NID 0x2A1 in the subnode tree holds 01-02.
        [Theory]
        [InlineData(0x3602, 0x0003, 7u, "", "7")]                                   // 4 bytes: inline
        [InlineData(0x360A, 0x000B, 1u, "", "True")]
        [InlineData(0x0037, 0x001F, 0x20u, "480069000000", "Hi")]                   // string in the heap, terminator dropped
        [InlineData(0x0037, 0x001F, 0u, "", "")]                                     // HID 0: empty
        [InlineData(0x0E06, 0x0040, 0x20u, "0010841D2B5BC101", "2001-10-22T18:55:28")] // 8 bytes: in the heap
        [InlineData(0x8001, 0x101F, 0x20u, "020000000C0000000E00000061006200", "a|b")] // multi-valued string
        [InlineData(0x3701, 0x000D, 0x20u, "A102000064000000", "obj 2A1/100")]
        [InlineData(0x3701, 0x0102, 0x2A1u, "", "nid 2A1")]                         // attachment data: its subnode
        [InlineData(0x1013, 0x0102, 0x2A1u, "", "01-02")]                           // other subnode values: loaded
        public void PropertyContextValue(int id, int type, uint hnid, string item, string expected)
        {
            // The hex column is parsed two digits per byte; an empty column gives a heap with no
            // items.
            var heap = Heap(Enumerable.Range(0, item.Length / 2).Select(i => Convert.ToByte(item.Substring(2 * i, 2), 16)).ToArray());
            var record = new PCBTHRecord { wPropId = (ushort)id, wPropType = (ushort)type, dwValueHnid = hnid };
            // The delegate ignores its first argument and answers NID 0x2A1 with 01-02 and
            // anything else with null.
            var property = ValueReader.GetPropertyValue(record, heap, null, (sb, nid) => nid == 0x2A1 ? new byte[] { 1, 2 } : null, false);
            Assert.Equal((PropertyID)id, property.ID);
            Assert.Equal(expected, Show(property.ValueObj));
        }

        [Fact]
        public void TableCells()
        {
            var heap = Heap(new byte[] { 0x41, 0 });
            // Row: an 8-byte time inline at 0, a string HNID at 8, a boolean at 12.
            var row = new byte[] { 0, 0x10, 0x84, 0x1D, 0x2B, 0x5B, 0xC1, 0x01, 0x20, 0, 0, 0, 1 };
            // Each tag joins a property ID and a type as in the theory above, so 0x0E060040 is ID
            // 0x0E06 with type 0x0040; ibData and cbData place the cell in the row.
            Func<uint, int, int, TCOLDESC> col = (tag, ib, cb) => new TCOLDESC { tag = tag, ibData = (ushort)ib, cbData = (byte)cb };
            Func<TCOLDESC, object> read = c => ValueReader.ReadTableCell(row, c, 0, heap, null, (sb, nid) => null).ValueObj;
            Assert.Equal(new DateTime(2001, 10, 22, 18, 55, 28, DateTimeKind.Utc), read(col(0x0E060040, 0, 8)));
            // The four bytes at offset 8 hold HNID 0x20, the heap's first item, whose two bytes
            // decode as "A".
            Assert.Equal("A", read(col(0x3001001F, 8, 4)));
            // Byte 12 is 1, read as true.
            Assert.Equal(true, read(col(0x0E0F000B, 12, 1)));
        }
    }
}
