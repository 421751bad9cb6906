/*
 * Shows the shell folder hierarchy in a tree control, wrapping each shell item in a
 * FolderTreeNodeItem and appending its child nodes only when a node is prepared. Icons from the
 * system image list are copied once into a private image collection, and a map translates shell
 * icon indices into slots of that collection. On Load a single root node is appended, its path may
 * be raised through PathSelected, and a one-shot 20 ms timer then expands it. Setting SelectedPath
 * walks the loaded nodes, loading and expanding branches whose upper-cased paths lead to the
 * target, then focuses the match. Focus changes, Enter, right-click and F5 are routed to
 * PathSelected, ShowPopupMenu or a node reload.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Utils;

using ShellDll;
using Zaltenor.Toys;
using System.Collections.Generic;

namespace Zaltenor.Forms
{
    /// <summary>
    /// Raised through PrepareUnboundNodes after the shell subfolders of the node have been
    /// appended, so handlers see the node with those children already in place.
    /// </summary>
    public class PrepareExtraNodesArgs : TreeNodeEventArgs
    {
        private bool _handled = false;
        public PrepareExtraNodesArgs(TreeListNode node) : base(node) { }
        public bool Handled
        {
            get { return _handled; }
            set { _handled = value; }
        }
    }

    /// <summary>
    /// Carries the string produced by GetNodePath, which is empty when no node was given.
    /// </summary>
    public class PathSelectArgs : EventArgs
    {
        private string _path;
        public PathSelectArgs(string path)
        {
            _path = path;
        }
        public string Path
        {
            get { return _path; }
        }
    }

    public partial class FolderTreeControl : BaseControl
    {
        /// <summary>
        /// Adapts one ShellItem to the tree data interfaces; the item is fixed at construction and
        /// every property reads from it.
        /// </summary>
        internal class FolderTreeNodeItem : IFolderTreeNodeItem, ITreeDataItem
        {
            private ShellItem _item;
            private string _path;
 
            public FolderTreeNodeItem(ShellItem item)
            {
                _item = item;
            }

            public bool IsFolder
            {
                get { return _item.IsFolder; }
            }

            public bool IsBrowsable
            {
                get { return _item.IsFileSystem; }
            }

            public string Name
            {
                get { return _item.Text; }
            }

            public string Path
            {
                get 
                {
                    // Computed on first read and cached in _path; the desktop item maps to the
                    // Desktop special folder and every other item goes through
                    // ShellItem.GetRealPath. Refresh leaves the cached value as it is.
                    if (_path == null)
                    {
                        if (_item.Equals(_item.Browser.DesktopItem))
                            _path = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                        else
                            _path = ShellItem.GetRealPath(_item);
                    }                    
                    return _path;
                }
            }

            /// <summary>
            /// Makes the same Update(false, true) call on the shell item that
            /// _treeListImp_RefreshTree makes before reloading a node.
            /// </summary>
            public void Refresh()
            {
                Item.Update(false, true);
            }

            internal ShellItem Item
            {
                get { return _item; }
            }
        }

        /// <summary>
        /// Source of DesktopItem, the shell item that _Init and Load wrap as the root node.
        /// </summary>
        private ShellBrowser _shellBrowser = new ShellBrowser();
        private string _startupPath;
        private PopupMenu _popupMenu;
        private ImageCollection _imgList;
        private TreeListNode _rootNode;
        
        /// <summary>
        /// Maps a system image list index to a slot in _imgList, so each shell icon is converted
        /// and added only once; for example, the first shell index 7 requested lands in slot 0, and
        /// later requests for 7 return 0.
        /// </summary>
        private Dictionary<int, int> _imageIndexMap;

        private bool _selectRootAtStart = true;
        /// <summary>
        /// When true, every focus change raises PathSelected through TreeListImp_AfterFocusNode;
        /// Enter raises it either way.
        /// </summary>
        private bool _showDefaultItemInFolder = true;

        #region Constructor

        public FolderTreeControl()
        {
            InitializeComponent();
            _imageIndexMap = new Dictionary<int, int>();

            // Handlers and the image collection are set up only at run time, so in design mode
            // _imgList stays null and no shell events are wired.
            if (!this.DesignMode)
            {
                _HandleControlDragging(treeControl.TreeList);
                // The same collection is SelectImageList and the target of _GetImageLazy, so node
                // ImageIndex and SelectImageIndex values are slots in it.
                treeControl.TreeList.SelectImageList = _imgList = new ImageCollection();

                treeControl.PrepareNodeTree += new EventHandler<TreeNodeEventArgs>(treeControl_PrepareNodeTree);
                treeControl.TreeList.AfterFocusNode += new NodeEventHandler(TreeListImp_AfterFocusNode);

                treeControl.TreeList.KeyUp += new KeyEventHandler(TreeList_KeyUp);
                treeControl.TreeList.MouseClick += new MouseEventHandler(TreeList_MouseClick);
                
                treeControl.TreeList.Appearance.Row.Options.UseTextOptions = true;
                treeControl.TreeList.Appearance.Row.TextOptions.Trimming = Trimming.None;
            }
        }

        #endregion

        #region	Startup, Startup Path for PST File Selection

        /// <summary>
        /// Must be called before Load to matter: Load compares this value with the executable file
        /// name to choose the root node.
        /// </summary>
        public void SetStartupPath(string startupPath)
        {
            _startupPath = startupPath;
        }

        #endregion

        #region ShowDefaultItemInFolder

        public bool ShowDefaultItemInFolder
        {
            get { return _showDefaultItemInFolder; }
            set { _showDefaultItemInFolder = value; }
        }

        #endregion

        #region Public - SelectedPath

        /// <summary>
        /// Reads the focused node's path, or an empty string when none is focused.
        /// </summary>
        public string SelectedPath
        {
            get { return GetNodePath(treeControl.TreeList.FocusedNode); }
            set
            {
                // An empty value collapses every node but leaves focus where it is.
                if (string.IsNullOrEmpty(value))
                {
                    treeControl.TreeList.CollapseAll();
                    return;
                }

                // Re-assigning the current path skips the search entirely.
                if (SelectedPath != value)
                    _SelectPath(value);
            }
        }

        #endregion

        #region Public - SelectedItem

        /// <summary>
        /// Null when nothing is focused or when the focused item does not implement
        /// IFolderTreeNodeItem.
        /// </summary>
        public IFolderTreeNodeItem SelectedItem
        {
            get
            {
                TreeListNode node = treeControl.TreeList.FocusedNode;
                if (node != null)
                    return TreeControl.GetNodeItem(node) as IFolderTreeNodeItem;
                return null;
            }
        }

        #endregion

        #region Public - SelectRootAtStart

        public bool SelectRootAtStart
        {
            get { return _selectRootAtStart; }
            set { _selectRootAtStart = value; }
        }

        #endregion

        #region Public - PopupMenu

        /// <summary>
        /// Shown on right-click unless a ShowPopupMenu handler sets Handled.
        /// </summary>
        public PopupMenu PopupMenu
        {
            get { return _popupMenu; }
            set { _popupMenu = value; }
        }

        #endregion

        #region	Public	TreeControl

        public TreeControl			Tree				{ get {	return this.treeControl;							}}
        public ImageCollection		ImageList			{ get {	return this._imgList;								}}

        #endregion

        #region	Public	GetNodePath

        /// <summary>
        /// Search and event code both go through this method, so the desktop root reports the
        /// desktop directory everywhere.
        /// </summary>
        public string GetNodePath(TreeListNode node)
        {
            string result;
            if (node == null)
                result = string.Empty;
            else
            {
                // The desktop root node reports the desktop directory on disk, while
                // FolderTreeNodeItem.Path for the desktop item uses the Desktop special folder.
                if (_rootNode == node && TreeControl.GetNodeItem(node) is FolderTreeNodeItem)
                    result = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
                else
                    result = (TreeControl.GetNodeItem(node) as IFolderTreeNodeItem).Path;
            }
            return result;
        }

        #endregion

        #region	RefreshTree/s

        /// <summary>
        /// Refresh tree, maintain the current folder
        /// </summary>
        public void RefreshTree()
        {
            // The path is captured before _Init clears and rebuilds the nodes; assigning it back
            // then searches the new tree, or collapses it when the path was empty.
            string currPath = SelectedPath;
            _Init();
            SelectedPath = currPath;
        }

        /// <summary>
        /// Refresh focused tree folder
        /// </summary>
        public void RefreshFocusedTree()
        {
            if (treeControl.TreeList.FocusedNode != null)
                _treeListImp_RefreshTree(treeControl.TreeList.FocusedNode);
        }

        /// <summary>
        /// Only nodes backed by a FolderTreeNodeItem are refreshed: the shell item is updated first
        /// so the reload of the focused node sees its current subfolders.
        /// </summary>
        private void _treeListImp_RefreshTree(TreeListNode node)
        {
            ITreeDataItem item = TreeControl.GetNodeItem(node);
            if (item.GetType() == typeof(FolderTreeNodeItem))
            {
                (item as FolderTreeNodeItem).Item.Update(false, true);
                treeControl.ReloadTree(treeControl.TreeList.FocusedNode);
            }
        }

        #endregion

        #region	SelectPath (search for a tree node and select it)

        /// <summary>
        /// Returns the found node's path, or an empty string when the path does not exist on disk
        /// or is not in the tree, in which case the root is focused.
        /// </summary>
        private string _SelectPath(string path)
        {
            TreeListNode selectedNode = null;

            //file exists?
            bool isGood = false;
            try
            {
                // GetAttributes throws for a missing or inaccessible path, and the empty catch
                // leaves isGood false.
                System.IO.File.GetAttributes(path);
                isGood = true;
            }
            catch { ;}

            if (isGood)
            {
                // BeginUpdate is paired with EndUpdate only when no outer update is already
                // running, so an enclosing update is not ended early.
                bool needEndUpdate = !treeControl.IsUpdateLocked;
                if (needEndUpdate) treeControl.BeginUpdate();
                // A trailing separator is dropped only above three characters: "C:\Windows\"
                // becomes "C:\Windows", while a drive root such as "C:\" keeps it.
                if (path.Length > 3 && path.LastIndexOf(System.IO.Path.DirectorySeparatorChar) == path.Length - 1)
                    path = path.Substring(0, path.Length - 1);

                // The target is upper-cased once here, and node paths are upper-cased in
                // _SelectPathAtNodes, so matching ignores case.
                if (_rootNode != null)
                    selectedNode = _SelectPathAtNodes(_rootNode.Nodes, path.ToUpper());

                if (selectedNode != null)
                {
                    // Every ancestor up to, but not including, the root is expanded so the focused
                    // node is visible.
                    for (TreeListNode p = selectedNode; p != _rootNode; p = p.ParentNode)
                        p.Expanded = true;
                    treeControl.TreeList.FocusedNode = selectedNode;
                }

                if (needEndUpdate) treeControl.EndUpdate();
            }

            if (selectedNode == null)
                treeControl.TreeList.FocusedNode = _rootNode;

            return GetNodePath(selectedNode);
        }
        #endregion

        #region	Events

        #region	SelectorNode selected event

        public event EventHandler<PathSelectArgs> PathSelected;

        /// <summary>
        /// The path is only computed and traced when someone is subscribed.
        /// </summary>
        private void _RaisePathSelected(TreeListNode node)
        {
            if (!(PathSelected is null))
            {
                var path = this.GetNodePath(node);
                Tracer.TraceDebug(path);
                this.PathSelected(this, new PathSelectArgs(path));
            }
        }
        #endregion

        #region	ShowPopupMenu Event

        public event EventHandler<PopupMenuEventArgs> ShowPopupMenu;

        /// <summary>
        /// Subscribers are asked first; the assigned PopupMenu is shown at the screen location if
        /// there are no subscribers or none set Handled.
        /// </summary>
        private void _RaiseShowPopupMenu(Point location)
        {
            PopupMenuEventArgs e = null;
            if (ShowPopupMenu != null)
            {
                e = new PopupMenuEventArgs(location);
                ShowPopupMenu(this, e);
            }

            if (this._popupMenu != null)
            {
                if (e == null || !e.Handled)
                    _popupMenu.ShowPopup(location);
            }
        }
        #endregion

        #region	PrepareUnboundNodes

        public event EventHandler<PrepareExtraNodesArgs>    PrepareUnboundNodes;

        private void _RaisePrepareUnboundNodes(TreeListNode node)
        {
            if (PrepareUnboundNodes != null)
            {
                PrepareExtraNodesArgs arg = new PrepareExtraNodesArgs(node);
                PrepareUnboundNodes(this, arg);
            }
        }
        #endregion

        #endregion

        #region	Implementations

        #region	SelectPathAtNodes

        /// <summary>
        /// Depth-first search over already loaded nodes; path is expected upper-case. A node is
        /// descended into when its path equals Zaltenor.Toys.Path.GetParentPath of a non-UNC
        /// target, when a UNC target meets a node whose path is Path.BD or Path.Server, or when its
        /// path occurs anywhere inside the target. Searching "C:\USERS\A" from a "C:\" node:
        /// IndexOf finds "C:\" at 0, so that node is loaded and its children searched, where
        /// "C:\USERS" is treated the same way until "C:\USERS\A" matches exactly.
        /// </summary>
        private TreeListNode _SelectPathAtNodes(TreeListNodes nodes, string path)
        {
            TreeListNode result = null;
            // A leading double backslash marks a network path, which switches off the parent-path
            // branch.
            bool isUNC = path.Length > 2 && path[0] == '\\' && path[1] == '\\';

            foreach (TreeListNode node in nodes)
            {
                string file = GetNodePath(node).ToUpper();
                if (file == Zaltenor.Toys.Path.GetParentPath(path) && !isUNC)
                {
                    node.Expanded = true;
                    TreeListNode resultNode = _SelectPathAtNodes(node.Nodes, path);
                    if (resultNode != null)
                    {
                        result = resultNode;
                        break;
                    }
                }
                else if (isUNC)
                {
                    if (file == Zaltenor.Toys.Path.BD || file == Zaltenor.Toys.Path.Server)
                    {
                        node.Expanded = true;
                        TreeListNode resultNode = _SelectPathAtNodes(node.Nodes, path);
                        if (resultNode != null)
                        {
                            result = resultNode;
                            break;
                        }
                    }
                }

                // Runs even after a failed descent above, so a node can be searched twice through
                // the substring branch.
                if (path == file)
                {
                    result = node;
                    break;
                }
                else if (path.IndexOf(file) > -1)
                {
                    // Children are appended here if not yet loaded, since the recursion only sees
                    // nodes that already exist.
                    treeControl.LoadNode(node);

                    TreeListNode resultNode = _SelectPathAtNodes(node.Nodes, path);
                    if (resultNode != null)
                    {
                        result = resultNode;
                        break;
                    }
                }
            }
            return result;
        }
        #endregion

        #region AssignNodeIcon

        /// <summary>
        /// Shell icon indices below zero leave the node's current index as it is; any failure is
        /// traced as a warning so one bad item does not stop the caller from appending its
        /// siblings.
        /// </summary>
        protected void _AssignIcon(TreeListNode node)
        {
            try
            {
                ITreeDataItem item = TreeControl.GetNodeItem(node);
                if (item.GetType() == typeof(FolderTreeNodeItem))
                {
                    ShellItem shellItem = (item as FolderTreeNodeItem).Item;
                    int imageIndex = shellItem.ImageIndex;
                    if (imageIndex >= 0)
                        node.ImageIndex = _GetImageLazy(imageIndex);

                    int selectedImageIndex = shellItem.SelectedImageIndex;
                    if (selectedImageIndex >= 0)
                        node.SelectImageIndex = _GetImageLazy(selectedImageIndex);

                    // -1 clears any state image on the node.
                    node.StateImageIndex = -1;
                }
            }
            catch(Exception ex)
            {
                Tracer.TraceException(ex, false, ErrorLevel.Warning);
            }
        }
        #endregion

        #region GetImageLazy

        /// <summary>
        /// Returns -1 when the shell gives no icon; nothing is stored in that case, so a later call
        /// for the same index tries again.
        /// </summary>
        protected int _GetImageLazy(int index)
        {
            int result = -1;
            if (!_imageIndexMap.ContainsKey(index))
            {
                // The count before adding is the slot the new bitmap will occupy.
                int _index = _imgList.Images.Count;
                Icon icon = ShellImageList.GetIcon(index, true);
                if (icon != null)
                {
                    _imgList.AddImage(icon.ToBitmap()) ;
                    _imageIndexMap[index] = _index;

                    result = _index;
                }
            }
            else
                result = _imageIndexMap[index];

            return result;
        }
        #endregion

        #region	TreeList MouseClick

        /// <summary>
        /// Only a right-click on a node does anything; clicks on empty space are ignored.
        /// </summary>
        private void TreeList_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeList tree = sender as TreeList;
                TreeListHitInfo hit = tree.CalcHitInfo(e.Location);

                if (hit.Node != null)
                {
                    this.Focus();
                    // Focus moves to the clicked node before the menu opens, so SelectedItem and
                    // SelectedPath describe it while handlers run.
                    tree.FocusedNode = hit.Node;
                    // Converted to screen coordinates because the popup is placed on the screen,
                    // not in the tree.
                    System.Drawing.Point p = tree.PointToScreen(e.Location);
                    _RaiseShowPopupMenu(p);
                }
            }
        }
        #endregion

        #region	TreeList KeyUp

        private void TreeList_KeyUp(object sender, KeyEventArgs e)
        {
            // Modifiers must be exactly none, so Shift+Enter or Ctrl+F5 fall through.
            if (e.KeyCode == Keys.Enter && e.Modifiers == 0)
            {
                e.Handled = true;
                _RaisePathSelected(treeControl.TreeList.FocusedNode);
            }
            else if (e.KeyCode == Keys.F5 && e.Modifiers == 0)
            {
                e.Handled = true;
                // Unlike RefreshFocusedTree, this reloads the node without calling Update on its
                // shell item first.
                treeControl.ReloadTree(treeControl.TreeList.FocusedNode);
            }
        }

        #endregion

        #region	TreeListImp_AfterFocusNode

        private void TreeListImp_AfterFocusNode(object sender, NodeEventArgs e)
        {
            if (ShowDefaultItemInFolder)
                _RaisePathSelected(e.Node);
        }

        #endregion

        #region	TreeControl_PrepareNodeTree

        /// <summary>
        /// Runs when the tree control prepares a node's children; a wait cursor is shown while the
        /// shell enumerates.
        /// </summary>
        private void treeControl_PrepareNodeTree(object sender, TreeNodeEventArgs e)
        {
            IFolderTreeNodeItem item = TreeControl.GetNodeItem(e.Node) as IFolderTreeNodeItem;
            Cursor prevCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            bool needEndUpdate = !treeControl.IsUpdateLocked;
            if (needEndUpdate)
                treeControl.BeginUpdate();

            try
            {
                if (item.GetType() == typeof(FolderTreeNodeItem))
                {
                    ShellItem sItem = (item as FolderTreeNodeItem).Item;
                    
                    // Enumerates the shell item's children so SubFolders is filled before nodes
                    // are appended for it.
                    sItem.Expand(false, true, this.Handle);
                    foreach (ShellItem subItem in sItem.SubFolders)
                        _AssignIcon(treeControl.AppendTreeNode(e.Node, new FolderTreeNodeItem(subItem)));
                }

                // Raised for every prepared node, including nodes not backed by a shell item.
                _RaisePrepareUnboundNodes(e.Node);
            }
            finally
            {
                // In finally so the update lock and cursor are restored even when the shell
                // enumeration throws.
                if (needEndUpdate)
                    treeControl.EndUpdate();
                Cursor.Current = prevCursor;
            }
        }

        #endregion

        #region	InitialiseTree

        /// <summary>
        /// Rebuilds the tree with the desktop as root regardless of any startup path, unlike Load.
        /// </summary>
        private void _Init()
        {
            TreeListNode startupNode = null;

            if (!this.DesignMode)
            {
                treeControl.BeginUpdate();

                treeControl.ClearNodes();

                _shellBrowser.DesktopItem.Update(true, true);
                _shellBrowser.DesktopItem.Clear(true, true);
                
                startupNode = treeControl.AppendTreeNode(null, new FolderTreeNodeItem(_shellBrowser.DesktopItem));

                _AssignIcon(startupNode);

                _rootNode = startupNode;
                treeControl.EndUpdate();

                // With SelectRootAtStart set, listeners receive the root path before it is
                // expanded.
                if (_selectRootAtStart)
                    _RaisePathSelected(startupNode);

                // A Windows Forms timer ticks on the UI thread, so expansion of the root runs
                // after the current message has been handled.
                Timer fileSystemShellTimer = new Timer();
                fileSystemShellTimer.Tick += new EventHandler(fileSystemShellTimer_Tick);
                fileSystemShellTimer.Interval = 20;
                fileSystemShellTimer.Enabled = true;
                fileSystemShellTimer.Start();
            }
        }

        /// <summary>
        /// Builds the first root: the desktop item when no startup path was set or it equals the
        /// executable file name, otherwise a PstFileItem for that path.
        /// </summary>
        private void FolderTreeControl_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                treeControl.BeginUpdate();
                TreeListNode startupNode = null;

                if (_startupPath == null || Zaltenor.Toys.Path.ExeFilename() == _startupPath)
                {
                    startupNode = treeControl.AppendTreeNode(null, new FolderTreeNodeItem(_shellBrowser.DesktopItem));
                }
                else
                {
                    startupNode = treeControl.AppendTreeNode(null, new PstFileItem(_startupPath));
                }
                _AssignIcon(startupNode);
                
                _rootNode = startupNode;
                treeControl.EndUpdate();

                if (_selectRootAtStart)
                    _RaisePathSelected(startupNode);

                Timer fileSystemShellTimer = new Timer();
                fileSystemShellTimer.Tick += new EventHandler(fileSystemShellTimer_Tick);
                fileSystemShellTimer.Interval = 20;
                fileSystemShellTimer.Enabled = true;
                fileSystemShellTimer.Start();
            }
        }

        #endregion

        #region	SelectStartup

        /// <summary>
        /// Each timer disables and unsubscribes itself on its first tick, so the root is expanded
        /// once per timer.
        /// </summary>
        private void fileSystemShellTimer_Tick(object sender, EventArgs e)
        {
            if (sender is System.Windows.Forms.Timer)
            {
                System.Windows.Forms.Timer timer = sender as System.Windows.Forms.Timer;
                timer.Enabled = false;
                timer.Stop();
                timer.Tick -= new EventHandler(fileSystemShellTimer_Tick);
            }

            _rootNode.Expanded = true;
        }
        #endregion

        #endregion

        #region IDisposable Members

        /// <summary>
        /// components comes from the designer part and is only disposed when it was created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

    }
}
