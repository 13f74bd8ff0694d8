/*
 * Holds an attribute name and value, plus an optional hierarchy name and a list of hierarchy
 * values, and round-trips them through the library's XmlSerializer. Serialize writes each field as
 * a named child node, and the static Deserialize reads the same four names back, so the node names
 * in both methods must stay identical.
 */
using System.Collections.Generic;
using ExcelConnector;
using Lib.Serializer;
using System.Xml;

namespace MireMex.Model.DaneSkoroszytu
{
    public class WartoscFiltraMapowaniaDynamicznego : IXmlSerializable
    {
        string nazwaAtrybutu;
        string wartoscAtrybutu;
        string nazwaHierarchii;
        List<string> listaWartosciHierarchii;

        public string NazwaAtrybutu
        {
            get { return nazwaAtrybutu; }
            set { nazwaAtrybutu = value; }
        }
        public string WartoscAtrybutu
        {
            get { return wartoscAtrybutu; }
            set { wartoscAtrybutu = value; }
        }
        public string NazwaHierarchii
        {
            get { return nazwaHierarchii; }
            set { nazwaHierarchii = value; }
        }
        public List<string> ListaWartosciHierarchii
        {
            get { return listaWartosciHierarchii; }
            set { listaWartosciHierarchii = value; }
        }

        public WartoscFiltraMapowaniaDynamicznego(string nazwaAtrybutu, string wartoscAtrybutu)
        {
            this.nazwaAtrybutu = nazwaAtrybutu;
            this.wartoscAtrybutu = wartoscAtrybutu;
            // A new instance has no hierarchy name and an empty, non-null list; callers fill these
            // in afterwards through the properties.
            nazwaHierarchii = null;
            listaWartosciHierarchii = new List<string>();
        }

        #region IXmlSerializable Members

        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateNode(node, "nazwaAtrybutu", nazwaAtrybutu);
            doc.CreateNode(node, "wartoscAtrybutu", wartoscAtrybutu);
            doc.CreateNode(node, "nazwaHierarchii", nazwaHierarchii);
            // Deserialize reads this node's children back one by one, one child per list entry.
            doc.CreateNode(node, "listaWartosciHierarchii", listaWartosciHierarchii);
        }

        #endregion

        public static WartoscFiltraMapowaniaDynamicznego Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            List<string> listaWartoscci = new List<string>();
            // Each child's InnerText becomes one entry, in document order; for example, three
            // child nodes give a three-item list.
            foreach (XmlNode wartosc in doc.GetChild(node, "listaWartosciHierarchii").ChildNodes)
                listaWartoscci.Add(wartosc.InnerText);

            // The initializer runs after the constructor, so it replaces the null hierarchy name
            // and the empty list with the stored values.
            return new WartoscFiltraMapowaniaDynamicznego(doc.GetAsString(node, "nazwaAtrybutu"), doc.GetAsString(node, "wartoscAtrybutu"))
            {
                NazwaHierarchii = doc.GetAsString(node, "nazwaHierarchii"),
                ListaWartosciHierarchii = listaWartoscci
            };
        }
    }
}
