/*
 * Reads an mbox file with MimeKit. ReadMessages rewinds and parses messages one after another, and
 * the parser's begin and end events write each message's byte offset and length into
 * _currentMessage. That is why _currentMessage must be assigned before ParseMessage runs.
 * ReadMessage, WriteAttachment and SaveMessage do not use the shared stream: they open the file
 * again by name and parse only that message's byte span as a standalone entity. InputStream must
 * therefore be a FileStream.
 */
using MimeKit;
using MimeKit.IO;
using EMailLibrary.PST.NDB.Structs;
using EMailLibrary.PST.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace EMailLibrary.PST.Readers;

internal class ReaderMBOX : BaseReader
{
    #region Instance vars
    Folder _rootFolder;
    Message _currentMessage;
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
    internal ReaderMBOX(Stream fin) : base(fin)
    {
        InitRootFolder();
    }
    #endregion

    private void InitRootFolder()
    {
        _rootFolder = new Folder() { Name = "Root", EntryID = "-1", Path = "/" };
        _rootFolder.ItemsCount = -1;
    }
    /// <summary>
    /// For reading MBOXs
    /// </summary>
    private MimeParser CreateMBOXParser(bool registerEvents)
    {
        // Each enumeration starts at offset 0, whatever earlier reads did. The third argument puts
        // the parser in persistent mode, so content is read back from the stream on demand instead
        // of being copied.
        InputStream.Position = 0;
        MimeParser parser = new MimeParser(InputStream, MimeFormat.Mbox, true);
        if(registerEvents)
        {
            parser.MimeMessageBegin += _parser_MimeMessageBegin;
            parser.MimeMessageEnd += _parser_MimeMessageEnd;
        }

        return parser;
    }
    /// <summary>
    /// For reading single messages
    /// </summary>
    protected MimeParser CreateEntityParser(BoundStream boundStream)
    {
        return new MimeParser(boundStream, MimeFormat.Entity, true);
    }
    private void _parser_MimeMessageEnd(object sender, MimeMessageEndEventArgs e)
    {
        // Both offsets come from the parser's position in the mbox. A message spanning bytes 100
        // to 350 gets Position 100 and Size 250.
        _currentMessage.Position = e.BeginOffset;
        _currentMessage.Size = (int)(e.EndOffset - e.BeginOffset);
    }
    private void _parser_MimeMessageBegin(object sender, MimeMessageBeginEventArgs e)
    {
        _currentMessage.Position = e.BeginOffset;
    }
    #region Implementation of abstarct methods from BaseReader

    public override Folder GetFolder(string folderPath)
    {
        return RootFolder;
    }
    public override IEnumerable<Messaging.Message> ReadMessages(string folderEntryID)
    {
        return ReadMessages(null, true);
    }
    public override Messaging.Message ReadMessage(string EntryID)
    {
        var msg = new Messaging.Message() { EntryID = EntryID };
        ReadMessage(msg);
        return msg;
    }
    public override void ReadMessage(Messaging.Message msg)
    {
        // EntryID must hold at least three parts separated by '|'. The second part is the byte
        // offset and the third is the length, both parsed as integers, so any other form throws.
        string[] arr = msg.EntryID.Split(new char[] { '|' });
        string commonStoreEntryID = arr[0];
        long position = long.Parse(arr[1]);
        int size = int.Parse(arr[2]);

        string requiredFile = (InputStream as FileStream).Name;

        // A separate read-only handle leaves InputStream's position untouched, so this works while
        // an enumeration is in progress.
        using(FileStream sourceStream = new FileStream(requiredFile,
           FileMode.Open, FileAccess.Read, FileShare.Read))
        {

            using(var stream = new BoundStream(sourceStream, position, position + size, false))
            {
                MimeKitHelper.CopyPropsFromMimeMessage(ref msg,
                    CreateEntityParser(stream).ParseMessage()
                    , position, size, this);
                msg.Parent = _rootFolder;

                sourceStream.Flush();
                sourceStream.Close();
            }


        }
    }
    public override IEnumerable<Messaging.Message> ReadMessages(Folder folder, bool includeSubFolders)
    {
        MimeParser parser = CreateMBOXParser(true);
        MimeMessage iMessage;
        while(!parser.IsEndOfStream)
        {
            // Each message gets a new object. The caller keeps the instance yielded here, and the
            // next pass replaces only the field.
            _currentMessage = new Messaging.Message();

            iMessage = parser.ParseMessage();

            MimeKitHelper.CopyPropsFromMimeMessage(ref _currentMessage, iMessage
                , _currentMessage.Position, _currentMessage.Size, this);

            _currentMessage.Parent = _rootFolder;

            yield return _currentMessage;
        }
    }
    #endregion

    public override void WriteAttachment(Attachment att, Stream outStream)
    {
        var msg = att.Parent as Message;
        using(var file = new FileStream(((InputStream as FileStream).Name), FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            using(var stream = new BoundStream(file, msg.Position, msg.Position + msg.Size, false))
            {
                var parser = CreateEntityParser(stream);

                var message = parser.ParseMessage();
                List<MimeEntity> attachments = new List<MimeEntity>();

                // The list holds the parts MimeKit flags as attachments plus inline parts that
                // carry a file name, in BodyParts order. att.AttachmentIndex indexes this list,
                // and an index past its end throws.
                attachments.AddRange(
                    message.BodyParts.Where(
                        x => x.IsAttachment || (x.ContentDisposition is not null && !string.IsNullOrEmpty(x.ContentDisposition.FileName) && x.ContentDisposition.Disposition == "inline")
                        ));

                MimeEntity attachment = attachments[att.AttachmentIndex];

                // Attached messages are written whole; other parts are decoded from their transfer
                // encoding before writing.
                if(attachment is MessagePart)
                {
                    (attachment as MessagePart).Message.WriteTo(outStream);
                }
                else
                {
                    (attachment as MimePart).Content.DecodeTo(outStream);
                }
                file.Flush();
                file.Close();
            }
        }

    }

    public override void SaveMessage(Messaging.Message msg, string path)
    {
        // FileMode.Create replaces any existing file at path.
        using(var file = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
        {
            // The raw message is MIME text; an Outlook message file is converted from it.
            if (Path.GetExtension(path).ToLower() != ".msg")
            {
                SaveMessage(msg, file);
                return;
            }
            // The MIME text is buffered in memory and rewound so the converter reads it from the
            // start.
            var mime = new MemoryStream();
            SaveMessage(msg, mime);
            mime.Position = 0;
            MsgKit.Converter.ConvertEmlToMsg(mime, file);
        }
    }
    public override void SaveMessage(Messaging.Message msg, Stream s)
    {
        string[] arr = msg.EntryID.Split(new char[] { '|' });
        string commonStoreEntryID = arr[0];
        long position = long.Parse(arr[1]);
        int size = int.Parse(arr[2]);

        string requiredFile = (InputStream as FileStream).Name;

        using(FileStream sourceStream = new FileStream(requiredFile,
           FileMode.Open, FileAccess.Read, FileShare.Read))
        {

            using(var stream = new BoundStream(sourceStream, position, position + size, false))
            {
                var msgKitMsg = CreateEntityParser(stream).ParseMessage();

                msgKitMsg.WriteTo(s);
            }


        }
    }
}
