/*
 * Read-only header contract: format type, magic bytes, crypt method and the two ulong values NBTIB
 * and BBTIB.
 */
namespace EMailLibrary.PST.NDB.Structs
{
	internal interface Header
	{
		PSTType HeaderType { get; }
		byte[] DwMagic { get; }
		CryptMethod CryptMethod { get; }
		ulong NBTIB { get; }
		ulong BBTIB { get; }
	}
}
