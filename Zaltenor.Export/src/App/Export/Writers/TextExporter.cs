/*
 * Renders a mail item as plain text: a header of label and value lines for subject, sender,
 * recipients, copies, sent time and attachments, then a blank line and the body. The body is read
 * from the MHT source file, converted from HTML when there is no plain text, or taken from the
 * plain text itself.
 */
using System;
using System.Text;

using App.Export.Wrappers;
using App.Strings;
using Zaltenor.Export;
using Zaltenor.Export.Exporters;
using Zaltenor.Mail;
using Zaltenor.SmartFormats;

namespace App.Export.Writers
{
    /// <summary>
    /// Exports a mail item as plain text preceded by a short header.
    /// </summary>
    internal class TextExporter : SimpleExporter
    {
        public TextExporter(ExportProfile profile, string dateFormat)
            :
            base(profile, dateFormat)
        {
        }

        public override IExportData ProcessItem(IMailItem item, DateTime maxExportTime)
        {
            StringBuilder header = new StringBuilder();
            // Each header line uses the same format string, fed the localized label, the value and
            // a line break.
            header.AppendFormat(StringTable.GetString780(), Zaltenor.Mail.Localizer.MailHeader_Subject, item.Header.Subject, Environment.NewLine);
            header.AppendFormat(StringTable.GetString780(), Zaltenor.Mail.Localizer.MailHeader_From, item.Header.From, Environment.NewLine);
            header.AppendFormat(StringTable.GetString780(), Zaltenor.Mail.Localizer.MailHeader_To, item.Header.To, Environment.NewLine);
            // The copy line appears only when the CC list has at least one entry.
            if (item.Header.CC != null && item.Header.CC.Count > 0)
            {
                header.AppendFormat(StringTable.GetString780(), Zaltenor.Mail.Localizer.MailHeader_Cc, item.Header.CC, Environment.NewLine);
            }
            // Sent time uses the exporter's DateFormat; an item without a submit time gets the
            // label with an empty value.
            header.AppendFormat(StringTable.GetString780(), Zaltenor.Mail.Localizer.MailHeader_SentTime, item.Header.HasSubmitTime ? item.Header.SubmitTime.ToString(DateFormat) : string.Empty, Environment.NewLine);
            header.AppendFormat(StringTable.GetString780(), Zaltenor.Mail.Localizer.MailHeader_Attachments, GetAttachmentsAsText(item), Environment.NewLine);

            string body = string.Empty;
            // MHT items are read from their source path rather than from the parsed body.
            if (Zaltenor.Mail.Helper.IsMHT(item))
            {
                HtmlExporterHelper htmlHelper = new HtmlExporterHelper();
                body = htmlHelper.MHT2TXT(item.Header.SourcePath);
            }
            else if (string.IsNullOrEmpty(item.BodyAsPlainText) && item.BodyType == BodyType.Html)
            {
                body = new Factory().ConvertString(item.Body, StringTable.GetString701(), StringTable.GetString753());
            }
            else
            {
                body = item.BodyAsPlainText;
            }

            // The result is the header, an empty line, the body and a final line break; a null
            // body adds nothing between them.
            body = header.ToString() + Environment.NewLine + body + Environment.NewLine;
            return new TextExportData(body);
        }
    }
}
