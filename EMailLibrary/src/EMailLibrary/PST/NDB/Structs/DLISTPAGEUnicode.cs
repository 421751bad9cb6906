/*
 * Same record as the ANSI page, except that it holds 119 entries and uses the Unicode trailer
 * type; the other header and padding fields are unchanged.
 */
using System.Runtime.InteropServices;
using EMailLibrary.PST;

namespace EMailLibrary.PST.NDB.Structs
{
	internal struct DLISTPAGEUnicode
	{
		private byte bFlags, cEntDList;
		private ushort wPadding;
		private uint ulCurrentPage;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 119)]
		DLISTPAGEENT[] rgDListPageEnt;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		byte[] rgPadding;
		PAGETRAILERUnicode pageTrailer;
	}
}
