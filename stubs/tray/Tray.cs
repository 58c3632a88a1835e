// Stand-in for the device: a programming tray (Tp1) holding sensors in its slots, or in the
// second mode a direct remote programmer (Rp1) holding one sensor, on the far end of a serial
// pseudo-terminal. It speaks what PeldaTia.COMFrammer, BriroMexPort.SensorPort and
// BriroMex.Sensor expect, compiled against the library's own command enums. It holds a tray
// memory and one sensor memory image per slot (made by the library's Sensor/SensorMap, or read
// from a .ipx2 file), answers from what it holds and keeps what is written.
// ProgramMode hands the tray to its boot loader, which holds the tray's flash and EEPROM and
// answers the firmware update's commands (read, write, erase, read EEPROM, write EEPROM, and the
// version, after which it starts the tray's program again once the EEPROM marker says valid).
//
// Usage: mono Tray.exe <pty> [slots] [tray|rp1] [sensor.ipx2|-] [empty slots, as 1,3]
// A file named "button" in the working folder is taken as one press of the tray button; while a
// file named "detached" is there, the Rp1 is off the sensor's face (as the teach steps ask).
using System;
using System.Collections.Generic;
using System.IO;
using BralaVex;

namespace TrayStandIn
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Tray.exe <pty> [slots] [tray|rp1] [sensor.ipx2|-] [empty slots]");
                return 2;
            }
            bool rp1 = args.Length > 2 && args[2].ToLower() == "rp1";
            int slots = rp1 ? 1 : (args.Length > 1 ? Convert.ToInt32(args[1]) : 4);
            string image = (args.Length > 3 && args[3] != "-") ? args[3] : null;

            Device device = new Device(slots, rp1, image);
            // a slot left empty reports no sensor
            foreach (string empty in (args.Length > 4 ? args[4] : "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                device.Empty(Convert.ToInt32(empty));
            }
            FileStream input = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            FileStream output = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            Console.WriteLine("ready");
            Console.Out.Flush();
            byte[] buffer = new byte[512];
            int count;
            while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    byte[] reply = device.Receive(buffer[i]);
                    if (reply != null)
                    {
                        output.Write(reply, 0, reply.Length);
                        output.Flush();
                    }
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// The tray (or Rp1) with its link framing and memory.
    /// </summary>
    class Device
    {
        const int TrayModel = 32000;
        const int TrayFirmware = 12;
        const int TrayHardware = 1020304;
        const byte Rp1Firmware = 0x1A;

        bool m_Rp1;
        SensorImage[] m_Slots;
        bool[] m_Power;
        byte[] m_Leds;
        byte[] m_TrayMemory = new byte[256];
        uint m_SerialNumber = 4711;
        byte m_BaudCode = 0x01;

        // boot loader: a PIC18 with device id word 0x0420 at 0x3FFFFE, 64-byte erase rows, and
        // the last byte of the 32 KB EEPROM as the marker (0xFF: stay in the boot loader)
        const int DeviceIdAddress = 0x3FFFFE;
        const int DeviceIdWord = 0x0420;
        const int EraseRow = 64;
        const int ProgramValid = 0x7FFF;
        const byte BootVersionMinor = 2;
        const byte BootVersionMajor = 1;
        bool m_ProgramMode;
        Dictionary<int, byte> m_Flash = new Dictionary<int, byte>();   // an absent byte is erased (0xFF)
        byte[] m_EEData = new byte[0x8000];

        // tray framing state
        List<byte> m_Frame = new List<byte>();
        bool m_InFrame;
        bool m_Escape;

        // Rp1 direct link state
        List<byte> m_Message = new List<byte>();
        int m_HandshakeExpected = -1;

        public Device(int slots, bool rp1, string imageFile)
        {
            m_Rp1 = rp1;
            m_Slots = new SensorImage[slots + 1];
            m_Power = new bool[slots + 1];
            m_Leds = new byte[slots + 1];
            for (int slot = 1; slot <= slots; slot++)
            {
                m_Slots[slot] = (imageFile != null)
                    ? SensorImage.FromFile(imageFile)
                    : SensorImage.Make(ESensorType.G4, EModelType.e18S, EVoltageType.DC, (uint)(1000 + slot));
                m_Power[slot] = rp1;
            }
            // blank memory, but the configure and clone counters (251 to 254) start at zero
            for (int i = 0; i < m_TrayMemory.Length; i++)
            {
                m_TrayMemory[i] = (byte)((i >= 251 && i <= 254) ? 0 : 0xFF);
            }
            m_Flash[DeviceIdAddress] = (byte)(DeviceIdWord & 0xFF);
            m_Flash[DeviceIdAddress + 1] = (byte)(DeviceIdWord >> 8);
            for (int i = 0; i < m_EEData.Length; i++)
            {
                m_EEData[i] = 0xFF;
            }
            m_EEData[ProgramValid] = 0;
        }

        public void Empty(int slot)
        {
            m_Slots[slot] = null;
        }

        public byte[] Receive(byte b)
        {
            return m_Rp1 ? Rp1Byte(b) : TrayByte(b);
        }

        #region Tray link
        byte[] TrayByte(byte b)
        {
            if (!m_InFrame)
            {
                if (b == '#')
                {
                    // a tray answers the probe with its identity frame
                    return new byte[] { 0x0F, 0x0F, 0xFF, 0xFF, 0x02, 0x04 };
                }
                if (b == 0x0F)
                {
                    m_InFrame = true;
                    m_Escape = false;
                    m_Frame.Clear();
                }
                return null;
            }
            if (m_Escape)
            {
                m_Escape = false;
                m_Frame.Add(b);
                return null;
            }
            switch (b)
            {
                case 0x05:
                    m_Escape = true;
                    return null;
                case 0x0F:
                    m_Frame.Clear();
                    return null;
                case 0x04:
                    m_InFrame = false;
                    return Frame(m_Frame.ToArray());
                default:
                    m_Frame.Add(b);
                    return null;
            }
        }

        static byte[] MakeFrame(byte[] payload)
        {
            List<byte> frame = new List<byte>();
            frame.Add(0x0F);
            frame.Add(0x0F);
            int sum = 0;
            foreach (byte b in payload)
            {
                sum += b;
                AddEscaped(frame, b);
            }
            AddEscaped(frame, (byte)(-sum));
            frame.Add(0x04);
            return frame.ToArray();
        }

        static void AddEscaped(List<byte> frame, byte b)
        {
            if (b == 0x0F || b == 0x04 || b == 0x05)
            {
                frame.Add(0x05);
            }
            frame.Add(b);
        }

        static byte[] Error(byte command, int code)
        {
            return MakeFrame(new byte[] { (byte)(0xFF - command), (byte)code });
        }

        static byte[] Reply(byte command, byte slot, params byte[] data)
        {
            byte[] payload = new byte[data.Length + 2];
            payload[0] = command;
            payload[1] = slot;
            Array.Copy(data, 0, payload, 2, data.Length);
            return MakeFrame(payload);
        }

        byte[] Frame(byte[] frame)
        {
            if (frame.Length < 2)
            {
                return null;
            }
            int sum = 0;
            foreach (byte b in frame)
            {
                sum += b;
            }
            byte command = frame[0];
            if ((sum & 0xFF) != 0)
            {
                return Error(command, ECommErrorCodes.ChecksumBad);
            }
            byte[] data = new byte[frame.Length - 1];
            Array.Copy(frame, data, data.Length);
            if (m_ProgramMode)
            {
                return BootLoader(data);
            }
            byte slot = (data.Length > 1) ? data[1] : (byte)0;
            bool slotCommand = command >= (byte)ETrayCMD.SendSensorCmd && command <= (byte)ETrayCMD.ReadBlockCmdT
                || command == (byte)ETrayCMD.QueryStatus || command == (byte)ETrayCMD.ReleaseSlot
                || command == (byte)ETrayCMD.SenseLineCommand || command == (byte)ETrayCMD.LedControl;
            if (slotCommand && (slot < 1 || slot >= m_Slots.Length))
            {
                return Error(command, ECommErrorCodes.BadPARM);
            }

            switch ((ETrayCMD)command)
            {
                case ETrayCMD.ReadStatus:
                    {
                        // byte 2 bit 0 is the tray button, byte 5 the number of slots
                        byte buttons = 0;
                        if (File.Exists("button"))
                        {
                            File.Delete("button");
                            buttons = 1;
                        }
                        return Reply(command, slot, buttons, 0, 0, (byte)(m_Slots.Length - 1));
                    }
                case ETrayCMD.QueryStatus:
                    {
                        // bit 7 of byte 2: a sensor answers in the slot; bit 7 of byte 3: slot power
                        byte linked = (byte)((m_Power[slot] && m_Slots[slot] != null) ? 0x80 : 0);
                        byte power = (byte)(m_Power[slot] ? 0x80 : 0);
                        return Reply(command, slot, linked, power);
                    }
                case ETrayCMD.GetTrayInfo:
                    {
                        byte[] info = new byte[14];
                        PutInt(info, 0, TrayModel, 4);
                        PutInt(info, 4, TrayFirmware, 2);
                        PutInt(info, 6, TrayHardware, 4);
                        PutInt(info, 10, (int)m_SerialNumber, 4);
                        return Reply(command, slot, info);
                    }
                case ETrayCMD.Set_SN:
                    if (data.Length < 6)
                    {
                        return Error(command, ECommErrorCodes.BadPARM);
                    }
                    m_SerialNumber = (uint)(data[2] | (data[3] << 8) | (data[4] << 16) | (data[5] << 24));
                    return Reply(command, slot, data[2], data[3], data[4], data[5]);
                case ETrayCMD.Negotiate:
                    if (data.Length < 3)
                    {
                        return Error(command, ECommErrorCodes.BadPARM);
                    }
                    // rates up to 115200 (code 0x1F) are accepted
                    m_BaudCode = (byte)(data[2] & 0x1F);
                    return Reply(command, slot, m_BaudCode);
                case ETrayCMD.ReadTrayMap:
                    {
                        if (data.Length < 4)
                        {
                            return Error(command, ECommErrorCodes.BadPARM);
                        }
                        byte[] mem = new byte[data[3] + 2];
                        mem[0] = data[2];
                        mem[1] = data[3];
                        for (int i = 0; i < data[3]; i++)
                        {
                            mem[2 + i] = m_TrayMemory[(data[2] + i) & 0xFF];
                        }
                        return Reply(command, slot, mem);
                    }
                case ETrayCMD.WriteTrayMap:
                    if (data.Length < 4 || data.Length < 4 + data[3])
                    {
                        return Error(command, ECommErrorCodes.BadPARM);
                    }
                    for (int i = 0; i < data[3]; i++)
                    {
                        m_TrayMemory[(data[2] + i) & 0xFF] = data[4 + i];
                    }
                    return Reply(command, slot, data[2], data[3]);
                case ETrayCMD.LedMasterButton:
                case ETrayCMD.LedControl:
                    if (data.Length < 3)
                    {
                        return Error(command, ECommErrorCodes.BadPARM);
                    }
                    if (slot < m_Leds.Length)
                    {
                        m_Leds[slot] = data[2];
                    }
                    return Reply(command, slot, data[2]);
                case ETrayCMD.SenseLineCommand:
                    {
                        bool on = data.Length > 2 && data[2] != 0;
                        if (on && !m_Power[slot] && m_Slots[slot] != null)
                        {
                            // a sensor powers up locked
                            m_Slots[slot].Locked = true;
                        }
                        m_Power[slot] = on;
                        return Reply(command, slot, (byte)(on ? 1 : 0));
                    }
                case ETrayCMD.ProgramMode:
                    // the program hands over to the boot loader until an update marks it valid again
                    m_EEData[ProgramValid] = 0xFF;
                    m_ProgramMode = true;
                    return Reply(command, slot);
                case ETrayCMD.ReleaseSlot:
                    if (m_Slots[slot] != null)
                    {
                        m_Slots[slot].Locked = true;
                    }
                    return Reply(command, slot);
                case ETrayCMD.ReadSensorHeader:
                case ETrayCMD.SendSensorCmd:
                case ETrayCMD.SendSensorCmdT:
                case ETrayCMD.SendSensorDataHeader:
                case ETrayCMD.WriteBlockCmdT:
                case ETrayCMD.ReadBlockCmdT:
                    {
                        if (!m_Power[slot] || m_Slots[slot] == null)
                        {
                            return Error(command, ECommErrorCodes.SensorTimeout);
                        }
                        byte[] answer;
                        if ((ETrayCMD)command == ETrayCMD.ReadSensorHeader)
                        {
                            // the tray sends the unlock text to the sensor and returns its echo
                            answer = m_Slots[slot].Unlock(System.Text.Encoding.ASCII.GetBytes("Write"));
                        }
                        else
                        {
                            if (data.Length < 3)
                            {
                                return Error(command, ECommErrorCodes.BadPARM);
                            }
                            byte[] message = new byte[data.Length - 2];
                            Array.Copy(data, 2, message, 0, message.Length);
                            answer = m_Slots[slot].Command(message, true);
                        }
                        if (answer == null)
                        {
                            return Error(command, ECommErrorCodes.SensorCom);
                        }
                        return Reply(command, slot, answer);
                    }
                default:
                    return Error(command, ECommErrorCodes.BadMID);
            }
        }

        /// <summary>
        /// A boot loader command: [command][length][address low, high, upper][data]. Reads answer
        /// with the command, length, address and the bytes; writes and erases with the command.
        /// </summary>
        byte[] BootLoader(byte[] data)
        {
            byte command = data[0];
            int length = (data.Length > 1) ? data[1] : 0;
            int address = (data.Length > 4) ? (data[2] | (data[3] << 8) | (data[4] << 16)) : 0;
            switch ((ETrayCMD)command)
            {
                case ETrayCMD.RDVer:
                    // after answering, the boot loader starts the program if the update marked it valid
                    if (m_EEData[ProgramValid] != 0xFF)
                    {
                        m_ProgramMode = false;
                    }
                    return MakeFrame(new byte[] { command, 2, BootVersionMinor, BootVersionMajor });
                case ETrayCMD.RDFlash:
                case ETrayCMD.RDEEData:
                    {
                        byte[] reply = new byte[5 + length];
                        Array.Copy(data, reply, 5);
                        for (int i = 0; i < length; i++)
                        {
                            reply[5 + i] = (command == (byte)ETrayCMD.RDFlash)
                                ? FlashByte(address + i) : m_EEData[(address + i) & 0x7FFF];
                        }
                        return MakeFrame(reply);
                    }
                case ETrayCMD.WTFlash:
                    // flash bits only go from 1 to 0; erasing sets them again
                    for (int i = 5; i < data.Length; i++)
                    {
                        m_Flash[address + i - 5] = (byte)(FlashByte(address + i - 5) & data[i]);
                    }
                    return MakeFrame(new byte[] { command });
                case ETrayCMD.ERFlash:
                    for (int i = 0; i < length * EraseRow; i++)
                    {
                        m_Flash.Remove((address & ~(EraseRow - 1)) + i);
                    }
                    return MakeFrame(new byte[] { command });
                case ETrayCMD.WREEData:
                    for (int i = 5; i < data.Length; i++)
                    {
                        m_EEData[(address + i - 5) & 0x7FFF] = data[i];
                    }
                    return MakeFrame(new byte[] { command });
                default:
                    return Error(command, ECommErrorCodes.BadMID);
            }
        }

        byte FlashByte(int address)
        {
            byte value;
            return m_Flash.TryGetValue(address, out value) ? value : (byte)0xFF;
        }

        static void PutInt(byte[] buffer, int offset, int value, int size)
        {
            for (int i = 0; i < size; i++)
            {
                buffer[offset + i] = (byte)(value >> (8 * i));
            }
        }
        #endregion

        #region Rp1 direct link
        /// <summary>
        /// Rp1 passes bytes unframed; a message is complete once the bytes its command needs have
        /// arrived.
        /// </summary>
        byte[] Rp1Byte(byte b)
        {
            SensorImage sensor = m_Slots[1];
            if (m_HandshakeExpected >= 0)
            {
                // after a version or byte read the host returns the byte it got
                bool ok = (b == m_HandshakeExpected);
                m_HandshakeExpected = -1;
                return new byte[] { (byte)(ok ? 0x43 : 0x45) };
            }
            m_Message.Add(b);
            int length = Rp1Length(m_Message);
            if (length < 0 || m_Message.Count < length)
            {
                return null;
            }
            byte[] message = m_Message.ToArray();
            m_Message.Clear();

            if (message[0] == '#')
            {
                return new byte[] { 0x2A };
            }
            if (message[0] == 'W')
            {
                return sensor.Unlock(message);
            }
            if (message[0] == (byte)ESensorCMD.ReturnCPORT)
            {
                return new byte[] { Rp1Firmware };
            }
            if (File.Exists("detached"))
            {
                // only the Rp1 answers: no sensor on its face, and the sensor's session ends
                sensor.Locked = true;
                return (message[0] == (byte)ESensorCMD.ReadStatusByteMaster) ? new byte[] { 0xFF } : null;
            }
            byte[] answer = sensor.Command(message, false);
            if (answer != null && answer.Length == 4 &&
                (message[0] == (byte)ESensorCMD.VersionRequest || message[0] == (byte)ESensorCMD.GetSensorByte))
            {
                m_HandshakeExpected = answer[3];
            }
            return answer;
        }

        static int Rp1Length(List<byte> message)
        {
            byte command = message[0];
            if (command == 'W')
            {
                return 5;   // "Write"
            }
            switch ((ESensorCMD)command)
            {
                case ESensorCMD.BlockRD:
                case ESensorCMD.GetSensorByte:
                case ESensorCMD.VersionRequest:
                    return 4;
                case ESensorCMD.PutSensorByte:
                    return 5;
                case ESensorCMD.BlockWR:
                    // command, address, count, data and checksum
                    return (message.Count < 4) ? -1 : 5 + message[3];
                default:
                    return 1;
            }
        }
        #endregion
    }
}
