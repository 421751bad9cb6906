/*
 * Builds the library's Messaging.Message from a MimeKit MimeMessage. FromMimeMessage creates a new
 * message and hands it to CopyPropsFromMimeMessage. That method fills in headers, an entry ID,
 * bodies, times, sender, recipients and per-attachment metadata (name, size, content ID, index);
 * it does not copy attachment content. A failure to render HTML is stored in ParsingException, and
 * a failing attachment is recorded through AddError; neither stops the rest of the copy.
 * GetRecipients turns MimeKit address lists into recipients and collapses each group address into
 * one recipient.
 */
using MimeKit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using EMailLibrary.PST.Util;

namespace EMailLibrary.PST.Readers
{
    internal static class MimeKitHelper
    {
        internal static Messaging.Message FromMimeMessage(MimeMessage mimeMessage, long position, int size, IReader reader = null)
        {
            Messaging.Message retVal = new Messaging.Message();
            MimeKitHelper.CopyPropsFromMimeMessage(ref retVal, mimeMessage, position, size, reader);
            return retVal;
        }

        /// <summary>
        /// Recipients and attachments are appended to any lists already on the message, so a second
        /// call on the same message adds them again.
        /// </summary>
        internal static void CopyPropsFromMimeMessage(ref Messaging.Message message, MimeMessage mimeMessage, long position, int size, IReader reader = null)
        {
            message.TransportMessageHeaders = String.Join("\r\n", mimeMessage.Headers.Select(x => x.ToString()));
            // The entry ID joins Message-ID, stream position and size with "|". For example,
            // "abc@host", 1024 and 5120 give "abc@host|1024|5120". A null Message-ID leaves the
            // first field empty.
            message.EntryID = String.Format("{0}|{1}|{2}", mimeMessage.MessageId, position, size);
            message.Position = position;
            message.Size = size;
            message.Subject = mimeMessage.Subject;
            // HtmlPreviewVisitor's output is preferred. If visiting throws, the exception is kept
            // on the message and MimeKit's plain HtmlBody is used instead.
            HtmlPreviewVisitor htmlRenderer = new HtmlPreviewVisitor();
            bool htmlRenderedCorrectly = false;
            try
            {
                mimeMessage.Accept(htmlRenderer);
                htmlRenderedCorrectly = true;
            }
            catch (Exception ex)
            {
                message.ParsingException = ex;
            }
            message.HTMLBody = htmlRenderedCorrectly ? htmlRenderer.HtmlBody : mimeMessage.HtmlBody;
            message.Body = mimeMessage.TextBody;
            message.SubmittedTime = mimeMessage.Date.LocalDateTime;
            // A missing received date becomes DateTime.MinValue, which
            // BaseMSFormatsReader.SaveMessage treats as unset.
            message.DeliveryTime = mimeMessage.ReceivedDate.HasValue ? mimeMessage.ReceivedDate.Value.LocalDateTime : DateTime.MinValue;

            var fromName = new StringBuilder();
            var fromEmail = new StringBuilder();
            // The loop casts each From entry to MailboxAddress, so a group address in From throws
            // InvalidCastException here.
            foreach (MailboxAddress addr in mimeMessage.From)
            {
                // Every name and address is followed by ", " and the trailing separator is trimmed
                // later. Senders "A <a@x>" and "B <b@y>" give "A, B, ", which becomes "A, B", and
                // "a@x, b@y".
                fromName.Append(addr.Name);
                fromName.Append(", ");
                fromEmail.Append(addr.Address);
                fromEmail.Append(", ");
            }

            if (message.Recipients == null)
                message.Recipients = new List<Messaging.Recipient>();
            
            message.Recipients.AddRange(GetRecipients(mimeMessage.To, Messaging.RecipientType.PrimaryRecipient));
            message.Recipients.AddRange(GetRecipients(mimeMessage.Cc, Messaging.RecipientType.Cc));
            message.Recipients.AddRange(GetRecipients(mimeMessage.Bcc, Messaging.RecipientType.Bcc));

            // Trim() first drops the trailing space, then Trim(',') drops the trailing comma that
            // was left in front of it.
            message.FromName = fromName.ToString().Trim().Trim(new char[] { ',' });
            message.FromEmailAddress = fromEmail.ToString().Trim().Trim(new char[] { ',' });
            int counter = 0;
            var attachments = new List<MimeEntity>();
            // Takes parts marked as attachments, plus inline parts that have a file name, such as
            // named embedded images. Inline parts without a name stay in the body only.
            attachments.AddRange(mimeMessage.BodyParts.Where(x => x.IsAttachment || 
            (x.ContentDisposition != null && !string.IsNullOrEmpty(x.ContentDisposition.FileName) && x.ContentDisposition.Disposition == "inline")));
            // MessageFlags is overwritten, not OR-ed, so only the has-attachment bit can be set
            // here.
            message.MessageFlags = attachments.Count() > 0 ? (int)Messaging.PidTagMessageFlagsFlags.mfHasAttach : 0;
            foreach (MimeEntity attachment in attachments)
            {
                string attachmentFileName = null;
                try
                {
                    attachmentFileName = attachment.ContentDisposition.FileName ?? (attachment as MimePart)?.FileName;
                    // Invalid file-name characters are replaced by splitting on them and joining
                    // with "_". For example, "a:b?.txt" becomes "a_b_.txt". An empty or blank name
                    // becomes NO_FILENAME.
                    var attachmentLongFilename = String.IsNullOrWhiteSpace(attachmentFileName) ?
                        "NO_FILENAME" :
                        string.Join("_", attachmentFileName.Split(Path.GetInvalidFileNameChars()));

                    var a = new Messaging.Attachment()
                    {
                        EntryID = counter.ToString(),
                        AttachLongFilename = attachmentLongFilename,
                        AttachmentSize = attachment.ContentDisposition.Size == null ? -1 : (int)attachment.ContentDisposition.Size,
                        AttachExtension = Path.GetExtension(attachmentLongFilename),
                        CreationTime = attachment.ContentDisposition.CreationDate == null ? DateTime.MinValue : attachment.ContentDisposition.CreationDate.Value.UtcDateTime,
                        ContentID = attachment.ContentId,
                    };

                    // An embedded message without a name gets ForwardedMessage.eml.
                    // AttachExtension was already computed from NO_FILENAME, so it stays empty.
                    if (attachment.ContentType.MediaType == "message" && String.IsNullOrWhiteSpace(attachmentFileName))
                    {
                        a.AttachLongFilename = "ForwardedMessage.eml";
                    }
                    a.Parent = message;
                    a.AttachmentIndex = counter;
                    a.AttachMethodValue = (int)Messaging.PidTagAttachMethodValues.afByValue;
                    if (message.Attachments == null)
                        message.Attachments = new List<Messaging.Attachment>();
                    message.Attachments.Add(a);
                    // Incremented only after a successful add, so a failed attachment leaves no
                    // gap in EntryID or AttachmentIndex.
                    counter++;
                }
                catch(Exception ex)
                {
                    // The error is collected on the message and the loop moves on to the next
                    // attachment.
                    message.AddError(new PST.AttachmentReadException("Error reading attachment.", ex) { AttachmentFileName = attachmentFileName });
                }
            }
        }

