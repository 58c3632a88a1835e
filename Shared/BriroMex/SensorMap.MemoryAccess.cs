/*
 * Keeps a byte image of one sensor's memory, described by a table of entries keyed by EMemoryID,
 * each giving an address, size, bit offset, type and access flags. InitializeMap fills that table
 * for the sensor's series and software version. It then sizes the byte image, its save copy and
 * the validity bits to cover the highest mapped end, and appends the config list in a fixed order.
 * The address, access and value methods all look an id up through MemoryMapItem and return false,
 * None or null when the id has no entry. MemoryBackup takes a snapshot that DataChanged compares
 * against, and with m_Version at 1 or below every validity check reports true. Clear drops all of
 * this state, so InitializeMap has to run again before any accessor that indexes the arrays is
 * used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace BriroMex
{
    /// <summary>
    /// This class is used to represent the actual Address Map for an individual sensor.  One instance of this class, which is actually a
    /// "Singleon", is instantiated, per Sensor being dealt with during a session.  The class is basically just the Sensor Memory Address Map.
    /// Methods exist to debase the Map and to handle the addresses within the Map.
    /// </summary>
    public partial class SensorMap
    {
        /// <summary>
        /// This method is used to initialize the map based on the actual type of the sensor
        /// under analysis at that time.
        /// </summary>
        private void InitializeMap()
        {

            // Holds each table entry in turn while the sizing loop below finds the highest mapped
            // end address.
            MemoryMap memoryMap;

            // Fills m_MemoryMap for the sensor's series. The sizing loop and the array allocations
            // further down depend on that table, so this switch has to come first.
            switch (m_eSensorType)
            {
                // G2 and G3 sensors both build their table with InitG2VxMemoryMap.
                case BralaVex.ESensorType.G2:
                    InitG2VxMemoryMap();
                    break;
                case BralaVex.ESensorType.G3:
                    InitG2VxMemoryMap();
                    break;
                case BralaVex.ESensorType.G4:
                    // For G4, these fixed addresses and sizes are assigned before the
                    // version-specific table is built. The software version then picks the table:
                    // 37 uses V25, 38 uses V26, 39 or 40 uses V27, and any other value, below 37
                    // or above 40, uses V29.
                    m_ADDataAddress = 0x400;
                    m_ADDataSize = 512;
                    m_SwapDataAddress = 512;
                    m_SwapDataSize = 512;
                    FactoryAddress = 0x600;
                    UserCfgAddress = 0x700;
                    if (m_SensorSoftwareVersion == 37) InitG4V25MemoryMap();
                    else if (m_SensorSoftwareVersion == 38) InitG4V26MemoryMap();
                    else if (m_SensorSoftwareVersion >= 39 && m_SensorSoftwareVersion <= 40) InitG4V27MemoryMap();
                    else InitG4V29MemoryMap();
                    break;
                case BralaVex.ESensorType.G5:
                    // For G5, only the swap area is set here, and a table is built only when the
                    // software version is 80; any other G5 version calls no init method in this
                    // branch.
                    m_SwapDataAddress = 512;
                    m_SwapDataSize = 512;
                    if (m_SensorSoftwareVersion == 80) InitG5V50MemoryMap();
                    break;
                default:
                    // An unknown series makes Trace.Assert report a failure that names the series.
                    // Execution then goes on to the sizing loop with whatever m_MemoryMap already
                    // holds.
                    Trace.Assert(false, "Error", "Unknown sensor Series " + m_eSensorType.ToString());
                    break;
            }

            // The loop only raises m_BufferSize, so it ends as the largest Address + Size over all
            // entries, or its earlier value if that is larger. For example, an entry at 0x700
            // (1792) with Size 16 gives 1808.
            foreach (DictionaryEntry de in m_MemoryMap)
            {
                memoryMap = (MemoryMap)de.Value;
                if (m_BufferSize < memoryMap.Address + memoryMap.Size)
                    m_BufferSize = (short)(memoryMap.Address + memoryMap.Size);
            }
            // The id validity bits are indexed by the integer value of EMemoryID, so each id used
            // with them has to fall below MAXMEMORYID.
            m_ValidEMemoryIdData = new BitArray((int)BralaVex.EMemoryID.MAXMEMORYID);
            // There is one validity bit per address from 0 to m_BufferSize - 1. The byte image and
            // its save copy get one extra byte beyond that.
            m_ValidMemoryData = new BitArray(m_BufferSize);
            m_MemoryArray = new byte[m_BufferSize + 1];
            m_MemoryArraySave = new byte[m_BufferSize + 1];


            // for compatibility with backed up config files we need to keep the order of all items already in the config list and only add new ones at the end
            // that way the indexes will stay the same.
            AddConfigListItem(BralaVex.EMemoryID.REQSWV, 0x0F00, 256, 0, 918, 1595);
            // Each call appends one entry; the comment above explains why the order must stay
            // fixed.
            AddConfigListItem(BralaVex.EMemoryID.MODEL, 0x0F00, 256, 0, 918, 1585);
            AddConfigListItem(BralaVex.EMemoryID.POWERTYPE, 0x0F00, 256, 0, 918, 1590);
            AddConfigListItem(BralaVex.EMemoryID.HDWREV, 0, 256, 0, 918, 1575);
            AddConfigListItem(BralaVex.EMemoryID.SWREV, 0, 256, 0, 918, 1597);
            AddConfigListItem(BralaVex.EMemoryID.SERIALNUMBER, 0x0F00, 256, 0, 918, 1596);
            AddConfigListItem(BralaVex.EMemoryID.DATETIME, 0, 256, 0, 918, 1571);
            AddConfigListItem(BralaVex.EMemoryID.TYPEFLAG1RST0, 0, 3, 1, 915, 1518);
            AddConfigListItem(BralaVex.EMemoryID.TYPEFLAG1RST1, 0x0F00, 3, 1, 914, 1528);
            AddConfigListItem(BralaVex.EMemoryID.TYPEFLAG1RST2, 0, 3, 1, 915, 1520);
            AddConfigListItem(BralaVex.EMemoryID.TYPEFLAG1RST3, 0, 3, 1, 915, 1505);
            AddConfigListItem(BralaVex.EMemoryID.TYPEFLAG1RST4, 0x0F00, 3, 1, 915, 1516);
            AddConfigListItem(BralaVex.EMemoryID.TYPEFLAG1RST5, 0x0F00, 3, 1, 915, 1502);
            AddConfigListItem(BralaVex.EMemoryID.TYPEFLAG1RST6, 0, 3, 1, 915, 1517);
            AddConfigListItem(BralaVex.EMemoryID.TYPEFLAG1RST7, 0x0F00, 3, 2, 917, 1533);
            AddConfigListItem(BralaVex.EMemoryID.TYPEFLAG2RST0, 0, 3, 2, 917, 1553);
            AddConfigListItem(BralaVex.EMemoryID.TYPEFLAG2RST1, 0, 3, 2, 916, 1564);
            AddConfigListItem(BralaVex.EMemoryID.TYPEFLAG2RST2, 0, 3, 2, 917, 1555);
            AddConfigListItem(BralaVex.EMemoryID.TYPEFLAG2RST3, 0, 3, 2, 917, 1539);
            AddConfigListItem(BralaVex.EMemoryID.TYPEFLAG2RST4, 0x0F00, 3, 2, 917, 1551);
            AddConfigListItem(BralaVex.EMemoryID.TYPEFLAG2RST5, 0x0F00, 3, 2, 917, 1536);
            AddConfigListItem(BralaVex.EMemoryID.TYPEFLAG2RST6, 0, 3, 2, 917, 1552);
            AddConfigListItem(BralaVex.EMemoryID.SENSETYPEFLAG1RST1, 0x0F00, 3, 1, 914, 1526);
            AddConfigListItem(BralaVex.EMemoryID.SENSETYPEFLAG1RST2, 0x0F00, 3, 1, 914, 1525);
            AddConfigListItem(BralaVex.EMemoryID.SENSETYPEFLAG2RST1, 0x0F00, 3, 2, 914, 1562);
            AddConfigListItem(BralaVex.EMemoryID.SENSETYPEFLAG2RST2, 0x0F00, 3, 2, 914, 1561);
            AddConfigListItem(BralaVex.EMemoryID.TIMEFLAG1RST0, 0, 3, 1, 915, 1603);
            AddConfigListItem(BralaVex.EMemoryID.TIMEFLAG1RST1, 0, 3, 1, 915, 1529);
            AddConfigListItem(BralaVex.EMemoryID.TIMEFLAG1RST2, 0, 3, 1, 915, 1605);
            AddConfigListItem(BralaVex.EMemoryID.TIMEFLAG1RST3, 0, 3, 1, 915, 1607);
            AddConfigListItem(BralaVex.EMemoryID.TIMEFLAG1RST4, 0, 3, 1, 915, 1609);
            AddConfigListItem(BralaVex.EMemoryID.TIMEFLAG1RST5, 0, 3, 1, 915, 1611);
            AddConfigListItem(BralaVex.EMemoryID.TIMEFLAG1RST6, 0, 3, 1, 915, 1613);
            AddConfigListItem(BralaVex.EMemoryID.TIMEFLAG2RST0, 0, 3, 2, 917, 1604);
            AddConfigListItem(BralaVex.EMemoryID.TIMEFLAG2RST1, 0, 3, 2, 917, 1565);
            AddConfigListItem(BralaVex.EMemoryID.TIMEFLAG2RST2, 0, 3, 2, 917, 1606);
            AddConfigListItem(BralaVex.EMemoryID.TIMEFLAG2RST3, 0, 3, 2, 917, 1608);
            AddConfigListItem(BralaVex.EMemoryID.TIMEFLAG2RST4, 0, 3, 2, 917, 1610);
            AddConfigListItem(BralaVex.EMemoryID.TIMEFLAG2RST5, 0, 3, 2, 917, 1612);
            AddConfigListItem(BralaVex.EMemoryID.TIMEFLAG2RST6, 0, 3, 2, 917, 1614);
            AddConfigListItem(BralaVex.EMemoryID.OPRANGE1RST, 0, 3, 1, 914, 1514);
            AddConfigListItem(BralaVex.EMemoryID.RELRANGE1RST, 0, 3, 1, 914, 1524);
            AddConfigListItem(BralaVex.EMemoryID.OPRANGE2RST, 0, 3, 2, 916, 1548);
            AddConfigListItem(BralaVex.EMemoryID.RELRANGE2RST, 0, 3, 2, 916, 1560);
            AddConfigListItem(BralaVex.EMemoryID.TURNONCOUNTSRST, 0, 256, 1, 914, 1531);
            AddConfigListItem(BralaVex.EMemoryID.TURNOFFCOUNTSRST, 0, 256, 1, 914, 1530);
            AddConfigListItem(BralaVex.EMemoryID.TURNONCOUNTS2RST, 0, 256, 2, 916, 1567);
            AddConfigListItem(BralaVex.EMemoryID.TURNOFFCOUNTS2RST, 0, 256, 2, 916, 1566);
            AddConfigListItem(BralaVex.EMemoryID.DELAYONTIME1RST, 0, 3, 1, 915, 1509);
            AddConfigListItem(BralaVex.EMemoryID.DELAYOFFTIME1RST, 0, 3, 1, 915, 1508);
            AddConfigListItem(BralaVex.EMemoryID.DELAYONTIME2RST, 0, 3, 2, 917, 1543);
            AddConfigListItem(BralaVex.EMemoryID.DELAYOFFTIME2RST, 0, 3, 2, 917, 1542);
            AddConfigListItem(BralaVex.EMemoryID.OVERSPEEDLIMIT1RST, 0, 3, 1, 914, 1522);
            AddConfigListItem(BralaVex.EMemoryID.UNDERSPEEDLIMIT1RST, 0, 3, 1, 914, 1532);
            AddConfigListItem(BralaVex.EMemoryID.OVERSPEEDLIMIT2RST, 0, 3, 2, 916, 1557);
            AddConfigListItem(BralaVex.EMemoryID.UNDERSPEEDLIMIT2RST, 0, 3, 2, 916, 1568);
            AddConfigListItem(BralaVex.EMemoryID.MAXOPERATECOUNTSRST, 0x0F00, 258, 0, 918, 1579);
            AddConfigListItem(BralaVex.EMemoryID.MAXRELEASECOUNTSRST, 0x0F00, 258, 0, 918, 1581);
            AddConfigListItem(BralaVex.EMemoryID.MAXRANGEOP, 0x0F00, 257, 0, 918, 1580);
            AddConfigListItem(BralaVex.EMemoryID.MAXRANGEREL, 0x0F00, 257, 0, 918, 1582);
            AddConfigListItem(BralaVex.EMemoryID.MAXALLOWABLERANGERST, 0x0F00, 256, 0, 918, 1584);
            AddConfigListItem(BralaVex.EMemoryID.DEFRANGE1REL, 0x0F00, 256, 1, 914, 1507);
            AddConfigListItem(BralaVex.EMemoryID.DEFRANGE1OP, 0x0F00, 256, 1, 914, 1506);
            AddConfigListItem(BralaVex.EMemoryID.DEFRANGE2REL, 0x0F00, 256, 2, 916, 1541);
            AddConfigListItem(BralaVex.EMemoryID.DEFRANGE2OP, 0x0F00, 256, 2, 916, 1540);
            AddConfigListItem(BralaVex.EMemoryID.DEFHYSTERESIS, 0x0F00, 256, 0, 911, 1572);
            AddConfigListItem(BralaVex.EMemoryID.DIAGNOSTICFLAGRST, 0x0F00, 1, 0, 918, 1573);
            AddConfigListItem(BralaVex.EMemoryID.TOOCLOSECOUNTSRST, 0x0F00, 1, 0, 911, 1601);
            AddConfigListItem(BralaVex.EMemoryID.COUNTBUFFERMASKRST, 0, 3, 0, 911, 1586);
            AddConfigListItem(BralaVex.EMemoryID.COUNTMODERST, 0x0F00, 0, 0, 900, 1570);
            AddConfigListItem(BralaVex.EMemoryID.LOWTHERMRST, 0x0F00, 0, 0, 900, 1578);
            AddConfigListItem(BralaVex.EMemoryID.HIGHTHERMRST, 0x0F00, 0, 0, 900, 1576);
            AddConfigListItem(BralaVex.EMemoryID.CLONINGFACTORRST, 0x0F00, 0, 0, 900, 1569);
            AddConfigListItem(BralaVex.EMemoryID.MAXSENSORCOUNTSRST, 0x0F00, 0, 0, 903, 1583);
            AddConfigListItem(BralaVex.EMemoryID.RCRECORDCOUNTSRST, 0x0F00, 256, 0, 903, 1593);
            AddConfigListItem(BralaVex.EMemoryID.PASSWORDLENGTHRST, 0x0F00, 0, 0, 900, 1589);
            AddConfigListItem(BralaVex.EMemoryID.TEXT1, 0x0F00, 0, 0, 918, 1598);
            AddConfigListItem(BralaVex.EMemoryID.TEXT2, 0x0F00, 0, 0, 918, 1599);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX, 0x0F00, 256, 0, 910, 1592);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX11, 0x0F00, 256, 0, 910, 1591);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX12, 0x0F00, 256, 1, 910, 1512);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX13, 0x0F00, 256, 2, 910, 1546);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX14, 0x0F00, 256, 1, 910, 1503);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX15, 0x0F00, 256, 2, 910, 1537);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX16, 0x0F00, 256, 1, 910, 1521);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX17, 0x0F00, 256, 2, 910, 1556);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX18, 0x0F00, 256, 0, 910, 1574);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX21, 0x0F00, 256, 1, 910, 1515);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX22, 0x0F00, 256, 2, 910, 1549);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX23, 0x0F00, 256, 1, 910, 1504);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX24, 0x0F00, 256, 2, 910, 1538);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX25, 0x0F00, 256, 0, 910, 1600);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX26, 0x0F00, 256, 1, 910, 1519);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX27, 0x0F00, 256, 2, 910, 1554);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX28, 0x0F00, 256, 1, 910, 1527);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX31, 0x0F00, 256, 2, 910, 1563);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX32, 0x0F00, 256, 1, 910, 1510);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX33, 0x0F00, 256, 2, 910, 1544);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX34, 0x0F00, 256, 1, 910, 1513);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX35, 0x0F00, 256, 2, 910, 1547);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX36, 0x0F00, 256, 1, 910, 1500);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX37, 0x0F00, 256, 2, 910, 1534);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX38, 0x0F00, 256, 0, 910, 1587);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX41, 0x0F00, 256, 1, 910, 1501);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX42, 0x0F00, 256, 2, 910, 1535);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX43, 0x0F00, 256, 1, 910, 1523);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX44, 0x0F00, 256, 2, 910, 1558);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX45, 0x0F00, 256, 1, 910, 1511);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX46, 0x0F00, 256, 2, 910, 1545);
            // From PRGMATRIX47 through PRGMATRIX68, every call passes the same arguments apart
            // from the id.
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX47, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX48, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX51, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX52, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX53, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX54, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX55, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX56, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX57, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX58, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX61, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX62, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX63, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX64, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX65, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX66, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX67, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PRGMATRIX68, 0xFFFF, 0, 0, 910, 1577);
            AddConfigListItem(BralaVex.EMemoryID.PROGRAMMERSN, 0xFFFF, 256, 0, 918, 1602);
            // These later entries continue the list after PROGRAMMERSN. New entries belong after
            // the last one, keeping earlier indexes unchanged.
            AddConfigListItem(BralaVex.EMemoryID.OPERFREQSPD1, 0x0F00, 256, 0, 918, 1163);
            AddConfigListItem(BralaVex.EMemoryID.OPERFREQSPD2, 0x0F00, 256, 0, 918, 1164);
            AddConfigListItem(BralaVex.EMemoryID.OPERFREQSPD3, 0x0F00, 256, 0, 918, 1165);
            AddConfigListItem(BralaVex.EMemoryID.OPERFREQSPD4, 0x0F00, 256, 0, 918, 1166);
            AddConfigListItem(BralaVex.EMemoryID.PHYSICALHDWR1, 0x0F00, 256, 0, 918, 1176);
            AddConfigListItem(BralaVex.EMemoryID.PHYSICALHDWR2, 0x0F00, 256, 0, 918, 1177);
            AddConfigListItem(BralaVex.EMemoryID.PHYSICALSYSTEM, 0x0F00, 256, 0, 918, 1178);
            AddConfigListItem(BralaVex.EMemoryID.HDWRCH1CNFG, 0x0F00, 256, 1, 918, 1179);
            AddConfigListItem(BralaVex.EMemoryID.HDWRCH2CNFG, 0x0F00, 256, 2, 918, 1180);
            AddConfigListItem(BralaVex.EMemoryID.INPUT1CNFG, 0x0F00, 256, 1, 918, 1181);
            AddConfigListItem(BralaVex.EMemoryID.SENSORSWEETSPOT, 0x0F00, 256, 0, 918, 1182);
            AddConfigListItem(BralaVex.EMemoryID.CHANNELCONFIG1RST, 0x0F00, 259, 0, 914, 1183);
            AddConfigListItem(BralaVex.EMemoryID.DEFRANGE1HYST, 0x0F00, 256, 1, 914, 1184);
            AddConfigListItem(BralaVex.EMemoryID.HYSTRANGE1RST, 0x0F00, 259, 1, 914, 1185);
            AddConfigListItem(BralaVex.EMemoryID.BKGREDUCTION1RST, 0x0F00, 259, 1, 913, 1186);
            AddConfigListItem(BralaVex.EMemoryID.DEFANALOGV1CH1RST, 0x0F00, 256, 1, 915, 1187);
            AddConfigListItem(BralaVex.EMemoryID.DEFANALOGV2CH1RST, 0x0F00, 256, 1, 915, 1188);
            AddConfigListItem(BralaVex.EMemoryID.ANALOGSLOPE1RST, 0xFFFF, 256, 1, 915, 1189);
            AddConfigListItem(BralaVex.EMemoryID.ANALOGOFFSET1RST, 0xFFFF, 256, 1, 915, 1190);
            AddConfigListItem(BralaVex.EMemoryID.ANALOGV1CH1RST, 0x0F00, 259, 1, 915, 1191);
            AddConfigListItem(BralaVex.EMemoryID.ANALOGV2CH1RST, 0x0F00, 259, 1, 915, 1192);
            AddConfigListItem(BralaVex.EMemoryID.DEFPRIMARYPORT1RST, 0x0F00, 256, 1, 915, 1193);
            AddConfigListItem(BralaVex.EMemoryID.DEFSECONDARYPORT1RST, 0x0F00, 256, 1, 915, 1194);
            AddConfigListItem(BralaVex.EMemoryID.PRIMARYPORT1RST, 0x0F00, 259, 1, 915, 1195);
            AddConfigListItem(BralaVex.EMemoryID.SECONDARYPORT1RST, 0x0F00, 259, 1, 915, 1196);
            AddConfigListItem(BralaVex.EMemoryID.AVERAGEMODERST, 0x0F00, 259, 0, 911, 1197);
            AddConfigListItem(BralaVex.EMemoryID.OPERATINGMODERST, 0x0F00, 259, 0, 911, 1198);
            AddConfigListItem(BralaVex.EMemoryID.ARRAYMEMBERRST, 0x0F00, 258, 0, 912, 1199);
            AddConfigListItem(BralaVex.EMemoryID.ARBITRATIONCYCLESRST, 0x0F00, 259, 0, 912, 1200);
            AddConfigListItem(BralaVex.EMemoryID.DEFREDLEDADDRESSRST, 0x0F00, 256, 0, 912, 1201);
            AddConfigListItem(BralaVex.EMemoryID.DEFGREENLEDADDRESSRST, 0x0F00, 256, 0, 912, 1202);
            AddConfigListItem(BralaVex.EMemoryID.REDLEDADDRESSRST, 0x0F00, 259, 0, 912, 1203);
            AddConfigListItem(BralaVex.EMemoryID.GREENLEDADDRESSRST, 0x0F00, 259, 0, 912, 1204);
            AddConfigListItem(BralaVex.EMemoryID.TEACHDELAYRST, 0x0F00, 259, 0, 913, 1205);
            AddConfigListItem(BralaVex.EMemoryID.MAXTARGETTIMERST, 0x0F00, 256, 0, 903, 1206);
            AddConfigListItem(BralaVex.EMemoryID.MINTARGETTIMERST, 0x0F00, 256, 0, 903, 1207);
            AddConfigListItem(BralaVex.EMemoryID.CHANNELCONFIG2RST, 0x0F00, 259, 2, 916, 1208);
            AddConfigListItem(BralaVex.EMemoryID.DEFRANGE2HYST, 0x0F00, 256, 2, 916, 1209);
            AddConfigListItem(BralaVex.EMemoryID.HYSTRANGE2RST, 0x0F00, 259, 2, 916, 1210);
            AddConfigListItem(BralaVex.EMemoryID.BKGREDUCTION2RST, 0x0F00, 259, 2, 913, 1211);
            AddConfigListItem(BralaVex.EMemoryID.DEFANALOGV1CH2RST, 0x0F00, 256, 2, 917, 1212);
            AddConfigListItem(BralaVex.EMemoryID.DEFANALOGV2CH2RST, 0x0F00, 256, 2, 917, 1213);
            AddConfigListItem(BralaVex.EMemoryID.ANALOGSLOPE2RST, 0xFFFF, 256, 2, 917, 1214);
            AddConfigListItem(BralaVex.EMemoryID.ANALOGOFFSET2RST, 0xFFFF, 256, 2, 917, 1215);
            AddConfigListItem(BralaVex.EMemoryID.ANALOGV1CH2RST, 0x0F00, 259, 2, 917, 1216);
            AddConfigListItem(BralaVex.EMemoryID.ANALOGV2CH2RST, 0x0F00, 259, 2, 917, 1217);
            AddConfigListItem(BralaVex.EMemoryID.DEFPRIMARYPORT2RST, 0x0F00, 256, 2, 917, 1218);
            AddConfigListItem(BralaVex.EMemoryID.DEFSECONDARYPORT2RST, 0x0F00, 256, 2, 917, 1219);
            AddConfigListItem(BralaVex.EMemoryID.PRIMARYPORT2RST, 0x0F00, 259, 2, 917, 1220);
            AddConfigListItem(BralaVex.EMemoryID.SECONDARYPORT2RST, 0x0F00, 259, 2, 917, 1221);
        }

        /// <summary>
        /// Releases the image, the save copy, both validity bit sets and the four lookup tables,
        /// and leaves every field null. After this, MemoryBackup, DataChanged with m_Version above
        /// 1, the setters and MemoryMapItem throw a NullReferenceException until InitializeMap runs
        /// again. The tables are only cleared when they are not null, so calling Clear twice is
        /// harmless.
        /// </summary>
        public void Clear()
        {
            m_ValidEMemoryIdData = null;
            m_ValidMemoryData = null;
            m_MemoryArray = null;
            m_MemoryArraySave = null;
            if (m_MemoryMap != null) { m_MemoryMap.Clear(); m_MemoryMap = null; }
            if (m_CmdMap != null) { m_CmdMap.Clear(); m_CmdMap = null; }
            if (m_CloneTestMap != null) { m_CloneTestMap.Clear(); m_CloneTestMap = null; }
            if (m_ConfigList != null) { m_ConfigList.Clear(); m_ConfigList = null; }
        }

        /// <summary>
        /// This method makes a duplicate of the Sensor Memory Map so that changed values can be
        /// detected until they are actually commited to a write.
        /// </summary>
        public void MemoryBackup()
        {
            // Copies the whole image, including its extra last byte, into the save copy; both
            // arrays have the same length from InitializeMap. Until the first backup the save copy
            // is all zeros, so any nonzero byte in the image reads as changed.
            m_MemoryArray.CopyTo(m_MemoryArraySave, 0);
        }

        /// <summary>
        /// This method is used to verify whether the data at the requested address has changed since the last backup.
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public bool DataChanged(short address)
        {
            // A byte counts as changed only when its address is marked valid and it differs from
            // the last MemoryBackup snapshot. With m_Version at 1 or below the validity test
            // always passes, so the result is just the byte comparison.
            return (ValidMemoryData(address) && m_MemoryArray[address] != m_MemoryArraySave[address]);
        }

        /// <summary>
        /// Reads the per-id validity bit, indexed by the integer value of the id. With m_Version at
        /// 1 or below it returns true without reading the bits.
        /// </summary>
        public bool ValidEMemoryIdData(BralaVex.EMemoryID memoryId)
        {
            if (m_Version <= 1) return true;
            return m_ValidEMemoryIdData.Get((int)memoryId);
        }

        /// <summary>
        /// Stores the per-id bit with no version check, so a value set here is kept but ignored by
        /// the getter while m_Version is 1 or below.
        /// </summary>
        public void ValidEMemoryIdData(BralaVex.EMemoryID memoryId, bool value)
        {
            m_ValidEMemoryIdData.Set((int)memoryId, value);
        }

        /// <summary>
        /// Per-address validity. It needs 0 &lt;= address &lt; m_BufferSize when m_Version is above
        /// 1, since BitArray.Get throws ArgumentOutOfRangeException outside that range.
        /// </summary>
        public bool ValidMemoryData(short address)
        {
            return (m_Version > 1 ? m_ValidMemoryData.Get(address) : true);
        }

        /// <summary>
        /// Returns false for an id with no table entry, even at version 1 or below. Otherwise only
        /// the bit of the entry's first address is checked, whatever its Size.
        /// </summary>
        public bool ValidMemoryData(BralaVex.EMemoryID memoryId)
        {
            bool valid = false;
            MemoryMap mm = MemoryMapItem(memoryId);
            if (mm != null)
                valid = (m_Version > 1 ? m_ValidMemoryData.Get(mm.Address) : true);
            return valid;
        }

        /// <summary>
        /// Does nothing when the id has no entry or m_Version is 1 or below; otherwise it marks
        /// only the entry's first address.
        /// </summary>
        public void ValidMemoryData(BralaVex.EMemoryID memoryId, bool value)
        {
            MemoryMap mm = MemoryMapItem(memoryId);
            if (mm != null && m_Version > 1)
                m_ValidMemoryData.Set(mm.Address, value);
        }

        /// <summary>
        /// Sets the bit directly with no version check and no lookup; the address must lie below
        /// m_BufferSize.
        /// </summary>
        public void ValidMemoryData(short address, bool value)
        {
            m_ValidMemoryData.Set(address, value);
        }



        /// <summary>
        /// This method is used to get the Clone Test Matrix item from the Hashtable based on the Memory ID
        /// that the caller is requesting.
        /// </summary>
        /// <param name="memoryId"></param>
        /// <returns></returns>
        public CloneTestMatrixItem CloneMatrixItem(BralaVex.EMemoryID memoryId)
        {
            // Returns the clone test entry for the id, or null when m_CloneTestMap has no value
            // under that key.
            CloneTestMatrixItem cloneTestMatrixItem = null;

            cloneTestMatrixItem = (CloneTestMatrixItem)m_CloneTestMap[memoryId];

            return cloneTestMatrixItem;
        }

        /// <summary>
        /// Central lookup that every address, access and value method here goes through; it yields
        /// null for an id absent from the table, and all callers here test for that.
        /// </summary>
        public MemoryMap MemoryMapItem(BralaVex.EMemoryID memoryId)
        {
            MemoryMap memoryMap = null;

            memoryMap = (MemoryMap)m_MemoryMap[memoryId];

            return memoryMap;
        }

        /// <summary>
        /// Returns the entry's access flags, or EReadWrite.None when the id has no entry.
        /// </summary>
        public BralaVex.EReadWrite ReadWrite(BralaVex.EMemoryID memoryId)
        {
            MemoryMap memoryMap = MemoryMapItem(memoryId);
            if (memoryMap != null)
                return memoryMap.ReadWrite;

            return BralaVex.EReadWrite.None;
        }

        /// <summary>
        /// This is true only when every bit in readWriteFlag is also set on the entry. For example,
        /// an entry flagged for reading alone fails a request for read and write together. A
        /// missing entry gives false.
        /// </summary>
        public bool ReadWrite(BralaVex.EMemoryID memoryId, BralaVex.EReadWrite readWriteFlag)
        {
            MemoryMap memoryMap = MemoryMapItem(memoryId);
            return (memoryMap != null && (memoryMap.ReadWrite & readWriteFlag) == readWriteFlag);
        }

        /// <summary>
        /// Resolves the config item through its MemoryId and behaves exactly like the id overload
        /// below.
        /// </summary>
        public bool Address(ConfigItem item, ref short addressStart, ref short addressEnd)
        {
            bool isValid = false;
            MemoryMap memoryMap = MemoryMapItem(item.MemoryId);
            if (memoryMap != null)
            {
                isValid = true;
                addressStart = memoryMap.Address;
                addressEnd = (short)(memoryMap.Address + memoryMap.Size);
            }

            return isValid;
        }

        /// <summary>
        /// This method is used to get the Address for the particular Memory Id items.
        /// </summary>
        /// <param name="memoryId"></param>
        /// <param name="addressStart"></param>
        /// <param name="addressEnd"></param>
        /// <returns></returns>
        public bool Address(BralaVex.EMemoryID memoryId, ref short addressStart, ref short addressEnd)
        {
            // The end is start plus Size; for example, an entry at 0x600 (1536) with Size 4 gives
            // 1536 and 1540. When the id has no entry the method returns false and leaves both ref
            // arguments as they were passed in.
            bool isValid = false;
            MemoryMap memoryMap = MemoryMapItem(memoryId);
            if (memoryMap != null)
            {
                isValid = true;
                addressStart = memoryMap.Address;
                addressEnd = (short)(memoryMap.Address + memoryMap.Size);
            }

            return isValid;
        }

        /// <summary>
        /// This method is used to set the state of a single bit in the Memory Map.
        /// </summary>
        /// <param name="memoryId"></param>
        /// <param name="setValue"></param>
        /// <returns></returns>
        public bool Value(BralaVex.EMemoryID memoryId, bool setValue)
        {
            // Sets or clears one bit for EBIT entries. It returns true for any id that has an
            // entry, even when the type is not EBIT and nothing is written.
            bool isValid = false;
            MemoryMap memoryMap = MemoryMapItem(memoryId);
            if (memoryMap != null)
            {
                isValid = true;
                if (memoryMap.Type == BralaVex.EMemoryType.EBIT)
                {
                    // For ECONST list entries, the other bits come from RangeLow instead of the
                    // current image byte. Either way the result goes back through the indexer at
                    // the entry's address.
                    byte byteVal = (byte)(BralaVex.EListType.ECONST == memoryMap.ListType ? memoryMap.RangeLow : m_MemoryArray[memoryMap.Address]);
                    // With BitOffset 3 the mask is 0x08. Setting it on 0x51 gives 0x59, and
                    // clearing it on 0x59 gives 0x51.
                    byte byteMask = (byte)(1 << memoryMap.BitOffset);
                    if (setValue) this[memoryMap.Address] = (byte)(byteVal | byteMask);
                    else this[memoryMap.Address] = (byte)(byteVal & ~byteMask);
                }
            }

            h(memoryId);

            return isValid;
        }

        /// <summary>
        /// This method is used to set the contents of the sensor memory map for the request memory id by retrieving it from the Hashtable.
        /// </summary>
        /// <param name="memoryId"></param>
        /// <param name="setValue"></param>
        /// <returns></returns>
        public bool Value(BralaVex.EMemoryID memoryId, byte setValue)
        {
            // Writes a value for EBYTE or EBITS entries. Any other type is left untouched, yet the
            // method still returns true because the id was found.
            bool isValid = false;
            MemoryMap memoryMap = MemoryMapItem(memoryId);
            if (memoryMap != null)
            {
                isValid = true;
                switch (memoryMap.Type)
                {
                    case BralaVex.EMemoryType.EBYTE:
                        // An EBYTE entry takes the whole value at its address.
                        this[memoryMap.Address] = Convert.ToByte(setValue);
                        break;
                    case BralaVex.EMemoryType.EBITS:
                        {
                            // An EBITS entry replaces a Size-bit field at BitOffset and keeps the
                            // byte's other bits. With Size 3, BitOffset 2, value 0x0D and byte
                            // 0xFF, the value is cut to 0x05, the mask becomes 0x1C, the byte
                            // becomes 0xE3, the value shifts to 0x14, and the result is 0xF7.
                            byte tempValue = this[memoryMap.Address];
                            // Size 8 gives a mask of 0xFF and Size 0 gives 0, so a Size-0 field
                            // writes no bits.
                            byte bitMask = (byte)(0xFF >> (8 - memoryMap.Size));
                            setValue &= bitMask;
                            bitMask <<= memoryMap.BitOffset;
                            tempValue &= (byte)(~bitMask);
                            setValue <<= memoryMap.BitOffset;
                            tempValue |= setValue;
                            this[memoryMap.Address] = tempValue;
                        }
                        break;
                    default:
                        break;
                }
            }

            h(memoryId);

            return isValid;
        }


    }
}
