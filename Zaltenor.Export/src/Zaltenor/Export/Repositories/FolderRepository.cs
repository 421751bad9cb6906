using System;
using System.Collections.Generic;
using System.IO;
using Path = System.IO.Path;
using App.Export.Wrappers;
using App.Strings;
using Zaltenor.Export.Exporters;
using Zaltenor.Mail;
using Zaltenor.Toys;

namespace Zaltenor.Export.Repositories
{
    /// <summary>
    /// Stores each item as a file under the root folder (the profile's root folder, else the
    /// output folder), and its attachments in a folder beside it. An existing file is renamed
    /// around, skipped or replaced as the profile's on-existing-file rule says.
    /// </summary>
    public class FolderRepository : IRepository
    {
        /// <summary>
        /// Choosing a free name and creating the file happen under this lock, so parallel items
        /// never get the same name.
        /// </summary>
        static readonly object nameLocker = new object();

        protected readonly ExportProfile profile;
        protected readonly ExportManager manager;
        protected string root;
        /// <summary>
        /// The files written for the current item, removed again by Revert.
        /// </summary>
        protected List<string> storedFiles = new List<string>();
        protected List<FileData> attachments = new List<FileData>();
        /// <summary>
        /// The file the current item was stored in.
        /// </summary>
        protected string itemFile;
        /// <summary>
        /// The exporter of the current item, for its attached messages.
        /// </summary>
        protected IExporter exporter;

        public FolderRepository(ExportProfile profile)
            : this(profile, null)
        {
        }

        public FolderRepository(ExportProfile profile, ExportManager manager)
        {
            this.profile = profile;
            this.manager = manager;
        }

        public string OutputDir { get; set; }

        public bool ExportStopped { get; set; }

        public virtual bool Init()
        {
            Property rootFolder = profile.StoreProperties[StringTable.GetString81()];
            root = rootFolder != null && !string.IsNullOrEmpty(rootFolder.Value) ? rootFolder.Value : OutputDir;
            if (string.IsNullOrEmpty(root))
            {
                return false;
            }
            Directory.CreateDirectory(root);
            return true;
        }

        public virtual string PreStore(string place)
        {
            string path = Path.Combine(root, place ?? string.Empty);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return path;
        }

        public virtual string Store(string path, IExportData data, bool processAttachment, IExporter iexp)
        {
            // Called with nulls (single-file MBOX) it names the document, without extension.
            if (path == null && data == null)
            {
                return Path.Combine(root, "Export");
            }
            storedFiles.Clear();
            attachments.Clear();
            itemFile = null;
            exporter = iexp;

            ExportData exportData = data as ExportData;
            if (exportData == null)
            {
                return path;
            }

            string fileName = path + exportData.Extension;
            new SimpleExporterHelper().assertLongPath(fileName);
            lock (nameLocker)
            {
                if (File.Exists(fileName))
                {
                    Property onExisting = profile.MiscProperties[StringTable.GetString89()];
                    string rule = onExisting == null ? StringTable.GetString90() : onExisting.Value;
                    if (rule == StringTable.GetString91())
                    {
                        return fileName;
                    }
                    if (rule != StringTable.GetString75())
                    {
                        fileName = Path.Combine(Path.GetDirectoryName(fileName), new ExportHelper().AddSuffixToFilename(Path.GetDirectoryName(fileName), Path.GetFileName(fileName), StringTable.GetString34()));
                    }
                }
                Write(fileName, () => File.Create(fileName).Dispose());
            }
            storedFiles.Add(fileName);
            Write(fileName, () => exportData.Write(fileName));
            itemFile = fileName;
            // An HTML page also wrote its images beside it.
            HtmlExportResult page = data as HtmlExportResult;
            if (page != null)
            {
                storedFiles.AddRange(page.WrittenFiles);
            }
            return fileName;
        }

