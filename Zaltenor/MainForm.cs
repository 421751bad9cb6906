using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Zaltenor.Forms;

namespace Zaltenor
{
    /// <summary>
    /// The main window: the folder tree on the left and the selected path.
    /// </summary>
    public class MainForm : Form, IOpenFileFromWindowsHandler
    {
        private readonly FolderTreeControl folderTree = new FolderTreeControl();
        private readonly Label pathLabel = new Label();

        public MainForm(string startupPath)
        {
            Text = "Zaltenor";
            Width = 1000;
            Height = 700;

            folderTree.Dock = DockStyle.Left;
            folderTree.Width = 300;
            if (startupPath != null)
                folderTree.SetStartupPath(startupPath);
            folderTree.PathSelected += (s, e) => pathLabel.Text = e.Path;

            pathLabel.Dock = DockStyle.Top;
            pathLabel.Height = 24;

            Controls.Add(pathLabel);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(folderTree);
        }

        public FolderTreeControl FolderTree => folderTree;

        public void HadleOpeningFilesFromWindows(ICollection<string> paths)
        {
            foreach (string path in paths)
            {
                folderTree.SelectedPath = Path.GetDirectoryName(path);
                pathLabel.Text = path;
            }
        }
    }
}
