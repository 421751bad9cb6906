/*
 * Reads an MHT or EML file as a single message that fills the whole stream. It reuses the mbox
 * reader's span-based attachment and save methods. ReadMessage rewinds a seekable stream and lets
 * MimeKit load everything from offset 0, and ReadMessages yields that one message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EMailLibrary.PST.Messaging;
using MimeKit;
using MimeKit.IO;

namespace EMailLibrary.PST.Readers;

internal class ReaderMHT : ReaderMBOX
{
    #region Overrides from BaseReader
    public override Folder RootFolder
    {
        get
        {
            return _rootFolder;
        }
    }
    #endregion
    #region instance 
    /// <summary>
    /// Hides the base class's root folder with one whose ItemsCount is 1. Messages read here point
    /// to this folder.
    /// </summary>
    Folder _rootFolder = new Folder() { Name = "Root", EntryID = "-1", Path = "/", ItemsCount = 1 };
    #endregion
    #region Constructors
    internal ReaderMHT(Stream fin) : base(fin)
    {
    }
    #endregion
    #region Implementation of abstarct methods from BaseReader    
    public override void ReadMessage(Messaging.Message msg)
    {
        long position = InputStream.Position;
        if(InputStream.Length <= 0)
        {
            throw new InvalidOperationException("The InputStream length is 0. Possibly an empty file.");
        }
        if(position > 0 && InputStream.CanSeek) InputStream.Seek(0, SeekOrigin.Begin);
        MimeMessage iMessage = MimeMessage.Load(InputStream);
        // Offset 0 and the full stream length are passed as the message's span.
        MimeKitHelper.CopyPropsFromMimeMessage(ref msg, iMessage, 0, (int)InputStream.Length, this);
        msg.Parent = _rootFolder;
    }
    public override IEnumerable<Messaging.Message> ReadMessages(Folder folder, bool includeSubfolders = false)
    {
        yield return ReadMessage(string.Empty);
    }
    public override IEnumerable<Messaging.Message> ReadMessages(string folderEntryID)
    {
        return ReadMessages(null, false);
    }
    #endregion
}
