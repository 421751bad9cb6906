using System;
using System.Collections.Generic;
using System.IO;
using Path = System.IO.Path;
using ICSharpCode.SharpZipLib.Zip;
using App.Strings;
using Zaltenor.Toys;

namespace Zaltenor.Export.Repositories
{
    /// <summary>
    /// Stores items as a folder repository does, in a temporary folder, and adds each item's
    /// files to one zip file when the item is committed. The zip file is the profile's zip file,
    /// else Export.zip in the output folder; it is closed, and the temporary folder removed, by
    /// Finish.
    /// </summary>
    public class ZipRepository : FolderRepository
    {
        class Archive
        {
            public ZipOutputStream Zip;
        }

        Archive archive;
        int level;

        public ZipRepository(ExportProfile profile, ExportManager manager)
            : base(profile, manager)
        {
        }

        public override bool Init()
        {
            Property zipFile = profile.StoreProperties[StringTable.GetString82()];
            string zipPath = zipFile != null && !string.IsNullOrEmpty(zipFile.Value) ? zipFile.Value : string.IsNullOrEmpty(OutputDir) ? null : Path.Combine(OutputDir, "Export.zip");
            if (zipPath == null)
            {
                return false;
            }

            level = Level(profile.StoreProperties);

            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(zipPath)));
            archive = new Archive
            {
                Zip = Create(new FileStream(zipPath, FileMode.Create, FileAccess.ReadWrite), profile.StoreProperties)
            };
            root = TempFolder.CreateFolder();
            return true;
        }

        public override void Commit(bool processAttachment, List<FileData> attachmentFiles, ref DateTime maxExportTime, bool commitAll, int timeout)
        {
            base.Commit(processAttachment, attachmentFiles, ref maxExportTime, commitAll, timeout);
            lock (archive)
            {
                foreach (string file in storedFiles)
                {
                    Add(archive.Zip, file, file.Substring(root.Length).TrimStart(Path.DirectorySeparatorChar), level);
                }
            }
            // Committed files stay in the temporary folder until Finish, so later items still
            // see their names as taken.
            storedFiles.Clear();
        }

        /// <summary>
        /// The compression level a property set names: none (stored), fastest, normal, else the best.
        /// </summary>
        internal static int Level(PropertyStorage properties)
        {
            Property zipLevel = properties[StringTable.GetString83()];
            string levelName = zipLevel == null ? null : zipLevel.Value;
            return levelName == StringTable.GetString84() ? 0 : levelName == StringTable.GetString85() ? 1 : levelName == StringTable.GetString86() ? 6 : 9;
        }

        /// <summary>
        /// A zip written to the stream, its entries encrypted with the property set's password, if any.
        /// </summary>
        internal static ZipOutputStream Create(Stream stream, PropertyStorage properties)
        {
            Property zipPassword = properties[StringTable.GetString88()];
            return new ZipOutputStream(stream) { Password = zipPassword == null ? null : zipPassword.Value };
        }

        internal static void Add(ZipOutputStream zip, string file, string entryName, int level)
        {
            zip.SetLevel(level);
            zip.PutNextEntry(new ZipEntry(entryName.Replace(Path.DirectorySeparatorChar, '/')) { CompressionMethod = level == 0 ? CompressionMethod.Stored : CompressionMethod.Deflated });
            using (Stream source = File.OpenRead(file))
            {
                source.CopyTo(zip);
            }
            zip.CloseEntry();
        }

        public override void Finish()
        {
            lock (archive)
            {
                if (archive.Zip != null)
                {
                    archive.Zip.Dispose();
                    archive.Zip = null;
                    Directory.Delete(root, true);
                }
            }
        }
    }
}
