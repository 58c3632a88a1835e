/*
 * Keeps the application's preferences in fields and mirrors them to one registry key under
 * HKEY_LOCAL_MACHINE\SOFTWARE, named from the company and product names plus Settings. The
 * constructor fills defaults and then overlays whatever LoadSettings finds. Setters change fields
 * in memory and raise a dirty flag when a value actually changes. SaveSettings writes most values
 * back and clears the flag, and the finalizer calls it if changes remain unsaved.
 */
using System;
using System.Collections;
using System.Security;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;

namespace CytaVel
{
	/// <summary>
	/// Application settings stored in the registry.
	/// </summary>
	public class RegistrySettings
	{
		/// <summary>
		/// These are value names inside the Settings key; renaming one leaves stored data under the
		/// old name, so the next load falls back to the default.
		/// </summary>
		protected const string SCUserAccessLevel = "UserAccessLevel";
		protected const string SCWinX = "Win.x";
		protected const string SCWinY = "Win.y";
		protected const string SCWinW = "Win.w";
		protected const string SCWinH = "Win.h";
		protected const string SCExitQ = "ExitQuestion";
		protected const string SCShowTips = "ShowTips";
		protected const string SCShowAdobeInstall = "ShowAdobeInstall";
		protected const string SCShowRP1Msg = "ShowRP1Msg";
		protected const string SCDefPickList = "DefaultPicklist";
		protected const string SCDBPath = "DbPath";
		protected const string SCUserMode = "UserMode";
		protected const string SCPrinterReports = "PrinterReports";
		protected const string SCPrinterLabels = "PrinterLabels";
		protected const string SCInstallDir = "InstallDir";
		protected const string SCButtonMode = "ButtonMode";
		protected const string SCButtonConfig = "ButtonConfig";
		protected const string SCSaveCloning2DB = "SaveCloning2DB";
		protected const string SCPrintManual = "PrintManual";
		/// <summary>
		/// Sound.SoundsEnabled reads this same value under the same key path, with 1 as its
		/// default, so both classes depend on this name.
		/// </summary>
		protected const string SCSoundsEnabled = "SoundsEnabled";
		protected const string SCScanCOM = "ScanCOM";
		protected const string SCScanCOMData = "ScanCOMData";
		protected const string SCMaxTrayBaud = "MaxTrayBaud";
		protected const string SCTPSStartupCount = "TPSStartupCount";
		protected const string SCSensorEditorPath = "SensorEditorPath";
		protected const string SCInstallCompanyName = "InstallCompanyName";
		protected const string SCInstallUserName = "InstallUserName";

		//Contruction/Desctruction
		public RegistrySettings()
		{
			// Path.Combine joins with a backslash, which is also the registry separator, giving a
			// relative path such as Company\Product\Settings that load and save open under
			// SOFTWARE.
			sWindowKEY = System.IO.Path.Combine(Application.CompanyName, Application.ProductName);
			sWindowKEY = System.IO.Path.Combine(sWindowKEY, "Settings");


			Trace.WriteLine("sWindowKEY:"+sWindowKEY);
			m_ScanCOMData = new Hashtable();
			// Defaults must come first: any value missing from the registry, or every value when
			// the key is missing, keeps its default, and several reads pass the current field as
			// their fallback.
			DefaultSettings();
			LoadSettings();
		}
        /// <summary>
        /// Runs only when the garbage collector finalizes the object, so callers do not control
        /// when or on which thread this write happens; call SaveSettings directly to save at a
        /// known point.
        /// </summary>
        ~RegistrySettings()
        {
            if (m_DirtyFlag == true)
            {
                SaveSettings();
            }
        }

