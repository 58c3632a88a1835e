/*
 * Detects which kind of programmer hardware answers on a numbered serial port, opens the port at
 * the rate detection settled on, and exchanges framed command packets with the device. The
 * constructor drives the whole sequence. DetectDevice probes the port with DetectCHDevice and then
 * DetectAtmelDevice, which set m_DeviceType and m_Baud. Open then reopens the port at m_Baud, and
 * per-type discovery queries fill the device description and register sensor ports. After
 * detection, device commands go through SendData, which picks framing, receive parsing and
 * checksums from m_DeviceType, so that field must be set before any packet is sent. For Tp1
 * devices a thread-pool timer polls status every 2.5 seconds.
 */
using System;
using System.Text;
using SelreRo;
using SerialIO;

namespace PeldaTia
{
    /// <summary>
    /// Provides access to a programmer device over a serial port
    /// </summary>
    public class COMFrammer : Frammer
    {
        /// <summary>
        /// The serial port used to communicate with the device
        /// </summary>
        COMPort m_cp;

        /// <summary>
        /// The baudrate to start negotiating
        /// </summary>
        int m_StartingBaud;

        /// <summary>
        /// The starting port baud when opening port.
        /// </summary>
        int m_Baud; 

        /// <summary>
        /// Used to determine whether serial data is received okay
        /// </summary>
        private System.Windows.Forms.Timer m_tmrWaitBytes;

        /// <summary>
        /// Used to determine whether the device responded to command
        /// </summary>
        private System.Windows.Forms.Timer m_tmrWaitData;

        /// <summary>
        /// State object handed to the status poll timer; CheckDeviceStatus receives it as its
        /// argument but does not read it.
        /// </summary>
        private class TimerState 
        {
            public int counter;
            public TimerState() { }
        }

        /// <summary>
        /// These are created only when the detected device is a Tp1. Holding the timer in a field
        /// keeps it reachable, and Close uses it to stop polling.
        /// </summary>
        TimerState m_timerState;
        System.Threading.TimerCallback m_timerDelegate;
        System.Threading.Timer m_callbackTimer;

        /// <summary>
        /// Constructor
        /// </summary>
        public COMFrammer(byte portId, int startingBaud, int maxTrayBaud, 
            System.Collections.ArrayList sensorPorts)
        {
            // A port id of 0 skips detection entirely: no buffers are allocated and no port is
            // opened.
            if (portId > 0)
            {
                //Create out and return buffers
                DataOut = new byte[512];
                // SendData builds each outgoing frame in DataOut and copies every received raw
                // byte into DataRawReturn, so both buffers must exist before the first packet;
                // each holds 512 bytes, escapes included.
                DataRawReturn = new byte[512];

                //Save off the baud to start at
                m_StartingBaud = startingBaud;
                // m_PortId is read by Open(int) to choose the COM number, and by SendData, which
                // adds 500 ms of receive delay for port ids above 1.
                m_PortId = portId;
                // This is the upper rate handed to NegotiateComParm when DetectCHDevice finds a
                // tray answering with the six-byte reply.
                m_MaxTrayBaud = maxTrayBaud;

                //Timers to retry transferring data
                m_tmrWaitBytes = new System.Windows.Forms.Timer();
                // These WinForms timers only raise Tick when the message loop runs, which SendData
                // triggers through Application.DoEvents inside its receive loop; the intervals set
                // here are replaced on every SendData call.
                m_tmrWaitBytes.Tick += new EventHandler(tmrWaitBytes_Elapsed);
                m_tmrWaitBytes.Enabled = false;
                m_tmrWaitBytes.Interval = 800;

                m_tmrWaitData = new System.Windows.Forms.Timer();
                m_tmrWaitData.Tick += new EventHandler(tmrWaitData_Elapsed);
                m_tmrWaitData.Enabled = false;
                m_tmrWaitData.Interval = 2000;

                // DetectDevice leaves m_DeviceType and m_Baud set and the port closed, so Open()
                // below reopens it at the rate detection settled on.
                if (DetectDevice())
                {
                    //At this point, we have a valid device type.  We can communicate
                    //with it at this point.
                    Open();
                    // Rp1 gets a single sensor port named COM<n>:RP1 with no slot number, and no
                    // discovery traffic is sent to it.
                    if (BralaVex.EDevice.Rp1 == DeviceType)
                    {
                        //Optical
                        if (sensorPorts != null)
                        {
                            BriroMexPort.SensorPort sensorPort = new BriroMexPort.SensorPort(
                                "COM" + m_cp.PortNum + ":RP1",
                                (Frammer)this
                                );
                            sensorPorts.Add(sensorPort);
                            m_SensorPorts.Add(sensorPort);
                        }
                    }
                    else
                    {
                        // Tp1, Rp2 and Ht1 share the 0x0F-framed protocol, so they are queried the
                        // same way: a status read for the slot count, then a tray-info read for
                        // the description.
                        if ((BralaVex.EDevice.Tp1 == DeviceType) ||
                            (BralaVex.EDevice.Rp2 == DeviceType) ||
                             (BralaVex.EDevice.Ht1 == DeviceType))
                        {
                            //Find out how many trays are being serviced
                            DataPacket discoveryPacket = new DataPacket();
                            // ReadStatus goes to slot 0 with six reply bytes expected. The slot
                            // count comes from reply index 5, so it is only stored when at least
                            // six payload bytes arrived.
                            discoveryPacket.AddSend(BralaVex.ETrayCMD.ReadStatus);
                            discoveryPacket.AddSend((byte)0);//Slot 0
                            discoveryPacket.ExpectedReturnCount = 6;

                            bool bRetValue = false;
                            bRetValue = SendData(discoveryPacket);
                            if (bRetValue)
                            {
                                if (discoveryPacket.RcvdSize >= discoveryPacket.ExpectedReturnCount)
                                {
                                    m_NumberOfSlotsSupported = discoveryPacket.m_RcvdData[5];
                                }
                            }
                            discoveryPacket.Clear();

                            // GetTrayInfo expects 16 payload bytes. HexCon.ByteToInt is given an
                            // offset and length into the reply for each field: model at 2 for 4
                            // bytes, firmware at 6 for 2, hardware at 8 for 4 and serial number at
                            // 12 for 4. DetectTLD parses the same reply the same way.
                            discoveryPacket.AddSend(BralaVex.ETrayCMD.GetTrayInfo);
                            discoveryPacket.AddSend((byte)0);
                            discoveryPacket.ExpectedReturnCount = 16;

                            bRetValue = SendData(discoveryPacket);
                            if (bRetValue)
                            {
                                if (discoveryPacket.RcvdSize >= discoveryPacket.ExpectedReturnCount)
                                {
                                    int modelNumber = SelreRo.HexCon.ByteToInt(
                                        discoveryPacket.m_RcvdData, 2, 4);
                                    int firmwareVersion = SelreRo.HexCon.ByteToInt(
                                        discoveryPacket.m_RcvdData, 6, 2);
                                    int hardwareVersion = SelreRo.HexCon.ByteToInt(
                                        discoveryPacket.m_RcvdData, 8, 4);
                                    m_ProgrammerSerialNumber
                                        = (uint)SelreRo.HexCon.ByteToInt(
                                        discoveryPacket.m_RcvdData, 12, 4);

                                    this.m_DeviceModelNumber = string.Format("{0} {1}", 
                                        ZalvaRel.CyneNo.ResString(108), modelNumber);

                                    this.m_DeviceFirmwareVersion = string.Format("{0} {1}", 
                                        ZalvaRel.CyneNo.ResString(102), firmwareVersion);

                                    this.DeviceHardwareVersion = string.Format("{0} {1}",
                                        ZalvaRel.CyneNo.ResString(109), hardwareVersion);
                                    // Two hyphens are inserted counting from the end, and the
                                    // second insert counts the first hyphen too. For a string
                                    // ending in 12345678, the first insert gives ...123456-78 and
                                    // the second gives ...12-3456-78.
                                    this.DeviceHardwareVersion = this.DeviceHardwareVersion.Insert(
                                        this.DeviceHardwareVersion.Length - 2, "-");

                                    this.DeviceHardwareVersion = this.DeviceHardwareVersion.Insert(
                                        this.DeviceHardwareVersion.Length - 7, "-");

                                    // The description joins model, firmware, hardware and the
                                    // labelled serial number with colons.
                                    this.DeviceDescription 
                                        = String.Format("{0}:{1}:{2}:{3}",
                                        this.m_DeviceModelNumber,
                                        this.m_DeviceFirmwareVersion,
                                        this.DeviceHardwareVersion,
                                        ZalvaRel.CyneNo.ResString(110) 
                                        + m_ProgrammerSerialNumber.ToString()
                                        );
                                }
                            }

                            // One sensor port is registered per slot, numbered from 1. If the
                            // status read failed, m_NumberOfSlotsSupported keeps whatever it
                            // already held, so the number of ports added depends on that value.
                            for (byte slot = 1; slot <= this.m_NumberOfSlotsSupported; slot++)
                            {
                                if (sensorPorts != null)
                                {
                                    // Only Rp2 is named RP2; Tp1 and Ht1 both produce the TP1
                                    // name.
                                    string deviceName = (BralaVex.EDevice.Rp2 == this.DeviceType) ? "RP2" : "TP1";

                                    BriroMexPort.SensorPort sensorPort =
                                        new BriroMexPort.SensorPort(
                                            "COM" + m_cp.PortNum + ":"
                                            + deviceName,
                                            (Frammer)this,
                                            slot
                                            );

                                    sensorPorts.Add(sensorPort);
                                    m_SensorPorts.Add(sensorPort);
                                }//If we want to use it
                            }//For slots
                        }
                        else
                        {
                            // Rf1 uses the 0xB3-framed protocol. The model and version request is
                            // sent, but its reply isn't examined here, and the port is registered
                            // as COM<n>:RF1 either way.
                            if (BralaVex.EDevice.Rf1 == DeviceType)
                            {
                                //RF
                                DataPacket packet = new DataPacket();
                                packet.AddSend(BralaVex.EAtmelRFCMD.GetModelAndVersion);
                                packet.ExpectedReturnCount = 8;//4 + 2 + 2 minimum
                                bool retValue = false;
                                retValue = SendData(packet);

                                if (sensorPorts != null)
                                {
                                    //RF slot 1
                                    BriroMexPort.SensorPort sensorPort =
                                        new BriroMexPort.SensorPort(
                                            "COM" + m_cp.PortNum + ":RF1",
                                            (Frammer)this
                                            );

                                    sensorPorts.Add(sensorPort);
                                    m_SensorPorts.Add(sensorPort);
                                }
                            }
                            else
                            {
                                // Reaching here means detection set a type that none of the
                                // branches handle, and no sensor port is added for it.
                                System.Diagnostics.Trace.Assert(false, "Unknown device");
                            }
                        }
                    }
                }
            }

            // Polling only runs for Tp1. The tray LEDs are switched off first, then
            // CheckDeviceStatus is scheduled on the thread pool with a 2500 ms first delay and a
            // 2500 ms period.
            if (BralaVex.EDevice.Tp1 == DeviceType)
            {
                TrayLedControl(BralaVex.ELedMode.Off);

                m_timerState = new TimerState();
                m_timerDelegate
                    = new System.Threading.TimerCallback(CheckDeviceStatus);
                m_callbackTimer
                    = new System.Threading.Timer(
                    m_timerDelegate, m_timerState, 2500, 2500);
            }
        }

