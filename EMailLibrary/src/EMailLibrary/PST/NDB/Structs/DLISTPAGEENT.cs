/*
 * Opaque four-byte entry, marshalled inline as a fixed byte array.
 */
using System.Runtime.InteropServices;
using EMailLibrary.PST;

namespace EMailLibrary.PST.NDB.Structs
{
	internal struct DLISTPAGEENT
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		private byte[] dummy;
	}
}
