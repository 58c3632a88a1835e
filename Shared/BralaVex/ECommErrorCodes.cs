using System;

namespace BralaVex
{
	/// <summary>
	/// A packet's error code. 0 is success; 1 to 11 come in the second byte of a device's error
	/// reply, the others are set by the framer itself.
	/// </summary>
	public class ECommErrorCodes
	{
		public const int Success = 0;
		public const int Error = 1;
		public const int ChecksumBad = 2;
		public const int BadMID = 3;
		public const int BadPARM = 4;
		public const int OutOfSequence = 5;
		public const int Timeout = 6;
		public const int ErrNAK = 7;
		public const int ErrCom = 8;
		public const int NotSynchronized = 9;
		public const int SensorCom = 10;
		public const int SensorTimeout = 11;
		public const int PortNotOpen = 0x100;
		public const int CheckSumFlagged = 0x101;
		public const int ReplyTimeout = 0x102;
		public const int Exception = 0x103;
	}

	/// <summary>
	/// The line state that a frame reports through ComChange.
	/// </summary>
	public enum ESensorState { TristateSwitch = 0, Transmit = 1, Receive = 2 };

	/// <summary>
	/// The channel bits of a ConfigItem's ChannelMask.
	/// </summary>
	public class EChannel
	{
		public const byte None = 0;
		public const byte CH1 = 1;
		public const byte CH2 = 2;
	}

	public enum EPortType : byte { None = 0, Standard = 1 };

	/// <summary>
	/// A slot's sensor state as SensorPort.SensorType reports it; no sensor reads as ESensorType.None.
	/// </summary>
	public enum ESensor : byte { eDISCONNECTED = 0 };

	/// <summary>
	/// The response time codes stored in COUNTBUFFERMASKRST.
	/// </summary>
	public enum EResponseTime { LowNoise_No_SXS = 0, LowNoise_SXS = 1, MediumNoise_SXS = 3, HighNoise_SXS = 7, RTUndefined = 255 };

	/// <summary>
	/// CyneNo texts naming the side-by-side distance for each sensor size, standard and US.
	/// </summary>
	public enum ESensorModelTitle
	{
		Title_DistanceResponseTime_12inch = 180, Title_DistanceResponseTime_12inchUS = 181,
		Title_DistanceResponseTime_18inch = 182, Title_DistanceResponseTime_18inchUS = 183,
		Title_DistanceResponseTime_30inch = 184, Title_DistanceResponseTime_30inchUS = 185
	};

	/// <summary>
	/// User access levels (RegistrySettings.UserAccessLevel); 0x0F00 and up is the super user.
	/// </summary>
	public enum EAccessLevel { ENGINEER = 0x0F00 };
	public enum EPassword { eDEVELOPER2 = EAccessLevel.ENGINEER };
}
