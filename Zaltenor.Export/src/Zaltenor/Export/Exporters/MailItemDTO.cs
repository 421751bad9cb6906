/*
 * Copies a mail item's header fields and plain-text body into a flat object that XmlSerializer
 * writes as a message element. Addresses become strings through ToString, times become sortable
 * text, and every text passes through Clean first.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Zaltenor.Mail;

namespace Zaltenor.Export.Exporters
{
    /// <summary>
    /// The fields of a mail item written into XML. Characters that XML cannot hold are left
    /// out of the texts.
    /// </summary>
    [XmlRoot("message")]
    public class MailItemDTO
    {
        public string Subject;
        public string From;
        public string To;
        public string Cc;
        public string Bcc;
        public string Sent;
        public string Received;
        public long Size;
        public string Folder;
        public string Body;

        public static MailItemDTO FromMailItem(IMailItem item)
        {
            MailHeader header = item.Header;
            // Sent and Received use the sortable pattern yyyy-MM-ddTHH:mm:ss and stay null when
            // the header has no such time. XmlSerializer leaves null string fields out of the XML.
            return new MailItemDTO
            {
                Subject = Clean(header.Subject),
                From = Clean(header.From == null ? null : header.From.ToString()),
                To = Clean(header.To == null ? null : header.To.ToString()),
                Cc = Clean(header.CC == null ? null : header.CC.ToString()),
                Bcc = Clean(header.BCC == null ? null : header.BCC.ToString()),
                Sent = header.HasSubmitTime ? header.SubmitTime.ToString("s") : null,
                Received = header.HasDeliveryTime ? header.DeliveryTime.ToString("s") : null,
                Size = header.Size,
                Folder = Clean(header.InternalPath),
                Body = Clean(item.BodyAsPlainText)
            };
        }

        static string Clean(string text)
        {
            // Keeps each character that XmlConvert.IsXmlChar accepts and drops the rest, so a
            // control character such as U+0001 vanishes; null stays null.
            return text == null ? null : new string(text.Where(XmlConvert.IsXmlChar).ToArray());
        }
    }
}
