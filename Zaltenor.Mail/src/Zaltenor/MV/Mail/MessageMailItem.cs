/*
 * Wraps a PST message so viewer and export code can use it as an IMailItem. Most members read
 * straight from the held message. Body and BodyType pick the text, HTML or RTF form by BodyFormat.
 * Properties flattens message, recipient and attachment properties into parent and child rows. The
 * save members either copy the source file, pass the message to MailReaderManager, or build a
 * MimeKit message. Both constructors set header and message together, and copying and attachment
 * extraction read from the header's SourcePath. Equality, hashing and ToString all rest on one
 * text made of header, body and attachment count.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Zaltenor.Mail;
using Zaltenor.Toys;
using Path = System.IO.Path;
using log4net;
using EMailLibrary.PST.Messaging;
using EMailLibrary.Util;
using MarkupConverter;

namespace Zaltenor.MV.Mail
{
    /// <summary>
    /// Presents a PST message through the common mail item interface; the header's Tag holds the
    /// same message.
    /// </summary>
    public class MessageMailItem : IMailItem, IDisposable
    {
        /// <summary>
        /// Set by either constructor and replaceable through Header. CopyTo, SaveAttachment and
        /// SaveToEML read SourcePath or SourceFormat from whatever header is current.
        /// </summary>
        private MailHeader header;
        private EMailLibrary.PST.Messaging.Message message;

        public MessageMailItem(MailHeader header)
        {
            this.header = header;
            // When Tag is not a PST message, message is null and most members below throw.
            this.message = header.Tag as EMailLibrary.PST.Messaging.Message;
        }

        /// <summary>
        /// The header is built from the message, so its SourceFormat comes from the extension of
        /// filePath.
        /// </summary>
        public MessageMailItem(EMailLibrary.PST.Messaging.Message msg, string filePath)
        {
            this.header = MessageToMailHeader.Wrap(msg, filePath);
            this.message = msg;
        }

        #region IMailItem Members

        public int AttachmentCount
        {
            get
            {
                // A null attachment list counts as zero attachments.
                if (message.Attachments != null)
                    return message.Attachments.Count;
                return 0;
            }
            // Assignments are ignored; the count always comes from the message.
            set { }
        }

        public string Body
        {
            get
            {

                // The HTML case returns the full HTML document, while the default case returns
                // HTMLBody, so an unknown format can yield different markup than a real HTML one.
                switch (message.BodyFormat)
                {
                    case BodyFormat.Text:
                        return message.Body;
                    case BodyFormat.HTML:
                        return message.HTMLBodyDocument;
                    case BodyFormat.RTF:
                        return message.RtfBody;
                    // Unknown formats are treated as HTML here and in BodyType, so both must
                    // change together.
                    default:
                        return message.HTMLBody;
                }

            }
        }

        private string m_plainBody;
        public string BodyAsPlainText
        {
            get
            {
                // The plain text is built once and cached for the item's lifetime.
                if (m_plainBody == null)
                    m_plainBody = getBodyAsPlainText(this.message);
                return m_plainBody;
            }
        }

        /// <summary>
        /// Unknown-format messages without an HTML document fall through to the plain Body, and a
        /// null Body becomes an empty string. A converter that returns null leaves the cache empty,
        /// so the conversion runs again on the next read.
        /// </summary>
        private static string getBodyAsPlainText(Message msg)
        {
            // An unknown format with an HTML document is also converted as HTML.
            if (msg.BodyFormat == BodyFormat.HTML || (msg.BodyFormat == BodyFormat.Unknown && !string.IsNullOrEmpty(msg.HTMLBodyDocument)))
            {
                Hashing.HtmlTextConverter html2txt = new Hashing.HtmlTextConverter();
                return html2txt.ConvertHtml(msg.HTMLBodyDocument);
            }
            else if (msg.BodyFormat == BodyFormat.RTF)
                return MarkupConverter.RTFToTextConverter.Convert(msg.RtfBody);

            else
                return msg.Body ?? string.Empty;
        }

        /// <summary>
        /// FormatMessage and SaveBody branch on this value, so an unknown format is exported
        /// through ExportBodyHTML just like a real HTML body.
        /// </summary>
        public BodyType BodyType
        {
            get
            {
                switch (message.BodyFormat)
                {
                    case BodyFormat.Text:
                        return BodyType.Text;
                    case BodyFormat.HTML:
                        return BodyType.HTML;
                    case BodyFormat.RTF:
                        return BodyType.RTF;
                    default:
                        return BodyType.HTML;
                }
            }
        }

        public MailHeader Header
        {
            get
            {
                return header;
            }
            set
            {
                header = value;
            }
        }

        /// <summary>
        /// This item exposes no underlying object; every read throws.
        /// </summary>
        public object ItemObject { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Flattens message, recipient and attachment properties into one list. Returns null when
        /// the message has no properties, even if it has recipients or attachments.
        /// </summary>
        public MailProperty[] Properties
        {
            get
            {
                if (message.Properties != null && message.Properties.Count > 0)
                {
                    List<MailProperty> props = new List<MailProperty>();

                    // Null values are skipped and byte arrays become hex through ReadableValue.
                    // Name is the enum name of the property id, and MAPITag and Id both hold its
                    // numeric value.
                    foreach (EMailLibrary.PST.LTP.Structs.PropertyID id in message.Properties.Keys)
                    {
                        object o = message.Properties[id];
                        if (o != null)
                            props.Add(new MailProperty
                            {
                                MAPITag = (int)id,
                                ParentId = 0,
                                Name = id.ToString(),
                                Id = (int)id,
                                Value = ReadableValue(o)
                            });
                    }

                    // recips
                    if (message.Recipients != null)
                        Populate(message.Recipients, 0x0C000000, "Call MessagingObjecteipients", ref props);

                    // attachments
                    if (message.Attachments != null)
                        Populate(message.Attachments, 0x37000000, "Attachment", ref props);
                    // Rows come out in a fixed order: message properties, then recipient groups,
                    // then attachment groups.
                    return props.ToArray();
                }
                return null;
            }
        }

        /// <summary>
        /// Adds a parent row per object with Id base + index, then its non-null properties with
        /// that parent Id. Objects without properties get no row and use no index.
        /// </summary>
        private void Populate(IEnumerable<MessagingObject> holders, int baseId, string name, ref List<MailProperty> props)
        {
            if (holders == null) return;
            // The counter advances only for objects that got a parent row, so each child's
            // ParentId matches its own parent's Id.
            int i = 0;
            foreach (MessagingObject r in holders)
            {
                {
                    if (r.Properties != null)
                    {
                        props.Add(new MailProperty
                        {
                            MAPITag = baseId,
                            ParentId = 0,
                            Name = name,
                            Id = baseId + i,
                            Value = null
                        });
                        foreach (EMailLibrary.PST.LTP.Structs.PropertyID id in r.Properties.Keys)
                        {
                            object o = r.Properties[id];
                            if (o != null)
                                props.Add(new MailProperty
                                {
                                    MAPITag = (int)id,
                                    ParentId = baseId + i,
                                    Name = id.ToString(),
                                    Id = (int)id,
                                    Value = ReadableValue(o)
                                });

                        }
                        // Example with baseId 0x37000000: for attachments A, B and C, where B has
                        // null Properties, A's parent row gets Id 0x37000000 and C's gets
                        // 0x37000001. C's children carry ParentId 0x37000001.
                        i++;
                    }
                }
            }
        }

        private string ReadableValue(object a)
        {
            // Byte arrays become uppercase hex with the separators removed, so bytes 0x0A and 0xFF
            // give "0AFF". Other values use their own ToString.
            if (a.GetType() == typeof(byte[]))
                return BitConverter.ToString(a as byte[]).Replace("-", string.Empty);
            else
                return a.ToString();
        }

        public string TransportHeader
        {
            get
            {
                return message.TransportMessageHeaders;
            }
        }

        public bool IsUnread
        {
            get
            {
                return !message.Read;
            }
        }

        public object Clone()
        {
            // The copy is shallow: the clone shares the same header, message and cached plain
            // text.
            return MemberwiseClone();
        }

        /// <summary>
        /// When the target has the same extension as the source file, the whole source file is
        /// copied and overwritten; otherwise only this message is saved in the target format.
        /// </summary>
        public void CopyTo(string path)
        {
            // Both extensions keep their dot and are lowercased and trimmed, so ".PST" and ".pst "
            // compare equal.
            string myExt = Path.GetExtension(header.SourcePath).ToLower().Trim();
            string ex = Path.GetExtension(path).ToLower().Trim();
            if (myExt == ex)
            {
                File.Copy(this.header.SourcePath, path, true);
                return;
            }
            // Otherwise MailReaderManager writes only this message, read from the source file, to
            // the target path.
            MailReaderManager.Instance.SaveMessage(this.header.SourcePath, this.message, path);
        }

        public void Dispose()
        {
        }

        public void ExportBodyHTML(string path)
        {

            // A null body is written as empty. HTMLHelper also receives the target path, and its
            // result replaces the body before File.Create overwrites any existing file.
            string body = Body ?? string.Empty;
            body = HTMLHelper.GetBodyFormattedHTML(this, body, path);

            using (FileStream outStream = File.Create(path))
            using (StreamWriter writer = new StreamWriter(outStream))
            {
                writer.Write(body);
                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// The index goes straight into the message's attachment list with no range check here, as
        /// in the other attachment getters.
        /// </summary>
        public string GetAttachmentCID(int index)
        {
            return message.Attachments[index].ContentID;
        }

        public string GetAttachmentFileName(int index)
        {
            return message.Attachments[index].SafeAttachmentFileName;
        }

        public string GetAttachmentName(int index)
        {
            return message.Attachments[index].DisplayName ?? string.Empty;
        }

        public AttachmentType GetAttachmentType(int index)
        {
            // Any attach method other than the three named ones is reported as Embedded, so
            // callers cannot tell those methods apart.
            switch (message.Attachments[index].AttachMethod)
            {
                case EMailLibrary.PST.Messaging.AttachMethod.ByValue:
                    return AttachmentType.Data;
                case EMailLibrary.PST.Messaging.AttachMethod.EmbeddedMessage:
                    return AttachmentType.Message;
                case EMailLibrary.PST.Messaging.AttachMethod.OLE:
                    return AttachmentType.OLE;
                default:
                    return AttachmentType.Embedded;
            }
        }

        public string GetFileName()
        {
            return header.Filename;
        }

        public void Save(string path)
        {
            // Because this is CopyTo, a target with the source file's extension receives the whole
            // source file.
            CopyTo(path);
        }

        public bool SaveAskIfExists(string path)
        {
            throw new NotImplementedException();
        }

        public void SaveAttachment(int index, string path)
        {
            // The target file is created or truncated first and is closed when WriteAttachment
            // returns or throws.
            using (FileStream ft = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                MailReaderManager.Instance.WriteAttachment(header.SourcePath, message.Attachments[index], ft);
        }

        public bool SaveAttachmentAskIfExists(int index, string path)
        {
            throw new NotImplementedException();
        }

        public void SaveBody(string path)
        {
            // HTML and unknown formats go through ExportBodyHTML. Text and RTF write Body
            // unchanged, so an RTF body is saved as raw RTF.
            if (BodyType == BodyType.HTML)
            {
                ExportBodyHTML(path);
            }
            else
            {
                using (FileStream outStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                using (StreamWriter writer = new StreamWriter(outStream))
                {
                    writer.Write(this.Body);
                    writer.Flush();
                    writer.Close();
                }
            }
        }

        public bool SaveBodyAskIfExists(string path)
        {
            throw new NotImplementedException();
        }

        public void SaveToEML(string path)
        {
            // These source formats are copied as they are; others are rebuilt as MIME.
            if (header.SourceFormat == MailFileFormat.MBOX || header.SourceFormat == MailFileFormat.MHT || header.SourceFormat == MailFileFormat.EML)
                CopyTo(path);
            else
            {
                // Every other source format is rebuilt from the message fields by GetMimeMessage.
                MimeKit.MimeMessage mime = GetMimeMessage();
                mime.WriteTo(path);
            }
        }

        private MimeKit.MimeMessage GetMimeMessage()
        {
            MimeKit.MimeMessage mime = null;

            mime = new MimeKit.MimeMessage();
            mime.Subject = message.Subject ?? string.Empty;
            mime.Date = message.SubmittedTime;
            // DateTime.MinValue means no delivery time, so no received date is set.
            mime.ReceivedDate = message.DeliveryTime == DateTime.MinValue ? (DateTime?)null : message.DeliveryTime;
            // FromEmailAddress is used only when its address type is "SMTP"; otherwise
            // FromSMTPAddress is used, and a null result becomes empty.
            string emailaddress = message.FromEmailAddressType == "SMTP" ? message.FromEmailAddress : message.FromSMTPAddress;
            emailaddress = emailaddress ?? string.Empty;
            // Spaces in the address are replaced with underscores.
            mime.From.Add(new MimeKit.MailboxAddress(message.FromName, emailaddress.Replace(' ', '_')));
            if (message.Recipients != null && message.Recipients.Count > 0)
                ParseRecipients(mime, message.Recipients);

            // Both bodies are set whatever the BodyFormat is, and ToMessageBody combines whichever
            // of them are non-null.
            MimeKit.BodyBuilder bodyBuilder = new MimeKit.BodyBuilder();
            bodyBuilder.TextBody = message.Body;
            bodyBuilder.HtmlBody = message.HTMLBody;

            if (this.message.HasAttachments)
            {
                // The multipart subtype for the outer container comes from the string table.
                MimeKit.Multipart mp = new MimeKit.Multipart(App.Strings.StringTable.Text288());

                foreach (EMailLibrary.PST.Messaging.Attachment att in message.Attachments)
                {
                    // skip embedded attachements
                    if (att.AttachMethod == EMailLibrary.PST.Messaging.AttachMethod.EmbeddedMessage)
                        continue;

                    // Each attachment is copied into memory from the source file and rewound to
                    // position 0, so MimeContent reads it from the start.
                    MemoryStream ms = new MemoryStream();
                    MailReaderManager.Instance.WriteAttachment(this.header.SourcePath, att, ms);
                    ms.Flush();
                    ms.Position = 0;
                    // The MIME type is looked up from SafeAttachmentFileName, while the file name
                    // written comes from AttachLongFilename, so the two can differ.
                    MimeKit.MimePart mpa = new MimeKit.MimePart(System.Web.MimeMapping.GetMimeMapping(att.SafeAttachmentFileName))
                    {
                        Content = new MimeKit.MimeContent(ms, MimeKit.ContentEncoding.Default),
                        ContentDisposition = new MimeKit.ContentDisposition(MimeKit.ContentDisposition.Attachment),
                        ContentTransferEncoding = MimeKit.ContentEncoding.Base64,
                        FileName = Path.GetFileName(att.AttachLongFilename),
                    };
                    mp.Add(mpa);
                }
                // The text and HTML body part is added after the attachments.
                mp.Add(bodyBuilder.ToMessageBody());
                mime.Body = mp;
            }
            else
                mime.Body = bodyBuilder.ToMessageBody();

            return mime;
        }

        private void ParseRecipients(MimeKit.MimeMessage mime, List<Recipient> recips)
        {
            foreach (Recipient recip in recips)
            {
                string emailaddress = recip.Address;
                emailaddress = emailaddress ?? string.Empty;
                MimeKit.MailboxAddress addr = null;
                try
                {
                    addr = new MimeKit.MailboxAddress(recip.DisplayName, emailaddress);
                }
                catch
                {
                    // An address MimeKit rejects is kept by display name only; with no name too,
                    // the recipient is dropped.
                    if (string.IsNullOrEmpty(recip.DisplayName))
                        continue;
                    addr = new MimeKit.MailboxAddress(recip.DisplayName, string.Empty);
                }
                // A recipient whose type is none of To, Cc or Bcc is built but added to no list.
                if (recip.RecipientType == EMailLibrary.PST.Messaging.RecipientType.To)
                    mime.To.Add(addr);
                else if (recip.RecipientType == EMailLibrary.PST.Messaging.RecipientType.Cc)
                    mime.Cc.Add(addr);
                else if (recip.RecipientType == EMailLibrary.PST.Messaging.RecipientType.Bcc)
                    mime.Bcc.Add(addr);
            }
        }

        #endregion

        #region Operators

        public override bool Equals(object obj)
        {
            MessageMailItem c = obj as MessageMailItem;
            if (c == null) return false;
            if (ReferenceEquals(this, c)) return true;
            // Equality compares hash codes of the text form: header, body and attachment count.
            // Different items with the same text count as equal.
            return c.GetHashCode() == GetHashCode();
        }

        public static bool operator ==(MessageMailItem item1, MessageMailItem item2)
        {
            // Two nulls are equal here; exactly one null is unequal; otherwise Equals compares
            // hash codes.
            if (ReferenceEquals(item1, item2))
                return true;

            if ((object)item1 == null)
                return false;

            if ((object)item2 == null)
                return false;

            return item2.Equals(item1);
        }

        public static bool operator !=(MessageMailItem item1, MessageMailItem item2)
        {
            // Defined as the negation of ==, so nulls follow the same rules.
            return !(item2 == item1);
        }

        public override string ToString()
        {
            // The parts are joined with no separator. After the same header, body "x1" with 0
            // attachments and body "x" with 10 attachments both give "x10".
            return Header.PackHeaderToString() + Body + AttachmentCount.ToString();
        }

        public override int GetHashCode()
        {
            // Reads Body on every call, and the result changes if Header is replaced by a header
            // with different text.
            return ToString().GetHashCode();
        }

        #endregion

        public static ILog Log4 = LogManager.GetLogger(typeof(MessageMailItem));
    }
}
