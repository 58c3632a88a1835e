namespace iObbevex_Programmer
{
    /// <summary>
    /// The constant values are the setting names themselves. Changing one stops it from matching
    /// anything stored under the old text.
    /// </summary>
    internal class SettingKeys
    {
        internal const string MaxTrayBaud = "MaxTrayBaud";
        internal const string PlaySounds = "PlaySounds";
        internal const string ButtonMode = "ButtonMode";
        internal const string ButtonConfig = "ButtonConfig";
        internal const string PickList = "PickList";
        internal const string UserMode = "UserMode";
        internal const string UserAccessLevel = "UserAccessLevel";
        internal const string SaveCloning2DB = "SaveCloning2DB";
        internal const string ScanCOM = "ScanCOM";
        internal const string ScanCOMData = "ScanCOMData";
    }

    internal class SettingDefaults
    {
        /// <summary>
        /// Each row holds a key at [i,0] and its default text at [i,1]. All defaults are strings,
        /// including the numbers, and are parsed by whoever reads them.
        /// </summary>
        internal static string[,] Values = new string[,]
            {
                {SettingKeys.MaxTrayBaud, "9600"},
                {SettingKeys.PlaySounds, "0"},  // 1= false, 2= true
                {SettingKeys.ButtonMode, "0"},  // 1= false, 2= true
                {SettingKeys.ButtonConfig, ""},
                {SettingKeys.PickList, "New"},
                {SettingKeys.UserMode, "1"},        // 1= operator, 2= developer
                {SettingKeys.UserAccessLevel, "1"}, // 1= user, 2= QCT
                {SettingKeys.SaveCloning2DB, "1"},  // 1= false, 2= true
                {SettingKeys.ScanCOM, "" },  // "COM4,5" or "COM5" or empty string - ports for barcode reader
                {SettingKeys.ScanCOMData, "" }  // "STATION,COM4,9600;..." - COM settings for each allowed test station
            };
    }
}
