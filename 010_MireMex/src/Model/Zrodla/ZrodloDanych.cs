/*
 * Describes one named data source (a server, a catalog and a data object) and stores it as XML.
 * The server is written as a nested "serwer" node. On reading, that node's typSerwera attribute
 * decides which server class rebuilds it. The class also builds an ADO/OLE DB connection string
 * for MsSQL or MsAccess servers. It can clone a source, compare two sources, and update itself in
 * place from another source.
 */
using System;
using System.Xml;
using Lib.Serializer;
using Serwery;

namespace MireMex.Model.Zrodla
{
    public class ZrodloDanych : IXmlSerializable, IZrodlo, IComparable
    {
        string nazwaZrodla;
        ISerwer serwer;
        string obiektDanych;
        string katalog;

        public string NazwaZrodla
        {
            get { return nazwaZrodla; }
            set { nazwaZrodla = value; }
        }
        public string NazwaUniq
        {
            // Lowercased and trimmed so names differing only in case or outer spaces match: "
            // Sprzedaz " gives "sprzedaz".
            get { return nazwaZrodla.ToLower().Trim(); }
        }
        public ISerwer Serwer
        {
            get { return serwer; }
            set
            {
                // Values that are not ISerwerDanych are ignored without error, so the previous
                // server stays.
                if (value is Serwery.ISerwerDanych)
                    serwer = (Serwery.ISerwerDanych)value;
            }
        }
        public ISerwerDanych SerwerDanych
        {
            // The constructor stores any ISerwer, so this cast succeeds only when the stored
            // server implements ISerwerDanych.
            get { return (ISerwerDanych)serwer; }
        }
        public string ObiektDanych
        {
            get { return obiektDanych; }
        }
        public string Katalog
        {
            get { return katalog; }
        }

        public IZrodlo Klonuj()
        {
            // The server is copied through its own Klonuj; the strings are passed as they are.
            return new ZrodloDanych(nazwaZrodla, serwer.Klonuj(), katalog, obiektDanych);
        }

        public ZrodloDanych(string _nazwaZrodla, ISerwer _serwer, string _katalog, string _obiektDanych)
        {
            nazwaZrodla = _nazwaZrodla;
            serwer = _serwer;
            katalog = _katalog;
            obiektDanych = _obiektDanych;

            // For these four server types, the server is serialized to XML and read back. Only a
            // typSerwera value naming the SQL or Access classes replaces it; any other value
            // leaves the original in place.
            if (serwer is SerwerDanychMsAccess || serwer is SerwerDanychMsSQL || serwer is SerwerKostekAnalysisServices || serwer is SerwerKostekLocalCube)
                PrzeniesInstacjeSerweraZPrzestrzeniSerweryDoPrzestrzeniSwiataZmiennych();
        }

        public int CompareTo(object obj)
        {
            IZrodlo z = (IZrodlo)obj;
            // Culture-sensitive, case-sensitive ordering by raw name, unlike NazwaUniq.
            return nazwaZrodla.CompareTo(z.NazwaZrodla);
        }

        public void PrzeniesInstacjeSerweraZPrzestrzeniSerweryDoPrzestrzeniSwiataZmiennych()
        { 
            XmlSerializer doc = new XmlSerializer();
            // A throwaway parent node that holds the serialized server.
            XmlNode node = doc.CreateNode(null, "n");

            doc.CreateNode(node, "serwer", serwer);
            XmlNode zrodloNode = doc.GetChild(node, "serwer");
            switch (zrodloNode.Attributes["typSerwera"].Value)
            {
                case "MireMex.Model.SerwerDanychMsSQL":
                case "MireMex.Model.Serwery.SerwerDanychMsSQL":
                case "Serwery.SerwerDanychMsSQL":
                    // Goes through the Serwer setter, so the rebuilt server is kept only if it is
                    // an ISerwerDanych.
                    Serwer = Serwery.SerwerDanychMsSQL.Deserialize(this, doc, zrodloNode);
                    break;
                case "MireMex.Model.SerwerDanychMsAccess":
                case "MireMex.Model.Serwery.SerwerDanychMsAccess":
                case "Serwery.SerwerDanychMsAccess":
                    Serwer = Serwery.SerwerDanychMsAccess.Deserialize(this, doc, zrodloNode);
                    break;
            }
        }

        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            // Records the runtime type name so a reader can tell which source class wrote the
            // node.
            doc.CreateAttribute(node, "typZrodla", this.GetType().ToString());
            doc.CreateNode(node, "nazwaZrodla", nazwaZrodla);
            doc.CreateNode(node, "serwer", serwer);
            doc.CreateNode(node, "katalog", katalog);
            doc.CreateNode(node, "obiektDanych", obiektDanych);
            doc.CreateNode(node, "wersjaJezykowaZrodlaFK", _wersjaJezykowaZrodlaFK);
        }

        public static ZrodloDanych Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            // A missing or childless node yields null instead of an empty source.
            if (doc == null || node == null || node.ChildNodes.Count == 0)
                return null;

