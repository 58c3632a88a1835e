using System;
using System.Windows.Forms;


namespace BralaVex
{
	public enum EAtmelRFCMD : byte
	{
		OpenField = 0,
		CloseField = 1,
		HandShake = 2,
		CardOP = 3,
		StopTransmit = 4,
		GetModelAndVersion = 5
	}
	/// <summary>
	/// Bit 1 is red, 2 is green, 4 is blink and 8 is fast, so FastBlinkGreen is 2 | 4 | 8 = 14.
	/// </summary>
	public enum ELedMode : byte
	{
		Off = 0,
		Red = 1,
		Green = 2,
		BlinkRed = (1 | 4),
		BlinkGreen = (2 | 4),
		FastBlinkRed = (1 | 4 | 8),
		FastBlinkGreen = (2 | 4 | 8),
		Source = 16,		//the clone source's slot
		eCLONE = Source,
		eOFF = Off
	}
	/// <summary>
	/// None and RDVer are both 0, so a switch over this enum can hold only one case for 0, and
	/// ToString of 0 may give either name.
	/// </summary>
	public enum ETrayCMD : byte
	{
		None = 0,
		RDVer = 0,			//A 0 for the command byte means report the driver's SW version ID
		RDFlash = 1,		//Read a block of flash (followed by address)
		WTFlash = 2,		//Write a block of flash (followed by address and data) 
		ERFlash = 3,		//Erase a block of flash (?)
		RDEEData = 4,		//Read EEPROM (followed by address)
		WREEData = 5,		//Write EEPROM (followed by address)
		RDConfig = 6,		//Read Config contents of Register
		WRConfig = 7,		//Write Config contents of Register
		/// <summary>
		/// The 16-based codes are the query and mode commands, 16 to 27.
		/// </summary>
		QueryWhois = (16 + 0), //Waits 750 ms for an ID code response
		QueryDeviceStatus= (16 + 1),  //query for the EEPROM flag
		QueryLinkStatus = (16 + 2), //check for link to sensor
		RunBist = (16 + 3),
		NegComParm = (16 + 4),  //Negotiate Comm Parameters
		SetTSN = (16 + 5), //Programming mode, Set the TSN: Send 255 TSN instructions to set new Serial number, verify 2x's
		AbortCurrentOperation = (16 + 6), //A6 - bring it to NAK status
		ProgramMode  = (16 + 7),   //switch to the program mode
		ChngTSN = (16 + 8),	//Change TSN Command
		EERead = (16 + 9),	//EERead command
		EEWrite = (16 + 10),	//EEPWrite command
		/// <summary>
		/// 40 is 32 + 8, which puts it in the 32-based group despite its place here.
		/// LedMasterButton is 27.
		/// </summary>
		LedControl = (32 + 8),	//LED control command
		LedMasterButton = (16 + 11),	//LED control command
		/// <summary>
		/// The 32-based codes are the user RAM and link commands, 32 to 40. 35 is unassigned.
		/// </summary>
		Unlock = (32 + 0),	//Unlock the user ram
		RDWRByte = (32 + 1),  //Read or write a byte to or from user ram
		SNGLByte =	(32 + 2), //Read or write a byte to or from user ram
		BlockRead = (32 + 4),  //start block read (followed by address)
		BlockWrite = (32 + 5),  //start block write (followed by address)
		ResetLink = (32 + 6),  //reset connection to sensor
		Power = (32 + 7),
		LEDControl = LedControl,
		PgmMode = ProgramMode,
		RdFlashBlock = RDFlash,
		/// <summary>
		/// The slot commands, 64 on: the reply repeats the command and the slot, then the data.
		/// </summary>
		ReadStatus = (64 + 0),	//tray status, slot count in byte 5 of slot 0's reply
		QueryStatus = QueryLinkStatus,	//a slot's link state (SendData counts 18, 39 and 40 as slot commands, not sensor IO)
		GetTrayInfo = (64 + 2),	//model, firmware, hardware and serial number
		Negotiate = (64 + 3),	//Negotiate the baud rate
		ReleaseSlot = (64 + 4),
		ReadTrayMap = (64 + 5),	//read the tray memory
		WriteTrayMap = (64 + 6),	//write the tray memory
		Set_SN = (64 + 7),	//set the tray serial number
		SendSensorCmd = (64 + 8),	//pass a command to the sensor
		SendSensorCmdT = (64 + 9),	//pass a command to the sensor and wait for its reply
		SendSensorDataHeader = (64 + 10),	//pass a command with its data to the sensor
		ReadSensorHeader = (64 + 11),	//read the sensor's header
		WriteBlockCmdT = (64 + 12),	//write a memory block to the sensor
		ReadBlockCmdT = (64 + 13),	//read a memory block from the sensor
		SenseLineCommand = Power	//slot power
	}
	public enum EWandCMD : byte
	{
		None = 0,
		WandVersion = (32 + 1)
	}

