using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using EMailLibrary.License;
using EMailLibrary.Util;
using MimeKit;
using PdfSharp.Pdf.IO;
using Xunit;
using Zaltenor.Mail;
using Zaltenor.MV.Mail;

namespace Zaltenor.Export.Tests
{
    /// <summary>
    /// Exports through the HTML page (HTML, MHT, TXT, PDF, images, DOCX, ODT) and as EML and MBOX,
    /// with the attachments stored as the profile's policy says.
    /// </summary>
    public class FormatsExportTests : IDisposable
    {
        static readonly string Data = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../testdata/package/example/testdata"));
        const string Welcome = "Welcome to your new Outlook.com account";
        const string WithAttachments = "text, jpg, pdf attachments";
        static readonly string[] AttachmentNames = { "Clinometer Usage.pdf", "primoz-roglic-of-slovenia-and-team-jumbo-visma-red-leader-news-photo-1628610563.jpg", "text.txt" };
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly List<IMailItem> items;

        /// <summary>
        /// An HTML message with inline images, an HTML message with a PDF, a JPG and a text
        /// attachment (from the OST), and a plain text message with a GIF attachment (enron.pst).
        /// </summary>
        public FormatsExportTests()
        {
            LicenseManager.licensed = true;
            string ost = Path.Combine(Data, "pstextractortest@outlook.com.ost");
            string pst = Path.Combine(Data, "enron.pst");
            items = MailReaderManager.Instance.ReadMessages(ost, MailReaderManager.Instance.GetFolder(ost, "/"), true)
                .Where(m => m.Subject == Welcome || m.Subject == WithAttachments)
                .Select(m => (IMailItem)new MessageMailItem(m, ost)).ToList();
            items.Add(new MessageMailItem(MailReaderManager.Instance.ReadMessages(pst, MailReaderManager.Instance.GetFolder(pst, "/"), true).First(), pst));
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        string Export(string format, ExportAttachmentAction policy, ExportProfile.epMethod method = ExportProfile.epMethod.Individual, bool excludeCUI = false)
        {
            var profile = ExportManager.CreateDefaultProfile();
            profile.Format = format;
            profile.Method = method;
            profile.AttachmentPolicy = policy;
            profile.MiscProperties["StopOnError"].Value = "False";
            profile.MiscProperties["CopyFailedTo"].Value = Path.Combine(dir, "failed");
            string output = Path.Combine(dir, format + policy + method);
            new ExportManager(exportThreadsCount: 2) { OutputDir = output, ExcludeCUI = excludeCUI }.DoExport(items, profile);
            Assert.False(Directory.Exists(Path.Combine(dir, "failed")), format + ": items failed");
            return output;
        }

        static string[] Files(string output, string pattern)
        {
            return Directory.GetFiles(output, pattern, SearchOption.AllDirectories);
        }

        static string File1(string output, string pattern, string subject)
        {
            return Files(output, pattern).Single(f => Path.GetFileName(f).Contains(subject.Replace(' ', '_')));
        }

        /// <summary>
        /// The attachments saved beside the message are the samples' files.
        /// </summary>
        static void AssertAttachmentsSaved(string output)
        {
            string folder = Path.GetDirectoryName(File1(output, "*", AttachmentNames[2]));
            foreach (string name in AttachmentNames)
            {
                Assert.Equal(File.ReadAllBytes(Path.Combine(Data, "attachments", name)), File.ReadAllBytes(Path.Combine(folder, name)));
            }
        }

        [Fact]
        public void ExportsHtmlMhtEmlTxtAndMbox()
        {
            // HTML: a page with header and body, the inline images beside it.
            string output = Export("HTML", ExportAttachmentAction.Save);
            Assert.Equal(3, Files(output, "*.html").Length);
            string page = File1(output, "*.html", Welcome);
            string html = File.ReadAllText(page);
            Assert.Contains(Welcome, html);
            var sources = Regex.Matches(html, "<img[^>]* src=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.NotEmpty(sources);
            Assert.All(sources, s => Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(page), s)), s));
            AssertAttachmentsSaved(output);

            // MHT: MimeKit reads the page back with its images.
            output = Export("MHT", ExportAttachmentAction.Save);
            var mht = MimeMessage.Load(File1(output, "*.mht", Welcome));
            var related = Assert.IsType<MultipartRelated>(mht.Body);
            Assert.Contains(Welcome, mht.HtmlBody);
            Assert.All(Regex.Matches(mht.HtmlBody, "<img[^>]* src=\"([^\"]+)\"").Cast<Match>(), m => Assert.True(related.IndexOf(new Uri(m.Groups[1].Value, UriKind.RelativeOrAbsolute)) > 0, m.Value));
            AssertAttachmentsSaved(output);

            // The MHT file is a mail source too: the formats below also export it.
            string mhtFile = File1(output, "*.mht", Welcome);
            items.Add(new MessageMailItem(MailReaderManager.Instance.ReadMessages(mhtFile, MailReaderManager.Instance.GetFolder(mhtFile, "/"), true).Single(), mhtFile));

            // EML reads back, the attachments inside and saved beside.
            output = Export("EML", ExportAttachmentAction.Save);
            var emls = Files(output, "*.eml").Select(f => MimeMessage.Load(f)).ToList();
            Assert.Equal(items.Select(i => i.Header.Subject).OrderBy(s => s), emls.Select(m => m.Subject).OrderBy(s => s));
            Assert.Equal(AttachmentNames, emls.Single(m => m.Subject == WithAttachments).Attachments.Select(a => ((MimePart)a).FileName).OrderBy(n => n));
            AssertAttachmentsSaved(output);

