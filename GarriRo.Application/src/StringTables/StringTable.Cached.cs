/*
 * Provides 234 static accessors, numbered 771 to 1004, that each return the entry of the shared
 * Strings array at their own index when that entry is non-null. When the entry is null, the
 * accessor passes that index and two more numbers to DecodeString and returns what it gives back.
 * No accessor keeps state of its own, and none calls another, so they may run in any order. The
 * only state they share is the Strings array, and whether a call leaves a value in a slot for
 * later calls depends on DecodeString. In every call the second argument equals the previous
 * call's second argument plus its third, starting at 12962, so the number pairs form one unbroken
 * run.
 */
namespace StringTables {
	internal partial class StringTable {
		/// <summary>
		/// Every accessor uses its number twice, as the array index and as DecodeString's first
		/// argument, and the two must match. If the index changed in only one place, the slot that
		/// is checked would differ from the entry that DecodeString is asked for.
		/// </summary>
		public static string CachedString771() {
			// The ?? operator reads Strings[771] once and calls DecodeString only when that read
			// gives null; any non-null value is returned unchanged. If DecodeString itself returns
			// null, this accessor returns null too. The run starts here at 12962, and 12962 + 16 =
			// 12978, the start used by CachedString772.
			return Strings[771] ?? DecodeString(771, 12962, 16);
		}

		public static string CachedString772() {
			// 12978 + 17 = 12995, the second argument of CachedString773. Editing either number
			// here without adjusting later calls breaks the rule that each start equals the
			// previous start plus count.
			return Strings[772] ?? DecodeString(772, 12978, 17);
		}

		public static string CachedString773() {
			// A count of 55 carries the run from 12995 to 13050, which CachedString774 passes as
			// its start.
			return Strings[773] ?? DecodeString(773, 12995, 55);
		}

		public static string CachedString774() {
			// Count 6: 13050 + 6 = 13056, picked up by CachedString775.
			return Strings[774] ?? DecodeString(774, 13050, 6);
		}

		public static string CachedString775() {
			return Strings[775] ?? DecodeString(775, 13056, 12);
		}

		public static string CachedString776() {
			return Strings[776] ?? DecodeString(776, 13068, 8);
		}

		public static string CachedString777() {
			// 13076 + 22 = 13098, which matches CachedString778 and keeps the pairs free of gaps
			// and overlaps.
			return Strings[777] ?? DecodeString(777, 13076, 22);
		}

		public static string CachedString778() {
			return Strings[778] ?? DecodeString(778, 13098, 26);
		}

		public static string CachedString779() {
			return Strings[779] ?? DecodeString(779, 13124, 56);
		}

		public static string CachedString780() {
			// A count of 86 moves the running position from 13180 to 13266, the start given by
			// CachedString781.
			return Strings[780] ?? DecodeString(780, 13180, 86);
		}

		public static string CachedString781() {
			// At 121 this is one of the longer ranges; 13266 + 121 = 13387, the second argument of
			// CachedString782.
			return Strings[781] ?? DecodeString(781, 13266, 121);
		}

		public static string CachedString782() {
			return Strings[782] ?? DecodeString(782, 13387, 109);
		}

		public static string CachedString783() {
			return Strings[783] ?? DecodeString(783, 13496, 26);
		}

		public static string CachedString784() {
			return Strings[784] ?? DecodeString(784, 13522, 50);
		}

		public static string CachedString785() {
			return Strings[785] ?? DecodeString(785, 13572, 6);
		}

		public static string CachedString786() {
			return Strings[786] ?? DecodeString(786, 13578, 44);
		}

		public static string CachedString787() {
			return Strings[787] ?? DecodeString(787, 13622, 32);
		}

		public static string CachedString788() {
			return Strings[788] ?? DecodeString(788, 13654, 67);
		}

		public static string CachedString789() {
			// 13721 + 149 = 13870, the start passed by CachedString790.
			return Strings[789] ?? DecodeString(789, 13721, 149);
		}

		public static string CachedString790() {
			return Strings[790] ?? DecodeString(790, 13870, 23);
		}

		public static string CachedString791() {
			return Strings[791] ?? DecodeString(791, 13893, 10);
		}

		public static string CachedString792() {
			// CachedString792, 793, 799 and 826 all pass 151 as their count, but with starts
			// 13903, 14054, 14551 and 15822. Equal counts therefore do not mean shared ranges, and
			// each accessor still needs its own start.
			return Strings[792] ?? DecodeString(792, 13903, 151);
		}

