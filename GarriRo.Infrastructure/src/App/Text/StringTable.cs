/*
 * Serves a fixed set of 353 strings by slicing one shared UTF-8 byte array and decoding each slice
 * the first time it is asked for. Each getter GetStringN first reads slot N of Cache, and only
 * when that slot is null does it call DecodeAndCache. DecodeAndCache decodes Utf8Bytes from a
 * hard-coded offset and byte length, stores the result in slot N and returns it. Later calls
 * return the stored reference without decoding again. The slices lie end to end, each offset being
 * the previous offset plus its length, so together they cover bytes 0 through 9838 with no gap or
 * overlap. Both arrays must be assigned before the first getter runs.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace App.Text;

[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal partial class StringTable
{
	/// <summary>
	/// Holds every encoded string back to back, with no separator bytes between them. It must be at
	/// least 9839 bytes long, because the last getter reads 15 bytes at offset 9824. If the array
	/// is shorter, the getters whose slices run past its end throw ArgumentOutOfRangeException from
	/// GetString instead of returning. While the field is null, a getter whose Cache slot is empty
	/// throws ArgumentNullException. The field is not readonly, and reassigning it does not refresh
	/// strings already held in Cache.
	/// </summary>
	internal static byte[] Utf8Bytes;

	/// <summary>
	/// Has one slot per getter, indexed by the same number as the method name, so its length must
	/// be at least 353 (indices 0 to 352). A null slot means the string has not been decoded yet,
	/// and a non-null slot is returned as it stands. While the field itself is null, every getter
	/// throws NullReferenceException on its first read. Replacing the array discards everything
	/// decoded so far, and each getter then decodes again on its next call.
	/// </summary>
	internal static string[] Cache;

	/// <summary>
	/// Decodes length bytes of Utf8Bytes starting at offset, stores the string in Cache[index] and
	/// returns that same reference, so the caller fills the slot and gets its value in one
	/// expression. The three arguments must belong together. An index that did not match the
	/// getter's own slot would file one slice's text under another getter and leave the caller's
	/// slot null.
	/// </summary>
	private static string DecodeAndCache(int index, int offset, int length)
	{
		// The assignment expression yields the assigned string, so the local and Cache[index]
		// refer to one object. Encoding.UTF8 replaces malformed byte sequences with U+FFFD rather
		// than throwing, so a slice that is not valid UTF-8 still yields a string, and that string
		// is cached. If GetString throws instead, the store never happens and the slot stays null.
		string text = (Cache[index] = Encoding.UTF8.GetString(Utf8Bytes, offset, length));
		// Returns the local rather than rereading Cache[index]. The caller therefore gets the
		// string just decoded, even if another thread replaces that slot or the whole Cache array
		// in between.
		return text;
	}

	public static string GetString0()
	{
		// The ?? operator calls DecodeAndCache only when Cache[0] is null. On a hit it returns the
		// stored reference and decodes nothing. This first slice starts at byte 0 and spans 296
		// bytes. No lock is taken, so two threads that miss at the same moment may each decode and
		// store. Both strings are built from the same bytes, and whichever store happens last
		// stays in the slot.
		return Cache[0] ?? DecodeAndCache(0, 0, 296);
	}

	public static string GetString1()
	{
		// The offsets chain from slice to slice: 0 + 296 = 296 is where this slice begins, and 296
		// + 442 = 738 is where GetString2 begins. At 442 bytes this is the longest slice in the
		// table. Lengths count bytes, not characters, so the decoded string is shorter than 442
		// characters whenever the slice holds multi-byte sequences.
		return Cache[1] ?? DecodeAndCache(1, 296, 442);
	}

	public static string GetString2()
	{
		// In every getter, the index read on the left of ?? is the same number as the index passed
		// to DecodeAndCache. That makes the slot that is checked the slot that gets filled. Here
		// 738 + 85 = 823, which is where GetString3 begins.
		return Cache[2] ?? DecodeAndCache(2, 738, 85);
	}

	public static string GetString3()
	{
		return Cache[3] ?? DecodeAndCache(3, 823, 124);
	}

	public static string GetString4()
	{
		// If GetString throws here, for example because Utf8Bytes holds fewer than 947 + 79 = 1026
		// bytes, nothing is stored. Cache[4] stays null, and the next call tries again.
		return Cache[4] ?? DecodeAndCache(4, 947, 79);
	}

	public static string GetString5()
	{
		return Cache[5] ?? DecodeAndCache(5, 1026, 123);
	}

	public static string GetString6()
	{
		return Cache[6] ?? DecodeAndCache(6, 1149, 149);
	}

	public static string GetString7()
	{
		return Cache[7] ?? DecodeAndCache(7, 1298, 123);
	}

	public static string GetString8()
	{
		return Cache[8] ?? DecodeAndCache(8, 1421, 79);
	}

	public static string GetString9()
	{
		return Cache[9] ?? DecodeAndCache(9, 1500, 123);
	}

	public static string GetString10()
	{
		// Getters may be called in any order, because each one decodes only its own slice. Calling
		// this one before GetString0 decodes bytes 1623 through 1692 and leaves every other slot
		// untouched.
		return Cache[10] ?? DecodeAndCache(10, 1623, 70);
	}

	public static string GetString11()
	{
		return Cache[11] ?? DecodeAndCache(11, 1693, 76);
	}

	public static string GetString12()
	{
		return Cache[12] ?? DecodeAndCache(12, 1769, 108);
	}

	public static string GetString13()
	{
		return Cache[13] ?? DecodeAndCache(13, 1877, 187);
	}

	public static string GetString14()
	{
		return Cache[14] ?? DecodeAndCache(14, 2064, 144);
	}

	public static string GetString15()
	{
		return Cache[15] ?? DecodeAndCache(15, 2208, 184);
	}

	public static string GetString16()
	{
		return Cache[16] ?? DecodeAndCache(16, 2392, 229);
	}

	public static string GetString17()
	{
		return Cache[17] ?? DecodeAndCache(17, 2621, 145);
	}

	public static string GetString18()
	{
		return Cache[18] ?? DecodeAndCache(18, 2766, 119);
	}

	public static string GetString19()
	{
		return Cache[19] ?? DecodeAndCache(19, 2885, 74);
	}

	public static string GetString20()
	{
		// This 322-byte slice covers bytes 2959 through 3280, and GetString21 picks up at 2959 +
		// 322 = 3281.
		return Cache[20] ?? DecodeAndCache(20, 2959, 322);
	}

	public static string GetString21()
	{
		return Cache[21] ?? DecodeAndCache(21, 3281, 78);
	}

	public static string GetString22()
	{
		return Cache[22] ?? DecodeAndCache(22, 3359, 231);
	}

	public static string GetString23()
	{
		return Cache[23] ?? DecodeAndCache(23, 3590, 113);
	}

	public static string GetString24()
	{
		return Cache[24] ?? DecodeAndCache(24, 3703, 103);
	}

	public static string GetString25()
	{
		return Cache[25] ?? DecodeAndCache(25, 3806, 98);
	}

	public static string GetString26()
	{
		// At 350 bytes this slice covers 3904 through 4253. Whatever part of it is decoded, the
		// whole slice is decoded in one GetString call and cached as a single string.
		return Cache[26] ?? DecodeAndCache(26, 3904, 350);
	}

	public static string GetString27()
	{
		return Cache[27] ?? DecodeAndCache(27, 4254, 143);
	}

	public static string GetString28()
	{
		return Cache[28] ?? DecodeAndCache(28, 4397, 123);
	}

	public static string GetString29()
	{
		return Cache[29] ?? DecodeAndCache(29, 4520, 83);
	}

	public static string GetString30()
	{
		// Because no separator bytes exist, the lengths alone mark where one string stops. This
		// slice ends at byte 4634, and the next one starts at 4603 + 32 = 4635.
		return Cache[30] ?? DecodeAndCache(30, 4603, 32);
	}

	public static string GetString31()
	{
		return Cache[31] ?? DecodeAndCache(31, 4635, 87);
	}

	public static string GetString32()
	{
		return Cache[32] ?? DecodeAndCache(32, 4722, 38);
	}

	public static string GetString33()
	{
		return Cache[33] ?? DecodeAndCache(33, 4760, 32);
	}

	public static string GetString34()
	{
		return Cache[34] ?? DecodeAndCache(34, 4792, 17);
	}

	public static string GetString35()
	{
		return Cache[35] ?? DecodeAndCache(35, 4809, 32);
	}

	public static string GetString36()
	{
		return Cache[36] ?? DecodeAndCache(36, 4841, 43);
	}

	public static string GetString37()
	{
		// Slot 37 decodes 16 bytes, 4884 through 4899. GetString38 follows at 4900 and reads 15
		// bytes, ending just before GetString39's offset of 4915.
		return Cache[37] ?? DecodeAndCache(37, 4884, 16);
	}

	public static string GetString38()
	{
		return Cache[38] ?? DecodeAndCache(38, 4900, 15);
	}

	public static string GetString39()
	{
		return Cache[39] ?? DecodeAndCache(39, 4915, 97);
	}

	public static string GetString40()
	{
		return Cache[40] ?? DecodeAndCache(40, 5012, 125);
	}

	public static string GetString41()
	{
		return Cache[41] ?? DecodeAndCache(41, 5137, 30);
	}

	public static string GetString42()
	{
		return Cache[42] ?? DecodeAndCache(42, 5167, 40);
	}

	public static string GetString43()
	{
		return Cache[43] ?? DecodeAndCache(43, 5207, 37);
	}

	public static string GetString44()
	{
		return Cache[44] ?? DecodeAndCache(44, 5244, 41);
	}

	public static string GetString45()
	{
		return Cache[45] ?? DecodeAndCache(45, 5285, 40);
	}

	public static string GetString46()
	{
		return Cache[46] ?? DecodeAndCache(46, 5325, 38);
	}

	public static string GetString47()
	{
		// A 3-byte slice at 5363 decodes to between one and three characters, depending on whether
		// it holds one three-byte sequence, a shorter sequence plus a single byte, or three single
		// bytes. GetString48 starts at 5366.
		return Cache[47] ?? DecodeAndCache(47, 5363, 3);
	}

	public static string GetString48()
	{
		return Cache[48] ?? DecodeAndCache(48, 5366, 58);
	}

	public static string GetString49()
	{
		return Cache[49] ?? DecodeAndCache(49, 5424, 51);
	}

	public static string GetString50()
	{
		// A one-byte slice decodes to exactly one character. A single byte of 0x80 or above is not
		// complete UTF-8 and comes back as U+FFFD.
		return Cache[50] ?? DecodeAndCache(50, 5475, 1);
	}

	public static string GetString51()
	{
		return Cache[51] ?? DecodeAndCache(51, 5476, 6);
	}

	public static string GetString52()
	{
		return Cache[52] ?? DecodeAndCache(52, 5482, 27);
	}

	public static string GetString53()
	{
		return Cache[53] ?? DecodeAndCache(53, 5509, 19);
	}

	public static string GetString54()
	{
		return Cache[54] ?? DecodeAndCache(54, 5528, 10);
	}

	public static string GetString55()
	{
		return Cache[55] ?? DecodeAndCache(55, 5538, 8);
	}

	public static string GetString56()
	{
		return Cache[56] ?? DecodeAndCache(56, 5546, 19);
	}

	public static string GetString57()
	{
		return Cache[57] ?? DecodeAndCache(57, 5565, 17);
	}

	public static string GetString58()
	{
		// A zero-length slice makes GetString return an empty string. That value is not null, so
		// it is cached like any other, and later calls return it without decoding. The offset only
		// has to lie within Utf8Bytes, which a 9839-byte array satisfies.
		return Cache[58] ?? DecodeAndCache(58, 5582, 0);
	}

	public static string GetString59()
	{
		// Starts at the same byte as GetString58, because 5582 + 0 = 5582. The empty slice before
		// it consumes nothing.
		return Cache[59] ?? DecodeAndCache(59, 5582, 4);
	}

	public static string GetString60()
	{
		return Cache[60] ?? DecodeAndCache(60, 5586, 4);
	}

	public static string GetString61()
	{
		return Cache[61] ?? DecodeAndCache(61, 5590, 13);
	}

	public static string GetString62()
	{
		return Cache[62] ?? DecodeAndCache(62, 5603, 11);
	}

	public static string GetString63()
	{
		return Cache[63] ?? DecodeAndCache(63, 5614, 23);
	}

	public static string GetString64()
	{
		return Cache[64] ?? DecodeAndCache(64, 5637, 12);
	}

	public static string GetString65()
	{
		return Cache[65] ?? DecodeAndCache(65, 5649, 17);
	}

	public static string GetString66()
	{
		return Cache[66] ?? DecodeAndCache(66, 5666, 12);
	}

	public static string GetString67()
	{
		// Three bytes at 5678, and the next slice begins at 5681. Each getter is independent, so a
		// short slice costs one small decode on its first call and a single array read after that.
		return Cache[67] ?? DecodeAndCache(67, 5678, 3);
	}

	public static string GetString68()
	{
		return Cache[68] ?? DecodeAndCache(68, 5681, 13);
	}

	public static string GetString69()
	{
		return Cache[69] ?? DecodeAndCache(69, 5694, 14);
	}

	public static string GetString70()
	{
		return Cache[70] ?? DecodeAndCache(70, 5708, 18);
	}

	public static string GetString71()
	{
		return Cache[71] ?? DecodeAndCache(71, 5726, 16);
	}

	public static string GetString72()
	{
		return Cache[72] ?? DecodeAndCache(72, 5742, 10);
	}

	public static string GetString73()
	{
		return Cache[73] ?? DecodeAndCache(73, 5752, 17);
	}

	public static string GetString74()
	{
		return Cache[74] ?? DecodeAndCache(74, 5769, 11);
	}

	public static string GetString75()
	{
		return Cache[75] ?? DecodeAndCache(75, 5780, 5);
	}

	public static string GetString76()
	{
		return Cache[76] ?? DecodeAndCache(76, 5785, 4);
	}

	public static string GetString77()
	{
		return Cache[77] ?? DecodeAndCache(77, 5789, 4);
	}

	public static string GetString78()
	{
		return Cache[78] ?? DecodeAndCache(78, 5793, 5);
	}

	public static string GetString79()
	{
		return Cache[79] ?? DecodeAndCache(79, 5798, 5);
	}

	public static string GetString80()
	{
		return Cache[80] ?? DecodeAndCache(80, 5803, 4);
	}

	public static string GetString81()
	{
		return Cache[81] ?? DecodeAndCache(81, 5807, 7);
	}

	public static string GetString82()
	{
		// GetString81 and GetString82 both read 7 bytes, at 5807 and 5814. Equal lengths do not
		// imply equal text, since each reads its own range.
		return Cache[82] ?? DecodeAndCache(82, 5814, 7);
	}

	public static string GetString83()
	{
		return Cache[83] ?? DecodeAndCache(83, 5821, 26);
	}

	public static string GetString84()
	{
		return Cache[84] ?? DecodeAndCache(84, 5847, 23);
	}

	public static string GetString85()
	{
		return Cache[85] ?? DecodeAndCache(85, 5870, 13);
	}

	public static string GetString86()
	{
		return Cache[86] ?? DecodeAndCache(86, 5883, 8);
	}

	public static string GetString87()
	{
		return Cache[87] ?? DecodeAndCache(87, 5891, 24);
	}

	public static string GetString88()
	{
		return Cache[88] ?? DecodeAndCache(88, 5915, 27);
	}

	public static string GetString89()
	{
		return Cache[89] ?? DecodeAndCache(89, 5942, 6);
	}

	public static string GetString90()
	{
		return Cache[90] ?? DecodeAndCache(90, 5948, 7);
	}

	public static string GetString91()
	{
		return Cache[91] ?? DecodeAndCache(91, 5955, 47);
	}

	public static string GetString92()
	{
		return Cache[92] ?? DecodeAndCache(92, 6002, 31);
	}

	public static string GetString93()
	{
		// One byte at 6033, sitting between a 31-byte slice ending at 6032 and a 21-byte slice
		// starting at 6034.
		return Cache[93] ?? DecodeAndCache(93, 6033, 1);
	}

	public static string GetString94()
	{
		return Cache[94] ?? DecodeAndCache(94, 6034, 21);
	}

	public static string GetString95()
	{
		return Cache[95] ?? DecodeAndCache(95, 6055, 7);
	}

	public static string GetString96()
	{
		return Cache[96] ?? DecodeAndCache(96, 6062, 1);
	}

	public static string GetString97()
	{
		return Cache[97] ?? DecodeAndCache(97, 6063, 6);
	}

	public static string GetString98()
	{
		return Cache[98] ?? DecodeAndCache(98, 6069, 6);
	}

	public static string GetString99()
	{
		return Cache[99] ?? DecodeAndCache(99, 6075, 12);
	}

	public static string GetString100()
	{
		return Cache[100] ?? DecodeAndCache(100, 6087, 7);
	}

	public static string GetString101()
	{
		return Cache[101] ?? DecodeAndCache(101, 6094, 12);
	}

	public static string GetString102()
	{
		return Cache[102] ?? DecodeAndCache(102, 6106, 38);
	}

	public static string GetString103()
	{
		return Cache[103] ?? DecodeAndCache(103, 6144, 13);
	}

	public static string GetString104()
	{
		return Cache[104] ?? DecodeAndCache(104, 6157, 7);
	}

	public static string GetString105()
	{
		return Cache[105] ?? DecodeAndCache(105, 6164, 5);
	}

	public static string GetString106()
	{
		return Cache[106] ?? DecodeAndCache(106, 6169, 6);
	}

	public static string GetString107()
	{
		return Cache[107] ?? DecodeAndCache(107, 6175, 7);
	}

	public static string GetString108()
	{
		return Cache[108] ?? DecodeAndCache(108, 6182, 18);
	}

	public static string GetString109()
	{
		// One byte at offset 6200, and GetString110 continues at 6201.
		return Cache[109] ?? DecodeAndCache(109, 6200, 1);
	}

	public static string GetString110()
	{
		return Cache[110] ?? DecodeAndCache(110, 6201, 6);
	}

	public static string GetString111()
	{
		return Cache[111] ?? DecodeAndCache(111, 6207, 7);
	}

	public static string GetString112()
	{
		return Cache[112] ?? DecodeAndCache(112, 6214, 12);
	}

	public static string GetString113()
	{
		return Cache[113] ?? DecodeAndCache(113, 6226, 5);
	}

	public static string GetString114()
	{
		return Cache[114] ?? DecodeAndCache(114, 6231, 3);
	}

	public static string GetString115()
	{
		return Cache[115] ?? DecodeAndCache(115, 6234, 15);
	}

	public static string GetString116()
	{
		return Cache[116] ?? DecodeAndCache(116, 6249, 17);
	}

	public static string GetString117()
	{
		return Cache[117] ?? DecodeAndCache(117, 6266, 18);
	}

	public static string GetString118()
	{
		return Cache[118] ?? DecodeAndCache(118, 6284, 7);
	}

	public static string GetString119()
	{
		return Cache[119] ?? DecodeAndCache(119, 6291, 23);
	}

	public static string GetString120()
	{
		return Cache[120] ?? DecodeAndCache(120, 6314, 8);
	}

	public static string GetString121()
	{
		return Cache[121] ?? DecodeAndCache(121, 6322, 16);
	}

	public static string GetString122()
	{
		return Cache[122] ?? DecodeAndCache(122, 6338, 17);
	}

	public static string GetString123()
	{
		return Cache[123] ?? DecodeAndCache(123, 6355, 21);
	}

	public static string GetString124()
	{
		return Cache[124] ?? DecodeAndCache(124, 6376, 14);
	}

	public static string GetString125()
	{
		return Cache[125] ?? DecodeAndCache(125, 6390, 15);
	}

	public static string GetString126()
	{
		return Cache[126] ?? DecodeAndCache(126, 6405, 21);
	}

	public static string GetString127()
	{
		return Cache[127] ?? DecodeAndCache(127, 6426, 15);
	}

	public static string GetString128()
	{
		return Cache[128] ?? DecodeAndCache(128, 6441, 20);
	}

	public static string GetString129()
	{
		return Cache[129] ?? DecodeAndCache(129, 6461, 21);
	}

	public static string GetString130()
	{
		return Cache[130] ?? DecodeAndCache(130, 6482, 6);
	}

	public static string GetString131()
	{
		return Cache[131] ?? DecodeAndCache(131, 6488, 7);
	}

	public static string GetString132()
	{
		return Cache[132] ?? DecodeAndCache(132, 6495, 15);
	}

	public static string GetString133()
	{
		return Cache[133] ?? DecodeAndCache(133, 6510, 23);
	}

	public static string GetString134()
	{
		return Cache[134] ?? DecodeAndCache(134, 6533, 8);
	}

	public static string GetString135()
	{
		return Cache[135] ?? DecodeAndCache(135, 6541, 7);
	}

	public static string GetString136()
	{
		return Cache[136] ?? DecodeAndCache(136, 6548, 14);
	}

	public static string GetString137()
	{
		return Cache[137] ?? DecodeAndCache(137, 6562, 21);
	}

	public static string GetString138()
	{
		return Cache[138] ?? DecodeAndCache(138, 6583, 8);
	}

	public static string GetString139()
	{
		return Cache[139] ?? DecodeAndCache(139, 6591, 21);
	}

	public static string GetString140()
	{
		return Cache[140] ?? DecodeAndCache(140, 6612, 21);
	}

	public static string GetString141()
	{
		return Cache[141] ?? DecodeAndCache(141, 6633, 8);
	}

	public static string GetString142()
	{
		return Cache[142] ?? DecodeAndCache(142, 6641, 16);
	}

	public static string GetString143()
	{
		return Cache[143] ?? DecodeAndCache(143, 6657, 17);
	}

	public static string GetString144()
	{
		return Cache[144] ?? DecodeAndCache(144, 6674, 24);
	}

	public static string GetString145()
	{
		// 43 bytes, 6698 through 6740. The next slice starts at 6698 + 43 = 6741.
		return Cache[145] ?? DecodeAndCache(145, 6698, 43);
	}

	public static string GetString146()
	{
		return Cache[146] ?? DecodeAndCache(146, 6741, 23);
	}

	public static string GetString147()
	{
		return Cache[147] ?? DecodeAndCache(147, 6764, 6);
	}

	public static string GetString148()
	{
		return Cache[148] ?? DecodeAndCache(148, 6770, 5);
	}

	public static string GetString149()
	{
		return Cache[149] ?? DecodeAndCache(149, 6775, 6);
	}

	public static string GetString150()
	{
		return Cache[150] ?? DecodeAndCache(150, 6781, 34);
	}

	public static string GetString151()
	{
		return Cache[151] ?? DecodeAndCache(151, 6815, 7);
	}

	public static string GetString152()
	{
		return Cache[152] ?? DecodeAndCache(152, 6822, 10);
	}

	public static string GetString153()
	{
		return Cache[153] ?? DecodeAndCache(153, 6832, 7);
	}

	public static string GetString154()
	{
		return Cache[154] ?? DecodeAndCache(154, 6839, 9);
	}

	public static string GetString155()
	{
		return Cache[155] ?? DecodeAndCache(155, 6848, 7);
	}

	public static string GetString156()
	{
		return Cache[156] ?? DecodeAndCache(156, 6855, 7);
	}

	public static string GetString157()
	{
		return Cache[157] ?? DecodeAndCache(157, 6862, 7);
	}

	public static string GetString158()
	{
		return Cache[158] ?? DecodeAndCache(158, 6869, 8);
	}

	public static string GetString159()
	{
		return Cache[159] ?? DecodeAndCache(159, 6877, 10);
	}

	public static string GetString160()
	{
		return Cache[160] ?? DecodeAndCache(160, 6887, 6);
	}

	public static string GetString161()
	{
		return Cache[161] ?? DecodeAndCache(161, 6893, 18);
	}

	public static string GetString162()
	{
		return Cache[162] ?? DecodeAndCache(162, 6911, 11);
	}

	public static string GetString163()
	{
		return Cache[163] ?? DecodeAndCache(163, 6922, 7);
	}

	public static string GetString164()
	{
		return Cache[164] ?? DecodeAndCache(164, 6929, 15);
	}

	public static string GetString165()
	{
		return Cache[165] ?? DecodeAndCache(165, 6944, 15);
	}

	public static string GetString166()
	{
		return Cache[166] ?? DecodeAndCache(166, 6959, 18);
	}

	public static string GetString167()
	{
		return Cache[167] ?? DecodeAndCache(167, 6977, 11);
	}

	public static string GetString168()
	{
		return Cache[168] ?? DecodeAndCache(168, 6988, 7);
	}

	public static string GetString169()
	{
		return Cache[169] ?? DecodeAndCache(169, 6995, 24);
	}

	public static string GetString170()
	{
		return Cache[170] ?? DecodeAndCache(170, 7019, 8);
	}

	public static string GetString171()
	{
		return Cache[171] ?? DecodeAndCache(171, 7027, 15);
	}

	public static string GetString172()
	{
		// One byte at 7042, just before GetString173's 46-byte slice, which covers 7043 through
		// 7088. GetString174 is again one byte, at 7089.
		return Cache[172] ?? DecodeAndCache(172, 7042, 1);
	}

	public static string GetString173()
	{
		return Cache[173] ?? DecodeAndCache(173, 7043, 46);
	}

	public static string GetString174()
	{
		return Cache[174] ?? DecodeAndCache(174, 7089, 1);
	}

	public static string GetString175()
	{
		return Cache[175] ?? DecodeAndCache(175, 7090, 14);
	}

	public static string GetString176()
	{
		return Cache[176] ?? DecodeAndCache(176, 7104, 21);
	}

	public static string GetString177()
	{
		return Cache[177] ?? DecodeAndCache(177, 7125, 28);
	}

	public static string GetString178()
	{
		return Cache[178] ?? DecodeAndCache(178, 7153, 41);
	}

	public static string GetString179()
	{
		return Cache[179] ?? DecodeAndCache(179, 7194, 15);
	}

	public static string GetString180()
	{
		return Cache[180] ?? DecodeAndCache(180, 7209, 8);
	}

	public static string GetString181()
	{
		return Cache[181] ?? DecodeAndCache(181, 7217, 13);
	}

	public static string GetString182()
	{
		return Cache[182] ?? DecodeAndCache(182, 7230, 9);
	}

	public static string GetString183()
	{
		return Cache[183] ?? DecodeAndCache(183, 7239, 10);
	}

	public static string GetString184()
	{
		return Cache[184] ?? DecodeAndCache(184, 7249, 7);
	}

	public static string GetString185()
	{
		return Cache[185] ?? DecodeAndCache(185, 7256, 15);
	}

	public static string GetString186()
	{
		return Cache[186] ?? DecodeAndCache(186, 7271, 11);
	}

	public static string GetString187()
	{
		return Cache[187] ?? DecodeAndCache(187, 7282, 12);
	}

	public static string GetString188()
	{
		// 105 bytes at 7294, ending at 7398. GetString189 begins at 7399.
		return Cache[188] ?? DecodeAndCache(188, 7294, 105);
	}

	public static string GetString189()
	{
		return Cache[189] ?? DecodeAndCache(189, 7399, 13);
	}

	public static string GetString190()
	{
		return Cache[190] ?? DecodeAndCache(190, 7412, 71);
	}

	public static string GetString191()
	{
		return Cache[191] ?? DecodeAndCache(191, 7483, 20);
	}

	public static string GetString192()
	{
		return Cache[192] ?? DecodeAndCache(192, 7503, 90);
	}

	public static string GetString193()
	{
		return Cache[193] ?? DecodeAndCache(193, 7593, 17);
	}

	public static string GetString194()
	{
		return Cache[194] ?? DecodeAndCache(194, 7610, 74);
	}

	public static string GetString195()
	{
		return Cache[195] ?? DecodeAndCache(195, 7684, 17);
	}

	public static string GetString196()
	{
		return Cache[196] ?? DecodeAndCache(196, 7701, 103);
	}

	public static string GetString197()
	{
		return Cache[197] ?? DecodeAndCache(197, 7804, 11);
	}

	public static string GetString198()
	{
		return Cache[198] ?? DecodeAndCache(198, 7815, 13);
	}

	public static string GetString199()
	{
		// From here through GetString206, eight getters each read one byte, at offsets 7828
		// through 7835. Together they consume 8 bytes, so GetString207 begins at 7836.
		return Cache[199] ?? DecodeAndCache(199, 7828, 1);
	}

	public static string GetString200()
	{
		return Cache[200] ?? DecodeAndCache(200, 7829, 1);
	}

	public static string GetString201()
	{
		return Cache[201] ?? DecodeAndCache(201, 7830, 1);
	}

	public static string GetString202()
	{
		return Cache[202] ?? DecodeAndCache(202, 7831, 1);
	}

	public static string GetString203()
	{
		return Cache[203] ?? DecodeAndCache(203, 7832, 1);
	}

	public static string GetString204()
	{
		return Cache[204] ?? DecodeAndCache(204, 7833, 1);
	}

	public static string GetString205()
	{
		return Cache[205] ?? DecodeAndCache(205, 7834, 1);
	}

	public static string GetString206()
	{
		return Cache[206] ?? DecodeAndCache(206, 7835, 1);
	}

	public static string GetString207()
	{
		return Cache[207] ?? DecodeAndCache(207, 7836, 11);
	}

	public static string GetString208()
	{
		// One byte at 7847, between two 11-byte slices: GetString207 covers 7836 through 7846 and
		// GetString209 covers 7848 through 7858.
		return Cache[208] ?? DecodeAndCache(208, 7847, 1);
	}

	public static string GetString209()
	{
		return Cache[209] ?? DecodeAndCache(209, 7848, 11);
	}

	public static string GetString210()
	{
		return Cache[210] ?? DecodeAndCache(210, 7859, 5);
	}

	public static string GetString211()
	{
		return Cache[211] ?? DecodeAndCache(211, 7864, 8);
	}

	public static string GetString212()
	{
		return Cache[212] ?? DecodeAndCache(212, 7872, 14);
	}

	public static string GetString213()
	{
		return Cache[213] ?? DecodeAndCache(213, 7886, 5);
	}

	public static string GetString214()
	{
		return Cache[214] ?? DecodeAndCache(214, 7891, 37);
	}

	public static string GetString215()
	{
		return Cache[215] ?? DecodeAndCache(215, 7928, 8);
	}

	public static string GetString216()
	{
		return Cache[216] ?? DecodeAndCache(216, 7936, 29);
	}

	public static string GetString217()
	{
		return Cache[217] ?? DecodeAndCache(217, 7965, 10);
	}

	public static string GetString218()
	{
		return Cache[218] ?? DecodeAndCache(218, 7975, 37);
	}

	public static string GetString219()
	{
		return Cache[219] ?? DecodeAndCache(219, 8012, 17);
	}

	public static string GetString220()
	{
		return Cache[220] ?? DecodeAndCache(220, 8029, 12);
	}

	public static string GetString221()
	{
		return Cache[221] ?? DecodeAndCache(221, 8041, 16);
	}

	public static string GetString222()
	{
		// One byte at 8057. GetString223 then reads 16 bytes starting at 8058.
		return Cache[222] ?? DecodeAndCache(222, 8057, 1);
	}

	public static string GetString223()
	{
		return Cache[223] ?? DecodeAndCache(223, 8058, 16);
	}

	public static string GetString224()
	{
		return Cache[224] ?? DecodeAndCache(224, 8074, 12);
	}

	public static string GetString225()
	{
		return Cache[225] ?? DecodeAndCache(225, 8086, 13);
	}

	public static string GetString226()
	{
		return Cache[226] ?? DecodeAndCache(226, 8099, 18);
	}

	public static string GetString227()
	{
		return Cache[227] ?? DecodeAndCache(227, 8117, 19);
	}

	public static string GetString228()
	{
		return Cache[228] ?? DecodeAndCache(228, 8136, 13);
	}

	public static string GetString229()
	{
		return Cache[229] ?? DecodeAndCache(229, 8149, 15);
	}

	public static string GetString230()
	{
		return Cache[230] ?? DecodeAndCache(230, 8164, 16);
	}

	public static string GetString231()
	{
		return Cache[231] ?? DecodeAndCache(231, 8180, 9);
	}

	public static string GetString232()
	{
		return Cache[232] ?? DecodeAndCache(232, 8189, 6);
	}

	public static string GetString233()
	{
		return Cache[233] ?? DecodeAndCache(233, 8195, 4);
	}

	public static string GetString234()
	{
		return Cache[234] ?? DecodeAndCache(234, 8199, 4);
	}

	public static string GetString235()
	{
		return Cache[235] ?? DecodeAndCache(235, 8203, 18);
	}

	public static string GetString236()
	{
		return Cache[236] ?? DecodeAndCache(236, 8221, 51);
	}

	public static string GetString237()
	{
		return Cache[237] ?? DecodeAndCache(237, 8272, 18);
	}

	public static string GetString238()
	{
		return Cache[238] ?? DecodeAndCache(238, 8290, 45);
	}

	public static string GetString239()
	{
		return Cache[239] ?? DecodeAndCache(239, 8335, 13);
	}

	public static string GetString240()
	{
		return Cache[240] ?? DecodeAndCache(240, 8348, 38);
	}

	public static string GetString241()
	{
		return Cache[241] ?? DecodeAndCache(241, 8386, 22);
	}

	public static string GetString242()
	{
		return Cache[242] ?? DecodeAndCache(242, 8408, 1);
	}

	public static string GetString243()
	{
		return Cache[243] ?? DecodeAndCache(243, 8409, 7);
	}

	public static string GetString244()
	{
		// Two bytes at 8416 decode to one or two characters. GetString245 begins at 8418.
		return Cache[244] ?? DecodeAndCache(244, 8416, 2);
	}

	public static string GetString245()
	{
		return Cache[245] ?? DecodeAndCache(245, 8418, 17);
	}

	public static string GetString246()
	{
		return Cache[246] ?? DecodeAndCache(246, 8435, 17);
	}

	public static string GetString247()
	{
		return Cache[247] ?? DecodeAndCache(247, 8452, 9);
	}

	public static string GetString248()
	{
		return Cache[248] ?? DecodeAndCache(248, 8461, 18);
	}

	public static string GetString249()
	{
		return Cache[249] ?? DecodeAndCache(249, 8479, 12);
	}

	public static string GetString250()
	{
		return Cache[250] ?? DecodeAndCache(250, 8491, 10);
	}

	public static string GetString251()
	{
		return Cache[251] ?? DecodeAndCache(251, 8501, 16);
	}

	public static string GetString252()
	{
		return Cache[252] ?? DecodeAndCache(252, 8517, 21);
	}

	public static string GetString253()
	{
		return Cache[253] ?? DecodeAndCache(253, 8538, 1);
	}

	public static string GetString254()
	{
		return Cache[254] ?? DecodeAndCache(254, 8539, 11);
	}

	public static string GetString255()
	{
		return Cache[255] ?? DecodeAndCache(255, 8550, 12);
	}

	public static string GetString256()
	{
		return Cache[256] ?? DecodeAndCache(256, 8562, 10);
	}

	public static string GetString257()
	{
		return Cache[257] ?? DecodeAndCache(257, 8572, 12);
	}

	public static string GetString258()
	{
		// Two bytes at 8584, followed by GetString259 at 8584 + 2 = 8586.
		return Cache[258] ?? DecodeAndCache(258, 8584, 2);
	}

	public static string GetString259()
	{
		return Cache[259] ?? DecodeAndCache(259, 8586, 17);
	}

	public static string GetString260()
	{
		return Cache[260] ?? DecodeAndCache(260, 8603, 17);
	}

	public static string GetString261()
	{
		return Cache[261] ?? DecodeAndCache(261, 8620, 16);
	}

	public static string GetString262()
	{
		return Cache[262] ?? DecodeAndCache(262, 8636, 8);
	}

	public static string GetString263()
	{
		return Cache[263] ?? DecodeAndCache(263, 8644, 9);
	}

	public static string GetString264()
	{
		return Cache[264] ?? DecodeAndCache(264, 8653, 9);
	}

	public static string GetString265()
	{
		return Cache[265] ?? DecodeAndCache(265, 8662, 6);
	}

	public static string GetString266()
	{
		return Cache[266] ?? DecodeAndCache(266, 8668, 11);
	}

	public static string GetString267()
	{
		return Cache[267] ?? DecodeAndCache(267, 8679, 16);
	}

	public static string GetString268()
	{
		return Cache[268] ?? DecodeAndCache(268, 8695, 15);
	}

	public static string GetString269()
	{
		return Cache[269] ?? DecodeAndCache(269, 8710, 7);
	}

	public static string GetString270()
	{
		return Cache[270] ?? DecodeAndCache(270, 8717, 7);
	}

	public static string GetString271()
	{
		return Cache[271] ?? DecodeAndCache(271, 8724, 10);
	}

	public static string GetString272()
	{
		return Cache[272] ?? DecodeAndCache(272, 8734, 8);
	}

	public static string GetString273()
	{
		// This and the next three getters hold the longest slices near the end of the table. They
		// read 101, 90, 78 and 86 bytes, running from 8742 through 9096.
		return Cache[273] ?? DecodeAndCache(273, 8742, 101);
	}

	public static string GetString274()
	{
		return Cache[274] ?? DecodeAndCache(274, 8843, 90);
	}

	public static string GetString275()
	{
		return Cache[275] ?? DecodeAndCache(275, 8933, 78);
	}

	public static string GetString276()
	{
		return Cache[276] ?? DecodeAndCache(276, 9011, 86);
	}

	public static string GetString277()
	{
		return Cache[277] ?? DecodeAndCache(277, 9097, 6);
	}

	public static string GetString278()
	{
		return Cache[278] ?? DecodeAndCache(278, 9103, 5);
	}

	public static string GetString279()
	{
		// One byte at 9108. GetString280 starts at 9109.
		return Cache[279] ?? DecodeAndCache(279, 9108, 1);
	}

	public static string GetString280()
	{
		return Cache[280] ?? DecodeAndCache(280, 9109, 4);
	}

	public static string GetString281()
	{
		return Cache[281] ?? DecodeAndCache(281, 9113, 10);
	}

	public static string GetString282()
	{
		return Cache[282] ?? DecodeAndCache(282, 9123, 5);
	}

	public static string GetString283()
	{
		return Cache[283] ?? DecodeAndCache(283, 9128, 5);
	}

	public static string GetString284()
	{
		// Two bytes at 9133, with GetString285 following at 9135.
		return Cache[284] ?? DecodeAndCache(284, 9133, 2);
	}

	public static string GetString285()
	{
		return Cache[285] ?? DecodeAndCache(285, 9135, 9);
	}

	public static string GetString286()
	{
		return Cache[286] ?? DecodeAndCache(286, 9144, 6);
	}

	public static string GetString287()
	{
		return Cache[287] ?? DecodeAndCache(287, 9150, 4);
	}

	public static string GetString288()
	{
		return Cache[288] ?? DecodeAndCache(288, 9154, 9);
	}

	public static string GetString289()
	{
		return Cache[289] ?? DecodeAndCache(289, 9163, 28);
	}

	public static string GetString290()
	{
		return Cache[290] ?? DecodeAndCache(290, 9191, 6);
	}

	public static string GetString291()
	{
		return Cache[291] ?? DecodeAndCache(291, 9197, 9);
	}

	public static string GetString292()
	{
		return Cache[292] ?? DecodeAndCache(292, 9206, 24);
	}

	public static string GetString293()
	{
		return Cache[293] ?? DecodeAndCache(293, 9230, 27);
	}

	public static string GetString294()
	{
		return Cache[294] ?? DecodeAndCache(294, 9257, 15);
	}

	public static string GetString295()
	{
		return Cache[295] ?? DecodeAndCache(295, 9272, 7);
	}

	public static string GetString296()
	{
		return Cache[296] ?? DecodeAndCache(296, 9279, 3);
	}

	public static string GetString297()
	{
		return Cache[297] ?? DecodeAndCache(297, 9282, 6);
	}

	public static string GetString298()
	{
		return Cache[298] ?? DecodeAndCache(298, 9288, 10);
	}

	public static string GetString299()
	{
		return Cache[299] ?? DecodeAndCache(299, 9298, 6);
	}

	public static string GetString300()
	{
		return Cache[300] ?? DecodeAndCache(300, 9304, 5);
	}

	public static string GetString301()
	{
		return Cache[301] ?? DecodeAndCache(301, 9309, 11);
	}

	public static string GetString302()
	{
		return Cache[302] ?? DecodeAndCache(302, 9320, 5);
	}

	public static string GetString303()
	{
		return Cache[303] ?? DecodeAndCache(303, 9325, 6);
	}

	public static string GetString304()
	{
		return Cache[304] ?? DecodeAndCache(304, 9331, 6);
	}

	public static string GetString305()
	{
		return Cache[305] ?? DecodeAndCache(305, 9337, 9);
	}

	public static string GetString306()
	{
		return Cache[306] ?? DecodeAndCache(306, 9346, 8);
	}

	public static string GetString307()
	{
		return Cache[307] ?? DecodeAndCache(307, 9354, 6);
	}

	public static string GetString308()
	{
		return Cache[308] ?? DecodeAndCache(308, 9360, 10);
	}

	public static string GetString309()
	{
		return Cache[309] ?? DecodeAndCache(309, 9370, 14);
	}

	public static string GetString310()
	{
		return Cache[310] ?? DecodeAndCache(310, 9384, 13);
	}

	public static string GetString311()
	{
		return Cache[311] ?? DecodeAndCache(311, 9397, 17);
	}

	public static string GetString312()
	{
		return Cache[312] ?? DecodeAndCache(312, 9414, 12);
	}

	public static string GetString313()
	{
		return Cache[313] ?? DecodeAndCache(313, 9426, 3);
	}

	public static string GetString314()
	{
		// Two bytes at 9429. The next slice begins at 9431.
		return Cache[314] ?? DecodeAndCache(314, 9429, 2);
	}

	public static string GetString315()
	{
		return Cache[315] ?? DecodeAndCache(315, 9431, 5);
	}

	public static string GetString316()
	{
		// One byte at 9436, and GetString317 starts at 9437.
		return Cache[316] ?? DecodeAndCache(316, 9436, 1);
	}

	public static string GetString317()
	{
		return Cache[317] ?? DecodeAndCache(317, 9437, 16);
	}

	public static string GetString318()
	{
		return Cache[318] ?? DecodeAndCache(318, 9453, 18);
	}

	public static string GetString319()
	{
		return Cache[319] ?? DecodeAndCache(319, 9471, 18);
	}

	public static string GetString320()
	{
		return Cache[320] ?? DecodeAndCache(320, 9489, 16);
	}

	public static string GetString321()
	{
		return Cache[321] ?? DecodeAndCache(321, 9505, 12);
	}

	public static string GetString322()
	{
		return Cache[322] ?? DecodeAndCache(322, 9517, 6);
	}

	public static string GetString323()
	{
		return Cache[323] ?? DecodeAndCache(323, 9523, 9);
	}

	public static string GetString324()
	{
		return Cache[324] ?? DecodeAndCache(324, 9532, 16);
	}

	public static string GetString325()
	{
		return Cache[325] ?? DecodeAndCache(325, 9548, 12);
	}

	public static string GetString326()
	{
		return Cache[326] ?? DecodeAndCache(326, 9560, 14);
	}

	public static string GetString327()
	{
		return Cache[327] ?? DecodeAndCache(327, 9574, 7);
	}

	public static string GetString328()
	{
		return Cache[328] ?? DecodeAndCache(328, 9581, 1);
	}

	public static string GetString329()
	{
		return Cache[329] ?? DecodeAndCache(329, 9582, 7);
	}

	public static string GetString330()
	{
		return Cache[330] ?? DecodeAndCache(330, 9589, 2);
	}

	public static string GetString331()
	{
		// GetString331 and GetString332 read one byte each, at 9591 and 9592, and GetString333
		// starts at 9593.
		return Cache[331] ?? DecodeAndCache(331, 9591, 1);
	}

	public static string GetString332()
	{
		return Cache[332] ?? DecodeAndCache(332, 9592, 1);
	}

	public static string GetString333()
	{
		return Cache[333] ?? DecodeAndCache(333, 9593, 9);
	}

	public static string GetString334()
	{
		return Cache[334] ?? DecodeAndCache(334, 9602, 6);
	}

	public static string GetString335()
	{
		return Cache[335] ?? DecodeAndCache(335, 9608, 20);
	}

	public static string GetString336()
	{
		return Cache[336] ?? DecodeAndCache(336, 9628, 16);
	}

	public static string GetString337()
	{
		return Cache[337] ?? DecodeAndCache(337, 9644, 18);
	}

	public static string GetString338()
	{
		return Cache[338] ?? DecodeAndCache(338, 9662, 12);
	}

	public static string GetString339()
	{
		return Cache[339] ?? DecodeAndCache(339, 9674, 17);
	}

	public static string GetString340()
	{
		return Cache[340] ?? DecodeAndCache(340, 9691, 16);
	}

	public static string GetString341()
	{
		return Cache[341] ?? DecodeAndCache(341, 9707, 17);
	}

	public static string GetString342()
	{
		return Cache[342] ?? DecodeAndCache(342, 9724, 14);
	}

	public static string GetString343()
	{
		// Three bytes at 9738. GetString344 continues at 9741.
		return Cache[343] ?? DecodeAndCache(343, 9738, 3);
	}

	public static string GetString344()
	{
		return Cache[344] ?? DecodeAndCache(344, 9741, 11);
	}

	public static string GetString345()
	{
		return Cache[345] ?? DecodeAndCache(345, 9752, 5);
	}

	public static string GetString346()
	{
		return Cache[346] ?? DecodeAndCache(346, 9757, 6);
	}

	public static string GetString347()
	{
		return Cache[347] ?? DecodeAndCache(347, 9763, 11);
	}

	public static string GetString348()
	{
		return Cache[348] ?? DecodeAndCache(348, 9774, 11);
	}

	public static string GetString349()
	{
		return Cache[349] ?? DecodeAndCache(349, 9785, 9);
	}

	public static string GetString350()
	{
		return Cache[350] ?? DecodeAndCache(350, 9794, 12);
	}

	public static string GetString351()
	{
		return Cache[351] ?? DecodeAndCache(351, 9806, 18);
	}

	public static string GetString352()
	{
		// The final slice: 15 bytes at 9824, ending at byte 9838. That makes 9824 + 15 = 9839 the
		// smallest length Utf8Bytes can have. Index 352 is the highest slot read, so Cache needs
		// at least 353 entries for this getter to work.
		return Cache[352] ?? DecodeAndCache(352, 9824, 15);
	}
}
