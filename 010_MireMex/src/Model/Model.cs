/*
 * Holds one analytical model: its data server, optional OLAP cube, business model, measures,
 * dimensions and an in-memory tree of dimension attribute values. Deserialize rebuilds a model
 * from XML and, for published models, lets MenadzerModelu correct it against the physical
 * database. Import and edit methods queue structure changes in the ListaOperacji singleton, which
 * Publikuj runs through a server-specific database creator and then empties. PublikujKostkeOLAP
 * joins many string builders into one XMLA format string, sends it and a ProcessFull batch, then
 * registers the model as a local source. Static helpers validate names and version numbers, and
 * three methods build versioning SQL.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using System.Data;
using System.Security.Cryptography;

using Lib;
using Lib.Serializer;

using ExcelConnector;

using MireMex.Managers;
using MireMex.Model.Serwery;
using MireMex.Model.Struktura;
using MireMex.Model.Struktura.KreatorBazyDanych;
using MireMex.Model.Struktura.KreatorBazyDanych.Obiekty;
using MireMex.Model.Struktura.KreatorBazyDanych.Operacje;
using MireMex.Model.Struktura.Uprawnienia.Menadzer;
using MireMex.Model.Zrodla;
using MireMex.Plugins.Model;

namespace MireMex.Model
{
    using UtilMSSQL = MireMex.Plugins.Model.UtilMSSQL;
    /// <summary>
    /// One model object owns its measures, dimensions, business model, data server and optional
    /// OLAP cube, plus the in-memory tree of dimension attribute values. Measures and dimensions
    /// point back to it through their Model property, which AktualizujImportowanymModelem re-points
    /// after taking over an imported model's lists. Structure edits are not applied to the database
    /// here; they are added as operations to the ListaOperacji singleton and executed later by
    /// Publikuj.
    /// </summary>
    [Serializable]
    public class Model
    {
        //nazwy zablokowane na poziomie bazy danych 
        private static readonly char[] ZakazaneZnaki = new char[] { '.', ',', ';', '\'', '`', ':', '/', '\\', '*', '|', '?', '"', '&', '%', '$', '!', '+', '=', '(', ')', '[', ']', '{', '}', '<', '>' };
        /// <summary>
        /// Only the first character is checked against these digits (IndexOfAny(...) == 0 in
        /// CzyNazwaOLAPPoprawna), so "1rok" is rejected while "rok1" passes.
        /// </summary>
        private static readonly char[] ZakazanePierwszeZnaki = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
        /// <summary>
        /// CzyWartoscSQLPoprawna rejects a value containing any of these three characters anywhere,
        /// e.g. "a[b" fails while "a-b" passes.
        /// </summary>
        private static readonly char[] ZakazaneZnakiSQL = new char[] { '[', ']', '~' };

        /// <summary>
        /// Matched against the whole name after Trim and ToUpper, so " sum " is rejected as "SUM"
        /// while "SUMA" or "SUM_1" pass; a listed word inside a longer name is not detected.
        /// </summary>
        private static readonly List<string> ZakazaneSlowa = new List<string>(new string[] { "ABSOLUTE", "ACTIONPARAMETERSET", "ADDCALCULATEDMEMBERS", "AFTER", "AGGREGATE", "ALL", "ALLMEMBERS", "ANCESTOR", "ANCESTORS", "AND", "AS", "ASC", "ASCENDANTS", "AVERAGE", "AXIS", "BASC", "BDESC", "BEFORE", "BEFORE_AND_AFTER", "BOTTOMCOUNT", "BOTTOMPERCENT", "BOTTOMSUM", "BY", "CACHE", "CALCULATE", "CALCULATION", "CALCULATIONCURRENTPASS", "CALCULATIONPASSVALUE", "CALCULATIONS", "CALL", "CELL", "CELLFORMULASETLIST", "CHAPTERS", "CHILDREN", "CLEAR", "CLOSINGPERIOD", "COALESCEEMPTY", "COLUMN", "COLUMNS", "CORRELATION", "COUNT", "COUSIN", "COVARIANCE", "COVARIANCEN", "CREATE", "CREATEPROPERTYSET", "CREATEVIRTUALDIMENSION", "CROSSJOIN", "CUBE", "CURRENT", "CURRENTCUBE", "CURRENTMEMBER", "DEFAULTMEMBER", "DEFAULT_MEMBER", "DESC", "DESCENDANTS", "DESCRIPTION", "DIMENSION", "DIMENSIONS", "DISTINCT", "DISTINCTCOUNT", "DRILLDOWNLEVEL", "DRILLDOWNLEVELBOTTOM", "DRILLDOWNLEVELTOP", "DRILLDOWNMEMBER", "DRILLDOWNMEMBERBOTTOM", "DRILLDOWNMEMBERTOP", "DRILLUPLEVEL", "DRILLUPMEMBER", "DROP", "EMPTY", "END", "ERROR", "EXCEPT", "EXCLUDEEMPTY", "EXTRACT", "FALSE", "FILTER", "FIRSTCHILD", "FIRSTSIBLING", "FOR", "FREEZE", "FROM", "GENERATE", "GLOBAL", "GROUP", "GROUPING", "HEAD", "HIDDEN", "HIERARCHIZE", "HIERARCHY", "IGNORE", "IIF", "INCLUDEEMPTY", "INDEX", "INTERSECT", "IS", "ISANCESTOR", "ISEMPTY", "ISGENERATION", "ISLEAF", "ISSIBLING", "ITEM", "LAG", "LASTCHILD", "LASTPERIODS", "LASTSIBLING", "LEAD", "LEAVES", "LEVEL", "LEVELS", "LINKMEMBER", "LINREGINTERCEPT", "LINREGPOINT", "LINREGR2", "LINREGSLOPE", "LINREGVARIANCE", "LOOKUPCUBE", "MAX", "MEASURE", "MEDIAN", "MEMBER", "MEMBERS", "MEMBERTOSTR", "MIN", "MTD", "NAME", "NAMETOSET", "NEST", "NEXTMEMBER", "NON", "NONEMPTYCROSSJOIN", "NOT_RELATED_TO_FACTS", "NO_ALLOCATION", "NO_PROPERTIES", "NULL", "ON", "OPENINGPERIOD", "OR", "PAGES", "PARALLELPERIOD", "PARENT", "PASS", "PERIODSTODATE", "POST", "PREDICT", "PREVMEMBER", "PROPERTIES", "PROPERTY", "QTD", "RANK", "RECURSIVE", "RELATIVE", "ROLLUPCHILDREN", "ROOT", "ROWS", "SCOPE", "SECTIONS", "SELECT", "SELF", "SELF_AND_AFTER", "SELF_AND_BEFORE", "SELF_BEFORE_AFTER", "SESSION", "SET", "SETTOARRAY", "SETTOSTR", "SORT", "STDDEV", "STDDEVP", "STDEV", "STDEVP", "STORAGE", "STRIPCALCULATEDMEMBERS", "STRTOMEMBER", "STRTOSET", "STRTOTUPLE", "STRTOVAL", "STRTOVALUE", "SUBSET", "SUM", "TAIL", "THIS", "TOGGLEDRILLSTATE", "TOPCOUNT", "TOPPERCENT", "TOPSUM", "TOTALS", "TREE", "TRUE", "TUPLETOSTR", "TYPE", "UNION", "UNIQUE", "UNIQUENAME", "UPDATE", "USE", "USERNAME", "USE_EQUAL_ALLOCATION", "USE_WEIGHTED_ALLOCATION", "USE_WEIGHTED_INCREMENT", "VALIDMEASURE", "VALUE", "VAR", "VARIANCE", "VARIANCEP", "VARP", "VISUAL", "VISUALTOTALS", "WHERE", "WITH", "WTD", "XOR", "YTD" });
        /// <summary>
        /// Maps each Polish diacritic letter, lower and upper case, to its plain ASCII letter for
        /// KonwertujNaNazweSQL; characters neither listed here nor ASCII letters or digits become
        /// underscores there.
        /// </summary>
        private static readonly Dictionary<char, char> KonwersjeZnakowNazwySql = new Dictionary<char, char>()
        { {'ą','a'},
          {'ć','c'},
          {'ę','e'},
          {'ł','l'},
          {'ń','n'},
          {'ó','o'},
          {'ś','s'},
          {'ż','z'},
          {'ź','z'},
          {'Ą','A'},
          {'Ć','C'},
          {'Ę','E'},
          {'Ł','L'},
          {'Ń','N'},
          {'Ó','O'},
          {'Ś','S'},
          {'Ż','Z'},
          {'Ź','Z'},
        };

        /// <summary>
        /// Every list is created empty here, so Deserialize and other callers can add to Miary,
        /// Wymiary and the value lists without null checks; the remaining flags and enums keep
        /// their default values until Deserialize or a setter assigns them.
        /// </summary>
        public Model(int _identyfikator, int _identyfikatorModeluMacierzystego, String _nazwa, String _opisUzytkownika, bool _opublikowany)
        {
            // The business model receives this model as its owner before anything else is set, so
            // its own methods can reach the model from the start.
            this.modelBiznesowy = new ModelBiznesowy(this);

            this.miary = new List<Measure>();
            this.wymiary = new List<Wymiar>();

            this.listaMapowan = new List<Mapowanie>();
            this.listaMapowanAtrybutowWymiarow = new List<MapowanieAtrybutuWymiaru>();
            this.listaWartosciAtrybutowWymiarow = new List<WartoscAtrybutuWymiaru>();
            this.listaWartosciAtrybutowWymiarowUsunietych = new List<WartoscAtrybutuWymiaru>();

            this.nazwySQLMiarUsunietych = new List<string>();

            identyfikator = _identyfikator;
            nazwa = _nazwa;
            // The SQL name is derived from the display name, e.g. "Zysk roczny" becomes
            // "Zysk_roczny"; the Nazwa setter runs the same conversion.
            nazwaSQL = KonwertujNaNazweSQL(_nazwa);
            identyfikatorModeluMacierzystego = _identyfikatorModeluMacierzystego;
            opisUzytkownika = _opisUzytkownika;
            opublikowany = _opublikowany;

            this.atrybutyWymiarowWWersjonowaniuMiar = new List<string>();
        }

        /// <summary>
        /// Set by PublikujKostkeOLAP when access control is on and the cube is a local cube; the
        /// tbl__dane view builder later reads AU.Grupa, so it depends on that step having run
        /// first.
        /// </summary>
        private AutentykacjaUzytkownik _AU; //add 09.02.2010
        /// <summary>
        /// Autentykacja użytkownika do edycji obiektu
        /// </summary>
        /// <remarks>
        /// znaczi tylko w trakcie edycji
        /// </remarks>
        public AutentykacjaUzytkownik AU //add 09.02.2010
        {
            get { return _AU; }
            set { _AU = value; }
        }
        /// <summary>
        /// Uprawnienia zalogowanego użytkownika do edycji obiektu
        /// </summary>
        /// <remarks>
        /// znaczi tylko w trakcie edycji
        /// </remarks>
        private UprawnieniaGrupy _UPRAWNIENIA; //add 09.02.2010
        /// <summary>
        /// Filled in PublikujKostkeOLAP from the authenticated user's group; the measure column
        /// builder reads UprawnieniaMiar from it to leave out measures the group cannot read.
        /// </summary>
        public UprawnieniaGrupy UPRAWNIENIA //add 09.02.2010
        {
            get { return _UPRAWNIENIA; }
            set { _UPRAWNIENIA = value; }
        }

        //-----
        private Serwery.ISerwerDanych serwerDanych = null;
        /// <summary>
        /// The concrete type of this server (SerwerDanychMsSQL or SerwerDanychMsAccess) selects the
        /// database creator in Publikuj and Deserialize, the SQL text in the version display
        /// expression and join style, and the connection string format in the OLAP data-source
        /// builders.
        /// </summary>
        public Serwery.ISerwerDanych SerwerDanych
        {
            get { return serwerDanych; }
            set
            {
                serwerDanych = value;
            }
        }
        //------
        private KostkaOLAP kostkaOLAP = null;
        /// <summary>
        /// A null cube means the model has no OLAP publication; PublikujKostkeOLAP returns at once
        /// in that case and GetInfo reports it as false.
        /// </summary>
        public KostkaOLAP KostkaOLAP
        {
            get { return kostkaOLAP; }
            set
            {
                kostkaOLAP = value;
            }
        }
        //-----
        private bool opublikowany;
        /// <summary>
        /// When true, Deserialize compares the stored structure with the physical database and
        /// PublikujKostkeOLAP registers the model as a local source; AktualizujImportowanymModelem
        /// sets it back to false at its end.
        /// </summary>
        public bool Opublikowany
        {
            get { return opublikowany; }
            set { opublikowany = value; }
        }

        //------
        private int identyfikator;
        public int Identyfikator
        {
            get { return identyfikator; }
            set { identyfikator = value; }
        }
        //------
        private string nazwa;
        public string Nazwa
        {
            get { return nazwa; }
            set 
            {
                // Setting the display name also recomputes nazwaSQL, so an SQL name assigned
                // earlier through NazwaSQL is overwritten.
                nazwa = value;
                nazwaSQL = KonwertujNaNazweSQL(value);
            }
        }
        //------
        private string nazwaSQL;
        /// <summary>
        /// Unlike Nazwa, this setter changes only the SQL name and leaves the display name as it
        /// is.
        /// </summary>
        public string NazwaSQL
        {
            get { return nazwaSQL; }
            set { nazwaSQL = value; }
        }
        public string NazwaSQLBazy
        {
            // Database name made by a fixed prefix, e.g. NazwaSQL "Sprzedaz" gives "_sz_Sprzedaz";
            // it names the model database for the creators, the business model read, the
            // permission lookups and the OLAP data source catalog.
            get { return "_sz_" + nazwaSQL; }
        }

        private int identyfikatorModeluMacierzystego;
        /// <summary>
        /// AktualizujImportowanymModelem resets this to int.MinValue, the same marker the file uses
        /// when it clears other identifiers.
        /// </summary>
        public int IdentyfikatorModeluMacierzystego
        {
            get { return identyfikatorModeluMacierzystego; }
            set { identyfikatorModeluMacierzystego = value; }
        }
        private string opisUzytkownika;
        public string OpisUzytkownika
        {
            get { return opisUzytkownika; }
            set { opisUzytkownika = value; }
        }

        public bool PosiadaMiaryKalkulowane
        {
            get
            {
                // Stops at the first calculated measure; an empty measure list gives false, and
                // then PublikujKostkeOLAP emits no MdxScripts element.
                foreach (Measure a in this.miary)
                {
                    if (a.Kalkulowana) { return true; }
                }
                return false;
            }
        }
        //------
        private ModelBiznesowy modelBiznesowy;
        public ModelBiznesowy ModelBiznesowy
        {
            get { return modelBiznesowy; }
            set { modelBiznesowy = value; }
        }
        //------
        private List<Measure> miary;
        public List<Measure> Miary
        {
            get { return miary; }
            set { miary = value; }
        }

        /// <summary>
        /// Zwraca miary fizyczne, tj. takie, które nie są miarami wyliczeniowymi
        /// </summary>
        public List<Measure> MiaryFizyczne
        {
            get
            {
                // A new list is built on each read, so adding to or removing from the result does
                // not change miary; the order of miary is kept.
                List<Measure> lista = new List<Measure>();
                foreach (Measure a in this.miary)
                {
                    if (!a.Kalkulowana) { lista.Add(a); }
                }
                return lista;
            }
        }

        //--------
        private List<Wymiar> wymiary;
        public List<Wymiar> Wymiary
        {
            get { return wymiary; }
            set { wymiary = value; }
        }
        //------
        private List<Mapowanie> listaMapowan = null;
        public List<Mapowanie> ListaMapowan
        {
            get { return listaMapowan; }
            set { listaMapowan = value; }
        }
        //------
        private List<MapowanieAtrybutuWymiaru> listaMapowanAtrybutowWymiarow = null;
        public List<MapowanieAtrybutuWymiaru> ListaMapowanAtrybutowWymiarow
        {
            get { return listaMapowanAtrybutowWymiarow; }
            set { listaMapowanAtrybutowWymiarow = value; }
        }
        //------
        private List<WartoscAtrybutuWymiaru> listaWartosciAtrybutowWymiarow = null;
        public List<WartoscAtrybutuWymiaru> ListaWartosciAtrybutowWymiarow
        {
            get { return listaWartosciAtrybutowWymiarow; }
            set { listaWartosciAtrybutowWymiarow = value; }
        }
        //------
        private List<WartoscAtrybutuWymiaru> listaWartosciAtrybutowWymiarowUsunietych = null;
        public List<WartoscAtrybutuWymiaru> ListaWartosciAtrybutowWymiarowUsunietych
        {
            get { return listaWartosciAtrybutowWymiarowUsunietych; }
            set { listaWartosciAtrybutowWymiarowUsunietych = value; }
        }

        //-----
        // flaga pomocnicza używana tylko w czasie edycji modelu i przy imporcie modelu
        private bool modelBiznesowyNiewykorzystywany;
        /// <summary>
        /// When true, every OLAP builder leaves out the Model dimension, the tbl__model table and
        /// the _model_id columns, the version INSERT omits _model_id, and
        /// OdczytajElementyModeluBiznesowego returns without reading anything.
        /// </summary>
        public bool ModelBiznesowyNiewykorzystywany
        {
            get { return modelBiznesowyNiewykorzystywany; }
            set { modelBiznesowyNiewykorzystywany = value; }
        }
        //----
        // flaga pomocnicza używana tylko w czasie edycji modelu i przy imporcie modelu
        private bool posiadaWersjonowanieMiar;
        /// <summary>
        /// When true, PublikujKostkeOLAP adds the Wersja and Aktualna dimensions and the _wersja
        /// and _wersja_aktualna columns; AktualizujImportowanymModelem queues
        /// WersjonowanieMiar_Dodaj or WersjonowanieMiar_Usun when an import switches this flag.
        /// </summary>
        public bool PosiadaWersjonowanieMiar
        {
            get { return posiadaWersjonowanieMiar; }
            set { posiadaWersjonowanieMiar = value; }
        }
        //----
        private RodzajWersjonowaniaMiar rodzajWersjonowaniaMiar;
        /// <summary>
        /// Together with RodzajNumerowaniaWersjonowaniaMiar this decides how version numbers are
        /// stored and shown: only WersjonowanieGlobalne combined with LiczbyZCzesciaDziesietna
        /// stores tenths, see OdczytajNumerWersji and the view_wersja expression.
        /// </summary>
        public RodzajWersjonowaniaMiar RodzajWersjonowaniaMiar
        {
            get { return rodzajWersjonowaniaMiar; }
            set { rodzajWersjonowaniaMiar = value; }
        }
        private RodzajNumerowaniaWersjonowaniaMiar rodzajNumerowaniaWersjonowaniaMiar;
        public RodzajNumerowaniaWersjonowaniaMiar RodzajNumerowaniaWersjonowaniaMiar
        {
            get { return rodzajNumerowaniaWersjonowaniaMiar; }
            set { rodzajNumerowaniaWersjonowaniaMiar = value; }
        }
        //----- 
        private List<string> atrybutyWymiarowWWersjonowaniuMiar;
        /// <summary>
        /// SQL names of dimension attributes whose values select a versioned slice of data; each of
        /// the three version query builders resolves every name here and returns null when one
        /// cannot be found.
        /// </summary>
        public List<string> AtrybutyWymiarowWWersjonowaniuMiar
        {
            get { return atrybutyWymiarowWWersjonowaniuMiar; }
            set { atrybutyWymiarowWWersjonowaniuMiar = value; }
        }
        //-----        
        // flaga pomocnicza używana tylko w czasie edycji modelu i przy imporcie modelu
        private bool posiadaKontroleUprawnien;
        /// <summary>
        /// Combined with a local cube, this switches PublikujKostkeOLAP to permission checks and
        /// turns tbl__dane into a filtered view instead of a table in the data source view.
        /// </summary>
        public bool PosiadaKontroleUprawnien
        {
            get { return posiadaKontroleUprawnien; }
            set { posiadaKontroleUprawnien = value; }
        }
        //----
        // Listy potrzebne tylko podczas edycji model. Sa serializowane w przypadku kopiowania modelu.
        private List<string> nazwySQLMiarUsunietych;
        /// <summary>
        /// Not written by Serialize or SerializeWithMembers, and Deserialize leaves it empty.
        /// </summary>
        public List<string> NazwySQLMiarUsunietych
        {
            get { return nazwySQLMiarUsunietych; }
            set { nazwySQLMiarUsunietych = value; }
        }

        //--------------        
        // Metody
        //--------------
        public XmlSerializer Serialize()
        {
            // Writes the model's settings and object graph under one "model" root node; the
            // attribute value tree is left out here and added only by SerializeWithMembers, and
            // neither method writes the mapping lists.
            XmlSerializer xmlS = new XmlSerializer();

            XmlNode node = xmlS.CreateNode(null, "model");

            xmlS.CreateNode(node, "opublikowany", this.opublikowany);

            xmlS.CreateNode(node, "identyfikator", this.identyfikator);
            xmlS.CreateNode(node, "nazwa", this.nazwa);
            xmlS.CreateNode(node, "nazwaSQL", this.nazwaSQL);
            xmlS.CreateNode(node, "identyfikatorModeluMacierzystego", this.identyfikatorModeluMacierzystego);
            xmlS.CreateNode(node, "opisUzytkownika", this.opisUzytkownika);

            // The server, cube, business model and collections are handed over as objects, and
            // Deserialize later expects the serwerDanych node to carry a typSerwera attribute
            // naming the server type.
            xmlS.CreateNode(node, "serwerDanych", this.serwerDanych);
            xmlS.CreateNode(node, "kostkaOLAP", this.kostkaOLAP);
            xmlS.CreateNode(node, "modelBiznesowy", this.modelBiznesowy);
            xmlS.CreateNode(node, "miary", this.miary);
            xmlS.CreateNode(node, "wymiary", this.wymiary);

            xmlS.CreateNode(node, "modelBiznesowyNiewykorzystywany", this.modelBiznesowyNiewykorzystywany);
            xmlS.CreateNode(node, "posiadaWersjonowanieMiar", this.posiadaWersjonowanieMiar);
            xmlS.CreateNode(node, "rodzajWersjonowaniaMiar", this.rodzajWersjonowaniaMiar);
            xmlS.CreateNode(node, "rodzajNumerowaniaWersjonowaniaMiar", this.rodzajNumerowaniaWersjonowaniaMiar);
            xmlS.CreateNode(node, "posiadaKontroleUprawnien", this.posiadaKontroleUprawnien);
            xmlS.CreateNode(node, "atrybutyWymiarowWWersjonowaniuMiar", this.atrybutyWymiarowWWersjonowaniuMiar);

            return xmlS;
        }
        /// <summary>
        /// Same output as Serialize plus the listaWartosciAtrybutowWymiarow node; Deserialize reads
        /// that node only when it is present, so output from either method can be loaded.
        /// </summary>
        public XmlSerializer SerializeWithMembers() //zmiana 28.01.2010 dodoatkowe dwie klukaz kopiowania modelu
        {
            XmlSerializer xmlS = new XmlSerializer();

            XmlNode node = xmlS.CreateNode(null, "model");

            xmlS.CreateNode(node, "opublikowany", this.opublikowany);

            xmlS.CreateNode(node, "identyfikator", this.identyfikator);
            xmlS.CreateNode(node, "nazwa", this.nazwa);
            xmlS.CreateNode(node, "nazwaSQL", this.nazwaSQL);
            xmlS.CreateNode(node, "identyfikatorModeluMacierzystego", this.identyfikatorModeluMacierzystego);
            xmlS.CreateNode(node, "opisUzytkownika", this.opisUzytkownika);

            xmlS.CreateNode(node, "serwerDanych", this.serwerDanych);
            xmlS.CreateNode(node, "kostkaOLAP", this.kostkaOLAP);
            xmlS.CreateNode(node, "modelBiznesowy", this.modelBiznesowy);
            xmlS.CreateNode(node, "miary", this.miary);
            xmlS.CreateNode(node, "wymiary", this.wymiary);

            xmlS.CreateNode(node, "modelBiznesowyNiewykorzystywany", this.modelBiznesowyNiewykorzystywany);
            xmlS.CreateNode(node, "posiadaWersjonowanieMiar", this.posiadaWersjonowanieMiar);
            xmlS.CreateNode(node, "rodzajWersjonowaniaMiar", this.rodzajWersjonowaniaMiar);
            xmlS.CreateNode(node, "rodzajNumerowaniaWersjonowaniaMiar", this.rodzajNumerowaniaWersjonowaniaMiar);
            xmlS.CreateNode(node, "posiadaKontroleUprawnien", this.posiadaKontroleUprawnien);
            xmlS.CreateNode(node, "atrybutyWymiarowWWersjonowaniuMiar", this.atrybutyWymiarowWWersjonowaniuMiar);
            xmlS.CreateNode(node, "listaWartosciAtrybutowWymiarow", this.listaWartosciAtrybutowWymiarow);

            return xmlS;
        }


        /// <summary>
        /// Metoda deserializująca obiekty z zapisu XML
        /// </summary>
        public static Model Deserialize(int _identyfikator, int _identyfikatorModeluMacierzystego, String _nazwa, String _opisUzytkownika, bool _opublikowany, String xml)
        {
            // Identifier, name, description and published flag come from the caller, not from the
            // XML; the nazwa, nazwaSQL and identyfikator nodes written by Serialize are not read,
            // and nazwaSQL is recomputed from _nazwa by the constructor.
            XmlSerializer xS = new XmlSerializer();

            xS.LoadXml(xml);
            // The first child node of the loaded document is taken as the "model" root that
            // Serialize creates.
            XmlNode root = xS.ChildNodes[0];

            XmlNode node;

            MireMex.Model.Model model = new MireMex.Model.Model(_identyfikator, _identyfikatorModeluMacierzystego, _nazwa, _opisUzytkownika, _opublikowany);

            node = xS.GetChild(root, "serwerDanych");

            // Three spellings of each server type name are accepted; any other typSerwera value
            // matches no case and leaves serwerDanych null.
            switch (node.Attributes["typSerwera"].Value)
            {
                //---------------
                //   MS SQL
                //---------------
                case "MireMex.Model.SerwerDanychMsSQL":
                case "MireMex.Model.Serwery.SerwerDanychMsSQL":
                case "Serwery.SerwerDanychMsSQL":
                    model.serwerDanych = Serwery.SerwerDanychMsSQL.Deserialize(null, xS, node);
                    break;
                //---------------
                //   MS ACCESS
                //---------------
                case "MireMex.Model.SerwerDanychMsAccess":
                case "MireMex.Model.Serwery.SerwerDanychMsAccess":
                case "Serwery.SerwerDanychMsAccess":
                    model.serwerDanych = Serwery.SerwerDanychMsAccess.Deserialize(null, xS, node);
                    break;
            }

            // The cube and business model are built with this model as owner; the business model
            // replaces the empty one created by the constructor.
            model.KostkaOLAP = KostkaOLAP.Deserialize(model, xS, xS.GetChild(root, "kostkaOLAP"));
            model.ModelBiznesowy = ModelBiznesowy.Deserialize(model, xS, xS.GetChild(root, "modelBiznesowy"));

            // Measures and dimensions are appended in document order to the lists the constructor
            // created, so the loaded order matches the serialized order.
            foreach (XmlNode nodeMiara in xS.GetChild(root, "miary").ChildNodes)
            {
                model.Miary.Add(Measure.Deserialize(model, xS, nodeMiara));
            }

            foreach (XmlNode nodeWymiar in xS.GetChild(root, "wymiary").ChildNodes)
            {
                model.Wymiary.Add(Wymiar.Deserialize(model, xS, nodeWymiar));
            }

            //zmiana 28.01.2010 nowa lista do kopiowania modelu 
            // PAMIETAC ABY W PRZYPADKU NIEZGODNOSCI ZAWSZE ZMIENIC WERSJE DLA KOPIOWANIA!
            XmlNode node_wawl;
            node_wawl = xS.GetChild(root, "listaWartosciAtrybutowWymiarow");
            // Only output from SerializeWithMembers has this node; once the value tree is loaded,
            // the business model's object identifiers are cleared.
            if (node_wawl != null) 
            {
                foreach (XmlNode nodeWartambw in xS.GetChild(root, "listaWartosciAtrybutowWymiarow").ChildNodes)
                {
                    model.listaWartosciAtrybutowWymiarow.Add(WartoscAtrybutuWymiaru.Deserialize(model, xS, nodeWartambw));
                }
                model.ModelBiznesowy.WyczyscIdentyfikatoryObiektow();
                
            }

            //---
            XmlNode nodeAtrybutyWymiarowWWersjonowaniuMiar = xS.GetChild(root, "atrybutyWymiarowWWersjonowaniuMiar");
            if (nodeAtrybutyWymiarowWWersjonowaniuMiar != null)
            {
                foreach (XmlNode nodeAtrybutWWersjonowaniuMiar in nodeAtrybutyWymiarowWWersjonowaniuMiar.ChildNodes)
                {
                    model.AtrybutyWymiarowWWersjonowaniuMiar.Add(nodeAtrybutWWersjonowaniuMiar.InnerText);
                }
            }

            // Missing flag nodes fall back to false and missing enum nodes to
            // WersjonowanieKlasyczne and LiczbyNaturalne; a present but unknown enum name makes
            // Enum.Parse throw ArgumentException.
            model.ModelBiznesowyNiewykorzystywany = xS.GetAsBool(root, "modelBiznesowyNiewykorzystywany", false);
            model.PosiadaWersjonowanieMiar = xS.GetAsBool(root, "posiadaWersjonowanieMiar", false);
            String rodzajWersjonowaniaMiar = xS.GetAsString(root, "rodzajWersjonowaniaMiar", "WersjonowanieKlasyczne");
            model.RodzajWersjonowaniaMiar = (RodzajWersjonowaniaMiar)Enum.Parse(typeof(RodzajWersjonowaniaMiar), rodzajWersjonowaniaMiar);
            String rodzajNumerowaniaWersjonowaniaMiar = xS.GetAsString(root, "rodzajNumerowaniaWersjonowaniaMiar", "LiczbyNaturalne");
            model.RodzajNumerowaniaWersjonowaniaMiar = (RodzajNumerowaniaWersjonowaniaMiar)Enum.Parse(typeof(RodzajNumerowaniaWersjonowaniaMiar), rodzajNumerowaniaWersjonowaniaMiar);
            model.PosiadaKontroleUprawnien = xS.GetAsBool(root, "posiadaKontroleUprawnien", false);


            // For a server of neither known type both structures stay null and no correction
            // happens; a correction also needs at least one physical table.
            if (model.opublikowany)
            {
                // Sprawdzenie, czy fizyczna struktura model uległa zmianie. 
                // Taka zmiana może nastąpić na skutek np. modyfikacji pliku ze zdefiniowaną strukturą modelu
                BazaDanych fizycznaStruktura = null;
                BazaDanych stalaStruktura = null;

                if (model.serwerDanych is SerwerDanychMsSQL)
                {
                    KreatorBazyDanychMsSQL kreatorBazyDanych = new KreatorBazyDanychMsSQL(model.NazwaSQLBazy, (SerwerDanychMsSQL)model.serwerDanych);
                    kreatorBazyDanych.ZwrocPoprawionaFizycznaStrukture(out fizycznaStruktura, out stalaStruktura);
                }
                else if (model.serwerDanych is SerwerDanychMsAccess)
                {
                    KreatorBazyDanychMsAccess kreatorBazyDanych = new KreatorBazyDanychMsAccess(model.NazwaSQLBazy, (SerwerDanychMsAccess)model.serwerDanych);
                    kreatorBazyDanych.ZwrocPoprawionaFizycznaStrukture(out fizycznaStruktura, out stalaStruktura);
                }

                if (fizycznaStruktura != null && stalaStruktura != null && fizycznaStruktura.Tabele.Count > 0)
                    MenadzerModelu.Instance.PoprawStruktureModelu(model, fizycznaStruktura, stalaStruktura);
            }
            return model;
        }
        //-----------

        public static String KonwertujNaNazweSQL(String _nazwa)
        {
            // Builds the SQL name character by character: ASCII letters and digits are kept,
            // listed Polish letters are replaced by their ASCII form, and every other character
            // becomes an underscore unless nothing has been written yet.
            String nazwa = "";
            for (int i = 0; i < _nazwa.Length; i++)
            {
                if ((_nazwa[i] >= 'a' && _nazwa[i] <= 'z') || (_nazwa[i] >= 'A' && _nazwa[i] <= 'Z') || (_nazwa[i] >= '0' && _nazwa[i] <= '9'))
                {
                    nazwa += _nazwa[i];
                }
                else
                {
                    if (KonwersjeZnakowNazwySql.ContainsKey(_nazwa[i]))
                    {
                        nazwa += KonwersjeZnakowNazwySql[_nazwa[i]];
                    }
                    else
                    {
                    // Leading unsupported characters are dropped and later ones each give one
                    // underscore, e.g. "%Zysk  netto!" gives "Zysk__netto_"; digits are kept even
                    // at the start, so "12 plan" gives "12_plan".
                    nazwa += nazwa.Length > 0 ? "_" : "";
                    }
                }
            }

            // Empty input, or input made only of unsupported characters, gives an empty string; a
            // null input throws on _nazwa.Length.
            return nazwa;
        }

        /// <summary>
        /// Language manager bound to this class; every user-facing message in the file is fetched
        /// through it by key.
        /// </summary>
        public static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(Model));
        
        public static bool CzyNazwaOLAPPoprawna(string _nazwaOLAP)
        {
            // Checks stop at the first failure, each showing its own message before returning
            // false, in this order: length over 100, a forbidden character, a leading digit, a
            // reserved word.
            if (_nazwaOLAP.Length > 100)
            {
                Komunikaty.ShowError(Lang.GetMsg("NazwaOLAPZaDluga"), null);
                return false;
            }

            if (_nazwaOLAP.IndexOfAny(Model.ZakazaneZnaki) > -1)
            {
                Komunikaty.ShowError(Lang.GetMsg("NazwaOLAPBledneZnaki"), null);
                return false;
            }

            if (_nazwaOLAP.IndexOfAny(Model.ZakazanePierwszeZnaki) == 0)
            {
                Komunikaty.ShowError(Lang.GetMsg("NazwaOLAPZaczynaSieOdCyfry"), null);
                return false;
            }

            // Only the whole trimmed name is compared, case-insensitively through ToUpper; an
            // empty name passes every check and returns true.
            if (Model.ZakazaneSlowa.Contains(_nazwaOLAP.Trim().ToUpper()))
            {
                Komunikaty.ShowError(Lang.GetMsg("NazwaOLAPZarezerwowana"), null);
                return false;
            }

            return true;
        }
        public static bool CzyNazwaSQLPoprawna(string _nazwaSQL)
        {
            // The comparison is exact and case-sensitive, so "model" is rejected while "Model" is
            // accepted.
            if (_nazwaSQL == "model" || _nazwaSQL == "wersja" || _nazwaSQL == "aktualna")
            {
                return false;
            }
            return true;
        }

        public static bool CzyWartoscSQLPoprawna(string _wartoscSQL)
        {
            // True when none of '[', ']' or '~' appears anywhere in the value; an empty value
            // passes.
            return (_wartoscSQL.IndexOfAny(Model.ZakazaneZnakiSQL) == -1);
        }

        public static string GetMD5Hash(string input)
        {
            // Hashes the UTF-8 bytes of the input with MD5 and returns the 16-byte digest as 32
            // lower-case hexadecimal characters.
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] hs = System.Text.Encoding.UTF8.GetBytes(input);

            // Wyliczenie wartości hash
            hs = md5.ComputeHash(hs);

            // Sformatowanie w postaci ciągu znaków
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hs)
            {
                // The "x2" format already yields two lower-case hex digits per byte, padded with a
                // leading zero, e.g. byte 10 gives "0a".
                sb.Append(b.ToString("x2").ToLower());
            }
            string result = sb.ToString();
            return result;
        }

        /// <summary>
        /// Metoda sprawdza czy nazwa SQL wymiaru jest unikalna.
        /// </summary>
        /// <returns></returns>
        public bool CzyNazwaSQLWymiaruUnikalna(Wymiar _w, string _nazwaSQL)
        {
            // Compares case-insensitively through ToLower and skips the dimension passed in, so
            // keeping a dimension's own current name is accepted, while any other dimension with
            // the same SQL name gives false.
            foreach (Wymiar w in Wymiary)
            {
                if (!w.Equals(_w))
                    if (w.NazwaSQL.ToLower() == _nazwaSQL.ToLower())
                        return false;
            }
            return true;
        }
        /// <summary>
        /// Metoda sprawdza czy nazwa SQL atrybutu wymiaru jest unikalna.
        /// </summary>
        /// <param name="_nazwaSQL"></param>
        /// <returns></returns>
        public bool CzyNazwaSQLAtrybutuWymiaruUnikalna(AtrybutWymiaru _aw, string _nazwaSQL)
        {
            AtrybutWymiaru aw;
            foreach (Wymiar w in Wymiary)
            {
                // Walks each dimension's attribute chain from its top attribute down through
                // AtrybutPodrzedny, so every attribute of every dimension except _aw itself is
                // compared, case-insensitively.
                for (aw = w.AtrybutWymiaru; aw != null; aw = aw.AtrybutPodrzedny)
                {
                    if (!aw.Equals(_aw))
                        if (aw.NazwaSQL.ToLower() == _nazwaSQL.ToLower())
                            return false;
                }
            }
            return true;
        }
        public bool CzyNazwaSQLMiaryUnikalna(Measure _m, string _nazwaSQL)
        {
            foreach (Measure m in Miary)
            {
                // Besides each other measure's current SQL name, its previous SQL name is checked
                // too, so a new name may not equal a name another measure had before its last
                // rename.
                if (!m.Equals(_m))
                    if (m.NazwaSQL.ToLower() == _nazwaSQL.ToLower()
                        || m.PoprzedniaNazwaSQL.ToLower() == _nazwaSQL.ToLower())
                        return false;
            }
            return true;
        }
        public bool CzyNazwaAtrybutuWymiaruWspolnegoUnikalna(string _nazwaSQL)
        {

            // The shared attributes come from MenadzerModelu for this model's data server, so the
            // check runs against shared attributes on that server, not against this model's
            // dimensions.
            List<WspolnyAtrybutWymiaru> lista = MenadzerModelu.Instance.PobierzListeAtrybutowWymiarowWspolnych(serwerDanych);
            foreach (WspolnyAtrybutWymiaru waw in lista)
            {
                if (waw.NazwaSQL.ToLower() == _nazwaSQL.ToLower())
                    return false;
                // Each listed shared attribute is checked first, then its whole chain of
                // subordinate attributes, all case-insensitively.
                for (WspolnyAtrybutWymiaru waw_ = waw.AtrybutPodrzedny; waw_ != null; waw_ = waw_.AtrybutPodrzedny)
                {
                    if (waw_.NazwaSQL.ToLower() == _nazwaSQL.ToLower())
                        return false;
                }
            }
            return true;
        }
        public AtrybutWymiaru ZnajdzAtrybutWymiaruPoNazwieSQL(String _nazwaSQL)
        {
            AtrybutWymiaru aw;
            // Returns the first match in dimension order; each dimension searches its own
            // attributes through Wymiar.ZnajdzAtrybutWymiaruPoNazwieSQL.
            foreach (Wymiar w in this.wymiary)
            {
                aw = w.ZnajdzAtrybutWymiaruPoNazwieSQL(_nazwaSQL);
                if (aw != null)
                    return aw;
            }
            return null;
        }
        /// <summary>
        /// Metoda wyszukuje miarę o podanej nazwie SQL.
        /// </summary>
        /// <param name="_nazwaSQL"></param>
        /// <returns></returns>
        public Measure ZnajdzMiarePoNazwieSQL(String _nazwaSQL)
        {
            // Case-insensitive, first match in list order; null when no measure has this SQL name.
            foreach (Measure m in this.miary)
            {
                if (m.NazwaSQL.ToLower() == _nazwaSQL.ToLower())
                    return m;
            }
            return null;
        }
        /// <summary>
        /// Metoda wyszukuje miarę o podanej nazwie.
        /// </summary>
        /// <param name="_nazwa"></param>
        /// <returns></returns>
        public Measure ZnajdzMiarePoNazwie(String _nazwa)
        {
            // Same search as ZnajdzMiarePoNazwieSQL but on display names.
            foreach (Measure m in this.miary)
            {
                if (m.Nazwa.ToLower() == _nazwa.ToLower())
                    return m;
            }
            return null;
        }
        public ModelInfo GetInfo()
        {
            // The summary carries a has-cube flag rather than the cube itself.
            ModelInfo rc = new ModelInfo(
                this.serwerDanych, 
                this.identyfikator, 
                this.nazwa,
                this.opublikowany,
                this.kostkaOLAP != null,
                this.opisUzytkownika);

            return rc;
        }

        public ZrodloModel GetZrodlo()
        {
            // Wraps this model as a data source named after its display name; PublikujKostkeOLAP
            // renames the result when that name is already registered.
            return new ZrodloModel(this, this.nazwa);
        }
        //------------        
        // Publikacja        
        //------------

        public override String ToString()
        {
            return this.nazwa;
        }

        //------------        
        // Import, kopiowanie
        //------------

        public void AktualizujImportowanymModelem(Model model)
        {
            // Initialises the shared operation list with the imported model's database name before
            // anything is queued; every Add in this method goes to that list, and at the end the
            // model is marked unpublished.
            ListaOperacji.Instance.Init(model.NazwaSQLBazy, true);

            // The imported content no longer belongs to a parent model, so the parent link is
            // cleared with the int.MinValue marker.
            this.IdentyfikatorModeluMacierzystego = int.MinValue;
            this.OpisUzytkownika = model.OpisUzytkownika;

            // Four cases by whether the old and new models use a business model: removal
            // operations are queued from the old business model before it is replaced, add
            // operations from the new one after it is attached, so each call describes the right
            // set of objects.
            if (this.ModelBiznesowyNiewykorzystywany)
            {
                // Alfa - Poprzedni model nie używa modelu biznesowego:
                if (model.ModelBiznesowyNiewykorzystywany)
                {
                    // Alfa.Alfa - Nowy model też nie używa modelu biznesowego - przypisanie aktualegoModelu jest zbędne, ale nie szkodzi
                    this.ModelBiznesowyNiewykorzystywany = model.ModelBiznesowyNiewykorzystywany;
                    this.ModelBiznesowy = model.ModelBiznesowy;
                    // The imported business model is re-pointed to this model so it no longer
                    // refers to the imported one.
                    this.ModelBiznesowy.Model = this;
                }
                else
                {
                    // Alfa.Beta - Nowy model używa modelu biznesowego
                    this.ModelBiznesowyNiewykorzystywany = model.ModelBiznesowyNiewykorzystywany;
                    this.ModelBiznesowy = model.ModelBiznesowy;
                    this.ModelBiznesowy.Model = this;
                    // ModelBiznesowy_Dodaj is queued before the per-object add operations, so the
                    // list runs them in that order.
                    ListaOperacji.Instance.Operacje.Add(new ModelBiznesowy_Dodaj());
                    this.modelBiznesowy.DodajOperacjeDodaniaObiektowModeluBiznesowego();
                }
            }
            else    // Beta - Poprzedni model używa modelu biznesowego
            {
                if (model.ModelBiznesowyNiewykorzystywany)
                {
                    // Beta.Alfa - Nowy model nie używa modelu biznesowego
                    this.modelBiznesowy.DodajOperacjeUsunieciaObiektowModeluBiznesowego();
                    this.ModelBiznesowyNiewykorzystywany = model.ModelBiznesowyNiewykorzystywany;
                    this.ModelBiznesowy = model.ModelBiznesowy;
                    this.ModelBiznesowy.Model = this;
                }
                else
                {
                    // Beta.Beta - Nowy model też używa modelu biznesowego
                    this.modelBiznesowy.DodajOperacjeUsunieciaObiektowModeluBiznesowego();
                    this.ModelBiznesowyNiewykorzystywany = model.ModelBiznesowyNiewykorzystywany;
                    this.ModelBiznesowy = model.ModelBiznesowy;
                    this.ModelBiznesowy.Model = this;
                    this.modelBiznesowy.DodajOperacjeDodaniaObiektowModeluBiznesowego();
                }
            }

            // A versioning operation is queued only when the flag actually changes; when both
            // models agree nothing is added and the settings below are just copied.
            if (this.posiadaWersjonowanieMiar && !model.PosiadaWersjonowanieMiar)
                ListaOperacji.Instance.Operacje.Add(new WersjonowanieMiar_Usun());
            if (!this.posiadaWersjonowanieMiar && model.PosiadaWersjonowanieMiar)
                ListaOperacji.Instance.Operacje.Add(new WersjonowanieMiar_Dodaj());

            this.PosiadaWersjonowanieMiar = model.PosiadaWersjonowanieMiar;
            this.RodzajWersjonowaniaMiar = model.RodzajWersjonowaniaMiar;
            this.RodzajNumerowaniaWersjonowaniaMiar = model.RodzajNumerowaniaWersjonowaniaMiar;
            this.AtrybutyWymiarowWWersjonowaniuMiar = model.AtrybutyWymiarowWWersjonowaniuMiar;

            // The imported measures and dimensions are taken over as they are, not copied, and
            // each is re-pointed to this model.
            this.miary = model.Miary;
            foreach (Measure m in this.miary)
                m.Model = this;
            this.wymiary = model.Wymiary;
            foreach (Wymiar w in this.wymiary)
                w.Model = this;

            // Utworzenie operacji tworzących strukturę bazy modelu
            this.UtworzOperacjeKreatoraBazyDanychTworzaceStruktureModelu();
            // UWAGA!!! Tutaj mogą powstać błędy typu - nie znaleziono identyfikatora miary macierzystej.
            // Przyczynami błędu mogą być te same nazwy SQL w strukturze modelu - np. wymiary o tej samej nazwie SQL.


            // Utworzenie operacji tworzących strukturę tablic konfiguracyjnych modelu
            this.listaWartosciAtrybutowWymiarowUsunietych.Clear();
            // Both value lists end up empty after an import; the attribute value tree is not taken
            // from the imported model.
            this.listaWartosciAtrybutowWymiarow.Clear();

            // New mapping lists are created rather than cleared, so a list object handed out
            // earlier keeps its old content.
            this.listaMapowan = new List<Mapowanie>();
            this.listaMapowanAtrybutowWymiarow = new List<MapowanieAtrybutuWymiaru>();


            //-- olap
            if (model.KostkaOLAP == null)
            {
                this.kostkaOLAP = null;
            }
            else
            {
                // When this model already has a cube, its server settings are kept and only the
                // processing type is copied from the imported cube; otherwise the imported cube
                // object is taken over.
                if (this.kostkaOLAP != null)
                {
                    if (this.kostkaOLAP.SerwerKostek is Serwery.SerwerKostekLocalCube)
                    {
                        this.kostkaOLAP.TypProcesowaniaKostki = model.KostkaOLAP.TypProcesowaniaKostki;
                        Serwery.SerwerKostekLocalCube src = ((Serwery.SerwerKostekLocalCube)this.kostkaOLAP.SerwerKostek);
                        // For a local cube whose file folder does not exist on this machine, the
                        // file is moved into the configured exchange folder when that folder
                        // exists; the file name is appended by plain concatenation, so the
                        // configured path needs its own trailing separator.
                        if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(src.Lokalizacja)))
                        {
                            //jeżeli jest zdefiniowany folder wymiany danych z aplikacją Ixdavel
                            if (MenadzerKonfiguracji.Instance.Consts.SciezkaZrodelDanychIxdavel != null
                                && System.IO.Directory.Exists(MenadzerKonfiguracji.Instance.Consts.SciezkaZrodelDanychIxdavel)
                               )
                            {
                                src.Lokalizacja = MenadzerKonfiguracji.Instance.Consts.SciezkaZrodelDanychIxdavel + System.IO.Path.GetFileName(src.Lokalizacja);
                            }
                        }

                    }
                    else
                        this.kostkaOLAP.TypProcesowaniaKostki = model.KostkaOLAP.TypProcesowaniaKostki;
                }
                else
                {
                    // Same folder relocation as above, applied to the imported cube's local cube
                    // file.
                    this.kostkaOLAP = model.KostkaOLAP;
                    if (model.KostkaOLAP.SerwerKostek is Serwery.SerwerKostekLocalCube) //4.03.2009
                    {
                        Serwery.SerwerKostekLocalCube src = ((Serwery.SerwerKostekLocalCube)this.kostkaOLAP.SerwerKostek);
                        if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(src.Lokalizacja)))
                        {
                            //jeżeli jest zdefiniowany folder wymiany danych z aplikacją Ixdavel
                            if (MenadzerKonfiguracji.Instance.Consts.SciezkaZrodelDanychIxdavel != null
                                && System.IO.Directory.Exists(MenadzerKonfiguracji.Instance.Consts.SciezkaZrodelDanychIxdavel)
                               )
                            {
                                src.Lokalizacja = MenadzerKonfiguracji.Instance.Consts.SciezkaZrodelDanychIxdavel + System.IO.Path.GetFileName(src.Lokalizacja);
                            }
                        }

                    }
                }
            }
            //--

            this.opublikowany = false;
        }

        /// <summary>
        /// Queues creation operations for the whole structure: one Miara_Dodaj per physical
        /// measure, none for calculated measures, then per dimension its attributes from the top
        /// down, so a parent attribute's operation is queued before its child's.
        /// </summary>
        public void UtworzOperacjeKreatoraBazyDanychTworzaceStruktureModelu()
        {
            // Operacje tworzące strukturę bazy dla miar fizycznych
            foreach (Measure m in this.MiaryFizyczne)
            {
                // Utworzenie operacji tworzącej kolumnę bezpośrednio w tablicy miar
                ListaOperacji.Instance.Operacje.Add(new Miara_Dodaj(m.NazwaSQL, m.TypWartosci));
            }

            // Operacje tworzące strukturę bazy dla atrybutów wymiarów
            AtrybutWymiaru aw;
            foreach (Wymiar w in this.wymiary)
            {
                // The chain starts at w.AtrybutWymiaru and follows AtrybutPodrzedny, visiting the
                // top attribute first and ending at the leaf.
                for (aw = w.AtrybutWymiaru; aw != null; aw = aw.AtrybutPodrzedny)
                {
                    // For a shared dimension each attribute is imported, and only the leaf (no
                    // subordinate attribute) also gets AtrybutWymiaruWspolnego_Dodaj; a
                    // three-level shared dimension thus gives three imports and one add.
                    if (aw.Wymiar.Wspolny)
                    {
                        ListaOperacji.Instance.Operacje.Add(new Importuj_AtrybutWymiaruWspolny(aw));
                        if (aw.AtrybutPodrzedny == null)
                            ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaruWspolnego_Dodaj(aw.NazwaSQL));

                    }
                    else
                    {
                        // A non-shared attribute is created with its parent's SQL name, null for
                        // the top attribute, its value type and the month-in-time-dimension flag.
                        ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj((aw.AtrybutNadrzedny == null) ? null : aw.AtrybutNadrzedny.NazwaSQL, aw.NazwaSQL, aw.TypWartosci, aw.CzyJestMiesiacemWWymiarzeCzasu));
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to the business model, which clears its objects' identifiers.
        /// </summary>
        public void WyczyscIdentyfikatoryObiektow()
        {
            this.modelBiznesowy.WyczyscIdentyfikatoryObiektow();
        }

        /// <summary>
        /// Depth-first search for the first business model object whose Wartosc equals the text
        /// exactly; with a null start it searches the top-level objects, otherwise the start object
        /// itself and then its descendants, children in list order.
        /// </summary>
        public ModelBiznesowyObiekt ZnadzObiektModeluBiznesowegoRekurencyjnie(ModelBiznesowyObiekt obiektNadrzedny, string wartoscModeluBiznesowego)
        {
            if (obiektNadrzedny != null && obiektNadrzedny.Wartosc == wartoscModeluBiznesowego)
                return obiektNadrzedny;

            List<ModelBiznesowyObiekt> listaObiektow = this.modelBiznesowy.Obiekty;
            if (obiektNadrzedny != null)
                listaObiektow = obiektNadrzedny.ObiektyPodrzedne;

            foreach (ModelBiznesowyObiekt o in listaObiektow)
            {
                ModelBiznesowyObiekt o_ = ZnadzObiektModeluBiznesowegoRekurencyjnie(o, wartoscModeluBiznesowego);
                if (o_ != null)
                    return o_;
            }
            return null;
        }

        /// <summary>
        /// Follows a '/'-separated path from the top level, e.g. "Polska/Mazowieckie" matches
        /// "Polska" among the top objects and "Mazowieckie" among its children, returning the
        /// object found at the last segment.
        /// </summary>
        public ModelBiznesowyObiekt ZnadzObiektModeluBiznesowego(string sciezkaModeluBiznesowego)
        {
            string[] sciezka = sciezkaModeluBiznesowego.Split(new char[] { '/' });
            int i = 0;
            List<ModelBiznesowyObiekt> listaObiektow = this.ModelBiznesowy.Obiekty;
            // A segment with no match at the current level leaves the level unchanged and the next
            // segment is looked up in the same list; a path whose last segment matches nothing
            // gives null.
            while (i < sciezka.Length && listaObiektow != null)
            {
                foreach (ModelBiznesowyObiekt o in listaObiektow)
                    if (o.Wartosc == sciezka[i])
                    {
                        // Only the last segment can produce a result; earlier matches just move
                        // the search one level down.
                        if (i == (sciezka.Length - 1))
                            return o;
                        listaObiektow = o.ObiektyPodrzedne;
                        break;
                    }
                i++;
            }
            return null;
        }

        /// <summary>
        /// Tells whether any business model object below obiektNadrzedny, or anywhere when it is
        /// null, has Wartosc equal to nazwa.
        /// </summary>
        public bool CzyIstniejeObiektModeluBiznesowego(string nazwa, ModelBiznesowyObiekt obiektNadrzedny, bool tylkoJesliNajnizejWHierarchii)
        {
            ModelBiznesowyObiekt o;

            // With no parent, each top-level object is searched in turn and the first true result
            // ends the search; with a parent, the parent itself is tested before its children.
            if (obiektNadrzedny == null)
            {
                foreach (ModelBiznesowyObiekt ministry in this.modelBiznesowy.Obiekty)
                {
                    o = ministry;
                    if (CzyIstniejeObiektModeluBiznesowego(nazwa, o, tylkoJesliNajnizejWHierarchii))
                        return true;
                }
            }
            else
            {
                // When the parent matches, its answer decides this branch: with
                // tylkoJesliNajnizejWHierarchii set, a match that has children gives false without
                // looking at its descendants, while other top-level branches are still searched by
                // the calling loop.
                if (obiektNadrzedny.Wartosc == nazwa)
                    return !tylkoJesliNajnizejWHierarchii || obiektNadrzedny.ObiektyPodrzedne.Count == 0;

                foreach (ModelBiznesowyObiekt department in obiektNadrzedny.ObiektyPodrzedne)
                {
                    o = department;
                    if (CzyIstniejeObiektModeluBiznesowego(nazwa, o, tylkoJesliNajnizejWHierarchii))
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Metoda ładująca wartości atrybutów wymiarów
        /// </summary>
        public void OdczytajElementyAtrybutowWymiarow()
        {
            // Remembers whether the server was already connected, so only a connection opened here
            // is closed at the end; a failed connect returns without touching the lists.
            bool rozlaczycSerwerPoOdczycieWartosci = true;
            if (((global::Serwery.ISerwerDanych)SerwerDanych).Polaczony("MireMex"))
                rozlaczycSerwerPoOdczycieWartosci = false;
            else
                if (!((global::Serwery.ISerwerDanych)SerwerDanych).Polacz("MireMex"))
                    return;

            // New empty lists replace the old ones before each dimension's
            // OdczytajElementyAtrybutow is called, so earlier values and the record of deleted
            // values are dropped, and list objects handed out earlier keep their old content.
            this.listaWartosciAtrybutowWymiarowUsunietych = new List<WartoscAtrybutuWymiaru>();
            this.listaWartosciAtrybutowWymiarow = new List<WartoscAtrybutuWymiaru>();

            foreach (Wymiar w in this.wymiary)
                w.OdczytajElementyAtrybutow();

            if (rozlaczycSerwerPoOdczycieWartosci)
                ((global::Serwery.ISerwer)SerwerDanych).Rozlacz();
        }
        /// <summary>
        /// Metoda ładująca wartości modelu biznesowego
        /// </summary>
        public void OdczytajElementyModeluBiznesowego()
        {
            // Nothing is read, and no connection is opened, when the model does not use a business
            // model.
            if (ModelBiznesowyNiewykorzystywany)
                return;

            bool rozlaczycSerwerPoOdczycieWartosci = true;
            if (((global::Serwery.ISerwerDanych)SerwerDanych).Polaczony("MireMex"))
                rozlaczycSerwerPoOdczycieWartosci = false;
            else
                if (!((global::Serwery.ISerwerDanych)SerwerDanych).Polacz("MireMex"))
                    return;

            // Reads this model database's business model rows through the server instance and
            // hands the table to the business model to build its objects; the connection rule is
            // the same as in OdczytajElementyAtrybutowWymiarow.
            DataTable dt = SerwerDanych.Instance.ModelBiznesowy_PobierzWartosci(NazwaSQLBazy);
            ModelBiznesowy.OdczytajElementyModeluBiznesowego(dt);

            if (rozlaczycSerwerPoOdczycieWartosci)
                ((global::Serwery.ISerwer)SerwerDanych).Rozlacz();
        }

        /// <summary>
        /// Moves a value and all its descendants into the deleted list, descendants first, and
        /// detaches it from its parent; with null it does this for every top-level value and then
        /// empties the top-level list.
        /// </summary>
        public void PrzeniesWszystkieWartosciAtrybutowDoUsunietych(WartoscAtrybutuWymiaru waw)
        {
            int i;

            if (waw == null)    // Usunięcie wszystkiego
            {
                // The Clear afterwards empties the top-level list, since a value without a parent
                // value is not detached by the recursive call.
                for (i = this.ListaWartosciAtrybutowWymiarow.Count - 1; i > -1; i--)
                    PrzeniesWszystkieWartosciAtrybutowDoUsunietych(this.ListaWartosciAtrybutowWymiarow[i]);
                this.ListaWartosciAtrybutowWymiarow.Clear();
            }
            else
            {
                // Children are visited last to first because each recursive call removes that
                // child from this value's list, which keeps the remaining lower indices valid.
                for (i = waw.WartosciAtrybutuWymiaruPodrzedne.Count - 1; i > -1; i--)
                    PrzeniesWszystkieWartosciAtrybutowDoUsunietych(waw.WartosciAtrybutuWymiaruPodrzedne[i]);
                // Added after its children, so the deleted list holds descendants before
                // ancestors; a value with one child and one grandchild is added as grandchild,
                // child, value.
                this.listaWartosciAtrybutowWymiarowUsunietych.Add(waw);
                if (waw.WartoscAtrybutuWymiaruNadrzedna != null)
                    waw.WartoscAtrybutuWymiaruNadrzedna.WartosciAtrybutuWymiaruPodrzedne.Remove(waw);
            }
        }

        /// <summary>
        /// Runs every queued operation against the model database with a progress window, then
        /// empties the queue.
        /// </summary>
        public void Publikuj()
        {
            // The progress range is the number of queued operations, set before the bar is shown;
            // DoEvents lets the window paint before the long run starts.
            PostepOperacji progressBar = new PostepOperacji();
            try
            {
                progressBar.Opis = Lang.GetMsg("TworzenieBazyDanych");
                progressBar.Minimum = 0;
                progressBar.Maximum = ListaOperacji.Instance.Operacje.Count;
                progressBar.Value = 0;
                progressBar.Show();
                progressBar.Invalidate(true);
                Application.DoEvents();

                // Only the two known server types get a creator; for any other type nothing is
                // executed, yet the operation list is still cleared below.
                IKreatorBazyDanych kreatorBazyDanych = null;

                if (this.serwerDanych is SerwerDanychMsSQL)
                    kreatorBazyDanych = new KreatorBazyDanychMsSQL(this.NazwaSQLBazy, (SerwerDanychMsSQL)this.serwerDanych);
                else if (this.serwerDanych is SerwerDanychMsAccess)
                    kreatorBazyDanych = new KreatorBazyDanychMsAccess(this.NazwaSQLBazy, (SerwerDanychMsAccess)this.serwerDanych);

                // WykonajOperacje receives this model, the shared operation list and the progress
                // bar to advance.
                if (kreatorBazyDanych != null)
                {                    
                        kreatorBazyDanych.WykonajOperacje(
                                this,
                                ListaOperacji.Instance.Operacje,
                                progressBar);
                }
                // Clearing happens only after WykonajOperacje returns; if it throws, the queued
                // operations remain and the finally block only closes the progress bar.
                ListaOperacji.Instance.Operacje.Clear();


            }
            finally
            {
                progressBar.Close();
                progressBar.Dispose();
            }
        }

        /// <summary>
        /// Builds one XMLA Alter batch describing the whole OLAP database (dimensions, cube,
        /// measure group, data sources, data source view, roles and permissions), runs it and then
        /// a full process, and finally registers a published model as a local source.
        /// </summary>
        public void PublikujKostkeOLAP()
        {
            if (this.kostkaOLAP == null)
                return;

            // Permission checks run only with access control on and only for local cubes; they set
            // AU and UPRAWNIENIA, which the tbl__dane and measure schema builders read, so this
            // block must run before the XMLA text is built.
            if (this.posiadaKontroleUprawnien)
            {
                #region PRAWA DOSTEPU

                if (kostkaOLAP.SerwerKostek is Serwery.SerwerKostekLocalCube)
                {
                    // Uprawnienia dotyczące obiektów na poziomie serwera:
                    //     - operacja publikowania na kostkę OLAP jest dostępna tylko dla użytkownika dysponującego
                    //       przynajmniej jednym uprawnieniem do obiektu modelu

                    this.AU = MenadzerAutentykacji.Instance.PobierzUzytkownika(this.serwerDanych, this.NazwaSQLBazy);
                    // A missing user or missing permissions stops publishing with an exception
                    // before anything is sent to the cube server.
                    if (this.AU == null)
                        throw new Exception("Nie udało się zautentykować użytkownika");
                    this.UPRAWNIENIA = MenadzerUprawnien.Instance.PobierzUprawnienia(this.serwerDanych, this.NazwaSQLBazy, this.AU.Grupa.Nazwa);
                    if (this.UPRAWNIENIA == null)
                        throw new Exception("Użytkownik nie posiada odpowiednich uprawnień do publikowania kostki OLAP");

                    //miary
                    bool czyJestPrzynajmniejJednoUprawnienieDoMiary = false;
                    // Publishing needs read permission on at least one measure; the permission
                    // indexer is keyed by the measure's SQL name.
                    foreach (Measure m in this.miary)
                    {
                        if (this.UPRAWNIENIA.UprawnieniaMiar[m.NazwaSQL].Odczyt)
                        {
                            czyJestPrzynajmniejJednoUprawnienieDoMiary = true;
                            break;
                        }
                    }
                    if (!czyJestPrzynajmniejJednoUprawnienieDoMiary)
                        throw new Exception("Użytkownik nie posiada odpowiednich uprawnień do publikowania kostki OLAP");

                    //atrybuty wymiarów
                    bool czyJestPrzynajmniejJednoUprawnienieDoAtrWym = false;
                    // Likewise at least one dimension attribute with any permission is needed; the
                    // inner break leaves the attribute chain and the outer check leaves the
                    // dimension loop.
                    foreach (Wymiar w in this.wymiary)
                    {
                        for (AtrybutWymiaru i = w.AtrybutWymiaru; i != null; i = i.AtrybutPodrzedny)
                        {
                            if (this.UPRAWNIENIA.UprawnieniaAtrybutowWymiaru[i.NazwaSQL].PosiadaUprawnienie())
                            {
                                czyJestPrzynajmniejJednoUprawnienieDoAtrWym = true;
                                break;
                            }
                        }
                        if (czyJestPrzynajmniejJednoUprawnienieDoAtrWym)
                        {
                            break;
                        }
                    }
                    if (!czyJestPrzynajmniejJednoUprawnienieDoAtrWym)
                        throw new Exception("Użytkownik nie posiada odpowiednich uprawnień do publikowania kostki OLAP");

                }

                #endregion
            }

            // The wait cursor set here is restored in the finally block, also when the user
            // declines or an error is rethrown.
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                #region UPRAWNIENIA OLAP

                global::Model.Struktura.MenadzerUprawnienKostkiOlap menadzerUprawnienOLAP = null;
                // The permission manager is built for the cube server and SQL name; its methods
                // supply the permission and role fragments inserted throughout the XMLA text.
                menadzerUprawnienOLAP = new global::Model.Struktura.MenadzerUprawnienKostkiOlap(this.kostkaOLAP.SerwerKostek, this.NazwaSQL);

                // When the manager reports no success, the user is asked whether to overwrite
                // permissions; answering No returns before anything is sent.
                if (!menadzerUprawnienOLAP.Success)
                {
                    if (MessageBox.Show(Lang.GetMsg("OstrzezenieONadpisaniuUprawnien"), Lang.GetMsg("Pytanie"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                        return;
                }

                #endregion

                #region KOD XMLA

                // The Model dimension is a parent-child dimension over tbl__model: Model_Id keys
                // on id and Model_IdNadrzedny is the parent attribute keyed on _model_id; it and
                // its cube dimension are left out entirely when the business model is unused.
                String publikujXmlaXml =
                    @"
                <Batch xmlns='http://schemas.microsoft.com/analysisservices/2003/engine'>
                  <Alter AllowCreate='true' ObjectExpansion='ExpandFull'>
                    <Object>
                      <DatabaseID>{0}</DatabaseID>
                    </Object>
                    <ObjectDefinition>
                      <Database xmlns:xsd='http://www.w3.org/2001/XMLSchema' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'>
                        <ID>{0}</ID>
                        <Name>{0}</Name>                        
                        <DataSourceImpersonationInfo>
                          <ImpersonationMode>Default</ImpersonationMode>
                        </DataSourceImpersonationInfo>
                        <Dimensions>
                          " + (this.modelBiznesowyNiewykorzystywany ? "" : @"
                          <Dimension>
                            <ID>Model</ID>
                            <Name>{1}</Name>
                            <Source xsi:type='DataSourceViewBinding'>
                              <DataSourceViewID>_sz_{0}</DataSourceViewID>
                            </Source>
                            <Attributes>
                              <Attribute>
                                <ID>Model_Id</ID>
                                <Name>Model_Id</Name>
                                <Usage>Key</Usage>
                                <EstimatedCount>18</EstimatedCount>
                                <KeyColumns>
                                  <KeyColumn>
                                    <DataType>Integer</DataType>
                                    <Source xsi:type='ColumnBinding'>
                                      <TableID>tbl__model</TableID>
                                      <ColumnID>id</ColumnID>
                                    </Source>
                                  </KeyColumn>
                                </KeyColumns>
                                <NameColumn>
                                  <DataType>WChar</DataType>
                                  <DataSize>128</DataSize>
                                  <Source xsi:type='ColumnBinding'>
                                    <TableID>tbl__model</TableID>
                                    <ColumnID>wartosc</ColumnID>
                                  </Source>
                                </NameColumn>
                                <AttributeRelationships>
                                  <AttributeRelationship>
                                    <AttributeID>Model_IdNadrzedny</AttributeID>
                                    <Name>Model_IdNadrzedny</Name>
                                  </AttributeRelationship>
                                </AttributeRelationships>
                                <OrderBy>Key</OrderBy>
                                <AttributeHierarchyVisible>false</AttributeHierarchyVisible>
                                <InstanceSelection>DropDown</InstanceSelection>
                              </Attribute>
                              <Attribute>
                                <ID>Model_IdNadrzedny</ID>
                                <Name>{1}</Name>
                                <Usage>Parent</Usage>
                                <KeyColumns>
                                  <KeyColumn>
                                    <DataType>Integer</DataType>
                                    <Source xsi:type='ColumnBinding'>
                                      <TableID>tbl__model</TableID>
                                      <ColumnID>_model_id</ColumnID>
                                    </Source>
                                  </KeyColumn>
                                </KeyColumns>
                                <OrderBy>Key</OrderBy>
                                " + this.ModelBiznesowy.NazwyPoziomowDoPublikacji + @"
                                <MembersWithData>NonLeafDataHidden</MembersWithData>
                                <MemberNamesUnique>true</MemberNamesUnique>
                              </Attribute>
                            </Attributes>
                            " + menadzerUprawnienOLAP.DimensionPermission("Model") + @"
                          </Dimension>") + @"
                          " + this.PublikujKostkeOLAP_ObjectDefinition_Database_Dimensions(menadzerUprawnienOLAP) + @"                      
                        </Dimensions>
                        <Cubes>
                          <Cube>
                            <ID>_sz_{0}</ID>
                            <Name>{0}</Name>
                            <Dimensions>
                              " + (this.modelBiznesowyNiewykorzystywany ? "" : @"
                              <Dimension>
                                <ID>Model</ID>
                                <Name>{1}</Name>
                                <DimensionID>Model</DimensionID>
                                <Attributes>
                                  <Attribute>
                                    <AttributeID>Model_Id</AttributeID>
                                  </Attribute>
                                  <Attribute>
                                    <AttributeID>Model_IdNadrzedny</AttributeID>
                                  </Attribute>
                                </Attributes>
                              </Dimension>") + @"
                              " + this.PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_Dimensions() + @"
                            </Dimensions>
                            " + this.PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_MeasureGroups() + @"
                            <Source>
                              <DataSourceViewID>_sz_{0}</DataSourceViewID>
                            </Source>
                            " + this.PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_MdxScripts() + @"
                            " + menadzerUprawnienOLAP.CubePermission("_sz_" + this.NazwaSQL) + @"
                          </Cube>
                        </Cubes>
                        <DataSources>
                          " + this.PublikujKostkeOLAP_PublikujDataSource_Model(menadzerUprawnienOLAP) + @"
                          " + this.PublikujKostkeOLAP_PublikujDataSource_MireMex(menadzerUprawnienOLAP) + @"
                        </DataSources>
                        <DataSourceViews>
                          <DataSourceView>
                            <ID>_sz_{0}</ID>
                            <Name>_sz_{0}</Name>
                            <DataSourceID>_sz_{0}</DataSourceID>
                            " + this.PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema() + @"
                          </DataSourceView>
                        </DataSourceViews>
                        " + menadzerUprawnienOLAP.Roles() + @"
                        " + menadzerUprawnienOLAP.DatabasePermissions() + @"
                      </Database>
                    </ObjectDefinition>
                  </Alter>
                </Batch>";

                // AppendFormat replaces {0} with the SQL name and {1} with the business model
                // name, or "Model biznesowy" when that name is empty; literal braces in spliced
                // fragments must already be doubled, which is why several helpers end with
                // Replace("{", "{{").
                StringBuilder itd = new StringBuilder();
                itd.AppendFormat(publikujXmlaXml, 
                    this.NazwaSQL,
                    (this.ModelBiznesowy.NazwaModeluBiznesowego != "") ? this.ModelBiznesowy.NazwaModeluBiznesowego : "Model biznesowy"
                );

                // A second batch fully processes the database named by the SQL name inside one
                // transaction.
                StringBuilder operacjaProceseXmla = new StringBuilder();
                operacjaProceseXmla.AppendFormat("<Batch Transaction=\"true\" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\">");
                operacjaProceseXmla.AppendFormat("  <Parallel>");
                operacjaProceseXmla.AppendFormat("  <Process xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:ddl2=\"http://schemas.microsoft.com/analysisservices/2003/engine/2\" xmlns:ddl2_2=\"http://schemas.microsoft.com/analysisservices/2003/engine/2/2\" xmlns:ddl100_100=\"http://schemas.microsoft.com/analysisservices/2008/engine/100/100\">");
                operacjaProceseXmla.AppendFormat("    <Type>ProcessFull</Type>");
                operacjaProceseXmla.AppendFormat("    <Object>");
                operacjaProceseXmla.AppendFormat("      <DatabaseID>{0}</DatabaseID>", this.NazwaSQL);
                operacjaProceseXmla.AppendFormat("    </Object>");
                operacjaProceseXmla.AppendFormat("  </Process>");
                operacjaProceseXmla.AppendFormat("  </Parallel>");
                operacjaProceseXmla.AppendFormat("</Batch>");


                // The cube server is disconnected in the finally block whatever happens, including
                // after a thrown error.
                try
                {
                    // Reuses an open connection or opens one; the Alter batch runs first so the
                    // full process works on the definition just written, and either failure throws
                    // with the server's last error text.
                    if (((global::Serwery.ISerwerKostek)this.kostkaOLAP.SerwerKostek).Polaczony() || ((global::Serwery.ISerwerKostek)this.kostkaOLAP.SerwerKostek).Polacz("", false))
                    {
                        // AllowCreate='true' in the batch lets the same Alter create the database
                        // on first publication and replace its definition later.
                        if (!((global::Serwery.ISerwerKostek)this.kostkaOLAP.SerwerKostek).ExecuteNonQuery(itd.ToString()))
                            throw new Exception(Lang.GetMsg("BladAktualizacjiOlapBladStruktury", ((global::Serwery.ISerwerKostek)this.kostkaOLAP.SerwerKostek).OpisOstatniegoBledu));

                        if (!((global::Serwery.ISerwerKostek)this.kostkaOLAP.SerwerKostek).ExecuteNonQuery(operacjaProceseXmla.ToString()))
                            throw new Exception(Lang.GetMsg("BladAktualizacjiOlapBladProcesowania", ((global::Serwery.ISerwerKostek)this.kostkaOLAP.SerwerKostek).OpisOstatniegoBledu));
                    }
                    else
                        throw new Exception(Lang.GetMsg("BladAktualizacjiOlapBladPolaczenia"));
                }
                finally
                {
                    ((global::Serwery.ISerwer)this.kostkaOLAP.SerwerKostek).Rozlacz();
                }

                #endregion

                #region rejestracja

                // Registration happens only for published models, and only when no local source
                // already has the same data server (Porownaj) and the same identifier.
                if (this.opublikowany)
                {
                    //jeżeli był CloneDatabas ZrodloModel byl zarejestrowany na format data_base a aktualny moze miec postac data_base_1
                    //zmiana na mechanizmie rejestracji zrodla modelu

                    bool zrodloModeluZarejestrowane = false;
                    foreach (ZrodloModel zm in MenadzerKonfiguracji.Instance.PobierzListeLokalnychZrodelModeli())
                    {
                        if (((global::Serwery.ISerwer)zm.SerwerDanych).Porownaj((global::Serwery.ISerwer)this.serwerDanych) && zm.Identyfikator == this.identyfikator)
                        {
                            zrodloModeluZarejestrowane = true;
                            break;
                        }
                    }
                    if (!zrodloModeluZarejestrowane)
                    {
                        String nazwaLiteralna = this.nazwa;
                        Int32 id = 0;
                        // Finds a free source name by appending _1, _2 and so on, e.g. with
                        // "sprzedaz" and "sprzedaz_1" taken, "Sprzedaz" becomes "Sprzedaz_2"; the
                        // candidate is lowered and trimmed before each lookup.
                        while (MenadzerKonfiguracji.Instance.ListaZrodel2.ContainsKey(nazwaLiteralna.ToLower().Trim()))
                        {
                            id++;
                            nazwaLiteralna = this.nazwa + "_" + id;
                        }
                        ZrodloModel zmd = this.GetZrodlo();
                        zmd.NazwaZrodla = nazwaLiteralna;
                        // The new source is added and the configuration saved at once.
                        MenadzerKonfiguracji.Instance.DodajLokalneZrodlo(zmd);
                        MenadzerKonfiguracji.Instance.ZapiszZmiany();


                    }
                }

                #endregion

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Concatenates each dimension's XMLA definition, adds Wersja and Aktualna when versioning
        /// is on, and doubles every brace in the result because it is inserted into
        /// PublikujKostkeOLAP's format string.
        /// </summary>
        private string PublikujKostkeOLAP_ObjectDefinition_Database_Dimensions(global::Model.Struktura.MenadzerUprawnienKostkiOlap menadzerUprawnien)
        {
            StringBuilder ods = new StringBuilder();
            foreach (Wymiar w in wymiary)
                ods.Append(w.PublikujKostkeOLAP_ObjectDefinition_Database_Dimensions_Dimension(menadzerUprawnien));
            if (this.posiadaWersjonowanieMiar)
            {
                // Wersja has a hidden key attribute on view_wersja.id and a hidden value attribute
                // on view_wersja.wartosc; its single hierarchy level shows the value attribute,
                // and {0} here is filled with the SQL name before the braces are doubled.
                ods.AppendFormat(@"
                  <Dimension>
                    <ID>Wersja</ID>
                    <Name>Wersja</Name>
                    <Source xsi:type='DataSourceViewBinding'>
                      <DataSourceViewID>_sz_{0}</DataSourceViewID>
                    </Source>
                    <Attributes>
                      <Attribute>
                        <ID>Wersja_Id</ID>
                        <Name>Wersja_Id</Name>
                        <Usage>Key</Usage>
                        <EstimatedCount>1</EstimatedCount>
                        <KeyColumns>
                          <KeyColumn>
                            <DataType>Integer</DataType>
                            <Source xsi:type='ColumnBinding'>
                              <TableID>view_wersja</TableID>
                              <ColumnID>id</ColumnID>
                            </Source>
                          </KeyColumn>
                        </KeyColumns>
                        <NameColumn>
                          <DataType>WChar</DataType>                          
                          <Source xsi:type='ColumnBinding'>
                            <TableID>view_wersja</TableID>
                            <ColumnID>wartosc</ColumnID>
                          </Source>
                        </NameColumn>
                        <AttributeRelationships>
                          <AttributeRelationship>
                            <AttributeID>Wersja_Wartosc</AttributeID>
                            <Name>Wersja_Wartosc</Name>
                          </AttributeRelationship>
                        </AttributeRelationships>
                        <OrderBy>Key</OrderBy>
                        <AttributeHierarchyVisible>false</AttributeHierarchyVisible>
                        <InstanceSelection>DropDown</InstanceSelection>
                      </Attribute>
                      <Attribute>
                        <ID>Wersja_Wartosc</ID>
                        <Name>Wersja_Wartosc</Name>
                        <EstimatedCount>1</EstimatedCount>
                        <KeyColumns>
                          <KeyColumn>
                            <DataType>Integer</DataType>
                            <Source xsi:type='ColumnBinding'>
                              <TableID>view_wersja</TableID>
                              <ColumnID>wartosc</ColumnID>
                            </Source>
                          </KeyColumn>
                        </KeyColumns>
                        <OrderBy>Key</OrderBy>
                        <AttributeHierarchyVisible>false</AttributeHierarchyVisible>
                        <InstanceSelection>DropDown</InstanceSelection>
                      </Attribute>
                    </Attributes>
                    <Hierarchies>
                      <Hierarchy>
                        <ID>Wersja</ID>
                        <Name>Wersja</Name>
                        <Levels>
                          <Level>
                            <ID>Wersja_Id</ID>
                            <Name>Wersja</Name>
                            <Description>Wersja_Id</Description>
                            <SourceAttributeID>Wersja_Wartosc</SourceAttributeID>
                          </Level>
                        </Levels>
                      </Hierarchy>
                    </Hierarchies>
                    " + menadzerUprawnien.DimensionPermission("Wersja") + @"
                  </Dimension>", this.NazwaSQL
            );
                // Aktualna mirrors Wersja over view_aktualna, with a Boolean key matching the
                // boolean _wersja_aktualna column of tbl__dane.
                ods.AppendFormat(@"
                  <Dimension>
                    <ID>Aktualna</ID>
                    <Name>Aktualna</Name>
                    <Source xsi:type='DataSourceViewBinding'>
                      <DataSourceViewID>_sz_{0}</DataSourceViewID>
                    </Source>
                    <Attributes>
                      <Attribute>
                        <ID>Aktualna_Id</ID>
                        <Name>Aktualna_Id</Name>
                        <Usage>Key</Usage>
                        <EstimatedCount>1</EstimatedCount>
                        <KeyColumns>
                          <KeyColumn>
                            <DataType>Boolean</DataType>
                            <Source xsi:type='ColumnBinding'>
                              <TableID>view_aktualna</TableID>
                              <ColumnID>id</ColumnID>
                            </Source>
                          </KeyColumn>
                        </KeyColumns>
                        <NameColumn>
                          <DataType>WChar</DataType>                          
                          <Source xsi:type='ColumnBinding'>
                            <TableID>view_aktualna</TableID>
                            <ColumnID>wartosc</ColumnID>
                          </Source>
                        </NameColumn>
                        <AttributeRelationships>
                          <AttributeRelationship>
                            <AttributeID>Aktualna_Wartosc</AttributeID>
                            <Name>Aktualna_Wartosc</Name>
                          </AttributeRelationship>
                        </AttributeRelationships>
                        <OrderBy>Key</OrderBy>
                        <AttributeHierarchyVisible>false</AttributeHierarchyVisible>
                        <InstanceSelection>DropDown</InstanceSelection>
                      </Attribute>
                      <Attribute>
                        <ID>Aktualna_Wartosc</ID>
                        <Name>Aktualna_Wartosc</Name>
                        <EstimatedCount>1</EstimatedCount>
                        <KeyColumns>
                          <KeyColumn>
                            <DataType>Integer</DataType>
                            <Source xsi:type='ColumnBinding'>
                              <TableID>view_aktualna</TableID>
                              <ColumnID>wartosc</ColumnID>
                            </Source>
                          </KeyColumn>
                        </KeyColumns>
                        <OrderBy>Key</OrderBy>
                        <AttributeHierarchyVisible>false</AttributeHierarchyVisible>
                        <InstanceSelection>DropDown</InstanceSelection>
                      </Attribute>
                    </Attributes>
                    <Hierarchies>
                      <Hierarchy>
                        <ID>Aktualna</ID>
                        <Name>Aktualna</Name>
                        <Levels>
                          <Level>
                            <ID>Aktualna_Id</ID>
                            <Name>Aktualna</Name>
                            <Description>Aktualna_Id</Description>
                            <SourceAttributeID>Aktualna_Wartosc</SourceAttributeID>
                          </Level>
                        </Levels>
                      </Hierarchy>
                    </Hierarchies>
                    " + menadzerUprawnien.DimensionPermission("Aktualna") + @"
                  </Dimension>", this.NazwaSQL
            );
            }
            // Doubling comes after this method's own AppendFormat calls, so the {0} above is
            // already replaced and only braces left in the fragments are escaped.
            return ods.ToString().Replace("{", "{{").Replace("}", "}}");
        }

        /// <summary>
        /// Lists the cube dimensions, one per model dimension plus Wersja and Aktualna with
        /// versioning; unlike the database dimensions, this result is not brace-doubled.
        /// </summary>
        private string PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_Dimensions()
        {
            StringBuilder odcs = new StringBuilder();
            foreach (Wymiar w in wymiary)
                odcs.Append(w.PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_Dimensions_Dimension());
            if (this.posiadaWersjonowanieMiar)
            {
                odcs.Append(@"
                <Dimension>
                    <ID>Wersja</ID>
                    <Name>Wersja</Name>
                    <DimensionID>Wersja</DimensionID>
                    <Attributes>
                        <Attribute>
                            <AttributeID>Wersja_Id</AttributeID>
                        </Attribute>
                        <Attribute>
                            <AttributeID>Wersja_Wartosc</AttributeID>
                        </Attribute>
                    </Attributes>
                </Dimension>");
                odcs.Append(@"
                <Dimension>
                    <ID>Aktualna</ID>
                    <Name>Aktualna</Name>
                    <DimensionID>Aktualna</DimensionID>
                    <Attributes>
                        <Attribute>
                            <AttributeID>Aktualna_Id</AttributeID>
                        </Attribute>
                        <Attribute>
                            <AttributeID>Aktualna_Wartosc</AttributeID>
                        </Attribute>
                    </Attributes>
                </Dimension>");
            }
            return odcs.ToString();
        }

        private string PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_MeasureGroups()
        {
            // Unrecognised processing types keep the Molap default; the chosen mode is used for
            // both the measure group and its only partition.
            string storageMode = "Molap"; //3.03.2009
            switch (kostkaOLAP.TypProcesowaniaKostki)
            {
                case TypProcesowaniaKostki.HOLAP: { storageMode = "Holap"; break; }
                case TypProcesowaniaKostki.MOLAP: { storageMode = "Molap"; break; }
                case TypProcesowaniaKostki.ROLAP: { storageMode = "Rolap"; break; }
                case TypProcesowaniaKostki.DOLAP: { storageMode = "Dolap"; break; }
            }

            StringBuilder odcmgs = new StringBuilder();
            // {0} is the SQL name for the partition's data source view and {1} the storage mode;
            // the measure fragments and the optional Model, Wersja and Aktualna granularity
            // dimensions, all bound to tbl__dane columns, are joined into the format text before
            // formatting.
            odcmgs.AppendFormat(@"
                <MeasureGroups>
                  <MeasureGroup>
                    <ID>Dane</ID>
                    <Name>Dane</Name>
                    <Measures>
                      " + this.PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_MeasureGroups_MeasureGroup_Measures() + @"                      
                    </Measures>
                    <StorageMode>{1}</StorageMode>
                    <ProcessingMode>Regular</ProcessingMode>
                    <Dimensions>
                        " + (this.modelBiznesowyNiewykorzystywany ? "" : @"
                        <Dimension xsi:type='RegularMeasureGroupDimension'>
                        <CubeDimensionID>Model</CubeDimensionID>
                        <Attributes>
                          <Attribute>
                            <AttributeID>Model_Id</AttributeID>
                            <KeyColumns>
                              <KeyColumn>
                                <DataType>Integer</DataType>
                                <Source xsi:type='ColumnBinding'>
                                  <TableID>tbl__dane</TableID>
                                  <ColumnID>_model_id</ColumnID>
                                </Source>
                              </KeyColumn>
                            </KeyColumns>
                            <Type>Granularity</Type>
                          </Attribute>
                          <Attribute>
                            <AttributeID>Model_IdNadrzedny</AttributeID>
                            <KeyColumns>
                              <KeyColumn>
                                <DataType>Integer</DataType>
                                <Source xsi:type='ColumnBinding'>
                                  <TableID>tbl__dane</TableID>
                                  <ColumnID>_model_id</ColumnID>
                                </Source>
                              </KeyColumn>
                            </KeyColumns>
                          </Attribute>
                        </Attributes>
                      </Dimension>") + @"

                      " + (!this.posiadaWersjonowanieMiar ? "" : @"
                      <Dimension xsi:type='RegularMeasureGroupDimension'>
                        <CubeDimensionID>Wersja</CubeDimensionID>
                        <Attributes>
                          <Attribute>
                            <AttributeID>Wersja_Id</AttributeID>
                            <KeyColumns>
                              <KeyColumn>
                                <DataType>Integer</DataType>
                                <Source xsi:type='ColumnBinding'>
                                  <TableID>tbl__dane</TableID>
                                  <ColumnID>_wersja</ColumnID>
                                </Source>
                              </KeyColumn>
                            </KeyColumns>
                            <Type>Granularity</Type>
                          </Attribute>
                        </Attributes>
                      </Dimension>
                      <Dimension xsi:type='RegularMeasureGroupDimension'>
                        <CubeDimensionID>Aktualna</CubeDimensionID>
                        <Attributes>
                          <Attribute>
                            <AttributeID>Aktualna_Id</AttributeID>
                            <KeyColumns>
                              <KeyColumn>
                                <DataType>Boolean</DataType>
                                <Source xsi:type='ColumnBinding'>
                                  <TableID>tbl__dane</TableID>
                                  <ColumnID>_wersja_aktualna</ColumnID>
                                </Source>
                              </KeyColumn>
                            </KeyColumns>
                            <Type>Granularity</Type>
                          </Attribute>
                        </Attributes>
                      </Dimension>
                      ") + @"

                      " + this.PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_MeasureGroups_MeasureGroup_Dimensions() + @"
                    </Dimensions>
                    <Partitions>
                      <Partition>
                        <ID>Dane</ID>
                        <Name>Dane</Name>
                        <Source xsi:type='DsvTableBinding'>
                          <DataSourceViewID>_sz_{0}</DataSourceViewID>
                          <TableID>tbl__dane</TableID>
                        </Source>
                        <StorageMode>{1}</StorageMode>
                        <ProcessingMode>Regular</ProcessingMode>
                      </Partition>
                    </Partitions>
                  </MeasureGroup>
                </MeasureGroups>", this.NazwaSQL, storageMode
            );
            // The placeholders are already filled when this text is inserted into
            // PublikujKostkeOLAP's template.
            return odcmgs.ToString();
        }

        /// <summary>
        /// Builds the relational data source _sz_&lt;SQL name&gt; pointing at the model's own
        /// database: on SQL Server with NazwaSQLBazy as Initial Catalog under Windows or SQL login,
        /// otherwise at the .mdb file _sz_&lt;SQL name&gt;.mdb in the folder of the server's
        /// Lokalizacja.
        /// </summary>
        private string PublikujKostkeOLAP_PublikujDataSource_Model(global::Model.Struktura.MenadzerUprawnienKostkiOlap menadzerUprawnien)
        {
            string olapConnectionString = "";
            if (this.serwerDanych is SerwerDanychMsSQL)
            {
                SerwerDanychMsSQL sdsql = (SerwerDanychMsSQL)this.serwerDanych;
                // Only the two listed authentication types produce a connection string; any other
                // leaves it empty, and the DataSource element then has no connection element.
                switch (sdsql.Autoryzacja.TypAutoryzacji)
                {
                    case global::Serwery.TypAutoryzacjiSQL.taAutoryzacjaWidows:
                        {
                            StringBuilder connectionStringBuilder = new StringBuilder(String.Format(@"Data Source={0};Integrated Security=SSPI;Initial Catalog={1}", sdsql.Adres, this.NazwaSQLBazy));
                            // The builder goes through UtilMSSQL.OkreslWersjeSqlncliDlaAS before
                            // it is formatted into the XML, so any change that method makes ends
                            // up in the connection string.
                            UtilMSSQL.OkreslWersjeSqlncliDlaAS(connectionStringBuilder);
                            olapConnectionString = String.Format(@"
                                <ConnectionString>{0}</ConnectionString>
                                <ImpersonationInfo>
                                    <ImpersonationMode>Default</ImpersonationMode>
                                </ImpersonationInfo>", connectionStringBuilder);
                            break;
                        }
                    case global::Serwery.TypAutoryzacjiSQL.taAutoryzacjaSQL:
                        {
                            StringBuilder connectionStringBuilder = new StringBuilder(String.Format(@"Data Source={0};Persist Security Info=True;User ID={1};Password={2};Initial Catalog={3}",
                                sdsql.Adres,
                                sdsql.Autoryzacja.AutoryzacjaUzytkownikSQL,
                                sdsql.Autoryzacja.AutoryzacjaHasloSQL,
                                this.NazwaSQLBazy));
                            UtilMSSQL.OkreslWersjeSqlncliDlaAS(connectionStringBuilder);
                            olapConnectionString = String.Format(@"
                                <ConnectionString>{0}</ConnectionString>
                                <ImpersonationInfo>
						            <ImpersonationMode>Default</ImpersonationMode>					
                                </ImpersonationInfo>", connectionStringBuilder);
                            break;
                        }
                }
            }
            else
            {
                // Any server that is not SerwerDanychMsSQL is cast to the Access type here; e.g.
                // Lokalizacja dir\main.mdb and SQL name "Sprzedaz" give the file
                // dir\_sz_Sprzedaz.mdb.
                global::Serwery.SerwerDanychMsAccess s = (global::Serwery.SerwerDanychMsAccess)this.serwerDanych;
                // The OLE DB provider name comes from MenadzerProviderow and is written as a
                // Provider= clause in front of the data source.
                string prov = String.Format("Provider={0};", global::Serwery.MenadzerProviderow.GetOLEDBProvider());
                olapConnectionString =
                 String.Format(@"
                    <ConnectionString>{0}Data Source={1}</ConnectionString>
                    <ImpersonationInfo>
	                    <ImpersonationMode>Default</ImpersonationMode>
                    </ImpersonationInfo>",
                     prov,
                     System.IO.Path.GetDirectoryName(((SerwerDanychMsAccess)this.serwerDanych).Lokalizacja) + @"\_sz_" + this.NazwaSQL + ".mdb"
                 );
            }

            // {0} is the SQL name for the ID and Name, {1} the connection fragment; the permission
            // fragment is joined into the format text before formatting.
            StringBuilder odds = new StringBuilder();
            odds.AppendFormat(@"
                <DataSource xsi:type='RelationalDataSource'>
                    <ID>_sz_{0}</ID>
                    <Name>_sz_{0}</Name>
                    {1}
                    <Timeout>P0D</Timeout>
	                <MaxActiveConnections>10</MaxActiveConnections>
	                <Isolation>ReadCommitted</Isolation>
                    " + menadzerUprawnien.DataSourcePermission("_sz_" + this.NazwaSQL) + @"
                </DataSource>",
                this.NazwaSQL,
                olapConnectionString
            );

            // Braces are doubled for the outer format string, so braces in a connection string
            // reach the XMLA text unchanged.
            return odds.ToString().Replace("{", "{{").Replace("}", "}}");
        }

        /// <summary>
        /// Builds the second data source, ID MireMex, on the same server but with the fixed catalog
        /// MireMex, or MireMex.mdb beside the Access file; the connection rules match
        /// PublikujKostkeOLAP_PublikujDataSource_Model.
        /// </summary>
        private string PublikujKostkeOLAP_PublikujDataSource_MireMex(global::Model.Struktura.MenadzerUprawnienKostkiOlap menadzerUprawnien)
        {
            string olapConnectionString = "";
            if (this.serwerDanych is SerwerDanychMsSQL)
            {
                SerwerDanychMsSQL sdsql = (SerwerDanychMsSQL)this.serwerDanych;
                switch (sdsql.Autoryzacja.TypAutoryzacji)
                {
                    case global::Serwery.TypAutoryzacjiSQL.taAutoryzacjaWidows:
                        {
                            StringBuilder connectionStringBuilder = new StringBuilder();
                            connectionStringBuilder.AppendFormat(@"Data Source={0};Integrated Security=SSPI;Initial Catalog=MireMex", sdsql.Adres);
                            UtilMSSQL.OkreslWersjeSqlncliDlaAS(connectionStringBuilder);
                            olapConnectionString = String.Format(@"
                                <ConnectionString>{0}</ConnectionString>
                                <ImpersonationInfo>
                                    <ImpersonationMode>Default</ImpersonationMode>
                                </ImpersonationInfo>", connectionStringBuilder);
                            break;
                        }
                    case global::Serwery.TypAutoryzacjiSQL.taAutoryzacjaSQL:
                        {
                            StringBuilder connectionStringBuilder = new StringBuilder();
                            connectionStringBuilder.AppendFormat(@"Data Source={0};Persist Security Info=True;User ID={1};Password={2};Initial Catalog=MireMex",
                                sdsql.Adres,
                                sdsql.Autoryzacja.AutoryzacjaUzytkownikSQL,
                                sdsql.Autoryzacja.AutoryzacjaHasloSQL);
                            UtilMSSQL.OkreslWersjeSqlncliDlaAS(connectionStringBuilder);
                            olapConnectionString = String.Format(@"
                                <ConnectionString>{0}</ConnectionString>
                                <ImpersonationInfo>
                                    <ImpersonationMode>Default</ImpersonationMode>
                                </ImpersonationInfo>", connectionStringBuilder);
                            break;
                        }
                }
            }
            else
            {
                global::Serwery.SerwerDanychMsAccess s = (global::Serwery.SerwerDanychMsAccess)this.serwerDanych;
                string prov = String.Format("Provider={0};", global::Serwery.MenadzerProviderow.GetOLEDBProvider());
                olapConnectionString =
                 String.Format(@"
                    <ConnectionString>{0}Data Source={1}</ConnectionString>
                    <ImpersonationInfo>
	                    <ImpersonationMode>Default</ImpersonationMode>
                    </ImpersonationInfo>",
                         prov,
                         System.IO.Path.GetDirectoryName(((SerwerDanychMsAccess)this.serwerDanych).Lokalizacja) + @"\MireMex.mdb");
            }

            // Only {1}, the connection fragment, appears in this template; the result is
            // brace-doubled for the outer format string.
            StringBuilder odds = new StringBuilder();
            odds.AppendFormat(@"
                <DataSource xsi:type='RelationalDataSource'>
                    <ID>MireMex</ID>
                    <Name>MireMex</Name>
                    {1}
                    <Timeout>PT0S</Timeout>
                    " + menadzerUprawnien.DataSourcePermission("MireMex") + @"
                </DataSource>",
                this.NazwaSQL,
                olapConnectionString
            );

            return odds.ToString().Replace("{", "{{").Replace("}", "}}");
        }

        /// <summary>
        /// Measure group dimensions in model dimension order, each produced by its Wymiar.
        /// </summary>
        private string PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_MeasureGroups_MeasureGroup_Dimensions()
        {
            StringBuilder odcmgmds = new StringBuilder();
            foreach (Wymiar w in wymiary)
                odcmgmds.Append(w.PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_MeasureGroups_MeasureGroup_Dimensions_Dimension());
            return odcmgmds.ToString();
        }

        /// <summary>
        /// One measure element per entry in miary, in list order, each produced by its Measure.
        /// </summary>
        private string PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_MeasureGroups_MeasureGroup_Measures()
        {
            StringBuilder odcmgmms = new StringBuilder();
            foreach (Measure m in this.miary)
                odcmgmms.Append(m.PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_MeasureGroups_MeasureGroup_Measures_Measure());
            return odcmgmms.ToString();
        }

        /// <summary>
        /// Builds the data source view schema as an XSD document: tbl__dane, tbl__model when the
        /// business model is used, the view_wersja and view_aktualna named queries with versioning,
        /// one element per dimension table, then unique constraints, key references and the
        /// relationship annotation.
        /// </summary>
        private string PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema()
        {
            StringBuilder oddsvs = new StringBuilder();
            // view_wersja selects each distinct _wersja as id with its displayed form as wartosc;
            // view_aktualna uses _wersja_aktualna for both columns. The tbl__dane key is marked
            // logical in the access-control local-cube case, the same case in which tbl__dane
            // becomes a view.
            oddsvs.AppendFormat(@"
                <Schema>
                  <xs:schema id='Sz_x0020_Test' xmlns='' xmlns:xs='http://www.w3.org/2001/XMLSchema' xmlns:msdata='urn:schemas-microsoft-com:xml-msdata' xmlns:msprop='urn:schemas-microsoft-com:xml-msprop'>
                    <xs:element name='Sz_x0020_Test' msdata:IsDataSet='true' msdata:UseCurrentLocale='true'>
                      <xs:complexType>
                        <xs:choice minOccurs='0' maxOccurs='unbounded'>
                          " + this.PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Element_Dane() + @"
                          " + (this.modelBiznesowyNiewykorzystywany ? "" : @"
                          <xs:element name='tbl__model' msprop:FriendlyName='_model' msprop:DbSchemaName='' msprop:DbTableName='_model' msprop:TableType='Table'>
                            <xs:complexType>
                              <xs:sequence>
                                <xs:element name='id' msdata:ReadOnly='true' msdata:AutoIncrement='true' msprop:FriendlyName='id' msprop:DbColumnName='id' type='xs:int'/>
                                <xs:element name='_model_id' msprop:FriendlyName='_model_id' msprop:DbColumnName='_model_id' type='xs:int' minOccurs='0'/>
                                <xs:element name='wartosc' msprop:FriendlyName='wartosc' msprop:DbColumnName='wartosc'>
                                  <xs:simpleType>
                                    <xs:restriction base='xs:string'>
                                      <xs:maxLength value='128'/>
                                    </xs:restriction>
                                  </xs:simpleType>
                                </xs:element>
                              </xs:sequence>
                            </xs:complexType>
                          </xs:element>") + @"

                          " + (!this.posiadaWersjonowanieMiar ? "" : @"
                          <xs:element name='view_wersja' msprop:QueryDefinition='select distinct [_wersja] as id, " + this.PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Element_Wersja_Nazwa() + @" as wartosc from [_dane]' msprop:DbTableName='wersja' msprop:QueryBuilder='GenericQueryBuilder' msprop:IsLogical='True' msprop:FriendlyName='wersja' msprop:TableType='View' msprop:Description=''>
                            <xs:complexType>
                              <xs:sequence>
                                <xs:element name='id' msprop:FriendlyName='id' msprop:DbColumnName='id' type='xs:int'/>
                                <xs:element name='wartosc' msprop:FriendlyName='wartosc' msprop:DbColumnName='wartosc' type='xs:int' minOccurs='0'/>
                              </xs:sequence>
                            </xs:complexType>
                          </xs:element>
                          <xs:element name='view_aktualna' msprop:QueryDefinition='select distinct [_wersja_aktualna] as id, [_wersja_aktualna] as wartosc from [_dane]' msprop:DbTableName='aktualna' msprop:QueryBuilder='GenericQueryBuilder' msprop:IsLogical='True' msprop:FriendlyName='aktualna' msprop:TableType='View' msprop:Description=''>
                            <xs:complexType>
                              <xs:sequence>
                                <xs:element name='id' msprop:FriendlyName='id' msprop:DbColumnName='id' type='xs:boolean'/>
                                <xs:element name='wartosc' msprop:FriendlyName='wartosc' msprop:DbColumnName='wartosc' type='xs:boolean' minOccurs='0'/>
                              </xs:sequence>
                            </xs:complexType>
                          </xs:element>") + @"                       

                          " + this.PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Element_Wymiary() + @"
                        </xs:choice>
                      </xs:complexType>
                      <xs:unique name='tbl__dane_Constraint' msdata:PrimaryKey='true' " + (this.PosiadaKontroleUprawnien && this.KostkaOLAP.SerwerKostek is Serwery.SerwerKostekLocalCube ? @"msprop:IsLogical='True'" : "") + @">
                        <xs:selector xpath='.//tbl__dane'/>
                        <xs:field xpath='id'/>
                      </xs:unique>
                      " + (this.modelBiznesowyNiewykorzystywany ? "" : @"
                      <xs:unique name='tbl__model_Constraint' msdata:PrimaryKey='true'>
                        <xs:selector xpath='.//tbl__model'/>
                        <xs:field xpath='id'/>
                      </xs:unique>") + @"

                      " + (!this.posiadaWersjonowanieMiar ? "" : @"
                      <xs:unique name='wersja_Constraint' msdata:ConstraintName='wersja_Constraint' msprop:IsLogical='True' msdata:PrimaryKey='true'>
                        <xs:selector xpath='.//view_wersja'/>
                        <xs:field xpath='id'/>
                      </xs:unique>
                      <xs:unique name='aktualna_Constraint' msdata:ConstraintName='aktualna_Constraint' msprop:IsLogical='True' msdata:PrimaryKey='true'>
                        <xs:selector xpath='.//view_aktualna'/>
                        <xs:field xpath='id'/>
                      </xs:unique>
                      ") + @"

                      " + this.PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Unique_Wymiary() + @"
                      " + this.PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_KeyRef_Dane() + @"
                      " + this.PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_KeyRef_Wymiary() + @"
                    </xs:element>
                    " + this.PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Annotation() + @"
                  </xs:schema>
                  <diffgr:diffgram xmlns:msdata='urn:schemas-microsoft-com:xml-msdata' xmlns:diffgr='urn:schemas-microsoft-com:xml-diffgram-v1'/>
                </Schema>");
            return oddsvs.ToString();
        }

        /// <summary>
        /// Builds the DataSet relationship annotations of the data source view schema.
        /// </summary>
        private string PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Annotation()
        {
            string annotation = "";
            // With versioning, tbl__dane is related to both version views through _wersja and
            // _wersja_aktualna.
            if (this.posiadaWersjonowanieMiar)
                annotation +=
                    @"
                    <msdata:Relationship name='_dane-wersja' msdata:parent='view_wersja' msdata:child='tbl__dane' msdata:parentkey='id' msdata:childkey='_wersja' msprop:Description='' msprop:IsLogical='True'/>
                    <msdata:Relationship name='_dane-aktualna' msdata:parent='view_aktualna' msdata:child='tbl__dane' msdata:parentkey='id' msdata:childkey='_wersja_aktualna' msprop:Description='' msprop:IsLogical='True'/>";
            // In the access-control local-cube case every dimension's table chain gets explicit
            // logical relationships; otherwise only shared dimensions get one, from their leaf
            // table to tbl__dane.
            if (this.posiadaKontroleUprawnien && this.kostkaOLAP.SerwerKostek is Serwery.SerwerKostekLocalCube)
            {
                if (!this.modelBiznesowyNiewykorzystywany)
                    annotation += @"<msdata:Relationship name='FK_dane__model' msdata:parent='tbl__model' msdata:child='tbl__dane' msdata:parentkey='id' msdata:childkey='_model_id' msprop:IsLogical='True'/>";
                foreach (Wymiar w in this.wymiary)
                {
                    // Starting at the leaf, e.g. chain Region above Miasto: first "_dane-Miasto"
                    // links tbl_Miasto to tbl__dane on _Miasto_id, then "Miasto-Region" links
                    // tbl_Region to tbl_Miasto on _Region_id, climbing while a parent exists.
                    AtrybutWymiaru aw = w.AtrybutWymiaru.Leaf;
                    annotation += String.Format(@"<msdata:Relationship name='_dane-{0}' msdata:parent='tbl_{0}' msdata:child='tbl__dane' msdata:parentkey='id' msdata:childkey='_{0}_id' msprop:Description='' msprop:IsLogical='True'/>", aw.NazwaSQL);
                    while (aw.AtrybutNadrzedny != null)
                    {
                        aw = aw.AtrybutNadrzedny;
                        annotation += String.Format(@"<msdata:Relationship name='{0}-{1}' msdata:parent='tbl_{1}' msdata:child='tbl_{0}' msdata:parentkey='id' msdata:childkey='_{1}_id' msprop:Description='' msprop:IsLogical='True'/>", aw.AtrybutPodrzedny.NazwaSQL, aw.NazwaSQL);
                    }
                }
            }
            else
            {
                foreach (Wymiar w in this.wymiary)
                {
                    if (w.Wspolny)
                        annotation += String.Format("<msdata:Relationship name=\"tbl__dane-tbl_{0}\" msdata:parent=\"tbl_{0}\" msdata:child=\"tbl__dane\" msdata:parentkey=\"id\" msdata:childkey=\"_{0}_id\" msprop:IsLogical=\"True\"/>\r\n", w.Leaf.NazwaSQL);
                }
            }
            // The annotation block is emitted only when at least one relationship was produced.
            if (annotation != "")
                return String.Format(@"
                    <xs:annotation>
                        <xs:appinfo>
                            {0}
                        </xs:appinfo>
                    </xs:annotation>", annotation);
            else
                return "";
        }

        /// <summary>
        /// Key references for tbl__dane and tbl__model, none when the business model is unused; in
        /// the access-control local-cube case only the tbl__model self-reference is returned,
        /// without the tbl__dane reference.
        /// </summary>
        private string PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_KeyRef_Dane()
        {
            if (this.posiadaKontroleUprawnien && this.KostkaOLAP.SerwerKostek is Serwery.SerwerKostekLocalCube)
            {
                if (this.modelBiznesowyNiewykorzystywany)
                    return "";
                return @"
                  
                  <xs:keyref name='FK__model__model' refer='tbl__model_Constraint'>
                    <xs:selector xpath='.//tbl__model'/>
                    <xs:field xpath='_model_id'/>
                  </xs:keyref>";
            }
            if (this.modelBiznesowyNiewykorzystywany)
                return "";
            return @"
                  <xs:keyref name='FK_dane_model' refer='tbl__model_Constraint'>
                    <xs:selector xpath='.//tbl__dane'/>
                    <xs:field xpath='_model_id'/>
                  </xs:keyref>
                  <xs:keyref name='FK__model__model' refer='tbl__model_Constraint'>
                    <xs:selector xpath='.//tbl__model'/>
                    <xs:field xpath='_model_id'/>
                  </xs:keyref>";
        }

        /// <summary>
        /// Concatenates each dimension's key reference fragment in dimension order.
        /// </summary>
        private string PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_KeyRef_Wymiary()
        {
            StringBuilder oddsvsks = new StringBuilder();
            foreach (Wymiar w in this.wymiary)
                oddsvsks.Append(w.PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_KeyRef());
            return oddsvsks.ToString();
        }

        /// <summary>
        /// Concatenates each dimension's unique-constraint fragment in dimension order.
        /// </summary>
        private string PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Unique_Wymiary()
        {
            StringBuilder oddsvsus = new StringBuilder();
            foreach (Wymiar w in this.wymiary)
                oddsvsus.Append(w.PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Unique());
            return oddsvsus.ToString();
        }

        /// <summary>
        /// Produces the tbl__dane element: a plain table normally, but in the access-control
        /// local-cube case a logical view whose query filters rows by the current user's group,
        /// read from AU set in PublikujKostkeOLAP.
        /// </summary>
        private string PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Element_Dane()
        {
            // Dodanie obsługi fizycznych dodatkowych ograniczeń tylko do Publikacji na lokalnej kostce olap (Microsoft.AnalysisServices.LocalCube), 
            // nie wiadomo, czy zapytania do serwerów OLAP za pomocą widoków nie zostaną zablokowane w przyszłości
            if (this.posiadaKontroleUprawnien && this.kostkaOLAP.SerwerKostek is Serwery.SerwerKostekLocalCube)
            {
                //View by definiował ograniczenia dostepu do danych                
                StringBuilder viewQuerieEntity = new StringBuilder(); //tabele
                StringBuilder viewQuerieWere = new StringBuilder(); //warunki

                // The FROM clause grows outward from ([_dane]): each non-shared dimension wraps
                // the current text in two more parenthesised INNER JOINs.
                viewQuerieEntity.Append("([_dane])");

                foreach (Wymiar w in this.wymiary)
                {
                    if (w.Wspolny)
                    {
                        //jeżeli wymiar wspólny modyfikowany jest query 
                        StringBuilder reSql = new StringBuilder();
                        DataTable dt = SerwerDanych.Instance.UprawnieniaModelu_PobierzUprawnieniaDoAtrybutuWymiaru(this.NazwaSQLBazy, this.AU.Grupa.Nazwa, w.Leaf.NazwaSQL);
                        foreach (DataRow dr in dt.Rows)
                            reSql.Append((reSql.Length > 0 ? "," : "") + Conv.ToInt32(dr["id"]));
                        // For a shared dimension, the allowed leaf ids are read from the database
                        // now and frozen into the view text. An empty result yields "in (NULL)",
                        // which returns no rows.
                        viewQuerieWere.AppendFormat("{0} ([_dane].[_{1}_id] in ({2}))", (viewQuerieWere.Length > 0 ? " AND " : ""), w.Leaf.NazwaSQL, (reSql.Length > 0 ? reSql.ToString() : "NULL"));
                    }
                    else
                    {
                        // For a non-shared dimension only the leaf attribute's permission rows are
                        // joined.
                        AtrybutWymiaru aw = w.AtrybutWymiaru.Leaf;
                        // For leaf L the result reads ([_uprawnienia_atrybutWymiaru] [L_aw] INNER
                        // JOIN ([_uprawnienia_do_atrybutowWymiarow] [L] INNER JOIN ([_dane]) ON
                        // [L].[_wartosc_id] = [_dane].[_L_id]) ON [L_aw].[id] =
                        // [L].[_uprawnienia_atrybutWymiaru_id]); the attribute's SQL name serves
                        // as the table alias.
                        viewQuerieEntity.Insert(0, String.Format("([_uprawnienia_do_atrybutowWymiarow] [{0}] INNER JOIN ", aw.NazwaSQL));
                        viewQuerieEntity.AppendFormat(" ON [{0}].[_wartosc_id] = [_dane].[_{0}_id])", aw.NazwaSQL);
                        viewQuerieEntity.Insert(0, String.Format("([_uprawnienia_atrybutWymiaru] [{0}_aw] INNER JOIN ", aw.NazwaSQL));
                        viewQuerieEntity.AppendFormat(" ON [{0}_aw].[id] = [{0}].[_uprawnienia_atrybutWymiaru_id])", aw.NazwaSQL);
                        // &quot; is used because the query is placed inside a single-quoted XML
                        // attribute. It is read back as a double-quoted string literal.
                        viewQuerieWere.AppendFormat("{0} ([{1}].[_uprawnienia_grupa_id] = {2}) AND ([{1}_aw].[nazwa] = &quot;{1}&quot;)", (viewQuerieWere.Length > 0 ? " AND " : ""), aw.NazwaSQL, this.AU.Grupa.Id);
                    }
                }

                // Conditions from all dimensions are joined with AND; with no dimensions the view
                // is SELECT * FROM ([_dane]) without a WHERE clause.
                viewQuerieEntity.Insert(0, "SELECT * FROM ");
                if (viewQuerieWere.Length > 0)
                    viewQuerieEntity.Append(" WHERE " + viewQuerieWere);


                // The query text is placed in a single-quoted XML attribute; the column list
                // matches the table form in the else branch, with measures filtered by permission
                // in the Miary helper.
                return @"
                  <xs:element name='tbl__dane' msprop:FriendlyName='_dane' msprop:DbSchemaName='' msprop:DbTableName='_dane' msprop:TableType='View' msprop:QueryDefinition='" + viewQuerieEntity + @"' msprop:QueryBuilder='GenericQueryBuilder' msprop:IsLogical='True'>
                    <xs:complexType>
                      <xs:sequence>
                        <xs:element name='id' msdata:ReadOnly='true' msdata:AutoIncrement='true' msprop:FriendlyName='id' msprop:DbColumnName='id' type='xs:int'/>
                        " + (this.modelBiznesowyNiewykorzystywany ? "" : @"<xs:element name='_model_id' msprop:FriendlyName='_model_id' msprop:DbColumnName='_model_id' type='xs:int'/>") + @"
                        " + (!this.posiadaWersjonowanieMiar ? "" : @"
                        <xs:element name='_wersja' msprop:FriendlyName='_wersja' msprop:DbColumnName='_wersja' type='xs:int'/>
                        <xs:element name='_wersja_aktualna' msprop:FriendlyName='_wersja_aktualna' msprop:DbColumnName='_wersja_aktualna' type='xs:boolean'/>
                        ") + @"
                        " + this.PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Wymiary() + @"
                        " + this.PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Miary() + @"
                      </xs:sequence>
                    </xs:complexType>
                  </xs:element>";
            }
            else
                return
                    @"
                  <xs:element name='tbl__dane' msprop:FriendlyName='_dane' msprop:DbSchemaName='' msprop:DbTableName='_dane' msprop:TableType='Table'>
                    <xs:complexType>
                      <xs:sequence>
                        <xs:element name='id' msdata:ReadOnly='true' msdata:AutoIncrement='true' msprop:FriendlyName='id' msprop:DbColumnName='id' type='xs:int'/>
                        " + (this.modelBiznesowyNiewykorzystywany ? "" : @"<xs:element name='_model_id' msprop:FriendlyName='_model_id' msprop:DbColumnName='_model_id' type='xs:int'/>") + @"
                        " + (!this.posiadaWersjonowanieMiar ? "" : @"
                        <xs:element name='_wersja' msprop:FriendlyName='_wersja' msprop:DbColumnName='_wersja' type='xs:int'/>
                        <xs:element name='_wersja_aktualna' msprop:FriendlyName='_wersja_aktualna' msprop:DbColumnName='_wersja_aktualna' type='xs:boolean'/>
                        ") + @"
                        " + this.PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Wymiary() + @"
                        " + this.PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Miary() + @"
                      </xs:sequence>
                    </xs:complexType>
                  </xs:element>";
        }

        /// <summary>
        /// One table element per dimension, produced by its Wymiar, in dimension order.
        /// </summary>
        private string PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Element_Wymiary()
        {
            StringBuilder oddsvsrws = new StringBuilder();
            foreach (Wymiar w in wymiary)
                oddsvsrws.Append(w.PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Element());
            return oddsvsrws.ToString();
        }

        /// <summary>
        /// SQL expression for the displayed version in view_wersja: with global versioning and
        /// decimal numbering, stored tenths are divided by ten and rounded to one decimal, e.g. 15
        /// shows as 1.5, SQL Server also converting to decimal(14,1); any other setting shows
        /// [_wersja] as stored.
        /// </summary>
        private string PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Element_Wersja_Nazwa()
        {
            if (this.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne && this.RodzajNumerowaniaWersjonowaniaMiar == RodzajNumerowaniaWersjonowaniaMiar.LiczbyZCzesciaDziesietna)
            {
                if (this.SerwerDanych is SerwerDanychMsAccess)
                    return @"round([_wersja]/10.0,1)";
                else
                    return @"convert(decimal(14,1),round([_wersja]/10.0,1))";
            }
            else
                return @"[_wersja]";
        }

        /// <summary>
        /// Reads a version given in a cell, file or function argument as its stored number. Under
        /// global versioning with decimal numbering that is tenths, so "2" gives 20 and "1.5"
        /// gives 15; otherwise the separators are removed, so "1.000" gives 1000. A value that
        /// does not parse gives int.MinValue.
        /// </summary>
        public static int OdczytajNumerWersji(object wersja, RodzajWersjonowaniaMiar rodzajWersjonowania, RodzajNumerowaniaWersjonowaniaMiar rodzajNumerowania)
        {
            // The stored form is tenths: the value is multiplied by ten and rounded to the nearest
            // integer, e.g. 2.34 gives 23.4 and then 23, matching the division by ten in the
            // view_wersja expression.
            if (rodzajWersjonowania == RodzajWersjonowaniaMiar.WersjonowanieGlobalne && rodzajNumerowania == RodzajNumerowaniaWersjonowaniaMiar.LiczbyZCzesciaDziesietna)
                return Lib.Conv.ToInt32(Math.Round(Lib.Conv.ToDouble(wersja) * 10));
            // Other settings drop both separators and read what remains as an integer, e.g. "1,5"
            // gives 15.
            return Lib.Conv.ToInt32(Lib.Conv.ToString(wersja).Replace(".", "").Replace(",", ""));
        }

        private string PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Wymiary()
        {
            StringBuilder oddsvsre = new StringBuilder();
            // Each dimension contributes one integer key column named after its leaf attribute,
            // e.g. leaf Miasto gives _Miasto_id.
            foreach (Wymiar w in wymiary)
                oddsvsre.AppendFormat(@"<xs:element name='_{0}_id' msprop:FriendlyName='_{0}_id' msprop:DbColumnName='_{0}_id' type='xs:int'/>", w.Leaf.NazwaSQL);
            return oddsvsre.ToString();
        }

        private string PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Miary()
        {
            StringBuilder oddsvsrw = new StringBuilder();
            foreach (Measure m in this.miary)
            {
                // In the access-control local-cube case a measure without read permission gets no
                // column and is absent from the view; UPRAWNIENIA must already be set by
                // PublikujKostkeOLAP.
                if (this.PosiadaKontroleUprawnien && this.KostkaOLAP.SerwerKostek is Serwery.SerwerKostekLocalCube && !this.UPRAWNIENIA.UprawnieniaMiar[m.NazwaSQL].Odczyt)
                {
                    continue;
                }
                // Integers map to xs:int, floating and money values to xs:double, text to a string
                // of at most 128 characters; a value type not listed here adds no column.
                switch (m.TypWartosci)
                {
                    case TypWartosci.twLiczba: { oddsvsrw.AppendFormat(@"<xs:element name='{0}' msprop:FriendlyName='{0}' msprop:DbColumnName='{0}' type='xs:int'/>", m.NazwaSQL); break; }
                    case TypWartosci.twLiczbaZmiennoprzecinkowa: { oddsvsrw.AppendFormat(@"<xs:element name='{0}' msprop:FriendlyName='{0}' msprop:DbColumnName='{0}' type='xs:double'/>", m.NazwaSQL); break; }
                    case TypWartosci.twMoneta: { oddsvsrw.AppendFormat(@"<xs:element name='{0}' msprop:FriendlyName='{0}' msprop:DbColumnName='{0}' type='xs:double'/>", m.NazwaSQL); break; }
                    case TypWartosci.twTekst:
                        {
                            oddsvsrw.AppendFormat(@"
                            <xs:element name='{0}' msprop:FriendlyName='{0}' msprop:DbColumnName='{0}'>
	                            <xs:simpleType>
		                            <xs:restriction base='xs:string'>
			                            <xs:maxLength value='128'/>
		                            </xs:restriction>
	                            </xs:simpleType>
                            </xs:element>", m.NazwaSQL);
                            break;
                        }
                }
            }
            return oddsvsrw.ToString();
        }

        private string PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_MdxScripts()
        {
            // Without calculated measures no MdxScripts element is produced at all.
            if (!this.PosiadaMiaryKalkulowane)
                return "";
            StringBuilder oddcmss = new StringBuilder();
            oddcmss.Append("<MdxScripts>");
            oddcmss.Append("    <MdxScript>");
            oddcmss.Append("    <ID>_sz_MdxScript</ID>");
            oddcmss.Append("    <Name>_sz_MdxScript</Name>");
            oddcmss.Append("    <Commands>");
            oddcmss.Append("      <Command>");
            oddcmss.Append("        <Text>");
            // The script starts with CALCULATE and then defines one visible calculated member per
            // calculated measure, named by the measure's display name.
            oddcmss.Append("            CALCULATE;");
            // The formula is escaped in order: braces doubled, then & before > and <, so the &gt;
            // and &lt; produced afterwards are not turned into &amp;gt; and &amp;lt;.
            foreach (Measure m in this.miary)
                if (m.Kalkulowana)
                {
                    // all symbols '{' must be '{{' and '}' must be '}}' because the result is used as a format string in PublikujKostkeOLAP
                    oddcmss.AppendFormat(@"
                                    CREATE MEMBER CURRENTCUBE.[Measures].[{0}] AS {1}, VISIBLE = 1;",
                                            m.Nazwa,
                                            m.FormulaWyliczeniowa.Replace("{", "{{").Replace("}", "}}").Replace("&", "&amp;").Replace(">", "&gt;").Replace("<", "&lt;")
                                        );

                }

            oddcmss.Append("                </Text>");
            oddcmss.Append("            </Command>");
            oddcmss.Append("        </Commands>");
            oddcmss.Append("    </MdxScript>");
            oddcmss.Append("</MdxScripts>");

            return oddcmss.ToString();
        }

        /// <summary>
        /// Runs only the full process batch on the existing OLAP database, without redefining it;
        /// failures throw localised messages, and the cube server is disconnected and the cursor
        /// restored in the finally blocks.
        /// </summary>
        public void ProcesujKostkeOLAP()
        {
            Cursor.Current = Cursors.WaitCursor;

            // Same ProcessFull batch as the one PublikujKostkeOLAP sends after its Alter.
            String operacjaProcesujXmla =
                @"<Batch Transaction=""true"" xmlns=""http://schemas.microsoft.com/analysisservices/2003/engine"">"
                + @"  <Parallel>"
                + @"  <Process xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:ddl2=""http://schemas.microsoft.com/analysisservices/2003/engine/2"" xmlns:ddl2_2=""http://schemas.microsoft.com/analysisservices/2003/engine/2/2"" xmlns:ddl100_100=""http://schemas.microsoft.com/analysisservices/2008/engine/100/100"">"
                + @"    <Type>ProcessFull</Type>"
                + @"    <Object>"
                + @"      <DatabaseID>" + this.NazwaSQL + @"</DatabaseID>"
                + @"    </Object>"
                + @"  </Process>"
                + @"  </Parallel>"
                + @"</Batch>";

            try
            {
                try
                {
                    if (((global::Serwery.ISerwerKostek)this.kostkaOLAP.SerwerKostek).Polaczony() || ((global::Serwery.ISerwerKostek)this.kostkaOLAP.SerwerKostek).Polacz("", false))
                    {
                        if (!((global::Serwery.ISerwerKostek)this.kostkaOLAP.SerwerKostek).ExecuteNonQuery(operacjaProcesujXmla))
                            throw new Exception(Lang.GetMsg("BladPrzeliczeniaKostki"));
                    }
                    else
                        throw new Exception(Lang.GetMsg("BladPolaczeniaZKostka"));
                }
                finally
                {
                    ((global::Serwery.ISerwerKostek)this.kostkaOLAP.SerwerKostek).Rozlacz(true);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Metoda zwraca listę wartości atrybutu wymairu, wchodzących w skład drzewa o nazwie atrybutu wymiaru zawartego w atrybutWymiaru.
        /// Należy zagwarantować, że metoda będzie zwracać rekordy dla właściwego spośród atrybutów wymiarów o takich samych nazwach.
        /// To zagwarantowanie domyślnie spełnia metoda PobierzListeWartosciAtrybutuWymiaru(WymiarNode wn), tworząca listaWartosciAtrybutowNadrzednych.
        /// </summary>
        /// <param name="atrybutWymiaru">atrybut wymiaru dla którego zwracane są wartości</param>
        /// <param name="listaWartosciAtrybutowNadrzednych">lista nadrzędnych wartości atrybutów wymiaru, podająca ścieżkę do nadrzędzego atrybutu wymiaru atrybutWymiaru</param>
        /// <returns>lista wartości atrybutów nadrzędnych dla zadanego atrybutu wymiaru wzghlednie wszystkich wartości zadanego atrybutu wymiaru (gdy lista wartości atrybutów nadrzędnych jest pusta)</returns>
        public List<WartoscAtrybutuWymiaru> PobierzListeWartosciAtrybutuWymiaru(AtrybutWymiaru atrybutWymiaru, List<WartoscAtrybutuWymiaru> listaWartosciAtrybutowNadrzednych)
        {
            // Non-shared dimensions are answered from the in-memory value tree; shared dimensions
            // are read from the data server.
            if (!atrybutWymiaru.Wymiar.Wspolny)
            {
                // With a parent path, the first top-level value matching the path's first entry is
                // taken and followed down one child level per further entry; if an entry finds no
                // child, wawLevel ends null and the result is empty.
                if (listaWartosciAtrybutowNadrzednych.Count > 0)
                {
                    // 1 Odszukanie wskazanego poziomu w gąszczu atrybutów
                    int i = 0;
                    WartoscAtrybutuWymiaru wawLevel = null;
                    foreach (WartoscAtrybutuWymiaru waw in this.ListaWartosciAtrybutowWymiarow)
                        if (waw.Porownaj(listaWartosciAtrybutowNadrzednych[i]))
                        {
                            wawLevel = waw;
                            i++;
                            while (wawLevel != null && i < listaWartosciAtrybutowNadrzednych.Count)
                            {
                                WartoscAtrybutuWymiaru wawLevelPodrzedny = null;
                                foreach (WartoscAtrybutuWymiaru waw_ in wawLevel.WartosciAtrybutuWymiaruPodrzedne)
                                {
                                    WartoscAtrybutuWymiaru wawLevelPodrzedny_ = waw_;
                                    if (wawLevelPodrzedny_.Porownaj(listaWartosciAtrybutowNadrzednych[i]))
                                    {
                                        wawLevelPodrzedny = wawLevelPodrzedny_;
                                        i++;
                                        break;
                                    }
                                }

                                wawLevel = wawLevelPodrzedny;
                            }
                            // Only the first matching top-level value is followed; later top-level
                            // values with the same content are not tried.
                            break;
                        }
                    // 2 Przypisanie właściwej listy wynikowej atrybutów wymiarów podrzędnych
                    if (wawLevel != null)
                    {
                        List<WartoscAtrybutuWymiaru> lista = new List<WartoscAtrybutuWymiaru>();
                        foreach (WartoscAtrybutuWymiaru waw in wawLevel.WartosciAtrybutuWymiaruPodrzedne)
                        {
                            WartoscAtrybutuWymiaru waw_ = waw;
                            // Example: path [Polska, Mazowieckie] with target Miasto returns the
                            // children of Mazowieckie whose attribute SQL name is Miasto, each
                            // given the attribute's value type.
                            if (waw_.NazwaSQLAtrybutWymiaru == atrybutWymiaru.NazwaSQL)
                            {
                                waw_.TypWartosci = atrybutWymiaru.TypWartosci; // Odzyskanie typu wartości z atrybutu wymiaru
                                lista.Add(waw_);
                            }
                        }
                        return lista;
                    }
                    else
                        return new List<WartoscAtrybutuWymiaru>();
                }
                else
                {
                    // Without a parent path, only top-level values of this attribute are returned.
                    List<WartoscAtrybutuWymiaru> lista = new List<WartoscAtrybutuWymiaru>();
                    foreach (WartoscAtrybutuWymiaru waw in this.ListaWartosciAtrybutowWymiarow)
                    {
                        WartoscAtrybutuWymiaru waw_ = waw;
                        if (waw_.NazwaSQLAtrybutWymiaru == atrybutWymiaru.NazwaSQL)
                        {
                            waw_.TypWartosci = atrybutWymiaru.TypWartosci; // Odzyskanie typu wartości z atrybutu wymiaru
                            lista.Add(waw_);
                        }
                    }

                    return lista;
                }
            }
            else
            {
                // Connects to the MireMex catalog when not already connected; a failed connection
                // gives an empty list.
                if (((global::Serwery.ISerwerDanych)this.SerwerDanych).Polaczony("MireMex") || ((global::Serwery.ISerwerDanych)this.serwerDanych).Polacz("MireMex"))
                {
                    WartoscAtrybutuWymiaru wawNadrzedny = null;
                    int wawNadrzedny_IdAtrybutu = int.MinValue;
                    // Each parent entry is resolved to its server id by fetching that attribute's
                    // values under the previously resolved parent and matching the text; the first
                    // entry is fetched with no parent (null and int.MinValue).
                    foreach (WartoscAtrybutuWymiaru waw in listaWartosciAtrybutowNadrzednych)
                    {
                        WartoscAtrybutuWymiaru waw_ = waw;
                        Dictionary<int, string> dwawWawNadrzedne = this.serwerDanych.Instance.AtrybutWymiaruWspolnego_PobierzWartosci(waw_.NazwaSQLAtrybutWymiaru, wawNadrzedny == null ? null : wawNadrzedny.NazwaSQLAtrybutWymiaru, wawNadrzedny == null ? int.MinValue : wawNadrzedny_IdAtrybutu);
                        wawNadrzedny = null;
                        // All keys are scanned without a break, so when several ids carry the same
                        // text the last one found is kept.
                        foreach (int i in dwawWawNadrzedne.Keys)
                        {
                            if (dwawWawNadrzedne[i] == waw_.Wartosc)
                            {
                                wawNadrzedny = waw_;
                                wawNadrzedny_IdAtrybutu = i;
                            }
                        }
                        // A parent text with no match ends the search with an empty list.
                        if (wawNadrzedny == null)
                            return new List<WartoscAtrybutuWymiaru>();
                    }

                    // Target values are fetched under the last resolved parent, or unfiltered when
                    // no parent path was given, and wrapped as new value objects carrying the
                    // server id and text.
                    Dictionary<int, string> dwaw = this.serwerDanych.Instance.AtrybutWymiaruWspolnego_PobierzWartosci(atrybutWymiaru.NazwaSQL, wawNadrzedny == null ? null : wawNadrzedny.NazwaSQLAtrybutWymiaru, wawNadrzedny == null ? int.MinValue : wawNadrzedny_IdAtrybutu);
                    List<WartoscAtrybutuWymiaru> lista = new List<WartoscAtrybutuWymiaru>();
                    foreach (int i in dwaw.Keys)
                    {
                        lista.Add(new WartoscAtrybutuWymiaru(this, atrybutWymiaru.NazwaSQL, atrybutWymiaru.TypWartosci, i, dwaw[i], 0, false));
                    }
                    return lista;
                }
                else
                    return new List<WartoscAtrybutuWymiaru>();
            }
        }
        /// <summary>
        /// Metoda zwraca listę wartości atrybutu wymairu, wchodzących w skład drzewa o nazwie atrybutu wymiaru zawartego w węźle TreeView wn.
        /// Metoda jest opakowaniem dla metody PobierzListeWartosciAtrybutuWymiaru(AtrybutWymiaru atrybutWymiaru, List<WartoscAtrybutuWymiaru> listaWartosciAtrybutowNadrzednych).
        /// Metoda tworzy listę wartości atrybutów nadrzędnych, odczytując wartości atrybutów z wszystkich nadrzędnych węzłów TreeView.      
        /// </summary>
        /// <param name="wn">węzeł drzewa wskazujący na atrybut wymiaru dla którego zwracane są wartości</param>
        /// <returns>lista wartości atrybutów wymiaru</returns>
        public List<WartoscAtrybutuWymiaru> PobierzListeWartosciAtrybutuWymiaru(Struktura.Wymiary.WymiarNode wn)
        {
            // Collects the parent path of a tree node by stepping up two levels at a time while
            // the value-node-above-dimension-node pattern holds, e.g. Kraj > Polska > Region >
            // Mazowieckie > wn collects Mazowieckie, then Polska.
            List<WartoscAtrybutuWymiaru> wawn = new List<WartoscAtrybutuWymiaru>();
            for (Aga.Controls.Tree.Node n = wn; n is Struktura.Wymiary.WymiarNode && n.Parent != null && n.Parent.Parent != null && n.Parent is Struktura.Wymiary.ObiektWymiaruNode && n.Parent.Parent is Struktura.Wymiary.WymiarNode; n = n.Parent != null && n.Parent.Parent != null ? n.Parent.Parent : null)
            {
                Struktura.Wymiary.ObiektWymiaruNode wn_ = (Struktura.Wymiary.ObiektWymiaruNode)n.Parent;
                wawn.Add(wn_.WartoscAtrybutuWymiaru);
            }
            // Reversed into root-first order, [Polska, Mazowieckie], as the list overload expects.
            wawn.Reverse();
            return PobierzListeWartosciAtrybutuWymiaru(wn.AtrybutWymiaru, wawn);
        }
        /// <summary>
        /// Zbiera wszystkie nazwy SQL występujące w drzewie atrybutów wymiarów do listy
        /// </summary>
        /// <param name="lista">lista do której zostanie zapisany wynik</param>
        /// <param name="aw">atrybut wymiaru, z którego wyciągane są wartości</param>
        /// <param name="waw">wartość atrybutu wymiaru, z której wyciągane są wartości</param>
        public void ZbierzWartosciAtrybutuWymiaru(List<string> lista, AtrybutWymiaru aw, WartoscAtrybutuWymiaru waw)
        {
            // With a null start value every top-level value is searched; otherwise the given value
            // and its whole subtree, depth first.
            if (waw == null)
            {
                foreach (WartoscAtrybutuWymiaru waw1 in this.listaWartosciAtrybutowWymiarow)
                {
                    WartoscAtrybutuWymiaru waw1_ = waw1;
                    ZbierzWartosciAtrybutuWymiaru(lista, aw, waw1_);
                }
            }
            else
            {
                // Distinct texts only, in the order first found; entries already in the list
                // passed in are not duplicated.
                if (waw.NazwaSQLAtrybutWymiaru == aw.NazwaSQL)
                    if (!lista.Contains(waw.Wartosc))
                        lista.Add(waw.Wartosc);

                foreach (WartoscAtrybutuWymiaru waw1 in waw.WartosciAtrybutuWymiaruPodrzedne)
                {
                    WartoscAtrybutuWymiaru waw1_ = waw1;
                    ZbierzWartosciAtrybutuWymiaru(lista, aw, waw1_);
                }
            }
        }
        /// <summary>
        /// Usuwa wszystkie wartości atrybutu wymiaru występujące w drzewie atrybutów wymiarów
        /// </summary>
        /// <param name="aw">atrybut wymiaru, z którego usuwane są wartości</param>
        /// <param name="waw">wartość atrybutu wymiaru, z którego usuwane są wartości</param>
        public void UsunWartosciAtrybutuWymiaru(AtrybutWymiaru aw, WartoscAtrybutuWymiaru waw, bool dodajOperacjeUsunieciaWartosci)
        {
            int i;
            // Removes every value of attribute aw anywhere in the tree, optionally queuing a
            // delete operation for each; a removed value takes its subtree with it, while
            // non-matching values are searched recursively.
            if (waw == null)
            {
                // Indices run from last to first so RemoveAt does not shift items not yet visited.
                for (i = this.listaWartosciAtrybutowWymiarow.Count - 1; i > -1; i--)
                    if (listaWartosciAtrybutowWymiarow[i].NazwaSQLAtrybutWymiaru == aw.NazwaSQL)
                    {
                        if (dodajOperacjeUsunieciaWartosci)
                            listaWartosciAtrybutowWymiarow[i].DodajOperacjeUsunieciaWartosciAtrybutuWymiaru();
                        listaWartosciAtrybutowWymiarow.RemoveAt(i);
                    }
                    else
                        UsunWartosciAtrybutuWymiaru(aw, listaWartosciAtrybutowWymiarow[i], dodajOperacjeUsunieciaWartosci);
            }
            else
            {
                // Same rule one level down: matching children go with their subtrees, other
                // children are searched recursively, last to first.
                for (i = waw.WartosciAtrybutuWymiaruPodrzedne.Count - 1; i > -1; i--)
                    if (waw.WartosciAtrybutuWymiaruPodrzedne[i].NazwaSQLAtrybutWymiaru == aw.NazwaSQL)
                    {
                        if (dodajOperacjeUsunieciaWartosci)
                            waw.WartosciAtrybutuWymiaruPodrzedne[i].DodajOperacjeUsunieciaWartosciAtrybutuWymiaru();
                        waw.WartosciAtrybutuWymiaruPodrzedne.RemoveAt(i);
                    }
                    else
                        UsunWartosciAtrybutuWymiaru(aw, waw.WartosciAtrybutuWymiaruPodrzedne[i], dodajOperacjeUsunieciaWartosci);
            }
        }
        //zmiana 09.02.2010 
        public void UsunWartosciAtrybutuWymiaru_BledneTypy(AtrybutWymiaru aw, WartoscAtrybutuWymiaru wawNadrzedna)
        {
            // Works on the children of wawNadrzedna, or on the top-level list when it is null.
            List<WartoscAtrybutuWymiaru> words = (wawNadrzedna != null) ? wawNadrzedna.WartosciAtrybutuWymiaruPodrzedne : ListaWartosciAtrybutowWymiarow;
            // Values of attribute aw whose value type differs from aw's are collected first and
            // removed in a second pass, because removing from a list inside its own foreach throws
            // InvalidOperationException.
            List<WartoscAtrybutuWymiaru> wlbu = new List<WartoscAtrybutuWymiaru>();
            WartoscAtrybutuWymiaru wms;

            foreach (WartoscAtrybutuWymiaru w in words)
            {
                wms = w;
                if ((aw.NazwaSQL == wms.NazwaSQLAtrybutWymiaru) && (aw.TypWartosci != wms.TypWartosci))
                    wlbu.Add(wms);
            }
            // Every removed value gets a delete operation queued before it leaves the list.
            foreach (WartoscAtrybutuWymiaru w in wlbu)
            {
                wms = w;
                wms.DodajOperacjeUsunieciaWartosciAtrybutuWymiaru();
                words.Remove(wms);
            }
            // Only the remaining values are searched further, so a removed value's subtree is not
            // visited.
            foreach (WartoscAtrybutuWymiaru w in words)
            {
                wms = w;
                UsunWartosciAtrybutuWymiaru_BledneTypy(aw, wms);
            }
        }


        /// <summary>
        /// Metoda wykonuje operacje walidacji, dla definicji drzewa wartości atrybutów wymiarów.
        /// Operacje walidacji:
        ///     - sprawdzenie typu wartości atrybutu wymiaru
        ///     - sprawdzenie, czy wartość atrybutu wymiaru należy do tablicy wartości atrybutu wymiaru, 
        ///       jeżeli właściwość atrybutu wymiaru OgraniczWartosciDoZdefiniowanejListy ma wartość true)
        /// </summary>
        /// <param name="drzewoWartosciAtrybutowWymiaru">drzewo atrybutów wymiaru, zdefiniowane poprzez klucz (indeks pozycji w słowniku) i parę definiującą: atrybut i wartość</param>
        /// <returns>true, kiedy cała ścieżka w drzewie wartości atrybutów wymiarów jest poprawna, w przeciwnym przypadku false</returns>        
        public bool TestujDrzewoWartosciAtrybutowWymiarow(Dictionary<int, KeyValuePair<AtrybutWymiaru, object>> drzewoWartosciAtrybutowWymiaru)
        {
            // Null or empty input counts as invalid.
            if (drzewoWartosciAtrybutowWymiaru == null || drzewoWartosciAtrybutowWymiaru.Count == 0)
                return false;
            // Keys are read as positions 0 to Count-1 in order, so the dictionary must hold
            // exactly those keys; a gap makes the indexer throw KeyNotFoundException.
            for (int i = 0; !(i > drzewoWartosciAtrybutowWymiaru.Count - 1); i++)
            {
                AtrybutWymiaru aw = drzewoWartosciAtrybutowWymiaru[i].Key;
                object o = drzewoWartosciAtrybutowWymiaru[i].Value;
                if (!aw.TestujWartosc(o, false))
                    return false;
                // Unrestricted attributes only need to pass the type test.
                if (!aw.OgraniczWartosciDoZdefiniowanejListy)
                    continue;
                else
                {
                    // Testowanie obecności wartości na zdefiniowanej liście - taka funkcja jest przewidziana dla atrybutów wymiarów         
                    int j = 0;
                    WartoscAtrybutuWymiaru waw = null;
                    // For a restricted attribute at position i the path is walked again from the
                    // top level through positions 0 to i, each level matching attribute SQL name
                    // and value text among the previous match's children; any missing level fails
                    // the whole test.
                    for (; !(j > i); j++)
                    {
                        List<WartoscAtrybutuWymiaru> wawl = waw == null ? this.ListaWartosciAtrybutowWymiarow : waw.WartosciAtrybutuWymiaruPodrzedne;
                        waw = null;
                        foreach (WartoscAtrybutuWymiaru w in wawl)
                            if (w.NazwaSQLAtrybutWymiaru == drzewoWartosciAtrybutowWymiaru[j].Key.NazwaSQL && w.Wartosc == drzewoWartosciAtrybutowWymiaru[j].Value.ToString())
                            {
                                waw = w;
                                break;
                            }

                        if (waw == null)
                            return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Metoda wykonuje operacje walidacji, dla definicji drzewa wartości atrybutów wymiarów.
        /// Operacje walidacji:
        ///     - sprawdzenie typu wartości atrybutu wymiaru
        ///     - sprawdzenie, czy wartość atrybutu wymiaru należy do tablicy wartości atrybutu wymiaru, 
        ///       jeżeli właściwość atrybutu wymiaru OgraniczWartosciDoZdefiniowanejListy ma wartość true)
        /// </summary>
        /// <param name="drzewoWartosciAtrybutowWymiaru">drzewo atrybutów wymiaru, zdefiniowane przez tablicę dwóch elementów: atrybutu wymiaru i wartości atrybutu wymiaru</param>
        /// <returns>true, kiedy cała ścieżka w drzewie wartości atrybutów wymiarów jest poprawna, w przeciwnym przypadku false</returns>        
        public bool TestujDrzewoWartosciAtrybutowWymiarow(object[][] drzewoWartosciAtrybutowWymiaru, out string opisBledu)
        {
            // Checks each row [attribute, value] in order and returns false with a localised
            // description at the first failure.
            opisBledu = "";
            WartoscAtrybutuWymiaru waw = null;
            if (drzewoWartosciAtrybutowWymiaru == null || drzewoWartosciAtrybutowWymiaru.Length == 0)
            {
                opisBledu = Lang.GetMsg("BrakPozycjiWDrzewieAtrybutowWymiarow");
                return false;
            }
            for (int i = 0; i < drzewoWartosciAtrybutowWymiaru.Length; i++)
            {
                AtrybutWymiaru aw = (AtrybutWymiaru)drzewoWartosciAtrybutowWymiaru[i][0];
                // Zmiana dotycząca obsługi konwersji w asystencie importu:                
                if (!MenadzerKonfiguracji.Instance.Consts.StosujKonwersjeTypowAsystentImportu)
                {
                    // The type test is skipped when the import assistant's type conversion is
                    // switched on in the configuration.
                    if (!aw.TestujWartosc(drzewoWartosciAtrybutowWymiaru[i][1], false))
                    {
                        object o = drzewoWartosciAtrybutowWymiaru[i][1];
                        opisBledu = Lang.GetMsg("NiepoprawnaWartoscAtrybutuWymiaru", aw.Nazwa, Conv.ToString(o), o == null ? "NULL" : o.GetType().FullName);
                        return false;
                    }
                }
                // For restricted attributes the value is converted by ZrzutujWartosc and looked up
                // among the children of the previous restricted match, or the top level when there
                // is none; unrestricted rows do not move this level.
                if (aw.OgraniczWartosciDoZdefiniowanejListy)
                {
                    // Testowanie obecności wartości na zdefiniowanej liście - taka funkcja jest przewidziana dla atrybutów wymiarów         
                    List<WartoscAtrybutuWymiaru> l_wawl = waw == null ? this.ListaWartosciAtrybutowWymiarow : waw.WartosciAtrybutuWymiaruPodrzedne;
                    string l_v = aw.ZrzutujWartosc(drzewoWartosciAtrybutowWymiaru[i][1]);
                    waw = null;
                    foreach (WartoscAtrybutuWymiaru l_w in l_wawl)
                        if (l_w.NazwaSQLAtrybutWymiaru == aw.NazwaSQL && l_w.Wartosc == l_v)
                        {
                            waw = l_w;
                            break;
                        }

                    if (waw == null)
                    {
                        opisBledu = Lang.GetMsg("WartoscSpozaZakresuDopuszczalnychWartosci", aw.Nazwa, drzewoWartosciAtrybutowWymiaru[i][1].ToString());
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Zmiana nazwy atrybutu wymiaru powoduje konieczność aktualizacji wszystkich odwołań do atrybutu wymiaru w drzewie.
        /// </summary>
        /// <param name="wartoscNadrzedna">na początku wywołania metody ma wartość null</param>
        /// <param name="staraNazwaSQLAtrybutuWymiaru">stara nazwa SQL atrybutu wymiaru</param>
        /// <param name="nowaNazwaSQLAtrybutuWymiaru">nowa nazwa SQL atrybutu wymiaru</param>
        public void UaktualnijNazweAtrybutuWymiaruWDrzewieWartosciAtrybutowWymiarow(WartoscAtrybutuWymiaru wartoscNadrzedna, string staraNazwaSQLAtrybutuWymiaru, string nowaNazwaSQLAtrybutuWymiaru)
        {
            // Renames the attribute in every value of the subtree, starting from the top level
            // when wartoscNadrzedna is null.
            List<WartoscAtrybutuWymiaru> wawn = wartoscNadrzedna != null ? wartoscNadrzedna.WartosciAtrybutuWymiaruPodrzedne : ListaWartosciAtrybutowWymiarow;
            foreach (WartoscAtrybutuWymiaru wawn_ in wawn)
            {
                if (wawn_.NazwaSQLAtrybutWymiaru == staraNazwaSQLAtrybutuWymiaru)
                {
                    wawn_.NazwaSQLAtrybutWymiaru = nowaNazwaSQLAtrybutuWymiaru;
                    // Renamed values lose their identifier (int.MinValue), except values marked
                    // WymiarCzasu, which keep theirs.
                    if (!wawn_.WymiarCzasu)
                        wawn_.Identyfikator = int.MinValue;
                }
                // Recurses into every value, renamed or not, so deeper levels are updated as well.
                UaktualnijNazweAtrybutuWymiaruWDrzewieWartosciAtrybutowWymiarow(wawn_, staraNazwaSQLAtrybutuWymiaru, nowaNazwaSQLAtrybutuWymiaru);
            }
        }

        /// <summary>
        /// Builds an UPDATE that clears the current-version flag on the _dane rows matching the
        /// given attribute values; the joins and WHERE clause are built the same way in all three
        /// version query methods.
        /// </summary>
        public string UtworzZapytanieResetujaceAktualnaWersje(Dictionary<string, string> wartosciAtrybutowWymiarow)
        {
            string tabela = "[_dane] d";
            string warunkiWhere = "";

            List<AtrybutWymiaru> atrybutyWymiarowJuzDodaneDoSQL = new List<AtrybutWymiaru>();

            int i = 0;
            int j = 0;
            // Each versioning attribute selects its dimension's chain, walked from the leaf up to
            // the top with one alias per level, so the dictionary needs an entry for every
            // attribute in that chain or the lookup throws KeyNotFoundException.
            foreach (string atrybutWymiaru in this.AtrybutyWymiarowWWersjonowaniuMiar)
            {
                AtrybutWymiaru aw = this.ZnajdzAtrybutWymiaruPoNazwieSQL(atrybutWymiaru);
                if (aw == null)
                    return null;

                aw = aw.Leaf;

                // A later versioning attribute whose dimension leaf was already joined is skipped,
                // so each dimension is joined once.
                if (atrybutyWymiarowJuzDodaneDoSQL.Contains(aw))
                    continue;

                j++;
                i = 0;
                string aktualnyAtrybut = "";
                while (aw != null)
                {
                    i++;
                    // Aliases are a<j>_<i>, j numbering the dimension and i the level above the
                    // data row; e.g. leaf Miasto with parent Region gives a1_1 joined on
                    // d.[_Miasto_id] = a1_1.id and a1_2 joined on a1_1.[_Region_id] = a1_2.id.
                    aktualnyAtrybut = "a" + j + "_" + i;
                    string nastepnyAtrybut;
                    if (i == 1)
                        nastepnyAtrybut = "d";
                    else
                        nastepnyAtrybut = "a" + j + "_" + (i - 1);

                    // Single quotes in a value are doubled for the SQL literal, e.g. Bar's becomes
                    // 'Bar''s'; each condition compares an alias's wartosc column.
                    warunkiWhere += ((warunkiWhere != "" ? " and " : "") + aktualnyAtrybut + ".wartosc = '" + wartosciAtrybutowWymiarow[aw.NazwaSQL].Replace("'", "''") + "'");
                    // SQL Server gets a flat chain of joins; any other server type gets the same
                    // joins, each wrapped in parentheses around the previous text.
                    if (SerwerDanych is SerwerDanychMsSQL)
                        tabela += (" inner join [" + aw.NazwaSQL + "] " + aktualnyAtrybut + " on " + nastepnyAtrybut + ".[_" + aw.NazwaSQL + "_id] = " + aktualnyAtrybut + ".id");
                    else
                        tabela = "(" + tabela + " inner join [" + aw.NazwaSQL + "] " + aktualnyAtrybut + " on " + nastepnyAtrybut + ".[_" + aw.NazwaSQL + "_id] = " + aktualnyAtrybut + ".id)";

                    atrybutyWymiarowJuzDodaneDoSQL.Add(aw);
                    aw = aw.AtrybutNadrzedny;

                }
            }

            // Rows are selected through a subquery on id: update [_dane] set [_wersja_aktualna] =
            // 0 where id in (select d.id from [_dane] d inner join ... where a1_1.wartosc =
            // '...').
            return "update [_dane] set [_wersja_aktualna] = 0 where id in (select d.id from " + tabela + " where " + warunkiWhere + ")";
        }

        /// <summary>
        /// Builds an INSERT that copies the rows of version wersjaPoprzednia matching the attribute
        /// values into new rows numbered wersja and flagged current, using the same joins as
        /// UtworzZapytanieResetujaceAktualnaWersje.
        /// </summary>
        public string UtworzZapytaniePodniesNumerWersji(Dictionary<string, string> wartosciAtrybutowWymiarow, int wersja, int wersjaPoprzednia)
        {
            string tabela = "[_dane] d";
            string warunkiWhere = "";

            List<AtrybutWymiaru> atrybutyWymiarowJuzDodaneDoSQL = new List<AtrybutWymiaru>();

            int i = 0;
            int j = 0;
            foreach (string atrybutWymiaru in this.AtrybutyWymiarowWWersjonowaniuMiar)
            {
                AtrybutWymiaru aw = this.ZnajdzAtrybutWymiaruPoNazwieSQL(atrybutWymiaru);
                if (aw == null)
                    return null;

                aw = aw.Leaf;

                if (atrybutyWymiarowJuzDodaneDoSQL.Contains(aw))
                    continue;

                j++;
                i = 0;
                string aktualnyAtrybut = "";
                while (aw != null)
                {
                    i++;
                    aktualnyAtrybut = "a" + j + "_" + i;
                    string nastepnyAtrybut;
                    if (i == 1)
                        nastepnyAtrybut = "d";
                    else
                        nastepnyAtrybut = "a" + j + "_" + (i - 1);

                    warunkiWhere += ((warunkiWhere != "" ? " and " : "") + aktualnyAtrybut + ".wartosc = '" + wartosciAtrybutowWymiarow[aw.NazwaSQL].Replace("'", "''") + "'");
                    if (SerwerDanych is SerwerDanychMsSQL)
                        tabela += (" inner join [" + aw.NazwaSQL + "] " + aktualnyAtrybut + " on " + nastepnyAtrybut + ".[_" + aw.NazwaSQL + "_id] = " + aktualnyAtrybut + ".id");
                    else
                        tabela = "(" + tabela + " inner join [" + aw.NazwaSQL + "] " + aktualnyAtrybut + " on " + nastepnyAtrybut + ".[_" + aw.NazwaSQL + "_id] = " + aktualnyAtrybut + ".id)";

                    atrybutyWymiarowJuzDodaneDoSQL.Add(aw);
                    aw = aw.AtrybutNadrzedny;
                }
            }

            // Column and select lists are built in step: version and current flag, then _model_id
            // when the business model is used, each dimension's leaf id column and each physical
            // measure, so position k of one list matches position k of the other.
            string l = "[_wersja], [_wersja_aktualna]" + (this.ModelBiznesowyNiewykorzystywany ? "" : ", [_model_id]");
            string r = wersja + ", 1" + (this.ModelBiznesowyNiewykorzystywany ? "" : ", d.[_model_id]");
            foreach (Wymiar w in this.Wymiary)
            {
                l += ", [_" + w.Leaf.NazwaSQL + "_id]";
                r += ", d.[_" + w.Leaf.NazwaSQL + "_id]";
            }
            foreach (Measure m in this.MiaryFizyczne)
            {
                l += ", [" + m.NazwaSQL + "]";
                r += ", d.[" + m.NazwaSQL + "]";
            }

            // The previous version is matched on [_wersja] after the attribute conditions; the id
            // column is not in the list.
            return "insert into [_dane] (" + l + ") select " + r + " from " + tabela + " where " + warunkiWhere + " and [_wersja] = " + wersjaPoprzednia;
        }

        /// <summary>
        /// Builds a SELECT of the highest _wersja among rows matching the attribute values, using
        /// the same joins as the other two version queries; with no matching rows MAX yields NULL.
        /// </summary>
        public string UtworzZapytanieZwracajaceAktualnyNumerWersji(Dictionary<string, string> wartosciAtrybutowWymiarow)
        {
            string tabela = "[_dane] d";
            string warunkiWhere = "";

            List<AtrybutWymiaru> atrybutyWymiarowJuzDodaneDoSQL = new List<AtrybutWymiaru>();

            int i = 0;
            int j = 0;
            foreach (string atrybutWymiaru in this.AtrybutyWymiarowWWersjonowaniuMiar)
            {
                AtrybutWymiaru aw = this.ZnajdzAtrybutWymiaruPoNazwieSQL(atrybutWymiaru);
                if (aw == null)
                    return null;

                aw = aw.Leaf;

                if (atrybutyWymiarowJuzDodaneDoSQL.Contains(aw))
                    continue;

                j++;
                i = 0;
                string aktualnyAtrybut = "";
                while (aw != null)
                {
                    i++;
                    aktualnyAtrybut = "a" + j + "_" + i;
                    string nastepnyAtrybut;
                    if (i == 1)
                        nastepnyAtrybut = "d";
                    else
                        nastepnyAtrybut = "a" + j + "_" + (i - 1);

                    warunkiWhere += ((warunkiWhere != "" ? " and " : "") + aktualnyAtrybut + ".wartosc = '" + wartosciAtrybutowWymiarow[aw.NazwaSQL].Replace("'", "''") + "'");
                    if (SerwerDanych is SerwerDanychMsSQL)
                        tabela += (" inner join [" + aw.NazwaSQL + "] " + aktualnyAtrybut + " on " + nastepnyAtrybut + ".[_" + aw.NazwaSQL + "_id] = " + aktualnyAtrybut + ".id");
                    else
                        tabela = "(" + tabela + " inner join [" + aw.NazwaSQL + "] " + aktualnyAtrybut + " on " + nastepnyAtrybut + ".[_" + aw.NazwaSQL + "_id] = " + aktualnyAtrybut + ".id)";

                    atrybutyWymiarowJuzDodaneDoSQL.Add(aw);
                    aw = aw.AtrybutNadrzedny;
                }
            }
            return "select max([_wersja]) as _wersja from " + tabela + " where " + warunkiWhere;
        }
    }
}
