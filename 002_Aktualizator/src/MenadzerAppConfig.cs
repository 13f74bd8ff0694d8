/*
 * A singleton, created on first access, that reads appSettings values from an XML config file
 * beside the executing assembly. The constructor loads Aktualizator.dll.config and then
 * Aktualizator.exe.config, so when both exist the exe file replaces the dll one. The indexer
 * returns null when no file was loaded or when the key or its value attribute is missing.
 */
using System;
using System.IO;
using System.Xml;

namespace Aktualizator
{
    public class MenadzerAppConfig
    {
        private static MenadzerAppConfig _instance;
        private readonly XmlDocument _configuration;

        public static MenadzerAppConfig Instance
        {
            get { return _instance ?? (_instance = new MenadzerAppConfig()); }
        }

        public string this[string key]
        {
            get
            {
                if (_configuration == null)
                    return null;
                    
                // Only the first add element whose key attribute matches is read.
                XmlNode node = _configuration.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']");

                if (node == null || node.Attributes == null)
                    return null;

                XmlAttribute attr = node.Attributes["value"];
                if (attr == null)
                    return null;

                return attr.Value;                
            }
        }


        private MenadzerAppConfig()
        {
            _configuration = new XmlDocument();

            String executiongFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // With no directory, nothing is loaded; the empty document makes every lookup return
            // null.
            if(executiongFolder == null)
                return;

            // The separator is added so the file names below can be appended directly.
            if (!executiongFolder.EndsWith("\\"))
                executiongFolder += "\\";

            if (File.Exists(executiongFolder + "Aktualizator.dll.config"))
                _configuration.LoadXml(File.ReadAllText(executiongFolder + "Aktualizator.dll.config"));

            if (File.Exists(executiongFolder + "Aktualizator.exe.config"))
                _configuration.LoadXml(File.ReadAllText(executiongFolder + "Aktualizator.exe.config"));
        }
    }
}