        /// <summary>
        /// Runs when the garbage collector finalizes the object. Only an Rf1 device gets a
        /// StopTransmit packet before the port is closed: the outer test excludes Rp1 and Tp1, and
        /// Rp2 and Ht1 pass through with nothing sent.
        /// </summary>
        ~COMFrammer()
        {
            if (BralaVex.EDevice.Rp1 != DeviceType &&
                BralaVex.EDevice.Tp1 != DeviceType)
            {
                if (BralaVex.EDevice.Rf1 == DeviceType)
                {
                    DataPacket disablePacket = new DataPacket();
                    disablePacket.AddSend(BralaVex.EAtmelRFCMD.StopTransmit);
                    disablePacket.ExpectedReturnCount = 8;//4 + 2 + 2 minimum
                    bool retValue = false;
                    retValue = SendData(disablePacket);
                }
            }
            Close();
        }

        /// <summary>
        /// Whether the port needs to be open
        /// </summary>
        public override bool PortOpen
        {
            get
            {
                // This is false both before any port object exists and after Close, so callers can
                // test it without checking m_cp for null.
                return null != m_cp && m_cp.Opened;
            }
        }

        /// <summary>
        /// Gets the port BAUD rate
        /// </summary>
        public override int PortSpeed
        {
            get
            {
                // The rate is read from the port object, and m_cp is only created by the first
                // Open(int), so detection must have run first.
                return m_cp.BaudRate;
            }
        }

