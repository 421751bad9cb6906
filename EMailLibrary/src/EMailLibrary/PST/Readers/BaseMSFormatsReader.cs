/*
 * Turns a library Messaging.Message into an MSG file built with MsgKit's Email, written either to
 * a file path or to a caller's stream. The path overload only opens the file and hands off to the
 * stream overload, which does all the mapping. The stream overload copies sender, To/Cc/Bcc
 * recipients, subject, bodies, importance and times. It then fills an in-memory stream for each
 * embedded attachment through the subclass's WriteAttachment and adds it under a name made unique
 * within the message. The attachment streams stay open until email.Save has read them, and the
 * finally block disposes them whether or not the save succeeds.
 */
using EMailLibrary.PST.Util;
using MsgKit;
using MsgKit.Enums;
using System;
using System.Collections.Generic;
using System.IO;

namespace EMailLibrary.PST.Readers
{
    internal abstract class BaseMSFormatsReader : BaseReader
    {
        enum AttachmentFilenameType
        { 
            Filename,
            FileNameW,
            FileNameLong
        };

        protected BaseMSFormatsReader(Stream inputStream) : base(inputStream)
        {
        }

        /// <summary>
        /// FileMode.Create truncates any existing file, and FileShare.None keeps others out while
        /// writing. The using block closes the file even if the stream overload throws.
        /// </summary>
        public override void SaveMessage(Messaging.Message msg, String path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                SaveMessage(msg, fs);
            }
        }

        public override void SaveMessage(Messaging.Message msg, Stream stream)
        { 
            // Both the sender and the represented sender are built from the same FromSMTPAddress
            // and FromName, so the output never records sending on behalf of someone else.
            using (Email email = new Email(new Sender(msg.FromSMTPAddress, msg.FromName, AddressType.Smtp, MessageFormat.TextAndHtml, false, true), new Representing(msg.FromSMTPAddress, msg.FromName, AddressType.Smtp), msg.Subject, false, false))
            {
                #region Set Recipients
                // A null Recipients list means no recipients are written. Recipient types other
                // than PrimaryRecipient, Cc and Bcc are silently dropped.
                if (msg.Recipients != null)
                    foreach (var rec in msg.Recipients)
                    {
                        if (rec.RecipientType == Messaging.RecipientType.PrimaryRecipient)
                            email.Recipients.AddTo(rec.Address, rec.DisplayName, AddressType.Smtp, MapiObjectType.MAPI_MAILUSER, RecipientRowDisplayType.MessagingUser);
                        else if (rec.RecipientType == Messaging.RecipientType.Cc)
                            email.Recipients.AddCc(rec.Address, rec.DisplayName, AddressType.Smtp, MapiObjectType.MAPI_MAILUSER, RecipientRowDisplayType.MessagingUser);
                        else if (rec.RecipientType == Messaging.RecipientType.Bcc)
                            email.Recipients.AddBcc(rec.Address, rec.DisplayName, AddressType.Smtp, MapiObjectType.MAPI_MAILUSER, RecipientRowDisplayType.MessagingUser);
                    }
                #endregion
                email.Subject = msg.Subject;
                email.BodyText = msg.Body;
                email.BodyHtml = msg.HTMLBody;
                // PidTagImportance holds MsgKit's values (0 low, 1 normal, 2 high); without it the
                // message is normal.
                email.Importance = msg.Properties != null && msg.Properties.TryGetValue(LTP.Structs.PropertyID.PidTagImportance, out object importance) && importance is int level ? (MessageImportance)level : MessageImportance.IMPORTANCE_NORMAL;
                email.IconIndex = MessageIconIndex.ReadMail;
                // DateTime.MinValue is this library's "no time" marker (MimeKitHelper uses it for
                // a missing received date), so it maps to null instead of a real timestamp.
                email.SentOn = msg.SubmittedTime != DateTime.MinValue ? (DateTime?)msg.SubmittedTime : null;
                email.ReceivedOn = msg.DeliveryTime != DateTime.MinValue ? (DateTime?)msg.DeliveryTime : null;

                // Declared outside the try so the finally block can reach every stream created so
                // far, including after a partial failure.
                List<MemoryStream> attachmentStreams = null;
                try
                {
                    if (msg.HasAttachments)
                    {
                        attachmentStreams = new List<MemoryStream>();
                        Dictionary<string, int> attachmentRenamingMap = new Dictionary<string, int>();
                        foreach (Messaging.Attachment attachment in msg.Attachments)
                        {
                            // Attachments flagged ByRef get no stream and are left out of the
                            // saved message.
                            if (!attachment.ByRef)
                            {
                                // The capacity is only a starting hint. A size of -1, which
                                // MimeKitHelper sets when the MIME part gives no size, falls back
                                // to 256, and the stream grows as WriteAttachment writes.
                                MemoryStream attachmentStream = new MemoryStream(attachment.AttachmentSize > 0 ? attachment.AttachmentSize : 256);
                                WriteAttachment(attachment, attachmentStream);
                                // Rewound because WriteAttachment leaves the position at the end,
                                // and MsgKit reads the content from the current position.
                                attachmentStream.Position = 0;
                                AddAttachmentSafe(email, attachmentStream, attachment, attachmentRenamingMap);
                                // Kept in the list and not disposed here: email.Save reads these
                                // streams later, so disposing them now would break the save.
                                attachmentStreams.Add(attachmentStream);
                            }
                        }
                    }
                    // Writes to the caller's stream and leaves it open. Only the file-path
                    // overload closes what it opened.
                    email.Save(stream);
                }
                catch (Exception ex)
                {
                    throw;
                }
                finally
                {
                    if (attachmentStreams != null)
                        attachmentStreams.ForEach((MemoryStream m) => { m.Close(); m.Dispose(); });
                }
                return;
            } 
        }

