using System.Runtime.InteropServices;

namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// ANSI B-tree page [MS-PST 2.2.2.7.7.1], 512 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct BTPAGEANSI : IBTPAGE
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 496)]
		internal byte[] rgentries;
		internal byte cEnt;
		internal byte cEntMax;
		internal byte cbEnt;
		internal byte cLevel;
		internal PAGETRAILERAnsi pageTrailer;

		public byte[] Rgentries { get { return rgentries; } }
		public ushort CEnt { get { return cEnt; } }
		public ushort CEntMax { get { return cEntMax; } }
		public byte CbEnt { get { return cbEnt; } }
		public byte CLevel { get { return cLevel; } }
		public IPAGETRAILER PageTrailer { get { return pageTrailer; } }
	}

	/// <summary>
	/// Unicode B-tree page [MS-PST 2.2.2.7.7.1], 512 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct BTPAGEUnicode : IBTPAGE
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 488)]
		internal byte[] rgentries;
		internal byte cEnt;
		internal byte cEntMax;
		internal byte cbEnt;
		internal byte cLevel;
		internal uint dwPadding;
		internal PAGETRAILERUnicode pageTrailer;

		public byte[] Rgentries { get { return rgentries; } }
		public ushort CEnt { get { return cEnt; } }
		public ushort CEntMax { get { return cEntMax; } }
		public byte CbEnt { get { return cbEnt; } }
		public byte CLevel { get { return cLevel; } }
		public IPAGETRAILER PageTrailer { get { return pageTrailer; } }
	}

	/// <summary>
	/// B-tree page of OST files with 4K pages (wVer 36), 4096 bytes; not in [MS-PST], laid out as
	/// the sample .ost files show: two-byte counts, ten padding bytes, the Unicode trailer at 4072
	/// and eight more bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct BTPAGEUnicode2013 : IBTPAGE
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4056)]
		internal byte[] rgentries;
		internal ushort cEnt;
		internal ushort cEntMax;
		internal byte cbEnt;
		internal byte cLevel;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		internal byte[] rgbPadding;
		internal PAGETRAILERUnicode pageTrailer;
		internal ulong qwUnknown;

		public byte[] Rgentries { get { return rgentries; } }
		public ushort CEnt { get { return cEnt; } }
		public ushort CEntMax { get { return cEntMax; } }
		public byte CbEnt { get { return cbEnt; } }
		public byte CLevel { get { return cLevel; } }
		public IPAGETRAILER PageTrailer { get { return pageTrailer; } }
	}
}
