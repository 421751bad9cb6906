/*
 * Byte-sized page type codes running from 0x80 through 0x86.
 */
namespace EMailLibrary.PST.NDB.Structs
{
	internal enum PageType
	{
		ptypeBBT = 0x80,
		ptypeNBT = 0x81,
		ptypeFMap = 0x82,
		ptypePMap = 0x83,
		ptypeAMap = 0x84,
		ptypeFPMap = 0x85,
		ptypeDL = 0x86
	}
}
