/*
 * Read-only entry contract: a 64-bit Nid, two 64-bit block ids and a 32-bit parent Nid.
 */
using System;

namespace EMailLibrary.PST.NDB.Structs
{
	internal interface INBTENTRY
	{
		ulong Nid { get; }
		ulong BidData { get; }
		ulong BidSub { get; }
		UInt32 NidParent { get; }
	}
}
