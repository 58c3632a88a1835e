/*
 * Builds a lookup table of display texts once per process and serves them through the two
 * ResString overloads. Most keys are integers and some are strings. The static constructor feeds
 * every entry through AddResItem. Some entries are defined by calling ResString on keys added
 * earlier in the same constructor, so their position in the list matters: a reference to a key not
 * yet added would store null. An unknown key yields null from either overload.
 */
using System;
using System.Windows.Forms;

namespace ZalvaRel
{
	/// <summary>
	/// This class will maintain the English Language resource messages.
	/// </summary>
	public class CyneNo
	{
		/// <summary>
		/// Shared by every member. It is filled only inside the static constructor and read by both
		/// ResString overloads. Values are held as object, which is why ResString casts them back
		/// to string.
		/// </summary>
		private static System.Collections.Hashtable m_Resources;

		/// <summary>
		/// Named entries of the table, for ResString((int)...).
		/// </summary>
		public enum EMessage { Information148 = 148, Information162 = 162, Information192 = 162, Information218 = 186, Information219 = 187 };

		/// <summary>
		/// Runs once, before the first call to ResString, so every lookup sees the complete table.
		/// All entries are added here and the table is never changed afterwards.
		/// </summary>
		static CyneNo()
		{
			// The table holds both int keys and string keys. A boxed int and a string never
			// compare equal, so the number 100 and the text "100" would be separate entries.
			m_Resources		= new System.Collections.Hashtable ();

			// The culture name is read here but no branch below depends on it. This table always
			// holds the English text, whatever the device culture is.
			string CurrLangName = System.Globalization.CultureInfo.CurrentCulture.Name;

			// Entries keyed by text, like this one, can be read only through ResString(string).
			AddResItem("ErrRescan",				"Rescanning ports");
			// In C# a leading zero does not make a number octal, so 050 is stored as the key 50.
			AddResItem(050,						"Do you want to import your prior {0} database information?");
			// The keys fall into ranges. 100 to 212 hold prompts and step instructions, and 500 to
			// 532 hold error and warning texts. 1000 to 1173 hold option texts, mostly with a
			// number prefix. 1500 to 1615 hold names such as Model and Serial Number, and 10100
			// onward holds status messages.
			AddResItem(100,						"Remote Programmer");
			AddResItem(101,						"Station");
			AddResItem(102,						"Firmware Revision");
			// Placeholders such as {0} and {1} come back from ResString exactly as written here.
			// The caller has to fill them in.
			AddResItem(103,						"iObbevex {0} {1}");
			AddResItem(104,						"Cloning sensor information...");
			AddResItem(105,						"Loading destination sensor information...");
			AddResItem(106,						"Writing sensor information...");
			AddResItem(107,						"Flashing sensor data...");
			AddResItem(108,						"Model#");
			AddResItem(109,						"Hardware Assembly");
			AddResItem(110,						"Serial#");
			AddResItem(111,						"Unknown");
			AddResItem(112,						"Ascending");
			AddResItem(113,						"Descending");
			AddResItem(114,						"Please select a report sort field");
			AddResItem(115,						"Please select a sort direction");
			AddResItem(116,						"Save changes?");
			AddResItem(117,						"Tray Programmer database folder");
			AddResItem(118,						"Loading Configuration...");
			AddResItem(119,						"Saving Configuration...");
			AddResItem(120,						"Select to view/refresh information for this sensor.");
			AddResItem(121,						"Waiting for sensor link...");
			// This text is also stored under the text key iTitleReady further down.
			AddResItem(122,						"Ready");
			AddResItem(123,						"Applying update. Please wait...");
			AddResItem(124,						"Programming Sensor...");
			AddResItem(125,						"Sensor programmed successfully.");
			AddResItem(126,						"Do you want to print a Manual?");
			AddResItem(127,						"Factory Defaults have been set.");
			AddResItem(128,						"Factory Defaults have been restored.");
			AddResItem(129,						"User Configuration has been stored.");
			AddResItem(130,						"User Configuration has been restored.");
			AddResItem(131,						"Working...");
			AddResItem(132,						"Select sensor to configure.");
			AddResItem(133,						"Reading source information...");
			AddResItem(134,						"Searching...");
			// This text is also stored under the text key iTitleScanning further down.
			AddResItem(135,						"Shutting down");
			AddResItem(136,						"Important Safety Information:");
			AddResItem(137,						"Do not use the iObbevex sensor without testing the sensor configuration prior to use. Failure to do so may result in equipment damage or serious human injury.");
			AddResItem(138,						"Welcome to the iObbevex sensor software created to save you time and money. To begin plug in appropriate device.");
			AddResItem(139,						"Welcome to ObbevexView for Microsoft Windows Mobile devices. This software enables the portable programming of iObbevex sensors.");
			AddResItem(140,						"Choose from the above menu to get started.");
			AddResItem(141,						"Press for sensor diagnostics");
			AddResItem(142,						"Press to configure sensors");
			AddResItem(143,						"Building reports menu");
			AddResItem(144,						"Loading Report");
			AddResItem(145,						"Successfully cloned all data.");
			AddResItem(146,						"Some of the data was cloned successfully. Due to incompatibility between sensors, not all of the data was cloned.");
			AddResItem(147,						"Sorting data...");
			// EMessage.Information148 selects this entry. Formatting it through String.Format with
			// 2 and 5 gives "Step 2 of 5."
			AddResItem(148,						"Step {0} of {1}.");
			AddResItem(149,						"Position Remote Programmer on sensor face.");
			AddResItem(150,						"Remove Remote Programmer from sensor face.");
			AddResItem(151,						"Remove Target from sensing range.");
			AddResItem(152,						"Sensor has adjusted to side and background metals.");
			AddResItem(153,						"This process will enable sensing in a band. First, attach the Remote Programmer. Now place the target object at the Near Operate Point. (This will define the innermost point of the band, closest to the face of the sensor.)");
			AddResItem(154,						"Reattach the Remote Programmer to the face of the sensor. Now, move the target object to the Far Operate Point. (This will define the outermost point of the band, furthest away from the sensor face.)");
			AddResItem(155,						"The sensor has now enabled Band Sensing between the Near Operate Point and the Far Operate Point. The sensor should now activate when the target enters the band, and deactivate when the target exits the band.");
			AddResItem(156,						"Place the target object at the point within the sensing field where the maximum amount of the target object is sensed.");
			AddResItem(157,						"Reattach the Remote Programmer to the face of the sensor. Now, move the target object to the point where the minimum amount of the target object is sensed.");
			AddResItem(158,						"The sensor has now been programmed for position sensing.");
			AddResItem(159,						"Place target at desired operating point.");
			AddResItem(160,						"Place target at the desired release point.");
			AddResItem(161,						"The sensor has adjusted its range and hysteresis to the target object. You can now move the target in and out of the sensing field.");
			// EMessage.Information162 and EMessage.Information192 both have the value 162, so each
			// of them selects this text.
			AddResItem(162,						"The sensor has automatically calculated its maximum range with hysteresis.");
			AddResItem(163,						"The Remote Programmer is on the sensor face.");
			AddResItem(164,						"Please place source sensor for cloning in station 1.");
			AddResItem(165,						"Thank you...");
			AddResItem(166,						"Source sensor was not located.");
			AddResItem(167,						"No destination sensors located.");
			AddResItem(168,						"Tray cloning started. Please wait...");
			AddResItem(169,						"Remove and reapply power to the sensor for the settings to take effect.");
			AddResItem(170,						"The tray button was pressed; no Tray Clone Button Action is set in Tools > Options.");
			// Numbering resumes at 180 after this entry. A number in between has no entry, so
			// ResString returns null for it.
			AddResItem(171,						"The Tray Programmer reports an error.");
			// Some keys, such as 183 and 185, hold the same text under different numbers. Both
			// keys are needed, because each is looked up by its own number.
			AddResItem(180,						"Enable when neighboring sensors are within 19-30mm.");
			AddResItem(181,						"Enable when neighboring sensors are within 40-100mm.");
			AddResItem(182,						"Enable when neighboring sensors are within 35-80mm.");
			AddResItem(183,						"Enable when neighboring sensors are within 75-130mm.");
			AddResItem(184,						"Enable when neighboring sensors are within 65-110mm.");
			AddResItem(185,						"Enable when neighboring sensors are within 75-130mm.");
			// EMessage.Information218 has the value 186 and so selects this entry.
			// EMessage.Information219, with the value 187, selects the next one.
			AddResItem(186,						"With the Remote Programmer attached to the face of the sensor, remove all metal objects from the sensing range.");
			AddResItem(187,						"Now remove the Remote Programmer from the face of the sensor and wait a few seconds. The sensor will now recalibrate its maximum range.");
			AddResItem(188,						"With the Remote Programmer attached to the face of the sensor, remove the intended target from the sensing range. If there are any nuisance metal obstructions that you want the sensor to ignore, keep them in the sensing field.");
			AddResItem(189,						"Now remove the Remote Programmer from the face of the sensor and wait a few seconds. Keep the obstruction in range at all times. The sensor will now recognize any metal obstructions and ignore them. Note that this feature can decrease sensing range.");
			AddResItem(190,						"The sensor has adapted to its environment and ignored any nuisance metal obstructions in its sensing field. Note that the obstruction should be fixed at all times—it should not move. Only the intended target should enter and exit the sensing field.");
			AddResItem(191,						"This process will set the sensor’s range to the distance of the target object in your application. With the Remote Programmer attached to the face of the sensor, place the metal target at the desired operating point (the point at which you want the sensor to activate).");
			AddResItem(192,						"Now remove the Remote Programmer from the face of the sensor and wait a few seconds. Keep the target still. The sensor will now recognize the target object and adjust its sensing range accordingly.");
			AddResItem(193,						"With the target at the Near Operate Point, remove the Remote Programmer from the face of the sensor and wait a few seconds. Keep the target still. The sensor will now recognize the target object at the near operate point.");
			AddResItem(194,						"With the target at the Far Operate Point, remove the Remote Programmer from the face of the sensor and wait a few seconds. Keep the target still. The sensor will now recognize the target object at the far operate point.");
			AddResItem(195,						"With the target at the Maximum Sensing Point, remove the Remote Programmer from the face of the sensor and wait a few seconds. Keep the target still. The sensor will now recognize the target at the Maximum Sensing Point.");
			AddResItem(196,						"With the target at the Minimum Sensing Point, remove the Remote Programmer from the face of the sensor and wait a few seconds. Keep the target still. The sensor will now recognize the target at the Minimum Sensing Point.");
			// The steps of TrayProgrammer's teach controls, worded as ObbevexView's teach forms
			// word the same steps above.
			AddResItem(197,						ResString(161));
			// Each of these copies the text that a key above holds at the moment this line runs.
			// 198 gets the text of 156, 199 gets 157, 201 gets 158, and 197 above gets 161. If a
			// source entry were moved below its copy, ResString would return null here and
			// AddResItem would store that null, since Hashtable accepts null values.
			AddResItem(198,						ResString(156));
			AddResItem(199,						ResString(157));
			AddResItem(201,						ResString(158));
			// 202 takes the text of 192, 203 and 204 take 193 and 194, and 205 takes 196.
			AddResItem(202,						ResString(192));
			AddResItem(203,						ResString(193));
			AddResItem(204,						ResString(194));
			AddResItem(205,						ResString(196));
			// 210 to 212 copy the three band-sensing steps 153 to 155, in the same order.
			AddResItem(210,						ResString(153));
			AddResItem(211,						ResString(154));
			AddResItem(212,						ResString(155));
			AddResItem(500,						"Unable to clone different sensor voltage types.");
			AddResItem(501,						"Unable to clone a dual channel to single channel sensor.");
			AddResItem(502,						"Non-Programmable");
			// This text carries two placeholders, so formatting it with "A" and "B" gives
			// "Incompatible models A vs B".
			AddResItem(503,						"Incompatible models {0} vs {1}");
			AddResItem(504,						"ERROR:Failed to Flash sensor...");
			AddResItem(505,						"ERROR:Failed to convert data...");
			AddResItem(506,						"ERROR:Failed to store clone data in sensor...");
			AddResItem(507,						"ERROR:Lost sensor link...");
			AddResItem(508,						"Database was not found in the location selected.");
			AddResItem(509,						"Unable to detect while linked.");
			AddResItem(510,						"A newer version of software is required to program this sensor.");
			AddResItem(511,						"Sensor configuration was not loaded.");
			AddResItem(512,						"ERROR: sensor map was not saved!");
			AddResItem(513,						"Failed to store sensor information.");
			AddResItem(514,						"Failed to save sensor information.");
			AddResItem(515,						"Sensor configuration no longer available.");
			AddResItem(516,						"Failed to set Factory Defaults.");
			AddResItem(517,						"Failed to restore Factory Defaults.");
			AddResItem(518,						"No Factory Defaults to restore.");
			AddResItem(519,						"Failed to store User Configuration.");
			AddResItem(520,						"No User Configuration to store.");
			AddResItem(521,						"Failed to restore User Configuration.");
			AddResItem(522,						"No User Configuration to restore.");
			AddResItem(523,						"WARNING: This sensor may not be compatible to your application. Differences include:");
			AddResItem(524,						"Failed reading source data.");
			AddResItem(525,						"Warning:");
			AddResItem(526,						"No Comports are available. Close any conflicting connections, then click retry.");
			AddResItem(527,						"Unable to detect Tray or Remote programmer. Check one or both of these devices are plugged into the PDA COM port, then click retry.");
			AddResItem(528,						"Failed to clone data.");
			AddResItem(529,						"Failure reading sensor.");
			AddResItem(530,						"Sensor package dimensions are different.");
			AddResItem(531,						"Rectangular sensor package. No cross available.");
			AddResItem(532,						"Failed to read the configurations from the database.");
			// Text keys ObbevexView's main form reads, naming entries above.
			AddResItem("MsgWarning1",			ResString(139));
			// Like MsgWarning1 above, these copy numbered texts, so ResString("MsgNoScan") and
			// ResString(526) return the same string. These keys are strings, so only
			// ResString(string) reaches them.
			AddResItem("MsgNoScan",				ResString(526));
			AddResItem("MsgNoDevices",			ResString(527));
			AddResItem("iTitleReady",			ResString(122));
			AddResItem("iTitleScanning",		ResString(134));
			// From here on, most texts begin with a number and a colon, for example "1:enabled".
			// That prefix is part of the stored string, and ResString returns the whole string
			// with the prefix included.
			AddResItem(1000,					"0:");
			// From 1000 to 1162 the entries are sorted by prefix. Texts starting with 0: run to
			// 1074 and texts starting with 1: run from 1075 to 1148, followed by the higher
			// prefixes. Entry 1000 above is the prefix alone, with no text after the colon.
			AddResItem(1001,					"0:Channel 1 All-metals-same-range disabled");
			AddResItem(1002,					"0:Channel 1 Analog output disabled");
			AddResItem(1003,					"0:Channel 1 Analog output disabled(default)");
			AddResItem(1004,					"0:Channel 1 Analog output OFF (default)");
			AddResItem(1005,					"0:Channel 1 AutoConfig disabled");
			AddResItem(1006,					"0:Channel 1 Band Pass disabled");
			AddResItem(1007,					"0:Channel 1 Band Sensing disabled");
			AddResItem(1008,					"0:Channel 1 Band Sensing OFF");
			AddResItem(1009,					"0:Channel 1 Delay OFF disabled");
			AddResItem(1010,					"0:Channel 1 Delay OFF");
			AddResItem(1011,					"0:Channel 1 Delay ON disabled");
			AddResItem(1012,					"0:Channel 1 Ferrous-only mode disabled");
			AddResItem(1013,					"0:Channel 1 I/O function disabled");
			AddResItem(1014,					"0:Channel 1 N.C.");
			AddResItem(1015,					"0:Channel 1 NO/NC disabled");
			AddResItem(1016,					"0:Channel 1 non Thru-beam mode(default)");
			AddResItem(1017,					"0:Channel 1 Non-Ferrous mode disabled");
			AddResItem(1018,					"0:Channel 1 Operate/Release point disabled");
			// These four entries, and some of the ones that follow, have no number-and-colon
			// prefix, unlike most of the entries around them.
			AddResItem(1019,					"0:Channel 1 Output Auto Configuration disabled");
			AddResItem(1020,					"0:Channel 1 Output Auto Configuration OFF");
			AddResItem(1021,					"0:Channel 1 Output is Normally Closed");
			AddResItem(1022,					"0:Channel 1 Output is OFF (not programmable - status only)");
			AddResItem(1023,					"0:Channel 1 Output is sourcing(PNP)");
			AddResItem(1024,					"0:Channel 1 Output on-delay/off-delay disabled");
			AddResItem(1025,					"0:Channel 1 Output type (NPN, PNP) disabled");
			AddResItem(1026,					"0:Channel 1 Over Speed detection OFF");
			AddResItem(1027,					"0:Channel 1 Pulse output disabled");
			AddResItem(1028,					"0:Channel 1 Sourcing(PNP)");
			AddResItem(1029,					"0:Channel 1 Speed detection disabled");
			AddResItem(1030,					"0:Channel 1 Speed detection OFF");
			AddResItem(1031,					"0:Channel 1 Thru-beam mode(default)");
			AddResItem(1032,					"0:Channel 1 Time options OFF");
			AddResItem(1033,					"0:Channel 1 Under Speed detection OFF");
			// The Channel 1 texts with prefix 0 occupy 1001 to 1033, and the Channel 2 texts of
			// the same kind occupy 1034 to 1065. Each block has its own keys, and neither is
			// derived from the other.
			AddResItem(1034,					"0:Channel 2 All-metals-same-range disabled");
			AddResItem(1035,					"0:Channel 2 Analog output disabled");
			AddResItem(1036,					"0:Channel 2 Analog output disabled (default)");
			AddResItem(1037,					"0:Channel 2 Analog output OFF (default)");
			AddResItem(1038,					"0:Channel 2 AutoConfig disabled");
			AddResItem(1039,					"0:Channel 2 Band Pass disabled");
			AddResItem(1040,					"0:Channel 2 Band Sensing disabled");
			AddResItem(1041,					"0:Channel 2 Band Sensing OFF");
			AddResItem(1042,					"0:Channel 2 Delay OFF");
			AddResItem(1043,					"0:Channel 2 Delay OFF disabled");
			AddResItem(1044,					"0:Channel 2 Delay ON disabled");
			AddResItem(1045,					"0:Channel 2 Ferrous-only mode disabled");
			AddResItem(1046,					"0:Channel 2 I/O function disabled");
			AddResItem(1047,					"0:Channel 2 N.C.");
			AddResItem(1048,					"0:Channel 2 NO/NC disabled");
			AddResItem(1049,					"0:Channel 2 non Thru-beam mode (default)");
			AddResItem(1050,					"0:Channel 2 Non-Ferrous mode disabled");
			AddResItem(1051,					"0:Channel 2 Operate/Release point disabled");
			AddResItem(1052,					"0:Channel 2 Output Auto Configuration disabled");
			AddResItem(1053,					"0:Channel 2 Output Auto Configuration OFF");
			AddResItem(1054,					"0:Channel 2 Output is Normally Closed");
			AddResItem(1055,					"0:Channel 2 Output is OFF (not programmable – status only)");
			AddResItem(1056,					"0:Channel 2 output is sourcing (PNP)");
			AddResItem(1057,					"0:Channel 2 Output on-delay/off-delay disabled");
			AddResItem(1058,					"0:Channel 2 Output type (NPN, PNP) disabled");
			AddResItem(1059,					"0:Channel 2 Over Speed detection OFF");
			AddResItem(1060,					"0:Channel 2 Pulse output disabled");
			AddResItem(1061,					"0:Channel 2 Sourcing (PNP)");
			AddResItem(1062,					"0:Channel 2 Speed detection disabled");
			AddResItem(1063,					"0:Channel 2 Speed detection OFF");
			AddResItem(1064,					"0:Channel 2 Time options OFF");
			AddResItem(1065,					"0:Channel 2 Under Speed detection OFF");
			AddResItem(1066,					"0:Disable 2nd channel output (single channel operation) (default)");
			AddResItem(1067,					"0:Disable 2nd channel output (default)");
			// This generic "0:disabled" pairs with "1:enabled" at 1144.
			AddResItem(1068,					"0:disabled");
			AddResItem(1069,					"0:Dual Output disabled");
			AddResItem(1070,					"0:Noise immunity level disabled");
			AddResItem(1071,					"0:off");
			AddResItem(1072,					"0:Low Noise Immunity(DC)");
			AddResItem(1073,					"0:Programmability lock-out");
			AddResItem(1074,					"0:Thru-Beam mode disabled");
			// The size texts form one numbered series spread over the range. 1: is here, 2: is at
			// 1149, 3: is at 1152, 4: to 6: are at 1156 to 1158, and 7: to 9: are at 1159, 1161
			// and 1162.
			AddResItem(1075,					"1:12mm shielded");
			AddResItem(1076,					"1:Channel 1 All-metals-same-range enabled");
			AddResItem(1077,					"1:Channel 1 Analog output enabled");
			AddResItem(1078,					"1:Channel 1 Analog output ON (not supported at this time)");
			AddResItem(1079,					"1:Channel 1 AutoConfig enabled");
			AddResItem(1080,					"1:Channel 1 Band Pass enabled");
			AddResItem(1081,					"1:Channel 1 Band Sensing enabled");
			AddResItem(1082,					"1:Channel 1 Band Sensing ON");
			AddResItem(1083,					"1:Channel 1 Delay OFF enabled");
			AddResItem(1084,					"1:Channel 1 Delay ON");
			AddResItem(1085,					"1:Channel 1 Delay ON enabled");
			AddResItem(1086,					"1:Channel 1 Ferrous-only mode enabled");
			AddResItem(1087,					"1:Channel 1 I/O function enabled");
			AddResItem(1088,					"1:Channel 1 FERROUS only");
			AddResItem(1089,					"1:Channel 1 NON-FERROUS only");
			AddResItem(1090,					"1:Channel 1 N.O.");
			AddResItem(1091,					"1:Channel 1 NO/NC enabled");
			AddResItem(1092,					"1:Channel 1 Non-Ferrous mode enabled");
			AddResItem(1093,					"1:Channel 1 Operate/Release point enabled");
			AddResItem(1094,					"1:Channel 1 Output Auto Configuration enabled (single channel sensors only)");
			AddResItem(1095,					"1:Channel 1 Output Auto Configuration ON");
			AddResItem(1096,					"1:Channel 1 Output is Normally Open");
			AddResItem(1097,					"1:Channel 1 Output is ON (not programmable - status only)");
			AddResItem(1098,					"1:Channel 1 Output is sinking(NPN)");
			AddResItem(1099,					"1:Channel 1 Output on-delay/off-delay enabled");
			AddResItem(1100,					"1:Channel 1 Output type (NPN, PNP) enabled");
			AddResItem(1101,					"1:Channel 1 Over Speed detection ON");
			AddResItem(1102,					"1:Channel 1 Pulse output enabled");
			AddResItem(1103,					"1:Channel 1 Sinking(NPN)");
			AddResItem(1104,					"1:Channel 1 Speed detection enabled");
			AddResItem(1105,					"1:Channel 1 Speed detection ON");
			AddResItem(1106,					"1:Channel 1 Thru-beam mode");
			AddResItem(1107,					"1:Channel 1 Time options ON");
			AddResItem(1108,					"1:Channel 1 Under Speed detection ON");
			// The Channel 2 texts with prefix 1 run from 1109 to 1140, after the Channel 1 texts
			// from 1076 to 1108.
			AddResItem(1109,					"1:Channel 2 All-metals-same-range enabled");
			AddResItem(1110,					"1:Channel 2 Analog output enabled");
			AddResItem(1111,					"1:Channel 2 Analog output ON");
			AddResItem(1112,					"1:Channel 2 AutoConfig enabled");
			AddResItem(1113,					"1:Channel 2 Band Pass enabled");
			AddResItem(1114,					"1:Channel 2 Band Sensing enabled");
			AddResItem(1115,					"1:Channel 2 Band Sensing ON");
			AddResItem(1116,					"1:Channel 2 Delay ON");
			AddResItem(1117,					"1:Channel 2 Delay OFF enabled");
			AddResItem(1118,					"1:Channel 2 Delay ON enabled");
			AddResItem(1119,					"1:Channel 2 Ferrous-only mode enabled");
			AddResItem(1120,					"1:Channel 2 I/O function enabled");
			AddResItem(1121,					"1:Channel 2 FERROUS only");
			AddResItem(1122,					"1:Channel 2 NON-FERROUS only");
			AddResItem(1123,					"1:Channel 2 N.O.");
			AddResItem(1124,					"1:Channel 2 NO/NC enabled");
			AddResItem(1125,					"1:Channel 2 Non-Ferrous mode enabled");
			AddResItem(1126,					"1:Channel 2 Operate/Release point enabled");
			AddResItem(1127,					"1:Channel 2 Output Auto Configuration ON");
			AddResItem(1128,					"1:Channel 2 Output is Normally Open");
			AddResItem(1129,					"1:Channel 2 output is ON (not programmable - status only)");
			AddResItem(1130,					"1:Channel 2 Output is sinking (NPN)");
			AddResItem(1131,					"1:Channel 2 Output on-delay/off-delay enabled");
			AddResItem(1132,					"1:Channel 2 Output type (NPN, PNP) enabled");
			AddResItem(1133,					"1:Channel 2 Over Speed detection ON");
			AddResItem(1134,					"1:Channel 2 Pulse output enabled");
			AddResItem(1135,					"1:Channel 2 Sinking (NPN)");
			AddResItem(1136,					"1:Channel 2 Speed detection enabled");
			AddResItem(1137,					"1:Channel 2 Speed detection ON");
			AddResItem(1138,					"1:Channel 2 Thru-beam mode");
			AddResItem(1139,					"1:Channel 2 Time options ON");
			AddResItem(1140,					"1:Channel 2 Under Speed detection ON");
			// The power texts are spread the same way: 1:DC is here, 2:AC is at 1151 and 3:AC/DC
			// is at 1154.
			AddResItem(1141,					"1:DC");
			AddResItem(1142,					"1:Dual Output enabled");
			AddResItem(1143,					"1:Enable 2nd channel output");
			AddResItem(1144,					"1:enabled");
			AddResItem(1145,					"1:Noise immunity level can be modified");
			AddResItem(1146,					"1:Programmability enabled");
			// The noise immunity texts are 0: at 1072, 1: here, 3: at 1155 and 7: at 1160.
			AddResItem(1147,					"1:Low Noise Immunity(AC)");
			AddResItem(1148,					"1:Thru-Beam mode enabled");
			AddResItem(1149,					"2:12mm unshielded");
			AddResItem(1150,					"2:20 second delay");
			AddResItem(1151,					"2:AC");
			AddResItem(1152,					"3:18mm shielded");
			AddResItem(1153,					"3:30 second delay");
			AddResItem(1154,					"3:AC/DC");
			AddResItem(1155,					"3:Medium Noise Immunity");
			AddResItem(1156,					"4:18mm unshielded");
			AddResItem(1157,					"5:30mm shielded");
			AddResItem(1158,					"6:30mm unshielded");
			AddResItem(1159,					"7:12mm UR1");
			AddResItem(1160,					"7:High Noise Immunity");
			AddResItem(1161,					"8:18mm UR1");
			AddResItem(1162,					"9:30mm UR1");
			AddResItem(1163,					"Rep Rate 1");
			AddResItem(1164,					"Rep Rate 2");
			AddResItem(1165,					"Rep Rate 3");
			AddResItem(1166,					"Rep Rate 4");
			AddResItem(1167,					"1:HighSpeed");
			AddResItem(1168,					"2:ArrayMode");
			// Across entries the numbers before the colon do not run in sequence (here 1, 2 and 4;
			// below 0, 1, 3 and 7). Each prefix is kept exactly as written.
			AddResItem(1169,					"4:TBD-SideBySide");
			// In each of these four entries the prefix is one less than the sample count: 1 for 2,
			// 3 for 4 and 7 for 8, with 0 for no averaging.
			AddResItem(1170,					"0:No averaging");
			AddResItem(1171,					"1:2 sample averaging");
			AddResItem(1172,					"3:4 sample averaging");
			AddResItem(1173,					"7:8 sample averaging");
			// From 1500 on the texts are plain names without a prefix. The Channel 1 names run
			// from 1500 to 1532 and the Channel 2 names from 1533 to 1568. Names not tied to a
			// channel follow from 1569.
			AddResItem(1500,					"Channel 1 All-metals-same-range lock");
			AddResItem(1501,					"Channel 1 Analog output lock");
			AddResItem(1502,					"Channel 1 Analog output mode");
			AddResItem(1503,					"Channel 1 AutoConfig lock");
			AddResItem(1504,					"Channel 1 Band Pass lock");
			AddResItem(1505,					"Channel 1 Band Sensing");
			AddResItem(1506,					"Channel 1 Default Operate Range");
			AddResItem(1507,					"Channel 1 Default Release Range");
			AddResItem(1508,					"Channel 1 Delay Off Time(ms)");
			AddResItem(1509,					"Channel 1 Delay On Time(ms)");
			AddResItem(1510,					"Channel 1 Ferrous-only mode lock");
			AddResItem(1511,					"Channel 1 I/O function lock");
			AddResItem(1512,					"Channel 1 NO/NC lock");
			AddResItem(1513,					"Channel 1 Non-Ferrous mode lock");
			AddResItem(1514,					"Channel 1 Operate Range");
			AddResItem(1515,					"Channel 1 Operate/Release point lock");
			AddResItem(1516,					"Channel 1 Output");
			AddResItem(1517,					"Channel 1 Output Auto Configuration");
			AddResItem(1518,					"Channel 1 Output Mode");
			AddResItem(1519,					"Channel 1 Output on-delay/off-delay lock");
			AddResItem(1520,					"Channel 1 Output Type");
			AddResItem(1521,					"Channel 1 Output type (NPN, PNP) lock");
			AddResItem(1522,					"Channel 1 Over Speed Detection(ms)");
			AddResItem(1523,					"Channel 1 Pulse output lock");
			AddResItem(1524,					"Channel 1 Release Range");
			AddResItem(1525,					"Channel 1 Sense Type Flag FERROUS only");
			AddResItem(1526,					"Channel 1 Sense Type Flag NON-FERROUS only");
			AddResItem(1527,					"Channel 1 Speed detection lock");
			AddResItem(1528,					"Channel 1 Thru-beam mode");
			AddResItem(1529,					"Channel 1 Time Flag Delay");
			AddResItem(1530,					"Channel 1 Turn Off Counts");
			AddResItem(1531,					"Channel 1 Turn On Counts");
			AddResItem(1532,					"Channel 1 Under Speed Detection(ms)");
			AddResItem(1533,					"Channel 2 Active");
			AddResItem(1534,					"Channel 2 All-metals-same-range lock");
			AddResItem(1535,					"Channel 2 Analog output lock");
			AddResItem(1536,					"Channel 2 Analog output mode");
			AddResItem(1537,					"Channel 2 AutoConfig lock");
			AddResItem(1538,					"Channel 2 Band Pass lock");
			AddResItem(1539,					"Channel 2 Band Sensing");
			AddResItem(1540,					"Channel 2 Default Operate Range");
			AddResItem(1541,					"Channel 2 Default Release Range");
			AddResItem(1542,					"Channel 2 Delay Off Time");
			AddResItem(1543,					"Channel 2 Delay On Time");
			AddResItem(1544,					"Channel 2 Ferrous-only mode lock");
			AddResItem(1545,					"Channel 2 I/O function lock");
			AddResItem(1546,					"Channel 2 NO/NC lock");
			AddResItem(1547,					"Channel 2 Non-Ferrous mode lock");
			AddResItem(1548,					"Channel 2 Operate Range");
			AddResItem(1549,					"Channel 2 Operate/Release point lock");
			AddResItem(1550,					"Channel 2 Operating Point");
			AddResItem(1551,					"Channel 2 Output");
			AddResItem(1552,					"Channel 2 Output Auto Configuration");
			AddResItem(1553,					"Channel 2 Output Mode");
			AddResItem(1554,					"Channel 2 Output on-delay/off-delay lock");
			AddResItem(1555,					"Channel 2 Output Type");
			AddResItem(1556,					"Channel 2 Output type (NPN, PNP) lock");
			AddResItem(1557,					"Channel 2 Over Speed Detection(ms)");
			AddResItem(1558,					"Channel 2 Pulse output lock");
			AddResItem(1559,					"Channel 2 Release Point");
			AddResItem(1560,					"Channel 2 Release Range");
			AddResItem(1561,					"Channel 2 Sense Type Flag FERROUS only");
			AddResItem(1562,					"Channel 2 Sense Type Flag NON-FERROUS only");
			AddResItem(1563,					"Channel 2 Speed detection lock");
			AddResItem(1564,					"Channel 2 Thru-beam mode");
			AddResItem(1565,					"Channel 2 Time Flag Delay");
			AddResItem(1566,					"Channel 2 Turn Off Counts");
			AddResItem(1567,					"Channel 2 Turn On Counts");
			AddResItem(1568,					"Channel 2 Under Speed Detection(ms)");
			AddResItem(1569,					"Cloning Factor");
			AddResItem(1570,					"Count Mode");
			AddResItem(1571,					"Date/Time of last update");
			AddResItem(1572,					"Default Hysteresis");
			AddResItem(1573,					"Diagnostic Flag");
			AddResItem(1574,					"Dual Output lock");
			AddResItem(1575,					"Hardware Revision");
			AddResItem(1576,					"High Therm");
			AddResItem(1577,					"lock");
			AddResItem(1578,					"Low Therm");
			AddResItem(1579,					"Max Operate Counts");
			AddResItem(1580,					"Max Operate Range");
			AddResItem(1581,					"Max Release Counts");
			AddResItem(1582,					"Max Release Range");
			AddResItem(1583,					"Max Sensor Counts");
			AddResItem(1584,					"Maximum Allowable Range");
			AddResItem(1585,					"Model");
			AddResItem(1586,					"Noise Immunity");
			AddResItem(1587,					"Noise immunity level lock");
			AddResItem(1588,					"Operating Point 1");
			AddResItem(1589,					"Password Length");
			AddResItem(1590,					"Power Type");
			AddResItem(1591,					"Programmability lock-out");
			AddResItem(1592,					"Programming Restrictions");
			AddResItem(1593,					"RC Record Counts");
			AddResItem(1594,					"Release Point 1");
			AddResItem(1595,					"Required SW Version");
			AddResItem(1596,					"Serial Number");
			AddResItem(1597,					"Software Revision");
			AddResItem(1598,					"Text1");
			AddResItem(1599,					"Text2");
			AddResItem(1600,					"Thru-Beam mode lock");
			AddResItem(1601,					"Too Close Counts");
			AddResItem(1602,					"Tray Programmer Serial Number");
			// Unlike the blocks above, these alternate by key: Channel 1 takes the odd keys 1603
			// to 1613, and Channel 2 takes the even keys 1604 to 1614.
			AddResItem(1603,					"Channel 1 Time Options");
			AddResItem(1604,					"Channel 2 Time Options");
			AddResItem(1605,					"Channel 1 Delay ON");
			AddResItem(1606,					"Channel 2 Delay ON");
			AddResItem(1607,					"Channel 1 Delay OFF");
			AddResItem(1608,					"Channel 2 Delay OFF");
			AddResItem(1609,					"Channel 1 Speed Detection");
			AddResItem(1610,					"Channel 2 Speed Detection");
			AddResItem(1611,					"Channel 1 Over Speed Detection");
			AddResItem(1612,					"Channel 2 Over Speed Detection");
			AddResItem(1613,					"Channel 1 Under Speed Detection");
			AddResItem(1614,					"Channel 2 Under Speed Detection");
			// A blank date: Value leaves memory unchanged for text holding #.
			AddResItem(1615,					"##/##/## ##:##");
			// The 10100 range holds progress and status messages. 10102 has the same text as 121,
			// and each is stored under its own key.
			AddResItem(10100,					"Reading sensor. Please wait...");
			AddResItem(10101,					"Database disabled");
			AddResItem(10102,					"Waiting for sensor link...");
			AddResItem(10103,					"Reading database");
			AddResItem(10104,					"Saving stats...");
			AddResItem(10105,					"Remove Remote Programmer...");
			AddResItem(10106,					"Writing database...");
			AddResItem(10107,					"Overwrite existing data?");
			AddResItem(10108,					"Database import");
			AddResItem(10109,					"Failed to import sensor data");
			AddResItem(10110,					"Database:");
			AddResItem(10111,					"Error opening database");
			AddResItem(10112,					"Error loading database");
			AddResItem(10113,					"Error");
			AddResItem(10114,					"Cloning data. Please wait...");
			AddResItem(10115,					"Setting factory defaults. Please wait...");
			AddResItem(10116,					"Sensor failed to repond properly. Please try again!");

			// The documents TrayProgrammer's Help menu opens from its install folder.
			AddResItem("VidLink",					"iObbevex Tutorial Videos.html");
			// The values in this group are bare file names with their extensions, spaces included.
			// They are returned exactly as stored.
			AddResItem("HelpiObbevexBrochure",		"iObbevex Brochure.pdf");
			AddResItem("iObbevexCatalogSection",		"iObbevex Catalog Section.pdf");
			AddResItem("PDAQuickStartGuide",		"ObbevexView PDA Quick Start Guide.pdf");
			AddResItem("HelpFieldSaturation",		"Field Saturation.pdf");
			AddResItem("HelpMountingCloseTogether",	"Mounting Close Together.pdf");
			AddResItem("HelpOptimizingHysteresis",	"Optimizing Hysteresis.pdf");
			AddResItem("HelpiObbevexInstallationManual",	"iObbevex Installation Manual.pdf");


		}

