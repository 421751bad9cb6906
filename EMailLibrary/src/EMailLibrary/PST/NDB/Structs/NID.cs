using System;
using System.Collections.Generic;
using EMailLibrary.PST.Util;

namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// Values must match the on-disk node type codes; do not renumber them.
	/// </summary>
	internal enum NidType
	{
		NID_TYPE_HID = 0x00,
		NID_TYPE_INTERNAL = 0x01,
		NID_TYPE_NORMAL_FOLDER = 0x02,
		NID_TYPE_SEARCH_FOLDER = 0x03,
		NID_TYPE_NORMAL_MESSAGE = 0x04,
		NID_TYPE_ATTACHMENT = 0x05,
		NID_TYPE_SEARCH_UPDATE_QUEUE = 0x06,
		NID_TYPE_SEARCH_CRITERIA_OBJECT = 0x07,
		NID_TYPE_ASSOC_MESSAGE = 0x08,
		NID_TYPE_CONTENTS_TABLE_INDEX = 0x0a,
		NID_TYPE_RECEIVE_FOLDER_TABLE = 0x0b,
		NID_TYPE_OUTGOING_QUEUE_TABLE = 0x0c,
		NID_TYPE_HIERARCHY_TABLE = 0x0d,
		NID_TYPE_CONTENTS_TABLE = 0x0e,
		NID_TYPE_ASSOC_CONTENTS_TABLE = 0x0f,
		NID_TYPE_SEARCH_CONTENTS_TABLE = 0x10,
		NID_TYPE_ATTACHMENT_TABLE = 0x11,
		NID_TYPE_RECIPIENT_TABLE = 0x12,
		NID_TYPE_SEARCH_TABLE_INDEX = 0x13,
		NID_TYPE_LTP = 0x1f
	}

	/// <summary>
	/// Fixed node ids of the store's special nodes; values must match the file exactly.
	/// </summary>
	internal enum SpecialNID
	{
		/// <summary>
		/// Identifies the Message Store node.
		/// </summary>
		NID_MESSAGE_STORE = 0x21,

		/// <summary>
		/// Identifies the Name-to-ID Map node. 
		/// </summary>
		NID_NAME_TO_ID_MAP = 0x61,

		/// <summary>
		/// Identifies the Normal Folder Template node.
		/// </summary>
		NID_NORMAL_FOLDER_TEMPLATE = 0xA1,

		/// <summary>
		/// Identifies the Search Folder Template node.
		/// </summary>
		NID_SEARCH_FOLDER_TEMPLATE = 0xC1,

		/// <summary>
		/// Identifies the Root Folder node. 
		/// </summary>
		NID_ROOT_FOLDER = 0x122,

		/// <summary>
		/// Identifies the Search Management Queue node.
		/// </summary>
		NID_SEARCH_MANAGEMENT_QUEUE = 0x1E1,

		/// <summary>
		/// Identifies the Search Activity List node.
		/// </summary>
		NID_SEARCH_ACTIVITY_LIST = 0x201,

		/// <summary>
		/// Identifies a node that is reserved.
		/// </summary>
		NID_RESERVED1 = 0x241,

		/// <summary>
		/// Identifies the Search Domain Object.
		/// </summary>
		NID_SEARCH_DOMAIN_OBJECT = 0x261,

		/// <summary>
		/// Identifies the Search Gatherer Queue.
		/// </summary>
		NID_SEARCH_GATHERER_QUEUE = 0x281,

		/// <summary>
		/// Identifies the Search Gatherer Descriptor.
		/// </summary>
		NID_SEARCH_GATHERER_DESCRIPTOR = 0x2A1,

		/// <summary>
		/// Identifies a node that is reserved.
		/// </summary>
		NID_RESERVED2 = 0x2E1,

		/// <summary>
		/// Identifies a node that is reserved.
		/// </summary>
		NID_RESERVED3 = 0x301,

		/// <summary>
		/// Identifies the Search Gatherer Folder Queue.
		/// </summary>
		NID_SEARCH_GATHERER_FOLDER_QUEUE = 0x321,

		/// <summary>
		/// Identifies the Attachment Table template.
		/// </summary>
		NID_ATTACHMENT_TABLE = 0x671,

		/// <summary>
		/// Identifies the Recipient Table template.
		/// </summary>
		NID_RECIPIENT_TABLE = 0x692
	}
	/// <summary>
	/// Node id [MS-PST 2.2.2.1]: nidType in bits 0-4, nidIndex in bits 5-31.
	/// </summary>
	internal struct NodeID
	{
		private uint _value;

		internal NodeID(uint value)
		{
			_value = value;
		}

		internal NodeID(NidType nidType, uint nid)
		{
			_value = (nid & ~0x1Fu) | (uint)nidType;
		}

		internal NodeID(NidType nidType, NodeID nid) : this(nidType, nid.Value)
		{
		}

		internal uint Value
		{
			get { return _value; }
		}

		internal NidType nidType
		{
			get { return (NidType)(_value & 0x1F); }
		}

		/// <summary>
		/// Takes the node id back out of an entry ID made by EntryID.Create (at byte 20).
		/// </summary>
		internal static NodeID FromEntryID(string entryID)
		{
			return new NodeID(BitConverter.ToUInt32(HexDataHelper.HexStringToByteArray(entryID), 20));
		}
	}
}
