/*
 * Plays the program's event sounds through the winmm PlaySound function. Three static tables work
 * together: eventList maps each ESoundFile value to an event name, eventlabels maps the custom TP_
 * names to display labels, and waves maps them to wave file names. Init fills the tables and
 * checks the SoundsEnabled setting. When sounds are on, it registers the events under
 * HKCU\AppEvents and reads the user's chosen files. Play runs Init on first use, then plays TP_
 * events from their wave file and the others as system sound aliases.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

namespace RalraNix
{
	/// <summary>
	/// Plays the program's event sounds.
	/// </summary>
	public class Sound
	{
		static Hashtable eventList = new System.Collections.Hashtable();
		static Hashtable eventlabels = new System.Collections.Hashtable();
		static Hashtable waves = new System.Collections.Hashtable();
		/// <summary>
		/// Stays false until Init reads the setting and is not re-read afterwards.
		/// </summary>
		static bool PlaySounds;

		/// <summary>
		/// Bit flags OR'd together into PlaySound's last argument; they follow the Win32 SND_
		/// constants.
		/// </summary>
		public enum SoundFlag
		{
			SoundSync    =     0,
			SoundAsync   =     1,
			SoundNoDefault =   2,
			SoundMemory    =   4,
			SoundLoop     =    8,
			SoundNoStop    =   16,
			SoundNoWait    =   0x2000,
			SoundAlias     =   0x10000,
			SoundAliasID   =   0x110000,
			SoundFilename  =   0x20000,
			SoundResource  =   0x40004,
		}

		public enum ESoundFile
		{
			DefaultBeep = 0,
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
		/// Uses Hashtable.Add, which throws on a duplicate key, so a second call would fail. Play
		/// calls Init only while eventList is empty.
		/// </summary>
		public static void Init()
		{
			// Build a list of sounds that the program wants to work with.
			eventList.Add(ESoundFile.DefaultBeep,"DefaultBeep");
			eventList.Add(ESoundFile.CriticalStop,"SystemHand");
			eventList.Add(ESoundFile.Asterisk,"SystemAsterisk");
			eventList.Add(ESoundFile.TPStartup,"TP_StartUp");
			eventList.Add(ESoundFile.TPShutdown,"TP_ShutDown");
			eventList.Add(ESoundFile.TPAttention,"TP_Attention");
			eventList.Add(ESoundFile.TPSuccess,"TP_Success");
			eventList.Add(ESoundFile.TPFailure,"TP_Failure");
			eventList.Add(ESoundFile.TPCloneButton,"TP_CloneButton");
			eventList.Add(ESoundFile.TPCloneFinished,"TP_CloneFinished");
			eventList.Add(ESoundFile.TPHwLinked,"TP_HardwareLinkMade");
			eventList.Add(ESoundFile.TPSensorLinkMade,"TP_SensorLinkMade");
			eventList.Add(ESoundFile.TPSensorLinkLost,"TP_SensorLinkLost");
			// Build a list of event labels.
			eventlabels.Add(eventList[ESoundFile.TPStartup],"Program Start Up");
			eventlabels.Add(eventList[ESoundFile.TPShutdown],"Program Shut Down");
			eventlabels.Add(eventList[ESoundFile.TPAttention],"Attention");
			eventlabels.Add(eventList[ESoundFile.TPSuccess],"Success");
			eventlabels.Add(eventList[ESoundFile.TPFailure],"Failure");
			eventlabels.Add(eventList[ESoundFile.TPCloneButton],"Clone Button Pushed");
			eventlabels.Add(eventList[ESoundFile.TPCloneFinished],"Cloning Finished");
			eventlabels.Add(eventList[ESoundFile.TPHwLinked],"Hardware link made");
			eventlabels.Add(eventList[ESoundFile.TPSensorLinkMade],"Sensor link made");
			eventlabels.Add(eventList[ESoundFile.TPSensorLinkLost],"Sensor link lost");
			// Build a list of wave file names.
			// Wave names are set elsewhere.
			waves.Add(eventList[ESoundFile.TPStartup],"");
			waves.Add(eventList[ESoundFile.TPShutdown],"");
			waves.Add(eventList[ESoundFile.TPAttention],"notify.wav");
			waves.Add(eventList[ESoundFile.TPSuccess],"tada.wav");
			waves.Add(eventList[ESoundFile.TPFailure],"chord.wav");
			waves.Add(eventList[ESoundFile.TPCloneButton],"ding.wav");
			waves.Add(eventList[ESoundFile.TPCloneFinished],"tada.wav");
			waves.Add(eventList[ESoundFile.TPHwLinked],"");
			waves.Add(eventList[ESoundFile.TPSensorLinkMade],"");
			waves.Add(eventList[ESoundFile.TPSensorLinkLost],"");

			// Wave sounds can be played. Are they allowed?
			PlaySounds = SoundsEnabled();
			if(PlaySounds)
			{
				InstallUserSounds();	// Makes certain that registry entries exist
				ReadUserSounds();		// Get wave filenames from registry
			}
		}

		/// <summary>
		/// Reads the same Settings key as the program's other settings. With the key present but
		/// the value absent, the fallback 1 gives true; with the key missing, the result is false.
		/// </summary>
		public static bool SoundsEnabled()
		{
			bool bSoundOnOff = false;
			string sWindowKEY = Path.Combine (Application.CompanyName, Application.ProductName);
			sWindowKEY = Path.Combine (sWindowKEY, "Settings");
			// Set the top-level hive you desire; here, HKEY_LOCAL_MACHINE.
			RegistryKey retKey = Registry.LocalMachine.OpenSubKey ("SOFTWARE", false);
			if(retKey!=null)
			{
				// Settings are kept in the key HKLM\Software\CompanyName\SoftwareName\Settings.
				RegistryKey localKey;
				localKey = retKey.OpenSubKey (sWindowKEY);
				if(localKey!=null)
				{
					bSoundOnOff = ((int)localKey.GetValue ("SoundsEnabled", 1)>0)?true:false;
					localKey.Close();
				}
				retKey.Close();
			}
			return bSoundOnOff;
		}


		/// <summary>
		/// Only events that have a .current subkey are updated. For the rest, the file name set by
		/// Init stays in waves.
		/// </summary>
		public static void ReadUserSounds()
		{
			// Load audio event file names from registry
			RegistryKey key, key2;
			key = Registry.CurrentUser.OpenSubKey(@"AppEvents\Schemes\Apps\TrayProgrammer");
			if(key!=null)
			{
				foreach (System.Collections.DictionaryEntry def in eventlabels)
				{
					string skey = def.Key.ToString();
					key2 = key.OpenSubKey(skey+@"\.current");
					if (key2!=null)
					{
						string wavfile = (string) key2.GetValue("", def.Value.ToString()); 
						waves[skey] = wavfile;
						key2.Close();
					}
				}		
			}
		}

		/// <summary>
		/// Writes only when the TrayProgrammer application key does not yet exist. If it does
		/// exist, the key is just closed, so existing entries are never updated.
		/// </summary>
		public  static void InstallUserSounds()
		{
			// Make certain that the registry is set for the custom sounds that are needed
			RegistryKey appevents = Registry.CurrentUser.OpenSubKey("AppEvents\\Schemes\\Apps\\TrayProgrammer");
			if (appevents==null)
			{
				// create the entries.
				RegistryKey appevent2 = Registry.CurrentUser.OpenSubKey("AppEvents\\Schemes\\Apps", true);
				if(appevent2!=null)
				{
					RegistryKey appevent3 = appevent2.CreateSubKey("TrayProgrammer");
					if(appevent3!=null)
					{
						appevent3.SetValue("","Obbevex Programming Software");
						foreach (System.Collections.DictionaryEntry def in waves)
						{
							string skey = def.Key.ToString();
							string ssound = def.Value.ToString();
							RegistryKey h = Registry.CurrentUser.CreateSubKey("AppEvents\\EventLabels\\" + skey);
							if(h!=null)
								h.SetValue("",ssound);
							RegistryKey key3 = appevent3.CreateSubKey(skey);
							if(key3!=null)
							{
								key3.SetValue("",ssound);
								string fullss = (string) waves[skey];
								// Both .current and .default start with the same file name from
								// waves; ReadUserSounds later reads .current.
								RegistryKey key4 = key3.CreateSubKey(".current");
								if(key4!=null)
								{
									key4.SetValue("", fullss); 
									key4.Close();
								}
								key4 = key3.CreateSubKey(".default");
								if(key4!=null)
								{
									key4.SetValue("",fullss); 
									key4.Close();
								}
								key3.Close();
							}
						}
						appevent3.Close();
					}
					appevent2.Close();
				}
			}
			else
			{
				appevents.Close();
			}
		}

		/// <summary>
		/// Returns true when nothing failed, including when sounds are disabled or the event has no
		/// file name. Example: TPSuccess maps to TP_Success, gets the Async, Filename and NoStop
		/// flags and plays tada.wav unless the registry named another file. Asterisk maps to
		/// SystemAsterisk and plays as an alias with Async.
		/// </summary>
		public static bool Play(ESoundFile soundFile)
		{
			if(eventList.Count==0)
				Init();

			int errcode = 0;
			if(PlaySounds)
			{
				string equ = "";
				equ = (string) eventList[soundFile];

				try 
				{
					SoundFlag flags = SoundFlag.SoundAsync;
					if(equ.StartsWith("TP_"))
					{
						flags |= (SoundFlag.SoundFilename | SoundFlag.SoundNoStop);
						equ = (string) waves[equ];
					}
					else
					{
						flags |= SoundFlag.SoundAlias;
					}
					if(equ.Length>0)
					{
						bool b = false;
						b = SndPlaySoundW(equ,IntPtr.Zero,(int) flags);
						if(!b) // play failed
						{
							// PlaySound returned false; 255 marks this case because no Win32 error
							// code is read here.
							errcode = 255;
						}
					}
				}
				catch
				{
					// SetLastError on the import lets GetLastWin32Error return the error code
					// recorded after the native call.
					errcode = Marshal.GetLastWin32Error();
				}
			}
			return (errcode==0);
		}

		[DllImport("winmm.dll", EntryPoint="PlaySound",SetLastError=true)]
		static extern bool SndPlaySoundW(string pszSound, IntPtr hMod, int sf);

		// Property Methods
		public static System.Collections.Hashtable EventList
		{
			// Returns the live static table rather than a copy, so changes made by callers affect
			// Play.
			get
			{
				return eventList;
			}
		}

	}
}
