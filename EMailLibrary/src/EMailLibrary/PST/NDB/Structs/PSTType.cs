/*
 * Selects between the ANSI and Unicode layouts; Header.HeaderType reports which one applies.
 */
namespace EMailLibrary.PST.NDB.Structs
{
	internal enum PSTType
	{
		ANSI = 0,
		Unicode = 1
	}
}
