/*
 * Saves a table of string settings as an XML file and loads it back. Read copies each direct
 * setting child of the root into the given Hashtable under its key attribute, and keeps any
 * entries the file does not mention. Write writes every pair of that table as an indented UTF-8
 * document, in sorted key order.
 */
using System;
using System.Collections;
using System.Xml;

namespace iObbevex_Programmer.Common.XmlSettings
{
    /// <summary>
    /// Reads and writes settings as an XML file:
    /// &lt;settings&gt;&lt;setting key="UserMode"&gt;1&lt;/setting&gt;...&lt;/settings&gt;.
    /// </summary>
    internal class SettingsFile
    {
        private SettingsFile()
        {}

        /// <summary>
        /// Puts each setting of the file into values, over what values already holds.
        /// </summary>
        internal static void Read(string path, Hashtable values)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlElement setting in doc.DocumentElement.SelectNodes("setting"))
            {
                // A later element with the same key overwrites an earlier one, so the last
                // occurrence in the file wins.
                values[setting.GetAttribute("key")] = setting.InnerText;
            }
        }

        internal static void Write(string path, Hashtable values)
        {
            ArrayList keys = new ArrayList(values.Keys);
            // Sorting makes the element order independent of Hashtable order. The loop below
            // requires every key and every value to be a string.
            keys.Sort();

            XmlTextWriter writer = new XmlTextWriter(path, System.Text.Encoding.UTF8);
            try
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("settings");
                foreach (string key in keys)
                {
                    writer.WriteStartElement("setting");
                    writer.WriteAttributeString("key", key);
                    writer.WriteString((string)values[key]);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            finally
            {
                writer.Close();
            }
        }
    }
}