            // TXT of the HTML message and of the MHT file: the header, then the body as text.
            output = Export("TXT", ExportAttachmentAction.Save);
            var texts = Files(output, "*.txt").Select(File.ReadAllText).Where(t => t.Contains("Outlook lets you stay connected")).ToList();
            Assert.Equal(2, texts.Count);
            Assert.Contains(texts, t => t.TrimStart('\uFEFF').StartsWith("Subject: " + Welcome));
            Assert.All(texts, t => Assert.DoesNotContain("<td", t));

            // MBOX: one mailbox holding all the messages.
            output = Export("MBOX", ExportAttachmentAction.DoNotExport, ExportProfile.epMethod.SingleFile);
            var mbox = Assert.Single(Files(output, "*"));
            var subjects = new List<string>();
            using (var stream = File.OpenRead(mbox))
            {
                var parser = new MimeParser(stream, MimeFormat.Mbox);
                while (!parser.IsEndOfStream)
                {
                    subjects.Add(parser.ParseMessage().Subject);
                }
            }
            Assert.Equal(items.Select(i => i.Header.Subject).OrderBy(s => s), subjects.OrderBy(s => s));
        }

        [Fact]
        public void ExportsPdfImagesAndDocuments()
        {
            // PDF per message, titled with the subject; the text attachment converted and appended,
            // the PDF and the JPG (not of a convertible type) saved beside.
            string output = Export("PDF", ExportAttachmentAction.ConvertInclude);
            var pdfs = Files(output, "*.pdf");
            Assert.Equal(4, pdfs.Length);
            Assert.All(items, i => Assert.Contains(pdfs, f => PdfReader.Open(f, PdfDocumentOpenMode.Import).Info.Title == i.Header.Subject));
            Assert.Equal(AttachmentNames.Take(2), Directory.GetFiles(Path.GetDirectoryName(File1(output, "*", AttachmentNames[1]))).Select(Path.GetFileName).OrderBy(n => n));

            // Embedded: the PDF carries the files.
            output = Export("PDF", ExportAttachmentAction.Embed);
            string embedded = File.ReadAllText(File1(output, "*.pdf", WithAttachments));
            Assert.Contains("/EmbeddedFiles", embedded);
            Assert.All(AttachmentNames, n => Assert.Contains(n, embedded));

            // Single file: one PDF with a page or more for each message.
            output = Export("PDF", ExportAttachmentAction.DoNotExport, ExportProfile.epMethod.SingleFile);
            var single = Assert.Single(Files(output, "*"));
            Assert.True(PdfReader.Open(single, PdfDocumentOpenMode.Import).PageCount >= items.Count);

            // Images that open, cut below the page.
            foreach (var format in new[] { "PNG", "JPG", "BMP", "GIF", "TIFF" })
            {
                output = Export(format, ExportAttachmentAction.DoNotExport);
                var images = Files(output, "*");
                Assert.Equal(3, images.Length);
                using (var image = Image.FromFile(images[0]))
                {
                    Assert.Equal(1024, image.Width);
                    Assert.InRange(image.Height, 1, 7999);
                }
            }

            // DOCX (with its images inside) and ODT holding the subject, also one DOCX for all messages.
            string docx = File1(Export("DOCX", ExportAttachmentAction.DoNotExport), "*.docx", Welcome);
            Assert.Contains(Welcome, Entry(docx, "word/document.xml"));
            using (var archive = new ZipArchive(File.OpenRead(docx)))
            {
                Assert.Contains(archive.Entries, e => e.FullName.StartsWith("word/media/"));
            }
            Assert.Contains(Welcome, Entry(File1(Export("ODT", ExportAttachmentAction.DoNotExport), "*.odt", Welcome), "content.xml"));
            string document = Entry(Assert.Single(Files(Export("DOCX", ExportAttachmentAction.DoNotExport, ExportProfile.epMethod.SingleFile), "*")), "word/document.xml");
            Assert.All(new[] { Welcome, WithAttachments }, s => Assert.Contains(s, document));
        }

        [Fact]
        public void ExcludeCUILeavesOutMarkedMessages()
        {
            object tag = items[2].Header.Tag;
            items.Clear();
            foreach (string subject in new[] { "CUI//SP-PRVCY weekly report", "Controlled  unclassified\r\ninformation", "Circuit review", "cui and SECUIRITY" })
            {
                items.Add(new MessageMailItem(new MailHeader { Subject = subject, SourcePath = "x.pst", SourceFormat = MailFileFormat.PST, InternalPath = "Inbox", Tag = tag }));
            }

            var exported = Files(Export("TXT", ExportAttachmentAction.DoNotExport, excludeCUI: true), "*.txt").Select(Path.GetFileName).OrderBy(n => n);

            Assert.Equal(new[] { "Circuit_review", "cui_and_SECUIRITY" }, exported.Select(n => n.Substring(n.IndexOf('_', 11) + 1, n.Length - n.IndexOf('_', 11) - 5)));
        }

        static string Entry(string zip, string name)
        {
            using (var archive = new ZipArchive(File.OpenRead(zip)))
            using (var reader = new StreamReader(archive.GetEntry(name).Open()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
