/*
 * Base class for a device communication link. It holds the device's descriptive data, command
 * counters and busy flags, and raises two events: one for port mode changes and one for per-item
 * device status changes. Its virtual members give neutral defaults for subclasses to override: the
 * port is closed, the speed is -1, sends fail, and the counts are zero. Subclasses report through
 * ComChange and DeviceStatus. DeviceStatus compares incoming bytes against a stored snapshot, so
 * listeners hear only about items whose value changed.
 */
namespace PeldaTia
{
  using System;
  using System.Collections;
  using System.Runtime.CompilerServices;
  using SelreRo;
  using BralaVex;

  public class Frammer
  {
    protected const byte ConstRegistrationBuffer = 119;
    protected const byte ConstCountConfigures = 251;
    protected const byte ConstCountClones = 253;
    public const byte CHFrameBof = 15;
    public const byte CHFrameEof = 4;
    public const byte CHFrameCE = 5;
    public const byte AMFrameBOF = 179;
    public const byte FrammerBadFcs = 1;
    public const byte FrammerTimeoutSerial = 2;
    public const byte FrammerTimeoutData = 3;
    public const byte FrammerIncompleteData = 4;
    public const byte FrammerCOMPortNotOpen = 5;
    public const byte FrammerCOMPortError = 6;
    protected object m_Lock = new object();
    /// <summary>
    /// Last status byte seen for each of four items. It starts all zero, so the first DeviceStatus
    /// call with an array reports only the nonzero entries.
    /// </summary>
    protected byte[] m_DeviceStats = new byte[4];
    private string m_DeviceDescription = "";
    protected string m_DeviceModelNumber = "";
    protected string m_DeviceFirmwareVersion = "";
    private string m_DeviceHardwareVersion = "";
    protected string m_RegistrationData = "";
    protected int m_MaxTrayBaud = 9600;
    private Frammer.StatusComChangeHandler m_StatusComChange;
    private Frammer.DeviceStatusChangeHandler m_DeviceStatusChange;
    private ulong m_NumberOfSensorCommandErrs;
    /// <summary>
    /// Starts at 1, so a new instance with no errors gets a success rate of (1 - 0) * 100 / 1 =
    /// 100.
    /// </summary>
    protected ulong m_NumberOfSensorCommandIO = (ulong) 1;
    protected byte[] DataOut;
    protected byte[] DataRawReturn;
    protected ArrayList m_SensorPorts = new ArrayList();
    protected bool m_SendingData;
    protected bool m_ReallyBusy;
    protected byte m_PortId;
    protected byte m_NumberOfSlotsSupported;
    protected uint m_ProgrammerSerialNumber;
    protected bool m_TimeoutSerial;
    protected bool m_TimeoutData;
    public BralaVex.EDevice m_DeviceType;

    public virtual event StatusComChangeHandler StatusComChange
    {
      // Synchronized on an instance member locks the instance, so concurrent subscribers cannot
      // lose each other's handlers.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        this.m_StatusComChange += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        this.m_StatusComChange -= value;
      }
    }

