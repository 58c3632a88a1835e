/*
 * Registers the G4V25 layout in SensorMap's shared tables through three helpers, called in
 * sequence. AddMemMapItem entries come first: each gives an ID, a byte offset, read or read-write
 * access, a data type, a width, and, for some, a bit index, bounds and a list kind with int codes.
 * AddCloneTestMapItem calls then tie programming-matrix bits, or a LessOrEqual comparison, to the
 * memory IDs they cover. AddCmdMapItem calls last list the commands for this layout, each tagged
 * with a voltage type. The method only adds entries and reads no device data.
 */
namespace BriroMex
{
    public partial class SensorMap
    {
        /// <summary>
        /// Fills SensorMap's tables for this layout, in three groups: memory entries, then clone
        /// tests, then commands. The clone tests name only IDs that appear elsewhere in this
        /// method, except for the LessOrEqual group at the end. Offsets run contiguously: each
        /// entry begins where the previous one's width ends. For example, SERIALNUMBER starts at 5
        /// with width 4, so the next byte entry is at 9. Keep this chain intact when inserting or
        /// widening an entry, or later offsets will overlap.
        /// </summary>
        private void InitG4V25MemoryMap()
        {
            AddMemMapItem(BralaVex.EMemoryID.MODELSTRING, 2, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBYTE, 1, 0, 0, 0, BralaVex.EListType.ECONST, new int[] {
				 1075
				,1149
				,1152
				,1156
				,1157
				,1158
				,1159
				,1161
				,1162
				});

            AddMemMapItem(BralaVex.EMemoryID.DEVICETYPE, 2, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBYTE, 1, 0, 0, 0, BralaVex.EListType.None, new int[] { 1141, 1151, 1154 });
            // HDWREV and SWREV are single read-only bytes at 3 and 4, so the four-byte serial
            // number begins at 5 and ends at 8.
            AddMemMapItem(BralaVex.EMemoryID.HDWREV, 3, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBYTE, 1);
            AddMemMapItem(BralaVex.EMemoryID.SWREV, 4, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBYTE, 1);
            // The upper bound 4294967295 is 2^32 − 1, the largest unsigned value a four-byte field
            // holds. The L suffix makes the literal a long, because the value is above
            // int.MaxValue (2147483647).
            AddMemMapItem(BralaVex.EMemoryID.SERIALNUMBER, 5, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EINT, 4, 0, 0, 4294967295L, BralaVex.EListType.ERang);

            // Byte 9 is split into eight read-write bit entries that share the offset. The sixth
            // argument (0 to 7) picks the bit, so TYPEFLAG1RST3 is bit 3 of byte 9. Each bit entry
            // has a width of 1 and a two-code ECONST array.
            AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG1RST0, 9, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 0, 0, 0, BralaVex.EListType.ECONST, new int[] { 1014, 1090 });
            AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG1RST1, 9, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 1, 0, 0, BralaVex.EListType.ECONST, new int[] { 1016, 1106 });
            AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG1RST2, 9, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 2, 0, 0, BralaVex.EListType.ECONST, new int[] { 1028, 1103 });
            AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG1RST3, 9, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 3, 0, 0, BralaVex.EListType.ECONST, new int[] { 1008, 1082 });
            AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG1RST4, 9, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 4, 0, 0, BralaVex.EListType.ECONST, new int[] { 1022, 1097 });
            AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG1RST5, 9, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 5, 0, 0, BralaVex.EListType.ECONST, new int[] { 1004, 1078 });
            AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG1RST6, 9, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 6, 0, 0, BralaVex.EListType.ECONST, new int[] { 1020, 1095 });
            AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG1RST7, 9, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 7, 0, 0, BralaVex.EListType.ECONST, new int[] { 1067, 1143 });

            // Byte 10 mirrors byte 9 bit for bit, with TYPEFLAG2 names and their own code pairs.
            AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG2RST0, 10, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 0, 0, 0, BralaVex.EListType.ECONST, new int[] { 1047, 1123 });
            AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG2RST1, 10, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 1, 0, 0, BralaVex.EListType.ECONST, new int[] { 1049, 1138 });
            AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG2RST2, 10, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 2, 0, 0, BralaVex.EListType.ECONST, new int[] { 1061, 1135 });
            AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG2RST3, 10, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 3, 0, 0, BralaVex.EListType.ECONST, new int[] { 1041, 1115 });
            AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG2RST4, 10, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 4, 0, 0, BralaVex.EListType.ECONST, new int[] { 1055, 1129 });
            AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG2RST5, 10, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 5, 0, 0, BralaVex.EListType.ECONST, new int[] { 1037, 1111 });
            AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG2RST6, 10, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 6, 0, 0, BralaVex.EListType.ECONST, new int[] { 1053, 1127 });
            AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG2RST7, 10, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 7, 0, 0, BralaVex.EListType.ECONST, new int[] { 1067, 1143 });

            // Bytes 11 and 12 use only bits 0 and 1. The name suffix is one higher than the bit
            // index: RST1 is bit 0 and RST2 is bit 1. Every one of these four arrays starts with
            // 1000.
            AddMemMapItem(BralaVex.EMemoryID.SENSETYPEFLAG1RST1, 11, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 0, 0, 0, BralaVex.EListType.ECONST, new int[] { 1000, 1089 });
            AddMemMapItem(BralaVex.EMemoryID.SENSETYPEFLAG1RST2, 11, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 1, 0, 0, BralaVex.EListType.ECONST, new int[] { 1000, 1088 });
            AddMemMapItem(BralaVex.EMemoryID.SENSETYPEFLAG2RST1, 12, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 0, 0, 0, BralaVex.EListType.ECONST, new int[] { 1000, 1122 });
            AddMemMapItem(BralaVex.EMemoryID.SENSETYPEFLAG2RST2, 12, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 1, 0, 0, BralaVex.EListType.ECONST, new int[] { 1000, 1121 });

            // Byte 13 registers bits 0 through 6 only; bit 7 of this byte has no entry. Bits 0 to
            // 3 here are the ones grouped under PRGMATRIXBIT13 in the clone tests.
            AddMemMapItem(BralaVex.EMemoryID.TIMEFLAG1RST0, 13, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 0, 0, 0, BralaVex.EListType.ECONST, new int[] { 1032, 1107 });
            AddMemMapItem(BralaVex.EMemoryID.TIMEFLAG1RST1, 13, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 1, 0, 0, BralaVex.EListType.ECONST, new int[] { 1010, 1084 });
            AddMemMapItem(BralaVex.EMemoryID.TIMEFLAG1RST2, 13, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 2, 0, 0, BralaVex.EListType.ECONST, new int[] { 1011, 1085 });
            AddMemMapItem(BralaVex.EMemoryID.TIMEFLAG1RST3, 13, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 3, 0, 0, BralaVex.EListType.ECONST, new int[] { 1009, 1083 });
            AddMemMapItem(BralaVex.EMemoryID.TIMEFLAG1RST4, 13, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 4, 0, 0, BralaVex.EListType.ECONST, new int[] { 1030, 1105 });
            AddMemMapItem(BralaVex.EMemoryID.TIMEFLAG1RST5, 13, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 5, 0, 0, BralaVex.EListType.ECONST, new int[] { 1026, 1101 });
            AddMemMapItem(BralaVex.EMemoryID.TIMEFLAG1RST6, 13, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 6, 0, 0, BralaVex.EListType.ECONST, new int[] { 1033, 1108 });

            // Byte 14 repeats the byte 13 pattern (bits 0 to 6) with the TIMEFLAG2 IDs. Its bits 0
            // to 3 are grouped under PRGMATRIXBIT14.
            AddMemMapItem(BralaVex.EMemoryID.TIMEFLAG2RST0, 14, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 0, 0, 0, BralaVex.EListType.ECONST, new int[] { 1064, 1139 });
            AddMemMapItem(BralaVex.EMemoryID.TIMEFLAG2RST1, 14, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 1, 0, 0, BralaVex.EListType.ECONST, new int[] { 1042, 1116 });
            AddMemMapItem(BralaVex.EMemoryID.TIMEFLAG2RST2, 14, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 2, 0, 0, BralaVex.EListType.ECONST, new int[] { 1044, 1118 });
            AddMemMapItem(BralaVex.EMemoryID.TIMEFLAG2RST3, 14, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 3, 0, 0, BralaVex.EListType.ECONST, new int[] { 1043, 1117 });
            AddMemMapItem(BralaVex.EMemoryID.TIMEFLAG2RST4, 14, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 4, 0, 0, BralaVex.EListType.ECONST, new int[] { 1063, 1137 });
            AddMemMapItem(BralaVex.EMemoryID.TIMEFLAG2RST5, 14, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 5, 0, 0, BralaVex.EListType.ECONST, new int[] { 1059, 1133 });
            AddMemMapItem(BralaVex.EMemoryID.TIMEFLAG2RST6, 14, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBIT, 1, 6, 0, 0, BralaVex.EListType.ECONST, new int[] { 1065, 1140 });

            // From 15 to 26, six two-byte integers sit at odd offsets: 15, 17, 19, 21, 23, 25.
            // Each is bounded by 65535, which is 2^16 − 1, the two-byte maximum. The four operate
            // and release values are read-write. MAXRANGEOP and MAXRANGEREL are read-only, and the
            // LessOrEqual clone tests at the end compare against them.
            AddMemMapItem(BralaVex.EMemoryID.OPRANGE1RST, 15, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2, 0, 0, 65535, BralaVex.EListType.ERang);
            AddMemMapItem(BralaVex.EMemoryID.RELRANGE1RST, 17, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2, 0, 0, 65535, BralaVex.EListType.ERang);
            AddMemMapItem(BralaVex.EMemoryID.OPRANGE2RST, 19, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2, 0, 0, 65535, BralaVex.EListType.ERang);
            AddMemMapItem(BralaVex.EMemoryID.RELRANGE2RST, 21, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2, 0, 0, 65535, BralaVex.EListType.ERang);
            AddMemMapItem(BralaVex.EMemoryID.MAXRANGEOP, 23, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EINT, 2, 0, 0, 65535, BralaVex.EListType.ERang);
            AddMemMapItem(BralaVex.EMemoryID.MAXRANGEREL, 25, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EINT, 2, 0, 0, 65535, BralaVex.EListType.ERang);
            // These six count fields, at 27 through 37, pass only five arguments. Their bit index,
            // bounds and list kind therefore come from the defaults or overload of AddMemMapItem,
            // not from values given here.
            AddMemMapItem(BralaVex.EMemoryID.TURNONCOUNTSRST, 27, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2);
            AddMemMapItem(BralaVex.EMemoryID.TURNOFFCOUNTSRST, 29, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2);
            AddMemMapItem(BralaVex.EMemoryID.TURNONCOUNTS2RST, 31, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2);
            AddMemMapItem(BralaVex.EMemoryID.TURNOFFCOUNTS2RST, 33, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2);
            AddMemMapItem(BralaVex.EMemoryID.MAXOPERATECOUNTSRST, 35, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2);
            AddMemMapItem(BralaVex.EMemoryID.MAXRELEASECOUNTSRST, 37, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2);
            // This read-only entry gives 65535 as its bound but EListType.None as its list kind,
            // unlike the ERang entries above. It ends at 40, so the one-byte diagnostic flag
            // follows at 41.
            AddMemMapItem(BralaVex.EMemoryID.MAXALLOWABLERANGERST, 39, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EINT, 2, 0, 0, 65535, BralaVex.EListType.None);
            // The diagnostic flag is one byte at 41. The counts item after it therefore starts at
            // 42, which breaks the odd-address pattern of the two-byte values; it is one byte,
            // since the mask follows at 43.
            AddMemMapItem(BralaVex.EMemoryID.DIAGNOSTICFLAGRST, 41, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBYTE, 1);
            AddMemMapItem(BralaVex.EMemoryID.TOOCLOSECOUNTSRST, 42, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 1);
            // A one-byte read-write field with four ECONST codes. PRGMATRIXBIT23 is tied to it
            // alone in the clone tests.
            AddMemMapItem(BralaVex.EMemoryID.COUNTBUFFERMASKRST, 43, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBYTE, 1, 0, 0, 0, BralaVex.EListType.ECONST, new int[] { 1072, 1147, 1155, 1160 });
            AddMemMapItem(BralaVex.EMemoryID.COUNTMODERST, 44, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBYTE, 1);
            // Eight more two-byte ERang values occupy 45 through 60, bounded by 65535. They are
            // the channel 1 and 2 delay times and the over-speed and under-speed limits. The clone
            // tests group the delays under bits 13 and 14, and the speed limits under bits 15 and
            // 16.
            AddMemMapItem(BralaVex.EMemoryID.DELAYONTIME1RST, 45, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2, 0, 0, 65535, BralaVex.EListType.ERang);
            AddMemMapItem(BralaVex.EMemoryID.DELAYOFFTIME1RST, 47, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2, 0, 0, 65535, BralaVex.EListType.ERang);
            AddMemMapItem(BralaVex.EMemoryID.DELAYONTIME2RST, 49, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2, 0, 0, 65535, BralaVex.EListType.ERang);
            AddMemMapItem(BralaVex.EMemoryID.DELAYOFFTIME2RST, 51, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2, 0, 0, 65535, BralaVex.EListType.ERang);
            AddMemMapItem(BralaVex.EMemoryID.OVERSPEEDLIMIT1RST, 53, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2, 0, 0, 65535, BralaVex.EListType.ERang);
            AddMemMapItem(BralaVex.EMemoryID.UNDERSPEEDLIMIT1RST, 55, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2, 0, 0, 65535, BralaVex.EListType.ERang);
            AddMemMapItem(BralaVex.EMemoryID.OVERSPEEDLIMIT2RST, 57, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2, 0, 0, 65535, BralaVex.EListType.ERang);
            AddMemMapItem(BralaVex.EMemoryID.UNDERSPEEDLIMIT2RST, 59, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2, 0, 0, 65535, BralaVex.EListType.ERang);
            // The thermal fields at 61 and 63 take the short argument list, with no bounds or list
            // kind.
            AddMemMapItem(BralaVex.EMemoryID.LOWTHERMRST, 61, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2);
            AddMemMapItem(BralaVex.EMemoryID.HIGHTHERMRST, 63, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2);
            // A four-byte EFLOAT at 65 takes 65 through 68, so MAXSENSORCOUNTSRST begins at 69.
            AddMemMapItem(BralaVex.EMemoryID.CLONINGFACTORRST, 65, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EFLOAT, 4);
            AddMemMapItem(BralaVex.EMemoryID.MAXSENSORCOUNTSRST, 69, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 2);
            // The bound 255 is 2^8 − 1, the one-byte maximum. This is the only ECONST entry in the
            // method that passes a nonzero bound alongside its code array.
            AddMemMapItem(BralaVex.EMemoryID.SENSEMODEFLAGMASKRST, 71, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBYTE, 1, 0, 0, 255, BralaVex.EListType.ECONST, new int[] { 1071, 1150, 1153 });
            AddMemMapItem(BralaVex.EMemoryID.PASSWORDLENGTHRST, 72, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBYTE, 1);
            // PRGMATRIX is read as one six-byte ELONG over 73 through 78, which is why DATETIME
            // starts at 79. The 48 bit entries below address the same six bytes one bit at a time.
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIX, 73, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.ELONG, 6);

            // The matrix bits count from the last byte backwards. Bit n lives in byte 78 − n/8
            // (integer division), at bit index n % 8. For example, bit 21 gives 78 − 2 = 76 and 21
            // % 8 = 5, which matches PRGMATRIXBIT21 at offset 76, bit 5. Bits 0 to 7 are therefore
            // in byte 78, the highest byte of the block.
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT0, 78, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 0, 0, 0, BralaVex.EListType.ECONST, new int[] { 1073, 1146 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT1, 78, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 1, 0, 0, BralaVex.EListType.ECONST, new int[] { 1015, 1091 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT2, 78, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 2, 0, 0, BralaVex.EListType.ECONST, new int[] { 1048, 1124 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT3, 78, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 3, 0, 0, BralaVex.EListType.ECONST, new int[] { 1005, 1079 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT4, 78, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 4, 0, 0, BralaVex.EListType.ECONST, new int[] { 1038, 1112 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT5, 78, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 5, 0, 0, BralaVex.EListType.ECONST, new int[] { 1025, 1100 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT6, 78, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 6, 0, 0, BralaVex.EListType.ECONST, new int[] { 1058, 1132 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT7, 78, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 7, 0, 0, BralaVex.EListType.ECONST, new int[] { 1069, 1142 });

            // Bits 8 to 15 sit in byte 77, one byte below bits 0 to 7, still indexed 0 to 7 from
            // the low bit.
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT8, 77, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 0, 0, 0, BralaVex.EListType.ECONST, new int[] { 1018, 1093 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT9, 77, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 1, 0, 0, BralaVex.EListType.ECONST, new int[] { 1051, 1126 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT10, 77, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 2, 0, 0, BralaVex.EListType.ECONST, new int[] { 1006, 1080 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT11, 77, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 3, 0, 0, BralaVex.EListType.ECONST, new int[] { 1039, 1113 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT12, 77, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 4, 0, 0, BralaVex.EListType.ECONST, new int[] { 1074, 1148 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT13, 77, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 5, 0, 0, BralaVex.EListType.ECONST, new int[] { 1024, 1099 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT14, 77, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 6, 0, 0, BralaVex.EListType.ECONST, new int[] { 1057, 1131 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT15, 77, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 7, 0, 0, BralaVex.EListType.ECONST, new int[] { 1029, 1104 });

            // Bits 16 to 23 sit in byte 76.
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT16, 76, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 0, 0, 0, BralaVex.EListType.ECONST, new int[] { 1062, 1136 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT17, 76, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 1, 0, 0, BralaVex.EListType.ECONST, new int[] { 1017, 1092 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT18, 76, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 2, 0, 0, BralaVex.EListType.ECONST, new int[] { 1050, 1125 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT19, 76, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 3, 0, 0, BralaVex.EListType.ECONST, new int[] { 1012, 1086 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT20, 76, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 4, 0, 0, BralaVex.EListType.ECONST, new int[] { 1045, 1119 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT21, 76, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 5, 0, 0, BralaVex.EListType.ECONST, new int[] { 1001, 1076 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT22, 76, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 6, 0, 0, BralaVex.EListType.ECONST, new int[] { 1034, 1109 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT23, 76, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 7, 0, 0, BralaVex.EListType.ECONST, new int[] { 1070, 1145 });

            // Bits 24 to 31 sit in byte 75. From bit 30 onward, every matrix bit carries the same
            // code pair, {1068, 1144}, instead of a pair of its own.
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT24, 75, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 0, 0, 0, BralaVex.EListType.ECONST, new int[] { 1002, 1077 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT25, 75, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 1, 0, 0, BralaVex.EListType.ECONST, new int[] { 1035, 1110 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT26, 75, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 2, 0, 0, BralaVex.EListType.ECONST, new int[] { 1027, 1102 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT27, 75, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 3, 0, 0, BralaVex.EListType.ECONST, new int[] { 1060, 1134 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT28, 75, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 4, 0, 0, BralaVex.EListType.ECONST, new int[] { 1013, 1087 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT29, 75, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 5, 0, 0, BralaVex.EListType.ECONST, new int[] { 1046, 1120 });
            // Bit 30 is the first entry to use the shared {1068, 1144} pair. Bits 31 through 47
            // repeat it unchanged.
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT30, 75, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 6, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT31, 75, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 7, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });

            // Bits 32 to 39 sit in byte 74, all with the shared pair.
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT32, 74, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 0, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT33, 74, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 1, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT34, 74, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 2, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT35, 74, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 3, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT36, 74, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 4, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT37, 74, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 5, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT38, 74, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 6, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT39, 74, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 7, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });

            // Bits 40 to 47 sit in byte 73, the first byte of PRGMATRIX, again with the shared
            // pair. Bit 47 is index 7 of byte 73 and is the highest bit of the matrix in this
            // numbering.
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT40, 73, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 0, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT41, 73, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 1, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT42, 73, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 2, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT43, 73, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 3, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT44, 73, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 4, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT45, 73, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 5, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT46, 73, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 6, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });
            AddMemMapItem(BralaVex.EMemoryID.PRGMATRIXBIT47, 73, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 7, 0, 0, BralaVex.EListType.ECONST, new int[] { 1068, 1144 });

            // DATETIME takes four bytes at 79 through 82 as EDATE. PROGRAMMERSN then takes four
            // bytes at 83 through 86, the highest offset registered here.
            AddMemMapItem(BralaVex.EMemoryID.DATETIME, 79, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EDATE, 4);
            AddMemMapItem(BralaVex.EMemoryID.PROGRAMMERSN, 83, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EINT, 4);
            // These four read-only entries all sit at offset 0 with width 1. They differ only in
            // their ID and in the seventh argument (80, 40, 10, 2). Each is marked ECONST but
            // passes no code array, and the other table entries leave offset 0 to them.
            AddMemMapItem(BralaVex.EMemoryID.OPERFREQSPD1, 0, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBYTE, 1, 0, 80, 0, BralaVex.EListType.ECONST);
            AddMemMapItem(BralaVex.EMemoryID.OPERFREQSPD2, 0, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBYTE, 1, 0, 40, 0, BralaVex.EListType.ECONST);
            AddMemMapItem(BralaVex.EMemoryID.OPERFREQSPD3, 0, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBYTE, 1, 0, 10, 0, BralaVex.EListType.ECONST);
            AddMemMapItem(BralaVex.EMemoryID.OPERFREQSPD4, 0, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBYTE, 1, 0, 2, 0, BralaVex.EListType.ECONST);

            // In the two-argument form, each call pairs one matrix bit with the memory IDs it
            // groups. Bits 1 to 6 alternate between channels: bits 1, 3 and 5 take TYPEFLAG1 bits
            // 0, 6 and 2, and bits 2, 4 and 6 take the matching TYPEFLAG2 bits. Matrix bits with
            // no call here, such as 0, 7, 12, 21 and 22 and everything from 24 up, get no
            // clone-test entry from this method.
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT1, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.TYPEFLAG1RST0 });
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT2, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.TYPEFLAG2RST0 });
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT3, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.TYPEFLAG1RST6 });
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT4, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.TYPEFLAG2RST6 });
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT5, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.TYPEFLAG1RST2 });
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT6, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.TYPEFLAG2RST2 });
            // Bits 8 through 11 each name an operate and release range pair. Bit 8 covers channel
            // 1. Bits 9, 10 and 11 all cover the channel 2 pair, and bit 10 adds TYPEFLAG2RST3 as
            // a third ID.
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT8, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.OPRANGE1RST, BralaVex.EMemoryID.RELRANGE1RST });
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT9, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.OPRANGE2RST, BralaVex.EMemoryID.RELRANGE2RST });
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT10, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.TYPEFLAG2RST3, BralaVex.EMemoryID.OPRANGE2RST, BralaVex.EMemoryID.RELRANGE2RST });
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT11, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.OPRANGE2RST, BralaVex.EMemoryID.RELRANGE2RST });
            // Bits 13 and 14 each group four time-flag bits (indexes 0 to 3 of bytes 13 and 14)
            // with the delay-on and delay-off values for the same channel.
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT13, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.TIMEFLAG1RST0, BralaVex.EMemoryID.TIMEFLAG1RST1, BralaVex.EMemoryID.TIMEFLAG1RST2, BralaVex.EMemoryID.TIMEFLAG1RST3, BralaVex.EMemoryID.DELAYONTIME1RST, BralaVex.EMemoryID.DELAYOFFTIME1RST });
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT14, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.TIMEFLAG2RST0, BralaVex.EMemoryID.TIMEFLAG2RST1, BralaVex.EMemoryID.TIMEFLAG2RST2, BralaVex.EMemoryID.TIMEFLAG2RST3, BralaVex.EMemoryID.DELAYONTIME2RST, BralaVex.EMemoryID.DELAYOFFTIME2RST });
            // Bits 15 and 16 group the over-speed and under-speed limits for channels 1 and 2
            // respectively.
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT15, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.OVERSPEEDLIMIT1RST, BralaVex.EMemoryID.UNDERSPEEDLIMIT1RST });
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT16, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.OVERSPEEDLIMIT2RST, BralaVex.EMemoryID.UNDERSPEEDLIMIT2RST });
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT17, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.SENSETYPEFLAG1RST1 });
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT18, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.SENSETYPEFLAG1RST2 });
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT19, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.SENSETYPEFLAG2RST1 });
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT20, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.SENSETYPEFLAG2RST2 });
            AddCloneTestMapItem(BralaVex.EMemoryID.PRGMATRIXBIT23, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.COUNTBUFFERMASKRST });
            // The three-argument overload attaches a LessOrEqual test between a value and a limit.
            // Its first ID is OPRANGE1, RELRANGE1, OPRANGE2 or RELRANGE2, without the RST suffix.
            // Only the RST-suffixed IDs receive memory entries in this method. The limits are the
            // read-only MAXRANGEOP and MAXRANGEREL at 23 and 25. Operate values are checked
            // against MAXRANGEOP and release values against MAXRANGEREL, on both channels.
            AddCloneTestMapItem(BralaVex.ETestType.LessOrEqual, BralaVex.EMemoryID.OPRANGE1, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.MAXRANGEOP });
            AddCloneTestMapItem(BralaVex.ETestType.LessOrEqual, BralaVex.EMemoryID.RELRANGE1, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.MAXRANGEREL });
            AddCloneTestMapItem(BralaVex.ETestType.LessOrEqual, BralaVex.EMemoryID.OPRANGE2, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.MAXRANGEOP });
            AddCloneTestMapItem(BralaVex.ETestType.LessOrEqual, BralaVex.EMemoryID.RELRANGE2, new BralaVex.EMemoryID[] { BralaVex.EMemoryID.MAXRANGEREL });

            // Twenty-eight commands are registered. All but two are tagged ACDC; SetSetSinkingNPN
            // and EnableAutoConfig are DC.
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.QueryEETableSize);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetSensorFast);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetSensorMedium);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetSensorSlow);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.BlockRD);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.BlockWR);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.TeachAuto);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.CH1NormallyOpen);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.CH1NormallyClosed);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.DumpDiag);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.GetEEPROMByte);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.GetSensorTemp);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.PutEEPROMByte);
            AddCmdMapItem(BralaVex.EVoltageType.DC, BralaVex.ESensorCMD.SetSetSinkingNPN);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetOperate1);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetPNPOrPLC);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetMaximumRange);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetRelease1);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetThruBeamOn);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetThruBeamOff);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.QueryTypeFlags);
            // The second DC-only command. The commands from here to the end of the method are
            // tagged ACDC.
            AddCmdMapItem(BralaVex.EVoltageType.DC, BralaVex.ESensorCMD.EnableAutoConfig);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.QueryLSBOfCounts);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.QueryLSBOfThermister);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.Query);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetOperateWH1);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.Flash);
            AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SaveTypeFlagToEEPROM);
        }
    }
}
