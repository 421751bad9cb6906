/*
 * Same 4 + 496 + 12 = 512-byte raw layout as FreeMapANSI, with its own map bytes field.
 */
using System.Runtime.InteropServices;
using EMailLibrary.PST;

namespace EMailLibrary.PST.NDB.Structs
{
	internal struct FreePageMapANSI
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		byte[] dwPadding;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 496)]
		byte[] rgbFPMapBits;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		byte[] pageTrailer;
	}
}