		public static string CachedString793() {
			return Strings[793] ?? DecodeString(793, 14054, 151);
		}

		public static string CachedString794() {
			// Count 3 keeps the next start close: 14205 + 3 = 14208 for CachedString795.
			return Strings[794] ?? DecodeString(794, 14205, 3);
		}

		public static string CachedString795() {
			return Strings[795] ?? DecodeString(795, 14208, 6);
		}

		public static string CachedString796() {
			return Strings[796] ?? DecodeString(796, 14214, 161);
		}

		public static string CachedString797() {
			// 14375 + 168 = 14543, which CachedString798 uses as its start.
			return Strings[797] ?? DecodeString(797, 14375, 168);
		}

		public static string CachedString798() {
			return Strings[798] ?? DecodeString(798, 14543, 8);
		}

		public static string CachedString799() {
			return Strings[799] ?? DecodeString(799, 14551, 151);
		}

		public static string CachedString800() {
			return Strings[800] ?? DecodeString(800, 14702, 26);
		}

		public static string CachedString801() {
			return Strings[801] ?? DecodeString(801, 14728, 9);
		}

		public static string CachedString802() {
			return Strings[802] ?? DecodeString(802, 14737, 10);
		}

		public static string CachedString803() {
			return Strings[803] ?? DecodeString(803, 14747, 12);
		}

		public static string CachedString804() {
			// A count of 1 is the smallest in the run, shared with CachedString904, 905 and 992.
			// Here the next start is 14759 + 1 = 14760.
			return Strings[804] ?? DecodeString(804, 14759, 1);
		}

		public static string CachedString805() {
			return Strings[805] ?? DecodeString(805, 14760, 22);
		}

		public static string CachedString806() {
			return Strings[806] ?? DecodeString(806, 14782, 15);
		}

		public static string CachedString807() {
			return Strings[807] ?? DecodeString(807, 14797, 11);
		}

		public static string CachedString808() {
			return Strings[808] ?? DecodeString(808, 14808, 23);
		}

		public static string CachedString809() {
			return Strings[809] ?? DecodeString(809, 14831, 14);
		}

		public static string CachedString810() {
			return Strings[810] ?? DecodeString(810, 14845, 19);
		}

		public static string CachedString811() {
			return Strings[811] ?? DecodeString(811, 14864, 21);
		}

		public static string CachedString812() {
			return Strings[812] ?? DecodeString(812, 14885, 15);
		}

		public static string CachedString813() {
			return Strings[813] ?? DecodeString(813, 14900, 38);
		}

		public static string CachedString814() {
			return Strings[814] ?? DecodeString(814, 14938, 30);
		}

		public static string CachedString815() {
			return Strings[815] ?? DecodeString(815, 14968, 13);
		}

		public static string CachedString816() {
			// Count 2 advances the run only from 14981 to 14983; CachedString819, 878, 892 and 906
			// also pass 2.
			return Strings[816] ?? DecodeString(816, 14981, 2);
		}

		public static string CachedString817() {
			return Strings[817] ?? DecodeString(817, 14983, 3);
		}

		public static string CachedString818() {
			return Strings[818] ?? DecodeString(818, 14986, 16);
		}

		public static string CachedString819() {
			return Strings[819] ?? DecodeString(819, 15002, 2);
		}

		public static string CachedString820() {
			return Strings[820] ?? DecodeString(820, 15004, 53);
		}

		public static string CachedString821() {
			// CachedString821 passes 425, the largest count in the run. 15057 + 425 = 15482, the
			// second argument of CachedString822.
			return Strings[821] ?? DecodeString(821, 15057, 425);
		}

		public static string CachedString822() {
			return Strings[822] ?? DecodeString(822, 15482, 17);
		}

		public static string CachedString823() {
			return Strings[823] ?? DecodeString(823, 15499, 69);
		}

		public static string CachedString824() {
			// 15568 + 228 = 15796, the start used by CachedString825.
			return Strings[824] ?? DecodeString(824, 15568, 228);
		}

		public static string CachedString825() {
			return Strings[825] ?? DecodeString(825, 15796, 26);
		}

		public static string CachedString826() {
			return Strings[826] ?? DecodeString(826, 15822, 151);
		}

