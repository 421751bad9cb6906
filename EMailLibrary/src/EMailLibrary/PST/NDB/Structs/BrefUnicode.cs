using System.Runtime.InteropServices;

namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// Unicode BREF [MS-PST 2.2.2.4]: 8-byte bid, 8-byte ib.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct BrefUnicode : IBref
	{
		internal BlockIDUnicode bid;
		internal ulong ib;

		public IBlockID Bid
		{
			get { return bid; }
		}

		public ulong Ib
		{
			get { return ib; }
		}
	}
}
