using System;
using System.Collections.Generic;
using Lib;
using LogObjects = Lib.LogObjects;
using Lib.Serializer;
using System.Xml;
#pragma warning disable 219

namespace MireMex.Managers
{
    /// <summary>
    /// Singleton reached through Instance. It holds the local servers, sources, publishing modes,
    /// publication settings, dates and import projects read from Configuration.xml in the user data
    /// folder. It also keeps a cache of per-workbook source lookups, which is never saved.
    /// </summary>
    public class MenadzerKonfiguracji : MultilangClass
    {
        #region Zmienne lokalne
        //
        // Singleton
        //
        private static MenadzerKonfiguracji instance;
        private bool initializing = false;

        /// <summary>
        /// Określa, czy zostaje wykonywane odczytywanie konfiguracji po załadowaniu menadżera
        /// </summary>
        public bool Initializing
        {
            get { return initializing; }
        }

        //
        // Dodatkowe stałe programu
        //
        private ConstsClass consts = new ConstsClass();
        public ConstsClass Consts
        {
            get { return consts; }
            set { consts = value; }
        }

        //
        // Lista lokalnie określonych źródeł, serwerów oraz listy trybów publikacji
        //
        private SortedDictionary<string, MireMex.Model.Zrodla.IZrodlo> listaZrodel = new SortedDictionary<string, MireMex.Model.Zrodla.IZrodlo>();
        /// <summary>
        /// The same dictionary that PobierzListeLokalnychZrodel returns. The setter replaces it for
        /// all later lookups and saves.
        /// </summary>
        public SortedDictionary<string, MireMex.Model.Zrodla.IZrodlo> ListaZrodel2
        {
            get { return listaZrodel; }
            set { listaZrodel = value; }
        }

        private SortedDictionary<string, MireMex.Model.Serwery.ISerwerDanych> listaSerwerowDanych = new SortedDictionary<string, MireMex.Model.Serwery.ISerwerDanych>();
        public SortedDictionary<string, MireMex.Model.Serwery.ISerwerDanych> ListaSerwerowDanych
        {
            get { return listaSerwerowDanych; }
            set { listaSerwerowDanych = value; }
        }

        private SortedDictionary<string, MireMex.Model.Serwery.ISerwerKostek> listaSerwerowKostek = new SortedDictionary<string, MireMex.Model.Serwery.ISerwerKostek>();
        public SortedDictionary<string, MireMex.Model.Serwery.ISerwerKostek> ListaSerwerowKostek
        {
            get { return listaSerwerowKostek; }
            set { listaSerwerowKostek = value; }
        }

        private Dictionary<MireMex.Model.Zrodla.IZrodlo, string[]> cachedIZrodloAuthorization = new Dictionary<MireMex.Model.Zrodla.IZrodlo, string[]>();
        public Dictionary<MireMex.Model.Zrodla.IZrodlo, string[]> CachedIZrodloAuthorization
        {
            get { return cachedIZrodloAuthorization; }
            set { cachedIZrodloAuthorization = value; }
        }

        private Dictionary<string, MireMex.Model.Publikacja.TrybPublikacji> listaTrybowPublikacji = new Dictionary<string, MireMex.Model.Publikacja.TrybPublikacji>();
        public Dictionary<string, MireMex.Model.Publikacja.TrybPublikacji> ListaTrybowPublikacji
        {
            get { return listaTrybowPublikacji; }
            set { listaTrybowPublikacji = value; }
        }

        private Dictionary<string, string> ustawieniaPublikacji = new Dictionary<string, string>();
        public Dictionary<string, string> UstawieniaPublikacji
        {
            get { return ustawieniaPublikacji; }
            set { ustawieniaPublikacji = value; }
        }

        //
        // Lista dat
        //
        private List<DataFormularza> listaDat = new List<DataFormularza>();
        /// <summary>
        /// There is no setter, but the list itself is mutable and is what ZapiszZmiany writes. When
        /// DatySortuj is set, it is sorted in place on save.
        /// </summary>
        public List<DataFormularza> ListaDat
        {
            get { return listaDat; }
        }

        //
        // Inne
        //
        private bool datyNaOstatnieDniMiesiecy;
        public bool DatyNaOstatnieDniMiesiecy
        {
            get { return datyNaOstatnieDniMiesiecy; }
            set { datyNaOstatnieDniMiesiecy = value; }
        }
        private bool datySortuj;
        public bool DatySortuj
        {
            get { return datySortuj; }
            set { datySortuj = value; }
        }
        //
        // Konfiguracja metody weryfikacji
        //
        private WebServiceConfig webServiceConfig = new WebServiceConfig();
        public WebServiceConfig WebServiceConfig
        {
            get { return webServiceConfig; }
        }

        //
        // Lista sparametryzowanych importów zdefiniowanych w projekcie
        //
        List<MireMex.Model.AsystentImportu.ProjektImportu.ImportFK> listaImportowFK = new List<MireMex.Model.AsystentImportu.ProjektImportu.ImportFK>();
        public List<MireMex.Model.AsystentImportu.ProjektImportu.ImportFK> ListaImportowFK
        {
            get { return listaImportowFK; }
        }

        /// <summary>
        /// Cache przechowujący źródła skoroszytu
        /// </summary>
        Dictionary<object, Dictionary<string, MireMex.Model.Zrodla.IZrodlo>> cacheZrodel = new Dictionary<object, Dictionary<string, MireMex.Model.Zrodla.IZrodlo>>();
        #endregion

        #region Tworzenie instancji singletona
        /// <summary>
        /// Glówny konstruktor klasy
        /// </summary>
        private MenadzerKonfiguracji()
        {
            // The flag is true only while OdczytajKonfiguracje runs. The static instance field is
            // assigned only after this constructor returns, so any code reached from
            // OdczytajKonfiguracje that uses Instance would start another construction.
            initializing = true;
            OdczytajKonfiguracje();
            initializing = false;
        }

        /// <summary>
        /// Inicjalizuje klase przy pierwszym uzyciu lub po wywolaniu metody Refresh
        /// </summary>
        public static void Init()
        {
            // Creates the instance only once. Later calls keep the existing one, together with its
            // workbook cache.
            if (instance == null)
                Refresh();
        }

        /// <summary>
        /// Wymusza ponowne zainicjalizowanie klasy
        /// </summary>
        public static void Refresh()
        {
            // A new instance rereads the file and starts with an empty workbook cache. Unsaved
            // changes in the old instance are lost, and callers still holding the old object keep
            // seeing its lists.
            instance = new MenadzerKonfiguracji();
        }

        /// <summary>
        /// Zwraca informacje czy klasa zostala zainicjalizowana
        /// </summary>
        public static MenadzerKonfiguracji Instance
        {
            // Every access goes through Init, so the first use of Instance reads the configuration
            // file.
            get
            {
                Init();
                return instance;
            }
        }
        #endregion

