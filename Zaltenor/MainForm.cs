using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using EMailLibrary.Util;
using Zaltenor.Export;
using Zaltenor.Forms;
using Zaltenor.Mail;
using Zaltenor.MV.Mail;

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

            var menu = new MenuStrip();
            menu.Items.Add(new ToolStripMenuItem("File", null, new ToolStripMenuItem("Export...", null, (s, e) => ExportSelected())));
            Controls.Add(menu);
            MainMenuStrip = menu;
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

        /// <summary>
        /// The messages of the selected mail file (with its subfolders), or of the selected folder
        /// in it (a path of the form file::folder).
        /// </summary>
        public ICollection<IMailItem> SelectedMessages()
        {
            string file = pathLabel.Text;
            string folder = null;
            int marker = file.IndexOf(MailHelper.FOLDER_MARKER);
            if (marker >= 0)
            {
                folder = file.Substring(marker + MailHelper.FOLDER_MARKER.Length);
                file = file.Substring(0, marker);
            }
            if (!File.Exists(file))
                return new List<IMailItem>();

            var mailFolder = MailReaderManager.Instance.GetFolder(file, folder);
            return MailReaderManager.Instance.ReadMessages(file, mailFolder, folder == null).Select(m => (IMailItem)new MessageMailItem(m, file)).ToList();
        }

        private void ExportSelected()
        {
            ICollection<IMailItem> items;
            try
            {
                items = SelectedMessages();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (items.Count == 0)
            {
                MessageBox.Show(this, "Select a mail file, or a folder in one, to export its messages.", Text);
                return;
            }
            using (var dialog = new ExportDialog(items))
                dialog.ShowDialog(this);
        }

        /// <summary>
        /// Asks for the output folder and the format, then exports with a progress bar and a Stop
        /// button. The export runs on this window's thread, which it keeps answering.
        /// </summary>
        public class ExportDialog : Form
        {
            private readonly ICollection<IMailItem> items;
            private readonly TextBox folder = new TextBox { Dock = DockStyle.Top };
            private readonly ComboBox format = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            private readonly ProgressBar progress = new ProgressBar { Dock = DockStyle.Top };
            private readonly Label status = new Label { Dock = DockStyle.Top, Height = 40 };
            private readonly Button export = new Button { Text = "Export", Dock = DockStyle.Right };
            private readonly Button stop = new Button { Text = "Stop", Dock = DockStyle.Right, Enabled = false };
            private ExportManager manager;

            public ExportDialog(ICollection<IMailItem> items)
            {
                this.items = items;
                Text = "Export " + items.Count + " messages";
                Width = 500;
                Height = 230;

                format.Items.AddRange(ExportManager.SupportedFormats);
                format.SelectedItem = ExportManager.CreateDefaultProfile().Format;
                var browse = new Button { Text = "Output folder...", Dock = DockStyle.Top };
                browse.Click += (s, e) =>
                {
                    using (var dialog = new FolderBrowserDialog { SelectedPath = folder.Text })
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                            folder.Text = dialog.SelectedPath;
                };
                export.Click += (s, e) => Export(folder.Text, (string)format.SelectedItem);
                stop.Click += (s, e) => manager.StopExport(s, e);
                FormClosing += (s, e) =>
                {
                    if (manager != null)
                    {
                        manager.StopExport(s, e);
                        e.Cancel = true;
                    }
                };

                var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
                buttons.Controls.Add(export);
                buttons.Controls.Add(stop);
                Controls.Add(status);
                Controls.Add(progress);
                Controls.Add(format);
                Controls.Add(folder);
                Controls.Add(browse);
                Controls.Add(buttons);
            }

            public void Export(string outputFolder, string exportFormat)
            {
                if (string.IsNullOrEmpty(outputFolder))
                {
                    status.Text = "Choose the output folder first.";
                    return;
                }
                var profile = ExportManager.CreateDefaultProfile();
                profile.Format = exportFormat;
                manager = new ExportManager { OutputDir = outputFolder };
                manager.ExportProgress += (s, e) => BeginInvoke((Action)(() =>
                {
                    progress.Maximum = e.Status.Total;
                    progress.Value = Math.Min(e.Status.Step, e.Status.Total);
                    status.Text = e.Status.Text;
                }));
                export.Enabled = false;
                stop.Enabled = true;
                try
                {
                    manager.DoExport(items, profile);
                }
                finally
                {
                    manager = null;
                    export.Enabled = true;
                    stop.Enabled = false;
                }
                string done = ExportStatus.stopped ? "Stopped." : "Done: " + outputFolder;
                BeginInvoke((Action)(() => status.Text = done));
            }
        }
    }
}
