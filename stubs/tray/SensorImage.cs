// Stand-in for the device (see Tray.cs): one sensor in a slot, with its working memory, its
// committed (EEPROM) copy, the stored user and factory configurations, lock state and error code.
using System;
using System.IO;
using BralaVex;
using BriroMex;

namespace TrayStandIn
{
    class SensorImage
    {
        const byte Ack = (byte)ESensorCMD.Ack;
        const byte Nak = (byte)ESensorCMD.Nak;
        const byte LockedReply = (byte)ESensorCMD.LockedReply;
        // memory room for the A/D, swap, factory and user areas of a G4 (0x400 to 0x800)
        const int MinimumMemory = 0x800;

        Sensor m_Sensor;
        byte[] m_Ram;
        byte[] m_Eeprom;
        byte[] m_User;
        byte[] m_Factory;
        byte m_Version;
        byte m_ModelCode;
        byte m_ErrorCode;

        bool m_Locked = true;

        SensorImage(Sensor sensor)
        {
            m_Sensor = sensor;
            SensorMap map = sensor.SensorMap;
            m_Ram = new byte[Math.Max((int)map.BufferSize, MinimumMemory)];
            for (short i = 0; i < map.BufferSize; i++)
            {
                m_Ram[i] = map[i];
            }
            // the A/D readings of the factory's test, two records of operate and release counts
            if (map.ADDataSize > 0 && m_Ram[map.ADDataAddress] == 0)
            {
                byte[] readings = { 2, 0x01, 0x2C, 0x00, 0x0A, 0x01, 0x18, 0x00, 0x0C };
                Array.Copy(readings, 0, m_Ram, map.ADDataAddress, readings.Length);
            }
            m_Eeprom = (byte[])m_Ram.Clone();
            m_User = (byte[])m_Ram.Clone();
            m_Factory = (byte[])m_Ram.Clone();
            // The version reported decides which map the library builds, so it must name the
            // sensor's generation.
            byte swrev = 0;
            byte.TryParse(map.RawValue(EMemoryID.SWREV), out swrev);
            m_Version = (TypeOfVersion(swrev) == sensor.ESensorType) ? swrev : DefaultVersion(sensor.ESensorType);
            // model in the low nibble, voltage in the high nibble, as GetModelAndVoltage reads it
            m_ModelCode = (byte)(((byte)sensor.SensorVoltageType << 4) | (byte)sensor.SensorModelType);
        }

        /// <summary>
        /// A new sensor made by the library, as the factory would leave it.
        /// </summary>
        public static SensorImage Make(ESensorType type, EModelType model, EVoltageType voltage, uint serialNumber)
        {
            // REQSWV "20" is read as 0x20, within what the programs accept.
            Sensor sensor = new Sensor(null, type, model, voltage, 20, 0u);
            sensor.SensorMap.Value(EMemoryID.SWREV, DefaultVersion(type).ToString());
            sensor.SensorMap.Value(EMemoryID.HDWREV, "1");
            sensor.SensorMap.Value(EMemoryID.SERIALNUMBER, serialNumber.ToString());
            // the factory's ranges in hundredths of a millimetre (an 18 mm sensor's), set to the defaults
            string[] ranges = { "MAXRANGEOP", "800", "MAXRANGEREL", "960", "DEFRANGE1OP", "500", "DEFRANGE1REL", "600",
                "DEFRANGE2OP", "500", "DEFRANGE2REL", "600", "OPRANGE1RST", "500", "RELRANGE1RST", "600", "OPRANGE2RST", "500", "RELRANGE2RST", "600" };
            for (int i = 0; i < ranges.Length; i += 2)
            {
                sensor.SensorMap.Value((EMemoryID)Enum.Parse(typeof(EMemoryID), ranges[i]), ranges[i + 1]);
            }
            // the factory's program matrix: every setting may be programmed; PRGMATRIX18 stays
            // clear, as it marks the extended (TMIS) kind of sensor, not a setting
            for (EMemoryID id = EMemoryID.PRGMATRIX11; id <= EMemoryID.PRGMATRIX68; id++)
            {
                sensor.SensorMap.Value(id, id == EMemoryID.PRGMATRIX18 ? "0" : "1");
            }
            return new SensorImage(sensor);
        }

        /// <summary>
        /// A sensor read from an image file saved by the programs (.ipx2).
        /// </summary>
        public static SensorImage FromFile(string fileName)
        {
            Sensor sensor = new Sensor((BriroMexPort.SensorPort)null, 0u);
            if (!sensor.DeserializeSensor(new MemoryStream(File.ReadAllBytes(fileName))))
            {
                throw new InvalidDataException("not a sensor image: " + fileName);
            }
            return new SensorImage(sensor);
        }