        #region Obsluga konfiguracji i saldoenu
        /// <summary>
        /// Odczytuje konfiguracje ze lokalnego pliku lub serwera
        /// </summary>
        private void OdczytajKonfiguracje()
        {
            // Runs from the constructor and adds to whatever the lists already hold. When there is
            // no Configuration.xml, it sets up first-run defaults and returns: German for a German
            // installed UI culture and Polish for any other, paths from UtworzSciezki, and five
            // publishing modes.
            Lib.Serializer.XmlSerializer xmlDocument;
            try
            {
                //
                // Tworzenie katalogu jezeli nie istnieje
                //
                if (!System.IO.Directory.Exists(Sciezki.UserData + "Ixdavel\\"))
                {
                    // The folder is created before the first-run check, so that ZapiszZmiany,
                    // which does not create it, can later write the file.
                    System.IO.Directory.CreateDirectory(Sciezki.UserData + "Ixdavel\\");
                }

                //
                // W przypadku nie występowania pliku określającego konfigurację
                // użytkownika - jest to pierwsze uruchomienie komponentu, a co za
                // tym idzie buduje się jego bazowa konfiguracja.
                // 
                // W przypadku pozostawienia domyślnej konfiguracji w nowo
                // wgrywanym komponencie, należy usunąć całą zawartość pliku
                // 
                // C:\Documents and Settings\#user#\Dane aplikacji\Microsoft\Ixdavel\Configuration.xml
                //
                if (!System.IO.File.Exists(Sciezki.UserData + "Ixdavel\\Configuration.xml"))
                {
                    //
                    // Określenie jezyka
                    //
                    if (System.Globalization.CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToUpper() == "DE")
                        Lib.MenadzerJezykow.Instance.SetLang(Lib.MenadzerJezykow.Lang.de);
                    else
                        Lib.MenadzerJezykow.Instance.SetLang(Lib.MenadzerJezykow.Lang.pl);

                    //
                    // Wyszukanie predefiniowanych katalogow storage i import
                    //
                    consts.UtworzSciezki();

                    //
                    // Predefiniowanie trybow publikacji
                    //
                    if (listaTrybowPublikacji == null)
                        listaTrybowPublikacji = new Dictionary<string, MireMex.Model.Publikacja.TrybPublikacji>();
                    if (listaTrybowPublikacji.Count == 0)
                    {
                        // These keys are fixed identifiers, while each display name comes from
                        // Lang. On reload the keys are rebuilt from the names instead.
                        listaTrybowPublikacji.Add("analityk", new MireMex.Model.Publikacja.TrybPublikacji(Lang("TrybPublikacjiAnalityk"), false, false, false, false, false, false, true, MireMex.Model.Publikacja.ObszarPublikacji.Wszystko));
                        listaTrybowPublikacji.Add("menedżer", new MireMex.Model.Publikacja.TrybPublikacji(Lang("TrybPublikacjiMenedzer"), false, false, false, true, false, false, true, MireMex.Model.Publikacja.ObszarPublikacji.Wszystko));
                        listaTrybowPublikacji.Add("dyrektor", new MireMex.Model.Publikacja.TrybPublikacji(Lang("TrybPublikacjiDyrektor"), false, true, false, true, true, false, true, MireMex.Model.Publikacja.ObszarPublikacji.Wydruku));
                        listaTrybowPublikacji.Add("zarząd", new MireMex.Model.Publikacja.TrybPublikacji(Lang("TrybPublikacjiZarzad"), true, true, true, true, true, true, true, MireMex.Model.Publikacja.ObszarPublikacji.Wydruku));
                        listaTrybowPublikacji.Add("własny", new MireMex.Model.Publikacja.TrybPublikacji(Lang("TrybPublikacjiWlasny"), true, false, false, false, true, false, true, MireMex.Model.Publikacja.ObszarPublikacji.Wszystko));
                    }

                    // First run ends here. The file is not created until ZapiszZmiany is called,
                    // and the default date list built further down is skipped, so ListaDat starts
                    // empty.
                    return;
                }


                //
                // Jezeli konfiguracja istnieje, wtedy jest odczytywana  i przypisywana
                // do obiektu zagniezdzonego.
                //
                xmlDocument = new Lib.Serializer.XmlSerializer();
                xmlDocument.XmlResolver = null;
                try
                {
                    xmlDocument.Load(Lib.Sciezki.UserData + "Ixdavel\\Configuration.xml");
                }
                catch (Exception ex)
                {
                    Log.Add(GetType(), LogObjects.Kategoria.ObslugaWynatkow, "Wystąpił błąd podczas odczytywania konfiguracji", ex);
                    // A failed load is reported but does not end the method. The loop then reads
                    // whatever the document holds, and the default dates are still built when no
                    // dates were found.
                    Komunikaty.ShowError(Lang("NieUdaloSieOdczytanieKonfiguracji"), ex);
                }

                //
                // Odczytanie ustawien zaawansowanych
                //
                if (xmlDocument != null)
                {

                    #region Odczytanie konfiguracji
                    bool datyUdalo = false;
                    foreach (XmlNode depNode in xmlDocument.ChildNodes)
                    {
                        if (depNode.Name == "KonfiguracjaIxdavelArchitekt")
                            foreach (XmlNode node in depNode.ChildNodes)
                                switch (node.Name)
                                {
                                    case "ListaSerwerowDanych":
                                        foreach (XmlNode childNode in node.ChildNodes)
                                        {
                                            // Each entry must have exactly two children, key
                                            // followed by value. Anything else is skipped without
                                            // a message.
                                            if (childNode.ChildNodes.Count == 2 &&
                                                childNode.ChildNodes[0].Name == "key" &&
                                                childNode.ChildNodes[1].Name == "value")
                                            {
                                                XmlNode keyCh = childNode.ChildNodes[0];
                                                XmlNode valCh = childNode.ChildNodes[1];
                                                // Every value node must carry typSerwera; without it
                                                // the lookup throws and the outer catch stops the
                                                // whole read. Unknown type names are skipped. The
                                                // three spellings accept the same server type under
                                                // each namespace form it may have been saved with.
                                                switch (valCh.Attributes["typSerwera"].Value)
                                                {
                                                    case "MireMex.Model.SerwerDanychMsSQL":
                                                    case "MireMex.Model.Serwery.SerwerDanychMsSQL":
                                                    case "Serwery.SerwerDanychMsSQL":
                                                        MireMex.Model.Serwery.ISerwerDanych conn1 = MireMex.Model.Serwery.SerwerDanychMsSQL.Deserialize(null, xmlDocument, valCh);
                                                        // Server keys are rebuilt from NazwaSerwera in lower
                                                        // case, matching DodajLokalnySerwerDanych and the
                                                        // removal methods. When two entries share a name,
                                                        // the first one read is kept.
                                                        if (!listaSerwerowDanych.ContainsKey(conn1.NazwaSerwera.ToLower()))
                                                            listaSerwerowDanych.Add(conn1.NazwaSerwera.ToLower(), conn1);
                                                        break;
                                                    case "MireMex.Model.SerwerDanychMsAccess":
                                                    case "MireMex.Model.Serwery.SerwerDanychMsAccess":
                                                    case "Serwery.SerwerDanychMsAccess":
                                                        MireMex.Model.Serwery.ISerwerDanych conn2 = MireMex.Model.Serwery.SerwerDanychMsAccess.Deserialize(null, xmlDocument, valCh);
                                                        if (!listaSerwerowDanych.ContainsKey(conn2.NazwaSerwera.ToLower()))
                                                            listaSerwerowDanych.Add(conn2.NazwaSerwera.ToLower(), conn2);
                                                        break;
                                                }
                                            }
                                        }
                                        break;

                                    case "ListaSerwerowKostek":
                                        foreach (XmlNode childNode in node.ChildNodes)
                                        {
                                            if (childNode.ChildNodes.Count == 2 &&
                                                childNode.ChildNodes[0].Name == "key" &&
                                                childNode.ChildNodes[1].Name == "value")
                                            {
                                                XmlNode keyCh = childNode.ChildNodes[0];
                                                XmlNode valCh = childNode.ChildNodes[1];
                                                switch (valCh.Attributes["typSerwera"].Value)
                                                {
                                                    case "MireMex.Model.SerwerKostekAnalysisServices":
                                                    case "MireMex.Model.Serwery.SerwerKostekAnalysisServices":
                                                    case "Serwery.SerwerKostekAnalysisServices":
                                                        MireMex.Model.Serwery.ISerwerKostek conn1 = MireMex.Model.Serwery.SerwerKostekAnalysisServices.Deserialize(null, xmlDocument, valCh);
                                                        if (!listaSerwerowKostek.ContainsKey(conn1.NazwaSerwera.ToLower()))
                                                            listaSerwerowKostek.Add(conn1.NazwaSerwera.ToLower(), conn1);
                                                        break;
                                                    case "MireMex.Model.SerwerKostekLocalCube":
                                                    case "MireMex.Model.Serwery.SerwerKostekLocalCube":
                                                    case "Serwery.SerwerKostekLocalCube":
                                                        MireMex.Model.Serwery.ISerwerKostek conn2 = MireMex.Model.Serwery.SerwerKostekLocalCube.Deserialize(null, xmlDocument, valCh);
                                                        if (!listaSerwerowKostek.ContainsKey(conn2.NazwaSerwera.ToLower()))
                                                            listaSerwerowKostek.Add(conn2.NazwaSerwera.ToLower(), conn2);
                                                        break;
                                                }
                                            }
                                        }
                                        break;

                                    case "ListaZrodel":
                                        foreach (XmlNode childNode in node.ChildNodes)
                                        {
                                            if (childNode.ChildNodes.Count == 2 &&
                                                childNode.ChildNodes[0].Name == "key" &&
                                                childNode.ChildNodes[1].Name == "value")
                                            {
                                                XmlNode keyCh = childNode.ChildNodes[0];
                                                XmlNode valCh = childNode.ChildNodes[1];
                                                switch (valCh.Attributes["typZrodla"].Value)
                                                {
                                                    case "MireMex.Model.ZrodloDanych":
                                                    case "MireMex.Model.Zrodla.ZrodloDanych":
                                                        MireMex.Model.Zrodla.IZrodlo conn1 = MireMex.Model.Zrodla.ZrodloDanych.Deserialize(null, xmlDocument, valCh);
                                                        // Sources are keyed by NazwaUniq exactly as read,
                                                        // but PobierzLokalneZrodlo and
                                                        // PobierzZrodloSkoroszytu look names up lowercased
                                                        // and trimmed. An entry whose NazwaUniq has capitals
                                                        // or surrounding spaces is reachable only through
                                                        // the lookups that use PorownajNazwaUniq.
                                                        if (!listaZrodel.ContainsKey(conn1.NazwaUniq))
                                                            listaZrodel.Add(conn1.NazwaUniq, conn1);
                                                        break;
                                                    case "MireMex.Model.ZrodloKostek":
                                                    case "MireMex.Model.Zrodla.ZrodloKostek":
                                                        MireMex.Model.Zrodla.IZrodlo conn2 = MireMex.Model.Zrodla.ZrodloKostek.Deserialize(null, xmlDocument, valCh);
                                                        if (!listaZrodel.ContainsKey(conn2.NazwaUniq))
                                                            listaZrodel.Add(conn2.NazwaUniq, conn2);
                                                        break;
                                                    case "MireMex.Model.ZrodloModel":
                                                    case "MireMex.Model.Zrodla.ZrodloModel":
                                                        MireMex.Model.Zrodla.IZrodlo conn3 = MireMex.Model.Zrodla.ZrodloModel.Deserialize(null, xmlDocument, valCh);
                                                        if (!listaZrodel.ContainsKey(conn3.NazwaUniq))
                                                            listaZrodel.Add(conn3.NazwaUniq, conn3);
                                                        break;
                                                }
                                            }
                                        }
                                        break;

                                    case "ListaTrybowPublikacji":
                                        foreach (XmlNode childNode in node.ChildNodes)
                                        {
                                            if (childNode.ChildNodes.Count == 2 &&
                                                childNode.ChildNodes[0].Name == "key" &&
                                                childNode.ChildNodes[1].Name == "value")
                                            {
                                                XmlNode keyCh = childNode.ChildNodes[0];
                                                XmlNode valCh = childNode.ChildNodes[1];

                                                MireMex.Model.Publikacja.TrybPublikacji conn1 = MireMex.Model.Publikacja.TrybPublikacji.Deserialize(xmlDocument, valCh);
                                                // The key is rebuilt from Nazwa in lower case
                                                // instead of being read from the key node. The fixed
                                                // keys given to the defaults on first run survive a
                                                // save and reload only if Nazwa lowercases to them.
                                                if (!listaTrybowPublikacji.ContainsKey(conn1.Nazwa.ToLower()))
                                                    listaTrybowPublikacji.Add(conn1.Nazwa.ToLower(), conn1);
                                            }
                                        }
                                        break;

                                    case "UstawieniaPublikacji":
                                        foreach (XmlNode childNode in node.ChildNodes)
                                        {
                                            if (childNode.ChildNodes.Count == 2 &&
                                                childNode.ChildNodes[0].Name == "key" &&
                                                childNode.ChildNodes[1].Name == "value")
                                            {
                                                XmlNode keyCh = childNode.ChildNodes[0];
                                                XmlNode valCh = childNode.ChildNodes[1];
                                                // The {userdocs} placeholder is expanded once, at
                                                // load. The dictionary then holds the full path, and
                                                // nothing in this class puts the placeholder back
                                                // before ZapiszZmiany writes the values out.
                                                if (!ustawieniaPublikacji.ContainsKey(keyCh.InnerText))
                                                    ustawieniaPublikacji.Add(keyCh.InnerText, valCh.InnerText.Replace("{userdocs}", Lib.Sciezki.UserData));
                                            }
                                        }
                                        break;

                                    case "Consts":
                                        // The whole Consts object is replaced by the one read from
                                        // the file. UtworzSciezki runs only on first run, so
                                        // afterwards the paths come from here.
                                        consts = ConstsClass.Deserialize(null, xmlDocument, node);
                                        break;

                                    case "Dates":
                                        // datyUdalo counts child nodes, not dates read
                                        // successfully. A Dates element whose children all fail to
                                        // deserialize leaves ListaDat empty and also suppresses
                                        // the default list.
                                        datyUdalo = node.ChildNodes.Count > 0;
                                        // Both attributes are required. A missing one throws, and
                                        // the outer catch then ends the read, leaving later
                                        // sections unread. Only the exact text "yes" turns a flag
                                        // on, which matches what ZapiszZmiany writes.
                                        datySortuj = node.Attributes["sortDatesAutomatically"].Value == "yes";
                                        datyNaOstatnieDniMiesiecy = node.Attributes["lastMonthDaysOnly"].Value == "yes";

                                        // Dates are replaced, not merged. A date that fails to
                                        // deserialize is dropped silently.
                                        listaDat.Clear();
                                        foreach (XmlNode childNode in node.ChildNodes)
                                        {
                                            try
                                            {
                                                listaDat.Add(DataFormularza.Deserialize(childNode));
                                            }
                                            catch { }
                                        }

                                        break;

                                    case "WebService":
                                        // Deserialize is called on the current object, and its
                                        // result replaces the field.
                                        webServiceConfig = this.WebServiceConfig.Deserialize(node);
                                        break;

                                    case "ListaImportowFK":
                                        // Import projects are replaced, not merged. An entry that
                                        // fails to deserialize is dropped silently.
                                        listaImportowFK.Clear();
                                        foreach (XmlNode childNode in node.ChildNodes)
                                        {
                                            try
                                            {
                                                listaImportowFK.Add(MireMex.Model.AsystentImportu.ProjektImportu.ImportFK.Deserialize(null, xmlDocument, childNode));
                                            }
                                            catch { }
                                        }
                                        break;
                                }
                    }
                    // Runs whenever no Dates element with children was read, including after a
                    // failed load.
                    if (!datyUdalo)
                    {
                        // The default is 24 consecutive month starts, from 1 January of the
                        // current year through 1 December of the following year.
                        DateTime poczatek = new DateTime(DateTime.Now.Year, 1, 1);
                        listaDat.Clear();
                        for (int i = 1; i <= 24; i++)
                        {
                            listaDat.Add(new DataFormularza(poczatek, true));
                            poczatek = poczatek.AddMonths(1);
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any exception while reading ends the read at that point. Sections already read
                // stay loaded and the constructor still completes, so Instance returns a partly
                // filled configuration.
                Log.Add(GetType(), LogObjects.Kategoria.ObslugaWynatkow, "Wystąpił błąd podczas odczytywania konfiguracji", ex);
                Komunikaty.ShowError(Lang("NieUdaloSieOdczytanieKonfiguracji"), ex);
            }
        }

        /// <summary>
        /// Zapisuje zmiany w konfiguracji
        /// </summary>
        public void ZapiszZmiany()
        {
            //
            // Wszystkie zmiany w konfiguracji zapisywane sa w obiekcie xmlSerializer
            // w postaci nowego node'a. Potem nastepuje wywolanie funkcji save tego samu
            // obiektu aby zapisac je w pliku.
            //
            Lib.Serializer.XmlSerializer xmls = new Lib.Serializer.XmlSerializer();
            // The root name must match the one OdczytajKonfiguracje looks for; a file with any
            // other root loads as empty.
            XmlNode mainNode = xmls.CreateNode(XmlNodeType.Element, "KonfiguracjaIxdavelArchitekt", "");

            mainNode.AppendChild(xmls.CreateNode(mainNode, "LoadBehavior", 3));
            mainNode.AppendChild(xmls.CreateNode(mainNode, "ListaZrodel", listaZrodel));
            mainNode.AppendChild(xmls.CreateNode(mainNode, "ListaSerwerowDanych", listaSerwerowDanych));
            mainNode.AppendChild(xmls.CreateNode(mainNode, "ListaSerwerowKostek", listaSerwerowKostek));

            mainNode.AppendChild(xmls.CreateNode(mainNode, "ListaTrybowPublikacji", listaTrybowPublikacji));
            mainNode.AppendChild(xmls.CreateNode(mainNode, "UstawieniaPublikacji", ustawieniaPublikacji));
            mainNode.AppendChild(xmls.CreateNode(mainNode, "Consts", consts));

            XmlNode datySingleNode = xmls.CreateNode(mainNode, "Dates");
            // Only "yes" and "no" are written, and the reader treats anything but "yes" as false.
            xmls.CreateAttribute(datySingleNode, "sortDatesAutomatically", datySortuj ? "yes" : "no");
            xmls.CreateAttribute(datySingleNode, "lastMonthDaysOnly", datyNaOstatnieDniMiesiecy ? "yes" : "no");
            // Sorting reorders ListaDat itself, not only the order written to the file.
            if (datySortuj) listaDat.Sort();
            foreach (DataFormularza dt in listaDat) datySingleNode.AppendChild(xmls.CreateNode(datySingleNode, "Date", dt));
            mainNode.AppendChild(datySingleNode);

            mainNode.AppendChild(xmls.CreateNode(mainNode, "WebService", webServiceConfig));
            mainNode.AppendChild(xmls.CreateNode(mainNode, "ListaImportowFK", listaImportowFK));

            xmls.AppendChild(mainNode);

            try
            {
                // The folder exists because the constructor creates it. A failed save is only
                // logged: the user sees no message and the caller gets no error.
                xmls.Save(Lib.Sciezki.UserData + "Ixdavel\\Configuration.xml");
            }
            catch (Exception ex)
            {
                Log.Add(GetType(), LogObjects.Kategoria.ObslugaWynatkow, "Wystąpił błąd podczas zapisywania konfiguracji", ex);
            }
        }

        /// <summary>
        /// Zastosuj ustawienia konfiguracji do bibliotek zewnętrznych
        /// </summary>
        public void ZastosujDoZewnetrznychBibliotek()
        {
            // Reads through Instance, not this. On an object already replaced by Refresh, the
            // current singleton's values are applied.
            Serwery.MenadzerProviderow.ForceMSOLAPProvider = Instance.Consts.WersjaSilnikaMSOLAP;
            Serwery.MenadzerProviderow.ForceOLEDBProvider = Instance.Consts.WersjaSilnikaOLEDB;
        }
        #endregion
        #region Zrodła i serwery lokalne
        /// <summary>
        /// Znajduje na podstawie nazwy źródło zdefiniowane w konfiguracji
        /// </summary>
        /// <param name="nazwaZrodla">Nazwa źródła</param>
        /// <returns>Instancja odnalezionego źródła</returns>
        public MireMex.Model.Zrodla.IZrodlo PobierzLokalneZrodlo(string nazwaZrodla)
        {
            if (nazwaZrodla == null || nazwaZrodla.Trim() == "")
                return null;

            // Lookup is by the lowercased, trimmed name. Null or blank names return null without
            // touching the list.
            nazwaZrodla = nazwaZrodla.ToLower().Trim();

            if (listaZrodel.ContainsKey(nazwaZrodla))
                return listaZrodel[nazwaZrodla];
            else
                return null;
        }

        /// <summary>
        /// Dodaje źródło do lokalnej listy źródeł
        /// </summary>
        /// <param name="zrodlo">Instancja źródła do dodania do lokalnej listy źródeł</param>
        public void DodajLokalneZrodlo(MireMex.Model.Zrodla.IZrodlo zrodlo)
        {
            // A source whose NazwaUniq is already present is ignored without notice, and the
            // existing entry stays.
            if (zrodlo != null)
                if (!listaZrodel.ContainsKey(zrodlo.NazwaUniq))
                    listaZrodel.Add(zrodlo.NazwaUniq, zrodlo);
        }

        /// <summary>
        /// Usuwa źródło z lokalnej listy źródeł
        /// </summary>
        /// <param name="zrodlo">Instancja źródła do usunięcia</param>
        public void UsunLokalneZrodlo(MireMex.Model.Zrodla.IZrodlo zrodlo)
        {
            if (zrodlo != null)
                if (listaZrodel.ContainsKey(zrodlo.NazwaUniq))
                    listaZrodel.Remove(zrodlo.NazwaUniq);
        }

        /// <summary>
        /// Dodaje serwer danych do lokalnej listy serwerów danych
        /// </summary>
        /// <param name="serwerDanych">Instancja serwera danych do dodania</param>
        public void DodajLokalnySerwerDanych(MireMex.Model.Serwery.ISerwerDanych serwerDanych)
        {
            // Dictionary.Add throws for a server name that is already present, compared in lower
            // case. DodajLokalneZrodlo, by contrast, ignores duplicates.
            if (serwerDanych != null)
                listaSerwerowDanych.Add(serwerDanych.NazwaSerwera.ToLower(), serwerDanych);
        }

        /// <summary>
        /// Usuwa serwer danych z lokalnej listy serwerów danych
        /// </summary>
        /// <param name="serwerDanych">Instancja serwera danych do usunięcia</param>
        public void UsunLokalnySerwerDanych(MireMex.Model.Serwery.ISerwerDanych serwerDanych)
        {
            if (serwerDanych != null)
                if (listaSerwerowDanych.ContainsKey(serwerDanych.NazwaSerwera.ToLower()))
                    listaSerwerowDanych.Remove(serwerDanych.NazwaSerwera.ToLower());
        }

        /// <summary>
        /// Dodaje serwer kostek do lokalnej listy serwerów kostek
        /// </summary>
        /// <param name="serwerKostek">Instancja serwera kostek do dodania</param>
        public void DodajLokalnySerwerKostek(MireMex.Model.Serwery.ISerwerKostek serwerKostek)
        {
            // Like DodajLokalnySerwerDanych, this throws for a name already present in lower case.
            if (serwerKostek != null)
                listaSerwerowKostek.Add(serwerKostek.NazwaSerwera.ToLower(), serwerKostek);
        }

        /// <summary>
        /// Usuwa serwer kostek z lokalnej listy serwerów kostek
        /// </summary>
        /// <param name="serwerKostek">Instancja serwera kostek do usunięcia</param>
        public void UsunLokalnySerwerKostek(MireMex.Model.Serwery.ISerwerKostek serwerKostek)
        {
            if (serwerKostek != null)
                if (listaSerwerowKostek.ContainsKey(serwerKostek.NazwaSerwera.ToLower()))
                    listaSerwerowKostek.Remove(serwerKostek.NazwaSerwera.ToLower());
        }
        #endregion
        #region Listy zasobów lokalnych
        /// <summary>
        /// Pobiera listę wszystkich serwerów kostek znajdujących się w lokalnej konfiguracji
        /// </summary>
        /// <returns>Lista serwerów kostek</returns>
        public List<MireMex.Model.Serwery.ISerwerKostek> PobierzListeLokalnychSerwerowKostek()
        {
            // Builds a new list on each call, so adding or removing items does not change the
            // configuration; the server objects themselves are shared.
            List<MireMex.Model.Serwery.ISerwerKostek> serwery = new List<MireMex.Model.Serwery.ISerwerKostek>();
            foreach (MireMex.Model.Serwery.ISerwerKostek serwer in listaSerwerowKostek.Values)
                serwery.Add(serwer);

            return serwery;
        }

        /// <summary>
        /// Pobiera listę wszystkich źródeł znajdujących się w lokalnej konfiguracji
        /// </summary>
        /// <returns>Lista wszystkich źródeł</returns>
        public SortedDictionary<string, MireMex.Model.Zrodla.IZrodlo> PobierzListeLokalnychZrodel()
        {
            // Returns the live dictionary, so changes made through it are what ZapiszZmiany saves.
            return listaZrodel;
        }

        /// <summary>
        /// Pobiera listę źródeł kostek znajdujących się w lokalnej konfiguracji
        /// </summary>
        /// <returns>Lista źródeł kostek</returns>
        public List<MireMex.Model.Zrodla.ZrodloKostek> PobierzListeLokalnychZrodelKostek()
        {
            List<MireMex.Model.Zrodla.ZrodloKostek> zrodla = new List<MireMex.Model.Zrodla.ZrodloKostek>();
            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in listaZrodel.Values)
                if (zrodlo is MireMex.Model.Zrodla.ZrodloKostek)
                    zrodla.Add((MireMex.Model.Zrodla.ZrodloKostek)zrodlo);

            return zrodla;
        }

        /// <summary>
        /// Pobiera listę źródeł danych znajdujących się w lokalnej konfiguracji
        /// </summary>
        /// <returns>Lista źródeł danych</returns>
        public List<MireMex.Model.Zrodla.ZrodloDanych> PobierzListeLokalnychZrodelDanych()
        {
            List<MireMex.Model.Zrodla.ZrodloDanych> zrodla = new List<MireMex.Model.Zrodla.ZrodloDanych>();
            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in listaZrodel.Values)
                if (zrodlo is MireMex.Model.Zrodla.ZrodloDanych)
                    zrodla.Add((MireMex.Model.Zrodla.ZrodloDanych)zrodlo);

            return zrodla;
        }

        /// <summary>
        /// Pobiera listę źródeł modeli znajdujących się w lokalnej konfiguracji
        /// </summary>
        /// <returns>Lista źródeł modeli</returns>
        public List<MireMex.Model.Zrodla.ZrodloModel> PobierzListeLokalnychZrodelModeli()
        {
            List<MireMex.Model.Zrodla.ZrodloModel> zrodla = new List<MireMex.Model.Zrodla.ZrodloModel>();
            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in listaZrodel.Values)
                if (zrodlo is MireMex.Model.Zrodla.ZrodloModel)
                    zrodla.Add((MireMex.Model.Zrodla.ZrodloModel)zrodlo);

            return zrodla;
        }
        #endregion
        #region Zrodla i serwery skoroszytu

