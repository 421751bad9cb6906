/*
 * Reads sample mail files through the NDB layer (finding a node's block and its subnodes) and the
 * LTP layer (heap-on-node property contexts and table contexts), and checks the messaging objects
 * built from them. The file tests start from the fixed node ids of the store and root folder, walk
 * hierarchy tables by folder name, and then read a message's own property context through the node
 * id of a contents-table row. Other tests build property lists by hand to check how byte values of
 * the body and subject are decoded by code page or content-type charset, and how the HTML body
 * document's charset declarations come out. The Unicode and 2013 aliases differ only in their
 * page, block-entry and trailer types.
 */
using EMailLibrary.PST.LTP;
using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.Messaging;
using EMailLibrary.PST.NDB.Structs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using static EMailLibrary.PST.NDB.Structs.HeaderConstants;
using Ndb = EMailLibrary.PST.NDBLayer<EMailLibrary.PST.NDB.Structs.HeaderUnicode, EMailLibrary.PST.NDB.Structs.BTPAGEUnicode, EMailLibrary.PST.NDB.Structs.NBTENTRYUnicode, EMailLibrary.PST.NDB.Structs.BBTENTRYUnicode, EMailLibrary.PST.NDB.Structs.BTENTRYUnicode, EMailLibrary.PST.NDB.Structs.BlockIDUnicode, EMailLibrary.PST.NDB.Structs.SLENTRYUnicode, EMailLibrary.PST.NDB.Structs.SIENTRYUnicode, EMailLibrary.PST.NDB.Structs.BLOCKTRAILERUnicode>;
using Ltp = EMailLibrary.PST.LTP.LTPLayer<EMailLibrary.PST.NDB.Structs.HeaderUnicode, EMailLibrary.PST.NDB.Structs.BTPAGEUnicode, EMailLibrary.PST.NDB.Structs.NBTENTRYUnicode, EMailLibrary.PST.NDB.Structs.BBTENTRYUnicode, EMailLibrary.PST.NDB.Structs.BTENTRYUnicode, EMailLibrary.PST.NDB.Structs.BlockIDUnicode, EMailLibrary.PST.NDB.Structs.SLENTRYUnicode, EMailLibrary.PST.NDB.Structs.SIENTRYUnicode, EMailLibrary.PST.NDB.Structs.BLOCKTRAILERUnicode, EMailLibrary.PST.LTP.Structs.TCROWIDUnicode>;
using Ndb2013 = EMailLibrary.PST.NDBLayer<EMailLibrary.PST.NDB.Structs.HeaderUnicode, EMailLibrary.PST.NDB.Structs.BTPAGEUnicode2013, EMailLibrary.PST.NDB.Structs.NBTENTRYUnicode, EMailLibrary.PST.NDB.Structs.BBTENTRYUnicode2013, EMailLibrary.PST.NDB.Structs.BTENTRYUnicode, EMailLibrary.PST.NDB.Structs.BlockIDUnicode, EMailLibrary.PST.NDB.Structs.SLENTRYUnicode, EMailLibrary.PST.NDB.Structs.SIENTRYUnicode, EMailLibrary.PST.NDB.Structs.BLOCKTRAILERUnicode2013>;
using Ltp2013 = EMailLibrary.PST.LTP.LTPLayer<EMailLibrary.PST.NDB.Structs.HeaderUnicode, EMailLibrary.PST.NDB.Structs.BTPAGEUnicode2013, EMailLibrary.PST.NDB.Structs.NBTENTRYUnicode, EMailLibrary.PST.NDB.Structs.BBTENTRYUnicode2013, EMailLibrary.PST.NDB.Structs.BTENTRYUnicode, EMailLibrary.PST.NDB.Structs.BlockIDUnicode, EMailLibrary.PST.NDB.Structs.SLENTRYUnicode, EMailLibrary.PST.NDB.Structs.SIENTRYUnicode, EMailLibrary.PST.NDB.Structs.BLOCKTRAILERUnicode2013, EMailLibrary.PST.LTP.Structs.TCROWIDUnicode>;

namespace EMailLibrary.Tests
{
    /// <summary>
    /// Property contexts and tables of the sample files, read through the NDB and LTP layers as
    /// the PST reader joins them.
    /// </summary>
    public class LtpTests
    {
        /// <summary>
        /// Reads the parent's hierarchy table and returns the one subfolder with that name; Single
        /// throws when no subfolder or more than one has it, so a wrong or duplicate name fails the
        /// test here.
        /// </summary>
        private static Folder Child(Func<NodeID, IEnumerable<Folder>> readTable, uint parentNID, string name)
        {
            return readTable(new NodeID(NidType.NID_TYPE_HIERARCHY_TABLE, parentNID)).Single(f => f.Name == name);
        }