        private string MakeAttachmentNameUniqueNotUsed(Email msg, string originalFileName)
        {
            if (msg.Attachments.Exists((x) => x.FileName.ToLower().Trim() == originalFileName.ToLower().Trim()))
            {
                string[] fileSplit = originalFileName.Split(new char[]{'_', '.'});
                int indexOfCandidate;
                string extension;
                if (fileSplit.Length >= 3)
                {
                    indexOfCandidate = int.Parse(fileSplit[1]);
                    extension = fileSplit[2];
                }
                else 
                {
                    indexOfCandidate = 1;
                    extension = fileSplit[1];
                }

                return string.Format("{0}_{1}.{2}", fileSplit[0], indexOfCandidate, extension);
            }
            return originalFileName;
        }

        /// <summary>
        /// Adds the attachment under its SafeAttachmentFileName, suffixing repeats with a per-name
        /// counter kept in renamingMap. For example, three attachments named report.pdf become
        /// report.pdf, report_1.pdf and report_2.pdf. Keys use the dictionary's default comparer,
        /// so Report.pdf and report.pdf count as different names.
        /// </summary>
        private void AddAttachmentSafe(Email email, MemoryStream ms, PST.Messaging.Attachment a, Dictionary<string, int> renamingMap)
        {
            if (renamingMap.TryGetValue(a.SafeAttachmentFileName, out int val))
            {
                val++;
                var fileNameOnly = Path.GetFileNameWithoutExtension(a.SafeAttachmentFileName);
                var extension = Path.GetExtension(a.SafeAttachmentFileName);
                var newName = string.Format("{0}_{1}{2}", fileNameOnly, val, extension);
                email.Attachments.Add(ms, newName, a.RenderingPosition, false, a.ContentID);
                // Bumps the stored counter so the next duplicate of this name gets the following
                // suffix.
                renamingMap[a.SafeAttachmentFileName]++;
            }
            else
            {
                email.Attachments.Add(ms, a.SafeAttachmentFileName, a.RenderingPosition, false, a.ContentID);
                // 0 records that the plain name is taken and no suffix has been used yet.
                renamingMap.Add(a.SafeAttachmentFileName, 0);
            }
        }
    }
}
