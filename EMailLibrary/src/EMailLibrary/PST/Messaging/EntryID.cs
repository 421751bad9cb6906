using EMailLibrary.PST.Util;
using System;

namespace EMailLibrary.PST.Messaging
{
	/// <summary>
	/// Convert provider UID and Node ID to a string
	/// </summary>
	/// <remarks>
	/// [MS-OXCDATA] - 2.2.4.1 Option Flags
	/// 
	/// [MS-OXBKAB] - 2.2.2.1.1 EphemeralEntryID
	///  This ID can be used to uniquely identify an AB object. This ID is valid only for the 
	///  lifetime of a client/server connection.
	///  
	///  [MS-OXBKAB] - 2.3.1.6 PidTagEntryId
	///  
	/// [MS-OXSHARE] - 3.1.4.5 Contact Folder
	/// </remarks>
	internal class EntryID
    {
        /// <summary>
        /// Builds the hex string of an entry ID from the provider UID and the node ID.
        /// </summary>
        /// <param name="providerUID">16 bytes</param>
        /// <param name="nodeID">4 bytes</param>
        /// <returns>hex string of the 24 content bytes</returns>
		internal static String Create(Byte[] providerUID, NDB.Structs.NodeID nodeID)
		{
            // The layout is four leading zero bytes, then the provider UID at offset 4, then the
            // node ID at offset 20. The result is 48 hex characters.
            Byte[] buf = new Byte[24];
            // providerUID must be at most 16 bytes, or the copy would run past offset 20 and
            // throw.
            Array.Copy(providerUID, 0, buf, 4, providerUID.Length);
            // The node ID is written in the byte order of BitConverter, which is little-endian on
            // common platforms.
            Array.Copy(BitConverter.GetBytes(nodeID.Value), 0, buf, 20, 4);
			return HexDataHelper.ByteArrayToHexViaLookup32(buf);
        }
    }
}
