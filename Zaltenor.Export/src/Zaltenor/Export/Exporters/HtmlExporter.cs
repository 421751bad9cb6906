using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

using App.Strings;
using Zaltenor.Mail;
using Zaltenor.MV.Mail;

namespace Zaltenor.Export.Exporters
{
    /// <summary>
    /// Exports a message as an HTML page: the mail view's header above the body, with the inline
    /// images saved beside the page.
    /// </summary>
    public class HtmlExporter : SimpleExporter
    {
        public HtmlExporter(ExportProfile profile, string dateFormat)
            :
            base(profile, dateFormat)
        {
        }

        public override IExportData ProcessItem(IMailItem item, DateTime maxExportTime)
        {
            return SaveMailBody(item, maxExportTime, false);
        }

        /// <summary>
        /// In an attachment pass the page is also listed in attachmentFiles, for the parent's
        /// repository to include.
        /// </summary>
        public override IExportData ProcessItem(IMailItem item, DateTime maxExportTime, bool processAttachment, ref List<FileData> attachmentFiles)
        {
            HtmlExportResult result = SaveMailBody(item, maxExportTime, processAttachment);
            if (processAttachment && result != null)
            {
                attachmentFiles.Add(exportHelper.CreateFileInfoFromName(Path.Combine(result.FullDirectoryPath, result.MainFileName), result.MainFileAttachmentName));
            }
            return result;
        }

        /// <summary>
        /// Saves the page into a new temp folder; null when nothing was saved.
        /// </summary>
        public HtmlExportResult SaveMailBody(IMailItem item, DateTime maxExportTime, bool processAttachment)
        {
            string path = MailHTMLFormatter.FormatMessage(item, false, DateFormat, null);
            if (DateTime.Now > maxExportTime)
            {
                throw new ExportItemException(StringTable.GetString18());
            }
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }

            // The header page's fields (subject, sender, times, recipients, attachments) go above the body.
            string header = Regex.Match(MailHTMLHeader.Generate(item, MailHTMLConfiguration.Printable, DateFormat, maxExportTime), "<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value;
            string page = File.ReadAllText(path);
            Match body = Regex.Match(page, "<body[^>]*>", RegexOptions.IgnoreCase);
            File.WriteAllText(path, body.Success ? page.Insert(body.Index + body.Length, header) : header + page);

            string subject = string.IsNullOrEmpty(item.Header.Subject) ? Path.GetFileNameWithoutExtension(path) : item.Header.Subject;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                subject = subject.Replace(c, '_');
            }
            return new HtmlExportResult(Path.GetDirectoryName(path), Path.GetFileName(path), subject + Path.GetExtension(path), processAttachment) { Item = item };
        }
    }
}
