/*
 * Reads a PST file's NDB layer from one seekable stream, using generic struct types so one class
 * serves each on-disk layout. Initialize must run first: it reads and checks the header, then
 * fills the node and block B-trees from the header's root offsets. Lookups start in the node tree
 * to get a node's data and subnode BIDs, then resolve BIDs in the block tree. Block bytes are read
 * raw, inflated when compressed, expanded recursively through X_BLOCK lists when internal, and
 * decrypted only at leaf blocks. All reads seek the shared stream first, so its position is not
 * kept between calls.
 */
using EMailLibrary.PST.BTree;
using EMailLibrary.PST.LTP.Higher;
using EMailLibrary.PST.NDB.Structs;
using EMailLibrary.PST.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;

namespace EMailLibrary.PST
{
    /// <summary>
    /// Represents the NDB layer of a PST file.
    /// </summary>
    /// <typeparam name="HEADERType">The type of the header.</typeparam>
    /// <typeparam name="BTPAGEType">The type of the BTPAGE</typeparam>
    /// <typeparam name="NBTENTRYType">The type of the NBTENTRY</typeparam>
    /// <typeparam name="BBTENTRYType">The type of the BBTENTRY</typeparam>
    /// <typeparam name="BTENTRYType">The type of the BTENTRY</typeparam>
    /// <typeparam name="BlockIDType">The type of the BlockID.</typeparam>
    /// <typeparam name="SLENTRYType">The type of the SLENTRY</typeparam>
    /// <typeparam name="SIENTRYType">The type of the SIENTRY</typeparam>
    /// <typeparam name="BLOCKTRAILERType">The type of the BLOCKTRAILER</typeparam>
    internal class NDBLayer<
        HEADERType,
        BTPAGEType,
        NBTENTRYType,
        BBTENTRYType,
        BTENTRYType,
        BlockIDType,
        SLENTRYType,
        SIENTRYType,
        BLOCKTRAILERType> 
        where HEADERType : Header, new()
        where BTPAGEType : IBTPAGE, new()
        where NBTENTRYType : INBTENTRY, new()
        where BBTENTRYType : IBBTENTRY, new()
        where BTENTRYType : IBTENTRY, new()
        where BlockIDType : IBlockID, new()
        where SLENTRYType : ISLENTRY, new()
        where SIENTRYType : ISIENTRY, new()
        where BLOCKTRAILERType : new()
    {
        #region Properties

        /// <summary>
        /// Shared by every read; each method seeks to an absolute offset before reading, so callers
        /// must not rely on the stream position afterwards.
        /// </summary>
        private Stream _inputStream;

        /// <summary>
        /// Gets PST file header
        /// </summary>
        internal Header Header { get; set; }

        /// <summary>
        /// Gets BTree data structures which are used for nodes retrieving
        /// </summary>
        internal BTree<BTNode> NodeBTree { get; set; }

        /// <summary>
        /// Gets BTree data structures which are used for blocks retrieving
        /// </summary>
        internal BTree<BTNode> BlockBTree { get; set; }

        internal uint BlockSize { get; private set; }

        public ISubnodeBTreeBlock ISubnodeBTreeBlock { get; private set; }

        #endregion

        #region Ctor and init methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inputStream">The stream</param>
        /// <param name="blockSize">The size of the block.</param>
        internal NDBLayer(Stream inputStream, uint blockSize)
        {
            // The trees start empty here and only get pages when Initialize reads them from the
            // stream.
            BlockSize = blockSize;
            _inputStream = inputStream;
            NodeBTree = new BTree<BTNode>();
            BlockBTree = new BTree<BTNode>();
        }

        /// <summary>
        /// Reads header from the pst file and initialize btrees.
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        internal void Initialize()
        {
            // Header must be set before the trees are read, because its NBTIB and BBTIB give their
            // root page offsets and its CryptMethod is used later by ReadBlockData.
            Header = ReadHeader<HEADERType>();
            InitializeBTrees(Header.NBTIB, Header.BBTIB);
        }

        #endregion

        #region Read header and bTrees methods

        /// <summary>
        /// Reads header from PST file 
        /// </summary>
        internal T ReadHeader<T>() where T : Header, new()
        {
            T header;
            // The buffer is fixed at 4096 bytes; only the first Marshal.SizeOf(T) bytes are filled
            // from offset 0 and then marshaled into T.
            byte[] data = new byte[4096];
            // read header from stream
            int structLen = Marshal.SizeOf(typeof(T));
            _inputStream.Seek(0, SeekOrigin.Begin);
            _inputStream.Read(data, 0, structLen);
            header = DataHelper.ByteArrayToStructFromStructIndex<T>(data);
            // A stream whose magic value fails the check is rejected before any B-tree is read.
            if (!HeaderHelper.ValidateDVMagic(header.DwMagic))
            {
                throw new ArgumentException("PST format not recognized.");
            }

            return header;
        }

        /// <summary>
        /// Reads nbt and bbt btpages into btrees entres and leaves
        /// </summary>
        /// <param name="nbtIB">the offset to nbt rotation node</param>
        /// <param name="bbtIB">the offset to bbt rotation node</param>
        private void InitializeBTrees(ulong nbtIB, ulong bbtIB)
        {
            // Both calls fill the RootNode of an existing tree, so the trees built in the
            // constructor are filled in place rather than replaced.
            BTPAGEHelper.ReadBTPage<BTPAGEType, NBTENTRYType, BBTENTRYType, BTENTRYType>(_inputStream, nbtIB, NodeBTree.RootNode);
            BTPAGEHelper.ReadBTPage<BTPAGEType, NBTENTRYType, BBTENTRYType, BTENTRYType>(_inputStream, bbtIB, BlockBTree.RootNode);
        }

        #endregion

        #region Find nodes and blocks methods

        /// <summary>
        /// Finds block for specific NID
        /// </summary>
        /// <param name="nodeID">the nodeID</param>
        /// <param name="nidParent">The nid parent.</param>
        /// <returns>returns block id for specific NID</returns>
        internal BBTLeafNode FindBIDForNID(NodeID nodeID, out SubnodeBTree subnodeBTree, out uint nidParent)
        {
            // The node tree maps a NID to its data BID, subnode BID and parent NID.
            NBTLeafNode nbtNode = BTreeSearch.FindNode(NodeBTree.RootNode, nodeID.Value) as NBTLeafNode;

            // Not found: every out value is still assigned (0 and null) and the method returns
            // null, so callers test the return value.
            if (nbtNode == null)
            {
                nidParent = 0;
                subnodeBTree = null;
                return null;
            }
            nidParent = nbtNode.NIDParent;

            subnodeBTree = null;
            // A BIDSub of 0 means the node has no subnode tree, so subnodeBTree stays null.
            if (nbtNode.BIDSub > 0)
            {
                subnodeBTree = ReadSubnodeBTree(nbtNode.BIDSub);
            }
            // The data BID is searched as is here, without the bit masking that FindBBTNode
            // applies.
            return BTreeSearch.FindNode(BlockBTree.RootNode, nbtNode.BIDData) as BBTLeafNode;
        }

        /// <summary>
        /// Finds block for specific NID
        /// </summary>
        /// <param name="nodeID">the nodeID</param>
        /// <returns>returns block id for specific NID</returns>
        internal BBTLeafNode FindBIDForNID(NodeID nodeID, out SubnodeBTree subnodeBTree)
        {
            uint temp;
            // Discards the parent NID for callers that only need the block and the subnode tree.
            return FindBIDForNID(nodeID, out subnodeBTree, out temp);
        }

        /// <summary>
        /// Finds block node and reads subnode tree
        /// </summary>
        /// <param name="bidSubVal">The bid sub value.</param>
        internal SubnodeBTree ReadSubnodeBTree(ulong bidSubVal)
        {
            // Converts the raw 64-bit value into the format's BlockID struct through its bytes, so
            // Value is taken from the struct's own layout (for example a narrower BID type only
            // reads the first bytes).
            BlockIDType bidSub = DataHelper.ByteArrayToStructFromOffset<BlockIDType>(BitConverter.GetBytes(bidSubVal), 0);
            BBTLeafNode bbtNode = FindBBTNode(bidSub.Value);
            SubnodeBTree subnodeBTree = new SubnodeBTree();
            // FindBBTNode and ReadData are passed as delegates so the factory can resolve and read
            // child subnode blocks through this layer; ReadData returns bytes without decryption.
            SubnodeBTreeBlockFactory.GetBlock<SLENTRYType, SIENTRYType, BLOCKTRAILERType>(_inputStream, bbtNode, subnodeBTree.RootNode, FindBBTNode, ReadData);
            return subnodeBTree;
        }

        /// <summary>
        /// Reads subnode tree
        /// </summary>
        /// <param name="nodeID">the nodeID</param>
        internal SubnodeBTree ReadSubnodeBTree(NodeID nodeID)
        {
            NBTLeafNode nbtNode = BTreeSearch.FindNode(NodeBTree.RootNode, nodeID.Value) as NBTLeafNode;
            // Returns null when the node has no subnode tree, matching the BIDSub test in
            // FindBIDForNID.
            if (nbtNode.BIDSub > 0)
            {
                return ReadSubnodeBTree(nbtNode.BIDSub);
            }
            return null;
        }

        /// <summary>
        /// Finds specific block node
        /// </summary>
        /// <param name="bid">the block id</param>
        /// <returns>returns specific block node that can contains internal blocks records</returns>
        internal BBTLeafNode FindBBTNode(ulong bid)
        {
            // Clears bit 0 before searching, so a BID that has that bit set finds the same entry;
            // for example 0x25 is searched as 0x24.
            return BTreeSearch.FindNode(BlockBTree.RootNode, bid & ~1ul) as BBTLeafNode;
        }

        #endregion

        #region Read properties/objects
        /// <summary>
        /// Read block data from block node
        /// </summary>
        /// <param name="bbtNode">the block node</param>
        internal IEnumerable<byte[]> ReadBlockData(BBTLeafNode bbtNode)
        {
            // The raw bytes are read once; what happens next depends on whether the block is
            // internal or a leaf.
            byte[] blockData = ReadData(bbtNode);
            if (bbtNode.Internal)
            {
                // An internal block holds a list of child BIDs; each child is read recursively and
                // its leaf buffers are yielded in list order, so nested lists are flattened depth
                // first.
                X_BLOCK<BlockIDType, BLOCKTRAILERType> xBlock = new X_BLOCK<BlockIDType, BLOCKTRAILERType>(blockData);
                foreach (var bidVal in xBlock.rgbid)
                {
                    BBTLeafNode blockNode = FindBBTNode(bidVal.Value);
                    var currBlockData = ReadBlockData(blockNode);
                    foreach (var block in currBlockData)
                    {
                        yield return block;
                    }
                }
            }
            else
            {
                // Only leaf blocks are decrypted, in place, using the header's crypt method and
                // the block entry's key cut down to 32 bits.
                Crypt.Decrypt(blockData, Header.CryptMethod, (uint)bbtNode.Key);
                yield return blockData;
            }
        }

        /// <summary>
        /// Read block data from block node
        /// </summary>
        /// <param name="bbtNode">the block node</param>
        private byte[] ReadData(BBTLeafNode bbtNode)
        {
            byte[] data = null;
            if (bbtNode.Compressed)
            {
                ulong streamLength = (ulong)_inputStream.Length;
                ulong blockOffset = (ulong)bbtNode.Offset;
                ulong blockLength = (ulong)bbtNode.Length;
                // The check compares the length with the space left after the offset instead of
                // adding offset and length, so a very large length cannot overflow the sum.
                if (blockOffset > streamLength || blockLength > streamLength - blockOffset)
                {
                    throw new InvalidDataException("Block lies outside of the stream.");
                }
                // Positions the stream at the block start for the inflater, which reads straight
                // from the shared stream.
                _inputStream.Seek((long)bbtNode.Offset, SeekOrigin.Begin);
                // skip 2 bytes
                _inputStream.ReadByte();
                // The two skipped bytes are the zlib header; DeflateStream only decodes raw
                // deflate data after it.
                _inputStream.ReadByte();
                // leaveOpen is true so disposing the inflater does not close the shared input
                // stream.
                using (DeflateStream dfStream = new DeflateStream(_inputStream, CompressionMode.Decompress, true))
                {
                    // The output buffer is sized from InflatedLength, not the stored Length,
                    // because Length counts compressed bytes.
                    data = DataHelper.ReadDataFromDeflateStream((int)bbtNode.InflatedLength, dfStream);
                }
            }
            else
            {
                // Uncompressed blocks are read as Length bytes at Offset, with the range checked
                // inside ReadDataFromStream.
                data = DataHelper.ReadDataFromStream((long)bbtNode.Offset, (int)bbtNode.Length, _inputStream);
            }
            return data;
        }

        /// <summary>
        /// Reads nid data content
        /// </summary>
        /// <param name="nidValue">the node id</param>
        /// <returns>returns nid data content</returns>
        internal byte[] GetNIDData(SubnodeBTree subnodeBTree, uint nidValue)
        {
            // NIDs here are looked up in the given subnode tree, not in the node B-tree.
            NBTLeafNode nbtNode = BTreeSearch.FindNode(subnodeBTree.RootNode, nidValue) as NBTLeafNode;
            if (nbtNode == null)
            {
                return null;
            }
            BBTLeafNode bbtNode = FindBBTNode(nbtNode.BIDData);
            // Joins all leaf buffers into one array in block order; a node with no entry in the
            // subnode tree gives null.
            return DataHelper.MergeBuffers(ReadBlockData(bbtNode));
        }

        /// <summary>
        /// Reads nid data block list
        /// </summary>
        /// <param name="nidValue">the node id</param>
        /// <returns>returns nid data block list</returns>
        internal IEnumerable<byte[]> GetNIDDataBlocks(SubnodeBTree subnodeBTree, uint nidValue)
        {
            NBTLeafNode nbtNode = BTreeSearch.FindNode(subnodeBTree.RootNode, nidValue) as NBTLeafNode;
            if (nbtNode == null)
            {
                return null;
            }
            BBTLeafNode bbtNode = FindBBTNode(nbtNode.BIDData);
            // Returns the lazy block sequence unmerged, so nothing is read from the stream until
            // the caller enumerates it.
            return ReadBlockData(bbtNode);
        }
        #endregion
    }
}
