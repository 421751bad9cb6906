/*
 * Builds small OLM archives, which are zip files of per-message XML, and reads them through
 * ReaderFactory. MakeOlm writes each message entry at a path under an account's message folders,
 * adds one shared attachment entry and a Categories.xml, and closes the archive before the reader
 * opens it. The tests check the folder tree built from the entry paths, the address lists, both
 * bodies, times, read flags, the attachment bytes, lookups by entry ID and saving as .msg. They
 * also check that one broken XML entry is recorded on its message without stopping the rest. Every
 * test instance gets its own temp folder, created in the constructor and deleted with its contents
 * in Dispose.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using EMailLibrary.License;
using EMailLibrary.PST.Messaging;
using EMailLibrary.PST.Readers;
using Xunit;

namespace EMailLibrary.Tests
{
    public class ReaderOLMTests : IDisposable
    {
        const string Inbox = "Accounts/me@example.com/com.microsoft.__Messages/Inbox/";
        /// <summary>
        /// Messages point at this entry through their OPFAttachmentURL attribute, while the shown
        /// name comes from OPFAttachmentName.
        /// </summary>
        const string AttachmentEntry = Inbox + "com.microsoft.__Attachments/report.pdf_0123";
        /// <summary>
        /// 3000 bytes of i * 7 cut to a byte: i = 40 gives 280, which is stored as 24. A wrong
        /// offset or length therefore shows in the comparison.
        /// </summary>
        static readonly byte[] AttachmentData = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
        /// <summary>
        /// The N format gives 32 hex digits without hyphens, so each instance has its own folder.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "olm-" + Guid.NewGuid().ToString("N"));

        public ReaderOLMTests()
        {
            LicenseManager.licensed = true;
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Takes names and addresses in pairs, so nameAddress must have an even length; the name
        /// fills OPFContactEmailAddressName ({0}) and the address fills
        /// OPFContactEmailAddressAddress ({1}).
        /// </summary>
        static string Addresses(string element, params string[] nameAddress)
        {
            var sb = new StringBuilder("<" + element + ">");
            for (int i = 0; i < nameAddress.Length; i += 2)
                sb.AppendFormat("<emailAddress OPFContactEmailAddressAddress=\"{1}\" OPFContactEmailAddressName=\"{0}\" OPFContactEmailAddressType=\"0\"/>", nameAddress[i], nameAddress[i + 1]);
            return sb.Append("</" + element + ">").ToString();
        }

        /// <summary>
        /// Wraps one email in an emails root; the subject is inserted unescaped, so it must be
        /// valid XML text.
        /// </summary>
        static string MessageXml(string subject, string inner)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<emails><email>"
                + "<OPFMessageCopySubject xml:space=\"preserve\">" + subject + "</OPFMessageCopySubject>"
                + inner + "</email></emails>";
        }

        /// <summary>
        /// Always writes test.olm in the test folder, so each test builds one archive; the
        /// attachment entry and Categories.xml are added whatever the messages are.
        /// </summary>
        string MakeOlm(params (string name, string xml)[] messages)
        {
            string path = Path.Combine(_dir, "test.olm");
            // Disposing the ZipArchive writes the central directory, so the file is complete only
            // after this block ends.
            using (var zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            {
                foreach (var m in messages)
                    using (var w = new StreamWriter(zip.CreateEntry(m.name).Open()))
                        w.Write(m.xml);
                using (var s = zip.CreateEntry(AttachmentEntry).Open())
                    s.Write(AttachmentData, 0, AttachmentData.Length);
                using (var w = new StreamWriter(zip.CreateEntry("Categories.xml").Open()))
                    w.Write("<categories/>");
            }
            return path;
        }

        [Fact]
        public void ReadsFoldersMessagesAttachmentAndSavesMsg()
        {
            // The first message fills every address list, both times, the read flag, both bodies
            // and one attachment; its HTML body is entity-escaped text that the reader must
            // unescape.
            string first = MessageXml("Quarterly report",
                Addresses("OPFMessageCopyFromAddresses", "Alice", "alice@example.com")
                + Addresses("OPFMessageCopyToAddresses", "Bob", "bob@example.com", "Carol", "carol@example.com")
                + Addresses("OPFMessageCopyCCAddresses", "Dan", "dan@example.com")
                + Addresses("OPFMessageCopyBCCAddresses", "Eve", "eve@example.com")
                + "<OPFMessageCopySentTime>2024-03-05T09:15:00</OPFMessageCopySentTime>"
                + "<OPFMessageCopyReceivedTime>2024-03-05T09:16:30</OPFMessageCopyReceivedTime>"
                + "<OPFMessageGetIsRead>1</OPFMessageGetIsRead>"
                + "<OPFMessageCopyBody xml:space=\"preserve\">Numbers attached.\nAlice</OPFMessageCopyBody>"
                + "<OPFMessageCopyHTMLBody xml:space=\"preserve\">&lt;p&gt;Numbers attached.&lt;/p&gt;</OPFMessageCopyHTMLBody>"
                + "<OPFMessageCopyAttachmentList><messageAttachment OPFAttachmentContentExtension=\"pdf\" OPFAttachmentContentFileSize=\"3000\" OPFAttachmentContentType=\"application/pdf\" OPFAttachmentName=\"report.pdf\" OPFAttachmentURL=\"" + AttachmentEntry + "\"/></OPFMessageCopyAttachmentList>");
            // The second message uses the sender address instead of from addresses and has no
            // times, read flag or attachments, so it checks the defaults.
            string second = MessageXml("Kick-off",
                Addresses("OPFMessageCopySenderAddress", "Frank", "frank@example.com")
                + Addresses("OPFMessageCopyToAddresses", "Me", "me@example.com"));
            // Placing the second entry in Projects under Inbox makes a subfolder from the entry
            // path alone.
            string path = MakeOlm((Inbox + "message_00000.xml", first), (Inbox + "Projects/message_00001.xml", second));

            using (IReader reader = ReaderFactory.GetReader(path))
            {
                var account = Assert.Single(reader.RootFolder.SubFolders);
                Assert.Equal("me@example.com", account.Name);
                Folder inbox = reader.GetFolder("me@example.com/Inbox");
                Folder projects = Assert.Single(inbox.SubFolders);
                // Each folder counts only its own message, while TotalItemsCount on the root adds
                // up all descendants.
                Assert.Equal(new[] { 1, 1 }, new[] { inbox.ItemsCount, projects.ItemsCount });
                Assert.Equal(2, reader.RootFolder.TotalItemsCount);

                // Recursive reading yields Inbox's message before that of its subfolder.
                var messages = reader.ReadMessages(inbox, true).ToList();
                Assert.Equal(new[] { "Quarterly report", "Kick-off" }, messages.Select(m => m.Subject));
                Message msg = messages[0];
                Assert.Same(inbox, msg.Folder);
                // From joins the name and the address as "Name <address>".
                Assert.Equal("Alice <alice@example.com>", msg.From);
                Assert.Equal(new[] { "bob@example.com", "carol@example.com" }, msg.To.Select(r => r.SmtpAddress));
                Assert.Equal("Dan", Assert.Single(msg.CC).DisplayName);
                Assert.Equal("eve@example.com", Assert.Single(msg.BCC).EmailAddress);
                Assert.Equal("Numbers attached.\nAlice", msg.Body);
                Assert.Equal("<p>Numbers attached.</p>", msg.HTMLBody);
                // A time with no zone is read as UTC.
                Assert.Equal(new DateTime(2024, 3, 5, 9, 15, 0, DateTimeKind.Utc), msg.SubmittedTime);
                Assert.Equal(DateTimeKind.Utc, msg.DeliveryTime.Kind);
                Assert.True(msg.Read && msg.HasAttachments);
                Assert.Equal("Frank", messages[1].FromName);
                Assert.False(messages[1].Read || messages[1].HasAttachments);
                // With no sent time the value is DateTime.MinValue; with no read flag the message
                // counts as unread.
                Assert.Equal(DateTime.MinValue, messages[1].SubmittedTime);

                var att = Assert.Single(msg.Attachments);
                Assert.Equal("report.pdf", att.SafeAttachmentFileName);
                var ms = new MemoryStream();
                // The bytes come unchanged from the zip entry named by the attachment URL.
                reader.WriteAttachment(att, ms);
                Assert.Equal(AttachmentData, ms.ToArray());

                Message again = reader.ReadMessage(messages[1].EntryID);
                Assert.Equal("Kick-off", again.Subject);
                // The message found by entry ID carries its folder, whose Path begins at Root.
                Assert.Equal("Root/me@example.com/Inbox/Projects", again.Folder.Path);
                // Reading by the Inbox EntryID is not recursive, so only Inbox's own message comes
                // back.
                Assert.Equal("Quarterly report", reader.ReadMessages(inbox.EntryID).Single().Subject);

                string msgPath = Path.Combine(_dir, "saved.msg");
                reader.SaveMessage(msg, msgPath);
                using (var saved = new MsgReader.Outlook.Storage.Message(msgPath))
                {
                    Assert.Equal("Quarterly report", saved.Subject);
                    // Four recipients: two To, one CC and one BCC.
                    Assert.Equal(4, saved.Recipients.Count);
                    // SentOn is a DateTimeOffset; its UTC value must match the stored UTC time.
                    Assert.Equal(new DateTime(2024, 3, 5, 9, 15, 0), saved.SentOn.Value.UtcDateTime);
                    var savedAtt = (MsgReader.Outlook.Storage.Attachment)Assert.Single(saved.Attachments);
                    Assert.Equal("report.pdf", savedAtt.FileName);
                    Assert.Equal(AttachmentData, savedAtt.Data);
                }
            }
        }

        [Fact]
        public void BrokenMessageXmlIsRecordedAndReadingGoesOn()
        {
            // The first entry is cut off inside its subject element.
            string path = MakeOlm((Inbox + "message_00000.xml", "<emails><email><OPFMessageCopySubject>"),
                (Inbox + "message_00001.xml", MessageXml("Fine", "")));

            using (IReader reader = ReaderFactory.GetReader(path))
            {
                var messages = reader.ReadMessages(reader.GetFolder("me@example.com/Inbox")).ToList();
                // The broken entry still yields a message, flagged with HasErrors, and keeps its
                // place before the good one.
                Assert.Equal(2, messages.Count);
                Assert.True(messages[0].HasErrors);
                Assert.Equal("Fine", messages[1].Subject);
                Assert.False(messages[1].HasErrors);
            }
        }
    }
}
