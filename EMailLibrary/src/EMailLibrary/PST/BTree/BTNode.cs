/*
 * Base node holding the 64-bit key that BTreeSearch compares while it descends.
 */
namespace EMailLibrary.PST.BTree
{
  internal class BTNode
  {
    internal ulong Key { get; set; }
  }
}
