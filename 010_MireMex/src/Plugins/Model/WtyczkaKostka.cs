/*
 * Describes one kostka for a plugin: its names, Zakres, dimensions with levels and filters,
 * measures, period and date range, plus results of the last processing, custom names, extra
 * attribute names and an optional server. Serialize fills a given XML node, putting scalar values
 * in attributes and the collections in child elements. The static Deserialize rebuilds a new
 * instance from such a node, so the two must keep the same attribute and element names. Zrodlo is
 * never written, and AtrybutyDodatkowe2 depends on it, so that property only works after a source
 * is assigned.
 */
using System;
using System.Collections.Generic;
using Lib;
using System.Xml;
using Model;
using Lib.Serializer;
using MireMex.Model.Serwery;

namespace MireMex.Plugins.Model
{
    /// <summary>
    /// Klasa zawiera info o danej (jednej) kostce dla wtyczki
    /// </summary>
    public class WtyczkaKostka : IXmlSerializable
    {
        /// <summary>
        /// Nazwa kostki (zakres + okres)
        /// </summary>
        private string nazwa;
        public string Nazwa
        {
            get { return nazwa; }
            set { this.nazwa = value; }
        }

        /// <summary>
        /// Opis kostki (zakres + okres)
        /// </summary>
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

        /// <summary>
        /// Serialize writes null as an empty string, so after a round trip this is never null.
        /// </summary>
        private string nazwaZrodlaIxdavel;
        public string NazwaZrodlaIxdavel
        {
            get { return nazwaZrodlaIxdavel; }
            set { this.nazwaZrodlaIxdavel = value; }
        }

        private string zakres;
        public string Zakres
        {
            get { return zakres; }
            set { zakres = value; }
        }

        /// <summary>
        /// Lista hierarchii miar
        /// </summary>
        private Dictionary<string, List<string>> listaWymiarow = new Dictionary<string, List<string>>();
        /// <summary>
        /// Keyed by dimension name; Serialize skips keys with an empty level list, and Deserialize
        /// merges repeated Wymiar elements into one list.
        /// </summary>
        public Dictionary<string, List<string>> ListaWymiarow
        {
            get { return listaWymiarow; }
            set { this.listaWymiarow = value; }
        }

        /// <summary>
        /// Filtry dla wymiarów (kolekcja: kluczowaZestawu|kluczowaPodzestawu)
        /// </summary>
        private Dictionary<string, string> filtry = new Dictionary<string, string>();
        /// <summary>
        /// Example: dimension Czas with level Rok gives key Czas|Rok. Serialize writes a filter
        /// only while that level is still present in ListaWymiarow.
        /// </summary>
        public Dictionary<string, string> Filtry
        {
            get { return filtry; }
            set { this.filtry = value; }
        }

        /// <summary>
        /// Nazwy miar do wyciągnięcia
        /// </summary>
        private List<string> listaMiar = new List<string>();
        /// <summary>
        /// No setter; the list is created by its initializer and filled in place, which is how
        /// Deserialize loads it.
        /// </summary>
        public List<string> ListaMiar
        {
            get { return listaMiar; }
        }

        /// <summary>
        /// Okres analizy wyciąganych danych
        /// </summary>
        private OkresAnalizy okres;
        public OkresAnalizy Okres
        {
            get { return okres; }
            set { this.okres = value; }
        }

        /// <summary>
        /// Data od, do której mają być wyciągnięte dane
        /// </summary>
        private DateTime dataOd;
        public DateTime DataOd
        {
            get { return dataOd; }
            set { this.dataOd = value; }
        }

        private DateTime dataDo;
        public DateTime DataDo
        {
            get { return dataDo; }
            set { this.dataDo = value; }
        }

        /// <summary>
        /// Zrodlo (powiazane) danego projektu (kostki)
        /// </summary>
        private WtyczkaZrodlo zrodlo;
        /// <summary>
        /// Not serialized; after Deserialize it stays null until a source is assigned.
        /// </summary>
        public WtyczkaZrodlo Zrodlo
        {
            get { return zrodlo; }
            set { this.zrodlo = value; }
        }

