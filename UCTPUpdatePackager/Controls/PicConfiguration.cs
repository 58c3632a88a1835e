/*
 * Holds one device's memory layout and block sizes as plain fields, and writes or reads them as a
 * fixed sequence of binary values. A list of these records can therefore be stored inside an
 * update file and rebuilt later. Serialize and Deserialize must list the fields in the same order
 * and with the same widths, because nothing in the stream marks where one field ends.
 */
using System;
using System.Collections;
using System.IO;

namespace UCTPUpdatePackager.Controls
{
  internal class PicConfiguration
  {
    /// <summary>
    /// Starts at 1; Deserialize overwrites it with whatever the stream holds and does not check it.
    /// </summary>
    private short m_Version = 1;
    private string m_DeviceName;
    private short m_DeviceId;
    private byte m_WriteBlock;
    private byte m_ReadBlock;
    private byte m_BytesPerAddress;
    private short m_EraseBlock;
    private short m_DeviceType;
    private short m_MaxPacketSize;
    private short m_EERangeHigh;
    private short m_EERangeLow;
    private int m_PmRangeHigh;
    private int m_PmRangeLow;
    private int m_UsRangeHigh;
    private int m_UsRangeLow;
    private int m_CfgRangeHigh;
    private int m_CfgRangeLow;
    private ArrayList m_Range = new ArrayList();

    /// <summary>
    /// Writes 41 fixed bytes plus the length-prefixed name, so a three-character ASCII name gives 1
    /// + 3 + 41 = 45 bytes. DeviceName must be non-null, because BinaryWriter rejects a null
    /// string.
    /// </summary>
    public void Serialize(BinaryWriter bw)
    {
      bw.Write(this.m_Version);
      bw.Write(this.m_DeviceName);
      bw.Write(this.m_DeviceId);
      bw.Write(this.m_WriteBlock);
      bw.Write(this.m_ReadBlock);
      bw.Write(this.m_BytesPerAddress);
      bw.Write(this.m_EraseBlock);
      bw.Write(this.m_DeviceType);
      bw.Write(this.m_MaxPacketSize);
      bw.Write(this.m_EERangeHigh);
      bw.Write(this.m_EERangeLow);
      bw.Write(this.m_PmRangeHigh);
      bw.Write(this.m_PmRangeLow);
      bw.Write(this.m_UsRangeHigh);
      bw.Write(this.m_UsRangeLow);
      bw.Write(this.m_CfgRangeHigh);
      bw.Write(this.m_CfgRangeLow);
    }

    /// <summary>
    /// Reads back exactly what Serialize wrote, in the same order and widths. A stream that ends
    /// early throws EndOfStreamException, and the fields read up to that point stay overwritten.
    /// </summary>
    public void Deserialize(BinaryReader br)
    {
      this.m_Version = br.ReadInt16();
      this.m_DeviceName = br.ReadString();
      this.m_DeviceId = br.ReadInt16();
      this.m_WriteBlock = br.ReadByte();
      this.m_ReadBlock = br.ReadByte();
      this.m_BytesPerAddress = br.ReadByte();
      this.m_EraseBlock = br.ReadInt16();
      this.m_DeviceType = br.ReadInt16();
      this.m_MaxPacketSize = br.ReadInt16();
      this.m_EERangeHigh = br.ReadInt16();
      this.m_EERangeLow = br.ReadInt16();
      this.m_PmRangeHigh = br.ReadInt32();
      this.m_PmRangeLow = br.ReadInt32();
      this.m_UsRangeHigh = br.ReadInt32();
      this.m_UsRangeLow = br.ReadInt32();
      this.m_CfgRangeHigh = br.ReadInt32();
      this.m_CfgRangeLow = br.ReadInt32();
    }

    public string DeviceName
    {
      get => this.m_DeviceName;
      set => this.m_DeviceName = value;
    }

    public short DeviceId
    {
      get => this.m_DeviceId;
      set => this.m_DeviceId = value;
    }

    public byte WriteBlock
    {
      get => this.m_WriteBlock;
      set => this.m_WriteBlock = value;
    }

    public byte ReadBlock
    {
      get => this.m_ReadBlock;
      set => this.m_ReadBlock = value;
    }

    public byte BytesPerAddress
    {
      get => this.m_BytesPerAddress;
      set => this.m_BytesPerAddress = value;
    }

    public short DeviceType
    {
      get => this.m_DeviceType;
      set => this.m_DeviceType = value;
    }

    public short EERangeHigh
    {
      get => this.m_EERangeHigh;
      set => this.m_EERangeHigh = value;
    }

    public short EERangeLow
    {
      get => this.m_EERangeLow;
      set => this.m_EERangeLow = value;
    }

    public short MaxPacketSize
    {
      get => this.m_MaxPacketSize;
      set => this.m_MaxPacketSize = value;
    }

    public int PmRangeHigh
    {
      get => this.m_PmRangeHigh;
      set => this.m_PmRangeHigh = value;
    }

    public int PmRangeLow
    {
      get => this.m_PmRangeLow;
      set => this.m_PmRangeLow = value;
    }

    public int UsRangeHigh
    {
      get => this.m_UsRangeHigh;
      set => this.m_UsRangeHigh = value;
    }

    public int UsRangeLow
    {
      get => this.m_UsRangeLow;
      set => this.m_UsRangeLow = value;
    }

    public int CfgRangeHigh
    {
      get => this.m_CfgRangeHigh;
      set => this.m_CfgRangeHigh = value;
    }

    public int CfgRangeLow
    {
      get => this.m_CfgRangeLow;
      set => this.m_CfgRangeLow = value;
    }

    public short EraseBlock
    {
      get => this.m_EraseBlock;
      set => this.m_EraseBlock = value;
    }

    /// <summary>
    /// Only a getter over a list created with the object. The list is neither written by Serialize
    /// nor read by Deserialize, so its contents do not survive a round trip.
    /// </summary>
    public ArrayList Range => this.m_Range;
  }
}
