/*
 * Turns an .olm zip into the library's Folder and Message model. The constructor scans the entry
 * list once and parses nothing: each message XML under the messages directory adds its folder,
 * with the folder's parents, to a tree keyed by directory, and adds the entry name to that
 * folder's list. ReadMessages yields lazily; each ReadMessage opens one entry, deserializes it and
 * copies its fields through CopyProps, AddRecipients and ParseTime. WriteAttachment streams the
 * attachment entry named by AttachPathname. Both dictionaries are filled only in the constructor
 * and are read afterwards.
 */
using EMailLibrary.OLM;
using EMailLibrary.PST.Messaging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Serialization;

namespace EMailLibrary.PST.Readers;

/// <summary>
/// Reads an Outlook for Mac archive (.olm), a ZIP holding one XML file per message under
/// ".../com.microsoft.__Messages/&lt;folder&gt;/..." and the attachment files beside them. The
/// folder tree is Root, then the account ("Accounts/&lt;name&gt;" or "Local"), then the folder
/// directories. A message's EntryID is its zip entry name; a folder's EntryID is its directory.
/// </summary>
internal class ReaderOLM : BaseMSFormatsReader
{
    #region Instance vars
    /// <summary>
    /// Matched anywhere in an entry name with ordinal comparison, so an account path may come
    /// before it; the trailing slash stops it matching a longer directory name.
    /// </summary>
    const string MessagesDirectory = "com.microsoft.__Messages/";
    /// <summary>
    /// Entries whose names contain this are skipped even when they end in .xml under the messages
    /// directory.
    /// </summary>
    const string AttachmentsDirectory = "com.microsoft.__Attachments/";
    /// <summary>
    /// Static, so the serializer for emails is built once and reused by every ReadMessage call.
    /// </summary>
    static readonly XmlSerializer _serializer = new XmlSerializer(typeof(emails));

    ZipArchive _zip;
    Folder _rootFolder;
    // Folder by its directory, and the message entries directly in each folder, in zip order.
    Dictionary<string, Folder> _folders = new Dictionary<string, Folder>();
    /// <summary>
    /// A folder missing from this dictionary has no messages directly in it, and ReadMessages
    /// yields nothing for it.
    /// </summary>
    Dictionary<Folder, List<string>> _messageEntries = new Dictionary<Folder, List<string>>();
    #endregion

    #region Overrides from BaseReader
    public override Folder RootFolder
    {
        get
        {
            return _rootFolder;
        }
    }
    #endregion

    #region Constructors
    internal ReaderOLM(Stream fin) : base(fin)
    {
        // leaveOpen is true, so disposing the archive leaves InputStream open; a stream that is
        // not a zip makes ZipArchive throw before InitFolders runs.
        _zip = new ZipArchive(InputStream, ZipArchiveMode.Read, true);
        InitFolders();
    }
    #endregion

