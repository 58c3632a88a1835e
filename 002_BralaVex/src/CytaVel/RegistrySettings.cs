/*
 * Keeps the application's settings in fields, reads them from the registry key
 * HKLM\SOFTWARE\CompanyName\ProductName\Settings and writes them back to it. The company and
 * product names come from the running application. The constructor builds that key path, applies
 * DefaultSettings and then LoadSettings, which passes most current field values as fallbacks so
 * that any absent registry value keeps its default. Writable properties raise a dirty flag when a
 * new value differs. LoadSettings and SaveSettings clear the flag, and the finalizer calls
 * SaveSettings only while it is still set. Six values are loaded but never saved and are exposed
 * read-only.
 */
using System;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Forms;

namespace CytaVel
{
	internal class RegistrySettings
	{
		/// <summary>
		/// Registry value names under the Settings key. LoadSettings and SaveSettings both use
		/// them, so renaming one leaves data already stored under the old name unread.
		/// </summary>
		protected const string cUSRACCESSLEVEL = "UserAccessLevel";
		protected const string cWINX = "Win.x";
		protected const string cWINY = "Win.y";
		protected const string cWINW = "Win.w";
		protected const string cWINH = "Win.h";
		protected const string cEXITQ = "ExitQuestion";
		protected const string cDEFPICKLST = "DefaultPicklist";
		protected const string cDBPATH = "DbPath";
		protected const string cUserMode = "UserMode";
		protected const string cPRINTERREPORTS = "PrinterReports";
		protected const string cPRINTERLABELS = "PrinterLabels";
		protected const string cINSTALLDIR = "InstallDir";
		protected const string cBUTTONMODE = "ButtonMode";
		protected const string cBUTTONCONFIG = "ButtonConfig";
		protected const string cSAVECLONING2DB = "SaveCloning2DB";
		protected const string cPRINTMANUAL = "PrintManual";
		protected const string cSOUNDSENABLED = "SoundsEnabled";
		protected const string cSCANCOM = "ScanCOM";
		protected const string cMAXTRAYBAUD = "MaxTrayBaud";
		protected const string cTPSSTARTUPCOUNT = "TPSStartupCount";
		protected const string cSENSOREDITORPATH = "SensorEditorPath";
		protected const string cINSTALLCOMPANYNAME = "InstallCompanyName";
		protected const string cINSTALLUSERNAME = "InstallUserName";

		/// <summary>
		/// Path of the Settings key relative to HKLM\SOFTWARE, set once in the constructor before
		/// any load or save.
		/// </summary>
		string sWindowKEY = "";
		int m_iUserAccessLevel;
		int m_iWinX;
		int m_iWinY;
		int m_iWinW;
		int m_iWinH;
		int m_UserMode;
		bool m_bDisplayExitQuestion;
		string m_DefaultPick;
		string m_DbPath;
		bool m_DemoMode;
		string m_PrinterReports;
		string m_PrinterLabels;
		string m_InstallDir;
		int m_ButtonMode;
		string m_ButtonConfig;
		bool m_SaveCloning2DB;
		int m_PrintManual;
		bool m_SoundsEnabled;
		string m_ScanCOM;
		int m_MaxTrayBaud;
		int m_TpsStartupCount;
		string m_SensorEditorPath;
		string m_InstallCompanyName;
		string m_InstallUserName;
		bool m_DirtyFlag;

