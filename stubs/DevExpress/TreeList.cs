// Stand-in for DevExpress.XtraTreeList (TreeList, TreeListNode, TreeListNodes, NodeEventArgs,
// NodeEventHandler, TreeListHitInfo): only the members the callers use, over a WinForms TreeView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }
    }

    public class TreeListAppearanceCollection
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
    }

    public class TreeList : TreeView
    {
        private int _updateCount;
        private ImageCollection _selectImageList;

        public TreeList()
        {
            HideSelection = false;
        }

        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();

        public ImageCollection SelectImageList
        {
            get { return _selectImageList; }
            set { _selectImageList = value; ImageList = value?.List; }
        }

        public TreeListNode FocusedNode
        {
            get { return SelectedNode as TreeListNode; }
            set { SelectedNode = value; }
        }

        // The focused node as a one-node selection; null when no node is focused.
        public TreeListNode[] Selection
        {
            get { return FocusedNode == null ? null : new[] { FocusedNode }; }
        }

        public event NodeEventHandler AfterFocusNode;

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            AfterFocusNode?.Invoke(this, new NodeEventArgs(e.Node as TreeListNode));
        }

        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            return new TreeListHitInfo { Node = GetNodeAt(pt) as TreeListNode };
        }

        // Nested update lock: the view is redrawn only when the last EndUpdate releases it.
        public bool IsUpdateLocked => _updateCount > 0;

        public new void BeginUpdate()
        {
            if (_updateCount++ == 0)
                base.BeginUpdate();
        }

        public new void EndUpdate()
        {
            if (_updateCount > 0 && --_updateCount == 0)
                base.EndUpdate();
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode : TreeNode
    {
        public new TreeListNodes Nodes => new TreeListNodes(base.Nodes);

        public TreeListNode ParentNode => Parent as TreeListNode;

        public bool Expanded
        {
            get { return IsExpanded; }
            set { if (value) Expand(); else Collapse(); }
        }

        public int SelectImageIndex
        {
            get { return SelectedImageIndex; }
            set { SelectedImageIndex = value; }
        }
    }

    // The child nodes of a node; tree-view entries that are not TreeListNodes (such as the
    // placeholder that shows an expander before the children are loaded) are left out.
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly TreeNodeCollection _nodes;

        public TreeListNodes(TreeNodeCollection nodes) { _nodes = nodes; }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            foreach (TreeNode node in _nodes)
                if (node is TreeListNode listNode)
                    yield return listNode;
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
