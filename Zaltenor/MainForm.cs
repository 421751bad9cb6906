/*
 * The main window reads mail files through the mail library and shows them in linked views. A path
 * chosen in the folder tree, or handed to HadleOpeningFilesFromWindows by the Open command or a
 * drop, goes through ListMessages, which collects MailHeader objects and stores each one in its
 * list row's Tag. Selecting exactly one row makes ShowMessage wrap that header in a
 * MessageMailItem held in currentItem, and fill the header view, the text of the formatted page
 * and the property tree. The File menu's save commands all act on currentItem and do nothing while
 * it is null. Export builds its own items from the selected or listed rows and hands them to
 * ExportDialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using EMailLibrary.PST.Messaging;
using EMailLibrary.PST.Readers;
using EMailLibrary.Util;
using HtmlAgilityPack;
using Zaltenor.Export;
using Zaltenor.Forms;
using Zaltenor.Mail;
using Zaltenor.Mail.Controls;
using Zaltenor.MV.Mail;
using Zaltenor.Toys;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;
using Path = System.IO.Path;

namespace Zaltenor
{
    /// <summary>
    /// The main window: the folder tree on the left; on the right the messages of the selected mail
    /// file or folder, then the selected message's header, and its body and MAPI properties in tabs.
    /// </summary>
    public class MainForm : Form, IOpenFileFromWindowsHandler
    {
        /// <summary>
        /// One format for all dates shown in the list, the header view, the message page and the
        /// saved header page: year first, 24-hour clock, down to minutes.
        /// </summary>
        internal const string DateFormat = "yyyy-MM-dd HH:mm";

        /// <summary>
        /// A folder inside a mail file; its path is the file, the folder marker and the folder path
        /// below the root, as MailManagerReplacementHelper reads it.
        /// </summary>
        private class MailFolderItem : IFolderTreeNodeItem
        {
            /// <summary>
            /// File is the mail file's path, and FolderPath is the folder below its root, which is
            /// empty for the root itself.
            /// </summary>
            internal readonly string File, FolderPath;
            private readonly string _name;
            private readonly bool _hasSubfolders;

            public MailFolderItem(string file, string folderPath, string name, bool hasSubfolders)
            {
                File = file;
                FolderPath = folderPath;
                _name = name;
                _hasSubfolders = hasSubfolders;
            }

            public bool IsFolder => true;
            /// <summary>
            /// Only folders with subfolders can be expanded in the tree.
            /// </summary>
            public bool IsBrowsable => _hasSubfolders;
            public string Name => _name;
            public string Path => File + MailHelper.FOLDER_MARKER + FolderPath;
            /// <summary>
            /// Nothing to refresh; a folder's children are read when its node is prepared.
            /// </summary>
            public void Refresh() { }
        }

        internal readonly FolderTreeControl folderTree = new FolderTreeControl();
        internal readonly ListView messageList = new ListView();
        internal readonly HeaderInfoControl headerInfo = new HeaderInfoControl(DateFormat);
        internal readonly TextBox bodyView = new TextBox();
        internal readonly PropertiesTreeControl propertiesView = new PropertiesTreeControl();
        /// <summary>
        /// Its entries are rebuilt each time it opens, from the attachments of currentItem.
        /// </summary>
        private readonly ToolStripMenuItem attachmentsMenu = new ToolStripMenuItem("Save &attachment");
        /// <summary>
        /// The message shown; null when no row or several rows are selected, and replaced on each
        /// selection change.
        /// </summary>
        private IMailItem currentItem;

        public MainForm(string startupPath)
        {
            Text = "Zaltenor";
            Width = 1000;
            Height = 700;

            folderTree.Dock = DockStyle.Left;
            folderTree.Width = 300;
            if (startupPath != null)
                folderTree.SetStartupPath(startupPath);
            // Listed once the window is up, so what the file's reading reports shows over the window.
            folderTree.PathSelected += (s, e) => BeginInvoke((Action)(() => ListMessages(new[] { e.Path })));
            folderTree.PrepareUnboundNodes += FolderTree_PrepareUnboundNodes;

            messageList.Dock = DockStyle.Top;
            messageList.Height = 220;
            messageList.View = View.Details;
            messageList.FullRowSelect = true;
            messageList.HideSelection = false;
            messageList.MultiSelect = true;
            messageList.Columns.Add("Subject", 380);
            messageList.Columns.Add("From", 220);
            messageList.Columns.Add("Sent", 120);
            messageList.Columns.Add("KB", 60, HorizontalAlignment.Right);
            // Exactly one selected row shows that message; none or several clear the views.
            messageList.SelectedIndexChanged += (s, e) =>
                ShowMessage(messageList.SelectedItems.Count == 1 ? (MailHeader)messageList.SelectedItems[0].Tag : null);

            headerInfo.Dock = DockStyle.Top;
            bodyView.Multiline = true;
            bodyView.ReadOnly = true;
            bodyView.ScrollBars = ScrollBars.Both;
            bodyView.Dock = DockStyle.Fill;
            propertiesView.Dock = DockStyle.Fill;
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add("Body");
            tabs.TabPages[0].Controls.Add(bodyView);
            tabs.TabPages.Add("Properties");
            tabs.TabPages[1].Controls.Add(propertiesView);

            // Docked controls are laid out from the last added to the first, so the list takes the
            // top, the splitter sits under it, the header view comes next and the tabs fill the
            // rest.
            Panel right = new Panel { Dock = DockStyle.Fill };
            right.Controls.Add(tabs);
            right.Controls.Add(headerInfo);
            right.Controls.Add(new Splitter { Dock = DockStyle.Top });
            right.Controls.Add(messageList);

            attachmentsMenu.DropDownOpening += AttachmentsMenu_DropDownOpening;
            // A placeholder entry makes the item a submenu from the start;
            // AttachmentsMenu_DropDownOpening replaces it.
            attachmentsMenu.DropDownItems.Add("-");
            ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
            fileMenu.DropDownItems.Add("&Open...", null, (s, e) => OpenWithDialog());
            fileMenu.DropDownItems.Add("Save as &EML...", null, (s, e) => SaveWithDialog("EML|*.eml", "message.eml", SaveAsEml));
            fileMenu.DropDownItems.Add("Save as &MSG...", null, (s, e) => SaveWithDialog("MSG|*.msg", "message.msg", SaveAsMsg));
            fileMenu.DropDownItems.Add(attachmentsMenu);
            // The extension is worked out when the command is clicked, from the message shown at
            // that moment.
            fileMenu.DropDownItems.Add("Save &body...", null, (s, e) => SaveWithDialog("Body|*" + BodyExtension(), "body" + BodyExtension(), SaveBody));
            fileMenu.DropDownItems.Add("Save &header page...", null, (s, e) => SaveWithDialog("HTML|*.html", "header.html", SaveHeaderPage));
            fileMenu.DropDownItems.Add("E&xport...", null, (s, e) => ExportSelected());
            MenuStrip menu = new MenuStrip();
            menu.Items.Add(fileMenu);

            // Same reverse order: the menu strip takes the top edge over the full width, the tree
            // the left side below it, then its splitter, and the right panel fills what is left.
            Controls.Add(right);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(folderTree);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        public void HadleOpeningFilesFromWindows(ICollection<string> paths)
        {
            // A file in a folder of the tree is selected there, which lists its messages;
            // otherwise (a mail file root, several files) the files are listed directly, after
            // the listing the selection queued.
            List<string> files = new List<string>(paths);
            // At least one path is required, since the first is always offered to the tree.
            folderTree.SelectedPath = files[0];
            if (files.Count > 1 || folderTree.SelectedPath != files[0])
                BeginInvoke((Action)(() => ListMessages(files)));
        }

        #region Folder tree

        /// <summary>
        /// A file-system folder gets its mail files as nodes; a mail file or mail folder gets its
        /// mail folders. A file that cannot be read gets no nodes; selecting it reports why.
        /// </summary>
        private void FolderTree_PrepareUnboundNodes(object sender, PrepareExtraNodesArgs e)
        {
            IFolderTreeNodeItem item = e.Item as IFolderTreeNodeItem;
            try
            {
                if (item is PstFileItem || item is MailFolderItem)
                {
                    MailFolderItem mailFolder = item as MailFolderItem;
                    // A mail file's root node (a PstFileItem) is read with an empty folder path.
                    string file = mailFolder != null ? mailFolder.File : item.Path;
                    string folderPath = mailFolder != null ? mailFolder.FolderPath : string.Empty;
                    Folder folder = MailReaderManager.Instance.GetFolder(file, folderPath);
                    // A folder whose SubFolders is null gets no children. Each child's folder path
                    // is the parent's plus "/" and its name: a top-level Inbox gets "/Inbox" and
                    // its subfolder Drafts "/Inbox/Drafts". A child is browsable only if it has
                    // subfolders of its own.
                    if (folder.SubFolders != null)
                        foreach (Folder sub in folder.SubFolders)
                            folderTree.Tree.AppendTreeNode(e.Node, new MailFolderItem(file, folderPath + "/" + sub.Name, sub.Name, sub.SubFolders != null));
                }
                else if (Directory.Exists(item.Path))
                {
                    // A file qualifies when its extension, without the dot and in upper case,
                    // equals a MailContainerType member name; "archive.pst" is compared as "PST".
                    List<string> names = new List<string>(Enum.GetNames(typeof(MailContainerType)));
                    foreach (string file in Directory.GetFiles(item.Path))
                        if (names.Contains(Path.GetExtension(file).TrimStart('.').ToUpperInvariant()))
                            folderTree.Tree.AppendTreeNode(e.Node, new PstFileItem(file));
                }
            }
            catch (Exception ex)
            {
                // Errors are traced as warnings; nodes appended before the failure stay and the
                // rest are skipped, so one unreadable file does not stop the tree from opening.
                Tracer.TraceException(ex, false, ErrorLevel.Warning);
            }
        }

        #endregion

        #region Messages

        private void ListMessages(IEnumerable<string> paths)
        {
            // Clearing the list also resets the shown message, since ShowMessage(null) empties
            // every view.
            messageList.Items.Clear();
            ShowMessage(null);

            List<MailHeader> headers = new List<MailHeader>();
            // A path counts as a mail folder only when the folder marker appears after position 0,
            // so that a file part comes before it.
            foreach (string path in paths)
            {
                // Only mail files and mail folders hold messages.
                if (!File.Exists(path) && path.IndexOf(MailHelper.FOLDER_MARKER) <= 0)
                    continue;
                try
                {
                    // Each path is read on its own, so a failing file reports its problem and the
                    // others are still listed; the headers of all paths collect in one list.
                    MailManagerReplacementHelper.CollectHeaders(new[] { path }, headers);
                }
                catch (WarningException ex)
                {
                    // Warnings are shown, and reading goes on with the next path.
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (Exception ex) when (ex.GetType() == typeof(Exception))
                {
                    // The library's licence refusal is a plain Exception carrying its message.
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    // Any other failure is traced, and the problem-file dialog for that path is
                    // shown modally.
                    Tracer.TraceException(ex, false, ErrorLevel.Warning);
                    using (ProblemFileForm form = new ProblemFileForm(path))
                        form.ShowDialog(this);
                }
            }

            // BeginUpdate holds redrawing until every row is added.
            messageList.BeginUpdate();
            foreach (MailHeader header in headers)
            {
                // The header rides in Tag so the selection handler and SelectedMessages can get it
                // back; the size column rounds to whole kilobytes, 12.6 showing as 13.
                messageList.Items.Add(new ListViewItem(new[]
                {
                    header.Subject,
                    header.From != null ? header.From.ToString() : string.Empty,
                    header.HasSubmitTime ? header.SubmitTime.ToString(DateFormat) : string.Empty,
                    header.SizeKB.ToString("0")
                }) { Tag = header });
            }
            messageList.EndUpdate();
        }

        private void ShowMessage(MailHeader header)
        {
            // A fresh MessageMailItem is made for each selection.
            currentItem = header != null ? new MessageMailItem(header) : null;
            headerInfo.Header = header;
            propertiesView.Deploy(currentItem);
            if (currentItem == null)
            {
                bodyView.Text = string.Empty;
                return;
            }
            // The page is formatted with the window's date format and font family, and its path
            // comes back.
            string page = MailHTMLFormatter.FormatMessage(currentItem, false, DateFormat, Font.FontFamily.Name);
            // The text must be taken before the page's folder is deleted below.
            bodyView.Text = PageText(page);
            // The page's own temp folder (with the images saved beside it) is not needed once read.
            Directory.Delete(Path.GetDirectoryName(page), true);
        }

        /// <summary>
        /// Mono's WinForms cannot show HTML (its browser control needs Gecko), so the body view shows
        /// the text of the message page.
        /// </summary>
        private static string PageText(string pagePath)
        {
            HtmlDocument page = new HtmlDocument();
            page.Load(pagePath);
            // Head, style and script are removed so their text does not appear in InnerText.
            HtmlNodeCollection hidden = page.DocumentNode.SelectNodes("//head|//style|//script");
            if (hidden != null)
                foreach (HtmlNode node in hidden)
                    node.Remove();
            // The br nodes are copied to a list first, because inserting text nodes while
            // enumerating the live descendants would change the tree under the enumeration.
            foreach (HtmlNode node in new List<HtmlNode>(page.DocumentNode.Descendants("br")))
                node.ParentNode.InsertBefore(page.CreateTextNode("\n"), node);
            // Entities are decoded after taking the text, and line ends are normalized: "a\r\nb"
            // and "a\nb" both become a, NewLine, b; replacing \r\n first keeps the \r from being
            // doubled.
            return HtmlEntity.DeEntitize(page.DocumentNode.InnerText).Trim().Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }

        #endregion

        #region Commands

        private void OpenWithDialog()
        {
            // A file chosen here goes the same way as dropped files.
            using (OpenFileDialog dialog = new OpenFileDialog())
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    HadleOpeningFilesFromWindows(new[] { dialog.FileName });
        }

        private void SaveWithDialog(string filter, string fileName, Action<string> save)
        {
            // With no single message shown, every save command does nothing and no dialog opens.
            if (currentItem == null)
                return;
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = filter, FileName = fileName })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    // A failing save is traced at Error level instead of leaving the menu handler.
                    save(dialog.FileName);
                }
                catch (Exception ex)
                {
                    Tracer.TraceException(ex, true, ErrorLevel.Error);
                }
            }
        }

        private void AttachmentsMenu_DropDownOpening(object sender, EventArgs e)
        {
            // Rebuilt on every opening, so the entries match the message shown at that moment, and
            // there are none when no message is shown.
            attachmentsMenu.DropDownItems.Clear();
            for (int i = 0; currentItem != null && i < currentItem.AttachmentCount; i++)
            {
                // The loop variable is copied because a for loop's variable is shared by all
                // iterations; without the copy, every entry would save the attachment at the final
                // index.
                int index = i;
                string name = currentItem.GetAttachmentName(i);
                // Entries show the attachment name, or its file name when the name is empty; the
                // save dialog proposes the file name.
                attachmentsMenu.DropDownItems.Add(string.IsNullOrEmpty(name) ? currentItem.GetAttachmentFileName(i) : name, null, (s, a) =>
                    SaveWithDialog("*.*|*.*", currentItem.GetAttachmentFileName(index),
                        path => currentItem.SaveAttachment(index, path)));
            }
        }

        private string BodyExtension()
        {
            // No message or an HTML body gives ".html", RTF gives ".rtf", and any other body gives
            // ".txt".
            return currentItem == null || currentItem.BodyType == BodyType.HTML ? ".html" : currentItem.BodyType == BodyType.RTF ? ".rtf" : ".txt";
        }

        /// <summary>
        /// In this window they are called through SaveWithDialog, after its check that a message is
        /// shown.
        /// </summary>
        internal void SaveAsEml(string path) => currentItem.SaveToEML(path);

        internal void SaveAsMsg(string path) => currentItem.Save(path);

        internal void SaveBody(string path) => currentItem.SaveBody(path);

        /// <summary>
        /// The header page uses the printable configuration and the window's date format.
        /// </summary>
        internal void SaveHeaderPage(string path) => MailHTMLHeader.Save(currentItem, MailHTMLConfiguration.Printable, path, DateFormat);

        #endregion

        #region Export

        /// <summary>
        /// The selected messages, or all listed ones (those of the selected mail file or folder)
        /// when none is selected.
        /// </summary>
        internal ICollection<IMailItem> SelectedMessages()
        {
            // Selected rows win; with none selected, every listed row is taken.
            IEnumerable<ListViewItem> rows = messageList.SelectedItems.Count > 0 ? messageList.SelectedItems.Cast<ListViewItem>() : messageList.Items.Cast<ListViewItem>();
            // Each row gets a new MessageMailItem, independent of currentItem, and the list is
            // built at once.
            return rows.Select(row => (IMailItem)new MessageMailItem((MailHeader)row.Tag)).ToList();
        }

        private void ExportSelected()
        {
            ICollection<IMailItem> items = SelectedMessages();
            // An empty list means nothing is selected and nothing is listed, so the user is told
            // what to pick.
            if (items.Count == 0)
            {
                MessageBox.Show(this, "Select a mail file, or a folder in one, to export its messages.", Text);
                return;
            }
            // The dialog is modal and is disposed when it closes.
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
            /// <summary>
            /// Set only while an export runs; Stop and closing the window act on it then.
            /// </summary>
            private ExportManager manager;

            public ExportDialog(ICollection<IMailItem> items)
            {
                this.items = items;
                Text = "Export " + items.Count + " messages";
                Width = 500;
                Height = 230;

                format.Items.AddRange(ExportManager.SupportedFormats);
                // The format list starts at the default profile's format.
                format.SelectedItem = ExportManager.CreateDefaultProfile().Format;
                var browse = new Button { Text = "Output folder...", Dock = DockStyle.Top };
                browse.Click += (s, e) =>
                {
                    // The folder browser opens at the folder already typed.
                    using (var dialog = new FolderBrowserDialog { SelectedPath = folder.Text })
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                            folder.Text = dialog.SelectedPath;
                };
                export.Click += (s, e) => Export(folder.Text, (string)format.SelectedItem);
                // Stop is enabled only while an export runs, so manager is set whenever it can be
                // clicked.
                stop.Click += (s, e) => manager.StopExport(s, e);
                // Closing during an export asks it to stop and cancels the close; once the export
                // has ended, manager is null and a second close goes through.
                FormClosing += (s, e) =>
                {
                    if (manager != null)
                    {
                        manager.StopExport(s, e);
                        e.Cancel = true;
                    }
                };

                // Top-docked controls stack from the last added, so from the top come the browse
                // button, the folder box, the format list, the progress bar and the status label,
                // with the buttons along the bottom.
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
                // Without a folder there is no export; only the status line changes.
                if (string.IsNullOrEmpty(outputFolder))
                {
                    status.Text = "Choose the output folder first.";
                    return;
                }
                // A fresh default profile takes the chosen format.
                var profile = ExportManager.CreateDefaultProfile();
                profile.Format = exportFormat;
                // The folder is stored as the last used one before the export starts.
                Zaltenor.Export.Properties.Settings.Default.LastUsedFolder = outputFolder;
                manager = new ExportManager { OutputDir = outputFolder };
                // Progress is posted with BeginInvoke; Maximum is set before Value, and Value is
                // held at Total, so a step of 105 out of 100 shows as 100.
                manager.ExportProgress += (s, e) => BeginInvoke((Action)(() =>
                {
                    progress.Maximum = e.Status.Total;
                    progress.Value = Math.Min(e.Status.Step, e.Status.Total);
                    status.Text = e.Status.Text;
                }));
                // Export is disabled while running; the finally block restores both buttons and
                // clears manager even when DoExport throws.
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
                // The stopped flag of ExportStatus picks the final text; an exception from
                // DoExport never reaches this line.
                string done = ExportStatus.stopped ? "Stopped." : "Done: " + outputFolder;
                // Posting the final text queues it after the progress updates already posted, so
                // none of them can overwrite it.
                BeginInvoke((Action)(() => status.Text = done));
            }
        }

        #endregion
    }
}
