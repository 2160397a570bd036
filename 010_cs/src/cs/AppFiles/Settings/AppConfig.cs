using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ralbeMex
{
    /// <summary>
    /// Class to retrieve user values from the application config (XML) file - app.config.
    /// 
    /// </summary>
    public class AppConfig
    {
        /// <summary>
        /// Stays null until a LoadFile call finds its file, so every reader checks _fileLoaded as
        /// well as null.
        /// </summary>
        private XmlDocument _configDoc;
        private bool _fileLoaded = false;
        private string _configFile = String.Empty;

        public AppConfig()
        {
        }

        /// <summary>
        /// Gets or sets The filename of the config (XML) file to be managed
        /// </summary>
        public string FileName
        {
            get {
                return _configFile;
            } set {
                _configFile = value;
            }
        }

        /// <summary>
        /// Gets The cached in-memory version of the Config (XML) file
        /// </summary>
        public XmlDocument ConfigObject
        {
            get {
                return _configDoc;
            }
        }

        /// <summary>
        /// Gets True if the config file has been successfully loaded
        /// </summary>
        public bool Loaded
        {
            get {
                return _fileLoaded;
            }
        }

        /// <summary>
        /// To load the config (XML) file
        /// </summary>
        public void LoadFile(string fileName)
        {
            // The flag is cleared before the existence check. A missing file leaves Loaded false
            // while the earlier document and FileName stay. A malformed file makes Load throw
            // after _configDoc is replaced, and Loaded stays false.
            _fileLoaded = false;
            if (File.Exists(fileName)) {
                _configFile = fileName;
                _configDoc = new XmlDocument();
                _configDoc.Load(_configFile);
                _fileLoaded = true;
            }
        }

        /// <summary>
        /// To save the currently opened config (XML) file
        /// </summary>
        public void SaveFile()
        {
            if (_fileLoaded && _configDoc != null) {
                // Writes to whatever FileName holds now. The FileName setter can point a save at a
                // path other than the one loaded.
                _configDoc.Save(_configFile);
            }
        }

        /// <summary>
        /// To determine if a Key in the config (XML) file exists .
        /// </summary>
        /// <param name="configKey">The full path to the key to be checked</param>
        /// <returns>True or False indicateing whether the key exists</returns>
        public bool ContainsKey(string configKey)
        {
            XmlNode xmlApp = null;
            bool bFound = false;

            if (_fileLoaded && _configDoc != null) {
                // "//appSettings" returns only the first appSettings element in document order, so
                // later sections are never searched.
                xmlApp = _configDoc.SelectSingleNode("//appSettings");
                if (xmlApp != null) {
                    foreach (XmlNode keyApp in xmlApp.ChildNodes) {
                        // Matches only when "key" is the element's first attribute. An entry with
                        // its attributes in another order is never found.
                        if (keyApp.Attributes != null && keyApp.Attributes.Count > 0 && keyApp.Attributes[0].Name == "key" && keyApp.Attributes[0].Value == configKey) {
                            bFound = true;
                            break;
                        }
                    }
                }

                xmlApp = null;
            }

            return bFound;
        }

        /// <summary>
        /// To get a collection based on all the keys within the config (XML) file
        /// </summary>
        /// <returns>A sorted list of all the configured keys</returns>
        public SortedList GetXMLAsCollection()
        {
            XmlNode xmlApp = null;
            // Null when nothing is loaded. Empty when the file has no appSettings section.
            SortedList keyCollection = null;

            if (_fileLoaded && _configDoc != null) {
                keyCollection = new SortedList();

                xmlApp = _configDoc.SelectSingleNode("//appSettings");
                if (xmlApp != null) {
                    foreach (XmlNode keyApp in xmlApp.ChildNodes) {
                        // Needs "key" first and "value" second, or the entry is skipped.
                        // SortedList.Add throws ArgumentException on a duplicate key, so a
                        // repeated key makes the whole call fail.
                        if (keyApp.Attributes != null && keyApp.Attributes.Count > 1 && keyApp.Attributes[0].Name == "key" && keyApp.Attributes[1].Name == "value") {
                            keyCollection.Add(keyApp.Attributes[0].Value, keyApp.Attributes[1].Value);
                        }
                    }

                    xmlApp = null;
                }

            }

            return keyCollection;
        }

        /// <summary>
        /// To get the value of an individual parameter within the config (XML) file
        /// </summary>
        /// <param name="configKey">The full path to the config key</param>
        /// <returns>A string based on the value of the passed configKey parameter.</returns>
        public string GetValue( string configKey)
        {
            XmlNode xmlApp = null;
            // A missing key, an unloaded file and a key holding an empty value all return the same
            // empty string.
            string sValue = String.Empty;

            if (_fileLoaded && _configDoc != null) {
                xmlApp = _configDoc.SelectSingleNode("//appSettings");
                if (xmlApp != null) {
                    foreach (XmlNode keyApp in xmlApp.ChildNodes) {
                        if (keyApp.Attributes != null && keyApp.Attributes.Count > 1 && keyApp.Attributes[0].Name == "key" && keyApp.Attributes[0].Value == configKey && keyApp.Attributes[1].Name == "value") {
                            sValue = keyApp.Attributes[1].Value;
                            break;
                        }
                    }
                }

                xmlApp = null;
            }

            return sValue;
        }

        /// <summary>
        /// To set the value of an existing Key within the config (XML) file
        /// </summary>
        /// <param name="configKey">The full path to the key to be updated.</param>
        /// <param name="keyValue">The value to associate with the key.</param>
        public void SetValue(string configKey, string keyValue)
        {
            XmlNode xmlApp = null;

            if (_fileLoaded && _configDoc != null) {
                xmlApp = _configDoc.SelectSingleNode("//appSettings");
                if (xmlApp != null) {
                    foreach (XmlNode keyApp in xmlApp.ChildNodes) {
                        // Only an existing entry is changed, and an unknown key is ignored. The
                        // change stays in memory until SaveFile.
                        if (keyApp.Attributes != null && keyApp.Attributes.Count > 1 && keyApp.Attributes[0].Name == "key" && keyApp.Attributes[0].Value == configKey && keyApp.Attributes[1].Name == "value") {
                            keyApp.Attributes[1].Value = keyValue;
                            break;
                        }
                    }
                }
            }

            xmlApp = null;
        }

        /// <summary>
        /// To set the value of and existing or new key within the config (XML) file
        /// </summary>
        /// <param name="keyName">The full path to the key to be updated.</param>
        /// <param name="keyValue">The value to associate with the key.</param>
        public void SetValue(string configKey, DateTime keyValue)
        {
            // Like the string overload, this only updates a key that already exists.
            string sValue = DateTimeString(keyValue);
            this.SetValue(configKey, sValue);
        }

        /// <summary>
        /// To covert a date time value to a suitable string value.
        /// </summary>
        /// <param name="keyValue">The DateTime to convert</param>
        /// <returns>The resulting converted string value</returns>
        private string DateTimeString(DateTime keyValue)
        {
            // The parameterless DateTimeFormatInfo is culture-independent, so month names are
            // English on any machine.
            System.Globalization.DateTimeFormatInfo dtFormt = new System.Globalization.DateTimeFormatInfo();

            // DateTime.MinValue, the default for an unset DateTime, is stored as the current time.
            if (keyValue == DateTime.MinValue) keyValue = DateTime.Now;

            // 5 March 2024 gives "05/Mar/2024". The day is padded to two digits and the year is
            // not.
            return keyValue.Day.ToString().PadLeft(2, '0') + @"/" + dtFormt.GetAbbreviatedMonthName(keyValue.Month) + @"/" + keyValue.Year.ToString();
        }

    }
}
