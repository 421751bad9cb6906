/*
 * Holds one raw heap block together with its parsed header and page map, as LTPLayer produces them
 * block by block for a HeapOnNode. RgibAlloc reads the current page map, so replacing HNPAGEMAP
 * through its setter changes what RgibAlloc returns.
 */
using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.NDB.Structs;

namespace EMailLibrary.PST.LTP
{
    /// <summary>
    /// This can be used for a Header and all blocks of a PST Heap
    /// </summary>
    internal class HeapOnNodeDataBlock
    {
        private IHNHDR _hndr;
        private HNPAGEMAP _hNPAGEMAP;

        internal IHNHDR Hndr
        {
            get { return _hndr; }
            set { _hndr = value; }
        }
        internal HNPAGEMAP HNPAGEMAP
        {
            get { return _hNPAGEMAP; }
            set { _hNPAGEMAP = value; }
        }
        internal byte[] BlockData { get; }

        public HeapOnNodeDataBlock(IHNHDR hndr, HNPAGEMAP hNPAGEMAP, byte[] blockData)
        {
            _hndr = hndr;
            _hNPAGEMAP = hNPAGEMAP;
            BlockData = blockData;
        }

        internal ushort[] RgibAlloc { get { return _hNPAGEMAP.rgibAlloc; } }
    }
}
