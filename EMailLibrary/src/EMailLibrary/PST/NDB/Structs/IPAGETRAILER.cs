/*
 * Read-only trailer contract: type byte and its repeat, signature, CRC and a 64-bit Bid.
 */
namespace EMailLibrary.PST.NDB.Structs
{
	internal interface IPAGETRAILER
	{
		byte Ptype { get; }
		byte PtypeRepeat { get; }
		ushort WSig { get; }
		uint DwCRC { get; }
		ulong Bid { get; }
	}
}
