using System;
using System.IO;
using System.Linq;
using EMailLibrary.PST;
using EMailLibrary.PST.BTree;
using EMailLibrary.PST.LTP.Higher;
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
            foreach (uint nid in new[] { NID_MESSAGE_STORE, NID_NAME_TO_ID_MAP, NID_ROOT_FOLDER })
            {
                var bbt = ndb.FindBIDForNID(new NodeID(nid), out SubnodeBTree subnodes);
                byte[] data = DataHelper.MergeBuffers(ndb.ReadBlockData(bbt));
                // A property context heap: bSig 0xEC, bClientSig 0xBC [MS-PST 2.3.1.2].
                Assert.Equal(new byte[] { 0xEC, 0xBC }, data.Skip(2).Take(2).ToArray());
                if (nid != NID_NAME_TO_ID_MAP)
                    continue;
                // One subnode of the name-to-ID map is its entry stream: 8-byte NAMEIDs whose
                // wPropIdx counts 0, 1, 2, ... [MS-PST 2.4.7.1].
                Assert.Contains(subnodes.RootNode.ChildNodes.OfType<NBTLeafNode>(), n =>
                {
                    byte[] stream = ndb.GetNIDData(subnodes, (uint)n.Key);
                    return stream.Length >= 64 && stream.Length % 8 == 0
                        && Enumerable.Range(0, stream.Length / 8).All(i => BitConverter.ToUInt16(stream, i * 8 + 6) == i);
                });
            }
        }
    }

    internal static class Samples
    {
        internal static string Path(string name)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(System.IO.Path.Combine(dir.FullName, "tests", "testdata")))
                dir = dir.Parent;
            return System.IO.Path.Combine(dir.FullName, "tests", "testdata", "package", "example", "testdata", name);
        }
    }
}
