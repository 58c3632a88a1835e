using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace RalraNix
{
	#region static members

	/// <summary>
	/// Sound offers a static interface to the sounds. Use this class if you merely wish to play sounds
	/// </summary>
	public class Sound
	{
		/// <summary>
		/// This stays false until Init runs. Play calls Init on first use.
		/// </summary>
		static bool PlaySounds = false;

		/// <summary>
		/// Each new member needs a matching eventList entry in Init.
		/// </summary>
		public enum ESoundFile 
		{
			DefaultBeep,
			CriticalStop,
			Asterisk,
			TPStartup,
			TPShutdown,
			TPHwLinked,
			TPSensorLinkMade,
			TPSensorLinkLost,
			TPAttention,
			TPSuccess,
			TPFailure,
			TPCloneButton,
			TPCloneFinished
		}
		/// <summary>
		/// SetLastError lets Marshal.GetLastWin32Error report the error from this call.
		/// </summary>
		[DllImport("winmm.dll", SetLastError = true)]
		private static extern bool PlaySound(string pszSound, IntPtr hMod, SoundFlag sf);

		[Flags]
		public enum SoundFlag
		{
			SoundSync = 0,
			SoundAsync = 0x00000001,			
			SoundNoDefault = 0x00000002,		
			SoundMemory = 0x00000004,			
			SoundLoop = 0x00000008,
			SoundNoStop = 0x00000010,
			SoundNoWait = 0x00002000,
			SoundAlias = 0x00010000,			
			SoundAliasID = 0x00110000,
			SoundFilename = 0x00020000,			
			SoundResource = 0x00040004
		}
		/// <summary>
		/// eventList maps the enum to a registry event name. eventlabels and waves are keyed by
		/// that name, not by the enum.
		/// </summary>
		static  Hashtable eventList = new Hashtable();
		static private Hashtable eventlabels = new Hashtable();
		static private Hashtable waves = new Hashtable();
		static public void Init()
		{
			// Names without the "TP_" prefix are played as system aliases. Play uses the prefix to
			// choose between alias and file playback.
			eventList.Add(ESoundFile.DefaultBeep, "DefaultBeep");
			eventList.Add(ESoundFile.CriticalStop, "SystemHand");
			eventList.Add(ESoundFile.Asterisk, "SystemAsterisk");
			eventList.Add(ESoundFile.TPStartup, "TP_StartUp");
			eventList.Add(ESoundFile.TPShutdown, "TP_ShutDown");
			eventList.Add(ESoundFile.TPAttention, "TP_Attention");
			eventList.Add(ESoundFile.TPSuccess, "TP_Success");
			eventList.Add(ESoundFile.TPFailure, "TP_Failure");
			eventList.Add(ESoundFile.TPCloneButton, "TP_CloneButton");
			eventList.Add(ESoundFile.TPCloneFinished, "TP_CloneFinished");
			eventList.Add(ESoundFile.TPHwLinked, "TP_HardwareLinkMade");
			eventList.Add(ESoundFile.TPSensorLinkMade, "TP_SensorLinkMade");
			eventList.Add(ESoundFile.TPSensorLinkLost, "TP_SensorLinkLost");

			//eliminated from the dialog, Default, system, and Sound Event
			eventlabels.Add(eventList[ESoundFile.TPStartup], "Program Start Up");
			eventlabels.Add(eventList[ESoundFile.TPShutdown], "Program Shut Down");
			eventlabels.Add(eventList[ESoundFile.TPAttention], "Attention");
			eventlabels.Add(eventList[ESoundFile.TPSuccess], "Success");
			eventlabels.Add(eventList[ESoundFile.TPFailure], "Failure");
			eventlabels.Add(eventList[ESoundFile.TPCloneButton], "Clone Button Pushed");
			eventlabels.Add(eventList[ESoundFile.TPCloneFinished], "Cloning Finished");
			eventlabels.Add(eventList[ESoundFile.TPHwLinked], "Hardware link made");
			eventlabels.Add(eventList[ESoundFile.TPSensorLinkMade], "Sensor link made");
			eventlabels.Add(eventList[ESoundFile.TPSensorLinkLost], "Sensor link lost");

			//this is true, user can overide in registry per event
			waves.Add(eventList[ESoundFile.TPStartup], "");
			waves.Add(eventList[ESoundFile.TPShutdown], "");
			waves.Add(eventList[ESoundFile.TPAttention], "notify.wav");
			waves.Add(eventList[ESoundFile.TPSuccess], "tada.wav");
			waves.Add(eventList[ESoundFile.TPFailure], "chord.wav");
			waves.Add(eventList[ESoundFile.TPCloneButton], "ding.wav");
			waves.Add(eventList[ESoundFile.TPCloneFinished], "tada.wav");
			waves.Add(eventList[ESoundFile.TPHwLinked], "");
			waves.Add(eventList[ESoundFile.TPSensorLinkMade], "");
			waves.Add(eventList[ESoundFile.TPSensorLinkLost], "");

			// With sounds off, nothing is registered and waves keeps the built-in file names
			// above.
			PlaySounds = SoundsEnabled();
			if (PlaySounds == true)
			{
				InstallUserSounds();
				ReadUserSounds();
			}
		}
		public static bool SoundsEnabled()
		{
			bool retVal = false;
			// The path is HKLM\SOFTWARE\CompanyName\ProductName\Settings, the same key
			// RegistrySettings uses.
			string WindowKEY = System.IO.Path.Combine(Application.CompanyName, Application.ProductName);
			WindowKEY = System.IO.Path.Combine(WindowKEY, "Settings");

			RegistryKey  rk = Registry.LocalMachine.OpenSubKey( "SOFTWARE", false ); //search locally
			if (rk != null)
			{
				RegistryKey RKsubkey = rk.OpenSubKey( WindowKEY );
				if (RKsubkey != null)
				{
					// A missing value counts as enabled, but a missing key leaves the result
					// false. A value stored as anything other than an integer makes the cast
					// throw.
					retVal = ((int)RKsubkey.GetValue("SoundsEnabled", 1)>0)?true:false;
					RKsubkey.Close();
				}
				rk.Close();
			}
			return (retVal);
		}
 
		//Read any user event
		//Do we want to error on mismatched event, will cause user error, HKCU readonly,
		//if the registry was destroyed for some reason just bail out and use system wav files
		public static void ReadUserSounds()
		{
			//fetch from .current
			RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"AppEvents\Schemes\Apps\TrayProgrammer"); //search current user
			if (rk != null)
			{
				string eventname;
				RegistryKey rkEvent;
				// Only labelled events are read, so DefaultBeep, SystemHand and SystemAsterisk
				// never take user overrides.
				foreach (DictionaryEntry entry in eventlabels)
				{
					eventname = entry.Key.ToString();
					rkEvent = rk.OpenSubKey(eventname + @"\.current");
					if (rkEvent != null)
					{
						// If the key has no default value, the fallback is this event's label text
						// from eventlabels.
						string value = (string)rkEvent.GetValue("", entry.Value.ToString());
						waves[eventname] = value;
						rkEvent.Close();
					}
				}
			}
		}
		//casue install because Not there, incase user does not know what to do for
		//custom icons for taskbar we will do currentuser and localmachine,
		//don't want to clobber user with user when not needed? do we ?
		public static void InstallUserSounds()
		{
			//if sound installed, don't install again.
			RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"AppEvents\Schemes\Apps\TrayProgrammer"); //search current user
			// The only test is whether the TrayProgrammer key exists. Once it exists, changed
			// built-in wave names are never written again.
			if (rk == null) //no installation locally
			{
				//Create our categories for our sound events
				RegistryKey rkAppEvent = Registry.CurrentUser.OpenSubKey(@"AppEvents\Schemes\Apps",true);  
				// Nothing is registered unless AppEvents\Schemes\Apps already exists.
				if (rkAppEvent != null)
				{
					//Create Main Name, Landmark
					RegistryKey rkTP = rkAppEvent.CreateSubKey("TrayProgrammer"); 
					if (rkTP != null)
					{
						rkTP.SetValue("", "Obbevex Programming Software");
						//Create Event Names for the pre-defined categories
						foreach (DictionaryEntry entry in waves)
						{
							string eventname = entry.Key.ToString();
							// Every key in waves also has a label, so the wave name fallback is
							// used only if the two tables drift apart.
							string evlabel = (eventlabels[eventname] ?? entry.Value).ToString();

							//Attention, Hardware link lost, .....
							RegistryKey rkEventLabels = Registry.CurrentUser.CreateSubKey(@"AppEvents\EventLabels\" + eventname);
							if (rkEventLabels != null)
								rkEventLabels.SetValue("", evlabel);

							//set category & wav filename
							RegistryKey rkTPEvents = rkTP.CreateSubKey(eventname); 

							if (rkTPEvents != null)
							{
								rkTPEvents.SetValue("", evlabel);
								string strWavefile = (string)waves[eventname];
								//Create current
								RegistryKey rkTPWavefile = rkTPEvents.CreateSubKey(".current"); 
								if (rkTPWavefile != null)
								{
									rkTPWavefile.SetValue("", strWavefile);
									rkTPWavefile.Close();
								}
								//Create Default
								rkTPWavefile = rkTPEvents.CreateSubKey(".default"); 
								if (rkTPWavefile != null)
								{
									rkTPWavefile.SetValue("", strWavefile);
									rkTPWavefile.Close();
								}
								rkTPEvents.Close();
							}
						}
						rkTP.Close();
					}
					rkAppEvent.Close();
				}
			}
			else
				rk.Close(); 
		}
		static public bool Play(ESoundFile soundFile )
		{
			if (eventList.Count == 0)
			{
				Init();
			}
			int RetVal = 0;

			if (PlaySounds==true)
			{
				string sfile="";
				sfile = (string)eventList[soundFile];
				try
				{
					SoundFlag sf = SoundFlag.SoundAsync;
					// TP_ events are resolved through waves to a file name and played with NoStop,
					// so they do not cut off a sound that is already playing.
					if (sfile.StartsWith("TP_"))
					{
						sf |= SoundFlag.SoundFilename | SoundFlag.SoundNoStop;
						sfile = (string)waves[sfile];
					}
					else
						sf |= SoundFlag.SoundAlias;
					// Check that the event has a wave associated before attempting to play
					if (sfile.Length > 0)
					{
						bool flag = false;
						flag = PlaySound(sfile, IntPtr.Zero, sf);
						// 255 marks a false return from PlaySound. Callers see only the bool.
						if(!flag)
							RetVal = 255;
					}
				}
				catch
				{
					RetVal = Marshal.GetLastWin32Error();
				}
			}
			// The result is also true when sounds are disabled or the event has no wave file.
			return(RetVal==0);
		}

		public static Hashtable EventList { get { return eventList; } }
	}
	#endregion
}//end namespace