            // A missing element falls back to Nieokreslona. Any text that is not an enum member
            // name makes Enum.Parse throw.
            WersjaJezykowaZrodlaFK wjzfk = (WersjaJezykowaZrodlaFK)Enum.Parse(typeof(WersjaJezykowaZrodlaFK), doc.GetAsString(node, "wersjaJezykowaZrodlaFK", WersjaJezykowaZrodlaFK.Nieokreslona.ToString()));
            // Int32.MinValue read from the stored value is mapped to Nieokreslona.
            if (wjzfk == (WersjaJezykowaZrodlaFK)Int32.MinValue)
                wjzfk = WersjaJezykowaZrodlaFK.Nieokreslona;

            // The server is passed as null, so none of the constructor's type checks match and no
            // round-trip runs.
            ZrodloDanych zrodlo = new ZrodloDanych(doc.GetAsString(node, "nazwaZrodla"), null, doc.GetAsString(node, "katalog"), doc.GetAsString(node, "obiektDanych")) { WersjaJezykowaZrodlaFK = wjzfk };
            XmlNode zrodloNode = doc.GetChild(node, "serwer");
            // If typSerwera matches neither group, the source is returned with a null server.
            switch (zrodloNode.Attributes["typSerwera"].Value)
            {
                case "MireMex.Model.SerwerDanychMsSQL":
                case "MireMex.Model.Serwery.SerwerDanychMsSQL":
                case "Serwery.SerwerDanychMsSQL":
                    zrodlo.Serwer = Serwery.SerwerDanychMsSQL.Deserialize(zrodlo, doc, zrodloNode);
                    break;
                case "MireMex.Model.SerwerDanychMsAccess":
                case "MireMex.Model.Serwery.SerwerDanychMsAccess":
                case "Serwery.SerwerDanychMsAccess":
                    zrodlo.Serwer = Serwery.SerwerDanychMsAccess.Deserialize(zrodlo, doc, zrodloNode);
                    break;
            }
            return zrodlo;
        }

        public void Aktualizuj(IZrodlo zrodlo)
        {
            // A source of any other type is ignored. The server is updated in place rather than
            // replaced.
            if (zrodlo is ZrodloDanych)
            {
                serwer.Aktualizuj(zrodlo.Serwer);
                katalog = ((ZrodloDanych)zrodlo).katalog;
                obiektDanych = zrodlo.ObiektDanych;
                nazwaZrodla = zrodlo.NazwaZrodla;
                // All fields but the server are overwritten with the other source's values.
                _wersjaJezykowaZrodlaFK = zrodlo.WersjaJezykowaZrodlaFK;
            }
        }

        public bool Porownaj(IZrodlo zrodlo)
        {
            // The data object is compared ignoring case and outer spaces, but the catalog must
            // match exactly. Name and language version are not compared, so "Tab " and "tab" under
            // the same server and catalog count as equal.
            return (zrodlo is ZrodloDanych) &&
                serwer.Porownaj(zrodlo.Serwer) &&
                obiektDanych.ToLower().Trim() == zrodlo.ObiektDanych.ToLower().Trim() &&
                katalog == ((ZrodloDanych)zrodlo).katalog;
        }

        public bool PorownajNazwaUniq(string nazwa)
        {
            // The argument is normalized the same way: "ABC " matches a source named "abc".
            return NazwaUniq == nazwa.ToLower().Trim();
        }

        public TypZrodla TypZrodla
        {
            get
            {
                // Any server that is not MsSQL, including the cube types, is reported as MsAccess.
                return (serwer is Serwery.SerwerDanychMsSQL) ?
                    TypZrodla.MsSQL :
                    TypZrodla.MsAccess;      
            }
        }

        WersjaJezykowaZrodlaFK _wersjaJezykowaZrodlaFK;
        public WersjaJezykowaZrodlaFK WersjaJezykowaZrodlaFK
        {
            get { return _wersjaJezykowaZrodlaFK; }
            set { _wersjaJezykowaZrodlaFK = value; }
        }

        public string ConnectionString
        {
            get
            {
                if (serwer is Serwery.SerwerDanychMsSQL)
                {
                    Serwery.SerwerDanychMsSQL s = (Serwery.SerwerDanychMsSQL)serwer;
                    // SQL and prompted authorization put the user and password into the string.
                    // Every other type uses Windows authentication: Adres "srv" with katalog
                    // "Baza" gives "Data Source=srv;Initial Catalog=Baza;Integrated
                    // Security=SSPI".
                    if (s.Autoryzacja.TypAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaSQL ||
                        s.Autoryzacja.TypAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaZPytaniem)
                        return string.Format("Data Source={0};Initial Catalog={1};Persist Security Info=True;User ID={2};password={3}",
                            s.Adres, katalog,
                            s.Autoryzacja.AutoryzacjaUzytkownikSQL, s.Autoryzacja.AutoryzacjaHasloSQL);
                    else
                        return string.Format("Data Source={0};Initial Catalog={1};Integrated Security=SSPI",
                            s.Adres, katalog);
                }
                else
                {
                    // Any non-MsSQL server is treated as Access here. The provider name comes from
                    // MenadzerProviderow and the file path from Lokalizacja.
                    Serwery.SerwerDanychMsAccess s = (Serwery.SerwerDanychMsAccess)serwer;

                    return string.Format("Provider={0};Data Source={1}", MenadzerProviderow.GetOLEDBProvider(), s.Lokalizacja);
                }
            }
        }
        public override string ToString()
        {
            // Shows the source name as entered, neither trimmed nor lowercased.
            return nazwaZrodla;
        }
    }
}
