using System.Runtime.InteropServices;

namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// ANSI subnode intermediate entry [MS-PST 2.2.2.8.3.3.2.1], 8 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct SIENTRYANSI : ISIENTRY
	{
		internal NodeID nid;
		internal BlockIDANSI bid;

		public NodeID NID { get { return nid; } }
		public IBlockID BID { get { return bid; } }
	}

	/// <summary>
	/// Unicode subnode intermediate entry [MS-PST 2.2.2.8.3.3.2.1], 16 bytes; the nid takes 8 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct SIENTRYUnicode : ISIENTRY
	{
		internal NodeID nid;
		internal uint dwNidHigh;
		internal BlockIDUnicode bid;

		public NodeID NID { get { return nid; } }
		public IBlockID BID { get { return bid; } }
	}
}