	/// <summary>
	/// Each mode is a separate bit, so modes can be combined: eCLONE | eCONFIG = 3.
	/// </summary>
	public enum EModes : byte
	{
		None = 0,
		eCLONE = 0x01,
		eCONFIG = 0x02,
		eFULLRDWR = 0x04
	}

	/// <summary>
	/// Values are explicit and leave gaps, such as 69, 73 and 76. As a byte enum, no new code can
	/// exceed 255.
	/// </summary>
	public enum ESensorCMD : byte
	{
		None = 0,
		CheckLink = 36,		   //check link CheckLinkStatus()
		QueryEETableSize = 37, //CheckEserialStatus()
		AdjustToCloseInward = 40, //adjust range
		AdjustToCloseOutward = 41, //adjust range
		LockedReply = 42,	//return lock status
		Ack = 43,			//Ack
		Nak = 45,			//Nak - remember this is the same as the Locked Return value
		SetSensorFast = 48, //A0 - Set CHOP to 600 Khz
		SetSensorMedium = 49, //A1 - Set CHOP to 150 Khz
		SetSensorSlow = 50, //A2 - Set CHOP to 50 KHz
		CalcRangeFromCount = 51, //a4
		ADErase = 52,  //A Erase - factory backup data
		CheckDevice = 53,  //A5 - Check Authuntication code
		UserCnfgBackup = 54,//Block of 255 bytes - StoreUserConfigure
		FactoryBackup = 55,//Block of 255 bytes - StoreFactoryConfigure
		UserCnfgRestore = 56,//StoreUserConfigure
		FactoryRestore = 57,//StoreFactoryConfigure
		BlockRD = 58, //blockread
		BlockWR = 59, //blockwrite
		ConvertRange2Counts = 60, //convert range to count
		BackupMaxOperateCnt = 61, //backup max op count
		Const2Swap = 62, //store to EEROM
		Swap2Const = 63,  //Copy to Constants RAM
		FlashQuery = 64,  //compare flash
		TeachAuto = 65,
		CH1NormallyOpen = 66,
		CH1NormallyClosed = 67,
		DumpDiag = 68,
		ToggleFerrousMode2 = 70,
		GetEEPROMByte = 71,
		GetSensorTemp = 72,
		XmitErrorCode = 74,
		ClearErrorCode = 75,
		PutEEPROMByte = 77,
		SetSetSinkingNPN = 78,
		SetOperate1 =  79,
		SetPNPOrPLC = 80,
		SetMaximumRange = 81,
		SetRelease1 = 82,
		SetThruBeamOn = 84,
		SetThruBeamOff = 85,
		QueryTypeFlags = 86,
		SetOperateWH2 = 89, //A2K
		EnableAutoConfig = 90, //A2  //This will reset the link
		EnableAnalogOutput = 97,  //A1 
		DCNormallyOpen = 98,
		DCNormallyClosed = 99,
		EnableDualOutput = 100,  //A4
		QueryHealthDiagCode = 101,
		ToggleFerrousMode1 = 102,
		EnableHealthOutput = 104,  //A1 //This will reset the link
		SetOperate2 = 111,
		QueryLSBOfCounts  = 113,
		SetRelease2 = 114,
		SetSingleChannel = 115, //A3
		QueryLSBOfThermister  = 116,
		Query = 119, //w
		SensorTimeout = 120,
		SetOperateWH1 = 121, //A1K
		Flash = 124,
		SaveTypeFlagToEEPROM = 126,  //A(prog)
		SaveFactoryDefaultsAfterComms = 160,  //A(user ram) //Important to send Unlock command first
		DoNotDegauss = 161,
		LockSensor = 195,
		GetSensorByte = GetEEPROMByte,
		PutSensorByte = PutEEPROMByte,
		CommitToEEProm = Const2Swap,
		Nack1 = Nak,
		ReadStatusByteMaster = 83,	//the sensor's link and lock state
		Handshake = 87,
		GetModelCode = 109,
		ReturnCPORT = 112,
		VersionRequest = 118,
		Primary_Hardware_Linked = 144,	//reply: linked, locked
		Primary_Hardware_Linked_and_sensor_Unlocked = 145	//reply: linked, unlocked
	}

