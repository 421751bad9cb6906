using System.Collections.Generic;

using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Zaltenor.SmartFormats.Mergers
{
    /// <summary>
    /// Joins PDF files, in the given order, into one document, and embeds files into a PDF
    /// (PDFsharp). Merging stops early, without writing, when an export stop was asked for.
    /// </summary>
    public static class PdfMerger
    {
        /// <summary>
        /// With keepInfo the document information (title, author, ...) of the first file is
        /// carried over.
        /// </summary>
        public static bool Merge(IEnumerable<string> files, string output, bool keepInfo = false)
        {
            using (var target = new PdfDocument())
            {
                foreach (string file in files)
                {
                    if (MergeStatus.stopped)
                    {
                        return false;
                    }
                    using (PdfDocument source = PdfReader.Open(file, PdfDocumentOpenMode.Import))
                    {
                        if (keepInfo && target.PageCount == 0)
                        {
                            target.Info.Title = source.Info.Title;
                            target.Info.Author = source.Info.Author;
                            target.Info.Subject = source.Info.Subject;
                            target.Info.Creator = source.Info.Creator;
                        }
                        foreach (PdfPage page in source.Pages)
                        {
                            target.AddPage(page);
                        }
                    }
                }
                if (target.PageCount == 0)
                {
                    return false;
                }
                target.Save(output);
                return true;
            }
        }

        /// <summary>
        /// Embeds files into a PDF as file attachments, each under its file name.
        /// </summary>
        public static void Embed(string pdf, IEnumerable<string> files)
        {
            using (PdfDocument doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Modify))
            {
                foreach (string file in files)
                {
                    doc.AddEmbeddedFile(System.IO.Path.GetFileName(file), file);
                }
                doc.Save(pdf);
            }
        }
    }
}
