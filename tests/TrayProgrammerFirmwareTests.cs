using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using BralaVex;
using BriroMexPort;
using PeldaTia;
using SelreRo;
using UCTPUpdatePackager.Controls;
using Xunit;

namespace Tests
{
    public class TrayForUpdate : DirectLink
    {
        public TrayForUpdate() : base("tray-update", "--slots 1")
        {
        }
    }

    /// <summary>
    /// The tray firmware update (UCTP1Update, as FormHardware joins it): an update file made by the
    /// packager from tests/data/TrayFirmware.hex, read back and applied.
    /// </summary>
    public class TrayProgrammerFirmwareTests : IClassFixture<TrayForUpdate>
    {
        readonly TrayForUpdate m_Tray;
        readonly string m_File = Path.Combine(Path.GetTempPath(), "tp-update-" + Guid.NewGuid() + ".tpu");

        public TrayProgrammerFirmwareTests(TrayForUpdate tray)
        {
            m_Tray = tray;
        }

        /// <summary>
        /// The update file, made by the packager from tests/data/TrayFirmware.hex as the README
        /// says; a corrupt one from a copy with one data byte changed.
        /// </summary>
        void Build(bool corrupt)
        {
            string hex = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "TrayFirmware.hex");
            if (corrupt)
            {
                File.WriteAllText(m_File + ".hex", File.ReadAllText(hex).Replace("F0005450", "F0005550"));
                hex = m_File + ".hex";
            }
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
            string packager = Path.Combine(root, "UCTPUpdatePackager", "bin", "Debug", "net48", "UCTPUpdatePackager.exe");
            Process p = Process.Start(new ProcessStartInfo("mono", packager + " " + hex + " " + m_File) { UseShellExecute = false });
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }

        static object Call(object o, string method)
        {
            return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, null);
        }

        byte[] ReadBack(ETrayCMD command, int address, int count)
        {
            DataPacket packet = new DataPacket();
            packet.AddSend(command);
            packet.AddSend((byte)count);
            packet.AddSend((byte)address);
            packet.AddSend((byte)(address >> 8));
            packet.AddSend((byte)(address >> 16));
            packet.ExpectedReturnCount = (short)(5 + count);
            Assert.True(m_Tray.Frammer.SendData(packet));
            byte[] data = new byte[count];
            Array.Copy(packet.m_RcvdData, 5, data, 0, count);
            return data;
        }

        [Fact]
        public void UpdateFileIsBuiltReadAndWrittenToTheTraysFlash()
        {
            Assert.Equal(EDevice.Tp1, m_Tray.Frammer.DeviceType);
            Build(false);
            UCTP1Update update = new UCTP1Update();
            Assert.True(update.ReadUpdateFile(m_File));
            Assert.True(update.ApplyUpdate(m_Tray.Frammer));

            // back in the boot loader, by the update's own steps, to read what it wrote
            Assert.True((bool)Call(update, "StartProgramMode"));
            Assert.Equal("TP1 tray firmware 2.6, test image", System.Text.Encoding.ASCII.GetString(ReadBack(ETrayCMD.RDFlash, 4, 33)));
            Assert.Equal("TP1v2.6", System.Text.Encoding.ASCII.GetString(ReadBack(ETrayCMD.RDFlash, 0x200000, 7)));
            Assert.Equal("BralaVex TP1", System.Text.Encoding.ASCII.GetString(ReadBack(ETrayCMD.RDEEData, 4, 12)));
            // the configuration bytes are not written
            Assert.Equal(new byte[] { 0xFF, 0xFF }, ReadBack(ETrayCMD.RDFlash, 0x300000, 2));
            Assert.True((bool)Call(update, "EndProgramMode"));
            // and the tray runs its program again
            DataPacket status = new DataPacket();
            status.AddSend(ETrayCMD.ReadStatus);
            status.AddSend((byte)0);
            status.ExpectedReturnCount = 6;
            Assert.True(m_Tray.Frammer.SendData(status));
            File.Delete(m_File);
        }

        /// <summary>
        /// An update file whose image keeps a line break between its records is read: the break
        /// is passed over.
        /// </summary>
        [Fact]
        public void UpdateFileWithALineBreakBetweenRecordsIsRead()
        {
            Build(false);
            // the image follows its name "Image1" and its length (8 bytes); the break goes before
            // its second record
            byte[] file = File.ReadAllBytes(m_File);
            int name = Array.IndexOf(file, (byte)'I', 0);
            while (System.Text.Encoding.ASCII.GetString(file, name, 6) != "Image1")
                name = Array.IndexOf(file, (byte)'I', name + 1);
            int first = Array.IndexOf(file, (byte)':', name + 6 + 8);
            // ':', then the record's data length, and that many bytes and five more
            int second = first + 1 + file[first + 1] + 5;
            byte[] broken = new byte[file.Length + 2];
            Array.Copy(file, broken, second);
            broken[second] = (byte)'\r';
            broken[second + 1] = (byte)'\n';
            Array.Copy(file, second, broken, second + 2, file.Length - second);
            BitConverter.GetBytes(BitConverter.ToInt64(file, name + 6) + 2).CopyTo(broken, name + 6);
            File.WriteAllBytes(m_File, broken);
            System.Threading.Tasks.Task<bool> read = System.Threading.Tasks.Task.Run(() => new UCTP1Update().ReadUpdateFile(m_File));
            Assert.True(read.Wait(20000), "the update file was not read in 20 s");
            Assert.True(read.Result);
            File.Delete(m_File);
        }

        [Fact]
        public void CorruptOrTruncatedUpdateFileIsRefused()
        {
            Build(true);
            Assert.False(new UCTP1Update().ReadUpdateFile(m_File));

            Build(false);
            using (FileStream fs = new FileStream(m_File, FileMode.Open))
                fs.SetLength(fs.Length / 2);
            Assert.False(new UCTP1Update().ReadUpdateFile(m_File));
            File.Delete(m_File);
            File.Delete(m_File + ".hex");
        }
    }
}