        /// <summary>
        /// Each mailbox becomes one SMTP recipient. A group becomes a single recipient named after
        /// the group, with its members concatenated with no separator: "A &lt;a@x&gt;" and "B
        /// &lt;b@y&gt;" give "A &lt;a@x&gt;B &lt;b@y&gt;". A nested group inside a group throws
        /// NotImplementedException.
        /// </summary>
        private static List<Messaging.Recipient> GetRecipients(InternetAddressList source, Messaging.RecipientType recipientType)
        {
            List<Messaging.Recipient> result = new List<Messaging.Recipient>();
            foreach(InternetAddress address in source)
            {
                if (address is MailboxAddress)
                {
                    MailboxAddress ma = address as MailboxAddress;
                    result.Add(new Messaging.Recipient()
                    {
                        DisplayName = ma.Name,
                        EmailAddress = ma.Address,
                        AddressType = "SMTP",
                        RecipientType = recipientType
                    });
                }
                else if (address is GroupAddress)
                {
                    Messaging.Recipient grouprecipient = new Messaging.Recipient()
                    {
                        DisplayName = address.Name,
                        RecipientType = recipientType, 
                    };
                    StringBuilder sb = new StringBuilder();
                    foreach (InternetAddress subaddress in (address as GroupAddress).Members)
                    {
                        if (subaddress is MailboxAddress)
                        {
                            MailboxAddress maa = subaddress as MailboxAddress;
                            sb.Append(maa.Name + " <" + maa.Address + ">");
                        }
                        else
                            throw new NotImplementedException();
                    }
                    grouprecipient.EmailAddress = sb.ToString();
                    grouprecipient.SmtpAddress = sb.ToString();
                    result.Add(grouprecipient);
                }
            }                    
            return result;
        }
    }
}
