/*
 * Unicode counterpart of HeaderANSI, with the same packed marshaling and the same Header
 * properties. The layout differs in its 64-bit block IDs, the extra qwUnused and dwAlign fields,
 * bidNextB placed after rgbReserved, and dwCRCFull where the ANSI header is reserved, so the two
 * structs cannot be used in place of each other.
 */
using System.Runtime.InteropServices;

namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// Unicode file header [MS-PST 2.2.2.6], 564 bytes; OST 2013 files use it too.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct HeaderUnicode : Header
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		internal byte[] dwMagic;
		internal uint dwCRCPartial;
		internal ushort wMagicClient;
		internal ushort wVer;
		internal ushort wVerClient;
		internal byte bPlatformCreate;
		internal byte bPlatformAccess;
		internal uint dwReserved1;
		internal uint dwReserved2;
		/// <summary>
		/// bidUnused takes the slot where HeaderANSI keeps bidNextB; the bidNextB this struct
		/// exposes comes later in the layout.
		/// </summary>
		internal ulong bidUnused;
		internal ulong bidNextP;
		internal uint dwUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		internal byte[] rgnid;
		internal ulong qwUnused;
		internal RootUnicode root;
		/// <summary>
		/// dwAlign follows the embedded RootUnicode; removing it would shift rgbFM and every field
		/// after it.
		/// </summary>
		internal uint dwAlign;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		internal byte[] rgbFM;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		internal byte[] rgbFP;
		internal byte bSentinel;
		internal CryptMethod bCryptMethod;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		internal byte[] rgbReserved;
		internal ulong bidNextB;
		internal uint dwCRCFull;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		internal byte[] rgbReserved2;
		internal byte bReserved;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		internal byte[] rgbReserved3;

		public PSTType HeaderType
		{
			get { return PSTType.Unicode; }
		}

		public byte[] DwMagic
		{
			get { return dwMagic; }
		}

		public CryptMethod CryptMethod
		{
			get { return bCryptMethod; }
		}

		public ulong NBTIB
		{
			get { return root.BREFNBT.Ib; }
		}

		public ulong BBTIB
		{
			get { return root.BREFBBT.Ib; }
		}
	}
}
