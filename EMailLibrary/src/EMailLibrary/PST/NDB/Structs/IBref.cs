/*
 * Pairs a block id with a 64-bit Ib value.
 */
namespace EMailLibrary.PST.NDB.Structs
{
	internal interface IBref
	{
		IBlockID Bid { get; }
		ulong Ib { get; }
	}
}
