using System;

namespace BralaVex
{
	/// <summary>
	/// WandVersion is 0x21, the same byte as ETrayCMD.RDWRByte, so a raw byte alone does not tell
	/// which command set it belongs to.
	/// </summary>
	public enum EWandCMD : byte
	{
		None,
		WandVersion = 0x21, // 0x21,
	}
	/// <summary>
	/// The members take the implicit values 0 to 3 in declared order, so reordering them changes
	/// the bytes sent.
	/// </summary>
	public enum EAtmelRFCMD : byte
	{
		OpenField,
		CloseField,
		HandShake,
		CardOP,
	}
	/// <summary>
	/// The blink codes follow a fixed spacing: the blink value is the steady value plus 4, and the
	/// fast blink value is the steady value plus 12. For example, Red 1 gives BlinkRed 5 and
	/// FastBlinkRed 13.
	/// </summary>
	public enum ELedMode : byte
	{
		Off = 0,
		Red = 1,
		Green = 2,
		BlinkRed = 5,
		BlinkGreen = 6,
		FastBlinkRed = 13,
		FastBlinkGreen = 14
	};

	/// <summary>
	/// The values are single bits (1, 2, 4), so modes can be ORed together, for example 1 | 4 = 5.
	/// There is no [Flags] attribute, so ToString of a combined value prints the number.
	/// </summary>
	public enum EMODES : byte
	{
		eCLONE = 1,
		eCONFIG = 2,
		eFULLRDWR = 4
	}

	/// <summary>
	/// Each command byte is the ASCII code of the character shown beside it, so the sensor sees a
	/// printable character. LockSensor is the exception: 0xC3 is outside 7-bit ASCII and does not
	/// survive a 7-bit text encoding.
	/// </summary>
	public enum ESensorCMD : byte
	{
		None = 0,
		CheckLink = 0x24, // '$'
		QueryEETableSize = 0x25, // '%'
		AdjustToCloseInward = 0x28, // '('
		AdjustToCloseOutward = 0x29, // ')'
		LockedReply = 0x2A, // '*'
		Ack = 0x2B, // '+'
		Nak = 0x2D, // '-'
		SetSensorFast = 0x30, // '0'
		SetSensorMedium = 0x31, // '1'
		SetSensorSlow = 0x32, // '2'
		CalcRangeFromCount = 0x33, // '3'
		ADErase = 0x34, // '4'
		CheckDevice = 0x35, // '5'
		UsrCnfgBackup = 0x36, // '6'
		FactoryBackup = 0x37, // '7'
		UsrCnfgRestore = 0x38, // '8'
		FactoryRestore = 0x39, // '9'
		BlockRD = 0x3A, // ':'
		BlockWR = 0x3B, // ';'
		ConvertRange2Counts = 0x3C, // '<'
		BackupMaxOperateCnt = 0x3D, // '='
		Const2Swap = 0x3E, // '>'
		Swap2Const = 0x3F, // '?'
		FlashQuery = 0x40, // '@'
		TeachAuto = 0x41, // 'A'
		CH1NormallyOpen = 0x42, // 'B'
		CH1NormallyClosed = 0x43, // 'C'
		DumpDiag = 0x44, // 'D'
		ToggleFerrousMode2 = 0x46, // 'F'
		GetEEPROMByte = 0x47, // 'G'
		GetSensorTemp = 0x48, // 'H'
		PutEEPROMByte = 0x4D, // 'M'
		SetSetSinkingNPN = 0x4E, // 'N'
		SetOperate1 = 0x4F, // 'O'
		SetPNPOrPLC = 0x50, // 'P'
		SetMaximumRange = 0x51, // 'Q'
		SetRelease1 = 0x52, // 'R'
		SetThruBeamOn = 0x54, // 'T'
		SetThruBeamOff = 0x55, // 'U'
		QueryTypeFlags = 0x56, // 'V'
		SetOperateWH2 = 0x59, // 'Y'
		EnableAutoConfig = 0x5A, // 'Z'
		EnableAnalogOutput = 0x61, // 'a'
		DCNormallyOpen = 0x62, // 'b'
		DCNormallyClosed = 0x63, // 'c'
		EnableDualOutput = 0x64, // 'd'
		QueryHealthDiagCode = 0x65, // 'e'
		ToggleFerrousMode1 = 0x66, // 'f'
		EnableHealthOutput = 0x68, // 'h'
		SetOperate2 = 0x6F, // 'o'
		QueryLSBOfCounts = 0x71, // 'q'
		SetRelease2 = 0x72, // 'r'
		SetSingleChannel = 0x73, // 's'
		QueryLSBOfThermister = 0x74, // 't'
		Query = 0x77, // 'w'
		SensorTimeout = 0x78, // 'x'
		SetOperateWH1 = 0x79, // 'y'
		Flash = 0x7C, // '|'
		SaveTypeFlagToEEPROM = 0x7E, // '~'
		LockSensor = 0xC3, // 'Ã'
	}

