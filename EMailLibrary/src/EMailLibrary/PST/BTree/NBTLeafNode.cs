/*
 * Leaf entry of a node B-tree or a subnode list, keyed by node ID and pointing at its data and
 * subnode block IDs; the two factories map the on-disk entry structs into it.
 */
using EMailLibrary.PST.NDB.Structs;

namespace EMailLibrary.PST.BTree
{
  internal class NBTLeafNode : BTNode
  {
    internal NidType NIDType { get; set; }
    internal ulong BIDData { get; set; }
    internal ulong BIDSub { get; set; }
    internal uint NIDParent { get; set; }
    public BTree<BTNode> SubNodeBTree { get; set; }

    public static NBTLeafNode FromNBTENTRY(INBTENTRY nbtENTRY)
    {
      // The node type is derived by decoding the node ID truncated to 32 bits.
      NodeID nid = new NodeID((uint)nbtENTRY.Nid);
      return new NBTLeafNode(nbtENTRY.Nid, nid.nidType, nbtENTRY.BidData, nbtENTRY.BidSub, nbtENTRY.NidParent);
    }

    public static NBTLeafNode FromSLENTRY<SLENTRYType>(SLENTRYType slENTRY) where SLENTRYType : ISLENTRY
    {
      // Subnode entries carry no node type or parent, so the type is set to -1 cast to NidType and
      // the parent to 0.
      return new NBTLeafNode(slENTRY.NID.Value, (NidType)(-1), slENTRY.BIDData.Value, slENTRY.BIDSub.Value, 0);
    }

    public NBTLeafNode(ulong key, NidType nidType, ulong bidData, ulong bidSub, uint nidParent)
    {
      Key = key;
      NIDType = nidType;
      BIDData = bidData;
      BIDSub = bidSub;
      NIDParent = nidParent;
    }
  }
}
