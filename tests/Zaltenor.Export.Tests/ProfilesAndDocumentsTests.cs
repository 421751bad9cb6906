/*
 * Checks that export profiles load from a config file and keep saved changes, and that XML and CSV
 * exports write the expected number of documents and entries. The first test points the static
 * ExportManager.ConfigPath at a folder that does not exist yet. It reloads the profiles, changes
 * one profile, saves it and reloads it to read the change back from disk. The second test runs a
 * default profile through DoExport in each format and method and counts the files and items
 * produced. Each test instance sets the static license flag and gets its own temp folder, which
 * Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using EMailLibrary.License;
using Xunit;

namespace Zaltenor.Export.Tests
{
    public class ProfilesAndDocumentsTests : IDisposable
    {
        /// <summary>
        /// A random name under the temp path, so every test instance writes to a folder of its own.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ProfilesAndDocumentsTests()
        {
            // A static flag, so it must be set before any export call in this instance.
            LicenseManager.licensed = true;
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ProfilesStartFromTheBundledOnesAndKeepWhatIsSaved()
        {
            // The "profiles" subfolder is not created here; the assertion below expects
            // ReloadProfiles to write the file in it.
            ExportManager.ConfigPath = Path.Combine(dir, "profiles", "ExportProfiles.xml");
            ExportManager.ReloadProfiles();
            Assert.Contains("Text files", ExportManager.Profiles);
            Assert.True(File.Exists(ExportManager.ConfigPath));

            var profile = ExportManager.GetProfile("Text files");
            profile.MethodProperties["Grouping"].Value = "{Year}/{Month}";
            ExportManager.SaveProfile(profile);
            ExportManager.ReloadProfiles();

            var reloaded = ExportManager.GetProfile("Text files");
            // A new object after reloading shows the value checked next was read back from the
            // saved file, not taken from a cached profile.
            Assert.NotSame(profile, reloaded);
            Assert.Equal("{Year}/{Month}", reloaded.MethodProperties["Grouping"].Value);
            // Saving a changed Grouping must leave the profile's other settings in place.
            Assert.Equal(new[] { "DateSubject", "Subject", "Index" }, reloaded.MethodProperties["FileNaming"].Options);
            Assert.Equal(ExportAttachmentAction.DoNotExport, reloaded.AttachmentPolicy);
        }

        [Theory]
        [InlineData("XML", ExportProfile.epMethod.SingleFile)]
        [InlineData("XML", ExportProfile.epMethod.Individual)]
        [InlineData("CSV", ExportProfile.epMethod.SingleFile)]
        [InlineData("CSV", ExportProfile.epMethod.Individual)]
        public void XmlAndCsvHoldOneEntryPerItem(string format, ExportProfile.epMethod method)
        {
            var items = ExportManagerTests.Items(5);
            var profile = ExportManager.CreateDefaultProfile();
            profile.Format = format;
            profile.Method = method;
            profile.AttachmentPolicy = ExportAttachmentAction.Save;

            new ExportManager { OutputDir = dir }.DoExport(items, profile);

            // The extension is the lower-cased format, so "XML" gives "*.xml"; all subfolders are
            // searched.
            var documents = Directory.GetFiles(dir, "*." + format.ToLower(), SearchOption.AllDirectories);
            // SingleFile must give one document; Individual gives one per item, here 5.
            Assert.Equal(method == ExportProfile.epMethod.SingleFile ? 1 : items.Count, documents.Length);
            if (format == "XML")
            {
                var messages = documents.SelectMany(d => XDocument.Load(d).Descendants("item").Select(i => i.Element("message"))).ToList();
                // Both sides are sorted because item order across several documents is not fixed.
                Assert.Equal(items.Select(i => i.Header.Subject).OrderBy(s => s), messages.Select(m => (string)m.Element("Subject")).OrderBy(s => s));
            }
            else
            {
                // Skip(1) runs per document, so each file's first line is dropped; with Individual
                // that is five first lines. Empty lines are then removed.
                var rows = documents.SelectMany(d => File.ReadAllLines(d).Skip(1)).Where(l => l.Length > 0).ToList();
                Assert.Equal(items.Count, rows.Count);
                // Quotes inside a subject are doubled, so a subject a"b must start a row as
                // "a""b".
                Assert.All(items, i => Assert.Contains(rows, r => r.StartsWith("\"" + i.Header.Subject.Replace("\"", "\"\"") + "\"")));
            }
        }
    }
}
