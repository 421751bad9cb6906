/*
 * Builds a DOCX out of per-item HTML pages. GetWorkPath decides where each page is written, and
 * Merge, given the page files and the output path, joins them and runs one converter. The first
 * page's document is kept as the frame, so its head and styles hold for the whole result; later
 * pages add only the contents of their bodies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using HtmlAgilityPack;

using App.Strings;
using Zaltenor.SmartFormats;

namespace Zaltenor.Export.Repositories
{
    /// <summary>
    /// Single-file DOCX: each item's HTML page is kept in the work folder, and Finish joins the
    /// pages, in the order the items were chosen and each on a new page, into one HTML document
    /// that is converted once.
    /// </summary>
    public class WordProcessorRepository : PdfRepository
    {
        public WordProcessorRepository(ExportProfile profile, ExportManager manager, AccumulatorFilesInfo accumulator)
            : base(profile, manager, accumulator)
        {
        }

        protected override string Extension
        {
            get { return ".docx"; }
        }

        /// <summary>
        /// Each page gets its own folder, so the images beside it keep their relative links.
        /// </summary>
        protected override string GetWorkPath()
        {
            // Creates the base work path as a folder and places a page file named page inside it.
            string folder = base.GetWorkPath();
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "page");
        }

        protected override void Merge(List<string> files, string output)
        {
            HtmlDocument joined = null;
            HtmlNode body = null;
            foreach (string file in files)
            {
                HtmlDocument page = new HtmlDocument();
                page.Load(file, Encoding.UTF8);
                // Links are made absolute before joining, because the joined file is saved in
                // workDir, where relative src values would no longer reach the images beside each
                // page.
                MakeLinksAbsolute(page, Path.GetDirectoryName(file));
                // A page without a body element adds all of its nodes.
                HtmlNode pageBody = page.DocumentNode.SelectSingleNode("//body") ?? page.DocumentNode;
                // The first page becomes the joined document itself; later pages are copied into
                // its body.
                if (joined == null)
                {
                    joined = page;
                    body = pageBody;
                    continue;
                }
                // Each later page starts after a page-break element.
                body.AppendChild(HtmlNode.CreateNode("<div style=\"page-break-before: always\"></div>"));
                foreach (HtmlNode child in pageBody.ChildNodes)
                {
                    body.AppendChild(child.Clone());
                }
            }

            string html = Path.Combine(workDir, "joined.html");
            // Expects at least one page file; with none, joined is still null at this point.
            joined.Save(html, Encoding.UTF8);
            using (IConverter converter = new Factory().GetConverter(StringTable.GetString701(), Extension))
            using (IConvData input = ConvData.CreateFromFile(html, string.Empty))
            {
                converter.Properties = profile.FormatProperties;
                // DateTime.MaxValue is passed as the time argument. With a null result the output
                // file is not written.
                IConvData result = converter.Convert(input, DateTime.MaxValue);
                if (result != null)
                {
                    File.Copy(result.FileName, output, true);
                    // The whole folder holding the converter's result is deleted, not just the
                    // result file.
                    Directory.Delete(Path.GetDirectoryName(result.FileName), true);
                }
            }
        }

        private static void MakeLinksAbsolute(HtmlDocument page, string folder)
        {
            HtmlNodeCollection nodes = page.DocumentNode.SelectNodes("//*[@src]");
            if (nodes == null)
            {
                return;
            }
            foreach (HtmlNode node in nodes)
            {
                string src = node.GetAttributeValue("src", string.Empty);
                // Only relative links change: empty values, absolute URIs and paths starting with
                // / stay as they are.
                if (src.Length > 0 && !Uri.IsWellFormedUriString(src, UriKind.Absolute) && !src.StartsWith("/"))
                {
                    // The link is unescaped, joined to the page folder and turned into a file URI,
                    // so img%201.png becomes the escaped file URI of img 1.png in that folder.
                    node.SetAttributeValue("src", new Uri(Path.Combine(folder, Uri.UnescapeDataString(src))).AbsoluteUri);
                }
            }
        }
    }
}