	/// <summary>
	/// None and RDVer share the value 0. A switch cannot have case labels for both, and ToString or
	/// Enum.GetName may return either name for 0.
	/// </summary>
	public enum ETrayCMD : byte
	{
		None = 0,
		RDVer = 0,
		RDFlash = 1,
		WTFlash = 2,
		ERFlash = 3,
		RDEEData = 4,
		WREEData = 5,
		RDConfig = 6,
		WRConfig = 7,
		QueryWhois = 16, // 0x10
		QueryDeviceStatus = 17, // 0x11
		QueryLinkStatus = 18, // 0x12
		RunBist = 19, // 0x13
		NegComParm = 20, // 0x14
		SetTSN = 21, // 0x15
		AbortCurrentOperation = 22, // 0x16
		ProgramMode = 23, // 0x17
		ChngTSN = 24, // 0x18
		EERead = 25, // 0x19
		EEWrite = 26, // 0x1A
		LedMasterButton = 27, // 0x1B
		Unlock = 32, // 0x20
		RDWRByte = 33, // 0x21
		SNGLByte = 34, // 0x22
		BlockRead = 36, // 0x24
		BlockWrite = 37, // 0x25
		ResetLink = 38, // 0x26
		Power = 0x27, // 0x27
		LedControl = 40
	}

	/// <summary>
	/// The values are implicit (None 0 through e30UR1 9), so inserting a member shifts every later
	/// model's byte.
	/// </summary>
	public enum EModelType : byte
	{
		None,
		e12S,
		e12US,
		e18S,
		e18US,
		e30S,
		e30US,
		e12UR1,
		e18UR1,
		e30UR1,
	}

	/// <summary>
	/// The values are implicit and run from 0 to 6 in declared order. Add new devices at the end to
	/// keep the existing values.
	/// </summary>
	public enum EDevice : byte
	{
		None = 0, 
		Memory,
		Rp1,
		Rp2,
		Tp1,
		Rf1,
		Ht1
	}

	/// <summary>
	/// This enum has no byte base, so its underlying type is int, unlike its neighbours.
	/// </summary>
	public enum EButtonMode
	{
		None,
		e1To2,
		e1ToTheRest,
		DBToAll
	}

	/// <summary>
	/// The values match the generation number and start at 2. A byte of 1 or above 5 still casts to
	/// this type but matches no named member.
	/// </summary>
	public enum ESensorType : byte
	{
		None = 0,
		G2 = 2,
		G3 = 3,
		G4 = 4,
		G5 = 5
	}

	/// <summary>
	/// ACDC is 3, which equals DC | AC numerically, but the type is not declared as flags.
	/// </summary>
	public enum EVoltageType : byte
	{
		None = 0,
		DC,
		AC,
		ACDC,
	}

	/// <summary>
	/// eRW is 3, equal to eRD | eWR, so a bit test against eRD or eWR is also true for eRW.
	/// </summary>
	public enum EReadWrite : byte
	{
		None,
		eRD = 1,
		eWR = 2,
		eRW = 3
	}

	public enum EListType : byte
	{
		None = 0,
		ECONST,
		List,
		ERang,
		Desc
	}

