namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// Marks a subnode B-tree block.
	/// </summary>
	public interface ISubnodeBTreeBlock
	{
	}
}