        /// <summary>
        /// Usuwa ze cachu źródło skoroszytu
        /// </summary>
        /// <param name="workbook">Skoroszyt</param>
        /// <param name="nazwaZrodla">Nazwa unikalna źródła</param>
        public void UsunZrodloSkoroszytuZCache(object workbook, string nazwaZrodla)
        {
            // The name must be given in the form PobierzZrodloSkoroszytu caches, lowercased and
            // trimmed, because it is not normalised here. Removing the entry makes the next lookup
            // search the workbook and local lists again, which also clears a cached miss.
            if (cacheZrodel != null)
                if (cacheZrodel.ContainsKey(workbook))
                    if (cacheZrodel[workbook].ContainsKey(nazwaZrodla))
                        cacheZrodel[workbook].Remove(nazwaZrodla);
        }


        /// <summary>
        /// Odczytuje informacje o źródle danych logicznych dla skoroszytu przekazanego przez parametry.
        /// Tymi informaciami są informacje o połaczeniu z serwerem danych, oraz informacje konkretnym źródle danych.
        /// </summary>
        /// <param name="workbook">Skoroszyt</param>
        /// <param name="nazwaZrodla">Nazwa unikalna źródła</param>
        /// <returns>Źródło spełniające warunki przekazane w parametrach</returns>
        public MireMex.Model.Zrodla.IZrodlo PobierzZrodloSkoroszytu(object workbook, string nazwaZrodla)
        {
            // A null workbook or a blank name returns null and is not cached.
            if (workbook == null || nazwaZrodla == null || nazwaZrodla.Trim() == "")
                return null;

            nazwaZrodla = nazwaZrodla.ToLower().Trim();
            // Misses are cached too. When neither the workbook nor the local list has the name,
            // null is stored and returned on every later call for that workbook, even after the
            // source is added. This lasts until UsunZrodloSkoroszytuZCache removes the entry or
            // Refresh builds a new instance. The cache is keyed by the workbook object, and
            // nothing in this class drops a workbook's entry.
            if (cacheZrodel.ContainsKey(workbook) && cacheZrodel[workbook].ContainsKey(nazwaZrodla))
                return cacheZrodel[workbook][nazwaZrodla];
            else
            {
                //
                // Lista dostepnych wszystkich zrodel
                //
                MireMex.Model.Zrodla.IZrodlo zrodlo = null;

                // Zrodla z lokalnego skoroszytu
                MireMex.Model.DaneSkoroszytu.DaneSkoroszytu danexlb = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);

                if (danexlb.ListaZrodel.ContainsKey(nazwaZrodla))
                    zrodlo = danexlb.ListaZrodel[nazwaZrodla];

                // Zrodla z lokalnej konfiguracji
                if (zrodlo == null && listaZrodel.ContainsKey(nazwaZrodla))
                {
                    // The local source goes into the workbook's list as the same object, not a
                    // copy. Changes made through the workbook therefore also change the entry that
                    // ZapiszZmiany saves. The cube lookups clone instead.
                    danexlb.ListaZrodel.Add(nazwaZrodla, listaZrodel[nazwaZrodla]);
                    zrodlo = listaZrodel[nazwaZrodla];
                }

                // Zasilenie cachu
                if (!cacheZrodel.ContainsKey(workbook))
                    cacheZrodel.Add(workbook, new Dictionary<string, MireMex.Model.Zrodla.IZrodlo>());
                if (!cacheZrodel[workbook].ContainsKey(nazwaZrodla))
                    cacheZrodel[workbook].Add(nazwaZrodla, zrodlo);

                // Zwrot zrodla
                return zrodlo;
            }
        }

