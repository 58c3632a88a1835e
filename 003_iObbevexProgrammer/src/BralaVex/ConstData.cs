using System;

using RalraNix;

namespace BralaVex
{
	public class ConstData
	{
		/// <summary>
		/// Const for getting Saved Files From the Programmer.
		/// </summary>
		public const string FileExt = "ipxsc";

		/// <summary>
		/// Const for the In-House Connection of the Database.
		/// </summary>
		public const string UserPassword = "\"\"";
		/// <summary>
		/// Const for the In-House Connection of the Database.
		/// </summary>
		public const string UserId = "Admin";
		/// <summary>
		/// Const for the In-House Connection of the Database.
		/// </summary>
		public const string DBPassword = "DB_PASSWORD_PLACEHOLDER";

		/// <summary>
		/// Const for use in the Registry for Registered Version.
		/// </summary>
		public const string RegisteredVersion = "RegisteredVersion";
		/// <summary>
		/// Const for SuperUser Password.
		/// </summary>
		public const string SupervisorPW = "SupervisorPassword";
		/// <summary>
		/// Const for SuperUser Hint.
		/// </summary>
		public const string SupervisorPWHint = "SupervisorPWHint";

		public const string HelpFilename = "TrayProgrammer.chm";
		public const string DatabaseName = "Obbevex.sdf";

		public const string NewRecord = "*New Record*";
		public const string NewPickList = "New";
		public const string RegistrationFormFilename = "Registration Form.txt";
		public const string SensorConstEditor = "SensorConstantsEditor.exe";

		public const string UnlockWord = "Write";
		/// <summary>
		/// Keep these values spelled exactly as they are, case and underscore included, as in
		/// EEprom_Data. The constant names can change freely, but changing a string changes the
		/// name it refers to.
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
		/// Const for if SuperUser has Reset Password to Default.
		/// </summary>
		public const int SuperUser = 3840;

		/// <summary>
		/// Const for Image Closed Indexes.
		/// </summary>
		public const int ImageClosed = 0;
		/// <summary>
		/// Const for Image Open Indexes.
		/// </summary>
		public const int ImageOpen = 1;

		/// <summary>
		/// The const time for how long Statistics will be sent in a fast mode.
		/// </summary>
		public const int TimerTime = 1500;
		/// <summary>
		/// The const time for how long Trays will be sent in a fast mode.
		/// </summary>
		public const int TimerFrammerTime = 2500;

	}

	/// <summary>
	/// Progress report holding a range and a current position. The values are stored as given, with
	/// no check that Min &lt;= Now &lt;= Max, so (0, 25, 100) reads as a quarter done.
	/// </summary>
	public class StatusProgressEventArgs : EventArgs
	{
		private int m_min;
		private int m_now;
		private int m_max;
		public StatusProgressEventArgs(int min, int now, int max)
		{
			m_min = min;
			m_now = now;
			m_max = max;
		}
		public int Min
		{
			get { return m_min;	}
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