	/// <summary>
	/// Every value is implicit, so inserting or moving a member renumbers all members after it.
	/// Anything indexed or stored by these numbers then points at the wrong field.
	/// </summary>
	public enum EMemoryID : int
	{
		None,
		// Readonly memory elements
		REQSWV, // Lowest software version that can use this config fil
		MODEL, // Model number read only.
		POWERTYPE, // Power type read only.
		HDWREV, // byte major hardware revision
		SWREV, // byte -Software Revision
		SERIALNUMBER, // Int Serial number.
		TYPEFLAG1RST0, // Read only.
		TYPEFLAG1RST1,
		TYPEFLAG1RST2,
		TYPEFLAG1RST3, // Sensor Type flag Low byte.
		TYPEFLAG1RST4,
		TYPEFLAG1RST5,
		TYPEFLAG1RST6,
		TYPEFLAG1RST7,
		TYPEFLAG2RST0,
		TYPEFLAG2RST1,
		TYPEFLAG2RST2,
		TYPEFLAG2RST3,
		TYPEFLAG2RST4,
		TYPEFLAG2RST5,
		TYPEFLAG2RST6,
		TYPEFLAG2RST7, // Sensor Type flag High byte.
		// Note that the sensors after G2 use a byte for the Volitile part of the Typeflag.
		// The eepromconversion routines expect these three values in this order
		SENSETYPEFLAG1RST1, // typeflag1 & SENSETYPEFLAG1RST1(0x1), FSA (custom) sensor only
		SENSETYPEFLAG1RST2, // typeflag1 & SENSETYPEFLAG1RST0(0x2), FSA (custom) sensor only
		SENSETYPEFLAG2RST1, // typeflag2 & SENSETYPEFLAG2RST1(0x2), FSA (custom) sensor only
		SENSETYPEFLAG2RST2, // typeflag2 & SENSETYPEFLAG2RST0(0x4), FSA (custom) sensor only
		TIMEFLAG1RST0, // Timedelay flags.read only.
		TIMEFLAG1RST1,
		TIMEFLAG1RST2,
		TIMEFLAG1RST3,
		TIMEFLAG1RST4,
		TIMEFLAG1RST5,
		TIMEFLAG1RST6,
		TIMEFLAG1RST7,
		TIMEFLAG2RST0,
		TIMEFLAG2RST1,
		TIMEFLAG2RST2,
		TIMEFLAG2RST3,
		TIMEFLAG2RST4,
		TIMEFLAG2RST5,
		TIMEFLAG2RST6,
		TIMEFLAG2RST7,