	/// <summary>
	/// Each number matches its generation name, so G3 = 3.
	/// </summary>
	public enum ESensorType : byte { None = 0, G1 = 1, G2 = 2, G3 = 3, G4 = 4, G5 = 5, eNone = None, NoModel = None, eX = G1 };
	public enum EModelType  : byte { None = 0, e12S = 1, e12US = 2, e18S = 3, e18US = 4, e30S = 5, e30US = 6, e12UR1 = 7, e18UR1 = 8, e30UR1 = 9,
						   e40S = 10, e40US = 11, e80S = 12, e80US = 13, e100M = 14, e100L = 15 };
	/// <summary>
	/// ACDC = 3 equals DC | AC.
	/// </summary>
	public enum EVoltageType :byte { None = 0, DC = 1, AC = 2, ACDC=3 };
	/// <summary>
	/// Flag is a bit test, and 2 to 7 are the six comparisons.
	/// </summary>
	public enum ETestType  : byte{ None = 0, Flag = 1, LT = 2, LE = 3, EQ = 4, GE = 5, GT = 6, NE = 7,
								Match = EQ, LessOrEqual = LE, ERANGE = LE, ERang = LE, eMaxRange = LE, CloneConfirm = LE };
	public enum EListType : byte{ None = 0, ECONST = 1, List = 2, ERang = 3, Desc = 4, EList = List, EEnum = List, EBIT = List};
	public enum EDevice : byte
	{
		None = 0,
		Memory = 1,
		Rp1 = 2,
		Rp2 = 3,
		Tp1 = 4,
		Rf1 = 5,
		Ht1 = 6,
		Tp1S = Tp1
	}
	public enum EButtonMode{ None = 0, e1To2/*Intellisense*/ = 1, e1ToTheRest /*Extended Intellisense*/= 2, DBToAll /*channel to channel*/ = 3 };
	public enum EMemoryType : byte{ None = 0, EBIT = 1, EBYTE = 2, EINT = 3, EIINT = 4, ELONG = 5, EILONG = 6, EFLOAT = 7, EDATE = 8, EBITS = 9,
									EIBOOL = EBIT, EWORD = EINT, ELIST = EBYTE};
	/// <summary>
	/// eRW = 3 equals eRD | eWR.
	/// </summary>
	public enum EReadWrite : byte{ None = 0, eRD = 1, eWR = 2, eRW = 3,
									eREAD = eRD, READ = eRD, eReadOnly = eRD, eWRITE = eWR, eReadWrite = eRW, ReadWrite = eRW };
}
