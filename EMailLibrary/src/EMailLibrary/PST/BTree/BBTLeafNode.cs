/*
 * Wraps one block B-tree entry as a leaf node keyed by its block ID, copying the file offset,
 * stored and inflated sizes, compression flag and the ID's internal bit.
 */
using EMailLibrary.PST.NDB.Structs;

namespace EMailLibrary.PST.BTree
{
  internal class BBTLeafNode : BTNode
  {
    internal ulong Offset { get; }
    internal ushort Length { get; }

    internal ushort InflatedLength { get; set; }

    internal bool Compressed { get; set; }
    internal bool Internal { get; }

    internal BBTLeafNode(IBBTENTRY bbtENTRY)
    {
      Key = bbtENTRY.BREF.Bid.Value;
      Offset = bbtENTRY.BREF.Ib;
      Length = bbtENTRY.Cb;
      Internal = bbtENTRY.BREF.Bid.B;
      InflatedLength = bbtENTRY.CbInflated;
      Compressed = bbtENTRY.Compressed;
    }
  }
}
