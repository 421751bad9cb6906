/*
 * Same 496 + 16 = 512-byte layout as FreeMapUnicode, holding its own map bytes.
 */
using System.Runtime.InteropServices;
using EMailLibrary.PST;

namespace EMailLibrary.PST.NDB.Structs
{
	internal struct FreePageMapUnicode
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 496)]
		byte[] rgbFPMapBits;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		byte[] pageTrailer;
	}
}
