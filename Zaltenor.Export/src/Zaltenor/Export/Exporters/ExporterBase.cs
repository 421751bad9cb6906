using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using App.Strings;
using Zaltenor.Mail;
using Zaltenor.Toys;

namespace Zaltenor.Export.Exporters
{
    /// <summary>
    /// Base of the exporters that write items as rows of a comma-separated table: subject,
    /// sender, recipients, times, size and, when attachments are saved, their files.
    /// </summary>
    public class ExporterBase : SimpleExporter
    {
        protected Encoding _encoding = Encoding.UTF8;

        public ExporterBase(ExportProfile profile, string dateFormat)
            : base(profile, dateFormat)
        {
        }

        /// <summary>
        /// Takes the encoding from the profile, as the XML export does.
        /// </summary>
        public void Init()
        {
            Property prop = Profile.FormatProperties[StringTable.GetString108()];
            if (prop != null && !string.IsNullOrEmpty(prop.Value))
            {
                try
                {
                    _encoding = prop.Value.ToLower() == StringTable.GetString707() ? Encoding.Default : Encoding.GetEncoding(prop.Value);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// A single document is closed when the export ends.
        /// </summary>
        public override void Finish(IRepository irep)
        {
            (this as IFinishableDocumentExporter)?.FinishDocument();
        }

        public string GetHeader()
        {
            var columns = new List<string> { "Subject", "From", "To", "Cc", "Sent", "Received", "Size" };
            if (SaveAttachments)
            {
                columns.Add("Attachments");
            }
            return string.Join(",", columns) + Environment.NewLine;
        }

        public string GetHeaderTablePart(IMailItem item)
        {
            MailHeader header = item.Header;
            return string.Join(",", new[]
            {
                Quote(header.Subject),
                Quote(header.From == null ? null : header.From.ToString()),
                Quote(header.To == null ? null : header.To.ToString()),
                Quote(header.CC == null ? null : header.CC.ToString()),
                Quote(header.HasSubmitTime ? header.SubmitTime.ToString(DateFormat) : null),
                Quote(header.HasDeliveryTime ? header.DeliveryTime.ToString(DateFormat) : null),
                header.Size.ToString()
            });
        }

        /// <summary>
        /// The attachments column: the stored files, separated by "; ".
        /// </summary>
        public string GetHeaderTablePart(IMailItem item, Encoding encoding, List<FileData> storedFiles)
        {
            return "," + Quote(storedFiles == null ? null : string.Join("; ", storedFiles.Select(f => f.name)));
        }

        static string Quote(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }
    }
}
