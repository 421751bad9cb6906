using System;
using System.Drawing.Imaging;
using System.IO;

using Zaltenor.SmartFormats.Converters;

namespace Zaltenor.SmartFormats
{
    /// <summary>
    /// Hands out the converter between two formats, named by their file extensions: from html
    /// to text or txt, mht, pdf, png, jpg or jpeg, bmp, gif, tif or tiff, docx, odt; to pdf also
    /// from the other files a browser shows (text and images). A file already in the target
    /// format is handed back as it is (COPIED).
    /// </summary>
    public class Factory
    {
        static readonly string[] PrintableToPdf = { "htm", "txt", "png", "jpg", "jpeg", "gif", "bmp", "svg" };

        public IConverter GetConverter(string from, string to)
        {
            from = from.ToLowerInvariant().TrimStart('.');
            to = to.ToLowerInvariant().TrimStart('.');
            if (from == to)
            {
                return new CopyConverter();
            }
            if (to == "pdf" && Array.IndexOf(PrintableToPdf, from) >= 0)
            {
                return new ChromiumConverter(null, ".pdf");
            }
            if (from == "html")
            {
                switch (to)
                {
                    case "text":
                    case "txt":
                        return new HtmlToTextConverter();
                    case "mht":
                        return new HtmlToMhtConverter();
                    case "pdf":
                        return new ChromiumConverter(null, ".pdf");
                    case "png":
                        return new ChromiumConverter(ImageFormat.Png, ".png");
                    case "jpg":
                    case "jpeg":
                        return new ChromiumConverter(ImageFormat.Jpeg, ".jpg");
                    case "bmp":
                        return new ChromiumConverter(ImageFormat.Bmp, ".bmp");
                    case "gif":
                        return new ChromiumConverter(ImageFormat.Gif, ".gif");
                    case "tif":
                    case "tiff":
                        return new ChromiumConverter(ImageFormat.Tiff, ".tiff");
                    case "docx":
                        return new OfficeConverter(".docx", "MS Word 2007 XML");
                    case "odt":
                        return new OfficeConverter(".odt", "writer8");
                }
            }
            throw new NotSupportedException(from + " -> " + to);
        }

        /// <summary>
        /// Converts text held in memory by passing it through the converter as a temp file.
        /// </summary>
        public string ConvertString(string source, string from, string to)
        {
            string dir = Toys.TempFolder.CreateFolder();
            try
            {
                string inFile = Path.Combine(dir, "source." + from);
                File.WriteAllText(inFile, source ?? string.Empty);
                using (IConverter converter = GetConverter(from, to))
                using (IConvData input = ConvData.CreateFromFile(inFile, from))
                using (IConvData output = converter.Convert(input, DateTime.MaxValue))
                {
                    if (output == null)
                    {
                        return null;
                    }
                    string result = File.ReadAllText(output.FileName);
                    if ((output.Status & ConvDataStatus.COPIED) == 0)
                    {
                        Directory.Delete(Path.GetDirectoryName(output.FileName), true);
                    }
                    return result;
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
