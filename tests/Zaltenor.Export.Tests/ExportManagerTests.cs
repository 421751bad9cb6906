using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using App.Strings;
using EMailLibrary.License;
using EMailLibrary.Util;
using ICSharpCode.SharpZipLib.Zip;
using ZipFile = ICSharpCode.SharpZipLib.Zip.ZipFile;
using Xunit;
using Zaltenor.Mail;
using Zaltenor.MV.Mail;

// The export's stop flags and the reader pool are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zaltenor.Export.Tests
{
    public class ExportManagerTests : IDisposable
    {
        static readonly string Pst = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../testdata/package/example/testdata/enron.pst"));
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string output;

        public ExportManagerTests()
        {
            LicenseManager.licensed = true;
            output = Path.Combine(dir, "out");
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        internal static List<IMailItem> Items(int count)
        {
            var root = MailReaderManager.Instance.GetFolder(Pst, "/");
            return MailReaderManager.Instance.ReadMessages(Pst, root, true).Take(count).Select(m => (IMailItem)new MessageMailItem(m, Pst)).ToList();
        }

        ExportProfile Profile(string format, ExportProfile.epStore store)
        {
            var profile = ExportManager.CreateDefaultProfile();
            profile.Format = format;
            profile.Store = store;
            profile.MiscProperties["StopOnError"].Value = "False";
            profile.MiscProperties["CopyFailedTo"].Value = Path.Combine(dir, "failed");
            return profile;
        }

        /// <summary>
        /// The exported files by their path under the output, from the folder or the zip.
        /// </summary>
        Dictionary<string, byte[]> Exported(ExportProfile.epStore store)
        {
            if (store == ExportProfile.epStore.Folder)
            {
                return Directory.GetFiles(output, "*", SearchOption.AllDirectories).ToDictionary(f => f.Substring(output.Length + 1), File.ReadAllBytes);
            }
            using (var zip = new ZipArchive(File.OpenRead(Path.Combine(output, "Export.zip"))))
            {
                return zip.Entries.ToDictionary(e => e.FullName.Replace('/', Path.DirectorySeparatorChar), e =>
                {
                    using (var s = e.Open())
                    using (var m = new MemoryStream())
                    {
                        s.CopyTo(m);
                        return m.ToArray();
                    }
                });
            }
        }

        /// <summary>
        /// The item's folder in the mail file, with spaces replaced as the default profile says.
        /// </summary>
        static string GroupingFolder(IMailItem item)
        {
            return Path.Combine(item.Header.InternalPath.Replace(' ', '_').Split('/').Where(s => s.Length > 0).ToArray());
        }

        [Theory]
        [InlineData("TXT", ExportProfile.epStore.Folder)]
        [InlineData("TXT", ExportProfile.epStore.Zip)]
        [InlineData("Source format", ExportProfile.epStore.Folder)]
        [InlineData("Source format", ExportProfile.epStore.Zip)]
        public void ExportsEachItemIntoItsGroupingFolder(string format, ExportProfile.epStore store)
        {
            var items = Items(6);
            var manager = new ExportManager(exportThreadsCount: 3) { OutputDir = output };
            int steps = 0;
            manager.ExportProgress += (s, e) => steps = Math.Max(steps, e.Status.Step);

            manager.DoExport(items, Profile(format, store));

            var files = Exported(store);
            Assert.Equal(items.Count, files.Count);
            Assert.Equal(items.Count, steps);
            Assert.Equal(items.Select(GroupingFolder).OrderBy(f => f), files.Keys.Select(Path.GetDirectoryName).OrderBy(f => f));
            foreach (var item in items)
            {
                if (format == "TXT")
                {
                    string header = "Subject: " + item.Header.Subject + Environment.NewLine + "From: " + item.Header.From + Environment.NewLine;
                    string body = item.BodyAsPlainText.Trim().Split('\n')[0].Trim();
                    string sent = "Sent: " + item.Header.SubmitTime.ToString("MM/dd/yyyy HH:mm:ss") + Environment.NewLine;
                    Assert.Contains(files.Values.Select(b => Encoding.UTF8.GetString(b).TrimStart('\uFEFF')), t => t.StartsWith(header) && t.Contains(sent) && t.Contains(body));
                }
                else
                {
                    Assert.Contains(files, f => f.Key.EndsWith(".msg") && new MsgReader.Outlook.Storage.Message(new MemoryStream(f.Value)).Subject == item.Header.Subject);
                }
            }
        }

        [Fact]
        public void ZipPasswordEncryptsEachEntryAndLevelNoneStoresIt()
        {
            var items = Items(3);
            var profile = Profile("TXT", ExportProfile.epStore.Zip);
            profile.StoreProperties[StringTable.GetString88()].Value = "pw";
            profile.StoreProperties[StringTable.GetString83()].Value = StringTable.GetString84();

            new ExportManager { OutputDir = output }.DoExport(items, profile);

            using (var zip = new ZipFile(Path.Combine(output, "Export.zip")) { Password = "pw" })
            {
                Assert.Equal(items.Count, zip.Count);
                Assert.All(zip.Cast<ZipEntry>(), e =>
                {
                    Assert.True(e.IsCrypted);
                    Assert.Equal(CompressionMethod.Stored, e.CompressionMethod);
                    Assert.StartsWith("Subject: ", new StreamReader(zip.GetInputStream(e)).ReadToEnd());
                });
            }
        }

        [Fact]
        public void FailedItemGoesToTheFailLogAndTheOthersAreExported()
        {
            var items = Items(3);
            var broken = new MessageMailItem(new MailHeader { Subject = "broken item", SourcePath = Path.Combine(dir, "missing.pst"), SourceFormat = MailFileFormat.PST, InternalPath = "Inbox", Tag = items[0].Header.Tag });
            items.Insert(1, broken);

            new ExportManager(exportThreadsCount: 2) { OutputDir = output }.DoExport(items, Profile("Source format", ExportProfile.epStore.Folder));

            Assert.Equal(3, Exported(ExportProfile.epStore.Folder).Count);
            string log = File.ReadAllText(Path.Combine(dir, "failed", "ExportErrors.log"), Encoding.Unicode);
            Assert.Contains("Subject: broken item", log);
            Assert.Contains("missing.pst", log);
        }

        [Fact]
        public void AnItemWhoseFileCannotBeCreatedGoesToTheFailLog()
        {
            var profile = Profile("TXT", ExportProfile.epStore.Folder);
            new ExportManager(exportThreadsCount: 2) { OutputDir = output }.DoExport(Items(3), profile);
            string blocked = Path.Combine(output, Exported(ExportProfile.epStore.Folder).Keys.First());
            Directory.Delete(output, true);
            Directory.CreateDirectory(blocked);

            new ExportManager(exportThreadsCount: 2) { OutputDir = output }.DoExport(Items(3), profile);

            Assert.Equal(2, Exported(ExportProfile.epStore.Folder).Count);
            Assert.Contains(blocked, File.ReadAllText(Path.Combine(dir, "failed", "ExportErrors.log"), Encoding.Unicode));
        }

        [Fact]
        public void AnAttachmentFolderThatCannotBeCreatedFailsOnlyItsItem()
        {
            var profile = Profile("TXT", ExportProfile.epStore.Folder);
            profile.AttachmentPolicy = ExportAttachmentAction.Save;
            new ExportManager(exportThreadsCount: 1) { OutputDir = output }.DoExport(Items(5), profile);
            string blocked = Directory.GetDirectories(output, "*_attachments", SearchOption.AllDirectories).First();
            var others = Exported(ExportProfile.epStore.Folder).Keys.Where(f => !Path.Combine(output, f).StartsWith(blocked)).Append(blocked.Substring(output.Length + 1));
            Directory.Delete(output, true);
            Directory.CreateDirectory(Path.GetDirectoryName(blocked));
            File.WriteAllText(blocked, "mine");

            new ExportManager(exportThreadsCount: 1) { OutputDir = output }.DoExport(Items(5), profile);

            Assert.Equal(others.OrderBy(f => f), Exported(ExportProfile.epStore.Folder).Keys.OrderBy(f => f));
            Assert.Equal("mine", File.ReadAllText(blocked));
            Assert.Contains(blocked, File.ReadAllText(Path.Combine(dir, "failed", "ExportErrors.log"), Encoding.Unicode));
        }

        [Fact]
        public void StopEndsTheExport()
        {
            var items = Items(8);
            var manager = new ExportManager(exportThreadsCount: 1) { OutputDir = output };
            manager.ExportProgress += (s, e) =>
            {
                if (e.Status.Step == 2)
                {
                    manager.StopExport(s, EventArgs.Empty);
                }
            };

            manager.DoExport(items, Profile("TXT", ExportProfile.epStore.Folder));

            Assert.Equal(2, Exported(ExportProfile.epStore.Folder).Count);
        }
    }
}
