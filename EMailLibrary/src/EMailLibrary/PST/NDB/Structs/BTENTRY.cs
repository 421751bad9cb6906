using System.Runtime.InteropServices;

namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// ANSI intermediate B-tree entry [MS-PST 2.2.2.7.7.2], 12 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct BTENTRYANSI : IBTENTRY
	{
		internal uint btkey;
		internal BrefANSI BREF;

		public ulong Btkey { get { return btkey; } }
		IBref IBTENTRY.BREF { get { return BREF; } }
	}

	/// <summary>
	/// Unicode intermediate B-tree entry [MS-PST 2.2.2.7.7.2], 24 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct BTENTRYUnicode : IBTENTRY
	{
		internal ulong btkey;
		internal BrefUnicode BREF;

		public ulong Btkey { get { return btkey; } }
		IBref IBTENTRY.BREF { get { return BREF; } }
	}
}