    private void InitFolders()
    {
        // Root exists even for an archive with no messages; folders with nothing before the
        // messages directory hang directly under it.
        _rootFolder = new Folder() { Name = "Root", EntryID = "-1", Path = "/" };
        foreach (ZipArchiveEntry entry in _zip.Entries)
        {
            string name = entry.FullName;
            int messages = name.IndexOf(MessagesDirectory, StringComparison.Ordinal);
            // Message XMLs only; attachment files and other data (contacts, calendar) are skipped.
            if (messages < 0 || !name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) || name.Contains(AttachmentsDirectory))
                continue;
            // Keeps the trailing slash: for Accounts/me/com.microsoft.__Messages/Inbox/1.xml the
            // directory is Accounts/me/com.microsoft.__Messages/Inbox/, which is also that
            // folder's key and EntryID.
            string directory = name.Substring(0, name.LastIndexOf('/') + 1);
            // messages plus the directory constant's length marks where the folder path begins; in
            // the example above that is 12 + 25 = 37.
            Folder folder = GetOrAddFolder(directory, messages + MessagesDirectory.Length);
            // Counts only the XML entries directly in this folder; subfolder counts are not added.
            folder.ItemsCount++;
            if (!_messageEntries.TryGetValue(folder, out List<string> entries))
                _messageEntries.Add(folder, entries = new List<string>());
            entries.Add(name);
        }
    }

    /// <summary>
    /// The folder for a directory, created with its parents when missing. Directories up to
    /// messagesEnd (".../com.microsoft.__Messages/") make the account folder, named after the
    /// directory before it.
    /// </summary>
    private Folder GetOrAddFolder(string directory, int messagesEnd)
    {
        // Memoized by the full directory string, so each folder is created once, however many
        // entries share it, and parents built by recursion are reused.
        if (_folders.TryGetValue(directory, out Folder folder))
            return folder;
        Folder parent;
        string name;
        // A directory no longer than messagesEnd is the messages directory itself and stands for
        // the account: Accounts/me/com.microsoft.__Messages/ (length 37) gives account Accounts/me
        // and folder name me.
        if (directory.Length <= messagesEnd)
        {
            string account = directory.Substring(0, directory.Length - MessagesDirectory.Length).TrimEnd('/');
            // With no account prefix, the messages directory maps to Root, so its subfolders and
            // messages attach directly to Root.
            if (account.Length == 0)
            {
                _folders.Add(directory, _rootFolder);
                return _rootFolder;
            }
            parent = _rootFolder;
            name = account.Substring(account.LastIndexOf('/') + 1);
        }
        else
        {
            // Strips one path segment: .../Inbox/sub/ gives parent key .../Inbox/ and name sub;
            // the recursion ends at the account level.
            string trimmed = directory.TrimEnd('/');
            int cut = trimmed.LastIndexOf('/') + 1;
            parent = GetOrAddFolder(trimmed.Substring(0, cut), messagesEnd);
            name = trimmed.Substring(cut);
        }
        folder = new Folder() { Name = name, EntryID = directory };
        folder.Parent = parent;
        // The recursion registers each parent before its child, so AddSubfolder always receives a
        // parent that is already in the tree.
        parent.AddSubfolder(folder);
        parent.HasSubfolders = true;
        _folders.Add(directory, folder);
        return folder;
    }

    #region Implementation of abstract methods from BaseReader
    public override IEnumerable<Message> ReadMessages(Folder folder, bool includeSubfolders = false)
    {
        // Each folder from the hierarchy walk contributes only its own entries, because the inner
        // call passes false.
        if (includeSubfolders)
        {
            foreach (var fldr in Folder.RecursivelyThroughFolderHierarchy(folder))
            {
                foreach (var message in ReadMessages(fldr, false))
                {
                    yield return message;
                }
            }
        }
        else if (_messageEntries.TryGetValue(folder, out List<string> entries))
        {
            // Lazy: an entry is opened and parsed only when the caller advances the enumerator,
            // and entries come in zip order.
            foreach (string entryName in entries)
            {
                yield return ReadMessage(entryName);
            }
        }
    }

    public override IEnumerable<Message> ReadMessages(string folderEntryID)
    {
        // The folder is found by comparing EntryID strings over the whole tree, so the argument
        // must be a directory key with its trailing slash, or -1 for Root.
        return ReadMessages(Folder.RecursivelyThroughFolderHierarchy(RootFolder).FirstOrDefault(x => x.EntryID == folderEntryID), false);
    }

    public override Message ReadMessage(string EntryID)
    {
        var msg = new Message() { EntryID = EntryID };
        ReadMessage(msg);
        return msg;
    }

    /// <summary>
    /// Fills the message in place from the zip entry named by its EntryID. An XML error is
    /// recorded on the message.
    /// </summary>
    public override void ReadMessage(Message msg)
    {
        // EntryID is the exact zip entry name, forward slashes included.
        ZipArchiveEntry entry = _zip.GetEntry(msg.EntryID);
        if (entry == null)
            throw new ArgumentException("Message not found: " + msg.EntryID);
        // Length is the uncompressed size of the XML, narrowed to int.
        msg.Size = (int)entry.Length;
        // A Parent already set by the caller is kept; otherwise the entry's directory key gives
        // the folder.
        if (msg.Parent == null && _folders.TryGetValue(entry.FullName.Substring(0, entry.FullName.LastIndexOf('/') + 1), out Folder folder))
            msg.Parent = folder;
        // Every item is reported as a plain note, since only message XMLs were indexed.
        msg.MessageClass = "IPM.Note";
        try
        {
            emailsEmail email;
            using (Stream s = entry.Open())
                email = ((emails)_serializer.Deserialize(s)).email[0];
            CopyProps(msg, email);
        }
        catch (Exception ex)
        {
            msg.AddError(ex);
        }
    }

    public override void WriteAttachment(Attachment att, Stream outStream)
    {
        // AttachPathname comes from OPFAttachmentURL in CopyProps; a null value and a name missing
        // from the zip both end in the same ArgumentException.
        ZipArchiveEntry entry = att.AttachPathname == null ? null : _zip.GetEntry(att.AttachPathname);
        if (entry == null)
            throw new ArgumentException("Attachment reference is not accessible or doesn't exist.");
        // Copies the decompressed bytes into outStream at its current position, and leaves
        // outStream open.
        using (Stream s = entry.Open())
            s.CopyTo(outStream);
    }
    #endregion

    private static void CopyProps(Message msg, emailsEmail email)
    {
        msg.Subject = email.OPFMessageCopySubject?.Value;
        msg.Body = email.OPFMessageCopyBody?.Value;
        msg.HTMLBody = email.OPFMessageCopyHTMLBody?.Value;
        // A missing time becomes DateTime.MinValue rather than null, so callers must treat
        // MinValue as unknown.
        msg.SubmittedTime = ParseTime(email.OPFMessageCopySentTime);
        msg.DeliveryTime = ParseTime(email.OPFMessageCopyReceivedTime);
        msg.ModifiedTime = ParseTime(email.OPFMessageCopyModDate);

        // The sender is the first From address, else the first Sender address.
        var from = email.OPFMessageCopyFromAddresses?.emailAddress?.FirstOrDefault() ?? email.OPFMessageCopySenderAddress?.emailAddress?.FirstOrDefault();
        // With no From and no Sender address, the From fields are left as they were.
        if (from != null)
        {
            msg.FromName = from.OPFContactEmailAddressName;
            msg.FromEmailAddress = from.OPFContactEmailAddressAddress;
            msg.FromSMTPAddress = from.OPFContactEmailAddressAddress;
            msg.FromEmailAddressType = "SMTP";
        }

        // Replaces any earlier list, then appends To, CC and BCC in that order, each in document
        // order.
        msg.Recipients = new List<Recipient>();
        AddRecipients(msg, email.OPFMessageCopyToAddresses, RecipientType.PrimaryRecipient);
        AddRecipients(msg, email.OPFMessageCopyCCAddresses, RecipientType.Cc);
        AddRecipients(msg, email.OPFMessageCopyBCCAddresses, RecipientType.Bcc);

        // An absent list becomes an empty array, so the flag test and the loop below need no null
        // checks.
        var attachments = email.OPFMessageCopyAttachmentList?.messageAttachment ?? new emailsEmailOPFMessageCopyAttachmentListMessageAttachment[0];
        // Trimmed before comparing, so " True " and "1" both mark the message read.
        string isRead = email.OPFMessageGetIsRead?.Value?.Trim();
        // mfHasAttach is set when at least one attachment element exists and is ORed with 1, the
        // read bit; two attachments with IsRead true set both bits.
        msg.MessageFlags = (attachments.Length > 0 ? (int)PidTagMessageFlagsFlags.mfHasAttach : 0)
            | (isRead == "1" || "true".Equals(isRead, StringComparison.OrdinalIgnoreCase) ? 1 : 0);

        var list = new List<Attachment>();
        for (int i = 0; i < attachments.Length; i++)
        {
            var a = attachments[i];
            // Invalid file-name characters become '_'; a blank name becomes "NO_FILENAME".
            var longFilename = String.IsNullOrWhiteSpace(a.OPFAttachmentName) ?
                "NO_FILENAME" :
                string.Join("_", a.OPFAttachmentName.Split(Path.GetInvalidFileNameChars()));
            // EntryID and AttachmentIndex are both the list position, for example "0" for the
            // first; a blank name gives NO_FILENAME with an empty extension, and a/b.pdf gives
            // a_b.pdf with extension .pdf.
            list.Add(new Attachment()
            {
                EntryID = i.ToString(),
                AttachmentIndex = i,
                AttachLongFilename = longFilename,
                AttachExtension = Path.GetExtension(longFilename),
                AttachmentSize = int.TryParse(a.OPFAttachmentContentFileSize, out int size) ? size : -1,
                ContentID = a.OPFAttachmentContentID,
                // The attachment's zip entry, read back by WriteAttachment.
                AttachPathname = a.OPFAttachmentURL,
                AttachMethodValue = (int)PidTagAttachMethodValues.afByValue,
            });
        }
        msg.Attachments = list;
    }

    private static void AddRecipients(Message msg, emailsEmailAddressList addresses, RecipientType recipientType)
    {
        // A missing list, or one with no emailAddress children, adds nothing.
        if (addresses?.emailAddress == null)
            return;
        foreach (var address in addresses.emailAddress)
        {
            msg.Recipients.Add(new Recipient()
            {
                DisplayName = address.OPFContactEmailAddressName,
                EmailAddress = address.OPFContactEmailAddressAddress,
                SmtpAddress = address.OPFContactEmailAddressAddress,
                AddressType = "SMTP",
                RecipientType = recipientType
            });
        }
    }

    /// <summary>
    /// Times are ISO 8601 text in UTC and are returned as UTC, as MsgKit needs them. A missing or
    /// unreadable time becomes DateTime.MinValue.
    /// </summary>
    private static DateTime ParseTime(emailsEmailTextElement element)
    {
        // AssumeUniversal reads text without an offset as UTC and AdjustToUniversal converts text
        // that has an offset, so the result's Kind is Utc; a null element passes null, which
        // TryParse rejects.
        return DateTime.TryParse(element?.Value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out DateTime time)
            ? time : DateTime.MinValue;
    }

    protected override void Dispose(bool disposing)
    {
        // IsDisposed keeps the zip from being disposed twice; InputStream stays open because the
        // archive was created with leaveOpen.
        if (disposing && !IsDisposed)
            _zip.Dispose();
        base.Dispose(disposing);
    }
}
