/*
 * Keeps the program's user settings in one object: working-mode presets, advanced query flags,
 * default server and model, folder paths, web-service batching, language and engine version
 * strings. The explicit IXmlSerializable.Serialize writes each setting as a child element of the
 * given node. The static Deserialize builds a fresh instance from such a node, replacing the
 * {userdocs} token and falling back to default folders where stored paths are empty, then creating
 * those folders on disk. Field initializers are the values that remain when the node is null or
 * has no children. Element names written and read must stay identical, including the lowercase
 * ones, or saved settings stop loading.
 */
using System;
using System.Xml;
using Lib;
using Lib.Serializer;
using System.IO;
using MireMex.Model;

namespace MireMex.Managers
{
    /// <summary>
    /// Settings holder in which most properties only wrap their backing field. The exceptions are
    /// AktywnyTrybPracy, which maps a stored index to one of the presets, and Jezyk, whose setter
    /// also switches the shared language manager.
    /// </summary>
    public class ConstsClass : IXmlSerializable
    {
        /// <summary>
        /// Direction used when joining selected ranges. Deserialize reads its stored text back with
        /// Enum.Parse, so renaming a member makes stored files that use the old name fail to load.
        /// </summary>
        public enum KierunkiScalaniaZaznaczonychZakresow { Poziomo = 0, Pionowo = 1 }
        /// <summary>
        /// Kind of error information held in Zaawansowane_informacjaOBledzie. Like the enum above,
        /// it is read back with Enum.Parse, which throws on text that matches no member name or
        /// number.
        /// </summary>
        public enum RodzajInformacjiOBledzie { OpisBledu = 0, Zero = 1, Arg = 2 }

        /// <summary>
        /// Default folders are built by plain concatenation onto Sciezki.UserData, and no separator
        /// is inserted here. They seed the matching instance fields below and are the fallbacks
        /// Deserialize uses when a stored path comes back empty.
        /// </summary>
        public static string defSciezkaZapisywanychOtwieranychPlikowExcel = Sciezki.UserData + @"Ixdavel\Skoroszyty";
        public static string defSciezkaZrodelDanychIxdavel = Sciezki.UserData + @"Ixdavel\Dane";
        public static string defSciezkaPublikowanychSkoroszytow = Sciezki.UserData + @"Ixdavel\Publikacja";
        public static string defSciezkaKomunikatow = Sciezki.UserData + @"Ixdavel\Komunikaty";
        public static string defSciezkaLokalnegoSerweraSZ = Sciezki.UserData + @"Ixdavel\MireMex Serwery";
        public static string defSciezkaSchematowModeliSZ = Sciezki.UserData + @"Ixdavel\MireMex Schematy";

        #region "Konstruktory"

        /// <summary>
        /// Leaves every field at its initializer; Deserialize starts from this state, so any
        /// setting it does not overwrite keeps its default.
        /// </summary>
        public ConstsClass()
        {
        }

        #endregion

        #region "Pola"
        //Pola
        private int maksymalnaLiczbaKomunikatow = 100;
        /// <summary>
        /// Horizontal merging stays in effect until a stored value replaces it.
        /// </summary>
        private KierunkiScalaniaZaznaczonychZakresow kierunekScalaniaZaznaczonychZakresow = KierunkiScalaniaZaznaczonychZakresow.Poziomo;
        /// <summary>
        /// Five working-mode presets, each combining a buffer kind, an Excel calculation mode and
        /// three flags passed positionally to TrybyPracyClass. Which preset is in effect is chosen
        /// by the integer aktywnyTrybPracy.
        /// </summary>
        private TrybyPracyClass trybPracyAutomatyczny = new TrybyPracyClass(TrybyPracyClass.RodzajBuforaEnum.Automatyczny, TrybyPracyClass.ObliczanieMSExcelEnum.Automatyczne, true, true, false);
        /// <summary>
        /// Differs from the automatic preset only in using a manual buffer; Excel calculation stays
        /// automatic.
        /// </summary>
        private TrybyPracyClass trybPracyPolautomatyczny = new TrybyPracyClass(TrybyPracyClass.RodzajBuforaEnum.Reczny, TrybyPracyClass.ObliczanieMSExcelEnum.Automatyczne, true, true, false);
        private TrybyPracyClass trybPracyReczny = new TrybyPracyClass(TrybyPracyClass.RodzajBuforaEnum.Reczny, TrybyPracyClass.ObliczanieMSExcelEnum.Reczne, false, false, false);
        /// <summary>
        /// The only preset created with no buffer at all.
        /// </summary>
        private TrybyPracyClass trybPracyBezBufora = new TrybyPracyClass(TrybyPracyClass.RodzajBuforaEnum.Brak, TrybyPracyClass.ObliczanieMSExcelEnum.Reczne, false, false, false);
        /// <summary>
        /// Starts with an automatic buffer but manual Excel calculation, and is serialized and
        /// loaded the same way as the other presets.
        /// </summary>
        private TrybyPracyClass trybPracyWlasny = new TrybyPracyClass(TrybyPracyClass.RodzajBuforaEnum.Automatyczny, TrybyPracyClass.ObliczanieMSExcelEnum.Reczne, true, true, false);
        /// <summary>
        /// Raw preset index, 0 by default, which AktywnyTrybPracy resolves to the automatic preset.
        /// The mapping is 0 automatic, 1 manual, 2 no buffer, 3 own, 4 semi-automatic, so the
        /// numbering does not follow the order of the fields above.
        /// </summary>
        private int aktywnyTrybPracy;
        private bool zaawansowane_ignorujNiepoprawneObiektyWymiarow = true;
        private bool zaawansowane_pokazujIkoneELEMENT;
        private bool zaawansowane_ignorujNieistniejaceKonta = true;
        /// <summary>
        /// OLAP and SQL have separate asterisk and dot defaults: the OLAP flags start true and the
        /// SQL flags start false.
        /// </summary>
        private bool zaawansowane_domyslnieStosujGwiazdkeOLAP = true;
        private bool zaawansowane_domyslnieStosujGwiazdkeSQL = false;
        private bool zaawansowane_domyslnieUsuwajKropkiOLAP = true;
        private bool zaawansowane_domyslnieUsuwajKropkiSQL = false;

