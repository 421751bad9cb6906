/*
 * Tests mail reading, packing, formatting and saving against sample mail files under testdata and
 * against a generated .eml. Collect sends a path to MailManagerReplacementHelper.CollectHeaders;
 * the path may be a file plus FOLDER_MARKER and an internal folder. Item wraps the first header
 * with a given subject in a MessageMailItem. These items feed the HTML formatter, the header page,
 * the EML, MSG, attachment and body savers, and the property list. The packing tests send
 * MailHeader and MailAddresses through their string forms and back. Each instance has its own temp
 * folder, and Dispose ignores IOException when deleting it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EMailLibrary.License;
using EMailLibrary.Util;
using MimeKit;
using Xunit;
using Zaltenor.Mail;
using Zaltenor.MV.Mail;

namespace Zaltenor.Mail.Tests
{
    public class MailViewTests : IDisposable
    {
        const string Enron = "enron.pst", Ost = "pstextractortest@outlook.com.ost", OstPdf = "pstextractortestpdf@outlook.com.ost";
        const string Personal = "/Top of Personal Folders/lokay-m/MLOKAY (Non-Privileged)/Personal";
        const string Jpg = "primoz-roglic-of-slovenia-and-team-jumbo-visma-red-leader-news-photo-1628610563.jpg";
        readonly string dir = Path.Combine(Path.GetTempPath(), "mailview-" + Guid.NewGuid().ToString("N"));

        public MailViewTests()
        {
            LicenseManager.licensed = true;
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Goes four folders up from the test binaries to the shared testdata folder.
        /// </summary>
        static string Sample(string name) => Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../testdata/package/example/testdata", name));

        static List<MailHeader> Collect(string path)
        {
            var list = new List<MailHeader>();
            MailManagerReplacementHelper.CollectHeaders(new[] { path }, list);
            return list;
        }

        /// <summary>
        /// First throws when no header has that subject, so a renamed sample fails here.
        /// </summary>
        static MessageMailItem Item(string file, string subject) => new MessageMailItem(Collect(Sample(file)).First(h => h.Subject == subject));

        string Out(string name) => Path.Combine(dir, name);

        // An .eml with an HTML body holding an inline image and a PDF attachment.
        string Eml()
        {
            // Setting both TextBody and HtmlBody gives the message a plain and an HTML body. The
            // image is a linked resource whose ContentId matches the cid: reference in the HTML.
            var builder = new BodyBuilder { TextBody = "plain text" };
            var image = builder.LinkedResources.Add("dot.png", new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2 });
            image.ContentId = "dot@x";
            builder.HtmlBody = "<html><body><p>Hello <b>eml</b></p><img src=\"cid:dot@x\"></body></html>";
            builder.Attachments.Add("report.pdf", new byte[] { 0x25, 0x50, 0x44, 0x46, 0, 9 });
            var mime = new MimeMessage { Subject = "eml subject", Body = builder.ToMessageBody() };
            mime.From.Add(new MailboxAddress("Ann Sender", "ann@example.com"));
            mime.To.Add(new MailboxAddress("Bob", "bob@example.com"));
            string path = Out("in.eml");
            mime.WriteTo(path);
            return path;
        }

        [Fact]
        public void CollectHeaders_ListsAFolderAndChosenEntries()
        {
            // FOLDER_MARKER splits the file path from the internal folder, so only that folder is
            // read, as the InternalPath check below confirms.
            var headers = Collect(Sample(Enron) + MailHelper.FOLDER_MARKER + Personal);
            var quickie = headers.Single(h => h.Subject == "Quickie");
            Assert.StartsWith("Jim Lokay", quickie.From.Name);
            // SubmitTime is turned into UTC before it is compared.
            Assert.Equal(new DateTime(2001, 4, 17, 14, 30, 26), quickie.SubmitTime.ToUniversalTime());
            Assert.All(headers, h => Assert.Equal(Personal, h.InternalPath));
            // PackAddressesToString joins the recipient addresses with '+'.
            Assert.Equal("hans_kast@kindermorgan.com+michelle.lokay@enron.com", headers.Single(h => h.Subject == "TRIP INFO").To.PackAddressesToString());

            // Links of one file are grouped and read by entry id.
            var chosen = new List<MailHeader>();
            // Headers passed back as links are read again; the result is the count, and the order
            // of the first two is kept.
            Assert.Equal(2, MailManagerReplacementHelper.CollectHeaders(headers.Take(2).Cast<MailLink>(), chosen));
            Assert.Equal(headers.Take(2).Select(h => h.Subject), chosen.Select(h => h.Subject));
        }

        [Fact]
        public void CollectList_LinkToAnEntryKeepsAWholeFileLoadingAll()
        {
            var list = new Zaltenor.Mail.Classes.CollectList();
            // A header without EntryId stands for the whole file.
            list.Add(new MailHeader { SourcePath = "a.pst", SourceFormat = MailFileFormat.PST });
            list.Add(new MailHeader { SourcePath = "a.pst", SourceFormat = MailFileFormat.PST, EntryId = "1" });

            // The entry link for the same file is merged into one entry that still has LoadAll
            // set.
            Assert.True(Assert.Single(list).LoadAll);
        }

        static MailHeader Header(string subject) => new MailHeader
        {
            Subject = subject,
            From = new MailAddress("Ann Sender", "ann@example.com", MailAddressType.SMTP),
            To = new MailAddresses { new MailAddress("Bob", "bob@example.com", MailAddressType.SMTP) },
            DeliveryTime = new DateTime(2001, 4, 17, 14, 30, 26, DateTimeKind.Utc),
            HasAttachments = true,
            SourcePath = "/mail/in box.pst",
            SourceFormat = MailFileFormat.PST,
        };

        [Fact]
        public void PackHeaderToString_ReadsBack()
        {
            var back = MailHeader.UnpackHeaderFromString(Header("Hello world").PackHeaderToString(), null);

            Assert.Equal("Hello world", back.Subject);
            Assert.Equal("Ann Sender <ann@example.com>", back.From.ToString());
            Assert.Equal("Bob <bob@example.com>", back.To.ToString());
            // DeliveryTime was set with DateTimeKind.Utc, so the unpacked UTC value equals it
            // unchanged.
            Assert.Equal(new DateTime(2001, 4, 17, 14, 30, 26), back.DeliveryTimeUTC);
            Assert.True(back.HasAttachments);
            // The space in the path must survive packing.
            Assert.Equal("/mail/in box.pst", back.SourcePath);
            Assert.Equal(MailFileFormat.PST, back.SourceFormat);
        }

        [Fact]
        public void PackHeadersToString_ReadsBackEachHeader()
        {
            var back = MailHeader.UnpackHeadersFromString(MailHeader.PackHeadersToString(new[] { Header("one"), Header("two") }), null);

            Assert.Equal(new[] { "one", "two" }, back.Select(h => h.Subject));
        }

        [Theory]
        [InlineData("Doe, John", "john@example.com", MailAddressType.SMTP)]
        [InlineData("Exchange User", null, MailAddressType.OTHER)]
        [InlineData("Doe, John", "", MailAddressType.SMTP)]
        public void MailAddresses_PackToStringReadsBack(string name, string address, MailAddressType type)
        {
            // A second entry after the tested one checks that the separator still splits
            // correctly.
            var list = new MailAddresses { new MailAddress(name, address, type), new MailAddress("Bob", "bob@example.com", MailAddressType.SMTP) };
            var back = MailAddresses.UnpackFromString(list.PackToString());

            Assert.Equal(new[] { name, "Bob" }, back.Select(a => a.Name));
            Assert.Equal(new[] { address, "bob@example.com" }, back.Select(a => a.Address));
            Assert.Equal(type, back[0].Type);
        }

        [Fact]
        public void PackNamesToString_WithoutADisplayName()
        {
            var list = new MailAddresses { new MailAddress("Ann", "ann@example.com", MailAddressType.SMTP), new MailAddress(null, "bob@example.com", MailAddressType.SMTP) };

            // A missing display name packs as nothing after the '+', giving "Ann+".
            Assert.Equal("Ann+", list.PackNamesToString());
        }

        [Fact]
        public void FormatMessage_HtmlPageWithInlineImages()
        {
            var item = Item(OstPdf, "Welcome to your new Outlook.com account");
            // false asks for the HTML body rather than plain text; the result is the path of the
            // written page.
            string page = MailHTMLFormatter.FormatMessage(item, false, "yyyy-MM-dd HH:mm", null);
            string html = File.ReadAllText(page);

            Assert.Contains("Welcome to your new Outlook.com account", html);
            Assert.Contains("Outlook.com", html);
            // Images are written to an attachments folder next to the page.
            var images = Directory.GetFiles(Path.Combine(Path.GetDirectoryName(page), "attachments"));
            // Ten of the eleven images are referenced by the body (landing-winstore.png is not).
            Assert.Equal(10, images.Length);
            foreach (string image in images)
                Assert.Contains("src=\"attachments/" + Path.GetFileName(image) + "\"", html);
            // Every cid: reference must be rewritten to a file link.
            Assert.DoesNotContain("cid:", html);
        }

        [Theory]
        [InlineData(Enron, "Quickie", false, "<pre")]
        [InlineData(OstPdf, "Thanksgiving Day", false, "</p>")]
        [InlineData(Ost, "test, no attachment", true, "<pre")]
        public void FormatMessage_TemplatePage(string file, string subject, bool plain, string body)
        {
            var item = Item(file, subject);
            // With "Verdana" as the font, the page must state it; no %% text may be left in the
            // page.
            string html = File.ReadAllText(MailHTMLFormatter.FormatMessage(item, plain, "yyyy-MM-dd", "Verdana"));

            Assert.Contains("<title>" + subject + "</title>", html);
            Assert.Contains(body, html);
            Assert.Contains("font-family: Verdana", html);
            Assert.DoesNotContain("%%", html);
        }

        [Fact]
        public void HeaderPage_ListsAttachments()
        {
            var item = Item(Ost, "text, jpg, pdf attachments");
            string path = Out("header.html");
            // Save writes the Printable layout to a file, while Generate returns the Visible
            // layout as a string.
            MailHTMLHeader.Save(item, MailHTMLConfiguration.Printable, path, "yyyy-MM-dd");
            string printable = File.ReadAllText(path);
            string visible = MailHTMLHeader.Generate(item, MailHTMLConfiguration.Visible, "yyyy-MM-dd");

            foreach (string name in new[] { "Clinometer Usage.pdf", Jpg, "text.txt" })
                Assert.Contains(name, printable);
            Assert.Contains("text, jpg, pdf attachments", printable);
            // In the Visible layout each attachment is shown as a link with an image.
            Assert.Contains("<a href=\"2\"> <img src=\"", visible);
            Assert.Contains("mailto:epfromer@gmail.com", visible);
            Assert.DoesNotContain("%%", printable + visible);
        }

        [Fact]
        public void SaveToEML_RebuildsAPstMessage()
        {
            var item = Item(Ost, "text, jpg, pdf attachments");
            item.SaveToEML(Out("out.eml"));
            var mime = MimeMessage.Load(Out("out.eml"));

            Assert.Equal("text, jpg, pdf attachments", mime.Subject);
            Assert.Equal("pstextractortest@outlook.com", mime.To.Mailboxes.Single().Address);
            // Attachment file names must keep their order in the rebuilt message.
            Assert.Equal(new[] { "Clinometer Usage.pdf", Jpg, "text.txt" }, mime.Attachments.Select(a => a.ContentDisposition.FileName));
            var jpg = (MimePart)mime.Attachments.ElementAt(1);
            var bytes = new MemoryStream();
            jpg.Content.DecodeTo(bytes);
            // The second attachment is decoded and compared byte for byte with the reference file.
            Assert.Equal(File.ReadAllBytes(Sample("attachments/" + Jpg)), bytes.ToArray());
        }

        [Fact]
        public void SaveToEML_CopiesAnEml()
        {
            string eml = Eml();
            var item = new MessageMailItem(Collect(eml).Single());
            item.SaveToEML(Out("copy.eml"));
            // An .eml source must be copied byte for byte.
            Assert.Equal(File.ReadAllBytes(eml), File.ReadAllBytes(Out("copy.eml")));
        }

        [Fact]
        public void SaveAttachment_WritesItsBytes()
        {
            var item = Item(Ost, "text, jpg, pdf attachments");
            for (int i = 0; i < item.AttachmentCount; i++)
            {
                string name = item.GetAttachmentFileName(i);
                // Each attachment is saved under its own reported file name and compared with the
                // reference file of that name.
                item.SaveAttachment(i, Out(name));
                Assert.Equal(File.ReadAllBytes(Sample("attachments/" + name)), File.ReadAllBytes(Out(name)));
            }
        }

        [Theory]
        [InlineData(Ost, "test, no attachment", "<html")]
        [InlineData(OstPdf, "Thanksgiving Day", "{\\rtf1")]
        [InlineData(Enron, "Quickie", "One morning Dick Cheney")]
        public void SaveBody_WritesHtmlRtfOrText(string file, string subject, string start)
        {
            Item(file, subject).SaveBody(Out("body"));
            // Leading whitespace is ignored. The three cases expect an HTML, an RTF and a
            // plain-text body.
            Assert.StartsWith(start, File.ReadAllText(Out("body")).TrimStart());
        }

        [Theory]
        [InlineData(Enron, "RE:FIESTA", "Michelle.Lokay@ENRON.com", "Bring bathing suits")]
        [InlineData(null, "eml subject", "bob@example.com", "Hello eml")]
        public void Save_AsMsgReadsBack(string file, string subject, string to, string body)
        {
            // A null file selects the generated .eml instead of a sample.
            var item = file == null ? new MessageMailItem(Collect(Eml()).Single()) : Item(file, subject);
            item.Save(Out("out.msg"));
            // The saved .msg is collected again, so its header must report the MSG format.
            var back = new MessageMailItem(Collect(Out("out.msg")).Single());
            // MsgReader reads the file on its own, so the recipients are checked outside this
            // code's reader.
            using var saved = new MsgReader.Outlook.Storage.Message(Out("out.msg"));

            Assert.Equal(subject, back.Header.Subject);
            Assert.Equal(MailFileFormat.MSG, back.Header.SourceFormat);
            Assert.Equal(to, item.Header.To.PackAddressesToString());
            Assert.Equal(to, back.Header.To.PackAddressesToString());
            // Recipient emails are joined with '+' to match PackAddressesToString.
            Assert.Equal(to, string.Join("+", saved.Recipients.Select(r => r.Email)));
            Assert.Contains(body, back.BodyAsPlainText);
            Assert.Equal(item.AttachmentCount, back.AttachmentCount);
            // Index 0 means both items need at least one attachment.
            Assert.Equal(item.GetAttachmentFileName(0), back.GetAttachmentFileName(0));
        }

        [Fact]
        public void Properties_OneGroupPerRecipient()
        {
            var item = Item(Enron, "GOOD JOB!");
            // Properties with MAPITag 0x0C000000 head the groups. Members are properties whose
            // ParentId falls in [0x0C000000, 0x37000000).
            var groups = item.Properties.Where(p => p.MAPITag == 0x0C000000).Select(p => p.Id).ToList();
            var members = item.Properties.Where(p => p.ParentId >= 0x0C000000 && p.ParentId < 0x37000000).Select(p => p.ParentId).Distinct();

            // Four group ids, each one more than the last, starting at the tag value.
            Assert.Equal(new[] { 0x0C000000, 0x0C000001, 0x0C000002, 0x0C000003 }, groups);
            // Distinct keeps first-seen order, so the members must point at exactly these groups,
            // in this order.
            Assert.Equal(groups, members);
        }

        [Fact]
        public void BodyAsPlainText_OfHtmlAndRtf()
        {
            // NativeBody 2 with an RtfBody makes BodyAsPlainText convert the RTF. The font table
            // and control words must go, and \par must become a line break.
            var rtfMessage = new EMailLibrary.PST.Messaging.Message { NativeBody = 2, RtfBody = @"{\rtf1\ansi{\fonttbl\f0 Arial;}\f0 Hello \b rtf\b0\par second line}" };
            string rtf = new MessageMailItem(new MailHeader { Tag = rtfMessage }).BodyAsPlainText;
            string html = Item(Ost, "test, no attachment").BodyAsPlainText;

            Assert.Matches(@"^\s*Hello rtf\s+second line\s*$", rtf);
            // The HTML body's link must come out as its text followed by the target in angle
            // brackets.
            Assert.Matches(@"^\s*Sent from Mail<https://go.microsoft.com/fwlink/\?LinkId=550986> for Windows\s*$", html);
        }
    }
}
