/*
 * Unicode variant without leading padding: 496 map bytes and a Unicode trailer.
 */
using System.Runtime.InteropServices;

namespace EMailLibrary.PST.NDB.Structs
{
	internal struct PageMapUnicode
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 496)]
		internal byte[] rgbPMapBits;
		internal PAGETRAILERUnicode pageTrailer;
	}
}
