/*
 * Same field order as RootANSI, but the offsets and counts are 64-bit and the block references use
 * the Unicode type.
 */
using System.Runtime.InteropServices;

namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// Pack = 1 stops the ulong fields from being aligned after the leading uint, which would
	/// insert gap bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct RootUnicode
	{
		internal uint dwReserved;
		internal ulong ibFileEof;
		internal ulong ibAMapLast;
		internal ulong cbAMapFree;
		internal ulong cbPMapFree;
		internal BrefUnicode BREFNBT;
		internal BrefUnicode BREFBBT;
		internal byte fAMapValid;
		internal byte bReserved;
		internal ushort wReserved;
	}
}