        [Fact]
        public void EnronStoreFoldersAndMessage()
        {
            using (var stream = File.OpenRead(Samples.Path("enron.pst")))
            {
                var ndb = new Ndb(stream, 8192);
                // Initialize is called before the LTP layer is built over the NDB layer and before
                // any node lookup; the 2013 test keeps the same order.
                ndb.Initialize();
                var ltp = new Ltp(ndb);

                // Message store and root folder: property contexts.
                var storeNode = ndb.FindBIDForNID(new NodeID(NID_MESSAGE_STORE), out var subnodes);
                // ReadHeapOnNode parses the node's block as a heap, and ReadProperties reads its
                // property context, given the subnodes from the lookup and GetNIDData as the
                // reader of further node data.
                var storeProps = ltp.ReadHeapOnNode(storeNode).ReadProperties<MessageStore>(subnodes, ndb.GetNIDData);
                // The store itself gets a null record key; its own RecordKey is then passed to
                // every folder and table read below.
                var store = MessagingObjectFactory<MessageStore>.Create(storeProps, new NodeID(NID_MESSAGE_STORE), null);
                Assert.Equal("Personal folders", store.DisplayName);
                Assert.Equal(16, store.RecordKey.Length);
                                // subnodes is reused: the out parameter overwrites it with the
                                // root folder's subnodes.
                                var rootNode = ndb.FindBIDForNID(new NodeID(NID_ROOT_FOLDER), out subnodes);
                var root = MessagingObjectFactory<Folder>.Create(ltp.ReadHeapOnNode(rootNode).ReadProperties<Folder>(subnodes, ndb.GetNIDData), new NodeID(NID_ROOT_FOLDER), store.RecordKey);
                Assert.Equal(("", 0, true), (root.Name, root.ItemsCount, root.HasSubfolders));

                // Hierarchy tables: names and counts of subfolders.
                Func<NodeID, IEnumerable<Folder>> readFolders = nid => ltp.ReadTableContext<Folder>(nid, store.RecordKey);
                // Folders come back in table row order, which the next lines rely on by taking
                // index 1.
                var top = readFolders(new NodeID(NidType.NID_TYPE_HIERARCHY_TABLE, NID_ROOT_FOLDER)).ToList();
                Assert.Equal(new[] { "SPAM Search Folder 2", "Top of Personal Folders", "Search Root" }, top.Select(f => f.Name));
                // The subtree entry id holds that folder's node id as a 32-bit value starting at
                // byte 20, read in the machine's byte order by BitConverter.
                Assert.Equal(top[1].NodeID.Value, BitConverter.ToUInt32(store.IpmSubTreeEntryId, 20));
                // Two levels down by name: a folder under the top folder, then the mailbox folder
                // inside it.
                var mailbox = Child(readFolders, Child(readFolders, top[1].NodeID.Value, "lokay-m").NodeID.Value, "MLOKAY (Non-Privileged)");
                Assert.Equal(1, mailbox.ItemsCount);
                // Each subfolder becomes its name and item count, joined in table order, so names,
                // counts and order are all checked at once.
                Assert.Equal("TW-Commercial Group 14, Systems 7, Sent Items 2, Personal 47",
                    string.Join(", ", readFolders(new NodeID(NidType.NID_TYPE_HIERARCHY_TABLE, mailbox.NodeID.Value)).Select(f => f.Name + " " + f.ItemsCount)));

                // Contents table row, then the message's own property context.
                var group = Child(readFolders, mailbox.NodeID.Value, "TW-Commercial Group");
                // Each contents-table row yields a Message whose NodeID is used below to find the
                // message's own node.
                var rows = ltp.ReadTableContext<Message>(new NodeID(NidType.NID_TYPE_CONTENTS_TABLE, group.NodeID), store.RecordKey).ToList();
                Assert.Equal(14, rows.Count);
                Assert.Equal("New OBA's", rows[0].Subject);
                var messageNode = ndb.FindBIDForNID(rows[0].NodeID, out subnodes);
                var message = new Message();
                // The message's full properties come from its own heap-on-node, the same path as
                // the store and root folder above.
                message.LoadProperties(ltp.ReadHeapOnNode(messageNode).ReadProperties<Message>(subnodes, ndb.GetNIDData));
                Assert.Equal("New OBA's", message.Subject);
                Assert.Equal("Lee  Dennis <Dennis.Lee@ENRON.com>", message.From);
                // DateTime equality compares ticks only, so the Kind of DeliveryTime does not
                // affect this check.
                Assert.Equal(new DateTime(2001, 10, 22, 20, 6, 22), message.DeliveryTime);
                // Start, middle and the absence of NUL together check that the whole body is
                // decoded, with its CR LF line ends kept.
                Assert.StartsWith("The attached OBA's have been submitted to the customers", message.Body);
                Assert.Contains("(http://www.zlti.com).\"\r\n***********", message.Body);
                Assert.DoesNotContain("\0", message.Body);
                Assert.True(message.HasAttachments);
                Assert.Equal(BodyFormat.Plain, message.BodyFormat);
            }
        }