        /// <summary>
        /// Odczytuje informacje o źródle danych logicznych dla skoroszytu przekazanego przez parametry.
        /// Tymi informaciami są informacje o połaczeniu z serwerem danych, oraz informacje konkretnym źródle danych.
        /// </summary>
        /// <param name="nazwaZrodla">Nazwa unikalna źródła</param>
        /// <returns>Źródło spełniające warunki przekazane w parametrach</returns>
        public MireMex.Model.Zrodla.IZrodlo PobierzZrodloSkoroszytu(string nazwaZrodla)
        {
            // While MenadzerPolaczen reports a recalculation and a workbook is set as being
            // recalculated, that workbook is used; otherwise the workbook that made the call is
            // used. The other single-argument overloads use the active workbook, so results can
            // differ when the caller is not the active one.
            object workbook = ((Serwery.MenadzerPolaczen.Instance.TrwaPrzeliczanie && ModulStartowy.AktualniePrzeliczanySkoroszyt != null) ? ModulStartowy.AktualniePrzeliczanySkoroszyt : ModulStartowy.Connector.GetCallerWorkBook());
            return PobierzZrodloSkoroszytu(workbook, nazwaZrodla);
        }

        /// <summary>
        /// Odczytuje informacje o źródle danych logicznych dla skoroszytu przekazanego przez parametry.
        /// Tymi informaciami są informacje o połaczeniu z serwerem danych, oraz informacje konkretnym źródle danych.
        /// </summary>
        /// <param name="workbook">Skoroszyt</param>
        /// <param name="nazwaZrodla">Nazwa unikalna źródła</param>
        /// <returns>Źródło spełniające warunki przekazane w parametrach</returns>
        public MireMex.Model.Zrodla.ZrodloDanych PobierzZrodloDanychSkoroszytu(object workbook, string nazwaZrodla)
        {
            if (workbook == null || nazwaZrodla == null || nazwaZrodla.Trim() == "")
                return null;

            // Zrodla z lokalnego skoroszytu
            MireMex.Model.DaneSkoroszytu.DaneSkoroszytu danexlb = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);