		public static string CachedString827() {
			// 15973 + 147 = 16120, where CachedString828 begins.
			return Strings[827] ?? DecodeString(827, 15973, 147);
		}

		public static string CachedString828() {
			// A count of 352 is the second largest here; 16120 + 352 = 16472 for CachedString829.
			return Strings[828] ?? DecodeString(828, 16120, 352);
		}

		public static string CachedString829() {
			return Strings[829] ?? DecodeString(829, 16472, 38);
		}

		public static string CachedString830() {
			return Strings[830] ?? DecodeString(830, 16510, 7);
		}

		public static string CachedString831() {
			return Strings[831] ?? DecodeString(831, 16517, 21);
		}

		public static string CachedString832() {
			return Strings[832] ?? DecodeString(832, 16538, 13);
		}

		public static string CachedString833() {
			return Strings[833] ?? DecodeString(833, 16551, 14);
		}

		public static string CachedString834() {
			return Strings[834] ?? DecodeString(834, 16565, 15);
		}

		public static string CachedString835() {
			// CachedString835 through 842 each pass a count of 7, and their starts rise by 7 each
			// time, from 16580 to 16629. After 842, 16629 + 7 = 16636 feeds CachedString843.
			return Strings[835] ?? DecodeString(835, 16580, 7);
		}

		public static string CachedString836() {
			return Strings[836] ?? DecodeString(836, 16587, 7);
		}

		public static string CachedString837() {
			return Strings[837] ?? DecodeString(837, 16594, 7);
		}

		public static string CachedString838() {
			return Strings[838] ?? DecodeString(838, 16601, 7);
		}

		public static string CachedString839() {
			return Strings[839] ?? DecodeString(839, 16608, 7);
		}

		public static string CachedString840() {
			return Strings[840] ?? DecodeString(840, 16615, 7);
		}

		public static string CachedString841() {
			return Strings[841] ?? DecodeString(841, 16622, 7);
		}

		public static string CachedString842() {
			return Strings[842] ?? DecodeString(842, 16629, 7);
		}

		public static string CachedString843() {
			// 16636 + 15 = 16651, then CachedString844 adds 52 to reach 16703.
			return Strings[843] ?? DecodeString(843, 16636, 15);
		}

		public static string CachedString844() {
			return Strings[844] ?? DecodeString(844, 16651, 52);
		}

		public static string CachedString845() {
			return Strings[845] ?? DecodeString(845, 16703, 11);
		}

		public static string CachedString846() {
			return Strings[846] ?? DecodeString(846, 16714, 12);
		}

		public static string CachedString847() {
			// A second series of 7s runs from CachedString847 to 852, with starts going from 16726
			// to 16761 in steps of 7. CachedString853 then picks up at 16768.
			return Strings[847] ?? DecodeString(847, 16726, 7);
		}

		public static string CachedString848() {
			return Strings[848] ?? DecodeString(848, 16733, 7);
		}

		public static string CachedString849() {
			return Strings[849] ?? DecodeString(849, 16740, 7);
		}

		public static string CachedString850() {
			return Strings[850] ?? DecodeString(850, 16747, 7);
		}

		public static string CachedString851() {
			return Strings[851] ?? DecodeString(851, 16754, 7);
		}

		public static string CachedString852() {
			return Strings[852] ?? DecodeString(852, 16761, 7);
		}

		public static string CachedString853() {
			// Counts 11 and 12 here and in CachedString854 mirror CachedString845 and 846: 16768 →
			// 16779 → 16791.
			return Strings[853] ?? DecodeString(853, 16768, 11);
		}

		public static string CachedString854() {
			return Strings[854] ?? DecodeString(854, 16779, 12);
		}

		public static string CachedString855() {
			// A third series of 7s runs from CachedString855 to 860, with starts from 16791 to
			// 16826. CachedString861 begins at 16833.
			return Strings[855] ?? DecodeString(855, 16791, 7);
		}

		public static string CachedString856() {
			return Strings[856] ?? DecodeString(856, 16798, 7);
		}

		public static string CachedString857() {
			return Strings[857] ?? DecodeString(857, 16805, 7);
		}

		public static string CachedString858() {
			return Strings[858] ?? DecodeString(858, 16812, 7);
		}

		public static string CachedString859() {
			return Strings[859] ?? DecodeString(859, 16819, 7);
		}

