using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

using App.Strings;
using Zaltenor.Toys;
using Path = System.IO.Path;

namespace Zaltenor.SmartFormats.Converters
{
    /// <summary>
    /// Renders an HTML file with headless Chromium: printed to PDF (sender and subject written
    /// into the document information), or a screenshot saved as PNG and, for the other image
    /// formats, re-encoded with System.Drawing.
    /// </summary>
    public class ChromiumConverter : ConverterBase
    {
        const string Program = "chromium";
        const string Flags = "--headless --no-sandbox --disable-gpu --disable-quic --no-first-run --disable-background-networking --disable-component-update --disable-sync --hide-scrollbars";
        const string WindowSize = "--window-size=1024,1400";

        // null means PDF
        private readonly ImageFormat _imageFormat;
        private readonly string _extension;

        public ChromiumConverter(ImageFormat imageFormat, string extension)
        {
            _imageFormat = imageFormat;
            _extension = extension;
        }

        public override IConvData Convert(IConvData input, DateTime maxTime)
        {
            string output = GetOutputPath(input.FileName, _extension);
            string profileDir = CreateTempFolder();
            try
            {
                string target = _imageFormat == null ? output : Path.ChangeExtension(output, ".png");
                string action = _imageFormat == null
                    ? "--no-pdf-header-footer --print-to-pdf=" + Quote(target)
                    : WindowSize + " --screenshot=" + Quote(target);
                string args = Flags + " --user-data-dir=" + Quote(profileDir) + " " + action + " " + Quote(new Uri(input.FileName).AbsoluteUri);
                if (!Run(Program, args, maxTime) || !File.Exists(target))
                {
                    return null;
                }

                if (_imageFormat == null)
                {
                    SetDocumentInfo(output);
                }
                else if (!_imageFormat.Equals(ImageFormat.Png))
                {
                    using (Image image = Image.FromFile(target))
                    {
                        image.Save(output, _imageFormat);
                    }
                    File.Delete(target);
                }
                return new ConvData(output, ConvDataStatus.CONVERTED);
            }
            finally
            {
                DeleteFolder(profileDir);
            }
        }

        /// <summary>
        /// Writes the sender, subject and title properties the caller set into the PDF.
        /// </summary>
        private void SetDocumentInfo(string pdf)
        {
            if (Properties == null)
            {
                return;
            }
            using (PdfDocument doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Modify))
            {
                string value;
                if ((value = GetValue(StringTable.GetString774())) != null)
                    doc.Info.Author = value;
                if ((value = GetValue(StringTable.GetString70())) != null)
                    doc.Info.Subject = value;
                if ((value = GetValue(StringTable.GetString153())) != null)
                    doc.Info.Title = value;
                if ((value = GetValue(StringTable.GetString775())) != null)
                    doc.Info.Creator = value;
                doc.Save(pdf);
            }
        }

        private string GetValue(string key)
        {
            Property property = Properties[key];
            return (object)property == null ? null : property.Value;
        }
    }
}
