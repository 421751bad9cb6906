using System;
using System.Collections.Generic;
using System.IO;
using Path = System.IO.Path;

using App.Strings;
using Zaltenor.Mail;
using Zaltenor.SmartFormats;
using Zaltenor.SmartFormats.Mergers;
using Zaltenor.Toys;

namespace Zaltenor.Export.Repositories
{
    /// <summary>
    /// Single-file PDF: each item's PDF is kept in a work folder, and Finish merges them, in the
    /// order the items were chosen, into one PDF in the root folder (Export.pdf). Attachments saved as files
    /// go beside the item's place, as in the folder repository.
    /// </summary>
    public class PdfRepository : FolderRepository
    {
        readonly AccumulatorFilesInfo accumulator;
        /// <summary>
        /// The PDFs of each stored item, first stored first; shared by the clones the export
        /// tasks work with.
        /// </summary>
        Dictionary<IMailItem, Queue<string>> itemFiles = new Dictionary<IMailItem, Queue<string>>();
        protected string workDir;
        protected string outputFile;

        public PdfRepository(ExportProfile profile, ExportManager manager, AccumulatorFilesInfo accumulator)
            : base(profile, manager)
        {
            this.accumulator = accumulator;
        }

        protected virtual string Extension
        {
            get { return StringTable.GetString778(); }
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            workDir = TempFolder.CreateFolder();
            outputFile = Path.Combine(root, new ExportHelper().AddSuffixToFilename(root, "Export" + Extension, StringTable.GetString34()));
            return true;
        }

        /// <summary>
        /// Only the attachments use the place, so no folder is made for it here.
        /// </summary>
        public override string PreStore(string place)
        {
            return Path.Combine(root, place ?? string.Empty);
        }

        /// <summary>
        /// Called with nulls it names the single output file. Otherwise the data goes into the
        /// work folder and the item's place is given back, for its attachments.
        /// </summary>
        public override string Store(string path, IExportData data, bool processAttachment, IExporter iexp)
        {
            if (path == null && data == null)
            {
                return outputFile;
            }
            string file = base.Store(GetWorkPath(), data, processAttachment, iexp);
            if (data != null)
            {
                lock (itemFiles)
                {
                    Queue<string> queue;
                    if (!itemFiles.TryGetValue(data.Item, out queue))
                    {
                        itemFiles.Add(data.Item, queue = new Queue<string>());
                    }
                    queue.Enqueue(file);
                }
            }
            return path;
        }

        /// <summary>
        /// A new path, without extension, in the work folder.
        /// </summary>
        protected virtual string GetWorkPath()
        {
            return Path.Combine(workDir, Guid.NewGuid().ToString("N"));
        }

        public override void Finish()
        {
            try
            {
                List<string> files = new List<string>();
                foreach (AccumulatorTempFileInfo info in accumulator.filesList)
                {
                    Queue<string> queue;
                    if (itemFiles.TryGetValue(info.MailItem, out queue) && queue.Count > 0)
                    {
                        string file = queue.Dequeue();
                        if (File.Exists(file))
                        {
                            files.Add(file);
                        }
                    }
                }
                if (!ExportStopped && files.Count > 0)
                {
                    Merge(files, outputFile);
                }
            }
            finally
            {
                Directory.Delete(workDir, true);
            }
        }

        protected virtual void Merge(List<string> files, string output)
        {
            PdfMerger.Merge(files, output);
        }

        /// <summary>
        /// Includes the item's attachments into its PDF as the attachment policy says: embedded
        /// as file attachments (Embed), or converted to PDF and appended (ConvertInclude: the types
        /// named convertible that a converter takes; the others stay as they are). Included files
        /// are deleted and taken off the list.
        /// </summary>
        internal static void IncludeAttachments(ExportProfile profile, string pdfFile, List<FileData> attachments, DateTime maxExportTime)
        {
            if (pdfFile == null || attachments == null || attachments.Count == 0)
            {
                return;
            }
            List<FileData> included = new List<FileData>();
            if (profile.AttachmentPolicy == ExportAttachmentAction.Embed)
            {
                PdfMerger.Embed(pdfFile, attachments.ConvertAll(a => a.name));
                included.AddRange(attachments);
            }
            else if (profile.AttachmentPolicy == ExportAttachmentAction.ConvertInclude)
            {
                List<string> parts = new List<string> { pdfFile };
                List<string> temps = new List<string>();
                Factory factory = new Factory();
                foreach (FileData attachment in attachments)
                {
                    if (!ExportManager.GetAttachmentFileTypes.Convertible.Exists(e => string.Equals(e, Path.GetExtension(attachment.name), StringComparison.OrdinalIgnoreCase)))
                    {
                        continue;
                    }
                    IConverter converter;
                    try
                    {
                        converter = factory.GetConverter(Path.GetExtension(attachment.name), StringTable.GetString62());
                    }
                    catch (NotSupportedException)
                    {
                        continue;
                    }
                    using (converter)
                    using (IConvData input = ConvData.CreateFromFile(attachment.name, string.Empty))
                    {
                        IConvData output = converter.Convert(input, maxExportTime);
                        if (output == null)
                        {
                            continue;
                        }
                        parts.Add(output.FileName);
                        if ((output.Status & ConvDataStatus.COPIED) == 0)
                        {
                            temps.Add(output.FileName);
                        }
                        included.Add(attachment);
                    }
                }
                if (parts.Count > 1)
                {
                    string merged = pdfFile + ".merged";
                    PdfMerger.Merge(parts, merged, true);
                    File.Copy(merged, pdfFile, true);
                    File.Delete(merged);
                }
                foreach (string temp in temps)
                {
                    Directory.Delete(Path.GetDirectoryName(temp), true);
                }
            }
            foreach (FileData attachment in included)
            {
                File.Delete(attachment.name);
                attachments.Remove(attachment);
                string folder = Path.GetDirectoryName(attachment.name);
                if (Directory.Exists(folder) && Directory.GetFileSystemEntries(folder).Length == 0)
                {
                    Directory.Delete(folder);
                }
            }
        }
    }
}
