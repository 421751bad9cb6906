/*
 * Turns the node and block layer (_ndb) and the heap and table layer (_ltp) into a messaging
 * model: a message store, a folder tree, messages with their recipients and attachments, and
 * attachment content written to a stream. The constructor builds both layers, initializes _ndb and
 * reads the message store first, because every folder, message and attachment created later takes
 * the store's ProviderUID. Folders are read recursively through hierarchy tables. Messages come
 * from a folder's contents table and are filled from their own heap, with recipient and attachment
 * tables found in the message's subnode B-tree. Named properties are resolved lazily through the
 * name-to-ID map node.
 */
using EMailLibrary.PST.BTree;
using EMailLibrary.PST.LTP;
using EMailLibrary.PST.LTP.Higher;
using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.Messaging;
using EMailLibrary.PST.Messaging.Structs;
using EMailLibrary.PST.NDB.Structs;
using EMailLibrary.PST.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace EMailLibrary.PST.Readers
{
    /// <summary>
    /// Holds all reading logic once for every on-disk record layout; the type parameters only
    /// choose the structures the layers parse, and each must have a parameterless constructor so
    /// the layers can create instances while reading.
    /// </summary>
    internal abstract class Reader<HEADERType,
        BTPAGEType,
        NBTENTRYType,
        BBTENTRYType,
        BTENTRYType,
        BlockIDType,
        SLENTRYType,
        SIENTRYType,
        BLOCKTRAILERType,
        TCROWIDType> : BaseMSFormatsReader
        where HEADERType : EMailLibrary.PST.NDB.Structs.Header, new()
        where BTPAGEType : EMailLibrary.PST.NDB.Structs.IBTPAGE, new()
        where NBTENTRYType : EMailLibrary.PST.NDB.Structs.INBTENTRY, new()
        where BBTENTRYType : EMailLibrary.PST.NDB.Structs.IBBTENTRY, new()
        where BTENTRYType : EMailLibrary.PST.NDB.Structs.IBTENTRY, new()
        where BlockIDType : EMailLibrary.PST.NDB.Structs.IBlockID, new()
        where SLENTRYType : EMailLibrary.PST.NDB.Structs.ISLENTRY, new()
        where SIENTRYType : EMailLibrary.PST.NDB.Structs.ISIENTRY, new()
        where BLOCKTRAILERType : new()
        where TCROWIDType : EMailLibrary.PST.LTP.Structs.ITCROWID, new()
    {

        /// <summary>
        /// Filled on the first RootFolder access; SetParentFolder also searches it so that folders
        /// already read are reused instead of read again.
        /// </summary>
        private Folder _rootFolder = null;
        /// <summary>
        /// Stays null until a named property is first resolved; see the NamedPropertyContext
        /// getter.
        /// </summary>
        private NamedPropertyContext _namedPropertyContext = null;
        /// <summary>
        /// Set once by the constructor, before any folder or message is read, since GetFolder,
        /// SetParentFolder and the table readers all dereference its ProviderUID.
        /// </summary>
        private MessageStore _messageStore = null;

        /// <summary>
        /// On first use, finds the NID_NAME_TO_ID_MAP node and its subnode tree, reads that node's
        /// heap and properties, and builds the context from them; every later call returns the same
        /// cached instance.
        /// </summary>
        private NamedPropertyContext NamedPropertyContext
        {
            get
            {
                if (_namedPropertyContext == null)
                {
                    SubnodeBTree ltpSubnodeBTree;
                    var nameToIdMap = _ndb.FindBIDForNID(new NodeID(NID_NAME_TO_ID_MAP), out ltpSubnodeBTree);
                    var heapOnNode = _ltp.ReadHeapOnNode(nameToIdMap);
                    var properties = heapOnNode.ReadProperties<NamedPropertyContext>(ltpSubnodeBTree, _ndb.GetNIDData);
                    _namedPropertyContext = PropertyObjectFactory<NamedPropertyContext>.Create(properties);
                }
                return _namedPropertyContext;
            }
        }


        /// <summary>
        /// Reading the root reads the whole folder tree below it, because GetFolder recurses into
        /// subfolders; passing true skips the parent lookup, and the path is fixed to "/".
        /// </summary>
        public override Folder RootFolder
        {
            get
            {
                if (_rootFolder == null)
                {
                    _rootFolder = GetFolder(new NodeID(NID_ROOT_FOLDER), true);
                    _rootFolder.Path = "/";
                }
                return _rootFolder;
            }
        }

        /// <summary>
        /// Both layers are created together by the constructor; _ltp reads through this same _ndb
        /// instance.
        /// </summary>
        internal NDBLayer<HEADERType, BTPAGEType, NBTENTRYType, BBTENTRYType, BTENTRYType, BlockIDType, SLENTRYType, SIENTRYType, BLOCKTRAILERType> _ndb;
        internal LTPLayer<HEADERType, BTPAGEType, NBTENTRYType, BBTENTRYType, BTENTRYType, BlockIDType, SLENTRYType, SIENTRYType, BLOCKTRAILERType, TCROWIDType> _ltp;

        /// <summary>
        /// _ltp is created over _ndb before Initialize is called, and ReadMessageStore needs the
        /// initialized _ndb, so these four steps must stay in this order.
        /// </summary>
        internal Reader(Stream fin, uint blockSize) : base(fin)
        {
            _ndb = new NDBLayer<HEADERType, BTPAGEType, NBTENTRYType, BBTENTRYType, BTENTRYType, BlockIDType, SLENTRYType, SIENTRYType, BLOCKTRAILERType>(fin, blockSize);
            _ltp = new LTPLayer<HEADERType, BTPAGEType, NBTENTRYType, BBTENTRYType, BTENTRYType, BlockIDType, SLENTRYType, SIENTRYType, BLOCKTRAILERType, TCROWIDType>(_ndb);
            _ndb.Initialize();
            ReadMessageStore();
        }

        /// <summary>
        /// Handles only a heap held in a single block and throws NotImplementedException otherwise.
        /// The record key property must appear exactly once, because Single throws when it is
        /// missing or repeated; its bytes go in the same argument position where later calls pass
        /// ProviderUID.
        /// </summary>
        private void ReadMessageStore()
        {
            var nid = new NodeID(NID_MESSAGE_STORE);
            SubnodeBTree ltpSubnodeBTree;
            var msgStoreBBTEntry = _ndb.FindBIDForNID(nid, out ltpSubnodeBTree);
            var heapOnNode = _ltp.ReadHeapOnNode(msgStoreBBTEntry);
            if(heapOnNode.HNBlocks.Count() > 1)
            {
                throw new NotImplementedException();
            }

            var messageStoreProperties = heapOnNode.ReadProperties<MessageStore>(ltpSubnodeBTree, _ndb.GetNIDData);
            _messageStore = MessagingObjectFactory<MessageStore>.Create(messageStoreProperties, nid,
                messageStoreProperties.Single(x => x.ID == PropertyID.PidTagRecordKey).ValueObj as byte[]);
        }


        /// <summary>
        /// Reads one folder's heap and properties and then its whole subtree. A parent folder is
        /// looked up only when the caller doesn't skip it, the node reports a nonzero parent NID
        /// and the node is not the root; subfolders read by readSubFolders pass true and get their
        /// Parent from the caller instead.
        /// </summary>
        private Folder GetFolder(NodeID nodeID, bool skipSettingParentFolder = false)
        {
            SubnodeBTree subnodeBTree;
            uint nidParent;
            var bbtEntry = _ndb.FindBIDForNID(nodeID, out subnodeBTree, out nidParent);
            var heapOnNode = _ltp.ReadHeapOnNode(bbtEntry);
            if (heapOnNode.HNBlocks.Count() > 1)
            {
                throw new NotImplementedException();
            }
            var properties = heapOnNode.ReadProperties<Folder>(subnodeBTree, _ndb.GetNIDData);
            var folder = MessagingObjectFactory<Folder>.Create(properties, nodeID, _messageStore.ProviderUID);
            if (!skipSettingParentFolder && nidParent != 0 && nodeID.Value != NID_ROOT_FOLDER)
            {
                SetParentFolder(nidParent, folder);
            }
            if (folder.HasSubfolders)
            {
                // Recurses: each subfolder is read through GetFolder, which in turn reads its own
                // subfolders, so the depth of recursion follows the depth of the folder tree.
                readSubFolders(folder, nodeID);
            }
            return folder;
        }

        private void readSubFolders(Folder folder, NodeID parentNID)
        {
            // The hierarchy table NID is built from the hierarchy-table type and the parent
            // folder's NID value.
            NodeID hierarchyTableNID = new NodeID(NidType.NID_TYPE_HIERARCHY_TABLE, parentNID.Value);
            var subfolderNIDs = GetSubfolderNIDs(hierarchyTableNID);
            foreach (var nid in subfolderNIDs)
            {
                var subfolder = GetFolder(nid, true);
                subfolder.Parent = folder;
                folder.AddSubfolder(subfolder);
            }
        }

        private IEnumerable<NodeID> GetSubfolderNIDs(NodeID hierarchyTableNID)
        {
            // Each row ID in the table's row index becomes a NodeID; only rows of the
            // normal-folder type are kept, so rows of any other type are skipped. The query is
            // lazy and runs when readSubFolders enumerates it.
            var hierarchyTCRowIndex = _ltp.ReadTableRowIndex(hierarchyTableNID);

            var subfolderNodeIDs = hierarchyTCRowIndex.TCROWIDs.Select(x => new NodeID(x.DwRowID));
            return subfolderNodeIDs.Where(x => x.nidType == NidType.NID_TYPE_NORMAL_FOLDER);
        }

        /// <summary>
        /// An iterator: nothing is read until the caller enumerates. With includeSubfolders each
        /// folder yielded by the hierarchy walk is read non-recursively in turn, so every message
        /// is yielded once per folder that holds it.
        /// </summary>
        public override IEnumerable<Message> ReadMessages(Folder folder, bool includeSubfolders = false)
        {

            if (includeSubfolders)
            {
                var subfolders = Folder.RecursivelyThroughFolderHierarchy(folder);
                foreach (var fldr in subfolders)
                {
                    foreach (var message in ReadMessages(fldr, false))
                    {
                        yield return message;
                    }
                }
            }
            else
            {
                // A folder whose ItemsCount is zero or negative yields nothing, and its contents
                // table is never opened.
                if (folder.ItemsCount <= 0)
                {
                    yield break;
                }

                // Each row of the contents table becomes a Message, and each one is filled through
                // ReadMessage before it is yielded, so callers always receive messages with loaded
                // properties.
                var nid = new NodeID(NidType.NID_TYPE_CONTENTS_TABLE, folder.NodeID);
                var messages = _ltp.ReadTableContext<Message>(nid, _messageStore.ProviderUID);
                foreach (var message in messages)
                {
                    message.Parent = folder;
                    ReadMessage(message);
                    yield return message;
                }
            }

        }

        /// <summary>
        /// Fills a message that came from a contents table. When its node can't be found, the error
        /// is recorded on the message and the method returns without throwing. The message must
        /// already have a Folder. Named properties are resolved through NamedPropertyHandler, and
        /// messages of class "IPM.Task" stop after their properties, without recipients or
        /// attachments.
        /// </summary>
        public override void ReadMessage(Message msg)
        {
            SubnodeBTree msgSubnodeBTree;
            uint _;
            var msgBBTNode = _ndb.FindBIDForNID(msg.NodeID, out msgSubnodeBTree, out _);
            if (msgBBTNode == null)
            {
                msg.AddError(new InvalidOperationException("msgBBTNode not found."));
                return;
            }

            if (msg.Folder == null)
            {
                throw new System.ArgumentException("This should not happen!");
            }

            var heapOnNode = _ltp.ReadHeapOnNode(msgBBTNode);
            var properties = heapOnNode.ReadProperties<Message>(msgSubnodeBTree, _ndb.GetNIDData, NamedPropertyHandler);
            msg.LoadProperties(properties);

            if (msg.MessageClass == "IPM.Task")
            {
                return;
            }
            ReadRecipients(msg, msgSubnodeBTree);
            ReadAttachments(msg, msgSubnodeBTree);
        }

        /// <summary>
        /// Builds a message straight from its NID rather than from a table row. When the new
        /// message has no Folder, its parent is set from the node's parent NID. Recipients and
        /// attachments are read for every message class here, tasks included.
        /// </summary>
        public Message ReadMessage(NodeID messageNodeID)
        {
            SubnodeBTree msgSubnodeBTree;
            uint nidParent;
            var msgBBTNode = _ndb.FindBIDForNID(messageNodeID, out msgSubnodeBTree, out nidParent);

            var heapOnNode = _ltp.ReadHeapOnNode(msgBBTNode);
            var properties = heapOnNode.ReadProperties<Message>(msgSubnodeBTree, _ndb.GetNIDData, NamedPropertyHandler);
            var message = MessagingObjectFactory<Message>.Create(properties, messageNodeID, _messageStore.ProviderUID);
            if (message.Folder == null)
            {
                SetParentFolder(nidParent, message);
            }
            ReadRecipients(message, msgSubnodeBTree);
            ReadAttachments(message, msgSubnodeBTree);
            return message;
        }


        /// <summary>
        /// Throws when the object already has a parent. The loaded tree is searched only if the
        /// root has been read; otherwise the folder is read through GetFolder with the default
        /// argument, so that folder resolves its own parent in turn, climbing until the root or a
        /// zero parent NID. ParentEntryId is set only on this path.
        /// </summary>
        private void SetParentFolder(uint nidParent, MessagingObject mo)
        {
            if (mo.Parent != null)
            {
                throw new ArgumentException("Messaging object parent is already set.");
            }

            if (_rootFolder != null)
            {//Search for folder as it might already have been read
                foreach (var fldr in Folder.RecursivelyThroughFolderHierarchy(_rootFolder))
                {
                    if (fldr.NodeID.Value == nidParent)
                    {//Already there
                        mo.Parent = fldr;
                        break;
                    }
                }
            }
            if (mo.Parent == null)
            {//not found
                NodeID nid = new NodeID(nidParent);
                mo.ParentEntryId = EntryID.Create(_messageStore.ProviderUID, nid);
                mo.Parent = GetFolder(nid);
            }
        }

        /// <summary>
        /// The entry ID string is turned into a NodeID, and the NID overload does the rest.
        /// </summary>
        public override Message ReadMessage(string EntryID)
        {
            return ReadMessage(NodeID.FromEntryID(EntryID));
        }

        /// <summary>
        /// Replaces the property in place through ref with a NamedProperty. The map index is the
        /// property ID minus 0x8000, so ID 0x8003 matches the entry whose wPropIdx is 3; Single
        /// throws unless exactly one entry matches. For identifier kinds other than String and
        /// Numerical the property is left unchanged.
        /// </summary>
        private void NamedPropertyHandler(ref BaseProperty p)
        {
            uint propID = (uint)p.ID;
            var nAMEID = NamedPropertyContext.NameIDs.Single(x => x.wPropIdx == propID - 0x8000);
            switch (nAMEID.N)
            {
                case NamedPropertIdentifierType.String:
                    // For string names, dwPropertyID is a byte offset into StreamString that holds
                    // a 4-byte length followed by the UTF-16 name; an offset of 16 with a length
                    // of 8 reads bytes 20 to 27, which gives four characters.
                    var lenstrName = System.BitConverter.ToUInt32(NamedPropertyContext.StreamString, (int)nAMEID.dwPropertyID);
                    var strName = NamedPropertyContext.StreamString.GetBufferPart(nAMEID.dwPropertyID + 4, (int)lenstrName);
                    var sName = Encoding.Unicode.GetString(strName);
                    p = new NamedProperty(p) { Name = sName };
                    break;
                case NamedPropertIdentifierType.Numerical:

                    Guid guid;
                    // wGuid 1 and 2 select the two fixed property sets; values from 3 up index the
                    // GUID stream in 16-byte steps, so wGuid 5 reads bytes 32 to 47; wGuid 0
                    // throws.
                    if (nAMEID.wGuid == 0x0001)
                    {
                        guid = Guid.Parse(PropertySets.PS_MAPI);
                    }
                    else if (nAMEID.wGuid == 0x0002)
                    {
                        guid = Guid.Parse(PropertySets.PS_PUBLIC_STRINGS);
                    }
                    else if (nAMEID.wGuid >= 0x0003)
                    {
                        var byteOffset = (nAMEID.wGuid - 3) * 16;
                        var arrGUID = NamedPropertyContext.StreamGUID.GetBufferPart(byteOffset, 16);
                        guid = new Guid(arrGUID);
                    }
                    else
                    {
                        throw new ArgumentException($"nAMEID.wGuid = {nAMEID.wGuid} not recognized");
                    }
                    // The name comes from the common property set table when both GUID and ID
                    // match, otherwise it is the decimal text of dwPropertyID; SingleOrDefault
                    // throws if the table holds two matching entries.
                    var psEntry = PropertySets.Common.SingleOrDefault(x => x.SetGUID == guid && x.ID == nAMEID.dwPropertyID);
                    p = new NamedProperty(p) { Name = psEntry == null ? nAMEID.dwPropertyID.ToString() : psEntry.Name };
                    break;
            }
        }

        /// <summary>
        /// Does nothing, and leaves Recipients untouched, when the message has no subnode tree or
        /// that tree holds no recipient table node. A BIDSub of 0 means the table has no subnode
        /// tree of its own, so null is passed on.
        /// </summary>
        private void ReadRecipients(Message msg, SubnodeBTree subnodeBTree)
        {
            if (subnodeBTree != null)
            {
                var recipientTableNode = BTreeSearch.FindNode(subnodeBTree.RootNode, (uint)SpecialNID.NID_RECIPIENT_TABLE) as NBTLeafNode;
                if (recipientTableNode != null)
                {
                    SubnodeBTree recptSubnodeBTree = null;
                    var recipientTable = _ndb.FindBBTNode(recipientTableNode.BIDData);
                    if (recipientTableNode.BIDSub != 0)
                    {
                        recptSubnodeBTree = _ndb.ReadSubnodeBTree(recipientTableNode.BIDSub);
                    }
                    var heapOnNode = _ltp.ReadHeapOnNode(recipientTable);
                    var recipients = heapOnNode.GetTableContext<Recipient, TCROWIDType, BLOCKTRAILERType>(recptSubnodeBTree, _ndb.BlockSize, _ndb.GetNIDDataBlocks, _messageStore.ProviderUID);
                    msg.Recipients = recipients == null ? null : recipients.ToList();
                }
            }
        }

        /// <summary>
        /// Finds the attachment table in the message's subnode tree, drops rows whose method is
        /// ATTACH_NO_ATTACHMENT, and then loads each remaining attachment's own properties. When
        /// the message has no subnode tree or no attachment table, Attachments is left as it was.
        /// </summary>
        private void ReadAttachments(Message msg, SubnodeBTree subnodeBTree)
        {
            if (subnodeBTree != null)
            {
                SubnodeBTree attSubnodeBTree = null;
                var attTableNode = BTreeSearch.FindNode(subnodeBTree.RootNode, (uint)SpecialNID.NID_ATTACHMENT_TABLE) as NBTLeafNode;
                if (attTableNode != null)
                {
                    var attachmentTable = _ndb.FindBBTNode(attTableNode.BIDData);
                    if (attTableNode.BIDSub != 0)
                    {
                        attSubnodeBTree = _ndb.ReadSubnodeBTree(attTableNode.BIDSub);
                    }
                    var heapOnNode = _ltp.ReadHeapOnNode(attachmentTable);
                    var attachments = heapOnNode.GetTableContext<Attachment, TCROWIDType, BLOCKTRAILERType>(attSubnodeBTree, _ndb.BlockSize, _ndb.GetNIDDataBlocks, _messageStore.ProviderUID);
                    attachments = attachments?.Where(x => x.AttachMethod != AttachMethod.ATTACH_NO_ATTACHMENT) ?? Enumerable.Empty<Attachment>();
                    // The flags are replaced only when they are zero, so no other flag bit can be
                    // lost by the assignment.
                    if (!msg.HasAttachments && msg.MessageFlags == 0 && attachments != null && attachments.Count() > 0)
                    {//Sometimes a message has an attachment but HasAttachments = false
                        msg.MessageFlags = (int)PidTagMessageFlagsFlags.mfHasAttach;
                    }

                    if(msg.MessageClass == "IPM.Note.SMIME.MultipartSigned" || msg.MessageClass == "IPM.Note.SMIME")
                    {//The main message is encapsulated as an attachment named smime.p7m and all the other attachments too.
                        msg.Attachments = attachments.Where(x => !(x.AttachMethod == AttachMethod.ATTACH_BY_VALUE
                        && string.IsNullOrEmpty(x.DisplayName)
                        && (string.IsNullOrEmpty(x.AttachFilename) || x.AttachFilename.ToLower() == "smime.p7m")
                        && (string.IsNullOrEmpty(x.AttachFilenameW) || x.AttachFilenameW.ToLower() == "smime.p7m")
                        && (string.IsNullOrEmpty(x.AttachLongFilename) || x.AttachLongFilename.ToLower() == "smime.p7m"))).ToList();
                        // SingleOrDefault gives null when no attachment matches and throws when
                        // more than one matches these conditions.
                        msg.SMIMEAttachment = attachments.SingleOrDefault(x => x.AttachMethod == AttachMethod.ATTACH_BY_VALUE
                        && string.IsNullOrEmpty(x.DisplayName)
                        && (string.IsNullOrEmpty(x.AttachFilename) || x.AttachFilename.ToLower() == "smime.p7m")
                        && (string.IsNullOrEmpty(x.AttachFilenameW) || x.AttachFilenameW.ToLower() == "smime.p7m")
                        && (string.IsNullOrEmpty(x.AttachLongFilename) || x.AttachLongFilename.ToLower() == "smime.p7m"));
                    }
                    else
                    {
                        msg.Attachments = attachments == null ? null : attachments.ToList();
                    }
                    // Each attachment's node is found in the message's subnode tree by the
                    // attachment's NID. Its subnode tree is kept on the attachment, because
                    // WriteAttachment and ReadAttachedMessage read through it later.
                    foreach (var attachment in msg.Attachments)
                    {
                        var attachmentTableNode = BTreeSearch.FindNode(subnodeBTree.RootNode, attachment.NodeID.Value) as NBTLeafNode;

                        if(attachmentTableNode.BIDSub > 0)
                        {
                            attachment.SubnodeBTree = _ndb.ReadSubnodeBTree(attachmentTableNode.BIDSub);
                        }
                        //Attachment Table
                        var bbtEntry = _ndb.FindBBTNode(attachmentTableNode.BIDData);
                        var attHeapOnNode = _ltp.ReadHeapOnNode(bbtEntry);
                        var properties = attHeapOnNode.ReadProperties<Attachment>(attachment.SubnodeBTree, _ndb.GetNIDData);
                        attachment.LoadProperties(properties);
                    }

                }
            }
        }

        /// <summary>
        /// Writes one attachment's content to outStream by one of four routes: a referenced file,
        /// an embedded message saved through SaveMessage, data already held in memory, or the data
        /// blocks found through the subnode trees.
        /// </summary>
        public override void WriteAttachment(Attachment att, Stream outStream)
        {

            // A by-reference attachment is copied from the file at AttachLongPathname. A missing
            // file, or any exception while opening or copying it, surfaces as ArgumentException; a
            // caught exception is kept as the inner exception.
            if (att.ByRef)
            {
                try
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(att.AttachLongPathname);
                    if (fi.Exists)
                    {
                        using (Stream fStream = fi.OpenRead())
                        {
                            fStream.CopyTo(outStream);
                            fStream.Flush();
                            fStream.Close();
                        }
                        return;
                    }
                }
                catch (Exception ex)
                {
                    throw new ArgumentException("Attachment reference is not accessible or doesn't exist.", ex);
                }
                throw new ArgumentException("Attachment reference is not accessible or doesn't exist.");

            }

            if (att.AttachMethod == AttachMethod.ATTACH_EMBEDDED_MSG)
            {

                SubnodeBTree attachmentSubnodeBTree = null;
                // When the parent message is itself an attachment, the subnode tree kept by
                // ReadAttachments is used; otherwise the parent message's node is looked up again
                // to reach the attachment's subnode tree.
                if ((att.Parent as Message).IsAttachment)
                {
                    attachmentSubnodeBTree = att.SubnodeBTree;
                }
                else
                {
                    _ndb.FindBIDForNID(att.Parent.NodeID, out SubnodeBTree subnodeBTree);
                    var node = BTreeSearch.FindNode(subnodeBTree.RootNode, att.NodeID.Value) as NBTLeafNode;
                    if (node.BIDSub > 0)
                    {
                        attachmentSubnodeBTree = _ndb.ReadSubnodeBTree(node.BIDSub);
                    }
                }
                // The embedded message is linked back to its parent and its source attachment
                // before SaveMessage writes it.
                var attachedMsg = ReadAttachedMessage(attachmentSubnodeBTree, att.AttachDataObject.NodeID);
                attachedMsg.Parent = att.Parent;
                attachedMsg.SourceAttachment = att;
                SaveMessage(attachedMsg, outStream);
            }
            else if(att.ContainsData && att.Data != null)
            {
                outStream.Write(att.Data, 0, att.Data.Length);
                outStream.Flush();
            }
            else
            {
                var parentMsg = att.Parent as Message;
                // A message whose parent is a message came from an embedded attachment, so the
                // data node is found in the attachment's stored subnode tree.
                if (parentMsg.Parent is Message)
                {//To read a single attachment of a message
                    var node = BTreeSearch.FindNode(att.SubnodeBTree.RootNode, att.AttachDataBinaryNodeID.Value) as NBTLeafNode;
                    BBTLeafNode bbtEntry = _ndb.FindBBTNode(node.BIDData);
                    var blocksData = _ndb.ReadBlockData(bbtEntry);
                    foreach (var data in blocksData)
                    {
                        outStream.Write(data, 0, data.Length);
                    }
                    outStream.Flush();
                }
                else
                {//Write attachment for messages in folders
                    // For a message in a folder, the attachment node is found again through the
                    // message's node. When that node has no subnode tree, nothing is written.
                    _ndb.FindBIDForNID(parentMsg.NodeID, out SubnodeBTree msgSubnodeBTree);
                    var node = BTreeSearch.FindNode(msgSubnodeBTree.RootNode, att.NodeID.Value) as NBTLeafNode;
                    if (node.BIDSub > 0)
                    {
                        var attSubnodeBTree = _ndb.ReadSubnodeBTree(node.BIDSub);
                        var dataNode = BTreeSearch.FindNode(attSubnodeBTree.RootNode, att.AttachDataBinaryNodeID.Value) as NBTLeafNode;

                        var bbtEntry = _ndb.FindBBTNode(dataNode.BIDData);
                        var blocksData = _ndb.ReadBlockData(bbtEntry);
                        foreach (var data in blocksData)
                        {
                            outStream.Write(data, 0, data.Length);
                        }
                        outStream.Flush();
                    }
                }
            }

        }

        /// <summary>
        /// The attachment's data object node carries the embedded message: its heap supplies the
        /// properties, and its own subnode tree, which may be null, holds the recipient and
        /// attachment tables that are read next.
        /// </summary>
        private Message ReadAttachedMessage(SubnodeBTree attSubNodeBTree, NodeID attachmentDataObjectNodeID)
        {
            var node = BTreeSearch.FindNode(attSubNodeBTree.RootNode, attachmentDataObjectNodeID.Value) as NBTLeafNode;
            //sub-node
            SubnodeBTree attSubSubnodeBTree = null;
            if (node.BIDSub > 0)
            {
                attSubSubnodeBTree = _ndb.ReadSubnodeBTree(node.BIDSub);
            }

            var bbtEntry = _ndb.FindBBTNode(node.BIDData);
            var heapOnNode = _ltp.ReadHeapOnNode(bbtEntry);
            var properties = heapOnNode.ReadProperties<Message>(attSubSubnodeBTree, _ndb.GetNIDData, NamedPropertyHandler);
            var message = MessagingObjectFactory<Message>.Create(properties, attachmentDataObjectNodeID, _messageStore.ProviderUID);
            ReadRecipients(message, attSubSubnodeBTree);
            ReadAttachments(message, attSubSubnodeBTree);
            return message;
        }

        /// <summary>
        /// Reading the folder by entry ID loads the whole folder tree through RootFolder; an
        /// unknown ID throws ArgumentException instead of yielding nothing.
        /// </summary>
        public override IEnumerable<Message> ReadMessages(string folderEntryID)
        {
            return ReadMessages(GetFolderByEntryID(folderEntryID) ?? throw new ArgumentException("Folder not found: " + folderEntryID), false);
        }

        /// <summary>
        /// Walks the whole tree in order and returns the first folder whose EntryID equals the
        /// given string, or null when none does; the ToList call builds the full list before the
        /// search begins.
        /// </summary>
        public Folder GetFolderByEntryID(string entryID)
        {
            Folder resultFolder = null;
            foreach (var folder in Folder.RecursivelyThroughFolderHierarchy(RootFolder).ToList())
            {
                if (folder.EntryID == entryID)
                {
                    resultFolder = folder;
                    break;
                }
            }
            return resultFolder;
        }

    }

    /// <summary>
    /// Fixes every record type parameter to its ANSI structure.
    /// </summary>
    internal class ReaderANSI : Reader<PST.NDB.Structs.HeaderANSI, PST.NDB.Structs.BTPAGEANSI, PST.NDB.Structs.NBTENTRYANSI, PST.NDB.Structs.BBTENTRYANSI, PST.NDB.Structs.BTENTRYANSI, PST.NDB.Structs.BlockIDANSI, PST.NDB.Structs.SLENTRYANSI, PST.NDB.Structs.SIENTRYANSI, PST.NDB.Structs.BLOCKTRAILERANSI, PST.LTP.Structs.TCROWIDANSI>
    {
        /// <summary>
        /// 0x2000 is passed to the base constructor as the block size that NDBLayer receives.
        /// </summary>
        internal ReaderANSI(Stream fin) : base(fin, 0x2000) { }
    }
}