        // "Привет" in windows-1251, the HTML body's raw bytes.
        private static readonly byte[] Cp1251Body = { 0xCF, 0xF0, 0xE8, 0xE2, 0xE5, 0xF2 };

        private static BaseProperty ContentType(string value)
        {
            // The same id is set on the inner property and on the named wrapper; the tests use
            // this property as the charset source for byte values.
            return new NamedProperty(new Property<string> { ID = (PropertyID)0x8001, Value = value }) { ID = (PropertyID)0x8001, Name = "content-type" };
        }

        [Theory]
        [InlineData(null, true)]                                     // code page property after the body
        [InlineData("text/html; charset=windows-1251", true)]       // charset not quoted
        [InlineData("text/html; charset=\"x-no-such-charset\"", false)] // unknown: UTF-8, error recorded
        public void BinaryHtmlBodyDecoding(string contentType, bool known)
        {
            // The HTML body is given as raw bytes, so the message has to choose an encoding to
            // turn it into text.
            var props = new List<BaseProperty> { new Property<byte[]> { ID = PropertyID.PidTagBodyHtml, Value = Cp1251Body } };
            // Either way the encoding source is added after the body, so decoding must not depend
            // on the order of the properties.
            props.Add(contentType == null ? new Property<int> { ID = PropertyID.PidTagInternetCodepage, Value = 1251 } : ContentType(contentType));
            var message = new Message();
            message.LoadProperties(props);
            // Known charset: the expected text; unknown: the same bytes read as UTF-8, where
            // invalid sequences become replacement characters.
            Assert.Equal(known ? "Привет" : Encoding.UTF8.GetString(Cp1251Body), message.HTMLBody);
            // A null Errors counts as zero; an unknown charset must add exactly one error.
            Assert.Equal(known ? 0 : 1, message.Errors?.Count ?? 0);
        }

        [Fact]
        public void HtmlBodyDocumentDeclaresUtf8()
        {
            var message = new Message { HTMLBody = "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=windows-1251\"><meta charset=\"windows-1251\"></head>" };
            // Both the http-equiv content charset and the meta charset attribute must read utf-8,
            // with the rest of the markup unchanged.
            Assert.Equal("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"><meta charset=\"utf-8\"></head>", message.HTMLBodyDocument);
        }

        [Theory]
        [InlineData("text/plain; charset=windows-1251", "Привет")]
        [InlineData("text/plain", null)]                             // no charset: UTF-8
        public void BinaryStringsLoadedByReflection(string contentType, string expected)
        {
            var message = new Message();
            // LoadPropertiesReflection is a second loading path; here the subject is given as
            // bytes and decoded by the content-type charset.
            message.LoadPropertiesReflection(new List<BaseProperty> { new Property<byte[]> { ID = PropertyID.PidTagSubject, Value = Cp1251Body }, ContentType(contentType) });
            // A null expected value in the data stands for the same bytes decoded as UTF-8.
            Assert.Equal(expected ?? Encoding.UTF8.GetString(Cp1251Body), message.Subject);
        }

        [Fact]
        public void Ost2013RtfBody()
        {
            using (var stream = File.OpenRead(Samples.Path("pstextractortest@outlook.com.ost")))
            {
                var ndb = new Ndb2013(stream, 65536);
                ndb.Initialize();
                var ltp = new Ltp2013(ndb);
                // No store is read in this test, so a new 16-byte array is passed as the record
                // key to every table read.
                var uid = new byte[16];
                Func<NodeID, IEnumerable<Folder>> readFolders = nid => ltp.ReadTableContext<Folder>(nid, uid);
                var folder = NID_ROOT_FOLDER;
                // Walks from the root one folder per name; each step reads the current folder's
                // hierarchy table, so a missing name throws in Child.
                foreach (var name in new[] { "Root - Mailbox", "IPM_SUBTREE", "Calendar", "United States holidays" })
                {
                    folder = Child(readFolders, folder, name).NodeID.Value;
                }
                // Only the first row of the last folder's contents table is read.
                var row = ltp.ReadTableContext<Message>(new NodeID(NidType.NID_TYPE_CONTENTS_TABLE, folder), uid).First();
                var messageNode = ndb.FindBIDForNID(row.NodeID, out var subnodes);
                var message = new Message();
                message.LoadProperties(ltp.ReadHeapOnNode(messageNode).ReadProperties<Message>(subnodes, ndb.GetNIDData));

                Assert.Equal(BodyFormat.RTF, message.BodyFormat);
                // A clean read leaves Errors null, not an empty list.
                Assert.Null(message.Errors);
                Assert.StartsWith(@"{\rtf1\ansi\fbidis\ansicpg1252\deff0", message.RtfBody);
                // Line ends copied from the initial dictionary come out as CR LF.
                Assert.Contains("Symbol;}}\r\n{\\colortbl;", message.RtfBody);
                // No LF CR pair may appear anywhere, so no line end is written in reverse order.
                Assert.DoesNotContain("\n\r", message.RtfBody);
            }
        }
    }
}
