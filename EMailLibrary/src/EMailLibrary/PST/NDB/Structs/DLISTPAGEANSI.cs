/*
 * Fixed-layout page record for marshalling: two header bytes, padding, a current-page number, 120
 * four-byte entries, 12 padding bytes and a trailer.
 */
using System.Runtime.InteropServices;
using EMailLibrary.PST;

namespace EMailLibrary.PST.NDB.Structs
{
	internal struct DLISTPAGEANSI
	{
		private byte bFlags, cEntDList;
		private ushort wPadding;
		private uint ulCurrentPage;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 120)]
		DLISTPAGEENT[] rgDListPageEnt;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		byte[] rgPadding;
		PAGETRAILERAnsi pageTrailer;
	}
}
