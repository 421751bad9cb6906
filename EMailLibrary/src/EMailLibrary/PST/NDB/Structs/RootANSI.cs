/*
 * Root record: 32-bit offsets and counts, two ANSI block references, then a validity byte and
 * reserved fields.
 */
using System.Runtime.InteropServices;

namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// Pack = 1 keeps the fields byte-adjacent, so the marshalled size is the plain sum of the
	/// field sizes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct RootANSI
	{

		internal uint dwReserved;
		internal uint ibFileEof;
		internal uint ibAMapLast;
		internal uint cbAMapFree;
		internal uint cbPMapFree;
		internal BrefANSI BREFNBT;
		internal BrefANSI BREFBBT;
		internal byte fAMapValid;
		internal byte bReserved;
		internal ushort wReserved;
	}
}
