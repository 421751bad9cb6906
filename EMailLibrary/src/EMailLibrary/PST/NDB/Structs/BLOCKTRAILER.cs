using System.Runtime.InteropServices;

namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// ANSI block trailer [MS-PST 2.2.2.8.1], 12 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct BLOCKTRAILERANSI
	{
		internal ushort cb;
		internal ushort wSig;
		internal uint bid;
		internal uint dwCRC;
	}

	/// <summary>
	/// Unicode block trailer [MS-PST 2.2.2.8.1], 16 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct BLOCKTRAILERUnicode
	{
		internal ushort cb;
		internal ushort wSig;
		internal uint dwCRC;
		internal ulong bid;
	}

	/// <summary>
	/// Block trailer of OST files with 4K pages, 24 bytes as the sample .ost files show: the
	/// Unicode trailer, then a word, the inflated size and four more bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct BLOCKTRAILERUnicode2013
	{
		internal ushort cb;
		internal ushort wSig;
		internal uint dwCRC;
		internal ulong bid;
		internal ushort wUnknown;
		internal ushort cbInflated;
		internal uint dwPadding;
	}
}
