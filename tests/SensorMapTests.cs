using System;
using BralaVex;
using BriroMex;
using Xunit;

namespace Tests
{
    public class SensorMapTests
    {
        // Software version 37 picks the G4 V25 layout: SERIALNUMBER is a 4-byte EINT at 5, the
        // TYPEFLAG1 bits are byte 9 and DATETIME is a 4-byte EDATE at 79. Value raises the change
        // event on every call, so the map needs a listener as its Sensor gives it.
        static SensorMap NewMap()
        {
            SensorMap map = new SensorMap(ESensorType.G4, 37);
            map.SensorMapDataChange += delegate(EMemoryID id) { };
            return map;
        }

        [Fact]
        public void IntegersAreStoredBigEndianAndBitsInPlace()
        {
            SensorMap map = NewMap();
            Assert.True(map.Value(EMemoryID.SERIALNUMBER, "16909060"));
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, new byte[] { map[5], map[6], map[7], map[8] });
            Assert.Equal("16909060", map.RawValue(EMemoryID.SERIALNUMBER));

            map.Value(EMemoryID.TYPEFLAG1RST3, "1");
            map.Value(EMemoryID.TYPEFLAG1RST0, "True");
            Assert.Equal(0x09, map[9]);
            map.Value(EMemoryID.TYPEFLAG1RST3, "0");
            Assert.Equal(0x01, map[9]);
        }

        // Software versions 37, 38, 39 and 41 pick the G4 V25, V26, V27 and V29 layouts: in
        // each the too-close count is followed at once by a one-byte setting.
        [Theory]
        [InlineData(37, EMemoryID.COUNTBUFFERMASKRST)]
        [InlineData(38, EMemoryID.COUNTMODERST)]
        [InlineData(39, EMemoryID.COUNTMODERST)]
        [InlineData(41, EMemoryID.COUNTMODERST)]
        public void TooCloseCountLeavesTheSettingAfterIt(byte version, EMemoryID next)
        {
            SensorMap map = new SensorMap(ESensorType.G4, version);
            map.SensorMapDataChange += delegate(EMemoryID id) { };
            short address = map.MemoryMapItem(next).Address;
            map[address] = 5;
            map.Value(EMemoryID.TOOCLOSECOUNTSRST, "200");
            Assert.Equal(5, map[address]);
            Assert.Equal("200", map.RawValue(EMemoryID.TOOCLOSECOUNTSRST));
        }

        [Fact]
        public void DatesLoseOddSecondsAndEmptyOrUnknownValuesAreRefused()
        {
            SensorMap map = NewMap();
            DateTime when = new DateTime(2009, 7, 14, 10, 20, 31);
            map.Value(EMemoryID.DATETIME, when.ToString());
            int packed = 15 | 20 << 5 | 10 << 11 | 14 << 16 | 7 << 21 | 9 << 25;
            Assert.Equal(packed, map[79] << 24 | map[80] << 16 | map[81] << 8 | map[82]);
            Assert.Equal(new DateTime(2009, 7, 14, 10, 20, 0),
                         Convert.ToDateTime(map.RawValue(EMemoryID.DATETIME)));

            Assert.False(map.Value(EMemoryID.SERIALNUMBER, ""));
            Assert.False(map.Value(EMemoryID.ADAWL, "1"));
        }
    }
}
