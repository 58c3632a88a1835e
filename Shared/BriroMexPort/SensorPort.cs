/*
 * Wraps one programmer port or tray slot around a sensor. It talks to the hardware by building
 * DataPacket requests for a PeldaTia.Frammer, and it keeps a BriroMex.Sensor whose SensorMap holds
 * the sensor's memory. On real hardware a System.Threading.Timer calls CheckSensorPortStatus every
 * 1.5 s. That runs CheckLink, which refreshes the hardware-linked, sensor-linked and unlocked
 * flags, unlocks the sensor, creates or drops the Sensor object and raises SensorPortStatusChange.
 * Map loading and saving, Clone, Flash and the single-command helpers all reuse one packet layout,
 * in which Rp2 and Tp1 add a slot header and get two extra reply bytes back. The timer thread and
 * those callers coordinate through the m_CheckingLink, m_OkayToPowerDown and m_IsClosing flags.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Collections;
using System.IO;
using System.Threading;
using PeldaTia;
using BriroMex;
using SelreRo;
using ZalvaRel;

namespace BriroMexPort
{
	/// <summary>
	/// Each instance owns one frammer, one slot number, the cached link flags and at most one
	/// Sensor object at a time. Its events are raised on whichever thread runs the code that fires
	/// them. For link changes that can be a thread-pool thread, because CheckLink runs from the
	/// timer callback.
	/// </summary>
	public class SensorPort 
    {
        /// <summary>
        /// Subscribers receive the port itself and read IsSensorLinked, Power, HardwareDescription
        /// and the other properties to learn the new state. No flag values are passed in the call.
        /// </summary>
        public delegate void SensorPortStatusChangeEventHandler(SensorPort sensorPort);
        /// <summary>
        /// A handler that returns true asks the running operation to stop. CloneData checks the
        /// answer once before the loop and once per config item.
        /// </summary>
        public delegate bool StatusProgressChangeEventHandler(object sender, BralaVex.StatusProgressEventArgs e);
        public delegate void StatusTextChangeEventHandler(string status) ;
        /// <summary>
        /// Carries the memory id that changed. SensorDataChanged forwards it from the Sensor's own
        /// event and adds this port as the sender.
        /// </summary>
        public delegate void SensorDataChangeEventHandler(SensorPort sensorPort, BralaVex.EMemoryID memoryId);

        /// <summary>
        /// The retry budget for CheckLink and KillCOM. CheckLink's failure steps are measured
        /// against this value minus 1 and minus 2, so changing it shifts when the frammer reset and
        /// the broken-link handling happen.
        /// </summary>
        private const sbyte MaxPortDataSendRetries = 3;
        /// <summary>
        /// Only Flash clears this flag, and only for the length of a commit. While it is false,
        /// PowerDownPort does nothing at all, so the Sensor object, the slot power and the LED are
        /// all left as they are.
        /// </summary>
        private bool m_OkayToPowerDown = true;

        /// <summary>
        /// Null on ports made by the first constructor. DeviceType then reports Memory, and
        /// Initialize starts no link-polling timer for that port.
        /// </summary>
        private PeldaTia.Frammer m_Frammer = null;
        /// <summary>
        /// Set by CheckLink once a sensor is both linked and unlocked. PowerDownPort clears it, and
        /// the import methods and the Sensor setter replace it. Many public methods read it without
        /// a null check, so they need a Sensor in place.
        /// </summary>
        private BriroMex.Sensor m_Sensor = null;

        private String m_Description = "";
        /// <summary>
        /// Filled by GetHardwareData. While it stays empty, every CheckLink pass in which the
        /// hardware stays linked tries again to fetch it.
        /// </summary>
        private String m_HardwareDescription = "";
        /// <summary>
        /// These three are created only by Initialize, and only for real hardware. Close therefore
        /// checks m_callbackTimer for null before disposing it.
        /// </summary>
        private TimerState m_timerState;
        private TimerCallback m_timerDelegate;
        private System.Threading.Timer m_callbackTimer;
        /// <summary>
        /// When false, the timer callback skips CheckLink and only pumps messages, and the timer
        /// keeps its 1.5 s period. WaitForBrokenLink clears this flag while it polls the slot
        /// itself.
        /// </summary>
        private bool m_LinkChecking = true;

        /// <summary>
        /// True while one status exchange owns the frammer. WaitForBrokenLink holds it for its
        /// whole removal wait, so any CheckLink call made meanwhile returns at once.
        /// </summary>
        private bool m_CheckingLink = false;
        /// <summary>
        /// Sent after every tray command to pick the slot. It is 0 for the two-argument constructor
        /// and the memory-port constructor.
        /// </summary>
        private byte m_TraySlot = 0;
        /// <summary>
        /// The last power state that CheckLink or PowerDownPort recorded. The Power getter returns
        /// this, not what was last set.
        /// </summary>
        private bool m_IsPoweredUp = false;
        private bool m_IsHardwareLinked = false;
        private bool m_IsSensorLinked = false;
        private bool m_IsSensorUnlocked = false;
        /// <summary>
        /// Set once by Close and never cleared again. Every retry loop and wait loop that tests it
        /// ends soon after the port closes.
        /// </summary>
        private bool m_IsClosing = false;

        private String m_CloneException = "";
        private String m_PortDescription;
        private byte m_PCSoftwareVersionRunning;
        /// <summary>
        /// Taken from the frammer when there is one. Each Sensor this port creates is given this
        /// serial number.
        /// </summary>
        private uint m_ProgrammerSerialNumber;

        public event SensorPortStatusChangeEventHandler SensorPortStatusChange;
        public event StatusTextChangeEventHandler StatusTextChangeEvent;
        public event StatusProgressChangeEventHandler StatusProgressChange;
        public event SensorDataChangeEventHandler SensorDataChange;

        /// <summary>
        /// Builds a port with no frammer, so DeviceType is Memory and no timer runs. The Sensor is
        /// made directly from the given type, model, voltage and version. Initialize is not called
        /// here, so the slot stays 0 and m_PCSoftwareVersionRunning stays 0. The given
        /// pcSoftwareVersion reaches only the Sensor.
        /// </summary>
        public SensorPort(String description, BralaVex.ESensorType sensorType, BralaVex.EModelType modelType, BralaVex.EVoltageType voltType, byte pcSoftwareVersion, uint programmerSerialNumber)
        {
            m_ProgrammerSerialNumber = programmerSerialNumber;
            m_Sensor = new BriroMex.Sensor(this, sensorType, modelType, voltType, pcSoftwareVersion, m_ProgrammerSerialNumber);
        }

        /// <summary>
        /// Uses slot 0 and keeps the given description as the port description.
        /// </summary>
        public SensorPort(String description, PeldaTia.Frammer frammer)
        {
            Initialize(description, frammer, 0);
        }

        /// <summary>
        /// The description argument is replaced by " Stn " followed by the slot number. For slot 3,
        /// PortDescription therefore reads " Stn 3: ".
        /// </summary>
        public SensorPort(String description, PeldaTia.Frammer frammer, byte traySlot)
        {
            description = String.Format(" {0} {1}", "Stn", traySlot);
            Initialize(description, frammer, traySlot);
        }

        /// <summary>
        /// Runs on the finalizer thread when the port is collected and releases the Sensor if one
        /// is still held. Close does not touch m_Sensor, so a Sensor that is still attached is
        /// released here or by PowerDownPort.
        /// </summary>
        ~SensorPort()
        {
            if (m_Sensor != null)
            {
                m_Sensor.Dispose();
                m_Sensor.StatusProgressChange -= new BriroMex.Sensor.StatusProgressChangeEventHandler(ProgressChange);
                m_Sensor.SensorDataChange -= new BriroMex.Sensor.SensorDataChangeEventHandler(SensorDataChanged);
                m_Sensor = null;
            }
        }

        /// <summary>
        /// Raises StatusTextChangeEvent only if someone listens. With no subscribers the message is
        /// dropped.
        /// </summary>
        private void StatusTextChange(String msg)
        {
            if (StatusTextChangeEvent != null)
            {
                StatusTextChangeEvent(msg);
            }
        }

        /// <summary>
        /// Forwards the Sensor's data-change notification and adds this port, so a listener
        /// watching several ports can tell which slot changed.
        /// </summary>
        private void SensorDataChanged(BralaVex.EMemoryID memoryId)
        {
            if (SensorDataChange != null)
            {
                SensorDataChange(this, memoryId);
            }
        }

        /// <summary>
        /// Adapts the Sensor's (min, now, max) progress callback to StatusProgressChange. With no
        /// subscriber it returns false, so nothing is cancelled. Clone and CloneData also call it
        /// directly, and a (0, 0, 0) report marks the end of an operation.
        /// </summary>
        private bool ProgressChange(int min, int now, int max)
        {
            bool cancel = false;
            if (StatusProgressChange != null)
            {
                cancel = StatusProgressChange(this, new BralaVex.StatusProgressEventArgs(min, now, max));
            }

            return cancel;
        }

        /// <summary>
        /// Shared by the two frammer constructors. Order matters here. The frammer and slot must be
        /// stored before TrayLedControl runs, because that method reads DeviceType and m_TraySlot.
        /// The timer is created last, so its first callback, 1.5 s later, finds every field set.
        /// </summary>
        private void Initialize(String Description, PeldaTia.Frammer frammer, byte traySlot)
        {
            this.m_PortDescription = Description;
            this.m_Frammer = frammer;
            this.m_TraySlot = traySlot;

            if (m_Frammer != null)
            {
                this.m_ProgrammerSerialNumber = m_Frammer.ProgrammerSerialNumber;
            }


            // Get the PC Software version and convert it to a byte
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Version ver = assembly.GetName().Version;
            int revision = ver.Minor;

            // Build 2.0.1655 is mapped to revision 1, so it encodes as 0x21 instead of 0x20.
            if (ver.Major == 2 && ver.Minor == 0 && ver.Build == 1655)
            {
                revision = 1;
            }

            // The running version packs into one byte as major*16 + revision, e.g. 2.3 gives 0x23.
            // LoadSensorMap compares a sensor's REQSWV against this value, so the encoding must
            // stay in step with that field. A major version of 16 or more overflows the byte.
            this.m_PCSoftwareVersionRunning = (byte)(ver.Major * 16 + revision);

            // Sends the LED command only on Tp1. On Rp1 and Rp2, TrayLedControl returns without
            // touching the frammer.
            TrayLedControl(BralaVex.ELedMode.Green);

            // Link polling starts only for real hardware. A port with no frammer reports Memory,
            // and the default device value gets no timer either.
            if (default(BralaVex.EDevice) != DeviceType && BralaVex.EDevice.Memory != DeviceType)
            {
                m_timerState = new TimerState();
                m_timerDelegate = new TimerCallback(CheckSensorPortStatus);
                // The first callback comes after 1500 ms and then every 1500 ms after that.
                // System.Threading.Timer runs these callbacks on thread-pool threads, not on the
                // UI thread.
                m_callbackTimer = new System.Threading.Timer(m_timerDelegate, m_timerState, 1500, 1500);
            }
        }

        /// <summary>
        /// The timer callback. It either runs a link check or, when link checking is off, only
        /// pumps messages. An ObjectDisposedException from Change or from CheckLink means Close has
        /// disposed the timer or the frammer, and the callback then returns quietly without
        /// rearming.
        /// </summary>
        private void CheckSensorPortStatus(object state)
        {
            try
            {
                if (this.m_LinkChecking)
                {
                    // The timer is stopped while a check runs so callbacks cannot pile up behind a
                    // slow link query. It is rearmed only on the normal path, so a disposed timer
                    // ends the polling for good.
                    m_callbackTimer.Change(-1, -1);
                    try
                    {
                        if (m_CheckingLink == false)
                        {
                            CheckLink();
                        }
                        else
                        {
                            // Another check already holds the link. The short sleep only delays
                            // the rearm that follows.
                            Thread.Sleep(100);
                        }

                        m_callbackTimer.Change(1500, 1500);
                        return;
                    }
                    catch (ObjectDisposedException)
                    {
                        return;
                    }
                }

                // Reached only when m_LinkChecking is false, because the checking branch always
                // returns.
                Application.DoEvents();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        ///--------------------------------------------------------------------------
        ///   <summary>
        ///   Closes this sensor port.
        ///   </summary>
        ///   <seealso cref="BriroMexPort.SensorPort"/>
        ///--------------------------------------------------------------------------
        public void Close() 
        {
            // Set first, so the loops in CheckLink, Flash, WaitForBrokenLink, KillCOM and
            // SendSingle see the close and stop waiting.
            m_IsClosing = true;
            m_LinkChecking = false;
            // A port with no link polling (a memory port) has no timer.
            if (m_callbackTimer != null)
            {
                m_callbackTimer.Dispose();
            }

            // KillCOM returns true on Rp1 and memory ports without sending anything. The Power
            // setter sends its command only on Tp1, so on other devices this step changes nothing
            // on the hardware.
            if (KillCOM())
            {
                // Kill the power
                this.Power = false;
            }

            // Sent last, so the slot LED goes off after any blinking that KillCOM caused, whether
            // or not the release succeeded.
            TrayLedControl(BralaVex.ELedMode.Off);
        }

        ///--------------------------------------------------------------------------
        ///   <summary>
        ///   Notifies of changes to the sensor port's hardware/sensor
        ///   link status.
        ///   </summary>
        ///   <seealso cref="BriroMexPort.SensorPort"/>
        ///--------------------------------------------------------------------------
        private delegate void OnSensorPortStatusChangeDelegate(SensorPort sensorPort);
        /// <summary>
        /// Exceptions thrown by subscribers are swallowed here, so a handler that throws cannot
        /// abort CheckLink's retry loop or skip the flag comparison at its end.
        /// </summary>
        private void OnSensorPortStatusChange(SensorPort sensorPort)
        {
            try
            {
                if (this.SensorPortStatusChange != null)
                {
                    this.SensorPortStatusChange(sensorPort);
                }
            }
            catch (Exception)
            {
            }
        }
		
        /// <summary>
        /// Polls the slot status, retrying if needed, and updates the three link flags. It then
        /// acts on them in this order: power down if the sensor is lost, try to unlock, create the
        /// Sensor, fetch the hardware description, and finally raise the status event if any flag
        /// differs from its snapshot. The timer, Flash and SendSingle all call it, and they rely on
        /// it returning at once when another check, a frammer transfer or a close is in progress.
        /// </summary>
        private void CheckLink()
        {
            try
            {

                // This is a re-entrancy guard. The timer, Flash, SendSingle and WaitForBrokenLink
                // all call or block CheckLink, and m_CheckingLink keeps two status exchanges from
                // interleaving on the frammer.
                if (m_CheckingLink || m_Frammer.IsBusy || m_IsClosing)
                {
                    return;
                }
            }
            catch (ObjectDisposedException e) 
            {
                // Rethrown so that CheckSensorPortStatus sees the disposed object and stops
                // polling without rearming the timer.
                throw e;
            }

            // Claimed only after the guard has passed, and released at the very end of the method,
            // outside every try.
            m_CheckingLink = true;

            try
            {
                DataPacket dataPacket = new DataPacket();
                // Starts at 3. The loop test decrements it after each pass, so at most four passes
                // run when every pass asks for a retry.
                short trysLeft = MaxPortDataSendRetries;
                bool retry = false;
                // Only a starting value. Each device branch that reads a status byte overwrites
                // it.
                byte returnedByte = 0xff;

                // These are snapshots of the link state. They are compared at the end so that
                // status-change subscribers are told only when a flag really changed.
                bool wasHardwareLinked = this.m_IsHardwareLinked;
                bool wasSensorLinked = this.m_IsSensorLinked;
                bool wasSensorUnlocked = this.m_IsSensorUnlocked;

                do
                {
                    dataPacket.Clear();
                    retry = false;
                    // Only Rp1, Rp2 and Tp1 add a request here. For any other device type the
                    // packet is sent empty.
                    switch (DeviceType)
                    {
                        case BralaVex.EDevice.Rp1:
                            dataPacket.AddSend(BralaVex.ESensorCMD.ReadStatusByteMaster);
                            dataPacket.ExpectedReturnCount = 1;
                            break;
                        case BralaVex.EDevice.Rp2:
                            dataPacket.AddSend(BralaVex.ETrayCMD.QueryStatus);
                            dataPacket.AddSend(TraySlot);
                            dataPacket.ExpectedReturnCount = 4;
                            break;
                        case BralaVex.EDevice.Tp1:
                            dataPacket.AddSend(BralaVex.ETrayCMD.QueryStatus);
                            dataPacket.AddSend(TraySlot);
                            dataPacket.ExpectedReturnCount = 4;
                            break;
                    }

                    bool linkOk = false;
                    try
                    {
                        // A SendData that throws is treated like a failed send, so it goes down
                        // the retry path below.
                        linkOk = m_Frammer.SendData(dataPacket);
                    }
                    catch (Exception )
                    {
                    }

                    if (linkOk)
                    {
                        // Link OK!
                        if (dataPacket.RcvdSize >= dataPacket.ExpectedReturnCount)
                        {
                            // Yup we have everything we need
                            switch (DeviceType)
                            {
                                // Rf1 and Ht1 replies are accepted without changing any link flag.
                                case BralaVex.EDevice.Rf1:
                                case BralaVex.EDevice.Ht1:
                                    {
                                        break;
                                    }
                                case BralaVex.EDevice.Rp1:
                                    {
                                        returnedByte = dataPacket.m_RcvdData[0];
                                        // Any complete Rp1 reply marks the port as powered. No
                                        // slot power command is ever sent for Rp1 in this class.
                                        m_IsPoweredUp = true;
                                        // On Rp1 a status byte of 0xff still counts as hardware
                                        // linked, but it does not count as sensor linked.
                                        m_IsHardwareLinked = (returnedByte == (byte)BralaVex.ESensorCMD.Primary_Hardware_Linked)
                                                             || (returnedByte == (byte)BralaVex.ESensorCMD.Primary_Hardware_Linked_and_sensor_Unlocked)
                                                             || (returnedByte == 0xff);
                                        m_IsSensorLinked = ((returnedByte == (byte)BralaVex.ESensorCMD.Primary_Hardware_Linked)
                                                             || (returnedByte == (byte)BralaVex.ESensorCMD.Primary_Hardware_Linked_and_sensor_Unlocked));
                                        m_IsSensorUnlocked = (returnedByte == (byte)BralaVex.ESensorCMD.Primary_Hardware_Linked_and_sensor_Unlocked);
                                        break;
                                    }

                                case BralaVex.EDevice.Rp2:
                                    {
                                        // Rp2 only records the status byte here. The link flags
                                        // are not updated in this branch.
                                        if (dataPacket.RcvdSize == 4)
                                        {
                                            returnedByte = dataPacket.m_RcvdData[2];
                                         }
                                        break;
                                    }
                                case BralaVex.EDevice.Tp1:
                                    {
                                        if (dataPacket.RcvdSize == 4)
                                        {
                                            // A complete four-byte status reply shows the tray
                                            // answered, whatever the slot bits say.
                                            m_IsHardwareLinked = true;
                                            // Bit 7 of byte 3 is the slot power flag and bit 7 of
                                            // byte 2 is the sensor-present flag. A slot found
                                            // unpowered is switched on here and read again on a
                                            // later poll.
                                            m_IsPoweredUp = (dataPacket.m_RcvdData[3] & 0x80) == 0x80;
                                            if (!m_IsPoweredUp)
                                            {
                                                // Kick it to fire it up!
                                                this.Power = true;
                                            }

                                            m_IsSensorLinked = (dataPacket.m_RcvdData[2] & 0x80) == 0x80;

                                            if (m_IsSensorLinked)
                                            {
                                                // A Tp1 slot needs a second exchange to learn the
                                                // lock state. The sensor status byte is forwarded
                                                // through the tray header, and the reply byte sits
                                                // at index 2, after the two header bytes.
                                                dataPacket.Clear();
                                                dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                                                dataPacket.AddSend(TraySlot);
                                                dataPacket.AddSend(BralaVex.ESensorCMD.ReadStatusByteMaster);
                                                dataPacket.ExpectedReturnCount = 3;
                                                linkOk = m_Frammer.SendData(dataPacket);
                                                if (!linkOk)
                                                {
                                                    // This break leaves only the switch. retry stays
                                                    // false, so the do-loop ends too, and
                                                    // m_IsSensorUnlocked keeps its previous value.
                                                    break;
                                                }
                                                if (dataPacket.RcvdSize >= dataPacket.ExpectedReturnCount)
                                                {
                                                    returnedByte = dataPacket.m_RcvdData[2];
                                                    m_IsSensorUnlocked = (returnedByte == ((byte)BralaVex.ESensorCMD.Primary_Hardware_Linked_and_sensor_Unlocked));
                                                }
                                                else
                                                {
                                                    // A short reply to the second exchange repeats the
                                                    // whole status query on the next pass, not just the
                                                    // lock read.
                                                    retry = true;
                                                }
                                            }
                                            else
                                            {
                                                m_IsSensorUnlocked = false;
                                            }
                                        }
                                        else
                                        {
                                            // Reached when more than four bytes arrive. The sensor
                                            // counts as absent here, but m_IsHardwareLinked keeps
                                            // the value it had.
                                            m_IsSensorLinked = false;
                                            m_IsSensorUnlocked = false;
                                        }
                                        break;
                                    }

                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // A short reply lengthens the receive delay by 100 ms for each retry,
                            // so a slow device gets more time to answer.
                            dataPacket.ReceiveDelay += 100;
                            retry = true;
                        }
                    }
                    else
                    {
                        // A failed send that still returned some bytes skips the reset steps and
                        // only retries with a longer delay.
                        if (dataPacket.RcvdSize == 0)
                        {
                            // Error code 6 means no retries. Otherwise the frammer is reset on the
                            // first failure, and the link is declared broken, with the port reset,
                            // from the second failure on.
                            if (dataPacket.ErrorCode == 6)
                            {
                                trysLeft = 0;
                            }

                            // trysLeft is checked before it is decremented. When every pass fails
                            // it holds 3, 2, 1 and 0 on the four passes. The frammer is reset on
                            // the second pass and the link is declared broken on the third and
                            // fourth. Error code 6 sets it to 0 first, so the broken-link step
                            // runs at once and the loop test then ends the loop.
                            if (trysLeft == MaxPortDataSendRetries - 1)
                            {
                                m_Frammer.Reset();
                            }

                            if (trysLeft <= MaxPortDataSendRetries - 2)
                            {

                                m_IsHardwareLinked = false;
                                m_IsSensorLinked = false;
                                m_IsSensorUnlocked = false;
                                // Subscribers hear about the loss straight away, before ResetPort
                                // runs. They may hear again at the end of the method if the flags
                                // differ from the snapshot.
                                OnSensorPortStatusChange(this);
                                
                                this.m_Frammer.ResetPort();
                            }
                        }

                        dataPacket.ReceiveDelay += 100;
                        retry = true;
                    }

                    if (!retry)
                    {
                        break;
                    }

                } while (trysLeft-- > 0 && !m_IsClosing);

                // Once retries are exhausted the sensor is treated as gone, and the slot LED shows
                // fast red.
                if (trysLeft <= 0)
                {
                    m_IsSensorLinked = false;
                    m_IsSensorUnlocked = false;

                    TrayLedControl(BralaVex.ELedMode.FastBlinkRed);
                } 

                // Losing the sensor tears down the Sensor object and may cut slot power, so a
                // sensor that is plugged in again starts from a fresh read.
                if (m_Sensor != null && !m_IsSensorLinked)
                {
                    try
                    {
                        PowerDownPort();
                    }
                    catch (Exception)
                    {
                    }
                }

                if (m_IsSensorLinked && !m_IsSensorUnlocked)
                {
                    // See if we can unlock it...
                    m_IsSensorUnlocked = UnlockSensor();
                }

                // A Sensor object is created only for a sensor that is both linked and unlocked.
                // If construction fails, the next poll tries again.
                if (m_IsSensorLinked && m_IsSensorUnlocked)
                {
                    if (m_Sensor == null)
                    {
                        try
                        {
                            // Unlike the import paths, this Sensor is bound to this port and to
                            // the frammer's programmer serial number.
                            m_Sensor = new BriroMex.Sensor(this, m_ProgrammerSerialNumber);
                            if (m_Sensor != null)
                            {
                                // Handlers are attached here and removed again in PowerDownPort
                                // and in the finalizer. Subscribers therefore get progress and
                                // data events only while this Sensor object lives.
                                m_Sensor.StatusProgressChange += new BriroMex.Sensor.StatusProgressChangeEventHandler(ProgressChange);
                                m_Sensor.SensorDataChange += new BriroMex.Sensor.SensorDataChangeEventHandler(SensorDataChanged);
                            }

                        }
                        catch (Exception)
                        {
                            // That's ok - we'll try again soon
                        }
                    }
                }

                // The hardware description is fetched only when the hardware was already linked on
                // the previous poll and is still linked, so a link that is just coming up gets one
                // settling cycle first.
                if (wasHardwareLinked && m_IsHardwareLinked
                    && m_HardwareDescription.Length <= 0)
                {
                    // The hardware is linked - do we have its description?
                    try
                    {
                        // Any failure leaves the description empty, so the next poll tries again.
                        this.GetHardwareData();
                    }
                    catch (Exception)
                    {
                    }
                }

                // Did the status change?
                if (wasHardwareLinked != m_IsHardwareLinked
                    || wasSensorLinked != m_IsSensorLinked
                    || wasSensorUnlocked != m_IsSensorUnlocked)
                {
                    OnSensorPortStatusChange(this);
                }
            }
            catch (Exception)
            {
            }

            // The flag is cleared outside the try so that a failed check never leaves polling
            // locked out.
            m_CheckingLink = false;
        }

        /// <summary>
        /// Flash clears m_OkayToPowerDown while a commit is in progress, so the sensor reboot that
        /// follows a commit is not mistaken for removal.
        /// </summary>
        private void PowerDownPort()
        {
            // Does nothing while Flash has power-down blocked. Otherwise it detaches and disposes
            // the Sensor, switches slot power off if it was on, and leaves both sensor flags
            // cleared and the LED green. Handlers are removed before Dispose, so the disposed
            // Sensor raises nothing into this port.
            if (m_OkayToPowerDown)
            {
                try
                {

                    if (m_Sensor != null)
                    {
                        m_Sensor.StatusProgressChange -= new BriroMex.Sensor.StatusProgressChangeEventHandler(ProgressChange);
                        m_Sensor.SensorDataChange -= new BriroMex.Sensor.SensorDataChangeEventHandler(SensorDataChanged);
                        m_Sensor.Dispose();
                    }
                    m_Sensor = null;
                }
                catch (ObjectDisposedException)
                {
                }

                // Always power-off if we are not linked with a sensor
                if (m_IsPoweredUp && BralaVex.EDevice.Rp1 != DeviceType)
                {
                    TrayLedControl(BralaVex.ELedMode.Off);
                    m_IsPoweredUp = false;
                    // Only a linked tray gets the power-off command and the frammer reset.
                    // Otherwise only the cached power flag is cleared.
                    if (m_IsHardwareLinked)
                    {
                        this.Power = false;
                        m_Frammer.Reset();
                    }
                }

                m_IsSensorLinked = false;
                m_IsSensorUnlocked = false;
                // Sets the same green that Initialize shows, so the slot looks ready for the next
                // sensor.
                TrayLedControl(BralaVex.ELedMode.Green);
            }
        }



        /// <summary>
        /// Fills m_HardwareDescription. Rp1 asks the device for a firmware byte, but only while no
        /// sensor is linked. Rp2 and Tp1 copy the frammer's own description. Other device types
        /// leave it empty, so CheckLink keeps calling this on later polls. Failures are swallowed.
        /// </summary>
        private void GetHardwareData()
        {
            try
            {
                switch (DeviceType)
                {
                    case BralaVex.EDevice.Rp1:
                        {
                            if (!m_IsSensorLinked)
                            {
                                TrayLedControl(BralaVex.ELedMode.BlinkRed);

                                DataPacket dataPacket = new DataPacket();
                                dataPacket.AddSend((byte)BralaVex.ESensorCMD.ReturnCPORT);
                                dataPacket.ExpectedReturnCount = 1;
                                bool linkOk = false;
                                linkOk = m_Frammer.SendData(dataPacket);

                                if (linkOk && dataPacket.RcvdSize >= dataPacket.ExpectedReturnCount)
                                {
                                    byte returnedByte = dataPacket.m_RcvdData[0];
                                    // The Rp1 firmware byte holds the major version in the high
                                    // nibble and the minor version in the low nibble, printed in
                                    // hex. For example, 0x1A gives "1.a".
                                    String firmwareMajorVersion = Convert.ToString(((returnedByte >> 4) & 0x0f), 16);
                                    String firmwareMinorVersion = Convert.ToString(returnedByte & 0x0f, 16);
                                    String deviceDescription = String.Format("{0} {1}.{2}", CyneNo.ResString(102)
                                                                                 , firmwareMajorVersion, firmwareMinorVersion);
                                    m_HardwareDescription = deviceDescription;
                                    // Also written back to the frammer, so code that reads the
                                    // frammer's description sees the same Rp1 firmware text.
                                    m_Frammer.DeviceDescription = deviceDescription;
                                }

                                TrayLedControl(BralaVex.ELedMode.Green);
                            }
                            break;
                        }

                    case BralaVex.EDevice.Rp2:
                        {
                            this.m_HardwareDescription = this.m_Frammer.DeviceDescription;
                            break;
                        }

                    case BralaVex.EDevice.Tp1:
                        {
                            this.m_HardwareDescription = this.m_Frammer.DeviceDescription;
                            break;
                        }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// This releases the tray slot. Rp1 sends nothing and reports success. Error code 5 returns
        /// false at once, which makes Close skip the power-off.
        /// </summary>
        public bool KillCOM()
        {
            // Only a successful send, or an empty packet, sets this to true. A failure with error
            // code 5 returns false early, and any other failure also ends with false.
            bool linkOk = false;

            try 
            {
                int trys = MaxPortDataSendRetries;

                bool retry = false;

                do
                {
                    // Sent inside the loop, so each attempt blinks the LED red and then green.
                    TrayLedControl(BralaVex.ELedMode.BlinkRed);
                    DataPacket dataPacket = new DataPacket();
                    switch(DeviceType)
                    {
                        case BralaVex.EDevice.Rp2:
                            dataPacket.AddSend(BralaVex.ETrayCMD.ReleaseSlot);
                            dataPacket.AddSend(TraySlot);
                            dataPacket.ExpectedReturnCount = 2;
                            break;
                        case BralaVex.EDevice.Tp1:
                            dataPacket.AddSend(BralaVex.ETrayCMD.ReleaseSlot);
                            dataPacket.AddSend(TraySlot);
                            dataPacket.ExpectedReturnCount = 2;
                            break;
                        default:
                            break;
                    }

                    // An empty packet means the device has no slot to release (Rp1, memory and
                    // other types). That counts as success.
                    if (dataPacket.SendSize > 0)
                    {
                        if (!m_Frammer.SendData(dataPacket))
                        {
                            if (dataPacket.ErrorCode == 5)
                            {
                                return linkOk;
                            }
                        }
                        else
                        {
                            linkOk = true;
                        }
                    }
                    else
                    {
                     linkOk = true;
                    }

                    // retry is always set, so the loop body runs only once.
                    retry = true;

                    TrayLedControl(BralaVex.ELedMode.BlinkGreen);
                    if (retry)
                    {
                        break;
                    }
                } while (trys-- > 0 && !m_IsClosing);

            }
			catch (Exception)
			{
			}

			return linkOk;
		}
		
		/// <summary>
		/// Tries to unlock a linked sensor and returns the resulting m_IsSensorUnlocked. If the
		/// sensor is already unlocked, nothing is sent and only the LED is set to green. Exceptions
		/// are swallowed and leave the flag as it was.
		/// </summary>
		public bool UnlockSensor()
		{
            try
            {
                if (!m_IsSensorUnlocked)
                {
                    TrayLedControl(BralaVex.ELedMode.BlinkRed);

                    DataPacket dataPacket = new DataPacket();

                    // Rp1 keeps the extra 100 ms. Tray devices overwrite the delay with 500 ms.
                    dataPacket.ReceiveDelay += 100;

                    switch (DeviceType)
                    {
                        case BralaVex.EDevice.Rp1:
                            // Rp1 sends the text itself. The five expected bytes are the echoed
                            // "Write".
                            dataPacket.AddSend("Write");
                            dataPacket.ExpectedReturnCount = 5;
                            break;
                        case BralaVex.EDevice.Rp2:
                            dataPacket.AddSend(BralaVex.ETrayCMD.ReadSensorHeader);
                            dataPacket.AddSend(TraySlot);
                            dataPacket.ReceiveDelay = 500;
                            dataPacket.ExpectedReturnCount = 7;
                            break;
                        case BralaVex.EDevice.Tp1:
                            dataPacket.AddSend(BralaVex.ETrayCMD.ReadSensorHeader);
                            dataPacket.AddSend(TraySlot);
                            dataPacket.ReceiveDelay = 500;
                            dataPacket.ExpectedReturnCount = 7;
                            break;
                    }


                    bool linkOk = false;
                    linkOk = m_Frammer.SendData(dataPacket);

                    if (linkOk)
                    {
                        // The reply is matched as text. NUL bytes become '.', and on tray devices
                        // the first two characters (the slot header echo) are dropped before
                        // comparing with "Write".
                        String expected = "Write";
                        String actual = "";
                        // Worked example: a tray reply of seven bytes, two header bytes followed
                        // by W, r, i, t, e, becomes a seven-character string. After Substring(2)
                        // it equals "Write", so the sensor is marked unlocked.
                        for (int i = 0; i < dataPacket.RcvdSize; i++)
                        {
                            char ch = (char)dataPacket.m_RcvdData[i];
                            actual += (ch == 0 ? '.' : ch);
                        }

                        switch (DeviceType)
                        {
                            case BralaVex.EDevice.Rp2:
                                if (actual.Length > 2)
                                {
                                    actual = actual.Substring(2);
                                }
                                break;
                            case BralaVex.EDevice.Tp1:
                                if (actual.Length > 2)
                                {
                                    actual = actual.Substring(2);
                                }
                                break;
                            default:
                                break;
                        }

                        // Equals needs an exact match, so a reply with extra trailing characters
                        // leaves the sensor locked.
                        if (actual.Length != 0 && actual.Equals(expected))
                        {
                            m_IsSensorUnlocked = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }


            // The LED shows the outcome even when the sensor was already unlocked on entry.
            TrayLedControl(m_IsSensorUnlocked ? BralaVex.ELedMode.Green : BralaVex.ELedMode.Red);

			return m_IsSensorUnlocked;
		}

		/// <summary>
		/// Returns an empty string when there is no Sensor or when formatting throws.
		/// </summary>
		public String SensorTypeDescription() 
		{
            String sensorTypeDescription = "";

            try
            {
                if (m_Sensor != null)
                {
                    sensorTypeDescription = String.Format(CyneNo.ResString(103), m_Sensor.VoltageType, m_Sensor.SensorModel);
                }
            }
            catch (Exception)
            {
            }

			return sensorTypeDescription;
		}
		
		/// <summary>
		/// Reads the sensor's memory into the map for the given mode and then checks REQSWV against
		/// this build's version. The int codes line up with ELoadSensorMapReturn. With no Sensor
		/// the default 1 is returned and no LED command is sent.
		/// </summary>
		public int LoadSensorMap(BralaVex.EModes mode)
		{
			int result = 1;
			if (m_Sensor != null)
			{
				TrayLedControl(BralaVex.ELedMode.BlinkRed);

                try
                {
                    bool linkOk = m_Sensor.SensorToMap(mode);
                    if (linkOk)
                    {
                        // Better check the version - so the user knows not to clone this one...
                        String rawSwv = this.m_Sensor.SensorMap.RawValue(BralaVex.EMemoryID.REQSWV);
                        // An empty REQSWV is treated as version 0x14. Return codes: 0 is success,
                        // 1 means an exception or no sensor, 2 means the read failed, and 3 means
                        // the sensor needs newer PC software than this build.
                        byte sensorSoftwareVersion = (rawSwv.Length > 0 ? Convert.ToByte(rawSwv, 16) : (byte)0x14);
                        
                        // Worked example: with this build at 0x23, a REQSWV of "24" parses as 0x24
                        // and gives result 3, while "23" gives 0. A REQSWV that is not hex text
                        // makes Convert.ToByte throw, and the catch returns 1.
                        if(sensorSoftwareVersion > m_PCSoftwareVersionRunning)
                        {
                            result = 3;
                        }
                        else
                        {
                            result = 0; //success
                        }

                    }
                    else
                    {
                        result = 2;
                    }
                }
                catch
                {
                    result = 1;
                }
				TrayLedControl(BralaVex.ELedMode.BlinkGreen);
			}

			return result;
		}

		/// <summary>
		/// Writes the map back to the sensor in eCONFIG mode. Returns false when there is no
		/// Sensor. Exceptions from MapToSensor are not caught here.
		/// </summary>
		public bool SaveSensorConfiguration()
		{
			bool wasSaved = false;
            if (m_Sensor != null)
			{
				TrayLedControl(BralaVex.ELedMode.BlinkRed);
				wasSaved = m_Sensor.MapToSensor(BralaVex.EModes.eCONFIG);
				TrayLedControl(BralaVex.ELedMode.BlinkGreen);
			}

			return wasSaved;
		}

		/// <summary>
		/// Same as SaveSensorConfiguration, but the caller chooses the mode.
		/// </summary>
		public bool SaveSensorMap(BralaVex.EModes mode)
		{
			bool wasSaved = false;
			if (m_Sensor != null)
			{
				TrayLedControl(BralaVex.ELedMode.BlinkRed);
				wasSaved = m_Sensor.MapToSensor(mode);
				TrayLedControl(BralaVex.ELedMode.BlinkGreen);
			}

			return wasSaved;
		}

        /// <summary>
        /// For Rp2 and Tp1 the reply starts with two header bytes. That is why the Ack is read at
        /// offset additionalBytesToSkip, and the same offset pattern recurs in the single-command
        /// helpers below.
        /// </summary>
        public bool ConvertRangeToCounts()
        {
            bool wasCommandOk = false;
            // With no Sensor, or a sensor that lacks the command, this returns false before any
            // LED change.
            if(m_Sensor == null || !m_Sensor.CommandAvailable(BralaVex.ESensorCMD.ConvertRange2Counts))
            {
                return wasCommandOk;
            }

            TrayLedControl(BralaVex.ELedMode.BlinkRed);
            // Sensor types after G4 skip the command and report success.
            if (BralaVex.ESensorType.G4 < m_Sensor.ESensorType)
            {
                wasCommandOk = true;
            }
            else
            {
                short additionalBytesToSkip = 0;
                DataPacket dataPacket = new DataPacket();

                switch (DeviceType)
                {
                    case BralaVex.EDevice.Rp1:
                        {
                            additionalBytesToSkip = 0;
                            dataPacket.ExpectedReturnCount = 1;
                            break;
                        }

                    case BralaVex.EDevice.Rp2:
                        {
                            additionalBytesToSkip = 2;
                            dataPacket.ExpectedReturnCount = 3;
                            dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                            dataPacket.AddSend(TraySlot);
                            break;
                        }

                    case BralaVex.EDevice.Tp1:
                        {
                            additionalBytesToSkip = 2;
                            dataPacket.ExpectedReturnCount = 3;
                            dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                            dataPacket.AddSend(TraySlot);
                            break;
                        }
                }


                // The sensor command follows the optional slot header, so a tray packet holds the
                // header, the slot and then the command.
                dataPacket.AddSend(BralaVex.ESensorCMD.ConvertRange2Counts);


                bool linkOk = false;
                linkOk = m_Frammer.SendData(dataPacket);

                if (linkOk && dataPacket.RcvdSize >= dataPacket.ExpectedReturnCount)
                {
                    switch (DeviceType)
                    {
                        case BralaVex.EDevice.Rp1:
                            wasCommandOk = (((byte)BralaVex.ESensorCMD.Ack)
                                        == dataPacket.m_RcvdData[0 + additionalBytesToSkip]);
                            break;
                        case BralaVex.EDevice.Rp2:
                            wasCommandOk = (((byte)BralaVex.ESensorCMD.Ack)
                                        == dataPacket.m_RcvdData[0 + additionalBytesToSkip]);
                            break;
                        case BralaVex.EDevice.Tp1:
                            wasCommandOk = (((byte)BralaVex.ESensorCMD.Ack)
                                        == dataPacket.m_RcvdData[0 + additionalBytesToSkip]);
                            break;
                    }
                }
            }

            TrayLedControl(BralaVex.ELedMode.BlinkGreen);

            return wasCommandOk;
        }

        /// <summary>
        /// This commits the map to EEPROM. Where FlashQuery exists, it waits for the sensor to
        /// reappear unlocked and then asks whether the commit finished. Otherwise, getting back the
        /// expected byte count counts as success.
        /// </summary>
        public bool Flash()
        {
            // Steps in order: block auto power-down, send the commit, wait for the sensor to come
            // back, query the result, allow power-down again, then back up the map.
            TrayLedControl(BralaVex.ELedMode.BlinkRed);

            bool flashedOk = false;
            short additionalBytesToSkip = 0;

            DataPacket dataPacket = new DataPacket();

            switch (DeviceType)
            {
                case BralaVex.EDevice.Rp1:
                    {
                        additionalBytesToSkip = 0;
                        // The commit itself expects no reply. The outcome comes from FlashQuery
                        // later, or from the branch below when that command does not exist.
                        dataPacket.ExpectedReturnCount = 0;
                        break;
                    }

                case BralaVex.EDevice.Rp2:
                    {
                        additionalBytesToSkip = 2;
                        dataPacket.ExpectedReturnCount = 0;
                        dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                        dataPacket.AddSend(TraySlot);
                        break;
                    }

                case BralaVex.EDevice.Tp1:
                    {
                        additionalBytesToSkip = 2;
                        dataPacket.ExpectedReturnCount = 0;
                        dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                        dataPacket.AddSend(TraySlot);
                        break;
                    }
            }

            dataPacket.AddSend(BralaVex.ESensorCMD.CommitToEEProm);
            // The commit gets 200 ms more receive time than a default packet.
            dataPacket.ReceiveDelay += 200;


            bool linkOk = false;
            // Auto power-down is suppressed during the commit, because the sensor drops its link
            // while it writes and the polling would otherwise power the slot off.
            this.m_OkayToPowerDown = false;

            linkOk = m_Frammer.SendData(dataPacket);

            if (linkOk)
            {
                // Flash needs a Sensor in place, because m_Sensor is read here without a null
                // check.
                if (m_Sensor.CommandAvailable(BralaVex.ESensorCMD.FlashQuery))
                {
                    try
                    {
                        // The loop ends when the sensor unlocks, the port closes, the timer is
                        // disposed or, for a sensor taken out, after 30 seconds, as SendSingle waits.
                        long start = DateTime.Now.Ticks;
                        do
                        {
                            // Called directly while the timer may also fire. CheckLink's guard
                            // makes whichever call comes second return at once, and
                            // m_OkayToPowerDown stays false, so the Sensor survives the link drop
                            // during the write.
                            CheckLink();
                            Application.DoEvents();
                            Thread.Sleep(100);
                        } while (!this.m_IsSensorUnlocked && !this.m_IsClosing && DateTime.Now.Ticks - start <= 10000000L * 30);
                    }
                    catch (ObjectDisposedException)
                    {
                        // A disposed object ends the wait and counts as still locked, so no
                        // FlashQuery is sent and the flash reports failure.
                        this.m_IsSensorUnlocked = false;
                    }

                    if (this.m_IsSensorUnlocked)
                    {
                        dataPacket.Clear();

                        switch (DeviceType)
                        {
                            case BralaVex.EDevice.Rp1:
                                {
                                    additionalBytesToSkip = 0;
                                    dataPacket.ExpectedReturnCount = 1;
                                    break;
                                }

                            case BralaVex.EDevice.Rp2:
                                {
                                    additionalBytesToSkip = 2;
                                    dataPacket.ExpectedReturnCount = 3;
                                    dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                                    dataPacket.AddSend(TraySlot);
                                    break;
                                }

                            case BralaVex.EDevice.Tp1:
                                {
                                    additionalBytesToSkip = 2;
                                    dataPacket.ExpectedReturnCount = 3;
                                    dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                                    dataPacket.AddSend(TraySlot);
                                    break;
                                }
                        }

                        dataPacket.AddSend(BralaVex.ESensorCMD.FlashQuery);

                        // Wait for the commit to complete
                        linkOk = m_Frammer.SendData(dataPacket);
                        if (linkOk && dataPacket.RcvdSize >= dataPacket.ExpectedReturnCount)
                        {
                            if (((byte)BralaVex.ESensorCMD.Ack) == dataPacket.m_RcvdData[0 + additionalBytesToSkip])
                            {
                                flashedOk = true;
                            }
                        }
                    }
                }
                else
                {
                    // ExpectedReturnCount is 0 here, so any successful send passes this test.
                    // Without FlashQuery, a commit that was sent counts as flashed.
                    if (dataPacket.RcvdSize >= dataPacket.ExpectedReturnCount)
                    {
                        flashedOk = true;
                    }
                }
            }

            // Restored once the commit and any wait are over, whether or not the flash succeeded,
            // so polling can power the slot down again.
            this.m_OkayToPowerDown = true;

            TrayLedControl(BralaVex.ELedMode.BlinkGreen);

            // The backup is taken only after a confirmed commit, so it mirrors what the sensor
            // holds.
            if (flashedOk && m_Sensor != null)
            {
                m_Sensor.SensorMap.MemoryBackup();
            }

            return flashedOk;
        }

		/// <summary>
		/// Both ports must already hold a Sensor. Every reason for a mismatch is collected in
		/// m_IncompatibilityText, and the sensors are compatible only when that list is empty.
		/// </summary>
		private bool SensorsAreCompatable(SensorPort sourcePortData)
		{
            String strValue = "";
			bool match = false;
			// Cleared first, so IncompatibilityText only ever holds the reasons from the latest
			// check.
			m_IncompatibilityText.Clear();

			// A voltage mismatch skips all matrix and flag tests. The model and dimension checks
			// below still run, so several reasons can be listed together.
			if (sourcePortData.m_Sensor.SensorVoltageType != this.m_Sensor.SensorVoltageType)
			{
                m_IncompatibilityText.Add(CyneNo.ResString(500));
			}
			else
			{
				BriroMex.SensorMap sourceMap = sourcePortData.m_Sensor.SensorMap;
				BriroMex.SensorMap detMap = this.m_Sensor.SensorMap;

                // Whether a test matrix exists is read from the destination map only.
                strValue = detMap.RawValue(BralaVex.EMemoryID.PRGMATRIX11);
				// An empty raw value reads as false here and in the flag reads below.
				bool hasTestMatrix = (strValue.Length > 0 ? Convert.ToBoolean(strValue) : false);
				if (hasTestMatrix)
				{
					strValue = sourceMap.RawValue(BralaVex.EMemoryID.PRGMATRIX18);
					bool srcHasClampable = (strValue.Length > 0 ? Convert.ToBoolean(strValue) : false);

					strValue = detMap.RawValue(BralaVex.EMemoryID.PRGMATRIX18);
					bool detHasClampable = (strValue.Length > 0 ? Convert.ToBoolean(strValue) : false);

					// Only the case where the source has the clampable feature and the destination
					// lacks it is rejected. A clampable destination with a non-clampable source
					// passes.
					if (srcHasClampable && !detHasClampable)
					{
                        m_IncompatibilityText.Add(CyneNo.ResString(501));
					}
				
					// The per-item tests run only for DC sensors. AC sensors get only the clamp
					// check in this block.
					if (BralaVex.EVoltageType.DC == m_Sensor.SensorVoltageType)
					{
						#region FlagTests
						// Items come from the destination's config list. Each one looks up its
						// matrix entry by program matrix id, and items with no entry are skipped.
						foreach (BriroMex.ConfigItem item in detMap.ConfigList)
						{
							BriroMex.CloneTestMatrixItem destTestMatrixItem = detMap.CloneMatrixItem(item.ProgramMatrixId);
							if (destTestMatrixItem != null)
							{
								bool srcTestFlag;
								bool destTestFlag;
								switch(destTestMatrixItem.TestType)
								{
									case BralaVex.ETestType.Flag:
										{
											strValue = sourceMap.RawValue(destTestMatrixItem.MemoryId);
											srcTestFlag = (strValue.Length > 0 ? Convert.ToBoolean(strValue) : false);
											strValue = detMap.RawValue(destTestMatrixItem.MemoryId);
											destTestFlag = (strValue.Length > 0 ? Convert.ToBoolean(strValue) : false);
											break;
										}

									default:
										{
											// Non-flag tests count as present on both sides, so
											// they go on to the value comparison.
											srcTestFlag = destTestFlag = true;
											break;
										}
								}

								// Worked example: source flag true with destination flag false
								// goes to the else branch and is reported. Source false with
								// destination true passes silently. Both true goes on to the value
								// comparison.
								if (srcTestFlag == destTestFlag)
								{
									if (destTestFlag)
									{
										switch(destTestMatrixItem.TestType)
										{
                                            case BralaVex.ETestType.Flag:
                                                {
                                                    strValue = detMap.RawValue(destTestMatrixItem.MemoryId);
                                                    match = (strValue.Length > 0 ? Convert.ToBoolean(strValue) : false);
                                                    if (!match)
                                                    {
                                                        foreach (BralaVex.EMemoryID memoryId in destTestMatrixItem.MemoryIdList)
                                                        {
                                                            String detMemoryValue = sourceMap.RawValue(memoryId);
                                                            String detMemoryValueDest = detMap.RawValue(memoryId);
                                                            if (detMemoryValue != detMemoryValueDest)
                                                            {
                                                                m_IncompatibilityText.Add(item.Description);
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    break;
                                                }

                                            case BralaVex.ETestType.LE:
                                                {
                                                    String srcValue = sourceMap.RawValue(destTestMatrixItem.MemoryId);
                                                    // LE compares the value at the source's own memory
                                                    // id with the first id in the destination's list. A
                                                    // source value larger than the destination value is
                                                    // incompatible, so 12 against 10 is reported and 10
                                                    // against 12 passes.
                                                    String destValue = detMap.RawValue(destTestMatrixItem.MemoryIdList[0]);
                                                    // Compared as numbers; an empty raw value (an
                                                    // item the map does not hold) counts as 0.
                                                    int compareResult = (srcValue.Length > 0 ? Convert.ToDecimal(srcValue) : 0).CompareTo(destValue.Length > 0 ? Convert.ToDecimal(destValue) : 0);
                                                    if (compareResult > 0)
                                                    {
                                                        m_IncompatibilityText.Add(item.Description);
                                                    }
                                                    break;
                                                }
										}
									}
								}
                                else if(srcTestFlag != destTestFlag && !destTestFlag )
								{
									m_IncompatibilityText.Add(item.Description);
								}
							}
						}
						#endregion

					}
				}
				else
				{
                    m_IncompatibilityText.Add(CyneNo.ResString(502));
				}
			}

			// Checked apart from the voltage block, so a model mismatch is reported even when the
			// voltages also differ.
			if (sourcePortData.m_Sensor.SensorModelType != this.m_Sensor.SensorModelType)
			{
                m_IncompatibilityText.Add(String.Format(CyneNo.ResString(503),
                    sourcePortData.m_Sensor.SensorModel,
                    this.m_Sensor.SensorModel));
			}

            SensorDimensions sourceDimensions = sourcePortData.m_Sensor.Dimensions;
            SensorDimensions destinationDimensions = this.m_Sensor.Dimensions;
            // If either side has no dimensions, the package and dimension checks are skipped.
            if (null != sourceDimensions && null != destinationDimensions)
            {
                // A source package of type 'R' is always rejected, whatever the destination
                // dimensions are.
                if ('R' == sourceDimensions.PackageType)
                {
                    m_IncompatibilityText.Add(CyneNo.ResString(531));
                }
                else if (!sourceDimensions.Equals(destinationDimensions))
                {
                    m_IncompatibilityText.Add(CyneNo.ResString(530));
                }
            }
            // The return value depends only on whether the list is empty. The match variable plays
            // no part in it.
            return 0 == m_IncompatibilityText.Count;
		}

		/// <summary>
		/// Writes go into the destination map only. Nothing reaches the sensor until Clone calls
		/// MapToSensor. Items that are invalid for the mode, read-only on the destination, or gated
		/// off by a flag are skipped.
		/// </summary>
		private void CloneData(SensorPort sourcePortData)
		{
            // The mode is whatever the source map was last read with. eFULLRDWR relaxes the mode
            // and destination read-write checks below.
            BralaVex.EModes mode = sourcePortData.Sensor.SensorMap.MemoryMode;

			// Progress runs from 0 up to the number of source config items. A cancel before the
			// first item returns without touching the map.
			int totalSteps = sourcePortData.m_Sensor.SensorMap.ConfigList.Count;
			int currentStep = 0;

			bool cancel = this.ProgressChange(0, currentStep, totalSteps);
			if (cancel)
			{
				return;
			}

			try
			{
				this.StatusTextChange(CyneNo.ResString(104));
				foreach (ConfigItem configItem in sourcePortData.m_Sensor.SensorMap.ConfigList)
				{
					BralaVex.EMemoryID memoryId = configItem.MemoryId;
					// Each item's log line starts with the memory id right-aligned in 25
					// characters, followed by the Read and Write values appended below.
					StringBuilder sb = new StringBuilder(String.Format("{0,25} ", memoryId.ToString()));

					// currentStep++ passes the value before the increment, so the first item
					// reports progress 0 of the total.
					cancel = this.ProgressChange(0, currentStep++, totalSteps);
					if (cancel)
					{
						break;
					}

                    // Worked example: in eCLONE mode, an item whose ValidMode(eCLONE, true) is
                    // false is skipped. In eFULLRDWR every source item goes on to the checks
                    // below.
                    if (BralaVex.EModes.eFULLRDWR == mode || configItem.ValidMode(mode, true))
					{
						string val;
						if (sourcePortData.m_Sensor.SensorMap.ValidEMemoryIdData(memoryId))
						{
							// The logged "Read" value is the destination's current value, not the
							// source value.
							val = this.m_Sensor.SensorMap.RawValue(memoryId);
							sb.Append(" Read:" + val);

							// The matching destination item is found by a linear search on memory
							// id. Every exit below breaks out of this search, so at most one
							// destination item is written for each source item.
							foreach (ConfigItem destConfigItem in this.m_Sensor.SensorMap.ConfigList)
							{
								if (memoryId == destConfigItem.MemoryId)
								{
									if ((mode != BralaVex.EModes.eFULLRDWR && !destConfigItem.ValidMode(mode))
										|| !sourcePortData.m_Sensor.SensorMap.ReadWrite(memoryId, BralaVex.EReadWrite.eReadOnly)
										|| (mode != BralaVex.EModes.eFULLRDWR && !this.m_Sensor.SensorMap.ReadWrite(memoryId, BralaVex.EReadWrite.eReadWrite)))
									{
										break;
									}
									
									bool doWrite = true;
									BriroMex.CloneTestMatrixItem testMatrixItem = this.m_Sensor.SensorMap.CloneMatrixItem(destConfigItem.ProgramMatrixId);
									// A flag-type matrix entry makes the write depend on the
									// destination's current flag. A feature that is off on the
									// destination keeps its old value.
									if (testMatrixItem != null && testMatrixItem.TestType == BralaVex.ETestType.Flag)
									{
										String rawData = this.m_Sensor.SensorMap.RawValue(testMatrixItem.MemoryId);
										doWrite = (rawData.Length > 0 ? Convert.ToBoolean(rawData) : false);
									}

									if (!doWrite)
									{
										break;
									}
									
									try
									{
										val = sourcePortData.m_Sensor.SensorMap.RawValue(memoryId);
										// A write that throws is skipped silently, and the
										// destination keeps its previous value.
										this.m_Sensor.SensorMap.Value(memoryId, val);

										sb.Append(" Write:" + val);
									}
									catch (Exception)
									{
									}

									break;
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}

			// Progress is reported as 0/0/0 to tell listeners the operation has ended.
			this.ProgressChange(0, 0, 0);
		}

        /// <summary>
        /// True from the first call to Close onward.
        /// </summary>
        public bool IsClosing
        {
            get { return m_IsClosing; }
        }

        /// <summary>
        /// Copies the source sensor's map into this port's sensor and programs it. The steps are:
        /// read the destination, check compatibility, copy values, optionally assign a serial,
        /// write the map, then either run the manufacturing steps or convert range and flash. A
        /// source port that is not null must hold a Sensor. The result stays Unknown when the
        /// manufacturing path ends with no final step, for example for a sensor type not listed in
        /// the switch.
        /// </summary>
        public CloneErrorCodes Clone(SensorPort sourcePortData, CloneOptions options)
		{
			CloneErrorCodes result = CloneErrorCodes.Unknown;
			if (sourcePortData == null)
			{
				return CloneErrorCodes.SourcePortNull;
			}

			TrayLedControl(BralaVex.ELedMode.BlinkRed);
			try
			{
				StatusTextChange(CyneNo.ResString(105));
                BralaVex.EModes cloningMode = BralaVex.EModes.eCLONE;
                if (BralaVex.EModes.eFULLRDWR == sourcePortData.Sensor.SensorMap.MemoryMode)
                {
                    cloningMode = BralaVex.EModes.eFULLRDWR;
                }

                // The override skips both the read of the destination and the compatibility check.
                // In that case the serial number comes from whatever the map already holds.
                if (options.CompatabilityOverride
					|| this.m_Sensor.SensorToMap(cloningMode))
				{
                    // Read before CloneData, so it holds the destination's own serial and not the
                    // copied one.
                    int destSerial = Convert.ToInt32(this.m_Sensor.SensorMap.Value(BralaVex.EMemoryID.SERIALNUMBER));
					if (options.CompatabilityOverride
						|| this.SensorsAreCompatable(sourcePortData))
					{
						CloneData(sourcePortData);

                        StatusTextChange(CyneNo.ResString(106));

                        // Super user codes
                        if (options.SuperUser)
                        {
                            if (0 != options.SerialNumber)
                            {
                                // A new serial number is assigned only when the destination's
                                // serial is 0 or an int limit. The caller's counter is incremented
                                // first, so the value written is SerialNumber + 1.
                                if (int.MaxValue == destSerial || int.MinValue == destSerial || 0 == destSerial)
                                {
                                    // Worked example: with SerialNumber 1000 and a destination
                                    // serial of 0, the counter becomes 1001 and "1001" is written
                                    // to the map. CloneOptions is a class, so the caller's object
                                    // keeps 1001 for the next clone.
                                    options.SerialNumber++;
                                    this.m_Sensor.SensorMap.Value(BralaVex.EMemoryID.SERIALNUMBER, options.SerialNumber.ToString());
                                }
                            }
                        }

                        // Everything copied so far lives only in the map. This call sends it to
                        // the sensor, and the map must reach the sensor before any range
                        // conversion or flash.
                        if (this.m_Sensor.MapToSensor(cloningMode))
						{
							if (options.MFGProcedure)
							{
								switch (this.m_Sensor.ESensorType)
								{
									#region G5 code
									case BralaVex.ESensorType.G5:
										{
											#region Set maximum range
											if (this.m_Sensor.SensorMap.CommandAvailable(this.m_Sensor.SensorVoltageType, BralaVex.ESensorCMD.SetMaximumRange)
												&& this.m_Sensor.SensorMap.CommandAvailable(this.m_Sensor.SensorVoltageType, BralaVex.ESensorCMD.SetMaximumRange))
											{
												// The max-range result is not checked, so a failure
												// here does not change the clone result.
												ConfigureMaxRange();
											}
											#endregion

											#region Save Factory defaults
                                            if (!this.m_Sensor.SensorMap.CommandAvailable(this.m_Sensor.SensorVoltageType, BralaVex.ESensorCMD.SaveFactoryDefaultsAfterComms))
											{
												break;
											}

                                            // 0xa0 is also accepted as a good reply to the
                                            // save-defaults command.
                                            if (0 != this.SendSingle(BralaVex.ESensorCMD.SaveFactoryDefaultsAfterComms, 0xa0, false))
											{
												result = CloneErrorCodes.ErrorSaveFactoryDefaults;
												break;
											}

											result = CloneErrorCodes.Success;
											#endregion
											break;
										}
									#endregion
									case BralaVex.ESensorType.G1:
									case BralaVex.ESensorType.G2:
									case BralaVex.ESensorType.G3:
									case BralaVex.ESensorType.G4:
										{
                                            if (!this.m_Sensor.SensorMap.CommandAvailable(this.m_Sensor.SensorVoltageType, BralaVex.ESensorCMD.ConvertRange2Counts))
											{
												break;
											}

											// On the manufacturing path a failed conversion stops
											// with its own error code, unlike the other path
											// below, which still goes on to flash.
											if (!ConvertRangeToCounts())
											{
                                                String msg = CyneNo.ResString(505);
                                                StatusTextChange(msg);
												result = CloneErrorCodes.ErrorConverRangeToCounts;
												break;
											}

											result = CloneErrorCodes.Success;
											break;
										}
									// Other sensor types leave the result at Unknown.
									default:
										break;
								}
							}
							else
							{
								// A failed range conversion is reported but does not stop the
								// flash. A successful flash then overwrites the result with
								// Success.
								if (!ConvertRangeToCounts())
								{
                                    String msg = CyneNo.ResString(505);
                                    StatusTextChange(msg);
									result = CloneErrorCodes.ErrorConverRangeToCounts;
								}
								
								StatusTextChange(CyneNo.ResString(107));
								if (!Flash())
								{
                                    String strValue = CyneNo.ResString(504);
                                    StatusTextChange(strValue);
									result = CloneErrorCodes.ErrorFlashSensor;
								}
								else
								{
									result = CloneErrorCodes.Success;
								}
							}
						}
						else
						{
							result = CloneErrorCodes.ErrorWritingSensor;
                            String strValue = CyneNo.ResString(506);
                            StatusTextChange(strValue);
						}
					}
					else
					{
						result = CloneErrorCodes.IncompatibleSensorData;
					}
				}
				else
				{
					result = CloneErrorCodes.ErrorReadingSensor;
				}
			}
			catch (NullReferenceException nre)
			{
				// A null reference while the destination has no Sensor is reported as status text,
				// and the method returns the result it had so far. Any other null reference is
				// rethrown after the finally block runs.
				if(this.m_Sensor == null)
				{
                    String strValue = CyneNo.ResString(507);
					StatusTextChange(strValue);
				}
				else
				{
					throw nre;
				}
			}
			finally
			{
				// Always signals the end of progress, even when an exception is rethrown.
				ProgressChange(0, 0, 0);
			}

			TrayLedControl(BralaVex.ELedMode.BlinkGreen);
			return result;
		}


        /// <summary>
        /// Needs a Sensor, because Dump and SerializeSensor are called on m_Sensor directly. It
        /// returns what SerializeSensor reports, and false if that throws.
        /// </summary>
        public bool ExportToFile(String fileName)
        {
            bool ok = false;
            m_Sensor.Dump("ExportToFile:" + fileName);

            try
            {
                ok = m_Sensor.SerializeSensor(fileName);
            }
            catch (Exception)
            {
            }
            finally
            {
                // A failed export deletes any partial file, so a half-written settings file is
                // never left behind.
                if (!ok)
                {
                    try
                    {
                        FileInfo f = new FileInfo(fileName);
                        if (f.Exists)
                        {
                            f.Delete();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return ok;
        }

		/// <summary>
		/// Splits on ':' only. An empty input gives a list holding one empty string.
		/// </summary>
		ArrayList ArrayFromString(String strData)
		{
			ArrayList stringArray = new ArrayList();

			foreach (String s in strData.Split(':'))
			{
				stringArray.Add(s);
			}

			return stringArray;
		}

        /// <summary>
        /// The IPX text is matched on phrases, not parsed. The first matching phrase in each group
        /// wins, and a group with no match leaves its flags unset. The Sensor created here has no
        /// port and replaces any current one.
        /// </summary>
        public bool ImportIPXEEProm(String eeProm, String voltageType)
        {
            ArrayList stringArray = ArrayFromString(eeProm);
            SensorPort sensorPort = null;

            // The sensor type is always G2 and the model None. Only the voltage comes from the
            // caller.
            BralaVex.ESensorType sensorType = BralaVex.ESensorType.G2;
            BralaVex.EModelType sensorModel = BralaVex.EModelType.None;
            BralaVex.EVoltageType sensorVoltage = BralaVex.EVoltageType.None;
            // Any text other than exactly "DC" or "AC" leaves the voltage as None. "Factory
            // Default" then matches no case and the count-buffer value stays 0.
            switch (voltageType)
            {
                case "DC":
                    sensorVoltage = BralaVex.EVoltageType.DC;
                    break;
                case "AC":
                    sensorVoltage = BralaVex.EVoltageType.AC;
                    break;
            }

            // The same default that LoadSensorMap uses for an empty REQSWV.
            byte pcSoftwareVersion = 0x14;
            m_Sensor = new BriroMex.Sensor(sensorPort, sensorType, sensorModel, sensorVoltage, pcSoftwareVersion, m_ProgrammerSerialNumber);

            // Phrase order matters: text containing both the NPN and the PNP phrase is treated as
            // NPN. "Auto Config" sets only TYPEFLAG1RST6 and leaves TYPEFLAG1RST2 unchanged.
            if (eeProm.IndexOf("NPN/Sinking") != -1)
            {
                this.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST6, false);
                this.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST2, true);
            }
            else if (eeProm.IndexOf("PNP/Sourcing") != -1)
            {
                this.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST6, false);
                this.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST2, false);
            }
            else if (eeProm.IndexOf("Auto Config") != -1)
            {
                this.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST6, true);
            }

            byte cbtItemValue = 0;
            // Without a recognized buffer phrase the count-buffer value is 0. "Factory Default"
            // picks 3 for AC and 0 for DC.
            if (eeProm.IndexOf("Factory Default") != -1)
            {
                switch(sensorVoltage)
                {
                    case BralaVex.EVoltageType.AC:
                        cbtItemValue = 3;
                        break;

                    case BralaVex.EVoltageType.DC:
                        cbtItemValue = 0;
                        break;               
                }
            }
            else if (eeProm.IndexOf("Side By Side") != -1)
            {
                cbtItemValue = 1;
            }
            else if (eeProm.IndexOf("High Noise Immunity") != -1)
            {
                cbtItemValue = 7;
            }
            // Written even when no phrase matched, so the map always gets a count-buffer value.
            this.SensorMap.Value(BralaVex.EMemoryID.COUNTBUFFERMASKRST, cbtItemValue);

            if (eeProm.IndexOf("Normally Open") != -1)
            {
                this.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST0, true);
            }
            else if (eeProm.IndexOf("Normally Closed") != -1)
            {
                this.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST0, false);
            }

            // Always returns true. Text with no known phrase still imports, using the defaults.
            return true;
        }

        /// <summary>
        /// The setter replaces the Sensor without moving event handlers, and it does not dispose
        /// the old one.
        /// </summary>
        public BriroMex.Sensor Sensor
        {
            get { return m_Sensor; }
            set { m_Sensor = value; }
        }

		/// <summary>
		/// Joins all lines without separators before splitting, so a field may span several lines
		/// of the file. Worked example: a file holding "Name = text = DC" gives Description "Name",
		/// eeProm "text" and voltage "DC". Any error, including a missing file, makes it return
		/// false.
		/// </summary>
		private bool ImportFromIpxFile(String Filename)
		{
			bool result = false;

			try
			{
				StringBuilder sb = new StringBuilder("");

				using (StreamReader sr = new StreamReader(Filename))
				{
					String line;

					while ((line = sr.ReadLine()) != null)
					{
						sb.Append(line);
					}

                    // Line breaks are already gone after ReadLine, so this call changes nothing.
                    sb.Replace("\n", "").ToString();
                    String data = sb.ToString();
					// The file must hold at least three '=' separated fields: description, EEPROM
					// text and voltage type. Fewer fields throw, and the import returns false.
					String[] parts = data.Split('=');
					// Description is set before the import runs, so it keeps the new value even if
					// ImportIPXEEProm throws.
					Description = parts[0].Trim();
                    String eeProm = parts[1].Trim();
                    String voltageType = parts[2].Trim();
                    result = this.ImportIPXEEProm(eeProm, voltageType);
				}
			}
			catch (Exception)
			{
			}

			return result;
		}

		/// <summary>
		/// Reads the whole file into a byte array and deserializes from that copy, so the file is
		/// closed before deserializing starts. FileMode.Open needs the file to exist, and a missing
		/// file makes the method return false.
		/// </summary>
		private bool ImportFromIpx2File(String Filename)
		{
			bool result = false;

			MemoryStream ms = null;
			Stream stream = null;
			try
			{
				stream = new FileStream(Filename, System.IO.FileMode.Open);
				byte[] buffer = new byte[stream.Length];
				stream.Read(buffer, 0, (int)stream.Length);
				stream.Close();

				ms = new MemoryStream(buffer);

                // The deserialized sensor is not tied to any port and replaces the current one,
                // even if deserializing fails.
                m_Sensor = new BriroMex.Sensor((BriroMexPort.SensorPort)(null), 0u);
                // Sensor here is the property, which now returns the Sensor just created.
                result = Sensor.DeserializeSensor(ms);
			}
			catch (Exception)
			{
			}

			return result;
        }

        /// <summary>
        /// The extension test runs on the lowercased name, so ".IPX2" and ".Ipx" are accepted too.
        /// </summary>
        public bool ImportFromFile(String fileName)
        {
            bool ok = false;
            // Only .ipx2 and .ipx extensions are recognized. Any other file returns false.
            if (fileName.ToLower(CultureInfo.CurrentCulture).EndsWith(".ipx2"))
            {
                ok = ImportFromIpx2File(fileName) ;
            }
            else if (fileName.ToLower(CultureInfo.CurrentCulture).EndsWith(".ipx"))
            {
                ok = ImportFromIpxFile(fileName);
            }

            return ok;
        }

        public String CloneException
        {
            get { return m_CloneException; }
        }

        /// <summary>
        /// This takes over link polling and polls the slot every second until the sensor is removed
        /// or the port closes. Afterwards normal polling resumes. It returns false if the port
        /// closed while the sensor was still linked.
        /// </summary>
        public bool WaitForBrokenLink()
        {
            // Waits for any running CheckLink to finish before taking over, pumping UI messages
            // every 10 ms. Closing the port ends this wait too.
            while (this.m_CheckingLink && !m_IsClosing)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }

            this.LinkChecking = false;
            // The flag is claimed so that timer-driven CheckLink calls return at once while this
            // loop owns the frammer.
            m_CheckingLink = true;

            bool linkBroke = false;
            byte returnedByte = 0xff;
            DataPacket dataPacket = new DataPacket();
            try
            {
                // If the sensor is already unlinked on entry, the loop never runs and the method
                // returns true.
                while (m_IsSensorLinked && !m_IsClosing)
                {
                    dataPacket.Clear();
   
                    switch (DeviceType)
                    {
                        case BralaVex.EDevice.Rp1:
                            dataPacket.AddSend(BralaVex.ESensorCMD.ReadStatusByteMaster);
                            dataPacket.ExpectedReturnCount = 1;
                            break;
                        case BralaVex.EDevice.Rp2:
                            dataPacket.AddSend(BralaVex.ETrayCMD.QueryStatus);
                            dataPacket.AddSend(TraySlot);
                            dataPacket.ExpectedReturnCount = 4;
                            break;
                        case BralaVex.EDevice.Tp1:
                            dataPacket.AddSend(BralaVex.ETrayCMD.QueryStatus);
                            dataPacket.AddSend(TraySlot);
                            dataPacket.ExpectedReturnCount = 4;
                            break;
                    }

                    bool linkOk = false;
                    linkOk = m_Frammer.SendData(dataPacket);

                    if (linkOk)
                    {
                        if (dataPacket.RcvdSize >= dataPacket.ExpectedReturnCount)
                        {                           
                            switch (DeviceType)
                            {
                                case BralaVex.EDevice.Rp1:
                                    returnedByte = dataPacket.m_RcvdData[0];
                                    m_IsSensorLinked = ((returnedByte == (byte)BralaVex.ESensorCMD.Primary_Hardware_Linked)
                                                        || (returnedByte == (byte)BralaVex.ESensorCMD.Primary_Hardware_Linked_and_sensor_Unlocked));
                                    break;

                                case BralaVex.EDevice.Rp2:
                                    // On trays the sensor-present flag is bit 7 of reply byte 2,
                                    // the same bit CheckLink reads for Tp1.
                                    m_IsSensorLinked = ((dataPacket.m_RcvdData[2] & 0x80) == 0x80);
                                    break;

                                case BralaVex.EDevice.Tp1:
                                    m_IsSensorLinked = ((dataPacket.m_RcvdData[2] & 0x80) == 0x80);
                                    break;
                            }

                            if (m_IsSensorLinked)
                            {
                                // A present sensor is polled once a second. An absent one ends the
                                // loop at the next test.
                                Thread.Sleep(1000);
                            }                           
                        }
                    }
                    else if (2 == dataPacket.ErrorCode || 3 == dataPacket.ErrorCode)
                    {
                        m_IsSensorLinked = false;      
                    }
                }

                // linkBroke is false only when the loop ended because the port closed while the
                // sensor was still linked.
                linkBroke = !m_IsSensorLinked;
            }
            catch
            {
                // An exception counts as removal. linkBroke still stays false, because the
                // assignment above was skipped.
                m_IsSensorLinked = false;
            }

            if (!m_IsSensorLinked)
            {
                m_IsSensorUnlocked = false;
            }

            // Polling is handed back to the timer in every case, including the exception path.
            this.LinkChecking = true;

            m_CheckingLink = false;

            return linkBroke;
        }

        /// <summary>
        /// Null when the port holds no Sensor.
        /// </summary>
        public BriroMex.SensorMap SensorMap
        {
            get 
            {
                if (m_Sensor != null)
                {
                    return m_Sensor.SensorMap;
                }

                return null;
            }
        }

        /// <summary>
        /// Succeeds only if the sensor echoes SetMaximumRange back.
        /// </summary>
        public bool ConfigureMaxRange()
        {
            bool wasOk = false;
            BralaVex.ESensorCMD cmd = BralaVex.ESensorCMD.SetMaximumRange;
            wasOk = SendSingleEcho(cmd);

            return wasOk;
        }

        /// <summary>
        /// Succeeds only if the sensor echoes TeachAuto back.
        /// </summary>
        public bool ConfigureAuto()
        {
            bool wasOk = false;
            BralaVex.ESensorCMD cmd = BralaVex.ESensorCMD.TeachAuto;
            wasOk = SendSingleEcho(cmd);

            return wasOk;
        }

        /// <summary>
        /// Channel 1 or 2 picks the command, with or without auto hysteresis. Any other channel
        /// sends ESensorCMD.None, and the sensor must then echo that back.
        /// </summary>
        public bool SetOperatePoint(int channel, bool WithAutoHysteresis)
        {
            bool wasOk = false;
            BralaVex.ESensorCMD cmd = BralaVex.ESensorCMD.None;
            switch (channel)
            {
                case 1: cmd = WithAutoHysteresis ? BralaVex.ESensorCMD.SetOperateWH1 : BralaVex.ESensorCMD.SetOperate1;
                    break;
                case 2: cmd = WithAutoHysteresis ? BralaVex.ESensorCMD.SetOperateWH2 : BralaVex.ESensorCMD.SetOperate2;
                    break;
                default:
                    break;
            }
            wasOk = SendSingleEcho(cmd);
            return wasOk;
        }

        /// <summary>
        /// Channel 1 or 2 picks the command. Any other channel sends ESensorCMD.None.
        /// </summary>
        public bool SetReleasePoint(int channel)
        {
            bool wasOk = false;
            BralaVex.ESensorCMD cmd = BralaVex.ESensorCMD.None;
            switch (channel)
            {
                case 1: cmd = BralaVex.ESensorCMD.SetRelease1;
                    break;
                case 2: cmd = BralaVex.ESensorCMD.SetRelease2;
                    break;
                default:
                    break;
            }
            wasOk = SendSingleEcho(cmd);
            return wasOk;
        }

        /// <summary>
        /// The reply must echo the command byte. Rp2 and Tp1 send it behind the slot header, and
        /// the echo follows the two header bytes.
        /// </summary>
        private bool SendSingleEcho(BralaVex.ESensorCMD eSensorCmd)
        {
            bool wasOk = false;
            short additionalBytesToSkip = 0;

            DataPacket dataPacket = new DataPacket();

            switch (DeviceType)
            {
                case BralaVex.EDevice.Rp1:
                    {
                        additionalBytesToSkip = 0;
                        dataPacket.ExpectedReturnCount = 1;
                        break;
                    }

                case BralaVex.EDevice.Rp2:
                    {
                        additionalBytesToSkip = 2;
                        dataPacket.ExpectedReturnCount = 3;
                        dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                        dataPacket.AddSend(TraySlot);
                        break;
                    }

                case BralaVex.EDevice.Tp1:
                    {
                        additionalBytesToSkip = 2;
                        dataPacket.ExpectedReturnCount = 3;
                        dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                        dataPacket.AddSend(TraySlot);
                        break;
                    }
            }

            dataPacket.AddSend(eSensorCmd);

            bool linkOk = false;
            linkOk = m_Frammer.SendData(dataPacket);

            // Unlike SendSingle, only the echo counts here (Ack is not accepted), and the map's
            // memory mode is left alone.
            if (linkOk && dataPacket.RcvdSize >= dataPacket.ExpectedReturnCount)
            {
                if (((byte)eSensorCmd) == dataPacket.m_RcvdData[0 + additionalBytesToSkip])
                {
                    wasOk = true;
                }
            }

            return wasOk;
        }

       
        /// <summary>
        /// Return codes: 0 means success (Ack, echo, or the expected byte when that is non-zero), 1
        /// means Nack1, and 2 means an unexpected reply or none.
        /// With FlashCheck, the method waits up to about 30 seconds for the sensor to come back
        /// unlocked and then asks whether the flash finished.
        /// </summary>
        private int SendSingle(BralaVex.ESensorCMD eSensorCmd, byte ExpectedResponseByte, bool FlashCheck)
        {
            // Starts at 2, so a failed send or a short reply gives 2.
            int result = 2;
            String strDBG = "SendSingle(" + eSensorCmd.ToString() + ")";
            short additionalBytesToSkip = 0;
            
            DataPacket dataPacket = new DataPacket();

            switch (DeviceType)
            {
                case BralaVex.EDevice.Rp1:
                    {
                        additionalBytesToSkip = 0;
                        dataPacket.ExpectedReturnCount = 1;
                        break;
                    }

                case BralaVex.EDevice.Rp2:
                    {
                        additionalBytesToSkip = 2;
                        dataPacket.ExpectedReturnCount = 3;
                        dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                        dataPacket.AddSend(TraySlot);
                        break;
                    }

                case BralaVex.EDevice.Tp1:
                    {
                        additionalBytesToSkip = 2;
                        dataPacket.ExpectedReturnCount = 3;
                        dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                        dataPacket.AddSend(TraySlot);
                        break;
                    }
            }

            dataPacket.AddSend(eSensorCmd);
            // Every single command gets 50 ms more receive time than a default packet.
            dataPacket.ReceiveDelay += 50;
            bool linkOk = false;
            linkOk = m_Frammer.SendData(dataPacket);
            // The command may change the sensor's memory behind the map: the next LoadSensorMap
            // reads the sensor again, as TrayProgrammer's Refresh has it.
            if (m_Sensor != null)
            {
                m_Sensor.SensorMap.MemoryMode = BralaVex.EModes.None;
            }

            if (linkOk && dataPacket.RcvdSize >= dataPacket.ExpectedReturnCount)
            {
                // Worked example: on Tp1, reply bytes header, header, Ack give 0, and header,
                // header, Nack1 give 1. Nack1 is tested first, so an ExpectedResponseByte equal to
                // Nack1 still gives 1.
                if (((byte)BralaVex.ESensorCMD.Nack1) == dataPacket.m_RcvdData[0 + additionalBytesToSkip])
                {
                    result = 1;
                }
                else if (((byte)BralaVex.ESensorCMD.Ack) == dataPacket.m_RcvdData[0 + additionalBytesToSkip])
                {
                    result = 0;
                }
                else if (((byte)eSensorCmd) == dataPacket.m_RcvdData[0 + additionalBytesToSkip])
                {
                    result = 0;
                }
                else if ((ExpectedResponseByte != 0) && (ExpectedResponseByte == dataPacket.m_RcvdData[0 + additionalBytesToSkip]))
                {
                    result = 0;
                }
                else
                {
                    result = 2;
                }
            }

            if (FlashCheck)
            {
                // Cleared first, so the loop below waits for a fresh unlock seen by CheckLink
                // rather than a stale flag.
                this.m_IsSensorUnlocked = false;
                // Shows the wait cursor on the UI while the sensor reboots. It is set again inside
                // the busy wait below.
                Cursor.Current = Cursors.WaitCursor;
                // Each pass waits one second, pumping UI messages, before checking the link again.
                // That gives 30 attempts in all.
                for (int lockedCtr = 0; lockedCtr < 30; lockedCtr++)
                {
                    short timeoutInSecs = 1;
                    long start = DateTime.Now.Ticks;
                    bool elapsed;
                    do
                    {
                        Application.DoEvents();
                        // DateTime ticks are 100 ns, so 10,000,000 ticks make one second.
                        elapsed = (DateTime.Now.Ticks - start > (10000000 * timeoutInSecs));
                    } while (!elapsed);

                    CheckLink();
                    if (this.m_IsSensorUnlocked)
                    {
                        break;
                    }

                    // If the frammer is still busy after a check, the method waits here before the
                    // next one-second pause, so the whole wait can last longer than 30 seconds.
                    while (m_Frammer.IsBusy && !m_IsClosing)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                        Cursor.Current = Cursors.WaitCursor;
                    }
                }
                
                // If the sensor never unlocks, the result from the command reply stands.
                if (this.m_IsSensorUnlocked)
                {
                    if (this.m_Sensor != null && this.m_Sensor.CommandAvailable(BralaVex.ESensorCMD.FlashQuery))
                    {
                        // Two more seconds pass before the FlashQuery is sent.
                        short timeoutInSecs = 2;
                        long start = DateTime.Now.Ticks;
                        bool elapsed;
                        do
                        {
                            Application.DoEvents();
                            elapsed = (DateTime.Now.Ticks - start > (10000000 * timeoutInSecs));
                        } while (!elapsed);

                        dataPacket.Clear();
                        switch (DeviceType)
                        {
                            case BralaVex.EDevice.Rp1:
                                {
                                    additionalBytesToSkip = 0;
                                    dataPacket.ExpectedReturnCount = 1;
                                    break;
                                }

                            case BralaVex.EDevice.Rp2:
                                {
                                    additionalBytesToSkip = 2;
                                    dataPacket.ExpectedReturnCount = 3;
                                    dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                                    dataPacket.AddSend(TraySlot);
                                    break;
                                }

                            case BralaVex.EDevice.Tp1:
                                {
                                    additionalBytesToSkip = 2;
                                    dataPacket.ExpectedReturnCount = 3;
                                    dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                                    dataPacket.AddSend(TraySlot);
                                    break;
                                }
                        }

                        dataPacket.AddSend(BralaVex.ESensorCMD.FlashQuery);

                        // Wait for the commit to complete
                        linkOk = m_Frammer.SendData(dataPacket);
                        if (linkOk && dataPacket.RcvdSize >= dataPacket.ExpectedReturnCount)
                        {
                            if (((byte)BralaVex.ESensorCMD.Ack) == dataPacket.m_RcvdData[0 + additionalBytesToSkip])
                            {
                                result = 0; //success
                            }
                            else if (((byte)BralaVex.ESensorCMD.Nack1) == dataPacket.m_RcvdData[0 + additionalBytesToSkip])
                            {
                                // Nack1 and any other reply both give 2 here, unlike the first
                                // reply, where Nack1 gives 1.
                                result = 2;
                            }
                            else
                            {
                                result = 2;
                            }
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// The return value says whether a definite answer came back. The flashed argument is set
        /// only when Ack or Nack1 arrives.
        /// </summary>
        public bool CheckFlash(ref bool flashed )
        {
            // Sends nothing and returns false when the sensor is locked, absent or lacks
            // FlashQuery. flashed keeps the caller's value in that case.
            bool wasOk = false;

            if (this.m_IsSensorUnlocked &&
                this.m_Sensor != null && this.m_Sensor.CommandAvailable(BralaVex.ESensorCMD.FlashQuery))
            {
                short additionalBytesToSkip = 0;

                DataPacket dataPacket = new DataPacket();

                // Waits two seconds while pumping messages before the query, the same pause
                // SendSingle uses.
                short timeoutInSecs = 2;
                long start = DateTime.Now.Ticks;
                bool elapsed;
                do
                {
                    Application.DoEvents();
                    elapsed = (DateTime.Now.Ticks - start > (10000000 * timeoutInSecs));
                } while (!elapsed);

                dataPacket.Clear();
                switch (DeviceType)
                {
                    case BralaVex.EDevice.Rp1:
                        {
                            additionalBytesToSkip = 0;
                            dataPacket.ExpectedReturnCount = 1;
                            break;
                        }

                    case BralaVex.EDevice.Rp2:
                        {
                            additionalBytesToSkip = 2;
                            dataPacket.ExpectedReturnCount = 3;
                            dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                            dataPacket.AddSend(TraySlot);
                            break;
                        }

                    case BralaVex.EDevice.Tp1:
                        {
                            additionalBytesToSkip = 2;
                            dataPacket.ExpectedReturnCount = 3;
                            dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                            dataPacket.AddSend(TraySlot);
                            break;
                        }
                }

                dataPacket.AddSend(BralaVex.ESensorCMD.FlashQuery);

                if (m_Frammer.SendData(dataPacket) && dataPacket.RcvdSize >= dataPacket.ExpectedReturnCount)
                {
                    if (((byte)BralaVex.ESensorCMD.Ack) == dataPacket.m_RcvdData[0 + additionalBytesToSkip])
                    {
                        flashed = true;
                        wasOk = true;
                    }
                    else if (((byte)BralaVex.ESensorCMD.Nack1) == dataPacket.m_RcvdData[0 + additionalBytesToSkip])
                    {
                        flashed = false;
                        wasOk = true;
                    }
                }
            }

            return wasOk;
        }

		/// <summary>
		/// Returns SendSingle's code: 0, 1 or 2. The flash check makes the call wait for the sensor
		/// to come back unlocked first.
		/// </summary>
		public int RestoreFactoryDefaults()
		{
			int result = SendSingle(BralaVex.ESensorCMD.FactoryRestore, 0, true);

			// After a successful restore on tray hardware, the port is powered down and the code
			// waits about 5 seconds in total while the sensor reloads.
			if (result == 0 && BralaVex.EDevice.Rp1 != DeviceType)
            {
                Thread.Sleep(3000);
				// PowerDownPort drops the Sensor, so the next poll builds a fresh one from the
				// restored sensor, unless Flash has power-down blocked.
				PowerDownPort();
				Cursor.Current = Cursors.WaitCursor;
				Thread.Sleep(2000);
			}

			return result;
		}

        /// <summary>
        /// Returns null when there is no Sensor, the command is missing, the exchange fails or the
        /// error byte is 0. Otherwise it returns a list of text lines.
        /// </summary>
        public ArrayList GetSensorErrors()
        {
            ArrayList errorArray = null;
            if(null != m_Sensor && m_Sensor.CommandAvailable(BralaVex.ESensorCMD.XmitErrorCode))
            {
                short additionalBytesToSkip = 0;

                DataPacket dataPacket = new DataPacket();

                switch (DeviceType)
                {
                    case BralaVex.EDevice.Rp1:
                        {
                            additionalBytesToSkip = 0;
                            dataPacket.ExpectedReturnCount = 1;
                            break;
                        }

                    case BralaVex.EDevice.Rp2:
                        {
                            additionalBytesToSkip = 2;
                            dataPacket.ExpectedReturnCount = 3;
                            dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                            dataPacket.AddSend(TraySlot);
                            break;
                        }

                    case BralaVex.EDevice.Tp1:
                        {
                            additionalBytesToSkip = 2;
                            dataPacket.ExpectedReturnCount = 3;
                            dataPacket.AddSend(BralaVex.ETrayCMD.SendSensorDataHeader);
                            dataPacket.AddSend(TraySlot);
                            break;
                        }
                }

                dataPacket.AddSend(BralaVex.ESensorCMD.XmitErrorCode);

                if (m_Frammer.SendData(dataPacket) && dataPacket.RcvdSize >= dataPacket.ExpectedReturnCount)
                {
                    byte errByte = dataPacket.m_RcvdData[0 + additionalBytesToSkip];
                    if (errByte != 0)
                    {
                        errorArray = new ArrayList();
                        // Bit 7 selects which of two sets of error texts applies to the lower
                        // seven bits.
                        if ((errByte & 0x80)== 0x80)
                        {
                            if ((errByte & 0x01) == 0x01)
                            {
                                AddErrorMessageText(errorArray, 809);
                            }

                            if ((errByte & 0x02) == 0x02)
                            {
                                AddErrorMessageText(errorArray, 810);
                            }

                            if ((errByte & 0x04) == 0x04)
                            {
                                AddErrorMessageText(errorArray, 811);
                            }

                            if ((errByte & 0x08) == 0x08)
                            {
                                AddErrorMessageText(errorArray, 812);
                            }

                            if ((errByte & 0x10) == 0x10)
                            {
                                AddErrorMessageText(errorArray, 813);
                            }

                            if ((errByte & 0x20) == 0x20)
                            {
                                AddErrorMessageText(errorArray, 814);
                            }

                            if ((errByte & 0x40) == 0x40)
                            {
                                AddErrorMessageText(errorArray, 815);
                            }
                        }
                        else
                        {
                            if ((errByte & 0x01) == 0x01)
                            {
                                AddErrorMessageText(errorArray, 801);
                            }

                            if ((errByte & 0x02) == 0x02)
                            {
                                AddErrorMessageText(errorArray, 802);
                            }

                            if ((errByte & 0x04) == 0x04)
                            {
                                AddErrorMessageText(errorArray, 803);
                            }

                            if ((errByte & 0x08) == 0x08)
                            {
                                AddErrorMessageText(errorArray, 804);
                            }

                            if ((errByte & 0x10) == 0x10)
                            {
                                AddErrorMessageText(errorArray, 805);
                                short sensorCount = 0;
                                double cloningFactor = 0.0;
                                
                                // The count lines are added only when GetMX succeeds. If the
                                // cloning factor cannot be read it stays 0.0, so the adjusted
                                // count shows 0.
                                if (m_Sensor.GetMX(ref sensorCount))
                                {
                                    BralaVex.EMemoryID cloneMemId = BralaVex.EMemoryID.CLONINGFACTORRST;
                                    if (m_Sensor.SensorToMapMemoryId(cloneMemId))
                                    {
                                        string strValue = m_Sensor.SensorMap.RawValue(cloneMemId);
                                        cloningFactor = Convert.ToDouble(strValue);
                                    }

                                    // Worked example: a count of 500 with a factor of 1.1 shows as
                                    // 550.
                                    double adjCnt = sensorCount * cloningFactor;
                                    String    msgText = String.Format("  Sensor Counts: {0}", Convert.ToInt32(adjCnt));
                                    errorArray.Add(msgText);

                                    msgText = String.Format("   Clone Factor: {0}", cloningFactor);
                                    errorArray.Add(msgText);

                                    // The expected count range is ±20% of the raw count. For
                                    // example, a count of 500 gives a range of 400 to 600.
                                    double tolerancePercent = sensorCount * .20;
                                    double minSensorCounts = sensorCount - tolerancePercent;
                                    double maxSensorCounts = sensorCount + tolerancePercent;
                                    msgText = String.Format("   Sensor Counts should be between {0} and {1}", Convert.ToInt32(minSensorCounts), Convert.ToInt32(maxSensorCounts));
                                    errorArray.Add(msgText);
                                }
                            }

                            if ((errByte & 0x20) == 0x20)
                            {
                                AddErrorMessageText(errorArray, 806);
                            }

                             if ((errByte & 0x40) == 0x40)
                            {
                                AddErrorMessageText(errorArray, 807);
                            }
                        }
                    }
                }
            }

            return errorArray;
        }

        private void AddErrorMessageText(ArrayList errorArray, int iRes)
        {
            String strRes = CyneNo.ResString(iRes);
            // A literal "\\n" in the resource becomes "\n". Only real newline characters split the
            // text into lines.
            strRes = strRes.Replace("\\\\n","\\n"); // PC only delimter needs to be removed 
            foreach (String s in strRes.Split('\n'))
            {
                // Each line becomes its own list entry, so a caller can show the list one row per
                // entry.
                errorArray.Add(s);
            }
        }

		public int ClearSensorErrorCode()
		{
			// Sets the flash check, so the call waits up to about 30 seconds for the sensor to
			// come back unlocked.
			return SendSingle(BralaVex.ESensorCMD.ClearErrorCode, 0, true); 
		}

		public int SetLockout() 
		{
            // The lockout command is also accepted when the reply is the hardware-linked status
            // byte.
            return SendSingle(BralaVex.ESensorCMD.LockSensor, (byte)BralaVex.ESensorCMD.Primary_Hardware_Linked, false);
		}

		public int SetFactoryDefaults()
		{
            // Uses the flash check, so the call waits for the sensor to come back and asks
            // FlashQuery when it is available.
            return SendSingle(BralaVex.ESensorCMD.FactoryBackup, 0, true);
		}
		
		public int UserConfigStore()
		{
            // Same flash-check wait as SetFactoryDefaults.
            return SendSingle(BralaVex.ESensorCMD.UserCnfgBackup, 0, true);
		}

		public int SetNormallyClosed()
		{
            // No flash check, so the call returns as soon as the reply is judged.
            return SendSingle(BralaVex.ESensorCMD.CH1NormallyClosed, 0, false);
		}
		
		public int SetNormallyOpen()
		{
            // No flash check, so the call returns as soon as the reply is judged.
            return SendSingle(BralaVex.ESensorCMD.CH1NormallyOpen, 0, false);
		}

		public int SetTypeAutoConfig()
		{
            return SendSingle(BralaVex.ESensorCMD.EnableAutoConfig, 0, false);
		}

		public int SetTypePNP()
		{
            return SendSingle(BralaVex.ESensorCMD.SetPNPOrPLC, 0, false);
		}

		public int SetTypeNPN()
		{
            return SendSingle(BralaVex.ESensorCMD.SetSetSinkingNPN, 0, false);
		}

		public int SetSlow()
		{
            // Also accepts the letter 's' as a good reply.
            return SendSingle(BralaVex.ESensorCMD.SetSensorSlow, (byte)'s', false);
		}

		public int SetMedium()
		{
            // Also accepts the letter 'm' as a good reply.
            return SendSingle(BralaVex.ESensorCMD.SetSensorMedium, (byte)'m', false);
		}

		public int SetFast()
		{
            // Also accepts the letter 'f' as a good reply.
            return SendSingle(BralaVex.ESensorCMD.SetSensorFast, (byte)'f', false);
		}

        [Obsolete("Will be removed soon")]
		public int AdjustOut10()
		{
            return SendSingle(BralaVex.ESensorCMD.AdjustToCloseOutward, 0, false);
		}

        [Obsolete("Will be removed soon")]
		public int AdjustIn10()
		{
            return SendSingle(BralaVex.ESensorCMD.AdjustToCloseInward, 0, false);
		}

		public int UserConfigRestore()
		{
            // After a good restore on tray hardware, the port is powered down and the call sleeps
            // 4 s, which blocks the calling thread.
            int result = SendSingle(BralaVex.ESensorCMD.UserCnfgRestore, 0, true);

            if (result == 0 && BralaVex.EDevice.Rp1 != DeviceType)
			{
				PowerDownPort();
				Cursor.Current = Cursors.WaitCursor;
				Thread.Sleep(4000);
			}

			return result;
		}

		public int Const2Swap()
		{
            return SendSingle(BralaVex.ESensorCMD.Const2Swap, 0, false);
		}

		public int Swap2Const()
		{
            return SendSingle(BralaVex.ESensorCMD.Swap2Const, 0, false);
		}

		public int ADErase()
		{
            return SendSingle(BralaVex.ESensorCMD.ADErase, 0, false);
		}

		/// <summary>
		/// Only Tp1 trays have slot LEDs. On other devices this does nothing and returns 0. The
		/// result is 1 when the command was sent.
		/// </summary>
		public int TrayLedControl(BralaVex.ELedMode mode)
		{
			int result = 0;

			if (BralaVex.EDevice.Tp1 == DeviceType)
			{
				DataPacket dataPacket = new DataPacket();
				dataPacket.ExpectedReturnCount = 1;
				dataPacket.AddSend(BralaVex.ETrayCMD.LEDControl);
				dataPacket.AddSend(m_TraySlot);
				// The mode's numeric enum value is sent as the LED byte.
				dataPacket.AddSend((byte)mode);

				bool linkOk = false;

				linkOk = m_Frammer.SendData(dataPacket);
				if (linkOk)
				{
					result = 1;
					short rcvd = dataPacket.RcvdSize;
					short xpctd = dataPacket.ExpectedReturnCount;
				}
			}

			return result;
		}

        public PeldaTia.Frammer Frammer
        {
            get { return m_Frammer; }
        }

		public byte TraySlot
		{
			get { return m_TraySlot; }
		}

		/// <summary>
		/// Always ends with ": ", so it can prefix status text. On a port from the first
		/// constructor the stored text is null, and this returns just ": ".
		/// </summary>
		public String PortDescription
		{
			get
			{
                return this.m_PortDescription + ": ";
			}
		}

		public String HardwareDescription
		{
			get
			{
				return this.m_HardwareDescription;
			}
		}

        /// <summary>
        /// Set by ImportFromIpxFile from the file's first field. It is separate from
        /// PortDescription.
        /// </summary>
        public String Description
        {
            get { return m_Description; }
            set { this.m_Description = value; }
        }

        /// <summary>
        /// A port without a frammer is a memory-only port built from an import. Link polling and
        /// hardware commands do not apply to it.
        /// </summary>
        public BralaVex.EDevice DeviceType 
        {
            get 
            {
                if (m_Frammer != null)
                {
                    return m_Frammer.DeviceType;
                }

                return BralaVex.EDevice.Memory;
            }
        }

		public bool IsSensorLinked
		{
			get { return m_IsSensorLinked; }
		}

		public BralaVex.ESensorType SensorType
		{
			get
			{
                if (m_Sensor != null)
				{
					return m_Sensor.ESensorType;
				}
				return BralaVex.ESensorType.None;
			}
		}

        public BralaVex.EVoltageType eVoltageType
        {
            get
            {
                if (m_Sensor != null)
                {
                    return m_Sensor.SensorVoltageType;
                }
                return BralaVex.EVoltageType.None;
            }
        }

		/// <summary>
		/// Joins the three type-flag values from the map with commas. Returns "unknown" when there
		/// is no Sensor.
		/// </summary>
		public String BriefConfigurationDescription
		{
			get
			{
				String desc = "";

				if (this.m_Sensor == null)
				{
					desc = "unknown";
				}
				else
				{
                    desc += this.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST0);
                    desc += ", " + this.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST2);
                    desc += ", " + this.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST6);
				}

				return desc;
			}
		}

		/// <summary>
		/// Setting power sends a sense-line command on Tp1 only. The getter returns the last state
		/// seen by polling, not the value that was set.
		/// </summary>
		public bool Power
		{
			get
			{
				return m_IsPoweredUp;
			}

			set
			{
                if (BralaVex.EDevice.Tp1 == DeviceType)
				{
					DataPacket dataPacket = new DataPacket();
					dataPacket.AddSend(BralaVex.ETrayCMD.SenseLineCommand);
					dataPacket.AddSend(TraySlot);
					// Sends 1 to switch the slot on and 0 to switch it off. m_IsPoweredUp changes
					// only at the next poll.
					dataPacket.AddSend((byte)(value ? 1 : 0));
					bool linkOk = false;
					linkOk = m_Frammer.SendData(dataPacket);
				}
			}
		}

		public byte PCSoftwareVersion
		{
			get { return m_PCSoftwareVersionRunning; }

			// The setter passes the value on to the sensor. The getter still returns the version
			// computed at start-up.
			set
			{
				if (m_Sensor != null)
				{
					m_Sensor.PCSoftwareVersionRunning = value;
				}
			}
		}

		/// <summary>
		/// Reads through to the Sensor with no null check, so a Sensor must exist.
		/// </summary>
		public byte[] ADData
		{
			get
			{
				return m_Sensor.ADData;
			}
		}

		public byte[] SwapData
		{
			get
			{
				// Both accessors pass straight through to the Sensor, so they need one in place.
				return m_Sensor.SwapData;
			}

			set
			{
				m_Sensor.SwapData = value;
			}
		}

		/// <summary>
		/// Filled by SensorsAreCompatable. The property hands out this same instance, so a caller's
		/// reference changes at the next compatibility check.
		/// </summary>
		private ArrayList m_IncompatibilityText = new ArrayList();
		public ArrayList IncompatibilityText
		{
			get { return m_IncompatibilityText; }
		}

		/// <summary>
		/// Cleared by WaitForBrokenLink while it polls and set again when it ends.
		/// </summary>
		public bool LinkChecking
		{
			get { return m_LinkChecking; }
			set { m_LinkChecking = value; }
		}

		private class TimerState
		{
			public int counter = 0;
		}

		/// <summary>
		/// A class, so Clone's increment of SerialNumber is visible to the caller. One options
		/// object can then number a batch of sensors in sequence.
		/// </summary>
		public class CloneOptions
		{
			public int SerialNumber;
			public bool CompatabilityOverride;
			public bool SuperUser;
			public bool MFGProcedure;
		}

		/// <summary>
		/// The results of LoadSensorMap.
		/// </summary>
		public enum ELoadSensorMapReturn { Loaded = 0, NotRecognized = 1, ReadFailed = 2, MismatchVersion = 3 }

		/// <summary>
		/// Ok has the same value as Success, so the two compare equal.
		/// </summary>
		public enum CloneErrorCodes
		{
			Success = 0,
			Ok = Success,
			SourcePortNull = 1,
			CommandNotAvailable = 2,
			IncompatibleSensorData = 3,
			ErrorReadingSensor = 4,
			ErrorWritingSensor = 5,
			ErrorSettingMaxRange = 6,
			ErrorConverRangeToCounts = 7,
			ErrorSaveFactoryDefaults = 8,
			ErrorFlashSensor = 9,
			Unknown = 255
		}
    }
}
