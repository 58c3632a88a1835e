/*
 * Fills a sensor map's tables for one memory layout. Each AddMemMapItem call places a named value
 * at a byte address, with its access mode, storage type, size in bytes, bit position and list
 * settings. Each AddCloneTestMapItem call ties a key to a group of memory IDs. Each AddCmdMapItem
 * call pairs a command with a voltage type. The memory entries run from address 0 to 137, with
 * single bits laid over shared bytes, and two settings banks sit 31 bytes apart. The one
 * conditional step reads m_SensorSoftwareVersion, so that value must be set before
 * InitG4V29MemoryMap runs for its last command to be recorded.
 */
using BralaVex;

namespace BriroMex
{
	public partial class SensorMap
	{
        // Factory memory - G4V29
        private void InitG4V29MemoryMap()
        {
            // Entries in this first run are read-only (eRD) and sit back to back from address 0,
            // each starting where the previous one ends: REQSWV takes byte 0, so MODE2FLAG lands
            // at 1. For ERang entries the last numeric value before the list type is the largest
            // unsigned number that fits the item's size, here 255 for one byte.
            AddMemMapItem(EMemoryID.REQSWV, 0, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 255, EListType.ERang);
            // With EList the numbers after the list type vary in count from entry to entry: this
            // entry passes nine, while most bit entries below pass two.
            AddMemMapItem(EMemoryID.MODE2FLAG, 1, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.EList, 1075, 1149, 1152, 1156, 1157, 1158, 1159, 1161, 1162); // CH9951
            AddMemMapItem(EMemoryID.TYPEFLAG1, 2, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None, 1141, 1151, 1154); // CH9951
            // The hardware and software revision bytes at 3 and 4 pass 0 as the last numeric value
            // and no list type, so no span is declared for them.
            AddMemMapItem(EMemoryID.HDWREV, 3, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.SWREV, 4, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            // Four bytes starting at 5 fill 5 to 8, which is why MAXRANGEOP starts at 9.
            // 4294967295 is 2^32 - 1, the four-byte counterpart of 255 and 65535.
            AddMemMapItem(EMemoryID.SERIALNUMBER, 5, EReadWrite.eRD, EMemoryType.EINT, 4, 0, 0, 4294967295, EListType.ERang);
            // Six two-byte values follow at the odd addresses 9, 11 and so on up to 19, ending at
            // byte 20, so DEFHYSTERESIS takes byte 21.
            AddMemMapItem(EMemoryID.MAXRANGEOP, 9, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.MAXRANGEREL, 11, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DEFRANGE1OP, 13, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DEFRANGE1REL, 15, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DEFRANGE2OP, 17, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DEFRANGE2REL, 19, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            // DEFHYSTERESIS is the last whole-byte value before the program matrix, with the full
            // one-byte span of 0 to 255.
            AddMemMapItem(EMemoryID.DEFHYSTERESIS, 21, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 255, EListType.ERang);
            // Six bytes from 22 cover 22 to 27, the same addresses the PRGMATRIX bit entries below
            // describe one bit at a time. DATETIME then starts at 28.
            AddMemMapItem(EMemoryID.PRGMATRIX, 22, EReadWrite.eRD, EMemoryType.ELONG, 6, 0, 0, 0, EListType.None);

            // The program matrix bits fill the block from its top byte down: row 1 (PRGMATRIX11
            // to PRGMATRIX18, bits 0 to 7) uses byte 27, row 2 uses 26, and so on to row 6 at 22.
            AddMemMapItem(EMemoryID.PRGMATRIX11, 27, EReadWrite.eRD, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EList, 1073, 1146);
            // The sixth argument is the bit position within the byte, and the size stays 1 for
            // every bit entry. The tens digit of the name gives the row, so the byte is 28 minus
            // the row, and the units digit minus one gives the bit. For PRGMATRIX34 that is byte
            // 28 - 3 = 25 and bit 4 - 1 = 3, matching its entry.
            AddMemMapItem(EMemoryID.PRGMATRIX12, 27, EReadWrite.eRD, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EList, 1015, 1091);
            AddMemMapItem(EMemoryID.PRGMATRIX13, 27, EReadWrite.eRD, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EList, 1048, 1124);
            AddMemMapItem(EMemoryID.PRGMATRIX14, 27, EReadWrite.eRD, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EList, 1005, 1079);
            AddMemMapItem(EMemoryID.PRGMATRIX15, 27, EReadWrite.eRD, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EList, 1038, 1112);
            AddMemMapItem(EMemoryID.PRGMATRIX16, 27, EReadWrite.eRD, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EList, 1025, 1100);
            AddMemMapItem(EMemoryID.PRGMATRIX17, 27, EReadWrite.eRD, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EList, 1058, 1132);
            AddMemMapItem(EMemoryID.PRGMATRIX18, 27, EReadWrite.eRD, EMemoryType.EBIT, 1, 7, 0, 0, EListType.EList, 1069, 1142);
            // Row 2 moves down one byte to 26 and restarts its bit positions at 0, so every byte
            // from 27 down to 22 holds exactly eight bit entries.
            AddMemMapItem(EMemoryID.PRGMATRIX21, 26, EReadWrite.eRD, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EList, 1018, 1093);
            AddMemMapItem(EMemoryID.PRGMATRIX22, 26, EReadWrite.eRD, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EList, 1051, 1126);
            AddMemMapItem(EMemoryID.PRGMATRIX23, 26, EReadWrite.eRD, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EList, 1006, 1080);
            AddMemMapItem(EMemoryID.PRGMATRIX24, 26, EReadWrite.eRD, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EList, 1039, 1113);
            AddMemMapItem(EMemoryID.PRGMATRIX25, 26, EReadWrite.eRD, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EList, 1074, 1148);
            AddMemMapItem(EMemoryID.PRGMATRIX26, 26, EReadWrite.eRD, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EList, 1024, 1099);
            AddMemMapItem(EMemoryID.PRGMATRIX27, 26, EReadWrite.eRD, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EList, 1057, 1131);
            AddMemMapItem(EMemoryID.PRGMATRIX28, 26, EReadWrite.eRD, EMemoryType.EBIT, 1, 7, 0, 0, EListType.EList, 1029, 1104);
            AddMemMapItem(EMemoryID.PRGMATRIX31, 25, EReadWrite.eRD, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EList, 1062, 1136);
            AddMemMapItem(EMemoryID.PRGMATRIX32, 25, EReadWrite.eRD, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EList, 1017, 1092);
            AddMemMapItem(EMemoryID.PRGMATRIX33, 25, EReadWrite.eRD, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EList, 1050, 1125);
            AddMemMapItem(EMemoryID.PRGMATRIX34, 25, EReadWrite.eRD, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EList, 1012, 1086);
            AddMemMapItem(EMemoryID.PRGMATRIX35, 25, EReadWrite.eRD, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EList, 1045, 1119);
            AddMemMapItem(EMemoryID.PRGMATRIX36, 25, EReadWrite.eRD, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EList, 1001, 1076);
            AddMemMapItem(EMemoryID.PRGMATRIX37, 25, EReadWrite.eRD, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EList, 1034, 1109);
            AddMemMapItem(EMemoryID.PRGMATRIX38, 25, EReadWrite.eRD, EMemoryType.EBIT, 1, 7, 0, 0, EListType.EList, 1070, 1145);
            AddMemMapItem(EMemoryID.PRGMATRIX41, 24, EReadWrite.eRD, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EList, 1002, 1077);
            AddMemMapItem(EMemoryID.PRGMATRIX42, 24, EReadWrite.eRD, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EList, 1035, 1110);
            AddMemMapItem(EMemoryID.PRGMATRIX43, 24, EReadWrite.eRD, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EList, 1027, 1102);
            AddMemMapItem(EMemoryID.PRGMATRIX44, 24, EReadWrite.eRD, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EList, 1060, 1134);
            AddMemMapItem(EMemoryID.PRGMATRIX45, 24, EReadWrite.eRD, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EList, 1013, 1087);
            AddMemMapItem(EMemoryID.PRGMATRIX46, 24, EReadWrite.eRD, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EList, 1046, 1120);
            AddMemMapItem(EMemoryID.PRGMATRIX47, 24, EReadWrite.eRD, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX48, 24, EReadWrite.eRD, EMemoryType.EBIT, 1, 7, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX51, 23, EReadWrite.eRD, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX52, 23, EReadWrite.eRD, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX53, 23, EReadWrite.eRD, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX54, 23, EReadWrite.eRD, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX55, 23, EReadWrite.eRD, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX56, 23, EReadWrite.eRD, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX57, 23, EReadWrite.eRD, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX58, 23, EReadWrite.eRD, EMemoryType.EBIT, 1, 7, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX61, 22, EReadWrite.eRD, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX62, 22, EReadWrite.eRD, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX63, 22, EReadWrite.eRD, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX64, 22, EReadWrite.eRD, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX65, 22, EReadWrite.eRD, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX66, 22, EReadWrite.eRD, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX67, 22, EReadWrite.eRD, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.PRGMATRIX68, 22, EReadWrite.eRD, EMemoryType.EBIT, 1, 7, 0, 0, EListType.EList, 1068, 1144);
            // DATETIME is the first read-write (eRW) entry and takes four bytes, 28 to 31, so
            // COUNTBUFFERMASKRST follows at 32. That byte is also read-write, although the entries
            // on either side of it are read-only.
            AddMemMapItem(EMemoryID.DATETIME, 28, EReadWrite.eRW, EMemoryType.EDATE, 4, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.COUNTBUFFERMASKRST, 32, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.EList, 1072, 1147, 1155, 1160); // CH9951
            // Four one-byte read-only values fill addresses 33 to 36. PROGRAMMERSN then takes four
            // read-write bytes, 37 to 40.
            AddMemMapItem(EMemoryID.OPERFREQSPD1, 33, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.OPERFREQSPD2, 34, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.OPERFREQSPD3, 35, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.OPERFREQSPD4, 36, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.PROGRAMMERSN, 37, EReadWrite.eRW, EMemoryType.EINT, 4, 0, 0, 0, EListType.None);


            // Addresses 41 to 48 get no entry here. The first read-write settings bank starts at
            // 49 and holds bits 0 to 7 of byte 49, bits 0 and 1 of byte 50, bits 0 to 6 of byte
            // 51, and then six two-byte values from 52 to 63. Each bit entry gives its own bit
            // position, so several IDs share one byte address.
            AddMemMapItem(EMemoryID.TYPEFLAG1RST0, 49, EReadWrite.eRW, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EList, 1021, 1096);
            AddMemMapItem(EMemoryID.TYPEFLAG1RST1, 49, EReadWrite.eRW, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EList, 1016, 1106);
            AddMemMapItem(EMemoryID.TYPEFLAG1RST2, 49, EReadWrite.eRW, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EList, 1023, 1098);
            AddMemMapItem(EMemoryID.TYPEFLAG1RST3, 49, EReadWrite.eRW, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EList, 1008, 1082);
            AddMemMapItem(EMemoryID.TYPEFLAG1RST4, 49, EReadWrite.eRW, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EList, 1022, 1097);
            AddMemMapItem(EMemoryID.TYPEFLAG1RST5, 49, EReadWrite.eRW, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EList, 1004, 1078);
            AddMemMapItem(EMemoryID.TYPEFLAG1RST6, 49, EReadWrite.eRW, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EList, 1020, 1095);
            AddMemMapItem(EMemoryID.TYPEFLAG1RST7, 49, EReadWrite.eRW, EMemoryType.EBIT, 1, 7, 0, 0, EListType.EList, 1067, 1143);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG1RST1, 50, EReadWrite.eRW, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EList, 1000, 1089);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG1RST2, 50, EReadWrite.eRW, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EList, 1000, 1088);
            // Only bits 0 to 6 of byte 51 are mapped; bit 7 of this byte has no entry.
            AddMemMapItem(EMemoryID.TIMEFLAG1RST0, 51, EReadWrite.eRW, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EList, 1032, 1107);
            AddMemMapItem(EMemoryID.TIMEFLAG1RST1, 51, EReadWrite.eRW, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EList, 1010, 1084);
            AddMemMapItem(EMemoryID.TIMEFLAG1RST2, 51, EReadWrite.eRW, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EList, 1011, 1085);
            AddMemMapItem(EMemoryID.TIMEFLAG1RST3, 51, EReadWrite.eRW, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EList, 1009, 1083);
            AddMemMapItem(EMemoryID.TIMEFLAG1RST4, 51, EReadWrite.eRW, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EList, 1030, 1105);
            AddMemMapItem(EMemoryID.TIMEFLAG1RST5, 51, EReadWrite.eRW, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EList, 1026, 1101);
            AddMemMapItem(EMemoryID.TIMEFLAG1RST6, 51, EReadWrite.eRW, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EList, 1033, 1108);
            // The two-byte ranges, delay times and speed limits sit at the even addresses 52 to
            // 62. With 65535 as the last numeric value, they cover the full unsigned 16-bit span.
            AddMemMapItem(EMemoryID.OPRANGE1RST, 52, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.RELRANGE1RST, 54, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DELAYONTIME1RST, 56, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DELAYOFFTIME1RST, 58, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT1RST, 60, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT1RST, 62, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            // The second bank repeats the first bank's layout 31 bytes higher. TYPEFLAG1RST at 49
            // becomes TYPEFLAG2RST at 80, byte 51 becomes 82, and OPRANGE1RST at 52 becomes
            // OPRANGE2RST at 83. Each item in one bank therefore has its twin at the same offset
            // in the other.
            AddMemMapItem(EMemoryID.TYPEFLAG2RST0, 80, EReadWrite.eRW, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EList, 1054, 1128);
            AddMemMapItem(EMemoryID.TYPEFLAG2RST1, 80, EReadWrite.eRW, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EList, 1049, 1138);
            AddMemMapItem(EMemoryID.TYPEFLAG2RST2, 80, EReadWrite.eRW, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EList, 1056, 1130);
            AddMemMapItem(EMemoryID.TYPEFLAG2RST3, 80, EReadWrite.eRW, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EList, 1041, 1115);
            AddMemMapItem(EMemoryID.TYPEFLAG2RST4, 80, EReadWrite.eRW, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EList, 1055, 1129);
            AddMemMapItem(EMemoryID.TYPEFLAG2RST5, 80, EReadWrite.eRW, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EList, 1037, 1111);
            AddMemMapItem(EMemoryID.TYPEFLAG2RST6, 80, EReadWrite.eRW, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EList, 1053, 1127);
            AddMemMapItem(EMemoryID.TYPEFLAG2RST7, 80, EReadWrite.eRW, EMemoryType.EBIT, 1, 7, 0, 0, EListType.EList, 1067, 1143);
            // Byte 81 mirrors byte 50, with only bits 0 and 1 mapped.
            AddMemMapItem(EMemoryID.SENSETYPEFLAG2RST1, 81, EReadWrite.eRW, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EList, 1000, 1122);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG2RST2, 81, EReadWrite.eRW, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EList, 1000, 1121);
            // Byte 82 mirrors byte 51, again with bits 0 to 6 only.
            AddMemMapItem(EMemoryID.TIMEFLAG2RST0, 82, EReadWrite.eRW, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EList, 1064, 1139);
            AddMemMapItem(EMemoryID.TIMEFLAG2RST1, 82, EReadWrite.eRW, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EList, 1042, 1116);
            AddMemMapItem(EMemoryID.TIMEFLAG2RST2, 82, EReadWrite.eRW, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EList, 1044, 1118);
            AddMemMapItem(EMemoryID.TIMEFLAG2RST3, 82, EReadWrite.eRW, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EList, 1043, 1117);
            AddMemMapItem(EMemoryID.TIMEFLAG2RST4, 82, EReadWrite.eRW, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EList, 1063, 1137);
            AddMemMapItem(EMemoryID.TIMEFLAG2RST5, 82, EReadWrite.eRW, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EList, 1059, 1133);
            AddMemMapItem(EMemoryID.TIMEFLAG2RST6, 82, EReadWrite.eRW, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EList, 1065, 1140);
            // The two-byte values from 83 to 93 end at byte 94, and nothing is mapped from 95 to
            // 110.
            AddMemMapItem(EMemoryID.OPRANGE2RST, 83, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.RELRANGE2RST, 85, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DELAYONTIME2RST, 87, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DELAYOFFTIME2RST, 89, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT2RST, 91, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT2RST, 93, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            // From 111 to 122, six two-byte counters run back to back. Unlike the ranges above,
            // they pass None and 0 as the last numeric value, so no 0 to 65535 span is declared
            // for them.
            AddMemMapItem(EMemoryID.TURNONCOUNTSRST, 111, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.TURNOFFCOUNTSRST, 113, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.TURNONCOUNTS2RST, 115, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.TURNOFFCOUNTS2RST, 117, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.MAXOPERATECOUNTSRST, 119, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.MAXRELEASECOUNTSRST, 121, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            // DIAGNOSTICFLAGRST takes the single byte 123, directly after the counter that ends at
            // 122.
            AddMemMapItem(EMemoryID.DIAGNOSTICFLAGRST, 123, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            // Byte 123 is a single byte, so this item starts at 124. It is one byte, since
            // COUNTMODERST follows at 125.
            AddMemMapItem(EMemoryID.TOOCLOSECOUNTSRST, 124, EReadWrite.eRW, EMemoryType.EINT, 1, 0, 0, 0, EListType.None);
            // COUNTMODERST is the one byte at 125. The two-byte LOWTHERMRST and HIGHTHERMRST
            // follow at 126 and 128.
            AddMemMapItem(EMemoryID.COUNTMODERST, 125, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.LOWTHERMRST, 126, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.HIGHTHERMRST, 128, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            // EFLOAT takes four bytes, 130 to 133, so MAXSENSORCOUNTSRST begins at 134. The map
            // then ends with two single bytes at 136 and 137.
            AddMemMapItem(EMemoryID.CLONINGFACTORRST, 130, EReadWrite.eRW, EMemoryType.EFLOAT, 4, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.MAXSENSORCOUNTSRST, 134, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            // This whole byte at 136 is a separate address from the SENSETYPEFLAG1RST1 and
            // SENSETYPEFLAG1RST2 bits, which live in byte 50.
            AddMemMapItem(EMemoryID.SENSETYPEFLAG1RST, 136, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 255, EListType.EList, 1071, 1150, 1153);
            AddMemMapItem(EMemoryID.PASSWORDLENGTHRST, 137, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);

            // Clone test Map	
            AddCloneTestMapItem(EMemoryID.TYPEFLAG1RST0, new EMemoryID[] { EMemoryID.TYPEFLAG1RST0 });
            // Each clone test entry names a key and the memory IDs grouped under it. The flag bits
            // here are each grouped only with themselves, alternating between a bank-1 entry and
            // its bank-2 twin.
            AddCloneTestMapItem(EMemoryID.TYPEFLAG2RST0, new EMemoryID[] { EMemoryID.TYPEFLAG2RST0 });
            AddCloneTestMapItem(EMemoryID.TYPEFLAG1RST6, new EMemoryID[] { EMemoryID.TYPEFLAG1RST6 });
            AddCloneTestMapItem(EMemoryID.TYPEFLAG2RST6, new EMemoryID[] { EMemoryID.TYPEFLAG2RST6 });
            AddCloneTestMapItem(EMemoryID.TYPEFLAG1RST2, new EMemoryID[] { EMemoryID.TYPEFLAG1RST2 });
            AddCloneTestMapItem(EMemoryID.TYPEFLAG2RST2, new EMemoryID[] { EMemoryID.TYPEFLAG2RST2 });
            // A bank's operate and release ranges, at 52 and 54 or at 83 and 85, are grouped under
            // one key. Further down, the over and under speed limits and the time flags with their
            // delays are grouped the same way.
            AddCloneTestMapItem(EMemoryID.OPRANGE1RST, new EMemoryID[] { EMemoryID.OPRANGE1RST, EMemoryID.RELRANGE1RST });
            AddCloneTestMapItem(EMemoryID.OPRANGE2RST, new EMemoryID[] { EMemoryID.OPRANGE2RST, EMemoryID.RELRANGE2RST });
            AddCloneTestMapItem(EMemoryID.TYPEFLAG3RST3, new EMemoryID[] { EMemoryID.TYPEFLAG2RST3, EMemoryID.OPRANGE2RST, EMemoryID.RELRANGE2RST });
            AddCloneTestMapItem(EMemoryID.COUNTBUFFERMASKRST, new EMemoryID[] { EMemoryID.OPRANGE2RST, EMemoryID.RELRANGE2RST });
            // Bits 0 to 3 of byte 51 are listed together with the delay values at 56 and 58. Bits
            // 4 to 6 of that byte are not in this group.
            AddCloneTestMapItem(EMemoryID.TIMEFLAG1RST0, new EMemoryID[] { EMemoryID.TIMEFLAG1RST0, EMemoryID.TIMEFLAG1RST1, EMemoryID.TIMEFLAG1RST2, EMemoryID.TIMEFLAG1RST3, EMemoryID.DELAYONTIME1RST, EMemoryID.DELAYOFFTIME1RST });
            AddCloneTestMapItem(EMemoryID.TIMEFLAG2RST0, new EMemoryID[] { EMemoryID.TIMEFLAG2RST0, EMemoryID.TIMEFLAG2RST1, EMemoryID.TIMEFLAG2RST2, EMemoryID.TIMEFLAG2RST3, EMemoryID.DELAYONTIME2RST, EMemoryID.DELAYOFFTIME2RST });
            AddCloneTestMapItem(EMemoryID.OVERSPEEDLIMIT1RST, new EMemoryID[] { EMemoryID.OVERSPEEDLIMIT1RST, EMemoryID.UNDERSPEEDLIMIT1RST });
            AddCloneTestMapItem(EMemoryID.OVERSPEEDLIMIT2RST, new EMemoryID[] { EMemoryID.OVERSPEEDLIMIT2RST, EMemoryID.UNDERSPEEDLIMIT2RST });
            AddCloneTestMapItem(EMemoryID.SENSETYPEFLAG1RST1, new EMemoryID[] { EMemoryID.SENSETYPEFLAG1RST1 });
            AddCloneTestMapItem(EMemoryID.SENSETYPEFLAG1RST2, new EMemoryID[] { EMemoryID.SENSETYPEFLAG1RST2 });
            AddCloneTestMapItem(EMemoryID.SENSETYPEFLAG2RST1, new EMemoryID[] { EMemoryID.SENSETYPEFLAG2RST1 });
            AddCloneTestMapItem(EMemoryID.SENSETYPEFLAG2RST2, new EMemoryID[] { EMemoryID.SENSETYPEFLAG2RST2 });
            AddCloneTestMapItem(EMemoryID.COUNTBUFFERMASK, new EMemoryID[] { EMemoryID.COUNTBUFFERMASKRST });

            // Maximum range OP as a test function as well
            AddCloneTestMapItem(ETestType.eMaxRange, EMemoryID.e30MaxRange, new EMemoryID[] { EMemoryID.MAXRANGEOP });
            AddCloneTestMapItem(ETestType.eMaxRange, EMemoryID.e31MaxRange, new EMemoryID[] { EMemoryID.MAXRANGEREL });
            AddCloneTestMapItem(ETestType.eMaxRange, EMemoryID.e32MaxRange, new EMemoryID[] { EMemoryID.MAXRANGEOP });
            AddCloneTestMapItem(ETestType.eMaxRange, EMemoryID.e35MaxRange, new EMemoryID[] { EMemoryID.MAXRANGEREL });

            // Each call pairs one command with a voltage type, DC or ACDC. All calls up to the
            // version check are unconditional, so they record the same commands whatever the
            // sensor software version.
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
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.GetEEPROMByte);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.GetSensorTemp);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.PutEEPROMByte);

            // In this second run, SetSetSinkingNPN, EnableAutoConfig, EnableAnalogOutput,
            // DCNormallyOpen, DCNormallyClosed and EnableDualOutput are paired with DC; together
            // with the two adjust commands above, they are the only DC pairings.
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.SetSetSinkingNPN);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetOperate1);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetPNPOrPLC);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetMaximumRange);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetRelease1);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetThruBeamOn);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetThruBeamOff);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.QueryTypeFlags);
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.EnableAutoConfig);
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.EnableAnalogOutput);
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
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.Query);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetOperateWH1);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.Flash);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.LockSensor);
            // SaveFactoryDefaultsAfterComms is recorded only when m_SensorSoftwareVersion is 65 or
            // higher: a version of 64 leaves it out, and 65 adds it. The value is read at this
            // point, so it must already hold the sensor's version before this method runs.
            if (m_SensorSoftwareVersion >= 65)
            {
                AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SaveFactoryDefaultsAfterComms);
            }

        }
	}
}
