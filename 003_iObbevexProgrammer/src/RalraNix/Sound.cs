using System;
using System.Collections;
using System.Runtime.InteropServices;

using iObbevex_Programmer;

namespace RalraNix
{
	/// <summary>
	/// Plays the sound for an ESoundFile event through the PlaySound call. The tables are filled on
	/// the first Play if Init has not run yet.
	/// </summary>
	public class Sound
	{
		public enum ESoundFile { DefaultBeep, CriticalStop, Asterisk, TPStartup, TPShutdown, TPHWLinked, TPSensorLinkMade, TPSensorLinkLost,
			TPAttention, TPSuccess, TPFailure, TPCloneButton, TPCloneFinished};

		public enum SoundFlag
		{
			/// <summary>
			/// play synchronously (default)
			/// </summary>
			SoundSync       =0,
			/// <summary>
			/// play asynchronously
			/// </summary>
			SoundAsync      =1,
			SoundNoDefault  =2,
			SoundMemory     =4,
			SoundLoop       =8,
			/// <summary>
			/// don't stop any currently playing sound
			/// </summary>
			SoundNoStop     =16,
			SoundNoWait     =0x00002000,
			SoundAlias      =0x00010000,
			SoundAliasID    =0x00110000,
			SoundFilename   =0x00020000,
			SoundResource   =0x00040004,
		};

		static bool PlaySounds;

		/// <summary>
		/// coredll.dll is the Windows CE system library, so this import resolves only on a CE
		/// device.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint="PlaySound", CharSet=CharSet.Auto)]
		extern private static bool PlaySound(string lpszSoundname, uint fuSound);

		static private Hashtable eventList = new Hashtable();
		static private Hashtable eventlabels = new Hashtable();
		static private Hashtable waves = new Hashtable();

		/// <summary>
		/// Hashtable.Add throws on a duplicate key, so Init can run only once. Play calls it only
		/// while eventList is empty.
		/// </summary>
		static public void Init()
		{
			eventList.Add(ESoundFile.CriticalStop, "Alarm4");
			eventList.Add(ESoundFile.DefaultBeep, "Default");
			eventList.Add(ESoundFile.Asterisk, "Alarm1");
			eventList.Add(ESoundFile.TPStartup, "InfBeg");
			eventList.Add(ESoundFile.TPShutdown, "InfEnd");
			eventList.Add(ESoundFile.TPAttention, "Notify");
			eventList.Add(ESoundFile.TPSuccess, "Default");
			eventList.Add(ESoundFile.TPFailure, "Alarm2");
			eventList.Add(ESoundFile.TPCloneButton, "Voicbeep");
			eventList.Add(ESoundFile.TPCloneFinished, "RecEnd");
			eventList.Add(ESoundFile.TPHWLinked, "online");
			eventList.Add(ESoundFile.TPSensorLinkMade, "Loudest");
			eventList.Add(ESoundFile.TPSensorLinkLost, "Quietest");

			// eventlabels and waves are keyed by sound name, not by event, so each TP event needs
			// a name no other TP event uses. DefaultBeep shares "Default" with TPSuccess, so
			// adding it here as well would throw.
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

			waves.Add(eventList[ESoundFile.TPStartup], "");  //This one actually already is a wave
			waves.Add(eventList[ESoundFile.TPShutdown], "");  //This one actually already is a wave
			waves.Add(eventList[ESoundFile.TPAttention], "notify.wav");
			waves.Add(eventList[ESoundFile.TPSuccess], "tada.wav");
			waves.Add(eventList[ESoundFile.TPFailure], "chord.wav");
			waves.Add(eventList[ESoundFile.TPCloneButton], "ding.wav");
			waves.Add(eventList[ESoundFile.TPCloneFinished], "tada.wav");
			waves.Add(eventList[ESoundFile.TPHWLinked], "");  //This one actually already is a wave
			waves.Add(eventList[ESoundFile.TPSensorLinkMade], "");  //This one actually already is a wave
			waves.Add(eventList[ESoundFile.TPSensorLinkLost], "");  //This one actually already is a wave

			// The setting is read once. Play cannot see a later change, because running Init again
			// would throw.
			PlaySounds = SoundsEnabled();

			if ( PlaySounds )
			{
				InstallUserSounds();
				ReadUserSounds();
			}
		}

		static public bool SoundsEnabled() 
		{
			bool retVal = false;

			retVal = (Global.Settings.GetInt("PlaySounds") != 0);
			return retVal;
		}

		static public void ReadUserSounds()
		{
			//This function is here so a user client could add their own sound wav's to go along with the events,
			//like an "alarm gone off" wav.  For here, you can just handle the new events from above and hardcode
			//the "alarm gone off" wav here.  
		}

		static public void InstallUserSounds()
		{
			//If you have custom sounds, you would use this function to get them put into the User directory on 
			//the device where they can be played.
		}

		static public bool Play(ESoundFile soundFile)
		{
			if (eventList.Count == 0) //ensure we don't get called before needed.
				Init();

			int retVal = 0;

			if ( PlaySounds )
			{
				string snd = "";

				// Every ESoundFile member gets an entry in Init. A new member needs one too, or
				// this lookup yields null.
				snd = (string) eventList[soundFile];

				try
				{
					SoundFlag flag = SoundFlag.SoundAsync;

					if (snd.StartsWith("TP_"))  //if it starts with this, it is a user defined event somehow.
					{
						flag |= SoundFlag.SoundFilename | SoundFlag.SoundNoStop;

						snd = (string) waves[snd];

					}
					else  //It is one of the starting sounds
					{
						flag |= SoundFlag.SoundAlias;
					}

					// An empty name makes no native call and still counts as success.
					if (snd.Length > 0)
					{
						bool test = false;

						test = PlaySound(snd, 0 );
						if (!test)
							retVal = 255;
					}
				}
				catch
				{
					retVal = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
				}
			}

			// This also returns true when sounds are disabled.
			return (retVal == 0);
		}

		/// <summary>
		/// Returns the live table, so changes made through it reach Play.
		/// </summary>
		static public Hashtable EventList
		{
			get { return eventList; }
		}
	}
}