        /// <summary>
        /// Saves the item's attached files (not embedded messages or objects) into path, each
        /// under its file name, or its display name when it has none.
        /// </summary>
        public virtual void StoreAttachments(string path, IExportData data, bool processAttachment, List<FileData> attachmentFiles, ref DateTime maxExportTime)
        {
            IMailItem item = data == null ? null : data.Item;
            if (item == null)
            {
                return;
            }

            ExportHelper helper = new ExportHelper();
            for (int i = 0; i < item.AttachmentCount; i++)
            {
                if (item.GetAttachmentType(i) == AttachmentType.EmbededMessage && profile.AttachmentPolicy == ExportAttachmentAction.ConvertInclude && manager != null)
                {
                    ExportMessage(path, item, i, ref attachmentFiles, ref maxExportTime);
                    continue;
                }
                if (item.GetAttachmentType(i) != AttachmentType.Attachment)
                {
                    continue;
                }

                string name = item.GetAttachmentFileName(i);
                if (string.IsNullOrEmpty(name))
                {
                    name = item.GetAttachmentName(i);
                }
                if (string.IsNullOrEmpty(name))
                {
                    name = "attachment" + (i + 1);
                }
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    name = name.Replace(c, '_');
                }

                string fileName;
                lock (nameLocker)
                {
                    fileName = Path.Combine(path, helper.AddSuffixToFilename(path, name, StringTable.GetString34()));
                    new SimpleExporterHelper().assertLongPath(fileName);
                    // Inside Write, so a folder or file that can't be made fails only this item;
                    // the name is a free one, so the clean-up removes nothing already there.
                    Write(fileName, () => { Directory.CreateDirectory(path); File.Create(fileName).Dispose(); });
                }
                storedFiles.Add(fileName);
                int index = i;
                Write(fileName, () => item.SaveAttachment(index, fileName));
                attachments.Add(helper.CreateFileInfoFromName(fileName, name));
            }
        }

        /// <summary>
        /// Converts an attached message: it is saved, read back and exported by the manager in an
        /// attachment pass, which lists what it made in attachmentFiles. A PDF item takes those
        /// in on commit; for other formats they are copied into the attachment folder.
        /// </summary>
        void ExportMessage(string path, IMailItem item, int index, ref List<FileData> attachmentFiles, ref DateTime maxExportTime)
        {
            string file = Path.Combine(TempFolder.CreateFolder(), "message.msg");
            List<FileData> made = attachmentFiles;
            DateTime deadline = maxExportTime;
            Write(file, () =>
            {
                item.SaveAttachment(index, file);
                int count = made.Count;
                foreach (EMailLibrary.PST.Messaging.Message message in EMailLibrary.Util.MailReaderManager.Instance.ReadMessages(file, EMailLibrary.Util.MailReaderManager.Instance.GetFolder(file, "/"), true))
                {
                    manager.ExportRecursive(this, exporter, new Zaltenor.MV.Mail.MessageMailItem(message, file), DateTime.Now, true, ref made, ref deadline);
                }
                if (profile.Format.ToLower() != StringTable.GetString62())
                {
                    Directory.CreateDirectory(path);
                    foreach (FileData page in made.GetRange(count, made.Count - count))
                    {
                        string name = new ExportHelper().AddSuffixToFilename(path, Path.GetFileName(page.name), StringTable.GetString34());
                        File.Copy(page.name, Path.Combine(path, name));
                        storedFiles.Add(Path.Combine(path, name));
                        attachments.Add(new ExportHelper().CreateFileInfoFromName(Path.Combine(path, name), name));
                    }
                }
            });
            maxExportTime = deadline;
        }

        /// <summary>
        /// A failed write becomes an ExportItemException, so the item goes to the fail log and
        /// the export goes on; the unfinished file is removed.
        /// </summary>
        protected void Write(string fileName, Action write)
        {
            try
            {
                write();
            }
            catch (Exception ex) when (!(ex is ExportItemException))
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                storedFiles.Remove(fileName);
                throw new ExportItemException(Localizer.Folder_ErrorCantCommitFile + fileName, ex);
            }
        }

        /// <summary>
        /// A PDF item takes in its attachments as the attachment policy says (embedded, or
        /// converted and appended); those files are then no longer stored beside it.
        /// </summary>
        public virtual void Commit(bool processAttachment, List<FileData> attachmentFiles, ref DateTime maxExportTime, bool commitAll, int timeout)
        {
            if (!processAttachment && profile.Format.ToLower() == StringTable.GetString62())
            {
                if (attachmentFiles != null)
                {
                    attachments.AddRange(attachmentFiles);
                }
                PdfRepository.IncludeAttachments(profile, itemFile, attachments, maxExportTime);
                storedFiles.RemoveAll(f => !File.Exists(f));
            }
        }

        public virtual List<FileData> GetStoredFilesList()
        {
            return attachments.Count > 0 ? new List<FileData>(attachments) : null;
        }

        public virtual void Revert()
        {
            foreach (string file in storedFiles)
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
            storedFiles.Clear();
            attachments.Clear();
        }

        public virtual void Finish()
        {
        }

        /// <summary>
        /// The copy shares the root and profile but keeps its own lists of stored files.
        /// </summary>
        public virtual object Clone()
        {
            FolderRepository copy = (FolderRepository)MemberwiseClone();
            copy.storedFiles = new List<string>();
            copy.attachments = new List<FileData>();
            return copy;
        }
    }
}
