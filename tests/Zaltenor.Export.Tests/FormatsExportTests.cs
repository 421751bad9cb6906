using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EMailLibrary.License;
using EMailLibrary.Util;
using Xunit;
using Xunit.Abstractions;
using Zaltenor.Mail;
using Zaltenor.MV.Mail;

namespace Zaltenor.Export.Tests
{
    public class FormatsExportTests
    {
        static readonly string Data = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../testdata/package/example/testdata"));
        readonly ITestOutputHelper o;
        public FormatsExportTests(ITestOutputHelper o) { this.o = o; LicenseManager.licensed = true; }

        [Fact]
        public void Explore()
        {
            foreach (var f in new[] { "enron.pst", "pstextractortest@outlook.com.ost", "pstextractortestpdf@outlook.com.ost" })
            {
                string p = Path.Combine(Data, f);
                var root = MailReaderManager.Instance.GetFolder(p, "/");
                int n = 0;
                foreach (var m in MailReaderManager.Instance.ReadMessages(p, root, true))
                {
                    var it = new MessageMailItem(m, p);
                    n++;
                    if (f.StartsWith("enron") && n > 8) continue;
                    string atts = string.Join(",", Enumerable.Range(0, it.AttachmentCount).Select(i => it.GetAttachmentType(i) + ":" + it.GetAttachmentFileName(i) + ":" + it.GetAttachmentCID(i)));
                    o.WriteLine($"{f} #{n} {it.BodyType} [{it.Header.Subject}] atts={atts} path={it.Header.InternalPath}");
                }
                o.WriteLine($"{f}: {n} messages");
            }
        }
    }
}
