/*
 * Implements DensityList by holding a single ANSI page record.
 */
namespace EMailLibrary.PST.NDB.Structs
{
	internal struct DensityListANSI : DensityList
	{
		internal DLISTPAGEANSI DLISTPAGEANSI;
	}
}
