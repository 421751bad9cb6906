/*
 * Same trailer fields as the ANSI struct, but with a 64-bit bid.
 */
using EMailLibrary.PST;

namespace EMailLibrary.PST.NDB.Structs
{
	internal struct PageTrailerUnicode
	{
		private byte ptype, ptypeRepeat;
		private ushort wSig;
		private uint dwCRC;
		private ulong bid;
	}
}
