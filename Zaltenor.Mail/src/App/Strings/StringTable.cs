/*
 * Holds 310 short UTF-8 texts in one byte array and hands each one out by a numbered accessor. The
 * static constructor builds the array and unmasks every byte in place, so the bytes are plain
 * UTF-8 before any accessor runs. Each accessor owns a fixed slice of the array, given as a start
 * offset and a byte length, plus a slot in a string cache with the same number. The first call for
 * a number decodes its slice through Decode and stores the result, and later calls return the
 * stored string. The slices follow one another without gaps or overlap, so the whole table ends at
 * byte 3666.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace App.Strings {
	/// <summary>
	/// Static-only holder of the byte table, the string cache and the accessors that read them. The
	/// accessors, Decode and the static constructor all share the two static fields, and no
	/// instance state is involved.
	/// </summary>
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	internal class StringTable {
		/// <summary>
		/// After the static constructor has run, this holds plain UTF-8 bytes for all the texts
		/// laid end to end. The start and length pairs in the accessors are only meaningful against
		/// the array built in the static constructor, so any change to the array contents needs the
		/// matching offsets updated.
		/// </summary>
		internal static byte[] EncodedData;
		/// <summary>
		/// One slot per accessor, indexed by the accessor's number; a null slot means that text has
		/// not been decoded yet. The array is created with 310 slots, matching Text0 through
		/// Text309, so an index of 310 or more would throw IndexOutOfRangeException.
		/// </summary>
		internal static String[] CachedStrings;

		/// <summary>
		/// Decodes one slice of the byte table and caches it; index selects the cache slot, while
		/// start and length select the bytes. Length counts bytes, not characters, so a slice
		/// holding multi-byte UTF-8 sequences yields a shorter string than its length.
		/// </summary>
		private static String Decode(int index, int start, int length) {
			// Encoding.UTF8 substitutes U+FFFD for any byte sequence that is not valid UTF-8
			// instead of throwing, so a slice boundary that cut a character would show up as
			// replacement characters rather than as an exception. A start or length that runs past
			// the end of the array throws ArgumentOutOfRangeException.
			String result = Encoding.UTF8.GetString(EncodedData, start, length);
			// Storing the result is what lets the null-coalescing check in each accessor skip
			// decoding on later calls. If two threads make the first call at once, both may decode
			// and both write equal strings into the slot, so callers get equal text but not
			// necessarily the same string instance.
			CachedStrings[index] = result;
			// The freshly decoded string is returned directly, so the first caller never has to
			// read the cache slot it just wrote.
			return result;
		}

		/// <summary>
		/// Each accessor passes its own number both as the cache slot it checks and as the slot
		/// Decode writes, so a text is decoded at most once unless two first calls race. This one
		/// reads bytes 0 through 8, the first 9 bytes of the table.
		/// </summary>
		public static String Text0() { return CachedStrings[0] ?? Decode(0, 0, 9); }
		/// <summary>
		/// Slices are laid end to end: the previous slice started at 0 with length 9, so this one
		/// starts at 0 + 9 = 9 and covers bytes 9 through 13. Inserting or resizing a slice shifts
		/// the start of every later one.
		/// </summary>
		public static String Text1() { return CachedStrings[1] ?? Decode(1, 9, 5); }
		public static String Text2() { return CachedStrings[2] ?? Decode(2, 14, 6); }
		/// <summary>
		/// Covers 27 bytes, 20 through 46, so the next slice must start at 20 + 27 = 47, which is
		/// what Text4 uses.
		/// </summary>
		public static String Text3() { return CachedStrings[3] ?? Decode(3, 20, 27); }
		/// <summary>
		/// A 60-byte slice, bytes 47 through 106; it is one of the longer texts and ends where
		/// Text5 begins at 107.
		/// </summary>
		public static String Text4() { return CachedStrings[4] ?? Decode(4, 47, 60); }
		public static String Text5() { return CachedStrings[5] ?? Decode(5, 107, 12); }
		/// <summary>
		/// Bytes 119 through 176, 58 bytes long, the same length as Text8, which starts at 185
		/// after the 8-byte slice of Text7.
		/// </summary>
		public static String Text6() { return CachedStrings[6] ?? Decode(6, 119, 58); }
		public static String Text7() { return CachedStrings[7] ?? Decode(7, 177, 8); }
		public static String Text8() { return CachedStrings[8] ?? Decode(8, 185, 58); }
		public static String Text9() { return CachedStrings[9] ?? Decode(9, 243, 6); }
		/// <summary>
		/// Spans bytes 249 through 304, so it straddles position 256, where the unmasking key in
		/// the static constructor wraps: position 255 used key 255 ^ 170 = 85 and position 256 uses
		/// 0 ^ 170 = 170 after the byte cast.
		/// </summary>
		public static String Text10() { return CachedStrings[10] ?? Decode(10, 249, 56); }
		public static String Text11() { return CachedStrings[11] ?? Decode(11, 305, 13); }
		public static String Text12() { return CachedStrings[12] ?? Decode(12, 318, 7); }
		/// <summary>
		/// A 39-byte slice at 325 through 363; the following three accessors use short slices of 3,
		/// 1 and 1 bytes starting at 364, 367 and 368.
		/// </summary>
		public static String Text13() { return CachedStrings[13] ?? Decode(13, 325, 39); }
		public static String Text14() { return CachedStrings[14] ?? Decode(14, 364, 3); }
		/// <summary>
		/// A one-byte slice decodes to a single character when that byte is below 0x80; a lone byte
		/// of 0x80 or above is not valid UTF-8 and Encoding.UTF8 turns it into U+FFFD.
		/// </summary>
		public static String Text15() { return CachedStrings[15] ?? Decode(15, 367, 1); }
		public static String Text16() { return CachedStrings[16] ?? Decode(16, 368, 1); }
		/// <summary>
		/// Four bytes, 369 through 372; the next slice is empty, so the byte after this one, 373,
		/// is also where Text19 starts.
		/// </summary>
		public static String Text17() { return CachedStrings[17] ?? Decode(17, 369, 4); }
		/// <summary>
		/// Length 0 makes GetString return an empty string, which is not null, so it is stored in
		/// slot 18 and later calls take the cached branch without calling Decode again.
		/// </summary>
		public static String Text18() { return CachedStrings[18] ?? Decode(18, 373, 0); }
		/// <summary>
		/// Starts at 373, the same offset as Text18, because an empty slice advances the position
		/// by nothing; the two accessors still read different data since Text18 reads no bytes.
		/// </summary>
		public static String Text19() { return CachedStrings[19] ?? Decode(19, 373, 5); }
		public static String Text20() { return CachedStrings[20] ?? Decode(20, 378, 4); }
		public static String Text21() { return CachedStrings[21] ?? Decode(21, 382, 5); }
		public static String Text22() { return CachedStrings[22] ?? Decode(22, 387, 3); }
		/// <summary>
		/// A 24-byte slice at 390 through 413; it ends where the 5-byte slice of Text24 begins at
		/// 414.
		/// </summary>
		public static String Text23() { return CachedStrings[23] ?? Decode(23, 390, 24); }
		public static String Text24() { return CachedStrings[24] ?? Decode(24, 414, 5); }
		public static String Text25() { return CachedStrings[25] ?? Decode(25, 419, 12); }
		public static String Text26() { return CachedStrings[26] ?? Decode(26, 431, 12); }
		public static String Text27() { return CachedStrings[27] ?? Decode(27, 443, 8); }
		/// <summary>
		/// Covers 21 bytes, 451 through 471, and is followed by a run of very short slices between
		/// 478 and 494.
		/// </summary>
		public static String Text28() { return CachedStrings[28] ?? Decode(28, 451, 21); }
		public static String Text29() { return CachedStrings[29] ?? Decode(29, 472, 6); }
		public static String Text30() { return CachedStrings[30] ?? Decode(30, 478, 2); }
		public static String Text31() { return CachedStrings[31] ?? Decode(31, 480, 1); }
		public static String Text32() { return CachedStrings[32] ?? Decode(32, 481, 1); }
		public static String Text33() { return CachedStrings[33] ?? Decode(33, 482, 2); }
		public static String Text34() { return CachedStrings[34] ?? Decode(34, 484, 2); }
		public static String Text35() { return CachedStrings[35] ?? Decode(35, 486, 1); }
		public static String Text36() { return CachedStrings[36] ?? Decode(36, 487, 1); }
		public static String Text37() { return CachedStrings[37] ?? Decode(37, 488, 2); }
		public static String Text38() { return CachedStrings[38] ?? Decode(38, 490, 3); }
		public static String Text39() { return CachedStrings[39] ?? Decode(39, 493, 1); }
		/// <summary>
		/// One byte at position 494; the key used for that position was (494 &amp; 255) ^ 170 = 238
		/// ^ 170 = 68, showing how the key cycles every 256 positions.
		/// </summary>
		public static String Text40() { return CachedStrings[40] ?? Decode(40, 494, 1); }
		/// <summary>
		/// A 40-byte slice, bytes 495 through 534, so Text42 starts at 495 + 40 = 535.
		/// </summary>
		public static String Text41() { return CachedStrings[41] ?? Decode(41, 495, 40); }
		public static String Text42() { return CachedStrings[42] ?? Decode(42, 535, 12); }
		public static String Text43() { return CachedStrings[43] ?? Decode(43, 547, 6); }
		public static String Text44() { return CachedStrings[44] ?? Decode(44, 553, 8); }
		public static String Text45() { return CachedStrings[45] ?? Decode(45, 561, 3); }
		public static String Text46() { return CachedStrings[46] ?? Decode(46, 564, 18); }
		public static String Text47() { return CachedStrings[47] ?? Decode(47, 582, 17); }
		public static String Text48() { return CachedStrings[48] ?? Decode(48, 599, 13); }
		public static String Text49() { return CachedStrings[49] ?? Decode(49, 612, 10); }
		public static String Text50() { return CachedStrings[50] ?? Decode(50, 622, 15); }
		public static String Text51() { return CachedStrings[51] ?? Decode(51, 637, 6); }
		/// <summary>
		/// Texts 51 through 54 each take 6 bytes, at 637, 643, 649 and 655, so each start is the
		/// previous start plus 6.
		/// </summary>
		public static String Text52() { return CachedStrings[52] ?? Decode(52, 643, 6); }
		public static String Text53() { return CachedStrings[53] ?? Decode(53, 649, 6); }
		public static String Text54() { return CachedStrings[54] ?? Decode(54, 655, 6); }
		public static String Text55() { return CachedStrings[55] ?? Decode(55, 661, 13); }
		public static String Text56() { return CachedStrings[56] ?? Decode(56, 674, 15); }
		/// <summary>
		/// A 32-byte slice, bytes 689 through 720, the last long slice before a stretch of short
		/// ones starting at 721.
		/// </summary>
		public static String Text57() { return CachedStrings[57] ?? Decode(57, 689, 32); }
		public static String Text58() { return CachedStrings[58] ?? Decode(58, 721, 1); }
		public static String Text59() { return CachedStrings[59] ?? Decode(59, 722, 4); }
		public static String Text60() { return CachedStrings[60] ?? Decode(60, 726, 7); }
		public static String Text61() { return CachedStrings[61] ?? Decode(61, 733, 1); }
		public static String Text62() { return CachedStrings[62] ?? Decode(62, 734, 1); }
		public static String Text63() { return CachedStrings[63] ?? Decode(63, 735, 5); }
		public static String Text64() { return CachedStrings[64] ?? Decode(64, 740, 5); }
		public static String Text65() { return CachedStrings[65] ?? Decode(65, 745, 7); }
		public static String Text66() { return CachedStrings[66] ?? Decode(66, 752, 7); }
		public static String Text67() { return CachedStrings[67] ?? Decode(67, 759, 5); }
		public static String Text68() { return CachedStrings[68] ?? Decode(68, 764, 4); }
		public static String Text69() { return CachedStrings[69] ?? Decode(69, 768, 7); }
		public static String Text70() { return CachedStrings[70] ?? Decode(70, 775, 7); }
		public static String Text71() { return CachedStrings[71] ?? Decode(71, 782, 20); }
		public static String Text72() { return CachedStrings[72] ?? Decode(72, 802, 28); }
		public static String Text73() { return CachedStrings[73] ?? Decode(73, 830, 8); }
		public static String Text74() { return CachedStrings[74] ?? Decode(74, 838, 16); }
		public static String Text75() { return CachedStrings[75] ?? Decode(75, 854, 17); }
		/// <summary>
		/// Texts 76 through 80 each span 10 bytes, starting at 871, 881, 891, 901 and 911, so the
		/// run ends at byte 920 and Text81 begins at 921.
		/// </summary>
		public static String Text76() { return CachedStrings[76] ?? Decode(76, 871, 10); }
		public static String Text77() { return CachedStrings[77] ?? Decode(77, 881, 10); }
		public static String Text78() { return CachedStrings[78] ?? Decode(78, 891, 10); }
		public static String Text79() { return CachedStrings[79] ?? Decode(79, 901, 10); }
		public static String Text80() { return CachedStrings[80] ?? Decode(80, 911, 10); }
		public static String Text81() { return CachedStrings[81] ?? Decode(81, 921, 3); }
		public static String Text82() { return CachedStrings[82] ?? Decode(82, 924, 3); }
		public static String Text83() { return CachedStrings[83] ?? Decode(83, 927, 7); }
		public static String Text84() { return CachedStrings[84] ?? Decode(84, 934, 4); }
		public static String Text85() { return CachedStrings[85] ?? Decode(85, 938, 9); }
		public static String Text86() { return CachedStrings[86] ?? Decode(86, 947, 13); }
		public static String Text87() { return CachedStrings[87] ?? Decode(87, 960, 2); }
		public static String Text88() { return CachedStrings[88] ?? Decode(88, 962, 2); }
		public static String Text89() { return CachedStrings[89] ?? Decode(89, 964, 3); }
		public static String Text90() { return CachedStrings[90] ?? Decode(90, 967, 1); }
		public static String Text91() { return CachedStrings[91] ?? Decode(91, 968, 5); }
		public static String Text92() { return CachedStrings[92] ?? Decode(92, 973, 1); }
		public static String Text93() { return CachedStrings[93] ?? Decode(93, 974, 4); }
		public static String Text94() { return CachedStrings[94] ?? Decode(94, 978, 4); }
		/// <summary>
		/// A 20-byte slice at 982 through 1001; Text96 follows at 1002.
		/// </summary>
		public static String Text95() { return CachedStrings[95] ?? Decode(95, 982, 20); }
		public static String Text96() { return CachedStrings[96] ?? Decode(96, 1002, 17); }
		public static String Text97() { return CachedStrings[97] ?? Decode(97, 1019, 22); }
		public static String Text98() { return CachedStrings[98] ?? Decode(98, 1041, 2); }
		/// <summary>
		/// Covers 32 bytes, 1043 through 1074, and Text100 starts at 1075.
		/// </summary>
		public static String Text99() { return CachedStrings[99] ?? Decode(99, 1043, 32); }
		public static String Text100() { return CachedStrings[100] ?? Decode(100, 1075, 13); }
		public static String Text101() { return CachedStrings[101] ?? Decode(101, 1088, 6); }
		public static String Text102() { return CachedStrings[102] ?? Decode(102, 1094, 4); }
		public static String Text103() { return CachedStrings[103] ?? Decode(103, 1098, 16); }
		public static String Text104() { return CachedStrings[104] ?? Decode(104, 1114, 15); }
		public static String Text105() { return CachedStrings[105] ?? Decode(105, 1129, 8); }
		/// <summary>
		/// A 63-byte slice, bytes 1137 through 1199, which brings Text107 to a start of exactly
		/// 1200.
		/// </summary>
		public static String Text106() { return CachedStrings[106] ?? Decode(106, 1137, 63); }
		/// <summary>
		/// At 92 bytes, 1200 through 1291, this is the second longest slice in the table after
		/// Text184.
		/// </summary>
		public static String Text107() { return CachedStrings[107] ?? Decode(107, 1200, 92); }
		public static String Text108() { return CachedStrings[108] ?? Decode(108, 1292, 17); }
		public static String Text109() { return CachedStrings[109] ?? Decode(109, 1309, 4); }
		public static String Text110() { return CachedStrings[110] ?? Decode(110, 1313, 15); }
		public static String Text111() { return CachedStrings[111] ?? Decode(111, 1328, 11); }
		public static String Text112() { return CachedStrings[112] ?? Decode(112, 1339, 8); }
		public static String Text113() { return CachedStrings[113] ?? Decode(113, 1347, 10); }
		public static String Text114() { return CachedStrings[114] ?? Decode(114, 1357, 7); }
		public static String Text115() { return CachedStrings[115] ?? Decode(115, 1364, 3); }
		public static String Text116() { return CachedStrings[116] ?? Decode(116, 1367, 12); }
		public static String Text117() { return CachedStrings[117] ?? Decode(117, 1379, 15); }
		public static String Text118() { return CachedStrings[118] ?? Decode(118, 1394, 26); }
		public static String Text119() { return CachedStrings[119] ?? Decode(119, 1420, 4); }
		/// <summary>
		/// A 25-byte slice at 1424 through 1448; the next one, Text121, starts at 1449 with 23
		/// bytes.
		/// </summary>
		public static String Text120() { return CachedStrings[120] ?? Decode(120, 1424, 25); }
		public static String Text121() { return CachedStrings[121] ?? Decode(121, 1449, 23); }
		public static String Text122() { return CachedStrings[122] ?? Decode(122, 1472, 11); }
		public static String Text123() { return CachedStrings[123] ?? Decode(123, 1483, 10); }
		public static String Text124() { return CachedStrings[124] ?? Decode(124, 1493, 1); }
		public static String Text125() { return CachedStrings[125] ?? Decode(125, 1494, 3); }
		public static String Text126() { return CachedStrings[126] ?? Decode(126, 1497, 3); }
		/// <summary>
		/// Texts 124 through 134 are short slices of 1 to 4 bytes packed between 1493 and 1526, so
		/// a one-byte change in any of them shifts every later start.
		/// </summary>
		public static String Text127() { return CachedStrings[127] ?? Decode(127, 1500, 3); }
		public static String Text128() { return CachedStrings[128] ?? Decode(128, 1503, 3); }
		public static String Text129() { return CachedStrings[129] ?? Decode(129, 1506, 4); }
		public static String Text130() { return CachedStrings[130] ?? Decode(130, 1510, 3); }
		public static String Text131() { return CachedStrings[131] ?? Decode(131, 1513, 4); }
		public static String Text132() { return CachedStrings[132] ?? Decode(132, 1517, 3); }
		public static String Text133() { return CachedStrings[133] ?? Decode(133, 1520, 3); }
		public static String Text134() { return CachedStrings[134] ?? Decode(134, 1523, 4); }
		public static String Text135() { return CachedStrings[135] ?? Decode(135, 1527, 11); }
		public static String Text136() { return CachedStrings[136] ?? Decode(136, 1538, 3); }
		public static String Text137() { return CachedStrings[137] ?? Decode(137, 1541, 5); }
		/// <summary>
		/// A 34-byte slice, bytes 1546 through 1579, followed by slices of 22, 22, 48 and 25 bytes.
		/// </summary>
		public static String Text138() { return CachedStrings[138] ?? Decode(138, 1546, 34); }
		public static String Text139() { return CachedStrings[139] ?? Decode(139, 1580, 22); }
		public static String Text140() { return CachedStrings[140] ?? Decode(140, 1602, 22); }
		/// <summary>
		/// Covers 48 bytes, 1624 through 1671; Text142 starts at 1624 + 48 = 1672.
		/// </summary>
		public static String Text141() { return CachedStrings[141] ?? Decode(141, 1624, 48); }
		public static String Text142() { return CachedStrings[142] ?? Decode(142, 1672, 25); }
		public static String Text143() { return CachedStrings[143] ?? Decode(143, 1697, 22); }
		public static String Text144() { return CachedStrings[144] ?? Decode(144, 1719, 7); }
		public static String Text145() { return CachedStrings[145] ?? Decode(145, 1726, 4); }
		public static String Text146() { return CachedStrings[146] ?? Decode(146, 1730, 2); }
		public static String Text147() { return CachedStrings[147] ?? Decode(147, 1732, 2); }
		public static String Text148() { return CachedStrings[148] ?? Decode(148, 1734, 3); }
		public static String Text149() { return CachedStrings[149] ?? Decode(149, 1737, 9); }
		public static String Text150() { return CachedStrings[150] ?? Decode(150, 1746, 13); }
		public static String Text151() { return CachedStrings[151] ?? Decode(151, 1759, 11); }
		public static String Text152() { return CachedStrings[152] ?? Decode(152, 1770, 15); }
		public static String Text153() { return CachedStrings[153] ?? Decode(153, 1785, 9); }
		/// <summary>
		/// A 69-byte slice, bytes 1794 through 1862, so Text155 starts at 1863.
		/// </summary>
		public static String Text154() { return CachedStrings[154] ?? Decode(154, 1794, 69); }
		public static String Text155() { return CachedStrings[155] ?? Decode(155, 1863, 4); }
		public static String Text156() { return CachedStrings[156] ?? Decode(156, 1867, 7); }
		public static String Text157() { return CachedStrings[157] ?? Decode(157, 1874, 2); }
		public static String Text158() { return CachedStrings[158] ?? Decode(158, 1876, 3); }
		public static String Text159() { return CachedStrings[159] ?? Decode(159, 1879, 11); }
		public static String Text160() { return CachedStrings[160] ?? Decode(160, 1890, 13); }
		public static String Text161() { return CachedStrings[161] ?? Decode(161, 1903, 11); }
		public static String Text162() { return CachedStrings[162] ?? Decode(162, 1914, 13); }
		public static String Text163() { return CachedStrings[163] ?? Decode(163, 1927, 15); }
		public static String Text164() { return CachedStrings[164] ?? Decode(164, 1942, 4); }
		public static String Text165() { return CachedStrings[165] ?? Decode(165, 1946, 8); }
		public static String Text166() { return CachedStrings[166] ?? Decode(166, 1954, 5); }
		public static String Text167() { return CachedStrings[167] ?? Decode(167, 1959, 3); }
		public static String Text168() { return CachedStrings[168] ?? Decode(168, 1962, 3); }
		public static String Text169() { return CachedStrings[169] ?? Decode(169, 1965, 4); }
		public static String Text170() { return CachedStrings[170] ?? Decode(170, 1969, 14); }
		public static String Text171() { return CachedStrings[171] ?? Decode(171, 1983, 12); }
		public static String Text172() { return CachedStrings[172] ?? Decode(172, 1995, 14); }
		public static String Text173() { return CachedStrings[173] ?? Decode(173, 2009, 5); }
		public static String Text174() { return CachedStrings[174] ?? Decode(174, 2014, 9); }
		public static String Text175() { return CachedStrings[175] ?? Decode(175, 2023, 7); }
		public static String Text176() { return CachedStrings[176] ?? Decode(176, 2030, 10); }
		public static String Text177() { return CachedStrings[177] ?? Decode(177, 2040, 25); }
		public static String Text178() { return CachedStrings[178] ?? Decode(178, 2065, 24); }
		public static String Text179() { return CachedStrings[179] ?? Decode(179, 2089, 22); }
		public static String Text180() { return CachedStrings[180] ?? Decode(180, 2111, 36); }
		/// <summary>
		/// Covers 78 bytes, 2147 through 2224, and Text182 begins at 2225.
		/// </summary>
		public static String Text181() { return CachedStrings[181] ?? Decode(181, 2147, 78); }
		public static String Text182() { return CachedStrings[182] ?? Decode(182, 2225, 19); }
		public static String Text183() { return CachedStrings[183] ?? Decode(183, 2244, 28); }
		/// <summary>
		/// At 110 bytes, 2272 through 2381, this is the longest slice in the table; each of its
		/// bytes was unmasked by the loop in the static constructor.
		/// </summary>
		public static String Text184() { return CachedStrings[184] ?? Decode(184, 2272, 110); }
		public static String Text185() { return CachedStrings[185] ?? Decode(185, 2382, 10); }
		/// <summary>
		/// A 50-byte slice at 2392 through 2441; Text187 follows at 2442 with 16 bytes.
		/// </summary>
		public static String Text186() { return CachedStrings[186] ?? Decode(186, 2392, 50); }
		public static String Text187() { return CachedStrings[187] ?? Decode(187, 2442, 16); }
		/// <summary>
		/// An 86-byte slice, 2458 through 2543, so Text189 starts at 2544.
		/// </summary>
		public static String Text188() { return CachedStrings[188] ?? Decode(188, 2458, 86); }
		/// <summary>
		/// Covers 48 bytes, 2544 through 2591, and ends where Text190 begins at 2592.
		/// </summary>
		public static String Text189() { return CachedStrings[189] ?? Decode(189, 2544, 48); }
		public static String Text190() { return CachedStrings[190] ?? Decode(190, 2592, 26); }
		public static String Text191() { return CachedStrings[191] ?? Decode(191, 2618, 21); }
		public static String Text192() { return CachedStrings[192] ?? Decode(192, 2639, 14); }
		public static String Text193() { return CachedStrings[193] ?? Decode(193, 2653, 19); }
		public static String Text194() { return CachedStrings[194] ?? Decode(194, 2672, 12); }
		public static String Text195() { return CachedStrings[195] ?? Decode(195, 2684, 4); }
		public static String Text196() { return CachedStrings[196] ?? Decode(196, 2688, 3); }
		public static String Text197() { return CachedStrings[197] ?? Decode(197, 2691, 9); }
		public static String Text198() { return CachedStrings[198] ?? Decode(198, 2700, 6); }
		public static String Text199() { return CachedStrings[199] ?? Decode(199, 2706, 13); }
		public static String Text200() { return CachedStrings[200] ?? Decode(200, 2719, 9); }
		public static String Text201() { return CachedStrings[201] ?? Decode(201, 2728, 16); }
		public static String Text202() { return CachedStrings[202] ?? Decode(202, 2744, 12); }
		public static String Text203() { return CachedStrings[203] ?? Decode(203, 2756, 12); }
		public static String Text204() { return CachedStrings[204] ?? Decode(204, 2768, 9); }
		public static String Text205() { return CachedStrings[205] ?? Decode(205, 2777, 15); }
		public static String Text206() { return CachedStrings[206] ?? Decode(206, 2792, 11); }
		public static String Text207() { return CachedStrings[207] ?? Decode(207, 2803, 11); }
		public static String Text208() { return CachedStrings[208] ?? Decode(208, 2814, 8); }
		public static String Text209() { return CachedStrings[209] ?? Decode(209, 2822, 17); }
		public static String Text210() { return CachedStrings[210] ?? Decode(210, 2839, 13); }
		public static String Text211() { return CachedStrings[211] ?? Decode(211, 2852, 13); }
		public static String Text212() { return CachedStrings[212] ?? Decode(212, 2865, 10); }
		public static String Text213() { return CachedStrings[213] ?? Decode(213, 2875, 15); }
		public static String Text214() { return CachedStrings[214] ?? Decode(214, 2890, 12); }
		public static String Text215() { return CachedStrings[215] ?? Decode(215, 2902, 9); }
		public static String Text216() { return CachedStrings[216] ?? Decode(216, 2911, 16); }
		public static String Text217() { return CachedStrings[217] ?? Decode(217, 2927, 12); }
		public static String Text218() { return CachedStrings[218] ?? Decode(218, 2939, 13); }
		public static String Text219() { return CachedStrings[219] ?? Decode(219, 2952, 9); }
		public static String Text220() { return CachedStrings[220] ?? Decode(220, 2961, 9); }
		public static String Text221() { return CachedStrings[221] ?? Decode(221, 2970, 6); }
		public static String Text222() { return CachedStrings[222] ?? Decode(222, 2976, 11); }
		public static String Text223() { return CachedStrings[223] ?? Decode(223, 2987, 7); }
		public static String Text224() { return CachedStrings[224] ?? Decode(224, 2994, 7); }
		public static String Text225() { return CachedStrings[225] ?? Decode(225, 3001, 4); }
		public static String Text226() { return CachedStrings[226] ?? Decode(226, 3005, 11); }
		public static String Text227() { return CachedStrings[227] ?? Decode(227, 3016, 7); }
		public static String Text228() { return CachedStrings[228] ?? Decode(228, 3023, 7); }
		public static String Text229() { return CachedStrings[229] ?? Decode(229, 3030, 4); }
		public static String Text230() { return CachedStrings[230] ?? Decode(230, 3034, 12); }
		public static String Text231() { return CachedStrings[231] ?? Decode(231, 3046, 8); }
		public static String Text232() { return CachedStrings[232] ?? Decode(232, 3054, 8); }
		public static String Text233() { return CachedStrings[233] ?? Decode(233, 3062, 5); }
		/// <summary>
		/// A 21-byte slice at 3067 through 3087; Texts 235 and 236 that follow each take 17 bytes,
		/// at 3088 and 3105.
		/// </summary>
		public static String Text234() { return CachedStrings[234] ?? Decode(234, 3067, 21); }
		public static String Text235() { return CachedStrings[235] ?? Decode(235, 3088, 17); }
		public static String Text236() { return CachedStrings[236] ?? Decode(236, 3105, 17); }
		public static String Text237() { return CachedStrings[237] ?? Decode(237, 3122, 14); }
		public static String Text238() { return CachedStrings[238] ?? Decode(238, 3136, 19); }
		public static String Text239() { return CachedStrings[239] ?? Decode(239, 3155, 15); }
		public static String Text240() { return CachedStrings[240] ?? Decode(240, 3170, 15); }
		public static String Text241() { return CachedStrings[241] ?? Decode(241, 3185, 12); }
		public static String Text242() { return CachedStrings[242] ?? Decode(242, 3197, 21); }
		public static String Text243() { return CachedStrings[243] ?? Decode(243, 3218, 17); }
		public static String Text244() { return CachedStrings[244] ?? Decode(244, 3235, 17); }
		public static String Text245() { return CachedStrings[245] ?? Decode(245, 3252, 14); }
		public static String Text246() { return CachedStrings[246] ?? Decode(246, 3266, 17); }
		public static String Text247() { return CachedStrings[247] ?? Decode(247, 3283, 12); }
		/// <summary>
		/// Covers 22 bytes, 3295 through 3316; Texts 249 and 250 after it take 6 bytes each at 3317
		/// and 3323.
		/// </summary>
		public static String Text248() { return CachedStrings[248] ?? Decode(248, 3295, 22); }
		public static String Text249() { return CachedStrings[249] ?? Decode(249, 3317, 6); }
		public static String Text250() { return CachedStrings[250] ?? Decode(250, 3323, 6); }
		public static String Text251() { return CachedStrings[251] ?? Decode(251, 3329, 9); }
		public static String Text252() { return CachedStrings[252] ?? Decode(252, 3338, 13); }
		/// <summary>
		/// A 21-byte slice, bytes 3351 through 3371, followed by the 6-byte slice of Text254 at
		/// 3372.
		/// </summary>
		public static String Text253() { return CachedStrings[253] ?? Decode(253, 3351, 21); }
		public static String Text254() { return CachedStrings[254] ?? Decode(254, 3372, 6); }
		public static String Text255() { return CachedStrings[255] ?? Decode(255, 3378, 5); }
		public static String Text256() { return CachedStrings[256] ?? Decode(256, 3383, 6); }
		public static String Text257() { return CachedStrings[257] ?? Decode(257, 3389, 3); }
		public static String Text258() { return CachedStrings[258] ?? Decode(258, 3392, 4); }
		public static String Text259() { return CachedStrings[259] ?? Decode(259, 3396, 7); }
		public static String Text260() { return CachedStrings[260] ?? Decode(260, 3403, 7); }
		public static String Text261() { return CachedStrings[261] ?? Decode(261, 3410, 5); }
		public static String Text262() { return CachedStrings[262] ?? Decode(262, 3415, 2); }
		public static String Text263() { return CachedStrings[263] ?? Decode(263, 3417, 2); }
		public static String Text264() { return CachedStrings[264] ?? Decode(264, 3419, 6); }
		public static String Text265() { return CachedStrings[265] ?? Decode(265, 3425, 6); }
		public static String Text266() { return CachedStrings[266] ?? Decode(266, 3431, 7); }
		public static String Text267() { return CachedStrings[267] ?? Decode(267, 3438, 4); }
		public static String Text268() { return CachedStrings[268] ?? Decode(268, 3442, 3); }
		/// <summary>
		/// Texts 269 through 282 are slices of 1 to 7 bytes between 3445 and 3479; because they are
		/// so short, an offset that is off by one here shows up quickly as wrong or merged text.
		/// </summary>
		public static String Text269() { return CachedStrings[269] ?? Decode(269, 3445, 1); }
		public static String Text270() { return CachedStrings[270] ?? Decode(270, 3446, 2); }
		public static String Text271() { return CachedStrings[271] ?? Decode(271, 3448, 1); }
		public static String Text272() { return CachedStrings[272] ?? Decode(272, 3449, 2); }
		public static String Text273() { return CachedStrings[273] ?? Decode(273, 3451, 2); }
		public static String Text274() { return CachedStrings[274] ?? Decode(274, 3453, 2); }
		public static String Text275() { return CachedStrings[275] ?? Decode(275, 3455, 3); }
		public static String Text276() { return CachedStrings[276] ?? Decode(276, 3458, 2); }
		public static String Text277() { return CachedStrings[277] ?? Decode(277, 3460, 4); }
		public static String Text278() { return CachedStrings[278] ?? Decode(278, 3464, 7); }
		public static String Text279() { return CachedStrings[279] ?? Decode(279, 3471, 4); }
		public static String Text280() { return CachedStrings[280] ?? Decode(280, 3475, 3); }
		public static String Text281() { return CachedStrings[281] ?? Decode(281, 3478, 1); }
		public static String Text282() { return CachedStrings[282] ?? Decode(282, 3479, 1); }
		public static String Text283() { return CachedStrings[283] ?? Decode(283, 3480, 3); }
		public static String Text284() { return CachedStrings[284] ?? Decode(284, 3483, 9); }
		/// <summary>
		/// A 10-byte slice at 3492 through 3501, followed by the one-byte slice of Text286 at 3502.
		/// </summary>
		public static String Text285() { return CachedStrings[285] ?? Decode(285, 3492, 10); }
		public static String Text286() { return CachedStrings[286] ?? Decode(286, 3502, 1); }
		public static String Text287() { return CachedStrings[287] ?? Decode(287, 3503, 4); }
		public static String Text288() { return CachedStrings[288] ?? Decode(288, 3507, 5); }
		public static String Text289() { return CachedStrings[289] ?? Decode(289, 3512, 10); }
		public static String Text290() { return CachedStrings[290] ?? Decode(290, 3522, 10); }
		public static String Text291() { return CachedStrings[291] ?? Decode(291, 3532, 7); }
		public static String Text292() { return CachedStrings[292] ?? Decode(292, 3539, 12); }
		public static String Text293() { return CachedStrings[293] ?? Decode(293, 3551, 10); }
		public static String Text294() { return CachedStrings[294] ?? Decode(294, 3561, 14); }
		public static String Text295() { return CachedStrings[295] ?? Decode(295, 3575, 12); }
		public static String Text296() { return CachedStrings[296] ?? Decode(296, 3587, 1); }
		public static String Text297() { return CachedStrings[297] ?? Decode(297, 3588, 1); }
		/// <summary>
		/// Texts 296, 297 and 298 read one byte each at 3587, 3588 and 3589, and Text299 starts
		/// right after them at 3590.
		/// </summary>
		public static String Text298() { return CachedStrings[298] ?? Decode(298, 3589, 1); }
		public static String Text299() { return CachedStrings[299] ?? Decode(299, 3590, 9); }
		public static String Text300() { return CachedStrings[300] ?? Decode(300, 3599, 8); }
		public static String Text301() { return CachedStrings[301] ?? Decode(301, 3607, 2); }
		public static String Text302() { return CachedStrings[302] ?? Decode(302, 3609, 8); }
		public static String Text303() { return CachedStrings[303] ?? Decode(303, 3617, 6); }
		public static String Text304() { return CachedStrings[304] ?? Decode(304, 3623, 6); }
		public static String Text305() { return CachedStrings[305] ?? Decode(305, 3629, 7); }
		public static String Text306() { return CachedStrings[306] ?? Decode(306, 3636, 6); }
		public static String Text307() { return CachedStrings[307] ?? Decode(307, 3642, 3); }
		/// <summary>
		/// A 16-byte slice, bytes 3645 through 3660, which places the last slice at 3661.
		/// </summary>
		public static String Text308() { return CachedStrings[308] ?? Decode(308, 3645, 16); }
		/// <summary>
		/// The last slice covers bytes 3661 through 3665, so the table ends at 3661 + 5 = 3666;
		/// EncodedData must hold at least 3666 bytes or this call throws
		/// ArgumentOutOfRangeException from GetString.
		/// </summary>
		public static String Text309() { return CachedStrings[309] ?? Decode(309, 3661, 5); }

		/// <summary>
		/// The runtime runs this constructor once, before the first access to any static member of
		/// the class, so no accessor can read EncodedData or CachedStrings before both exist and
		/// the bytes have been unmasked.
		/// </summary>
		static StringTable() {
			// Created before EncodedData so that both fields are ready together; every slot starts
			// as null, which is what makes each accessor's first call go through Decode.
			CachedStrings = new String[310];
			// The literal holds the masked bytes; they are not valid text until the loop below has
			// rewritten every position in place.
			EncodedData = new byte[] {
			200, 196, 204, 208, 128, 199, 216, 192, 206, 159, 208, 211, 195, 153, 152, 138, 202, 201, 221, 135, 251, 205, 206, 210, 192, 147,
			192, 208, 196, 196, 221, 219, 237, 171, 229, 236, 253, 252, 237, 234, 231, 163, 226, 238, 226, 254, 170, 192, 244, 248, 234, 224,
			238, 235, 243, 240, 243, 231, 249, 242, 184, 218, 245, 252, 134, 197, 186, 140, 157, 128, 153, 159, 129, 134, 147, 207, 174, 179,
			169, 169, 174, 158, 149, 137, 146, 158, 136, 152, 129, 221, 189, 144, 159, 155, 160, 144, 167, 187, 164, 168, 186, 170, 226, 165,
			182, 174, 172, 186, 171, 166, 173, 169, 137, 184, 170, 176, 174, 171, 161, 152, 188, 176, 162, 168, 166, 163, 187, 184, 75, 95,
			65, 74, 0, 98, 77, 68, 78, 13, 114, 68, 85, 72, 81, 87, 89, 94, 75, 23, 118, 107, 113, 113, 102, 86, 93, 65,
			90, 86, 64, 80, 121, 37, 69, 104, 103, 99, 95, 110, 112, 106, 112, 117, 40, 111, 112, 104, 118, 96, 112, 124, 127, 123,
			121, 111, 111, 86, 126, 114, 100, 110, 100, 97, 5, 6, 9, 29, 7, 12, 66, 32, 3, 10, 12, 79, 52, 2, 23, 10,
			15, 9, 27, 28, 13, 81, 52, 41, 63, 63, 36, 20, 27, 7, 24, 20, 62, 46, 59, 103, 3, 46, 37, 33, 10, 38,
			33, 37, 35, 53, 106, 45, 46, 54, 52, 34, 60, 48, 56, 36, 47, 22, 62, 50, 36, 46, 36, 33, 197, 198, 201, 221,
			199, 204, 130, 224, 195, 202, 204, 143, 244, 194, 215, 202, 207, 201, 219, 220, 205, 145, 244, 233, 255, 255, 228, 212, 219, 199,
			216, 212, 254, 238, 251, 167, 195, 238, 229, 225, 192, 236, 228, 248, 168, 239, 240, 232, 246, 224, 250, 246, 250, 230, 223, 242,
			252, 231, 245, 255, 226, 234, 239, 225, 131, 159, 132, 140, 147, 211, 132, 153, 143, 143, 222, 221, 142, 130, 133, 129, 196, 199,
			215, 145, 155, 158, 152, 195, 206, 145, 159, 149, 143, 201, 200, 218, 168, 164, 172, 176, 240, 243, 227, 165, 182, 174, 172, 255,
			167, 179, 176, 190, 167, 231, 172, 171, 224, 227, 243, 169, 160, 237, 236, 165, 178, 233, 232, 250, 94, 79, 22, 105, 110, 111,
			108, 109, 98, 75, 69, 64, 66, 66, 86, 122, 92, 84, 86, 77, 97, 89, 93, 80, 91, 95, 73, 113, 118, 119,
			117, 71, 99, 106, 100, 85, 50, 109, 99, 105, 123, 88, 94, 63, 91, 45, 58, 89, 38, 115, 125, 120, 122, 68,
			66, 35, 79, 57, 46, 77, 42, 56, 118, 122, 14, 18, 86, 85, 10, 6, 26, 77, 11, 7, 93, 70, 4, 8, 0, 28,
			37, 30, 64, 76, 15, 8, 91, 67, 78, 92, 20, 24, 0, 73, 78, 79, 54, 100, 13, 17, 110, 115, 114, 97, 121, 99,
			122, 97, 100, 101, 100, 45, 46, 47, 40, 42, 100, 112, 115, 42, 37, 36, 126, 52, 56, 52, 38, 44, 218, 223, 199, 196,
			207, 219, 197, 206, 140, 192, 207, 204, 137, 215, 215, 209, 200, 222, 200, 216, 215, 205, 147, 209, 211, 209, 213, 221, 135, 153,
			253, 216, 235, 236, 237, 229, 239, 237, 233, 225, 179, 225, 245, 245, 242, 232, 234, 202, 241, 196, 215, 242, 242, 254, 201, 243,
			243, 241, 252, 244, 194, 248, 198, 240, 139, 143, 174, 128, 130, 138, 179, 184, 140, 130, 130, 141, 131, 179, 139, 183, 159, 154,
			156, 191, 151, 147, 153, 145, 155, 157, 155, 163, 147, 135, 149, 156, 184, 155, 155, 157, 145, 157, 169, 189, 163, 170, 178, 145,
			149, 147, 148, 183, 181, 185, 180, 188, 179, 153, 181, 177, 183, 149, 191, 163, 187, 136, 145, 167, 88, 68, 90, 6, 1, 71, 73, 76,
			70, 12, 15, 73, 82, 74, 72, 10, 21, 89, 87, 93, 71, 3, 84, 88, 83, 87, 14, 13, 25, 95, 81, 84, 110, 53,
			42, 33, 109, 102, 104, 55, 42, 88, 94, 35, 91, 44, 45, 44, 56, 104, 106, 122, 35, 61, 52, 70, 76, 49, 77, 58,
			63, 53, 52, 123, 13, 55, 69, 10, 7, 11, 48, 80, 64, 75, 59, 63, 68, 58, 79, 76, 88, 39, 25, 13, 10, 12,
			26, 20, 30, 22, 74, 94, 89, 40, 58, 2, 34, 34, 60, 44, 44, 35, 45, 46, 41, 96, 116, 120, 113, 118, 5, 115,
			121, 110, 109, 110, 27, 29, 104, 46, 61, 63, 57, 53, 56, 54, 34, 44, 137, 237, 238, 239, 232, 233, 234, 142, 227, 147,
			225, 145, 231, 151, 241, 203, 219, 217, 212, 220, 158, 203, 211, 157, 193, 210, 198, 212, 150, 209, 221, 217, 239, 171, 207, 236,
			224, 234, 254, 236, 246, 230, 160, 236, 231, 238, 232, 165, 242, 254, 249, 253, 251, 237, 188, 233, 251, 254, 245, 254, 227, 227,
			246, 242, 181, 136, 135, 133, 129, 157, 138, 132, 135, 143, 132, 190, 136, 134, 137, 128, 165, 152, 151, 149, 145, 141, 154, 148,
			151, 159, 148, 174, 128, 150, 152, 128, 175, 148, 171, 166, 162, 160, 190, 175, 173, 167, 185, 158, 165, 168, 168, 170, 168, 183,
			177, 183, 187, 128, 191, 178, 190, 188, 162, 189, 191, 185, 177, 138, 89, 95, 81, 69, 75, 67, 69, 67, 73, 124, 67, 78, 74, 72,
			86, 73, 83, 85, 93, 102, 73, 86, 88, 73, 90, 2, 64, 73, 6, 71, 76, 70, 127, 105, 98, 108, 109, 123, 106, 127, 109, 110,
			115, 100, 104, 115, 91, 113, 115, 118, 125, 125, 123, 115, 117, 107, 119, 97, 105, 78, 98, 126, 121, 112, 30, 4, 11, 10, 12, 12,
			15, 75, 68, 2, 13, 17, 93, 91, 66, 9, 14, 64, 94, 30, 10, 68, 92, 91, 28, 17, 3, 1, 77, 81, 26, 23,
			57, 59, 115, 111, 32, 45, 63, 61, 121, 99, 14, 46, 50, 103, 41, 45, 46, 119, 120, 55, 49, 127, 62, 50, 54, 42, 126, 109,
			55, 119, 60, 39, 207, 205, 149, 139, 207, 219, 216, 204, 193, 203, 205, 196, 200, 211, 158, 138, 149, 153, 134, 133, 215, 210,
			219, 157, 211, 223, 217, 214, 216, 138, 150, 216, 227, 239, 236, 229, 235, 173, 172, 254, 240, 224, 189, 163, 224, 238, 232, 224,
			160, 180, 183, 187, 190, 253, 243, 239, 246, 246, 226, 172, 180, 167, 182, 171, 204, 133, 138, 154, 158, 212, 208, 194, 131, 221,
			220, 128, 198, 143, 150, 128, 156, 198, 218, 148, 159, 150, 144, 137, 157, 201, 204, 133, 132, 201, 200, 129, 174, 235, 187, 189,
			183, 163, 169, 240, 224, 255, 180, 179, 248, 251, 176, 161, 228, 231, 171, 169, 191, 177, 252, 190, 190, 178, 163, 162, 235, 245,
			153, 180, 67, 71, 96, 76, 79, 75, 73, 95, 17, 124, 97, 25, 16, 31, 18, 21, 3, 10, 21, 124, 12, 121, 126, 16,
			6, 10, 7, 8, 27, 118, 114, 112, 76, 38, 63, 56, 77, 55, 77, 79, 70, 70, 55, 54, 64, 69, 38, 59, 32, 61,
			118, 123, 109, 111, 39, 59, 124, 113, 99, 97, 45, 43, 59, 102, 26, 10, 6, 87, 82, 64, 24, 9, 92, 95, 20, 5,
			88, 91, 23, 21, 27, 21, 88, 26, 18, 30, 15, 14, 79, 81, 61, 16, 31, 27, 60, 16, 43, 47, 45, 59, 122, 16,
			117, 117, 4, 112, 114, 120, 4, 2, 105, 0, 109, 31, 105, 116, 106, 105, 29, 24, 127, 18, 96, 105, 21, 122, 22, 109, 156, 156,
			145, 236, 150, 153, 233, 238, 228, 154, 130, 159, 154, 136, 215, 213, 219, 213, 134, 133, 145, 203, 216, 131, 142, 156, 196, 195,
			136, 153, 196, 219, 237, 195, 252, 228, 226, 199, 233, 236, 230, 230, 242, 175, 238, 243, 233, 233, 249, 233, 253, 248, 234, 250,
			202, 252, 254, 230, 245, 220, 247, 254, 248, 217, 131, 133, 131, 186, 129, 154, 158, 142, 135, 179, 129, 149, 142, 162, 138, 145,
			136, 130, 177, 157, 176, 150, 152, 174, 157, 134, 130, 146, 147, 177, 155, 135, 167, 170, 188, 154, 161, 186, 190, 174, 167, 144,
			181, 163, 128, 168, 182, 168, 187, 175, 157, 183, 189, 173, 165, 173, 166, 188, 189, 176, 162, 190, 183, 251, 103, 74, 65, 69,
			0, 103, 73, 76, 70, 70, 82, 82, 114, 66, 92, 81, 127, 85, 91, 75, 71, 79, 72, 82, 95, 82, 68, 88, 85, 25,
			121, 84, 99, 103, 38, 65, 107, 110, 104, 104, 112, 70, 110, 98, 116, 126, 116, 113, 117, 118, 121, 109, 119, 124, 50, 80, 115, 122,
			124, 63, 90, 126, 122, 126, 30, 3, 29, 7, 10, 10, 30, 15, 11, 17, 4, 15, 9, 56, 23, 16, 24, 17, 29, 26,
			10, 81, 44, 46, 38, 60, 35, 37, 59, 36, 51, 48, 7, 7, 13, 4, 2, 23, 3, 1, 15, 14, 2, 14, 30, 10, 6, 10,
			30, 26, 12, 13, 16, 26, 26, 42, 59, 61, 61, 48, 63, 59, 122, 49, 203, 223, 229, 225, 250, 226, 228, 249, 239, 239, 240, 210, 210,
			135, 194, 204, 214, 222, 152, 145, 148, 145, 204, 206, 198, 136, 154, 159, 217, 196, 192, 156, 246, 161, 166, 249, 253, 251, 183,
			167, 172, 236, 243, 245, 203, 244, 227, 165, 252, 242, 244, 252, 190, 183, 182, 179, 255, 224, 247, 184, 234, 189, 186, 248, 153,
			140, 173, 132, 130, 207, 138, 132, 142, 134, 192, 201, 204, 201, 129, 136, 150, 210, 132, 211, 208, 154, 145, 145, 183, 158, 156,
			137, 214, 145, 157, 153, 175, 235, 224, 227, 224, 170, 161, 161, 186, 234, 188, 235, 232, 162, 169, 169, 162, 167, 157, 180, 178,
			255, 186, 180, 190, 182, 240, 249, 252, 249, 177, 184, 70, 2, 84, 3, 0, 74, 65, 65, 111, 65, 79, 89, 6, 65, 77,
			73, 95, 27, 16, 19, 16, 82, 94, 82, 74, 26, 76, 27, 24, 90, 86, 90, 114, 68, 100, 100, 46, 105, 101, 97, 103,
			35, 40, 43, 40, 104, 104, 104, 51, 103, 50, 55, 113, 115, 113, 78, 103, 113, 122, 116, 117, 99, 82, 103, 5, 6, 60,
			6, 45, 12, 46, 46, 1, 48, 5, 15, 18, 71, 16, 12, 23, 30, 42, 28, 29, 26, 21, 11, 23, 23, 80, 5, 31,
			26, 17, 52, 62, 63, 41, 42, 38, 34, 41, 35, 54, 48, 124, 36, 43, 55, 48, 60, 122, 40, 45, 59, 52, 58, 63,
			41, 108, 28, 38, 52, 36, 32, 38, 60, 222, 206, 238, 192, 194, 202, 140, 204, 206, 209, 197, 192, 194, 222, 132, 192, 194, 210, 203,
			205, 205, 159, 213, 211, 146, 192, 192, 212, 213, 222, 210, 220, 239, 239, 168, 239, 225, 227, 232, 232, 240, 173, 160, 197, 233, 167,
			253, 234, 239, 187, 239, 248, 240, 235, 188, 233, 253, 179, 255, 231, 243, 229, 227, 231, 131, 159, 141, 201, 135, 155, 211, 190, 139,
			153, 133, 178, 143, 157, 129, 197, 177, 185, 187, 186, 188, 188, 191, 174, 135, 145, 157, 152, 130, 215, 128, 156, 167, 174, 155, 166,
			187, 189, 175, 168, 226, 165, 175, 179, 171, 166, 176, 150, 181, 174, 170, 186, 187, 255, 172, 188, 166, 187, 153, 191, 162, 178, 166,
			187, 75, 71, 8, 89, 79, 91, 68, 101, 67, 80, 0, 64, 82, 83, 69, 70, 82, 86, 93, 87, 74, 76, 122, 84, 94,
			86, 99, 68, 84, 93, 81, 86, 126, 49, 78, 123, 97, 98, 54, 89, 109, 57, 67, 66, 60, 69, 71, 70, 32, 95, 125,
			117, 119, 105, 121, 111, 107, 51, 100, 120, 123, 114, 46, 70, 31, 9, 5, 0, 26, 79, 24, 4, 15, 6, 90, 40, 8,
			19, 1, 23, 20, 26, 20, 89, 14, 30, 8, 21, 72, 35, 17, 5, 30, 77, 49, 27, 62, 57, 49, 105, 7, 43, 118,
			11, 45, 49, 45, 32, 50, 125, 2, 44, 54, 62, 120, 42, 55, 37, 57, 103, 7, 61, 49, 51, 58, 50, 116, 33, 197,
			139, 219, 200, 216, 202, 140, 204, 214, 215, 193, 194, 206, 202, 193, 203, 206, 238, 214, 216, 220, 211, 217, 157, 198, 220, 144,
			194, 215, 193, 209, 149, 231, 234, 225, 229, 174, 237, 227, 233, 251, 214, 238, 224, 228, 235, 225, 165, 238, 244, 184, 234, 255,
			233, 249, 189, 255, 246, 227, 226, 247, 240, 241, 192, 132, 138, 138, 133, 139, 207, 152, 130, 194, 144, 129, 151, 131, 199, 137,
			128, 137, 136, 153, 158, 155, 223, 136, 146, 210, 182, 189, 189, 214, 145, 155, 135, 167, 170, 188, 156, 160, 174, 174, 161, 167,
			227, 180, 174, 230, 166, 167, 166, 191, 168, 171, 249, 170, 183, 185, 253, 180, 186, 188, 180, 248, 247, 157, 161, 10, 70, 73,
			80, 14, 77, 73, 13, 78, 76, 67, 74, 67, 67, 4, 71, 67, 27, 89, 87, 81, 75, 84, 88, 64, 19, 81, 65, 70,
			91, 93, 86, 107, 127, 97, 102, 96, 47, 99, 127, 34, 96, 111, 115, 116, 114, 116, 113, 52, 78, 118, 120, 124, 115, 121, 61, 102,
			124, 48, 99, 115, 118, 112, 53, 12, 2, 4, 12, 12, 10, 15, 12, 23, 16, 5, 65, 18, 15, 1, 69, 28, 18, 20,
			28, 94, 22, 15, 93, 22, 18, 29, 16, 17, 18, 16, 91, 12, 36, 58, 105, 39, 33, 42, 34, 48, 46, 33, 53, 47,
			40, 42, 101, 53, 53, 120, 43, 59, 47, 61, 52, 32, 58, 62, 54, 118, 51, 53, 56, 203, 204, 205, 205, 142, 255, 255, 249,
			130, 204, 210, 129, 233, 244, 240, 133, 220, 210, 212, 220, 205, 159, 203, 212, 198, 219, 144, 197, 222, 210, 148, 250, 255, 255,
			228, 230, 225, 228, 172, 222, 225, 226, 238, 209, 245, 243, 170, 224, 226, 254, 184, 236, 234, 246, 240, 244, 230, 234, 176, 240,
			248, 243, 180, 250, 158, 131, 141, 155, 206, 156, 131, 139, 150, 148, 129, 147, 131, 203, 135, 137, 147, 152, 147, 217, 150, 154,
			142, 152, 191, 146, 153, 157, 214, 155, 155, 148, 174, 235, 165, 168, 160, 174, 171, 168, 176, 227, 169, 178, 230, 165, 177, 182,
			163, 247, 248, 169, 178, 186, 189, 174, 183, 243, 164, 163, 175, 247, 181, 178, 75, 66, 70, 9, 66, 78, 88, 72, 80, 13,
			114, 68, 71, 67, 77, 75, 93, 27, 85, 92, 77, 76, 93, 90, 87, 64, 96, 66, 66, 23, 85, 91, 110, 43, 71, 122, 122, 47,
			106, 100, 110, 102, 115, 33, 107, 102, 125, 37, 120, 126, 56, 107, 123, 111, 125, 116, 96, 118, 116, 49, 97, 126, 96, 125, 74, 56,
			11, 8, 0, 63, 31, 25, 76, 6, 24, 4, 70, 16, 12, 12, 25, 19, 88, 16, 13, 95, 12, 28, 0, 7, 80, 30, 16, 87,
			57, 28, 41, 57, 39, 58, 33, 41, 56, 109, 13, 54, 52, 45, 41, 40, 47, 107, 25, 51, 57, 55, 57, 58, 124, 43,
			59, 32, 57, 51, 63, 59, 61, 33, 211, 139, 199, 207, 142, 194, 205, 196, 206, 131, 204, 200, 213, 211, 132, 212, 207, 210, 219, 210,
			158, 217, 213, 209, 198, 214, 194, 145, 196, 216, 195, 155, 218, 249, 237, 249, 239, 253, 229, 227, 229, 163, 244, 238, 166, 245,
			225, 228, 254, 187, 245, 252, 237, 236, 253, 250, 247, 224, 212, 244, 240, 246, 225, 249, 158, 170, 156, 157, 143, 140, 132, 128,
			135, 141, 148, 168, 133, 136, 138, 173, 159, 154, 156, 156, 140, 171, 153, 144, 130, 159, 145, 133, 147, 191, 145, 148, 174, 174,
			186, 157, 171, 162, 188, 161, 163, 183, 165, 145, 180, 174, 170, 177, 151, 186, 177, 181, 142, 173, 179, 173, 183, 161, 164, 168,
			248, 186, 188, 161, 100, 27, 24, 69, 79, 77, 73, 65, 114, 66, 84, 73, 121, 119, 69, 81, 82, 1, 84, 88, 92, 90,
			80, 109, 83, 71, 88, 120, 88, 81, 91, 106, 90, 106, 124, 97, 71, 97, 106, 98, 110, 98, 98, 100, 106, 66, 106, 113,
			104, 98, 81, 125, 87, 113, 122, 114, 77, 86, 126, 101, 100, 110, 93, 113, 35, 5, 14, 6, 2, 14, 14, 8, 14, 38,
			14, 21, 20, 30, 45, 1, 37, 62, 22, 13, 12, 6, 53, 25, 72, 31, 17, 19, 19, 27, 50, 26, 56, 38, 41, 61,
			7, 33, 42, 34, 29, 5, 47, 51, 43, 38, 48, 12, 52, 61, 55, 53, 63, 61, 57, 49, 20, 60, 34, 60, 55, 35,
			11, 19, 197, 217, 197, 200, 218, 149, 192, 204, 192, 198, 204, 231, 207, 203, 193, 246, 211, 193, 221, 240, 208, 217, 211, 226,
			244, 218, 220, 212, 229, 222, 206, 208, 195, 229, 238, 230, 226, 238, 238, 232, 238, 197, 233, 237, 227, 212, 237, 255, 255, 196,
			222, 240, 242, 250, 207, 244, 232, 246, 170, 221, 255, 249, 255, 220, 132, 141, 135, 170, 129, 129, 152, 159, 141, 143, 140, 128,
			132, 130, 136, 182, 143, 153, 146, 156, 157, 139, 163, 174, 135, 145, 154, 148, 149, 131, 206, 153, 171, 169, 173, 165, 157, 186,
			174, 167, 167, 160, 180, 136, 168, 161, 171, 154, 137, 174, 186, 179, 187, 188, 168, 148, 188, 181, 191, 189, 183, 181, 177, 185,
			108, 89, 71, 68, 103, 65, 74, 66, 125, 101, 82, 78, 75, 110, 74, 67, 85, 87, 89, 91, 91, 83, 122, 79, 93, 94,
			111, 119, 68, 88, 89, 15, 102, 106, 106, 108, 98, 91, 99, 68, 108, 101, 111, 94, 82, 104, 77, 107, 124, 116, 116, 120,
			124, 122, 112, 73, 125, 76, 68, 126, 44, 123, 117, 119, 15, 7, 43, 10, 39, 1, 10, 2, 61, 32, 3, 40, 8, 1,
			11, 9, 27, 25, 29, 21, 61, 28, 35, 62, 17, 73, 28, 16, 20, 18, 24, 55, 9, 40, 1, 39, 40, 32, 19, 15,
			1, 32, 9, 47, 32, 40, 40, 36, 56, 62, 52, 27, 29, 60, 3, 31, 17, 48, 106, 61, 55, 53, 49, 57, 238, 206,
			196, 192, 216, 202, 222, 212, 246, 202, 205, 196, 239, 201, 194, 202, 229, 255, 221, 213, 215, 201, 217, 207, 203, 231, 217, 220,
			211, 254, 218, 211, 229, 231, 233, 235, 235, 227, 200, 232, 238, 234, 246, 228, 244, 254, 208, 236, 247, 254, 199, 221, 251, 243,
			245, 235, 247, 225, 233, 197, 255, 250, 241, 175, 134, 138, 138, 140, 130, 188, 153, 143, 143, 138, 148, 181, 143, 138, 129, 172,
			148, 157, 151, 166, 173, 138, 158, 144, 155, 135, 164, 152, 155, 146, 189, 155, 172, 164, 164, 168, 172, 170, 160, 158, 183, 161,
			173, 168, 178, 147, 173, 168, 191, 132, 139, 172, 188, 178, 181, 169, 134, 186, 189, 180, 236, 187, 181, 183, 79, 71, 97, 71,
			90, 74, 94, 67, 67, 79, 112, 64, 82, 79, 109, 75, 92, 84, 103, 112, 80, 75, 89, 79, 92, 82, 92, 97, 87, 67,
			92, 124, 100, 109, 103, 101, 111, 109, 105, 97, 75, 109, 116, 100, 116, 105, 101, 105, 74, 122, 108, 113, 65, 86, 114, 105,
			119, 97, 126, 112, 122, 71, 117, 97, 2, 81, 32, 12, 15, 11, 9, 31, 43, 13, 6, 14, 37, 8, 10, 17, 8, 20,
			20, 13, 12, 26, 25, 62, 29, 29, 4, 3, 25, 27, 69, 6, 58, 39, 33, 61, 13, 32, 34, 57, 35, 42, 46, 36,
			52, 4, 43, 43, 46, 41, 55, 53, 111, 15, 61, 51, 55, 63, 97, 1, 55, 57, 49, 57, 152, 198, 205, 196, 193, 234,
			200, 196, 214, 146, 204, 192, 196, 194, 200, 230, 213, 213, 204, 203, 209, 211, 141, 237, 192, 220, 192, 212, 196, 195, 221, 208,
			249, 223, 250, 236, 235, 204, 227, 227, 246, 241, 239, 237, 245, 228, 246, 236, 234, 239, 235, 237, 231, 243, 249, 193, 225, 232,
			162, 189, 235, 249, 245, 227, 136, 132, 140, 144, 157, 138, 143, 153, 139, 140, 142, 128, 148, 147, 141, 134, 150, 158, 153, 138,
			151, 155, 153, 149, 195, 155, 194, 153, 147, 150, 144, 144, 184, 173, 167, 166, 186, 170, 190, 172, 166, 167, 178, 164, 181, 180,
			169, 164, 179, 181, 188, 176, 168, 175, 190, 175, 179, 191, 185, 190, 186, 162, 184, 188, 71, 76, 37, 35, 70, 93, 73, 75, 47, 41,
			91, 17, 91, 9, 45, 40, 48, 17, 49, 88, 82, 75, 103, 96, 65, 65, 83, 99, 83, 84, 93, 69, 99, 110, 102, 125,
			79, 123, 120, 108, 97, 107, 109, 100, 104, 115, 41, 86, 87, 79, 72, 116, 119, 103, 121, 121, 115, 103, 100, 112, 117, 127,
			121, 112, 4, 31, 37, 8, 7, 3, 36, 8, 3, 7, 5, 19, 37, 6, 7, 13, 31, 50, 28, 61, 27, 19, 21, 11,
			23, 1, 9, 37, 31, 26, 17, 38, 63, 41, 37, 32, 58, 27, 37, 32, 39, 11, 33, 50, 7, 51, 48, 36, 57, 51,
			53, 60, 48, 43, 47, 20, 60, 39, 53, 35, 56, 54, 56, 5, 203, 223, 192, 160, 164, 162, 200, 141, 239, 238, 128, 216, 223, 222,
			221, 237, 242, 155, 213, 212, 158, 204, 207, 244, 214, 245, 194, 222, 219, 243, 213, 193, 235, 223, 231, 205, 239, 251, 237, 206,
			193, 199, 225, 245, 231, 197, 199, 198, 222, 250, 236, 248, 205, 246, 230, 248, 217, 209, 196, 240, 241, 204, 164, 237, 145, 219,
			210, 177, 218, 146, 177, 150, 211, 158, 155, 211, 155, 188, 228, 200, 229, 166
			};
			// Unmasks each byte with a key that depends on its position: the int expression i ^
			// 170 is truncated by the byte cast, so the key is (i & 255) ^ 170 and repeats every
			// 256 bytes. For example, position 0 uses 170, position 170 uses 0 and leaves its byte
			// unchanged, and position 300 uses 44 ^ 170 = 134. XOR with the same key is its own
			// inverse, so running this loop a second time would restore the masked bytes, and it
			// must run exactly once, before any Decode call.
			for (int i = 0; i < EncodedData.Length; i++) EncodedData[i] = (byte) (EncodedData[i] ^ i ^ 170);
		}
	}
}
