using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections;
using BralaVex;

using Microsoft.Win32;

namespace RalraNix
{
	/// <summary>
	/// Summary description for Sound.
	/// </summary>
	public class Sound
	{
		// application sounds
		private static Hashtable eventList = new Hashtable();
		// the display labels that explain each application event in the user interface
		private static Hashtable eventlabels = new Hashtable();     // = "Program Start Up", etc.
		// the name of the wav file for each application event
		private static Hashtable waves = new Hashtable();       // relative path to wav file

		// master switch for all sound behavior in this object
		private static bool PlaySounds;

		// consolidated list of all
		public enum ESoundFile
		{
			DefaultBeep = 0,        // an app event
			CriticalStop,			// an app event
			Asterisk,				// an app event
			/// <summary>
			/// Members whose eventList name starts with "TP_" play from a wav file; the rest play
			/// as registered system aliases.
			/// </summary>
			TPStartup,				// an application event
			TPShutdown,				// an application event
			TPHWLinked,				// an application event
			TPSensorLinkMade,		// an application event
			TPSensorLinkLost,		// an application event
			TPAttention,			// an application event (using a Windows .wav file)
			TPSuccess,				// an application event
			TPFailure,				// an application event
			TPCloneButton,			// an application event
			TPCloneFinished,		// an application event
			TPHwLinked = TPHWLinked,
			PDALocated = TPHWLinked,		// the programmer is found
			SensorLocated = TPSensorLinkMade	// a sensor is found
		}

		/// <summary>
		/// SetLastError=true lets Marshal.GetLastWin32Error report the failure code after this
		/// call.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("winmm.dll", SetLastError=true)]
		private static extern bool PlaySound(string pszSound,  IntPtr hMod, SoundFlag sf);

		public enum SoundFlag:int
		{
			SoundSync		= 0x0000,
			SoundAsync		= 0x0001,
			SoundNoDefault  = 0x0002,
			SoundMemory		= 0x0004,
			SoundLoop		= 0x0008,
			SoundNoStop		= 0x0010,
			SoundNoWait		= 0x00002000,
			SoundAlias		= 0x00010000,
			/// <summary>
			/// Includes the SoundAlias bit, so the two must not be combined expecting separate
			/// meanings.
			/// </summary>
			SoundAliasID	= 0x00110000,
			SoundFilename	= 0x00020000,
			/// <summary>
			/// Includes the SoundAsync bit (0x0001) as well as 0x40000.
			/// </summary>
			SoundResource	= 0x00040004
		}

