/*
 * Entry contract pairing a NodeID with a data block id and a sub block id.
 */
namespace EMailLibrary.PST.NDB.Structs
{
	internal interface ISLENTRY
	{
		NodeID NID { get; }
		IBlockID BIDData { get; }
		IBlockID BIDSub { get; }
	}
}
