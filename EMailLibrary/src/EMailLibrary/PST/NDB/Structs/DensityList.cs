namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// Marks the density list forms.
	/// </summary>
	internal interface DensityList
	{
	}
}
