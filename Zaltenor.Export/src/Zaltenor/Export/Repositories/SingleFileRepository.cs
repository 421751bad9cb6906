using System.IO;

namespace Zaltenor.Export.Repositories
{
    /// <summary>
    /// For exports into one document: the document is Export plus the extension in the root
    /// folder (with a number added when that name is taken); items write nothing of their own,
    /// only their attachments are stored as files.
    /// </summary>
    public class SingleFileRepository : FolderRepository
    {
        readonly string extension;
        string documentPath;

        public SingleFileRepository(ExportProfile profile, ExportManager manager, string extension)
            : base(profile, manager)
        {
            this.extension = extension;
        }

        public override string Store(string path, IExportData data, bool processAttachment, IExporter iexp)
        {
            if (path == null && data == null)
            {
                if (documentPath == null)
                {
                    documentPath = Path.Combine(root, new ExportHelper().AddSuffixToFilename(root, "Export" + extension, "_"));
                }
                return documentPath;
            }
            storedFiles.Clear();
            attachments.Clear();
            return path;
        }
    }
}