        private bool zaawansowane_zapisujZapytaniaDoPliku = false;
        /// <summary>
        /// File name paired with the flag above; empty by default.
        /// </summary>
        private string zaawansowane_zapisujZapytaniaDoPliku_NazwaPliku = "";
        private RodzajInformacjiOBledzie zaawansowane_informacjaOBledzie = RodzajInformacjiOBledzie.Zero;

        private string domyslnySerwerDanych = "";
        /// <summary>
        /// Null until Deserialize reads it or a caller assigns it; Serialize passes it to
        /// CreateNode as it is.
        /// </summary>
        private ModelInfo domyslnyModel;

        private bool wyswietlajBledySQL = false;
        private bool potwierdzajZapisDoBazyDanych = false;
        private bool potwierdzajProcesowanieKostki = false;

        private bool traktujPusteKomorkiJako0 = false;
        private bool stosujKonwersjeTypow = true;

        private bool stosujKonwersjeTypowAsystentImportu = true;

        private bool pokazujOknoPrzewodnikaPrzyStarcie = true;
        private bool pokazujDostepnoscAktualizacji = true;

        private bool sciezkaZapisywanychOtwieranychPlikowExcelUzywana = false;
        /// <summary>
        /// Starts as the default workbook folder. Serialize may overwrite it with the connector's
        /// current open/save folder when the flag above is set.
        /// </summary>
        private string sciezkaZapisywanychOtwieranychPlikowExcel = defSciezkaZapisywanychOtwieranychPlikowExcel;

        private string sciezkaZrodelDanychIxdavel = defSciezkaZrodelDanychIxdavel;

        /// <summary>
        /// Persisted as an attribute on the publication path element rather than as an element of
        /// its own.
        /// </summary>
        private bool publikujWKataloguZrodlowym = false;
        private string sciezkaPublikowanychSkoroszytow = defSciezkaPublikowanychSkoroszytow;
        private string sciezkaKomunikatow = defSciezkaKomunikatow;
        private string sciezkaLokalnegoSerweraSZ = defSciezkaLokalnegoSerweraSZ;
        private string sciezkaSchematowModeliSZ = defSciezkaSchematowModeliSZ;

        private bool uzywajWebServiceDoPolaczenZAS = true;
        /// <summary>
        /// Batch size for web-service queries, 1000 unless a stored value replaces it.
        /// </summary>
        private int iloscZapytanWPaczceWebService = 1000;

        /// <summary>
        /// Default measure name; Deserialize passes the same text as the third argument when
        /// reading it.
        /// </summary>
        private string domyslnaMiara = "MIARA";

        /// <summary>
        /// Saved position of the cell-picking window, carried between sessions through
        /// serialization.
        /// </summary>
        private int oknoWybierzKomorkeX = 0;
        private int oknoWybierzKomorkeY = 0;

        //Ukryte kontrolki (debug)
        private bool debug_PokazPrzyciskiTestowania = false;


        //Patch
        private string patch_PrzypisujTworzoneModeleDoNastepujacegoLoginu = "";


        /// <summary>
        /// Polish by default. Assigning through the Jezyk property also changes the language
        /// manager, while writing this field alone does not.
        /// </summary>
        private MenadzerJezykow.Lang jezyk = MenadzerJezykow.Lang.pl;

        //Wersje silnikow
        private string wersjaSilnikaSQLNCLI = "";
        /// <summary>
        /// The only engine version with a non-empty initializer. Deserialize sets it to an empty
        /// string when the stored text is empty, so a loaded instance can hold a different value
        /// from a new one.
        /// </summary>
        private string wersjaSilnikaMSOLAP = "MSOLAP.4";
        private string wersjaSilnikaOLEDB = "";

        /// <summary>
        /// 0 by default; Deserialize also passes 0 as its third argument when reading it.
        /// </summary>
        private int drilowanieTransakcjiMaksymalnaIloscRekordow = 0;
        private bool wykopyrtnij = false;

        /// <summary>
        /// Serialize writes this element only when the flag is true.
        /// </summary>
        private bool pokazDodatkoweZakladkiWeWlasciwosciachSkoroszytu = false;
        private bool procesowanieKostekPokazKomunikatyWewnetrzne = false;
        private bool zapisujWLoguBledowPelnaPostacMiary = false;

        /// <summary>
        /// Defaults of 3 and 50, which Deserialize repeats as third arguments so that a new
        /// instance and one loaded without these elements agree.
        /// </summary>
        private int maksymalnaIloscWymiarowWIndeksieTabeliDane = 3;
        private int minimalnyProgDlaWymiaruWIndeksieTabeliDane = 50;
        #endregion

        #region "Wlasciwosci"

        /// <summary>
        /// No clamping is applied; any integer, including zero or a negative value, is stored as
        /// given.
        /// </summary>
        public int MaksymalnaLiczbaKomunikatow
        {
            get
            {
                return maksymalnaLiczbaKomunikatow;
            }
            set
            {
                maksymalnaLiczbaKomunikatow = value;
            }
        }

        public KierunkiScalaniaZaznaczonychZakresow KierunekScalaniaZaznaczonychZakresow
        {
            get
            {
                return kierunekScalaniaZaznaczonychZakresow;
            }
            set
            {
                kierunekScalaniaZaznaczonychZakresow = value;
            }
        }

        /// <summary>
        /// Replacing a preset here also changes what AktywnyTrybPracy returns while the index
        /// points to that preset.
        /// </summary>
        public TrybyPracyClass TrybPracyAutomatyczny
        {
            get
            {
                return trybPracyAutomatyczny;
            }
            set
            {
                trybPracyAutomatyczny = value;
            }
        }

        public TrybyPracyClass TrybPracyPolautomatyczny
        {
            get
            {
                return trybPracyPolautomatyczny;
            }
            set
            {
                trybPracyPolautomatyczny = value;
            }
        }

        public TrybyPracyClass TrybPracyReczny
        {
            get
            {
                return trybPracyReczny;
            }
            set
            {
                trybPracyReczny = value;
            }
        }