		public RegistrySettings()
		{
			// build the registry key path for the settings
			sWindowKEY = Path.Combine (Application.CompanyName, Application.ProductName);
			// Path.Combine joins with a backslash on Windows, which is also the registry key
			// separator, giving CompanyName\ProductName\Settings.
			sWindowKEY = Path.Combine (sWindowKEY, "Settings");
			// Order matters. DefaultSettings overwrites every field it lists, so calling it after
			// LoadSettings would discard the loaded values. LoadSettings also relies on the
			// defaults already being in place as fallbacks for absent values.
			DefaultSettings ();		// Default values
			LoadSettings ();		// Get the last used
		}
		/// <summary>
		/// Runs when the garbage collector finalizes the object, at an unpredictable time. Changes
		/// are written then only if a setter marked them dirty and no load or save has run since.
		/// </summary>
		~RegistrySettings()
		{
			if(m_DirtyFlag==true)
			{
				SaveSettings();
			}
		}
		/// <summary>
		/// Resets fields in memory only and leaves the dirty flag untouched. PrinterReports and
		/// PrinterLabels stay null unless LoadSettings opens the Settings key. WinW and WinH stay 0
		/// unless the registry holds values for them.
		/// </summary>
		public void DefaultSettings ()
		{
			m_iUserAccessLevel = 0;
			m_iWinX = 1;
			m_iWinY = 1;
			m_bDisplayExitQuestion = true;
			m_DefaultPick = "New";
			m_UserMode = 0;
			m_DbPath = "";
			m_InstallDir = "";		// set in LoadSettings and taken from HKEY_LOCAL_MACHINE
			m_DemoMode = false;
			m_ButtonMode = 0;
			m_ButtonConfig = "";
			m_SaveCloning2DB = false;
			m_PrintManual = 0;
			m_SoundsEnabled = true;
			m_ScanCOM = "1-8";
			m_MaxTrayBaud = 9600;
			m_TpsStartupCount = 0;
			m_SensorEditorPath = "";
			m_InstallCompanyName = "";
			m_InstallUserName = "";
		}
		/// <summary>
		/// Opens the key read-only. If SOFTWARE or the Settings key is missing, every field keeps
		/// its current value.
		/// </summary>
		public void LoadSettings ()
		{
			// Set the top-level hive you desire; here, HKEY_LOCAL_MACHINE.
			RegistryKey retKey = Registry.LocalMachine.OpenSubKey ("SOFTWARE", false);
			if(retKey!=null)
			{
				// Settings are kept in the key HKLM\Software\CompanyName\SoftwareName\Settings.
				RegistryKey localKey;
				localKey = retKey.OpenSubKey (sWindowKEY);
				if(localKey!=null)
				{
					// Each value is unboxed with a direct cast, so a value stored with another
					// registry type throws. The empty catch then stops loading at that line, and
					// all fields after it keep their earlier values.
					try 
					{
						// The fallback here is 1, not the field's value. With the key present but
						// this value absent, the level becomes 1; with the key missing, it stays
						// at DefaultSettings' 0.
						m_iUserAccessLevel = (int)localKey.GetValue (cUSRACCESSLEVEL, 1);
						m_iWinX = (int)localKey.GetValue (cWINX, m_iWinX);
						m_iWinY = (int)localKey.GetValue (cWINY, m_iWinY);
						m_iWinW = (int)localKey.GetValue (cWINW, m_iWinW);
						m_iWinH = (int)localKey.GetValue (cWINH, m_iWinH);
						m_UserMode = (int)localKey.GetValue (cUserMode, m_UserMode);
						// Flags are stored as integers and read as true for any value above 0, so
						// 0 or a negative number means false. DEMOMODE has no named constant and
						// SaveSettings never writes it.
						m_DemoMode = ((int)localKey.GetValue ("DEMOMODE", 0)>0)?true:false;
						m_bDisplayExitQuestion = ((int)localKey.GetValue (cEXITQ, 1)>0)?true:false;
						m_SaveCloning2DB = ((int)localKey.GetValue (cSAVECLONING2DB, 0)>0)?true:false;
						m_DefaultPick = (string)localKey.GetValue (cDEFPICKLST, "New");
						m_DbPath = (string)localKey.GetValue (cDBPATH, "");
						m_PrinterReports = (string)localKey.GetValue (cPRINTERREPORTS, "");
						m_PrinterLabels = (string)localKey.GetValue (cPRINTERLABELS, "");
						m_InstallDir = (string)localKey.GetValue (cINSTALLDIR, "");
						m_ButtonMode = (int)localKey.GetValue (cBUTTONMODE, m_ButtonMode);
						m_ButtonConfig = (string)localKey.GetValue (cBUTTONCONFIG, m_ButtonConfig);
						m_PrintManual = (int)localKey.GetValue (cPRINTMANUAL, m_PrintManual);
						m_SoundsEnabled = ((int)localKey.GetValue (cSOUNDSENABLED, 1)>0)?true:false;
						m_ScanCOM = (string)localKey.GetValue (cSCANCOM, m_ScanCOM);
						m_TpsStartupCount = (int)localKey.GetValue (cTPSSTARTUPCOUNT, m_TpsStartupCount);
						m_MaxTrayBaud = (int)localKey.GetValue (cMAXTRAYBAUD, m_MaxTrayBaud);
						m_SensorEditorPath = (string)localKey.GetValue (cSENSOREDITORPATH, m_SensorEditorPath);
						m_InstallCompanyName = (string)localKey.GetValue (cINSTALLCOMPANYNAME, m_InstallCompanyName);
						m_InstallUserName = (string)localKey.GetValue (cINSTALLUSERNAME, m_InstallUserName);
					}
					catch(Exception)
					{
					}
					// Closed outside the try so the handle is released even when a cast failed.
					localKey.Close();
				}
				retKey.Close();
			}
			// Cleared even when nothing was loaded, so a fresh object does not write defaults back
			// on finalization.
			m_DirtyFlag = false;
		}
		public void SaveSettings ()
		{
			// Set the top-level hive you desire; here, HKEY_LOCAL_MACHINE.
			RegistryKey retKey = null;
			try
			{
				// Opening HKLM\SOFTWARE for writing can throw when the process lacks write access.
				// The catch logs the message and leaves retKey null, so nothing is written.
				retKey = Registry.LocalMachine.OpenSubKey ("SOFTWARE", true);
			}
			catch(Exception e)
			{
				Trace.WriteLine ("SaveSettings catch:" + e.Message);
			}
			if(retKey!=null)
			{
				// Settings are kept in the key HKLM\Software\CompanyName\SoftwareName\Settings.
				RegistryKey localKey = null;
				// OpenSubKey does not create the key, so SaveSettings writes nothing if the
				// Settings key has never been created.
				localKey = retKey.OpenSubKey (sWindowKEY, true);
				if(localKey!=null)
				{
					try 
					{
						// Integers are stored as registry DWORDs, matching the (int) casts in
						// LoadSettings. The booleans below are written as 1 or 0 for the same
						// reason.
						localKey.SetValue (cWINX, m_iWinX);
						localKey.SetValue (cWINY, m_iWinY);
						localKey.SetValue (cWINW, m_iWinW);
						localKey.SetValue (cWINH, m_iWinH);
						localKey.SetValue (cEXITQ, m_bDisplayExitQuestion?1:0);
						localKey.SetValue (cSAVECLONING2DB, m_SaveCloning2DB?1:0);
						localKey.SetValue (cDEFPICKLST, m_DefaultPick);
						localKey.SetValue (cUserMode, m_UserMode);
						localKey.SetValue (cDBPATH, m_DbPath);
						localKey.SetValue (cPRINTERREPORTS, m_PrinterReports);
						localKey.SetValue (cPRINTERLABELS, m_PrinterLabels);
						localKey.SetValue (cBUTTONMODE, m_ButtonMode);
						localKey.SetValue (cBUTTONCONFIG, m_ButtonConfig);
						localKey.SetValue (cPRINTMANUAL, m_PrintManual);
						localKey.SetValue (cSOUNDSENABLED, m_SoundsEnabled?1:0);
						localKey.SetValue (cSCANCOM, m_ScanCOM);
						localKey.SetValue (cMAXTRAYBAUD, m_MaxTrayBaud);
						localKey.SetValue (cTPSSTARTUPCOUNT, m_TpsStartupCount);
					}
					catch(Exception e)
					{
						// An exception from any SetValue stops the sequence, so the values after
						// it are not written in that call.
						Trace.WriteLine ("SaveSettings catch:" + e.Message);
					}
					localKey.Close();
				}
				retKey.Close();
			}
			// Cleared even if the write was skipped or stopped early, so the finalizer does not
			// try again.
			m_DirtyFlag = false;
		}

