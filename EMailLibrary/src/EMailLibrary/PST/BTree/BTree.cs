/*
 * Generic B-tree holder whose root node is created empty on first read if none was assigned.
 */
namespace EMailLibrary.PST.BTree
{
  internal class BTree<T> where T : new()
  {
    private RootOrInternalNode _rootNode;

    internal RootOrInternalNode RootNode
    {
      get
      {
        if (_rootNode == null)
        {
          _rootNode = new RootOrInternalNode();
        }
        return _rootNode;
      }
      set
      {
        _rootNode = value;
      }
    }
  }
}
