/*
 * Holds one project record (names, Zakres, dimensions with their levels, per-level filters,
 * measures, analysis period and a date range) and moves it to and from XML. An instance is built
 * either from values passed to the first constructor or from an XmlNode whose child elements are
 * matched by name. Zapisz writes the same layout back under a new ProjektKostki element. Levels
 * and filters are linked by a shared key: dimension name, a pipe, then level name. The reader and
 * the writer stay in step only while both build that key the same way.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Model;

namespace MireMex.Plugins.Model
{
    public class ProjektKostki
    {
        private string nazwa;
        public string Nazwa
        {
            get { return nazwa; }
            set { this.nazwa = value; }
        }

        private string opis;
        public string Opis
        {
            get { return opis; }
            set { this.opis = value; }
        }

        private string nazwaPlikuKostki;
        public string NazwaPlikuKostki
        {
            get { return nazwaPlikuKostki; }
            set { this.nazwaPlikuKostki = value; }
        }

        private string nazwaZrodla;
        public string NazwaZrodla
        {
            get { return nazwaZrodla; }
            set{this.nazwaZrodla=value;}
        }

        private string zakres;
        public string Zakres
        {
            get { return zakres; }
            set { zakres = value; }
        }

        /// <summary>
        /// Maps each dimension name to its ordered list of level names; Zapisz drops a dimension
        /// whose list is empty.
        /// </summary>
        private Dictionary<string, List<string>> listaWymiarow;
        public Dictionary<string, List<string>> ListaWymiarow
        {
            get { return listaWymiarow; }
            set { this.listaWymiarow = value; }
        }

        /// <summary>
        /// Keyed by dimension name, a pipe and level name, e.g. dimension Czas and level Rok give
        /// Czas|Rok; the value is that level's filter text.
        /// </summary>
        private Dictionary<string, string> filtry;
        public Dictionary<string, string> Filtry
        {
            get { return filtry; }
            set { this.filtry = value; }
        }

        /// <summary>
        /// Has no setter, so callers change the list itself; after the first constructor it is the
        /// same list object the caller passed in.
        /// </summary>
        private List<string> listaMiar;
        public List<string> ListaMiar
        {
            get { return listaMiar; }
        }

        private OkresAnalizy okres;
        public OkresAnalizy Okres
        {
            get { return okres; }
            set { this.okres = value; }
        }

        /// <summary>
        /// DateTime.MinValue means unset: Zapisz omits the element, and the XML constructor keeps
        /// this default when DataOd is absent.
        /// </summary>
        private DateTime dataOd;
        public DateTime DataOd
        {
            get { return dataOd; }
            set { this.dataOd = value; }
        }

        /// <summary>
        /// Same MinValue-as-unset rule as DataOd.
        /// </summary>
        private DateTime dataDo;
        public DateTime DataDo
        {
            get { return dataDo; }
            set { this.dataDo = value; }
        }

        /// <summary>
        /// Stores every argument as given, the collections included by reference, so the caller's
        /// later changes to them show through this object.
        /// </summary>
        public ProjektKostki(string nazwa, string opis, string nazwaPlikuKostki, string zakres, 
            Dictionary<string, List<string>> listaWymiarow, Dictionary<string, string> filtry, 
            List<string> listaMiar, OkresAnalizy okres, DateTime dataOd, DateTime dataDo, string nazwaZrodla)
        {
            this.nazwa = nazwa;
            this.opis = opis;
            this.nazwaPlikuKostki = nazwaPlikuKostki;
            this.zakres = zakres;
            this.listaWymiarow = listaWymiarow;
            this.filtry = filtry;
            this.listaMiar = listaMiar;
            this.okres = okres;
            this.dataOd = dataOd;
            this.dataDo = dataDo;
            this.nazwaZrodla = nazwaZrodla;
        }

        /// <summary>
        /// Each child is matched on its element name and unknown names are ignored; a repeated
        /// scalar element overwrites the earlier value. The collections are created first, so a
        /// node without ListaWymiarow or ListaMiar still leaves them empty rather than null.
        /// </summary>
        public ProjektKostki(XmlNode n)
        {
            listaWymiarow = new Dictionary<string, List<string>>();
            filtry = new Dictionary<string, string>();
            listaMiar = new List<string>();

            foreach (XmlNode node in n.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Nazwa": nazwa = node.InnerText; break;
                    case "Opis": opis = node.InnerText; break;
                    case "NazwaPlikuKostki": nazwaPlikuKostki = node.InnerText; break;
                    case "Zakres": zakres = node.InnerText; break;
                    case "NazwaZrodla": nazwaZrodla = node.InnerText; break;
                    // Repeated Wymiar elements with the same Nazwa append to one level list; a
                    // Wymiar or Poziom without a Nazwa attribute is skipped.
                    case "ListaWymiarow":
                        #region Lista wymiarow
                        foreach (XmlNode n2 in node.ChildNodes)
                        {
                            if(n2.Name=="Wymiar")
                            {
                                if(n2.Attributes["Nazwa"]==null)
                                    continue;
                                string nazwaWymiaru=n2.Attributes["Nazwa"].InnerText;
                                if(!listaWymiarow.ContainsKey(nazwaWymiaru))
                                    listaWymiarow.Add(nazwaWymiaru,new List<string>());
                                List<string> listaPoziomow=listaWymiarow[nazwaWymiaru];
                                foreach(XmlNode n3 in n2.ChildNodes)
                                {
                                    if(n3.Name=="Poziom" && n3.Attributes["Nazwa"]!=null)
                                    {
                                        listaPoziomow.Add(n3.Attributes["Nazwa"].InnerText);
                                        // The first child of a Poziom, whatever its name, is taken
                                        // as the filter (Zapisz writes it as Filtr); if the key
                                        // already exists the first filter is kept.
                                        if(n3.ChildNodes.Count>0)
                                        {
                                            string klucz=nazwaWymiaru+"|"+n3.Attributes["Nazwa"].InnerText;
                                            if(!filtry.ContainsKey(klucz))
                                                filtry.Add(klucz,n3.ChildNodes[0].InnerText);
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                        break;
                    case "ListaMiar":
                        #region Lista miar
                        // Takes the text of every child regardless of its name; Zapisz writes them
                        // as elem.
                        foreach (XmlNode n2 in node.ChildNodes)
                        {
                            listaMiar.Add(n2.InnerText);
                        }
                        break;
                        #endregion
                    case "Okres":
                        // Parsed with OkresAnalizyUtil, the counterpart of the OkresNaString call
                        // in Zapisz.
                        okres = OkresAnalizyUtil.StringNaOkres(node.InnerText);
                        break;
                    case "DataOd":
                        // DateTime.Parse reads the current culture's format, the same culture
                        // ToShortDateString uses in Zapisz, and throws on text it cannot read.
                        dataOd = DateTime.Parse(node.InnerText);
                        break;
                    case "DataDo":
                        DataDo = DateTime.Parse(node.InnerText);
                        break;
                }
            }
        }

        /// <summary>
        /// Appends a new ProjektKostki element under parentNode and returns it; the element layout
        /// is the one the XmlNode constructor reads.
        /// </summary>
        public XmlNode Zapisz(Lib.Serializer.XmlSerializer doc, XmlNode parentNode)
        {
            XmlNode node = parentNode.AppendChild(doc.CreateNode(parentNode, "ProjektKostki"));
            node.AppendChild(doc.CreateNode(node, "Nazwa")).InnerText = nazwa;
            node.AppendChild(doc.CreateNode(node, "Opis")).InnerText = opis;
            node.AppendChild(doc.CreateNode(node, "NazwaPlikuKostki")).InnerText = nazwaPlikuKostki;
            node.AppendChild(doc.CreateNode(node, "Zakres")).InnerText = zakres;
            // NazwaZrodla is the only optional scalar element; the four before it are written
            // every time.
            if(nazwaZrodla!=null)
                node.AppendChild(doc.CreateNode(node, "NazwaZrodla")).InnerText = nazwaZrodla;
            XmlNode node1 = node.AppendChild(doc.CreateNode(node, "ListaWymiarow"));
            foreach (string name in listaWymiarow.Keys)
            {
                List<string> lista = listaWymiarow[name];
                // A dimension with no levels leaves no Wymiar element, so it is missing from
                // ListaWymiarow after reading back.
                if (lista.Count == 0) continue;
                XmlNode node2 = node1.AppendChild(doc.CreateNode(node1, "Wymiar"));
                node2.Attributes.Append(doc.CreateAttribute("Nazwa")).InnerText = name;
                foreach (string s in lista)
                {
                    XmlNode node3 = node2.AppendChild(doc.CreateNode(node2, "Poziom"));
                    node3.Attributes.Append(doc.CreateAttribute("Nazwa")).InnerText = s;
                    // Built the same way as the reader's key, so a filter is saved only when its
                    // level is still in the dimension's list.
                    string key = name + "|" + s;
                    if (filtry.ContainsKey(key))
                        node3.AppendChild(doc.CreateNode(node3, "Filtr")).InnerText = filtry[key];
                }
            }
            XmlNode node4 = node.AppendChild(doc.CreateNode(node, "ListaMiar"));
            foreach (string s in listaMiar)
            {
                node4.AppendChild(doc.CreateNode(node4, "elem")).InnerText = s;
            }
            node.AppendChild(doc.CreateNode(node, "Okres")).InnerText = OkresAnalizyUtil.OkresNaString(okres);
            // Unset dates are left out, and reading back then keeps MinValue.
            if (dataOd != DateTime.MinValue) node.AppendChild(doc.CreateNode(node, "DataOd")).InnerText = dataOd.ToShortDateString();
            if (dataDo != DateTime.MinValue) node.AppendChild(doc.CreateNode(node, "DataDo")).InnerText = dataDo.ToShortDateString();
            return node;
        }
    }
}
