using System.Collections.Generic;
using System.IO;

using App.Export.Wrappers;

namespace Zaltenor.Export.Exporters
{
    /// <summary>
    /// An HTML page saved for one message: the main file and the files beside it (inline images)
    /// in one folder. Disposing it deletes the folder, except for a page made in an attachment
    /// pass: the parent's repository still reads that one.
    /// </summary>
    public class HtmlExportResult : ExportData
    {
        private readonly bool _keepFiles;

        public HtmlExportResult(string fullDirectoryPath, string mainFileName, string mainFileAttachmentName, bool keepFiles)
        {
            FullDirectoryPath = fullDirectoryPath;
            MainFileName = mainFileName;
            MainFileAttachmentName = mainFileAttachmentName;
            _keepFiles = keepFiles;
        }

        public string FullDirectoryPath { get; private set; }

        public string MainFileName { get; private set; }

        /// <summary>
        /// The name the page gets when it is listed as an attachment of another message.
        /// </summary>
        public string MainFileAttachmentName { get; private set; }

        public override string Extension
        {
            get { return Path.GetExtension(MainFileName); }
        }

        /// <summary>
        /// Writes the page to fileName and the rest of the folder (the images it links to
        /// relatively) beside it.
        /// </summary>
        public override void Write(string fileName)
        {
            File.Copy(Path.Combine(FullDirectoryPath, MainFileName), fileName, true);
            WrittenFiles.Clear();
            CopyFolder(FullDirectoryPath, Path.GetDirectoryName(fileName), MainFileName);
        }

        /// <summary>
        /// The files Write put beside the page.
        /// </summary>
        public List<string> WrittenFiles { get; } = new List<string>();

        private void CopyFolder(string from, string to, string skip)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                if (Path.GetFileName(file) != skip)
                {
                    File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
                    WrittenFiles.Add(Path.Combine(to, Path.GetFileName(file)));
                }
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)), null);
            }
        }

        public override void Dispose()
        {
            if (!_keepFiles && Directory.Exists(FullDirectoryPath))
            {
                try
                {
                    Directory.Delete(FullDirectoryPath, true);
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
