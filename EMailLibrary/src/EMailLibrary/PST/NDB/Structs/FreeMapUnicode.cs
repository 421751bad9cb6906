/*
 * Unicode counterpart with no leading padding: 496 map bytes plus a 16-byte trailer, again
 * totalling 512 bytes.
 */
using System.Runtime.InteropServices;
using EMailLibrary.PST;

namespace EMailLibrary.PST.NDB.Structs
{
	internal struct FreeMapUnicode
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 496)]
		byte[] rgbFMapBits;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		byte[] pageTrailer;
	}
}
