/*
 * Two packed layouts of a node B-tree leaf entry behind INBTENTRY, so code walking either format
 * reads the nid, both block IDs and the parent NID the same way. The ANSI 32-bit nid is widened to
 * ulong by Nid.
 */
using System.Runtime.InteropServices;

namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// ANSI node B-tree leaf entry [MS-PST 2.2.2.7.7.4], 16 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct NBTENTRYANSI : INBTENTRY
	{
		internal uint nid;
		internal BlockIDANSI bidData;
		internal BlockIDANSI bidSub;
		internal uint nidParent;

		public ulong Nid { get { return nid; } }
		public ulong BidData { get { return bidData.Value; } }
		public ulong BidSub { get { return bidSub.Value; } }
		public uint NidParent { get { return nidParent; } }
	}

	/// <summary>
	/// Unicode node B-tree leaf entry [MS-PST 2.2.2.7.7.4], 32 bytes (OST 2013 too).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct NBTENTRYUnicode : INBTENTRY
	{
		internal ulong nid;
		internal BlockIDUnicode bidData;
		internal BlockIDUnicode bidSub;
		internal uint nidParent;
		/// <summary>
		/// dwPadding brings the Unicode entry to 32 bytes, so consecutive entries read from a leaf
		/// line up.
		/// </summary>
		internal uint dwPadding;

		public ulong Nid { get { return nid; } }
		public ulong BidData { get { return bidData.Value; } }
		public ulong BidSub { get { return bidSub.Value; } }
		public uint NidParent { get { return nidParent; } }
	}
}
