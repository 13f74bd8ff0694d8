/*
 * Describes a data source backed by an OLAP cube server: a display name, a server that must be a
 * cube server, a catalog and a data object, plus a filter list and a language-version flag.
 * Instances are written to and read from XML through the Lib.Serializer document. On reading, the
 * server subtree is dispatched on its typSerwera attribute. Filters are skipped in both directions
 * when the node sits anywhere beneath a KonfiguracjaIxdavelArchitekt element. Comparison helpers
 * match sources by server, catalog and data object, or by a normalized name. Two instance methods
 * query an Analysis Services server for its catalogs and cubes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using Microsoft.AnalysisServices.AdomdClient;
using Lib.Serializer;

using MireMex.Model.Serwery;
using ISerwer = Serwery.ISerwer;
using MireMex.Managers;

namespace MireMex.Model.Zrodla {
    public class ZrodloKostek : IXmlSerializable, IZrodlo, IComparable, ICloneable {
        string nazwaZrodla;
        public string NazwaZrodla { get { return nazwaZrodla; } set { nazwaZrodla = value; } }
        /// <summary>
        /// Normalized key used by PorownajNazwaUniq: "  Sprzedaz " becomes "sprzedaz". A null name
        /// makes this throw.
        /// </summary>
        public string NazwaUniq { get { return nazwaZrodla.ToLower().Trim(); } }
        ISerwer serwer;
        public ISerwer Serwer {
            // Values that are not ISerwerKostek are silently ignored and the previous server is
            // kept; Deserialize attaches the parsed server through this setter.
            set { if (value is ISerwerKostek) serwer = (ISerwerKostek)value; }
            get { return serwer; }
        }
        /// <summary>
        /// The constructor stores any ISerwer unchecked, so this cast throws InvalidCastException
        /// if a server that is not a cube server was passed in.
        /// </summary>
        public ISerwerKostek SerwerKostek { get { return (ISerwerKostek)serwer; } }
        string obiektDanych;
        public string ObiektDanych { get { return obiektDanych; } }
        string katalog;
        public string Katalog { get { return katalog; } }
        public IZrodlo Klonuj() {
            // The server is duplicated through its own Klonuj, but the filters and the language
            // version are not carried over to the copy.
            return new ZrodloKostek(nazwaZrodla, serwer.Klonuj(), katalog, obiektDanych);
        }
        public List<Filtr> Filtry { get { return filtry; } }
        /// <summary>
        /// Public field exposed alongside the Filtry property; both refer to the same list, which
        /// the constructor replaces with a fresh empty one.
        /// </summary>
        public List<Filtr> filtry = new List<Filtr>();

        public ZrodloKostek(string _nazwaZrodla, ISerwer _serwer, string _katalog, string _obiektDanych) {
            nazwaZrodla = _nazwaZrodla;
            serwer = _serwer;
            katalog = _katalog;
            obiektDanych = _obiektDanych;
            filtry = new List<Filtr>();
        }

        //#####################################################################################
        //serializacja i deserializacja /////////////////////////////////////////////////////
        public void Serialize(XmlSerializer doc, XmlNode node) {
            // The attribute holds the full runtime type name, e.g.
            // MireMex.Model.Zrodla.ZrodloKostek.
            doc.CreateAttribute(node, "typZrodla", GetType().ToString());
            doc.CreateNode(node, "nazwaZrodla", nazwaZrodla);
            // Deserialize later reads a typSerwera attribute from this serwer child to choose the
            // server class.
            doc.CreateNode(node, "serwer", serwer);
            doc.CreateNode(node, "katalog", katalog);
            doc.CreateNode(node, "obiektDanych", obiektDanych);
            doc.CreateNode(node, "wersjaJezykowaZrodlaFK", _wersjaJezykowaZrodlaFK);

            // mamy konfigurację Xelfina Architekta - nie serializujemy filtrów
            bool konfiguracja = false;
            // Walks up through all ancestors, so a source nested anywhere under a
            // KonfiguracjaIxdavelArchitekt element is saved without filters.
            for (XmlNode nd = node; nd != null; nd = nd.ParentNode)
                if (nd.Name == "KonfiguracjaIxdavelArchitekt") {
                    konfiguracja = true;
                    break;
                }
            if (!konfiguracja)
                doc.CreateNode(node, "filtry", filtry);
        }
        public static ZrodloKostek Deserialize(object parentObject, XmlSerializer doc, XmlNode node) {
            // A node with no children is treated as absent and yields null rather than an empty
            // source.
            if (doc == null || node == null || node.ChildNodes.Count == 0)
                return null;
            
            // wersja języka w Xelfinie Architekta FK
            WersjaJezykowaZrodlaFK _wersja = (WersjaJezykowaZrodlaFK)Enum.Parse(typeof(WersjaJezykowaZrodlaFK), doc.GetAsString(node, "wersjaJezykowaZrodlaFK", WersjaJezykowaZrodlaFK.Nieokreslona.ToString()));
            // Enum.Parse accepts numeric text, so a stored "-2147483648" reaches this check and
            // becomes Nieokreslona.
            if (_wersja == (WersjaJezykowaZrodlaFK)int.MinValue)
                _wersja = WersjaJezykowaZrodlaFK.Nieokreslona;

            // tworzenie źródła kostki
            ZrodloKostek zrodlo = new ZrodloKostek(doc.GetAsString(node, "nazwaZrodla"),null,doc.GetAsString(node, "katalog"),doc.GetAsString(node, "obiektDanych")) { WersjaJezykowaZrodlaFK = _wersja };

            XmlNode nodeServer = doc.GetChild(node, "serwer");
            // Each server class is matched under three namespace spellings of the same class name;
            // an unrecognized name leaves the server null.
            switch (nodeServer.Attributes["typSerwera"].Value) {
                case "MireMex.Model.SerwerKostekAnalysisServices":
                case "MireMex.Model.Serwery.SerwerKostekAnalysisServices":
                case "Serwery.SerwerKostekAnalysisServices":
                    zrodlo.Serwer = SerwerKostekAnalysisServices.Deserialize(zrodlo, doc, nodeServer);
                    break;
                case "MireMex.Model.SerwerKostekLocalCube":
                case "MireMex.Model.Serwery.SerwerKostekLocalCube":
                case "Serwery.SerwerKostekLocalCube":
                    zrodlo.Serwer = SerwerKostekLocalCube.Deserialize(zrodlo, doc, nodeServer);
                    break;
            }

            // mamy konfigurację Xelfinav Architekta - nie deserializujemy filtrów
            bool konfiguracja = false;
            // Same ancestor walk as in Serialize, so filters are read back exactly where they were
            // written.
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
                            // Each filter is parsed on its own; a failure is logged and the loop
                            // moves on, so one bad filter loses neither the others nor the source.
                            Filtr filtr = Filtr.Deserialize(zrodlo, doc, nodeFiltr);
                            // The filter joins this source only if the global filter manager
                            // accepts it; a rejected one is dropped without a log entry.
                            if (MenadzerFiltrow.Instancja.DodajFiltr(filtr)) {
                                zrodlo.Filtry.Add(filtr);
                            }
                        }
                        catch (Exception e) {
                            Lib.Log.Add(typeof(ZrodloKostek), Lib.LogObjects.Kategoria.Error, "Nie udało się wczytać filtru dla źródła kostek", e);
                        }
                    }
                }
            }

            return zrodlo;
        }

        /// <summary>
        /// Copies state only from another ZrodloKostek; any other source type is ignored. The
        /// server is updated in place through its own Aktualizuj rather than replaced, and the
        /// filters are left untouched.
        /// </summary>
        public void Aktualizuj(IZrodlo zrodlo) {
            if (zrodlo is ZrodloKostek) {
                serwer.Aktualizuj(zrodlo.Serwer);
                obiektDanych = zrodlo.ObiektDanych; 
                katalog = ((ZrodloKostek)zrodlo).Katalog;
                nazwaZrodla = zrodlo.NazwaZrodla;
                _wersjaJezykowaZrodlaFK = zrodlo.WersjaJezykowaZrodlaFK;
            }
        }
        public bool Porownaj(IZrodlo zrodlo) {
            // Ignores the display name and the language version. Two sources match when their
            // servers compare equal and the data object and catalog agree after lowercasing and
            // trimming, e.g. "Sales " equals "sales".
            return (zrodlo is ZrodloKostek) && serwer.Porownaj(zrodlo.Serwer) && obiektDanych.ToLower().Trim() == zrodlo.ObiektDanych.ToLower().Trim() && katalog.ToLower().Trim() == ((ZrodloKostek)zrodlo).Katalog.ToLower().Trim();
        }
        public bool PorownajNazwaUniq(string nazwa) {
            return NazwaUniq == nazwa.ToLower().Trim();
        }

        public TypZrodla TypZrodla { 
            get {
                // Any server that is not SerwerKostekAnalysisServices, including null, is reported
                // as LocalCube.
                return serwer is SerwerKostekAnalysisServices ? TypZrodla.AnalysisServices : TypZrodla.LocalCube;
            } 
        }

        WersjaJezykowaZrodlaFK _wersjaJezykowaZrodlaFK;
        public WersjaJezykowaZrodlaFK WersjaJezykowaZrodlaFK { get { return _wersjaJezykowaZrodlaFK; } set { _wersjaJezykowaZrodlaFK = value; } }

        public string ConnectionString {
            get {
                // Builds the connection string for the catalog; a server that is not Analysis
                // Services is cast to SerwerKostekLocalCube, so any other type throws
                // InvalidCastException.
                return serwer is SerwerKostekAnalysisServices ? ((SerwerKostekAnalysisServices)serwer).CreateConnectionString(katalog) : ((SerwerKostekLocalCube)serwer).CreateConnectionString(katalog);
            }
        }

        public object Clone() {
            // Unlike Klonuj, this copy shares the same server instance and starts with an empty
            // filter list and the default language version.
            return new ZrodloKostek(nazwaZrodla,serwer,katalog,obiektDanych);
        }

        /// <summary>
        /// Pobiera listę hurtowni z przekazanego serwera kostek OLAP.
        /// </summary>
        /// <param name="serwer">Serwer kostek OLAP.</param>
        /// <returns>Lista nazw hurtowni.</returns>
        public List<string> PobierzListeHurtowni(ISerwerKostek serwer) {
            // The list stays empty for any server that is not Analysis Services, so callers get an
            // empty list rather than null in that case.
            List<string> listaHurtowni = new List<string>();

            if (serwer is SerwerKostekAnalysisServices) {
                serwer.Polacz();
                // Null, not an empty list, signals that the connection could not be made.
                if (!serwer.Polaczony())
                    return null;

                AdomdRestrictionCollection catalogRestrictions = new AdomdRestrictionCollection();

                // An empty restriction collection asks for every catalog visible on the server.
                DataSet catalogSchema = serwer.Connection.GetSchemaDataSet("DBSCHEMA_CATALOGS", catalogRestrictions);
                DataTable catalogSchemaTable = null;
                if (catalogSchema != null && catalogSchema.Tables.Count > 0)
                    catalogSchemaTable = catalogSchema.Tables[0];
                if (catalogSchemaTable != null) {
                    foreach (DataRow catalogRow in catalogSchemaTable.Rows) {
                        // Column 0 of the DBSCHEMA_CATALOGS rowset is CATALOG_NAME; rows without
                        // columns are skipped, and a name that appears more than once is kept
                        // once.
                        if (catalogRow.ItemArray.Length <= 0)
                            continue;
                        string nazwa = catalogRow[0].ToString();
                        if (!listaHurtowni.Contains(nazwa))
                            listaHurtowni.Add(nazwa);
                    }
                }

                serwer.Rozlacz();
            }

            return listaHurtowni;
        }

        /// <summary>
        /// Pobiera listę kostek z przekazanego serwera kostek OLAP - z przekazanej hurtowni.
        /// </summary>
        /// <param name="serwer">Serwer kostek OLAP.</param>
        /// <returns>Lista obiektów nazw kostek.</returns>
        public List<string> PobierzListeKostek(ISerwerKostek serwer, string nazwaHurtowni) {
            List<string> listaKostek = new List<string>();

            if (serwer is SerwerKostekAnalysisServices) {
                serwer.Polacz(nazwaHurtowni, true);
                if (!serwer.Polaczony())
                    return null;

                AdomdRestrictionCollection cubeRestrictions = new AdomdRestrictionCollection();
                // Limits the MDSCHEMA_CUBES rowset to the cubes of the given catalog.
                cubeRestrictions.Add(new AdomdRestriction("CATALOG_NAME", nazwaHurtowni));

                DataSet cubeSchema = serwer.Connection.GetSchemaDataSet("MDSCHEMA_CUBES", cubeRestrictions);
                DataTable cubeSchemaTable = null;
                if (cubeSchema != null && cubeSchema.Tables.Count > 0)
                    cubeSchemaTable = cubeSchema.Tables[0];
                if (cubeSchemaTable != null) {
                    foreach (DataRow cubeRow in cubeSchemaTable.Rows) {
                        // Index 2 of MDSCHEMA_CUBES is CUBE_NAME; rows with fewer than four
                        // columns are skipped, and a repeated name is added once.
                        if (cubeRow.ItemArray.Length < 4)
                            continue;
                        string nazwa = cubeRow[2].ToString();
                        if (!listaKostek.Contains(nazwa))
                            listaKostek.Add(nazwa);
                    }
                }

                serwer.Rozlacz();
            }

            // Same contract as PobierzListeHurtowni: an empty list for servers that are not
            // Analysis Services, null when connecting fails.
            return listaKostek;
        }

        public override string ToString() {
            return nazwaZrodla;
        }

        public int CompareTo(object obj) {
            IZrodlo pf = (IZrodlo)obj;
            // Orders sources by display name using culture-sensitive string comparison; obj must
            // be an IZrodlo, or the cast throws.
            return nazwaZrodla.CompareTo(pf.NazwaZrodla);
        }

        /// <summary>
        /// Works for both source kinds that carry a Filtry list; any other IZrodlo is left
        /// unchanged, and no duplicate check is made.
        /// </summary>
        public static void DodajFiltr(IZrodlo zrodlo, Filtr filtr) {
            if (zrodlo is ZrodloKostek)
                ((ZrodloKostek)zrodlo).Filtry.Add(filtr);
            else if (zrodlo is ZrodloModel)
                ((ZrodloModel)zrodlo).Filtry.Add(filtr);
        }
        public static void UsunFiltr(IZrodlo zrodlo, Filtr filtr) {
            // Removes only when the filter is in the list; a missing filter or another source type
            // leaves everything as it was.
            if (zrodlo is ZrodloKostek && ((ZrodloKostek)zrodlo).Filtry.Contains(filtr))
                ((ZrodloKostek)zrodlo).Filtry.Remove(filtr);
            else if (zrodlo is ZrodloModel && ((ZrodloModel)zrodlo).Filtry.Contains(filtr))
                ((ZrodloModel)zrodlo).Filtry.Remove(filtr);
        }
    }
}
