/*
 * Maps each fixed index from 386 to 770 to a string, with one static, argument-free accessor per
 * index. Each accessor reads the shared Strings slot with its own index and calls DecodeString
 * with that index, a start position and a length only when that slot is null. The start and length
 * pairs tile one span from 6890 to 12961 with no gaps or overlaps: each start equals the previous
 * start plus the previous length, and the 385 lengths add up to 6072. Whether a decoded result is
 * later found in its slot is up to DecodeString, not these accessors.
 */
using System.Runtime.CompilerServices;

namespace StringTables;

internal partial class StringTable
{
    
    /// <summary>
    /// Callers reach entry 386 by calling this method by name, since nothing here takes an index as
    /// a parameter. Its range starts at 6890, and the index 386 is passed to DecodeString
    /// unchanged, so the slot that is read and the index given to the decoder agree.
    /// </summary>
    public static string LookupString386()
    {
        // The ?? operator reads Strings[386] once. A non-null entry is returned unchanged and
        // DecodeString is not called; only a null entry leads to DecodeString(386, 6890, 22). Here
        // 6890 + 22 = 6912, exactly the start given to index 387.
        return Strings[386] ?? DecodeString(386, 6890, 22);
    }

    
    public static string LookupString387()
    {
        // Starts at 6912, where index 386 stops, and covers 16 positions up to 6927. 6912 + 16 =
        // 6928 is then the start handed to index 388, so the two ranges touch without overlapping.
        return Strings[387] ?? DecodeString(387, 6912, 16);
    }

    
    public static string LookupString388()
    {
        // Covers 6928 through 6941, 14 positions in all. The next start, 6942 for index 389, is
        // this start plus this length, the same rule each entry in this table follows.
        return Strings[388] ?? DecodeString(388, 6928, 14);
    }

    
    public static string LookupString389()
    {
        // 10 positions, 6942 to 6951; index 390 starts at 6952 = 6942 + 10.
        return Strings[389] ?? DecodeString(389, 6942, 10);
    }

    
    public static string LookupString390()
    {
        // No lock guards the null check. Two threads that both see Strings[390] as null will each
        // call DecodeString(390, 6952, 17), and each returns whatever that call yields to it.
        return Strings[390] ?? DecodeString(390, 6952, 17);
    }

    
    public static string LookupString391()
    {
        return Strings[391] ?? DecodeString(391, 6969, 15);
    }

    
    public static string LookupString392()
    {
        // A 24-position range from 6984 to 7007. Because 6984 + 24 = 7008, index 393 begins right
        // where this one ends, keeping the table one unbroken span.
        return Strings[392] ?? DecodeString(392, 6984, 24);
    }

    
    public static string LookupString393()
    {
        return Strings[393] ?? DecodeString(393, 7008, 13);
    }

    
    public static string LookupString394()
    {
        return Strings[394] ?? DecodeString(394, 7021, 15);
    }

    
    public static string LookupString395()
    {
        return Strings[395] ?? DecodeString(395, 7036, 16);
    }

    
    public static string LookupString396()
    {
        // Another 24-position entry: 7052 + 24 = 7076, the start used by index 397. Changing this
        // length would leave a gap or an overlap unless each later start moved by the same amount.
        return Strings[396] ?? DecodeString(396, 7052, 24);
    }

    
    public static string LookupString397()
    {
        // Only 11 positions, 7076 to 7086. The first argument, 397, is the same index read from
        // Strings, so the decoder and the slot refer to the same entry.
        return Strings[397] ?? DecodeString(397, 7076, 11);
    }

    
    public static string LookupString398()
    {
        return Strings[398] ?? DecodeString(398, 7087, 18);
    }

    
    public static string LookupString399()
    {
        // 11 positions from 7105; 7105 + 11 = 7116, the start of index 400.
        return Strings[399] ?? DecodeString(399, 7105, 11);
    }

    
    public static string LookupString400()
    {
        return Strings[400] ?? DecodeString(400, 7116, 16);
    }

    
    public static string LookupString401()
    {
        return Strings[401] ?? DecodeString(401, 7132, 14);
    }

    
    public static string LookupString402()
    {
        return Strings[402] ?? DecodeString(402, 7146, 18);
    }

    
    public static string LookupString403()
    {
        // 20 positions from 7164, and 7164 + 20 = 7184 is the start of index 404. If Strings[403]
        // already holds a value, that value is returned even if it differs from what DecodeString
        // would produce.
        return Strings[403] ?? DecodeString(403, 7164, 20);
    }

    
    public static string LookupString404()
    {
        return Strings[404] ?? DecodeString(404, 7184, 14);
    }

    
    public static string LookupString405()
    {
        return Strings[405] ?? DecodeString(405, 7198, 15);
    }

    
    public static string LookupString406()
    {
        return Strings[406] ?? DecodeString(406, 7213, 17);
    }

    
    public static string LookupString407()
    {
        return Strings[407] ?? DecodeString(407, 7230, 20);
    }

    
    public static string LookupString408()
    {
        // Covers 7250 through 7268, 19 positions. The result goes straight back to the caller,
        // with no trimming or other change in this method.
        return Strings[408] ?? DecodeString(408, 7250, 19);
    }

    
    public static string LookupString409()
    {
        return Strings[409] ?? DecodeString(409, 7269, 21);
    }

    
    public static string LookupString410()
    {
        return Strings[410] ?? DecodeString(410, 7290, 20);
    }

    
    public static string LookupString411()
    {
        // 15 positions from 7310; index 412 begins at 7325.
        return Strings[411] ?? DecodeString(411, 7310, 15);
    }

    
    public static string LookupString412()
    {
        return Strings[412] ?? DecodeString(412, 7325, 18);
    }

    
    public static string LookupString413()
    {
        return Strings[413] ?? DecodeString(413, 7343, 17);
    }

    
    public static string LookupString414()
    {
        return Strings[414] ?? DecodeString(414, 7360, 19);
    }

    
    public static string LookupString415()
    {
        return Strings[415] ?? DecodeString(415, 7379, 19);
    }

    
    public static string LookupString416()
    {
        return Strings[416] ?? DecodeString(416, 7398, 12);
    }

    
    public static string LookupString417()
    {
        // The shortest range up to this point, 8 positions from 7410 to 7417; 7410 + 8 = 7418 is
        // the start of index 418.
        return Strings[417] ?? DecodeString(417, 7410, 8);
    }

    
    public static string LookupString418()
    {
        // Starts at 7418, immediately after the 8-position range of index 417, and runs 16
        // positions, so 7418 + 16 = 7434 feeds index 419.
        return Strings[418] ?? DecodeString(418, 7418, 16);
    }

    
    public static string LookupString419()
    {
        return Strings[419] ?? DecodeString(419, 7434, 13);
    }

    
    public static string LookupString420()
    {
        return Strings[420] ?? DecodeString(420, 7447, 17);
    }

    
    public static string LookupString421()
    {
        return Strings[421] ?? DecodeString(421, 7464, 19);
    }

    
    public static string LookupString422()
    {
        return Strings[422] ?? DecodeString(422, 7483, 13);
    }

    
    public static string LookupString423()
    {
        // Same 13-position length as index 422 just before it: 7496 + 13 = 7509, where index 424
        // starts.
        return Strings[423] ?? DecodeString(423, 7496, 13);
    }

    
    public static string LookupString424()
    {
        return Strings[424] ?? DecodeString(424, 7509, 15);
    }

    
    public static string LookupString425()
    {
        // 20 positions from 7524, ending at 7543, and index 426 then starts at 7544. Nothing in
        // this method stores the decoded value, so if Strings[425] stays null, DecodeString runs
        // on every call.
        return Strings[425] ?? DecodeString(425, 7524, 20);
    }

    
    public static string LookupString426()
    {
        return Strings[426] ?? DecodeString(426, 7544, 15);
    }

    
    public static string LookupString427()
    {
        return Strings[427] ?? DecodeString(427, 7559, 12);
    }

    
    public static string LookupString428()
    {
        return Strings[428] ?? DecodeString(428, 7571, 16);
    }

    
    public static string LookupString429()
    {
        return Strings[429] ?? DecodeString(429, 7587, 19);
    }

    
    public static string LookupString430()
    {
        // 13 positions from 7606 to 7618; index 431 follows at 7619.
        return Strings[430] ?? DecodeString(430, 7606, 13);
    }

    
    public static string LookupString431()
    {
        return Strings[431] ?? DecodeString(431, 7619, 17);
    }

    
    public static string LookupString432()
    {
        return Strings[432] ?? DecodeString(432, 7636, 13);
    }

    
    public static string LookupString433()
    {
        return Strings[433] ?? DecodeString(433, 7649, 14);
    }

    
    public static string LookupString434()
    {
        return Strings[434] ?? DecodeString(434, 7663, 13);
    }

    
    public static string LookupString435()
    {
        // Only 7 positions, 7676 to 7682; the next entry, index 436, takes 7683, which equals 7676
        // + 7.
        return Strings[435] ?? DecodeString(435, 7676, 7);
    }

    
    public static string LookupString436()
    {
        // 9 positions from 7683, and 7683 + 9 = 7692 hands over to index 437. Indices 435 to 438
        // form a run of short entries with lengths 7, 9, 10 and 9.
        return Strings[436] ?? DecodeString(436, 7683, 9);
    }

    
    public static string LookupString437()
    {
        return Strings[437] ?? DecodeString(437, 7692, 10);
    }

    
    public static string LookupString438()
    {
        return Strings[438] ?? DecodeString(438, 7702, 9);
    }

    
    public static string LookupString439()
    {
        return Strings[439] ?? DecodeString(439, 7711, 15);
    }

    
    public static string LookupString440()
    {
        return Strings[440] ?? DecodeString(440, 7726, 14);
    }

    
    public static string LookupString441()
    {
        return Strings[441] ?? DecodeString(441, 7740, 16);
    }

    
    public static string LookupString442()
    {
        // 24 positions starting at 7756; 7756 + 24 = 7780, the start of index 443, which is
        // followed by a 20-position range ending at 7799.
        return Strings[442] ?? DecodeString(442, 7756, 24);
    }

    
    public static string LookupString443()
    {
        return Strings[443] ?? DecodeString(443, 7780, 20);
    }

    
    public static string LookupString444()
    {
        return Strings[444] ?? DecodeString(444, 7800, 9);
    }

    
    public static string LookupString445()
    {
        return Strings[445] ?? DecodeString(445, 7809, 19);
    }

    
    public static string LookupString446()
    {
        return Strings[446] ?? DecodeString(446, 7828, 11);
    }

    
    public static string LookupString447()
    {
        return Strings[447] ?? DecodeString(447, 7839, 13);
    }

    
    public static string LookupString448()
    {
        // At 25 positions, this is the longest entry from 386 through 448: 7852 + 25 = 7877, the
        // start of index 449.
        return Strings[448] ?? DecodeString(448, 7852, 25);
    }

    
    public static string LookupString449()
    {
        return Strings[449] ?? DecodeString(449, 7877, 10);
    }

    
    public static string LookupString450()
    {
        return Strings[450] ?? DecodeString(450, 7887, 17);
    }

    
    public static string LookupString451()
    {
        return Strings[451] ?? DecodeString(451, 7904, 16);
    }

    
    public static string LookupString452()
    {
        return Strings[452] ?? DecodeString(452, 7920, 13);
    }

    
    public static string LookupString453()
    {
        return Strings[453] ?? DecodeString(453, 7933, 22);
    }

    
    public static string LookupString454()
    {
        // Another 25-position range, 7955 to 7979; 7955 + 25 = 7980 becomes the start of index
        // 455.
        return Strings[454] ?? DecodeString(454, 7955, 25);
    }

    
    public static string LookupString455()
    {
        return Strings[455] ?? DecodeString(455, 7980, 21);
    }

    
    public static string LookupString456()
    {
        return Strings[456] ?? DecodeString(456, 8001, 20);
    }

    
    public static string LookupString457()
    {
        // 22 positions from 8021; 8021 + 22 = 8043, the start of index 458.
        return Strings[457] ?? DecodeString(457, 8021, 22);
    }

    
    public static string LookupString458()
    {
        return Strings[458] ?? DecodeString(458, 8043, 14);
    }

    
    public static string LookupString459()
    {
        return Strings[459] ?? DecodeString(459, 8057, 18);
    }

    
    public static string LookupString460()
    {
        // 11 positions from 8075 to 8085. Index 461 has the same length of 11 and starts at 8086,
        // one past this range's last position.
        return Strings[460] ?? DecodeString(460, 8075, 11);
    }

    
    public static string LookupString461()
    {
        return Strings[461] ?? DecodeString(461, 8086, 11);
    }

    
    public static string LookupString462()
    {
        return Strings[462] ?? DecodeString(462, 8097, 18);
    }

    
    public static string LookupString463()
    {
        return Strings[463] ?? DecodeString(463, 8115, 17);
    }

    
    public static string LookupString464()
    {
        return Strings[464] ?? DecodeString(464, 8132, 14);
    }

    
    public static string LookupString465()
    {
        return Strings[465] ?? DecodeString(465, 8146, 23);
    }

    
    public static string LookupString466()
    {
        return Strings[466] ?? DecodeString(466, 8169, 14);
    }

    
    public static string LookupString467()
    {
        return Strings[467] ?? DecodeString(467, 8183, 13);
    }

    
    public static string LookupString468()
    {
        // 16 positions from 8196; index 469 starts at 8212.
        return Strings[468] ?? DecodeString(468, 8196, 16);
    }

    
    public static string LookupString469()
    {
        return Strings[469] ?? DecodeString(469, 8212, 22);
    }

    
    public static string LookupString470()
    {
        return Strings[470] ?? DecodeString(470, 8234, 21);
    }

    
    public static string LookupString471()
    {
        // 25 positions from 8255; 8255 + 25 = 8280, where index 472 starts with its own
        // 24-position range.
        return Strings[471] ?? DecodeString(471, 8255, 25);
    }

    
    public static string LookupString472()
    {
        return Strings[472] ?? DecodeString(472, 8280, 24);
    }

    
    public static string LookupString473()
    {
        return Strings[473] ?? DecodeString(473, 8304, 14);
    }

    
    public static string LookupString474()
    {
        // One of the shortest entries, 5 positions: 8318 + 5 = 8323, the start given to index 475.
        return Strings[474] ?? DecodeString(474, 8318, 5);
    }

    
    public static string LookupString475()
    {
        // Starts at 8323, just after the 5-position entry of index 474, and spans 18 positions, so
        // index 476 begins at 8341.
        return Strings[475] ?? DecodeString(475, 8323, 18);
    }

    
    public static string LookupString476()
    {
        return Strings[476] ?? DecodeString(476, 8341, 15);
    }

    
    public static string LookupString477()
    {
        return Strings[477] ?? DecodeString(477, 8356, 25);
    }

    
    public static string LookupString478()
    {
        return Strings[478] ?? DecodeString(478, 8381, 11);
    }

    
    public static string LookupString479()
    {
        // 29 positions, the longest from index 386 through 479: 8392 + 29 = 8421, which index 480
        // uses as its start.
        return Strings[479] ?? DecodeString(479, 8392, 29);
    }

    
    public static string LookupString480()
    {
        return Strings[480] ?? DecodeString(480, 8421, 10);
    }

    
    public static string LookupString481()
    {
        return Strings[481] ?? DecodeString(481, 8431, 9);
    }

    
    public static string LookupString482()
    {
        return Strings[482] ?? DecodeString(482, 8440, 14);
    }

    
    public static string LookupString483()
    {
        // 10 positions from 8454 to 8463; 8454 + 10 = 8464 feeds index 484.
        return Strings[483] ?? DecodeString(483, 8454, 10);
    }

    
    public static string LookupString484()
    {
        return Strings[484] ?? DecodeString(484, 8464, 12);
    }

    
    public static string LookupString485()
    {
        return Strings[485] ?? DecodeString(485, 8476, 15);
    }

    
    public static string LookupString486()
    {
        // 31 positions from 8491 to 8521, longer than any entry before it here; index 487 starts
        // at 8491 + 31 = 8522.
        return Strings[486] ?? DecodeString(486, 8491, 31);
    }

    
    public static string LookupString487()
    {
        return Strings[487] ?? DecodeString(487, 8522, 8);
    }

    
    public static string LookupString488()
    {
        return Strings[488] ?? DecodeString(488, 8530, 19);
    }

    
    public static string LookupString489()
    {
        return Strings[489] ?? DecodeString(489, 8549, 13);
    }

    
    public static string LookupString490()
    {
        return Strings[490] ?? DecodeString(490, 8562, 10);
    }

    
    public static string LookupString491()
    {
        return Strings[491] ?? DecodeString(491, 8572, 14);
    }

    
    public static string LookupString492()
    {
        // From index 492 to 495 the lengths shrink through 5, 5, 4 and 2. This one covers 8586 to
        // 8590, and index 493 continues at 8591.
        return Strings[492] ?? DecodeString(492, 8586, 5);
    }

    
    public static string LookupString493()
    {
        return Strings[493] ?? DecodeString(493, 8591, 5);
    }

    
    public static string LookupString494()
    {
        // 4 positions, 8596 to 8599; 8596 + 4 = 8600 is the start of index 495.
        return Strings[494] ?? DecodeString(494, 8596, 4);
    }

    
    public static string LookupString495()
    {
        // Only 2 positions, 8600 and 8601; the next entry, index 496, starts at 8602 and is 20
        // positions long.
        return Strings[495] ?? DecodeString(495, 8600, 2);
    }

    
    public static string LookupString496()
    {
        return Strings[496] ?? DecodeString(496, 8602, 20);
    }

    
    public static string LookupString497()
    {
        return Strings[497] ?? DecodeString(497, 8622, 9);
    }

    
    public static string LookupString498()
    {
        return Strings[498] ?? DecodeString(498, 8631, 9);
    }

    
    public static string LookupString499()
    {
        return Strings[499] ?? DecodeString(499, 8640, 9);
    }

    
    public static string LookupString500()
    {
        return Strings[500] ?? DecodeString(500, 8649, 11);
    }

    
    public static string LookupString501()
    {
        return Strings[501] ?? DecodeString(501, 8660, 11);
    }

    
    public static string LookupString502()
    {
        // 22 positions from 8671; 8671 + 22 = 8693, so index 503 starts there with a 9-position
        // range.
        return Strings[502] ?? DecodeString(502, 8671, 22);
    }

    
    public static string LookupString503()
    {
        return Strings[503] ?? DecodeString(503, 8693, 9);
    }

    
    public static string LookupString504()
    {
        return Strings[504] ?? DecodeString(504, 8702, 20);
    }

    
    public static string LookupString505()
    {
        // 16 positions from 8722; index 506 continues at 8738.
        return Strings[505] ?? DecodeString(505, 8722, 16);
    }

    
    public static string LookupString506()
    {
        return Strings[506] ?? DecodeString(506, 8738, 18);
    }

    
    public static string LookupString507()
    {
        return Strings[507] ?? DecodeString(507, 8756, 14);
    }

    
    public static string LookupString508()
    {
        return Strings[508] ?? DecodeString(508, 8770, 15);
    }

    
    public static string LookupString509()
    {
        return Strings[509] ?? DecodeString(509, 8785, 8);
    }

    
    public static string LookupString510()
    {
        return Strings[510] ?? DecodeString(510, 8793, 12);
    }

    
    public static string LookupString511()
    {
        return Strings[511] ?? DecodeString(511, 8805, 11);
    }

    
    public static string LookupString512()
    {
        // Starts at 8816 and runs 20 positions. The value returned is either the stored
        // Strings[512] or, when that is null, whatever DecodeString(512, 8816, 20) returns.
        return Strings[512] ?? DecodeString(512, 8816, 20);
    }

    
    public static string LookupString513()
    {
        return Strings[513] ?? DecodeString(513, 8836, 16);
    }

    
    public static string LookupString514()
    {
        return Strings[514] ?? DecodeString(514, 8852, 15);
    }

    
    public static string LookupString515()
    {
        return Strings[515] ?? DecodeString(515, 8867, 10);
    }

    
    public static string LookupString516()
    {
        return Strings[516] ?? DecodeString(516, 8877, 18);
    }

    
    public static string LookupString517()
    {
        return Strings[517] ?? DecodeString(517, 8895, 19);
    }

    
    public static string LookupString518()
    {
        // 21 positions from 8914; 8914 + 21 = 8935, the start of index 519.
        return Strings[518] ?? DecodeString(518, 8914, 21);
    }

    
    public static string LookupString519()
    {
        return Strings[519] ?? DecodeString(519, 8935, 23);
    }

    
    public static string LookupString520()
    {
        return Strings[520] ?? DecodeString(520, 8958, 18);
    }

    
    public static string LookupString521()
    {
        return Strings[521] ?? DecodeString(521, 8976, 16);
    }

    
    public static string LookupString522()
    {
        return Strings[522] ?? DecodeString(522, 8992, 20);
    }

    
    public static string LookupString523()
    {
        return Strings[523] ?? DecodeString(523, 9012, 11);
    }

    
    public static string LookupString524()
    {
        return Strings[524] ?? DecodeString(524, 9023, 22);
    }

    
    public static string LookupString525()
    {
        // 23 positions from 9045; 9045 + 23 = 9068, the start of index 526.
        return Strings[525] ?? DecodeString(525, 9045, 23);
    }

    
    public static string LookupString526()
    {
        return Strings[526] ?? DecodeString(526, 9068, 25);
    }

    
    public static string LookupString527()
    {
        // 29 positions, 9093 to 9121, the same length as index 479; index 528 takes over at 9122.
        return Strings[527] ?? DecodeString(527, 9093, 29);
    }

    
    public static string LookupString528()
    {
        return Strings[528] ?? DecodeString(528, 9122, 25);
    }

    
    public static string LookupString529()
    {
        return Strings[529] ?? DecodeString(529, 9147, 11);
    }

    
    public static string LookupString530()
    {
        return Strings[530] ?? DecodeString(530, 9158, 19);
    }

    
    public static string LookupString531()
    {
        return Strings[531] ?? DecodeString(531, 9177, 11);
    }

    
    public static string LookupString532()
    {
        return Strings[532] ?? DecodeString(532, 9188, 13);
    }

    
    public static string LookupString533()
    {
        return Strings[533] ?? DecodeString(533, 9201, 16);
    }

    
    public static string LookupString534()
    {
        return Strings[534] ?? DecodeString(534, 9217, 13);
    }

    
    public static string LookupString535()
    {
        return Strings[535] ?? DecodeString(535, 9230, 16);
    }

    
    public static string LookupString536()
    {
        return Strings[536] ?? DecodeString(536, 9246, 14);
    }

    
    public static string LookupString537()
    {
        // 19 positions from 9260; index 538 follows at 9279, which is 9260 + 19.
        return Strings[537] ?? DecodeString(537, 9260, 19);
    }

    
    public static string LookupString538()
    {
        return Strings[538] ?? DecodeString(538, 9279, 22);
    }

    
    public static string LookupString539()
    {
        return Strings[539] ?? DecodeString(539, 9301, 10);
    }

    
    public static string LookupString540()
    {
        return Strings[540] ?? DecodeString(540, 9311, 10);
    }

    
    public static string LookupString541()
    {
        return Strings[541] ?? DecodeString(541, 9321, 11);
    }

    
    public static string LookupString542()
    {
        // 9 positions from 9332; 9332 + 9 = 9341, where index 543 starts.
        return Strings[542] ?? DecodeString(542, 9332, 9);
    }

    
    public static string LookupString543()
    {
        return Strings[543] ?? DecodeString(543, 9341, 12);
    }

    
    public static string LookupString544()
    {
        return Strings[544] ?? DecodeString(544, 9353, 8);
    }

    
    public static string LookupString545()
    {
        return Strings[545] ?? DecodeString(545, 9361, 11);
    }

    
    public static string LookupString546()
    {
        return Strings[546] ?? DecodeString(546, 9372, 10);
    }

    
    public static string LookupString547()
    {
        return Strings[547] ?? DecodeString(547, 9382, 14);
    }

    
    public static string LookupString548()
    {
        // 19 positions from 9396 to 9414; index 549 starts at 9415.
        return Strings[548] ?? DecodeString(548, 9396, 19);
    }

    
    public static string LookupString549()
    {
        return Strings[549] ?? DecodeString(549, 9415, 21);
    }

    
    public static string LookupString550()
    {
        return Strings[550] ?? DecodeString(550, 9436, 17);
    }

    
    public static string LookupString551()
    {
        return Strings[551] ?? DecodeString(551, 9453, 25);
    }

    
    public static string LookupString552()
    {
        return Strings[552] ?? DecodeString(552, 9478, 17);
    }

    
    public static string LookupString553()
    {
        return Strings[553] ?? DecodeString(553, 9495, 22);
    }

    
    public static string LookupString554()
    {
        return Strings[554] ?? DecodeString(554, 9517, 17);
    }

    
    public static string LookupString555()
    {
        return Strings[555] ?? DecodeString(555, 9534, 17);
    }

    
    public static string LookupString556()
    {
        return Strings[556] ?? DecodeString(556, 9551, 11);
    }

    
    public static string LookupString557()
    {
        return Strings[557] ?? DecodeString(557, 9562, 17);
    }

    
    public static string LookupString558()
    {
        return Strings[558] ?? DecodeString(558, 9579, 18);
    }

    
    public static string LookupString559()
    {
        // 7 positions from 9597 to 9603; index 560 starts at 9604.
        return Strings[559] ?? DecodeString(559, 9597, 7);
    }

    
    public static string LookupString560()
    {
        return Strings[560] ?? DecodeString(560, 9604, 14);
    }

    
    public static string LookupString561()
    {
        return Strings[561] ?? DecodeString(561, 9618, 8);
    }

    
    public static string LookupString562()
    {
        return Strings[562] ?? DecodeString(562, 9626, 21);
    }

    
    public static string LookupString563()
    {
        return Strings[563] ?? DecodeString(563, 9647, 23);
    }

    
    public static string LookupString564()
    {
        return Strings[564] ?? DecodeString(564, 9670, 10);
    }

    
    public static string LookupString565()
    {
        return Strings[565] ?? DecodeString(565, 9680, 24);
    }

    
    public static string LookupString566()
    {
        // 4 positions, 9704 to 9707, between a 24-position entry (index 565) and an 18-position
        // one (index 567) that starts at 9708.
        return Strings[566] ?? DecodeString(566, 9704, 4);
    }

    
    public static string LookupString567()
    {
        return Strings[567] ?? DecodeString(567, 9708, 18);
    }

    
    public static string LookupString568()
    {
        // 25 positions from 9726; 9726 + 25 = 9751, where index 569 begins.
        return Strings[568] ?? DecodeString(568, 9726, 25);
    }

    
    public static string LookupString569()
    {
        return Strings[569] ?? DecodeString(569, 9751, 17);
    }

    
    public static string LookupString570()
    {
        return Strings[570] ?? DecodeString(570, 9768, 18);
    }

    
    public static string LookupString571()
    {
        // Indices 571 and 572 both take 8 positions: this one covers 9786 to 9793, and the next
        // starts at 9794.
        return Strings[571] ?? DecodeString(571, 9786, 8);
    }

    
    public static string LookupString572()
    {
        return Strings[572] ?? DecodeString(572, 9794, 8);
    }

    
    public static string LookupString573()
    {
        return Strings[573] ?? DecodeString(573, 9802, 9);
    }

    
    public static string LookupString574()
    {
        return Strings[574] ?? DecodeString(574, 9811, 9);
    }

    
    public static string LookupString575()
    {
        return Strings[575] ?? DecodeString(575, 9820, 10);
    }

    
    public static string LookupString576()
    {
        // 31 positions from 9830 to 9860, the same length as index 486; index 577 continues at
        // 9861.
        return Strings[576] ?? DecodeString(576, 9830, 31);
    }

    
    public static string LookupString577()
    {
        return Strings[577] ?? DecodeString(577, 9861, 14);
    }

    
    public static string LookupString578()
    {
        return Strings[578] ?? DecodeString(578, 9875, 14);
    }

    
    public static string LookupString579()
    {
        return Strings[579] ?? DecodeString(579, 9889, 12);
    }

    
    public static string LookupString580()
    {
        return Strings[580] ?? DecodeString(580, 9901, 11);
    }

    
    public static string LookupString581()
    {
        return Strings[581] ?? DecodeString(581, 9912, 15);
    }

    
    public static string LookupString582()
    {
        return Strings[582] ?? DecodeString(582, 9927, 9);
    }

    
    public static string LookupString583()
    {
        return Strings[583] ?? DecodeString(583, 9936, 15);
    }

    
    public static string LookupString584()
    {
        return Strings[584] ?? DecodeString(584, 9951, 14);
    }

    
    public static string LookupString585()
    {
        return Strings[585] ?? DecodeString(585, 9965, 13);
    }

    
    public static string LookupString586()
    {
        return Strings[586] ?? DecodeString(586, 9978, 20);
    }

    
    public static string LookupString587()
    {
        return Strings[587] ?? DecodeString(587, 9998, 19);
    }

    
    public static string LookupString588()
    {
        // The shortest range in the table, a single position at 10017, so the next start, 10018,
        // is 10017 + 1. It is also the first start above 10000, right after index 587 ended at
        // 10016.
        return Strings[588] ?? DecodeString(588, 10017, 1);
    }

    
    public static string LookupString589()
    {
        // 10 positions from 10018, right after the 1-position entry of index 588; 10018 + 10 =
        // 10028 feeds index 590.
        return Strings[589] ?? DecodeString(589, 10018, 10);
    }

    
    public static string LookupString590()
    {
        return Strings[590] ?? DecodeString(590, 10028, 13);
    }

    
    public static string LookupString591()
    {
        return Strings[591] ?? DecodeString(591, 10041, 22);
    }

    
    public static string LookupString592()
    {
        return Strings[592] ?? DecodeString(592, 10063, 10);
    }

    
    public static string LookupString593()
    {
        return Strings[593] ?? DecodeString(593, 10073, 10);
    }

    
    public static string LookupString594()
    {
        return Strings[594] ?? DecodeString(594, 10083, 11);
    }

    
    public static string LookupString595()
    {
        return Strings[595] ?? DecodeString(595, 10094, 23);
    }

    
    public static string LookupString596()
    {
        return Strings[596] ?? DecodeString(596, 10117, 12);
    }

    
    public static string LookupString597()
    {
        return Strings[597] ?? DecodeString(597, 10129, 23);
    }

    
    public static string LookupString598()
    {
        return Strings[598] ?? DecodeString(598, 10152, 19);
    }

    
    public static string LookupString599()
    {
        // 11 positions from 10171; index 600 starts at 10182.
        return Strings[599] ?? DecodeString(599, 10171, 11);
    }

    
    public static string LookupString600()
    {
        return Strings[600] ?? DecodeString(600, 10182, 19);
    }

    
    public static string LookupString601()
    {
        return Strings[601] ?? DecodeString(601, 10201, 11);
    }

    
    public static string LookupString602()
    {
        return Strings[602] ?? DecodeString(602, 10212, 24);
    }

    
    public static string LookupString603()
    {
        // 7 positions, 10236 to 10242; index 604 then starts at 10243 with a 25-position range.
        return Strings[603] ?? DecodeString(603, 10236, 7);
    }

    
    public static string LookupString604()
    {
        return Strings[604] ?? DecodeString(604, 10243, 25);
    }

    
    public static string LookupString605()
    {
        return Strings[605] ?? DecodeString(605, 10268, 10);
    }

    
    public static string LookupString606()
    {
        return Strings[606] ?? DecodeString(606, 10278, 15);
    }

    
    public static string LookupString607()
    {
        return Strings[607] ?? DecodeString(607, 10293, 14);
    }

    
    public static string LookupString608()
    {
        return Strings[608] ?? DecodeString(608, 10307, 10);
    }

    
    public static string LookupString609()
    {
        return Strings[609] ?? DecodeString(609, 10317, 16);
    }

    
    public static string LookupString610()
    {
        return Strings[610] ?? DecodeString(610, 10333, 11);
    }

    
    public static string LookupString611()
    {
        return Strings[611] ?? DecodeString(611, 10344, 12);
    }

    
    public static string LookupString612()
    {
        return Strings[612] ?? DecodeString(612, 10356, 10);
    }

    
    public static string LookupString613()
    {
        return Strings[613] ?? DecodeString(613, 10366, 18);
    }

    
    public static string LookupString614()
    {
        return Strings[614] ?? DecodeString(614, 10384, 18);
    }

    
    public static string LookupString615()
    {
        return Strings[615] ?? DecodeString(615, 10402, 17);
    }

    
    public static string LookupString616()
    {
        // 5 positions from 10419; 10419 + 5 = 10424, the start of index 617.
        return Strings[616] ?? DecodeString(616, 10419, 5);
    }

    
    public static string LookupString617()
    {
        return Strings[617] ?? DecodeString(617, 10424, 10);
    }

    
    public static string LookupString618()
    {
        return Strings[618] ?? DecodeString(618, 10434, 9);
    }

    
    public static string LookupString619()
    {
        return Strings[619] ?? DecodeString(619, 10443, 10);
    }

    
    public static string LookupString620()
    {
        return Strings[620] ?? DecodeString(620, 10453, 18);
    }

    
    public static string LookupString621()
    {
        return Strings[621] ?? DecodeString(621, 10471, 17);
    }

    
    public static string LookupString622()
    {
        return Strings[622] ?? DecodeString(622, 10488, 13);
    }

    
    public static string LookupString623()
    {
        // 25 positions from 10501; index 624 begins at 10526, which is 10501 + 25.
        return Strings[623] ?? DecodeString(623, 10501, 25);
    }

    
    public static string LookupString624()
    {
        return Strings[624] ?? DecodeString(624, 10526, 21);
    }

    
    public static string LookupString625()
    {
        return Strings[625] ?? DecodeString(625, 10547, 14);
    }

    
    public static string LookupString626()
    {
        return Strings[626] ?? DecodeString(626, 10561, 14);
    }

    
    public static string LookupString627()
    {
        return Strings[627] ?? DecodeString(627, 10575, 19);
    }

    
    public static string LookupString628()
    {
        // 17 positions from 10594; 10594 + 17 = 10611 feeds index 629.
        return Strings[628] ?? DecodeString(628, 10594, 17);
    }

    
    public static string LookupString629()
    {
        return Strings[629] ?? DecodeString(629, 10611, 16);
    }

    
    public static string LookupString630()
    {
        return Strings[630] ?? DecodeString(630, 10627, 23);
    }

    
    public static string LookupString631()
    {
        return Strings[631] ?? DecodeString(631, 10650, 11);
    }

    
    public static string LookupString632()
    {
        return Strings[632] ?? DecodeString(632, 10661, 20);
    }

    
    public static string LookupString633()
    {
        return Strings[633] ?? DecodeString(633, 10681, 12);
    }

    
    public static string LookupString634()
    {
        return Strings[634] ?? DecodeString(634, 10693, 13);
    }

    
    public static string LookupString635()
    {
        return Strings[635] ?? DecodeString(635, 10706, 9);
    }

    
    public static string LookupString636()
    {
        return Strings[636] ?? DecodeString(636, 10715, 13);
    }

    
    public static string LookupString637()
    {
        return Strings[637] ?? DecodeString(637, 10728, 25);
    }

    
    public static string LookupString638()
    {
        return Strings[638] ?? DecodeString(638, 10753, 13);
    }

    
    public static string LookupString639()
    {
        // 26 positions from 10766 to 10791; index 640 starts at 10792 and takes only 7.
        return Strings[639] ?? DecodeString(639, 10766, 26);
    }

    
    public static string LookupString640()
    {
        return Strings[640] ?? DecodeString(640, 10792, 7);
    }

    
    public static string LookupString641()
    {
        return Strings[641] ?? DecodeString(641, 10799, 19);
    }

    
    public static string LookupString642()
    {
        return Strings[642] ?? DecodeString(642, 10818, 16);
    }

    
    public static string LookupString643()
    {
        return Strings[643] ?? DecodeString(643, 10834, 12);
    }

    
    public static string LookupString644()
    {
        // 22 positions from 10846 to 10867; index 645 starts at 10868.
        return Strings[644] ?? DecodeString(644, 10846, 22);
    }

    
    public static string LookupString645()
    {
        return Strings[645] ?? DecodeString(645, 10868, 18);
    }

    
    public static string LookupString646()
    {
        return Strings[646] ?? DecodeString(646, 10886, 16);
    }

    
    public static string LookupString647()
    {
        return Strings[647] ?? DecodeString(647, 10902, 23);
    }

    
    public static string LookupString648()
    {
        return Strings[648] ?? DecodeString(648, 10925, 17);
    }

    
    public static string LookupString649()
    {
        return Strings[649] ?? DecodeString(649, 10942, 19);
    }

    
    public static string LookupString650()
    {
        return Strings[650] ?? DecodeString(650, 10961, 13);
    }

    
    public static string LookupString651()
    {
        return Strings[651] ?? DecodeString(651, 10974, 13);
    }

    
    public static string LookupString652()
    {
        return Strings[652] ?? DecodeString(652, 10987, 23);
    }

    
    public static string LookupString653()
    {
        return Strings[653] ?? DecodeString(653, 11010, 16);
    }

    
    public static string LookupString654()
    {
        return Strings[654] ?? DecodeString(654, 11026, 17);
    }

    
    public static string LookupString655()
    {
        return Strings[655] ?? DecodeString(655, 11043, 19);
    }

    
    public static string LookupString656()
    {
        // 31 positions, 11062 to 11092, matching the lengths of indices 486 and 576; index 657
        // starts at 11093.
        return Strings[656] ?? DecodeString(656, 11062, 31);
    }

    
    public static string LookupString657()
    {
        return Strings[657] ?? DecodeString(657, 11093, 14);
    }

    
    public static string LookupString658()
    {
        return Strings[658] ?? DecodeString(658, 11107, 24);
    }

    
    public static string LookupString659()
    {
        return Strings[659] ?? DecodeString(659, 11131, 17);
    }

    
    public static string LookupString660()
    {
        return Strings[660] ?? DecodeString(660, 11148, 13);
    }

    
    public static string LookupString661()
    {
        return Strings[661] ?? DecodeString(661, 11161, 14);
    }

    
    public static string LookupString662()
    {
        return Strings[662] ?? DecodeString(662, 11175, 17);
    }

    
    public static string LookupString663()
    {
        return Strings[663] ?? DecodeString(663, 11192, 18);
    }

    
    public static string LookupString664()
    {
        // 8 positions from 11210; index 665 starts at 11218 = 11210 + 8.
        return Strings[664] ?? DecodeString(664, 11210, 8);
    }

    
    public static string LookupString665()
    {
        return Strings[665] ?? DecodeString(665, 11218, 22);
    }

    
    public static string LookupString666()
    {
        return Strings[666] ?? DecodeString(666, 11240, 26);
    }

    
    public static string LookupString667()
    {
        return Strings[667] ?? DecodeString(667, 11266, 10);
    }

    
    public static string LookupString668()
    {
        return Strings[668] ?? DecodeString(668, 11276, 23);
    }

    
    public static string LookupString669()
    {
        return Strings[669] ?? DecodeString(669, 11299, 16);
    }

    
    public static string LookupString670()
    {
        return Strings[670] ?? DecodeString(670, 11315, 21);
    }

    
    public static string LookupString671()
    {
        return Strings[671] ?? DecodeString(671, 11336, 17);
    }

    
    public static string LookupString672()
    {
        // 34 positions from 11353, the longest from 386 through 672: 11353 + 34 = 11387, the start
        // of index 673.
        return Strings[672] ?? DecodeString(672, 11353, 34);
    }

    
    public static string LookupString673()
    {
        return Strings[673] ?? DecodeString(673, 11387, 16);
    }

    
    public static string LookupString674()
    {
        return Strings[674] ?? DecodeString(674, 11403, 17);
    }

    
    public static string LookupString675()
    {
        return Strings[675] ?? DecodeString(675, 11420, 9);
    }

    
    public static string LookupString676()
    {
        // 29 positions from 11429; index 677 starts at 11458, which is 11429 + 29.
        return Strings[676] ?? DecodeString(676, 11429, 29);
    }

    
    public static string LookupString677()
    {
        return Strings[677] ?? DecodeString(677, 11458, 10);
    }

    
    public static string LookupString678()
    {
        return Strings[678] ?? DecodeString(678, 11468, 11);
    }

    
    public static string LookupString679()
    {
        return Strings[679] ?? DecodeString(679, 11479, 9);
    }

    
    public static string LookupString680()
    {
        return Strings[680] ?? DecodeString(680, 11488, 11);
    }

    
    public static string LookupString681()
    {
        return Strings[681] ?? DecodeString(681, 11499, 24);
    }

    
    public static string LookupString682()
    {
        return Strings[682] ?? DecodeString(682, 11523, 21);
    }

    
    public static string LookupString683()
    {
        return Strings[683] ?? DecodeString(683, 11544, 16);
    }

    
    public static string LookupString684()
    {
        return Strings[684] ?? DecodeString(684, 11560, 21);
    }

    
    public static string LookupString685()
    {
        return Strings[685] ?? DecodeString(685, 11581, 10);
    }

    
    public static string LookupString686()
    {
        return Strings[686] ?? DecodeString(686, 11591, 21);
    }

    
    public static string LookupString687()
    {
        return Strings[687] ?? DecodeString(687, 11612, 20);
    }

    
    public static string LookupString688()
    {
        return Strings[688] ?? DecodeString(688, 11632, 22);
    }

    
    public static string LookupString689()
    {
        // 9 positions from 11654; 11654 + 9 = 11663 hands over to index 690.
        return Strings[689] ?? DecodeString(689, 11654, 9);
    }

    
    public static string LookupString690()
    {
        return Strings[690] ?? DecodeString(690, 11663, 10);
    }

    
    public static string LookupString691()
    {
        return Strings[691] ?? DecodeString(691, 11673, 12);
    }

    
    public static string LookupString692()
    {
        return Strings[692] ?? DecodeString(692, 11685, 14);
    }

    
    public static string LookupString693()
    {
        return Strings[693] ?? DecodeString(693, 11699, 16);
    }

    
    public static string LookupString694()
    {
        return Strings[694] ?? DecodeString(694, 11715, 20);
    }

    
    public static string LookupString695()
    {
        return Strings[695] ?? DecodeString(695, 11735, 19);
    }

    
    public static string LookupString696()
    {
        return Strings[696] ?? DecodeString(696, 11754, 16);
    }

    
    public static string LookupString697()
    {
        return Strings[697] ?? DecodeString(697, 11770, 26);
    }

    
    public static string LookupString698()
    {
        return Strings[698] ?? DecodeString(698, 11796, 14);
    }

    
    public static string LookupString699()
    {
        // 27 positions from 11810 to 11836; index 700 follows at 11837.
        return Strings[699] ?? DecodeString(699, 11810, 27);
    }

    
    public static string LookupString700()
    {
        // Only 6 positions, 11837 to 11842; index 701 then starts at 11843.
        return Strings[700] ?? DecodeString(700, 11837, 6);
    }

    
    public static string LookupString701()
    {
        return Strings[701] ?? DecodeString(701, 11843, 13);
    }

    
    public static string LookupString702()
    {
        return Strings[702] ?? DecodeString(702, 11856, 11);
    }

    
    public static string LookupString703()
    {
        return Strings[703] ?? DecodeString(703, 11867, 21);
    }

    
    public static string LookupString704()
    {
        return Strings[704] ?? DecodeString(704, 11888, 18);
    }

    
    public static string LookupString705()
    {
        return Strings[705] ?? DecodeString(705, 11906, 19);
    }

    
    public static string LookupString706()
    {
        return Strings[706] ?? DecodeString(706, 11925, 19);
    }

    
    public static string LookupString707()
    {
        return Strings[707] ?? DecodeString(707, 11944, 9);
    }

    
    public static string LookupString708()
    {
        return Strings[708] ?? DecodeString(708, 11953, 23);
    }

    
    public static string LookupString709()
    {
        // 25 positions from 11976; 11976 + 25 = 12001, the start of index 710.
        return Strings[709] ?? DecodeString(709, 11976, 25);
    }

    
    public static string LookupString710()
    {
        return Strings[710] ?? DecodeString(710, 12001, 19);
    }

    
    public static string LookupString711()
    {
        return Strings[711] ?? DecodeString(711, 12020, 9);
    }

    
    public static string LookupString712()
    {
        return Strings[712] ?? DecodeString(712, 12029, 8);
    }

    
    public static string LookupString713()
    {
        return Strings[713] ?? DecodeString(713, 12037, 15);
    }

    
    public static string LookupString714()
    {
        return Strings[714] ?? DecodeString(714, 12052, 13);
    }

    
    public static string LookupString715()
    {
        return Strings[715] ?? DecodeString(715, 12065, 17);
    }

    
    public static string LookupString716()
    {
        return Strings[716] ?? DecodeString(716, 12082, 11);
    }

    
    public static string LookupString717()
    {
        return Strings[717] ?? DecodeString(717, 12093, 10);
    }

    
    public static string LookupString718()
    {
        return Strings[718] ?? DecodeString(718, 12103, 15);
    }

    
    public static string LookupString719()
    {
        return Strings[719] ?? DecodeString(719, 12118, 15);
    }

    
    public static string LookupString720()
    {
        return Strings[720] ?? DecodeString(720, 12133, 12);
    }

    
    public static string LookupString721()
    {
        // 7 positions from 12145 to 12151; index 722 starts at 12152.
        return Strings[721] ?? DecodeString(721, 12145, 7);
    }

    
    public static string LookupString722()
    {
        return Strings[722] ?? DecodeString(722, 12152, 13);
    }

    
    public static string LookupString723()
    {
        return Strings[723] ?? DecodeString(723, 12165, 12);
    }

    
    public static string LookupString724()
    {
        return Strings[724] ?? DecodeString(724, 12177, 9);
    }

    
    public static string LookupString725()
    {
        return Strings[725] ?? DecodeString(725, 12186, 11);
    }

    
    public static string LookupString726()
    {
        // Indices 726 and 727 are both 6 positions long: this one covers 12197 to 12202, and the
        // next starts at 12203.
        return Strings[726] ?? DecodeString(726, 12197, 6);
    }

    
    public static string LookupString727()
    {
        return Strings[727] ?? DecodeString(727, 12203, 6);
    }

    
    public static string LookupString728()
    {
        return Strings[728] ?? DecodeString(728, 12209, 14);
    }

    
    public static string LookupString729()
    {
        // Indices 729 to 731 each take 4 positions, starting at 12223, 12227 and 12231; each start
        // is the previous one plus 4.
        return Strings[729] ?? DecodeString(729, 12223, 4);
    }

    
    public static string LookupString730()
    {
        return Strings[730] ?? DecodeString(730, 12227, 4);
    }

    
    public static string LookupString731()
    {
        // Last of the three 4-position entries; 12231 + 4 = 12235, where the 42-position range of
        // index 732 begins.
        return Strings[731] ?? DecodeString(731, 12231, 4);
    }

    
    public static string LookupString732()
    {
        // 42 positions from 12235, the longest from 386 through 732: 12235 + 42 = 12277, the start
        // of index 733.
        return Strings[732] ?? DecodeString(732, 12235, 42);
    }

    
    public static string LookupString733()
    {
        return Strings[733] ?? DecodeString(733, 12277, 20);
    }

    
    public static string LookupString734()
    {
        // 37 positions from 12297 to 12333; index 735 takes the next 5, from 12334.
        return Strings[734] ?? DecodeString(734, 12297, 37);
    }

    
    public static string LookupString735()
    {
        // 5 positions from 12334; 12334 + 5 = 12339 is the start of index 736.
        return Strings[735] ?? DecodeString(735, 12334, 5);
    }

    
    public static string LookupString736()
    {
        return Strings[736] ?? DecodeString(736, 12339, 18);
    }

    
    public static string LookupString737()
    {
        return Strings[737] ?? DecodeString(737, 12357, 21);
    }

    
    public static string LookupString738()
    {
        return Strings[738] ?? DecodeString(738, 12378, 18);
    }

    
    public static string LookupString739()
    {
        return Strings[739] ?? DecodeString(739, 12396, 15);
    }

    
    public static string LookupString740()
    {
        return Strings[740] ?? DecodeString(740, 12411, 17);
    }

    
    public static string LookupString741()
    {
        return Strings[741] ?? DecodeString(741, 12428, 12);
    }

    
    public static string LookupString742()
    {
        return Strings[742] ?? DecodeString(742, 12440, 16);
    }

    
    public static string LookupString743()
    {
        return Strings[743] ?? DecodeString(743, 12456, 22);
    }

    
    public static string LookupString744()
    {
        // 19 positions from 12478; index 745 begins at 12497.
        return Strings[744] ?? DecodeString(744, 12478, 19);
    }

    
    public static string LookupString745()
    {
        return Strings[745] ?? DecodeString(745, 12497, 20);
    }

    
    public static string LookupString746()
    {
        return Strings[746] ?? DecodeString(746, 12517, 12);
    }

    
    public static string LookupString747()
    {
        return Strings[747] ?? DecodeString(747, 12529, 7);
    }

    
    public static string LookupString748()
    {
        return Strings[748] ?? DecodeString(748, 12536, 24);
    }

    
    public static string LookupString749()
    {
        return Strings[749] ?? DecodeString(749, 12560, 26);
    }

    
    public static string LookupString750()
    {
        // 91 positions, by far the longest range in the table: 12586 + 91 = 12677, where index 751
        // starts. As with the shortest entries, DecodeString is reached only when Strings[750] is
        // null.
        return Strings[750] ?? DecodeString(750, 12586, 91);
    }

    
    public static string LookupString751()
    {
        // 18 positions from 12677, directly after the 91-position range of index 750; index 752
        // starts at 12695.
        return Strings[751] ?? DecodeString(751, 12677, 18);
    }

    
    public static string LookupString752()
    {
        // 46 positions from 12695 to 12740, the second longest in the table; index 753 starts at
        // 12741.
        return Strings[752] ?? DecodeString(752, 12695, 46);
    }

    
    public static string LookupString753()
    {
        // 2 positions, 12741 and 12742, between the 46-position range of index 752 and the
        // 33-position range of index 754.
        return Strings[753] ?? DecodeString(753, 12741, 2);
    }

    
    public static string LookupString754()
    {
        // 33 positions from 12743; 12743 + 33 = 12776, the start of index 755.
        return Strings[754] ?? DecodeString(754, 12743, 33);
    }

    
    public static string LookupString755()
    {
        return Strings[755] ?? DecodeString(755, 12776, 11);
    }

    
    public static string LookupString756()
    {
        return Strings[756] ?? DecodeString(756, 12787, 5);
    }

    
    public static string LookupString757()
    {
        // 8 positions from 12792 to 12799; index 758 starts at 12800.
        return Strings[757] ?? DecodeString(757, 12792, 8);
    }

    
    public static string LookupString758()
    {
        return Strings[758] ?? DecodeString(758, 12800, 9);
    }

    
    public static string LookupString759()
    {
        return Strings[759] ?? DecodeString(759, 12809, 8);
    }

    
    public static string LookupString760()
    {
        // 4 positions from 12817; index 761 follows at 12821.
        return Strings[760] ?? DecodeString(760, 12817, 4);
    }

    
    public static string LookupString761()
    {
        return Strings[761] ?? DecodeString(761, 12821, 6);
    }

    
    public static string LookupString762()
    {
        return Strings[762] ?? DecodeString(762, 12827, 12);
    }

    
    public static string LookupString763()
    {
        return Strings[763] ?? DecodeString(763, 12839, 9);
    }

    
    public static string LookupString764()
    {
        // 2 positions, 12848 and 12849; index 765 then starts at 12850.
        return Strings[764] ?? DecodeString(764, 12848, 2);
    }

    
    public static string LookupString765()
    {
        // 34 positions from 12850, the same length as index 672; 12850 + 34 = 12884 feeds index
        // 766.
        return Strings[765] ?? DecodeString(765, 12850, 34);
    }

    
    public static string LookupString766()
    {
        return Strings[766] ?? DecodeString(766, 12884, 17);
    }

    
    public static string LookupString767()
    {
        return Strings[767] ?? DecodeString(767, 12901, 5);
    }

    
    public static string LookupString768()
    {
        // 36 positions from 12906 to 12941; index 769 takes the next 4, starting at 12942.
        return Strings[768] ?? DecodeString(768, 12906, 36);
    }

    
    public static string LookupString769()
    {
        // 4 positions from 12942; 12942 + 4 = 12946, the start of the last entry, index 770.
        return Strings[769] ?? DecodeString(769, 12942, 4);
    }

    
    public static string LookupString770()
    {
        // Highest index handled here and the end of the span: 16 positions from 12946, so the last
        // position covered is 12961. The span from 6890 to 12961 holds 6072 positions.
        return Strings[770] ?? DecodeString(770, 12946, 16);
    }
}
