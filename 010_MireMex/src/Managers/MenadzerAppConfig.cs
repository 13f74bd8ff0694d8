/*
 * Loads the running assembly's ".config" XML file once, when the lazily created singleton is first
 * used, and answers appSettings lookups by key. The indexer scans the
 * /configuration/appSettings/add elements in document order and returns the value attribute of the
 * first element whose key attribute matches exactly. It returns null when no element matches or
 * the value attribute is absent.
 */
using System.IO;
using System.Reflection;
using System.Xml;

namespace MireMex.Managers
{
   public class MenadzerAppConfig
   {
      static MenadzerAppConfig instance;

      public static MenadzerAppConfig Instance
      {
         get
         {
            if (instance == null)
            {
               instance = new MenadzerAppConfig();
            }
            return instance;
         }
      }

      XmlDocument configuration;

      public string this[string key]
      {
         get
         {
            if (configuration == null)
               return null;
            else
            {
               XmlNode keyNode = null;

               foreach (XmlNode node in configuration.SelectNodes("/configuration/appSettings/add"))
               {
                  XmlAttribute keyAttr = node.Attributes == null ? null : node.Attributes["key"];

                  if (keyAttr != null && keyAttr.Value == key)
                  {
                     keyNode = node;
                     // The first match wins, so a later duplicate key is never read.
                     break;
                  }
               }

               if (keyNode == null)
                  return null;
               else
               {
                  XmlAttribute valueAttr = keyNode.Attributes["value"];

                  if (valueAttr == null)
                     return null;
                  else
                     return valueAttr.Value;
               }
            }
         }
      }

      private MenadzerAppConfig()
      {
         configuration = new XmlDocument();
         // The path is the assembly location plus ".config", e.g. "MireMex.exe.config"; a missing
         // file or malformed XML throws here.
         configuration.LoadXml(File.ReadAllText(Assembly.GetExecutingAssembly().Location + ".config"));
      }
   }
}
