using System.IO;

namespace Zaltenor.Export
{
    public class ExportHelper
    {
        /// <summary>
        /// Gives name when no such file is in folder yet; otherwise the first free name with the
        /// suffix and a number before the extension ("a.msg", "a_1.msg", "a_2.msg", ...).
        /// </summary>
        public string AddSuffixToFilename(string folder, string name, string suffix)
        {
            string result = name;
            string baseName = Path.GetFileNameWithoutExtension(name);
            string ext = Path.GetExtension(name);
            for (int i = 1; File.Exists(Path.Combine(folder, result)) || Directory.Exists(Path.Combine(folder, result)); i++)
            {
                result = baseName + suffix + i + ext;
            }
            return result;
        }

        public FileData CreateFileInfoFromName(string path, string attName)
        {
            return new FileData { name = path, size = new FileInfo(path).Length };
        }
    }
}