        // Load/Save settings in registry key
        public void DefaultSettings()
        {
            // Width and height are not set here, so they stay 0 unless the registry supplies them.
            m_iUserAccessLevel = 0;	// default lowest level
            m_iWinX = 1;
            m_iWinY = 1;
            m_bDisplayExitQuestion = true;
            m_ShowTips = true;
            m_ShowAdobeInstall = true;
            m_ShowRP1Msg = true;
            m_DefaultPick = "New";
            m_UserMode = 0;
            m_DbPath = "";
            m_InstallDir = "";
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
		public void LoadSettings()
		{
			// the key will be located in HKEY_LOCAL_MACHINE\SOFTWARE\  namedcompanyname\productname\settings
			RegistryKey  rk=Registry.LocalMachine.OpenSubKey( "SOFTWARE", false );//search locally
			// A missing SOFTWARE or Settings key is not an error: fields keep their defaults and
			// the dirty flag is still cleared.
			if (rk != null)
			{
				RegistryKey RKsubkey = rk.OpenSubKey( sWindowKEY );
				if (RKsubkey != null)
				{
					// All reads share one try, so the first cast that fails, for example a flag
					// stored as a string, skips every later read and leaves those fields
					// unchanged.
					try
					{
						// The fallback here is 1, not the 0 set in DefaultSettings, so an existing
						// key without this value gives level 1.
						m_iUserAccessLevel = (int)RKsubkey.GetValue(SCUserAccessLevel, 1);
						// load with { LocationX, LocationY, Width, Height } if nothing found 
						m_iWinX = (int)RKsubkey.GetValue(SCWinX, m_iWinX);
						m_iWinY = (int)RKsubkey.GetValue(SCWinY, m_iWinY);
                        m_iWinW = (int)RKsubkey.GetValue(SCWinW, m_iWinW);
                        m_iWinH = (int)RKsubkey.GetValue(SCWinH, m_iWinH);
						m_UserMode = (int)RKsubkey.GetValue(SCUserMode, m_UserMode);
						// DEMOMODE is read by a literal name and is never written by SaveSettings.
						m_DemoMode = ((int)RKsubkey.GetValue("DEMOMODE", 0) > 0) ? true : false;

						// Flags are stored as integers; any value above 0 reads as true, and 0 or
						// below reads as false.
						m_bDisplayExitQuestion = ((int)RKsubkey.GetValue(SCExitQ, 1)>0) ? true : false;
						m_ShowTips = ((int)RKsubkey.GetValue(SCShowTips, 1)>0) ? true : false;
						m_ShowAdobeInstall = ((int)RKsubkey.GetValue(SCShowAdobeInstall, 1)>0) ? true : false;
						m_ShowRP1Msg = ((int)RKsubkey.GetValue(SCShowRP1Msg, 1)>0) ? true : false;
						m_SaveCloning2DB = ((int)RKsubkey.GetValue(SCSaveCloning2DB, 0)>0) ? true : false;
						m_DefaultPick = (string)RKsubkey.GetValue(SCDefPickList, "New");
						m_DbPath = (string)RKsubkey.GetValue(SCDBPath, "");
						m_PrinterReports = (string)RKsubkey.GetValue(SCPrinterReports, "");
						m_PrinterLabels = (string)RKsubkey.GetValue(SCPrinterLabels, "");
						m_InstallDir = (string)RKsubkey.GetValue(SCInstallDir, "");
						m_ButtonMode = (int)RKsubkey.GetValue(SCButtonMode, m_ButtonMode);
						m_ButtonConfig = (string)RKsubkey.GetValue(SCButtonConfig, m_ButtonConfig);
						m_PrintManual = (int)RKsubkey.GetValue(SCPrintManual, m_PrintManual);
						m_SoundsEnabled = ((int)RKsubkey.GetValue(SCSoundsEnabled, 1)>0) ? true : false;
						m_ScanCOM = (string)RKsubkey.GetValue(SCScanCOM, m_ScanCOM);
						m_TpsStartupCount = ((int)RKsubkey.GetValue(SCTPSStartupCount, m_TpsStartupCount));
						m_MaxTrayBaud = (int)RKsubkey.GetValue(SCMaxTrayBaud, m_MaxTrayBaud);
 						m_SensorEditorPath = (string)RKsubkey.GetValue(SCSensorEditorPath, m_SensorEditorPath);
						m_InstallCompanyName = (string)RKsubkey.GetValue(SCInstallCompanyName,m_InstallCompanyName);
						m_InstallUserName = (string)RKsubkey.GetValue(SCInstallUserName,m_InstallUserName);
						// The list holds comma-separated entries of seven hex digits: two for a
						// byte key, then five for an int value. For example "0301c20," gives key 3
						// and value 0x1c20 = 7200, and the trailing comma yields an empty entry
						// that is skipped below.
						string value = (string)RKsubkey.GetValue(SCScanCOMData, "");
						string[] results = value.Split(new char[] {','});
						// Clearing first makes a reload replace the table instead of merging into
						// it; a repeated key makes Hashtable.Add throw, ending parsing with only
						// the earlier entries kept.
						m_ScanCOMData.Clear();
						foreach (string entry in results)
						{
							if (entry.Length > 0)
							{
								// An entry shorter than seven characters, or one with non-hex
								// digits, throws here and also ends parsing; characters after the
								// seventh are ignored.
								byte key = Convert.ToByte(entry.Substring(0, 2), 16);
								int i = Convert.ToInt32(entry.Substring(2, 5), 16);
								m_ScanCOMData.Add(key, i);
							}
						}
					}
					catch
					{
					}
					RKsubkey.Close();
				}
				rk.Close();
			}

			m_DirtyFlag = false;
		}

		/// <summary>
		/// Writes under HKEY_LOCAL_MACHINE, which needs write access there. Without it the open
		/// fails quietly, nothing is saved, and the dirty flag is still cleared, so the finalizer
		/// will not try again.
		/// </summary>
		public void SaveSettings()
		{
			// Save window dimensions, menu/toolbar item check state, etc.
			// This function is called by the finalizer to save registry settings at app termination
			RegistryKey rk = null;
			try
			{
				rk = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
			}
			catch (SecurityException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
			if (rk != null)
			{
				RegistryKey RKsubkey = null;
				// Because this opens rather than creates the key, nothing is written when the
				// Settings key does not already exist.
				RKsubkey = rk.OpenSubKey(sWindowKEY, true);
				if (RKsubkey != null)
				{
					try
					{
						// UserAccessLevel, InstallDir, DemoMode, SensorEditorPath,
						// InstallCompanyName and InstallUserName are not written; they only come
						// from the registry.
						RKsubkey.SetValue(SCWinX, m_iWinX);
						RKsubkey.SetValue(SCWinY, m_iWinY);
						RKsubkey.SetValue(SCWinW, m_iWinW);
						RKsubkey.SetValue(SCWinH, m_iWinH);
						RKsubkey.SetValue(SCExitQ, (m_bDisplayExitQuestion == true) ? 1 : 0);
						RKsubkey.SetValue(SCShowTips, (m_ShowTips == true) ? 1 : 0);
						RKsubkey.SetValue(SCShowAdobeInstall, (m_ShowAdobeInstall == true) ? 1 : 0);
						RKsubkey.SetValue(SCShowRP1Msg, (m_ShowRP1Msg == true) ? 1 : 0);
						RKsubkey.SetValue(SCSaveCloning2DB, (m_SaveCloning2DB == true) ? 1 : 0);
						RKsubkey.SetValue(SCDefPickList, m_DefaultPick);
						RKsubkey.SetValue(SCUserMode, m_UserMode);
						RKsubkey.SetValue(SCDBPath, m_DbPath);
						RKsubkey.SetValue(SCPrinterReports, m_PrinterReports);
						RKsubkey.SetValue(SCPrinterLabels, m_PrinterLabels);
						RKsubkey.SetValue(SCButtonMode, m_ButtonMode);
						RKsubkey.SetValue(SCButtonConfig, m_ButtonConfig);
						RKsubkey.SetValue(SCPrintManual, m_PrintManual);
						RKsubkey.SetValue(SCSoundsEnabled, (m_SoundsEnabled == true) ? 1 : 0);
						RKsubkey.SetValue(SCScanCOM, m_ScanCOM);
						RKsubkey.SetValue(SCMaxTrayBaud, m_MaxTrayBaud);
						RKsubkey.SetValue(SCTPSStartupCount, m_TpsStartupCount);
						StringBuilder sb = new StringBuilder();
						IDictionaryEnumerator Enumerator = m_ScanCOMData.GetEnumerator();
						while(Enumerator.MoveNext()) 
						{
							// Produces the format LoadSettings parses: the key as two hex digits
							// and the value padded to five, each entry followed by a comma, so 3
							// and 7200 give "0301c20,". Only values up to 0xFFFFF fit the five
							// digits the loader reads. Keys must be boxed bytes and values boxed
							// ints, or the unboxing casts throw an InvalidCastException that
							// neither catch below handles.
							sb.AppendFormat("{0:x2}{1:x05},", (byte)Enumerator.Key, (int)Enumerator.Value);
						}
						RKsubkey.SetValue(SCScanCOMData, sb.ToString());
					}
					catch (SecurityException ex)
					{
						// After reporting through trace listeners, execution continues, so the
						// remaining values are not written but both keys are still closed.
						Trace.Assert(false, "Security violation", ex.Message);
					}
					catch (UnauthorizedAccessException ex)
					{
						Trace.Assert(false, "Unauthorized Access", ex.Message);
					}
					RKsubkey.Close();
				}
				rk.Close();
			}

			m_DirtyFlag = false;
		}
		/// <summary>
		/// Neither this setter nor edits to the returned table set the dirty flag, so changes here
		/// are saved only when something else marks the settings dirty or SaveSettings is called
		/// directly.
		/// </summary>
		public Hashtable ScanCOMData 
		{
			get { return m_ScanCOMData; }
			set {m_ScanCOMData = value; }
		}

		/// <summary>
		/// Every setter follows this pattern: the flag is raised only when the new value differs
		/// and then stays set until a save or load clears it. Changing WinX from 1 to 5 and back to
		/// 1 still leaves it dirty.
		/// </summary>
		public int WinX { get { return m_iWinX;} set { if (m_DirtyFlag == false) m_DirtyFlag = (m_iWinX != value); m_iWinX = value;}}
		public int WinY { get { return m_iWinY;} set { if (m_DirtyFlag == false) m_DirtyFlag = (m_iWinY != value); m_iWinY = value;}}
		public int WinW { get { return m_iWinW;} set { if (m_DirtyFlag == false) m_DirtyFlag = (m_iWinW != value); m_iWinW = value;}}
		public int WinH { get { return m_iWinH;} set { if (m_DirtyFlag == false) m_DirtyFlag = (m_iWinH != value); m_iWinH = value;}}

		//Access
		public int UserAccessLevel { get { return m_iUserAccessLevel;} }
		public int UserMode {get { return m_UserMode; } set {if (m_DirtyFlag == false) m_DirtyFlag = (m_UserMode != value); m_UserMode = value;}}

		//General
		public bool ShowTips { get{ return m_ShowTips;} set {if (m_DirtyFlag == false) m_DirtyFlag = (m_ShowTips != value); m_ShowTips = value;}}
		public bool ShowAdobeInstall { get{ return m_ShowAdobeInstall;} set {if (m_DirtyFlag == false) m_DirtyFlag = (m_ShowAdobeInstall != value); m_ShowAdobeInstall = value;}}
		public bool ShowRP1Msg { get{ return m_ShowRP1Msg;} set {if (m_DirtyFlag == false) m_DirtyFlag = (m_ShowRP1Msg != value); m_ShowRP1Msg = value;}}
		public bool DisplayExitQuestion { get{ return m_bDisplayExitQuestion;} set {if (m_DirtyFlag == false) m_DirtyFlag = (m_bDisplayExitQuestion != value); m_bDisplayExitQuestion = value;}}
		/// <summary>
		/// Strings compare by value with !=, so assigning an equal string leaves the flag
		/// unchanged.
		/// </summary>
		public string DefaultPick {get { return m_DefaultPick; } set {if (m_DirtyFlag == false) m_DirtyFlag = m_DefaultPick != value; m_DefaultPick = value;}}

		public string DBPath { get { return m_DbPath; } set { if (m_DirtyFlag == false) m_DirtyFlag = m_DbPath != value; m_DbPath = value; } }
		public string PrinterReports { get { return m_PrinterReports; } set { if (m_DirtyFlag == false) m_DirtyFlag = m_PrinterReports != value; m_PrinterReports = value; } }
		public string PrinterLabels { get { return m_PrinterLabels; } set { if (m_DirtyFlag == false) m_DirtyFlag = m_PrinterLabels != value; m_PrinterLabels = value; } }
		public string InstallDir { get { return m_InstallDir; } }
		public bool DemoMode { get { return m_DemoMode; }}
		public int ButtonMode { get { return m_ButtonMode; } set {if (m_DirtyFlag == false) m_DirtyFlag = (m_ButtonMode != value); m_ButtonMode = value;}}
		public string ButtonConfig { get { return m_ButtonConfig; } set {if (m_DirtyFlag == false) m_DirtyFlag = m_ButtonConfig != value; m_ButtonConfig = value;}}
		public bool SaveCloning2DB {get{ return m_SaveCloning2DB;} set {if (m_DirtyFlag == false) m_DirtyFlag = (m_SaveCloning2DB != value); m_SaveCloning2DB = value;}}
		public int PrintManual {get { return m_PrintManual; } set{if (m_DirtyFlag == false) m_DirtyFlag = (m_PrintManual != value); m_PrintManual = value;}}
		public bool SoundsEnabled{ get{ return m_SoundsEnabled;} set {if (m_DirtyFlag == false) m_DirtyFlag = (m_SoundsEnabled != value); m_SoundsEnabled = value;}}
		public string ScanCom{ get { return m_ScanCOM; } set {if (m_DirtyFlag == false) m_DirtyFlag = m_ScanCOM != value; m_ScanCOM = value;}}
		public int MaxTrayBaud {get{ return m_MaxTrayBaud;} set {if (m_DirtyFlag == false) m_DirtyFlag = (m_MaxTrayBaud != value); m_MaxTrayBaud = value;}}
		public int TPSStartupCount { get { return m_TpsStartupCount; } set {if (m_DirtyFlag == false) m_DirtyFlag = (m_TpsStartupCount != value); m_TpsStartupCount = value;}}

		public string SensorEditorPath {get{ return m_SensorEditorPath;} }

		public string InstallCompanyName {get{ return m_InstallCompanyName;} }
		public string InstallUserName {get{ return m_InstallUserName;} }

		private string sWindowKEY = "";
		private int m_iUserAccessLevel;
		private int m_iWinX,m_iWinY,m_iWinW,m_iWinH;
		private int m_UserMode;

		private bool m_bDisplayExitQuestion;
		private bool m_ShowTips;
		private bool m_ShowAdobeInstall;
		private bool m_ShowRP1Msg;
		private string m_DefaultPick;

		private string m_DbPath;
		private bool m_DemoMode;
		private string m_PrinterReports;
		private string m_PrinterLabels;
		private string m_InstallDir;

		private int m_ButtonMode;
		private string	m_ButtonConfig;
		private bool m_SaveCloning2DB;
		private int m_PrintManual;
		private bool m_SoundsEnabled;

		//Serial Port and Max Baudrate settings
		private string m_ScanCOM;
		/// <summary>
		/// Maps byte keys to int values; SaveSettings unboxes them as exactly those types.
		/// </summary>
		private Hashtable m_ScanCOMData;
		private int m_MaxTrayBaud;

		private int m_TpsStartupCount;

		private string m_SensorEditorPath;

		private string m_InstallCompanyName;
		private string m_InstallUserName;

		/// <summary>
		/// Set when a setter changed a value since the last load or save; the finalizer checks it.
		/// </summary>
		private bool m_DirtyFlag;
	}
}