            // The workbook's own sources win over local ones with the same name. Matching uses
            // PorownajNazwaUniq rather than the dictionary key, the name is not lowercased or
            // trimmed here, and these lookups bypass the workbook cache.
            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in danexlb.ListaZrodel.Values)
                if (zrodlo is MireMex.Model.Zrodla.ZrodloDanych && zrodlo.PorownajNazwaUniq(nazwaZrodla))
                    return (MireMex.Model.Zrodla.ZrodloDanych)zrodlo;

            // Zrodla z lokalnej konfiguracji
            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in listaZrodel.Values)
                if (zrodlo is MireMex.Model.Zrodla.ZrodloDanych && zrodlo.PorownajNazwaUniq(nazwaZrodla))
                {
                    // A local data source is added to the workbook's list as the same object,
                    // once, so later calls find it there.
                    if (!danexlb.ListaZrodel.ContainsKey(zrodlo.NazwaUniq))
                        danexlb.ListaZrodel.Add(zrodlo.NazwaUniq, zrodlo);
                    return (MireMex.Model.Zrodla.ZrodloDanych)zrodlo;
                }

            return null;
        }

        /// <summary>
        /// Odczytuje informacje o źródle danych logicznych dla skoroszytu przekazanego przez parametry.
        /// Tymi informaciami są informacje o połaczeniu z serwerem danych, oraz informacje konkretnym źródle danych.
        /// </summary>
        /// <param name="nazwaZrodla">Nazwa unikalna źródła</param>
        /// <returns>Źródło spełniające warunki przekazane w parametrach</returns>
        public MireMex.Model.Zrodla.ZrodloDanych PobierzZrodloDanychSkoroszytu(string nazwaZrodla)
        {
            // Uses the active workbook, not the calling one that PobierzZrodloSkoroszytu(string)
            // picks.
            return PobierzZrodloDanychSkoroszytu(ModulStartowy.Connector.GetActiveWorkBook(), nazwaZrodla);
        }

        /// <summary>
        /// Odczytuje informacje o źródle kostki dla skoroszytu przekazanego przez parametry.
        /// Tymi informaciami są informacje o połaczeniu z serwerem danych, oraz informacje konkretnym źródle kostki.
        /// </summary>
        /// <param name="workbook">Skoroszyt</param>
        /// <param name="nazwaZrodla">Nazwa unikalna źródła</param>
        /// <returns>Źródło spełniające warunki przekazane w parametrach</returns>
        public MireMex.Model.Zrodla.ZrodloKostek PobierzZrodloKostekSkoroszytu(object workbook, string nazwaZrodla)
        {
            if (workbook == null || nazwaZrodla == null || nazwaZrodla.Trim() == "")
                return null;

            // Zrodla z lokalnego skoroszytu
            MireMex.Model.DaneSkoroszytu.DaneSkoroszytu danexlb = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);

            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in danexlb.ListaZrodel.Values)
                if (zrodlo is MireMex.Model.Zrodla.ZrodloKostek && zrodlo.PorownajNazwaUniq(nazwaZrodla))
                    return (MireMex.Model.Zrodla.ZrodloKostek)zrodlo;

            // Zrodla z lokalnej konfiguracji
            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in listaZrodel.Values)
                if (zrodlo is MireMex.Model.Zrodla.ZrodloKostek && zrodlo.PorownajNazwaUniq(nazwaZrodla))
                {
                    // Dupikuj i zwroc lokalne zrodlo z puli zrodel lokalnych
                    MireMex.Model.Zrodla.ZrodloKostek klon = (MireMex.Model.Zrodla.ZrodloKostek)((MireMex.Model.Zrodla.ZrodloKostek)zrodlo).Clone();
                    // The workbook gets its own copy, so edits made through it leave the local
                    // configuration entry untouched. Later calls find the copy in the workbook
                    // list and return it without cloning again.
                    danexlb.ListaZrodel.Add(klon.NazwaUniq, klon);
                    return klon;
                }

            return null;
        }

        /// <summary>
        /// Odczytuje informacje o źródle kostki dla skoroszytu przekazanego przez parametry.
        /// Tymi informaciami są informacje o połaczeniu z serwerem danych, oraz informacje konkretnym źródle kostki.
        /// </summary>
        /// <param name="nazwaZrodla">Nazwa unikalna źródła</param>
        /// <returns>Źródło spełniające warunki przekazane w parametrach</returns>
        public MireMex.Model.Zrodla.ZrodloKostek PobierzZrodloKostekSkoroszytu(string nazwaZrodla)
        {
            return PobierzZrodloKostekSkoroszytu(ModulStartowy.Connector.GetActiveWorkBook(), nazwaZrodla);
        }

        /// <summary>
        /// Odczytuje informacje o źródle kostek lub modeli dla skoroszytu przekazanego przez parametry.
        /// Tymi informaciami są informacje o połaczeniu z serwerem danych, oraz informacje konkretnym źródle kostek lub modeli.
        /// </summary>
        /// <param name="workbook">Skoroszyt</param>
        /// <param name="nazwaZrodla">Nazwa unikalna źródła</param>
        /// <returns>Źródło spełniające warunki przekazane w parametrach</returns>
        public MireMex.Model.Zrodla.IZrodlo PobierzZrodloKostekLubZrodloModelSkoroszytu(object workbook, string nazwaZrodla)
        {
            if (workbook == null || nazwaZrodla == null || nazwaZrodla.Trim() == "")
                return null;

            // Zrodla z lokalnego skoroszytu
            MireMex.Model.DaneSkoroszytu.DaneSkoroszytu danexlb = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);

            // Cube and model sources share one name space here: the first workbook source of
            // either type with a matching name is returned.
            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in danexlb.ListaZrodel.Values)
                if ((zrodlo is MireMex.Model.Zrodla.ZrodloKostek || zrodlo is MireMex.Model.Zrodla.ZrodloModel) && zrodlo.PorownajNazwaUniq(nazwaZrodla))
                    return zrodlo;

            // Zrodla z lokalnej konfiguracji
            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in listaZrodel.Values)
                if ((zrodlo is MireMex.Model.Zrodla.ZrodloKostek || zrodlo is MireMex.Model.Zrodla.ZrodloModel) && zrodlo.PorownajNazwaUniq(nazwaZrodla))
                {
                    // Either type is cloned before it joins the workbook.
                    // PobierzZrodloModelSkoroszytu, by contrast, adds the local model source
                    // itself.
                    MireMex.Model.Zrodla.IZrodlo klon = null;
                    if (zrodlo is MireMex.Model.Zrodla.ZrodloKostek)
                        klon = (MireMex.Model.Zrodla.IZrodlo)((MireMex.Model.Zrodla.ZrodloKostek)zrodlo).Clone();
                    else if (zrodlo is MireMex.Model.Zrodla.ZrodloModel)
                        klon = (MireMex.Model.Zrodla.IZrodlo)((MireMex.Model.Zrodla.ZrodloModel)zrodlo).Clone();
                    if (klon != null) danexlb.ListaZrodel.Add(klon.NazwaUniq, klon);
                    return klon;
                }

            return null;
        }

        /// <summary>
        /// Odczytuje informacje o źródle kostek lub modeli dla skoroszytu przekazanego przez parametry.
        /// Tymi informaciami są informacje o połaczeniu z serwerem danych, oraz informacje konkretnym źródle kostek lub modeli.
        /// </summary>
        /// <param name="nazwaZrodla">Nazwa unikalna źródła</param>
        /// <returns>Źródło spełniające warunki przekazane w parametrach</returns>
        public MireMex.Model.Zrodla.IZrodlo PobierzZrodloKostekLubZrodloModelSkoroszytu(string nazwaZrodla)
        {
            return PobierzZrodloKostekLubZrodloModelSkoroszytu(ModulStartowy.Connector.GetActiveWorkBook(), nazwaZrodla);
        }

        /// <summary>
        /// Odczytuje informacje o źródle modelu dla skoroszytu przekazanego przez parametry.
        /// Tymi informaciami są informacje o połaczeniu z serwerem danych, oraz informacje konkretnym źródle modelu.
        /// </summary>
        /// <param name="workbook">Skoroszyt</param>
        /// <param name="nazwaZrodla">Nazwa unikalna źródła</param>
        /// <returns>Źródło spełniające warunki przekazane w parametrach</returns>
        public MireMex.Model.Zrodla.ZrodloModel PobierzZrodloModelSkoroszytu(object workbook, string nazwaZrodla)
        {
            if (workbook == null || nazwaZrodla == null || nazwaZrodla.Trim() == "")
                return null;

            // Zrodla z lokalnego skoroszytu
            MireMex.Model.DaneSkoroszytu.DaneSkoroszytu danexlb = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);

            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in danexlb.ListaZrodel.Values)
                if (zrodlo is MireMex.Model.Zrodla.ZrodloModel && zrodlo.PorownajNazwaUniq(nazwaZrodla))
                    return (MireMex.Model.Zrodla.ZrodloModel)zrodlo;

            // Zrodla z lokalnej konfiguracji
            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in listaZrodel.Values)
                if (zrodlo is MireMex.Model.Zrodla.ZrodloModel && zrodlo.PorownajNazwaUniq(nazwaZrodla))
                {
                    // Adds the local model source itself, not a clone, so edits made through the
                    // workbook reach the local configuration.
                    danexlb.ListaZrodel.Add(zrodlo.NazwaUniq, zrodlo);
                    return (MireMex.Model.Zrodla.ZrodloModel)zrodlo;
                }

            return null;
        }

        /// <summary>
        /// Odczytuje informacje o źródle modelu dla skoroszytu przekazanego przez parametry.
        /// Tymi informaciami są informacje o połaczeniu z serwerem danych, oraz informacje konkretnym źródle modelu.
        /// </summary>
        /// <param name="nazwaZrodla">Nazwa unikalna źródła</param>
        /// <returns>Źródło spełniające warunki przekazane w parametrach</returns>
        public MireMex.Model.Zrodla.ZrodloModel PobierzZrodloModelSkoroszytu(string nazwaZrodla)
        {
            return PobierzZrodloModelSkoroszytu(ModulStartowy.Connector.GetActiveWorkBook(), nazwaZrodla);
        }

        /// <summary>
        /// Pobiera listę dostępnych zdefiniowanych źródeł danych, kostek lub model logicznych dla skoroszytu
        /// </summary>
        /// <param name="workbook">Skoroszyt</param>
        /// <returns>Lista dostępnych źródeł danych, kostek lub model logicznych</returns>
        public List<MireMex.Model.Zrodla.IZrodlo> PobierzListeZrodelSkoroszytu(object workbook)
        {
            // Returns only the workbook's own sources. Local ones appear here only after one of
            // the single-source lookups has added them to the workbook. A null workbook gives an
            // empty list.
            List<MireMex.Model.Zrodla.IZrodlo> zrodla = new List<MireMex.Model.Zrodla.IZrodlo>();
            if (workbook == null)
                return zrodla;

            // Zrodla z lokalnego skoroszytu
            MireMex.Model.DaneSkoroszytu.DaneSkoroszytu danexlb = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);
            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in danexlb.ListaZrodel.Values)
                zrodla.Add(zrodlo);

            return zrodla;
        }

        /// <summary>
        /// Pobiera listę dostępnych zdefiniowanych źródeł danych, kostek lub model logicznych dla skoroszytu
        /// </summary>
        /// <returns>Lista dostępnych źródeł danych, kostek lub model logicznych</returns>
        public List<MireMex.Model.Zrodla.IZrodlo> PobierzListeZrodelSkoroszytu()
        {
            return PobierzListeZrodelSkoroszytu(ModulStartowy.Connector.GetActiveWorkBook());
        }

        /// <summary>
        /// Pobiera listę dostępnych zdefiniowanych źródeł danych, kostek lub model logicznych dla skoroszytu
        /// </summary>
        /// <param name="workbook">Skoroszyt</param>
        /// <returns>Lista dostępnych źródeł danych, kostek lub model logicznych</returns>
        public List<MireMex.Model.Zrodla.IZrodlo> PobierzListeZrodelSkoroszytuILokalnych(object workbook)
        {
            List<string> nazwyUnikalneZrodel = new List<string>();
            List<MireMex.Model.Zrodla.IZrodlo> zrodla = PobierzListeZrodelSkoroszytu(workbook);

            // Workbook sources come first and win over local sources with the same NazwaUniq.
            // Local sources are appended as the live objects from the configuration.
            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in zrodla)
                nazwyUnikalneZrodel.Add(zrodlo.NazwaUniq);
            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in PobierzListeLokalnychZrodel().Values)
                if (!nazwyUnikalneZrodel.Contains(zrodlo.NazwaUniq))
                {
                    nazwyUnikalneZrodel.Add(zrodlo.NazwaUniq);
                    zrodla.Add(zrodlo);
                }

            return zrodla;
        }

        /// <summary>
        /// Pobiera listę dostępnych zdefiniowanych źródeł danych, kostek lub model logicznych dla skoroszytu
        /// </summary>
        /// <returns>Lista dostępnych źródeł danych, kostek lub model logicznych</returns>
        public List<MireMex.Model.Zrodla.IZrodlo> PobierzListeZrodelSkoroszytuILokalnych()
        {
            return PobierzListeZrodelSkoroszytuILokalnych(ModulStartowy.Connector.GetActiveWorkBook());
        }

        /// <summary>
        /// Pobiera listę dostępnych zdefiniowanych źródeł danych logicznych dla skoroszytu
        /// </summary>
        /// <param name="workbook">Skoroszyt</param>
        /// <returns>Lista dostępnych źródeł danych logicznych</returns>
        public List<MireMex.Model.Zrodla.ZrodloDanych> PobierzListeZrodelDanychSkoroszytu(object workbook)
        {
            List<MireMex.Model.Zrodla.ZrodloDanych> zrodla = new List<MireMex.Model.Zrodla.ZrodloDanych>();
            if (workbook == null)
                return zrodla;
            // Zrodla z lokalnego skoroszytu
            MireMex.Model.DaneSkoroszytu.DaneSkoroszytu danexlb = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);
            // Local data sources are included only after a lookup has added them to the workbook.
            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in danexlb.ListaZrodel.Values)
                if (zrodlo is MireMex.Model.Zrodla.ZrodloDanych)
                    zrodla.Add((MireMex.Model.Zrodla.ZrodloDanych)zrodlo);

            return zrodla;
        }

        /// <summary>
        /// Pobiera listę dostępnych zdefiniowanych źródeł danych logicznych dla skoroszytu
        /// </summary>
        /// <returns>Lista dostępnych źródeł danych logicznych</returns>
        public List<MireMex.Model.Zrodla.ZrodloDanych> PobierzListeZrodelDanychSkoroszytu()
        {
            return PobierzListeZrodelDanychSkoroszytu(ModulStartowy.Connector.GetActiveWorkBook());
        }

        /// <summary>
        /// Pobiera listę dostępnych zdefiniowanych źródeł kostki dla skoroszytu
        /// </summary>
        /// <param name="workbook">Skoroszyt</param>
        /// <returns>Lista dostępnych źródeł kostki</returns>
        public List<MireMex.Model.Zrodla.ZrodloKostek> PobierzListeZrodelKostekSkoroszytu(object workbook)
        {
            List<MireMex.Model.Zrodla.ZrodloKostek> zrodla = new List<MireMex.Model.Zrodla.ZrodloKostek>();
            if (workbook == null)
                return zrodla;
            // Zrodla z lokalnego skoroszytu
            MireMex.Model.DaneSkoroszytu.DaneSkoroszytu danexlb = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);
            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in danexlb.ListaZrodel.Values)
                if (zrodlo is MireMex.Model.Zrodla.ZrodloKostek)
                    zrodla.Add((MireMex.Model.Zrodla.ZrodloKostek)zrodlo);

            return zrodla;
        }

        /// <summary>
        /// Pobiera listę dostępnych zdefiniowanych źródeł kostki dla skoroszytu
        /// </summary>
        /// <returns>Lista dostępnych źródeł kostki</returns>
        public List<MireMex.Model.Zrodla.ZrodloKostek> PobierzListeZrodelKostekSkoroszytu()
        {
            return PobierzListeZrodelKostekSkoroszytu(ModulStartowy.Connector.GetActiveWorkBook());
        }

        /// <summary>
        /// Pobiera listę dostępnych zdefiniowanych źródeł modelu dla skoroszytu
        /// </summary>
        /// <param name="workbook">Skoroszyt</param>
        /// <returns>Lista dostępnych źródeł modelu</returns>
        public List<MireMex.Model.Zrodla.ZrodloModel> PobierzListeZrodelModeliSkoroszytu(object workbook)
        {
            List<MireMex.Model.Zrodla.ZrodloModel> zrodla = new List<MireMex.Model.Zrodla.ZrodloModel>();
            if (workbook == null)
                return zrodla;
            // Zrodla z lokalnego skoroszytu
            MireMex.Model.DaneSkoroszytu.DaneSkoroszytu danexlb = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);
            foreach (MireMex.Model.Zrodla.IZrodlo zrodlo in danexlb.ListaZrodel.Values)
                if (zrodlo is MireMex.Model.Zrodla.ZrodloModel)
                    zrodla.Add((MireMex.Model.Zrodla.ZrodloModel)zrodlo);

            return zrodla;
        }

        /// <summary>
        /// Pobiera listę dostępnych zdefiniowanych źródeł modelu dla skoroszytu
        /// </summary>
        /// <returns>Lista dostępnych źródeł modelu</returns>
        public List<MireMex.Model.Zrodla.ZrodloModel> PobierzListeZrodelModeliSkoroszytu()
        {
            return PobierzListeZrodelModeliSkoroszytu(ModulStartowy.Connector.GetActiveWorkBook());
        }
        #endregion
    }
}
