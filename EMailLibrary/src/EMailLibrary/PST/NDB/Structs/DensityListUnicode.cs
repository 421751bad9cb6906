/*
 * Implements DensityList with a lone entry followed by a Unicode page record.
 */
namespace EMailLibrary.PST.NDB.Structs
{
	internal struct DensityListUnicode : DensityList
	{
		internal DLISTPAGEENT DLISTPAGEENT;
		internal DLISTPAGEUnicode DLISTPAGEUnicode;
	}
}