        /// <summary>
        /// Lista dat, z ostatniego przetworzenia kostki
        /// </summary>
        private List<string> listaDat = new List<string>();
        /// <summary>
        /// Each entry becomes a DataAnalizy element with the string as its text and is read back in
        /// order, unparsed.
        /// </summary>
        public List<string> ListaDat
        {
            get { return listaDat; }
            set { this.listaDat = value; }
        }

        /// <summary>
        /// MinValue means never processed: Serialize omits the attribute, and Deserialize returns
        /// MinValue when the attribute is absent.
        /// </summary>
        private DateTime dataOstatniegoProcesowania = DateTime.MinValue;
        /// <summary>
        /// Ostatni czas przetwarzania kostki
        /// </summary>
        public DateTime DataOstatniegoProcesowania
        {
            get { return dataOstatniegoProcesowania; }
            set { this.dataOstatniegoProcesowania = value; }
        }

        /// <summary>
        /// Serwer kostek
        /// </summary>
        private SerwerKostekAnalysisServices serwer;

        /// <summary>
        /// Serwer kostek
        /// </summary>
        public SerwerKostekAnalysisServices Serwer
        {
            // Optional; written as a Serwer child only when set, and left null on read when that
            // child is absent.
            get { return serwer; }
            set { serwer = value; }
        }

        /// <summary>
        /// Lista atrybutów dodatkowych, który trzeba będzie kiedyś wyciągnac
        /// </summary>
        private List<string> atrybutyDodatkowe = new List<string>();
        public List<string> AtrybutyDodatkowe
        {
            get { return atrybutyDodatkowe; }
            set { atrybutyDodatkowe = value; }
        }

