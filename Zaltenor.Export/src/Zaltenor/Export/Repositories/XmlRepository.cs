/*
 * Holds back the current item's attachments until ProcessAtts is called, then can pack everything
 * stored into a zip. Store clears any pending attachments, so attachments recorded for one item
 * are never stored with the next. ZipFiles acts on whatever storedFiles holds when it is called.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Zaltenor.Export.Repositories
{
    /// <summary>
    /// The repository of per-item XML files. Attachments are stored only when the exporter has
    /// written the item (ProcessAtts), and with the profile's zip option the item's XML file and
    /// attachments are packed into one zip file beside them (ZipFiles).
    /// </summary>
    public class XmlRepository : FolderRepository
    {
        string attachmentsPath;
        IExportData attachmentsData;

        public XmlRepository(ExportProfile profile, ExportManager manager)
            : base(profile, manager)
        {
        }

        public override string Store(string path, IExportData data, bool processAttachment, IExporter iexp)
        {
            attachmentsData = null;
            return base.Store(path, data, processAttachment, iexp);
        }

        public override void StoreAttachments(string path, IExportData data, bool processAttachment, List<FileData> attachmentFiles, ref DateTime maxExportTime)
        {
            // Only records the request; nothing is written until ProcessAtts runs.
            attachmentsPath = path;
            attachmentsData = data;
        }

        public void ProcessAtts()
        {
            if (attachmentsData != null)
            {
                DateTime maxExportTime = DateTime.MaxValue;
                // The deferred call passes false and no attachment list, with an unlimited time
                // limit of its own.
                base.StoreAttachments(attachmentsPath, attachmentsData, false, null, ref maxExportTime);
                // Cleared so that a second call stores nothing.
                attachmentsData = null;
            }
        }

        public void ZipFiles()
        {
            if (!profile.ZipTarget || storedFiles.Count == 0)
            {
                return;
            }

            // The first stored file is taken as the item's XML, and the zip takes its name with
            // .zip.
            string xmlFile = storedFiles[0];
            string folder = Path.GetDirectoryName(xmlFile);
            string zipFile = Path.ChangeExtension(xmlFile, ".zip");
            int level = ZipRepository.Level(profile.ZipProperties);
            using (var zip = ZipRepository.Create(new FileStream(zipFile, FileMode.Create), profile.ZipProperties))
            {
                foreach (string file in storedFiles)
                {
                    if (File.Exists(file))
                    {
                        // Entry names are relative to that file's folder, so the files must lie
                        // beneath it. Each file is deleted once added, and missing ones are
                        // skipped.
                        ZipRepository.Add(zip, file, file.Substring(folder.Length + 1), level);
                        File.Delete(file);
                    }
                }
            }
            // The attachments folder is removed only when zipping has left it empty.
            if (attachmentsPath != null && Directory.Exists(attachmentsPath) && Directory.GetFileSystemEntries(attachmentsPath).Length == 0)
            {
                Directory.Delete(attachmentsPath);
            }
            // Afterwards the zip is the only stored file.
            storedFiles.Clear();
            storedFiles.Add(zipFile);
        }
    }
}