		public static string CachedString860() {
			return Strings[860] ?? DecodeString(860, 16826, 7);
		}

		public static string CachedString861() {
			// Count 5 moves the run from 16833 to 16838, the start of CachedString862.
			return Strings[861] ?? DecodeString(861, 16833, 5);
		}

		public static string CachedString862() {
			return Strings[862] ?? DecodeString(862, 16838, 25);
		}

		public static string CachedString863() {
			return Strings[863] ?? DecodeString(863, 16863, 42);
		}

		public static string CachedString864() {
			return Strings[864] ?? DecodeString(864, 16905, 55);
		}

		public static string CachedString865() {
			// 16960 + 40 = 17000, matching CachedString866.
			return Strings[865] ?? DecodeString(865, 16960, 40);
		}

		public static string CachedString866() {
			return Strings[866] ?? DecodeString(866, 17000, 33);
		}

		public static string CachedString867() {
			return Strings[867] ?? DecodeString(867, 17033, 45);
		}

		public static string CachedString868() {
			return Strings[868] ?? DecodeString(868, 17078, 43);
		}

		public static string CachedString869() {
			return Strings[869] ?? DecodeString(869, 17121, 42);
		}

		public static string CachedString870() {
			return Strings[870] ?? DecodeString(870, 17163, 9);
		}

		public static string CachedString871() {
			return Strings[871] ?? DecodeString(871, 17172, 31);
		}

		public static string CachedString872() {
			return Strings[872] ?? DecodeString(872, 17203, 12);
		}

		public static string CachedString873() {
			return Strings[873] ?? DecodeString(873, 17215, 27);
		}

		public static string CachedString874() {
			return Strings[874] ?? DecodeString(874, 17242, 25);
		}

		public static string CachedString875() {
			return Strings[875] ?? DecodeString(875, 17267, 18);
		}

		public static string CachedString876() {
			return Strings[876] ?? DecodeString(876, 17285, 25);
		}

		public static string CachedString877() {
			return Strings[877] ?? DecodeString(877, 17310, 12);
		}

		public static string CachedString878() {
			// Count 2: 17322 → 17324, which CachedString879 then extends by 54 to 17378.
			return Strings[878] ?? DecodeString(878, 17322, 2);
		}

		public static string CachedString879() {
			return Strings[879] ?? DecodeString(879, 17324, 54);
		}

		public static string CachedString880() {
			return Strings[880] ?? DecodeString(880, 17378, 17);
		}

		public static string CachedString881() {
			return Strings[881] ?? DecodeString(881, 17395, 63);
		}

		public static string CachedString882() {
			return Strings[882] ?? DecodeString(882, 17458, 8);
		}

		public static string CachedString883() {
			// 17466 + 95 = 17561, the start given by CachedString884.
			return Strings[883] ?? DecodeString(883, 17466, 95);
		}

		public static string CachedString884() {
			return Strings[884] ?? DecodeString(884, 17561, 14);
		}

		public static string CachedString885() {
			return Strings[885] ?? DecodeString(885, 17575, 27);
		}

		public static string CachedString886() {
			return Strings[886] ?? DecodeString(886, 17602, 32);
		}

		public static string CachedString887() {
			return Strings[887] ?? DecodeString(887, 17634, 9);
		}

		public static string CachedString888() {
			return Strings[888] ?? DecodeString(888, 17643, 23);
		}

		public static string CachedString889() {
			return Strings[889] ?? DecodeString(889, 17666, 44);
		}

		public static string CachedString890() {
			return Strings[890] ?? DecodeString(890, 17710, 20);
		}

		public static string CachedString891() {
			return Strings[891] ?? DecodeString(891, 17730, 16);
		}

		public static string CachedString892() {
			// Count 2 again: 17746 → 17748 for CachedString893.
			return Strings[892] ?? DecodeString(892, 17746, 2);
		}

		public static string CachedString893() {
			return Strings[893] ?? DecodeString(893, 17748, 54);
		}

		public static string CachedString894() {
			return Strings[894] ?? DecodeString(894, 17802, 20);
		}

		public static string CachedString895() {
			return Strings[895] ?? DecodeString(895, 17822, 5);
		}

		public static string CachedString896() {
			return Strings[896] ?? DecodeString(896, 17827, 8);
		}

		public static string CachedString897() {
			return Strings[897] ?? DecodeString(897, 17835, 10);
		}

