/*
 * Private trailer fields, with a 32-bit bid where the Unicode trailer has a 64-bit one.
 */
using EMailLibrary.PST;

namespace EMailLibrary.PST.NDB.Structs
{
	internal struct PageTrailerANSI
	{
		private byte ptype, ptypeRepeat;
		private ushort wSig;
		private uint dwCRC;
		private uint bid;
	}
}
