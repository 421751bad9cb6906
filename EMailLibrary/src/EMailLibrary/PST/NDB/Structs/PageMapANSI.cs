/*
 * Marshalling layout of 4 padding bytes, 496 map bytes, then an ANSI trailer; fields are internal
 * so other code can read them.
 */
using System.Runtime.InteropServices;

namespace EMailLibrary.PST.NDB.Structs
{
	internal struct PageMapANSI
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		internal byte[] dwPadding;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 496)]
		internal byte[] rgbPMapBits;
		internal PAGETRAILERAnsi pageTrailer;
	}
}