		public static string CachedString898() {
			return Strings[898] ?? DecodeString(898, 17845, 14);
		}

		public static string CachedString899() {
			return Strings[899] ?? DecodeString(899, 17859, 19);
		}

		public static string CachedString900() {
			return Strings[900] ?? DecodeString(900, 17878, 16);
		}

		public static string CachedString901() {
			return Strings[901] ?? DecodeString(901, 17894, 30);
		}

		public static string CachedString902() {
			return Strings[902] ?? DecodeString(902, 17924, 12);
		}

		public static string CachedString903() {
			return Strings[903] ?? DecodeString(903, 17936, 15);
		}

		public static string CachedString904() {
			// CachedString904 and 905 each cover a count of 1, so their starts differ by exactly
			// one (17951, 17952), and CachedString906 begins at 17953.
			return Strings[904] ?? DecodeString(904, 17951, 1);
		}

		public static string CachedString905() {
			return Strings[905] ?? DecodeString(905, 17952, 1);
		}

		public static string CachedString906() {
			// 17953 + 2 = 17955, then CachedString907 adds 6 to reach 17961.
			return Strings[906] ?? DecodeString(906, 17953, 2);
		}

		public static string CachedString907() {
			return Strings[907] ?? DecodeString(907, 17955, 6);
		}

		public static string CachedString908() {
			return Strings[908] ?? DecodeString(908, 17961, 21);
		}

		public static string CachedString909() {
			// Count 4: 17982 → 17986, then a count of 3 in CachedString910 gives 17989.
			return Strings[909] ?? DecodeString(909, 17982, 4);
		}

		public static string CachedString910() {
			return Strings[910] ?? DecodeString(910, 17986, 3);
		}

		public static string CachedString911() {
			return Strings[911] ?? DecodeString(911, 17989, 26);
		}

		public static string CachedString912() {
			return Strings[912] ?? DecodeString(912, 18015, 11);
		}

		public static string CachedString913() {
			// 18026 + 3 = 18029, the start of CachedString914.
			return Strings[913] ?? DecodeString(913, 18026, 3);
		}

		public static string CachedString914() {
			return Strings[914] ?? DecodeString(914, 18029, 20);
		}

		public static string CachedString915() {
			return Strings[915] ?? DecodeString(915, 18049, 43);
		}

		public static string CachedString916() {
			return Strings[916] ?? DecodeString(916, 18092, 39);
		}

		public static string CachedString917() {
			return Strings[917] ?? DecodeString(917, 18131, 52);
		}

		public static string CachedString918() {
			return Strings[918] ?? DecodeString(918, 18183, 46);
		}

		public static string CachedString919() {
			return Strings[919] ?? DecodeString(919, 18229, 36);
		}

		public static string CachedString920() {
			return Strings[920] ?? DecodeString(920, 18265, 11);
		}

		public static string CachedString921() {
			return Strings[921] ?? DecodeString(921, 18276, 10);
		}

		public static string CachedString922() {
			return Strings[922] ?? DecodeString(922, 18286, 9);
		}

		public static string CachedString923() {
			// Count 3: 18295 → 18298 for CachedString924.
			return Strings[923] ?? DecodeString(923, 18295, 3);
		}

		public static string CachedString924() {
			return Strings[924] ?? DecodeString(924, 18298, 21);
		}

		public static string CachedString925() {
			return Strings[925] ?? DecodeString(925, 18319, 19);
		}

		public static string CachedString926() {
			return Strings[926] ?? DecodeString(926, 18338, 11);
		}

		public static string CachedString927() {
			return Strings[927] ?? DecodeString(927, 18349, 15);
		}

		public static string CachedString928() {
			return Strings[928] ?? DecodeString(928, 18364, 13);
		}

		public static string CachedString929() {
			return Strings[929] ?? DecodeString(929, 18377, 11);
		}

		public static string CachedString930() {
			return Strings[930] ?? DecodeString(930, 18388, 34);
		}

		public static string CachedString931() {
			// 18422 + 5 = 18427, which CachedString932 uses before adding 7 to reach 18434.
			return Strings[931] ?? DecodeString(931, 18422, 5);
		}

		public static string CachedString932() {
			return Strings[932] ?? DecodeString(932, 18427, 7);
		}

		public static string CachedString933() {
			return Strings[933] ?? DecodeString(933, 18434, 33);
		}

