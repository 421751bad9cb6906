/*
 * Checks the PST node database layer against two sample files and against small in-memory streams.
 * The sample test opens a file and picks the generic struct set by its extension. Check then calls
 * Initialize before any lookup, because the header it fills is what later reads decrypt with. The
 * fact tests skip Initialize and plant a header or block tree entries by hand, so each one covers
 * a single rule: block ID lookups keep all 64 bits, cyclic blocks are decoded with their own block
 * ID, and struct arrays read from an offset stop at the buffer's end.
 */
using System;
using System.IO;
using System.Linq;
using EMailLibrary.PST;
using EMailLibrary.PST.BTree;
using EMailLibrary.PST.LTP.Higher;
using EMailLibrary.PST.Messaging.Structs;
using EMailLibrary.PST.NDB.Structs;
using EMailLibrary.PST.Util;
using Xunit;
using static EMailLibrary.PST.NDB.Structs.HeaderConstants;

namespace EMailLibrary.Tests
{
    public class NDBLayerTests
    {
        [Theory]
        [InlineData("enron.pst", 1)]
        [InlineData("pstextractortest@outlook.com.ost", 0)]
        public void ReadsHeaderBTreesAndSpecialNodesDecrypted(string file, byte crypt)
        {
            using var fs = File.OpenRead(Samples.Path(file));
            // The .ost sample goes through the ...2013 page, block-entry and trailer structs with
            // a size argument of 65536u; the .pst goes through the plain Unicode ones with 8192u.
            if (file.EndsWith(".ost"))
                Check(new NDBLayer<HeaderUnicode, BTPAGEUnicode2013, NBTENTRYUnicode, BBTENTRYUnicode2013, BTENTRYUnicode, BlockIDUnicode, SLENTRYUnicode, SIENTRYUnicode, BLOCKTRAILERUnicode2013>(fs, 65536u), crypt);
            else
                Check(new NDBLayer<HeaderUnicode, BTPAGEUnicode, NBTENTRYUnicode, BBTENTRYUnicode, BTENTRYUnicode, BlockIDUnicode, SLENTRYUnicode, SIENTRYUnicode, BLOCKTRAILERUnicode>(fs, 8192u), crypt);
        }

        private static void Check<A, B, C, D, E, F, G, H, I>(NDBLayer<A, B, C, D, E, F, G, H, I> ndb, byte crypt)
            where A : Header, new() where B : IBTPAGE, new() where C : INBTENTRY, new() where D : IBBTENTRY, new()
            where E : IBTENTRY, new() where F : IBlockID, new() where G : ISLENTRY, new() where H : ISIENTRY, new() where I : new()
        {
            ndb.Initialize();
            Assert.Equal(PSTType.Unicode, ndb.Header.HeaderType);
            Assert.Equal((CryptMethod)crypt, ndb.Header.CryptMethod);
            // Each of these three special nodes must hold a property context heap, checked through
            // its data.
            foreach (uint nid in new[] { NID_MESSAGE_STORE, NID_NAME_TO_ID_MAP, NID_ROOT_FOLDER })
            {
                // FindBIDForNID gives the node's data block entry and, through the out parameter,
                // its subnode tree.
                var bbt = ndb.FindBIDForNID(new NodeID(nid), out SubnodeBTree subnodes);
                // ReadBlockData can return several buffers; MergeBuffers joins them so the offsets
                // below count from the node's start.
                byte[] data = DataHelper.MergeBuffers(ndb.ReadBlockData(bbt));
                // A property context heap: bSig 0xEC, bClientSig 0xBC [MS-PST 2.3.1.2].
                Assert.Equal(new byte[] { 0xEC, 0xBC }, data.Skip(2).Take(2).ToArray());
                // Only the name-to-ID map has its subnodes searched.
                if (nid != NID_NAME_TO_ID_MAP)
                    continue;
                // One subnode of the name-to-ID map is its entry stream: 8-byte NAMEIDs whose
                // wPropIdx counts 0, 1, 2, ... [MS-PST 2.4.7.1].
                Assert.Contains(subnodes.RootNode.ChildNodes.OfType<NBTLeafNode>(), n =>
                {
                    byte[] stream = ndb.GetNIDData(subnodes, (uint)n.Key);
                    // At least 64 bytes means at least eight entries; bytes 6 and 7 of entry i
                    // must read as i, so entry 3 at offset 24 has 3 in bytes 30 and 31.
                    return stream.Length >= 64 && stream.Length % 8 == 0
                        && Enumerable.Range(0, stream.Length / 8).All(i => BitConverter.ToUInt16(stream, i * 8 + 6) == i);
                });
            }
        }

