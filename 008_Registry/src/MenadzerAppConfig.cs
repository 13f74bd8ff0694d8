/*
 * Reads settings from the XML ".config" file beside the executing assembly, which is parsed once
 * when the shared instance is first requested. Lookups by key return the value attribute of the
 * matching appSettings add element, or null.
 */
using System.IO;
using System.Reflection;
using System.Xml;

namespace Registry
{
    public class MenadzerAppConfig
    {
        #region Singleton
        private static MenadzerAppConfig _instance;
        public static MenadzerAppConfig Instance
        {
            get { return _instance ?? (_instance = new MenadzerAppConfig()); }
        }

        private readonly XmlDocument _configuration;

        private MenadzerAppConfig()
        {
            _configuration = new XmlDocument();
            // The path is the assembly's own location plus ".config". A missing or malformed file
            // makes this constructor throw, and that exception surfaces from the first Instance
            // access.
            _configuration.LoadXml(File.ReadAllText(Assembly.GetExecutingAssembly().Location + ".config"));
        }
        #endregion

        public string this[string key]
        {
            get
            {
                if (_configuration == null)
                    return null;

                // Only the first add element with this key is used, and a match with no value
                // attribute yields null.
                XmlNode node = _configuration.SelectSingleNode(@"/configuration/appSettings/add[@key='" + key + @"']");
                if (node == null || node.Attributes == null)
                    return null;
                XmlAttribute valueAtr = node.Attributes["value"];
                return valueAtr == null ? null : valueAtr.Value;
            }
        }
    }
}