		public static string CachedString934() {
			return Strings[934] ?? DecodeString(934, 18467, 41);
		}

		public static string CachedString935() {
			return Strings[935] ?? DecodeString(935, 18508, 7);
		}

		public static string CachedString936() {
			return Strings[936] ?? DecodeString(936, 18515, 35);
		}

		public static string CachedString937() {
			return Strings[937] ?? DecodeString(937, 18550, 48);
		}

		public static string CachedString938() {
			return Strings[938] ?? DecodeString(938, 18598, 10);
		}

		public static string CachedString939() {
			return Strings[939] ?? DecodeString(939, 18608, 12);
		}

		public static string CachedString940() {
			return Strings[940] ?? DecodeString(940, 18620, 7);
		}

		public static string CachedString941() {
			// Two long ranges follow each other: 18627 + 73 = 18700 for CachedString942, and 18700
			// + 76 = 18776 for CachedString943.
			return Strings[941] ?? DecodeString(941, 18627, 73);
		}

		public static string CachedString942() {
			return Strings[942] ?? DecodeString(942, 18700, 76);
		}

		public static string CachedString943() {
			return Strings[943] ?? DecodeString(943, 18776, 39);
		}

		public static string CachedString944() {
			return Strings[944] ?? DecodeString(944, 18815, 46);
		}

		public static string CachedString945() {
			return Strings[945] ?? DecodeString(945, 18861, 42);
		}

		public static string CachedString946() {
			return Strings[946] ?? DecodeString(946, 18903, 26);
		}

		public static string CachedString947() {
			return Strings[947] ?? DecodeString(947, 18929, 30);
		}

		public static string CachedString948() {
			return Strings[948] ?? DecodeString(948, 18959, 17);
		}

		public static string CachedString949() {
			return Strings[949] ?? DecodeString(949, 18976, 8);
		}

		public static string CachedString950() {
			return Strings[950] ?? DecodeString(950, 18984, 20);
		}

		public static string CachedString951() {
			return Strings[951] ?? DecodeString(951, 19004, 12);
		}

		public static string CachedString952() {
			return Strings[952] ?? DecodeString(952, 19016, 42);
		}

		public static string CachedString953() {
			// 19058 + 74 = 19132, the start of CachedString954.
			return Strings[953] ?? DecodeString(953, 19058, 74);
		}

		public static string CachedString954() {
			return Strings[954] ?? DecodeString(954, 19132, 30);
		}

		public static string CachedString955() {
			// Counts of 63 appear here, in CachedString959 and in CachedString881, each at its own
			// start: 19162 → 19225 here.
			return Strings[955] ?? DecodeString(955, 19162, 63);
		}

		public static string CachedString956() {
			return Strings[956] ?? DecodeString(956, 19225, 18);
		}

		public static string CachedString957() {
			return Strings[957] ?? DecodeString(957, 19243, 13);
		}

		public static string CachedString958() {
			return Strings[958] ?? DecodeString(958, 19256, 13);
		}

		public static string CachedString959() {
			return Strings[959] ?? DecodeString(959, 19269, 63);
		}

		public static string CachedString960() {
			return Strings[960] ?? DecodeString(960, 19332, 22);
		}

		public static string CachedString961() {
			return Strings[961] ?? DecodeString(961, 19354, 42);
		}

		public static string CachedString962() {
			return Strings[962] ?? DecodeString(962, 19396, 52);
		}

		public static string CachedString963() {
			// 19448 + 96 = 19544, where CachedString964 begins.
			return Strings[963] ?? DecodeString(963, 19448, 96);
		}

		public static string CachedString964() {
			return Strings[964] ?? DecodeString(964, 19544, 37);
		}

		public static string CachedString965() {
			return Strings[965] ?? DecodeString(965, 19581, 17);
		}

		public static string CachedString966() {
			return Strings[966] ?? DecodeString(966, 19598, 22);
		}

		public static string CachedString967() {
			return Strings[967] ?? DecodeString(967, 19620, 18);
		}

		public static string CachedString968() {
			return Strings[968] ?? DecodeString(968, 19638, 10);
		}

		public static string CachedString969() {
			return Strings[969] ?? DecodeString(969, 19648, 23);
		}

		public static string CachedString970() {
			return Strings[970] ?? DecodeString(970, 19671, 14);
		}

		public static string CachedString971() {
			return Strings[971] ?? DecodeString(971, 19685, 11);
		}

