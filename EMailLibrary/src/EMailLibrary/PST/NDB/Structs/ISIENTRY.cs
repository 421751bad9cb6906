/*
 * Entry contract pairing a NodeID with one block id.
 */
namespace EMailLibrary.PST.NDB.Structs
{
	internal interface ISIENTRY
	{
		NodeID NID { get; }
		IBlockID BID { get; }

	}
}
