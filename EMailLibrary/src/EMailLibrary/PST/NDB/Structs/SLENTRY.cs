using System.Runtime.InteropServices;

namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// ANSI subnode leaf entry [MS-PST 2.2.2.8.3.3.1.1], 12 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct SLENTRYANSI : ISLENTRY
	{
		internal NodeID nid;
		internal BlockIDANSI bidData;
		internal BlockIDANSI bidSub;

		public NodeID NID { get { return nid; } }
		public IBlockID BIDData { get { return bidData; } }
		public IBlockID BIDSub { get { return bidSub; } }
	}

	/// <summary>
	/// Unicode subnode leaf entry [MS-PST 2.2.2.8.3.3.1.1], 24 bytes; the nid takes 8 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct SLENTRYUnicode : ISLENTRY
	{
		internal NodeID nid;
		internal uint dwNidHigh;
		internal BlockIDUnicode bidData;
		internal BlockIDUnicode bidSub;

		public NodeID NID { get { return nid; } }
		public IBlockID BIDData { get { return bidData; } }
		public IBlockID BIDSub { get { return bidSub; } }
	}
}