		public static string CachedString972() {
			// 19696 + 62 = 19758; CachedString973 and 974 then add 39 each, giving 19797 and
			// 19836.
			return Strings[972] ?? DecodeString(972, 19696, 62);
		}

		public static string CachedString973() {
			return Strings[973] ?? DecodeString(973, 19758, 39);
		}

		public static string CachedString974() {
			return Strings[974] ?? DecodeString(974, 19797, 39);
		}

		public static string CachedString975() {
			return Strings[975] ?? DecodeString(975, 19836, 55);
		}

		public static string CachedString976() {
			return Strings[976] ?? DecodeString(976, 19891, 24);
		}

		public static string CachedString977() {
			return Strings[977] ?? DecodeString(977, 19915, 7);
		}

		public static string CachedString978() {
			return Strings[978] ?? DecodeString(978, 19922, 43);
		}

		public static string CachedString979() {
			return Strings[979] ?? DecodeString(979, 19965, 8);
		}

		public static string CachedString980() {
			return Strings[980] ?? DecodeString(980, 19973, 16);
		}

		public static string CachedString981() {
			return Strings[981] ?? DecodeString(981, 19989, 15);
		}

		public static string CachedString982() {
			// Count 4: 20004 → 20008 for CachedString983.
			return Strings[982] ?? DecodeString(982, 20004, 4);
		}

		public static string CachedString983() {
			return Strings[983] ?? DecodeString(983, 20008, 24);
		}

		public static string CachedString984() {
			return Strings[984] ?? DecodeString(984, 20032, 39);
		}

		public static string CachedString985() {
			return Strings[985] ?? DecodeString(985, 20071, 15);
		}

		public static string CachedString986() {
			return Strings[986] ?? DecodeString(986, 20086, 18);
		}

		public static string CachedString987() {
			return Strings[987] ?? DecodeString(987, 20104, 45);
		}

		public static string CachedString988() {
			return Strings[988] ?? DecodeString(988, 20149, 16);
		}

		public static string CachedString989() {
			return Strings[989] ?? DecodeString(989, 20165, 5);
		}

		public static string CachedString990() {
			return Strings[990] ?? DecodeString(990, 20170, 19);
		}

		public static string CachedString991() {
			return Strings[991] ?? DecodeString(991, 20189, 41);
		}

		public static string CachedString992() {
			// A count of 1 moves the run only from 20230 to 20231, the start of CachedString993.
			return Strings[992] ?? DecodeString(992, 20230, 1);
		}

		public static string CachedString993() {
			return Strings[993] ?? DecodeString(993, 20231, 4);
		}

		public static string CachedString994() {
			return Strings[994] ?? DecodeString(994, 20235, 29);
		}

		public static string CachedString995() {
			// 20264 + 3 = 20267, which CachedString996 extends by 19 to 20286.
			return Strings[995] ?? DecodeString(995, 20264, 3);
		}

		public static string CachedString996() {
			return Strings[996] ?? DecodeString(996, 20267, 19);
		}

		public static string CachedString997() {
			return Strings[997] ?? DecodeString(997, 20286, 7);
		}

		public static string CachedString998() {
			return Strings[998] ?? DecodeString(998, 20293, 36);
		}

		public static string CachedString999() {
			return Strings[999] ?? DecodeString(999, 20329, 17);
		}

		public static string CachedString1000() {
			// Index 1000 is the first four-digit index. The array read and DecodeString's first
			// argument still match, and 20346 + 14 = 20360 for CachedString1001.
			return Strings[1000] ?? DecodeString(1000, 20346, 14);
		}

		public static string CachedString1001() {
			return Strings[1001] ?? DecodeString(1001, 20360, 15);
		}

		public static string CachedString1002() {
			return Strings[1002] ?? DecodeString(1002, 20375, 21);
		}

		public static string CachedString1003() {
			// 20396 + 23 = 20419, the start passed by the last accessor.
			return Strings[1003] ?? DecodeString(1003, 20396, 23);
		}

		public static string CachedString1004() {
			// This is the last slot of the run: 20419 + 47 = 20466 is the value the next start
			// would need to keep the pairs unbroken. If the Strings array has fewer than 1005
			// elements, the read throws IndexOutOfRangeException before DecodeString is reached.
			return Strings[1004] ?? DecodeString(1004, 20419, 47);
		}
	}
}
