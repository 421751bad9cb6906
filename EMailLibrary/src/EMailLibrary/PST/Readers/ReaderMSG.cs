/*
 * Converts an Outlook message file read through MsgReader into this library's Message model.
 * Sender, sent time, recipients, attachments, bodies, code page and headers are copied.
 * processProps gathers the raw MAPI properties of the message, each recipient and each attachment.
 * WriteAttachment opens the file with MsgReader again and walks its attachments with the same
 * counter ReadMessage uses, so an AttachmentIndex from a read picks the same item. Both paths call
 * ReopenStreamIfNeeded first, which throws once the reader is disposed.
 */
using System;
using EMailLibrary.PST.Messaging;
using EMailLibrary.PST.LTP.Structs;
using MsgReader.Outlook;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace EMailLibrary.PST.Readers;

/// <summary>
/// Reads a single Outlook .msg file through MsgReader. Each read gives the message a fresh random
/// EntryID.
/// </summary>
internal class ReaderMSG : BaseMSFormatsReader
{
    public override Folder RootFolder
    {
        get
        {
            return _rootFolder;
        }
    }
    private Folder _rootFolder = new Folder() { Name = "Root", EntryID = "-1", Path = "/", ItemsCount = 1 };

    public ReaderMSG(Stream inputStream) : base(inputStream)
    {
    }

    public override Folder GetFolder(string folderPath)
    {
        return _rootFolder;

    }
    /// <summary>
    /// EntryID is ignored, and the overload below assigns a fresh identifier.
    /// </summary>
    public override Messaging.Message ReadMessage(string EntryID)
    {
        var msg = new Messaging.Message();
        ReadMessage(msg);
        return msg;
    }
    #region Implementation of abstarct methods from BaseReader