        /// <summary>
        /// AtrybutyDodatkowe, ale bardziej szczegółowo (trzeba zaciągnąć dodatkowe dane z punktu wyjścia)
        /// </summary>
        public List<AtrybutDodatkowy> AtrybutyDodatkowe2
        {
            // Matches the names in atrybutyDodatkowe against the source's AtrybutDodatkowy entries
            // for the current zakres, ordered by the name list. Example: names [A, B] and source
            // entries [B, C, A] give [A, B]; a name matching two entries adds both. It reads
            // zrodlo directly, so Zrodlo must be set first. The result is empty when the source
            // has no entries or none for zakres.
            get
            {
                List<AtrybutDodatkowy> retVal = new List<AtrybutDodatkowy>();
                if (zrodlo.AtrybutyDodatkowe != null && zrodlo.AtrybutyDodatkowe.ContainsKey(zakres))
                {
                    foreach (string atrybut in atrybutyDodatkowe)
                    {
                        foreach (AtrybutDodatkowy ad in zrodlo.AtrybutyDodatkowe[zakres])
                            if (ad.Nazwa == atrybut)
                                retVal.Add(ad);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Lista wszystkich własnych nazw dla tej kostki
        /// </summary>
        private Dictionary<string, string> wlasneNazwy = new Dictionary<string, string>();
        public Dictionary<string, string> WlasneNazwy
        {
            get { return wlasneNazwy; }
            set { this.wlasneNazwy = value; }
        }

        /// <summary>
        /// Do tylu ostatnich miesięcy liczone są daty wymiarów czasowych DAT, DAT_RAP i RAP
        /// </summary>
        private int liczbaMiesiecyDlaDat;
        /// <summary>
        /// Serialized as an attribute; when that attribute is missing, it reads back as 0.
        /// </summary>
        public int LiczbaMiesiecyDlaDat
        {
            get { return liczbaMiesiecyDlaDat; }
            set { liczbaMiesiecyDlaDat = value; }
        }


        /// <summary>
        /// Every collection has a field initializer, so even this empty instance has non-null lists
        /// and dictionaries.
        /// </summary>
        public WtyczkaKostka()
        {
        }

        /// <summary>
        /// Fills the given node in place rather than creating one; Deserialize must be given that
        /// same node.
        /// </summary>
        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            // nazwa, opis, nazwaPlikuKostki, zakres and nazwaZrodlaIxdavel are all read back with
            // no null check, so all five must be written.
            doc.CreateAttribute(node, "nazwa", this.nazwa);
            doc.CreateAttribute(node, "opis", this.opis);
            doc.CreateAttribute(node, "nazwaPlikuKostki", this.nazwaPlikuKostki);
            doc.CreateAttribute(node, "zakres", this.zakres);
            doc.CreateAttribute(node, "nazwaZrodlaIxdavel", this.nazwaZrodlaIxdavel ?? "");
            // A fixed format with a 24-hour clock, the same pattern Deserialize passes to
            // Conv.ToDateTime, so the value does not depend on culture.
            if (this.dataOstatniegoProcesowania > DateTime.MinValue)
                doc.CreateAttribute(node, "dataOstatniegoProcesowania", this.dataOstatniegoProcesowania.ToString("yyyy-MM-dd HH:mm:ss"));
            foreach (string s in listaDat)
            {
                XmlNode n = node.AppendChild(doc.CreateNode(node, "DataAnalizy"));
                n.InnerText = s;
            }
            // Always written, even when zero.
            doc.CreateAttribute(node, "liczbaMiesiecyDlaDat", liczbaMiesiecyDlaDat.ToString());
            #region Lista wymiarów
            XmlNode node1 = node.AppendChild(doc.CreateNode(node, "ListaWymiarow"));
            foreach (string name in listaWymiarow.Keys)
            {
                List<string> lista = listaWymiarow[name];
                // An empty level list leaves no Wymiar, so that dimension key is gone after
                // Deserialize.
                if (lista.Count == 0) continue;
                XmlNode node2 = node1.AppendChild(doc.CreateNode(node1, "Wymiar"));
                doc.CreateAttribute(node2, "nazwa", name);
                foreach (string s in lista)
                {
                    XmlNode node3 = node2.AppendChild(doc.CreateNode(node2, "Poziom"));
                    doc.CreateAttribute(node3, "nazwa", s);
                    string key = name + "|" + s;
                    if (filtry.ContainsKey(key))
                        node3.AppendChild(doc.CreateNode(node3, "Filtr")).InnerText = filtry[key];
                }
            }
            #endregion
            XmlNode node4 = node.AppendChild(doc.CreateNode(node, "ListaMiar"));
            foreach (string s in listaMiar)
            {
                // Named Elem here; Deserialize takes every child's text no matter the name.
                node4.AppendChild(doc.CreateNode(node4, "Elem")).InnerText = s;
            }
            node.AppendChild(doc.CreateNode(node, "Okres")).InnerText = OkresAnalizyUtil.OkresNaString(okres);
            // Short date text in the current culture, parsed back with DateTime.Parse; unset
            // MinValue dates are omitted.
            if (dataOd != DateTime.MinValue) node.AppendChild(doc.CreateNode(node, "DataOd")).InnerText = dataOd.ToShortDateString();
            if (dataDo != DateTime.MinValue) node.AppendChild(doc.CreateNode(node, "DataDo")).InnerText = dataDo.ToShortDateString();
            #region Wlasne nazwy
            // One WlasnaNazwa element for each mapping, with the original name and the custom name
            // as attributes.
            foreach (string s in wlasneNazwy.Keys)
            {
                XmlNode n = node.AppendChild(doc.CreateNode(node, "WlasnaNazwa"));
                doc.CreateAttribute(n, "nazwaOryginalna", s);
                doc.CreateAttribute(n, "nazwaWlasna", wlasneNazwy[s]);
            }
            #endregion
            #region Atrybuty dodatkowe
            // Deserialize reads each name back from the element's text and drops repeats.
            foreach (string s in atrybutyDodatkowe)
                node.AppendChild(doc.CreateNode(node, "AtrybutDodatkowy", s));
            #endregion

            #region Serwer kostek
            if (this.serwer != null)
            {
                XmlNode n = node.AppendChild(doc.CreateNode(node, "Serwer"));
                serwer.Serialize(doc, n);
            }
            #endregion
        }
        /// <summary>
        /// Builds a new instance from a node filled by Serialize. The five name attributes are
        /// required: for a missing one the attribute indexer returns null and reading Value throws
        /// NullReferenceException. Child elements are matched by name, unknown ones are ignored,
        /// and a repeated scalar element overwrites the earlier one.
        /// </summary>
        public static WtyczkaKostka Deserialize(XmlSerializer doc, XmlNode n)
        {
            WtyczkaKostka retVal = new WtyczkaKostka();
            retVal.nazwa = n.Attributes["nazwa"].Value;
            retVal.opis = n.Attributes["opis"].Value;
            retVal.nazwaPlikuKostki = n.Attributes["nazwaPlikuKostki"].Value;
            retVal.zakres = n.Attributes["zakres"].Value;
            retVal.nazwaZrodlaIxdavel = n.Attributes["nazwaZrodlaIxdavel"].Value;
            retVal.dataOstatniegoProcesowania = n.Attributes["dataOstatniegoProcesowania"] == null ? DateTime.MinValue
                : Conv.ToDateTime(n.Attributes["dataOstatniegoProcesowania"].Value, false, DateTime.MinValue, "yyyy-MM-dd HH:mm:ss");
            retVal.liczbaMiesiecyDlaDat = n.Attributes["liczbaMiesiecyDlaDat"] == null ? 0 : Conv.ToInt32(n.Attributes["liczbaMiesiecyDlaDat"].Value);
            foreach (XmlNode node in n.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Serwer": retVal.serwer = SerwerKostekAnalysisServices.Deserialize(null, doc, node); break;
                    case "DataAnalizy": retVal.listaDat.Add(node.InnerText); break;
                    case "ListaWymiarow":
                        foreach (XmlNode node1 in node.ChildNodes)
                        {
                            if (node1.Name == "Wymiar")
                            {
                                if (node1.Attributes["nazwa"] == null)
                                    continue;
                                string nazwaWymiaru = node1.Attributes["nazwa"].InnerText;
                                if (!retVal.listaWymiarow.ContainsKey(nazwaWymiaru))
                                    retVal.listaWymiarow.Add(nazwaWymiaru, new List<string>());
                                List<string> poziomy = retVal.listaWymiarow[nazwaWymiaru];
                                foreach (XmlNode node2 in node1.ChildNodes)
                                {
                                    // Levels without a nazwa attribute are skipped. The first
                                    // child of a level, whatever its name, becomes its filter, and
                                    // the first filter for a key wins.
                                    if (node2.Name == "Poziom" && node2.Attributes["nazwa"] != null)
                                    {
                                        poziomy.Add(node2.Attributes["nazwa"].Value);
                                        if (node2.ChildNodes.Count > 0)
                                        {
                                            string klucz = nazwaWymiaru + "|" + node2.Attributes["nazwa"].InnerText;
                                            if (!retVal.filtry.ContainsKey(klucz))
                                                retVal.filtry.Add(klucz, node2.ChildNodes[0].InnerText);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case "ListaMiar":
                        foreach (XmlNode node1 in node.ChildNodes)
                            retVal.listaMiar.Add(node1.InnerText);
                        break;
                    case "Okres": retVal.okres = OkresAnalizyUtil.StringNaOkres(node.InnerText); break;
                    case "DataOd": retVal.dataOd = DateTime.Parse(node.InnerText); break;
                    case "DataDo": retVal.DataDo = DateTime.Parse(node.InnerText); break;
                    case "WlasnaNazwa":
                        // A pair with a missing or empty name on either side is dropped, and for a
                        // repeated original name the first mapping is kept.
                        string key = (node.Attributes["nazwaOryginalna"] != null ? node.Attributes["nazwaOryginalna"].Value : null);
                        string value = (node.Attributes["nazwaWlasna"] != null ? node.Attributes["nazwaWlasna"].Value : null);
                        if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value) && !retVal.wlasneNazwy.ContainsKey(key))
                            retVal.wlasneNazwy.Add(key, value);
                        break;
                    case "AtrybutDodatkowy":
                        // Keeps each extra attribute name only once, in first-seen order.
                        if (!retVal.atrybutyDodatkowe.Contains(node.InnerText))
                            retVal.atrybutyDodatkowe.Add(node.InnerText);
                        break;
                }
            }
            return retVal;
        }
    }
}
