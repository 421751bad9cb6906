namespace Zaltenor.Forms
{
    /// <summary>
    /// A mail file shown as a tree node; its folders are added by the host through
    /// FolderTreeControl.PrepareUnboundNodes.
    /// </summary>
    public class PstFileItem : IFolderTreeNodeItem
    {
        private string _path;

        public PstFileItem(string path)
        {
            _path = path;
        }

        public bool IsFolder
        {
            get { return true; }
        }

        public bool IsBrowsable
        {
            get { return true; }
        }

        public string Name
        {
            get { return System.IO.Path.GetFileName(_path); }
        }

        public string Path
        {
            get { return _path; }
        }

        public void Refresh()
        {
        }
    }
}