    /// <summary>
    /// Note: this method discards any message identification
    /// </summary>
    public override void ReadMessage(Messaging.Message msg)
    {
        ReopenStreamIfNeeded();

        using var incomingMessage = new Storage.Message(InputStream, FileAccess.Read);
        msg.FromEmailAddress = msg.FromSMTPAddress = incomingMessage.Sender.Email;
        msg.FromName = incomingMessage.Sender.DisplayName;
        // A missing sent time becomes DateTime.MinValue.
        msg.SubmittedTime = incomingMessage.SentOn?.LocalDateTime ?? DateTime.MinValue;
        msg.EntryID = Guid.NewGuid().ToString();
        msg.Parent = RootFolder;

        foreach(var r in incomingMessage.Recipients)
        {
            Recipient msgRecipient = null;
            if(msg.Recipients is null) msg.Recipients = new List<Recipient>();
            // A recipient with no type counts as To, and types with no match become Others.
            msgRecipient = new Recipient()
            {
                DisplayName = r.DisplayName
                ,
                EmailAddress = r.Email
                ,
                SmtpAddress = r.Email
                ,
                AddressType = "SMTP"
                ,
                RecipientType = r.Type switch
                {
                    null or MsgReader.Outlook.RecipientType.To => Messaging.RecipientType.To,
                    MsgReader.Outlook.RecipientType.Cc => Messaging.RecipientType.Cc,
                    MsgReader.Outlook.RecipientType.Bcc => Messaging.RecipientType.Bcc,
                    _ => Messaging.RecipientType.Others
                }
            };
            msg.Recipients.Add(msgRecipient);

            MessagingObject recipientObject = msgRecipient;
            processProps(ref recipientObject, r);
        }

        // MsgReader's size is used when it reports one; otherwise the stream length is used.
        msg.Size = incomingMessage.Size ?? (int)InputStream.Length;

        // Only the has-attachment flag is set, and only when at least one attachment exists.
        msg.MessageFlags = incomingMessage.Attachments is not null && incomingMessage.Attachments.Count > 0 ? (int)PidTagMessageFlagsFlags.mfHasAttach : 0x00000000;

        // The counter advances for every item, including kinds that produce no Attachment, so
        // indices stay aligned with WriteAttachment's count.
        int attachmentIndex = 0;
        foreach(var iAttach in incomingMessage.Attachments)
        {
            Attachment msgAttachment = null;
            if(msg.Attachments is null) msg.Attachments = new List<Attachment>();

            if(iAttach is Storage.Attachment)
            {
                Storage.Attachment iMsgAttachment = (iAttach as Storage.Attachment);
                msgAttachment = new Attachment()
                {
                    AttachFilename = iMsgAttachment.FileName
                    ,
                    AttachFilenameW = iMsgAttachment.FileName
                    ,
                    AttachLongFilename = iMsgAttachment.FileName
                    ,
                    AttachExtension = Path.GetExtension(iMsgAttachment.FileName)
                    ,
                    AttachmentIndex = attachmentIndex
                    ,
                    AttachMethodValue = (int)AttachMethod.ATTACH_BY_VALUE
                    ,
                    ContentID = iMsgAttachment.ContentId
                };
                msg.Attachments.Add(msgAttachment);
                MessagingObject attachmentObject = msgAttachment;
                processProps(ref attachmentObject, iMsgAttachment);
            }
            else if(iAttach is Storage.Message)
            {
                Storage.Message iMsgMessage = (iAttach as Storage.Message);
                // An embedded message gets the extension ".msg" and its normalized subject as
                // display name, with no file name.
                msgAttachment = new Attachment()
                {
                    DisplayName = iMsgMessage.SubjectNormalized
                    ,
                    AttachExtension = Path.GetExtension(".msg")
                    ,
                    AttachmentIndex = attachmentIndex
                    ,
                    AttachMethodValue = (int)AttachMethod.ATTACH_EMBEDDED_MSG
                };
                msg.Attachments.Add(msgAttachment);
                MessagingObject attachmentObject = msgAttachment;
                processProps(ref attachmentObject, iMsgMessage);
            }
            attachmentIndex++;
        }
        msg.Subject = incomingMessage.Subject;
        // If one body getter throws, its message is written to the console, the later bodies stay
        // unset and reading continues.
        try
        {
            msg.HTMLBody = incomingMessage.BodyHtml;

            msg.RtfBody = incomingMessage.BodyRtf;

            msg.Body = incomingMessage.BodyText;
        }
        catch(Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
        // Encoding.GetEncoding relies on the providers that ReaderFactory registers, which cover
        // legacy code pages and code page 0.
        msg.InternetCodePage = ((Storage)incomingMessage).InternetCodePage.CodePage;
        msg.Encoding = Encoding.GetEncoding(msg.InternetCodePage);

        msg.TransportMessageHeaders = incomingMessage.TransportMessageHeaders;

        var mo = msg as MessagingObject;
        processProps(ref mo, incomingMessage);
    }
    private void processProps(ref MessagingObject mo, Storage msgReaderStorage)
    {
        // Each PropertyID value is formatted as four hex digits, so 0x37 becomes "0037", and
        // requested from MsgReader. Only non-null results are stored.
        foreach(int v in Enum.GetValues(typeof(PropertyID)))
        {
            string verHex = v.ToString("X4");
            object obj = msgReaderStorage.GetMapiProperty(verHex);

            if(obj is not null)
            {
                if(mo.Properties is null) mo.Properties = new Dictionary<PropertyID, object>();
                PropertyID key = (PropertyID)v;
                // If enum members share a value, that value is visited again. This check keeps the
                // first result and stops Dictionary.Add from throwing on a duplicate key.
                if(!mo.Properties.Any(x => x.Key == key))
                    mo.Properties.Add(key, obj);
            }
        }
    }
    public override IEnumerable<Messaging.Message> ReadMessages(Folder folder, bool includeSubfolders = false)
    {
        yield return ReadMessage(string.Empty);
    }
    public override IEnumerable<Messaging.Message> ReadMessages(string folderEntryID)
    {
        yield return ReadMessage(string.Empty);
    }
    #endregion
    private void ReopenStreamIfNeeded()
    {
        if(IsDisposed) throw new ObjectDisposedException(this.GetType().Name);
        // A closed stream reports false for both CanRead and CanSeek. In that case the file is
        // opened again from FilePath, which must be set.
        if(!InputStream.CanRead && !InputStream.CanSeek)
            InputStream = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
    }
    public override void WriteAttachment(Attachment att, Stream outStream)
    {
        ReopenStreamIfNeeded();

        using(var msg = new Storage.Message(InputStream, FileAccess.Read))
        {
            int attachmentIndex = 0;
            foreach(var iAttach in msg.Attachments)
            {
                // Items before the requested index are skipped. If no item has that index, nothing
                // is written.
                if(att.AttachmentIndex != attachmentIndex)
                {
                    attachmentIndex++;
                    continue;
                }
                if(iAttach is Storage.Attachment)
                {
                    var attachment = iAttach as Storage.Attachment;
                    // File attachments write their raw bytes; embedded messages are saved as
                    // message files by MsgReader.
                    outStream.Write(attachment.Data, 0, attachment.Data.Length);
                    outStream.Flush();
                }
                else if(iAttach is Storage.Message)
                {
                    (iAttach as Storage.Message).Save(outStream);
                }

                break;
            }
        }
    }
}
