/*
 * Builds and holds a description of one sensor's memory layout and the commands it accepts, keyed
 * by sensor type and, optionally, a sensor software version. Each constructor stores those inputs
 * and then calls InitializeMap. Entries go into hashtables through AddMemMapItem and
 * AddCmdMapItem, and InitG2VxMemoryMap is one such table of entries. Listeners can subscribe to
 * SensorMapDataChange. The finalizer calls Clear, so teardown also happens when the garbage
 * collector reclaims an instance that was never cleared explicitly.
 */
namespace BriroMex 
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;

    public partial class SensorMap
    {
        private const short m_cVersion = 2;
        /// <summary>
        /// Backing delegate for SensorMapDataChange. It stays null until the first handler is
        /// added, so any code that raises the event must check for null or take a local copy first.
        /// </summary>
        private SensorMapDataChangeEventHandler h;
        public event SensorMapDataChangeEventHandler SensorMapDataChange
        {
            // Synchronized on an instance member locks the instance itself. Concurrent add and
            // remove calls therefore cannot lose each other's read-modify-write of h.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine returns value unchanged when h is null and a new multicast
                // delegate otherwise. Assigning the result back is what makes the subscription
                // stick, because delegates are immutable.
                h = (SensorMapDataChangeEventHandler) Delegate.Combine(h, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Delegate.Remove drops the last matching occurrence of value and returns null
                // once no handlers remain. Removing a handler that was never added leaves h
                // unchanged.
                h = (SensorMapDataChangeEventHandler) Delegate.Remove(h, value);
            }
        }

        /// <summary>
        /// Default software version for instances built with the single-argument constructor. The
        /// two-argument constructor overwrites it before InitializeMap runs.
        /// </summary>
        private byte m_SensorSoftwareVersion = 0x27;
        private short m_ADDataAddress;
        private short m_ADDataSize;
        private short m_SwapDataAddress;
        private short m_SwapDataSize;
        /// <summary>
        /// Starts equal to m_cVersion (2), but unlike the constant it is a field and can be
        /// reassigned.
        /// </summary>
        private short m_Version = 2;
        private short FactoryAddress;
        private short UserCfgAddress;
        private BralaVex.ESensorType m_eSensorType;
        private BralaVex.EModes m_MemoryMode;
        /// <summary>
        /// The four collections are created by field initializers, which run before either
        /// constructor body. They are therefore non-null by the time InitializeMap and the Add
        /// helpers use them.
        /// </summary>
        private Hashtable m_MemoryMap = new Hashtable();
        private Hashtable m_CmdMap = new Hashtable();
        private Hashtable m_CloneTestMap = new Hashtable();
        private ArrayList m_ConfigList = new ArrayList();
        private short m_BufferSize;
        private BitArray m_ValidEMemoryIdData;
        private BitArray m_ValidMemoryData;
        private byte[] m_MemoryArray;
        private byte[] m_MemoryArraySave;
        private bool m_RetainMemorySizeOnDeserialize;

        /// <summary>
        /// Keeps the default software version 0x27. The sensor type is stored first so it is
        /// already set when InitializeMap runs.
        /// </summary>
        public SensorMap(BralaVex.ESensorType sensorType)
        {
            this.m_eSensorType = sensorType;
            this.InitializeMap();
        }

        /// <summary>
        /// Same as the one-argument constructor, but both the type and the version are assigned
        /// before InitializeMap runs, so the supplied version is in place for it.
        /// </summary>
        public SensorMap(BralaVex.ESensorType sensorType, byte sensorSWVersion)
        {
            this.m_eSensorType = sensorType;
            this.m_SensorSoftwareVersion = sensorSWVersion;
            this.InitializeMap();
        }

        /// <summary>
        /// Runs on the garbage collector's finalizer thread at a time the runtime chooses. Whatever
        /// Clear touches must not depend on the calling thread or on other finalizable objects
        /// still being usable.
        /// </summary>
        ~SensorMap()
        {
            this.Clear();
        }

        /// <summary>
        /// Registers a fixed list of memory entries followed by a fixed list of commands. Calling
        /// it twice on one instance repeats every AddMemMapItem and AddCmdMapItem call with the
        /// same arguments.
        /// </summary>
        private void InitG2VxMemoryMap()
        {
            // Each entry has five WORD or INT entries before the single-byte ones. From HDWREV
            // onward, the second argument of each entry equals the previous entry's second
            // argument plus its fifth argument. For example, COUNTMODERST at 0x18 (24) with 1
            // gives TEXT1 at 0x19 (25), and 25 plus 9 gives TEXT2 at 0x22 (34).
            this.AddMemMapItem(BralaVex.EMemoryID.ADAWL, 1, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EWORD, 2, 0, 0L, 0xffffL, BralaVex.EListType.ERang, new int[] { 0x634 });
            this.AddMemMapItem(BralaVex.EMemoryID.ADBWL, 3, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EWORD, 2, 0, 0L, 0xffffL, BralaVex.EListType.ERang, new int[] { 0x63a });
            // Eight consecutive entries share second argument 5 and differ only in the sixth
            // argument, which runs 0 through 7. Each carries a two-element array for the EEnum
            // list.
            this.AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG1RST0, 5, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIBOOL, 1, 0, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x3f6, 0x442 });
            this.AddMemMapItem(BralaVex.EMemoryID.ADMULTIBIT, 5, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIBOOL, 1, 1, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x407, 0x452 });
            this.AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG1RST2, 5, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIBOOL, 1, 2, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x404, 0x44f });
            this.AddMemMapItem(BralaVex.EMemoryID.ADSINK, 5, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIBOOL, 1, 3, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x3ef, 0x439 });
            this.AddMemMapItem(BralaVex.EMemoryID.ADAS, 5, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIBOOL, 1, 4, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x3fe, 0x449 });
            this.AddMemMapItem(BralaVex.EMemoryID.ADCX, 5, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIBOOL, 1, 5, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x3ea, 0x435 });
            this.AddMemMapItem(BralaVex.EMemoryID.TYPEFLAG1RST6, 5, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIBOOL, 1, 6, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x3fb, 0x446 });
            this.AddMemMapItem(BralaVex.EMemoryID.ADYI, 5, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIBOOL, 1, 7, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x42a, 0x477 });
            // A second group of eight also shares one second argument, 6, with the sixth argument
            // again running 0 through 7.
            this.AddMemMapItem(BralaVex.EMemoryID.ADGFATTON, 6, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIBOOL, 1, 0, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x417, 0x463 });
            this.AddMemMapItem(BralaVex.EMemoryID.ADGFATTOFF, 6, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIBOOL, 1, 1, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x419, 0x472 });
            this.AddMemMapItem(BralaVex.EMemoryID.ADGFATTOFFDOWN, 6, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIBOOL, 1, 2, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x425, 0x46f });
            this.AddMemMapItem(BralaVex.EMemoryID.ADCOM, 6, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIBOOL, 1, 3, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x410, 0x45a });
            this.AddMemMapItem(BralaVex.EMemoryID.ADPLC, 6, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIBOOL, 1, 4, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x41f, 0x469 });
            this.AddMemMapItem(BralaVex.EMemoryID.ADWH, 6, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIBOOL, 1, 5, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x40c, 0x456 });
            this.AddMemMapItem(BralaVex.EMemoryID.ADMULTI, 6, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIBOOL, 1, 6, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x41c, 0x467 });
            this.AddMemMapItem(BralaVex.EMemoryID.ADAUTO, 6, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIBOOL, 1, 7, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x42a, 0x477 });
            this.AddMemMapItem(BralaVex.EMemoryID.ADPTR2, 7, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EWORD, 2, 0, 0L, 0xffffL, BralaVex.EListType.ERang, new int[] { 0x60e });
            this.AddMemMapItem(BralaVex.EMemoryID.ADPTR3, 9, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EWORD, 2, 0, 0L, 0xffffL, BralaVex.EListType.ERang, new int[] { 0x617 });
            // Read-only (eRD) entries are listed with empty arrays, just as entries of type None
            // and ECONST are. Only ERang and EEnum entries here pass values in the array.
            this.AddMemMapItem(BralaVex.EMemoryID.SERIALNUMBER, 11, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EIINT, 4, 0, 0L, 0xffffL, BralaVex.EListType.ERang, new int[0]);
            this.AddMemMapItem(BralaVex.EMemoryID.HDWREV, 0x12, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBYTE, 1, 0, 0L, 0L, BralaVex.EListType.None, new int[0]);
            this.AddMemMapItem(BralaVex.EMemoryID.SWREV, 0x13, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBYTE, 1, 0, 0L, 0L, BralaVex.EListType.None, new int[0]);
            this.AddMemMapItem(BralaVex.EMemoryID.MAXOPERATECOUNTSRST, 20, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIINT, 2, 0, 0L, 0L, BralaVex.EListType.None, new int[0]);
            this.AddMemMapItem(BralaVex.EMemoryID.MAXRELEASECOUNTSRST, 0x16, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EIINT, 2, 0, 0L, 0L, BralaVex.EListType.None, new int[0]);
            this.AddMemMapItem(BralaVex.EMemoryID.COUNTMODERST, 0x18, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBYTE, 1, 0, 0L, 0L, BralaVex.EListType.None, new int[0]);
            this.AddMemMapItem(BralaVex.EMemoryID.TEXT1, 0x19, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBYTE, 9, 0, 0L, 0L, BralaVex.EListType.None, new int[0]);
            this.AddMemMapItem(BralaVex.EMemoryID.TEXT2, 0x22, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBYTE, 0x18, 0, 0L, 0L, BralaVex.EListType.None, new int[0]);
            // The only EEnum byte entry in the table, and the only entry with a four-element
            // array.
            this.AddMemMapItem(BralaVex.EMemoryID.BEAM, 0x71, BralaVex.EReadWrite.eRW, BralaVex.EMemoryType.EBYTE, 1, 0, 0L, 0L, BralaVex.EListType.EEnum, new int[] { 0x430, 0x47b, 0x483, 0x488 });
            // The ECONST entries all pass 0 as the second argument. Their fixed values are passed
            // in the seventh argument instead: 0xff for most PRGMATRIX entries, 0 for PRGMATRIX21,
            // and 80, 40, 10 and 2 for OPERFREQSPD1 to OPERFREQSPD4.
            this.AddMemMapItem(BralaVex.EMemoryID.PRGMATRIX11, 0, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 1, 0xffL, 0L, BralaVex.EListType.ECONST, new int[0]);
            this.AddMemMapItem(BralaVex.EMemoryID.PRGMATRIX12, 0, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 1, 0xffL, 0L, BralaVex.EListType.ECONST, new int[0]);
            this.AddMemMapItem(BralaVex.EMemoryID.PRGMATRIX16, 0, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 5, 0xffL, 0L, BralaVex.EListType.ECONST, new int[0]);
            this.AddMemMapItem(BralaVex.EMemoryID.PRGMATRIX14, 0, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 3, 0xffL, 0L, BralaVex.EListType.ECONST, new int[0]);
            this.AddMemMapItem(BralaVex.EMemoryID.PRGMATRIX21, 0, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 0, 0L, 0L, BralaVex.EListType.ECONST, new int[0]);
            this.AddMemMapItem(BralaVex.EMemoryID.PRGMATRIX38, 0, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBIT, 1, 7, 0xffL, 0L, BralaVex.EListType.ECONST, new int[0]);
            this.AddMemMapItem(BralaVex.EMemoryID.OPERFREQSPD1, 0, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBYTE, 1, 0, 80L, 0L, BralaVex.EListType.ECONST, new int[0]);
            this.AddMemMapItem(BralaVex.EMemoryID.OPERFREQSPD2, 0, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBYTE, 1, 0, 40L, 0L, BralaVex.EListType.ECONST, new int[0]);
            this.AddMemMapItem(BralaVex.EMemoryID.OPERFREQSPD3, 0, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBYTE, 1, 0, 10L, 0L, BralaVex.EListType.ECONST, new int[0]);
            this.AddMemMapItem(BralaVex.EMemoryID.OPERFREQSPD4, 0, BralaVex.EReadWrite.eRD, BralaVex.EMemoryType.EBYTE, 1, 0, 2L, 0L, BralaVex.EListType.ECONST, new int[0]);
            // Command registration begins here. Every command is tagged ACDC except
            // SetSetSinkingNPN and EnableAutoConfig, which are tagged DC.
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.QueryEETableSize);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetSensorFast);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetSensorMedium);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetSensorSlow);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.TeachAuto);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.CH1NormallyOpen);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.CH1NormallyClosed);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.DumpDiag);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.GetEEPROMByte);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.GetSensorTemp);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.PutEEPROMByte);
            this.AddCmdMapItem(BralaVex.EVoltageType.DC, BralaVex.ESensorCMD.SetSetSinkingNPN);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetOperate1);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetPNPOrPLC);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetMaximumRange);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetRelease1);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetThruBeamOn);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetThruBeamOff);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.QueryTypeFlags);
            this.AddCmdMapItem(BralaVex.EVoltageType.DC, BralaVex.ESensorCMD.EnableAutoConfig);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.QueryLSBOfCounts);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.QueryLSBOfThermister);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.Query);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SetOperateWH1);
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.Flash);
            // SaveTypeFlagToEEPROM is the last registration, so the command table is complete once
            // this call returns.
            this.AddCmdMapItem(BralaVex.EVoltageType.ACDC, BralaVex.ESensorCMD.SaveTypeFlagToEEPROM);
        }
    }
}
