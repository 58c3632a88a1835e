/*
 * Fills three SensorMap tables for the G4V26 layout from constants alone: memory-map entries
 * through AddMemMapItem, links between memory IDs through AddCloneTestMapItem, and
 * command-to-voltage-type pairs through AddCmdMapItem. The aliases let these calls name the
 * BralaVex enums without qualification. Memory entries are registered first. The test links come
 * next and name memory IDs, many of them registered just above. The command list comes last.
 * Nothing here branches or reads input, so the resulting tables depend only on the values and
 * order of the calls written below.
 */
using EMemoryID = global::BralaVex.EMemoryID;
using EReadWrite = global::BralaVex.EReadWrite;
using EMemoryType = global::BralaVex.EMemoryType;
using EListType = global::BralaVex.EListType;
using ETestType = global::BralaVex.ETestType;
using EVoltageType = global::BralaVex.EVoltageType;
using ESensorCMD = global::BralaVex.ESensorCMD;

namespace BriroMex
{
    public partial class SensorMap
    {
        /// <summary>
        /// Makes one registration call per entry in a fixed sequence with no branching or checks,
        /// so calling it a second time would issue every registration again; how a repeated ID is
        /// handled is up to the Add helpers.
        /// </summary>
        private void InitG4V26MemoryMap()
        {
            // Across this list the short argument acts as a byte offset: each multi-byte entry
            // starts where the one before it ends. For example, SERIALNUMBER at 5 with byte count
            // 4 ends before MAXRANGEOP at 9, whose count of 2 places MAXRANGEREL at 11 and
            // PRGMATRIX at 13. REQSWV and the ECONST entries at the end all use offset 0.
            AddMemMapItem(EMemoryID.REQSWV, (short)0, EReadWrite.eRD, EMemoryType.EBYTE, (byte)1, (byte)0, 0L, 0L, EListType.None, new int[0]);
            // SWVER and SENSEID both sit at offset 2 as one-byte reads, so they expose the same
            // byte; they differ in list type (EList here, None for SENSEID) and in the int arrays
            // passed with them.
            AddMemMapItem(EMemoryID.SWVER, (short)2, EReadWrite.eRD, EMemoryType.EBYTE, (byte)1, (byte)0, 0L, 0L, EListType.EList, new int[9] { 1075, 1149, 1152, 1156, 1157, 1158, 1159, 1161, 1162 });
            AddMemMapItem(EMemoryID.SENSEID, (short)2, EReadWrite.eRD, EMemoryType.EBYTE, (byte)1, (byte)0, 0L, 0L, EListType.None, new int[3] { 1141, 1151, 1154 });
            // HDWREV and SWREV take the single bytes 3 and 4, filling the space between offset 2
            // and the four-byte serial number at 5.
            AddMemMapItem(EMemoryID.HDWREV, (short)3, EReadWrite.eRD, EMemoryType.EBYTE, (byte)1, (byte)0, 0L, 0L, EListType.None, new int[0]);
            AddMemMapItem(EMemoryID.SWREV, (short)4, EReadWrite.eRD, EMemoryType.EBYTE, (byte)1, (byte)0, 0L, 0L, EListType.None, new int[0]);
            // ERang entries put a lower and an upper bound in the two long arguments, and the
            // upper bound matches the byte count: four bytes give 2^32 − 1 = 4294967295, and two
            // bytes give 2^16 − 1 = 65535. Entries with list type None leave both bounds at zero.
            AddMemMapItem(EMemoryID.SERIALNUMBER, (short)5, EReadWrite.eRD, EMemoryType.EINT, (byte)4, (byte)0, 0L, 4294967295L, EListType.ERang, new int[0]);
            // MAXRANGEOP and MAXRANGEREL are the targets of the ERang links near the end of the
            // clone-test section, where each OPRANGE or RELRANGE reset entry is tied to one of
            // them.
            AddMemMapItem(EMemoryID.MAXRANGEOP, (short)9, EReadWrite.eRD, EMemoryType.EINT, (byte)2, (byte)0, 0L, 65535L, EListType.ERang, new int[0]);
            AddMemMapItem(EMemoryID.MAXRANGEREL, (short)11, EReadWrite.eRD, EMemoryType.EINT, (byte)2, (byte)0, 0L, 65535L, EListType.ERang, new int[0]);
            // PRGMATRIX spans six bytes, 13 through 18, and the EBIT entries that follow address
            // single bits inside those same bytes, so the matrix and the per-bit entries give two
            // views of one region.
            AddMemMapItem(EMemoryID.PRGMATRIX, (short)13, EReadWrite.eRD, EMemoryType.ELONG, (byte)6, (byte)0, 0L, 0L, EListType.None, new int[0]);
            // Each numbered set packs four flags into half a byte, always in the order DELAYON,
            // DELAYOFF, OVERSPEED, UNDERSPEED. Odd-numbered sets use bits 0–3 and even-numbered
            // sets use bits 4–7, and each following pair of sets moves one byte lower. Set n lives
            // in byte 18 − (n − 1) / 2 with integer division: set 5 gives 18 − 2 = 16, which
            // matches DELAYONTIME5 at bit 0 of byte 16.
            AddMemMapItem(EMemoryID.DELAYONTIME1, (short)18, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)0, 0L, 0L, EListType.EList, new int[2] { 1073, 1146 });
            // Every EBIT entry passes byte count 1 and puts its bit position in the sixth
            // argument; this value varies only for EBIT entries, and all other types pass 0 there.
            AddMemMapItem(EMemoryID.DELAYOFFTIME1, (short)18, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)1, 0L, 0L, EListType.EList, new int[2] { 1015, 1091 });
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT1, (short)18, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)2, 0L, 0L, EListType.EList, new int[2] { 1048, 1124 });
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT1, (short)18, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)3, 0L, 0L, EListType.EList, new int[2] { 1005, 1079 });
            AddMemMapItem(EMemoryID.DELAYONTIME2, (short)18, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)4, 0L, 0L, EListType.EList, new int[2] { 1038, 1112 });
            AddMemMapItem(EMemoryID.DELAYOFFTIME2, (short)18, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)5, 0L, 0L, EListType.EList, new int[2] { 1025, 1100 });
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT2, (short)18, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)6, 0L, 0L, EListType.EList, new int[2] { 1058, 1132 });
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT2, (short)18, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)7, 0L, 0L, EListType.EList, new int[2] { 1069, 1142 });
            // Byte 17 holds sets 3 and 4, with the same low-nibble and high-nibble split as byte
            // 18.
            AddMemMapItem(EMemoryID.DELAYONTIME3, (short)17, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)0, 0L, 0L, EListType.EList, new int[2] { 1018, 1093 });
            AddMemMapItem(EMemoryID.DELAYOFFTIME3, (short)17, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)1, 0L, 0L, EListType.EList, new int[2] { 1051, 1126 });
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT3, (short)17, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)2, 0L, 0L, EListType.EList, new int[2] { 1006, 1080 });
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT3, (short)17, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)3, 0L, 0L, EListType.EList, new int[2] { 1039, 1113 });
            AddMemMapItem(EMemoryID.DELAYONTIME4, (short)17, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)4, 0L, 0L, EListType.EList, new int[2] { 1074, 1148 });
            AddMemMapItem(EMemoryID.DELAYOFFTIME4, (short)17, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)5, 0L, 0L, EListType.EList, new int[2] { 1024, 1099 });
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT4, (short)17, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)6, 0L, 0L, EListType.EList, new int[2] { 1057, 1131 });
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT4, (short)17, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)7, 0L, 0L, EListType.EList, new int[2] { 1029, 1104 });
            // Byte 16 holds sets 5 and 6.
            AddMemMapItem(EMemoryID.DELAYONTIME5, (short)16, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)0, 0L, 0L, EListType.EList, new int[2] { 1062, 1136 });
            AddMemMapItem(EMemoryID.DELAYOFFTIME5, (short)16, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)1, 0L, 0L, EListType.EList, new int[2] { 1017, 1092 });
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT5, (short)16, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)2, 0L, 0L, EListType.EList, new int[2] { 1050, 1125 });
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT5, (short)16, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)3, 0L, 0L, EListType.EList, new int[2] { 1012, 1086 });
            AddMemMapItem(EMemoryID.DELAYONTIME6, (short)16, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)4, 0L, 0L, EListType.EList, new int[2] { 1045, 1119 });
            AddMemMapItem(EMemoryID.DELAYOFFTIME6, (short)16, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)5, 0L, 0L, EListType.EList, new int[2] { 1001, 1076 });
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT6, (short)16, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)6, 0L, 0L, EListType.EList, new int[2] { 1034, 1109 });
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT6, (short)16, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)7, 0L, 0L, EListType.EList, new int[2] { 1070, 1145 });
            // Byte 15 holds sets 7 and 8; bits 6 and 7 of this byte close set 8.
            AddMemMapItem(EMemoryID.DELAYONTIME7, (short)15, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)0, 0L, 0L, EListType.EList, new int[2] { 1002, 1077 });
            AddMemMapItem(EMemoryID.DELAYOFFTIME7, (short)15, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)1, 0L, 0L, EListType.EList, new int[2] { 1035, 1110 });
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT7, (short)15, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)2, 0L, 0L, EListType.EList, new int[2] { 1027, 1102 });
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT7, (short)15, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)3, 0L, 0L, EListType.EList, new int[2] { 1060, 1134 });
            AddMemMapItem(EMemoryID.DELAYONTIME8, (short)15, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)4, 0L, 0L, EListType.EList, new int[2] { 1013, 1087 });
            AddMemMapItem(EMemoryID.DELAYOFFTIME8, (short)15, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)5, 0L, 0L, EListType.EList, new int[2] { 1046, 1120 });
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT8, (short)15, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)6, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT8, (short)15, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)7, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            // Byte 14 holds sets 9 and 10.
            AddMemMapItem(EMemoryID.DELAYONTIME9, (short)14, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)0, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            AddMemMapItem(EMemoryID.DELAYOFFTIME9, (short)14, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)1, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT9, (short)14, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)2, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT9, (short)14, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)3, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            AddMemMapItem(EMemoryID.DELAYONTIME10, (short)14, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)4, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            AddMemMapItem(EMemoryID.DELAYOFFTIME10, (short)14, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)5, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT10, (short)14, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)6, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT10, (short)14, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)7, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            // Byte 13 is the first byte of the PRGMATRIX span. It holds sets 11 and 12, the last
            // entries of the read-only bit block.
            AddMemMapItem(EMemoryID.DELAYONTIME11, (short)13, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)0, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            AddMemMapItem(EMemoryID.DELAYOFFTIME11, (short)13, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)1, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT11, (short)13, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)2, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT11, (short)13, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)3, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            AddMemMapItem(EMemoryID.DELAYONTIME12, (short)13, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)4, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            AddMemMapItem(EMemoryID.DELAYOFFTIME12, (short)13, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)5, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT12, (short)13, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)6, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT12, (short)13, EReadWrite.eRD, EMemoryType.EBIT, (byte)1, (byte)7, 0L, 0L, EListType.EList, new int[2] { 1068, 1144 });
            // From here through PASSWORDLENGTHRST every entry is eRW; all entries before this
            // point, and the ECONST entries after it, are eRD. DATETIME is a four-byte EDATE
            // covering 19–22, immediately after the bit block that ends at 18.
            AddMemMapItem(EMemoryID.DATETIME, (short)19, EReadWrite.eRW, EMemoryType.EDATE, (byte)4, (byte)0, 0L, 0L, EListType.None, new int[0]);
            // TURNONCOUNTSINWARD takes the single byte at 23, and PROGRAMMERSN takes 24–27. The
            // next entry jumps to 40, so offsets 28–39 have no entry in this table.
            AddMemMapItem(EMemoryID.TURNONCOUNTSINWARD, (short)23, EReadWrite.eRW, EMemoryType.EBYTE, (byte)1, (byte)0, 0L, 0L, EListType.EList, new int[4] { 1072, 1147, 1155, 1160 });
            AddMemMapItem(EMemoryID.PROGRAMMERSN, (short)24, EReadWrite.eRW, EMemoryType.EINT, (byte)4, (byte)0, 0L, 0L, EListType.None, new int[0]);
            // Byte 40 is exposed bit by bit: SENSEID1 through SENSEID8 occupy bits 0 to 7, each
            // with a two-value EList array.
            AddMemMapItem(EMemoryID.SENSEID1, (short)40, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)0, 0L, 0L, EListType.EList, new int[2] { 1014, 1090 });
            AddMemMapItem(EMemoryID.SENSEID2, (short)40, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)1, 0L, 0L, EListType.EList, new int[2] { 1016, 1106 });
            AddMemMapItem(EMemoryID.SENSEID3, (short)40, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)2, 0L, 0L, EListType.EList, new int[2] { 1028, 1103 });
            AddMemMapItem(EMemoryID.SENSEID4, (short)40, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)3, 0L, 0L, EListType.EList, new int[2] { 1008, 1082 });
            AddMemMapItem(EMemoryID.SENSEID5, (short)40, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)4, 0L, 0L, EListType.EList, new int[2] { 1022, 1097 });
            AddMemMapItem(EMemoryID.SENSEID6, (short)40, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)5, 0L, 0L, EListType.EList, new int[2] { 1004, 1078 });
            AddMemMapItem(EMemoryID.SENSEID7, (short)40, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)6, 0L, 0L, EListType.EList, new int[2] { 1020, 1095 });
            AddMemMapItem(EMemoryID.SENSEID8, (short)40, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)7, 0L, 0L, EListType.EList, new int[2] { 1067, 1143 });
            // Only bits 0 and 1 of byte 41 are mapped here, as SWREV1 and SWREV2.
            AddMemMapItem(EMemoryID.SWREV1, (short)41, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)0, 0L, 0L, EListType.EList, new int[2] { 1000, 1089 });
            AddMemMapItem(EMemoryID.SWREV2, (short)41, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)1, 0L, 0L, EListType.EList, new int[2] { 1000, 1088 });
            // Byte 42 maps bits 0 to 6 as SENSELEDREV1 through SENSELEDREV7; bit 7 has no entry.
            AddMemMapItem(EMemoryID.SENSELEDREV1, (short)42, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)0, 0L, 0L, EListType.EList, new int[2] { 1032, 1107 });
            AddMemMapItem(EMemoryID.SENSELEDREV2, (short)42, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)1, 0L, 0L, EListType.EList, new int[2] { 1010, 1084 });
            AddMemMapItem(EMemoryID.SENSELEDREV3, (short)42, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)2, 0L, 0L, EListType.EList, new int[2] { 1011, 1085 });
            AddMemMapItem(EMemoryID.SENSELEDREV4, (short)42, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)3, 0L, 0L, EListType.EList, new int[2] { 1009, 1083 });
            AddMemMapItem(EMemoryID.SENSELEDREV5, (short)42, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)4, 0L, 0L, EListType.EList, new int[2] { 1030, 1105 });
            AddMemMapItem(EMemoryID.SENSELEDREV6, (short)42, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)5, 0L, 0L, EListType.EList, new int[2] { 1026, 1101 });
            AddMemMapItem(EMemoryID.SENSELEDREV7, (short)42, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)6, 0L, 0L, EListType.EList, new int[2] { 1033, 1108 });
            // The first group of six two-byte ranged values covers 43 through 54, each bounded
            // 0–65535 like the read-only maxima at 9 and 11. The group ends at 55, and the next
            // entry resumes at 71.
            AddMemMapItem(EMemoryID.OPRANGE1RST, (short)43, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 65535L, EListType.ERang, new int[0]);
            AddMemMapItem(EMemoryID.RELRANGE1RST, (short)45, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 65535L, EListType.ERang, new int[0]);
            AddMemMapItem(EMemoryID.DELAYONTIME1RST, (short)47, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 65535L, EListType.ERang, new int[0]);
            AddMemMapItem(EMemoryID.DELAYOFFTIME1RST, (short)49, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 65535L, EListType.ERang, new int[0]);
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT1RST, (short)51, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 65535L, EListType.ERang, new int[0]);
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT1RST, (short)53, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 65535L, EListType.ERang, new int[0]);
            // Byte 71 carries TYPEFLAG1RST0 through TYPEFLAG1RST7 in bits 0 to 7, so the flag
            // number equals the bit number.
            AddMemMapItem(EMemoryID.TYPEFLAG1RST0, (short)71, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)0, 0L, 0L, EListType.EList, new int[2] { 1047, 1123 });
            AddMemMapItem(EMemoryID.TYPEFLAG1RST1, (short)71, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)1, 0L, 0L, EListType.EList, new int[2] { 1049, 1138 });
            AddMemMapItem(EMemoryID.TYPEFLAG1RST2, (short)71, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)2, 0L, 0L, EListType.EList, new int[2] { 1061, 1135 });
            AddMemMapItem(EMemoryID.TYPEFLAG1RST3, (short)71, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)3, 0L, 0L, EListType.EList, new int[2] { 1041, 1115 });
            AddMemMapItem(EMemoryID.TYPEFLAG1RST4, (short)71, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)4, 0L, 0L, EListType.EList, new int[2] { 1055, 1129 });
            AddMemMapItem(EMemoryID.TYPEFLAG1RST5, (short)71, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)5, 0L, 0L, EListType.EList, new int[2] { 1037, 1111 });
            AddMemMapItem(EMemoryID.TYPEFLAG1RST6, (short)71, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)6, 0L, 0L, EListType.EList, new int[2] { 1053, 1127 });
            AddMemMapItem(EMemoryID.TYPEFLAG1RST7, (short)71, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)7, 0L, 0L, EListType.EList, new int[2] { 1067, 1143 });
            // TYPEFLAG2RST0 and TYPEFLAG2RST1 take bits 0 and 1 of byte 72. TYPEFLAG2RST2 through
            // TYPEFLAG2RST8 restart at bit 0 of byte 73 and run to bit 6, so on byte 73 the flag
            // number is the bit number plus two.
            AddMemMapItem(EMemoryID.TYPEFLAG2RST0, (short)72, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)0, 0L, 0L, EListType.EList, new int[2] { 1000, 1122 });
            AddMemMapItem(EMemoryID.TYPEFLAG2RST1, (short)72, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)1, 0L, 0L, EListType.EList, new int[2] { 1000, 1121 });
            AddMemMapItem(EMemoryID.TYPEFLAG2RST2, (short)73, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)0, 0L, 0L, EListType.EList, new int[2] { 1064, 1139 });
            AddMemMapItem(EMemoryID.TYPEFLAG2RST3, (short)73, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)1, 0L, 0L, EListType.EList, new int[2] { 1042, 1116 });
            AddMemMapItem(EMemoryID.TYPEFLAG2RST4, (short)73, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)2, 0L, 0L, EListType.EList, new int[2] { 1044, 1118 });
            AddMemMapItem(EMemoryID.TYPEFLAG2RST5, (short)73, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)3, 0L, 0L, EListType.EList, new int[2] { 1043, 1117 });
            AddMemMapItem(EMemoryID.TYPEFLAG2RST6, (short)73, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)4, 0L, 0L, EListType.EList, new int[2] { 1063, 1137 });
            AddMemMapItem(EMemoryID.TYPEFLAG2RST7, (short)73, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)5, 0L, 0L, EListType.EList, new int[2] { 1059, 1133 });
            AddMemMapItem(EMemoryID.TYPEFLAG2RST8, (short)73, EReadWrite.eRW, EMemoryType.EBIT, (byte)1, (byte)6, 0L, 0L, EListType.EList, new int[2] { 1065, 1140 });
            // The second group of six two-byte ranged values covers 74 through 85. Its names
            // follow the same order as the first group, so each entry sits 31 bytes after its
            // counterpart: OPRANGE1RST at 43 + 31 = 74, and UNDERSPEEDLIMIT1RST at 53 + 31 = 84.
            AddMemMapItem(EMemoryID.OPRANGE2RST, (short)74, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 65535L, EListType.ERang, new int[0]);
            AddMemMapItem(EMemoryID.RELRANGE2RST, (short)76, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 65535L, EListType.ERang, new int[0]);
            AddMemMapItem(EMemoryID.DELAYONTIME2RST, (short)78, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 65535L, EListType.ERang, new int[0]);
            AddMemMapItem(EMemoryID.DELAYOFFTIME2RST, (short)80, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 65535L, EListType.ERang, new int[0]);
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT2RST, (short)82, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 65535L, EListType.ERang, new int[0]);
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT2RST, (short)84, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 65535L, EListType.ERang, new int[0]);
            // The two-byte counters from 102 through 113 use list type None with zero bounds, so
            // no range is registered for them.
            AddMemMapItem(EMemoryID.TURNONCOUNTSRST, (short)102, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 0L, EListType.None, new int[0]);
            AddMemMapItem(EMemoryID.TURNOFFCOUNTSRST, (short)104, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 0L, EListType.None, new int[0]);
            AddMemMapItem(EMemoryID.TURNONCOUNTS2RST, (short)106, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 0L, EListType.None, new int[0]);
            AddMemMapItem(EMemoryID.TURNOFFCOUNTS2RST, (short)108, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 0L, EListType.None, new int[0]);
            AddMemMapItem(EMemoryID.MAXOPERATECOUNTSRST, (short)110, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 0L, EListType.None, new int[0]);
            AddMemMapItem(EMemoryID.MAXRELEASECOUNTSRST, (short)112, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 0L, EListType.None, new int[0]);
            // DIAGNOSTICFLAGRST is a single byte at 114, between the last counter, which ends at
            // 113, and the next entry at 115.
            AddMemMapItem(EMemoryID.DIAGNOSTICFLAGRST, (short)114, EReadWrite.eRW, EMemoryType.EBYTE, (byte)1, (byte)0, 0L, 0L, EListType.None, new int[0]);
            // TOOCLOSECOUNTSRST is typed EINT but given one byte, and the next entry at 116
            // confirms that it spans only 115.
            AddMemMapItem(EMemoryID.TOOCLOSECOUNTSRST, (short)115, EReadWrite.eRW, EMemoryType.EINT, (byte)1, (byte)0, 0L, 0L, EListType.None, new int[0]);
            AddMemMapItem(EMemoryID.COUNTMODERST, (short)116, EReadWrite.eRW, EMemoryType.EBYTE, (byte)1, (byte)0, 0L, 0L, EListType.None, new int[0]);
            AddMemMapItem(EMemoryID.LOWTHERMRST, (short)117, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 0L, EListType.None, new int[0]);
            AddMemMapItem(EMemoryID.HIGHTHERMRST, (short)119, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 0L, EListType.None, new int[0]);
            // CLONINGFACTORRST is an EFLOAT of four bytes covering 121–124, which is why
            // MAXSENSORCOUNTSRST starts at 125.
            AddMemMapItem(EMemoryID.CLONINGFACTORRST, (short)121, EReadWrite.eRW, EMemoryType.EFLOAT, (byte)4, (byte)0, 0L, 0L, EListType.None, new int[0]);
            AddMemMapItem(EMemoryID.MAXSENSORCOUNTSRST, (short)125, EReadWrite.eRW, EMemoryType.EINT, (byte)2, (byte)0, 0L, 0L, EListType.None, new int[0]);
            // POWERONHOURS is the only read-write byte with an upper bound, 255, which is the
            // one-byte maximum; it still uses an EList array rather than ERang.
            AddMemMapItem(EMemoryID.POWERONHOURS, (short)127, EReadWrite.eRW, EMemoryType.EBYTE, (byte)1, (byte)0, 0L, 255L, EListType.EList, new int[3] { 1071, 1150, 1153 });
            // PASSWORDLENGTHRST at 128 is the highest offset registered in this table.
            AddMemMapItem(EMemoryID.PASSWORDLENGTHRST, (short)128, EReadWrite.eRW, EMemoryType.EBYTE, (byte)1, (byte)0, 0L, 0L, EListType.None, new int[0]);
            // ECONST entries carry their constant in the first long argument (80, 40, 10 and 2 in
            // turn) and leave the offset and the upper bound at 0. Like REQSWV, they are eRD.
            AddMemMapItem(EMemoryID.OPERFREQSPD1, (short)0, EReadWrite.eRD, EMemoryType.EBYTE, (byte)1, (byte)0, 80L, 0L, EListType.ECONST, new int[0]);
            AddMemMapItem(EMemoryID.OPERFREQSPD2, (short)0, EReadWrite.eRD, EMemoryType.EBYTE, (byte)1, (byte)0, 40L, 0L, EListType.ECONST, new int[0]);
            AddMemMapItem(EMemoryID.OPERFREQSPD3, (short)0, EReadWrite.eRD, EMemoryType.EBYTE, (byte)1, (byte)0, 10L, 0L, EListType.ECONST, new int[0]);
            AddMemMapItem(EMemoryID.OPERFREQSPD4, (short)0, EReadWrite.eRD, EMemoryType.EBYTE, (byte)1, (byte)0, 2L, 0L, EListType.ECONST, new int[0]);
            // The two-argument AddCloneTestMapItem ties one read-only EBIT entry from bytes 13–18
            // to an array of other memory IDs. This first run links single flags, for example
            // DELAYOFFTIME1 to TYPEFLAG1RST0 and OVERSPEEDLIMIT1 to TYPEFLAG2RST0.
            AddCloneTestMapItem(EMemoryID.DELAYOFFTIME1, new EMemoryID[1] { EMemoryID.TYPEFLAG1RST0 });
            AddCloneTestMapItem(EMemoryID.OVERSPEEDLIMIT1, new EMemoryID[1] { EMemoryID.TYPEFLAG2RST0 });
            AddCloneTestMapItem(EMemoryID.UNDERSPEEDLIMIT1, new EMemoryID[1] { EMemoryID.TYPEFLAG1RST6 });
            AddCloneTestMapItem(EMemoryID.DELAYONTIME2, new EMemoryID[1] { EMemoryID.TYPEFLAG2RST6 });
            AddCloneTestMapItem(EMemoryID.DELAYOFFTIME2, new EMemoryID[1] { EMemoryID.TYPEFLAG1RST2 });
            AddCloneTestMapItem(EMemoryID.OVERSPEEDLIMIT2, new EMemoryID[1] { EMemoryID.TYPEFLAG2RST2 });
            // These links tie a bit to an OPRANGE/RELRANGE pair. DELAYONTIME3 goes with the first
            // pair at 43 and 45, while DELAYOFFTIME3 and UNDERSPEEDLIMIT3 go with the second pair
            // at 74 and 76.
            AddCloneTestMapItem(EMemoryID.DELAYONTIME3, new EMemoryID[2] { EMemoryID.OPRANGE1RST, EMemoryID.RELRANGE1RST });
            AddCloneTestMapItem(EMemoryID.DELAYOFFTIME3, new EMemoryID[2] { EMemoryID.OPRANGE2RST, EMemoryID.RELRANGE2RST });
            // OVERSPEEDLIMIT3 combines a flag, TYPEFLAG2RST3, with the same second
            // OPRANGE/RELRANGE pair used by its neighbours.
            AddCloneTestMapItem(EMemoryID.OVERSPEEDLIMIT3, new EMemoryID[3] { EMemoryID.TYPEFLAG2RST3, EMemoryID.OPRANGE2RST, EMemoryID.RELRANGE2RST });
            AddCloneTestMapItem(EMemoryID.UNDERSPEEDLIMIT3, new EMemoryID[2] { EMemoryID.OPRANGE2RST, EMemoryID.RELRANGE2RST });
            // Each six-element link bundles four flag IDs with a DELAYON/DELAYOFF reset pair. The
            // set-1 IDs go with DELAYOFFTIME4, and the set-2 IDs go with OVERSPEEDLIMIT4.
            AddCloneTestMapItem(EMemoryID.DELAYOFFTIME4, new EMemoryID[6] { EMemoryID.TIMEFLAG1RST0, EMemoryID.TIMEFLAG1RST1, EMemoryID.TIMEFLAG1RST2, EMemoryID.TIMEFLAG1RST3, EMemoryID.DELAYONTIME1RST, EMemoryID.DELAYOFFTIME1RST });
            AddCloneTestMapItem(EMemoryID.OVERSPEEDLIMIT4, new EMemoryID[6] { EMemoryID.TIMEFLAG2RST0, EMemoryID.TIMEFLAG2RST1, EMemoryID.TIMEFLAG2RST2, EMemoryID.TIMEFLAG2RST3, EMemoryID.DELAYONTIME2RST, EMemoryID.DELAYOFFTIME2RST });
            // The speed-limit reset pairs follow the same split: the first group is linked from
            // UNDERSPEEDLIMIT4 and the second from DELAYONTIME5.
            AddCloneTestMapItem(EMemoryID.UNDERSPEEDLIMIT4, new EMemoryID[2] { EMemoryID.OVERSPEEDLIMIT1RST, EMemoryID.UNDERSPEEDLIMIT1RST });
            AddCloneTestMapItem(EMemoryID.DELAYONTIME5, new EMemoryID[2] { EMemoryID.OVERSPEEDLIMIT2RST, EMemoryID.UNDERSPEEDLIMIT2RST });
            // The remaining two-argument links each pass a one-element array, tying a single bit
            // entry to one flag or mask ID.
            AddCloneTestMapItem(EMemoryID.DELAYOFFTIME5, new EMemoryID[1] { EMemoryID.SENSETYPEFLAG1RST1 });
            AddCloneTestMapItem(EMemoryID.OVERSPEEDLIMIT5, new EMemoryID[1] { EMemoryID.SENSETYPEFLAG1RST2 });
            AddCloneTestMapItem(EMemoryID.UNDERSPEEDLIMIT5, new EMemoryID[1] { EMemoryID.SENSETYPEFLAG2RST1 });
            AddCloneTestMapItem(EMemoryID.DELAYONTIME6, new EMemoryID[1] { EMemoryID.SENSETYPEFLAG2RST2 });
            AddCloneTestMapItem(EMemoryID.UNDERSPEEDLIMIT6, new EMemoryID[1] { EMemoryID.COUNTBUFFERMASKRST });
            // The ERang overload pairs each OPRANGE and RELRANGE reset entry, from both groups,
            // with the read-only maximum of the matching name at offset 9 or 11. Both sides of
            // each pair are registered above as ERang with bounds 0–65535.
            AddCloneTestMapItem(ETestType.ERang, EMemoryID.OPRANGE1RST, new EMemoryID[1] { EMemoryID.MAXRANGEOP });
            AddCloneTestMapItem(ETestType.ERang, EMemoryID.RELRANGE1RST, new EMemoryID[1] { EMemoryID.MAXRANGEREL });
            AddCloneTestMapItem(ETestType.ERang, EMemoryID.OPRANGE2RST, new EMemoryID[1] { EMemoryID.MAXRANGEOP });
            AddCloneTestMapItem(ETestType.ERang, EMemoryID.RELRANGE2RST, new EMemoryID[1] { EMemoryID.MAXRANGEREL });
            // AddCmdMapItem pairs each command with a voltage type. Most are ACDC; DC is used only
            // for the two AdjustToClose commands, SetSetSinkingNPN, and the four commands from
            // EnableAutoConfig to EnableDualOutput.
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.AdjustToCloseInward);
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.AdjustToCloseOutward);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetSensorFast);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetSensorMedium);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetSensorSlow);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.CalcRangeFromCount);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.ADErase);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.UserCnfgBackup);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.FactoryBackup);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.UserCnfgRestore);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.FactoryRestore);
            // BlockRD and BlockWR are separate registrations, each under ACDC.
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.BlockRD);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.BlockWR);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.ConvertRange2Counts);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.BackupMaxOperateCnt);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.Const2Swap);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.Swap2Const);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.FlashQuery);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.TeachAuto);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.CH1NormallyOpen);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.CH1NormallyClosed);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.DumpDiag);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.ToggleFerrousMode2);
            // GetEEPROMByte and PutEEPROMByte are registered apart from each other, with
            // GetSensorTemp between them; all three use ACDC.
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.GetEEPROMByte);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.GetSensorTemp);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.PutEEPROMByte);
            // SetSetSinkingNPN is a DC entry placed inside a run of ACDC registrations.
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.SetSetSinkingNPN);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetOperate1);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetPNPOrPLC);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetMaximumRange);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetRelease1);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetThruBeamOn);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetThruBeamOff);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.QueryTypeFlags);
            // EnableAutoConfig, DCNormallyOpen, DCNormallyClosed and EnableDualOutput form the
            // only consecutive run of DC registrations longer than two.
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.EnableAutoConfig);
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.DCNormallyOpen);
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.DCNormallyClosed);
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.EnableDualOutput);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.QueryHealthDiagCode);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.ToggleFerrousMode1);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.EnableHealthOutput);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetOperate2);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetRelease2);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetSingleChannel);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.QueryLSBOfThermister);
            // Query, QueryTypeFlags, QueryHealthDiagCode and QueryLSBOfThermister are distinct
            // enum members, and each is registered once under ACDC.
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.Query);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetOperateWH1);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.Flash);
            // LockSensor is the last call in the method, and no command appears twice in this
            // list.
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.LockSensor);
        }
    }
}
