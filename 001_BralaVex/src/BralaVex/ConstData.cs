/*
 * Gathers fixed strings and integers as public const fields: a file extension, names of the help
 * file, database file, registration form and an editor executable, database column names, and
 * integer codes and timer intervals. Because they are const, their values are copied into every
 * assembly compiled against them, so changing one means rebuilding those assemblies too.
 */
using System.Windows.Forms;

namespace BralaVex
{
	/// <summary>
	/// Class to contain constant values
	/// </summary>
	public class ConstData
	{
		#region Constant Values
		/// <summary>
		/// The extension has no leading dot, so code building a file name from it must add the
		/// separator itself.
		/// </summary>
		public const string FileExt = "ipxsc";
		public const string UserPassword = "\"\"";
		public const string UserId = "Admin";
		public const string DBPassword = "DB_PASSWORD";
		public const string RegisteredVersion = "RegisteredVersion";

		public const string SupervisorPW = "SupervisorPassword";
		public const string SupervisorPWHint = "SupervisorPWHint";

		public const string HelpFilename = "TrayProgrammer.chm";
		public const string DatabaseName = "TrayProgrammer.mdb";
		public const string NewRecord = "*New Record*";
		public const string NewPickList = "New";
		public const string RegistrationFormFilename = "Registration Form.txt";
		public const string SensorConstEditor = "SensorConstantsEditor.exe";

		public const string UnlockWord = "Write";

		#region Database field names used to assign Capnames
		public const string DBConfigurationName = "ConfigurationName";
		public const string DBPicklistName = "PickListName";
		public const string DBDateSaved = "DateSaved";
		public const string DBSystemRecord = "SystemRecord";
		public const string DBAuthor = "Author";
		/// <summary>
		/// The column name's casing differs from the constant's name; any lookup sees the string
		/// value, not the identifier.
		/// </summary>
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

		#endregion
		public const int SuperUser = 0x0F00;
		public const int ImageClosed = 0;
		public const int ImageOpen = 1;

		public const int TimerTime = 1500;
		public const int TimerFrammerTime = 2500;
		#endregion
	}
}
