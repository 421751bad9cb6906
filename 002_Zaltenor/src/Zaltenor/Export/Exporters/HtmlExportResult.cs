using System.IO;

using Zaltenor.Mail;

namespace Zaltenor.Export.Exporters
{
    /// <summary>
    /// An HTML page saved for one message: the main file and the files beside it (inline images)
    /// in one folder. Disposing it deletes the folder, except for a page made in an attachment
    /// pass: the parent's repository still reads that one.
    /// </summary>
    public class HtmlExportResult : IExportData
    {
        private readonly bool _keepFiles;

        public HtmlExportResult(string fullDirectoryPath, string mainFileName, string mainFileAttachmentName, bool keepFiles)
        {
            FullDirectoryPath = fullDirectoryPath;
            MainFileName = mainFileName;
            MainFileAttachmentName = mainFileAttachmentName;
            _keepFiles = keepFiles;
        }

        public IMailItem Item { get; set; }

        public string FullDirectoryPath { get; private set; }

        public string MainFileName { get; private set; }

        /// <summary>
        /// The name the page gets when it is listed as an attachment of another message.
        /// </summary>
        public string MainFileAttachmentName { get; private set; }

        public void Dispose()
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
