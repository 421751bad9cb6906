/*
 * Reads the two sample mail files through ReaderFactory and checks the results end to end. The
 * checks cover the reader type chosen for each file, the folder tree and case-insensitive path
 * lookup, and message fields and recipients. They also cover lookups by entry ID, attachments
 * written from the file or from a linked path, saving as .msg, and MailReaderManager. xUnit builds
 * a new class instance for each test, so the constructor sets the licence flag again before every
 * test, after the licence test has cleared it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EMailLibrary.License;
using EMailLibrary.PST.Messaging;
using EMailLibrary.PST.Readers;
using EMailLibrary.Util;
using Xunit;

// LicenseManager.licensed is static and the licence test turns it off for a moment.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EMailLibrary.Tests
{
    public class PSTReaderTests
    {
        private const string Ost = "pstextractortest@outlook.com.ost";
        /// <summary>
        /// A folder deep in the .pst sample, named by its path under the root without a leading
        /// slash, as GetFolder takes it.
        /// </summary>
        private const string TWFolder = "Top of Personal Folders/lokay-m/MLOKAY (Non-Privileged)/TW-Commercial Group";

        public PSTReaderTests()
        {
            LicenseManager.licensed = true;
        }

        [Fact]
        public void GetReaderWithoutLicenceThrowsTheLicenceException()
        {
            LicenseManager.licensed = false;
            // With the flag off, GetReader fails with a plain Exception whose message is checked
            // word for word.
            var ex = Assert.Throws<Exception>(() => ReaderFactory.GetReader(Samples.Path("enron.pst")));
            Assert.Equal("EMail library license verification failed.", ex.Message);
        }

        /// <summary>
        /// Each row lists, separated by semicolons, folder paths that the file's tree must hold.
        /// </summary>
        [Theory]
        [InlineData("enron.pst", typeof(ReaderUnicode), "Top of Personal Folders;Top of Personal Folders/Deleted Items;Top of Personal Folders/lokay-m;Top of Personal Folders/lokay-m/MLOKAY (Non-Privileged);" + TWFolder + ";Top of Personal Folders/lokay-m/MLOKAY (Non-Privileged)/Systems;Top of Personal Folders/lokay-m/MLOKAY (Non-Privileged)/Sent Items;Top of Personal Folders/lokay-m/MLOKAY (Non-Privileged)/Personal;Search Root")]
        [InlineData(Ost, typeof(ReaderUnicode2013), "Root - Public;Root - Public/IPM_SUBTREE;Root - Mailbox;Root - Mailbox/IPM_SUBTREE;Root - Mailbox/IPM_SUBTREE/Inbox;Root - Mailbox/IPM_SUBTREE/Sent Items;Root - Mailbox/IPM_SUBTREE/Calendar/United States holidays")]
        public void FolderTreeHasTheFilesFolders(string file, Type readerType, string paths)
        {
            using var reader = ReaderFactory.GetReader(Samples.Path(file));
            Assert.IsType(readerType, reader);
            // Walk lists every folder below the root but not the root itself; their Path values
            // start with "/", hence the slash added below.
            var all = Walk(reader.RootFolder).Select(f => f.Path).ToList();
            foreach (var path in paths.Split(';'))
            {
                Assert.Contains("/" + path, all);
                // The path is upper-cased, so the lookup must ignore case: "ROOT -
                // MAILBOX/IPM_SUBTREE/INBOX" still gives the folder named "Inbox".
                Assert.Equal(path.Split('/').Last(), reader.GetFolder(path.ToUpper()).Name);
            }
            // Search folders are left out of the tree.
            Assert.DoesNotContain(all, p => p.EndsWith("SPAM Search Folder 2") || p.EndsWith("Finder/Reminders"));
            // An unknown last segment and an unknown first segment both give null rather than an
            // exception.
            Assert.Null(reader.GetFolder(paths.Split(';')[0] + "/no such folder"));
            Assert.Null(reader.GetFolder("no such folder/" + paths.Split(';')[0]));
        }

        [Fact]
        public void MessagesCarrySubjectSenderRecipientsAndBody()
        {
            using var reader = ReaderFactory.GetReader(Samples.Path("enron.pst"));
            var folder = reader.GetFolder(TWFolder);
            var messages = reader.ReadMessages(folder).ToList();
            // Reading without subfolders yields exactly as many messages as the folder's
            // ItemsCount.
            Assert.Equal(folder.ItemsCount, messages.Count);
            var msg = messages.Single(m => m.Subject == "West Texas Capacity");
            Assert.Equal("dlsmith@pplweb.com", msg.FromName);
            Assert.Equal(new[] { "michelle.lokay@enron.com" }, msg.To.Select(r => r.EmailAddress));
            // Cc recipients are taken from the full Recipients list by type, in stored order.
            Assert.Equal(new[] { "jacammarano@pplweb.com", "baveety@pplweb.com" }, msg.Recipients.Where(r => r.RecipientType == RecipientType.Cc).Select(r => r.DisplayName));
            Assert.Contains("West Texas", msg.Body);
            Assert.Equal(BodyFormat.Plain, msg.BodyFormat);

            // Entry IDs lead back to the same message and folder.
            Assert.Equal(msg.Subject, reader.ReadMessage(msg.EntryID).Subject);
            // Reading by the folder's EntryID gives the same messages in the same order.
            Assert.Equal(messages.Select(m => m.Subject), reader.ReadMessages(folder.EntryID).Select(m => m.Subject));
            // With true, messages of subfolders are included, so the parent yields more than this
            // one folder holds.
            Assert.True(reader.ReadMessages(reader.GetFolder("Top of Personal Folders/lokay-m"), true).Count() > messages.Count);
        }

        [Fact]
        public void OstAttachmentsAreWrittenAsStoredAndMessageSavesAsMsg()
        {
            using var reader = ReaderFactory.GetReader(Samples.Path(Ost));
            var msg = reader.ReadMessages(reader.GetFolder("Root - Mailbox/IPM_SUBTREE/Sent Items"))
                .Single(m => m.Subject == "meeting with attachments (jpg, pdf, text)");
            Assert.Contains("<html", msg.HTMLBody);
            // PidTagAttachRendering (0x3709) lies in each attachment's own subnode tree.
            Assert.All(msg.Attachments, a => Assert.NotEmpty((byte[])a.Properties[(PST.LTP.Structs.PropertyID)0x3709]));
            // Each attachment is written to its own memory stream; the buffers are later compared
            // without regard to order.
            var written = msg.Attachments.Select(a =>
            {
                var ms = new MemoryStream();
                reader.WriteAttachment(a, ms);
                return ms.ToArray();
            }).ToList();
            // The three expected files are kept in an attachments folder beside the sample.
            var expected = Directory.GetFiles(Path.Combine(Path.GetDirectoryName(Samples.Path(Ost)), "attachments"));
            Assert.Equal(3, expected.Length);
            foreach (var file in expected)
                Assert.Contains(written, w => w.SequenceEqual(File.ReadAllBytes(file)));

            // A fresh temp name per run; the finally block deletes the file even when an assertion
            // fails.
            string msgPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".msg");
            try
            {
                reader.SaveMessage(msg, msgPath);
                // The saved file is read back with the MsgReader library, so the checks go through
                // a separate .msg parser.
                using var saved = new MsgReader.Outlook.Storage.Message(msgPath);
                Assert.Equal(msg.Subject, saved.Subject);
                Assert.Equal(new[] { "epfromer@gmail.com" }, saved.Recipients.Select(r => r.Email));
                Assert.Equal(3, saved.Attachments.Count);
                Assert.Equal(MsgReader.Outlook.MessageImportance.Normal, saved.Importance);
            }
            finally
            {
                File.Delete(msgPath);
            }
        }

        [Fact]
        public void ByReferenceAttachmentIsCopiedFromItsFile()
        {
            using var reader = ReaderFactory.GetReader(Samples.Path(Ost));
            string linked = Directory.GetFiles(Path.Combine(Path.GetDirectoryName(Samples.Path(Ost)), "attachments"), "*.txt").Single();
            // The attachment is built by hand; with the by-reference method the reader copies the
            // bytes found at AttachLongPathname.
            var att = new Attachment { AttachMethodValue = (int)AttachMethod.ATTACH_BY_REFERENCE, AttachLongPathname = linked };
            var ms = new MemoryStream();
            reader.WriteAttachment(att, ms);
            Assert.Equal(File.ReadAllBytes(linked), ms.ToArray());
            att.AttachLongPathname = linked + ".missing";
            // A path that does not exist makes WriteAttachment throw ArgumentException.
            Assert.Throws<ArgumentException>(() => reader.WriteAttachment(att, new MemoryStream()));
        }

        [Fact]
        public void MailReaderManagerGivesTheSameFolderAndMessagesByPath()
        {
            string path = Samples.Path(Ost);
            // MailReaderManager.Instance is shared by the process and takes the file path on each
            // call; its results are compared with those of a reader opened directly.
            var folder = MailReaderManager.Instance.GetFolder(path, "Root - Mailbox/IPM_SUBTREE/Inbox");
            Assert.Equal("Inbox", folder.Name);
            using var reader = ReaderFactory.GetReader(path);
            var expected = reader.ReadMessages(reader.GetFolder("Root - Mailbox/IPM_SUBTREE/Inbox")).Select(m => m.Subject).ToList();
            Assert.Equal(10, expected.Count);
            Assert.Equal(expected, MailReaderManager.Instance.ReadMessages(path, folder).Select(m => m.Subject).ToList());
            // Reading by the folder object or by its EntryID gives the same ten subjects in order.
            Assert.Equal(expected, MailReaderManager.Instance.ReadMessages(path, folder.EntryID).Select(m => m.Subject).ToList());
        }

        private static IEnumerable<Folder> Walk(Folder folder)
        {
            // Depth-first, with each folder listed before its descendants; a folder whose
            // SubFolders is null is treated as a leaf.
            return (folder.SubFolders ?? Enumerable.Empty<Folder>()).SelectMany(f => new[] { f }.Concat(Walk(f)));
        }
    }
}
