/*
 * Reads an EMLX file as one message. The file holds a first line giving a byte count, then that
 * many bytes of MIME text, then an XML property list. ReadMessage rewinds, finds the byte offset
 * where the MIME text starts and loads only that span through a bounded stream. It then parses the
 * XML tail as key and value pairs. ReadMessages yields one message through the inherited
 * ReadMessage(string), which lands back in this override.
 */
using MimeKit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using EMailLibrary.PST.Messaging;
using MimeKit.IO;

namespace EMailLibrary.PST.Readers;

internal class ReaderEMLX : ReaderMHT
{
    #region Constructors
    internal ReaderEMLX(Stream fin) : base(fin)
    {
    }
    #endregion
    #region Implementation of abstarct methods from BaseReader    
    public override void ReadMessage(Messaging.Message msg)
    {
        long position = InputStream.Position;
        var length = InputStream.Length;
        if(position > 0 && InputStream.CanSeek) {
            InputStream.Seek(0, SeekOrigin.Begin);
        }
        string line;
        StreamReader reader = new StreamReader(InputStream);
        // The first line must parse as a number, or this throws: the byte count of the message
        // that starts after it.
        long count = long.Parse((line = reader.ReadLine()).Trim());
        // StreamReader reads ahead, so InputStream.Position is already past the first line;
        // ActualPosition subtracts the bytes still buffered and unread. With a first line "1234"
        // plus a newline, start is 5 and end is 1239.
        long start = reader.ActualPosition();
        long end = start + count;
        MimeMessage iMessage = MimeMessage.Load(new BoundStream(InputStream, start, end, leaveOpen: true));
        MimeKitHelper.CopyPropsFromMimeMessage(ref msg, iMessage, start, (int)count, this);
        msg.Parent = RootFolder;
        msg.Position = start;
        msg.Size = (int)(end - start);
        // Everything after the counted span is the XML tail. A file that ends exactly at end gives
        // an empty array, and the XML parsing is skipped.
        byte[] data = new byte[InputStream.Length - end];
        InputStream.Seek(end, SeekOrigin.Begin);
        InputStream.Read(data, 0, data.Length);
        if(data != null && data.Length > 0) {
            string xmlContent = System.Text.Encoding.UTF8.GetString(data);
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xmlContent);
            XmlNodeList nodes = xmlDoc.GetElementsByTagName("dict")[0].ChildNodes;
            var tmpFlagsTest = new Dictionary<string, object>();
            for(int i = 0; i < nodes.Count; i++) {
                XmlNode curNode = nodes[i];
                i++;
                if(curNode.Name.ToLower() == "key") {
                    XmlNode nextNode = nodes[i];
                    tmpFlagsTest.Add(curNode.InnerXml, nextNode.InnerXml);
                }
            }
        }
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
