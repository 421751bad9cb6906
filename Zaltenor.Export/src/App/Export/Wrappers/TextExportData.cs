/*
 * Export payload that holds a string and writes it as a UTF-8 .txt file.
 */
using System.IO;
using System.Text;

namespace App.Export.Wrappers
{
    /// <summary>
    /// A text file in UTF-8.
    /// </summary>
    public class TextExportData : ExportData
    {
        readonly string text;

        public TextExportData(string text)
        {
            this.text = text;
        }

        public override string Extension
        {
            get { return ".txt"; }
        }

        public override void Write(string fileName)
        {
            // Encoding.UTF8 writes a byte order mark, and an existing file with this name is
            // overwritten.
            File.WriteAllText(fileName, text, Encoding.UTF8);
        }
    }
}
