/*
 * Turns each mail item into an mbox entry: it saves the item as a temporary EML file, loads that
 * file with MimeKit, then escapes the text. Init must run before any ProcessItem. In single-file
 * mode Init sets _mboxPath, and that switches ProcessItem from writing one file per item to
 * appending, under a lock that every instance shares.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using MimeKit;

using App.Export.Wrappers;
using Zaltenor.Mail;

namespace Zaltenor.Export.Exporters
{
    /// <summary>
    /// Exports messages in mbox format (mboxrd: body lines starting with "From ", after any
    /// number of '>', get one more '>'). In single-file mode all messages go into the one
    /// mailbox file (the document the repository names, with ".mbox"); otherwise each message
    /// becomes its own mailbox file.
    /// </summary>
    public class MboxExporter : SimpleExporter
    {
        /// <summary>
        /// It is static so that appends from every exporter instance and thread are serialized and
        /// entries never interleave.
        /// </summary>
        static readonly object mboxLocker = new object();
        static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private string _mboxPath;

        public MboxExporter(ExportProfile profile, string dateFormat)
            :
            base(profile, dateFormat)
        {
        }

        public override bool Init(IRepository irep)
        {
            if (Profile.Method == ExportProfile.epMethod.SingleFile)
            {
                // Store called with null arguments supplies the document path the mailbox is named
                // after. A null result means there is no path, and Init fails.
                string document = irep.Store(null, null, false, null);
                if (document == null)
                {
                    return false;
                }
                string folder = Path.GetDirectoryName(document);
                _mboxPath = Path.Combine(folder, new ExportHelper().AddSuffixToFilename(folder, Path.GetFileName(document) + ".mbox", "_"));
                // Creates or empties the mailbox file, so every later item is appended to a fresh
                // file.
                File.Create(_mboxPath).Dispose();
            }
            return true;
        }

        public override IExportData ProcessItem(IMailItem item, DateTime maxExportTime)
        {
            string eml = EmlExporter.SaveToTempFile(item);
            try
            {
                string entry = GetMboxEntry(MimeMessage.Load(eml));
                if (_mboxPath != null)
                {
                    lock (mboxLocker)
                    {
                        File.AppendAllText(_mboxPath, entry, Latin1);
                    }
                    // Nothing is returned, since the entry is already in the shared mailbox.
                    return null;
                }
                // The per-item mailbox sits beside the temporary EML and shares its name.
                string mbox = Path.ChangeExtension(eml, ".mbox");
                File.WriteAllText(mbox, entry, Latin1);
                return new FileExportData(mbox, true);
            }
            finally
            {
                // The temporary EML is deleted on success and on failure alike.
                File.Delete(eml);
            }
        }

        /// <summary>
        /// The "From " separator line, the escaped message and a closing empty line.
        /// </summary>
        private static string GetMboxEntry(MimeMessage message)
        {
            // Falls back to the first From entry when there is no Sender; a group address there
            // counts as no sender.
            MailboxAddress sender = message.Sender ?? (message.From.Count > 0 ? message.From[0] as MailboxAddress : null);
            // Spaces would split the fields of the separator line, so they become underscores.
            string address = sender == null || string.IsNullOrEmpty(sender.Address) ? "MAILER-DAEMON" : sender.Address.Replace(' ', '_');
            // The time is in UTC and uses invariant culture, so day and month names do not depend
            // on the machine; the day is not padded.
            string date = message.Date.UtcDateTime.ToString("ddd MMM d HH:mm:ss yyyy", System.Globalization.CultureInfo.InvariantCulture);

            string content;
            using (var stream = new MemoryStream())
            {
                message.WriteTo(FormatOptions.Default, stream);
                // The bytes are decoded with the same Latin1 encoding used to write the file, and
                // line ends become LF only.
                content = Latin1.GetString(stream.ToArray()).Replace("\r\n", "\n");
            }
            // Multiline makes ^ match every line start, so "From x" becomes ">From x" and ">From
            // x" becomes ">>From x".
            content = Regex.Replace(content, "^(>*From )", ">$1", RegexOptions.Multiline);
            if (!content.EndsWith("\n"))
            {
                content += "\n";
            }
            // The trailing empty line keeps the next From line apart.
            return "From " + address + " " + date + "\n" + content + "\n";
        }
    }
}
