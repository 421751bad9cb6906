using System.Runtime.InteropServices;

namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// ANSI block B-tree leaf entry [MS-PST 2.2.2.7.7.3], 12 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct BBTENTRYANSI : IBBTENTRY
	{
		internal BrefANSI BREF;
		internal ushort cb;
		internal ushort cRef;

		IBref IBBTENTRY.BREF { get { return BREF; } }
		public ushort Cb { get { return cb; } }
		public ushort CbInflated { get { return cb; } }
		public ushort CRef { get { return cRef; } }
		public bool Compressed { get { return false; } }
	}

	/// <summary>
	/// Unicode block B-tree leaf entry [MS-PST 2.2.2.7.7.3], 24 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct BBTENTRYUnicode : IBBTENTRY
	{
		internal BrefUnicode BREF;
		internal ushort cb;
		internal ushort cRef;
		internal uint dwPadding;

		IBref IBBTENTRY.BREF { get { return BREF; } }
		public ushort Cb { get { return cb; } }
		public ushort CbInflated { get { return cb; } }
		public ushort CRef { get { return cRef; } }
		public bool Compressed { get { return false; } }
	}

	/// <summary>
	/// Block B-tree leaf entry of OST files with 4K pages, 24 bytes (as the sample .ost files
	/// show): the stored size and the inflated size; they differ for zlib-compressed blocks.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct BBTENTRYUnicode2013 : IBBTENTRY
	{
		internal BrefUnicode BREF;
		internal ushort cbStored;
		internal ushort cbInflated;
		internal ushort cRef;
		internal ushort wPadding;

		IBref IBBTENTRY.BREF { get { return BREF; } }
		public ushort Cb { get { return cbStored; } }
		public ushort CbInflated { get { return cbInflated; } }
		public ushort CRef { get { return cRef; } }
		public bool Compressed { get { return cbStored != cbInflated; } }
	}
}
