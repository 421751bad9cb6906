/*
 * Converts an HTML file by running headless Chromium with a throwaway profile folder, then
 * finishing its output in .NET. For PDF, Chromium prints straight to the output path, and the
 * document information is then rewritten from the caller's properties. For an image format,
 * Chromium writes a PNG screenshot of a tall window, which is cropped just below the last row of
 * content and saved in the requested format. The profile folder is deleted on every path out of
 * Convert, and a failed run or a missing output file yields null.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

using App.Strings;
using Zaltenor.Toys;
using Path = System.IO.Path;

namespace Zaltenor.SmartFormats.Converters
{
    /// <summary>
    /// Renders an HTML file with headless Chromium: printed to PDF (sender and subject written
    /// into the document information), or a screenshot of a tall window, cut below the page's
    /// content and saved in the image format with System.Drawing.
    /// </summary>
    public class ChromiumConverter : ConverterBase
    {
        const string Program = "chromium";
        const string Flags = "--headless --no-sandbox --disable-gpu --disable-quic --no-first-run --disable-background-networking --disable-component-update --disable-sync --hide-scrollbars";
        /// <summary>
        /// The window is 8000 pixels tall so long pages fit in one screenshot; ContentHeight then
        /// trims the unused part.
        /// </summary>
        const string WindowSize = "--window-size=1024,8000";
        /// <summary>
        /// Pixels of background kept below the last content row.
        /// </summary>
        const int Margin = 16;

        // null means PDF
        private readonly ImageFormat _imageFormat;
        /// <summary>
        /// Passed to GetOutputPath, so the output file name follows the chosen format.
        /// </summary>
        private readonly string _extension;

        public ChromiumConverter(ImageFormat imageFormat, string extension)
        {
            _imageFormat = imageFormat;
            _extension = extension;
        }

        public override IConvData Convert(IConvData input, DateTime maxTime)
        {
            string output = GetOutputPath(input.FileName, _extension);
            string profileDir = TempFolder.CreateFolder();
            try
            {
                // The screenshot always lands in a .png beside the output; when the output itself
                // ends in .png, both paths are the same file.
                string target = _imageFormat == null ? output : Path.ChangeExtension(output, ".png");
                string action = _imageFormat == null
                    ? "--no-pdf-header-footer --print-to-pdf=" + Quote(target)
                    : WindowSize + " --screenshot=" + Quote(target);
                // The input path becomes a file: URI, which needs an absolute path.
                string args = Flags + " --user-data-dir=" + Quote(profileDir) + " " + action + " " + Quote(new Uri(input.FileName).AbsoluteUri);
                if (!Run(Program, args, maxTime) || !File.Exists(target))
                {
                    return null;
                }

                if (_imageFormat == null)
                {
                    SetDocumentInfo(output);
                }
                else
                {
                    // The bytes are read into memory first, so the bitmap keeps no hold on the
                    // file, and target can be deleted and output written even when they are the
                    // same path.
                    using (var stream = new MemoryStream(File.ReadAllBytes(target)))
                    using (var shot = new Bitmap(stream))
                    using (Bitmap page = shot.Clone(new Rectangle(0, 0, shot.Width, ContentHeight(shot)), shot.PixelFormat))
                    {
                        File.Delete(target);
                        page.Save(output, _imageFormat);
                    }
                }
                return new ConvData(output, ConvDataStatus.CONVERTED);
            }
            finally
            {
                DeleteFolder(profileDir);
            }
        }

        /// <summary>
        /// The height down to the last row that is not all background (the colour of the bottom
        /// right pixel), with a small margin.
        /// </summary>
        private static int ContentHeight(Bitmap shot)
        {
            // Locking as 32 bpp ARGB makes every pixel one int, whatever the bitmap's own format,
            // so rows compare as int arrays.
            BitmapData data = shot.LockBits(new Rectangle(0, 0, shot.Width, shot.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                int[] row = new int[shot.Width];
                int background = 0;
                for (int y = shot.Height - 1; y >= 0; y--)
                {
                    Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), row, 0, row.Length);
                    if (y == shot.Height - 1)
                    {
                        // Background is the exact packed colour of the bottom-right pixel; any
                        // differing value, even a faint anti-aliased one, counts as content.
                        background = row[row.Length - 1];
                    }
                    if (Array.Exists(row, p => p != background))
                    {
                        // Example: in an 8000-row shot whose last content row is 1199, the result
                        // is 1199 + 1 + 16 = 1216; content near the bottom is capped at the full
                        // height.
                        return Math.Min(shot.Height, y + 1 + Margin);
                    }
                }
                // An image that is all background keeps a single row.
                return 1;
            }
            finally
            {
                shot.UnlockBits(data);
            }
        }

        /// <summary>
        /// Writes the sender, subject and title properties the caller set into the PDF.
        /// </summary>
        private void SetDocumentInfo(string pdf)
        {
            // Without properties the PDF stays as Chromium wrote it.
            if (Properties == null)
            {
                return;
            }
            using (PdfDocument doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Modify))
            {
                string value;
                // Each field is overwritten only when its key has a value, so Chromium's own
                // entries otherwise stay.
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
            return property == null ? null : property.Value;
        }
    }
}
