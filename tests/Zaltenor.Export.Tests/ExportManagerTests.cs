/*
 * Runs ExportManager end to end on messages read from the .pst sample and checks what lands in the
 * output. Items loads the first messages through the shared MailReaderManager, and Profile builds
 * a default profile that logs failures instead of stopping. Exported reads back the files from the
 * output folder or from Export.zip. The failure tests first run an export to learn where a file
 * goes, then put a directory or file in that place so the second run fails there, and Answering
 * replies to any modal boxes the export raises. Every test works under its own random temp folder,
 * which Dispose removes with its contents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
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
        /// <summary>
        /// Resolved four levels up from the test binary's folder, so it depends on the depth of the
        /// build output.
        /// </summary>
        static readonly string Pst = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../testdata/package/example/testdata/enron.pst"));
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Exports go to an out folder below the test folder, beside the folder for failed copies.
        /// </summary>
        readonly string output;

        public ExportManagerTests()
        {
            // Set before every test, as xUnit makes a new instance for each one.
            LicenseManager.licensed = true;
            output = Path.Combine(dir, "out");
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        internal static List<IMailItem> Items(int count)
        {
            // Reads the whole tree recursively from the root; tests that export twice rely on the
            // same count giving the same items.
            var root = MailReaderManager.Instance.GetFolder(Pst, "/");
            return MailReaderManager.Instance.ReadMessages(Pst, root, true).Take(count).Select(m => (IMailItem)new MessageMailItem(m, Pst)).ToList();
        }

        ExportProfile Profile(string format, ExportProfile.epStore store)
        {
            var profile = ExportManager.CreateDefaultProfile();
            profile.Format = format;
            profile.Store = store;
            // With StopOnError off, a failed item is logged and copied to CopyFailedTo while the
            // others go on.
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
                // Keys drop the output prefix and its separator, so out/a/b.txt becomes a/b.txt.
                return Directory.GetFiles(output, "*", SearchOption.AllDirectories).ToDictionary(f => f.Substring(output.Length + 1), File.ReadAllBytes);
            }
            using (var zip = new ZipArchive(File.OpenRead(Path.Combine(output, "Export.zip"))))
            {
                // Entry names get platform separators so that zip keys compare with folder keys;
                // duplicate names would make ToDictionary throw.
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
        /// Runs the export with a window open, so its questions and errors are shown; each box is
        /// answered as answer says for its number, and the number of boxes is returned.
        /// </summary>
        static int Answering(Func<int, DialogResult> answer, Action export)
        {
            // boxes counts the modal forms answered; its value before each increment numbers the
            // box passed to answer, starting at 0.
            int boxes = 0;
            var seen = new HashSet<Form>();
            using (var form = new Form())
            using (var timer = new System.Windows.Forms.Timer { Interval = 100, Enabled = true })
            {
                // A WinForms timer ticks only while a message loop runs, which a modal box
                // provides; setting DialogResult closes the form, and seen keeps a form from being
                // answered twice.
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal && seen.Add(f)).ToList().ForEach(f => f.DialogResult = answer(boxes++));
                form.Show();
                export();
            }
            return boxes;
        }

        /// <summary>
        /// The item's folder in the mail file, with spaces replaced as the default profile says.
        /// </summary>
        static string GroupingFolder(IMailItem item)
        {
            // An InternalPath such as "/Top of Personal Folders/Deleted Items" gives
            // Top_of_Personal_Folders and Deleted_Items joined with the platform separator; the
            // empty segment from the leading slash is dropped.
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
            // Three export threads, so progress events can come from several threads.
            var manager = new ExportManager(exportThreadsCount: 3) { OutputDir = output };
            int steps = 0;
            // Taking the maximum keeps the highest step whatever order the events arrive in; it
            // must reach the item count.
            manager.ExportProgress += (s, e) => steps = Math.Max(steps, e.Status.Step);

            manager.DoExport(items, Profile(format, store));

            var files = Exported(store);
            Assert.Equal(items.Count, files.Count);
            Assert.Equal(items.Count, steps);
            // Both sides are sorted, so the folders of the files must match the items' folders one
            // for one, in any order.
            Assert.Equal(items.Select(GroupingFolder).OrderBy(f => f), files.Keys.Select(Path.GetDirectoryName).OrderBy(f => f));
            foreach (var item in items)
            {
                if (format == "TXT")
                {
                    // A TXT file starts with the Subject and From lines, and it holds the Sent
                    // line in MM/dd/yyyy HH:mm:ss form and the first body line; a leading BOM is
                    // trimmed before the check.
                    string header = "Subject: " + item.Header.Subject + Environment.NewLine + "From: " + item.Header.From + Environment.NewLine;
                    string body = item.BodyAsPlainText.Trim().Split('\n')[0].Trim();
                    string sent = "Sent: " + item.Header.SubmitTime.ToString("MM/dd/yyyy HH:mm:ss") + Environment.NewLine;
                    Assert.Contains(files.Values.Select(b => Encoding.UTF8.GetString(b).TrimStart('\uFEFF')), t => t.StartsWith(header) && t.Contains(sent) && t.Contains(body));
                }
                else
                {
                    // Source format writes .msg files, which are parsed back from memory to match
                    // subjects.
                    Assert.Contains(files, f => f.Key.EndsWith(".msg") && new MsgReader.Outlook.Storage.Message(new MemoryStream(f.Value)).Subject == item.Header.Subject);
                }
            }
        }

        [Fact]
        public void ZipPasswordEncryptsEachEntryAndLevelNoneStoresIt()
        {
            var items = Items(3);
            var profile = Profile("TXT", ExportProfile.epStore.Zip);
            // The store property under StringTable.GetString88() gets "pw" and the one under
            // GetString83() gets the value of GetString84(); the checks below expect every entry
            // to be encrypted and stored uncompressed.
            profile.StoreProperties[StringTable.GetString88()].Value = "pw";
            profile.StoreProperties[StringTable.GetString83()].Value = StringTable.GetString84();

            new ExportManager { OutputDir = output }.DoExport(items, profile);

            // SharpZipLib opens the archive because it can read entries protected by a password.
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

        /// <summary>
        /// Exports the items once, then leaves a directory where the first file was written, so
        /// that file cannot be created again.
        /// </summary>
        string BlockFirstFile(ExportProfile profile, int count)
        {
            // The first run shows where the first file is written; the output is then deleted and
            // a directory is made at that path, so writing the file fails.
            new ExportManager(exportThreadsCount: 2) { OutputDir = output }.DoExport(Items(count), profile);
            string blocked = Path.Combine(output, Exported(ExportProfile.epStore.Folder).Keys.First());
            Directory.Delete(output, true);
            Directory.CreateDirectory(blocked);
            return blocked;
        }

        [Fact]
        public void FailedItemGoesToTheFailLogAndTheOthersAreExported()
        {
            var items = Items(3);
            // A header whose source file does not exist, so reading its content fails; its Tag is
            // copied from a real item, and it sits second, between good ones.
            var broken = new MessageMailItem(new MailHeader { Subject = "broken item", SourcePath = Path.Combine(dir, "missing.pst"), SourceFormat = MailFileFormat.PST, InternalPath = "Inbox", Tag = items[0].Header.Tag });
            items.Insert(1, broken);

            new ExportManager(exportThreadsCount: 2) { OutputDir = output }.DoExport(items, Profile("Source format", ExportProfile.epStore.Folder));

            // The three real items are still written despite the failure between them.
            Assert.Equal(3, Exported(ExportProfile.epStore.Folder).Count);
            // The log is written as UTF-16, hence Encoding.Unicode.
            string log = File.ReadAllText(Path.Combine(dir, "failed", "ExportErrors.log"), Encoding.Unicode);
            Assert.Contains("Subject: broken item", log);
            Assert.Contains("missing.pst", log);
        }

        [Fact]
        public void AFailedItemLeavesAFileOfItsCopysNameInTheCurrentFolder()
        {
            var items = Items(1);
            items.Add(new MessageMailItem(new MailHeader { Subject = "broken item", SourcePath = Path.Combine(dir, "missing.pst"), SourceFormat = MailFileFormat.PST, InternalPath = "Inbox", Tag = items[0].Header.Tag }));
            string current = Environment.CurrentDirectory;
            // A file named like the broken item's copy sits in the current folder and must keep
            // its content after the export.
            string mine = Path.Combine(dir, "current", "missing.msg");
            Directory.CreateDirectory(Path.GetDirectoryName(mine));
            File.WriteAllText(mine, "mine");
            // The current directory is shared by the whole process, so it is restored in finally
            // whatever the export does.
            Environment.CurrentDirectory = Path.GetDirectoryName(mine);
            try
            {
                new ExportManager(exportThreadsCount: 2) { OutputDir = output }.DoExport(items, Profile("Source format", ExportProfile.epStore.Folder));
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }

            Assert.Contains("Subject: broken item", File.ReadAllText(Path.Combine(dir, "failed", "ExportErrors.log"), Encoding.Unicode));
            Assert.Equal("mine", File.ReadAllText(mine));
        }

        [Fact]
        public void ACopyThatFailsEndsTheExportWithAnError()
        {
            var profile = Profile("XML", ExportProfile.epStore.Folder);
            // The first file's path is blocked, and CopyFailedTo then lies under a regular file,
            // so the failed copy cannot be made either.
            string blocked = BlockFirstFile(profile, 1);
            File.WriteAllText(Path.Combine(dir, "file"), "");
            profile.MiscProperties["CopyFailedTo"].Value = Path.Combine(dir, "file", "failed");

            // Every box is answered OK; the test expects exactly one box and nothing exported from
            // the four items.
            int boxes = Answering(n => DialogResult.OK, () => new ExportManager { OutputDir = output }.DoExport(Items(4), profile));

            Assert.Equal(1, boxes);
            Assert.Empty(Exported(ExportProfile.epStore.Folder));
        }

        [Fact]
        public void RetryGivesTheItemTheWholeTimeoutAgain()
        {
            var profile = Profile("XML", ExportProfile.epStore.Folder);
            string blocked = BlockFirstFile(profile, 1);
            // With StopOnError on, the blocked file raises a box instead of going to the log.
            profile.MiscProperties["StopOnError"].Value = "True";

            // The user frees the file and answers Retry once the item's time has run out.
            Answering(n =>
            {
                // Later boxes are ignored, so only the first answer decides the outcome.
                if (n > 0)
                {
                    return DialogResult.Ignore;
                }
                // A single exported file afterwards shows that the retried item was not failed for
                // the time already spent waiting.
                Directory.Delete(blocked);
                Thread.Sleep(2500);
                return DialogResult.Retry;
            }, () => new ExportManager(exportTimeout: 2) { OutputDir = output }.DoExport(Items(1), profile));

            Assert.Single(Exported(ExportProfile.epStore.Folder));
        }

        [Fact]
        public void AnItemWhoseFileCannotBeCreatedGoesToTheFailLog()
        {
            var profile = Profile("TXT", ExportProfile.epStore.Folder);
            // Three items, with the first one's file path blocked by a directory.
            string blocked = BlockFirstFile(profile, 3);

            new ExportManager(exportThreadsCount: 2) { OutputDir = output }.DoExport(Items(3), profile);

            // Only the blocked item is missing, and the log names its path.
            Assert.Equal(2, Exported(ExportProfile.epStore.Folder).Count);
            Assert.Contains(blocked, File.ReadAllText(Path.Combine(dir, "failed", "ExportErrors.log"), Encoding.Unicode));
        }

        [Fact]
        public void AnAttachmentFolderThatCannotBeCreatedFailsOnlyItsItem()
        {
            var profile = Profile("TXT", ExportProfile.epStore.Folder);
            profile.AttachmentPolicy = ExportAttachmentAction.Save;
            // A first run with attachments saved shows an attachment folder to block.
            new ExportManager(exportThreadsCount: 1) { OutputDir = output }.DoExport(Items(5), profile);
            string blocked = Directory.GetDirectories(output, "*_attachments", SearchOption.AllDirectories).First();
            // The expected files are those of the first run outside that folder, plus the blocking
            // file itself, which Exported will list as a file.
            var others = Exported(ExportProfile.epStore.Folder).Keys.Where(f => !Path.Combine(output, f).StartsWith(blocked)).Append(blocked.Substring(output.Length + 1));
            Directory.Delete(output, true);
            Directory.CreateDirectory(Path.GetDirectoryName(blocked));
            // A file in the attachment folder's place makes creating that folder fail.
            File.WriteAllText(blocked, "mine");

            new ExportManager(exportThreadsCount: 1) { OutputDir = output }.DoExport(Items(5), profile);

            Assert.Equal(others.OrderBy(f => f), Exported(ExportProfile.epStore.Folder).Keys.OrderBy(f => f));
            // The blocking file must be left as it was, and its path must appear in the log.
            Assert.Equal("mine", File.ReadAllText(blocked));
            Assert.Contains(blocked, File.ReadAllText(Path.Combine(dir, "failed", "ExportErrors.log"), Encoding.Unicode));
        }

        [Fact]
        public void StopEndsTheExport()
        {
            var items = Items(8);
            // One thread, so items finish one after another and the count at the stop is fixed.
            var manager = new ExportManager(exportThreadsCount: 1) { OutputDir = output };
            manager.ExportProgress += (s, e) =>
            {
                // Stopping on the second progress step leaves exactly two files.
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