		// property methods

		public int UserAccessLevel
		{
			get
			{
				return m_iUserAccessLevel;
			}
		}

		public int WinX
		{
			get
			{
				return m_iWinX;
			}
			// Once dirty, the flag stays set until the next load or save. Example: with WinX at 1,
			// assigning 1 leaves it clean, assigning 5 marks it dirty, and assigning 1 again keeps
			// it dirty.
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_iWinX!=value)?true:false;
				m_iWinX = value;
			}
		}

		public int WinY
		{
			get
			{
				return m_iWinY;
			}
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_iWinY!=value)?true:false;
				m_iWinY = value;
			}
		}

		public int WinW
		{
			get
			{
				return m_iWinW;
			}
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_iWinW!=value)?true:false;
				m_iWinW = value;
			}
		}

		public int WinH
		{
			get
			{
				return m_iWinH;
			}
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_iWinH!=value)?true:false;
				m_iWinH = value;
			}
		}

		public int UserMode
		{
			get
			{
				return m_UserMode;
			}
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_UserMode!=value)?true:false;
				m_UserMode = value;
			}
		}

		public bool DisplayExitQuestion
		{
			get
			{
				return m_bDisplayExitQuestion;
			}
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_bDisplayExitQuestion!=value)?true:false;
				m_bDisplayExitQuestion = value;
			}
		}

		public string DefaultPick
		{
			get
			{
				return m_DefaultPick;
			}
			// String != compares contents in C#, so assigning an equal string held in a different
			// object does not mark the settings dirty.
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_DefaultPick!=value)?true:false;
				m_DefaultPick = value;
			}
		}

		public string DbPath
		{
			get
			{
				return m_DbPath;
			}
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_DbPath!=value)?true:false;
				m_DbPath = value;
			}
		}

		public string PrinterReports
		{
			get
			{
				return m_PrinterReports;
			}
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_PrinterReports!=value)?true:false;
				m_PrinterReports = value;
			}
		}

		public string PrinterLabels
		{
			get
			{
				return m_PrinterLabels;
			}
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_PrinterLabels!=value)?true:false;
				m_PrinterLabels = value;
			}
		}

		/// <summary>
		/// Filled only from the InstallDir registry value. There is no setter, and SaveSettings
		/// never writes it.
		/// </summary>
		public string InstallDir
		{
			get
			{
				return m_InstallDir;
			}
		}

		/// <summary>
		/// True only when the registry holds a DEMOMODE value above 0.
		/// </summary>
		public bool DemoMode
		{
			get
			{
				return m_DemoMode;
			}
		}

		public int ButtonMode
		{
			get
			{
				return m_ButtonMode;
			}
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_ButtonMode!=value)?true:false;
				m_ButtonMode = value;
			}
		}

		public string ButtonConfig
		{
			get
			{
				return m_ButtonConfig;
			}
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_ButtonConfig!=value)?true:false;
				m_ButtonConfig = value;
			}
		}

		public bool SaveCloning2DB
		{
			get
			{
				return m_SaveCloning2DB;
			}
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_SaveCloning2DB!=value)?true:false;
				m_SaveCloning2DB = value;
			}
		}	

		public int PrintManual
		{
			get
			{
				return m_PrintManual;
			}
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_PrintManual!=value)?true:false;
				m_PrintManual = value;
			}
		}	

		public bool SoundsEnabled
		{
			get
			{
				return m_SoundsEnabled;
			}
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_SoundsEnabled!=value)?true:false;
				m_SoundsEnabled = value;
			}
		}

		public string ScanCOM
		{
			get
			{
				return m_ScanCOM;
			}
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_ScanCOM!=value)?true:false;
				m_ScanCOM = value;
			}
		}

		public int MaxTrayBaud
		{
			get
			{
				return m_MaxTrayBaud;
			}
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_MaxTrayBaud!=value)?true:false;
				m_MaxTrayBaud = value;
			}
		}

		public int TPSStartupCount
		{
			get
			{
				return m_TpsStartupCount;
			}
			set
			{
				if(m_DirtyFlag==false)
					m_DirtyFlag = (m_TpsStartupCount!=value)?true:false;
				m_TpsStartupCount = value;
			}
		}

		/// <summary>
		/// Loaded from the registry but read-only and never saved, like InstallCompanyName and
		/// InstallUserName below.
		/// </summary>
		public string SensorEditorPath
		{
			get
			{
				return m_SensorEditorPath;
			}
		}

		public string InstallCompanyName
		{
			get
			{
				return m_InstallCompanyName;
			}
		}

		public string InstallUserName
		{
			get
			{
				return m_InstallUserName;
			}
		}

	}
}