        static byte DefaultVersion(ESensorType type)
        {
            switch (type)
            {
                case ESensorType.G2: return 0x10;
                case ESensorType.G3: return 0x20;
                case ESensorType.G5: return 0x50;
                default: return 0x44;
            }
        }

        /// <summary>
        /// The generation the library gives a version (Sensor.GetSensorType).
        /// </summary>
        static ESensorType TypeOfVersion(byte version)
        {
            if (version > 0x00 && version < 0x1A) return ESensorType.G2;
            if (version >= 0x1A && version < 0x25) return ESensorType.G3;
            if (version >= 0x25 && version < 0x50) return ESensorType.G4;
            if (version >= 0x50 && version < 0x70) return ESensorType.G5;
            return ESensorType.None;
        }

        public bool Locked
        {
            get { return m_Locked; }
            set { m_Locked = value; }
        }

        /// <summary>
        /// The unlock text: a sensor that gets "Write" unlocks and echoes it.
        /// </summary>
        public byte[] Unlock(byte[] text)
        {
            if (System.Text.Encoding.ASCII.GetString(text) == "Write")
            {
                m_Locked = false;
            }
            return text;
        }

        /// <summary>
        /// A sensor command and its answer. Through the tray (tray true) byte reads and the
        /// version carry a trailing status byte; on the Rp1 link a block read ends in a checksum
        /// and a block write carries one. Null means no answer.
        /// </summary>
        public byte[] Command(byte[] m, bool tray)
        {
            ESensorCMD command = (ESensorCMD)m[0];
            switch (command)
            {
                case ESensorCMD.ReadStatusByteMaster:
                    return new byte[] { (byte)(m_Locked ? ESensorCMD.Primary_Hardware_Linked : ESensorCMD.Primary_Hardware_Linked_and_sensor_Unlocked) };
                case ESensorCMD.GetModelCode:
                    return new byte[] { m_ModelCode };
                case ESensorCMD.VersionRequest:
                    if (m.Length < 3)
                    {
                        return null;
                    }
                    return tray ? new byte[] { m[0], m[1], m[2], m_Version, Ack } : new byte[] { m[0], m[1], m[2], m_Version };
                case ESensorCMD.XmitErrorCode:
                    return new byte[] { m_ErrorCode };
                case ESensorCMD.FlashQuery:
                    return new byte[] { Same(m_Ram, m_Eeprom) ? Ack : Nak };
            }
            if (m_Locked)
            {
                return new byte[] { LockedReply };
            }

            int address = (m.Length > 2) ? ((m[1] << 8) | m[2]) : 0;
            switch (command)
            {
                case ESensorCMD.BlockRD:
                    {
                        if (m.Length < 4 || address + m[3] > m_Ram.Length)
                        {
                            return new byte[] { Nak };
                        }
                        int count = m[3];
                        byte[] reply = new byte[3 + count + (tray ? 0 : 1)];
                        Array.Copy(m, reply, 3);
                        Array.Copy(m_Ram, address, reply, 3, count);
                        if (!tray)
                        {
                            int sum = 0;
                            for (int i = 0; i < reply.Length - 1; i++)
                            {
                                sum += reply[i];
                            }
                            reply[reply.Length - 1] = (byte)(-sum);
                        }
                        return reply;
                    }
                case ESensorCMD.BlockWR:
                    {
                        if (m.Length < 4 || m.Length < 4 + m[3] + (tray ? 0 : 1) || address + m[3] > m_Ram.Length)
                        {
                            return new byte[] { Nak };
                        }
                        if (!tray)
                        {
                            int sum = 0;
                            for (int i = 1; i < 5 + m[3]; i++)
                            {
                                sum += m[i];
                            }
                            if ((sum & 0xFF) != 0)
                            {
                                return new byte[] { Nak };
                            }
                        }
                        Array.Copy(m, 4, m_Ram, address, m[3]);
                        return new byte[] { Ack };
                    }
                case ESensorCMD.GetSensorByte:
                    if (m.Length < 3 || address >= m_Ram.Length)
                    {
                        return new byte[] { Nak };
                    }
                    return tray ? new byte[] { m[0], m[1], m[2], m_Ram[address], Ack } : new byte[] { m[0], m[1], m[2], m_Ram[address] };
                case ESensorCMD.PutSensorByte:
                    if (m.Length < 4 || address >= m_Ram.Length)
                    {
                        return new byte[] { Nak };
                    }
                    m_Ram[address] = m[3];
                    return new byte[] { m[0], m[1], m[2], m[3], Ack };
                case ESensorCMD.CommitToEEProm:
                    // the Rp1 link expects no answer
                    m_Eeprom = (byte[])m_Ram.Clone();
                    return tray ? new byte[] { Ack } : null;
                case ESensorCMD.Swap2Const:
                    m_Ram = (byte[])m_Eeprom.Clone();
                    break;
                case ESensorCMD.UserCnfgBackup:
                    m_User = (byte[])m_Ram.Clone();
                    return new byte[] { Ack };
                case ESensorCMD.FactoryBackup:
                    m_Factory = (byte[])m_Ram.Clone();
                    return new byte[] { Ack };
                case ESensorCMD.UserCnfgRestore:
                    // a restored configuration is committed, as FlashQuery then tells
                    m_Ram = (byte[])m_User.Clone();
                    m_Eeprom = (byte[])m_Ram.Clone();
                    return new byte[] { Ack };
                case ESensorCMD.FactoryRestore:
                    m_Ram = (byte[])m_Factory.Clone();
                    m_Eeprom = (byte[])m_Ram.Clone();
                    return new byte[] { Ack };
                case ESensorCMD.ADErase:
                    {
                        SensorMap map = m_Sensor.SensorMap;
                        Array.Clear(m_Ram, map.ADDataAddress, map.ADDataSize);
                        break;
                    }
                case ESensorCMD.ConvertRange2Counts:
                    // the sensor works its count thresholds out of the ranges; the stand-in keeps no counts
                    return new byte[] { Ack };
                case ESensorCMD.ClearErrorCode:
                    m_ErrorCode = 0;
                    return new byte[] { Ack };
                case ESensorCMD.LockSensor:
                    m_Locked = true;
                    return new byte[] { (byte)ESensorCMD.Primary_Hardware_Linked };
                case ESensorCMD.CH1NormallyOpen:
                    SetFlags(EMemoryID.TYPEFLAG1RST0, true);
                    break;
                case ESensorCMD.CH1NormallyClosed:
                    SetFlags(EMemoryID.TYPEFLAG1RST0, false);
                    break;
                case ESensorCMD.SetSetSinkingNPN:
                    SetFlags(EMemoryID.TYPEFLAG1RST6, false, EMemoryID.TYPEFLAG1RST2, true);
                    break;
                case ESensorCMD.SetPNPOrPLC:
                    SetFlags(EMemoryID.TYPEFLAG1RST6, false, EMemoryID.TYPEFLAG1RST2, false);
                    break;
                case ESensorCMD.EnableAutoConfig:
                    SetFlags(EMemoryID.TYPEFLAG1RST6, true);
                    break;
                // the speed is the noise immunity the map lists for COUNTBUFFERMASKRST: low (0 on
                // a DC sensor, 1 on an AC one), medium 3, high 7; a map without it keeps none
                case ESensorCMD.SetSensorFast:
                    Change(map => map.Value(EMemoryID.COUNTBUFFERMASKRST, (byte)(m_Sensor.SensorVoltageType == EVoltageType.AC ? 1 : 0)));
                    return new byte[] { (byte)'f' };
                case ESensorCMD.SetSensorMedium:
                    Change(map => map.Value(EMemoryID.COUNTBUFFERMASKRST, (byte)3));
                    return new byte[] { (byte)'m' };
                case ESensorCMD.SetSensorSlow:
                    Change(map => map.Value(EMemoryID.COUNTBUFFERMASKRST, (byte)7));
                    return new byte[] { (byte)'s' };
            }
            // other single commands are acknowledged by their echo
            return new byte[] { m[0] };
        }

        /// <summary>
        /// Sets flags in the working memory through the library's map of this sensor.
        /// </summary>
        void SetFlags(EMemoryID id, bool value, EMemoryID id2 = EMemoryID.None, bool value2 = false)
        {
            Change(delegate(SensorMap map)
            {
                map.Value(id, value);
                if (id2 != EMemoryID.None)
                {
                    map.Value(id2, value2);
                }
            });
        }

        /// <summary>
        /// Changes the working memory through the library's map of this sensor.
        /// </summary>
        void Change(Action<SensorMap> change)
        {
            SensorMap map = m_Sensor.SensorMap;
            for (short i = 0; i < map.BufferSize; i++)
            {
                map[i] = m_Ram[i];
            }
            change(map);
            for (short i = 0; i < map.BufferSize; i++)
            {
                m_Ram[i] = map[i];
            }
        }

        static bool Same(byte[] a, byte[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
