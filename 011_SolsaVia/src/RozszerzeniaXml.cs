using System.Xml;
using Lib;

namespace Formularze.Akcje
{
    public static class RozszerzeniaXml
    {
        /// <summary>
        /// Tekst węzła wskazanego ścieżką XPath albo null, gdy go nie ma.
        /// </summary>
        public static string SelectInnerText(this XmlNode node, string xpath)
        {
            XmlNode wezel = node.SelectSingleNode(xpath);
            return wezel == null ? null : wezel.InnerText;
        }

        public static int SelectInnerInt(this XmlNode node, string xpath)
        {
            return Conv.ToInt32(node.SelectInnerText(xpath));
        }
    }
}
