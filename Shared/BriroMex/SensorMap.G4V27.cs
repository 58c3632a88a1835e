/*
 * Fills SensorMap's tables for the G4V27 layout with three kinds of entries. Memory map items give
 * each EMemoryID an offset, access mode, data type, width and optional list arguments. Clone test
 * items link one memory ID to an array of other IDs, and their ERANGE form pairs a writable range
 * with a read-only maximum. Command map items tag each ESensorCMD with an EVoltageType. Every line
 * is data passed to AddMemMapItem, AddCloneTestMapItem or AddCmdMapItem, so storage, lookup and
 * any handling of repeated IDs belong to those helpers in the partial SensorMap class.
 */
using System;

using BralaVex;

namespace BriroMex
{
    public partial class SensorMap
    {
        #region Memory IDs in v2.9

        /// <summary>
        /// Configure the memory map based on The G4V27 sensor.
        /// </summary>
        private void InitG4V27MemoryMap()
        {
            // The second argument is an offset, and each offset steps forward by the fifth
            // argument, the width. REQSWV through SWREV each take one byte at 0 to 4, and
            // SERIALNUMBER takes four bytes at 5, so MAXRANGEOP starts at 9 = 5 + 4. An entry
            // inserted here, or a width changed here, has to shift the later offsets or it will
            // overlap a neighbor's span.
            AddMemMapItem(EMemoryID.REQSWV, 0, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0);
            // Any values after the EListType are passed through as written. PRDTYPEID passes nine
            // with EBIT and PRDFAMILYID passes three with EListType.None, so the helper takes a
            // variable count of them.
            AddMemMapItem(EMemoryID.PRDTYPEID, 1, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.EBIT, 1075, 1149, 1152, 1156, 1157, 1158, 1159, 1161, 1162);
            AddMemMapItem(EMemoryID.PRDFAMILYID, 2, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None, 1141, 1151, 1154);
            AddMemMapItem(EMemoryID.HDWREV, 3, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0);
            AddMemMapItem(EMemoryID.SWREV, 4, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0);
            // On every ERang entry the eighth argument is the largest unsigned value for the
            // width. Four bytes give 2^32 − 1 = 4294967295, two bytes give 65535 and, at
            // DEFHYSTERESIS, one byte gives 255. If you change a width, change this value with it.
            AddMemMapItem(EMemoryID.SERIALNUMBER, 5, EReadWrite.eRD, EMemoryType.EINT, 4, 0, 0, 4294967295, EListType.ERang);
            // MAXRANGEOP at 9 and MAXRANGEREL at 11 are the limit IDs named by the ERANGE clone
            // tests further down, so those tests depend on their offsets and widths.
            AddMemMapItem(EMemoryID.MAXRANGEOP, 9, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.MAXRANGEREL, 11, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            // The four DEFRANGE entries fill consecutive two-byte slots at 13, 15, 17 and 19 and
            // end at 20. The one-byte DEFHYSTERESIS follows at 21.
            AddMemMapItem(EMemoryID.DEFRANGE1OP, 13, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DEFRANGE1REL, 15, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DEFRANGE2OP, 17, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DEFRANGE2REL, 19, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DEFHYSTERESIS, 21, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 255, EListType.ERang);
            // PRGMATRIX spans six bytes from 22, that is 22 to 27. The TYPEFLAG RST0 to RST5 bit
            // entries below reuse exactly those bytes, so the same memory is declared both as one
            // ELONG block and as single bits. DATETIME then starts at 28 = 22 + 6.
            AddMemMapItem(EMemoryID.PRGMATRIX, 22, EReadWrite.eRD, EMemoryType.ELONG, 6, 0, 0, 0);
            // The sixth argument is an index from 0 to 7 inside the byte at the offset. All eight
            // TYPEFLAGnRST0 entries share offset 27 and differ only in that index. For example,
            // TYPEFLAG3RST0 is index 2 of byte 27.
            AddMemMapItem(EMemoryID.TYPEFLAG1RST0, 27, EReadWrite.eRD, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EBIT, 1073, 1146);
            AddMemMapItem(EMemoryID.TYPEFLAG2RST0, 27, EReadWrite.eRD, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EBIT, 1015, 1091);
            AddMemMapItem(EMemoryID.TYPEFLAG3RST0, 27, EReadWrite.eRD, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EBIT, 1048, 1124);
            AddMemMapItem(EMemoryID.TYPEFLAG4RST0, 27, EReadWrite.eRD, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EBIT, 1005, 1079);
            AddMemMapItem(EMemoryID.TYPEFLAG5RST0, 27, EReadWrite.eRD, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EBIT, 1038, 1112);
            AddMemMapItem(EMemoryID.TYPEFLAG6RST0, 27, EReadWrite.eRD, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EBIT, 1025, 1100);
            AddMemMapItem(EMemoryID.TYPEFLAG7RST0, 27, EReadWrite.eRD, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EBIT, 1058, 1132);
            AddMemMapItem(EMemoryID.TYPEFLAG8RST0, 27, EReadWrite.eRD, EMemoryType.EBIT, 1, 7, 0, 0, EListType.EBIT, 1069, 1142);
            // The RST groups run backwards through PRGMATRIX: RST0 is at 27, RST1 at 26, and so
            // on, so group k sits at byte 27 − k. RST1 here is 27 − 1 = 26.
            AddMemMapItem(EMemoryID.TYPEFLAG1RST1, 26, EReadWrite.eRD, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EBIT, 1018, 1093);
            AddMemMapItem(EMemoryID.TYPEFLAG2RST1, 26, EReadWrite.eRD, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EBIT, 1051, 1126);
            AddMemMapItem(EMemoryID.TYPEFLAG3RST1, 26, EReadWrite.eRD, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EBIT, 1006, 1080);
            AddMemMapItem(EMemoryID.TYPEFLAG4RST1, 26, EReadWrite.eRD, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EBIT, 1039, 1113);
            AddMemMapItem(EMemoryID.TYPEFLAG5RST1, 26, EReadWrite.eRD, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EBIT, 1074, 1148);
            AddMemMapItem(EMemoryID.TYPEFLAG6RST1, 26, EReadWrite.eRD, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EBIT, 1024, 1099);
            AddMemMapItem(EMemoryID.TYPEFLAG7RST1, 26, EReadWrite.eRD, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EBIT, 1057, 1131);
            AddMemMapItem(EMemoryID.TYPEFLAG8RST1, 26, EReadWrite.eRD, EMemoryType.EBIT, 1, 7, 0, 0, EListType.EBIT, 1029, 1104);
            // RST2 is at byte 25 = 27 − 2, again with indexes 0 to 7 in name order.
            AddMemMapItem(EMemoryID.TYPEFLAG1RST2, 25, EReadWrite.eRD, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EBIT, 1062, 1136);
            AddMemMapItem(EMemoryID.TYPEFLAG2RST2, 25, EReadWrite.eRD, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EBIT, 1017, 1092);
            AddMemMapItem(EMemoryID.TYPEFLAG3RST2, 25, EReadWrite.eRD, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EBIT, 1050, 1125);
            AddMemMapItem(EMemoryID.TYPEFLAG4RST2, 25, EReadWrite.eRD, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EBIT, 1012, 1086);
            AddMemMapItem(EMemoryID.TYPEFLAG5RST2, 25, EReadWrite.eRD, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EBIT, 1045, 1119);
            AddMemMapItem(EMemoryID.TYPEFLAG6RST2, 25, EReadWrite.eRD, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EBIT, 1001, 1076);
            AddMemMapItem(EMemoryID.TYPEFLAG7RST2, 25, EReadWrite.eRD, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EBIT, 1034, 1109);
            AddMemMapItem(EMemoryID.TYPEFLAG8RST2, 25, EReadWrite.eRD, EMemoryType.EBIT, 1, 7, 0, 0, EListType.EBIT, 1070, 1145);
            // RST3 is at byte 24 = 27 − 3.
            AddMemMapItem(EMemoryID.TYPEFLAG1RST3, 24, EReadWrite.eRD, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EBIT, 1002, 1077);
            AddMemMapItem(EMemoryID.TYPEFLAG2RST3, 24, EReadWrite.eRD, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EBIT, 1035, 1110);
            AddMemMapItem(EMemoryID.TYPEFLAG3RST3, 24, EReadWrite.eRD, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EBIT, 1027, 1102);
            AddMemMapItem(EMemoryID.TYPEFLAG4RST3, 24, EReadWrite.eRD, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EBIT, 1060, 1134);
            AddMemMapItem(EMemoryID.TYPEFLAG5RST3, 24, EReadWrite.eRD, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EBIT, 1013, 1087);
            AddMemMapItem(EMemoryID.TYPEFLAG6RST3, 24, EReadWrite.eRD, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EBIT, 1046, 1120);
            AddMemMapItem(EMemoryID.TYPEFLAG7RST3, 24, EReadWrite.eRD, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EBIT, 1068, 1144);
            AddMemMapItem(EMemoryID.TYPEFLAG8RST3, 24, EReadWrite.eRD, EMemoryType.EBIT, 1, 7, 0, 0, EListType.EBIT, 1068, 1144);
            // RST4 is at byte 23 = 27 − 4, with the same index pattern as the groups above.
            AddMemMapItem(EMemoryID.TYPEFLAG1RST4, 23, EReadWrite.eRD, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EBIT, 1068, 1144);
            AddMemMapItem(EMemoryID.TYPEFLAG2RST4, 23, EReadWrite.eRD, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EBIT, 1068, 1144);
            AddMemMapItem(EMemoryID.TYPEFLAG3RST4, 23, EReadWrite.eRD, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EBIT, 1068, 1144);
            AddMemMapItem(EMemoryID.TYPEFLAG4RST4, 23, EReadWrite.eRD, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EBIT, 1068, 1144);
            AddMemMapItem(EMemoryID.TYPEFLAG5RST4, 23, EReadWrite.eRD, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EBIT, 1068, 1144);
            AddMemMapItem(EMemoryID.TYPEFLAG6RST4, 23, EReadWrite.eRD, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EBIT, 1068, 1144);
            AddMemMapItem(EMemoryID.TYPEFLAG7RST4, 23, EReadWrite.eRD, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EBIT, 1068, 1144);
            AddMemMapItem(EMemoryID.TYPEFLAG8RST4, 23, EReadWrite.eRD, EMemoryType.EBIT, 1, 7, 0, 0, EListType.EBIT, 1068, 1144);
            // RST5 closes the pattern at byte 22, the first byte of PRGMATRIX.
            AddMemMapItem(EMemoryID.TYPEFLAG1RST5, 22, EReadWrite.eRD, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EBIT, 1068, 1144);
            AddMemMapItem(EMemoryID.TYPEFLAG2RST5, 22, EReadWrite.eRD, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EBIT, 1068, 1144);
            AddMemMapItem(EMemoryID.TYPEFLAG3RST5, 22, EReadWrite.eRD, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EBIT, 1068, 1144);
            AddMemMapItem(EMemoryID.TYPEFLAG4RST5, 22, EReadWrite.eRD, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EBIT, 1068, 1144);
            AddMemMapItem(EMemoryID.TYPEFLAG5RST5, 22, EReadWrite.eRD, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EBIT, 1068, 1144);
            AddMemMapItem(EMemoryID.TYPEFLAG6RST5, 22, EReadWrite.eRD, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EBIT, 1068, 1144);
            AddMemMapItem(EMemoryID.TYPEFLAG7RST5, 22, EReadWrite.eRD, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EBIT, 1068, 1144);
            AddMemMapItem(EMemoryID.TYPEFLAG8RST5, 22, EReadWrite.eRD, EMemoryType.EBIT, 1, 7, 0, 0, EListType.EBIT, 1068, 1144);
            // From DATETIME on, the entries use eRW, while every entry above this line uses eRD.
            // DATETIME takes EDATE over the four bytes 28 to 31, SENSORTYPERST is the single byte
            // at 32, and PROGRAMMERSN takes four bytes from 33.
            AddMemMapItem(EMemoryID.DATETIME, 28, EReadWrite.eRW, EMemoryType.EDATE, 4, 0, 0, 0);
            AddMemMapItem(EMemoryID.SENSORTYPERST, 32, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.EBIT, 1072, 1147, 1155, 1160);
            // PROGRAMMERSN has no list type and passes zeros where SERIALNUMBER passes its
            // 4294967295 maximum. Although both are four-byte EINT entries, only SERIALNUMBER
            // declares a range.
            AddMemMapItem(EMemoryID.PROGRAMMERSN, 33, EReadWrite.eRW, EMemoryType.EINT, 4, 0, 0, 0);
            // TYPEFLAG RST6 does not follow the 27 − k pattern. It sits at byte 49 in the writable
            // block, indexes 0 to 7, while RST0 to RST5 stay read-only inside PRGMATRIX.
            AddMemMapItem(EMemoryID.TYPEFLAG1RST6, 49, EReadWrite.eRW, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EBIT, 1021, 1096);
            AddMemMapItem(EMemoryID.TYPEFLAG2RST6, 49, EReadWrite.eRW, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EBIT, 1016, 1106);
            AddMemMapItem(EMemoryID.TYPEFLAG3RST6, 49, EReadWrite.eRW, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EBIT, 1023, 1098);
            AddMemMapItem(EMemoryID.TYPEFLAG4RST6, 49, EReadWrite.eRW, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EBIT, 1008, 1082);
            AddMemMapItem(EMemoryID.TYPEFLAG5RST6, 49, EReadWrite.eRW, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EBIT, 1022, 1097);
            AddMemMapItem(EMemoryID.TYPEFLAG6RST6, 49, EReadWrite.eRW, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EBIT, 1004, 1078);
            AddMemMapItem(EMemoryID.TYPEFLAG7RST6, 49, EReadWrite.eRW, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EBIT, 1020, 1095);
            AddMemMapItem(EMemoryID.TYPEFLAG8RST6, 49, EReadWrite.eRW, EMemoryType.EBIT, 1, 7, 0, 0, EListType.EBIT, 1067, 1143);
            // Bytes 50 and 51 hold only single-index EBIT entries. Byte 50 uses indexes 0 and 1,
            // and byte 51 uses indexes 0 through 6 for MAXTURNONCOUNTS through CURCOUNT2.
            AddMemMapItem(EMemoryID.MAXOPERATECOUNTS, 50, EReadWrite.eRW, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EBIT, 1000, 1089);
            AddMemMapItem(EMemoryID.MAXRELEASECOUNTS, 50, EReadWrite.eRW, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EBIT, 1000, 1088);
            AddMemMapItem(EMemoryID.MAXTURNONCOUNTS, 51, EReadWrite.eRW, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EBIT, 1032, 1107);
            AddMemMapItem(EMemoryID.MAXTURNOFFCOUNTS, 51, EReadWrite.eRW, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EBIT, 1010, 1084);
            AddMemMapItem(EMemoryID.MAXTURNON2COUNTS, 51, EReadWrite.eRW, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EBIT, 1011, 1085);
            AddMemMapItem(EMemoryID.MAXTURNOFF2COUNTS, 51, EReadWrite.eRW, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EBIT, 1009, 1083);
            AddMemMapItem(EMemoryID.MAXMINLIGHTTHRESH, 51, EReadWrite.eRW, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EBIT, 1030, 1105);
            AddMemMapItem(EMemoryID.CURCOUNT1, 51, EReadWrite.eRW, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EBIT, 1026, 1101);
            AddMemMapItem(EMemoryID.CURCOUNT2, 51, EReadWrite.eRW, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EBIT, 1033, 1108);
            // The 1RST settings fill six two-byte slots at 52, 54, 56, 58, 60 and 62. The 2RST set
            // further down repeats this layout 31 bytes later, so OPRANGE1RST at 52 pairs with
            // OPRANGE2RST at 83, and UNDERSPEEDLIMIT1RST at 62 pairs with UNDERSPEEDLIMIT2RST at
            // 93.
            AddMemMapItem(EMemoryID.OPRANGE1RST, 52, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.RELRANGE1RST, 54, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DELAYONTIME1RST, 56, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DELAYOFFTIME1RST, 58, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT1RST, 60, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT1RST, 62, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            // SENSETYPEFLAG1RST0 to RST7 take indexes 0 to 7 of byte 80. The SENSETYPEFLAG2
            // entries continue on byte 81 with two indexes and on byte 82 with seven.
            AddMemMapItem(EMemoryID.SENSETYPEFLAG1RST0, 80, EReadWrite.eRW, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EBIT, 1054, 1128);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG1RST1, 80, EReadWrite.eRW, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EBIT, 1049, 1138);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG1RST2, 80, EReadWrite.eRW, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EBIT, 1056, 1130);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG1RST3, 80, EReadWrite.eRW, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EBIT, 1041, 1115);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG1RST4, 80, EReadWrite.eRW, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EBIT, 1055, 1129);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG1RST5, 80, EReadWrite.eRW, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EBIT, 1037, 1111);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG1RST6, 80, EReadWrite.eRW, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EBIT, 1053, 1127);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG1RST7, 80, EReadWrite.eRW, EMemoryType.EBIT, 1, 7, 0, 0, EListType.EBIT, 1067, 1143);
            // Byte 81 carries only indexes 0 and 1, for SENSETYPEFLAG2RST0 and RST1.
            AddMemMapItem(EMemoryID.SENSETYPEFLAG2RST0, 81, EReadWrite.eRW, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EBIT, 1000, 1122);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG2RST1, 81, EReadWrite.eRW, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EBIT, 1000, 1121);
            // Indexes restart at 0 on byte 82, so SENSETYPEFLAG2RST2 is index 0 there, not index
            // 2. The number in these names does not give the index; read the sixth argument
            // instead.
            AddMemMapItem(EMemoryID.SENSETYPEFLAG2RST2, 82, EReadWrite.eRW, EMemoryType.EBIT, 1, 0, 0, 0, EListType.EBIT, 1064, 1139);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG2RST3, 82, EReadWrite.eRW, EMemoryType.EBIT, 1, 1, 0, 0, EListType.EBIT, 1042, 1116);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG2RST4, 82, EReadWrite.eRW, EMemoryType.EBIT, 1, 2, 0, 0, EListType.EBIT, 1044, 1118);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG2RST5, 82, EReadWrite.eRW, EMemoryType.EBIT, 1, 3, 0, 0, EListType.EBIT, 1043, 1117);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG2RST7, 82, EReadWrite.eRW, EMemoryType.EBIT, 1, 4, 0, 0, EListType.EBIT, 1063, 1137);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG2RST8, 82, EReadWrite.eRW, EMemoryType.EBIT, 1, 5, 0, 0, EListType.EBIT, 1059, 1133);
            AddMemMapItem(EMemoryID.SENSETYPEFLAG2RST9, 82, EReadWrite.eRW, EMemoryType.EBIT, 1, 6, 0, 0, EListType.EBIT, 1065, 1140);
            // These have the same six-slot layout as the 1RST entries at 52 to 62, shifted by 31.
            // A width change in one set moves only that set's offsets here.
            AddMemMapItem(EMemoryID.OPRANGE2RST, 83, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.RELRANGE2RST, 85, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DELAYONTIME2RST, 87, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DELAYOFFTIME2RST, 89, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.OVERSPEEDLIMIT2RST, 91, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.UNDERSPEEDLIMIT2RST, 93, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            // These calls stop after the width and use the helper's shorter form, so no range
            // maximum or list type is passed. They run as two-byte slots from 111 to 121, then
            // three single bytes at 123, 124 and 125, then two-byte slots at 126 and 128.
            AddMemMapItem(EMemoryID.TURNONCOUNTSRST, 111, EReadWrite.eRW, EMemoryType.EINT, 2);
            AddMemMapItem(EMemoryID.TURNOFFCOUNTSRST, 113, EReadWrite.eRW, EMemoryType.EINT, 2);
            AddMemMapItem(EMemoryID.TURNONCOUNTS2RST, 115, EReadWrite.eRW, EMemoryType.EINT, 2);
            AddMemMapItem(EMemoryID.TURNOFFCOUNTS2RST, 117, EReadWrite.eRW, EMemoryType.EINT, 2);
            AddMemMapItem(EMemoryID.MAXOPERATECOUNTSRST, 119, EReadWrite.eRW, EMemoryType.EINT, 2);
            AddMemMapItem(EMemoryID.MAXRELEASECOUNTSRST, 121, EReadWrite.eRW, EMemoryType.EINT, 2);
            AddMemMapItem(EMemoryID.DIAGNOSTICFLAGRST, 123, EReadWrite.eRW, EMemoryType.EBYTE, 1);
            AddMemMapItem(EMemoryID.TOOCLOSECOUNTSRST, 124, EReadWrite.eRW, EMemoryType.EINT, 1);
            AddMemMapItem(EMemoryID.COUNTMODERST, 125, EReadWrite.eRW, EMemoryType.EBYTE, 1);
            AddMemMapItem(EMemoryID.LOWTHERMRST, 126, EReadWrite.eRW, EMemoryType.EINT, 2);
            AddMemMapItem(EMemoryID.HIGHTHERMRST, 128, EReadWrite.eRW, EMemoryType.EINT, 2);
            // CLONINGFACTORRST is the only EFLOAT entry. It takes the four bytes 130 to 133, so
            // MAXSENSORCOUNTSRST starts at 134 = 130 + 4.
            AddMemMapItem(EMemoryID.CLONINGFACTORRST, 130, EReadWrite.eRW, EMemoryType.EFLOAT, 4);
            AddMemMapItem(EMemoryID.MAXSENSORCOUNTSRST, 134, EReadWrite.eRW, EMemoryType.EINT, 2);
            // Unlike the single-index SENSETYPEFLAG entries, SENSETYPEFLAG1RST8 is declared as a
            // whole EBYTE at 136, with a 255 maximum and three EBIT list values. PASSWORDLENGTHRST
            // then takes the next byte, 137.
            AddMemMapItem(EMemoryID.SENSETYPEFLAG1RST8, 136, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 255, EListType.EBIT, 1071, 1150, 1153);
            AddMemMapItem(EMemoryID.PASSWORDLENGTHRST, 137, EReadWrite.eRW, EMemoryType.EBYTE, 1);
            // The four OPERFREQSPD entries all use offset 0, which REQSWV also uses, with ECONST.
            // They are the only entries whose seventh argument is not 0 (80, 40, 10 and 2), so
            // they share a location and differ only in ID and that value.
            AddMemMapItem(EMemoryID.OPERFREQSPD1, 0, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 80, 0, EListType.ECONST);
            AddMemMapItem(EMemoryID.OPERFREQSPD2, 0, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 40, 0, EListType.ECONST);
            AddMemMapItem(EMemoryID.OPERFREQSPD3, 0, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 10, 0, EListType.ECONST);
            AddMemMapItem(EMemoryID.OPERFREQSPD4, 0, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 2, 0, EListType.ECONST);

            // Each AddCloneTestMapItem call links the first ID to the IDs in its array. The form
            // without an ETestType passes just the IDs, and the ERANGE form further down adds a
            // test type in front. For example, TYPEFLAG2RST0 links to the one ID TYPEFLAG1RST0.
            AddCloneTestMapItem(EMemoryID.TYPEFLAG2RST0, new EMemoryID[] { EMemoryID.TYPEFLAG1RST0 });
            AddCloneTestMapItem(EMemoryID.TYPEFLAG3RST0, new EMemoryID[] { EMemoryID.TYPEFLAG2RST0 });
            // An array may point outside its own byte. TYPEFLAG4RST0 at byte 27 links to
            // TYPEFLAG1RST6 at byte 49, and TYPEFLAG6RST0 links to TYPEFLAG1RST2 at byte 25.
            AddCloneTestMapItem(EMemoryID.TYPEFLAG4RST0, new EMemoryID[] { EMemoryID.TYPEFLAG1RST6 });
            AddCloneTestMapItem(EMemoryID.TYPEFLAG5RST0, new EMemoryID[] { EMemoryID.TYPEFLAG2RST6 });
            AddCloneTestMapItem(EMemoryID.TYPEFLAG6RST0, new EMemoryID[] { EMemoryID.TYPEFLAG1RST2 });
            AddCloneTestMapItem(EMemoryID.TYPEFLAG7RST0, new EMemoryID[] { EMemoryID.TYPEFLAG2RST2 });
            // TYPEFLAG1RST1 links to the 1RST operate and release ranges at 52 and 54. The next
            // line links TYPEFLAG2RST1 to the 2RST pair at 83 and 85.
            AddCloneTestMapItem(EMemoryID.TYPEFLAG1RST1, new EMemoryID[] { EMemoryID.OPRANGE1RST, EMemoryID.RELRANGE1RST });
            AddCloneTestMapItem(EMemoryID.TYPEFLAG2RST1, new EMemoryID[] { EMemoryID.OPRANGE2RST, EMemoryID.RELRANGE2RST });
            // TYPEFLAG3RST1 mixes a flag with the 2RST range pair in one three-ID array, so an
            // array is not limited to one kind of entry.
            AddCloneTestMapItem(EMemoryID.TYPEFLAG3RST1, new EMemoryID[] { EMemoryID.TYPEFLAG2RST3, EMemoryID.OPRANGE2RST, EMemoryID.RELRANGE2RST });
            AddCloneTestMapItem(EMemoryID.TYPEFLAG4RST1, new EMemoryID[] { EMemoryID.OPRANGE2RST, EMemoryID.RELRANGE2RST });
            // Arrays can be longer: this one holds six IDs, ending with the 1RST delay times at 56
            // and 58.
            AddCloneTestMapItem(EMemoryID.TYPEFLAG6RST1, new EMemoryID[] {
                EMemoryID.TIMEFLAG1RST0, EMemoryID.TIMEFLAG1RST1,
                EMemoryID.TIMEFLAG1RST2, EMemoryID.TIMEFLAG1RST3,
                EMemoryID.DELAYONTIME1RST, EMemoryID.DELAYOFFTIME1RST });
            // Mirrors the previous call for the 2RST set, ending with the delay times at 87 and
            // 89.
            AddCloneTestMapItem(EMemoryID.TYPEFLAG7RST1, new EMemoryID[] {
                EMemoryID.TIMEFLAG2RST0, EMemoryID.TIMEFLAG2RST1,
                EMemoryID.TIMEFLAG2RST2, EMemoryID.TIMEFLAG2RST3,
                EMemoryID.DELAYONTIME2RST, EMemoryID.DELAYOFFTIME2RST });
            // The speed limit pairs are linked the same way: the 1RST limits at 60 and 62 here,
            // and the 2RST limits at 91 and 93 on the next line.
            AddCloneTestMapItem(EMemoryID.TYPEFLAG8RST1, new EMemoryID[] { EMemoryID.OVERSPEEDLIMIT1RST, EMemoryID.UNDERSPEEDLIMIT1RST });
            AddCloneTestMapItem(EMemoryID.TYPEFLAG1RST2, new EMemoryID[] { EMemoryID.OVERSPEEDLIMIT2RST, EMemoryID.UNDERSPEEDLIMIT2RST });
            // These four calls each link one TYPEFLAG of byte 25 to a single SENSETYPEFLAG entry.
            AddCloneTestMapItem(EMemoryID.TYPEFLAG2RST2, new EMemoryID[] { EMemoryID.SENSETYPEFLAG1RST1 });
            AddCloneTestMapItem(EMemoryID.TYPEFLAG3RST2, new EMemoryID[] { EMemoryID.SENSETYPEFLAG1RST2 });
            AddCloneTestMapItem(EMemoryID.TYPEFLAG4RST2, new EMemoryID[] { EMemoryID.SENSETYPEFLAG2RST1 });
            AddCloneTestMapItem(EMemoryID.TYPEFLAG5RST2, new EMemoryID[] { EMemoryID.SENSETYPEFLAG2RST2 });
            AddCloneTestMapItem(EMemoryID.TYPEFLAG8RST2, new EMemoryID[] { EMemoryID.COUNTBUFFERMASKRST });
            // The ERANGE entries tie each writable range to the read-only maximum in the same
            // direction. Both OPRANGE entries point to MAXRANGEOP at 9, and both RELRANGE entries
            // point to MAXRANGEREL at 11, so one limit serves the 1RST and 2RST sets.
            AddCloneTestMapItem(ETestType.ERANGE, EMemoryID.OPRANGE1RST, new EMemoryID[] { EMemoryID.MAXRANGEOP });
            AddCloneTestMapItem(ETestType.ERANGE, EMemoryID.RELRANGE1RST, new EMemoryID[] { EMemoryID.MAXRANGEREL });
            AddCloneTestMapItem(ETestType.ERANGE, EMemoryID.OPRANGE2RST, new EMemoryID[] { EMemoryID.MAXRANGEOP });
            AddCloneTestMapItem(ETestType.ERANGE, EMemoryID.RELRANGE2RST, new EMemoryID[] { EMemoryID.MAXRANGEREL });

            // Each AddCmdMapItem call pairs one ESensorCMD with an EVoltageType. Most carry ACDC,
            // and DC is given to a smaller set: the two AdjustToClose commands, SetSetSinkingNPN,
            // and the run from EnableAutoConfig to EnableDualOutput.
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.AdjustToCloseInward);
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.AdjustToCloseOutward);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetSensorFast);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetSensorMedium);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetSensorSlow);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.CalcRangeFromCount);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.ADErase);
            // The user-configuration and factory backup and restore commands are each registered
            // once, all as ACDC.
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
            // CH1NormallyOpen and CH1NormallyClosed carry ACDC. They are separate commands from
            // DCNormallyOpen and DCNormallyClosed further down, which carry DC.
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.CH1NormallyOpen);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.CH1NormallyClosed);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.DumpDiag);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.ToggleFerrousMode2);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.GetEEPROMByte);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.GetSensorTemp);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.PutEEPROMByte);
            // SetSetSinkingNPN is the only DC entry between ACDC commands here. The voltage tag is
            // passed on each call, so moving a line keeps its tag.
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.SetSetSinkingNPN);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetOperate1);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetPNPOrPLC);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetMaximumRange);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetRelease1);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetThruBeamOn);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetThruBeamOff);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.QueryTypeFlags);
            // A run of five DC commands, EnableAutoConfig through EnableDualOutput.
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.EnableAutoConfig);
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.EnableAnalogOutput);
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.DCNormallyOpen);
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.DCNormallyClosed);
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.EnableDualOutput);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.QueryHealthDiagCode);
            // ToggleFerrousMode1 is registered here and ToggleFerrousMode2 earlier; the list is
            // not sorted by command name.
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.ToggleFerrousMode1);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.EnableHealthOutput);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetOperate2);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetRelease2);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetSingleChannel);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.QueryLSBOfThermister);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.Query);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetOperateWH1);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.Flash);
            // LockSensor is the last registration. Another command for this layout takes one more
            // call that names its voltage type.
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.LockSensor);
        }

        #endregion
    }
}
