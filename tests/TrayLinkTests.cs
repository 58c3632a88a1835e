using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;
using BralaVex;
using BriroMex;
using BriroMexPort;
using PeldaTia;
using SelreRo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The tray stand-in (stubs/tray.sh) in its own run folder, which becomes the working folder
    /// while a test talks to it, since COMPort opens "COM1" there. Needs LD_PRELOAD of
    /// stubs/pty/libptymodem.so (tests/run sets it).
    /// </summary>
    public class TrayRun : IDisposable
    {
        public readonly string Folder;
        readonly string m_Script;
        readonly string m_OldFolder;

        public TrayRun(string name, string options)
        {
            // Four levels above the output folder: for example, from tests/bin/Debug/<framework>/
            // up to the folder that holds stubs.
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
            m_Script = Path.Combine(root, "stubs", "tray.sh");
            // The process id keeps concurrent runs of the suite apart, and the name keeps each
            // fixture's folder apart.
            Folder = Path.Combine(Path.GetTempPath(), name + "-" + Process.GetCurrentProcess().Id);
            // The script must create Folder, since SetCurrentDirectory below throws for a folder
            // that does not exist.
            Run("start --dir " + Folder + " " + options);
            // Saved so Dispose can move out of the run folder before deleting it.
            m_OldFolder = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Folder);
        }

        void Run(string arguments)
        {
            // Runs the script synchronously; a nonzero exit fails the test at once, even from a
            // constructor or Dispose.
            Process p = Process.Start(new ProcessStartInfo("bash", m_Script + " " + arguments) { UseShellExecute = false });
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }

        /// <summary>
        /// Ends the stand-in but keeps the pseudo-terminal, so a test can play the device itself.
        /// </summary>
        public void StopStandIn()
        {
            Process.GetProcessById(Convert.ToInt32(File.ReadAllText(Path.Combine(Folder, "tray.pid")).Trim())).Kill();
            Thread.Sleep(300);
        }

        public virtual void Dispose()
        {
            // The working folder is restored first, so the process is not left inside a folder
            // that is about to be deleted.
            Directory.SetCurrentDirectory(m_OldFolder);
            Run("stop --dir " + Folder);
            Directory.Delete(Folder, true);
        }
    }

    public class TrayWithSensors : TrayRun
    {
        public readonly CommunicationPortCollection Ports;
        public readonly ArrayList SensorPorts = new ArrayList();

        public TrayWithSensors() : base("tray-link", "--slots 2")
        {
            // the programs' default scan range
            Ports = new CommunicationPortCollection("1-8", new Hashtable());
            // If the scan finds nothing, there are no sensor ports, and TrayIsFoundWithItsSlots
            // then fails on the count instead of the constructor throwing.
            if (Ports.Count > 0)
            {
                // The first port's device fills SensorPorts with one SensorPort per slot; with
                // --slots 2 the tests expect two.
                Ports.Item(0).AttapeldaTia(SensorPorts);
            }
        }

        /// <summary>
        /// Read through the collection on each use, so it is always the first port's current
        /// frammer.
        /// </summary>
        public COMFrammer Frammer { get { return Ports.Item(0).DeviceFrammer; } }

        public override void Dispose()
        {
            // closed, so their link timers stop (see TrayProgrammerCloneTeachTests.Dispose)
            foreach (SensorPort port in SensorPorts)
            {
                port.Close();
            }
            // Runs only after every sensor port is closed, matching the order the loop above sets
            // up.
            Ports.Item(0).DetapeldaTia();
            base.Dispose();
        }
    }

    public class TrayLinkTests : IClassFixture<TrayWithSensors>
    {
        readonly TrayWithSensors m_Tray;

        public TrayLinkTests(TrayWithSensors tray)
        {
            m_Tray = tray;
        }

        SensorPort ReadySensorPort(int index)
        {
            // Up to 200 polls of 100 ms, so a sensor has about 20 s to appear.
            SensorPort port = (SensorPort)m_Tray.SensorPorts[index];
            // link polling powers the slot, unlocks the sensor and reads its type
            for (int i = 0; i < 200 && port.Sensor == null; i++)
            {
                Thread.Sleep(100);
            }
            Assert.NotNull(port.Sensor);
            return port;
        }

        [Fact]
        public void TrayIsFoundWithItsSlots()
        {
            Assert.Equal(1, m_Tray.Ports.Count);
            Assert.Equal(EDevice.Tp1, m_Tray.Frammer.DeviceType);
            Assert.Equal(2, m_Tray.Frammer.NumberOfStations);
            Assert.Equal(2, m_Tray.SensorPorts.Count);
            Assert.Contains("32000", m_Tray.Frammer.DeviceDescription);
        }

        [Fact]
        public void SensorMapLoadsAndWrittenValueReadsBackAfterReload()
        {
            SensorPort port = ReadySensorPort(0);
            Assert.Equal(ESensorType.G4, port.SensorType);
            Assert.Equal(EModelType.e18S, port.Sensor.SensorModelType);
            Assert.Equal(0, port.LoadSensorMap(EModes.eCONFIG));

            // The value alternates between runs, so the write always changes what the sensor held,
            // even if an earlier run left 1234.
            string value = port.SensorMap.RawValue(EMemoryID.OPRANGE1RST) == "1234" ? "4321" : "1234";
            port.SensorMap.Value(EMemoryID.OPRANGE1RST, value);
            Assert.True(port.SaveSensorMap(EModes.eCONFIG));
            Assert.True(port.Flash());

            // A fresh Sensor on the same port reads the device again, so the check does not rest
            // on the port's cached map.
            Sensor reloaded = new Sensor(port, 0u);
            Assert.True(reloaded.SensorToMap(EModes.eCONFIG));
            Assert.Equal(value, reloaded.SensorMap.RawValue(EMemoryID.OPRANGE1RST));
        }

        [Fact]
        public void SetPointCommandReachesTheSensorOfTheSlot()
        {
            Assert.True(ReadySensorPort(0).SetOperatePoint(1, false));
        }

        [Fact]
        public void TrayCounterKeepsSixteenBits()
        {
            // the high byte is the frame's start byte, which goes out escaped
            m_Tray.Frammer.CountClones = 0x0F24;
            // The value goes up as 0x0F25, not 0x25, which shows all sixteen bits survive the
            // round trip.
            Assert.Equal(0x0F24, m_Tray.Frammer.CountClones);
            m_Tray.Frammer.IncrementClones();
            Assert.Equal(0x0F25, m_Tray.Frammer.CountClones);
        }

        [Fact]
        public void RegistrationTextIsKeptInTrayMemory()
        {
            m_Tray.Frammer.RegistrationData = "Registered to BralaVex test bench, serial 0042";
            Assert.Equal("Registered to BralaVex test bench, serial 0042", m_Tray.Frammer.RegistrationData);
        }

        [Fact]
        public void ErrorReplyFailsThePacketWithTheDevicesCode()
        {
            DataPacket packet = new DataPacket();
            packet.AddSend(ETrayCMD.QueryStatus);
            // The tray has two slots, so slot 9 draws an error reply, which SendData turns into a
            // false result with BadPARM and the device's text.
            packet.AddSend((byte)9);    // no such slot
            packet.ExpectedReturnCount = 4;
            Assert.False(m_Tray.Frammer.SendData(packet));
            Assert.Equal(ECommErrorCodes.BadPARM, packet.ErrorCode);
            Assert.Equal("ErrUnkPARM", packet.ErrorText);
        }

        [Fact]
        public void TrayButtonIsReportedByTheStatusPoll()
        {
            byte pressed = 0;
            // Only item 1 with a nonzero status is recorded, and the assert below checks bit 0 of
            // that status.
            Frammer.DeviceStatusChangeHandler handler = (portId, item, status) => { if (item == 1 && status != 0) pressed = status; };
            m_Tray.Frammer.DeviceStatusChange += handler;
            File.WriteAllText(Path.Combine(m_Tray.Folder, "button"), "");
            for (int i = 0; i < 100 && pressed == 0; i++)
            {
                Thread.Sleep(100);
            }
            // Unsubscribed before asserting, so the handler does not outlive the test on the
            // shared fixture.
            m_Tray.Frammer.DeviceStatusChange -= handler;
            Assert.Equal(1, pressed & 1);
        }
    }

    /// <summary>
    /// A tray found by the stand-in, which then stops; from there the test plays the device: it
    /// reads every frame and answers with a bad checksum or not at all.
    /// </summary>
    public class SilentTray : TrayRun
    {
        public readonly COMFrammer Frammer;
        public volatile bool AnswerWithBadChecksum;
        readonly FileStream m_Device;

        public SilentTray() : base("tray-silent", "--slots 1")
        {
            Frammer = new COMFrammer(1, 0, 9600, null);
            // keeps the tray's status poll off the line
            Frammer.ReallyBusy = true;
            StopStandIn();
            // A buffer size of 1 turns off stream buffering, so each byte is read as it arrives
            // and each reply goes out when written.
            m_Device = new FileStream(Path.Combine(Folder, "tray"), FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            // A background thread, so a ReadByte that is still blocked does not keep the test
            // process alive.
            new Thread(PlayDevice) { IsBackground = true }.Start();
        }

        void PlayDevice()
        {
            try
            {
                int b;
                // Bytes are read and dropped unless the flag is set, which makes the silent case.
                // The loop ends at end of stream, and the catch swallows the error thrown when
                // Dispose closes the stream.
                while ((b = m_Device.ReadByte()) >= 0)
                {
                    // Each 0x04 read triggers one reply while the flag is set.
                    if (b == 0x04 && AnswerWithBadChecksum)
                    {
                        // ReadStatus, slot 0, four status bytes: they sum to 0x41, so 0xBF is right
                        byte[] reply = { 0x0F, 0x0F, (byte)ETrayCMD.ReadStatus, 0, 0, 0, 0, 1, 0xBE, 0x04 };
                        m_Device.Write(reply, 0, reply.Length);
                        m_Device.Flush();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public override void Dispose()
        {
            Frammer.Close();
            m_Device.Dispose();
            base.Dispose();
        }
    }

    public class TrayLinkFaultTests : IClassFixture<SilentTray>
    {
        readonly SilentTray m_Tray;

        public TrayLinkFaultTests(SilentTray tray)
        {
            m_Tray = tray;
        }

        static DataPacket ReadStatus()
        {
            DataPacket packet = new DataPacket();
            packet.AddSend(ETrayCMD.ReadStatus);
            packet.AddSend((byte)0);
            // Slot 0 with six bytes expected; the silent tray never supplies them.
            packet.ExpectedReturnCount = 6;
            return packet;
        }

        [Fact]
        public void UnansweredPacketTimesOutOnTheFormsTimers()
        {
            Assert.Equal(EDevice.Tp1, m_Tray.Frammer.DeviceType);
            m_Tray.AnswerWithBadChecksum = false;
            // The wait timers are Windows Forms timers that tick only through the DoEvents calls
            // in SendData, on the calling thread, be it the UI thread or a poller's thread.
            DataPacket packet = ReadStatus();
            Stopwatch watch = Stopwatch.StartNew();
            Assert.False(m_Tray.Frammer.SendData(packet));
            Assert.Equal(ECommErrorCodes.ReplyTimeout, packet.ErrorCode);
            // Between 2 s and 10 s, so the timeout fires neither at once nor after an unbounded
            // wait.
            Assert.InRange(watch.ElapsedMilliseconds, 2000, 10000);

            DataPacket otherPacket = ReadStatus();
            // Starts true, so a false result proves SendData returned false and the thread did not
            // just fail to run.
            bool result = true;
            Thread thread = new Thread(() => result = m_Tray.Frammer.SendData(otherPacket)) { IsBackground = true };
            thread.Start();
            // The same timeout must also end a call made away from the test's thread, within 15 s.
            Assert.True(thread.Join(15000));
            Assert.False(result);
            Assert.Equal(ECommErrorCodes.ReplyTimeout, otherPacket.ErrorCode);
        }

        [Fact]
        public void ReplyWithBadChecksumIsFlagged()
        {
            m_Tray.AnswerWithBadChecksum = true;
            DataPacket packet = ReadStatus();
            Assert.False(m_Tray.Frammer.SendData(packet));
            Assert.Equal(ECommErrorCodes.CheckSumFlagged, packet.ErrorCode);
            // Reset so the other test on this shared fixture does not get the checksum replies.
            m_Tray.AnswerWithBadChecksum = false;
        }
    }

    public class DirectLink : TrayRun
    {
        public readonly COMFrammer Frammer;
        public readonly ArrayList SensorPorts = new ArrayList();

        public DirectLink() : this("tray-rp1", "--mode rp1")
        {
        }

        // a port opened by itself, not scanned: the stand-in as the options start it
        protected DirectLink(string name, string options) : base(name, options)
        {
            // COM1 is opened directly, with no scan; link polling fills SensorPorts.
            Frammer = new COMFrammer(1, 0, 9600, SensorPorts);
        }

        public override void Dispose()
        {
            // closed, so their link timers stop (see TrayProgrammerCloneTeachTests.Dispose)
            foreach (SensorPort port in SensorPorts)
            {
                port.Close();
            }
            Frammer.Close();
            base.Dispose();
        }
    }

    public class DirectLinkTests : IClassFixture<DirectLink>
    {
        readonly DirectLink m_Link;

        public DirectLinkTests(DirectLink link)
        {
            m_Link = link;
        }

        [Fact]
        public void Rp1IsFoundAndItsSensorReadsAndTeaches()
        {
            Assert.Equal(EDevice.Rp1, m_Link.Frammer.DeviceType);
            SensorPort port = (SensorPort)Assert.Single(m_Link.SensorPorts);
            for (int i = 0; i < 200 && port.Sensor == null; i++)
            {
                Thread.Sleep(100);
            }
            Assert.NotNull(port.Sensor);
            Assert.Equal(ESensorType.G4, port.SensorType);
            Assert.Equal(0, port.LoadSensorMap(EModes.eCONFIG));
            Assert.True(port.SetOperatePoint(1, false));

            // a sensor taken off the Rp1 during a commit is waited for no longer than 30 s
            File.WriteAllText(Path.Combine(m_Link.Folder, "detached"), "");
            bool flashed = true;
            Thread flash = new Thread(() => flashed = port.Flash());
            flash.Start();
            Assert.True(flash.Join(60000), "the commit waits for the sensor for ever");
            Assert.False(flashed);
        }
    }

    public class TrayWithOlderSensor : TrayRun
    {
        /// <summary>
        /// Static, because MakeImage is called in the base constructor call, where no instance
        /// member can be used yet.
        /// </summary>
        public static readonly string Image = Path.Combine(Path.GetTempPath(), "g3-" + Process.GetCurrentProcess().Id + ".ipx2");
        public readonly COMFrammer Frammer;
        public readonly ArrayList SensorPorts = new ArrayList();

        public TrayWithOlderSensor() : base("tray-g3", "--slots 1 --image " + MakeImage())
        {
            Frammer = new COMFrammer(1, 0, 9600, SensorPorts);
        }

        static string MakeImage()
        {
            new Sensor(null, ESensorType.G3, EModelType.e30S, EVoltageType.DC, 20, 0u).SerializeSensor(Image);
            return Image;
        }

        public override void Dispose()
        {
            // closed, so their link timers stop (see TrayProgrammerCloneTeachTests.Dispose)
            foreach (SensorPort port in SensorPorts)
            {
                port.Close();
            }
            Frammer.Close();
            File.Delete(Image);
            base.Dispose();
        }
    }

    public class OlderSensorTests : IClassFixture<TrayWithOlderSensor>
    {
        readonly TrayWithOlderSensor m_Tray;

        public OlderSensorTests(TrayWithOlderSensor tray)
        {
            m_Tray = tray;
        }

        [Fact]
        public void SensorWithoutBlockCommandsIsReadAndWrittenByteByByte()
        {
            SensorPort port = (SensorPort)Assert.Single(m_Tray.SensorPorts);
            for (int i = 0; i < 200 && port.Sensor == null; i++)
            {
                Thread.Sleep(100);
            }
            Assert.NotNull(port.Sensor);
            Assert.Equal(ESensorType.G3, port.SensorType);
            // This G3 sensor lacks the block read command, so loading and saving must go through
            // single-byte commands.
            Assert.False(port.Sensor.CommandAvailable(ESensorCMD.BlockRD));
            Assert.Equal(0, port.LoadSensorMap(EModes.eCONFIG));

            // 517 is above 255, so the value needs more than one byte and a mistake in byte order
            // would show on reload.
            port.SensorMap.Value(EMemoryID.MAXOPERATECOUNTSRST, "517");
            Assert.True(port.SaveSensorMap(EModes.eCONFIG));

            Sensor reloaded = new Sensor(port, 0u);
            Assert.True(reloaded.SensorToMap(EModes.eCONFIG));
            Assert.Equal("517", reloaded.SensorMap.RawValue(EMemoryID.MAXOPERATECOUNTSRST));
        }
    }
}