        /// <summary>
        /// Thread-pool callback for the Tp1 poll timer. It skips the poll while no device type is
        /// set or while m_ReallyBusy is true. Otherwise it stops the timer for the length of the
        /// poll, so a slow SendData cannot overlap the next tick, then rearms it at 2500 ms.
        /// Exceptions are swallowed so a failed poll doesn't propagate out of the timer callback.
        /// </summary>
        private void CheckDeviceStatus(object state)
        {
            try
            {
                if (((byte)(m_DeviceType)) != 0)
                {
                    if (!m_ReallyBusy)
                    {
                        m_callbackTimer.Change(
                            System.Threading.Timeout.Infinite,
                            System.Threading.Timeout.Infinite);
                        try
                        {
                            DoCheckDeviceStatus();
                        }
                        catch (Exception)
                        {
                        }
                        // The timer is rearmed even when DoCheckDeviceStatus threw, because the
                        // inner catch absorbs the exception first.
                        m_callbackTimer.Change(2500, 2500);
                    }
                }//device already discovered
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends a negotiate command to the device to set the
        /// communication parameters.  MaxNegotiate specifies the upper limit supported.
        /// </summary>
        /// <param name="MaxNegotiate"></param>
        /// <returns></returns>
        private int NegotiateComParm(int MaxNegotiate)
        {
            // When the requested rate already equals the open port's rate, no packet is sent and
            // that rate is returned as is.
            if (MaxNegotiate == m_cp.BaudRate)
            {
                return m_cp.BaudRate;
            }

            // This translates the requested rate into the device's rate code, so 57600 becomes
            // 0x0F; a rate not in the table keeps 0x01, the code used for 9600.
            byte newbaud = 0x01; //Low
            switch (MaxNegotiate)
            {
                case 9600:
                    newbaud = 0x01;
                    break;
                case 19200:
                    newbaud = 0x03;
                    break;
                case 38400:
                    newbaud = 0x07;
                    break;
                case 57600:
                    newbaud = 0x0F;
                    break;
                case 115200:
                    newbaud = 0x1F;
                    break;
            }

            int retValue = 0;
            DataPacket negotiatePacket = new DataPacket();
            switch (m_DeviceType)
            {

                // Rp1 is never sent a negotiate packet; the result is fixed at 19200.
                case BralaVex.EDevice.Rp1:
                    //Can't negotiate with RP1, set to 19200
                    retValue = 19200;
                    break; //RP1
                case BralaVex.EDevice.Rp2:
                    // Rp2 and Tp1 get the same four-byte request (the command, slot 0, the rate
                    // code and a 1), with two reply bytes expected.
                    negotiatePacket.AddSend(BralaVex.ETrayCMD.Negotiate);
                    negotiatePacket.AddSend((byte)0);
                    negotiatePacket.AddSend(newbaud);
                    negotiatePacket.AddSend((byte)1);
                    negotiatePacket.ExpectedReturnCount = 2;
                    break; //Rp2
                case BralaVex.EDevice.Tp1:
                    negotiatePacket.AddSend(BralaVex.ETrayCMD.Negotiate);
                    negotiatePacket.AddSend((byte)0);
                    negotiatePacket.AddSend(newbaud);
                    negotiatePacket.AddSend((byte)1);
                    negotiatePacket.ExpectedReturnCount = 2;
                    break; //Tp1
                default:
                    System.Diagnostics.Trace.Assert(false, "Error", 
                        "Unknown value!" + DeviceType.ToString());
                    break;
            }//switch

            // An empty packet means the device type had no negotiate request, so nothing is sent
            // and retValue stays 19200 for Rp1 or 0 for anything else.
            if (0 != negotiatePacket.SendSize)
            {
                bool bRetValue = false;
                bRetValue = SendData(negotiatePacket);
                if (bRetValue)
                {
                    if (negotiatePacket.RcvdSize >= negotiatePacket.ExpectedReturnCount)
                    {
                        // The device answers at reply index 2 with the rate code it accepted,
                        // which may be lower than the one requested, and the code is translated
                        // back into a rate. Requesting 57600 and receiving 0x07 yields 38400. A
                        // failed send, a short reply or an unknown code all leave 0.
                        byte recBaud = negotiatePacket.m_RcvdData[2];
                        switch (recBaud)
                        {
                            case 0x3:
                                retValue = 19200;
                                break;
                            case 0x1:
                                retValue = 9600;
                                break;
                            case 0x1F:
                                retValue = 115200;
                                break;
                            case 0x7:
                                retValue = 38400;
                                break;
                            case 0x0F:
                                retValue = 57600;
                                break;
                        }
                    }
                }
            }
            // Only the number is returned; this method does not change the rate the local port is
            // open at.
            return retValue;
        }

        /// <summary>
        /// Checks the device status at a regular interval.
        /// </summary>
        private void DoCheckDeviceStatus()
        { //Talk to device
            // Rp2 and Tp1 are asked for status on slot 0 with four reply bytes expected. Rp1 gets
            // an empty packet, so nothing is sent, and any other type asserts.
            DataPacket commPacket = new DataPacket();
            switch (m_DeviceType)
            {
                case BralaVex.EDevice.Rp2:
                    commPacket.AddSend(BralaVex.ETrayCMD.ReadStatus);
                    commPacket.AddSend((byte)0);
                    commPacket.ExpectedReturnCount = 4;
                    break; //RP2
                case BralaVex.EDevice.Tp1:
                    commPacket.AddSend(BralaVex.ETrayCMD.ReadStatus);
                    commPacket.AddSend((byte)0);
                    commPacket.ExpectedReturnCount = 4;
                    break; //TP1
                case BralaVex.EDevice.Rp1:
                    break;
                default:
                    System.Diagnostics.Trace.Assert(false, "Error", "Unknown value!" + DeviceType.ToString());
                    break;
            }

            if (0 != commPacket.SendSize)
            {
                byte[] deviceStatus = new byte[4];
                bool bRetValue = false;
                try
                {
                    bRetValue = SendData(commPacket);
                    if (bRetValue)
                    {
                        if (commPacket.RcvdSize >= commPacket.ExpectedReturnCount)
                        {
                            // Four status bytes are copied from reply index 2 onward and handed to
                            // DeviceStatus.
                            System.Buffer.BlockCopy(
                                commPacket.m_RcvdData,
                                2,
                                deviceStatus,
                                0,
                                4);
                            DeviceStatus(deviceStatus);
                        }
                    }
                    else
                    {
                        // A failed send only reports a lost device, by passing null, when the port
                        // is no longer open; a failure on a still-open port is left for the next
                        // poll.
                        if (!PortOpen)
                        {
                            DeviceStatus(null);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }//if (0 != commPacket.SendSize)
        }//private DoCheckDeviceStatus

        /// <summary>
        /// Performs a single status poll on the caller's thread rather than from the timer.
        /// </summary>
        private void CheckLink()
        {
            DoCheckDeviceStatus();
        }

        /// <summary>
        /// Sets the flag exposed by TimeoutSerial; the receive loop in SendData does not test it.
        /// </summary>
        private void tmrWaitBytes_Elapsed(object sender, EventArgs e)
        {
            m_TimeoutSerial = true;
        }

        /// <summary>
        /// Sets m_TimeoutData, which ends SendData's receive loop on its next pass and turns an
        /// incomplete reply into ReplyTimeout.
        /// </summary>
        private void tmrWaitData_Elapsed(object sender, EventArgs e)
        {
            m_TimeoutData = true;
        }

        /// <summary>
        /// Writes a 16-bit value into the tray map at the given address, most significant byte
        /// first, so 300 goes out as 0x01 then 0x2C. Only Tp1 devices are written; for other types
        /// the call does nothing, and the send result is not reported.
        /// </summary>
        private void WR_TrayMemory(byte address, ushort val)
        {
            if (DeviceType == BralaVex.EDevice.Tp1)
            {
                DataPacket trayInterface = new DataPacket();
                // ReceiveDelay adds a 500 ms pause in SendData between sending and starting to
                // read.
                trayInterface.ReceiveDelay = 500;
                trayInterface.AddSend(BralaVex.ETrayCMD.WriteTrayMap);
                trayInterface.AddSend((byte)0); //slot
                trayInterface.AddSend(address);
                trayInterface.AddSend((byte)2);//2 characters

                byte lsc = (byte)(val & 0x00FF);
                byte msc = (byte)((val >> 8) & 0x00FF);
                trayInterface.AddSend(msc);
                trayInterface.AddSend(lsc);

                SendData(trayInterface);
            }
        }

        /// <summary>
        /// Reads two bytes at the given tray-map address and joins them high byte first, so reply
        /// bytes 0x01 and 0x2C give 300. Returns 0 for non-Tp1 devices or when the send or reply
        /// fails, which the caller cannot tell apart from a stored 0.
        /// </summary>
        private ushort RD_TrayMemory(byte address)
        {
            ushort retValue = 0;
            if (DeviceType == BralaVex.EDevice.Tp1)
            {
                DataPacket trayInterface = new DataPacket();
                trayInterface.ReceiveDelay = 500;
                trayInterface.AddSend(BralaVex.ETrayCMD.ReadTrayMap);
                trayInterface.AddSend((byte)0); //slot
                trayInterface.AddSend(address);
                trayInterface.AddSend((byte)2);//2 characters
                trayInterface.ExpectedReturnCount = 2;

                bool bRetValue = false;
                bRetValue = SendData(trayInterface);
                if (bRetValue)
                {
                    if (trayInterface.RcvdSize >= trayInterface.ExpectedReturnCount)
                    {
                        // The two data bytes are taken from reply indexes 4 and 5, the same offset
                        // at which RegistrationData reads its text.
                        retValue = (ushort)((trayInterface.m_RcvdData[4] << 8)
                            |
                            (trayInterface.m_RcvdData[5]));
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// The getter returns the number parsed from the last tray-info reply. For any type but
        /// Rp1, the setter sends Set_SN with the value least significant byte first, so 0x12345678
        /// goes out as 0x78 0x56 0x34 0x12. The setter does not update the stored number the getter
        /// returns.
        /// </summary>
        public override uint ProgrammerSerialNumber
        {
            get
            {
                return m_ProgrammerSerialNumber;
            }
            set
            {
                if (DeviceType != BralaVex.EDevice.Rp1)
                {
                    uint val = value;
                    DataPacket progSN = new DataPacket();
                    progSN.AddSend(BralaVex.ETrayCMD.Set_SN);
                    progSN.AddSend((byte)0);
                    progSN.AddSend((byte)((uint)(val)
                        & (uint)(0x000000FF)));
                    progSN.AddSend((byte)((uint)(val >> 8)
                        & (uint)(0x000000FF)));
                    progSN.AddSend((byte)((uint)(val >> 16)
                        & (uint)(0x000000FF)));
                    progSN.AddSend((byte)((uint)(val >> 24)
                        & (uint)(0x000000FF)));
                    progSN.ExpectedReturnCount = 4;

                    SendData(progSN);
                }
            }
        }

        /// <summary>
        /// The configure count is kept as a 16-bit value at tray-map address 251 and goes through
        /// RD_TrayMemory and WR_TrayMemory. On non-Tp1 devices it therefore reads as 0, and writes
        /// do nothing.
        /// </summary>
        public override ushort CountConfigures
        {
            get
            {
                return RD_TrayMemory(251);
            }
            set
            {
                WR_TrayMemory(251, value);
            }
        }

        /// <summary>
        /// The clone count is stored the same way at address 253, the word after the two bytes of
        /// the configure count.
        /// </summary>
        public override ushort CountClones
        {
            get
            {
                return RD_TrayMemory(253);
            }
            set
            {
                WR_TrayMemory(253, value);
            }
        }

        /// <summary>
        /// A read-modify-write of the clone count using two separate packets. A stored 0xFFFF is
        /// treated as 0 before adding one, so 65535 becomes 1, not 0. A failed read returns 0, and
        /// the count is then written as 1.
        /// </summary>
        public override void IncrementClones()
        {
            ushort temp = CountClones;

            if (temp == 0xffff)
            {
                temp = 0;
            }


            temp = (ushort)(temp + 1);
            CountClones = temp;

        }//IncrementClones

        /// <summary>
        /// Follows the same wrap rule as IncrementClones: 65535 becomes 1.
        /// </summary>
        public override void IncrementConfigures()
        {
            ushort temp = CountConfigures;

            if (temp == 0xffff)
            {
                temp = 0;
            }

            temp = (ushort)(temp + 1);
            CountConfigures = temp;
        }//IncrementConfigures

        public override string RegistrationData
        {
            get
            {
                // Reads the text from tray-map address 0x80 in ten-byte requests. characterCount
                // starts at 119 and drops by 10 each time, so there are at most 12 requests, at
                // addresses 0x80 through 0xEE, covering 120 bytes.
                if (DeviceType == BralaVex.EDevice.Tp1)
                {
                    DataPacket trayInterface = new DataPacket();
                    byte line = 0x80;  //0x80 is the start of unretained memory
                    const byte LINELEN = 10;
                    const short MAX_USR_RECS = 119;

                    System.Text.StringBuilder sb = new System.Text.StringBuilder("");
                    short characterCount = MAX_USR_RECS;
                    while (characterCount > 0)
                    {
                        trayInterface.Clear();
                        trayInterface.ReceiveDelay = 500;
                        trayInterface.AddSend(BralaVex.ETrayCMD.ReadTrayMap);
                        trayInterface.AddSend((byte)0); //slot
                        trayInterface.AddSend(line);
                        trayInterface.AddSend(LINELEN);
                        trayInterface.ExpectedReturnCount = LINELEN;
                        bool bRetValue = false;
                        bRetValue = SendData(trayInterface);
                        if (bRetValue)
                        {
                            if (trayInterface.RcvdSize >= trayInterface.ExpectedReturnCount)
                            {
                                // Reply text begins at index 4. The first 0x00 or 0xFF byte ends
                                // the string, so memory filled with either value reads as an empty
                                // or shortened string.
                                for (int index = 4; index < trayInterface.RcvdSize; index++)
                                {
                                    char c = (char)trayInterface.m_RcvdData[index];
                                    if ((0x00 == c) || (0xff == c))
                                    {//null terminal
                                        return sb.ToString();
                                    }
                                    else
                                    {
                                        sb.Append(c);
                                    }
                                }
                            }
                        }
                        // A failed or short reply skips that line's characters but still advances,
                        // so the returned text may have a gap where that line belonged.
                        line += LINELEN;
                        characterCount -= LINELEN;
                    }//while more lines to read
                    return sb.ToString();
                }
                else
                {
                    // Non-tray devices get this fixed text instead of a read.
                    return "Not a Tray";
                }
            }
            // Setting the text first resets both counters to 0, then writes the text plus a
            // terminating 0 at address 0x80 in one packet. The text is cut to 118 characters, so
            // with the terminator the length is at most 119, matching the getter's MAX_USR_RECS. A
            // 200-character string is written as 118 characters with a length byte of 119.
            set
            {
                //at the end of the accumulation clear the
                //counters
                if (DeviceType == BralaVex.EDevice.Tp1)
                {
                    CountClones = 0;
                    CountConfigures = 0;

                    string data = value;
                    if (data.Length > 118)
                    {
                        data = data.Substring(0, 118);
                    }
                    DataPacket trayInterface = new DataPacket();
                    byte line = 0x80;  //0x80 is the start of unretained memory
                    byte len = (byte)(data.Length + 1);

                    trayInterface.Clear();
                    trayInterface.ReceiveDelay = 500;
                    trayInterface.AddSend(BralaVex.ETrayCMD.WriteTrayMap);
                    trayInterface.AddSend((byte)0);    //slot
                    trayInterface.AddSend(line);
                    trayInterface.AddSend(len);
                    trayInterface.AddSend(data);
                    trayInterface.AddSend((byte)0);

                    SendData(trayInterface);
                }
            }
        }

        /// <summary>
        /// Opens a port for the specified baud
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            // Needs m_cp to exist, which detection ensures by creating it in Open(int). When the
            // port is closed, it reopens at m_Baud, discards buffered bytes on success, and waits
            // one second whether or not the open worked. The return value reflects the port's
            // actual state.
            if (!m_cp.Opened)
            {
                if (Open(m_Baud))
                {
                    PurgeData();
                }
                System.Threading.Thread.Sleep(1000);
            }
            return m_cp.Opened;
        }

        #region Open/Close Methods
        /// <summary>
        /// Builds a new COMPort for m_PortId at the given rate (8 data bits, no parity, one stop
        /// bit), but only when no open port exists. An exception from Open is swallowed and success
        /// is judged by PortOpen afterwards. An already open port therefore returns true at its
        /// existing rate, even when baud differs.
        /// </summary>
        private bool Open(int baud)
        {
            bool retValue = true;
            if (!PortOpen)
            {
                m_cp = new COMPort();
                m_cp.PortNum = m_PortId;
                m_cp.BaudRate = baud;
                m_cp.ByteSize = 8;
                m_cp.Parity = System.IO.Ports.Parity.None;
                m_cp.StopBits = System.IO.Ports.StopBits.One;
                try
                {
                    m_cp.Open();
                }
                catch (Exception)
                {
                    retValue = false;
                }
            }//Not actually checking that the correct port opened.
            if (!PortOpen)
            {
                retValue = false;
            }
            return retValue;
        }

        /// <summary>
        /// Stops the poll timer before flushing and closing the port, and swallows any error.
        /// Afterwards it waits one second for port numbers above 1, whether or not anything was
        /// closed.
        /// </summary>
        public void Close()
        {

            if (PortOpen)
            {
                try
                {
                    if (m_cp.Opened)
                    {
                        if (null != m_callbackTimer)
                        {
                            m_callbackTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                        }
                        m_cp.Flush();
                        m_cp.Close();
                    }
                }
                catch (Exception)
                {
                }
            }
            if ((null != m_cp) && (m_cp.PortNum > 1))
            {
                System.Threading.Thread.Sleep(1000);
            }
        }
        #endregion //Open/Close Methods

        /// <summary>
        /// These expose the flags set by the two WinForms timers; SendData clears both before each
        /// receive.
        /// </summary>
        public bool TimeoutSerial
        { get { return m_TimeoutSerial; } }
        public bool TimeoutData
        { get { return m_TimeoutData; } }


        /// <summary>
        /// Detects if a CH device is located at the port.
        /// </summary>
        /// <returns>True if a CH device is detected</returns>
        public bool DetectCHDevice()
        {
            // Tries each rate in turn: open the port, send '#', read the answer, and classify it
            // by byte count. A match sets m_DeviceType, and for most matches also m_Baud. Later
            // trials at the same rate wait longer.
            int delayPeriod = 0;

            bool bRetValue = true;
            byte[] TLDIdentCommand = { 0x0f, 0x0f, 0xff, 0xff, 0x02, 0x04 };
            byte[] TLDRevIdentReplyReal = { 0x50, 0x41, 0x53, 0x53, 0x2d };

            byte[] sendBuf = new byte[1];
            byte[] commBuf = new byte[1];

            //Optical 1.6 version (do not change)
            int[] sPorts = { 9600, 19200 };

            // Rates are tried with the caller's starting rate first, then 9600 and 19200, skipping
            // duplicates. A starting rate of 19200 gives 19200 then 9600; a starting rate of 0
            // gives 9600 then 19200.
            System.Collections.ArrayList baudList = new System.Collections.ArrayList();
            if (m_StartingBaud != 0)
            {
                baudList.Add(m_StartingBaud);
            }

            foreach (int t in sPorts)
            {
                if (!baudList.Contains(t))
                {
                    baudList.Add(t);
                }
            }//foreach port

            foreach (int iBaud in baudList)
            {
                if (Open(iBaud))
                {
                    // Pauses 300 ms after opening before the first probe.
                    System.Threading.Thread.Sleep(300);
                    try
                    {
                        for (int trials = 2, i = 0; i < trials; i++)
                        {
                            m_cp.Flush();

                            //Send the TL1 pulse command '#'
                            sendBuf[0] = (byte)('#');
                            m_cp.Write(sendBuf);

                            // The wait before reading grows by 250 ms per trial, from a base of
                            // 100 ms on port 1 or below and 600 ms above it. On COM3, trial 0
                            // waits 600 ms and trial 1 waits 850 ms.
                            delayPeriod = (i * 250) + ((m_cp.PortNum > 1)
                                ? 600 : 100);

                            System.Threading.Thread.Sleep(delayPeriod);

                            // Up to 12 bytes are read, and the switch classifies the reply purely
                            // by how many bytes arrived.
                            commBuf = m_cp.Read(12);

                            // Inside this switch, continue moves to the next trial and skips the
                            // device-type check after the switch, while break falls through to
                            // that check.
                            switch (commBuf.Length)
                            {

                                //Trays can do binary
                                default:
                                    //In case of this bug
                                    if (12 == commBuf.Length)
                                    {
                                        // A 12-byte reply gets this six-byte command written back,
                                        // followed by a 250 ms wait and a flush. No type is set,
                                        // so the next trial runs.
                                        byte[] cmd = { 0x0f, 0x0f, 0x00, 0x00, 0x00, 0x04 };
                                        m_cp.Flush();
                                        m_cp.Write(cmd);
                                        System.Threading.Thread.Sleep(250);
                                        m_cp.Flush();
                                    }
                                    break;
                                //Log Header and old trays send ANSI '1036' on
                                //binary send.  Log headers wouldn't know what this
                                //command was, so they send back the command.
                                //If it sends back 8, then this was a log header
                                case 8:
                                    // Eight bytes are compared with this table, and a mismatch
                                    // retries. A full match sets i to trials, which ends the
                                    // trials at this rate without setting a type and leaves
                                    // classification to DetectTLD below.
                                    byte[] TLDIdentReplybinary2 = {0xfe, 0x80, 0xfe, 0x80, 0xfe, 0xfe, 0x18, 0x60 };
                                    bool logHeaderDetect = true;
                                    for (int j = 0; j < commBuf.Length; j++)
                                    {
                                        if (commBuf[j] != TLDIdentReplybinary2[j])
                                        {
                                            logHeaderDetect = false;
                                            break;
                                        }
                                    }

                                    if (!logHeaderDetect)
                                    {
                                        continue;
                                    }
                                    else
                                    {//Stop retrying at this baud
                                        i = trials;
                                    }
                                    break;
                                //6.0 and prior trays send back 6 bytes on binary
                                //send
                                case 6:
                                    {
                                        // Six bytes are compared with TLDIdentCommand; a mismatch
                                        // retries.
                                        for (int j = 0; j < commBuf.Length; j++)
                                        {
                                            if (commBuf[j] != TLDIdentCommand[j])
                                            {
                                                bRetValue = false;
                                                break;
                                            }
                                        }

                                        if (!bRetValue)
                                        {
                                            continue;
                                        }
                                    }
                                    // m_DeviceType is set before negotiating because
                                    // NegotiateComParm and SendData both choose the packet format
                                    // from it; the negotiated rate goes into m_Baud.
                                    m_DeviceType = BralaVex.EDevice.Tp1;
                                    m_Baud = NegotiateComParm(m_MaxTrayBaud);
                                    break;//6
                                case 7://old Log Header Check (version 1.x)
                                    {
                                        // Only the first five of the seven bytes are compared,
                                        // against TLDRevIdentReplyReal; a match identifies Rp1 at
                                        // the current rate.
                                        for (int j = 0; j < TLDRevIdentReplyReal.Length; j++)
                                        {
                                            if (commBuf[j] != TLDRevIdentReplyReal[j])
                                            {
                                                bRetValue = false;
                                                break;
                                            }
                                        }

                                        if (!bRetValue)
                                        {
                                            continue;
                                        }

                                        m_Baud = iBaud;
                                        m_DeviceType = BralaVex.EDevice.Rp1;
                                        break;//7
                                    }
                                case 1://new Log Header Check (version 2.x)
                                    {
                                        // A single-byte reply of 42 identifies Rp1 directly. A
                                        // reply of 35 leads to a second probe, where sending 'H'
                                        // and getting exactly three bytes back also identifies
                                        // Rp1. Anything else retries.
                                        if (42 == commBuf[0])
                                        {
                                            m_Baud = iBaud;
                                            m_DeviceType = BralaVex.EDevice.Rp1;
                                            break;//1
                                        }
                                        else if (35 == commBuf[0])
                                        {
                                            sendBuf[0] = (byte)'H';
                                            m_cp.Write(sendBuf);
                                            // Uses the same growing wait as the first probe, but
                                            // with base delays of 50 ms and 500 ms.
                                            delayPeriod = (i * 250) + ((m_cp.PortNum > 1) ? 500 : 50);
                                            System.Threading.Thread.Sleep(delayPeriod);
                                            commBuf = m_cp.Read(12);
                                            if (commBuf.Length != 3)
                                            {
                                                continue;
                                            }
                                            m_Baud = iBaud;
                                            m_DeviceType = BralaVex.EDevice.Rp1;
                                            break;
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }

                                // An empty reply triggers extra exchanges only on the second trial
                                // at 9600. The six-byte standby command is sent, and if eight
                                // bytes come back, a second command follows and up to 64 bytes are
                                // read and discarded. No type is set here, so classification is
                                // left to DetectTLD.
                                case 0:
                                    //Check for positive response from HT1
                                    if ((9600 == iBaud) && (i > 0))
                                    {
                                        //01 0F 00 02 FE 04: Set Transmit state to STANDBY
                                        byte[] getStandby = { 0x0f, 0x0f, 0x00, 0x02, 0xfe, 0x04 };
                                        m_cp.Write(getStandby);
                                        commBuf = m_cp.Read(16);
                                        //Old response 03 0F 02 02 FA AF 48
                                        //New response 05 0F 00 02 FE 03 14 05
                                        if (8 == commBuf.Length)
                                        {
                                            //01 0F 00 00 00 04: Set Transmit state to NORMAL?
                                            byte[] getNormalTransmit = { 0x0f, 0x0f, 0x00, 0x00, 0x00, 0x04 };
                                            m_cp.Write(getNormalTransmit);
                                            System.Threading.Thread.Sleep(200);
                                            commBuf = m_cp.Read(64);
                                        }
                                    }
                                    break;
                                // Replies of two to five bytes are not recognised, and the next
                                // trial runs.
                                case 2:
                                    break;
                                case 3:
                                    break;
                                case 4:
                                    break;
                                case 5:
                                    break;
                            }//switch (read return)

                            // Any recognised device ends the trials at this rate.
                            if (((byte)(m_DeviceType)) != 0)
                            {
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                //Was the Sensor Port itself possible?
                if (BralaVex.EDevice.Rp1 != m_DeviceType)
                {
                    // Unless the probe found Rp1, DetectTLD sends a tray-info request over the
                    // still-open port. Its answer (Tp1, Ht1 or None) replaces whatever the probe
                    // set, including a Tp1 from the six-byte case.
                    m_DeviceType = DetectTLD();
                }

                // The port is closed after every rate, found or not, and the constructor reopens
                // it afterwards with Open().
                Close();
                if (((byte)(m_DeviceType)) != 0)
                {
                    // m_Baud ends up as the rate that found the device, replacing any value
                    // NegotiateComParm stored during the probe.
                    m_Baud = iBaud;
                    break; //across the BAUDs
                }
                System.Threading.Thread.Sleep(300);
            }//across Baud list
            return m_DeviceType != BralaVex.EDevice.None;
        }

        /// <summary>
        /// Used once a CH marked port is open, to determine whether
        /// device is tray or button.
        /// </summary>
        /// <returns></returns>
        public BralaVex.EDevice DetectTLD()
        {
            // m_DeviceType is set to Tp1 before sending so that SendData uses the 0x0F framing.
            // The method returns its own finding without writing it back, so m_DeviceType stays
            // Tp1 until the caller assigns the result.
            BralaVex.EDevice eDeviceType = BralaVex.EDevice.None;
            //Don't know whether it is an Ht1 or Tp1
            m_DeviceType = BralaVex.EDevice.Tp1;
            DataPacket tldModelVersion = new DataPacket();
            tldModelVersion.AddSend(BralaVex.ETrayCMD.GetTrayInfo);
            tldModelVersion.AddSend((byte)0);//Slot 0
            tldModelVersion.ExpectedReturnCount = 16;

            bool bRetValue = false;
            bRetValue = SendData(tldModelVersion);
            if (bRetValue)
            {
                // Parses the same fields as the constructor's tray-info read, at the same offsets,
                // and fills in the description. A successful detection therefore already has
                // model, firmware, hardware and serial number set.
                if (tldModelVersion.RcvdSize >= tldModelVersion.ExpectedReturnCount)
                {
                    int modelNumber = SelreRo.HexCon.ByteToInt(
                        tldModelVersion.m_RcvdData, 2, 4);
                    int firmwareVersion = SelreRo.HexCon.ByteToInt(
                        tldModelVersion.m_RcvdData, 6, 2);
                    int hardwareVersion = SelreRo.HexCon.ByteToInt(
                        tldModelVersion.m_RcvdData, 8, 4);
                    m_ProgrammerSerialNumber
                        = (uint)SelreRo.HexCon.ByteToInt(
                        tldModelVersion.m_RcvdData, 12, 4);

                    this.m_DeviceModelNumber = string.Format("{0} {1}",
                        ZalvaRel.CyneNo.ResString(108), modelNumber);

                    this.m_DeviceFirmwareVersion = string.Format("{0} {1}", ZalvaRel.CyneNo.ResString(102), firmwareVersion);

                    this.DeviceHardwareVersion = string.Format("{0} {1}",
                        ZalvaRel.CyneNo.ResString(109), hardwareVersion);
                    this.DeviceHardwareVersion = this.DeviceHardwareVersion.Insert(
                        this.DeviceHardwareVersion.Length - 2, "-");

                    this.DeviceHardwareVersion = this.DeviceHardwareVersion.Insert(
                        this.DeviceHardwareVersion.Length - 7, "-");

                    this.DeviceDescription = String.Format("{0}:{1}:{2}:{3}",
                        this.m_DeviceModelNumber,
                        this.m_DeviceFirmwareVersion,
                        this.DeviceHardwareVersion,
                        ZalvaRel.CyneNo.ResString(110) + m_ProgrammerSerialNumber.ToString());

                    // Model 32000 or 75321 gives Tp1, and models 32001 through 32999 give Ht1. Any
                    // other model, or a missing or short reply, returns None.
                    if (modelNumber == 32000 || modelNumber == 75321)
                    {
                        eDeviceType = BralaVex.EDevice.Tp1;
                    }
                    else
                    {
                        if ((modelNumber > 32000) && (modelNumber <= 32999))
                        {
                            eDeviceType = BralaVex.EDevice.Ht1;
                        }//if (modelNumber)
                    }
                }//if (tldModelVersion.RcvdSize >= tldModelVersion.ExpectedReturnCount)
            }//if (bRetValue)
            return eDeviceType;
        }

        /// <summary>
        /// Detect functions to detect the button
        /// </summary>
        /// <returns></returns>
        public bool DetectAtmelDevice()
        {
            // Probes only at 38400. Each of up to three trials flushes, sends SetBaudCommand,
            // waits 50 or 500 ms plus 250 ms per trial, and reads up to 12 bytes. Only an
            // eight-byte reply equal to Reply identifies Rf1 and sets m_Baud.
            int delayPeriod = 0;
            bool bRetValue = true;

            int[] sPorts = { 38400 };
            foreach (int baud in sPorts)
            {
                if (Open(baud))
                {
                    System.Threading.Thread.Sleep(1000);

                    // Both byte tables follow the layout SendData builds for Rf1: three 0xB3
                    // bytes, a size, its complement, the payload and an XOR checksum. Here 0xFF
                    // XOR 0x02 XOR 0xF0 XOR 0x50 gives the final 0x5D, and in Reply 0xFF XOR 0x02
                    // XOR 0x00 gives 0xFD.
                    byte[] SetBaudCommand = { 0xb3, 0xb3, 0xb3, 0x04, 0xfb, 0x02,
                                              0xf0, 0x50, 0x5d };

                    byte[] Reply = { 0xb3, 0xb3, 0xb3, 0x03, 0xfc, 0x02, 0x00, 0xfd };

                    byte[] commBuf = new Byte[1];

                    try
                    {
                        for (int trials = 3, i = 0; i < trials; i++)
                        {
                            m_cp.Flush();
                            m_cp.Write(SetBaudCommand);

                            delayPeriod = (i * 250) + ((m_cp.PortNum > 1) ? 500 : 50);

                            System.Threading.Thread.Sleep(delayPeriod);

                            commBuf = m_cp.Read(12);

                            int iBytesRead = commBuf.Length;

                            switch (iBytesRead)
                            {
                                case 8:
                                    for (int j = 0; j < commBuf.Length; j++)
                                    {
                                        if (commBuf[j] != Reply[j])
                                        {
                                            bRetValue = false;
                                            break;
                                        }
                                    }


                                    if (bRetValue)
                                    {
                                        m_Baud = baud;
                                        m_DeviceType = BralaVex.EDevice.Rf1;
                                    }//if bRetValue
                                    break; //8
                            }//switch (read return)

                            if (((byte)(m_DeviceType)) != 0)
                            {
                                break;
                            }
                        }//Retry as many times as we can for each baud
                    }
                    catch (Exception)
                    {
                    }

                }//open port

                // The port is closed after probing, as in DetectCHDevice, so the constructor's
                // Open() reopens it at m_Baud.
                Close();
                if (((byte)(m_DeviceType)) != 0)
                {
                    break;
                }
            }//across Baud list
            return m_DeviceType != BralaVex.EDevice.None;
        }

        /// <summary>
        /// Detects what device is located at the port.
        /// </summary>
        /// <returns></returns>
        public bool DetectDevice()
        {
            // The Atmel probe runs only when the CH probe found nothing; the result is true when
            // either probe set a device type.
            if (!DetectCHDevice())
            {
                DetectAtmelDevice();
            }
            return m_DeviceType != BralaVex.EDevice.None;
        }

        public override void PurgeData()
        {
            // Discards buffered port data through Flush; m_cp must already exist.
            m_cp.Flush();
        }//private void PurgeData();

        /// <summary>
        /// Closes an open port and reports loss of the device by passing null to DeviceStatus.
        /// SendData calls this when a read throws ApplicationException.
        /// </summary>
        public override void ResetPort()
        {
            try
            {
                if (PortOpen)
                {
                    Close();
                    DeviceStatus(null);
                }
            }
            catch (System.NullReferenceException)
            {
            }
        }//public void ResetPort()

        public override void Reset()
        {
            if (PortOpen)
            {
                // A reset is passed to the port object only while the port is open; a closed port
                // is left alone.
                m_cp.Reset();
            }//if portOpen
        }

        public override int TrayLedControl(BralaVex.ELedMode mode, byte TraySlot)
        {
            int retValue = 0;
            if (BralaVex.EDevice.Tp1 == DeviceType)
            {
                // Slot 0 addresses the master button LED with LedMasterButton, and any other slot
                // uses LedControl. The three-byte packet is command, slot and mode, with one reply
                // byte expected. Returns 1 when SendData succeeds, and 0 on failure or for any
                // device other than Tp1.
                BralaVex.ETrayCMD ledCommand = (TraySlot == 0)
                    ? BralaVex.ETrayCMD.LedMasterButton
                    : BralaVex.ETrayCMD.LedControl;
                DataPacket trayInterface = new DataPacket();
                trayInterface.ExpectedReturnCount = 1;
                trayInterface.AddSend((byte)ledCommand);
                trayInterface.AddSend(TraySlot);
                trayInterface.AddSend((byte)mode);
                bool bRetValue = false;
                bRetValue = SendData(trayInterface);
                if (bRetValue)
                {
                    retValue = 1;
                }
            }


            return retValue;
        }

        public override int TrayLedControl(BralaVex.ELedMode mode)
        {
            // Shorthand for the master button LED at slot 0; the constructor uses it to turn a
            // Tp1's LEDs off.
            return TrayLedControl(mode, 0);
        }

        private byte computeAtmelReaderChecksum(byte[] data, int start, int stop)
        {
            // XOR of data[start] through data[stop], both ends included, seeded with 0xFF. Bytes
            // 0x02 and 0x00 give 0xFD, and an empty range (stop below start) returns 0xFF.
            byte chksum = 0xff;
            for (int i = start; i <= stop; i++)
            {
                chksum ^= data[i];
            }
            return (byte)chksum;
        }

        /// <summary>
        /// Frames dp for the detected device, writes it, then reads and unframes the reply into
        /// dp.m_RcvdData while setting dp.ErrorCode. Both the Synchronized attribute and the lock
        /// on m_Lock serialize calls on this instance, which matters because the poll timer calls
        /// this from a thread-pool thread. Returns true only when ErrorCode ends as 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override bool SendData(DataPacket dp)
        {
            bool retValue = false;
            lock (m_Lock)
            {
                m_SendingData = true;
                DataPacket p = dp;
                // With no open port, the packet is marked PortNotOpen and nothing is sent.
                if (!PortOpen)
                {
                    p.ErrorCode = BralaVex.ECommErrorCodes.PortNotOpen;
                    m_SendingData = false;
                    return false;
                }
                try
                {
                    // ComChange is told the line state at each phase: Transmit now, TristateSwitch
                    // after writing, Receive before reading, and TristateSwitch again when reading
                    // ends.
                    ComChange(m_PortId, (int)BralaVex.ESensorState.Transmit);

                    short numBytesExpected = p.ExpectedReturnCount;

                    bool bRcvEsc = false;
                    bool bStxReceived = false;
                    bool bEtxReceived = false;
                    bool bCompleteMessReceived = false;

                    p.ErrorCode = BralaVex.ECommErrorCodes.Success;

                    short outAddr = 0;
                    short checksum = 0;

                    // Pumps pending window messages, which lets queued WinForms timer ticks run
                    // before the new exchange starts.
                    System.Windows.Forms.Application.DoEvents();

                    if (BralaVex.EDevice.Rp1 == m_DeviceType)
                    {
                        // Rp1 packets go out unframed, byte for byte.
                        for (int i = 0; i < p.SendSize; i++)
                        {
                            DataOut[outAddr++] = p.m_SendData[i];
                        }
                    }
                    else if (
                        (BralaVex.EDevice.Rp2 == m_DeviceType) ||
                        (BralaVex.EDevice.Tp1 == m_DeviceType) ||
                        (BralaVex.EDevice.Ht1 == m_DeviceType))
                    {
                        // The four extra bytes cover the two start bytes, the checksum and the EOT
                        // in the timeout and read-size calculations below.
                        numBytesExpected += 4;

                        DataOut[outAddr++] = 0x0F;// Start Message
                        DataOut[outAddr++] = 0x0F;// Start Message

                        // Each payload byte equal to 0x0F, 0x04 or 0x05 is preceded by the 0x05
                        // escape, and the checksum sums the unescaped bytes. Payload 0x0F 0x00 is
                        // sent as 0x0F 0x0F 0x05 0x0F 0x00 0xF1 0x04.
                        for (int i = 0; i < p.SendSize; i++)
                        {
                            checksum += p.m_SendData[i];

                            switch (p.m_SendData[i])
                            {
                                case 0x0f: //STX
                                    DataOut[outAddr++] = 0x5;//escape
                                    DataOut[outAddr++] = 0x0F;
                                    break; // IF
                                case 0x04:	// EOT
                                    DataOut[outAddr++] = 0x5;//escape
                                    DataOut[outAddr++] = 0x4;
                                    break; // IF
                                case 0x05:	// ETX
                                    DataOut[outAddr++] = 0x5;//escape
                                    DataOut[outAddr++] = 0x5;
                                    break; // IF
                                default:
                                    DataOut[outAddr++] = p.m_SendData[i];
                                    break;//default:
                            }//switch (p.SendData[i])
                        }//for (int i = 0; i<p.SendSize; i++)

                        //1 byte checksum
                        if (0 == checksum)
                        {
                            checksum = 0;
                            DataOut[outAddr++] = (byte)(checksum);
                        }
                        else
                        {
                            // The checksum byte is the two's complement of the low byte of the
                            // sum, so payload plus checksum adds to 0 modulo 256; payload 0x02
                            // 0x00 gives 0xFE. A zero sum sends 0, the same value the negation
                            // would give.
                            checksum = (byte)(checksum);
                            checksum = (byte)(~checksum + 1);
                            // A checksum that equals one of the control bytes is escaped the same
                            // way as payload bytes.
                            if ((0x04 == checksum) || (0x0f == checksum)
                                || (0x05 == checksum))
                            {
                                DataOut[outAddr++] = 0x5; //escape
                                DataOut[outAddr++] = (byte)checksum;
                            }
                            else
                            {
                                DataOut[outAddr++] = (byte)checksum;
                            }
                        }//else if (0 == checksum)

                        DataOut[outAddr++] = 0x04;// EOT
                    }
                    else if (BralaVex.EDevice.Rf1 == m_DeviceType)
                    {
                        // The Rf1 frame is three 0xB3 start bytes, a size of 4 plus the payload
                        // after its first byte, the size's complement, the first payload byte,
                        // 0xF0 0x50, the rest of the payload, and an XOR checksum. A one-byte
                        // command gives size 4 and complement 0xFB.
                        p.ByteByByte = false;//don't think this matters.
                        DataOut[outAddr++] = 0xB3;      //Start message
                        DataOut[outAddr++] = 0xB3;
                        DataOut[outAddr++] = 0xB3;
                        DataOut[outAddr++] = (byte)(4 + p.SendSize - 1); //Message size 
                        // The index on the left is taken first, so by the time the right side
                        // runs, outAddr already points past this slot and outAddr - 2 is the size
                        // byte.
                        DataOut[outAddr++] = (byte)(DataOut[outAddr - 2] ^ 0xff);//Checksum
                        DataOut[outAddr++] = p.m_SendData[0];
                        DataOut[outAddr++] = 0xF0;
                        DataOut[outAddr++] = 0x50;

                        for (int i = 1; i < p.SendSize; i++)
                        {
                            DataOut[outAddr++] = p.m_SendData[i];
                        }
                        // The checksum covers DataOut[5] up to the last byte written, which is the
                        // first payload byte through the end of the payload.
                        DataOut[outAddr++] = computeAtmelReaderChecksum(DataOut, 5, outAddr - 1);
                    }

                    // Stale bytes are flushed so the reply read below starts with this exchange.
                    m_cp.Flush();

                    // Byte-by-byte mode, never used for Tp1, writes each byte and then waits up to
                    // five 40 ms sleeps for BytesToRead to change before sending the next one, so
                    // up to 200 ms per byte.
                    if ((p.ByteByByte) && (BralaVex.EDevice.Tp1 != m_DeviceType))
                    {
                        for (int i = 0; i <= outAddr - 1; i++)
                        {
                            int oldQueueLength = m_cp.BytesToRead;

                            byte outByte = DataOut[i];

                            m_cp.Write(outByte);

                            int increment = 5;
                            while ((oldQueueLength == m_cp.BytesToRead) && (increment-- > 0))
                            {
                                System.Threading.Thread.Sleep(40);
                            }
                        }//for (int i = 0; i<outAddr-1; i++)
                    }
                    else
                    {
                        // Otherwise the whole frame goes out in one write of outAddr bytes.
                        m_cp.Write(DataOut, outAddr);
                    }

                    ComChange(m_PortId, (int)BralaVex.ESensorState.TristateSwitch);
                    short data_size = 0; //size of return message
                    outAddr = 0;
                    checksum = 0;
                    bEtxReceived = false;
                    bStxReceived = false;
                    bRcvEsc = false;
                    bCompleteMessReceived = false;

                    int receiveTime;
                    // This is a fixed pause before reading: the packet's ReceiveDelay plus 500 ms
                    // for port ids above 1.
                    receiveTime = p.ReceiveDelay;
                    receiveTime += (m_PortId > 1) ? 500 : 0;
                    System.Threading.Thread.Sleep(receiveTime);

                    ComChange(m_PortId, (int)BralaVex.ESensorState.Receive);

                    m_TimeoutData = false;
                    // Both timeouts scale with the expected byte count (300 ms and 500 ms per
                    // byte), or use p.MaxTime when no bytes are expected. A Tp1 read expecting 6
                    // payload bytes counts 10, giving 3000 ms and 5000 ms.
                    m_tmrWaitData.Interval = (0 != numBytesExpected)
                        ? numBytesExpected * 300 : p.MaxTime;
                    m_tmrWaitData.Enabled = true;

                    m_TimeoutSerial = false;
                    m_tmrWaitBytes.Interval = (0 != numBytesExpected)
                        ? numBytesExpected * 500 : p.MaxTime;
                    m_tmrWaitBytes.Enabled = true;

                    // Each read asks for up to five more bytes than expected.
                    int trailingBytes = numBytesExpected + 5;
                    byte[] bReceived = null;
                    // The loop ends when the port closes, the data timer fires, or a full frame is
                    // parsed. When numBytesExpected is 0, as for Rp1 or Rf1 packets expecting no
                    // reply, no read happens and the result rests on the send alone.
                    while ((PortOpen) && (numBytesExpected > 0)
                        && m_tmrWaitData.Enabled
                        && !m_TimeoutData && !bCompleteMessReceived)
                    {
                        // DoEvents here is what lets the WinForms timers tick while this loop
                        // spins; without it, m_TimeoutData would never be set.
                        System.Windows.Forms.Application.DoEvents();
                        m_tmrWaitBytes.Enabled = true;

                        try
                        {
                            bReceived = m_cp.Read(trailingBytes);
                        }
                        catch (ApplicationException)
                        {
                            // An ApplicationException from the read stops both timers, sets error
                            // code 6, closes the port through ResetPort and returns false at once.
                            this.m_tmrWaitData.Enabled = false;
                            this.m_tmrWaitBytes.Enabled = false;
                            p.ErrorCode = 6;
                            ResetPort();
                            return false;

                        }//catch


                        // Any arriving bytes stop the byte timer, which is re-enabled at the top
                        // of the next pass.
                        if (bReceived.Length != 0)
                        {
                            m_tmrWaitBytes.Enabled = false;

                            foreach (byte i in bReceived)
                            {
                                // Every raw byte is also kept in DataRawReturn in arrival order,
                                // before any unescaping.
                                DataRawReturn[data_size++] = i;
                                if (BralaVex.EDevice.Rp1 == m_DeviceType)
                                {
                                    // Rp1 replies are stored as they arrive, and the message is
                                    // complete when ExpectedReturnCount bytes have arrived.
                                    p.m_RcvdData[p.RcvdSize++] = (byte)i;
                                    if ((0 != p.ExpectedReturnCount)
                                        && (p.RcvdSize == p.ExpectedReturnCount))
                                    {
                                        bCompleteMessReceived = true;
                                    }
                                }//if Rp1
                                else if (
                                    (BralaVex.EDevice.Rp2 == m_DeviceType) ||
                                    (BralaVex.EDevice.Tp1 == m_DeviceType) ||
                                    (BralaVex.EDevice.Ht1 == m_DeviceType)
                                    )
                                {
                                    // This is a small state machine. It waits for the first 0x0F,
                                    // then skips any further 0x0F start bytes. After that, an
                                    // unescaped 0x05 marks the next byte as literal, an unescaped
                                    // 0x04 ends the frame, and every other byte is stored and
                                    // added to the running checksum.
                                    if (!bStxReceived)
                                    {
                                        if (0x0f == i)
                                        {
                                            bStxReceived = true;
                                        }
                                    }//if (!bStxReceived)
                                    else if (!bEtxReceived)
                                    {
                                        if (0x0f != i)
                                        {
                                            if ((0x05 == i) && (!bRcvEsc))
                                            {
                                                bRcvEsc = true;
                                            }
                                            else
                                            {
                                                // bEtxReceived becomes true on the first payload
                                                // byte after the start bytes, and from then on the
                                                // later branches handle every byte.
                                                bEtxReceived = true;
                                                bRcvEsc = false;
                                                checksum = (short)((checksum + i) & 0xff);

                                                p.m_RcvdData[p.RcvdSize++] = (byte)i;
                                            }
                                        }//if (0x0f != i)
                                    }//if (!bEtxReceived)
                                    else if ((0x5 == i) && (!bRcvEsc))
                                    {
                                        bRcvEsc = true;
                                    }
                                    else if ((0x04 == i) && (!bRcvEsc))
                                    {
                                        // A valid frame sums to 0 modulo 256 including the
                                        // checksum byte, which was stored as the last payload byte
                                        // and is removed here by decrementing RcvdSize. A nonzero
                                        // sum flags CheckSumFlagged and leaves that byte in place.
                                        if (0 != checksum)
                                        {
                                            p.ErrorCode = BralaVex.ECommErrorCodes.CheckSumFlagged;
                                        }
                                        else
                                        {
                                            //This is the checksum - remove it from the data buffer
                                            p.RcvdSize -= 1;
                                            outAddr--;
                                        }
                                        bCompleteMessReceived = true;
                                    }
                                    else
                                    {
                                        checksum = (short)((checksum + i) & 0xff);
                                        p.m_RcvdData[p.RcvdSize++] = (byte)i;
                                        bRcvEsc = false; //reset escape flag
                                    }//if (!bStxReceived) else 
                                }//if Rp2...
                                else if (BralaVex.EDevice.Rf1 == DeviceType)
                                {
                                    // Rf1 replies are stored as they arrive. Byte 3 holds the
                                    // count of bytes after the first five, and the reply is
                                    // complete when RcvdSize - 5 equals it. Its last byte is then
                                    // checked against the XOR checksum of byte 5 through the byte
                                    // before it; the eight-byte Reply in DetectAtmelDevice has
                                    // count 3 and ends with 0xFD.
                                    p.m_RcvdData[p.RcvdSize++] = (byte)i;
                                    if (p.RcvdSize > 5)
                                    {
                                        byte count = p.m_RcvdData[3];
                                        if (p.RcvdSize - 5 == count)
                                        {
                                            bCompleteMessReceived = true;
                                            byte localChksum = computeAtmelReaderChecksum(p.m_RcvdData, 5, p.RcvdSize - 2);
                                            if (localChksum != p.m_RcvdData[p.RcvdSize - 1])
                                            {
                                                p.ErrorCode = BralaVex.ECommErrorCodes.CheckSumFlagged;
                                            }
                                        }
                                    }
                                }//if Rf1
                            }//foreach byte i
                        }//if data value was received
                    }//while port open
                    // Both timers are stopped whatever ended the loop.
                    this.m_tmrWaitData.Enabled = false;
                    m_tmrWaitBytes.Enabled = false;
                    ComChange(m_PortId, (int)BralaVex.ESensorState.TristateSwitch);
                    // An incomplete reply is marked ReplyTimeout only when the data timer fired;
                    // if the loop ended because the port closed, ErrorCode stays as it was.
                    if (!bCompleteMessReceived)
                    {
                        if (TimeoutData)
                        {
                            p.ErrorCode = BralaVex.ECommErrorCodes.ReplyTimeout;
                            p.ErrorText = "Data timeout";
                        }
                    }

                    if ((BralaVex.EDevice.Rp2 == m_DeviceType) || (BralaVex.EDevice.Tp1 == m_DeviceType))
                    {
                        // Rp2 and Tp1 keep running totals. A packet counts as sensor I/O when its
                        // second sent byte, the slot, is nonzero and its command is not 18, 39 or
                        // 40. It counts as an error when reply byte 0 plus the command byte equals
                        // 0xFF, such as command 0x10 answered by 0xEF.
                        if ((0 != dp.m_SendData[1])
                            && (18 != dp.m_SendData[0])
                            && (39 != dp.m_SendData[0])
                            && (40 != dp.m_SendData[0])
                            )
                        {
                            m_NumberOfSensorCommandIO += 1;
                            //0xff = all errors
                            if (0x00ff == (dp.m_RcvdData[0] + dp.m_SendData[0]))
                            {
                                this.NumberOfSensorCommandErrs += 1;
                            }
                        }

                        // When a complete reply starts with something other than the command byte,
                        // reply byte 1 becomes the error code. When the first byte is the
                        // command's complement, that code is also turned into a short text.
                        if (bCompleteMessReceived && p.m_RcvdData[0] != p.m_SendData[0])
                        {
                            p.ErrorCode = p.m_RcvdData[1];
                            if (0xff == (p.m_RcvdData[0] + p.m_SendData[0]))
                            {
                                string tmp = "";
                                switch (p.m_RcvdData[1])
                                {
                                    case BralaVex.ECommErrorCodes.Error:
                                        tmp = "ErrGeneric";
                                        break;
                                    case BralaVex.ECommErrorCodes.ChecksumBad:
                                        tmp = "ErrFCS";
                                        break;
                                    case BralaVex.ECommErrorCodes.BadMID:
                                        tmp = "ErrUnkMID";
                                        break;
                                    case BralaVex.ECommErrorCodes.BadPARM:
                                        tmp = "ErrUnkPARM";
                                        break;
                                    case BralaVex.ECommErrorCodes.OutOfSequence:
                                        tmp = "ErrOutOfSeq";
                                        break;
                                    case BralaVex.ECommErrorCodes.Timeout:
                                        tmp = "ErrTimeOut";
                                        break;
                                    case BralaVex.ECommErrorCodes.ErrNAK:
                                        tmp = "SlaveNak";
                                        break;
                                    case BralaVex.ECommErrorCodes.ErrCom:
                                        tmp = "SlaveCom";
                                        break;
                                    case BralaVex.ECommErrorCodes.NotSynchronized:
                                        tmp = "ErrNotSync";
                                        break;
                                    case BralaVex.ECommErrorCodes.SensorCom:
                                        tmp = "ErrSensorComs";
                                        break;
                                    case BralaVex.ECommErrorCodes.SensorTimeout:
                                        tmp = "ErrSbusTimeOut";
                                        break;
                                    default:
                                        tmp = "ErrUnknown";
                                        break;
                                }//switch
                                p.ErrorText = tmp;
                            }//if error code is 0xff
                        }//if device returned error message
                    }//if Rp2 or Tp1
                }
                catch (Exception)
                {
                    // Any other exception marks the packet with the Exception code and ends the
                    // exchange.
                    p.ErrorCode = BralaVex.ECommErrorCodes.Exception;
                }
                m_SendingData = false;
                // Success means ErrorCode is still 0; any checksum, timeout, device or exception
                // code makes the call return false.
                retValue = 0 == p.ErrorCode;
            }
            return retValue;
        }//public override bool SendData(DataPacket dp)

    }//class COMFrammer

}//namespace PeldaTia