		/// <summary>
		/// Must run only once: Hashtable.Add throws on a duplicate key, so a second call fails on
		/// the first entry.
		/// </summary>
		public static void Init()
		{
			// populate this collection with all possible application sounds

			// standard Windows sounds
			eventList.Add(ESoundFile.DefaultBeep, "DefaultBeep");
			eventList.Add(ESoundFile.CriticalStop, "SystemHand");
			eventList.Add(ESoundFile.Asterisk, "SystemAsterisk");

			// application events
			eventList.Add(ESoundFile.TPStartup, "TP_StartUp");
			eventList.Add(ESoundFile.TPShutdown, "TP_ShutDown");
			eventList.Add(ESoundFile.TPAttention, "TP_Attention");
			eventList.Add(ESoundFile.TPSuccess, "TP_Success");
			eventList.Add(ESoundFile.TPFailure, "TP_Failure");
			eventList.Add(ESoundFile.TPCloneButton, "TP_CloneButton");
			eventList.Add(ESoundFile.TPCloneFinished, "TP_CloneFinished");
			eventList.Add(ESoundFile.TPHWLinked, "TP_HardwareLinkMade");
			eventList.Add(ESoundFile.TPSensorLinkMade, "TP_SensorLinkMade");
			eventList.Add(ESoundFile.TPSensorLinkLost, "TP_SensorLinkLost");

			// display labels for each application event
			eventlabels.Add(eventList[ESoundFile.TPStartup], "Program Start Up");
			eventlabels.Add(eventList[ESoundFile.TPShutdown], "Program Shut Down");
			eventlabels.Add(eventList[ESoundFile.TPAttention], "Attention");
			eventlabels.Add(eventList[ESoundFile.TPSuccess], "Success");
			eventlabels.Add(eventList[ESoundFile.TPFailure], "Failure");
			eventlabels.Add(eventList[ESoundFile.TPCloneButton], "Clone Button Pushed");
			eventlabels.Add(eventList[ESoundFile.TPCloneFinished], "Cloning Finished");
			eventlabels.Add(eventList[ESoundFile.TPHWLinked], "Hardware link made");
			eventlabels.Add(eventList[ESoundFile.TPSensorLinkMade], "Sensor link made");
			eventlabels.Add(eventList[ESoundFile.TPSensorLinkLost], "Sensor link lost");

			// default wav files, overridden by the user settings in the registry
			waves.Add(eventList[ESoundFile.TPStartup], @"");
			waves.Add(eventList[ESoundFile.TPShutdown], @"");
			waves.Add(eventList[ESoundFile.TPAttention], @"notify.wav");
			waves.Add(eventList[ESoundFile.TPSuccess], @"tada.wav");
			waves.Add(eventList[ESoundFile.TPFailure], @"chord.wav");
			waves.Add(eventList[ESoundFile.TPCloneButton], @"ding.wav");
			waves.Add(eventList[ESoundFile.TPCloneFinished], @"tada.wav");
			waves.Add(eventList[ESoundFile.TPHWLinked], @"");
			waves.Add(eventList[ESoundFile.TPSensorLinkMade], @"");
			waves.Add(eventList[ESoundFile.TPSensorLinkLost], @"");

			// will we be able use sounds ?
			PlaySounds = SoundsEnabled();

			if(PlaySounds)
			{
				// Copy our sound files to appropriate folder
				InstallUserSounds();

				// read registry for user sound settings
				ReadUserSounds();
			}
		}

		public static bool SoundsEnabled()
		{
			// this setting is in the master machine value area (not user specific)

			bool rv = false;

			// Example: company "Acme", product "TP" gives the key SOFTWARE\Acme\TP\Settings under
			// HKLM.
			string sub = System.IO.Path.Combine(Application.CompanyName, Application.ProductName);
			sub = System.IO.Path.Combine(sub, "Settings");

			RegistryKey lmsoft = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE", false);

			if(lmsoft != null)
			{
				RegistryKey key = lmsoft.OpenSubKey(sub);

				// A missing key leaves sound off, while a present key without the value counts as
				// on, because the default is 1.
				if(key != null)
				{
					// The cast throws if the value is stored as anything but a DWORD.
					int play = (int)key.GetValue("SoundsEnabled", 1);

					rv = (play > 0 ? true : false);

					key.Close();
				}

				lmsoft.Close();
			}

			return rv;
		}

		public static void ReadUserSounds()
		{
			// read our application sound mappings from the registry

			RegistryKey tp = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"AppEvents\Schemes\Apps\TrayProgrammer");

			if(tp != null)
			{
				// go over each application event label - label is also used as the event key
				// and retrieve the given wav file for each label

				foreach(DictionaryEntry de in eventlabels)
				{
					// get key for associated sound file path in our event list
					string evt = de.Key.ToString();

					// find the reg key associated with it
					RegistryKey at = tp.OpenSubKey(evt + @"\.current");

					// An event with no .current subkey keeps its default wav.
					if(at != null)
					{
						// override the default value with the user preference
						string wv = (string)at.GetValue("", de.Value.ToString());
						waves[evt] = wv;

						at.Close();
					}
				}
			}
		}

