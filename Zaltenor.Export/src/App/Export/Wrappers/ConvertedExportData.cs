using System.IO;
using Zaltenor.SmartFormats;

namespace App.Export.Wrappers
{
    /// <summary>
    /// The output of a converter. Only its file name is kept, since the converter's data is
    /// disposed right after this is made.
    /// </summary>
    public class ConvertedExportData : ExportData
    {
        readonly string source;
        readonly string extension;

        public ConvertedExportData(IConvData data, string extension)
        {
            source = data.FileName;
            this.extension = extension;
        }

        public override string Extension
        {
            get { return extension; }
        }

        public override void Write(string fileName)
        {
            File.Copy(source, fileName, true);
        }

        /// <summary>
        /// The converter's output file is deleted, and its folder when that is left empty.
        /// </summary>
        public override void Dispose()
        {
            if (File.Exists(source))
            {
                File.Delete(source);
                string folder = Path.GetDirectoryName(source);
                if (Directory.GetFileSystemEntries(folder).Length == 0)
                {
                    Directory.Delete(folder);
                }
            }
        }
    }
}
