using System;
using DevExpress.XtraTreeList.Nodes;

namespace Zaltenor.Forms
{
    /// <summary>
    /// A tree node and the data item it shows.
    /// </summary>
    public class TreeNodeEventArgs : EventArgs
    {
        private TreeListNode _node;

        public TreeNodeEventArgs(TreeListNode node)
        {
            _node = node;
        }

        public TreeListNode Node
        {
            get { return _node; }
        }

        public ITreeDataItem Item
        {
            get { return TreeControl.GetNodeItem(_node); }
        }
    }
}
