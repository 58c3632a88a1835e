using System;
using System.Collections;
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
    /// The tray firmware update (UCTP1Update, as FormHardware joins it): an update file built from
    /// tests/data/TrayFirmware.hex and two configuration records, read back and applied.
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
        /// The image the update carries: each Intel HEX record as ':' and its bytes.
        /// </summary>
        static MemoryStream Image(bool corrupt)
        {
            string hex = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "TrayFirmware.hex");
            MemoryStream ms = new MemoryStream();
            foreach (string line in File.ReadAllLines(hex))
            {
                if (!line.StartsWith(":"))
                    continue;
                ms.WriteByte((byte)':');
                for (int i = 1; i + 1 < line.Length; i += 2)
                    ms.WriteByte(Convert.ToByte(line.Substring(i, 2), 16));
            }
            if (corrupt)
            {
                ms.Position = 20;
                ms.WriteByte(0x55);
            }
            return ms;
        }

        static PicConfiguration Pic(string name, short id, int pmHigh)
        {
            PicConfiguration pic = new PicConfiguration();
            pic.DeviceName = name;
            pic.DeviceId = id;
            pic.DeviceType = 1;
            pic.WriteBlock = 8;
            pic.ReadBlock = 64;
            pic.BytesPerAddress = 1;
            pic.EraseBlock = 64;
            pic.PmRangeLow = 0;
            pic.PmRangeHigh = pmHigh;
            pic.UsRangeLow = 0x200000;
            pic.UsRangeHigh = 0x200007;
            pic.CfgRangeLow = 0x300000;
            pic.CfgRangeHigh = 0x30000D;
            return pic;
        }

        void Build(bool corrupt)
        {
            ArrayList pics = new ArrayList();
            pics.Add(Pic("PIC18F4520", 0x1080 / 32, 0x7FFF));
            pics.Add(Pic("PIC18F452", 0x0420 / 32, 0x3F));
            new UCTP1Update().BuildUpdate(m_File, pics, Image(corrupt));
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
        }
    }
}
