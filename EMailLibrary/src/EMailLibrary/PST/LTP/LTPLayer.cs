/*
 * Reads heap-on-node structures and table contexts for a node through the NDB layer. A node id is
 * resolved to its block B-tree leaf and subnode tree. The leaf's blocks are read, and each block's
 * header and page map are parsed. The resulting list becomes a HeapOnNode. Table reads then
 * require that heap to carry the table-context client signature before it builds a row index or
 * messaging objects.
 */
using EMailLibrary.PST.LTP.Higher;
using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.Messaging;
using EMailLibrary.PST.NDB.Structs;
using EMailLibrary.PST.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EMailLibrary.PST.LTP
{
    internal class LTPLayer<HEADERType, BTPAGEType, NBTENTRYType, BBTENTRYType, BTENTRYType, BlockIDType, SLENTRYType, SIENTRYType, BLOCKTRAILERType, TCROWIDType>
       where HEADERType : Header, new()
       where BTPAGEType : IBTPAGE, new()
       where NBTENTRYType : INBTENTRY, new()
       where BBTENTRYType : IBBTENTRY, new()
       where BTENTRYType : IBTENTRY, new()
       where BlockIDType : IBlockID, new()
       where SLENTRYType : ISLENTRY, new()
       where SIENTRYType : ISIENTRY, new()
       where BLOCKTRAILERType : new()
       where TCROWIDType : ITCROWID, new()
    {
        private NDBLayer<HEADERType, BTPAGEType, NBTENTRYType, BBTENTRYType, BTENTRYType, BlockIDType, SLENTRYType, SIENTRYType, BLOCKTRAILERType> _ndb;

        /// <summary>
        /// True only when the B-tree page type argument is BTPAGEUnicode2013; the flag is handed to
        /// every HeapOnNode this layer builds.
        /// </summary>
        private bool IsOST2013 => typeof(BTPAGEType) == typeof(BTPAGEUnicode2013);

        public LTPLayer(NDBLayer<HEADERType, BTPAGEType, NBTENTRYType, BBTENTRYType, BTENTRYType, BlockIDType, SLENTRYType, SIENTRYType, BLOCKTRAILERType> ndb)
        {
            _ndb = ndb;
        }

        internal TableIndex<TCROWIDType> ReadTableRowIndex(NodeID nodeID)
        {
            SubnodeBTree btSubnode;
            var bbtNode = _ndb.FindBIDForNID(nodeID, out btSubnode);

            HeapOnNode ho = null;
            {
                ho = ReadHeapOnNode(bbtNode);
            }

            // Any other heap client signature throws ArgumentException naming the signature found;
            // the subnode tree from the lookup is not used on this path.
            if (ho.BClientSig != BClientSigTypes.bTypeTC)
                throw new ArgumentException(string.Format("{0} encountered while BClientSigTypes.bTypeTC expected.", ho.BClientSig));
            return ho.GetTableIndex<TCROWIDType>();
        }

        internal IEnumerable<MessagingObjectType> ReadTableContext<MessagingObjectType>(NodeID nodeID, byte[] messageStoreProviderUID)
            where MessagingObjectType : MessagingObject, new()
        {
            SubnodeBTree btSubnode;
            var bbtNode = _ndb.FindBIDForNID(nodeID, out btSubnode);

            HeapOnNode ho = null;
            {
                ho = ReadHeapOnNode(bbtNode);
            }

            if (ho.BClientSig != BClientSigTypes.bTypeTC)
                throw new ArgumentException(string.Format("{0} encountered while BClientSigTypes.bTypeTC expected.", ho.BClientSig));
            // The subnode tree, the block size and a callback that reads data blocks for a subnode
            // and id through the NDB layer are handed to the heap for building the objects; the
            // message store UID passes through unchanged.
            return ho.GetTableContext<MessagingObjectType, TCROWIDType, BLOCKTRAILERType>
                (btSubnode, _ndb.BlockSize,
                    (subnode, _lid) => _ndb.GetNIDDataBlocks(subnode, _lid),
                    messageStoreProviderUID);
        }

        internal HeapOnNode ReadHeapOnNode(BTree.BBTLeafNode bbtNode)
        {
            // ToList drains the lazy block reader, so every block is read and parsed before the
            // HeapOnNode is constructed.
            return new HeapOnNode(ReadHeapOnNodeBlocks(bbtNode).ToList(), IsOST2013);
        }

        private IEnumerable<HeapOnNodeDataBlock> ReadHeapOnNodeBlocks(BTree.BBTLeafNode bbtNode)
        {
            var blocksData = _ndb.ReadBlockData(bbtNode);
            return ReadHeapOnNodeBlocks<BlockIDType, BLOCKTRAILERType>(blocksData);
        }

        private IEnumerable<HeapOnNodeDataBlock> ReadHeapOnNodeBlocks<T0, T1>(IEnumerable<byte[]> blocksData)
            where T0 : IBlockID
            where T1 : new()
        {
            int blockIndex = 0;
            foreach (var blockData in blocksData)
            {
                IHNHDR hndr = null;
                // The header type depends on the block's position. Block 0 gets HNHDR. Blocks 8,
                // 136, 264 and every 128th block after that get HNBITMAPHDR. All others get
                // HNPAGEHDR. For example, index 136 gives (136-8)%128 = 0, so it is read as a
                // bitmap header, while 137 falls through to the last HNPAGEHDR branch.
                if (blockIndex == 0)
                    hndr = blockData.ByteArrayToStructFromStructIndex<HNHDR>(0, 0);
                else if ((blockIndex >= 1 && blockIndex <= 7) ||
                    (blockIndex >= 9 && blockIndex <= 135))
                    hndr = blockData.ByteArrayToStructFromStructIndex<HNPAGEHDR>(0, 0);
                else if (blockIndex == 8 || (((blockIndex - 8) % 128) == 0))
                    hndr = blockData.ByteArrayToStructFromStructIndex<HNBITMAPHDR>(0, 0);
                else
                    hndr = blockData.ByteArrayToStructFromStructIndex<HNPAGEHDR>(0, 0);

                // The page map is read from the same block's bytes at the offset given by the
                // header's IbHnpm.
                var hnpagemap = new HNPAGEMAP(blockData, hndr.IbHnpm);
                var heapOnNodeDataBlock = new HeapOnNodeDataBlock(hndr, hnpagemap, blockData);
                yield return heapOnNodeDataBlock;

                blockIndex++;
            }
        }
    }
}