        public TrybyPracyClass TrybPracyBezBufora
        {
            get
            {
                return trybPracyBezBufora;
            }
            set
            {
                trybPracyBezBufora = value;
            }
        }
        public TrybyPracyClass TrybPracyWlasny
        {
            get
            {
                return trybPracyWlasny;
            }
            set
            {
                trybPracyWlasny = value;
            }
        }

        /// <summary>
        /// Resolves the stored index to a preset object. For example, index 4 returns the
        /// semi-automatic preset, and 7 or -1 fall through to the automatic preset. The property is
        /// read-only; the index itself is changed through AktywnyTrybPracy_Set.
        /// </summary>
        public TrybyPracyClass AktywnyTrybPracy
        {
            get
            {
                switch (aktywnyTrybPracy)
                {
                    case 0:
                        return trybPracyAutomatyczny;
                    case 1:
                        return trybPracyReczny;
                    case 2:
                        return trybPracyBezBufora;
                    case 3:
                        return trybPracyWlasny;
                    case 4:
                        return trybPracyPolautomatyczny;
                    default:
                        return trybPracyAutomatyczny;
                }
            }
        }
        /// <summary>
        /// Exposes the raw index rather than the resolved preset, for callers that need the number.
        /// </summary>
        public int AktywnyTrybPracy_Get
        {
            get
            {
                return aktywnyTrybPracy;
            }
        }
        /// <summary>
        /// Write-only counterpart to the property above. No range check is made: out-of-range
        /// values are kept and later resolved to the automatic preset.
        /// </summary>
        public int AktywnyTrybPracy_Set
        {
            set
            {
                aktywnyTrybPracy = value;
            }
        }

        public bool Zaawansowane_ignorujNiepoprawneObiektyWymiarow
        {
            get
            {
                return zaawansowane_ignorujNiepoprawneObiektyWymiarow;
            }
            set
            {
                zaawansowane_ignorujNiepoprawneObiektyWymiarow = value;
            }
        }

        public bool Zaawansowane_pokazujIkoneELEMENT
        {
            get
            {
                return zaawansowane_pokazujIkoneELEMENT;
            }
            set
            {
                zaawansowane_pokazujIkoneELEMENT = value;
            }
        }

        public bool Zaawansowane_ignorujNieistniejaceKonta
        {
            get
            {
                return zaawansowane_ignorujNieistniejaceKonta;
            }
            set
            {
                zaawansowane_ignorujNieistniejaceKonta = value;
            }
        }

        public bool Zaawansowane_domyslnieStosujGwiazdkeOLAP
        {
            get
            {
                return zaawansowane_domyslnieStosujGwiazdkeOLAP;
            }
            set
            {
                zaawansowane_domyslnieStosujGwiazdkeOLAP = value;
            }
        }

        public bool Zaawansowane_domyslnieStosujGwiazdkeSQL
        {
            get
            {
                return zaawansowane_domyslnieStosujGwiazdkeSQL;
            }
            set
            {
                zaawansowane_domyslnieStosujGwiazdkeSQL = value;
            }
        }


        public bool Zaawansowane_domyslnieUsuwajKropkiOLAP
        {
            get
            {
                return zaawansowane_domyslnieUsuwajKropkiOLAP;
            }
            set
            {
                zaawansowane_domyslnieUsuwajKropkiOLAP = value;
            }
        }

        public bool Zaawansowane_domyslnieUsuwajKropkiSQL
        {
            get
            {
                return zaawansowane_domyslnieUsuwajKropkiSQL;
            }
            set
            {
                zaawansowane_domyslnieUsuwajKropkiSQL = value;
            }
        }

        public bool Zaawansowane_zapisujZapytaniaDoPliku
        {
            get
            {
                return zaawansowane_zapisujZapytaniaDoPliku;
            }
            set
            {
                zaawansowane_zapisujZapytaniaDoPliku = value;
            }
        }
        public string Zaawansowane_zapisujZapytaniaDoPliku_NazwaPliku
        {
            get
            {
                return zaawansowane_zapisujZapytaniaDoPliku_NazwaPliku;
            }
            set
            {
                zaawansowane_zapisujZapytaniaDoPliku_NazwaPliku = value;
            }
        }
        public RodzajInformacjiOBledzie Zaawansowane_informacjaOBledzie
        {
            get
            {
                return zaawansowane_informacjaOBledzie;
            }
            set
            {
                zaawansowane_informacjaOBledzie = value;
            }
        }

        public string DomyslnySerwerDanych
        {
            get
            {
                return domyslnySerwerDanych;
            }
            set
            {
                domyslnySerwerDanych = value;
            }
        }

        public ModelInfo DomyslnyModel
        {
            get
            {
                return domyslnyModel;
            }
            set
            {
                domyslnyModel = value;
            }
        }

        public bool PotwierdzajZapisDoBazyDanych
        {
            get
            {
                return potwierdzajZapisDoBazyDanych;
            }
            set
            {
                potwierdzajZapisDoBazyDanych = value;
            }
        }

        public bool PotwierdzajProcesowanieKostki
        {
            get
            {
                return potwierdzajProcesowanieKostki;
            }
            set
            {
                potwierdzajProcesowanieKostki = value;
            }
        }

        public bool TraktujPusteKomorkiJako0
        {
            get
            {
                return traktujPusteKomorkiJako0;
            }
            set
            {
                traktujPusteKomorkiJako0 = value;
            }
        }
        public bool StosujKonwersjeTypow
        {
            get
            {
                return stosujKonwersjeTypow;
            }
            set
            {
                stosujKonwersjeTypow = value;
            }
        }

        public bool StosujKonwersjeTypowAsystentImportu
        {
            get
            {
                return stosujKonwersjeTypowAsystentImportu;
            }
            set
            {
                stosujKonwersjeTypowAsystentImportu = value;
            }
        }

        public bool PokazujOknoPrzewodnikaPrzyStarcie
        {
            get
            {
                return pokazujOknoPrzewodnikaPrzyStarcie;
            }
            set
            {
                pokazujOknoPrzewodnikaPrzyStarcie = value;
            }
        }

        public bool PokazujDostepnoscAktualizacji
        {
            get
            {
                return pokazujDostepnoscAktualizacji;
            }
            set
            {
                pokazujDostepnoscAktualizacji = value;
            }
        }

