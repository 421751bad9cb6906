// Stand-in for ShellDll (ShellBrowser, ShellItem, ShellImageList; the Windows shell namespace):
// only the members the callers use, over System.IO. The desktop item's children are the Desktop
// folder, the home folder, the file-system root and the drives; every other item is a directory.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace ShellDll
{
    public class ShellBrowser
    {
        private ShellItem _desktopItem;

        public ShellItem DesktopItem => _desktopItem ?? (_desktopItem = new ShellItem(this, null, "Desktop"));
    }

    public class ShellItem
    {
        private readonly DirectoryInfo _dir;   // null for the desktop item
        private readonly string _text;
        private List<ShellItem> _subFolders;

        internal ShellItem(ShellBrowser browser, DirectoryInfo dir, string text)
        {
            Browser = browser;
            _dir = dir;
            _text = text;
        }

        public ShellBrowser Browser { get; }
        public string Text => _text;
        public bool IsFolder => true;
        public bool IsFileSystem => true;
        // No shell icons here (see ShellImageList), so no item has an icon index.
        public int ImageIndex => -1;
        public int SelectedImageIndex => -1;

        public List<ShellItem> SubFolders => _subFolders ?? (_subFolders = new List<ShellItem>());

        public static string GetRealPath(ShellItem item)
        {
            return item._dir == null ? Environment.GetFolderPath(Environment.SpecialFolder.Desktop) : item._dir.FullName;
        }

        // Reads the subfolders again; folders that cannot be read are left out. Files are never listed.
        public void Expand(bool files, bool folders, IntPtr hwnd)
        {
            if (!folders)
                return;
            _subFolders = new List<ShellItem>();
            if (_dir == null)
            {
                string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                if (Directory.Exists(desktop))
                    _subFolders.Add(new ShellItem(Browser, new DirectoryInfo(desktop), System.IO.Path.GetFileName(desktop)));
                string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                _subFolders.Add(new ShellItem(Browser, new DirectoryInfo(home), System.IO.Path.GetFileName(home)));
                string root = System.IO.Path.GetPathRoot(home);
                _subFolders.Add(new ShellItem(Browser, new DirectoryInfo(root), root));
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    if (drive.Name != root && (drive.DriveType == DriveType.Fixed || drive.DriveType == DriveType.Removable
                        || drive.DriveType == DriveType.CDRom || drive.DriveType == DriveType.Network))
                        _subFolders.Add(new ShellItem(Browser, drive.RootDirectory, drive.Name));
                }
                return;
            }
            try
            {
                DirectoryInfo[] dirs = _dir.GetDirectories();
                Array.Sort(dirs, (a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
                foreach (DirectoryInfo dir in dirs)
                    _subFolders.Add(new ShellItem(Browser, dir, dir.Name));
            }
            catch (UnauthorizedAccessException) { }
            catch (IOException) { }
        }

        // Both drop the loaded subfolders, so the next Expand reads the folder again.
        public void Update(bool updateSelf, bool updateChildren)
        {
            _subFolders = null;
        }

        public void Clear(bool clearSelf, bool clearChildren)
        {
            _subFolders = null;
        }
    }

    public static class ShellImageList
    {
        // No shell icons here: the tree shows its nodes without icons.
        public static Icon GetIcon(int index, bool small)
        {
            return null;
        }
    }
}
