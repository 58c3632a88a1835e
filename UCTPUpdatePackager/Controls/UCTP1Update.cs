using SelreRo;
using BralaVex;
using PeldaTia;
using BriroMexPort;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace UCTPUpdatePackager.Controls
{
  internal class UCTP1Update : UserControl
  {
    private UCTP1Update.StatusTextChangeHandler m_StatusTextChange;
    private UCTP1Update.StatusProgressChangeHandler m_StatusProgressChange;
    private Frammer m_Frammer;
    private ArrayList m_PicConfigurations = new ArrayList();
    private ArrayList m_SensorPorts;
    private int m_PicDeviceId;
    private byte[] m_Image;
    private Container components;

    public event UCTP1Update.StatusTextChangeHandler StatusTextChange
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add => this.m_StatusTextChange = (UCTP1Update.StatusTextChangeHandler) Delegate.Combine((Delegate) this.m_StatusTextChange, (Delegate) value);
      [MethodImpl(MethodImplOptions.Synchronized)] remove => this.m_StatusTextChange = (UCTP1Update.StatusTextChangeHandler) Delegate.Remove((Delegate) this.m_StatusTextChange, (Delegate) value);
    }

    public event UCTP1Update.StatusProgressChangeHandler StatusProgressChange
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add => this.m_StatusProgressChange = (UCTP1Update.StatusProgressChangeHandler) Delegate.Combine((Delegate) this.m_StatusProgressChange, (Delegate) value);
      [MethodImpl(MethodImplOptions.Synchronized)] remove => this.m_StatusProgressChange = (UCTP1Update.StatusProgressChangeHandler) Delegate.Remove((Delegate) this.m_StatusProgressChange, (Delegate) value);
    }

    public UCTP1Update() => this.InitializeComponent();

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.Name = "UCTP1Update";
      this.Size = new Size(472, 256);
    }

    private bool ProgressChange(int min, int now, int max)
    {
      bool flag = false;
      if (this.m_StatusProgressChange != null)
        flag = this.m_StatusProgressChange((object) this, new StatusProgressEventArgs(min, now, max));
      return flag;
    }

    private void StatusText(string text)
    {
      if (this.m_StatusTextChange == null)
        return;
      this.m_StatusTextChange(text);
    }

    public bool BuildUpdate(string Filename, ArrayList PicConfigurations, MemoryStream msOut)
    {
      FileStream fileStream = new FileStream(Filename, FileMode.OpenOrCreate);
      BinaryWriter binaryWriter = new BinaryWriter((Stream) fileStream);
      int num1 = 1;
      binaryWriter.Write(num1);
      binaryWriter.Write("PicClasses");
      int count = PicConfigurations.Count;
      binaryWriter.Write(count);
      foreach (PicConfiguration picConfiguration in PicConfigurations)
        picConfiguration.Serialize(binaryWriter);
      binaryWriter.Write("Image1");
      long length = msOut.Length;
      binaryWriter.Write(length);
      msOut.Seek(0L, SeekOrigin.Begin);
      for (long index = 0; index < length; ++index)
      {
        byte num2 = (byte) msOut.ReadByte();
        binaryWriter.Write(num2);
      }
      binaryWriter.Write("TheEnd");
      binaryWriter.Close();
      fileStream.Close();
      return true;
    }

    public bool ReadUpdateFile(string Filename)
    {
      bool flag = false;
      FileStream fileStream = new FileStream(Filename, FileMode.Open);
      BinaryReader binaryReader = new BinaryReader((Stream) fileStream);
      try
      {
        binaryReader.ReadInt32();
        binaryReader.ReadString();
        int num2 = binaryReader.ReadInt32();
        for (int index = 0; index < num2; ++index)
        {
          PicConfiguration picConfiguration = new PicConfiguration();
          picConfiguration.Deserialize(binaryReader);
          this.m_PicConfigurations.Add((object) picConfiguration);
        }
        binaryReader.ReadString();
        long num3 = binaryReader.ReadInt64();
        this.m_Image = binaryReader.ReadBytes((int) num3);
        binaryReader.ReadString();
        binaryReader.Close();
        fileStream.Close();
        flag = this.ValidateData() >= 0;
      }
      catch (Exception)
      {
      }
      return flag;
    }

    private bool StartProgramMode()
    {
      foreach (SensorPort sensorPort in this.m_SensorPorts)
      {
        if (sensorPort.Power)
        {
          if (sensorPort.IsSensorLinked)
            sensorPort.KillCOM();
          sensorPort.Power = false;
        }
        sensorPort.TrayLedControl(ELedMode.BlinkRed);
      }
      DataPacket dataPacket = new DataPacket();
      dataPacket.AddSend(ETrayCMD.PgmMode);
      dataPacket.AddSend((byte) 0);
      return this.m_Frammer.SendData(dataPacket);
    }

    private bool EndProgramMode()
    {
      DataPacket dataPacket = new DataPacket();
      byte num1 = 1;
      byte num2 = 1;
      long num3 = 32767;
      dataPacket.AddSend(ETrayCMD.WREEData);
      dataPacket.AddSend((byte) ((int) num1 / (int) num2));
      dataPacket.AddSend((byte) (num3 & (long) byte.MaxValue));
      dataPacket.AddSend((byte) ((num3 & 65280L) / 256L));
      dataPacket.AddSend((byte) ((num3 & 16711680L) / 65536L));
      dataPacket.AddSend((byte) 0);
      dataPacket.ExpectedReturnCount = (short) 1;
      dataPacket.ReceiveDelay = 2000;
      if (this.m_Frammer.SendData(dataPacket))
      {
        dataPacket.Clear();
        dataPacket.AddSend((byte) 0);
        dataPacket.AddSend((byte) 0);
        dataPacket.ExpectedReturnCount = (short) 0;
        if (this.m_Frammer.SendData(dataPacket))
        {
          foreach (SensorPort sensorPort in this.m_SensorPorts)
          {
            sensorPort.Power = true;
            sensorPort.TrayLedControl(ELedMode.Green);
          }
          return true;
        }
      }
      return false;
    }

    private bool GetDeviceId()
    {
      DataPacket dataPacket = new DataPacket();
      byte num1 = 2;
      byte num2 = 1;
      long num3 = 4194302;
      dataPacket.Clear();
      dataPacket.AddSend(ETrayCMD.RdFlashBlock);
      dataPacket.AddSend((byte) ((int) num1 / (int) num2));
      dataPacket.AddSend((byte) (num3 & (long) byte.MaxValue));
      dataPacket.AddSend((byte) ((num3 & 65280L) / 256L));
      dataPacket.AddSend((byte) ((num3 & 16711680L) / 65536L));
      dataPacket.ExpectedReturnCount = (short) (5 + (int) dataPacket.m_SendData[1]);
      if (this.m_Frammer.SendData(dataPacket))
      {
        this.m_PicDeviceId = ((int) dataPacket.m_RcvdData[6] * 256 + (int) dataPacket.m_RcvdData[5]) / 32 /*0x20*/;
        return true;
      }
      return false;
    }

    public bool ApplyUpdate(Frammer frammer)
    {
      bool flag1 = false;
      bool writesOk = true;
      this.m_Frammer = frammer;
      this.m_Frammer.ReallyBusy = true;
      this.m_SensorPorts = frammer.SensorPorts;
      Cursor current = Cursor.Current;
      Cursor.Current = Cursors.WaitCursor;
      if (this.StartProgramMode())
      {
        if (this.GetDeviceId())
        {
          PicConfiguration picConfiguration = (PicConfiguration) null;
          foreach (PicConfiguration picConfigurations in this.m_PicConfigurations)
          {
            if ((int) picConfigurations.DeviceId == this.m_PicDeviceId)
            {
              picConfiguration = picConfigurations;
              break;
            }
          }
          if (picConfiguration != null)
          {
            MemoryStream memoryStream1 = new MemoryStream();
            StreamWriter streamWriter1 = new StreamWriter((Stream) memoryStream1);
            MemoryStream memoryStream2 = new MemoryStream();
            StreamWriter streamWriter2 = new StreamWriter((Stream) memoryStream2);
            MemoryStream memoryStream3 = new MemoryStream();
            StreamWriter streamWriter3 = new StreamWriter((Stream) memoryStream3);
            MemoryStream memoryStream4 = new MemoryStream();
            StreamWriter streamWriter4 = new StreamWriter((Stream) memoryStream4);
            if (1 == (int) picConfiguration.DeviceType)
            {
              if (this.ImportP18Data(streamWriter1, streamWriter2, streamWriter3, streamWriter4) >= 0)
              {
                if (memoryStream1.Length > 0L)
                  this.EraseRangeDevMem(picConfiguration.PmRangeLow, picConfiguration.PmRangeHigh, picConfiguration.EraseBlock);
                if (memoryStream3.Length > 0L)
                  this.EraseRangeDevMem(picConfiguration.UsRangeLow, picConfiguration.UsRangeHigh, picConfiguration.EraseBlock);
                if (memoryStream1.Length > 0L)
                {
                  memoryStream1.Seek(0L, SeekOrigin.Begin);
                  writesOk &= this.WriteRangeDevMem(picConfiguration.WriteBlock, picConfiguration.BytesPerAddress, ETrayCMD.WTFlash, memoryStream1) >= 0;
                }
                if (memoryStream2.Length > 0L)
                {
                  memoryStream2.Seek(0L, SeekOrigin.Begin);
                  writesOk &= this.WriteRangeDevMem((byte) 1, (byte) 1, ETrayCMD.WREEData, memoryStream2) >= 0;
                }
                if (memoryStream3.Length > 0L)
                {
                  memoryStream3.Seek(0L, SeekOrigin.Begin);
                  writesOk &= this.WriteRangeDevMem(picConfiguration.WriteBlock, (byte) 1, ETrayCMD.WTFlash, memoryStream3) >= 0;
                }
                if (memoryStream4.Length > 0L)
                  memoryStream4.Seek(0L, SeekOrigin.Begin);
              }
            }
            else if (this.ImportP16Data(streamWriter1, streamWriter2) >= 0)
            {
              if (memoryStream1.Length > 0L)
              {
                memoryStream1.Seek(0L, SeekOrigin.Begin);
                writesOk &= this.WriteRangeDevMem(picConfiguration.WriteBlock, picConfiguration.BytesPerAddress, ETrayCMD.WTFlash, memoryStream1) >= 0;
              }
              if (memoryStream2.Length > 0L)
              {
                memoryStream2.Seek(0L, SeekOrigin.Begin);
                writesOk &= this.WriteRangeDevMem((byte) 1, (byte) 1, ETrayCMD.WREEData, memoryStream2) >= 0;
              }
            }
            streamWriter1.Close();
            memoryStream1.Close();
            streamWriter2.Close();
            memoryStream2.Close();
            streamWriter3.Close();
            memoryStream3.Close();
            streamWriter4.Close();
            memoryStream4.Close();
          }
        }
        flag1 = this.EndProgramMode() && writesOk;
      }
      Cursor.Current = current;
      frammer.ReallyBusy = false;
      return flag1;
    }

    private int EraseRangeDevMem(int AddrL, int AddrH, short DeviceErsBlock)
    {
      string str1 = "Erase memory {0}% complete";
      DataPacket dataPacket = new DataPacket();
      int num1 = AddrL;
      int num2 = -1;
      while (num1 < AddrH + 1)
      {
        this.ProgressChange(0, num1, AddrH + 1);
        int num3 = num1 * 100 / (AddrH + 1);
        if (num2 != num3)
        {
          num2 = num3;
          string str2 = string.Format(str1, (object) num3);
          this.StatusText(str2);
        }
        dataPacket.Clear();
        dataPacket.AddSend((byte) 3);
        dataPacket.AddSend((byte) 1);
        dataPacket.AddSend((byte) (num1 & (int) byte.MaxValue));
        dataPacket.AddSend((byte) ((num1 & 65280) / 256));
        dataPacket.AddSend((byte) ((num1 & 16711680) / 65536));
        dataPacket.ExpectedReturnCount = (short) 1;
        dataPacket.ReceiveDelay = 0;
        this.m_Frammer.SendData(dataPacket);
        num1 += (int) DeviceErsBlock;
      }
      this.ProgressChange(0, 0, 0);
      return 1;
    }

    private int WriteRangeDevMem(
      byte BlockSize,
      byte BytesPerAddr,
      ETrayCMD BCom,
      MemoryStream ms)
    {
      int num1 = 0;
      string str1;
      DataPacket dataPacket1 = new DataPacket();
      DataPacket dataPacket2 = new DataPacket();
      StreamReader streamReader = new StreamReader((Stream) ms);
      string str2 = "Updating {0}% complete";
      int num3 = -1;
      this.ProgressChange(0, 0, (int) ms.Length);
      while ((str1 = streamReader.ReadLine()) != null)
      {
        this.ProgressChange(0, (int) ms.Position, (int) ms.Length);
        int num4 = (int) (ms.Position * 100L / ms.Length);
        if (num3 != num4)
        {
          num3 = num4;
          string str3 = string.Format(str2, (object) num4);
          this.StatusText(str3);
          Cursor.Current = Cursors.WaitCursor;
        }
        int num5 = (str1.Length - 7) / 3;
        dataPacket1.Clear();
        long num6 = (Convert.ToInt64("1" + str1.Substring(0, 6), 16) & 16777215L) / (long) BytesPerAddr;
        dataPacket1.AddSend(BCom);
        dataPacket1.AddSend((byte) (num5 / (int) BlockSize));
        dataPacket1.AddSend((byte) (num6 & (long) byte.MaxValue));
        dataPacket1.AddSend((byte) ((num6 & 65280L) / 256L));
        dataPacket1.AddSend((byte) ((num6 & 16711680L) / 65536L));
        for (int index = 0; index < num5; ++index)
        {
          byte num7 = Convert.ToByte(str1.Substring(index * 3 + 7, 2), 16);
          dataPacket1.AddSend(num7);
        }
        dataPacket1.ExpectedReturnCount = (short) 1;
        dataPacket1.ReceiveDelay = 0;
        int num8 = 3;
        while (num8-- > 0)
        {
          if (this.m_Frammer.SendData(dataPacket1) && (int) dataPacket1.RcvdSize == (int) dataPacket1.ExpectedReturnCount && (int) dataPacket1.m_RcvdData[0] == (int) (byte) BCom)
          {
            dataPacket2.Clear();
            dataPacket2.AddSend((ETrayCMD) ((int) (byte) BCom - 1));
            dataPacket2.AddSend((byte) num5);
            dataPacket2.AddSend((byte) (num6 & (long) byte.MaxValue));
            dataPacket2.AddSend((byte) ((num6 & 65280L) / 256L));
            dataPacket2.AddSend((byte) ((num6 & 16711680L) / 65536L));
            dataPacket2.ExpectedReturnCount = (short) num5;
            if (!this.m_Frammer.SendData(dataPacket2) || (int) dataPacket2.m_RcvdData[0] != (int) (byte) BCom - 1)
              continue;
            bool verified = true;
            for (int order = 2; order < (int) dataPacket1.SendSize; ++order)
            {
              if ((int) dataPacket2.m_RcvdData[order] != (int) dataPacket1.m_SendData[order])
              {
                verified = false;
                break;
              }
            }
            if (verified)
              break;
          }
        }
        if (num8 < 0)
          num1 = -1;
      }
      this.ProgressChange(0, 0, 0);
      this.StatusText("Updating... Please wait.");
      return num1;
    }

    private string Dec2Hex(long MyInteger, int MyWidth)
    {
      string str1;
      string format = "{0:X" + (object) MyWidth + "}";
      string str2;
      str1 = str2 = string.Format(format, (object) MyInteger);
      if (str1.Length > MyWidth)
        str2 = str1.Substring(str1.Length - MyWidth, MyWidth);
      Trace.Assert(str2.Length == MyWidth);
      return str2;
    }

    private int ValidateData()
    {
      int num = 0;
      int index1 = 0;
      while (index1 < this.m_Image.Length)
      {
        switch ((char) this.m_Image[index1])
        {
          case '!':
            num = 1;
            ++index1;
            continue;
          case ':':
            ++index1;
            byte num1 = this.m_Image[index1];
            byte num2 = this.m_Image[index1 + 3];
            int num3 = 0;
            for (int index2 = 0; index2 <= (int) num1 + 4; ++index2)
            {
              num3 += (int) this.m_Image[index1];
              ++index1;
            }
            if ((num3 & (int) byte.MaxValue) != 0)
              num = -3;
            if (1 == (int) num2)
            {
              index1 = this.m_Image.Length;
              continue;
            }
            continue;
          default:
            ++index1;
            continue;
        }
      }
      return num;
    }

    private int ImportP18Data(
      StreamWriter PMOut,
      StreamWriter EEOut,
      StreamWriter UIDOut,
      StreamWriter CFGOut)
    {
      int num1 = 0;
      long num2 = 0;
      byte[] numArray = new byte[256 /*0x0100*/];
      int index1 = 0;
      while (index1 < this.m_Image.Length)
      {
        switch ((char) this.m_Image[index1])
        {
          case '!':
            num1 = 1;
            ++index1;
            continue;
          case ':':
            for (int index2 = 0; index2 <= (int) byte.MaxValue; ++index2)
              numArray[index2] = byte.MaxValue;
            ++index1;
            string hexstr = "";
            byte num3 = (byte) ((uint) this.m_Image[index1] + 5U);
            byte num4;
            for (num4 = (byte) 0; (int) num4 < (int) num3; ++num4)
              hexstr += string.Format("{0:X2}", (object) this.m_Image[index1++]);
            byte num5 = Convert.ToByte(hexstr.Substring(0, 2), 16);
            long num6 = (long) (Convert.ToUInt32("1" + hexstr.Substring(2, 4), 16) & 65535U);
            byte num7 = Convert.ToByte(hexstr.Substring(6, 2), 16);
            string str1 = hexstr.Substring(8, (int) num5 * 2);
            byte num8 = num7;
            int num9;
            switch ((int) num8)
            {
              case 0:
                long num10 = num6 % 16L;
                for (num9 = 0; num9 <= (int) num5 - 1; ++num9)
                  numArray[num9 + num10] = Convert.ToByte(str1.Substring(num9 * 2, 2), 16);
                if (num2 >= 0L && num2 <= 31L)
                {
                  long num11 = num2 * 65536L + (num6 & 65520L);
                  byte index3 = 0;
                  while ((int) index3 < (int) num5)
                  {
                    StringBuilder stringBuilder = new StringBuilder(this.Dec2Hex(num11, 6) + " ");
                    for (int index4 = (int) index3; index4 <= (int) index3 + 15; ++index4)
                    {
                      stringBuilder.Append(this.Dec2Hex((long) numArray[index4], 2) + " ");
                      ++num11;
                    }
                    index3 += (byte) 16 /*0x10*/;
                    PMOut.WriteLine(stringBuilder.ToString());
                    PMOut.Flush();
                  }
                  continue;
                }
                if (32L == num2)
                {
                  long num12 = num2 * 65536L + (num6 & 65520L);
                  byte index5 = 0;
                  while ((int) index5 < (int) num5)
                  {
                    StringBuilder stringBuilder = new StringBuilder(this.Dec2Hex(num12, 6) + " ");
                    for (int index6 = (int) index5; index6 <= (int) index5 + 15; ++index6)
                    {
                      stringBuilder.Append(this.Dec2Hex((long) numArray[index6], 2) + " ");
                      ++num12;
                    }
                    index5 += (byte) 16 /*0x10*/;
                    UIDOut.WriteLine(stringBuilder.ToString());
                    UIDOut.Flush();
                  }
                  continue;
                }
                if (48L == num2)
                {
                  long num13 = num2 * 65536L + (num6 & 65520L);
                  byte index7 = 0;
                  while ((int) index7 < (int) num5)
                  {
                    StringBuilder stringBuilder = new StringBuilder(this.Dec2Hex(num13, 6) + " ");
                    for (int index8 = (int) index7; index8 <= (int) index7 + 15; ++index8)
                    {
                      stringBuilder.Append(this.Dec2Hex((long) numArray[index8], 2) + " ");
                      ++num13;
                    }
                    index7 += (byte) 16 /*0x10*/;
                    CFGOut.WriteLine(stringBuilder.ToString());
                    CFGOut.Flush();
                  }
                  continue;
                }
                if (240L != num2)
                  continue;
                long num14 = num6 & 65520L;
                byte index9 = 0;
                while ((int) index9 < (int) num5)
                {
                  StringBuilder stringBuilder = new StringBuilder(this.Dec2Hex(num14, 6) + " ");
                  for (int index10 = (int) index9; index10 <= (int) index9 + 15; ++index10)
                  {
                    stringBuilder.Append(this.Dec2Hex((long) numArray[index10], 2) + " ");
                    ++num14;
                  }
                  index9 += (byte) 16 /*0x10*/;
                  EEOut.WriteLine(stringBuilder.ToString());
                  EEOut.Flush();
                }
                continue;
              case 1:
                index1 = this.m_Image.Length;
                continue;
              case 4:
                break;
              default:
                continue;
            }
            num2 = (long) (Convert.ToInt32("1" + hexstr.Substring(8, 4), 16) & (int) ushort.MaxValue);
            continue;
          default:
            ++index1;
            continue;
        }
      }
      return num1;
    }

    private int ImportP16Data(StreamWriter PMOut, StreamWriter EEOut)
    {
      int num1 = 0;
      long num2 = 0;
      byte[] numArray = new byte[256 /*0x0100*/];
      int index1 = 0;
      while (index1 < this.m_Image.Length)
      {
        switch ((char) this.m_Image[index1])
        {
          case '!':
            num1 = 1;
            ++index1;
            continue;
          case ':':
            for (int index2 = 0; index2 <= (int) byte.MaxValue; ++index2)
              numArray[index2] = byte.MaxValue;
            ++index1;
            string hexstr = "";
            byte num3 = (byte) ((uint) this.m_Image[index1] + 5U);
            byte num4;
            for (num4 = (byte) 0; (int) num4 < (int) num3; ++num4)
              hexstr += string.Format("{0:X2}", (object) this.m_Image[index1++]);
            byte num5 = Convert.ToByte(hexstr.Substring(0, 2), 16);
            long num6 = (long) (Convert.ToUInt32("1" + hexstr.Substring(2, 4), 16) & 65535U);
            byte num7 = Convert.ToByte(hexstr.Substring(6, 2), 16);
            string str1 = hexstr.Substring(8, (int) num5 * 2);
            byte num8 = num7;
            int num9;
            switch ((int) num8)
            {
              case 0:
                long num10 = num6 % 16L;
                for (num9 = 0; num9 <= (int) num5 - 1; ++num9)
                  numArray[num9 + num10] = Convert.ToByte(str1.Substring(num9 * 2, 2), 16);
                if (0L != num2)
                  continue;
                if (num6 >= 0L && num6 <= 8191L)
                {
                  long num11 = num2 * 65536L + (num6 & 65520L);
                  byte index3 = 0;
                  while ((int) index3 < (int) num5)
                  {
                    StringBuilder stringBuilder = new StringBuilder(this.Dec2Hex(num11, 6) + " ");
                    for (int index4 = (int) index3; index4 <= (int) index3 + 15; ++index4)
                    {
                      stringBuilder.Append(this.Dec2Hex((long) numArray[index4], 2) + " ");
                      ++num11;
                    }
                    index3 += (byte) 16 /*0x10*/;
                    PMOut.WriteLine(stringBuilder.ToString());
                    PMOut.Flush();
                  }
                  continue;
                }
                if (!(num6 >= 8448L & num6 <= 8959L))
                  continue;
                long num12 = num6 & 65520L;
                byte index5 = 0;
                while ((int) index5 < (int) num5)
                {
                  StringBuilder stringBuilder = new StringBuilder(this.Dec2Hex(num12, 6) + " ");
                  for (int index6 = (int) index5; index6 <= (int) index5 + 15; ++index6)
                  {
                    stringBuilder.Append(this.Dec2Hex((long) numArray[index6], 2) + " ");
                    ++num12;
                  }
                  index5 += (byte) 16 /*0x10*/;
                  EEOut.WriteLine(stringBuilder.ToString());
                  EEOut.Flush();
                }
                continue;
              case 1:
                index1 = this.m_Image.Length;
                continue;
              case 4:
                break;
              default:
                continue;
            }
            num2 = (long) (Convert.ToUInt32("1" + hexstr.Substring(8, 4), 16) & 65535U);
            continue;
          default:
            ++index1;
            continue;
        }
      }
      return num1;
    }

    public delegate bool StatusProgressChangeHandler(
      object sender,
      StatusProgressEventArgs e);

    public delegate void StatusTextChangeHandler(string status);
  }
}