        /// <summary>
        /// Builds a block B-tree leaf from a BID and a byte count only; every other field keeps its
        /// default.
        /// </summary>
        private static BBTLeafNode Block(ulong bid, int cb)
        {
            return new BBTLeafNode(new BBTENTRYUnicode { BREF = new BrefUnicode { bid = new BlockIDUnicode(bid) }, cb = (ushort)cb });
        }

        [Fact]
        public void UnicodeBlockIdsKeepTheirUpperHalf()
        {
            var ndb = new NDBLayer<HeaderUnicode, BTPAGEUnicode, NBTENTRYUnicode, BBTENTRYUnicode, BTENTRYUnicode, BlockIDUnicode, SLENTRYUnicode, SIENTRYUnicode, BLOCKTRAILERUnicode>(new MemoryStream(), 8192u);
            // The two BIDs differ only in their upper DWORD, so a lookup that dropped it would
            // find low; 0x1_0000_0005 with bit 0 cleared equals high's 0x1_0000_0004.
            BBTLeafNode low = Block(0x4, 0), high = Block(0x1_0000_0004, 0);
            ndb.BlockBTree.RootNode.ChildNodes.AddRange(new[] { low, high });
            // Only the reserved A bit (bit 0) is ignored [MS-PST 2.2.2.2].
            Assert.Same(high, ndb.FindBBTNode(0x1_0000_0005));
        }

        [Fact]
        public void CyclicBlocksAreDecodedWithTheirBlockId()
        {
            // The stored copy is the encoded form, made by running the cipher once over the plain
            // bytes with the key 0x2345_6788, which is also the low part of the block's BID below.
            byte[] plain = { 0x0C, 0x00, 0xEC, 0xBC, 0x20, 0x00, 0x00, 0x00 }, stored = (byte[])plain.Clone();
            // The cyclic cipher is its own inverse [MS-PST 5.2]; its key is the BID's low DWORD.
            Crypt.Decrypt(stored, CryptMethod.NDB_CRYPT_CYCLIC, 0x2345_6788);
            // Header is set directly instead of through Initialize, so the layer knows the crypt
            // method without a header in the stream.
            var ndb = new NDBLayer<HeaderUnicode, BTPAGEUnicode, NBTENTRYUnicode, BBTENTRYUnicode, BTENTRYUnicode, BlockIDUnicode, SLENTRYUnicode, SIENTRYUnicode, BLOCKTRAILERUnicode>(new MemoryStream(stored), 8192u)
            {
                Header = new HeaderUnicode { bCryptMethod = CryptMethod.NDB_CRYPT_CYCLIC }
            };
            // With cb equal to the eight plain bytes, ReadBlockData yields a single buffer.
            Assert.Equal(plain, ndb.ReadBlockData(Block(0x1_2345_6788, plain.Length)).Single());
        }

        [Fact]
        public void StructsFromAnOffsetStopAtTheBufferEnd()
        {
            var buffer = new byte[18];
            // Offset 4 plus byte 6 of the first NAMEID puts 7 in its wPropIdx field.
            buffer[4 + 6] = 7;
            // One 8-byte NAMEID fits after the 4-byte offset; the next would run past the end.
            Assert.Equal(new ushort[] { 7 }, buffer.ByteArrayToStructArrayFromOffset<NAMEID>(4).Select(n => n.wPropIdx));
        }
    }

    internal static class Samples
    {
        /// <summary>
        /// Climbs from the test binary's folder through its parents until one holds tests/testdata,
        /// then builds the sample path beneath it.
        /// </summary>
        internal static string Path(string name)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(System.IO.Path.Combine(dir.FullName, "tests", "testdata")))
                dir = dir.Parent;
            return System.IO.Path.Combine(dir.FullName, "tests", "testdata", "package", "example", "testdata", name);
        }
    }
}
