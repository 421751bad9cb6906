using System.Runtime.InteropServices;

namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// ANSI BREF [MS-PST 2.2.2.4]: 4-byte bid, 4-byte ib.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct BrefANSI : IBref
	{
		internal BlockIDANSI bid;
		internal uint ib;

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
