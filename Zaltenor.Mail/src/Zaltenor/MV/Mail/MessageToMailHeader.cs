/*
 * Copies the fields a message list needs from a PST message into a MailHeader, keeping the message
 * itself in Tag and the file path in SourcePath.
 */
using Zaltenor.Mail;
using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.Messaging;
using EMailLibrary.Util;

namespace Zaltenor.MV.Mail
{
    public static class MessageToMailHeader
    {
        /// <summary>
        /// Builds a list header for a PST message. The file extension must name a MailFileFormat
        /// value, otherwise Enum.Parse throws.
        /// </summary>
        public static MailHeader Wrap(Message msg, string filePath)
        {
            // From stays null only when both the sender name and the SMTP address are empty;
            // otherwise it is typed SMTP even if one part is empty. For "archive.pst",
            // SourceFormat parses "PST".
            MailHeader hdr = new MailHeader
            {
                EntryId = msg.EntryID,
                Subject = msg.Subject,
                SubmitTime = msg.SubmittedTime,
                HasAttachments = msg.HasAttachments,
                From = string.IsNullOrEmpty(msg.FromName) && string.IsNullOrEmpty(msg.FromSMTPAddress) ? null : new MailAddress(msg.FromName, msg.FromSMTPAddress, MailAddressType.SMTP),
                DeliveryTime = msg.DeliveryTime,
                SourceFormat = (MailFileFormat)System.Enum.Parse(typeof(MailFileFormat), System.IO.Path.GetExtension(filePath).Trim('.').ToUpper()),
                SourcePath = filePath,
                Size = msg.Size,
                SizeKB = msg.SizeKB,
                Tag = msg,
                InternalPath = msg.Folder.Path
            };

            // Each recipient list is assigned only when it has entries, so an empty or null list
            // leaves that header field unset. The CC and BCC blocks below use the same mapping.
            if (msg.To != null && msg.To.Count > 0)
            {
                MailAddresses to = new MailAddresses();
                foreach (Recipient tr in msg.To)
                {
                    // Recipients other than SMTP ones get type OTHER.
                    to.Add(new MailAddress(tr.DisplayName, tr.Address, tr.AddressType == "SMTP" ? MailAddressType.SMTP : MailAddressType.OTHER));
                }
                hdr.To = to;
            }

            if (msg.CC != null && msg.CC.Count > 0)
            {
                MailAddresses to = new MailAddresses();
                foreach (Recipient tr in msg.CC)
                {
                    to.Add(new MailAddress(tr.DisplayName, tr.Address, tr.AddressType == "SMTP" ? MailAddressType.SMTP : MailAddressType.OTHER));
                }
                hdr.CC = to;
            }

            if (msg.BCC != null && msg.BCC.Count > 0)
            {
                MailAddresses to = new MailAddresses();
                foreach (Recipient tr in msg.BCC)
                {
                    to.Add(new MailAddress(tr.DisplayName, tr.Address, tr.AddressType == "SMTP" ? MailAddressType.SMTP : MailAddressType.OTHER));
                }
                hdr.BCC = to;
            }

            return hdr;
        }
    }
}