		public static void InstallUserSounds()
		{
			// create a registry entry for our sound events in case the user has not installed them

			RegistryKey at = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"AppEvents\Schemes\Apps\TrayProgrammer");

			// Runs only when the scheme key is absent, so existing user choices are never
			// overwritten.
			if(at == null)
			{
				RegistryKey sc = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"AppEvents\Schemes\Apps", true);

				if(sc != null)
				{
					RegistryKey apev = sc.CreateSubKey("TrayProgrammer");

					if(apev != null)
					{
						apev.SetValue("", Application.ProductName);

						// from our master list
						foreach(DictionaryEntry de in eventList)
						{
							ESoundFile key = (ESoundFile)de.Key;
							string s_key = de.Key.ToString();

							// the value is the default label for this event,
							// get this event's wave file that we should install
							string wav = de.Value.ToString();

							// keep track of label if it is ours (sound is application specific and not a system default)
							string lbl = @"";

							// but first set the label name
							RegistryKey lab = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"AppEvents\EventLabels\" + s_key);

							if(lab != null)
							{
								// use our application's default label
								lbl = eventList[key].ToString();

								if(eventlabels.ContainsKey(lbl))
								{
									// system display label used by Control Panel
									string c_lbl = eventlabels[lbl].ToString();
									lab.SetValue("", c_lbl);
								}
							}

							// sound installed on user system
							if(lbl.StartsWith("TP"))
							{
								// add our application event label so TrayProgrammer knows how to to map the
								// sound file
								RegistryKey sound_item = apev.CreateSubKey(lbl);

								if(sound_item != null)
								{
									// The key's default value is the event name, the same as the
									// subkey name.
									sound_item.SetValue("", wav);   // friendly name for our app

									// if there is a user default .wav file installed or that we know about
									// install the current and default settings of the wav file
									if(waves.ContainsKey(lbl))
									{
										string def_wav = (string)waves[lbl];
										RegistryKey sel_wav = sound_item.CreateSubKey(@".current");

										if(sel_wav != null)
										{
											sel_wav.SetValue("", def_wav);
											sel_wav.Close();
										}

										sel_wav = sound_item.CreateSubKey(@".default");

										if(sel_wav != null)
										{
											sel_wav.SetValue("", def_wav);
											sel_wav.Close();
										}
									}

									sound_item.Close();
								}
							}
						}

						apev.Close();
					}

					sc.Close();
				}
			}
			else
			{
				at.Close();
			}
		}

		public static Hashtable EventList
		{
			get
			{
				return eventList;
			}
		}

		public static bool Play(ESoundFile soundFile)
		{
			// no sound actions defined - all sound actions are user initiated
			if(eventList.Count == 0)
			{
				Init();
			}

			int err_code = 0;

			if(PlaySounds)
			{
				string val = "";

				// get the application event's value that can then be matched with
				// the registry's sound event key

				val = (string)eventList[soundFile];

				try 
				{
					// assume asynchronous play as default

					SoundFlag flag = SoundFlag.SoundAsync;

					if(val.StartsWith("TP_"))
					{
						// play as asynchronous application-specific sound file without
						// interrupting a sound already playing
						flag |= (SoundFlag.SoundFilename | SoundFlag.SoundNoStop);

						// find the file path to the wav for this event
						val = (string)waves[val];
					}
					else
					{
						// play as asynchronous system sound event that is already registered
						flag |= SoundFlag.SoundAlias;
					}

					// An empty path plays nothing and counts as success.
					if(val.Length > 0)
					{
						bool result = false;

						result = PlaySound(val, System.IntPtr.Zero, flag);

						if(!result)
						{
							// PlaySound failure is reported as a fixed nonzero code; only the
							// return value matters to callers.
							err_code = (int)(0xff);
						}
					}
				} 
				catch 
				{
					err_code = Marshal.GetLastWin32Error();
				}
			}

			// True also when sounds are disabled, since no attempt is made.
			return (err_code == 0);
		}
	}
}
