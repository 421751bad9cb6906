/*
 * B-tree of BTNode used for a node's subnodes; it adds nothing to the base.
 */
using EMailLibrary.PST.BTree;

namespace EMailLibrary.PST.LTP.Higher
{
  internal class SubnodeBTree : BTree<BTNode>
  {
    internal SubnodeBTree()
    {
    }
  }
}