		/// <summary>
		/// Adds an entry under a number key. If the key is already present, the first text stays
		/// and the later one is silently dropped, so Hashtable.Add never throws for a repeated key.
		/// </summary>
		private static void AddResItem (int ResId, string str)
		{
			// Contains compares a boxed int by value, so a number already added is found even
			// though each call boxes ResId anew.
			if (!m_Resources.Contains(ResId))
			{
				// The key is stored as a boxed int. ResString(int) boxes its argument the same
				// way, so lookups match.
				m_Resources.Add (ResId, str);
			}
		}

		/// <summary>
		/// Same rule as the int overload, for text keys: the first text added under a key wins and
		/// later ones are ignored. A null key would make Hashtable throw, which the static
		/// constructor would raise as a TypeInitializationException.
		/// </summary>
		private static void AddResItem (string ResId, string str)
		{
			// String keys compare by value, so two equal strings built separately count as one
			// key.
			if (!m_Resources.Contains(ResId))
			{
				m_Resources.Add (ResId, str);
			}
		}


		/// <summary>
		/// The static function provides the means to retrieve a single string resource
		/// item using a numberic resource id.
		/// </summary>
		public static string ResString (int ResId)
		{
			// This empty string is returned only if the lookup throws. An unknown key does not
			// throw.
			string RetStr = "";

			// ResString(122) returns "Ready" through this path. ResString("iTitleReady") returns
			// the same text through the string overload.
			try 
			{
				// Hashtable returns null for a missing key, and casting null to string succeeds.
				// So an unknown number gives null, not "".
				RetStr = (string) m_Resources[ResId];
			}
			catch {}

			// The result is the stored text, null for an unknown key, or "" if the lookup threw.
			return RetStr;
		}

		/// <summary>
		/// The static function provides the means to retrieve a single string resource
		/// item using a string based resource id.
		/// </summary>
		public static string ResString (string ResId)
		{
			// This starting value is always overwritten on the next line, so it never reaches the
			// caller.
			string	RetStr = "";
			// There is no try block here. An unknown text key returns null, and a null ResId makes
			// Hashtable throw ArgumentNullException up to the caller. Keys are case-sensitive, so
			// "errrescan" does not find "ErrRescan".
			RetStr = (string) m_Resources[ResId];
			// When a null result is concatenated with +, it acts as an empty string. Calling a
			// method on it throws NullReferenceException.
			return RetStr;
		}

	}

}
