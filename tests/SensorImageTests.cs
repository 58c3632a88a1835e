/*
 * Checks that a sensor's type, model, serial number and map values survive two round trips:
 * serializing to a stream and reading it back into a new sensor, and exporting to a .ipx2 file and
 * importing it into a port built without a model. Each test sets map values on the source, writes
 * it out, reads it into a fresh object and compares map values as raw strings.
 */
using System.IO;
using BralaVex;
using BriroMex;
using BriroMexPort;
using Xunit;

namespace Tests
{
    public class SensorImageTests
    {
        static Sensor NewSensor()
        {
            // With a null port, the sensor is built from its type, model, voltage and the two
            // numbers alone, so no tray is needed.
            return new Sensor(null, ESensorType.G4, EModelType.e18S, EVoltageType.DC, 0x25, 7);
        }

        [Fact]
        public void SerializedSensorReadsBackWithItsMapValues()
        {
            Sensor sensor = NewSensor();
            sensor.SensorMap.Value(EMemoryID.TYPEFLAG1RST0, true);
            sensor.SensorMap.Value(EMemoryID.OPRANGE1RST, "1234");
            MemoryStream ms = new MemoryStream();
            Assert.True(sensor.SerializeSensor(ms));

            // This target starts empty, so the values checked below come from the stream.
            Sensor copy = new Sensor(null, 0u);
            // ms.ToArray gives a new stream that starts at its beginning, while ms itself sits at
            // its end after the write.
            Assert.True(copy.DeserializeSensor(new MemoryStream(ms.ToArray())));
            Assert.Equal(ESensorType.G4, copy.ESensorType);
            Assert.Equal(EModelType.e18S, copy.SensorModelType);
            Assert.Equal(7u, copy.ProgrammerSerialNumber);
            // RawValue gives strings, so the boolean set above reads back as "True".
            Assert.Equal("True", copy.SensorMap.RawValue(EMemoryID.TYPEFLAG1RST0));
            Assert.Equal("1234", copy.SensorMap.RawValue(EMemoryID.OPRANGE1RST));
        }

        [Fact]
        public void SensorExportedToIpx2FileImportsAgain()
        {
            SensorPort port = new SensorPort("source", ESensorType.G4, EModelType.e30S, EVoltageType.DC, 0x25, 7);
            port.SensorMap.Value(EMemoryID.OPRANGE1RST, "321");
            string file = Path.Combine(Path.GetTempPath(), "export-test.ipx2");
            Assert.True(port.ExportToFile(file));

            // Model None and serial 0 here, so the e30S check below shows the model came from the
            // file.
            SensorPort imported = new SensorPort("copy", ESensorType.G4, EModelType.None, EVoltageType.None, 0x25, 0);
            Assert.True(imported.ImportFromFile(file));
            Assert.Equal(EModelType.e30S, imported.Sensor.SensorModelType);
            Assert.Equal("321", imported.SensorMap.RawValue(EMemoryID.OPRANGE1RST));
            // The same path with a .txt extension must not import.
            Assert.False(imported.ImportFromFile(Path.ChangeExtension(file, ".txt")));
            // a port without a tray, which polls no link, closes as well
            imported.Close();
        }
    }
}
