/*
 * Registers the G5V50 memory map, clone test links and command set through the AddMemMapItem,
 * AddCloneTestMapItem and AddCmdMapItem helpers of the partial SensorMap class. Each AddMemMapItem
 * call gives an EMemoryID a byte address, an access flag, a value type, a byte size, a bit
 * position, a low and a high limit, and an EListType, optionally followed by list values.
 * Addresses run from 0 to 180. There is a channel-1 block from 32, a channel-2 block from 96 and
 * common settings from 160. Clone test pairings and commands are registered only after every
 * memory entry.
 */
using BralaVex;

namespace BriroMex
{
    public partial class SensorMap
    {
        /// <summary>
        /// Fills the map in a fixed order: memory entries, then clone test links, then commands.
        /// Several calls share one address, for example 5, 6, 22 or 32. They carry different
        /// EMemoryIDs, so they are separate views of the same bytes rather than repeats.
        /// </summary>
        private void InitG5V50MemoryMap()
        {
            
            // Addresses are byte offsets laid end to end. An entry at address A with size S leaves
            // A + S as the next free address, so the four-byte date at 0 puts REQSWV at 4.
            // Resizing any entry means every later address has to be shifted to match.
            AddMemMapItem(EMemoryID.DATETIME, 0, EReadWrite.eRW, EMemoryType.EDATE, 4, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.REQSWV, 4, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            // PHYSICALHDWR1, a writable byte, and BASEMODELHDWR1, a read-only list entry, both sit
            // at address 5, so the same byte is read in two ways.
            AddMemMapItem(EMemoryID.PHYSICALHDWR1, 5, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.BASEMODELHDWR1, 5, EReadWrite.eRD, EMemoryType.ELIST, 1, 0, 0, 0, EListType.None, 1141, 1151, 1154);
            // MODELHDWR1 and MODELHDWR2 share address 6 and the same fifteen list values. As
            // one-byte EINT entries they fill only address 6, so PHYSICALSYSTEM follows at 7.
            AddMemMapItem(EMemoryID.MODELHDWR1, 6, EReadWrite.eRD, EMemoryType.EINT, 1, 0, 0, 0, EListType.EList, 1075, 1149, 1152, 1156, 1157, 1158, 1159, 1161, 1162, 1234, 1235, 1236, 1237, 1238, 1239);
            AddMemMapItem(EMemoryID.MODELHDWR2, 6, EReadWrite.eRD, EMemoryType.EINT, 1, 0, 0, 0, EListType.EList, 1075, 1149, 1152, 1156, 1157, 1158, 1159, 1161, 1162, 1234, 1235, 1236, 1237, 1238, 1239);
            AddMemMapItem(EMemoryID.PHYSICALSYSTEM, 7, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            // With EListType.ERang the last two numbers form a range. Here 0 to 255 spans every
            // value a single byte can hold.
            AddMemMapItem(EMemoryID.HDWRCH1CNFG, 8, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 255, EListType.ERang);
            AddMemMapItem(EMemoryID.HDWRCH2CNFG, 9, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 255, EListType.ERang);
            AddMemMapItem(EMemoryID.INPUT1CNFG, 10, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.HDWREV, 11, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.SWREV, 12, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            // The serial number fills four bytes, 13 to 16. Its upper limit 4294967295 is 2^32 −
            // 1, the largest unsigned four-byte value, so the next entry starts at 17.
            AddMemMapItem(EMemoryID.SERIALNUMBER, 13, EReadWrite.eRD, EMemoryType.EINT, 4, 0, 0, 4294967295, EListType.ERang);
            // PRGMATRIX reads bytes 17 through 22 as one six-byte read-only value. The
            // CONFIGMATRIX entries that follow each name a single bit inside those same six bytes,
            // so OPERFREQSPD1 begins at 23.
            AddMemMapItem(EMemoryID.PRGMATRIX, 17, EReadWrite.eRD, EMemoryType.ELONG, 6, 0, 0, 0, EListType.None);
            // Matrix bits are numbered from the top byte down. Entry n sits at address 22 − (n −
            // 1) / 8 (integer division) with bit position (n − 1) % 8. For example, n = 9 gives 22
            // − 1 = 21 and bit 0, as CONFIGMATRIX9ST shows, and n = 48 gives 22 − 5 = 17 and bit
            // 7. Neighbouring entries differ only in the bit position, 0 to 7.
            AddMemMapItem(EMemoryID.CONFIGMATRIX1ST, 22, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.EList, 1073, 1146);
            AddMemMapItem(EMemoryID.CONFIGMATRIX2ST, 22, EReadWrite.eRD, EMemoryType.EBYTE, 1, 1, 0, 0, EListType.EList, 1015, 1091);
            AddMemMapItem(EMemoryID.CONFIGMATRIX3ST, 22, EReadWrite.eRD, EMemoryType.EBYTE, 1, 2, 0, 0, EListType.EList, 1048, 1124);
            AddMemMapItem(EMemoryID.CONFIGMATRIX4ST, 22, EReadWrite.eRD, EMemoryType.EBYTE, 1, 3, 0, 0, EListType.EList, 1005, 1079);
            AddMemMapItem(EMemoryID.CONFIGMATRIX5ST, 22, EReadWrite.eRD, EMemoryType.EBYTE, 1, 4, 0, 0, EListType.EList, 1038, 1112);
            AddMemMapItem(EMemoryID.CONFIGMATRIX6ST, 22, EReadWrite.eRD, EMemoryType.EBYTE, 1, 5, 0, 0, EListType.EList, 1025, 1100);
            AddMemMapItem(EMemoryID.CONFIGMATRIX7ST, 22, EReadWrite.eRD, EMemoryType.EBYTE, 1, 6, 0, 0, EListType.EList, 1058, 1132);
            AddMemMapItem(EMemoryID.CONFIGMATRIX8ST, 22, EReadWrite.eRD, EMemoryType.EBYTE, 1, 7, 0, 0, EListType.EList, 1069, 1142);
            AddMemMapItem(EMemoryID.CONFIGMATRIX9ST, 21, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.EList, 1018, 1093);
            AddMemMapItem(EMemoryID.CONFIGMATRIX10ST, 21, EReadWrite.eRD, EMemoryType.EBYTE, 1, 1, 0, 0, EListType.EList, 1051, 1126);
            AddMemMapItem(EMemoryID.CONFIGMATRIX11ST, 21, EReadWrite.eRD, EMemoryType.EBYTE, 1, 2, 0, 0, EListType.EList, 1006, 1080);
            AddMemMapItem(EMemoryID.CONFIGMATRIX12ST, 21, EReadWrite.eRD, EMemoryType.EBYTE, 1, 3, 0, 0, EListType.EList, 1039, 1113);
            AddMemMapItem(EMemoryID.CONFIGMATRIX13ST, 21, EReadWrite.eRD, EMemoryType.EBYTE, 1, 4, 0, 0, EListType.EList, 1074, 1148);
            AddMemMapItem(EMemoryID.CONFIGMATRIX14ST, 21, EReadWrite.eRD, EMemoryType.EBYTE, 1, 5, 0, 0, EListType.EList, 1024, 1099);
            AddMemMapItem(EMemoryID.CONFIGMATRIX15ST, 21, EReadWrite.eRD, EMemoryType.EBYTE, 1, 6, 0, 0, EListType.EList, 1057, 1131);
            AddMemMapItem(EMemoryID.CONFIGMATRIX16ST, 21, EReadWrite.eRD, EMemoryType.EBYTE, 1, 7, 0, 0, EListType.EList, 1029, 1104);
            AddMemMapItem(EMemoryID.CONFIGMATRIX17ST, 20, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.EList, 1062, 1136);
            AddMemMapItem(EMemoryID.CONFIGMATRIX18ST, 20, EReadWrite.eRD, EMemoryType.EBYTE, 1, 1, 0, 0, EListType.EList, 1017, 1092);
            AddMemMapItem(EMemoryID.CONFIGMATRIX19ST, 20, EReadWrite.eRD, EMemoryType.EBYTE, 1, 2, 0, 0, EListType.EList, 1050, 1125);
            AddMemMapItem(EMemoryID.CONFIGMATRIX20ST, 20, EReadWrite.eRD, EMemoryType.EBYTE, 1, 3, 0, 0, EListType.EList, 1012, 1086);
            AddMemMapItem(EMemoryID.CONFIGMATRIX21ST, 20, EReadWrite.eRD, EMemoryType.EBYTE, 1, 4, 0, 0, EListType.EList, 1045, 1119);
            AddMemMapItem(EMemoryID.CONFIGMATRIX22ST, 20, EReadWrite.eRD, EMemoryType.EBYTE, 1, 5, 0, 0, EListType.EList, 1001, 1076);
            AddMemMapItem(EMemoryID.CONFIGMATRIX23ST, 20, EReadWrite.eRD, EMemoryType.EBYTE, 1, 6, 0, 0, EListType.EList, 1034, 1109);
            AddMemMapItem(EMemoryID.CONFIGMATRIX24ST, 20, EReadWrite.eRD, EMemoryType.EBYTE, 1, 7, 0, 0, EListType.EList, 1070, 1145);
            // Address 19 holds entries 25 to 32 and address 18 holds entries 33 to 40, following
            // the same top-down numbering.
            AddMemMapItem(EMemoryID.CONFIGMATRIX25ST, 19, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.EList, 1002, 1077);
            AddMemMapItem(EMemoryID.CONFIGMATRIX26ST, 19, EReadWrite.eRD, EMemoryType.EBYTE, 1, 1, 0, 0, EListType.EList, 1035, 1110);
            AddMemMapItem(EMemoryID.CONFIGMATRIX27ST, 19, EReadWrite.eRD, EMemoryType.EBYTE, 1, 2, 0, 0, EListType.EList, 1027, 1102);
            AddMemMapItem(EMemoryID.CONFIGMATRIX28ST, 19, EReadWrite.eRD, EMemoryType.EBYTE, 1, 3, 0, 0, EListType.EList, 1060, 1134);
            AddMemMapItem(EMemoryID.CONFIGMATRIX29ST, 19, EReadWrite.eRD, EMemoryType.EBYTE, 1, 4, 0, 0, EListType.EList, 1013, 1087);
            AddMemMapItem(EMemoryID.CONFIGMATRIX30ST, 19, EReadWrite.eRD, EMemoryType.EBYTE, 1, 5, 0, 0, EListType.EList, 1046, 1120);
            // CONFIGMATRIX31ST through CONFIGMATRIX48ST all use the same list pair, 1068 and 1144.
            // Entries 1 to 30 each have a pair of their own, two values per single-bit entry.
            AddMemMapItem(EMemoryID.CONFIGMATRIX31ST, 19, EReadWrite.eRD, EMemoryType.EBYTE, 1, 6, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CONFIGMATRIX32ST, 19, EReadWrite.eRD, EMemoryType.EBYTE, 1, 7, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CONFIGMATRIX33ST, 18, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CONFIGMATRIX34ST, 18, EReadWrite.eRD, EMemoryType.EBYTE, 1, 1, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CONFIGMATRIX35ST, 18, EReadWrite.eRD, EMemoryType.EBYTE, 1, 2, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CONFIGMATRIX36ST, 18, EReadWrite.eRD, EMemoryType.EBYTE, 1, 3, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CONFIGMATRIX37ST, 18, EReadWrite.eRD, EMemoryType.EBYTE, 1, 4, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CONFIGMATRIX38ST, 18, EReadWrite.eRD, EMemoryType.EBYTE, 1, 5, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CONFIGMATRIX39ST, 18, EReadWrite.eRD, EMemoryType.EBYTE, 1, 6, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CONFIGMATRIX40ST, 18, EReadWrite.eRD, EMemoryType.EBYTE, 1, 7, 0, 0, EListType.EList, 1068, 1144);
            // Address 17, the lowest byte of the matrix, holds entries 41 to 48.
            AddMemMapItem(EMemoryID.CONFIGMATRIX41ST, 17, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CONFIGMATRIX42ST, 17, EReadWrite.eRD, EMemoryType.EBYTE, 1, 1, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CONFIGMATRIX43ST, 17, EReadWrite.eRD, EMemoryType.EBYTE, 1, 2, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CONFIGMATRIX44ST, 17, EReadWrite.eRD, EMemoryType.EBYTE, 1, 3, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CONFIGMATRIX45ST, 17, EReadWrite.eRD, EMemoryType.EBYTE, 1, 4, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CONFIGMATRIX46ST, 17, EReadWrite.eRD, EMemoryType.EBYTE, 1, 5, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CONFIGMATRIX47ST, 17, EReadWrite.eRD, EMemoryType.EBYTE, 1, 6, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CONFIGMATRIX48ST, 17, EReadWrite.eRD, EMemoryType.EBYTE, 1, 7, 0, 0, EListType.EList, 1068, 1144);
            // OPERFREQSPD1 to OPERFREQSPD4 take one byte each, at 23 to 26, directly after the
            // matrix ends at 22.
            AddMemMapItem(EMemoryID.OPERFREQSPD1, 23, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.OPERFREQSPD2, 24, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.OPERFREQSPD3, 25, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.OPERFREQSPD4, 26, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            // Two-byte ranged EINT entries use 0 to 65535, the full unsigned 16-bit span. This one
            // occupies 27 and 28.
            AddMemMapItem(EMemoryID.SENSORSWEETSPOT, 27, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            // GLOBALCONFIGRST is a single byte at 29. Addresses 30 and 31 have no entry, and the
            // channel-1 block begins at 32.
            AddMemMapItem(EMemoryID.GLOBALCONFIGRST, 29, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            // CHANNELCONFIG1RST reads addresses 32 and 33 as one read-only two-byte value. The eRW
            // bit entries below name single bits of the same two bytes. Only bits 0, 3, 4 and 5 of
            // address 32 and bits 0 to 3 of address 33 have their own entries; other bits appear
            // only inside the whole two-byte value.
            AddMemMapItem(EMemoryID.CHANNELCONFIG1RST, 32, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.CH1CONFIGLOBIT0RST, 32, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CH1CONFIGLOBIT3RST, 32, EReadWrite.eRW, EMemoryType.EBYTE, 1, 3, 0, 0, EListType.EList, 1021, 1096);
            AddMemMapItem(EMemoryID.CH1CONFIGLOBIT4RST, 32, EReadWrite.eRW, EMemoryType.EBYTE, 1, 4, 0, 0, EListType.EList, 1230, 1231);
            AddMemMapItem(EMemoryID.CH1CONFIGLOBIT5RST, 32, EReadWrite.eRW, EMemoryType.EBYTE, 1, 5, 0, 0, EListType.EList, 1020, 1095);
            // The HIBIT entries move to address 33, the second byte of the channel-1 configuration
            // word.
            AddMemMapItem(EMemoryID.CH1CONFIGHIBIT0RST, 33, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.EList, 1008, 1082);
            AddMemMapItem(EMemoryID.CH1CONFIGHIBIT1RST, 33, EReadWrite.eRW, EMemoryType.EBYTE, 1, 1, 0, 0, EListType.EList, 1222, 1223);
            AddMemMapItem(EMemoryID.CH1CONFIGHIBIT2RST, 33, EReadWrite.eRW, EMemoryType.EBYTE, 1, 2, 0, 0, EListType.EList, 1226, 1227);
            AddMemMapItem(EMemoryID.CH1CONFIGHIBIT3RST, 33, EReadWrite.eRW, EMemoryType.EBYTE, 1, 3, 0, 0, EListType.EList, 1228, 1229);
            // Read-only DEF entries at 34, 36 and 38 and writable working entries at 39, 41 and 43
            // have matching sizes of 2, 2 and 1. Each working entry is therefore its DEF
            // counterpart shifted by five bytes.
            AddMemMapItem(EMemoryID.DEFRANGE1OP, 34, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DEFRANGE1REL, 36, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DEFRANGE1HYST, 38, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.OPRANGE1RST, 39, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.RELRANGE1RST, 41, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.HYSTRANGE1RST, 43, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.BKGREDUCTION1RST, 44, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            // The turn-on and turn-off counts are two-byte EINT values with both limits 0 and
            // EListType.None, unlike the ranged two-byte fields above them.
            AddMemMapItem(EMemoryID.TURNONCOUNTSRST, 45, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.TURNOFFCOUNTSRST, 47, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            // These analog fields are two bytes wide but limited to 0 through 1023, which is 2^10
            // − 1, the largest 10-bit value.
            AddMemMapItem(EMemoryID.DEFANALOGV1CH1RST, 49, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 1023, EListType.ERang);
            AddMemMapItem(EMemoryID.DEFANALOGV2CH1RST, 51, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 1023, EListType.ERang);
            // ANALOGSLOPE1RST is a four-byte EFLOAT covering 53 to 56, which puts ANALOGOFFSET1RST
            // at 57.
            AddMemMapItem(EMemoryID.ANALOGSLOPE1RST, 53, EReadWrite.eRD, EMemoryType.EFLOAT, 4, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.ANALOGOFFSET1RST, 57, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.ANALOGV1CH1RST, 59, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 1023, EListType.ERang);
            AddMemMapItem(EMemoryID.ANALOGV2CH1RST, 61, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 1023, EListType.ERang);
            // Four single-byte port entries at 63 to 66 close the channel-1 block. Nothing is
            // mapped from 67 to 95.
            AddMemMapItem(EMemoryID.DEFPRIMARYPORT1RST, 63, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.DEFSECONDARYPORT1RST, 64, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.PRIMARYPORT1RST, 65, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.SECONDARYPORT1RST, 66, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            // The channel-2 block repeats channel 1 at an offset of 64 bytes, with the same sizes,
            // types and bit positions: 32 becomes 96, 34 becomes 98, 53 becomes 117 and 66 becomes
            // 130. A layout change in one channel needs the matching change in the other.
            AddMemMapItem(EMemoryID.CHANNELCONFIG2RST, 96, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            // Bit 0 of address 96 and HIBIT2 and HIBIT3 of address 97 reuse channel 1's list
            // pairs. LOBIT3 to LOBIT5, HIBIT0 and HIBIT1 have pairs of their own.
            AddMemMapItem(EMemoryID.CH2CONFIGLOBIT0RST, 96, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.EList, 1068, 1144);
            AddMemMapItem(EMemoryID.CH2CONFIGLOBIT3RST, 96, EReadWrite.eRW, EMemoryType.EBYTE, 1, 3, 0, 0, EListType.EList, 1054, 1128);
            AddMemMapItem(EMemoryID.CH2CONFIGLOBIT4RST, 96, EReadWrite.eRW, EMemoryType.EBYTE, 1, 4, 0, 0, EListType.EList, 1232, 1233);
            AddMemMapItem(EMemoryID.CH2CONFIGLOBIT5RST, 96, EReadWrite.eRW, EMemoryType.EBYTE, 1, 5, 0, 0, EListType.EList, 1053, 1127);
            AddMemMapItem(EMemoryID.CH2CONFIGHIBIT0RST, 97, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.EList, 1041, 1115);
            AddMemMapItem(EMemoryID.CH2CONFIGHIBIT1RST, 97, EReadWrite.eRW, EMemoryType.EBYTE, 1, 1, 0, 0, EListType.EList, 1224, 1225);
            AddMemMapItem(EMemoryID.CH2CONFIGHIBIT2RST, 97, EReadWrite.eRW, EMemoryType.EBYTE, 1, 2, 0, 0, EListType.EList, 1226, 1227);
            AddMemMapItem(EMemoryID.CH2CONFIGHIBIT3RST, 97, EReadWrite.eRW, EMemoryType.EBYTE, 1, 3, 0, 0, EListType.EList, 1228, 1229);
            AddMemMapItem(EMemoryID.DEFRANGE2OP, 98, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DEFRANGE2REL, 100, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.DEFRANGE2HYST, 102, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.OPRANGE2RST, 103, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.RELRANGE2RST, 105, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.HYSTRANGE2RST, 107, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.BKGREDUCTION2RST, 108, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.TURNONCOUNTS2RST, 109, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.TURNOFFCOUNTS2RST, 111, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.DEFANALOGV1CH2RST, 113, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 1023, EListType.ERang);
            AddMemMapItem(EMemoryID.DEFANALOGV2CH2RST, 115, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 1023, EListType.ERang);
            AddMemMapItem(EMemoryID.ANALOGSLOPE2RST, 117, EReadWrite.eRD, EMemoryType.EFLOAT, 4, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.ANALOGOFFSET2RST, 121, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.ANALOGV1CH2RST, 123, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.ANALOGV2CH2RST, 125, EReadWrite.eRW, EMemoryType.EINT, 2, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.DEFPRIMARYPORT2RST, 127, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.DEFSECONDARYPORT2RST, 128, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.PRIMARYPORT2RST, 129, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.SECONDARYPORT2RST, 130, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            // The common block starts with two read-only two-byte maximum-range fields at 160 and
            // 162. Nothing is mapped from 131 to 159.
            AddMemMapItem(EMemoryID.MAXRANGEOP, 160, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            AddMemMapItem(EMemoryID.MAXRANGEREL, 162, EReadWrite.eRD, EMemoryType.EINT, 2, 0, 0, 65535, EListType.ERang);
            // CLONINGFACTORRST is a writable four-byte EFLOAT spanning 164 to 167.
            AddMemMapItem(EMemoryID.CLONINGFACTORRST, 164, EReadWrite.eRW, EMemoryType.EFLOAT, 4, 0, 0, 0, EListType.None);                 
            // COMMNSTOPBISRST and COMMNBAUDRST are one-byte EINT entries whose values come from
            // lists: four values at 168 and two at 169.
            AddMemMapItem(EMemoryID.COMMNSTOPBISRST, 168, EReadWrite.eRW, EMemoryType.EINT, 1, 0, 0, 0, EListType.EList, 1170, 1171, 1172, 1173);
            AddMemMapItem(EMemoryID.COMMNBAUDRST, 169, EReadWrite.eRW, EMemoryType.EINT, 1, 0, 0, 0, EListType.EList, 1167, 1168);               
            AddMemMapItem(EMemoryID.ARRAYMEMBERRST, 170, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.ARBITRATIONCYCLESRST, 171, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.DEFREDLEDADDRESSRST, 172, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.DEFGREENLEDADDRESSRST, 173, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.REDLEDADDRESSRST, 174, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.GREENLEDADDRESSRST, 175, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            // TEACHDELAYRST is the only ranged entry whose low limit is 1 instead of 0, so its
            // range of 1 to 255 leaves out zero.
            AddMemMapItem(EMemoryID.TEACHDELAYRST, 176, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 1, 255, EListType.ERang);
            // LED address bytes at 177 to 180 repeat the pattern of 172 to 175: two read-only DEF
            // bytes, then two writable bytes. The memory layout ends at 180.
            AddMemMapItem(EMemoryID.DEFREDLEDADDRESS2RST, 177, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.DEFGREENLEDADDRESS2RST, 178, EReadWrite.eRD, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.REDLEDADDRESS2RST, 179, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            AddMemMapItem(EMemoryID.GREENLEDADDRESS2RST, 180, EReadWrite.eRW, EMemoryType.EBYTE, 1, 0, 0, 0, EListType.None);
            // The three-ID overload links one configuration-matrix bit to an operate and a release
            // range. Bit 9 maps to channel 1's pair at 39 and 41, and bits 10 and 12 both map to
            // channel 2's pair at 103 and 105. All of these IDs were registered above.
            AddCloneTestMapItem(EMemoryID.CONFIGMATRIX9ST, EMemoryID.OPRANGE1RST, EMemoryID.RELRANGE1RST);
            AddCloneTestMapItem(EMemoryID.CONFIGMATRIX10ST, EMemoryID.OPRANGE2RST, EMemoryID.RELRANGE2RST);
            AddCloneTestMapItem(EMemoryID.CONFIGMATRIX12ST, EMemoryID.OPRANGE2RST, EMemoryID.RELRANGE2RST);
            // The CloneConfirm overload pairs each CLONE ID with one of the maximum-range fields
            // at 160 and 162. Each of those two fields appears twice, once with an M2H ID and once
            // with an H2M ID. The CLONE IDs themselves get no AddMemMapItem entry in this method.
            AddCloneTestMapItem(ETestType.CloneConfirm, EMemoryID.CLONEM2HMAXRANGE, EMemoryID.MAXRANGEOP);
            AddCloneTestMapItem(ETestType.CloneConfirm, EMemoryID.CLONEM2HMAXRANGEREL, EMemoryID.MAXRANGEREL);
            AddCloneTestMapItem(ETestType.CloneConfirm, EMemoryID.CLONEH2MMAXRANGE, EMemoryID.MAXRANGEOP);
            AddCloneTestMapItem(ETestType.CloneConfirm, EMemoryID.CLONEH2MMAXRANGEREL, EMemoryID.MAXRANGEREL);
            // addes some commands
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.CalcRangeFromCount);
            // Each command is registered with an EVoltageType: 30 of the 35 use ACDC and five use
            // DC.
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.ADErase);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.UserCnfgBackup);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.FactoryBackup);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.UserCnfgRestore);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.FactoryRestore);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.BlockRD);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.BlockWR);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.ConvertRange2Counts);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.Const2Swap);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.Swap2Const);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.FlashQuery);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.TeachAuto);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.CH1NormallyOpen);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.CH1NormallyClosed);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.GetSensorTemp);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.XmitErrorCode);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.ClearErrorCode);
            // SetSetSinkingNPN is the first DC-only command. The other four DC commands,
            // EnableAutoConfig, EnableAnalogOutput, DCNormallyOpen and DCNormallyClosed, come a
            // few calls later, between ACDC commands.
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.SetSetSinkingNPN);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetOperate1);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetPNPOrPLC);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetMaximumRange);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetRelease1);
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.EnableAutoConfig);
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.EnableAnalogOutput);
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.DCNormallyOpen);
            AddCmdMapItem(EVoltageType.DC, ESensorCMD.DCNormallyClosed);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetOperate2);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetRelease2);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.Query);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SetOperateWH1);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.Flash);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.SaveFactoryDefaultsAfterComms);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.DoNotDegauss);
            AddCmdMapItem(EVoltageType.ACDC, ESensorCMD.LockSensor);
        }
    }
}
