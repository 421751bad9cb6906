using System;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Zaltenor.Forms
{
    /// <summary>
    /// A tree of ITreeDataItem nodes. A folder node's children are filled in once through
    /// PrepareNodeTree: when it is first expanded or loaded (PostBrowsable), or as soon as it is
    /// appended (not PostBrowsable).
    /// </summary>
    public class TreeControl : UserControl
    {
        // Child of a folder node whose children are not loaded yet; it gives the node its expander.
        private class PlaceholderNode : TreeNode
        {
        }

        private TreeList _treeList;

        public TreeControl()
        {
            _treeList = new TreeList();
            _treeList.Dock = DockStyle.Fill;
            _treeList.SelectImageList = new ImageCollection();
            _treeList.BeforeExpand += new TreeViewCancelEventHandler(TreeList_BeforeExpand);
            _treeList.AfterSelect += new TreeViewEventHandler(TreeList_AfterSelect);
            Controls.Add(_treeList);
        }

        public TreeList TreeList
        {
            get { return _treeList; }
        }

        public bool Editable { get; set; }

        public bool PostBrowsable { get; set; }

        public ImageCollection ImageList
        {
            get { return _treeList.SelectImageList; }
        }

        public event EventHandler<TreeNodeEventArgs> PrepareNodeTree;

        public event EventHandler SelectionChanged;

        #region Update lock (shared with TreeList)

        public bool IsUpdateLocked
        {
            get { return _treeList.IsUpdateLocked; }
        }

        public void BeginUpdate()
        {
            _treeList.BeginUpdate();
        }

        public void EndUpdate()
        {
            _treeList.EndUpdate();
        }

        #endregion

        public static ITreeDataItem GetNodeItem(TreeListNode node)
        {
            return node.Tag as ITreeDataItem;
        }

        public TreeListNode AppendTreeNode(TreeListNode parent, ITreeDataItem item)
        {
            TreeListNode node = new TreeListNode();
            node.Text = item.Name;
            node.Tag = item;
            if (parent == null)
                _treeList.Nodes.Add(node);
            else
                ((TreeNode)parent).Nodes.Add(node);

            if (item.IsFolder && item.IsBrowsable)
            {
                if (PostBrowsable)
                    ((TreeNode)node).Nodes.Add(new PlaceholderNode());
                else
                    _RaisePrepareNodeTree(node);
            }
            return node;
        }

        /// <summary>
        /// Fills a node's children if they are not loaded yet, without expanding it.
        /// </summary>
        public void LoadNode(TreeListNode node)
        {
            TreeNodeCollection children = ((TreeNode)node).Nodes;
            if (children.Count == 1 && children[0] is PlaceholderNode)
            {
                children.Clear();
                _RaisePrepareNodeTree(node);
            }
        }

        /// <summary>
        /// Drops a node's children and fills them in again.
        /// </summary>
        public void ReloadTree(TreeListNode node)
        {
            ((TreeNode)node).Nodes.Clear();
            ITreeDataItem item = GetNodeItem(node);
            if (item.IsFolder && item.IsBrowsable)
                _RaisePrepareNodeTree(node);
        }

        public void ClearNodes()
        {
            _treeList.Nodes.Clear();
        }

        // Column widths follow the text in a tree view, so there is nothing to fit.
        public void BestFit()
        {
        }

        private void _RaisePrepareNodeTree(TreeListNode node)
        {
            if (PrepareNodeTree != null)
                PrepareNodeTree(this, new TreeNodeEventArgs(node));
        }

        private void TreeList_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node is TreeListNode node)
                LoadNode(node);
        }

        private void TreeList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }
    }
}
