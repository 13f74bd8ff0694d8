/*
 * Describes a data source built from a model: an identifier, a published flag, a relational data
 * server, an OLAP cube, and four SQL names for the cube-side and data-server-side catalog and data
 * object. It follows the same XML round trip as the cube source. The data-server subtree is
 * dispatched on typSerwera, the cube is read by KostkaOLAP, and filters are skipped under a
 * KonfiguracjaIxdavelArchitekt ancestor. After reading, any missing names are derived from the
 * source name, so XML lacking them still yields a usable source. The connection string comes from
 * the cube's server, while PobierzModel resolves the full model through MenadzerModelu.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Lib.Serializer;
using Microsoft.AnalysisServices.AdomdClient;

using MireMex.Model.Serwery;
using ISerwer = Serwery.ISerwer;
using MireMex.Managers;

namespace MireMex.Model.Zrodla {
    public class ZrodloModel : IXmlSerializable, IZrodlo, IComparable, ICloneable {
        #region Deklaracje
        int identyfikator;
        string nazwaZrodla;
        bool opublikowany;

        ISerwerDanych serwerDanych;
        KostkaOLAP kostkaOLAP;

        string obiektDanych;
        string katalog;
        string serwerDanych_ObiektDanych;
        string serwerDanych_Katalog;
        #endregion

        #region Właściwości
        public int Identyfikator { get { return identyfikator; } }
        public string NazwaZrodla { get { return nazwaZrodla; } set { nazwaZrodla = value; } }
        public string NazwaUniq { get { return nazwaZrodla.ToLower().Trim(); } }
        public bool Opublikowany { get { return opublikowany; } }
        public ISerwer Serwer { 
            // Only ISerwerDanych values are accepted; anything else, including null, leaves the
            // current data server in place.
            set { if (value is ISerwerDanych) serwerDanych = (ISerwerDanych) value; }
            get { return serwerDanych; }
        }
        public ISerwerDanych SerwerDanych { 
            get {
                return serwerDanych;
            }
            set {
                // Null is ignored, so the data server cannot be cleared through this property;
                // after Deserialize it stays null only when no server type matched.
                if (value != null)
                    serwerDanych = value;
            }
        }
        /// <summary>
        /// The cube server is not stored here but taken from the cube, and it is null when no cube
        /// is set.
        /// </summary>
        public ISerwerKostek SerwerKostek { get { return kostkaOLAP == null ? null : kostkaOLAP.SerwerKostek; } }
        public KostkaOLAP KostkaOLAP {
            get { return kostkaOLAP; }
            set { kostkaOLAP = value; }
        }
        public string ObiektDanych {
            get { return obiektDanych; }
        }
        public string Katalog {
            get { return katalog; }
        }
        public IZrodlo Klonuj() {
            // Clones both the data server and the cube through their Klonuj methods; filters and
            // the language version are not copied, and a null server or cube makes this throw.
            return new ZrodloModel(identyfikator, nazwaZrodla, opublikowany, SerwerDanych.Klonuj(), kostkaOLAP.Klonuj(), obiektDanych, katalog, serwerDanych_ObiektDanych, serwerDanych_Katalog);
        }
        public string SerwerDanych_ObiektDanych {
            get { return serwerDanych_ObiektDanych; }
        }
        public string SerwerDanych_Katalog {
            get { return serwerDanych_Katalog; }
        }

        #endregion

        public List<Filtr> Filtry { get { return filtry; } }
        /// <summary>
        /// The public field and Filtry refer to the same list; the field initializer gives every
        /// constructor, including the parameterless one, an empty list.
        /// </summary>
        public List<Filtr> filtry = new List<Filtr>();

        public ZrodloModel(int _identyfikator, string _nazwaZrodla, bool _opublikowany, ISerwerDanych _serwerDanych, KostkaOLAP _kostkaOLAP, string _obiektDanych, string _katalog, string _serwerDanych_ObiektDanych, string _serwerDanych_Katalog) {
            identyfikator = _identyfikator;
            nazwaZrodla = _nazwaZrodla;
            opublikowany = _opublikowany;
            serwerDanych = _serwerDanych;
            kostkaOLAP = _kostkaOLAP;
            obiektDanych = _obiektDanych;
            katalog = _katalog;
            serwerDanych_ObiektDanych = _serwerDanych_ObiektDanych;
            serwerDanych_Katalog = _serwerDanych_Katalog;
        }
        /// <summary>
        /// The cube-side catalog and data object both take model.NazwaSQL, the data-server catalog
        /// takes model.NazwaSQLBazy, and the data-server data object is always "_dane".
        /// </summary>
        public ZrodloModel(Model model, string _nazwaZrodla)
            : this(model.Identyfikator,
                   _nazwaZrodla, 
                   model.Opublikowany,
                   model.SerwerDanych,
                   model.KostkaOLAP,
                   model.NazwaSQL,
                   model.NazwaSQL,
                   "_dane",
                   model.NazwaSQLBazy)
        {
 
        }

        /// <summary>
        /// Leaves every field at its default; only filtry is set, by its field initializer.
        /// </summary>
        public ZrodloModel() {
        }

        public override string ToString() {
            return nazwaZrodla;
        }

        public int CompareTo(object obj) {
            IZrodlo pf = (IZrodlo)obj;
            // Sorts by display name with culture-sensitive comparison; obj must be an IZrodlo.
            return nazwaZrodla.CompareTo(pf.NazwaZrodla);
        }

        public Model PobierzModel() {
            // Looks up the model by this source's data server and identifier through the shared
            // MenadzerModelu instance.
            return MenadzerModelu.Instance.PobierzModel(serwerDanych, identyfikator);
        }

        #region IXmlSerializable Members
        /// <summary>
        /// Takes over only the display name and the language version, from any IZrodlo; the
        /// identifier, servers, cube and SQL names keep their current values.
        /// </summary>
        public void Aktualizuj(IZrodlo zrodlo) {
            nazwaZrodla = zrodlo.NazwaZrodla;
            _wersjaJezykowaZrodlaFK = zrodlo.WersjaJezykowaZrodlaFK;
        }
        /// <summary>
        /// Unlike the cube source, the name is part of equality and is compared exactly, with case
        /// and whitespace included; the remaining check is delegated to the data servers.
        /// </summary>
        public bool Porownaj(IZrodlo zrodlo) {
            if (!(zrodlo is ZrodloModel))
                return false;
            ZrodloModel zModel = (ZrodloModel)zrodlo;
            if (zrodlo.NazwaZrodla != nazwaZrodla)
                return false;
            // Called on the other source's data server with this one as argument, so that server
            // must not be null.
            return zModel.SerwerDanych.Porownaj(serwerDanych);
        }
        public bool PorownajNazwaUniq(string nazwa) {
            return NazwaUniq == nazwa.ToLower().Trim();
        }

        public TypZrodla TypZrodla {
            get {
                return TypZrodla.Model;
            }
        }

        WersjaJezykowaZrodlaFK _wersjaJezykowaZrodlaFK;
        public WersjaJezykowaZrodlaFK WersjaJezykowaZrodlaFK { get { return _wersjaJezykowaZrodlaFK; } set { _wersjaJezykowaZrodlaFK = value; } }

        public string ConnectionString {
            get {
                // Uses the cube-side catalog and returns null when there is no cube. A cube server
                // that is not Analysis Services is cast to SerwerKostekLocalCube.
                if (kostkaOLAP != null)
                    return  kostkaOLAP.SerwerKostek is SerwerKostekAnalysisServices ? ((SerwerKostekAnalysisServices)kostkaOLAP.SerwerKostek).CreateConnectionString(katalog) : ((SerwerKostekLocalCube)kostkaOLAP.SerwerKostek).CreateConnectionString(katalog);
                else
                    return null;
            }
        }


        public object Clone() {
            // Shares the data server instance but builds a fresh KostkaOLAP from the same cube
            // server and processing type; filters start empty, the language version starts at its
            // default, and a null cube makes this throw.
            return new ZrodloModel(identyfikator, nazwaZrodla, opublikowany, serwerDanych, new KostkaOLAP(kostkaOLAP.SerwerKostek, kostkaOLAP.TypProcesowaniaKostki), obiektDanych, katalog, serwerDanych_ObiektDanych, serwerDanych_Katalog);
        }

        /// <summary>
        /// An explicit interface implementation, so it can be called only through an
        /// IXmlSerializable reference.
        /// </summary>
        void IXmlSerializable.Serialize(XmlSerializer doc, XmlNode node) {
            doc.CreateAttribute(node, "typZrodla", GetType().ToString());
            doc.CreateNode(node, "identyfikator", identyfikator);
            doc.CreateNode(node, "nazwaZrodla", nazwaZrodla);
            doc.CreateNode(node, "opublikowany", opublikowany);
            doc.CreateNode(node, "serwerDanych", serwerDanych);
            doc.CreateNode(node, "kostkaOLAP", kostkaOLAP);
            doc.CreateNode(node, "obiektDanych", obiektDanych);
            doc.CreateNode(node, "katalog", katalog);
            doc.CreateNode(node, "serwerDanych_ObiektDanych", serwerDanych_ObiektDanych);
            doc.CreateNode(node, "serwerDanych_Katalog", serwerDanych_Katalog);
            doc.CreateNode(node, "wersjaJezykowaZrodlaFK", _wersjaJezykowaZrodlaFK);

            // mamy konfigurację Xelfinav Architekta - nie serializujemy filtrów
            bool konfiguracja = false;
            for (XmlNode nd = node; nd != null; nd = nd.ParentNode)
                if (nd.Name == "KonfiguracjaIxdavelArchitekt") {
                    konfiguracja = true;
                    break;
                }
            if (!konfiguracja)
                doc.CreateNode(node, "filtry", filtry);
        }
        public static ZrodloModel Deserialize(object parentObject, XmlSerializer doc, XmlNode node) {
            // Returns null only for a missing document or node; an element without children still
            // produces a source.
            if (doc == null || node == null)
                return null;
           
            // wersja języka w Xelfinie Architekta FK
            WersjaJezykowaZrodlaFK _wersja = (WersjaJezykowaZrodlaFK)Enum.Parse(typeof(WersjaJezykowaZrodlaFK), doc.GetAsString(node, "wersjaJezykowaZrodlaFK", WersjaJezykowaZrodlaFK.Nieokreslona.ToString()));
            if (_wersja == (WersjaJezykowaZrodlaFK)int.MinValue)
                _wersja = WersjaJezykowaZrodlaFK.Nieokreslona;

            // tworzenie źródła modelu
            ZrodloModel zrodlo = new ZrodloModel(doc.GetAsInt(node, "identyfikator"), doc.GetAsString(node, "nazwaZrodla"), doc.GetAsBool(node, "opublikowany"), null, null, doc.GetAsString(node, "obiektDanych"), doc.GetAsString(node, "katalog"), doc.GetAsString(node, "serwerDanych_ObiektDanych"), doc.GetAsString(node, "serwerDanych_Katalog")) { WersjaJezykowaZrodlaFK = _wersja };

            XmlNode nodeDB = doc.GetChild(node, "serwerDanych");
            // Accepts three namespace spellings of each data-server class; an unknown type leaves
            // the data server null.
            switch (nodeDB.Attributes["typSerwera"].Value) {
                case "MireMex.Model.SerwerDanychMsSQL":
                case "MireMex.Model.Serwery.SerwerDanychMsSQL":
                case "Serwery.SerwerDanychMsSQL":
                    zrodlo.SerwerDanych = SerwerDanychMsSQL.Deserialize(zrodlo, doc, nodeDB);
                    break;
                case "MireMex.Model.SerwerDanychMsAccess":
                case "MireMex.Model.Serwery.SerwerDanychMsAccess":
                case "Serwery.SerwerDanychMsAccess":
                    zrodlo.SerwerDanych = SerwerDanychMsAccess.Deserialize(zrodlo, doc, nodeDB);
                    break;
            }

            // The cube is read from its own child and stored through the plain setter, so a null
            // result is kept.
            zrodlo.KostkaOLAP = KostkaOLAP.Deserialize(zrodlo, doc, doc.GetChild(node, "kostkaOLAP"));

            // mamy konfigurację Xelfinav Architekta - nie deserializujemy filtrów
            bool konfiguracja = false;
            for (XmlNode nd = node; nd != null; nd = nd.ParentNode)
                if (nd.Name == "KonfiguracjaIxdavelArchitekt") {
                    konfiguracja = true;
                    break;
                }

            // deserializacja filtrów
            if (!konfiguracja) {
                XmlNode nodeFiltry = doc.GetChild(node, "filtry");
                if (nodeFiltry != null) {
                    foreach (XmlNode nodeFiltr in nodeFiltry.ChildNodes) {
                        try {
                            Filtr filtr = Filtr.Deserialize(zrodlo, doc, nodeFiltr);
                            // Filters are kept only when the global filter manager accepts them; a
                            // parsing error is logged for that filter alone and the loop
                            // continues.
                            if (MenadzerFiltrow.Instancja.DodajFiltr(filtr)) {
                                zrodlo.Filtry.Add(filtr);
                            }
                        }
                        catch (Exception e) {
                            Lib.Log.Add(typeof(ZrodloModel), Lib.LogObjects.Kategoria.Error, "Nie udało się wczytać filtru dla źródła model", e);
                        }
                    }
                }
            }

            // dla kompatybilności wstecznej
            if (zrodlo.katalog == null || zrodlo.katalog.Trim() == "")
                zrodlo.katalog = Model.KonwertujNaNazweSQL(zrodlo.nazwaZrodla);
            // Blank or missing names are derived from the source name. With X =
            // Model.KonwertujNaNazweSQL(nazwaZrodla), the catalog and the data object become X,
            // the data-server catalog becomes "_sz_" + X, and the data-server data object becomes
            // "_dane". Each field is filled only if it is empty after trimming.
            if (zrodlo.obiektDanych == null || zrodlo.obiektDanych.Trim() == "")
                zrodlo.obiektDanych = Model.KonwertujNaNazweSQL(zrodlo.nazwaZrodla);
            if (zrodlo.serwerDanych_Katalog == null || zrodlo.serwerDanych_Katalog.Trim() == "")
                zrodlo.serwerDanych_Katalog = "_sz_" + Model.KonwertujNaNazweSQL(zrodlo.nazwaZrodla);
            if (zrodlo.serwerDanych_ObiektDanych == null || zrodlo.serwerDanych_ObiektDanych.Trim() == "")
                zrodlo.serwerDanych_ObiektDanych = "_dane";

            return zrodlo;
        }
        #endregion
    }
}