        /// <summary>
        /// When true, Serialize refreshes the workbook folder from the connector, and Deserialize
        /// replaces an empty stored workbook folder with the default.
        /// </summary>
        public bool SciezkaZapisywanychOtwieranychPlikowExcelUzywana
        {
            get
            {
                return sciezkaZapisywanychOtwieranychPlikowExcelUzywana;
            }
            set
            {
                sciezkaZapisywanychOtwieranychPlikowExcelUzywana = value;
            }
        }

        public string SciezkaZapisywanychOtwieranychPlikowExcel
        {
            get
            {
                return sciezkaZapisywanychOtwieranychPlikowExcel;
            }
            set
            {
                sciezkaZapisywanychOtwieranychPlikowExcel = value;
            }
        }

        public string SciezkaZrodelDanychIxdavel
        {
            get
            {
                return sciezkaZrodelDanychIxdavel;
            }
            set
            {
                sciezkaZrodelDanychIxdavel = value;
            }
        }

        public bool PublikujWKataloguZrodlowym
        {
            get
            {
                return publikujWKataloguZrodlowym;
            }
            set
            {
                publikujWKataloguZrodlowym = value;
            }
        }

        public string SciezkaPublikowanychSkoroszytow
        {
            get
            {
                return sciezkaPublikowanychSkoroszytow;
            }
            set
            {
                sciezkaPublikowanychSkoroszytow = value;
            }
        }

        public string SciezkaKomunikatow
        {
            get
            {
                return sciezkaKomunikatow;
            }
            set
            {
                sciezkaKomunikatow = value;
            }
        }

        public string SciezkaLokalnegoSerweraSZ
        {
            get
            {
                return sciezkaLokalnegoSerweraSZ;
            }
            set
            {
                sciezkaLokalnegoSerweraSZ = value;
            }
        }
        public string SciezkaSchematowModeliSZ
        {
            get
            {
                return sciezkaSchematowModeliSZ;
            }
            set
            {
                sciezkaSchematowModeliSZ = value;
            }
        }
        
        public bool UzywajWebServiceDoPolaczenZAS
        {
            get
            {
                return uzywajWebServiceDoPolaczenZAS;
            }
            set
            {
                uzywajWebServiceDoPolaczenZAS = value;
            }
        }
        /// <summary>
        /// No bounds are applied here; zero or negative values are stored exactly as given.
        /// </summary>
        public int IloscZapytanWPaczceWebService
        {
            get
            {
                return iloscZapytanWPaczceWebService;
            }
            set
            {
                iloscZapytanWPaczceWebService = value;
            }
        }

        public string DomyslnaMiara
        {
            get
            {
                return domyslnaMiara;
            }
            set
            {
                domyslnaMiara = value;
            }
        }

        public int OknoWybierzKomorkeX
        {
            get
            {
                return oknoWybierzKomorkeX;
            }
            set
            {
                oknoWybierzKomorkeX = value;
            }
        }
        public int OknoWybierzKomorkeY
        {
            get
            {
                return oknoWybierzKomorkeY;
            }
            set
            {
                oknoWybierzKomorkeY = value;
            }
        }

        public bool WyswietlajBledySQL
        {
            get
            {
                return wyswietlajBledySQL;
            }
            set
            {
                wyswietlajBledySQL = value;
            }
        }

        public bool Debug_PokazPrzyciskiTestowania
        {
            get
            {
                return debug_PokazPrzyciskiTestowania;
            }
            set
            {
                debug_PokazPrzyciskiTestowania = value;
            }
        }

        public string Patch_PrzypisujTworzoneModeleDoNastepujacegoLoginu
        {
            get { return patch_PrzypisujTworzoneModeleDoNastepujacegoLoginu; }
            set { patch_PrzypisujTworzoneModeleDoNastepujacegoLoginu = value; }
        }

        public MenadzerJezykow.Lang Jezyk
        {
            get { return jezyk; }
            // Setting the language is more than a field write: it also calls SetLang on the shared
            // language manager. Because of this, Deserialize changes the active language as a side
            // effect.
            set 
            {
                jezyk = value;
                // Called even when the new value equals the current one.
                MenadzerJezykow.Instance.SetLang(value);
            }
        }

        public string WersjaSilnikaSQLNCLI
        {
            get { return wersjaSilnikaSQLNCLI; }
            set { wersjaSilnikaSQLNCLI = value; }
        }

        public string WersjaSilnikaMSOLAP
        {
            get { return wersjaSilnikaMSOLAP; }
            set { wersjaSilnikaMSOLAP = value; }
        }

        public string WersjaSilnikaOLEDB
        {
            get { return wersjaSilnikaOLEDB; }
            set { wersjaSilnikaOLEDB = value; }
        }

        public int DrilowanieTransakcjiMaksymalnaIloscRekordow
        {
            get { return drilowanieTransakcjiMaksymalnaIloscRekordow; }
            set { drilowanieTransakcjiMaksymalnaIloscRekordow = value; }
        }

        public bool Wykopyrtnij
        {
            get { return wykopyrtnij; }
            set { wykopyrtnij = value; }
        }

        public bool PokazDodatkoweZakladkiWeWlasciwosciachSkoroszytu
        {
            get { return pokazDodatkoweZakladkiWeWlasciwosciachSkoroszytu; }
            set { pokazDodatkoweZakladkiWeWlasciwosciachSkoroszytu = value; }
        }

        public bool ProcesowanieKostekPokazKomunikatyWewnetrzne
        {
            get { return procesowanieKostekPokazKomunikatyWewnetrzne; }
            set { procesowanieKostekPokazKomunikatyWewnetrzne = value; }
        }

        public bool ZapisujWLoguBledowPelnaPostacMiary
        {
            get { return zapisujWLoguBledowPelnaPostacMiary; }
            set { zapisujWLoguBledowPelnaPostacMiary = value; }
        }

        public int MaksymalnaIloscWymiarowWIndeksieTabeliDane
        {
            get { return maksymalnaIloscWymiarowWIndeksieTabeliDane; }
            set { maksymalnaIloscWymiarowWIndeksieTabeliDane = value; }
        }

        public int MinimalnyProgDlaWymiaruWIndeksieTabeliDane
        {
            get { return minimalnyProgDlaWymiaruWIndeksieTabeliDane; }
            set { minimalnyProgDlaWymiaruWIndeksieTabeliDane = value; }
        }
        #endregion

