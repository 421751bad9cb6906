/*
 * Builds an MHT file from an HTML file. The unchanged page becomes the first, quoted-printable
 * part of a multipart/related body. Each local file referenced by src, background or a link's href
 * follows as a base64 part whose Content-Location is the reference exactly as written, so a reader
 * can match parts to the page. The page's title, HTML-decoded, becomes the message subject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;

using HtmlAgilityPack;
using MimeKit;

namespace Zaltenor.SmartFormats.Converters
{
    /// <summary>
    /// Packs an HTML file and the local files it references (images, style sheets) into one MHT
    /// file: a multipart/related message whose parts carry the references as Content-Location.
    /// </summary>
    public class HtmlToMhtConverter : ConverterBase
    {
        public override IConvData Convert(IConvData input, DateTime maxTime)
        {
            string html = File.ReadAllText(input.FileName);
            var doc = new HtmlDocument();
            doc.LoadHtml(html);

            var related = new MultipartRelated();
            var root = new TextPart("html") { Text = html };
            root.ContentTransferEncoding = ContentEncoding.QuotedPrintable;
            related.Add(root);

            string baseDir = Path.GetDirectoryName(Path.GetFullPath(input.FileName));
            var added = new HashSet<string>();
            var nodes = doc.DocumentNode.SelectNodes("//*[@src or @background or (self::link and @href)]");
            if (nodes != null)
            {
                foreach (HtmlNode node in nodes)
                {
                    // An element's src wins over background, and background over href.
                    string reference = node.GetAttributeValue("src", null) ?? node.GetAttributeValue("background", null) ?? node.GetAttributeValue("href", null);
                    string file = GetLocalFile(baseDir, reference);
                    // References that resolve to no local file are skipped without being recorded;
                    // a reference seen before is added only once.
                    if (file == null || !added.Add(reference))
                    {
                        continue;
                    }
                    var part = new MimePart(MimeTypes.GetMimeType(file))
                    {
                        Content = new MimeContent(new MemoryStream(File.ReadAllBytes(file))),
                        ContentTransferEncoding = ContentEncoding.Base64,
                        ContentLocation = new Uri(reference, UriKind.RelativeOrAbsolute)
                    };
                    related.Add(part);
                }
            }

            var message = new MimeMessage();
            var title = doc.DocumentNode.SelectSingleNode("//title");
            // A page without a title element gives an empty subject.
            message.Subject = title == null ? string.Empty : HttpUtility.HtmlDecode(title.InnerText);
            message.Body = related;

            string output = GetOutputPath(input.FileName, ".mht");
            message.WriteTo(output);
            return new ConvData(output, ConvDataStatus.CONVERTED);
        }
    }
}
