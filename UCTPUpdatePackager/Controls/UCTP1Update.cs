/*
 * Packages a list of device configurations and a binary record image into one update file, and
 * later reads such a file back and programs a connected device with it. ApplyUpdate drives the
 * sequence: it enters program mode, reads the device ID and picks the matching configuration. It
 * then converts the image into hex text lines with ImportP18Data or ImportP16Data, and erases and
 * writes each memory region through the Frammer with write-verify retries. ReadUpdateFile must run
 * first, because it fills m_PicConfigurations and m_Image, which ApplyUpdate and the parsers read.
 * Progress and status reach the host only through the two events.
 */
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
    /// <summary>
    /// Taken from the Frammer at the start of ApplyUpdate; StartProgramMode and EndProgramMode both
    /// iterate it.
    /// </summary>
    private ArrayList m_SensorPorts;
    /// <summary>
    /// Set by GetDeviceId and compared with each configuration's DeviceId.
    /// </summary>
    private int m_PicDeviceId;
    /// <summary>
    /// Raw image bytes loaded by ReadUpdateFile; ValidateData and both import methods walk it from
    /// index 0.
    /// </summary>
    private byte[] m_Image;
    private Container components;

    public event UCTP1Update.StatusTextChangeHandler StatusTextChange
    {
      // The synchronized accessors lock on the instance, so concurrent subscribe and unsubscribe
      // calls cannot lose a handler while the delegate chain is rebuilt.
      [MethodImpl(MethodImplOptions.Synchronized)] add => this.m_StatusTextChange = (UCTP1Update.StatusTextChangeHandler) Delegate.Combine(this.m_StatusTextChange, value);
      [MethodImpl(MethodImplOptions.Synchronized)] remove => this.m_StatusTextChange = (UCTP1Update.StatusTextChangeHandler) Delegate.Remove(this.m_StatusTextChange, value);
    }

    public event UCTP1Update.StatusProgressChangeHandler StatusProgressChange
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add => this.m_StatusProgressChange = (UCTP1Update.StatusProgressChangeHandler) Delegate.Combine(this.m_StatusProgressChange, value);
      [MethodImpl(MethodImplOptions.Synchronized)] remove => this.m_StatusProgressChange = (UCTP1Update.StatusProgressChangeHandler) Delegate.Remove(this.m_StatusProgressChange, value);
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

    /// <summary>
    /// Returns false when nobody listens. With several handlers, the multicast call yields only the
    /// last handler's result, and every caller here ignores the value.
    /// </summary>
    private bool ProgressChange(int min, int now, int max)
    {
      bool keepGoing = false;
      if (this.m_StatusProgressChange != null)
        keepGoing = this.m_StatusProgressChange(this, new StatusProgressEventArgs(min, now, max));
      return keepGoing;
    }

    private void StatusText(string text)
    {
      if (this.m_StatusTextChange == null)
        return;
      this.m_StatusTextChange(text);
    }

    /// <summary>
    /// File layout, all written through BinaryWriter: Int32 version 1, the string "PicClasses", an
    /// Int32 count, each configuration's Serialize output, the string "Image1", an Int64 byte
    /// count, the image bytes, then the string "TheEnd". ReadUpdateFile reads the same sequence
    /// field by field.
    /// </summary>
    public bool BuildUpdate(string Filename, ArrayList PicConfigurations, MemoryStream msOut)
    {
      FileStream fileStream = new FileStream(Filename, FileMode.OpenOrCreate);
      BinaryWriter binaryWriter = new BinaryWriter(fileStream);
      int version = 1;
      binaryWriter.Write(version);
      binaryWriter.Write("PicClasses");
      int count = PicConfigurations.Count;
      binaryWriter.Write(count);
      foreach (PicConfiguration picConfiguration in PicConfigurations)
        picConfiguration.Serialize(binaryWriter);
      binaryWriter.Write("Image1");
      long length = msOut.Length;
      binaryWriter.Write(length);
      // The whole stream is copied from its start, wherever the caller left its position. The
      // length is taken before the loop, so exactly that many bytes follow the count.
      msOut.Seek(0L, SeekOrigin.Begin);
      for (long index = 0; index < length; ++index)
      {
        binaryWriter.Write((byte) msOut.ReadByte());
      }
      binaryWriter.Write("TheEnd");
      binaryWriter.Close();
      fileStream.Close();
      return true;
    }

    /// <summary>
    /// Configurations are appended to m_PicConfigurations rather than replacing it, so after a
    /// second call ApplyUpdate's first-match search still finds the earlier file's entries first.
    /// Any exception, including one from a truncated file, yields false. Otherwise the result is
    /// true when ValidateData returns 0 or 1.
    /// </summary>
    public bool ReadUpdateFile(string Filename)
    {
      bool valid = false;
      FileStream fileStream = new FileStream(Filename, FileMode.Open);
      BinaryReader binaryReader = new BinaryReader(fileStream);
      try
      {
        // The version and the marker strings are read only to advance the stream; their values are
        // never compared.
        binaryReader.ReadInt32();
        binaryReader.ReadString();
        int configurationCount = binaryReader.ReadInt32();
        for (int index = 0; index < configurationCount; ++index)
        {
          PicConfiguration picConfiguration = new PicConfiguration();
          picConfiguration.Deserialize(binaryReader);
          this.m_PicConfigurations.Add(picConfiguration);
        }
        binaryReader.ReadString();
        long imageLength = binaryReader.ReadInt64();
        // ReadBytes returns fewer bytes if the file ends early, so m_Image can be shorter than the
        // stored length, and ValidateData then scans whatever arrived.
        this.m_Image = binaryReader.ReadBytes((int) imageLength);
        binaryReader.ReadString();
        binaryReader.Close();
        fileStream.Close();
        valid = this.ValidateData() >= 0;
      }
      catch (Exception)
      {
      }
      return valid;
    }

    /// <summary>
    /// Every powered port is switched off, with its link closed first when one is up. Every port's
    /// tray LED is set to blinking red before the PgmMode command goes out, and the result is the
    /// Frammer's send result.
    /// </summary>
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

    /// <summary>
    /// Sends one WREEData packet: count byte 1 / 1 = 1, address 32767 split low to high as 0xFF,
    /// 0x7F, 0x00, then data byte 0, waiting with a 2000 receive delay for one reply byte. Only if
    /// that succeeds is a second packet of two zero bytes sent with no reply expected, and only
    /// after both succeed are the ports powered and set to green.
    /// </summary>
    private bool EndProgramMode()
    {
      DataPacket dataPacket = new DataPacket();
      byte byteCount = 1;
      byte blockSize = 1;
      long address = 32767;
      dataPacket.AddSend(ETrayCMD.WREEData);
      dataPacket.AddSend((byte) (byteCount / blockSize));
      dataPacket.AddSend((byte) (address & byte.MaxValue));
      dataPacket.AddSend((byte) ((address & 65280L) / 256L));
      dataPacket.AddSend((byte) ((address & 16711680L) / 65536L));
      dataPacket.AddSend((byte) 0);
      dataPacket.ExpectedReturnCount = 1;
      dataPacket.ReceiveDelay = 2000;
      if (this.m_Frammer.SendData(dataPacket))
      {
        dataPacket.Clear();
        dataPacket.AddSend((byte) 0);
        dataPacket.AddSend((byte) 0);
        dataPacket.ExpectedReturnCount = 0;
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

    /// <summary>
    /// Reads two bytes from address 4194302, sent as 0xFE, 0xFF, 0x3F. The expected reply length is
    /// 5 plus the count byte at m_SendData[1], here 7. The ID is the little-endian word in reply
    /// bytes 5 and 6 divided by 32, which drops the low five bits: 0x20 and 0x12 give 0x1220 =
    /// 4640, and 4640 / 32 = 145.
    /// </summary>
    private bool GetDeviceId()
    {
      DataPacket dataPacket = new DataPacket();
      byte byteCount = 2;
      byte blockSize = 1;
      long address = 4194302;
      dataPacket.Clear();
      dataPacket.AddSend(ETrayCMD.RdFlashBlock);
      dataPacket.AddSend((byte) (byteCount / blockSize));
      dataPacket.AddSend((byte) (address & byte.MaxValue));
      dataPacket.AddSend((byte) ((address & 65280L) / 256L));
      dataPacket.AddSend((byte) ((address & 16711680L) / 65536L));
      dataPacket.ExpectedReturnCount = (short) (5 + dataPacket.m_SendData[1]);
      if (this.m_Frammer.SendData(dataPacket))
      {
        this.m_PicDeviceId = (dataPacket.m_RcvdData[6] * 256 + dataPacket.m_RcvdData[5]) / 32 /*0x20*/;
        return true;
      }
      return false;
    }

    /// <summary>
    /// ReallyBusy stays true and the wait cursor stays up for the whole run; both are restored just
    /// before the single return.
    /// </summary>
    public bool ApplyUpdate(Frammer frammer)
    {
      bool updated = false;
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
          PicConfiguration picConfiguration = null;
          // The first configuration whose DeviceId matches wins; when none matches, nothing is
          // erased or written.
          foreach (PicConfiguration candidate in this.m_PicConfigurations)
          {
            if (candidate.DeviceId == this.m_PicDeviceId)
            {
              picConfiguration = candidate;
              break;
            }
          }
          if (picConfiguration != null)
          {
            MemoryStream programMemory = new MemoryStream();
            StreamWriter programWriter = new StreamWriter(programMemory);
            MemoryStream eepromMemory = new MemoryStream();
            StreamWriter eepromWriter = new StreamWriter(eepromMemory);
            MemoryStream userIdMemory = new MemoryStream();
            StreamWriter userIdWriter = new StreamWriter(userIdMemory);
            MemoryStream configMemory = new MemoryStream();
            StreamWriter configWriter = new StreamWriter(configMemory);
            // DeviceType 1 selects the ImportP18Data path, which also erases and writes user-ID
            // data. Any other value uses ImportP16Data, which fills only the program and EEPROM
            // streams and erases nothing first.
            if (1 == picConfiguration.DeviceType)
            {
              if (this.ImportP18Data(programWriter, eepromWriter, userIdWriter, configWriter) >= 0)
              {
                // A region is erased only when the import produced lines for it, and all erasing
                // happens before any write. The erase result is not checked.
                if (programMemory.Length > 0L)
                  this.EraseRangeDevMem(picConfiguration.PmRangeLow, picConfiguration.PmRangeHigh, picConfiguration.EraseBlock);
                if (userIdMemory.Length > 0L)
                  this.EraseRangeDevMem(picConfiguration.UsRangeLow, picConfiguration.UsRangeHigh, picConfiguration.EraseBlock);
                if (programMemory.Length > 0L)
                {
                  // The import leaves each stream at its end after flushing, so the stream is
                  // rewound before WriteRangeDevMem reads it line by line.
                  programMemory.Seek(0L, SeekOrigin.Begin);
                  writesOk &= this.WriteRangeDevMem(picConfiguration.WriteBlock, picConfiguration.BytesPerAddress, ETrayCMD.WTFlash, programMemory) >= 0;
                }
                if (eepromMemory.Length > 0L)
                {
                  eepromMemory.Seek(0L, SeekOrigin.Begin);
                  // EEPROM lines use block size 1 and one byte per address, so each line's address
                  // is sent unchanged and the count byte equals the number of data bytes.
                  writesOk &= this.WriteRangeDevMem(1, 1, ETrayCMD.WREEData, eepromMemory) >= 0;
                }
                if (userIdMemory.Length > 0L)
                {
                  userIdMemory.Seek(0L, SeekOrigin.Begin);
                  writesOk &= this.WriteRangeDevMem(picConfiguration.WriteBlock, 1, ETrayCMD.WTFlash, userIdMemory) >= 0;
                }
                if (configMemory.Length > 0L)
                  configMemory.Seek(0L, SeekOrigin.Begin);
              }
            }
            else if (this.ImportP16Data(programWriter, eepromWriter) >= 0)
            {
              if (programMemory.Length > 0L)
              {
                programMemory.Seek(0L, SeekOrigin.Begin);
                writesOk &= this.WriteRangeDevMem(picConfiguration.WriteBlock, picConfiguration.BytesPerAddress, ETrayCMD.WTFlash, programMemory) >= 0;
              }
              if (eepromMemory.Length > 0L)
              {
                eepromMemory.Seek(0L, SeekOrigin.Begin);
                writesOk &= this.WriteRangeDevMem(1, 1, ETrayCMD.WREEData, eepromMemory) >= 0;
              }
            }
            // All four writers and streams are closed whichever import branch ran; they are
            // created anew on each call, so nothing carries over between updates.
            programWriter.Close();
            programMemory.Close();
            eepromWriter.Close();
            eepromMemory.Close();
            userIdWriter.Close();
            userIdMemory.Close();
            configWriter.Close();
            configMemory.Close();
          }
        }
        // EndProgramMode runs whenever program mode was entered, even if the device ID read failed
        // or no configuration matched, so the ports are powered back on in those cases. A failed
        // write makes the result false even when ending succeeds.
        updated = this.EndProgramMode() && writesOk;
      }
      Cursor.Current = current;
      frammer.ReallyBusy = false;
      return updated;
    }

    /// <summary>
    /// Walks from AddrL to AddrH in steps of DeviceErsBlock, sending one packet per step with
    /// command byte 3, count 1 and the three address bytes. DeviceErsBlock must be positive, or the
    /// address never advances. For AddrL 0, AddrH 0x7FFF and a block of 64, that is 32768 / 64 =
    /// 512 packets. Send results are ignored, and the method always returns 1.
    /// </summary>
    private int EraseRangeDevMem(int AddrL, int AddrH, short DeviceErsBlock)
    {
      string progressFormat = "Erase memory {0}% complete";
      DataPacket dataPacket = new DataPacket();
      int address = AddrL;
      int lastPercent = -1;
      while (address < AddrH + 1)
      {
        this.ProgressChange(0, address, AddrH + 1);
        // The percentage is measured against AddrH + 1, not against the span from AddrL, and the
        // status text changes only when the whole percent changes.
        int percent = address * 100 / (AddrH + 1);
        if (lastPercent != percent)
        {
          lastPercent = percent;
          this.StatusText(string.Format(progressFormat, percent));
        }
        dataPacket.Clear();
        dataPacket.AddSend((byte) 3);
        dataPacket.AddSend((byte) 1);
        dataPacket.AddSend((byte) (address & byte.MaxValue));
        dataPacket.AddSend((byte) ((address & 65280) / 256));
        dataPacket.AddSend((byte) ((address & 16711680) / 65536));
        dataPacket.ExpectedReturnCount = 1;
        dataPacket.ReceiveDelay = 0;
        this.m_Frammer.SendData(dataPacket);
        address += DeviceErsBlock;
      }
      // Resets the reported progress to zero once the loop has finished.
      this.ProgressChange(0, 0, 0);
      return 1;
    }

    /// <summary>
    /// Each input line is a six-digit hex address and a space, followed by hex byte pairs that each
    /// end in a space, as the import methods write them. Every line becomes one write packet, sent
    /// up to three times until the reply echoes the command byte and a read-back with the command
    /// value one lower returns the same bytes. Returns -1 if any line failed all three attempts,
    /// otherwise 0, and carries on after a failure.
    /// </summary>
    private int WriteRangeDevMem(
      byte BlockSize,
      byte BytesPerAddr,
      ETrayCMD BCom,
      MemoryStream ms)
    {
      int result = 0;
      string line;
      DataPacket writePacket = new DataPacket();
      DataPacket verifyPacket = new DataPacket();
      StreamReader streamReader = new StreamReader(ms);
      string progressFormat = "Updating {0}% complete";
      int lastPercent = -1;
      this.ProgressChange(0, 0, (int) ms.Length);
      while ((line = streamReader.ReadLine()) != null)
      {
        this.ProgressChange(0, (int) ms.Position, (int) ms.Length);
        int percent = (int) (ms.Position * 100L / ms.Length);
        if (lastPercent != percent)
        {
          lastPercent = percent;
          this.StatusText(string.Format(progressFormat, percent));
          Cursor.Current = Cursors.WaitCursor;
        }
        // Line length minus the 7-character address prefix, divided by 3 characters per byte: a
        // 16-byte line has 7 + 48 = 55 characters, and (55 - 7) / 3 = 16.
        int dataLength = (line.Length - 7) / 3;
        writePacket.Clear();
        // The leading "1" is masked off again by 0xFFFFFF. Dividing by BytesPerAddr turns the byte
        // address into the device address, so "000100" with two bytes per address sends 0x80.
        long address = (Convert.ToInt64("1" + line.Substring(0, 6), 16) & 16777215L) / BytesPerAddr;
        writePacket.AddSend(BCom);
        // The count byte is a number of blocks and integer division drops any remainder, so 16
        // bytes with block size 8 send 2.
        writePacket.AddSend((byte) (dataLength / BlockSize));
        writePacket.AddSend((byte) (address & byte.MaxValue));
        writePacket.AddSend((byte) ((address & 65280L) / 256L));
        writePacket.AddSend((byte) ((address & 16711680L) / 65536L));
        for (int index = 0; index < dataLength; ++index)
        {
          writePacket.AddSend(Convert.ToByte(line.Substring(index * 3 + 7, 2), 16));
        }
        writePacket.ExpectedReturnCount = 1;
        writePacket.ReceiveDelay = 0;
        int attemptsLeft = 3;
        // Post-decrement trace: success on the first try leaves attemptsLeft at 2. Three failures
        // take it from 3 through 2 and 1 to 0, and the fourth test sees 0, fails and leaves -1,
        // which is the only case the check below catches.
        while (attemptsLeft-- > 0)
        {
          if (this.m_Frammer.SendData(writePacket) && writePacket.RcvdSize == writePacket.ExpectedReturnCount && writePacket.m_RcvdData[0] == (byte) BCom)
          {
            verifyPacket.Clear();
            verifyPacket.AddSend((ETrayCMD) ((byte) BCom - 1));
            verifyPacket.AddSend((byte) dataLength);
            verifyPacket.AddSend((byte) (address & byte.MaxValue));
            verifyPacket.AddSend((byte) ((address & 65280L) / 256L));
            verifyPacket.AddSend((byte) ((address & 16711680L) / 65536L));
            verifyPacket.ExpectedReturnCount = (short) dataLength;
            // A failed read-back send or a wrong echoed command starts the write again and uses up
            // an attempt.
            if (!this.m_Frammer.SendData(verifyPacket) || verifyPacket.m_RcvdData[0] != (byte) BCom - 1)
              continue;
            bool verified = true;
            // Compares the reply with the sent packet byte for byte from index 2 onward, skipping
            // the command and count bytes at indexes 0 and 1 of the sent packet.
            for (int order = 2; order < writePacket.SendSize; ++order)
            {
              if (verifyPacket.m_RcvdData[order] != writePacket.m_SendData[order])
              {
                verified = false;
                break;
              }
            }
            if (verified)
              break;
          }
        }
        if (attemptsLeft < 0)
          result = -1;
      }
      this.ProgressChange(0, 0, 0);
      this.StatusText("Updating... Please wait.");
      return result;
    }

    /// <summary>
    /// Formats as uppercase hex, zero-padded to MyWidth, and keeps only the rightmost MyWidth
    /// digits when the value is wider: 0x1ABCDEF at width 6 gives "ABCDEF", and 0xA at width 2
    /// gives "0A".
    /// </summary>
    private string Dec2Hex(long MyInteger, int MyWidth)
    {
      string fullHex;
      string format = "{0:X" + MyWidth + "}";
      string hex;
      fullHex = hex = string.Format(format, MyInteger);
      if (fullHex.Length > MyWidth)
        hex = fullHex.Substring(fullHex.Length - MyWidth, MyWidth);
      Trace.Assert(hex.Length == MyWidth);
      return hex;
    }

    /// <summary>
    /// Scans m_Image as binary Intel HEX records, each introduced by a ':' byte and followed by
    /// length, two address bytes, type, data and checksum. Sets -3 when a record's bytes do not sum
    /// to zero modulo 256 and 1 when a '!' byte is seen, and returns the last value set, or 0 if
    /// neither happens.
    /// </summary>
    private int ValidateData()
    {
      int result = 0;
      int position = 0;
      while (position < this.m_Image.Length)
      {
        switch ((char) this.m_Image[position])
        {
          case '!':
            result = 1;
            ++position;
            continue;
          case ':':
            ++position;
            byte recordLength = this.m_Image[position];
            byte recordType = this.m_Image[position + 3];
            int checksum = 0;
            // Sums length + 5 bytes from the length byte on, checksum included: a record of length
            // 2 adds 7 bytes, and a valid record makes the low byte of the sum 0.
            for (int recordByte = 0; recordByte <= recordLength + 4; ++recordByte)
            {
              checksum += this.m_Image[position];
              ++position;
            }
            if ((checksum & byte.MaxValue) != 0)
              result = -3;
            // Type 1 ends the scan by jumping to the end of the image, so anything after it is
            // ignored.
            if (1 == recordType)
            {
              position = this.m_Image.Length;
              continue;
            }
            continue;
          default:
            // Bytes other than ':' and '!' between records are skipped one at a time.
            ++position;
            continue;
        }
      }
      return result;
    }

    /// <summary>
    /// Turns each data record of m_Image into hex text lines for one of four writers, chosen by the
    /// upper address from the latest type 4 record. Upper values 0 to 31 go to PMOut, 32 to UIDOut,
    /// 48 to CFGOut and 240 to EEOut, and other values are dropped. Type 1 stops parsing and other
    /// types are ignored. The return value follows ValidateData's '!' rule but involves no checksum
    /// check.
    /// </summary>
    private int ImportP18Data(
      StreamWriter PMOut,
      StreamWriter EEOut,
      StreamWriter UIDOut,
      StreamWriter CFGOut)
    {
      int result = 0;
      long upperAddress = 0;
      byte[] recordData = new byte[256 /*0x0100*/];
      int position = 0;
      while (position < this.m_Image.Length)
      {
        switch ((char) this.m_Image[position])
        {
          case '!':
            result = 1;
            ++position;
            continue;
          case ':':
            // Each record starts from a buffer of 0xFF, so bytes of a 16-byte line that the record
            // does not cover are written out as FF.
            for (int fillIndex = 0; fillIndex <= byte.MaxValue; ++fillIndex)
              recordData[fillIndex] = byte.MaxValue;
            ++position;
            string hexstr = "";
            // The length byte plus five more bytes (length, two address bytes, type and checksum)
            // span the whole record, and each byte is re-encoded as two hex digits so fields can
            // be cut out by character offset.
            byte recordSize = (byte) (this.m_Image[position] + 5U);
            byte recordByte;
            for (recordByte = 0; recordByte < recordSize; ++recordByte)
              hexstr += string.Format("{0:X2}", this.m_Image[position++]);
            byte recordLength = Convert.ToByte(hexstr.Substring(0, 2), 16);
            // Prefixing "1" and masking with 0xFFFF leaves the four-digit address as a plain
            // 16-bit value.
            long address = Convert.ToUInt32("1" + hexstr.Substring(2, 4), 16) & 65535U;
            byte recordType = Convert.ToByte(hexstr.Substring(6, 2), 16);
            string dataHex = hexstr.Substring(8, recordLength * 2);
            int dataIndex;
            switch (recordType)
            {
              case 0:
                // Data goes at the record's offset within its 16-byte line, so address 0x1234 with
                // length 4 fills buffer slots 4 to 7.
                long offset = address % 16L;
                for (dataIndex = 0; dataIndex <= recordLength - 1; ++dataIndex)
                  recordData[dataIndex + offset] = Convert.ToByte(dataHex.Substring(dataIndex * 2, 2), 16);
                if (upperAddress >= 0L && upperAddress <= 31L)
                {
                  // A line starts at the address rounded down to 16, plus upperAddress times
                  // 65536. Upper 2 and address 0x1234 give 0x021230, so the line reads "021230 ",
                  // then FF four times, the four data bytes and FF eight times, each pair followed
                  // by a space.
                  long lineAddress = upperAddress * 65536L + (address & 65520L);
                  byte lineStart = 0;
                  while (lineStart < recordLength)
                  {
                    StringBuilder stringBuilder = new StringBuilder(this.Dec2Hex(lineAddress, 6) + " ");
                    for (int byteIndex = lineStart; byteIndex <= lineStart + 15; ++byteIndex)
                    {
                      stringBuilder.Append(this.Dec2Hex(recordData[byteIndex], 2) + " ");
                      ++lineAddress;
                    }
                    lineStart += 16 /*0x10*/;
                    PMOut.WriteLine(stringBuilder.ToString());
                    PMOut.Flush();
                  }
                  continue;
                }
                if (32L == upperAddress)
                {
                  long lineAddress = upperAddress * 65536L + (address & 65520L);
                  byte lineStart = 0;
                  while (lineStart < recordLength)
                  {
                    StringBuilder stringBuilder = new StringBuilder(this.Dec2Hex(lineAddress, 6) + " ");
                    for (int byteIndex = lineStart; byteIndex <= lineStart + 15; ++byteIndex)
                    {
                      stringBuilder.Append(this.Dec2Hex(recordData[byteIndex], 2) + " ");
                      ++lineAddress;
                    }
                    lineStart += 16 /*0x10*/;
                    UIDOut.WriteLine(stringBuilder.ToString());
                    UIDOut.Flush();
                  }
                  continue;
                }
                if (48L == upperAddress)
                {
                  long lineAddress = upperAddress * 65536L + (address & 65520L);
                  byte lineStart = 0;
                  while (lineStart < recordLength)
                  {
                    StringBuilder stringBuilder = new StringBuilder(this.Dec2Hex(lineAddress, 6) + " ");
                    for (int byteIndex = lineStart; byteIndex <= lineStart + 15; ++byteIndex)
                    {
                      stringBuilder.Append(this.Dec2Hex(recordData[byteIndex], 2) + " ");
                      ++lineAddress;
                    }
                    lineStart += 16 /*0x10*/;
                    CFGOut.WriteLine(stringBuilder.ToString());
                    CFGOut.Flush();
                  }
                  continue;
                }
                if (240L != upperAddress)
                  continue;
                // EEPROM lines carry only the lower 16 bits of the address, with no upper part
                // added.
                long eepromAddress = address & 65520L;
                byte eepromStart = 0;
                while (eepromStart < recordLength)
                {
                  StringBuilder stringBuilder = new StringBuilder(this.Dec2Hex(eepromAddress, 6) + " ");
                  for (int byteIndex = eepromStart; byteIndex <= eepromStart + 15; ++byteIndex)
                  {
                    stringBuilder.Append(this.Dec2Hex(recordData[byteIndex], 2) + " ");
                    ++eepromAddress;
                  }
                  eepromStart += 16 /*0x10*/;
                  EEOut.WriteLine(stringBuilder.ToString());
                  EEOut.Flush();
                }
                continue;
              case 1:
                position = this.m_Image.Length;
                continue;
              case 4:
                break;
              default:
                continue;
            }
            // Only type 4 reaches this point: the first two data bytes, read as four hex digits,
            // become the upper address for the records that follow.
            upperAddress = Convert.ToInt32("1" + hexstr.Substring(8, 4), 16) & ushort.MaxValue;
            continue;
          default:
            ++position;
            continue;
        }
      }
      return result;
    }

    /// <summary>
    /// Parses records the same way as ImportP18Data, but uses a data record only while the upper
    /// address is 0. Addresses 0 to 8191 (0x1FFF) go to PMOut and 8448 to 8959 (0x2100 to 0x22FF)
    /// go to EEOut; everything else is dropped.
    /// </summary>
    private int ImportP16Data(StreamWriter PMOut, StreamWriter EEOut)
    {
      int result = 0;
      long upperAddress = 0;
      byte[] recordData = new byte[256 /*0x0100*/];
      int position = 0;
      while (position < this.m_Image.Length)
      {
        switch ((char) this.m_Image[position])
        {
          case '!':
            result = 1;
            ++position;
            continue;
          case ':':
            for (int fillIndex = 0; fillIndex <= byte.MaxValue; ++fillIndex)
              recordData[fillIndex] = byte.MaxValue;
            ++position;
            string hexstr = "";
            byte recordSize = (byte) (this.m_Image[position] + 5U);
            byte recordByte;
            for (recordByte = 0; recordByte < recordSize; ++recordByte)
              hexstr += string.Format("{0:X2}", this.m_Image[position++]);
            byte recordLength = Convert.ToByte(hexstr.Substring(0, 2), 16);
            long address = Convert.ToUInt32("1" + hexstr.Substring(2, 4), 16) & 65535U;
            byte recordType = Convert.ToByte(hexstr.Substring(6, 2), 16);
            string dataHex = hexstr.Substring(8, recordLength * 2);
            int dataIndex;
            switch (recordType)
            {
              case 0:
                long offset = address % 16L;
                for (dataIndex = 0; dataIndex <= recordLength - 1; ++dataIndex)
                  recordData[dataIndex + offset] = Convert.ToByte(dataHex.Substring(dataIndex * 2, 2), 16);
                if (0L != upperAddress)
                  continue;
                if (address >= 0L && address <= 8191L)
                {
                  long lineAddress = upperAddress * 65536L + (address & 65520L);
                  byte lineStart = 0;
                  while (lineStart < recordLength)
                  {
                    StringBuilder stringBuilder = new StringBuilder(this.Dec2Hex(lineAddress, 6) + " ");
                    for (int byteIndex = lineStart; byteIndex <= lineStart + 15; ++byteIndex)
                    {
                      stringBuilder.Append(this.Dec2Hex(recordData[byteIndex], 2) + " ");
                      ++lineAddress;
                    }
                    lineStart += 16 /*0x10*/;
                    PMOut.WriteLine(stringBuilder.ToString());
                    PMOut.Flush();
                  }
                  continue;
                }
                if (!(address >= 8448L & address <= 8959L))
                  continue;
                long eepromAddress = address & 65520L;
                byte eepromStart = 0;
                while (eepromStart < recordLength)
                {
                  StringBuilder stringBuilder = new StringBuilder(this.Dec2Hex(eepromAddress, 6) + " ");
                  for (int byteIndex = eepromStart; byteIndex <= eepromStart + 15; ++byteIndex)
                  {
                    stringBuilder.Append(this.Dec2Hex(recordData[byteIndex], 2) + " ");
                    ++eepromAddress;
                  }
                  eepromStart += 16 /*0x10*/;
                  EEOut.WriteLine(stringBuilder.ToString());
                  EEOut.Flush();
                }
                continue;
              case 1:
                position = this.m_Image.Length;
                continue;
              case 4:
                break;
              default:
                continue;
            }
            upperAddress = Convert.ToUInt32("1" + hexstr.Substring(8, 4), 16) & 65535U;
            continue;
          default:
            ++position;
            continue;
        }
      }
      return result;
    }

    /// <summary>
    /// ProgressChange passes the handler's bool return back to its caller, and every caller here
    /// ignores it.
    /// </summary>
    public delegate bool StatusProgressChangeHandler(
      object sender,
      StatusProgressEventArgs e);

    public delegate void StatusTextChangeHandler(string status);
  }
}
