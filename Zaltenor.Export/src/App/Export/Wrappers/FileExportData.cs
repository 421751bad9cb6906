using System.IO;

namespace App.Export.Wrappers
{
    /// <summary>
    /// A file already made elsewhere, copied to its place; with deleteSource it is deleted when
    /// the data is disposed.
    /// </summary>
    public class FileExportData : ExportData
    {
        readonly string source;
        readonly bool deleteSource;

        public FileExportData(string source, bool deleteSource)
        {
            this.source = source;
            this.deleteSource = deleteSource;
        }

        public override string Extension
        {
            get { return Path.GetExtension(source); }
        }

        public override void Write(string fileName)
        {
            File.Copy(source, fileName, true);
        }

        public override void Dispose()
        {
            if (deleteSource && File.Exists(source))
            {
                File.Delete(source);
            }
        }
    }
}