        #region "Metody"

        //Serializacja
        void IXmlSerializable.Serialize(XmlSerializer doc, XmlNode node)
        {
            // Writes every setting as a child element of node. These element names are the keys
            // Deserialize looks up, so any change must be made on both sides at once.
            doc.CreateNode(node, "KierunekScalaniaZaznaczonychZakresow", kierunekScalaniaZaznaczonychZakresow);
            doc.CreateNode(node, "MaksymalnaLiczbaKomunikatow", maksymalnaLiczbaKomunikatow);
            // Each preset object is handed to CreateNode whole and is read back through
            // TrybyPracyClass.Deserialize.
            doc.CreateNode(node, "TrybPracyAutomatyczny", TrybPracyAutomatyczny);
            doc.CreateNode(node, "TrybPracyPolautomatyczny", TrybPracyPolautomatyczny);
            doc.CreateNode(node, "TrybPracyReczny", TrybPracyReczny);
            doc.CreateNode(node, "TrybPracyBezBufora", TrybPracyBezBufora);
            doc.CreateNode(node, "TrybPracyWlasny", TrybPracyWlasny);
            // The raw index is stored, not the resolved preset.
            doc.CreateNode(node, "AktywnyTrybPracy", aktywnyTrybPracy);
            doc.CreateNode(node, "Zaawansowane_ignorujNiepoprawneObiektyWymiarow", Zaawansowane_ignorujNiepoprawneObiektyWymiarow);
            doc.CreateNode(node, "Zaawansowane_pokazujIkoneELEMENT", Zaawansowane_pokazujIkoneELEMENT);
            doc.CreateNode(node, "Zaawansowane_ignorujNieistniejaceKonta", Zaawansowane_ignorujNieistniejaceKonta);
            doc.CreateNode(node, "Zaawansowane_domyslnieStosujGwiazdkeOLAP", Zaawansowane_domyslnieStosujGwiazdkeOLAP);
            doc.CreateNode(node, "Zaawansowane_domyslnieStosujGwiazdkeSQL", Zaawansowane_domyslnieStosujGwiazdkeSQL);
            doc.CreateNode(node, "Zaawansowane_domyslnieUsuwajKropkiOLAP", Zaawansowane_domyslnieUsuwajKropkiOLAP);
            doc.CreateNode(node, "Zaawansowane_domyslnieUsuwajKropkiSQL", Zaawansowane_domyslnieUsuwajKropkiSQL);
            doc.CreateNode(node, "Zaawansowane_zapisujZapytaniaDoPliku", Zaawansowane_zapisujZapytaniaDoPliku);
            doc.CreateNode(node, "Zaawansowane_zapisujZapytaniaDoPliku_NazwaPliku", Zaawansowane_zapisujZapytaniaDoPliku_NazwaPliku);
            doc.CreateNode(node, "Zaawansowane_informacjaOBledzie", Zaawansowane_informacjaOBledzie);
            doc.CreateNode(node, "DomyslnySerwerDanych", DomyslnySerwerDanych);
            // Read back through ModelInfo.Deserialize.
            doc.CreateNode(node, "DomyslnyModel", DomyslnyModel);
            doc.CreateNode(node, "PotwierdzajZapisDoBazyDanych", PotwierdzajZapisDoBazyDanych);
            doc.CreateNode(node, "PotwierdzajProcesowanieKostki", PotwierdzajProcesowanieKostki);
            doc.CreateNode(node, "TraktujPusteKomorkiJako0", TraktujPusteKomorkiJako0);
            doc.CreateNode(node, "StosujKonwersjeTypow", StosujKonwersjeTypow);
            doc.CreateNode(node, "StosujKonwersjeTypowAsystentImportu", StosujKonwersjeTypowAsystentImportu);
            doc.CreateNode(node, "PokazujOknoPrzewodnikaPrzyStarcie", PokazujOknoPrzewodnikaPrzyStarcie);
            doc.CreateNode(node, "PokazujDostepnoscAktualizacji", PokazujDostepnoscAktualizacji);

            // The flag and the folder are written before the folder is refreshed below. As a
            // result, a refreshed value reaches the XML only on a later Serialize call.
            doc.CreateNode(node, "SciezkaZapisywanychOtwieranychPlikowExcelUzywana", SciezkaZapisywanychOtwieranychPlikowExcelUzywana);
            doc.CreateNode(node, "SciezkaZapisywanychOtwieranychPlikowExcel", SciezkaZapisywanychOtwieranychPlikowExcel);

            // When the flag is set, the folder the connector currently uses for opening and saving
            // replaces the stored one, unless it returns null or empty. This step depends on
            // ModulStartowy.Connector being reachable whenever Serialize runs with the flag set.
            string sciezka;
            if (SciezkaZapisywanychOtwieranychPlikowExcelUzywana)
            {
                sciezka = ModulStartowy.Connector.GetDefaultOpenSaveFileDir();
                if (!string.IsNullOrEmpty(sciezka))
                    SciezkaZapisywanychOtwieranychPlikowExcel = sciezka;
            }
            doc.CreateNode(node, "SciezkaZrodelDanychIxdavel", SciezkaZrodelDanychIxdavel);

            // CreateNode returns the element, so the publish-in-source-folder flag can be attached
            // to it. bool.ToString produces "True" or "False", which Deserialize parses with
            // Lib.Conv.ToBoolean.
            XmlNode nodePublikacja = doc.CreateNode(node, "SciezkaPublikowanychSkoroszytow", SciezkaPublikowanychSkoroszytow);
            doc.CreateAttribute(nodePublikacja, "publikujWKataloguZrodlowym", publikujWKataloguZrodlowym.ToString());

            doc.CreateNode(node, "SciezkaKomunikatow", SciezkaKomunikatow);
            doc.CreateNode(node, "SciezkaLokalnegoSerweraSZ", SciezkaLokalnegoSerweraSZ);
            doc.CreateNode(node, "SciezkaSchematowModeliSZ", SciezkaSchematowModeliSZ);
            
            doc.CreateNode(node, "UzywajWebServiceDoPolaczenZAS", uzywajWebServiceDoPolaczenZAS);
            doc.CreateNode(node, "IloscZapytanWPaczceWebService", iloscZapytanWPaczceWebService);

            doc.CreateNode(node, "DomyslnaMiara", domyslnaMiara);

            doc.CreateNode(node, "OknoWybierzKomorkeX", oknoWybierzKomorkeX);
            doc.CreateNode(node, "OknoWybierzKomorkeY", oknoWybierzKomorkeY);

            doc.CreateNode(node, "WyswietlajBledySQL", wyswietlajBledySQL);

            doc.CreateNode(node, "Debug_PokazPrzyciskiTestowania", debug_PokazPrzyciskiTestowania);

            doc.CreateNode(node, "Patch_PrzypisujTworzoneModeleDoNastepujacegoLoginu", patch_PrzypisujTworzoneModeleDoNastepujacegoLoginu);

            // Read back with Enum.Parse only when the stored text is non-empty.
            doc.CreateNode(node, "Jezyk", jezyk);

            //Wersje silnikow
            doc.CreateNode(node, "WersjaSilnikaSQLNCLI", wersjaSilnikaSQLNCLI);
            doc.CreateNode(node, "WersjaSilnikaMSOLAP", wersjaSilnikaMSOLAP);
            // The lowercase element name must match the lookup in Deserialize exactly.
            doc.CreateNode(node, "wersjaSilnikaOLEDB", wersjaSilnikaOLEDB);

            // This name also starts lowercase, and Deserialize uses the same spelling.
            doc.CreateNode(node, "drilowanieTransakcjiMaksymalnaIloscRekordow", drilowanieTransakcjiMaksymalnaIloscRekordow);
            doc.CreateNode(node, "Wykopyrtnij", wykopyrtnij);
            // Written only when true. A false value leaves no element, so on load this flag comes
            // from how the two-argument GetAsBool treats an absent element.
            if (pokazDodatkoweZakladkiWeWlasciwosciachSkoroszytu)
                doc.CreateNode(node, "PokazDodatkoweZakladkiWeWlasciwosciachSkoroszytu", pokazDodatkoweZakladkiWeWlasciwosciachSkoroszytu);

            doc.CreateNode(node, "ProcesowanieKostekPokazKomunikatyWewnetrzne", procesowanieKostekPokazKomunikatyWewnetrzne);
            doc.CreateNode(node, "ZapisujWLoguBledowPelnaPostacMiary", zapisujWLoguBledowPelnaPostacMiary);

            // Both limits are read back with 3 and 50 as their fallback arguments.
            doc.CreateNode(node, "MaksymalnaIloscWymiarowWIndeksieTabeliDane", maksymalnaIloscWymiarowWIndeksieTabeliDane);
            doc.CreateNode(node, "MinimalnyProgDlaWymiaruWIndeksieTabeliDane", minimalnyProgDlaWymiaruWIndeksieTabeliDane);
        }

