/*
 * Moves a device's memory image between the hardware and a SensorMap, with every exchange sent as
 * a DataPacket through the port's Frammer. Discovery sends a version request to classify the
 * generation, then reads model, voltage and a dual-channel flag into the map. SensorToMap and
 * MapToSensor copy either every region or the config items valid for a mode. They use 60-byte read
 * blocks or 16-byte write blocks when the map offers block commands, and go byte by byte
 * otherwise. Rp2 and Tp1 packets carry a two-byte tray prefix. Long transfers share one progress
 * state, where a handler returning true stops most of them.
 */
namespace BriroMex
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.IO;
    using SelreRo;
    using BriroMexPort;
    using BralaVex;
    using PeldaTia;

    /// <summary>
    /// The sensors environment
    /// </summary>
    public class Sensor
    {
        /// <summary>
        /// Format version written by SerializeSensor. DeserializeSensor branches on the stored
        /// value: 2 reads a 64-bit serial, 3 and up read two 32-bit serials, and 4 and up also read
        /// the dimensions.
        /// </summary>
        private const short c_SensorVersion = 4;
        /// <summary>
        /// Set only by ReadDualChannelFlag during discovery. When true, the read and write loops
        /// also include config items whose ChannelMask is 2.
        /// </summary>
        private bool m_IsDualChannel = false;

        /// <summary>
        /// Serialize the sensor to a memory stream
        /// </summary>
        /// <returns>success</returns>
        public bool SerializeSensor(MemoryStream ms)
        {
            bool bSerialized = false;
            BinaryWriter bw = null;
            try
            {
                // The version field is forced to the current format before writing, so the header
                // matches the layout that follows whatever version an earlier deserialize left
                // behind.
                m_SensorVersion = c_SensorVersion;
                // The writer is never disposed, because disposing a BinaryWriter also closes the
                // MemoryStream the caller still reads.
                bw = new BinaryWriter(ms);
                // Header order is an Int16 version, then sensor type, software version, voltage
                // type and model as single bytes, then two UInt32 serials and a length-prefixed
                // string. DeserializeSensor reads these fields in the same order.
                bw.Write(m_SensorVersion);
                bw.Write((byte)this.m_eSensorType);
                bw.Write(m_SoftwareVersion);
                bw.Write((byte)this.m_eSensorVoltType);
                bw.Write((byte)this.SensorModelType);
                bw.Write(this.m_SensorSerialNumber);
                bw.Write(this.m_ProgrammerSerialNumber);
                bw.Write(m_CloneException);
                bw.Flush();

                // The map writes its own section between the header and the dimensions, so this
                // order must match the Deserialize calls in DeserializeSensor.
                m_SensorMap.Serialize(bw);
                // Version 4 readers expect dimensions in the stream. A missing object is rebuilt
                // from the model, and a 'T' package with all lengths zero is the last fallback.
                if (null == m_SensorDimensions)
                {
                    SetDimensions();
                    if (null == m_SensorDimensions)
                    {
                        m_SensorDimensions = new SensorDimensions('T', (decimal)0, (decimal)0, (decimal)0, (decimal)0);
                    }
                }
                m_SensorDimensions.Serialize(bw);
                // Rewinds to the start so a caller can read the serialized bytes from the
                // beginning.
                bw.Seek(0, SeekOrigin.Begin);
                bSerialized = true;
            }
            catch (IOException)
            {
            }
            // Only IOException is turned into false; exceptions raised by the map or dimension
            // serializers propagate to the caller.
            return bSerialized;
        }

        /// <summary>
        /// Serialize sensor to file
        /// </summary>
        /// <param name="filename">to serialize to</param>
        /// <returns>true if success</returns>
        public bool SerializeSensor(string filename)
        {
            bool success = false;
            try
            {
                // The whole image is built in memory first, so the file is only created once
                // serialization has succeeded.
                MemoryStream ms = new MemoryStream();
                if (SerializeSensor(ms))
                {
                    // FileMode.Create truncates an existing file, and FileShare.None keeps other
                    // handles out while it is written.
                    FileStream fs =
                        new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None);
                    // ToArray returns all written content whatever the stream position, so the
                    // rewind done by the other overload does not matter here.
                    fs.Write(ms.ToArray(), 0, (int)ms.Length);
                    fs.Close();
                    success = true;
                }
            }
            catch (IOException)
            {
            }
            return success;
        }

        /// <summary>
        /// Deserialize a sensor from memory
        /// </summary>
        /// <param name="ms">memorystream containing a serialized sensor</param>
        /// <returns>true if succesfull</returns>
        public bool DeserializeSensor(bool retainFlag, MemoryStream ms)
        {
            // The flag is stored before delegating, so the overload below can hand it to the new
            // SensorMap ahead of that map's Deserialize call.
            RetainMemorySizeOnDeserialize = retainFlag;
            return DeserializeSensor(ms);
        }

        /// <summary>
        /// Deserialize a sensor from memory
        /// </summary>
        /// <param name="ms">memorystream containing a serialized sensor</param>
        /// <returns>true if succesfull</returns>
        public bool DeserializeSensor(MemoryStream ms)
        {
            bool rc = false;
            try
            {
                BinaryReader br = new BinaryReader((System.IO.Stream)ms);
                // A leading Int16 of 256 ends the read with false before any other field is
                // touched, leaving only m_SensorVersion changed.
                m_SensorVersion = br.ReadInt16();
                if (256 == m_SensorVersion)
                {
                    return false; // magic word found
                }
                // Fields come back in the order SerializeSensor wrote them. Version 2 stored a
                // 64-bit serial, which Convert.ToUInt32 narrows and which throws OverflowException
                // if it does not fit. Version 3 and up hold both the sensor and programmer
                // serials. Older streams carry neither, so the current values stay.
                m_eSensorType = (ESensorType)br.ReadByte();
                m_SoftwareVersion = br.ReadByte();
                m_eSensorVoltType = (EVoltageType)br.ReadByte();
                m_eModelType = (EModelType)br.ReadByte();
                if (2 == m_SensorVersion)
                    m_SensorSerialNumber = Convert.ToUInt32(br.ReadInt64());
                else if (3 <= m_SensorVersion)
                {
                    m_SensorSerialNumber = br.ReadUInt32();
                    m_ProgrammerSerialNumber = br.ReadUInt32();
                }

                m_CloneException = br.ReadString();

                // A fresh map is built for the stored type and software version and replaces the
                // one held before.
                m_SensorMap = new SensorMap(m_eSensorType, m_SoftwareVersion);
                // Copied before Deserialize, since the flag governs how the map handles memory
                // sizes while it reads.
                m_SensorMap.RetainMemorySizeOnDeserialize = this.RetainMemorySizeOnDeserialize;
                m_SensorMap.Deserialize(br);
                m_SensorMap.SensorMapDataChange += new SensorMap.SensorMapDataChangeEventHandler(this.SensorMapDataChange);
                // Only version 4 and later streams contain dimensions. SetDimensions first creates
                // an object from the model just read, so Deserialize has an instance to fill.
                if (4 <= m_SensorVersion)
                {
                    this.SetDimensions();
                    m_SensorDimensions.Deserialize(br);
                }

                // A stored software version of 0 falls back to the SWREV text kept in the map.
                // Convert.ToByte throws if that text is not a number from 0 to 255.
                if (0 == m_SoftwareVersion)
                {
                    EMemoryID emi = EMemoryID.SWREV;
                    string rawData = m_SensorMap.RawValue(emi);
                    m_SoftwareVersion = Convert.ToByte(rawData);
                }
                // Likewise, a zero model byte falls back to the MODEL text from the map.
                if (0 == (byte)m_eModelType)
                {
                    EMemoryID emi = EMemoryID.MODEL;
                    string rawData = m_SensorMap.RawValue(emi);
                    m_eModelType = (EModelType)Convert.ToByte(rawData);
                }
                rc = true;
            }
            catch (IOException)
            {
                // IOException is rethrown, so read failures such as EndOfStreamException (a
                // subclass) reach the caller instead of a false result.
                throw;
            }
            return rc;
        }

        /// <summary>
        /// The events list
        /// </summary>
        public delegate void SensorDataChangeEventHandler(EMemoryID memoryId);
        /// <summary>
        /// Raised from SensorMapDataChange with the memory ID, after the map has marked that ID
        /// valid.
        /// </summary>
        public event SensorDataChangeEventHandler SensorDataChange;
        /// <summary>
        /// Reports the current operation's min, now and max, and (0,0,0) marks its end. Returning
        /// true asks the running operation to stop.
        /// </summary>
        public delegate bool StatusProgressChangeEventHandler(int min, int now, int max);
        public event StatusProgressChangeEventHandler StatusProgressChange;

        /// <summary>
        /// Progress bounds shared by all the I/O methods. Each long operation resets max and now
        /// before reporting, so two operations running at once would overwrite each other's values.
        /// </summary>
        private int m_progressMin, m_progressNow, m_progressMax;
        private byte m_SoftwareVersion;
        private ESensorType m_eSensorType;
        private EVoltageType m_eSensorVoltType;
        private EModelType m_eModelType;
        /// <summary>
        /// Stays null until a constructor or DeserializeSensor builds it. Discovery leaves it null
        /// when no sensor type is found or no port is given.
        /// </summary>
        SensorMap m_SensorMap = null;
        SensorPort m_SensorPort = null;
        /// <summary>
        /// Cached serial. SerialNumber refreshes it from the map whenever a map exists.
        /// </summary>
        uint m_SensorSerialNumber;
        /// <summary>
        /// The I/O loops in this class stop on the progress callback's reply, not on this flag.
        /// </summary>
        bool m_AbortRequested;
        uint m_ProgrammerSerialNumber;
        SensorDimensions m_SensorDimensions = null;

        /// <summary>
        /// Per-byte allowance added to the read receive delay. SensorToMapBlockIO raises it after
        /// each failed or short block and never lowers it, so the larger value carries over to
        /// every later read on this instance.
        /// </summary>
        byte m_TimePerChar = 10;// Sensor - Computer Sensor handshake time
        byte m_ConnectorType = 0xFF;
        short m_SensorVersion = c_SensorVersion; // all sensors are of this version 
        /// <summary>
        /// Text of the last clone failure. It is saved to and restored from the serialized stream.
        /// </summary>
        string m_CloneException = "";

        /// <summary>
        /// Copy of the swap area from the last successful SwapData read. The setter compares
        /// against it to send only the bytes that differ, and the getter clears it at the start of
        /// every read.
        /// </summary>
        byte[] m_SwapBuffer = null;
        bool m_RetainMemorySizeOnDeserialize = false;

        /// <summary>
        /// constructor
        /// </summary>
        public Sensor(SensorPort sensorPort, ESensorType sensorType, EModelType modelType, EVoltageType voltType, byte pcSoftwareVersion,
                      uint programmerSerialNumber)
        {
            // Builds a sensor from given types with no device traffic. The map is seeded with the
            // requested PC version, with this object's software version (still 0 here) and with
            // the packed model byte.
            m_ProgrammerSerialNumber = programmerSerialNumber;
            m_SensorPort = sensorPort;
            m_eSensorType = sensorType;
            m_eSensorVoltType = voltType;
            m_eModelType = modelType;
            m_SensorMap = new SensorMap(m_eSensorType, m_SoftwareVersion);
            m_SensorMap.SensorMapDataChange += new SensorMap.SensorMapDataChangeEventHandler(this.SensorMapDataChange);
            m_SensorMap.Value(EMemoryID.REQSWV, pcSoftwareVersion.ToString());            
            m_SensorMap.Value(EMemoryID.SWREV, m_SoftwareVersion.ToString());
            // The voltage type goes in the high nibble and the model in the low nibble. For
            // example, voltage value 1 and model value 5 give 0x15, stored as "21". This is the
            // same packing GetModelAndVoltage unpacks from older sensors.
            byte ct = (byte)((((byte)m_eSensorVoltType) << 4) | (byte)m_eModelType);
            m_SensorMap.Value(EMemoryID.MODEL, ct.ToString());
            // The dimensions come from the model table, so Dimensions is non-null after this
            // constructor.
            SetDimensions();
        }

        /// <summary>
        /// Just for the Assembler to read the type flag as well as dual channel sensors are programmable 
        /// </summary>
        private void ReadDualChannelFlag()
        {
            // Only maps reporting a software version above 40 are queried; for older ones the flag
            // stays false.
            if (m_SensorMap.SensorSWVersion > 40)
            {
                EMemoryID emi = EMemoryID.PRGMATRIX18;

                // The flag is first read from the device into the map, so RawValue below returns
                // current data. If the read fails, the flag keeps its previous value.
                if (SensorToMapMemoryId(emi))
                {
                    string programmableflag = m_SensorMap.RawValue(EMemoryID.PRGMATRIX18);
                    bool isprogramable;
                    // Convert.ToBoolean accepts "True" or "False" in any letter case and throws
                    // FormatException for other text. An empty value counts as not dual channel.
                    if (programmableflag.Length > 0)
                        isprogramable = Convert.ToBoolean(programmableflag);
                    else
                        isprogramable = false;
                    m_IsDualChannel = isprogramable;
                }
            }             
        }

        /// <summary>
        /// This command is required because the Configuration Assembler does not read the data before assembling the A or D value
        /// When the Matrix is shielded for the relative type flag request Gauge Mode is entered to return these flags they are then
        /// needed to determine A or D and relative or operate type for the assembly command Display Mode short cuts this.
        /// </summary>
        /// <param name="eMemId">memory id requesting</param>
        /// <returns>true if success</returns>
        public bool SensorToMapMemoryId(EMemoryID eMemId)
        {
            // Every config item with the requested ID is read. Its map address range is fetched
            // from the device and copied byte by byte into the map at the same addresses. The
            // result turns true once any matching item reads successfully and never goes back to
            // false.
            bool result = false;
            DataPacket dpacket = new DataPacket();
            short addresscur, addressstart, addressend, numbytes;
            byte[] data;
            int rc;
            foreach (ConfigItem config in m_SensorMap.ConfigList)
            {
                if (config.MemoryId == eMemId)
                {
                    addressstart = 0;
                    addressend = 0;

                    if (m_SensorMap.Address(config, ref addressstart, ref addressend))
                    {
                        addresscur = addressstart;
                        // The end address is exclusive. For example, start 0x40 and end 0x44 give
                        // numbytes 4, which land in data[0] to data[3].
                        numbytes = (short)(addressend - addresscur);
                        data = new byte[numbytes];
                        // rc 0 means success. On any other code the map keeps its old bytes for
                        // this range.
                        rc = SensorToMapBlockIO(dpacket, addresscur, numbytes, ref data);
                        if (0 == rc)
                        {
                            for (int i = 0; i < numbytes; i++)
                            {
                                m_SensorMap[(short)(addresscur + i)] = data[i];
                            }
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// constructor for discovery, this is without the sensor map
        /// </summary>
        public Sensor(SensorPort sensorPort, uint programmerSerialNumber)
        {
            // The programmer serial is stored before the try, so it is set even when no port is
            // given.
            m_ProgrammerSerialNumber = programmerSerialNumber;
            try
            {
                m_SensorPort = sensorPort;
                // Without a port no map is built, so CommandAvailable returns false from then on.
                if (m_SensorPort == null)
                    return;

                // Order matters here. The detected type and software version decide the map
                // layout, and the map must exist before GetModelAndVoltage and ReadDualChannelFlag
                // store their reads in it.
                if (DetectSensorType())
                {
                    m_SensorMap = new SensorMap(this.ESensorType, m_SoftwareVersion);
                    m_SensorMap.SensorMapDataChange += new SensorMap.SensorMapDataChangeEventHandler(this.SensorMapDataChange);
                    GetModelAndVoltage();
                    ReadDualChannelFlag();
                }
            }
            catch (NullReferenceException)
            {
            }
        }

        ~Sensor()
        {
        }



        /// <summary>
        /// property used to manipulate the way the map memory sizes are handled during deserialization
        /// </summary>
        public bool RetainMemorySizeOnDeserialize
        {
            get
            {
                return m_RetainMemorySizeOnDeserialize;
            }
            set
            {
                m_RetainMemorySizeOnDeserialize = value;
            }
        }

        /// <summary>
        /// Sensor package diminsions
        /// </summary>
        public SensorDimensions Dimensions
        {
            get
            {
                return m_SensorDimensions;
            }
        }

        /// <summary>
        /// Set the dimension for this sensor based on sensor type
        /// </summary>
        private void SetDimensions()
        {
            // Lengths are given per model in the order overall, thread, cap, barrel. The UR1
            // models reuse the figures of the unshielded model of the same size. Any other model,
            // None included, gets a '?' package with all zeros.
            switch (m_eModelType)
            {
                case EModelType.e12S:
                    m_SensorDimensions = new SensorDimensions('T',
                            (decimal)68.7, // Overall
                            (decimal)50.3, // threadlen
                            (decimal)0,
                            (decimal)17);   // barrel
                     break;
                     
                case EModelType.e12US:
                    m_SensorDimensions = new SensorDimensions('T',
                            (decimal)68.7, // Overall
                            (decimal)41.6, // threadlen
                            (decimal)9,
                            (decimal)17);   // barrel
                    break;

                    case EModelType.e18S:
                    m_SensorDimensions = new SensorDimensions('T',
                            (decimal)69.3, // Overall
                            (decimal)50.9, // threadlen
                            (decimal)0,
                            (decimal)24);   // barrel
                     break;

                case EModelType.e18US:
                    m_SensorDimensions = new SensorDimensions('T',
                            (decimal)69.3, // Overall
                            (decimal)37.4, // threadlen
                            (decimal)14,
                            (decimal)24);   // barrel
                    break;

                    case EModelType.e30S:
                    m_SensorDimensions = new SensorDimensions('T',
                            (decimal)74.1, // Overall
                            (decimal)50.3, // threadlen
                            (decimal)0,
                            (decimal)36);   // barrel
                     break;

                case EModelType.e30US:
                    m_SensorDimensions = new SensorDimensions('T',
                            (decimal)74.1, // Overall
                            (decimal)32.1, // threadlen
                            (decimal)19,
                            (decimal)36);   // barrel
                    break;


                case EModelType.e12UR1:
                    m_SensorDimensions = new SensorDimensions('T',
                            (decimal)68.7, // Overall
                            (decimal)41.6, // threadlen
                            (decimal)9,
                            (decimal)17);   // barrel
                    break;


                case EModelType.e18UR1:
                    m_SensorDimensions = new SensorDimensions('T',
                            (decimal)69.3, // Overall
                            (decimal)37.4, // threadlen
                            (decimal)14,
                            (decimal)24);   // barrel
                    break;

                case EModelType.e30UR1:
                    m_SensorDimensions = new SensorDimensions('T',
                            (decimal)74.1, // Overall
                            (decimal)32.1, // threadlen
                            (decimal)19,
                            (decimal)36);   // barrel
                    break;

                default:
                    m_SensorDimensions = new SensorDimensions('?', (decimal)0, (decimal)0, (decimal)0, (decimal)0);
                    break;
            }
        }

        /// <summary>
        /// Set dimensions
        /// </summary>
        /// <param name="packageType">compatibility with T18 I want to keep</param>
        /// <param name="overallLength">overall</param>
        /// <param name="threadLength">threadlen</param>
        /// <param name="capLength">cap len</param>
        /// <param name="barrelLength">barrel</param>
        public void SetDimensions(char packageType, decimal overallLength, decimal threadLength, decimal capLength, decimal barrelLength)
        {
            // Replaces the dimension object outright. A later SetDimensions() from discovery or
            // from a version 4 deserialize overwrites these values again.
            m_SensorDimensions = new SensorDimensions(packageType, overallLength, threadLength, capLength, barrelLength);
        }

        /// <summary>
        /// Sensor map property
        /// </summary>
        public SensorMap SensorMap
        {
            get
            {
                return m_SensorMap;
            }
        }

        /// <summary>
        /// The running PC software's version, kept in the map as the required version
        /// </summary>
        public byte PCSoftwareVersionRunning
        {
            set
            {
                // Writes to the map only and leaves m_SoftwareVersion unchanged. With no map this
                // throws NullReferenceException.
                m_SensorMap.Value(EMemoryID.REQSWV, value.ToString());
            }
        }

        /// <summary>
        /// Software version property
        /// </summary>
        public byte SoftwareVersion
        {
            get
            {
                return m_SoftwareVersion;
            }
        }

        /// <summary>
        /// Enum sensor type property
        /// </summary>
        public ESensorType ESensorType
        {
            get
            {
                return m_eSensorType;
            }
        }

        /// <summary>
        /// check a command
        /// </summary>
        /// <param name="command">command to check</param>
        /// <returns>true if command available</returns>
        public bool CommandAvailable(ESensorCMD command)
        {
            // Availability depends on the map together with the voltage type. With no map, every
            // command counts as unavailable.
            return (m_SensorMap != null && m_SensorMap.CommandAvailable(m_eSensorVoltType, command));
        }

        /// <summary>
        /// programmable flag of the sensor
        /// </summary>
        public bool IsProgrammable
        {
            get
            {
                // Reads the flag from the port's map, not from m_SensorMap. Empty text gives
                // false, and other non-boolean text makes Convert.ToBoolean throw.
                string programmableflag = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX11);
                bool isprogramable;
                if (programmableflag.Length > 0)
                    isprogramable = Convert.ToBoolean(programmableflag); else
                    return false;
                return isprogramable;
            }
        }

        /// <summary>
        /// abort property
        /// </summary>
        public bool AbortRequested
        {
            get
            {
                return (m_AbortRequested);
            }
            set
            {
                m_AbortRequested = value;
            }
        }

        /// <summary>
        /// Sensor type property
        /// </summary>
        public string SensorType
        {
            get
            {
                // Only G2 to G5 have names here; G1, None and any other value show as "Gx".
                switch (m_eSensorType)
                {
                    case ESensorType.G2:
                        return ("G2");
                    case ESensorType.G3:
                        return ("G3");
                    case ESensorType.G4:
                        return ("G4");
                    case ESensorType.G5:
                        return ("G5");
                }
                return ("Gx");
            }
        }

        /// <summary>
        /// check if memory changed on map within start and end address
        /// </summary>
        /// <param name="addressStart">begin address</param>
        /// <param name="addressEnd">end address</param>
        /// <returns>true if changed</returns>
        private bool MemoryChanged(short addressStart, short addressEnd)
        {
            // Scans from addressStart up to addressEnd - 1 and stops at the first address the map
            // reports as changed.
            for (short i = addressStart; i < addressEnd; i++)
            {
                if (m_SensorMap.DataChanged(i))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Range changed property
        /// </summary>
        public bool RangeChanged
        {
            get
            {
                bool changed = false;
                // Each Address call reuses the same two variables, and a region is only scanned
                // when its lookup succeeds. The four results are OR-ed, so one changed byte in any
                // operate or release range makes the property true.
                if (m_SensorMap != null)
                {
                    short mapaddressstart = 0;
                    short mapaddressend = 0;

                    // Operate Memory
                    if (m_SensorMap.Address(EMemoryID.OPRANGE1RST, ref mapaddressstart, ref mapaddressend))
                    {
                        changed |= MemoryChanged(mapaddressstart, mapaddressend);
                    }

                    // Release Memory
                    if (m_SensorMap.Address(EMemoryID.RELRANGE1RST, ref mapaddressstart, ref mapaddressend))
                    {
                        changed |= MemoryChanged(mapaddressstart, mapaddressend);
                    }

                    // Operate 2Memory
                    if (m_SensorMap.Address(EMemoryID.OPRANGE2RST, ref mapaddressstart, ref mapaddressend))
                    {
                        changed |= MemoryChanged(mapaddressstart, mapaddressend);
                    }

                    // Release 2Memory
                    if (m_SensorMap.Address(EMemoryID.RELRANGE2RST, ref mapaddressstart, ref mapaddressend))
                    {
                        changed |= MemoryChanged(mapaddressstart, mapaddressend);
                    }
                }
                return (changed);
            }
        }

        /// <summary>
        /// sensor voltage type property
        /// </summary>
        public EVoltageType SensorVoltageType
        {
            get
            {
                return m_eSensorVoltType;
            }
        }

        /// <summary>
        /// sensor serial number property
        /// </summary>
        public uint SerialNumber
        {
            get
            {
                if (m_SensorMap != null)
                {
                    // The value is read through the map on every call, so the cache follows map
                    // edits. Convert.ToUInt32 throws on empty or non-numeric text.
                    string snstring = m_SensorMap.Value(EMemoryID.SERIALNUMBER);
                    m_SensorSerialNumber = Convert.ToUInt32(snstring);
                }
                return m_SensorSerialNumber;
            }
        }

        /// <summary>
        /// programmer serial number property
        /// </summary>
        public uint ProgrammerSerialNumber
        {
            get
            {
                return m_ProgrammerSerialNumber;
            }
        }

        /// <summary>
        /// voltage type property
        /// </summary>
        public string VoltageType
        {
            get
            {
                switch (m_eSensorVoltType)
                {
                    case EVoltageType.AC:
                        return "AC";
                    case EVoltageType.DC:
                        return "DC";
                    case EVoltageType.ACDC:
                        return "AC/DC";
                }
                return "?c";
            }
        }

        /// <summary>
        /// model type property
        /// </summary>
        public EModelType SensorModelType
        {
            get
            {
                return m_eModelType;
            }
        }

        /// <summary>
        /// close zone property
        /// </summary>
        public string ToCloseZoneInMM
        {
            get
            {
                // Fixed text per model. The UR1 models give an empty string, and any other model
                // gives "unknown".
                switch (m_eModelType)
                {
                    case EModelType.e12S:
                        return "19-30";
                    case EModelType.e12US:
                        return "40-100";
                    case EModelType.e18S:
                        return "35-80";
                    case EModelType.e18US:
                        return "75-130";
                    case EModelType.e30S:
                        return "65-110";
                    case EModelType.e30US:
                        return "75-130";
                    case EModelType.e12UR1:
                        return "";
                    case EModelType.e18UR1:
                        return "";
                    case EModelType.e30UR1:
                        return "";
                    default:
                        return "unknown";
                }
            }
        }

        /// <summary>
        /// Property to return whether we are a dual channel sensor 
        /// </summary>
        public bool IsDualChannel
        {
            get
            {
                return m_IsDualChannel;
            }
        }

        /// <summary>
        /// Sensor model number property
        /// </summary>
        public string SensorModelNumber
        {
            get
            {
                // The number is built from fixed pieces: a prefix, a generation letter, size
                // digits and a shielding letter taken from the enum name, a fixed "1", a size code
                // per voltage, a voltage letter, "??" and an optional flag suffix. The large
                // pancake e100L gives an empty string.
                string model_number = "";
                if ((byte)EModelType.e100L != (byte)m_eModelType)
                {
                    model_number = "E59-";
                    switch (m_eSensorType)
                    {
                        case ESensorType.G1:
                            model_number += "F";
                            break;
                        case ESensorType.G2:
                            model_number += "F";
                            break;
                        case ESensorType.G3:
                            model_number += "F";
                            break;
                        case ESensorType.G4:
                            model_number += "M";
                            break;
                        case ESensorType.G5:
                            model_number += "A";
                            break;
                        default:
                            model_number += "?";
                            break;
                    }
                    // Characters 1-2 of the enum name give the size, and character 3 picks "A" for
                    // S, otherwise "C". So e18US gives "18" and "C", while e12S gives "12" and
                    // "A". An enum name shorter than four characters makes Substring throw.
                    model_number += ((EModelType)(byte)m_eModelType).ToString().Substring(1, 2);
                    model_number += ("S" == ((EModelType)(byte)m_eModelType).ToString().Substring(3, 1)) ? "A" : "C";
                    model_number += "1";
                    // Only the six S and US models get a two-digit code; UR1 and other models add
                    // nothing here. An AC/DC sensor returns an empty number.
                    switch (m_eSensorVoltType)
                    {
                        case EVoltageType.AC:
                            switch (m_eModelType)
                            {
                                case EModelType.e12S:
                                    model_number += "05";
                                    break;
                                case EModelType.e12US:
                                    model_number += "10";
                                    break;
                                case EModelType.e18S:
                                    model_number += "09";
                                    break;
                                case EModelType.e18US:
                                    model_number += "18";
                                    break;
                                case EModelType.e30S:
                                    model_number += "15";
                                    break;
                                case EModelType.e30US:
                                    model_number += "29";
                                    break;
                            }
                            break;

                        case EVoltageType.DC:
                            switch (m_eModelType)
                            {
                                case EModelType.e12S:
                                    model_number += "05";
                                    break;
                                case EModelType.e12US:
                                    model_number += "10";
                                    break;
                                case EModelType.e18S:
                                    model_number += "08";
                                    break;
                                case EModelType.e18US:
                                    model_number += "16";
                                    break;
                                case EModelType.e30S:
                                    model_number += "15";
                                    break;
                                case EModelType.e30US:
                                    model_number += "29";
                                    break;
                            }
                            break;
                        case EVoltageType.ACDC:
                            return "";
                    }
                    switch (m_eSensorVoltType)
                    {
                        case EVoltageType.AC:
                            model_number += "A";
                            break;
                        case EVoltageType.DC:
                            model_number += "D";
                            break;
                        case EVoltageType.ACDC:
                            return "";
                    }
                    // Trace for G4, e18US, DC: the text is "E59-M18C116D??" at this point. If
                    // TYPEFLAG1RST0 holds valid data, "-D1" is appended when the flag is true,
                    // otherwise "-D2".
                    model_number += "??";
                    if (System.Convert.ToBoolean(m_SensorMap.ValidEMemoryIdData(EMemoryID.TYPEFLAG1RST0)))
                    {
                        model_number += "-";
                        switch (m_eSensorVoltType)
                        {
                            case EVoltageType.AC:
                                model_number += "A";
                                break;
                            case EVoltageType.DC:
                                model_number += "D";
                                break;
                            case EVoltageType.ACDC:
                                model_number += "_";
                                break;
                        }
                        model_number += (System.Convert.ToBoolean(m_SensorMap.RawValue(EMemoryID.TYPEFLAG1RST0)))?"1":"2";
                    }
                }
                return model_number;
            }
        }

        /// <summary>
        /// sensor model property
        /// </summary>
        public string SensorModel
        {
            get
            {
                // Models not listed, None included, read as "##mm".
                switch (m_eModelType)
                {
                    case EModelType.e12S:
                        return ("12mm Shielded");
                    case EModelType.e12US:
                        return ("12mm Unshielded");
                    case EModelType.e18S:
                        return ("18mm Shielded");
                    case EModelType.e18US:
                        return ("18mm Unshielded");
                    case EModelType.e30S:
                        return ("30mm Shielded");
                    case EModelType.e30US:
                        return ("30mm Unshielded");
                    case EModelType.e12UR1:
                        return ("12mm UR1");
                    case EModelType.e18UR1:
                        return ("18mm UR1");
                    case EModelType.e30UR1:
                        return ("30mm UR1");
                    case EModelType.e40S:
                        return ("40mm Cube Shielded");
                    case EModelType.e40US:
                        return ("40mm Cube Unshielded");
                    case EModelType.e80S:
                        return ("80mm Pancake Shielded");
                    case EModelType.e80US:
                        return ("80mm Pancake Unshielded");
                    case EModelType.e100M:
                        return ("100mm Pancake Medium");
                    case EModelType.e100L:
                        return ("100mm Pancake Large");
                }
                return ("##mm");
            }
        }

        /// <summary>
        /// last cloning exception property
        /// </summary>
        public string CloneException
        {
            get
            {
                return m_CloneException;
            }
            set
            {
                m_CloneException = value;
            }
        }

        /// <summary>
        /// Read ADData from sensor
        /// </summary>
        public byte[] ADData
        {
            get
            {
                // The array is sized for the whole AD area before anything is read. When that size
                // is zero, an empty array comes back with no device traffic.
                byte[] adData = new byte[m_SensorMap.ADDataSize];
                if (0 != m_SensorMap.ADDataSize)
                {
                    m_progressMax = m_SensorMap.ADDataSize;
                    m_progressMin = 0;
                    m_progressNow = 0;
                    int rc;
                    // ProgressChange returns the handler's answer, so a true reply cancels the
                    // read and the getter returns null. With no handler the answer is false and
                    // the read goes on.
                    bool keepgoing = ProgressChange(m_progressNow);
                    if (keepgoing)
                    {
                        return null;
                    }
                    DataPacket dp = new DataPacket();
                    // The first byte gives the number of 4-byte records. For example, 5 means 5 *
                    // 4 + 1 = 21 bytes, capped at ADDataSize. The second read fetches that full
                    // length from the start again, overwriting byte 0.
                    rc = SensorToMapBlockIO(dp, m_SensorMap.ADDataAddress, 1, ref adData);
                    if (0 == rc)
                    {
                        short length = (short)(adData[0] * 4 + 1);
                        if (length > m_SensorMap.ADDataSize)
                        {
                            length = m_SensorMap.ADDataSize;
                        }
                        rc = SensorToMapBlockIO(dp, m_SensorMap.ADDataAddress, length, ref adData);
                    }
                    // Progress is closed before rc is checked, so a failed read still sends the
                    // (0,0,0) end report before throwing.
                    keepgoing = ProgressChange(-1);
                    if (keepgoing)
                    {
                        return null;
                    }

                    if (0 != rc)
                    {
                        throw new Exception("Failed DataToSensorBlockIO:" + rc.ToString());
                    }
                }
                return adData;
            }
        }

        /// <summary>
        /// Swaptab data
        /// </summary>
        public byte[] SwapData
        {
            get
            {
                // Cleared first, so a failed or cancelled read leaves no stale cache for the
                // setter to compare against.
                m_SwapBuffer = null;
                if (m_SensorMap == null)
                {
                    // something has gone wrong
                    throw new Exception("null m_SensorMap");
                }
                // A zero-size swap area returns null rather than an empty array.
                if (0 != m_SensorMap.SwapDataSize)
                {

                    byte[] swapBuffer = new byte[m_SensorMap.SwapDataSize];
                    m_progressMax = m_SensorMap.SwapDataSize;
                    m_progressNow = 0;
                    bool keepgoing = ProgressChange(m_progressNow);
                    if (keepgoing)
                    {
                        return null;
                    }
                    DataPacket dp = new DataPacket();
                    // The whole area is read in one call, which the block reader splits into
                    // blocks of at most 60 bytes. The copy becomes the cache only once rc is 0.
                    int rc = SensorToMapBlockIO(dp, m_SensorMap.SwapDataAddress, m_SensorMap.SwapDataSize, ref swapBuffer);
                    keepgoing = ProgressChange(-1);
                    if (keepgoing)
                    {
                        return null;
                    }
                    if (0 != rc)
                    {
                        throw new Exception("SwapData:" + rc.ToString());
                    }
                    m_SwapBuffer = swapBuffer;
                }
                return m_SwapBuffer;
            }
            set
            {
                if (m_SensorMap == null)
                {
                    // something has gone wrong
                    throw new NullReferenceException("null m_SensorMap");
                }
                // A value whose length differs from SwapDataSize is ignored, with no error and no
                // device traffic. A null value throws NullReferenceException on Length.
                if (m_SensorMap.SwapDataSize == value.Length)
                {
                    int rc = -1;
                    m_progressMax = m_SensorMap.SwapDataSize;
                    m_progressNow = 0;
                    bool keepgoing = ProgressChange(m_progressNow);
                    if (keepgoing)
                    {
                        return;
                    }
                    DataPacket dp = new DataPacket();

                    // With no cache, the device contents are unknown, so the whole area is written
                    // in 16-byte blocks with 100 added to the receive delay.
                    if (null == m_SwapBuffer)
                    {
                        // we do not have the cached array, just write it out
                        dp.ReceiveDelay += 100;  // write is slow!

                        rc = DataToSensorBlockIO(dp, m_SensorMap.SwapDataAddress, m_SensorMap.SwapDataSize, value);
                    }
                    else
                    {
                        // now just write bytes out that changed
                        rc = 0;
                        // With a cache, each byte is compared, and only differing ones are sent as
                        // single-byte block writes at SwapDataAddress plus the offset. The cache
                        // is updated after each acknowledged byte, so it keeps matching the device
                        // even if a later byte fails.
                        byte[] toSend = { 0x00 };
                        // slooooow
                        for (short i = 0; i < m_SensorMap.SwapDataSize; i++)
                        {
                            // Progress is reported per offset. A true reply stops the loop with rc
                            // 4, which is then thrown as an exception.
                            keepgoing = ProgressChange(i);
                            if (keepgoing)
                            {
                                rc = 4;
                                break;
                            }
                            if (value[i] != m_SwapBuffer[i])
                            {
                                toSend[0] = value[i];
                                rc = DataToSensorBlockIO(dp, (short)(i + m_SensorMap.SwapDataAddress), 1, toSend);
                                if (0 != rc)
                                {
                                    break;
                                }
                                else
                                {
                                    m_SwapBuffer[i] = value[i];
                                }
                            }
                        }
                    }
                    // The end report is sent before any exception, so progress displays reset on
                    // both success and failure.
                    ProgressChange(-1);
                    if (0 != rc)
                    {
                        throw new Exception("SwapData:" + rc.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Sensor Map Data Change Event handler
        /// </summary>
        /// <param name="memoryId">memory id that changed</param>
        private void SensorMapDataChange(EMemoryID memoryId)
        {
            // The changed ID is marked valid in the map before subscribers run, so handlers
            // already see it as valid data.
            m_SensorMap.ValidEMemoryIdData(memoryId, true);
            if (SensorDataChange != null)
            {
                SensorDataChange.Invoke(memoryId);
            }
        }

        /// <summary>
        /// A now value of -1 is the end marker: it resets m_progressNow and reports (0,0,0). Other
        /// values are reported against the shared min and max. The handler's bool is returned
        /// unchanged, with true meaning stop, and false is returned when there is no handler.
        /// </summary>
        private bool ProgressChange(int now)
        {
            bool keepgoing = false;
            if (StatusProgressChange != null)
            {
                if (-1 == now)
                {
                    m_progressNow = 0;
                    keepgoing = StatusProgressChange.Invoke(0, 0, 0);
                }
                else
                {
                    keepgoing = StatusProgressChange.Invoke(m_progressMin, now, m_progressMax);
                }
            }
            return keepgoing;
        }

        /// <summary>
        /// detect the sensor type for building a sensor map
        /// </summary>
        /// <returns>success</returns>
        public bool DetectSensorType()
        {
            // GetSensorType stores both the type and the software version. Detection succeeds when
            // the type is no longer None.
            GetSensorType();
            return m_eSensorType != ESensorType.None; // we found it
        }

        /// <summary>
        /// Clear errors
        /// </summary>
        /// <returns>true if successfull</returns>
        public bool ClearSensorErrors()
        {
            bool rc = false;
            CommandAvailable(ESensorCMD.ClearErrorCode);
            return rc;
        }

        /// <summary>
        /// Get M X value
        /// </summary>
        /// <param name="value">value read from the sensor</param>
        /// <returns>true if read</returns>
        public bool GetMX(ref short value)
        {
            bool rc = false;
            switch (m_eSensorType)
            {
                // Only G5 sensors are read; for any other type, value is left unchanged and false
                // is returned.
                case ESensorType.G5:
                    DataPacket dp = new DataPacket();
                    short mxAddress = 0x0652;
                    short mxNumber = 2;
                    byte[] mx = new byte[mxNumber];
                    int rtCode = SensorToMapBlockIO(dp, mxAddress, mxNumber, ref mx);
                    if (0 == rtCode)
                    {
                        // The two bytes are big-endian. {0x01, 0x2C} gives 300, while {0xFF, 0xFF}
                        // gives 65535, which the unchecked cast to short turns into -1.
                        value = (short)((mx[0] * 256) + mx[1]);
                        rc = true;
                    }
                    break;
            }

            return rc;
        }

        /// <summary>
        /// Get Sensor Model and Voltage type
        /// </summary>
        /// <returns>success</returns>
        private bool GetModelAndVoltage()
        {
            // Both fields start as None, so the result is false unless both are found.
            m_eSensorVoltType = EVoltageType.None;
            m_eModelType = EModelType.None;
            EMemoryID emi;
            string raw;
            byte value;
            string swrev;
            switch (m_eSensorType)
            {
                // G5 sensors expose these values as map memory IDs. Each one is read from the
                // device into the map and then parsed, and a failed read leaves that value as it
                // was.
                case ESensorType.G5:
                    // get voltage type
                    emi = EMemoryID.POWERTYPE;
                    if (SensorToMapMemoryId(emi))
                    {
                        raw = m_SensorMap.RawValue(emi);
                        // Raw power type "0" means DC, "1" AC and "2" AC/DC. Any other text leaves
                        // the voltage as None.
                        switch (raw)
                        {
                            case "0":
                                m_eSensorVoltType = EVoltageType.DC;
                                break;
                            case "1":
                                m_eSensorVoltType = EVoltageType.AC;
                                break;
                            case "2":
                                m_eSensorVoltType = EVoltageType.ACDC;
                                break;
                        }
                    }
                    // get model type
                    emi = EMemoryID.MODEL;
                    if (SensorToMapMemoryId(emi))
                    {
                        raw = m_SensorMap.RawValue(emi);
                        value = Convert.ToByte(raw);
                        m_eModelType = (EModelType)value;
                    }

                    // get sw version
                    emi = EMemoryID.SWREV;
                    if (SensorToMapMemoryId(emi))
                    {
                        swrev = m_SensorMap.RawValue(emi);
                        // This branch has no try, so a Convert.ToByte failure propagates to the
                        // caller.
                        m_SoftwareVersion = Convert.ToByte(swrev);
                    }
                    break;
                default:
                    // Exceptions in this exchange, such as indexing past a short reply, are caught
                    // below and keep whatever fields were set so far.
                    try
                    {
                        byte value1 = 0;
                        short ndx = 0;
                        DataPacket dp = new DataPacket();
                        // Older generations are asked with a single GetModelCode command. Tray
                        // devices wrap it with the tray command and slot, and ndx 2 skips those
                        // two bytes in the reply.
                        switch (m_SensorPort.DeviceType)
                        {
                            case EDevice.Rp1:
                                dp.AddSend((byte)ESensorCMD.GetModelCode);
                                dp.ExpectedReturnCount = dp.SendSize;
                                ndx = 0;
                                break;
                            case EDevice.Rp2:
                                dp.AddSend((byte)ETrayCMD.SendSensorCmd);
                                dp.AddSend(m_SensorPort.TraySlot);
                                dp.AddSend((byte)ESensorCMD.GetModelCode);
                                dp.ExpectedReturnCount = dp.SendSize;
                                ndx = 2;
                                break;
                            case EDevice.Tp1:
                                dp.AddSend((byte)ETrayCMD.SendSensorCmd);
                                dp.AddSend(m_SensorPort.TraySlot);
                                dp.AddSend((byte)ESensorCMD.GetModelCode);
                                dp.ExpectedReturnCount = dp.SendSize;
                                ndx = 2;
                                break;
                            default:
                                Trace.Assert(false, "Error", "Unknown device " + m_SensorPort.DeviceType.ToString());
                                break;
                        }

                        if (m_eSensorType == ESensorType.G5)
                        {
                            dp.ExpectedReturnCount += 1;
                        }

                        bool rc = false;
                        // The reply is only parsed when SendData reports success. A 0x77 reply
                        // sets only the voltage, so the model stays None.
                        rc = m_SensorPort.Frammer.SendData(dp);
                        if (rc)
                        {
                            byte modelType = dp.m_RcvdData[ndx];
                            if (modelType == 0x77)// DC sensor
                            {
                                m_eSensorVoltType = EVoltageType.DC;
                            }
                            else
                            {
                                switch (m_eSensorType)
                                {
                                    case ESensorType.G5:
                                        value1 = dp.m_RcvdData[ndx++];
                                        m_eModelType = (EModelType)value1;
                                        value1 = (byte)(dp.m_RcvdData[ndx++] & 0x03);
                                        switch (value1)
                                        {
                                            case 0:
                                                m_eSensorVoltType = EVoltageType.DC;
                                                break;
                                            case 1:
                                                m_eSensorVoltType = EVoltageType.AC;
                                                break;
                                            case 2:
                                                m_eSensorVoltType = EVoltageType.ACDC;
                                                break;
                                        }
                                        break;

                                    default:
                                        value1 = dp.m_RcvdData[ndx];
                                        // Older sensors pack both values into one byte: the low
                                        // nibble is the model and the high nibble the voltage. For
                                        // example, 0x15 gives model 5 and voltage 1, the packing
                                        // the first constructor writes.
                                        m_eModelType = (EModelType)(value1 & 0x0F);
                                        m_eSensorVoltType = (EVoltageType)((value1 & 0xF0) >> 4);
                                        break;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;

            }
            // Dimensions are refreshed from whatever model was found, so a None model gets the '?'
            // package.
            SetDimensions();
            return (EVoltageType.None != m_eSensorVoltType) && (EModelType.None != m_eModelType);
        }

        /// <summary>
        /// Get Sensor Type
        /// </summary>
        /// <returns>success</returns>
        private bool GetSensorType()
        {
            byte result = 0;
            byte ndx = 0;
            try
            {
                DataPacket dp = new DataPacket();
                // The delay set here carries across the retries, and each failed send adds 50
                // more.
                dp.ReceiveDelay += 100;  // this sensor sends two bytes for handshak if we find it

                // Reset so the loop condition can tell a fresh detection from an earlier result.
                m_eSensorType = ESensorType.None;
                // Up to three attempts, ending as soon as a type is classified.
                for (int i = 0; (i < 3) && (ESensorType.None == m_eSensorType); i++) // 3 retries
                {
                    // this is really important section, there is a lot of debugging
                    // setp through code when changing  ie. push breakpoint here
                    lock (m_SensorPort.Frammer)
                    {
                        // The lock on the port's Frammer keeps the request, and for Rp1 the
                        // follow-up handshake, together as one exchange against other code that
                        // locks the same object.
                        dp.Clear();
                        switch (m_SensorPort.DeviceType)
                        {
                            case EDevice.Rp1:
                                // Rp1 gets the bare request. Tray devices prefix the tray command
                                // and slot, add a trailing zero byte and shift the reply index by
                                // 2. The expected count equals the bytes sent, because the reply
                                // echoes the request.
                                dp.AddSend((byte)ESensorCMD.VersionRequest);
                                dp.AddSend((byte)0x00);
                                dp.AddSend((byte)0x13);
                                dp.AddSend((byte)ESensorCMD.Handshake);
                                ndx = 0;
                                dp.ExpectedReturnCount = dp.SendSize;
                                break;
                            case EDevice.Rp2:
                                dp.AddSend((byte)ETrayCMD.SendSensorCmdT);
                                dp.AddSend(m_SensorPort.TraySlot);
                                dp.AddSend((byte)ESensorCMD.VersionRequest);
                                dp.AddSend((byte)0x00);
                                dp.AddSend((byte)0x13);
                                dp.AddSend((byte)ESensorCMD.Handshake);
                                dp.AddSend((byte)0x00);
                                ndx = 2;
                                dp.ExpectedReturnCount = dp.SendSize;
                                break;
                            case EDevice.Tp1:
                                dp.AddSend((byte)ETrayCMD.SendSensorCmdT);
                                dp.AddSend(m_SensorPort.TraySlot);
                                dp.AddSend((byte)ESensorCMD.VersionRequest);
                                dp.AddSend((byte)0x00);
                                dp.AddSend((byte)0x13);
                                dp.AddSend((byte)ESensorCMD.Handshake);
                                dp.AddSend((byte)0x00);
                                ndx = 2;
                                dp.ExpectedReturnCount = dp.SendSize;
                                break;
                            default:
                                Trace.Assert(false, "Error", "Unknown device!" + m_SensorPort.DeviceType.ToString());
                                break;
                        }

                        bool rc = false;
                        rc = m_SensorPort.Frammer.SendData(dp);
                        if (rc)
                        {
                            // The reply must be long enough, echo VersionRequest at ndx and echo
                            // both following bytes. Only then is the byte at 3 + ndx taken as the
                            // version.
                            if (dp.RcvdSize >= dp.ExpectedReturnCount &&
                                (byte)ESensorCMD.VersionRequest == dp.m_RcvdData[ndx])
                            // check send and ret sync, wrong tray hopefully shows up here
                            if (dp.m_SendData[1 + ndx] == dp.m_RcvdData[1 + ndx] &&
                                dp.m_SendData[2 + ndx] == dp.m_RcvdData[2 + ndx])
                            {
                                result = dp.m_RcvdData[3 + ndx];
                                // Rp1 needs the version sent back as a handshake and accepts it
                                // only on a 0x43 reply. Tray devices take the version directly.
                                if (EDevice.Rp1 == m_SensorPort.DeviceType)
                                {
                                    dp.Clear();
                                    dp.ExpectedReturnCount = 1;
                                    dp.AddSend(result);
                                    rc = m_SensorPort.Frammer.SendData(dp);
                                    if (rc)
                                    {
                                        // Response from hanshaking
                                        byte respHandshake = dp.m_RcvdData[0];
                                        // (byte)45 is Not initialized
                                        // (byte)43 is sucessfull OK
                                        if ((0x45 != respHandshake) && (0x43 == respHandshake))
                                            m_SoftwareVersion = result;
                                    }
                                }
                                else if (EDevice.Tp1 == m_SensorPort.DeviceType || EDevice.Rp2 == m_SensorPort.DeviceType)
                                {
                                    // This seems crazy but the TP1 does not actually send
                                    // this value through to the laptop without a handshake
                                    m_SoftwareVersion = result;
                                }
                            }
                            // 4 byte Version sent Software GCC
                            // Version type request:
                            // 0x00 0x13 0x44 0x00 Specrum 3 already in use
                            // Version type request:
                            // 0x00 0x13 0x44 0x02 Specrum 2 already in use
                            // Version type request:
                            // 0x00 0x13 0x44 0x52 Not Initialized 
                            if (m_SoftwareVersion > 0x00 && m_SoftwareVersion < 0x1a)
                            {
                                // Version bands give the generation: 0x01-0x19 is G2, 0x1A-0x24
                                // G3, 0x25-0x4F G4 and 0x50-0x6F G5, so 0x30, for example, gives
                                // G4. Zero, or 0x70 and up, leaves None and allows another
                                // attempt. This check runs after every successful send, using
                                // m_SoftwareVersion as last set.
                                m_eSensorType = ESensorType.G2;
                            }
                            else if (m_SoftwareVersion >= 0x1A && m_SoftwareVersion < 0x25)
                            {
                                m_eSensorType = ESensorType.G3;
                            }
                            else if (m_SoftwareVersion >= 0x25 && m_SoftwareVersion < 0x50)
                            {
                                m_eSensorType = ESensorType.G4;
                            }
                            else if (m_SoftwareVersion >= 0x50 && m_SoftwareVersion < 0x70)
                            {
                                m_eSensorType = ESensorType.G5;
                            }
                        }
                        else
                        {
                            // A failed send lengthens the wait by 50 before the next attempt.
                            dp.ReceiveDelay += 50;
                        }
                    }
                } // for this seems to be the way it has to be done to get an exact match
            }
            catch (Exception)
            {
            }
            // Exceptions during detection are swallowed, and the outcome is read from
            // m_eSensorType alone.
            return (ESensorType.None != m_eSensorType);
        }

        /// <summary>
        /// Most significant byte helper
        /// </summary>
        /// <param name="data">value to split</param>
        /// <returns>high byte</returns>
        public byte MSB(short data)
        {
            // For example, 0x1234 gives 0x12. An address of -1 gives 0xFF, since the arithmetic
            // shift keeps the sign bits and the mask drops everything above them.
            byte val = (byte)((data >> 8) & 0xFF);
            return val;
        }
        /// <summary>
        /// Least significant byte helper
        /// </summary>
        /// <param name="data">value to split</param>
        /// <returns>low byte</returns>
        public byte LSB(short data)
        {
            // For example, 0x1234 gives 0x34.
            byte val = (byte)(data & 0xFF);
            return val;
        }

        /// <summary>
        /// Write a single byte of data to a sensor address
        /// </summary>
        /// <param name="dp">packet to use</param>
        /// <param name="addressCur">sensor address</param>
        /// <param name="byteToSend">byte to write</param>
        /// <returns>0 if success</returns>
        private int DataToSensorG1(DataPacket dp, short addressCur, byte byteToSend)
        {
            int nReturn = -1;
            bool retry = true;
            short rcvAck = 3;

            string logline = "DataToSensorG1(DataPacket dp, " + addressCur.ToString() + ", " + byteToSend + ")";
            // Only bytes the map marks as changed are sent. An unchanged byte returns 0 with no
            // traffic.
            if (m_SensorMap.DataChanged(addressCur))
            {
                // At most three attempts; each failed send or unsuccessful reply uses one.
                while (retry && rcvAck > 0)
                {
                    short idx = 0;
                    dp.Clear();

                    // send RP1 SENSOR COMMAND TEXT: SENDING
                    if (EDevice.Rp1 != m_SensorPort.DeviceType)
                    {
                        dp.AddSend((byte)ETrayCMD.SendSensorCmdT); // send command to tray
                        dp.AddSend(m_SensorPort.TraySlot);         // send command to tray slot
                        idx = 2;                          // ack bytes to strip
                    }
                    // The packet is command, address high, address low, data byte and end marker.
                    // The reply echoes it, so the expected count is the send size.
                    dp.AddSend((byte)ESensorCMD.PutSensorByte);   // no battery
                    dp.AddSend(MSB(addressCur)); // new address
                    dp.AddSend(LSB(addressCur)); // new address
                    dp.AddSend(byteToSend);      // was 4C
                    dp.AddSend((byte)0x2B);      // end command
                    // exepect back everything we sent except time
                    dp.ExpectedReturnCount = dp.SendSize;

                    bool rc = false;
                    rc = m_SensorPort.Frammer.SendData(dp);
                    if (rc && dp.RcvdSize >= dp.ExpectedReturnCount)
                    {
                        // The first reply byte after any tray prefix is the status. 0x4D counts as
                        // success only when the echoed end byte at offset 4 is 0x2B; otherwise the
                        // write is retried.
                        byte rcv = dp.m_RcvdData[idx];
                        switch (rcv)
                        {
                            // 0x2A means the sensor is locked; the port unlocks it and the write
                            // is repeated, using up a retry.
                            case 0x2A:
                                m_SensorPort.UnlockSensor();
                                rcvAck--;
                                break;
                            default:
                                rcvAck--;
                                break;
                            case 0x4D:
                                {
                                    rcv = dp.m_RcvdData[4 + idx];
                                    if (0x2B != rcv)
                                    {
                                        retry = true;
                                        rcvAck--;
                                    }
                                    else if (0x2B == rcv)
                                    {
                                        retry = false;
                                        nReturn = 0;
                                    }
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // A missing or short reply adds 100 to the wait before the next attempt.
                        dp.ReceiveDelay += 100;
                        rcvAck--; // no max retries
                    }
                }
            }
            else
            {
                nReturn = 0;
            }

            // Exhausted attempts return 3. Otherwise 0 means the byte was written or needed no
            // write.
            if (rcvAck <= 0)
            {
                nReturn = 3;
            }
            return nReturn;

        }

        /// <summary>
        /// Write memory map data to sensor, byte by byte
        /// </summary>
        /// <param name="dp">packet to use</param>
        /// <param name="mode">what part of the map to write</param>
        /// <returns>0 if success</returns>
        private int MapToSensorByteByByte(DataPacket dp, EModes mode)
        {
            int rc = -1;
            bool keepgoing = false;
            // Every buffer address is visited in full mode, though DataToSensorG1 only sends the
            // changed ones.
            if (EModes.eFULLRDWR == mode)
            {
                m_progressMax = m_SensorMap.BufferSize;
                m_progressNow = 0;
                keepgoing = ProgressChange(m_progressNow);
                // This is WAY slow 53 seconds eFULLRDWR Removed extra read from map
                for (short ndx = 0; ndx < m_SensorMap.BufferSize; ndx++)
                {
                    // Checked before each byte: a true progress reply gives 4, a closing port
                    // gives 1, and the first write failure stops the loop with its code.
                    keepgoing = ProgressChange(m_progressNow++);
                    if (keepgoing)
                    {
                        rc = 4;
                        break;
                    }
                    if (m_SensorPort.IsClosing)
                    {
                        rc = 1;
                        break;
                    }
                    rc = DataToSensorG1(dp, ndx, m_SensorMap[ndx]);
                    if (0 != rc)
                    {
                        break;
                    }
                }
            }
            else
            {
                // Items are walked in list order, and progress here counts items, not bytes.
                rc = 0;
                short addressend = -1;
                m_progressMax = m_SensorMap.ConfigList.Count;
                m_progressNow = 0;
                bool busy = ProgressChange(m_progressNow);
                foreach (ConfigItem config in m_SensorMap.ConfigList)
                {
                    busy = ProgressChange(m_progressNow++);
                    if (busy)
                    {
                        rc = 4;
                        break;
                    }
                    if (m_SensorPort.IsClosing)
                    {
                        rc = 1;
                        break;
                    }
                    {
                        // Channel-2 items are skipped unless the sensor is dual channel, and only
                        // items valid for the mode are written.
                        if (IsDualChannel || (2 != config.ChannelMask))
                        {
                            if (config.ValidMode(mode, true))
                            {
                                short addressstart = 0;
                                short addressend1 = 0;
                                if (m_SensorMap.Address(config, ref addressstart, ref addressend1))
                                {
                                    // addressend starts at -1 and then holds the last address of
                                    // the previously written item, so an item starting exactly
                                    // there is skipped.
                                    if (addressstart != addressend)
                                    {
                                        for (short ndx = addressstart; rc <= 0 && ndx < addressend1; ndx++)
                                        {
                                            rc = DataToSensorG1(dp, ndx, m_SensorMap[ndx]);
                                        }
                                        addressend = (short)(addressend1 - 1);
                                    }
                                }
                            }
                        }
                    }
                    if (0 != rc)
                    {
                        break;
                    }
                }
            }
            // Ends with the (0,0,0) progress report whatever rc holds.
            keepgoing = ProgressChange(-1);
            return rc;
        }
        /// <summary>
        /// Write a block of data to the sensor
        /// </summary>
        /// <param name="dp">packet to use</param>
        /// <param name="SensorAddressPos">sensor start address</param>
        /// <param name="nBytesToWrite">number of bytes</param>
        /// <param name="bData">data to write</param>
        /// <returns>0 if success</returns>
        private int DataToSensorBlockIO(DataPacket dp, short SensorAddressPos, short nBytesToWrite, byte[] bData)
        {
            int nReturn = -1;

            string logline = "DataToSensorBlockIO(DataPacket dp, " + SensorAddressPos.ToString() + ", " +
                             nBytesToWrite.ToString() + ", byte data)";

            // Writes go out in chunks of at most 16 bytes; for example, 40 bytes become 16, 16 and
            // 8.
            byte MAX_BYTES_TO_WRITE = 16;
            // Three retries to start with. Each acknowledged chunk raises the count to 5, so a
            // long write survives repeated failures as long as chunks keep getting through.
            short nRetryMode = 3;
            short nBytesWritten = 0;
            while ((nRetryMode > 0) && (nBytesToWrite > 0))
            {
                if (m_SensorPort.IsClosing)
                {
                    nReturn = 1;
                    break;
                }
                byte nCount = ((nBytesToWrite > MAX_BYTES_TO_WRITE) ? MAX_BYTES_TO_WRITE : (byte)nBytesToWrite);
                dp.Clear();
                short idx = 0;

                // send RP1 SENSOR COMMAND TEXT: SENDING
                if (EDevice.Rp1 == m_SensorPort.DeviceType)
                {
                    // Rp1 expects one status byte at index 0. Tray devices prefix the command and
                    // slot, and expect three bytes with the status at index 2.
                    dp.ExpectedReturnCount = 1;
                    idx = 0;
                }
                else
                {
                    dp.AddSend((byte)ETrayCMD.WriteBlockCmdT); // send command to tray
                    dp.AddSend(m_SensorPort.TraySlot);         // send command to tray slot
                    dp.ExpectedReturnCount = 3;
                    idx = 2;
                }
                dp.AddSend((byte)ESensorCMD.BlockWR);  // send command to tray
                dp.AddSend(MSB(SensorAddressPos));   // send command to tray slot
                dp.AddSend(LSB(SensorAddressPos));   // send command to tray slot
                dp.AddSend(nCount);
                for (int i = 0; i < nCount; i++)
                {
                    dp.AddSend(bData[nBytesWritten + i]);
                }
                // Rp1 packets end with a checksum over every byte after the first: the two's
                // complement of the low byte of their sum. A sum of 0x1A3 has low byte 0xA3 and
                // gives checksum 0x5D, so the covered bytes plus the checksum total 0 modulo 256.
                if (EDevice.Rp1 == m_SensorPort.DeviceType)
                {
                    int checksum = 0;
                    for (int i = 1; i < dp.SendSize; i++)
                    {
                        checksum = checksum + dp.m_SendData[i];
                    }
                    byte cs;
                    if (0 == checksum)
                    {
                        cs = 0;
                    }
                    else
                    {
                        cs = (byte)(checksum & 0xFF);
                        cs = (byte)((~cs) + 1);
                    }
                    dp.AddSend(cs);
                }
                // The bool result is not used here; success is judged only by the received size
                // and the status byte.
                m_SensorPort.Frammer.SendData(dp); // don't return until ack'd or timeout
                // verify we got a response from sensor
                if (dp.RcvdSize >= dp.ExpectedReturnCount)
                {
                    byte response = dp.m_RcvdData[idx];
                    // Status 0x2B acknowledges the chunk and advances the address, source offset
                    // and remaining count. 0x2A unlocks the sensor and retries, while 0x2D and any
                    // other value just use a retry.
                    switch (response)
                    {
                        case 0x2D: // sensor already reporting an error
                            {
                                --nRetryMode;
                                break;
                            }
                        case 0x2B:
                            {
                                // We got a response so restore the retry
                                nRetryMode = 5;
                                nBytesToWrite -= nCount;
                                nBytesWritten += nCount;
                                SensorAddressPos += nCount;
                                nReturn = 0;
                                ProgressChange(nBytesWritten);
                                break;
                            }
                        case 0x2A:
                            {
                                m_SensorPort.UnlockSensor();
                                --nRetryMode;
                                break;
                            }
                        default:
                            {
                                --nRetryMode;
                                break;
                            }
                    }
                }
                else
                {
                    // With no usable reply, the retry waits 100 longer and PurgeData is called
                    // first.
                    nRetryMode--; // sensor did not respond
                    dp.ReceiveDelay += 100;
                    m_SensorPort.Frammer.PurgeData();
                }
            }

            // Results are 3 when retries ran out, 2 when bytes remain for any other reason, and 0
            // when every chunk was acknowledged.
            if (nRetryMode <= 0)
            {
                nReturn = 3;
            }
            else if (nBytesToWrite > 0)
            {
                nReturn = 2;
            }


            return nReturn;
        }

        /// <summary>
        /// Write the changed part of a map block to the sensor
        /// </summary>
        /// <param name="dp">packet to use</param>
        /// <param name="AddressPos">map start address</param>
        /// <param name="nBytesToWrite">number of bytes</param>
        /// <returns>0 if success</returns>
        private int DataToSensorBlockIO(DataPacket dp, short AddressPos, short nBytesToWrite)
        {
            int nReturn = -1;

            string logline = "DataToSensorBlockIO(DataPacket dp, " + AddressPos.ToString() + ", " +
                             nBytesToWrite.ToString() + ")";

            byte MAX_BYTES_TO_WRITE = 16;
            short nRetryMode = 3;
            // Leading bytes the port's map marks unchanged are dropped, then trailing ones, so
            // only the span from the first to the last changed byte is sent, unchanged bytes
            // inside it included. For example, 10 bytes at 10-19 with changes at 13 and 16 shrink
            // to 4 bytes at 13.
            while (nBytesToWrite > 0 && m_SensorPort.SensorMap.DataChanged(AddressPos) == false)
            {
                AddressPos++;
                nBytesToWrite--;
                // A range trimmed to nothing returns 0, so an unchanged range counts as success
                // with no traffic.
                nReturn = 0;
            }
            while (nBytesToWrite > 0 && m_SensorPort.SensorMap.DataChanged((short)(AddressPos + nBytesToWrite - 1)) == false)
            {
                nBytesToWrite--;
                nReturn = 0;
            }
            while ((nRetryMode > 0) && (nBytesToWrite > 0))
            {
                if (m_SensorPort.IsClosing)
                {
                    nReturn = 1;
                    break;
                }
                byte nCount = ((nBytesToWrite > MAX_BYTES_TO_WRITE) ? MAX_BYTES_TO_WRITE : (byte)nBytesToWrite);
                dp.Clear();
                short idx = 0;

                // send RP1 SENSOR COMMAND TEXT: SENDING
                if (EDevice.Rp1 == m_SensorPort.DeviceType)
                {
                    dp.ExpectedReturnCount = 1;
                    idx = 0;
                }
                else
                {
                    dp.AddSend((byte)ETrayCMD.WriteBlockCmdT); // send command to tray
                    dp.AddSend(m_SensorPort.TraySlot);         // send command to tray slot
                    dp.ExpectedReturnCount = 3;
                    idx = 2;
                }
                dp.AddSend((byte)ESensorCMD.BlockWR);  // send command to tray
                dp.AddSend(MSB(AddressPos));   // send command to tray slot
                dp.AddSend(LSB(AddressPos));   // send command to tray slot
                dp.AddSend(nCount);
                for (short i = 0; i < nCount; i++)
                {
                    // The payload comes from m_SensorMap at the moving address, while the trimming
                    // above consults m_SensorPort.SensorMap.
                    dp.AddSend(m_SensorMap[(short)(AddressPos + i)]);
                }
                if (EDevice.Rp1 == m_SensorPort.DeviceType)
                {
                    int checksum = 0;
                    for (int i = 1; i < dp.SendSize; i++)
                    {
                        checksum = checksum + dp.m_SendData[i];
                    }
                    byte cs;
                    if (0 == checksum)
                    {
                        cs = 0;
                    }
                    else
                    {
                        cs = (byte)(checksum & 0xFF);
                        cs = (byte)((~cs) + 1);
                    }
                    dp.AddSend(cs);
                }
                bool rc = false;
                rc = m_SensorPort.Frammer.SendData(dp); // don't return until ack'd or timeout
                // verify we got a response from sensor
                if (rc && dp.RcvdSize >= dp.ExpectedReturnCount)
                {
                    byte response = dp.m_RcvdData[idx];
                    // Status handling matches the array overload, except that no progress is
                    // reported per chunk.
                    switch (response)
                    {
                        case 0x2D: // sensor already reporting an error
                            {
                                --nRetryMode;
                                break;
                            }
                        case 0x2B:
                            {
                                // We got a response so restore the retry
                                nRetryMode = 5;
                                nBytesToWrite -= nCount;
                                AddressPos += nCount;
                                nReturn = 0;
                                break;
                            }
                        case 0x2A:
                            {
                                m_SensorPort.UnlockSensor();
                                --nRetryMode;
                                break;
                            }
                        default:
                            {
                                --nRetryMode;
                                break;
                            }
                    }
                }
                else
                {
                    nRetryMode--; // sensor did not respond
                    dp.ReceiveDelay += 100;
                    m_SensorPort.Frammer.PurgeData();
                }
            }

            if (nRetryMode <= 0)
            {
                nReturn = 3;
            }
            else if (nBytesToWrite > 0)
            {
                nReturn = 2;
            }

            return nReturn;
        }

        /// <summary>
        /// Write memory map data to sensor in blocks
        /// </summary>
        /// <param name="dp">packet to use</param>
        /// <param name="mode">what part of the map to write</param>
        /// <returns>0 if success</returns>
        private int MapToSensorBlockIO(DataPacket dp, EModes mode)
        {
            bool keepgoing = false;
            int nReturn = -1;

            // In full mode the buffer is scanned for runs of changed bytes, and each run is
            // written as one range. For example, changes at 4-6 and at 9 give a 3-byte write at 4
            // and a 1-byte write at 9.
            if (EModes.eFULLRDWR == mode)
            {
                m_progressMax = m_SensorMap.BufferSize;
                m_progressNow = 0;
                nReturn = 0;
                short startAddress;
                short endAddress;
                for (short next = 0; next < m_SensorMap.BufferSize; next++)
                {
                    // The handler's reply is not checked in this mode.
                    ProgressChange(next);
                    if (m_SensorMap.DataChanged(next))
                    {
                        startAddress = next;
                        for (endAddress = startAddress; endAddress < m_SensorMap.BufferSize && m_SensorMap.DataChanged(endAddress); endAddress++) ;
                        nReturn = DataToSensorBlockIO(dp, startAddress, (short)(endAddress - startAddress));
                        // Setting next to the run's end lets the loop increment skip that address,
                        // which is already known to be unchanged or past the buffer.
                        next = endAddress;
                        if (0 != nReturn)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                // Each eligible item's range goes through the trimming overload, so unchanged
                // items cost no traffic. The addressend skip works as in MapToSensorByteByByte.
                short addressend = -1;
                m_progressMax = m_SensorMap.ConfigList.Count;
                m_progressNow = 0;
                foreach (ConfigItem config in m_SensorMap.ConfigList)
                {
                    keepgoing = ProgressChange(m_progressNow++);
                    if (keepgoing)
                    {
                        nReturn = 4;
                        break;
                    }
                    if (m_SensorPort.IsClosing)
                    {
                        nReturn = 1;
                        break;
                    }
                    ProgressChange(m_progressNow++);
                    if (IsDualChannel || (2 != config.ChannelMask))
                    {
                        if (config.ValidMode(mode, true))
                        {
                            short addressstart = 0;
                            short addressend1 = 0;
                            if (m_SensorMap.Address(config, ref addressstart, ref addressend1))
                            {
                                if (addressstart != addressend)
                                {
                                    nReturn = DataToSensorBlockIO(dp, addressstart, (short)(addressend1 - addressstart));
                                    if (nReturn != 0)
                                    {
                                        break;
                                    }
                                    addressend = (short)(addressend1 - 1);
                                }
                            }
                        }
                    }
                }
            }
            ProgressChange(-1);
            return nReturn;
        }

        /// <summary>
        /// put the map back to the sensor
        /// </summary>
        /// <param name="mode">what part of the map to put</param>
        /// <returns>success</returns>
        public bool MapToSensor(EModes mode)
        {
            bool result = false;
            int rc = -1;
            DataPacket dp = new DataPacket();
            // The port's sensor type, not this object's, decides below whether the clone and
            // configure counters are bumped.
            ESensorType sensorType = m_SensorPort.SensorType;

            // set the type flags
            m_SensorMap.Value(EMemoryID.TYPEFLAG1RST4, false);
            // Both type flags are set to false in the map, so this write sends them to the device
            // as false.
            m_SensorMap.Value(EMemoryID.TYPEFLAG2RST4, false);

            // set the date 
            DateTime date = DateTime.Now;
            // The timestamp uses the current culture's short date and time formats.
            string strDate = date.ToShortDateString() + " " + date.ToShortTimeString();
            m_SensorMap.Value(EMemoryID.DATETIME, strDate);
            // uint.MaxValue means no programmer serial, so the map's PROGRAMMERSN is left as it
            // was.
            if (m_ProgrammerSerialNumber != uint.MaxValue)
            {
                m_SensorMap.Value(EMemoryID.PROGRAMMERSN, m_ProgrammerSerialNumber.ToString());
            }
            // Data to Sensor
            // -do not return messages but check dp after each loop to verify successful
            // -these are not rp1 command
            if (CommandAvailable(ESensorCMD.BlockRD))
            {
                // Block writes are used when the map offers BlockRD, otherwise single-byte writes
                // when it offers GetEEPROMByte. With neither, rc stays -1 and the result is false.
                rc = MapToSensorBlockIO(dp, mode);
            }
            else
                if (CommandAvailable(ESensorCMD.GetEEPROMByte))
                {
                    rc = MapToSensorByteByByte(dp, mode);
                }
                else
                {
                    sensorType = ESensorType.None;
                }
            if (sensorType != ESensorType.None)
            {
                // The clone and configure counters are incremented once a write path was chosen,
                // before rc is checked.
                switch (mode)
                {
                    case EModes.eCLONE:
                        this.m_SensorPort.Frammer.IncrementClones();
                        break;
                    case EModes.eCONFIG:
                        this.m_SensorPort.Frammer.IncrementConfigures();
                        break;
                }
            }
            result = (0 == rc);
            return result;
        }



        /// <summary>
        /// Read a single byte from the sensor into the map
        /// </summary>
        /// <param name="dp">packet to use</param>
        /// <param name="AddressCur">sensor address</param>
        /// <returns>0 if success</returns>
        private int DataToMapByteByByte(DataPacket dp, short AddressCur)
        {
            // retry doubles as the return code: 0 means accepted, 1 a closing port, 3 exhausted
            // attempts, and -1 a reply that was neither accepted nor retried.
            int retry = -1;
            short pos = 0;
            bool repeat = true;
            short rcvAck = 3;
            do
            {
                if (m_SensorPort.IsClosing)
                {
                    retry = 1;
                    break;
                }
                dp.Clear();
                switch (m_SensorPort.DeviceType)
                {
                    case EDevice.Rp1:
                        // configure the send
                        pos = 3;
                        dp.AddSend((byte)ESensorCMD.GetSensorByte);   // no battery
                        dp.AddSend(MSB(AddressCur)); // requested address
                        dp.AddSend(LSB(AddressCur)); // requested
                        dp.AddSend((byte)0x2B);      // end command
                        dp.ExpectedReturnCount = dp.SendSize;
                        break;
                    case EDevice.Rp2:
                        pos = 5;
                        dp.AddSend((byte)ETrayCMD.SendSensorCmdT); // send command to tray
                        dp.AddSend(m_SensorPort.TraySlot);         // send command to tray slot
                        dp.AddSend((byte)ESensorCMD.GetSensorByte);   // no battery
                        dp.AddSend(MSB(AddressCur)); // requested address
                        dp.AddSend(LSB(AddressCur)); // requested
                        dp.AddSend((byte)0x2B);      // end command
                        dp.AddSend((byte)0x00); // rp1 command channel value to get response
                        dp.ExpectedReturnCount = dp.SendSize;
                        break;
                    case EDevice.Tp1:
                        pos = 5;
                        dp.AddSend((byte)ETrayCMD.SendSensorCmdT); // send command to tray
                        dp.AddSend(m_SensorPort.TraySlot);         // send command to tray slot
                        dp.AddSend((byte)ESensorCMD.GetSensorByte);   // no battery
                        dp.AddSend(MSB(AddressCur)); // requested address
                        dp.AddSend(LSB(AddressCur)); // requested
                        dp.AddSend((byte)0x2B);      // end command
                        dp.AddSend((byte)0x00); // rp1 command 2 channel value to get response
                        dp.ExpectedReturnCount = dp.SendSize;
                        break;
                    default:
                        Trace.Assert(false, "Error", "Unknown value!" + m_SensorPort.DeviceType.ToString());
                        break;
                }
                bool rc = false;
                rc = m_SensorPort.Frammer.SendData(dp);
                if (rc)
                {
                    repeat = false;
                    byte response = dp.m_RcvdData[pos];
                    // Rp1 sends the data byte back as a handshake. A 0x45 reply uses an attempt
                    // and repeats, 0x43 accepts, and any other reply ends without acceptance.
                    if (EDevice.Rp1 == m_SensorPort.DeviceType)
                    {
                        dp.Clear();
                        dp.ExpectedReturnCount = 1;
                        dp.AddSend(response);
                        rc = m_SensorPort.Frammer.SendData(dp);
                        if (rc)
                        {
                            // Response from hanshaking
                            byte respHandshake = dp.m_RcvdData[0];
                            // (byte)45 is Not initialized
                            // (byte)43 is sucessfull OK
                            if ((0x45 == respHandshake))
                            {
                                rcvAck--; // bad packet, a few retries otherwise accept the information
                                repeat = true;
                            }
                            else if ((0x43 == respHandshake))
                            {
                                retry = 0;
                            }
                        }
                    }
                    else
                    {
                        // Tray devices put the status byte right after the data; 0x2D means a
                        // retry, 0x2B means the byte is accepted, and any other status ends the
                        // read.
                        byte handshake = dp.m_RcvdData[pos + 1];
                        switch (handshake)
                        {
                            case 0x2D: // not initialized, bad things happened
                                rcvAck--; // bad packet, a few retries otherwise accept the information
                                repeat = true;
                                break;
                            case 0x2B: // resp good so accept the information
                                retry = 0;
                                break;
                        }
                    }
                    // The byte is stored in the map even when a repeat is requested, so the last
                    // reply received wins.
                    m_SensorMap[AddressCur] = response;
                }
                else
                {
                    // After a failed send, PurgeData is called, the wait grows by 50 and one
                    // attempt is used.
                    m_SensorPort.Frammer.PurgeData();
                    dp.ReceiveDelay += 50;
                    rcvAck--;
                    repeat = true;
                }
            } while (repeat && rcvAck > 0);
            if (rcvAck <= 0)
            {
                retry = 3;
            }
            return retry;
        }

        /// <summary>
        /// Read the sensor into the map, byte by byte
        /// </summary>
        /// <param name="dp">packet to use</param>
        /// <param name="mode">what part of the map to read</param>
        /// <returns>0 if success</returns>
        public int SensorToMapByteByByte(DataPacket dp, EModes mode)
        {
            bool keepgoing = false;
            int rc = -1;
            short addressend = -1;
            // In full mode the for statement reads address ndx in its iterator, after the progress
            // check. The condition stops at the first nonzero code, and a true progress reply
            // gives 4.
            if (mode == EModes.eFULLRDWR)
            {
                rc = 0;
                m_progressMax = m_SensorMap.BufferSize;
                m_progressNow = 0;
                for (short ndx = 0; (0 == rc) && ndx < m_SensorMap.BufferSize; rc = DataToMapByteByByte(dp, ndx), ndx++)
                {
                    keepgoing = ProgressChange(m_progressNow++);
                    if (keepgoing)
                    {
                        rc = 4;
                        break;
                    }
                }
            }
            else
            {
                m_progressMax = m_SensorMap.ConfigList.Count;
                m_progressNow = 0;
                foreach (ConfigItem config in m_SensorMap.ConfigList)
                {
                    keepgoing = ProgressChange(m_progressNow++);
                    if (keepgoing)
                    {
                        rc = 4;
                        break;
                    }
                    ProgressChange(m_progressNow++);
                    // Each item passes the channel and mode filters, then its range is read byte
                    // by byte with the same iterator pattern. The item's memory ID is marked valid
                    // only after the whole range succeeds, and the first failure ends the walk.
                    if (IsDualChannel || (2 != config.ChannelMask))
                    {
                        if (config.ValidMode(mode, true))
                        {
                            rc = 0;
                            short addressstart = 0;
                            short addressend1 = 0;
                            if (m_SensorMap.Address(config, ref addressstart, ref addressend1))
                            {
                                if (addressstart != addressend)
                                {
                                    for (short ndx = addressstart; (0 == rc) && ndx < addressend1; rc = DataToMapByteByByte(dp, ndx), ndx++) ;
                                    addressend = (short)(addressend1 - 1);
                                }
                            }
                            if (rc != 0)
                                break;
                            else
                                m_SensorMap.ValidEMemoryIdData(config.MemoryId, true);
                        }
                    }
                }
            }
            keepgoing = ProgressChange(-1);
            return rc;
        }

        /// <summary>
        /// Read a block of data from the sensor
        /// </summary>
        /// <param name="dp">packet to use</param>
        /// <param name="SensorAddressPos">sensor start address</param>
        /// <param name="nBytesToRead">number of bytes</param>
        /// <param name="bData">receives the data</param>
        /// <returns>0 if success</returns>
        private int SensorToMapBlockIO(DataPacket dp, short SensorAddressPos, short nBytesToRead, ref byte[] bData)
        {
            bool keepgoing = false;
            int iReturn = 0;
            short idxBytesReceived = 0;

            // Reads are split into blocks of at most 60 bytes, which land in the caller's array at
            // increasing offsets.
            byte MAX_BYTES_TO_READ = 60;
            short nRetryMode = 3;
            short idxBd = 0;
            while (nBytesToRead > 0 && nRetryMode > 0 && iReturn == 0)
            {
                if (m_SensorPort.IsClosing)
                {
                    iReturn = 1;
                    break;
                }
                byte nCount = ((nBytesToRead > MAX_BYTES_TO_READ) ? MAX_BYTES_TO_READ : (byte)nBytesToRead);
                dp.Clear();
                // The wait grows with the block size: 60 bytes at 10 per byte give 100 + 600 =
                // 700.
                dp.ReceiveDelay = (short)(100 + nCount * m_TimePerChar);  // 38400 bits per second = 3840 bytes per second = 260us per byte therefore 100 + ...
                // send RP1 SENSOR COMMAND TEXT: SENDING
                if (EDevice.Rp1 != m_SensorPort.DeviceType)
                {
                    idxBd = 2;
                    dp.AddSend((byte)ETrayCMD.ReadBlockCmdT); // send command to tray
                    dp.AddSend(m_SensorPort.TraySlot);         // send command to tray slot
                }
                dp.AddSend((byte)ESensorCMD.BlockRD);  // send command to tray
                dp.AddSend(MSB(SensorAddressPos));   // send command to tray slot
                dp.AddSend(LSB(SensorAddressPos));   // send command to tray slot
                dp.AddSend(nCount);
                // The reply holds a status byte and two address bytes, then the data. The two tray
                // bytes come first when present, and Rp1 adds a trailing checksum. For 60 bytes on
                // a tray that is 65.
                dp.ExpectedReturnCount = (short)(nCount + 3 + idxBd);  // 1 Status, Address High Low
                if (EDevice.Rp1 == m_SensorPort.DeviceType)
                {
                    dp.ExpectedReturnCount += 1;  // sum
                }
                bool rc = false;
                rc = m_SensorPort.Frammer.SendData(dp);
                if (rc)
                {
                    if (dp.RcvdSize >= dp.ExpectedReturnCount)
                    {
                        int checksum = 0;
                        if (EDevice.Rp1 == m_SensorPort.DeviceType)
                        {
                            // On Rp1, all received bytes, checksum included, must sum to 0 modulo
                            // 256. Other devices skip the check, since checksum stays 0.
                            for (int i = 0; i < dp.RcvdSize; i++)
                            {
                                checksum = (checksum + dp.m_RcvdData[i]) & 0xFF;
                            }
                        }
                        if (0 == checksum)
                        {
                            // Progress advances by the block size. A true reply stops with 4
                            // before the block is copied.
                            keepgoing = ProgressChange(m_progressNow += nCount);
                            if (keepgoing)
                            {
                                iReturn = 4;
                                break;
                            }
                            // Data starts after the three header bytes and any tray prefix. A good
                            // block restores three retries.
                            Buffer.BlockCopy(dp.m_RcvdData, 3 + idxBd, bData, idxBytesReceived, nCount);
                            nBytesToRead -= nCount;
                            idxBytesReceived += nCount;
                            SensorAddressPos += nCount;
                            nRetryMode = 3;
                        }
                        else
                        {
                            // A bad checksum costs a retry at once.
                            nRetryMode--;
                            m_SensorPort.Frammer.PurgeData();
                        }
                    }
                    else
                    {
                        m_SensorPort.Frammer.PurgeData();
                        // A short reply or failed send raises m_TimePerChar by one. A retry is
                        // only used once the old value was above 12, so starting from 10 the first
                        // three such failures cost nothing.
                        if (m_TimePerChar++ > 12)
                        {
                            nRetryMode--;
                        }
                    }
                }
                else
                {
                    // max 10micro seconds per char
                    if (m_TimePerChar++ > 12)
                    {
                        nRetryMode--;
                    }
                }
                if (nRetryMode <= 0)
                {
                    iReturn = 3;
                }
            }
            return iReturn;
        }

        /// <summary>
        /// Read the sensor into the map in blocks
        /// </summary>
        /// <param name="dp">packet to use</param>
        /// <param name="mode">what part of the map to read</param>
        /// <returns>0 if success</returns>
        public int SensorToMapBlockIO(DataPacket dp, EModes mode)
        {
            int iReturn = -1;
            short SensorAddressStart = 0;
            short SensorAddressEnd = 0;
            // One bit per buffer address marks what to read. Overlapping regions set the same
            // bits, so each address is read once.
            BitArray addressMask = new BitArray(m_SensorMap.BufferSize, false);
            if (mode == EModes.eFULLRDWR)
            {
                // Full mode marks every region in the map's memory list, not the whole buffer, so
                // gaps between regions are never read.
                foreach (DictionaryEntry de in m_SensorMap.MemoryList)
                {
                    MemoryMap mm = (MemoryMap)de.Value;
                    SensorAddressStart = mm.Address;
                    SensorAddressEnd = (short)(mm.Address + mm.Size);
                    for (int i = SensorAddressStart; i < SensorAddressEnd; i++)
                    {
                        addressMask[i] = true;
                    }
                }
            }
            else
            {
                foreach (ConfigItem config in m_SensorMap.ConfigList)
                {
                    if (IsDualChannel || (2 != config.ChannelMask))
                    {
                        if (config.ValidMode(mode, true))
                        {
                            // Items are marked valid as they are selected, before any data
                            // arrives.
                            m_SensorMap.ValidEMemoryIdData(config.MemoryId, true);
                            if (m_SensorMap.Address(config, ref SensorAddressStart, ref SensorAddressEnd))
                            {
                                for (int j = SensorAddressStart; j < SensorAddressEnd; j++)
                                {
                                    addressMask[j] = true;
                                }
                            }
                        }
                    }
                }
            }

            m_progressNow = 0;
            m_progressMax = 0;
            {
                // allow for tray change set requests
                for (short num = 0; num < addressMask.Count; num++)
                {
                    // The progress maximum is the count of marked bytes, matching the per-block
                    // byte advance in the reader.
                    if (addressMask[num]) m_progressMax++;
                }
                ProgressChange(0);
                for (short SensorAddressStart1 = 0; SensorAddressStart1 < addressMask.Count; SensorAddressStart1++)
                {
                    // look for request
                    if (addressMask[SensorAddressStart1])
                    {
                        // look for end of request
                        short ndx;
                        // Contiguous marked addresses form one read. For example, bits 0-3 and 8-9
                        // give a 4-byte read at 0 and a 2-byte read at 8.
                        for (ndx = SensorAddressStart1; ndx < addressMask.Count && addressMask[(int)ndx]; ndx++) ;
                        short nBytesToRead = (short)(ndx - SensorAddressStart1);
                        // The reader replaces this delay for each block with its own value
                        // computed from the block size.
                        dp.ReceiveDelay = (short)(100 + nBytesToRead * m_TimePerChar);
                        byte[] data = new byte[nBytesToRead];
                        iReturn = SensorToMapBlockIO(dp, SensorAddressStart1, nBytesToRead, ref data);
                        if (0 != iReturn)
                        {
                            break;
                        }
                        for (short i = 0; i < nBytesToRead; i++)
                        {
                            // Data goes into the map only after the whole run succeeds; on a
                            // failure the loop stops and the map keeps its old bytes for that run.
                            m_SensorMap[(short)(SensorAddressStart1 + i)] = data[i];
                        }
                        SensorAddressStart1 = ndx;
                    }
                }
            }
            ProgressChange(-1);
            // Returns -1 when no address was marked.
            return iReturn;
        }

        /// <summary>
        /// Get the sensor map based on data in about line of code
        /// If this is the first read of the device we need to determine
        /// the device type. This might also depend on whether we are a 
        /// dual channel  device, which we will not know until we read the
        /// flag in the map memory. So it is possible we need to redo
        /// This operation.
        /// </summary>
        /// <param name="mode">what part of the map to read</param>
        /// <returns>success</returns>
        public bool SensorToMap(EModes mode)
        {
            int rc = 0;
            try
            {
                if (null == m_SensorMap)
                {
                    return false;
                }

                // Data from Sensor
                //
                // -do return messages and check for ACK
                // -check if command are available, rp1 will just return data but we want to verify our communications
                //
                // block read
                DataPacket dp;
                // The read is skipped when the map already holds this mode, and that still counts
                // as success.
                if (m_SensorMap.MemoryMode != mode)
                {
                    dp = new DataPacket();
                    // Block reads are preferred. With neither command available rc stays 0, so the
                    // backup and mode update below still run.
                    if (CommandAvailable(ESensorCMD.BlockRD))
                    {
                        rc = SensorToMapBlockIO(dp, mode);
                    }
                    else
                        if (CommandAvailable(ESensorCMD.GetEEPROMByte))
                        {
                            rc = SensorToMapByteByByte(dp, mode);
                        }
                    if (0 == rc)
                    {
                        // After a good read the map takes a backup and records the mode, so asking
                        // for the same mode again causes no device traffic.
                        m_SensorMap.MemoryBackup();
                        m_SensorMap.MemoryMode = mode;
                    }
                    Dump("After SensorToMap");
                }
            }
            catch (Exception)
            {
                // Any exception becomes a false result. The final progress report runs on every
                // path except the null-map return.
                rc = -1;
            }
            ProgressChange(-1);
            return (0 == rc);
        }
        /// <summary>
        /// Dump the sensor map data for debug
        /// </summary>
        public void Dump(string description)
        {
        }

        /// <summary>
        /// Remove the sensor map to be assured we are clean
        /// </summary>
        public void Dispose()
        {
            if (m_SensorMap != null)
            {
                // Removing a newly built delegate works because delegate equality compares target
                // and method, so this handler is detached. The map is then cleared and released,
                // after which CommandAvailable returns false.
                m_SensorMap.SensorMapDataChange -= new SensorMap.SensorMapDataChangeEventHandler(SensorMapDataChange);
                m_SensorMap.Clear();
                m_SensorMap = null;
            }
        }
    }
}
