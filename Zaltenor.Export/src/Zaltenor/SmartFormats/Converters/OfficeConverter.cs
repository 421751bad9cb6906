using System;
using System.IO;
using System.Text;

using HtmlAgilityPack;
using MimeKit;

namespace Zaltenor.SmartFormats.Converters
{
    /// <summary>
    /// Converts an HTML file into a word processor document (DOCX or ODT) with LibreOffice.
    /// Each run gets its own user profile, so conversions can run side by side. Local images are
    /// put into the page as data URIs first, so the document holds them instead of linking them.
    /// </summary>
    public class OfficeConverter : ConverterBase
    {
        const string Program = "soffice";

        private readonly string _extension;
        private readonly string _filter;

        public OfficeConverter(string extension, string filter)
        {
            _extension = extension;
            _filter = filter;
        }

        public override IConvData Convert(IConvData input, DateTime maxTime)
        {
            string output = GetOutputPath(input.FileName, _extension);
            string profileDir = Toys.TempFolder.CreateFolder();
            try
            {
                string page = Path.Combine(profileDir, Path.GetFileName(input.FileName));
                EmbedImages(input.FileName, page);
                string args = "--headless --norestore --nologo -env:UserInstallation=" + Quote(new Uri(Path.Combine(profileDir, "profile")).AbsoluteUri)
                    + " --infilter=" + Quote("HTML (StarWriter)")
                    + " --convert-to " + Quote(_extension.TrimStart('.') + ":" + _filter)
                    + " --outdir " + Quote(Path.GetDirectoryName(output)) + " " + Quote(page);
                if (!Run(Program, args, maxTime) || !File.Exists(output))
                {
                    return null;
                }
                return new ConvData(output, ConvDataStatus.CONVERTED);
            }
            finally
            {
                DeleteFolder(profileDir);
            }
        }

        private static void EmbedImages(string html, string page)
        {
            var doc = new HtmlDocument();
            doc.Load(html, Encoding.UTF8);
            HtmlNodeCollection images = doc.DocumentNode.SelectNodes("//img[@src]");
            if (images != null)
            {
                foreach (HtmlNode image in images)
                {
                    string file = GetLocalFile(Path.GetDirectoryName(Path.GetFullPath(html)), image.GetAttributeValue("src", null));
                    if (file != null)
                    {
                        image.SetAttributeValue("src", "data:" + MimeTypes.GetMimeType(file) + ";base64," + System.Convert.ToBase64String(File.ReadAllBytes(file)));
                    }
                }
            }
            doc.Save(page, Encoding.UTF8);
        }
    }
}
