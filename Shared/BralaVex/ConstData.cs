/*
 * Collects shared constants (a file extension, resource keys, file names, database column names,
 * an access-level value, image indices and timer intervals) and an event-args type that reports a
 * progress position between a minimum and a maximum. The constants class has only const members,
 * so its constructor sets up nothing. The event args take all three values once in the constructor
 * and expose them through read-only properties.
 */
using System;

namespace BralaVex
{
	/// <summary>
	/// Summary description for ConstData.
	/// </summary>
	public class ConstData
	{
		// database constants
		public const string FileExt = "ipxsc";
		public const string UserPassword = "\"\"";
		public const string UserId = "Admin";
		public const string DBPassword = "<DB_PASSWORD>";

		// resource string constants
		public const string RegisteredVersion = "RegisteredVersion";
		public const string SupervisorPW = "SupervisorPassword";
		public const string SupervisorPWHint = "SupervisorPWHint";

		// constants
		public const string HelpFilename = "TrayProgrammer.chm";
		public const string DatabaseName = "TrayProgrammer.mdb";
		public const string NewRecord = "*New Record*";
		public const string NewPickList = "New";
		public const string RegistrationFormFilename = "Registration Form.txt";
		public const string SensorConstEditor = "SensorConstantsEditor.exe";
		public const string UnlockWord = "Write";

		// db column names
		public const string DBConfigurationName = "ConfigurationName";
		public const string DBPicklistName = "PickListName";
		public const string DBDateSaved = "DateSaved";
		public const string DBSystemRecord = "SystemRecord";
		public const string DBAuthor = "Author";
		public const string DBEEPROMData = "EEprom_Data";
		public const string DBVoltType = "VoltType";
		public const string DBSensorSerialNumber = "SensorSerialNumber";
		public const string DBProgrammedBy = "ProgrammedBy";
		public const string DBCloneWarningNote = "CloneWarningNote";
		/// <summary>
		/// The three comment columns and the three long columns follow a 1-to-3 numbering, so each
		/// name must match its table column exactly.
		/// </summary>
		public const string DBUserComment1 = "UserComment1";
		public const string DBUserComment2 = "UserComment2";
		public const string DBUserComment3 = "UserComment3";
		public const string DBUserLong1 = "UserLong1";
		public const string DBUserLong2 = "UserLong2";
		public const string DBUserLong3 = "UserLong3";

		// access levels
		public const int SuperUser = 0x0f00;

		public const int ImageClosed = 0;
		public const int ImageOpen = 1;

		// timer intervals
		public const int TimerTime = 1500;
		/// <summary>
		/// At 2500 this is 1000 more than TimerTime's 1500.
		/// </summary>
		public const int TimerFrammerTime = 2500;

		public ConstData()
		{
		}
	}

	/// <summary>
	/// Summary description for StatusProgressEventArgs.
	/// </summary>
	public class StatusProgressEventArgs : System.EventArgs
	{
		// data
		private int m_min;
		private int m_now;
		private int m_max;

		// ctor
		public StatusProgressEventArgs(int min, int now, int max)
		{
			// set fields
			m_min = min;
			// No range check is made, so Now may fall outside Min..Max; for example, (0, 150, 100)
			// is stored as given.
			m_now = now;
			m_max = max;
		}

		// properties
		public int Min
		{
			// Only getters exist, so all three values stay fixed after construction.
			get { return m_min; }
		}
		public int Now
		{
			get { return m_now; }
		}
		public int Max
		{
			get { return m_max; }
		}

	}
}
