/*
 * Adds an XML declaration and an akcja root with a Typ attribute to an empty XmlDocument and
 * returns that root; a document that already has a root element throws.
 */
using System.Xml;

namespace SolsaVia
{
    public static class MenadzerXML
    {

        public static XmlNode UtworzAkcje(XmlDocument xml, string typ)
        {
            XmlNode declaration = xml.CreateXmlDeclaration("1.0", "UTF-8", null);
            xml.AppendChild(declaration);
            XmlElement akcja = xml.CreateElement("akcja");
            XmlAttribute atrybut = xml.CreateAttribute("Typ");
            atrybut.Value = typ;
            akcja.Attributes.Append(atrybut);
            xml.AppendChild(akcja);
            return akcja;
        }

    }
}