    public virtual event DeviceStatusChangeHandler DeviceStatusChange
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        this.m_DeviceStatusChange += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        this.m_DeviceStatusChange -= value;
      }
    }

    public Frammer()
    {
    }

    ~Frammer()
    {
    }

    public ulong NumberOfSensorCommandErrs
    {
      get
      {
        return this.m_NumberOfSensorCommandErrs;
      }
      set
      {
        this.m_NumberOfSensorCommandErrs = value;
      }
    }

    public string DeviceHardwareVersion
    {
      get
      {
        return this.m_DeviceHardwareVersion;
      }
      set
      {
        this.m_DeviceHardwareVersion = value;
      }
    }

    public virtual bool PortOpen
    {
      get
      {
        return false;
      }
    }

    public virtual int PortSpeed
    {
      get
      {
        return -1;
      }
    }

    public ArrayList SensorPorts
    {
      get
      {
        return this.m_SensorPorts;
      }
    }

    public decimal SensorCommandSuccessRate
    {
      get
      {
        decimal num = new decimal(100);
        // The arithmetic is done in ulong before the conversion to decimal, so the result is
        // truncated to a whole percent. For example, 3 commands with 1 error give 200 / 3 = 66.
        // The guard avoids dividing by zero and returns 100 in that case.
        if (this.m_NumberOfSensorCommandIO > (ulong) 0)
          num = (decimal) ((this.m_NumberOfSensorCommandIO - this.m_NumberOfSensorCommandErrs) * (ulong) 100 / this.m_NumberOfSensorCommandIO);
        return num;
      }
    }

    public byte NumberOfStations
    {
      get
      {
        return this.m_NumberOfSlotsSupported;
      }
    }

    public BralaVex.EDevice DeviceType
    {
      get
      {
        return this.m_DeviceType;
      }
    }

    public int MaxTrayBaud
    {
      get
      {
        return this.m_MaxTrayBaud;
      }
      set
      {
        this.m_MaxTrayBaud = value;
      }
    }

    public string DeviceDescription
    {
      get
      {
        return this.m_DeviceDescription;
      }
      set
      {
        this.m_DeviceDescription = value;
      }
    }

    public byte PortID
    {
      get
      {
        return this.m_PortId;
      }
    }

    public bool IsBusy
    {
      get
      {
        // The link counts as busy while a send is in progress, or whenever the ReallyBusy flag has
        // been set from outside.
        if (!this.m_SendingData)
          return this.m_ReallyBusy;
        return true;
      }
    }

    public bool ReallyBusy
    {
      get
      {
        return this.m_ReallyBusy;
      }
      set
      {
        this.m_ReallyBusy = value;
      }
    }

    public virtual int TrayLedControl(BralaVex.ELedMode mode)
    {
      return 0;
    }

    public virtual int TrayLedControl(BralaVex.ELedMode mode, byte traySlot)
    {
      return 0;
    }

    /// <summary>
    /// Locks the instance, so sends on one link run one at a time. At this level a send always
    /// reports failure.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual bool SendData(SelreRo.DataPacket dataPackage)
    {
      return false;
    }

    public virtual void PurgeData()
    {
    }

    public virtual void ResetPort()
    {
    }

    public virtual string RegistrationData
    {
      get
      {
        return this.m_RegistrationData;
      }
      set
      {
        this.m_RegistrationData = value;
      }
    }

    public virtual uint ProgrammerSerialNumber
    {
      get
      {
        return this.m_ProgrammerSerialNumber;
      }
      set
      {
        this.m_ProgrammerSerialNumber = value;
      }
    }

    public virtual ushort CountConfigures
    {
      get
      {
        return (ushort) 0;
      }
      set
      {
      }
    }

    public virtual ushort CountClones
    {
      get
      {
        return (ushort) 0;
      }
      set
      {
      }
    }

    public virtual void IncrementClones()
    {
    }

    public virtual void IncrementConfigures()
    {
    }

    public virtual void Reset()
    {
    }

    /// <summary>
    /// Does nothing when no handler is attached. Otherwise it passes the port id and mode through
    /// unchanged.
    /// </summary>
    protected void ComChange(int portId, int mode)
    {
      if (this.m_StatusComChange == null)
        return;
      this.m_StatusComChange(portId, mode);
    }

    /// <summary>
    /// Returns at once when no listener is attached. In that case the snapshot is not updated
    /// either, so a listener added later sees changes measured against older values.
    /// </summary>
    protected void DeviceStatus(byte[] stats)
    {
      if (this.m_DeviceStatusChange == null)
        return;
      try
      {
        if (stats != null)
        {
          // Walks the snapshot's four entries, so stats needs at least four bytes. A shorter array
          // throws partway through; items reported before that point stay reported, and the catch
          // swallows the exception.
          for (int index = 0; index < this.m_DeviceStats.Length; ++index)
          {
            if ((int) this.m_DeviceStats[index] != (int) stats[index])
            {
              this.m_DeviceStats[index] = stats[index];
              // Item numbers are 1-based, so index 0 is reported as item 1. This leaves item 0
              // free for the port-level status sent when stats is null.
              this.m_DeviceStatusChange(this.PortID, (byte) (index + 1), stats[index]);
            }
          }
        }
        else
        {
          // With no stats array, item 0 carries a port summary: 1 when the port is not open,
          // otherwise 255. It is raised on every such call, with no change check.
          byte num = (byte) 255;
          if (!this.PortOpen)
            num = (byte) 1;
          this.m_DeviceStatusChange(this.PortID, (byte) 0, num);
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// The item value is 0 for the port summary or 1 to 4 for a status byte. The status value is
    /// the new byte.
    /// </summary>
    public delegate void DeviceStatusChangeHandler(int portId, byte item, byte status);

    public delegate void StatusComChangeHandler(int portId, int mode);
  }
}