        //Deserializacja
        public static ConstsClass Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            // A null serializer or node yields a fresh instance with initializer values, without
            // touching the disk or the language manager.
            if ((doc == null) || (node == null))
                return new ConstsClass();

            // Starts from a default instance, so any setting not assigned below keeps its
            // initializer.
            ConstsClass retObj = new ConstsClass();

            // A node with no children is handled like a null one: defaults are returned,
            // UtworzSciezki is not called and Jezyk is not assigned.
            if (node.ChildNodes.Count > 0)
            {
                // Read without a fallback argument, so the initializer of 100 is replaced by
                // whatever GetAsInt returns.
                retObj.maksymalnaLiczbaKomunikatow = doc.GetAsInt(node, "MaksymalnaLiczbaKomunikatow");
                // Enum.Parse throws ArgumentException when the text it receives is empty or
                // matches no member. Nothing here catches that exception, so one bad value aborts
                // the whole load.
                retObj.KierunekScalaniaZaznaczonychZakresow = (KierunkiScalaniaZaznaczonychZakresow)Enum.Parse(typeof(KierunkiScalaniaZaznaczonychZakresow), doc.GetAsString(node, "KierunekScalaniaZaznaczonychZakresow"));
                // The instance under construction is passed as the parent object.
                retObj.TrybPracyAutomatyczny = TrybyPracyClass.Deserialize(retObj, doc, doc.GetChild(node, "TrybPracyAutomatyczny"));

                // Only the semi-automatic preset is checked for an absent element; when it is
                // absent, the preset created by the field initializer is kept. The other presets
                // are read without this check.
                XmlNode trybPracyPolautomatyczny = doc.GetChild(node, "TrybPracyPolautomatyczny");
                if (trybPracyPolautomatyczny != null)
                    retObj.TrybPracyPolautomatyczny = TrybyPracyClass.Deserialize(retObj, doc, doc.GetChild(node, "TrybPracyPolautomatyczny"));

                retObj.TrybPracyReczny = TrybyPracyClass.Deserialize(retObj, doc, doc.GetChild(node, "TrybPracyReczny"));
                retObj.TrybPracyBezBufora = TrybyPracyClass.Deserialize(retObj, doc, doc.GetChild(node, "TrybPracyBezBufora"));
                retObj.TrybPracyWlasny = TrybyPracyClass.Deserialize(retObj, doc, doc.GetChild(node, "TrybPracyWlasny"));
                // Goes through the write-only setter, so any stored integer is accepted and
                // resolved later by AktywnyTrybPracy.
                retObj.AktywnyTrybPracy_Set = doc.GetAsInt(node, "AktywnyTrybPracy");
                retObj.Zaawansowane_ignorujNiepoprawneObiektyWymiarow = doc.GetAsBool(node, "Zaawansowane_ignorujNiepoprawneObiektyWymiarow");
                retObj.Zaawansowane_pokazujIkoneELEMENT = doc.GetAsBool(node, "Zaawansowane_pokazujIkoneELEMENT");
                retObj.Zaawansowane_ignorujNieistniejaceKonta = doc.GetAsBool(node, "Zaawansowane_ignorujNieistniejaceKonta");
                // This call and the two start-up flags further down pass true as a third argument,
                // matching their initializers. The remaining flags rely on the two-argument
                // GetAsBool.
                retObj.Zaawansowane_domyslnieStosujGwiazdkeOLAP = doc.GetAsBool(node, "Zaawansowane_domyslnieStosujGwiazdkeOLAP", true);
                retObj.Zaawansowane_domyslnieStosujGwiazdkeSQL = doc.GetAsBool(node, "Zaawansowane_domyslnieStosujGwiazdkeSQL");
                retObj.Zaawansowane_domyslnieUsuwajKropkiOLAP = doc.GetAsBool(node, "Zaawansowane_domyslnieUsuwajKropkiOLAP");
                retObj.Zaawansowane_domyslnieUsuwajKropkiSQL = doc.GetAsBool(node, "Zaawansowane_domyslnieUsuwajKropkiSQL");
                retObj.Zaawansowane_zapisujZapytaniaDoPliku = doc.GetAsBool(node, "Zaawansowane_zapisujZapytaniaDoPliku");
                retObj.Zaawansowane_zapisujZapytaniaDoPliku_NazwaPliku = doc.GetAsString(node, "Zaawansowane_zapisujZapytaniaDoPliku_NazwaPliku");
                // Follows the same Enum.Parse rule as the merge direction above.
                retObj.Zaawansowane_informacjaOBledzie = (RodzajInformacjiOBledzie)Enum.Parse(typeof(RodzajInformacjiOBledzie), doc.GetAsString(node, "Zaawansowane_informacjaOBledzie"));
                retObj.PotwierdzajZapisDoBazyDanych = doc.GetAsBool(node, "PotwierdzajZapisDoBazyDanych");
                retObj.PotwierdzajProcesowanieKostki = doc.GetAsBool(node, "PotwierdzajProcesowanieKostki");
                retObj.TraktujPusteKomorkiJako0 = doc.GetAsBool(node, "TraktujPusteKomorkiJako0");
                retObj.StosujKonwersjeTypow = doc.GetAsBool(node, "StosujKonwersjeTypow");
                retObj.StosujKonwersjeTypowAsystentImportu = doc.GetAsBool(node, "StosujKonwersjeTypowAsystentImportu");
                retObj.PokazujOknoPrzewodnikaPrzyStarcie = doc.GetAsBool(node, "PokazujOknoPrzewodnikaPrzyStarcie", true);
                retObj.PokazujDostepnoscAktualizacji = doc.GetAsBool(node, "PokazujDostepnoscAktualizacji", true);
                retObj.DomyslnySerwerDanych = doc.GetAsString(node, "DomyslnySerwerDanych");
                // ModelInfo.Deserialize receives whatever GetChild returns, including when the
                // stored node has no DomyslnyModel element.
                retObj.DomyslnyModel = ModelInfo.Deserialize(retObj, doc, doc.GetChild(node, "DomyslnyModel"));
                // The flag is read before the path because the empty-path fallback just below
                // depends on it.
                retObj.SciezkaZapisywanychOtwieranychPlikowExcelUzywana = doc.GetAsBool(node, "SciezkaZapisywanychOtwieranychPlikowExcelUzywana");
                // A stored path may contain the {userdocs} token, which is replaced with
                // Sciezki.UserData. For example, "{userdocs}Ixdavel\Skoroszyty" becomes exactly
                // the text of defSciezkaZapisywanychOtwieranychPlikowExcel.
                retObj.SciezkaZapisywanychOtwieranychPlikowExcel = doc.GetAsString(node, "SciezkaZapisywanychOtwieranychPlikowExcel").Replace("{userdocs}", Sciezki.UserData);
                // Unlike the other folders, this one falls back to its default only when the flag
                // is set. With the flag off an empty string remains, and UtworzSciezki then
                // creates nothing for it.
                if (retObj.SciezkaZapisywanychOtwieranychPlikowExcelUzywana)
                    if (string.IsNullOrEmpty(retObj.SciezkaZapisywanychOtwieranychPlikowExcel))
                        retObj.SciezkaZapisywanychOtwieranychPlikowExcel = defSciezkaZapisywanychOtwieranychPlikowExcel;
                
                // An empty result after substitution falls back to the default. This line writes
                // the field directly, while the others use properties; the effect is the same
                // because those properties are plain wrappers.
                retObj.SciezkaZrodelDanychIxdavel = doc.GetAsString(node, "SciezkaZrodelDanychIxdavel").Replace("{userdocs}", Sciezki.UserData);
                if (string.IsNullOrEmpty(retObj.SciezkaZrodelDanychIxdavel))
                    retObj.sciezkaZrodelDanychIxdavel = defSciezkaZrodelDanychIxdavel;

                // The publication flag comes from an attribute on the path element. When that
                // element is absent or has no attributes, the flag keeps its initial false.
                XmlNode nodePublikacja = doc.GetChild(node, "SciezkaPublikowanychSkoroszytow");
                if ((nodePublikacja != null) && (nodePublikacja.Attributes.Count > 0))
                    retObj.PublikujWKataloguZrodlowym = Lib.Conv.ToBoolean(nodePublikacja.Attributes["publikujWKataloguZrodlowym"].Value);

                retObj.SciezkaPublikowanychSkoroszytow = doc.GetAsString(node, "SciezkaPublikowanychSkoroszytow").Replace("{userdocs}", Sciezki.UserData);
                if (string.IsNullOrEmpty(retObj.SciezkaPublikowanychSkoroszytow))
                    retObj.SciezkaPublikowanychSkoroszytow = defSciezkaPublikowanychSkoroszytow;
                
                retObj.SciezkaKomunikatow = doc.GetAsString(node, "SciezkaKomunikatow").Replace("{userdocs}", Sciezki.UserData);
                if (string.IsNullOrEmpty(retObj.SciezkaKomunikatow))
                    retObj.SciezkaKomunikatow = defSciezkaKomunikatow;
                
                retObj.SciezkaLokalnegoSerweraSZ = doc.GetAsString(node, "SciezkaLokalnegoSerweraSZ").Replace("{userdocs}", Sciezki.UserData);
                if (string.IsNullOrEmpty(retObj.SciezkaLokalnegoSerweraSZ))
                    retObj.SciezkaLokalnegoSerweraSZ = defSciezkaLokalnegoSerweraSZ;

                retObj.SciezkaSchematowModeliSZ = doc.GetAsString(node, "SciezkaSchematowModeliSZ").Replace("{userdocs}", Sciezki.UserData);
                if (string.IsNullOrEmpty(retObj.SciezkaSchematowModeliSZ))
                    retObj.SciezkaSchematowModeliSZ = defSciezkaSchematowModeliSZ;

                // Called only after every folder path has its final value, so the folders it
                // creates are the resolved ones. Its result is ignored here, so a folder that
                // cannot be created does not stop the load.
                retObj.UtworzSciezki();

                retObj.UzywajWebServiceDoPolaczenZAS = doc.GetAsBool(node, "UzywajWebServiceDoPolaczenZAS");
                // Read with no fallback argument and no bounds check.
                retObj.IloscZapytanWPaczceWebService = doc.GetAsInt(node, "IloscZapytanWPaczceWebService");
                // The fallback "MIARA" matches the field initializer.
                retObj.DomyslnaMiara = doc.GetAsString(node, "DomyslnaMiara", "MIARA");

                retObj.OknoWybierzKomorkeX = doc.GetAsInt(node, "OknoWybierzKomorkeX", 0);
                retObj.OknoWybierzKomorkeY = doc.GetAsInt(node, "OknoWybierzKomorkeY", 0);

                retObj.wyswietlajBledySQL = doc.GetAsBool(node, "WyswietlajBledySQL", false);

                retObj.Debug_PokazPrzyciskiTestowania = doc.GetAsBool(node, "Debug_PokazPrzyciskiTestowania", false);
                retObj.Patch_PrzypisujTworzoneModeleDoNastepujacegoLoginu = doc.GetAsString(node, "Patch_PrzypisujTworzoneModeleDoNastepujacegoLoginu", "");

                // An empty stored language falls back to Polish. Both branches assign through the
                // Jezyk setter, so every load that reaches this point switches the global
                // language.
                if (doc.GetAsString(node, "Jezyk") != "")
                    retObj.Jezyk = (MenadzerJezykow.Lang)Enum.Parse(typeof(MenadzerJezykow.Lang), doc.GetAsString(node, "Jezyk"));
                else
                    retObj.Jezyk = MenadzerJezykow.Lang.pl;

                //Wersje silnikow

                if (doc.GetAsString(node, "WersjaSilnikaSQLNCLI") != "")
                    retObj.wersjaSilnikaSQLNCLI = doc.GetAsString(node, "WersjaSilnikaSQLNCLI");
                else
                    retObj.wersjaSilnikaSQLNCLI = "";

                // An empty stored value replaces the "MSOLAP.4" initializer with an empty string
                // instead of keeping it.
                if (doc.GetAsString(node, "WersjaSilnikaMSOLAP") != "")
                    retObj.wersjaSilnikaMSOLAP = doc.GetAsString(node, "WersjaSilnikaMSOLAP");
                else
                    retObj.wersjaSilnikaMSOLAP = "";

                // Uses the same lowercase element name that Serialize writes.
                if (doc.GetAsString(node, "wersjaSilnikaOLEDB") != "")
                    retObj.wersjaSilnikaOLEDB = doc.GetAsString(node, "wersjaSilnikaOLEDB");
                else
                    retObj.wersjaSilnikaOLEDB = "";

                // Also looked up under the lowercase name that Serialize writes.
                retObj.drilowanieTransakcjiMaksymalnaIloscRekordow = doc.GetAsInt(node, "drilowanieTransakcjiMaksymalnaIloscRekordow", 0);
                retObj.wykopyrtnij = doc.GetAsBool(node, "Wykopyrtnij");
                // Serialize writes this element only when the flag is true, so a false setting
                // arrives here as an absent element.
                retObj.pokazDodatkoweZakladkiWeWlasciwosciachSkoroszytu = doc.GetAsBool(node, "PokazDodatkoweZakladkiWeWlasciwosciachSkoroszytu");
                retObj.procesowanieKostekPokazKomunikatyWewnetrzne = doc.GetAsBool(node, "ProcesowanieKostekPokazKomunikatyWewnetrzne");
                retObj.zapisujWLoguBledowPelnaPostacMiary = doc.GetAsBool(node, "ZapisujWLoguBledowPelnaPostacMiary");

                // The fallbacks 3 and 50 match the field initializers.
                retObj.maksymalnaIloscWymiarowWIndeksieTabeliDane = doc.GetAsInt(node, "MaksymalnaIloscWymiarowWIndeksieTabeliDane", 3);
                retObj.minimalnyProgDlaWymiaruWIndeksieTabeliDane = doc.GetAsInt(node, "MinimalnyProgDlaWymiaruWIndeksieTabeliDane", 50);
            }

