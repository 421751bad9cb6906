/*
 * Looks up a key by walking a parent's children in order, relying on them being sorted by
 * ascending key. An exact match returns the leaf or descends into that internal node. Otherwise
 * the search recurses into the last lower-keyed internal child before the first higher key, or
 * returns null when there is none.
 */
namespace EMailLibrary.PST.BTree
{
  internal class BTreeSearch
  {
    internal static BTNode FindNode(RootOrInternalNode parentNode, ulong key)
    {
      RootOrInternalNode candidate = null;
      foreach (var child in parentNode.ChildNodes)
      {
        if (key == child.Key)
        {
          if (child is RootOrInternalNode)
          {
            return FindNode(child as RootOrInternalNode, key);
          }
          else
          {
            return child;
          }
        }
        else
        {
          if (key > child.Key)
          {
            candidate = child as RootOrInternalNode;
          }
          else if (key < child.Key) // this internal node can't be the parent
          {
            break;
          }
        }
      }

      if (candidate != null)
      {
        return FindNode(candidate, key);
      }
      else
      {
        return null;
      }
    }
  }
}
