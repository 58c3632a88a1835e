/*
 * Holds application-wide constants: file and database names, timer intervals, marker strings and a
 * group of DB-prefixed key names. Every member is const, so each value is compiled into every
 * place that uses it, and callers reach it through the type name. Changing a value needs every
 * dependent assembly rebuilt.
 */
namespace BralaVex
{
	/// <summary>
	/// Class for containing constants that will be used throughout the application
	/// </summary>
	public class ConstData
	{
		// File constants
		public const string FileExt = "ipxsc";
		public const string UserPassword = "\"\"";
		public const string UserId = "Admin";
		public const string DBPassword = "DB_PASSWORD_PLACEHOLDER";
		public const string RegisteredVersion = "RegisteredVersion";
		public const int SuperUser = 0xF00;
		public const string SupervisorPW = "SupervisorPassword";
		public const string SupervisorPWHint = "SupervisorPWHint";
		public const string HelpFilename = "TrayProgrammer.chm";
		public const string DatabaseName = "TrayProgrammer.mdb";

		public const int ImageClosed = 0;
		public const int ImageOpen = 1;

		public const int TimerTime = 1500;
		public const int TimerFrammerTime = 2500;

		public const string NewRecord = "*New Record*";
		public const string NewPickList = "New";
		public const string RegistrationFormFilename = "Registration Form.txt";
		public const string SensorConstEditor = "SensorConstantsEditor.exe";

		public const string UnlockWord = "Write";

		/// <summary>
		/// Each DB constant's value is the exact text used as a key. Editing a value changes the
		/// key that every user of the constant looks up, so data stored under the old text would no
		/// longer match.
		/// </summary>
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
		public const string DBUserComment1 = "UserComment1";
		public const string DBUserComment2 = "UserComment2";
		public const string DBUserComment3 = "UserComment3";
		public const string DBUserLong1 = "UserLong1";
		public const string DBUserLong2 = "UserLong2";
		public const string DBUserLong3 = "UserLong3";

		/// <summary>
		/// Public no-argument constructor; instances carry no state because every member is const.
		/// </summary>
		public ConstData()
		{
		}
	}
}
