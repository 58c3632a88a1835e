using System;
using System.Collections;
using System.IO;
using iObbevex_Programmer.Common.XmlSettings;

namespace iObbevex_Programmer.Common
{
    /// <summary>
    /// The program's settings: every key of SettingDefaults with its text, overlaid by the values
    /// kept in Settings.xml beside the program. Values are held as text and parsed by GetInt.
    /// </summary>
    internal class Settings
    {
        internal const string FileName = "Settings.xml";

        private Hashtable m_Values = new Hashtable();
        private string m_Path;

        internal Settings(string[,] defaults)
        {
            for (int i = 0; i < defaults.GetLength(0); i++)
            {
                m_Values[defaults[i, 0]] = defaults[i, 1];
            }
            m_Path = Path.Combine(Global.AppPath, FileName);
            if (File.Exists(m_Path))
            {
                SettingsFile.Read(m_Path, m_Values);
            }
        }

        internal string GetString(string key)
        {
            return (string)m_Values[key];
        }

        internal int GetInt(string key)
        {
            return int.Parse(GetString(key));
        }

        /// <summary>
        /// Stores the value's text and saves the file at once, so a value set while closing is
        /// kept. A file that may not be written throws UnauthorizedAccessException.
        /// </summary>
        internal void SetValue(string key, object value)
        {
            m_Values[key] = value.ToString();
            Write();
        }

        internal void Write()
        {
            SettingsFile.Write(m_Path, m_Values);
        }
    }
}