            // Returned even if UtworzSciezki could not create some folders.
            return retObj;
        }

        /// <summary>
        /// Makes sure all six configured folders exist, in a fixed order. Every call runs
        /// regardless of earlier failures, but only the workbook folder's result is returned, so
        /// false means only that this last folder could not be made.
        /// </summary>
        public bool UtworzSciezki()
        {
            SprawdzLubUtworzKatalog(SciezkaZrodelDanychIxdavel);
            SprawdzLubUtworzKatalog(SciezkaPublikowanychSkoroszytow);
            SprawdzLubUtworzKatalog(SciezkaKomunikatow);
            SprawdzLubUtworzKatalog(SciezkaLokalnegoSerweraSZ);
            SprawdzLubUtworzKatalog(SciezkaSchematowModeliSZ);
            // Runs last, so an empty workbook path with the flag off returns true without creating
            // anything.
            return SprawdzLubUtworzKatalog(SciezkaZapisywanychOtwieranychPlikowExcel);
        }

        /// <summary>
        /// Returns true when the path is null or whitespace (nothing to do), when the folder
        /// already exists, or after creating it. Any exception from the check or the creation, such
        /// as from invalid characters or denied access, is swallowed and reported as false.
        /// </summary>
        public static bool SprawdzLubUtworzKatalog(string katalog)
        {
            try
            {
                // The Trim test treats a path made only of spaces the same as an empty one.
                if ((katalog != null) && (katalog.Trim() != ""))
                    if (!Directory.Exists(katalog))
                        Directory.CreateDirectory(katalog);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

    }
}