		// Readable Writeable Memory List.
		OPRANGE1RST, // OPRANGE 1 (ch1) R/W byte type. min32 max 128
		RELRANGE1RST, // RELRANGE 1(ch1) R/W byte type
		OPRANGE2RST, // OPRANGE 2 (ch2) R/W byte type
		MAXRANGEOP,
		MAXRANGEREL,
		RELRANGE2RST, // RELRANGE 2(ch2) R/W byte type
		MAXALLOWABLERANGERST, // read only for several revisions. max range was not programmable until 3.45I.
		TURNONCOUNTSRST, // Counts to Activate R/W byte type
		TURNOFFCOUNTSRST, // Counts to Release R/W byte type
		TURNONCOUNTS2RST, // Counts to Activate 2nd output R/W byte type
		TURNOFFCOUNTS2RST, // Counts to Release 2nd output R/W byte type
		MAXOPERATECOUNTSRST, // Max Value read only byte type
		MAXRELEASECOUNTSRST, // Max Value read only byte type
		DIAGNOSTICFLAGRST, // Sensor Diagnostics Flags, Writing 0xffff clears the flags RW int type
		TOOCLOSECOUNTSRST, // Counts till alarms start the feature is enabled when this is nonzero (daytona 3.2.1)
		COUNTBUFFERMASKRST, // Up to 240 counts is processed as one group, Default 0x1
		COUNTMODERST, // Byte [0] (Display) and [1] (count outputs use 0 dc levels,  1 ac levels)
		DELAYONTIME1RST, // DelayTime to Activate R/W byte type (1/10 times 10ms, 100ms, 1 sec, 10sec)
		DELAYOFFTIME1RST, // DelayTime to Release R/W byte type
		DELAYONTIME2RST, // DelayTime to Activate 2nd output R/W byte type
		DELAYOFFTIME2RST, // DelayTime to Release 2nd output R/W byte type
		OVERSPEEDLIMIT1RST, // Encoder Over Speed Limit output1 R/W byte type
		UNDERSPEEDLIMIT1RST, // Encoder Under Speed Limit output1 R/W byte type
		OVERSPEEDLIMIT2RST, // Encoder Over Speed Limit output2 R/W byte type
		UNDERSPEEDLIMIT2RST, // Encoder Under Speed Limit output2 R/W byte type
		LOWTHERMRST, // Low temperature sensor
		HIGHTHERMRST, // High temperature sensor
		CLONINGFACTORRST, // cloning & backup byte type
		MAXSENSORCOUNTSRST, // Counts limit byte type
		RCRECORDCOUNTSRST, // RC Record Counts byte type
		PASSWORDLENGTHRST, // Length of Password (max 6)
		TEXT1, // Read Write [14] Ascii Text
		TEXT2, // Read Write [14] Ascii Text
		DATETIME, // Set Sensor's RTC.
		PRGMATRIX,
		// readable writable EE memory used with only password memory length = 6              
		PRGMATRIX11, // Password 1 [0]
		PRGMATRIX12, // Password 1 [1]
		PRGMATRIX13, // Password 1 [2]
		PRGMATRIX14, // Password 1 [3]
		PRGMATRIX15, // Password 1 [4]
		PRGMATRIX16, // Password 1 [5]
		PRGMATRIX17, // Password 1 [6]
		PRGMATRIX18, // Password 1 [7]
		PRGMATRIX21, // Password 2 [0]
		PRGMATRIX22, // Password 2 [1]
		PRGMATRIX23, // Password 2 [2]
		PRGMATRIX24, // Password 2 [3]
		PRGMATRIX25, // Password 2 [4]
		PRGMATRIX26, // Password 2 [5]
		PRGMATRIX27, // Password 2 [6]
		PRGMATRIX28, // Password 2 [7]
		PRGMATRIX31, // Password 3 [0]
		PRGMATRIX32, // Password 3 [1]
		PRGMATRIX33, // Password 3 [2]
		PRGMATRIX34, // Password 3 [3]
		PRGMATRIX35, // Password 3 [4]
		PRGMATRIX36, // Password 3 [5]
		PRGMATRIX37, // Password 3 [6]
		PRGMATRIX38, // Password 3 [7]
		PRGMATRIX41, // Password 4 [0]
		PRGMATRIX42, // Password 4 [1]
		PRGMATRIX43, // Password 4 [2]
		PRGMATRIX44, // Password 4 [3]
		PRGMATRIX45, // Password 4 [4]
		PRGMATRIX46, // Password 4 [5]
		PRGMATRIX47, // Password 4 [6]
		PRGMATRIX48, // Password 4 [7]
		PRGMATRIX51, // Password 5 [0]
		PRGMATRIX52, // Password 5 [1]
		PRGMATRIX53, // Password 5 [2]
		PRGMATRIX54, // Password 5 [3]
		PRGMATRIX55, // Password 5 [4]
		PRGMATRIX56, // Password 5 [5]
		PRGMATRIX57, // Password 5 [6]
		PRGMATRIX58, // Password 5 [7]
		PRGMATRIX61, // Password 6 [0]
		PRGMATRIX62, // Password 6 [1]
		PRGMATRIX63, // Password 6 [2]
		PRGMATRIX64, // Password 6 [3]
		PRGMATRIX65, // Password 6 [4]
		PRGMATRIX66, // Password 6 [5]
		PRGMATRIX67, // Password 6 [6]
		PRGMATRIX68, // Password 6 [7]
		// Readable Writeable Memory List End
		ADDATA, // EE memory implementation  Read / WRITE on [16] byte type
		DEFRANGE1OP, // OPRANGE 1 (ch1) byte type in 3.45 defrange is min 32 ...reset value even for this variable
		DEFRANGE1REL, // RELRANGE 1 (ch1) byte type
		DEFRANGE2OP, // OPRANGE 2 (ch2) byte type
		DEFRANGE2REL, // RELRANGE 2 (ch2) byte type
		DEFHYSTERESIS, // Hysteresis bytes[16] type
		OPERFREQSPD1, // OPERFREQSPD1 int type
		OPERFREQSPD2, // OPERFREQSPD2 int type
		OPERFREQSPD3, // OPERFREQSPD3 int type
		OPERFREQSPD4, // OPERFREQSPD4 int type
		PROGRAMMERSN, // Programmer Serial Number int type
		/// <summary>
		/// MAXMEMORYID equals the member count because None takes 0. It is valid as an array length
		/// or loop bound over all ids, but it is not a field itself.
		/// </summary>
		MAXMEMORYID // = number of Memory Id Enum
	}

	/// <summary>
	/// Flag stands apart from the six comparison operators LT to NE, which take the consecutive
	/// values 2 to 7.
	/// </summary>
	public enum ETestType : byte
	{
		None = 0,
		Flag,
		LT,
		LE,
		EQ,
		GE,
		GT,
		NE
	}

	/// <summary>
	/// The numeric values are fixed explicitly from 1 to 8, so they keep their meaning if members
	/// are reordered.
	/// </summary>
	public enum EMemoryType : byte
	{
		None = 0,
		EBIT = 1,
		EBYTE = 2,
		EINT = 3,
		EIINT = 4,
		ELONG = 5,
		EILONG = 6,
		EFLOAT = 7,
		EDATE = 8,
	}
}
