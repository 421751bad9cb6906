/*
 * Entry contract pairing a 64-bit key with a block reference.
 */
namespace EMailLibrary.PST.NDB.Structs
{
	internal interface IBTENTRY
	{
		ulong Btkey { get; }
		IBref BREF { get; }
	}
}
