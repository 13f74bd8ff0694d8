/*
 * Holds an application name and its list of data-source plugins (WtyczkaZrodlo), stored in XML.
 * Serialize writes the name as an attribute and each source as a "Zrodlo" child node, serialized
 * by the source itself. Deserialize reads the name back and turns every child node into a source,
 * whatever the node's name. It stamps each source with the application name. Zakresy is neither
 * written nor read here.
 */
using System;
using System.Collections.Generic;
using Lib.Serializer;
using System.Xml;

namespace MireMex.Plugins.Model
{
    public class KonfiguracjaAplikacji : IXmlSerializable
    {
        #region Definicje pól

        private string nazwaAplikacji;

        private List<WtyczkaZrodlo> listaZrodel = new List<WtyczkaZrodlo>();
        private List<String> zakresy = new List<String>();
        #endregion //Definicje pól
        #region Definicje właściwości

        public string NazwaAplikacji
        {
            get { return nazwaAplikacji; }
            set { nazwaAplikacji = value; }
        }

        public List<WtyczkaZrodlo> ListaZrodel
        {
            get { return listaZrodel; }
            set { listaZrodel = value; }
        }

        public List<string> Zakresy
        {
            get { return zakresy; }
            set { zakresy = value; }
        }
        #endregion //Definicje właściwości
        #region Funkcje serializujące

        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            // The "nazwaAplikacji" attribute is required when reading; without it, Deserialize
            // throws a NullReferenceException.
            doc.CreateAttribute(node, "nazwaAplikacji", nazwaAplikacji);

            // Rejestrujemy źródła danych
            foreach (WtyczkaZrodlo z in listaZrodel)
            {
                XmlNode zrodloNode = doc.CreateNode(node, "Zrodlo");
                z.Serialize(doc, zrodloNode);
                node.AppendChild(zrodloNode);
            }
        }
        #endregion //Funkcje serializujące
        #region Funkcje deserializujące

        public static KonfiguracjaAplikacji Deserialize(XmlSerializer doc, XmlNode node)
        {
            KonfiguracjaAplikacji p = new KonfiguracjaAplikacji();
            p.nazwaAplikacji = node.Attributes["nazwaAplikacji"].Value;
            // Every child is passed to WtyczkaZrodlo.Deserialize, so non-source child nodes must
            // not appear under this node.
            foreach (XmlNode n in node.ChildNodes)
            {
                WtyczkaZrodlo z = WtyczkaZrodlo.Deserialize(doc, n);
                // Sources get the application name at load time, because it is stored only once,
                // on the parent node.
                z.NazwaAplikacji = p.NazwaAplikacji;
                p.listaZrodel.Add(z);
            }
            return p;
        }
        #endregion //Funkcje deserializujące
    }
}
