/*
 * Interior B-tree node whose children are kept in a list that is created empty on first access
 * when none was assigned.
 */
using System.Collections.Generic;

namespace EMailLibrary.PST.BTree
{
  internal class RootOrInternalNode : BTNode
  {
    private List<BTNode> _childNodes;

    internal List<BTNode> ChildNodes
    {
      get
      {
        if (_childNodes == null)
        {
          _childNodes = new List<BTNode>();
        }
        return _childNodes;
      }
      set
      {
        _childNodes = value;
      }
    }
  }
}
