/*
 * Read-only entry contract: a block reference, three 16-bit values (Cb, CbInflated, CRef) and a
 * compression flag.
 */
using System;

namespace EMailLibrary.PST.NDB.Structs
{
	internal interface IBBTENTRY
	{
		IBref BREF { get; }
		UInt16 Cb { get; }
		UInt16 CbInflated { get; }
		UInt16 CRef { get; }
		Boolean Compressed { get; }
	}
}
