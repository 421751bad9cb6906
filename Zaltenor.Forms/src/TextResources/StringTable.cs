/*
 * Holds a fixed table of text entries stored as masked UTF-8 bytes and hands each one out through
 * its own numbered accessor. The static constructor unmasks the whole byte array in place before
 * any member is used. After that, each accessor returns its cached string, or calls ReadText to
 * decode its byte slice and store the result in CachedStrings under the same index. Slices lie end
 * to end, so each accessor's offset equals the previous accessor's offset plus its count. This
 * class never clears a cached entry once it is stored.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace TextResources
{
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal class StringTable
{
	/// <summary>
	/// Starts out masked; the static constructor rewrites it in place, so from then on it holds the
	/// plain UTF-8 bytes that every ReadText call slices. Running the unmasking loop a second time
	/// would mask the bytes again, because XOR with the same value undoes itself.
	/// </summary>
	internal static byte[] EncodedBytes;

	/// <summary>
	/// One slot per accessor, indexed 0 to 96 to match the LoadTextNN suffix; a null slot means
	/// that entry has not been decoded yet.
	/// </summary>
	internal static string[] CachedStrings;

	/// <summary>
	/// The runtime runs this before the first access to any static member of the class, so ReadText
	/// always works on unmasked bytes.
	/// </summary>
	static StringTable()
	{
		// Sized to the number of accessors, not to the number of bytes; adding an accessor without
		// enlarging it makes the store in ReadText throw IndexOutOfRangeException.
		CachedStrings = new string[97];
		EncodedBytes = new byte[]
		{
			232, 202, 219, 204, 237, 192, 194, 217, 208, 204,
			204, 227, 199, 212, 193, 227, 213, 201, 213, 213,
			223, 221, 217, 209, 241, 210, 192, 197, 223, 216,
			218, 246, 235, 251, 252, 224, 225, 225, 248, 232,
			250, 247, 194, 238, 254, 206, 234, 245, 239, 239,
			250, 236, 234, 235, 243, 243, 221, 248, 223, 218,
			244, 226, 224, 225, 133, 133, 171, 136, 128, 140,
			137, 129, 161, 130, 142, 130, 131, 139, 173, 139,
			138, 142, 140, 187, 145, 135, 186, 146, 128, 158,
			185, 159, 134, 130, 128, 183, 165, 179, 170, 188,
			186, 187, 163, 163, 243, 140, 171, 162, 174, 162,
			167, 174, 152, 180, 160, 232, 141, 186, 178, 185,
			242, 161, 181, 161, 185, 165, 160, 245, 94, 68,
			8, 90, 91, 95, 92, 66, 80, 87, 109, 72,
			69, 85, 75, 86, 85, 93, 76, 25, 109, 94,
			82, 78, 18, 96, 85, 67, 95, 81, 88, 84,
			104, 110, 100, 56, 91, 97, 100, 108, 108, 103,
			108, 100, 98, 39, 97, 119, 104, 116, 106, 57,
			118, 126, 111, 61, 125, 112, 115, 100, 100, 101,
			113, 113, 74, 15, 29, 27, 7, 1, 11, 77,
			18, 17, 15, 6, 20, 6, 9, 69, 31, 3,
			29, 26, 11, 11, 21, 18, 28, 82, 28, 16,
			20, 18, 24, 71, 40, 62, 60, 61, 33, 33,
			126, 27, 43, 38, 55, 97, 52, 34, 52, 42,
			40, 47, 52, 56, 60, 58, 48, 110, 31, 54,
			35, 34, 55, 48, 49, 111, 198, 202, 202, 204,
			194, 155, 225, 200, 209, 208, 193, 198, 195, 228,
			214, 204, 206, 210, 219, 216, 210, 250, 206, 207,
			221, 193, 246, 222, 196, 218, 247, 199, 227, 255,
			225, 234, 239, 227, 172, 200, 240, 241, 239, 243,
			242, 226, 252, 241, 216, 244, 224, 168, 219, 237,
			238, 242, 224, 193, 245, 225, 249, 229, 224, 211,
			133, 153, 133, 165, 129, 136, 204, 159, 135, 147,
			143, 147, 146, 183, 136, 128, 155, 136, 157, 217,
			137, 158, 149, 137, 220, 221, 222, 161, 154, 146,
			149, 134, 175, 235, 191, 168, 167, 187, 236, 184,
			172, 183, 169, 173, 230, 179, 172, 160, 250, 171,
			170, 182, 189, 186, 175, 174, 242, 187, 177, 162,
			246, 177, 189, 187, 67, 88, 64, 76, 74, 1,
			109, 95, 71, 3, 89, 78, 83, 7, 87, 80,
			72, 94, 24, 64, 81, 74, 28, 74, 83, 93,
			68, 17, 66, 88, 20, 86, 107, 101, 107, 108,
			98, 47, 99, 125, 103, 113, 97, 117, 111, 104,
			106, 58, 72, 126, 126, 107, 123, 108, 116, 79,
			119, 114, 116, 49, 119, 123, 120, 53, 12, 4,
			4, 13, 11, 29, 31, 34, 18, 6, 14, 65,
			15, 9, 68, 0, 2, 11, 20, 22, 12, 26,
			14, 45, 0, 28, 0, 20, 4, 3, 29, 16,
			57, 13, 33, 37, 43, 111, 110, 54, 114, 62,
			98, 97, 39, 43, 54, 32, 59, 63, 33, 121,
			59, 39, 53, 46, 38, 32, 126, 113, 18, 56,
			116, 44, 197, 222, 136, 222, 207, 193, 216, 141,
			214, 204, 128, 211, 195, 215, 200, 196, 217, 222,
			152, 208, 202, 128, 255, 207, 219, 199, 217, 210,
			215, 219, 241, 199, 248, 228, 250, 186, 188, 247,
			191, 191, 205, 243, 229, 239, 207, 233, 193, 253,
			234, 247, 247, 235, 251, 237, 173, 171, 234, 162,
			166, 193, 228, 248, 243, 231, 143, 152, 155, 160,
			131, 142, 139, 136, 178, 145, 143, 145, 131, 149,
			144, 140, 159, 136, 201, 207, 134, 206, 202, 175,
			151, 149, 130, 148, 133, 159, 178, 154, 166, 175,
			173, 187, 255, 249, 180, 252, 244, 148, 161, 168,
			178, 142, 169, 164, 189, 190, 151, 169, 187, 177,
			252, 187, 189, 191, 180, 180, 164, 247, 189, 187,
			10, 78, 80, 89, 66, 64, 94, 72, 80, 3,
			69, 89, 69, 66, 84, 81, 83, 84, 86, 127,
			81, 83, 88, 88, 64, 19, 64, 67, 89, 71,
			81, 71, 126, 98, 109, 122, 46, 106, 116, 110,
			103, 115, 116, 104, 105, 105, 80, 106, 117, 119,
			107, 70, 76, 122, 122, 111, 119, 96, 120, 69,
			100, 114, 113, 119, 11, 25, 33, 29, 11, 2,
			51, 63, 7, 5, 18, 4, 21, 15, 48, 23,
			31, 30, 39, 63, 17, 19, 24, 24, 0, 35,
			2, 30, 6, 18, 6, 1, 35, 46, 59, 43,
			47, 61, 5, 57, 39, 46, 31, 7, 41, 43,
			32, 32, 40, 11, 42, 54, 46, 58, 46, 41,
			59, 54, 35, 14, 25, 39, 49, 59, 227, 197,
			237, 209, 222, 195, 195, 223, 199, 209, 194, 192,
			212, 238, 208, 192, 215, 228, 247, 201, 219, 209,
			245, 211, 247, 203, 192, 221, 217, 197, 209, 199,
			213, 217, 237, 232, 234, 206, 224, 225, 196, 236,
			236, 229, 227, 245, 247, 231, 251, 233, 219, 241,
			251, 252, 247, 207, 247, 242, 244, 208, 250, 251,
			210, 250, 134, 143, 141, 155, 157, 193, 171, 129,
			155, 147, 136, 131, 135, 149, 167, 141, 159, 152,
			147, 171, 155, 158, 152, 188, 158, 159, 182, 158,
			154, 147, 145, 135, 185, 134, 169, 160, 160, 239,
			161, 168, 172, 182, 147, 181, 167, 179, 177, 182,
			250, 185, 185, 171, 129, 154, 178, 168, 191, 182,
			162, 176, 162, 178, 146, 186, 70, 79, 77, 91,
			99, 74, 95, 94, 67, 68, 69, 82, 116, 66,
			71, 80, 72, 72, 81, 79, 91, 93, 93, 79,
			123, 71, 85, 92, 105, 114, 90, 64, 103, 110,
			122, 104, 122, 106, 74, 98, 110, 103, 101, 115,
			75, 98, 119, 118, 123, 124, 125, 106, 76, 122,
			127, 104, 96, 96, 121, 103, 115, 72, 81, 123,
			31, 6, 13, 27, 15, 27, 9, 43, 13, 15,
			4, 4, 20, 42, 1, 22, 9, 26, 31, 28,
			13, 29, 29, 15, 59, 7, 21, 28, 41, 50,
			26, 0, 39, 46, 58, 40, 58, 42, 10, 34,
			46, 39, 37, 51, 11, 34, 55, 54, 59, 60,
			61, 42, 1, 30, 56, 57, 20, 60, 60, 53,
			51, 37, 0, 58, 236, 202, 222, 198, 220, 198,
			216, 200, 209, 193, 193, 211, 239, 211, 193, 200,
			229, 250, 220, 221, 248, 208, 208, 217, 215, 193,
			228, 222, 240, 214, 194, 218, 248, 226, 252, 236,
			253, 161, 203, 225, 251, 243, 232, 227, 231, 245,
			205, 241, 255, 246, 199, 216, 250, 251, 218, 242,
			254, 247, 245, 227, 194, 248, 210, 244, 156, 132,
			154, 128, 154, 138, 159, 157, 141, 147, 149, 145,
			171, 130, 138, 144, 203, 157, 145, 149, 155, 171,
			142, 152, 151, 176, 159, 159, 130, 133, 155, 153,
			251, 142, 176, 185, 162, 160, 190, 168, 176, 151,
			178, 164, 163, 132, 171, 171, 174, 169, 183, 181,
			130, 229, 230, 166, 224, 227, 148, 225, 226, 145,
			145, 229, 7, 24, 105, 108, 111, 2, 29, 29,
			20, 26, 13, 96, 20, 99, 28, 8, 10, 3,
			8, 9, 12, 125, 15, 13, 1, 3, 9, 117,
			75, 13, 14, 78, 56, 59, 48, 77, 60, 76,
			58, 61, 47, 48, 65, 68, 71, 42, 53, 53,
			44, 34, 53, 88, 44, 91, 43, 48, 34, 43,
			32, 33, 36, 85, 39, 37, 89, 91, 81, 45,
			19, 85, 86, 22, 36, 83, 82, 34, 87, 38,
			84, 33, 87, 57, 61, 75, 79, 82, 72, 78,
			71, 67, 93, 73, 78, 53, 68, 88, 125, 120,
			126, 126, 8, 12, 117, 123, 7, 5, 115, 2,
			59, 51, 54, 32, 63, 24, 55, 55, 42, 45,
			51, 49, 99, 21, 63, 61, 50, 50, 38, 1,
			216, 206, 205, 234, 193, 193, 216, 223, 205, 207,
			228, 244, 232, 227, 241, 232, 247, 226, 246, 246,
			250, 250, 200, 207, 215, 214, 252, 216, 197, 195,
			133, 193, 248, 238, 237, 197, 231, 252, 248, 206,
			237, 239, 245, 236, 232, 182, 246, 224, 234, 244,
			235, 240, 234, 240, 238, 228, 219, 231, 245, 252,
			194, 242, 236, 225, 175, 143, 129, 157, 223, 187,
			158, 136, 135, 160, 143, 143, 146, 149, 139, 137,
			150, 154, 154, 156, 146, 188, 147, 147, 134, 129,
			159, 157, 199, 155, 149, 151, 175, 167, 139, 166,
			160, 187, 190, 162, 174, 241, 179, 168, 171, 183,
			168, 160, 152, 174, 172, 173, 177, 177, 237, 173,
			160, 188, 183, 163, 179, 164, 167, 151, 75, 89,
			107, 70, 64, 91, 94, 66, 78, 18, 4, 85,
			78, 78, 87, 11, 115, 88, 87, 87, 110, 77,
			83, 90, 64, 86, 67, 66, 112, 88, 70, 88,
			90, 121, 103, 110, 124, 106, 127, 126, 68, 108,
			114, 108, 69, 102, 116, 113, 115, 116, 118, 116,
			127, 109, 109, 104, 119, 118, 64, 99, 121, 112,
			102, 112, 25, 24, 42, 8, 28, 44, 3, 3,
			22, 17, 15, 13, 87, 48, 5, 12, 14, 61,
			23, 11, 19, 40, 29, 20, 6, 53, 31, 3,
			27, 52, 21, 5, 62, 34, 39, 39, 24, 46,
			32, 56, 39, 36, 50, 40, 34, 4, 43, 43,
			46, 41, 55, 53, 111, 56, 46, 52, 54, 5,
			57, 52, 33, 102, 4, 39, 197, 219, 205, 219,
			218, 214, 233, 201, 203, 215, 207, 211
		};
		// Each byte is XORed with its own position and with 0xAA. The XOR is done on int, and the
		// byte cast keeps only the low eight bits, so the position's share of the mask repeats
		// every 256 bytes. For example, at position 300 only 300 & 0xFF = 44 survives, so that
		// byte is XORed with 44 ^ 0xAA = 134.
		for (int i = 0; i < EncodedBytes.Length; i++)
		{
			EncodedBytes[i] = (byte)(EncodedBytes[i] ^ i ^ 0xAA);
		}
	}

	/// <summary>
	/// Decodes count bytes starting at offset as UTF-8, then stores the string in slot index before
	/// returning it, so later calls through the same accessor skip decoding. Offset and count are
	/// byte positions, so a string with multibyte characters has fewer chars than count. A count of
	/// zero gives an empty string, which is not null and so also stays cached. If the range runs
	/// past the array, GetString throws ArgumentOutOfRangeException and nothing is cached.
	/// </summary>
	private static string ReadText(int index, int offset, int count)
	{
		string text = Encoding.UTF8.GetString(EncodedBytes, offset, count);
		// Caching happens only here; the accessors just test their slot for null and never write
		// to it themselves.
		CachedStrings[index] = text;
		return text;
	}

	public static string LoadText00()
	{
		// The ?? operator returns slot 0 once it is set; on the first call, ReadText decodes bytes
		// 0 through 10 and fills the slot.
		return CachedStrings[0] ?? ReadText(0, 0, 11);
	}

	public static string LoadText01()
	{
		// Starts at 11, where the eleven bytes of entry 0 end.
		return CachedStrings[1] ?? ReadText(1, 11, 8);
	}

	public static string LoadText02()
	{
		// Covers bytes 19 through 30, so entry 3 begins at 31 = 19 + 12.
		return CachedStrings[2] ?? ReadText(2, 19, 12);
	}

	public static string LoadText03()
	{
		return CachedStrings[3] ?? ReadText(3, 31, 7);
	}

	public static string LoadText04()
	{
		return CachedStrings[4] ?? ReadText(4, 38, 12);
	}

	public static string LoadText05()
	{
		return CachedStrings[5] ?? ReadText(5, 50, 8);
	}

	public static string LoadText06()
	{
		// A two-byte slice made of bytes 58 and 59.
		return CachedStrings[6] ?? ReadText(6, 58, 2);
	}

	public static string LoadText07()
	{
		return CachedStrings[7] ?? ReadText(7, 60, 12);
	}

	public static string LoadText08()
	{
		return CachedStrings[8] ?? ReadText(8, 72, 6);
	}

	public static string LoadText09()
	{
		return CachedStrings[9] ?? ReadText(9, 78, 12);
	}

	public static string LoadText10()
	{
		return CachedStrings[10] ?? ReadText(10, 90, 8);
	}

	public static string LoadText11()
	{
		// Zero count at offset 98 yields an empty string, so LoadText12 starts at the same offset
		// 98.
		return CachedStrings[11] ?? ReadText(11, 98, 0);
	}

	public static string LoadText12()
	{
		// Shares offset 98 with LoadText11, whose slice takes no bytes.
		return CachedStrings[12] ?? ReadText(12, 98, 7);
	}

	public static string LoadText13()
	{
		return CachedStrings[13] ?? ReadText(13, 105, 2);
	}

	public static string LoadText14()
	{
		return CachedStrings[14] ?? ReadText(14, 107, 9);
	}

	public static string LoadText15()
	{
		// 22 bytes, 116 through 137, ending where entry 16 begins at 138.
		return CachedStrings[15] ?? ReadText(15, 116, 22);
	}

	public static string LoadText16()
	{
		return CachedStrings[16] ?? ReadText(16, 138, 20);
	}

	public static string LoadText17()
	{
		return CachedStrings[17] ?? ReadText(17, 158, 6);
	}

	public static string LoadText18()
	{
		// The longest slice in the table: 54 bytes, 164 through 217.
		return CachedStrings[18] ?? ReadText(18, 164, 54);
	}

	public static string LoadText19()
	{
		return CachedStrings[19] ?? ReadText(19, 218, 6);
	}

	public static string LoadText20()
	{
		return CachedStrings[20] ?? ReadText(20, 224, 7);
	}

	public static string LoadText21()
	{
		return CachedStrings[21] ?? ReadText(21, 231, 11);
	}

	public static string LoadText22()
	{
		return CachedStrings[22] ?? ReadText(22, 242, 6);
	}

	public static string LoadText23()
	{
		return CachedStrings[23] ?? ReadText(23, 248, 8);
	}

	public static string LoadText24()
	{
		// Starts at 256, where the position part of the mask wraps back to zero, so byte 256 was
		// unmasked with 0xAA alone.
		return CachedStrings[24] ?? ReadText(24, 256, 6);
	}

	public static string LoadText25()
	{
		return CachedStrings[25] ?? ReadText(25, 262, 7);
	}

	public static string LoadText26()
	{
		// 17 bytes, 269 through 285.
		return CachedStrings[26] ?? ReadText(26, 269, 17);
	}

	public static string LoadText27()
	{
		return CachedStrings[27] ?? ReadText(27, 286, 14);
	}

	public static string LoadText28()
	{
		return CachedStrings[28] ?? ReadText(28, 300, 8);
	}

	public static string LoadText29()
	{
		return CachedStrings[29] ?? ReadText(29, 308, 15);
	}

	public static string LoadText30()
	{
		return CachedStrings[30] ?? ReadText(30, 323, 10);
	}

	public static string LoadText31()
	{
		return CachedStrings[31] ?? ReadText(31, 333, 14);
	}

	public static string LoadText32()
	{
		// 43 bytes, 347 through 389; entry 33 follows at 390.
		return CachedStrings[32] ?? ReadText(32, 347, 43);
	}

	public static string LoadText33()
	{
		return CachedStrings[33] ?? ReadText(33, 390, 42);
	}

	public static string LoadText34()
	{
		return CachedStrings[34] ?? ReadText(34, 432, 7);
	}

	public static string LoadText35()
	{
		return CachedStrings[35] ?? ReadText(35, 439, 16);
	}

	public static string LoadText36()
	{
		return CachedStrings[36] ?? ReadText(36, 455, 16);
	}

	public static string LoadText37()
	{
		return CachedStrings[37] ?? ReadText(37, 471, 10);
	}

	public static string LoadText38()
	{
		// 53 bytes, 481 through 533, second in length only to entry 18.
		return CachedStrings[38] ?? ReadText(38, 481, 53);
	}

	public static string LoadText39()
	{
		return CachedStrings[39] ?? ReadText(39, 534, 18);
	}

	public static string LoadText40()
	{
		return CachedStrings[40] ?? ReadText(40, 552, 19);
	}

	public static string LoadText41()
	{
		return CachedStrings[41] ?? ReadText(41, 571, 13);
	}

	public static string LoadText42()
	{
		return CachedStrings[42] ?? ReadText(42, 584, 15);
	}

	public static string LoadText43()
	{
		return CachedStrings[43] ?? ReadText(43, 599, 18);
	}

	public static string LoadText44()
	{
		return CachedStrings[44] ?? ReadText(44, 617, 9);
	}

	public static string LoadText45()
	{
		// 33 bytes, 626 through 658.
		return CachedStrings[45] ?? ReadText(45, 626, 33);
	}

	public static string LoadText46()
	{
		return CachedStrings[46] ?? ReadText(46, 659, 27);
	}

	public static string LoadText47()
	{
		return CachedStrings[47] ?? ReadText(47, 686, 5);
	}

	public static string LoadText48()
	{
		return CachedStrings[48] ?? ReadText(48, 691, 12);
	}

	public static string LoadText49()
	{
		return CachedStrings[49] ?? ReadText(49, 703, 19);
	}

	public static string LoadText50()
	{
		return CachedStrings[50] ?? ReadText(50, 722, 17);
	}

	public static string LoadText51()
	{
		return CachedStrings[51] ?? ReadText(51, 739, 24);
	}

	public static string LoadText52()
	{
		return CachedStrings[52] ?? ReadText(52, 763, 15);
	}

	public static string LoadText53()
	{
		return CachedStrings[53] ?? ReadText(53, 778, 22);
	}

	public static string LoadText54()
	{
		return CachedStrings[54] ?? ReadText(54, 800, 15);
	}

	public static string LoadText55()
	{
		// 28 bytes, 815 through 842.
		return CachedStrings[55] ?? ReadText(55, 815, 28);
	}

	public static string LoadText56()
	{
		return CachedStrings[56] ?? ReadText(56, 843, 22);
	}

	public static string LoadText57()
	{
		return CachedStrings[57] ?? ReadText(57, 865, 9);
	}

	public static string LoadText58()
	{
		return CachedStrings[58] ?? ReadText(58, 874, 10);
	}

	public static string LoadText59()
	{
		return CachedStrings[59] ?? ReadText(59, 884, 33);
	}

	public static string LoadText60()
	{
		// 40 bytes, 917 through 956; entries 70, 71 and 72 use the same length.
		return CachedStrings[60] ?? ReadText(60, 917, 40);
	}

	public static string LoadText61()
	{
		return CachedStrings[61] ?? ReadText(61, 957, 24);
	}

	public static string LoadText62()
	{
		return CachedStrings[62] ?? ReadText(62, 981, 31);
	}

	public static string LoadText63()
	{
		return CachedStrings[63] ?? ReadText(63, 1012, 21);
	}

	public static string LoadText64()
	{
		// 34 bytes starting at 1033, crossing the 1024 boundary where the mask's position part has
		// wrapped four times.
		return CachedStrings[64] ?? ReadText(64, 1033, 34);
	}

	public static string LoadText65()
	{
		return CachedStrings[65] ?? ReadText(65, 1067, 28);
	}

	public static string LoadText66()
	{
		return CachedStrings[66] ?? ReadText(66, 1095, 10);
	}

	public static string LoadText67()
	{
		return CachedStrings[67] ?? ReadText(67, 1105, 16);
	}

	public static string LoadText68()
	{
		return CachedStrings[68] ?? ReadText(68, 1121, 19);
	}

	public static string LoadText69()
	{
		// A single byte at 1140, which UTF-8 decoding turns into a one-character string.
		return CachedStrings[69] ?? ReadText(69, 1140, 1);
	}

	public static string LoadText70()
	{
		// First of three back-to-back 40-byte slices: 1141 through 1180.
		return CachedStrings[70] ?? ReadText(70, 1141, 40);
	}

	public static string LoadText71()
	{
		// Second 40-byte slice, 1181 through 1220.
		return CachedStrings[71] ?? ReadText(71, 1181, 40);
	}

	public static string LoadText72()
	{
		// Third 40-byte slice, 1221 through 1260.
		return CachedStrings[72] ?? ReadText(72, 1221, 40);
	}

	public static string LoadText73()
	{
		return CachedStrings[73] ?? ReadText(73, 1261, 12);
	}

	public static string LoadText74()
	{
		return CachedStrings[74] ?? ReadText(74, 1273, 17);
	}

	public static string LoadText75()
	{
		// One byte at 1290, followed by single-byte entries 76 and 77.
		return CachedStrings[75] ?? ReadText(75, 1290, 1);
	}

	public static string LoadText76()
	{
		// Single byte at 1291.
		return CachedStrings[76] ?? ReadText(76, 1291, 1);
	}

	public static string LoadText77()
	{
		// Single byte at 1292; entry 78 starts right after it at 1293.
		return CachedStrings[77] ?? ReadText(77, 1292, 1);
	}

	public static string LoadText78()
	{
		// Nine bytes, 1293 through 1301, the same length as entry 79.
		return CachedStrings[78] ?? ReadText(78, 1293, 9);
	}

	public static string LoadText79()
	{
		return CachedStrings[79] ?? ReadText(79, 1302, 9);
	}

	public static string LoadText80()
	{
		return CachedStrings[80] ?? ReadText(80, 1311, 15);
	}

	public static string LoadText81()
	{
		// 23 bytes, 1326 through 1348.
		return CachedStrings[81] ?? ReadText(81, 1326, 23);
	}

	public static string LoadText82()
	{
		return CachedStrings[82] ?? ReadText(82, 1349, 11);
	}

	public static string LoadText83()
	{
		// 13 bytes, 1360 through 1372; entries 84 and 85 also take 13 bytes each.
		return CachedStrings[83] ?? ReadText(83, 1360, 13);
	}

	public static string LoadText84()
	{
		return CachedStrings[84] ?? ReadText(84, 1373, 13);
	}

	public static string LoadText85()
	{
		return CachedStrings[85] ?? ReadText(85, 1386, 13);
	}

	public static string LoadText86()
	{
		return CachedStrings[86] ?? ReadText(86, 1399, 19);
	}

	public static string LoadText87()
	{
		return CachedStrings[87] ?? ReadText(87, 1418, 10);
	}

	public static string LoadText88()
	{
		return CachedStrings[88] ?? ReadText(88, 1428, 12);
	}

	public static string LoadText89()
	{
		return CachedStrings[89] ?? ReadText(89, 1440, 19);
	}

	public static string LoadText90()
	{
		// 26 bytes, 1459 through 1484.
		return CachedStrings[90] ?? ReadText(90, 1459, 26);
	}

	public static string LoadText91()
	{
		return CachedStrings[91] ?? ReadText(91, 1485, 8);
	}

	public static string LoadText92()
	{
		return CachedStrings[92] ?? ReadText(92, 1493, 15);
	}

	public static string LoadText93()
	{
		// Five bytes, 1508 through 1512.
		return CachedStrings[93] ?? ReadText(93, 1508, 5);
	}

	public static string LoadText94()
	{
		return CachedStrings[94] ?? ReadText(94, 1513, 12);
	}

	public static string LoadText95()
	{
		return CachedStrings[95] ?? ReadText(95, 1525, 9);
	}

	public static string LoadText96()
	{
		// Last entry: bytes 1534 through 1547, so the slices end at position 1548, and slot 96 is
		// the last valid index of CachedStrings.
		return CachedStrings[96] ?? ReadText(96, 1534, 14);
	}
}
}
